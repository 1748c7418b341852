/*
 * Writes each listed pref once in Start, parsing its text according to the entry's type.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefTestSetter : MonoBehaviour
{
    public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < ListOfPref.Count; i++)
        {
            // A malformed Int or Float value makes Parse throw, stopping later entries. Floats use
            // the invariant culture, so write them with a dot, e.g. 0.5. A repeated key keeps the
            // last entry's value.
            switch (ListOfPref[i].Typer)
            {
                case PrefTestSetterBuilder.Typers.Int:
                    PlayerPrefs.SetInt(ListOfPref[i].Pref, int.Parse(ListOfPref[i].Value));
                    break;
                case PrefTestSetterBuilder.Typers.Float:
                    PlayerPrefs.SetFloat(ListOfPref[i].Pref, float.Parse(ListOfPref[i].Value, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case PrefTestSetterBuilder.Typers.String:
                    PlayerPrefs.SetString(ListOfPref[i].Pref, ListOfPref[i].Value);
                    break;
                default: break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
