/*
 * On start, shows light snow, hides heavy snow and saves the configured value under the configured
 * pref name.
 */
using UnityEngine;

public class TempSnowChangeScr : MonoBehaviour {

    public GameObject HeavySnow;
    public GameObject LightSnow;

    public PrefsBuilderScript SnowPref;

    void Start()
    {
        HeavySnow.SetActive(false);
        LightSnow.SetActive(true);
        PlayerPrefs.SetInt(SnowPref.PrefName, SnowPref.PrefValue);
    }

}
