/*
 * Fades out a door after its room has been cleared, and records in PlayerPrefs that the fade
 * happened. Awake reads two prefs. If the room is not cleared, the script stays disabled; if the
 * fade is already done, the door is hidden; otherwise the door is made non-interactive and a timer
 * starts. Update then waits out the delay and smooths the sprite's alpha toward zero, then saves
 * the faded pref and hides the door.
 */
using System.Collections.Generic;
using UnityEngine;

public class AfterMirrorsRoomFaderScr : MonoBehaviour
{
    ///Pref pref
    public PrefsBuilderScript ClearedRoomPref;
    ///Apres ive faded thans the door
    public PrefsBuilderScript FadedDoorPref;
    ///luk for da dorr
    public GameObject DoorObjt;
    ///and scriptos and spriters
    private CastleSideDoorScr DoorScr;
    private tk2dSprite DoorSpriter;
    ///regular enum state
    public Staters CurrState;
    public enum Staters
    {
        Inactive,FadeAwaiting,Fading,Done
    }
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private void Awake()
    {
        //scriipt 
        DoorScr = DoorObjt.GetComponent<CastleSideDoorScr>();
        DoorSpriter = DoorObjt.GetComponent<tk2dSprite>();
        if (PlayerPrefs.GetInt(ClearedRoomPref.PrefName) != ClearedRoomPref.PrefValue)
        {
            CurrState = Staters.Inactive;
            enabled = false;
            return;
        }
        if (PlayerPrefs.GetInt(FadedDoorPref.PrefName) == FadedDoorPref.PrefValue)
        {
            DoorObjt.SetActive(false);
            CurrState = Staters.Done;
            enabled = false;
            return;
        }
        //Makes NOt intertactuble and no interctaion and aller
        DoorScr.enabled = false;
        DoorScr.ActionIcon.SetActive(false);
        // GetComponentsInChildren also returns the door object's own colliders, so neither the
        // door nor its children keep colliding while it waits or fades.
        Collider[] Collizors = DoorObjt.GetComponentsInChildren<Collider>();
        if(Collizors.Length != 0)
        {
            for(int i = 0; i < Collizors.Length; i++)
            {
                if (Collizors[i] != null)
                {
                    Collizors[i].enabled = false;
                }
            }
        }
        //All the rest plays
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.FadeAwaiting;
    }

    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                //Nothing. 
                break;
            case Staters.FadeAwaiting:
                FadeWaitingM();
                break;
            case Staters.Fading:
                FadingM();
                break;
            case Staters.Done:
                //nothing 
                break;
            default:
                break;
        }
    }

    private void FadingM()
    {
        // SmoothDamp only approaches zero, so a small alpha cutoff ends the fade.
        if (DoorSpriter.color.a <= 0.0075f)
        {
            PlayerPrefs.SetInt(FadedDoorPref.PrefName, FadedDoorPref.PrefValue);
            DoorObjt.SetActive(false);
            CurrState = Staters.Done;
        }
        else
        {
            Color NewColer = DoorSpriter.color;
            // Values[5] is the velocity SmoothDamp carries between frames, and Values[4] is its
            // smooth time.
            NewColer.a = Mathf.SmoothDamp(NewColer.a, 0f, ref Values[5].ParamValue, Values[4].ParamValue);
            DoorSpriter.color = NewColer;
        }
    }

    private void FadeWaitingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrState = Staters.Fading;
        }
    }
}
