/*
 * Swaps three scene objects as a boss fight progresses, based on whether FlyingQueen is active:
 * the first object before the fight, the second while it is active, the third after it is gone. If
 * the pref says the fight is already done, Start jumps straight to the third object and PostFight,
 * where Update does nothing.
 */
using UnityEngine;

public class AlexandriaElizabethDialogsScr : MonoBehaviour
{
    ///SImple king bean version of checking, targetingm an elizaba and makign the respective changes depending on a pref, loves it!
    public PrefsBuilderScript CheckPref;
    public GameObject FlyingQueen;
    public GameObject FirstObjt;
    public GameObject SecondObjt;
    public GameObject ThirdObjt;
    public Staters CurrState;
    public enum Staters
    {
        Intro, InFight, PostFight
    }
    void Start()
    {
        if (PlayerPrefs.GetInt(CheckPref.PrefName) == CheckPref.PrefValue)
        {
            //disables this and goes to third st
            FirstObjt.SetActive(false);
            ThirdObjt.SetActive(true);
            CurrState = Staters.PostFight;
        }
        else
        {
            CurrState = Staters.Intro;
        }
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.Intro:
                // The states only move forward from Intro to InFight to PostFight, and each step
                // hides the previous object and shows the next.
                if (FlyingQueen.activeInHierarchy)
                {
                    FirstObjt.SetActive(false);
                    SecondObjt.SetActive(true);
                    CurrState = Staters.InFight;
                }
                break;
            case Staters.InFight:
                if (FlyingQueen.activeInHierarchy == false)
                {
                    SecondObjt.SetActive(false);
                    ThirdObjt.SetActive(true);
                    CurrState = Staters.PostFight;
                }
                break;
            default:
                break;
        }
    }
}
