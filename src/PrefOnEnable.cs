/*
 * Writes a list of typed preference values at startup and again every time the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefOnEnable : MonoBehaviour
{
    public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < ListOfPref.Count; i++)
        {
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
    /// <summary>
    /// On the first activation OnEnable runs before Start, so each entry is written twice; later
    /// re-enables write once. Entries apply in list order, so a repeated key keeps the last value.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < ListOfPref.Count; i++)
        {
            // int.Parse throws on text that is not a whole number, which stops the loop and leaves
            // later entries unwritten. Floats parse with the invariant culture, so a dot is the
            // decimal separator.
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
}
