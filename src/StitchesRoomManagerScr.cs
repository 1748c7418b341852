/*
 * Sets up a room's characters from saved progress and opens dialog when the player interacts.
 * Start hides every character group, then shows one of them. The stand-by, ice-stone and
 * lava-stone prefs are checked in that order; if none matches, the chairman group is shown in
 * Idle. Trigger callbacks track whether the player is inside. In Idle, a button press starts a
 * dialog chosen by saved prefs, and Talking returns to Idle once DialogScript disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class StitchesRoomManagerScr : MonoBehaviour
{
    /// <summary>
    /// Paired by index with Dialogs: a match on entry i selects Dialogs[i], so Dialogs needs at
    /// least as many entries.
    /// </summary>
    public List<PrefsBuilderScript> CheckPreffers=new List<PrefsBuilderScript>();
    public List< DialogPrefChooserScript > Dialogs=new List<DialogPrefChooserScript>();
    public PrefsBuilderScript SpeechStandByPref;
    public PrefsBuilderScript IceStonePref;
    public PrefsBuilderScript LavaStonePref;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject ActionIcon;
    public GameObject TransIcon;

    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public GameObject ChairmanObjects;
    public GameObject HideManObjects1;
    public GameObject HideManObjects2;
    public GameObject InactiveObjects;
    public GameObject IceStoneObjects;
    public GameObject LavaStoneObjects;

    /// <summary>
    /// Set by the enter and stay callbacks and cleared on exit.
    /// </summary>
    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public enum Staters
    {
        Starting,
        Idle,
        Talking,
        Inactive,
        IceStoneIdle,
        IceStoneTalking,
        LavaStoneIdle,
        LavaStoneTalking
    }
    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag== "Player")
        {
            // The player object and its movement component are cached on first contact only.
            if (Explorer==null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Re-asserts PlayerHere on every physics step while the player is inside.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Use this for initialization
    void Start ()
    {
        CurrState = Staters.Starting;

        Dialogger = DialogObjt.GetComponent<DialogScript>();

        // Every group is hidden first, so only the one chosen below ends up visible.
        DisableButM();

        // The first pref whose saved int equals its PrefValue wins; PlayerPrefs.GetInt returns 0
        // for a missing key, so a PrefValue of 0 matches unsaved progress.
        if (PlayerPrefs.GetInt(SpeechStandByPref.PrefName)== SpeechStandByPref.PrefValue)
        {
            InactiveObjects.SetActive(true);
            CurrState = Staters.Inactive;
        }
        else if (PlayerPrefs.GetInt(IceStonePref.PrefName) == IceStonePref.PrefValue)
        {
            IceStoneObjects.SetActive(true);
            CurrState = Staters.IceStoneIdle;
        }
        else if (PlayerPrefs.GetInt(LavaStonePref.PrefName) == LavaStonePref.PrefValue)
        {
            LavaStoneObjects.SetActive(true);
            CurrState = Staters.LavaStoneIdle;
        }
        else
        {
            switch (Trackingtong.RandomizerMethod(3, 0, 3000, 0))
            {
                case 0:
                    ChairmanObjects.SetActive(true);
                    break;
                case 1:
                    ChairmanObjects.SetActive(true);
                    break;
                case 2:
                    ChairmanObjects.SetActive(true);
                    break;
            }
            // Idle is the only state from which a conversation can begin.
            CurrState = Staters.Idle;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                // The action icon shows only while the player is in the room; the transition icon
                // is always hidden in Idle.
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                Trackingtong.ActionIconEnabler(TransIcon, false);

                IdleM();
                break;
            case Staters.Talking:
                Trackingtong.ActionIconEnabler(ActionIcon, false);

                TalkingM();
                break;
            // The inactive and stone states only hide the icon and read no input, so no dialog
            // opens from them.
            case Staters.Inactive:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            case Staters.IceStoneIdle:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            case Staters.LavaStoneIdle:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
        }
    }

    void TalkingM()
    {
        // The conversation is treated as over when DialogScript has disabled itself.
        if (!Dialogger.enabled)
        {
            CurrState = Staters.Idle;
        }
    }

    void IdleM()
    {
        if (PlayerHere)
        {
            // A press counts only while both the player's overall state and explore state are
            // Normal.
            if (Explorer.Over_State==Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            IdlePressM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            IdlePressM();
                        }
                        break;
                }
            }
        }
        
    }

    void IdlePressM()
    {
        // The player is locked into Interacting and turned to face left before the dialog opens.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = true;
        Explorer.right = false;
        DialogObjt.transform.position = PlayerS.transform.position;
        int CurrChoice=0;
        // The loop never breaks, so the last matching entry wins, and with no match the choice
        // stays 0; if entries 0 and 2 both match, dialog 2 is used.
        for (int i=0;i<CheckPreffers.Count;i++)
        {
            if (PlayerPrefs.GetInt(CheckPreffers[i].PrefName) == CheckPreffers[i].PrefValue)
            {
                CurrChoice = i;
            }
        }
        Dialogger.Dialogs= Dialogs[CurrChoice].Dialogs;
        // The pref is written as the dialog starts, so it affects the next press or the next
        // Start.
        if (Dialogs[CurrChoice].SetsPref)
        {
            PlayerPrefs.SetInt(Dialogs[CurrChoice].PrefToSet, Dialogs[CurrChoice].PrefValue);
        }

        // Enabling DialogScript starts the conversation; TalkingM watches this same flag.
        Dialogger.enabled = true;
        CurrState = Staters.Talking;
    }

    /// <summary>
    /// Hides all six character groups.
    /// </summary>
    void DisableButM()
    {
        InactiveObjects.SetActive(false);
        ChairmanObjects.SetActive(false);
        HideManObjects1.SetActive(false);
        HideManObjects2.SetActive(false);
        IceStoneObjects.SetActive(false);
        LavaStoneObjects.SetActive(false);
    }

    /// <summary>
    /// Hides the inactive group and any chairman or hide-man group other than LeaveOn; the stone
    /// groups are left as they are.
    /// </summary>
    void DisableButM(GameObject LeaveOn)
    {
        InactiveObjects.SetActive(false);

        if (ChairmanObjects!= LeaveOn)
        {
            ChairmanObjects.SetActive(false);
        }
        if (HideManObjects1!= LeaveOn)
        {
            HideManObjects1.SetActive(false);
        }
        if (HideManObjects2!=LeaveOn)
        {
            HideManObjects2.SetActive(false);
        }
    }
}
