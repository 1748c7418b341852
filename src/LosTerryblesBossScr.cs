/*
 * Shows a dialog repeatedly at random intervals. Each cycle picks a due time and waits for it,
 * then shows a random dialog set at one of two anchors. It waits until the dialog component
 * switches itself off before starting again. In the grey scene the dialog is held back until the
 * player is exploring.
 */
using UnityEngine;
using System.Collections.Generic;


public class LosTerryblesBossScr : MonoBehaviour
{
    public GameObject DiagObjt;
    AutoDialogScript Dialogger;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public GameObject[] Anchors;
    public enum States
    {
        Starting,
        Waiting,
        Talking
    }
    public States CurrState;
    public enum SceneTypes
    {
        NormalScene,
        GreyScene
    }

    public SceneTypes SceneType;

    void Start()
    {
        Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
    }

    void Update()
    {
        UberM();
    }


    void UberM()
    {
        switch(CurrState)
        {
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


    void TalkingM()
    {
        // The dialog component disabling itself counts as the end of the conversation and restarts
        // the cycle.
        if (Dialogger.enabled == false)
        {
            CurrState = States.Starting;
        }
    }
    void WaitingM()
    {
        if (Time.time > Vals[2].ParamValue)
        {
            switch(SceneType)
            {
                case SceneTypes.NormalScene:
                    DoItM();
                    break;
                case SceneTypes.GreyScene:
                    if(Trackingtong.PlayerFindingMethod3(). 
                        GetComponent<Explore_Movement>().Over_State == 
                        Explore_Movement.Player_States.Exploring)
                    {
                        DoItM();
                    }
                    break;
            }
        }
    }


    void DoItM()
    {
        // A result of 0 or 1 places the dialog at the first or second anchor; any other result
        // keeps its current position.
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                DiagObjt.transform.position = Anchors[0].transform.position;
                break;
            case 1:
                DiagObjt.transform.position = Anchors[1].transform.position;
                break;
        }
        // Integer Random.Range excludes its upper bound, so any entry can be picked; an empty
        // Dialogs list cannot be used here.
        Dialogger.Dialogs = Dialogs[Random.Range(0, Dialogs.Count)].Dialogs;
        Dialogger.enabled = true;
        CurrState = States.Talking;
    }

    void StartingM()
    {
        // Float Random.Range includes both ends, so Vals[0]=3 and Vals[1]=8 make the dialog due 3
        // to 8 seconds from now; Vals needs at least three entries.
        Vals[2].ParamValue = Time.time + Random.Range(Vals[0].ParamValue, Vals[1].ParamValue);
        CurrState = States.Waiting;
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
