/*
 * Stores every listed integer pref when a collider tagged Player enters this object's trigger.
 * Entries apply in list order, so a repeated name keeps its last value.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefOnTriggerCollisionSetter : MonoBehaviour
{
    public List<PrefsBuilderScript> ListOfPref = new List<PrefsBuilderScript>();

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            for (int i = 0; i < ListOfPref.Count; i++)
            {
                PlayerPrefs.SetInt(ListOfPref[i].PrefName, ListOfPref[i].PrefValue);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
