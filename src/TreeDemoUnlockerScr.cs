/*
 * On Awake, writes PrefsToSet only when the saved PastScene string equals PastScene and every
 * entry in PrefsToCheck matches. Running in Awake means the flags are written before other
 * objects' Start methods read them in this scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeDemoUnlockerScr : MonoBehaviour
{
    public string PastScene;
    public List<PrefsBuilderScript> PrefsToCheck = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> PrefsToSet = new List<PrefsBuilderScript>();



    private void Awake()
    {
        PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

        if (PlayerPrefs.GetString("PastScene") == PastScene)
        {
            if (Trackingtong.PrefListCheckerM(PrefsToCheck))
            {
                Trackingtong.PrefListSetterM(PrefsToSet);
            }
        }
    }
}
