/*
 * Starts a conversation after the player falls on their face and gets back up. Update first finds
 * the player and then its movement script. FindingDownedPlayer waits for FacePlanting and then
 * Idle, locks the player into Interacting, moves the dialog object to the player and enables its
 * DialogScript with the first dialog set. Talking keeps the dialog at the player until the dialog
 * turns itself off, then writes AblingPref as 0, optionally enables ToEnable and deactivates this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloodedTreeTalkPromptScr : MonoBehaviour {

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public string AblingPref;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public GameObject DialogObjt;

    private DialogScript Dialogger;

    /// <summary>
    /// Makes the check two-step: an Idle player triggers only after FacePlanting has been seen.
    /// </summary>
    private bool FoundDowned;

    public bool EnablesOnFinish;
    public GameObject[] ToEnable;

    public enum Staters
    {
        FindingDownedPlayer, Talking, Done
    }
    public Staters CurrState;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        FoundDowned = false;
        Dialogger = DialogObjt.GetComponent<DialogScript>();
    }

    private void Update()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }else { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
        }else
        {
            switch (CurrState)
            {
                case Staters.FindingDownedPlayer:
                    FindingDownedPlayerM();
                    break;
                case Staters.Talking:
                    TalkingM();
                    break;
                case Staters.Done:
                    break;
                default:
                    break;
            }
        }
    }

    private void TalkingM()
    {
        if (!Dialogger.enabled)
        {
            // Reached once the DialogScript turns itself off.
            PlayerPrefs.SetInt(AblingPref, 0);
            
            if (EnablesOnFinish) { Trackingtong.ObjectCheckEnabler(ToEnable); }

            // Deactivating the object stops Update, so this branch runs once.
            gameObject.SetActive(false);
        }else { DialogObjt.transform.position = PlayerS.transform.position; }
    }
    private void FindingDownedPlayerM()
    {
        if (!FoundDowned)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
            {
                FoundDowned = true;
            }
        }
        else
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                DialogObjt.transform.position = PlayerS.transform.position;
                // Only the first entry of Dialogs is used, so the list must not be empty.
                Dialogger.Dialogs = Dialogs[0].Dialogs;
                Dialogger.enabled = true;

                CurrState = Staters.Talking;
            }
        }
    }
}
