using System.Collections.Generic;
using UnityEngine;

// Script for the management of the secret store
public class BachaqueroManagerScr : MonoBehaviour
{

    // Player and objects
    public GameObject PlayerS;                                      // Player 
    public Explore_Movement Explorer;                              // Player Script
    public GameObject Bachaco;                                      // Parent
    tk2dSprite BachacoSpritter;                                     // Sprite of the bachaco
    bool PlayerHere;                                                // Check if hte player is actively in the trigger

    // Icons and things
    public GameObject TalkIcon;                                     // Object to enable and disable
    public GameObject TransTalkIcon;                                // Object to enable and disable
   
    // Dialgo process
    public PrefsBuilderScript FirstTalkPref;                        // The player pref to check if we have talked with the probe at least once
    public GameObject DialogObjt;                                   // Name of dialog object
    DialogScript Dialogger;                                         // Dialog
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>(); // Array of dialog enablers

    // Store
    public BachaqueroStoreScr StoreScr;                             // Store of the bachaquero

    // State Machine
    public enum Staters { Idle, PreStoreTalking, StoreActive, PostStoreTalking };
    public Staters CurrState;
    // Tracking funstions
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();                    // Trackingth Function call
   
    /// <summary>
    /// When the player enters the trigger collider, flag that the player is here
    /// </summary>
    /// <param name="Boxer"></param>
    void OnTriggerEnter(Collider Boxer)
    {
        if (Boxer.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// When exiting out of hte box trigger collider attached, turn off or on
    /// </summary>
    /// <param name="Boxer"></param>
    void OnTriggerExit(Collider Boxer)
    {
        if (Boxer.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    /// <summary>
    /// Set up hte player and the tag finders
    /// </summary>
    void Start()
    {
        PlayerHere = false;
        TalkIcon.SetActive(false);
        TransTalkIcon.SetActive(false);

        BachacoSpritter = Bachaco.GetComponent<tk2dSprite>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
    }

    /// <summary>
    /// Make sure the player is not null and baseic update loop
    /// </summary>
    void Update()
    {
        // UberM runs every frame and does nothing until the player references have been filled in.
        UberM();   
    }

    /// <summary>
    /// Main loop function controller
    /// </summary>
    void UberM()
    {
        // Main  start
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.PreStoreTalking:
                    PreStoreTalkingM();
                    break;
                case Staters.StoreActive:
                    ActiveStoreM();
                    break;
                case Staters.PostStoreTalking:
                    PostStoreTalkingM();
                    break;
            }
        }
    }

    /// <summary>
    /// After purchases have completed, the last bit of dialog ends and then the player ventures onward through the world map
    /// </summary>
    void PostStoreTalkingM()
    {
        // The shared dialog object turns itself off when its dialog ends, so the enabled flag
        // works as the completion signal.
        if (Dialogger.enabled == false)
        {
            CurrState = Staters.Idle;
        }
    }

    /// <summary>
    /// When the store has been enabled we can push through with the store forward
    /// </summary>
    void ActiveStoreM()
    {
        // The store turning itself off signals that the player has left it; after a purchase a
        // thank-you dialog follows, and otherwise the player is sent straight back to exploring.
        if(StoreScr.enabled == false)
        {
            if(StoreScr.Purchased)
            {
                // Dialogs is expected to hold three entries: 0 is the first greeting, 1 is the
                // repeat greeting, and 2 is the thanks after a purchase.
                Dialogger.Dialogs = Dialogs[2].Dialogs;
                Dialogger.enabled = true;
                CurrState = Staters.PostStoreTalking;
            }
            else
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrState = Staters.Idle;
            }
        }  
    }

    /// <summary>
    /// Before entering the store turn on the dialog that goes for the character, and then proceed to turn on the store
    /// </summary>
    void PreStoreTalkingM()
    {
        // While the greeting plays, the talk icons stay hidden; the store opens only after the
        // dialog has disabled itself.
        if (Dialogger.enabled == false)
        {
            // When the first dialog is complete, we can start up the store
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            SprittesPreppingM();
            StoreScr.enabled = true;
            CurrState = Staters.StoreActive;
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, false);
            Trackingtong.ActionIconEnabler(TransTalkIcon, false);
        }
    }

    /// <summary>
    /// Turn on the dialogs and sprite face the player and set the state of teh dialog fro the store to active
    /// </summary>
    void StartTheStoreM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        SprittesPreppingM();
        // The dialog object is moved onto the player before it plays.
        DialogObjt.transform.position = PlayerS.transform.position; // For now, as there are no PitchControllers
        // When the first bit of dialog has not been shown yet then use the first variation, otherwise use the second
        if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
        {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);
        }
        else
        {
            Dialogger.Dialogs = Dialogs[1].Dialogs;
        }
        // Changing the state in the same frame stops IdleM from starting the store again while the
        // dialog is open.
        Dialogger.enabled = true;
        CurrState = Staters.PreStoreTalking;
    }

    void SprittesPreppingM()
    {
        // The merchant and the player are turned to face each other based on which side of the
        // merchant the player stands.
        if (PlayerS.transform.position.x < Bachaco.transform.position.x)
        {
            Explorer.left = false;
            Explorer.right = true;
            BachacoSpritter.FlipX = true;
        }
        else
        {
            Explorer.left = true;
            Explorer.right = false;
            BachacoSpritter.FlipX = false;
        }
    }

    /// <summary>
    /// If the player enters the box collider then we can activate the talk sign
    /// </summary>
    void IdleM()
    {
        // show or Cease the talk icons
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere); 
        // The two icons always show opposite states: the talk icon while the player is in range,
        // and the other icon otherwise.
        Trackingtong.ActionIconEnabler(TransTalkIcon, !PlayerHere);

        // The store opens only when the player is inside the trigger and CheckIfCanInteract allows
        // it.
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            StartTheStoreM();
        }
    }

}
