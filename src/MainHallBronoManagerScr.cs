/*
 * Runs a one-time scripted encounter as a state machine that Update advances once per frame. It
 * first waits for PlayerTrackingFunctions to find the player and its movement component, then
 * hides Brono and waits for the player to touch this trigger. After that the player is frozen, and
 * once the player is grounded a chain of timed states shows exclamations over the player and then
 * Brono, moves the camera anchor, and walks Brono away. It ends by saving the completion pref and
 * deactivating the parent object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainHallBronoManagerScr : MonoBehaviour {
    public PrefsBuilderScript PrefOnDone;
    public GameObject Brono;
    tk2dSprite BroSpritter;
    GameObject PlayerS;
    Explore_Movement Explorer;
    public Character_Follow CameraMan;
    public GameObject CameraAnchorObjt;
    public GameObject DialogObjt;
    DialogScript Dialogger;
    public Vector3 PlayerOffset, BronoOffset;
    /// <summary>
    /// Slot 0 holds the current deadline and slot 1 the time the step began. Slots 2 to 7 are the
    /// waits for the successive timed states and slot 8 is Brono's walking speed, so the list needs
    /// at least nine entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;
    public enum Staters {
        CatchingPlayer, AwaitingPlayer, AwaitingLanding, AwaitingPlayerShock, MovingToBrono, AwaitingAtBrono, BronoShocking, BronoLeaving, FinalTalking, PrePlayerShock
    }

    void OnTriggerEnter(Collider Detektor) {
        if(CurrState == Staters.AwaitingPlayer && Detektor.gameObject == PlayerS) {
            MakePlayerWaitedM();
        }
    }
    /// <summary>
    /// Handling Stay as well as Enter starts the sequence even if the player is already inside the
    /// trigger when AwaitingPlayer begins. The state check stops repeats, because MakePlayerWaitedM
    /// leaves that state at once.
    /// </summary>
    void OnTriggerStay(Collider Detektor) {
        if(CurrState == Staters.AwaitingPlayer && Detektor.gameObject == PlayerS) {
            MakePlayerWaitedM();
        }
    }
    /// <summary>
    /// Sets the player to Interacting with the left flag set and points the tracking helper at the
    /// player. The timed chain then waits in AwaitingLanding until the player stands on ground.
    /// </summary>
    void MakePlayerWaitedM() {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = true;
        Explorer.right = false;
        Trackingtong.MakeFollowOther(PlayerS);
        CurrState = Staters.AwaitingLanding;
    }

    // Use this for initialization
    void Start() {
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        BroSpritter = Brono.GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update() {
        UberM();
    }
    void UberM() {
        switch(CurrState) {
            case Staters.CatchingPlayer:
                CatchingPlayerM();
                break;
            case Staters.AwaitingPlayer:
                Trackingtong.ObjectCheckEnabler(Brono);
                break;
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.PrePlayerShock:
                PrePlayerShockM();
                break;
            case Staters.AwaitingPlayerShock:
                PlayerShockM();
                break;
            case Staters.MovingToBrono:
                MovingToBronoM();
                break;
            case Staters.AwaitingAtBrono:
                AwaitingAtBronoM();
                break;
            case Staters.BronoShocking:
                BronoShockM();
                break;
            case Staters.BronoLeaving:
                BronoLeavingM();
                break;
            case Staters.FinalTalking:
                FinalTalkingM();
                break;
        }
    }
    void FinalTalkingM() {
        MakeBronoLeaveM();
        if(!Dialogger.enabled) {
            PlayerPrefs.SetInt(PrefOnDone.PrefName, PrefOnDone.PrefValue);
            transform.parent.gameObject.SetActive(false);
        }
    }
    void BronoLeavingM() {
        MakeBronoLeaveM();
        // Brono keeps walking until the Values[7] wait set by BronoShockM runs out. Then exploring
        // is restored, the pref is saved and the camera anchor is put on the player before the
        // parent is switched off.
        if(Time.time > Values[0].ParamValue) {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            Trackingtong.MakeFollowPlayer();
            PlayerPrefs.SetInt(PrefOnDone.PrefName, PrefOnDone.PrefValue);
            CameraAnchorObjt.transform.position = PlayerS.transform.position;
            transform.parent.gameObject.SetActive(false);
        }
    }
    void MakeBronoLeaveM() {
        if(BroSpritter.FlipX) {
            BroSpritter.FlipX = !BroSpritter.FlipX;
        }
        // Translate moves Brono along its own left axis at Values[8] units per second, so 2 at a
        // 0.02 s frame moves it 0.04 units.
        Brono.transform.Translate(Vector3.left * Values[8].ParamValue * Time.deltaTime);
    }
    void BronoShockM() {
        if(Time.time > Values[0].ParamValue) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
            CurrState = Staters.BronoLeaving;
        }
    }
    void AwaitingAtBronoM() {
        if(Time.time > Values[0].ParamValue) {
            Trackingtong.MakeExclamation(Brono, BronoOffset);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
            CurrState = Staters.BronoShocking;
        }
    }
    void MovingToBronoM() {
        if(Time.time > Values[0].ParamValue) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrState = Staters.AwaitingAtBrono;
        }
    }
    void PlayerShockM() {
        if(Time.time > Values[0].ParamValue) {
            CameraAnchorObjt.transform.position = Brono.transform.position;
            Trackingtong.MakeFollowOther(CameraAnchorObjt);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            CurrState = Staters.MovingToBrono;
        }
    }
    void PrePlayerShockM() {
        if(Time.time > Values[0].ParamValue) {
            Brono.SetActive(true);
            Trackingtong.MakeExclamation(PlayerS, PlayerOffset);
            Values[1].ParamValue = Time.time;
            // Example: if AwaitingLandingM ran at 10 s with Values[2] at 1.5, the deadline is
            // 11.5. The first frame after 11.5 shows Brono, and with Values[3] at 2 the next
            // deadline becomes 13.5.
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
            CurrState = Staters.AwaitingPlayerShock;
        }
    }
    void AwaitingLandingM() {
        if(Explorer.GroundBelow) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
            CurrState = Staters.PrePlayerShock;
        }
    }
    void CatchingPlayerM() {
        // PlayerAndExploreFillerM fills PlayerS and Explorer by reference, and this state repeats
        // every frame until it returns true.
        if(Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer)) {
            Brono.SetActive(false);
            CurrState = Staters.AwaitingPlayer;
        }
    }
}
