/*
 * Every frame, shows or hides each listed object according to its integer pref, with Inverse
 * swapping which value shows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefUpdateEnabler : MonoBehaviour
{
    public List<ObjectsAndPrefList> ObjectsList = new List<ObjectsAndPrefList>();
    public bool Inverse;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Inverse ==false)
        {
            for (int i = 0; i < ObjectsList.Count; i++)
            {
                // A value of 1 activates the object and 0 deactivates it. A missing key reads as
                // 0, and any other value leaves the object as it is.
                if (PlayerPrefs.GetInt(ObjectsList[i].ObjectPrefToCheck) ==1)
                {
                    ObjectTivator(ObjectsList[i].ObjectToEnable, true);
                }
                else if (PlayerPrefs.GetInt(ObjectsList[i].ObjectPrefToCheck) == 0)
                {
                    ObjectTivator(ObjectsList[i].ObjectToEnable, false);
                }
            }
        }
        else
        {
            // Inverse swaps the roles: 1 hides and 0 shows.
            for (int i = 0; i < ObjectsList.Count; i++)
            {
                if (PlayerPrefs.GetInt(ObjectsList[i].ObjectPrefToCheck) == 1)
                {
                    ObjectTivator(ObjectsList[i].ObjectToEnable, false);
                }
                else if (PlayerPrefs.GetInt(ObjectsList[i].ObjectPrefToCheck) == 0)
                {
                    ObjectTivator(ObjectsList[i].ObjectToEnable, true);
                }
            }
        }
    }
    /// <summary>
    /// Null entries are skipped, so an empty slot in the list does not throw.
    /// </summary>
    private void ObjectTivator(GameObject Objt,bool Activer)
    {
        if (Objt !=null)
        {
            Objt.SetActive(Activer);
        }
    }
}
