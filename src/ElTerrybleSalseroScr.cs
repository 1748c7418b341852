/*
 * Makes a character appear at a random anchor every so often and start a conversation. Starting
 * picks a wait time. Waiting then moves the character and hands a random dialog set to
 * AutoDialogScript. Talking waits for that script to disable itself before the cycle begins again,
 * and OnEnable always restarts it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElTerrybleSalseroScr : MonoBehaviour {
    public GameObject DiagObjt;
    AutoDialogScript Dialogger;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public GameObject[] Anchors;

    public enum States {Starting, Waiting, Talking}
    public States CurrState;

    void OnEnable() {
        if(Dialogger == null) {
            Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
        }

        CurrState = States.Starting;
    }

    void Update() {
        UberM();
    }

    void UberM() {
        switch (CurrState) {
            case States.Starting:
                StartingM();
                break;

            case States.Waiting:
                WaitingM();
                break;

            case States.Talking:
                TalkingM();
                break;
        }
    }

    void TalkingM() {
        if(!Dialogger.enabled) {
            CurrState = States.Starting;
        }
    }

    void WaitingM() {
        if(Time.time > Vals[2].ParamValue) {
            int AnchorNum = Trackingtong.RandomizerMethod(Anchors.Length, 0, Anchors.Length * 100, 0);

            transform.position = Anchors[AnchorNum].transform.position;
            // Unity's integer Random.Range excludes Dialogs.Count, so any entry can be picked.
            Dialogger.Dialogs = Dialogs[Random.Range(0, Dialogs.Count)].Dialogs;
            Dialogger.enabled = true;

            CurrState = States.Talking;
        }
    }

    void StartingM() {
        // Vals[2] holds the next appearance time: with Vals[0] at 5, Vals[1] at 10 and Time.time
        // at 100, it falls between 105 and 110.
        Vals[2].ParamValue = Time.time + Random.Range(Vals[0].ParamValue, Vals[1].ParamValue);

        CurrState = States.Waiting;
    }
}
