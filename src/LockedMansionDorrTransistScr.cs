/*
 * Fades this door sprite and the listed lights in, holds, then fades them out. It then plays
 * EurekaSound, makes the door press-and-enter and deactivates its own object. Each phase stores
 * its start time in Values[1] and its end time in Values[0], and Update refreshes the clock in
 * Values[2] before lights and state advance.
 */
using UnityEngine;
using System.Collections.Generic;


public class LockedMansionDorrTransistScr : MonoBehaviour
{
    public EnterableDoorScript DoorScr;
    public GameObject OtherDoorObjt;
    tk2dSprite OtherDoorSprite;
    tk2dSprite Spritter;
    public Light[] Lights;

    public AudioClip LockSound;
    public AudioClip EurekaSound;

    public enum Staters
    {
        Starting,
        FadingIn,
        Holding,
        FadingOut,
        Done
    }
    public Staters CurrState;

    void Start()
    {
        Trackingtong.Testtem(GetComponent<AudioSource>(), LockSound);
 
        CurrState = Staters.Starting;
        OtherDoorSprite = OtherDoorObjt.GetComponent<tk2dSprite>();
        Spritter = GetComponent<tk2dSprite>();

        // Values needs at least eight entries: 4, 5 and 6 are the fade-in, hold and fade-out
        // durations in seconds, and 7 is the peak light intensity. For example, starting at time
        // 10 with Values[4] of 2 ends the fade-in at 12.
        Values[2].ParamValue = Time.time;

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
        CurrState = Staters.FadingIn;
    }






    void Update()
    {
        Values[2].ParamValue = Time.time;
        // Lights read Values[3] before the phase method recomputes it, so they trail the sprite by
        // one frame; during Holding and Done the lights are left as they are.
        LightsSettingM();
        switch (CurrState)
        {
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.Holding:
                Holding();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
            case Staters.Done:

                break;
        }

    }





    void LightsSettingM()
    {
        if (Lights.Length != 0)
        {
            for (int a = 0; a < Lights.Length; a++)
            {
                if (Lights[a] != null)
                {
                    if (CurrState == Staters.FadingIn)
                    {
                        Lights[a].intensity = Mathf.Lerp(0, Values[7].ParamValue, Values[3].ParamValue);
                    }
                    if (CurrState == Staters.FadingOut)
                    {
                        Lights[a].intensity = Mathf.Lerp(0, Values[7].ParamValue, 1 - Values[3].ParamValue);
                    }
                }
            }
        }
    }



    void FadingOutM()
    {
        // Progress from 0 to 1 through the current phase; InverseLerp clamps, so at time 11 of a
        // 10-to-12 phase this is 0.5. If a duration is zero, InverseLerp returns 0 and the phase
        // never finishes.
        Values[3].ParamValue =
        Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue,
        Values[2].ParamValue);
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b,
              (1 - Values[3].ParamValue));


        if (Values[3].ParamValue >= 1)
        {
            Trackingtong.PlayOneShotOnSecondary(EurekaSound);
            DoorScr.TypeOfDoor = EnterableDoorScript.DoorTypes.PressAndEnter;
            gameObject.SetActive(false);
        }
    }


    void Holding()
    {
        // When the hold expires, the fade-out window starts now. Progress is zeroed, so the
        // lights, which read it before it is recomputed, start the fade-out at full intensity.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
            Values[3].ParamValue = 0;
            CurrState = Staters.FadingOut;
        }
    }


    void FadingInM()
    {
        Values[3].ParamValue =
        Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue,
        Values[2].ParamValue);
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b,
              Values[3].ParamValue);




        if (Values[3].ParamValue >= 1)
        {

            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            // At full visibility the handled door switches to its first sprite, and a hold of
            // Values[5] seconds begins.
            DoorScr.HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorScr.DoorSprites[0]);
            CurrState = Staters.Holding;
        }
    }


    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
