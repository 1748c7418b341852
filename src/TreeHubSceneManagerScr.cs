/*
 * Drives the hub's longer story cutscene as a per-frame state machine. After the player lands, it
 * runs dialogs with Elizabeth and Tim, Tim walking away, two timed sound cues, the bosses and
 * silver keys, a full-screen fade during which the bosses are repositioned, and two story gates
 * that each release one boss before a final dialog. UberM finds the player first, then calls the
 * method for CurrState, many cases also calling KeepPlayerInteractingM. Each method polls a
 * condition (dialog disabled, camera within ArrivalLen of a target, a gate reporting Open,
 * Time.time past Values[0], or the fade alpha reaching its bound) and then sets up and enters the
 * next state. Camera moves point Character_Follow.OtherToFollow at a target and wait for
 * CheckIfCameraArrivedM.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeHubSceneManagerScr : MonoBehaviour
{
    public enum Staters
    {
        AwaitingPlayer,
        ElizabethTalking1,
        AwaitingSwitchToTim,
        TimTalking,
        TimLeaving,
        ElizabethTalking2,
        AwaitingHits,
        ElizabethTalking3,
        MovingCameraToTim2,
        BossesTalking1,
        ShowingKeys,
        AfterKeysWait,
        FadingIn,
        FadeWaiting,
        FadingOut,
        AwaitingShieldGate,
        AntLeaving,
        MovingToMoth,
        AwaitingSlingGate,
        MothLeaving,
        MovingToPlayer2,
        FinalTalking,
        AwaitingLanding,
        MovingToTim1,
        MovingToPlayer1,
        BossesTalking2
    }
    /// <summary>
    /// The timed states use indices 2, 1 and 0 as the current time, the start marker and the end
    /// marker. Setup writes start = Time.time and end = start + a length, and each frame writes
    /// Time.time into index 2 until it exceeds index 0: a length of 2 armed at time 5 ends after
    /// time 7. Index 15 is also overwritten by FadingInM with the camera's current speed, and the
    /// list needs at least 17 entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //0 EndWaitTime
    //1 EndWaitMarker
    //2 StartWaitMarker
    //3 ArrivalLen
    //4 SwitchToTimWaitLen
    //5 TimTalkWaitLen
    //6 TimLeaveSpeed
    //7 Hitwaittimelen
    //8 AfterHit waitime
    //9 AfterKeyWaitLen
    //10 gArduino increase speed
    //11 FadeEndWait
    //12 PostFadeLeaveWait
    //13 AntRunSpeed
    //14 MothFloatSpeed
    //15 InitialCamSpeed
    //16 PostFadeCamSpeed
    //Ables
    //Dev Added
    //AntBoss Runs at
    //MothBoss floats
    public string AblingPref;
    /// <summary>
    /// Written as 1 by FinalTalkingM; this class never reads it.
    /// </summary>
    public string TimPref;
    public GameObject TimObjt;
    /// <summary>
    /// Tim walks toward this object's position while leaving, and it is activated after Elizabeth's
    /// third dialog as the camera's second Tim target.
    /// </summary>
    public GameObject TimBeatenObjt;
    public GameObject AntBoss;
    public GameObject MothBoss;
    /// <summary>
    /// Hidden as soon as the player enters the trigger.
    /// </summary>
    public GameObject BossesTalker;
    /// <summary>
    /// Shown by BossesTalking1M and hidden again by ShowingKeysM and BossesTalking2M; every element
    /// must be assigned.
    /// </summary>
    public GameObject[] SilverKeys;
    /// <summary>
    /// The bosses are moved to these positions at the peak of the fade-in, while the screen is
    /// covered.
    /// </summary>
    public Vector3 AntLeavePos;
    public Vector3 MothLeavePos;
    /// <summary>
    /// Each gate is raised with MakeRiseM and then polled until its CurrState is Open, which
    /// releases one boss.
    /// </summary>
    public StoryGateManagerScr ShieldGate;
    public StoryGateManagerScr SlingGate;

    GameObject PlayerS;
    Explore_Movement Explorer;
    //world movers
    Character_Follow CameraMan = new Character_Follow();


    /// <summary>
    /// Indexed 0 to 6 in story order, so seven entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Index 0 plays on each AwaitingHits expiry and index 1 when the keys appear.
    /// </summary>
    public List<AbcSoundArray> Sounds = new List<AbcSoundArray>();

    public GameObject DialogObjt;
    DialogScript Dialogger;
    //Exports
    public Texture2D Filter;
    /// <summary>
    /// Only the alpha is animated, by the fade states; the colour tints Filter when it is drawn in
    /// OnGUI.
    /// </summary>
    public Color GuiColor;
    /// <summary>
    /// Passed to GUI.depth, where lower values draw on top of other OnGUI layers.
    /// </summary>
    public int GuiDepther;
    //Dev Added To Protect against Secondpass
    public Staters CurrState;
    /// <summary>
    /// False until the first AwaitingHits timer expires. This makes the hit sound play twice and
    /// starts the dialog on the second expiry. Nothing in this class resets it.
    /// </summary>
    bool Halfed;
    //Prive functions
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Only AwaitingPlayer reacts. The player's entry freezes input, hides BossesTalker and hands
    /// the camera to the player until AwaitingLandingM sees ground.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                if (Detektor.gameObject == PlayerS)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    CameraMan.OtherToFollow = PlayerS;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                    BossesTalker.SetActive(false);
                    CurrState = Staters.AwaitingLanding;

                }
                break;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // The Character_Follow created at the field is replaced here by the main camera's
        // component, which all later camera moves use.
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CurrState = Staters.AwaitingPlayer;
        // PlayerPrefs.GetInt returns 0 for an unset key, so the scene stays inactive unless
        // AblingPref is 1. FinalTalkingM writes 0 so it does not run again.
        if (PlayerPrefs.GetInt(AblingPref) != 1)
        {
            gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// The full-screen Filter is drawn on every GUI event, but only in the three fade states;
    /// outside them nothing is drawn, whatever alpha GuiColor holds.
    /// </summary>
    private void OnGUI()
    {
        if (CurrState == Staters.FadingIn || CurrState == Staters.FadeWaiting || CurrState == Staters.FadingOut)
        {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }
    void UberM()
    {
        // One frame finds PlayerS and a later frame reads its Explore_Movement; no state runs
        // before both exist.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

        }
        else
        {
            // KeepPlayerInteractingM is not called for AwaitingLanding, ElizabethTalking1,
            // MovingToTim1, MovingCameraToTim2, or FadingOut and every case after it in this
            // switch.
            switch (CurrState)
            {
                case Staters.AwaitingLanding:
                    
                    AwaitingLandingM();
                    

                    break;
                case Staters.ElizabethTalking1:

                    ElizabethTalking1M();
                    break;
                case Staters.AwaitingSwitchToTim:
                    KeepPlayerInteractingM();
                    WaitingToTim1M();
                    break;
                case Staters.MovingToTim1:

                    MovingToTim1M();
                    break;
                case Staters.TimTalking:
                    KeepPlayerInteractingM();
                    TimTalking1M();
                    break;
                case Staters.TimLeaving:
                    KeepPlayerInteractingM();
                    TimLeavingM();
                    break;
                case Staters.MovingToPlayer1:
                    KeepPlayerInteractingM();
                    MovingToPlayer1M();
                    break;
                case Staters.ElizabethTalking2:
                    KeepPlayerInteractingM();
                    ElizabethTalking2M();
                    break;
                case Staters.AwaitingHits:
                    KeepPlayerInteractingM();
                    AwaitingHitsM();
                    break;
                case Staters.ElizabethTalking3:
                    KeepPlayerInteractingM();
                    ElizabethTalking3M();
                    break;
                case Staters.MovingCameraToTim2:
                    
                    MovingToTim2M();
                    break;
                case Staters.BossesTalking1:
                    KeepPlayerInteractingM();
                    BossesTalking1M();
                    break;
                case Staters.ShowingKeys:
                    KeepPlayerInteractingM();
                    ShowingKeysM();
                    break;
                case Staters.BossesTalking2:
                    KeepPlayerInteractingM();
                    BossesTalking2M();
                    break;
                case Staters.AfterKeysWait:
                    KeepPlayerInteractingM();
                    AfterKeysWaitM();
                    break;
                case Staters.FadingIn:
                    KeepPlayerInteractingM();
                    FadingInM();
                    break;
                case Staters.FadeWaiting:
                    KeepPlayerInteractingM();
                    FadeHoldingM();
                    break;
                case Staters.FadingOut:
                    FadingOutM();
                    break;
                case Staters.AwaitingShieldGate:
                    AwaitingShieldGateM();
                    break;
                case Staters.AntLeaving:
                    AntLeavingM();
                    break;
                case Staters.MovingToMoth:
                    MovingToMothM();
                    break;
                case Staters.AwaitingSlingGate:
                    AwaitingSlingGateM();
                    break;
                case Staters.MothLeaving:
                    MothLeavingM();
                    break;
                case Staters.MovingToPlayer2:
                    MovingToPlayer2M();
                    break;
                case Staters.FinalTalking:
                    FinalTalkingM();
                    break;
            }
        }
    }
    /// <summary>
    /// Runs when the last dialog closes. It restores the camera speed that FadingInM saved in index
    /// 15 and returns the camera to the player. It then clears AblingPref so Start disables this
    /// object on later loads and deactivates this object, which stops its Update.
    /// </summary>
    void FinalTalkingM()
    {
        if(Dialogger.enabled == false)
        {
            CameraMan.spped = Values[15].ParamValue;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            
            PlayerPrefs.SetInt(AblingPref, 0);
            PlayerPrefs.SetInt(TimPref, 1);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The moth keeps moving until the camera reaches the player; it is then hidden and the final
    /// dialog opens.
    /// </summary>
    void MovingToPlayer2M()
    {
        if (CheckIfCameraArrivedM(PlayerS.transform.position))
        {
            MothBoss.SetActive(false);
            Dialogger.Dialogs = Dialogs[6].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalTalking;
        }
        else
        {
            MoveBossM(MothBoss,Values[14].ParamValue);
        }
    }
    /// <summary>
    /// The moth moves on every frame, including the one where the wait ends, so there is no pause
    /// before MovingToPlayer2M takes over its movement.
    /// </summary>
    void MothLeavingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CameraMan.OtherToFollow = PlayerS;
            CurrState = Staters.MovingToPlayer2;
        }
        MoveBossM(MothBoss, Values[14].ParamValue);

    }
    /// <summary>
    /// Once the sling gate opens, the same PostFadeLeaveWait (index 12) used for the ant is armed
    /// before the camera leaves the moth.
    /// </summary>
    void AwaitingSlingGateM()
    {
        if (SlingGate.CurrState == StoryGateManagerScr.Staters.Open)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[12].ParamValue + Values[1].ParamValue;
            CurrState = Staters.MothLeaving;
        }

    }
    /// <summary>
    /// The ant keeps running until the camera reaches the moth. The ant is then hidden and the
    /// second gate is raised.
    /// </summary>
    void MovingToMothM()
    {
        if (CheckIfCameraArrivedM(MothBoss.transform.position))
        {
            AntBoss.SetActive(false);
            SlingGate.MakeRiseM();
            CurrState = Staters.AwaitingSlingGate;
        }
        else
        {
            MoveBossM(AntBoss,Values[13].ParamValue);
        }
    }
    /// <summary>
    /// Moves the ant every frame; after the wait, the camera switches to the moth while the ant
    /// keeps running in MovingToMothM.
    /// </summary>
    void AntLeavingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CameraMan.OtherToFollow = MothBoss;
            CurrState = Staters.MovingToMoth;
        }
        MoveBossM(AntBoss,Values[13].ParamValue);

    }
    /// <summary>
    /// The step is the boss's negated right vector times Speed and deltaTime, so Speed is in units
    /// per second. Translate is called without a Space argument, so the vector is applied in the
    /// boss's local axes.
    /// </summary>
    void MoveBossM(GameObject BossObjt,float Speed)
    {
        BossObjt.transform.Translate(-BossObjt.transform.right*Speed*Time.deltaTime);
    }
    /// <summary>
    /// Starts the ant's run clip by name on its tk2dSpriteAnimator and arms the leave wait.
    /// </summary>
    void AwaitingShieldGateM()
    {
        if(ShieldGate.CurrState == StoryGateManagerScr.Staters.Open)
        {
            AntBoss.GetComponent<tk2dSpriteAnimator>().Play("X Ant Rover L Run");
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[12].ParamValue + Values[1].ParamValue;
            CurrState = Staters.AntLeaving;
        }
    }
    /// <summary>
    /// Alpha falls by index 10 per frame, not per second. With a step of 0.25 it goes 1, 0.75, 0.5,
    /// 0.25, 0, and on the next frame the shield gate rises.
    /// </summary>
    void FadingOutM()
    {

        if(GuiColor.a > 0)
        {
            GuiColor.a -= Values[10].ParamValue;
        }
        else
        {
            ShieldGate.MakeRiseM();
            CurrState = Staters.AwaitingShieldGate;
        }
    }
    /// <summary>
    /// Resets alpha to exactly 1, because FadingInM can overshoot: a step of 0.3 climbs 0.3, 0.6,
    /// 0.9 and then 1.2.
    /// </summary>
    void FadeHoldingM()
    {
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue> Values[0].ParamValue)
        {
            GuiColor.a = 1;
            CurrState = Staters.FadingOut;
        }
    }
    /// <summary>
    /// Alpha rises by index 10 per frame. When the screen is covered, the camera speed is swapped
    /// for PostFadeCamSpeed, with the old speed kept in index 15 for FinalTalkingM. The bosses are
    /// then placed at their leave positions and the camera is pointed at the ant, so the jump is
    /// hidden.
    /// </summary>
    void FadingInM()
    {
        if(GuiColor.a < 1)
        {
            GuiColor.a += Values[10].ParamValue;
        }
        else
        {
            Values[15].ParamValue = CameraMan.spped;
            CameraMan.spped = Values[16].ParamValue;
            AntBoss.transform.position = AntLeavePos;
            MothBoss.transform.position = MothLeavePos;
            CameraMan.OtherToFollow = AntBoss;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[11].ParamValue + Values[1].ParamValue;
            CurrState = Staters.FadeWaiting;
        }
        
    }
    /// <summary>
    /// Once the wait ends, alpha is zeroed so FadingInM starts from a clear screen.
    /// </summary>
    void AfterKeysWaitM()
    {
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            GuiColor.a = 0;
            CurrState = Staters.FadingIn;
        }
    }
    /// <summary>
    /// After the key dialog closes, the keys are hidden and AfterKeyWaitLen is armed before the
    /// fade.
    /// </summary>
    void BossesTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            SilverKeysAblingM(false);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[9].ParamValue + Values[1].ParamValue;
            CurrState = Staters.AfterKeysWait;
        }
    }
    /// <summary>
    /// Keys stay visible for the AfterHit wait (index 8), then the bosses' second dialog opens.
    /// </summary>
    void ShowingKeysM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            SilverKeysAblingM(false);
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BossesTalking2;
        }
    }
    /// <summary>
    /// When the bosses' first dialog ends, the silver keys appear with the keys sound and the
    /// AfterHit wait (index 8) is armed.
    /// </summary>
    void BossesTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            SilverKeysAblingM(true);
            Trackingtong.PlayOneShotOnSecondary(Sounds[1].Sound);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[8].ParamValue + Values[1].ParamValue;
            CurrState = Staters.ShowingKeys;
        }
    }
    /// <summary>
    /// Every element of SilverKeys must be assigned, or SetActive fails on the missing one.
    /// </summary>
    void SilverKeysAblingM(bool ToMake)
    {
        for (int i = 0; i < SilverKeys.Length; i++)
        {
            SilverKeys[i].SetActive(ToMake);
        }
    }
    /// <summary>
    /// There is no else branch, because Character_Follow moves the camera toward TimBeatenObjt
    /// itself and nothing else needs to move here.
    /// </summary>
    void MovingToTim2M()
    {
        if (CheckIfCameraArrivedM(TimBeatenObjt.transform.position))
        {
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BossesTalking1;
        }
    }
    /// <summary>
    /// After Elizabeth's third dialog, Tim's beaten form and both bosses are activated and the
    /// camera heads to Tim.
    /// </summary>
    void ElizabethTalking3M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            TimBeatenObjt.SetActive(true);
            AntBoss.SetActive(true);
            MothBoss.SetActive(true);
            CameraMan.OtherToFollow = TimBeatenObjt;
            CurrState = Staters.MovingCameraToTim2;
        }
    }
    /// <summary>
    /// Each expiry plays Sounds[0] and re-arms Hitwaittimelen. For example, with a length of 2
    /// armed at 10: at 12 the sound plays and Halfed becomes true with a new end of 14; at 14 the
    /// sound plays again and the dialog opens.
    /// </summary>
    void AwaitingHitsM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[0].Sound);
            //Dev Added
            if (Halfed)
            {
                Dialogger.Dialogs = Dialogs[3].Dialogs;
                Dialogger.enabled = true;
                CurrState = Staters.ElizabethTalking3;
            }
            Halfed = true;
            //End
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[7].ParamValue + Values[1].ParamValue;
        }
    }
    /// <summary>
    /// Arms the first hit wait when Elizabeth's second dialog closes.
    /// </summary>
    void ElizabethTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[7].ParamValue + Values[1].ParamValue;
            CurrState = Staters.AwaitingHits;
        }
    }
    /// <summary>
    /// Tim keeps walking until the camera is back on the player. He is then hidden and Elizabeth's
    /// second dialog opens at the player.
    /// </summary>
    void MovingToPlayer1M()
    {
        if (CheckIfCameraArrivedM(PlayerS.transform.position))
        {
            TimObjt.SetActive(false);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.ElizabethTalking2;
        }
        else
        {
            TimLeaverMoverM();
        }

    }
    /// <summary>
    /// Tim walks every frame, and after TimTalkWaitLen the camera returns to the player.
    /// </summary>
    void TimLeavingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CameraMan.OtherToFollow = PlayerS;
            CurrState = Staters.MovingToPlayer1;
        }
        TimLeaverMoverM();

    }
    /// <summary>
    /// The direction is recomputed each frame from world positions and normalized, so the speed in
    /// index 6 is in units per second. A zero offset normalizes to zero and Tim stops.
    /// </summary>
    void TimLeaverMoverM()
    {
        Vector3 TimMoveDirection = (TimBeatenObjt.transform.position - TimObjt.transform.position).normalized;
        TimObjt.transform.Translate(TimMoveDirection * Values[6].ParamValue * Time.deltaTime);

    }
    /// <summary>
    /// Arms TimTalkWaitLen after Tim's dialog closes, before he starts leaving.
    /// </summary>
    void TimTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[5].ParamValue + Values[1].ParamValue;
            CurrState = Staters.TimLeaving;
        }
    }
    /// <summary>
    /// Tim's dialog opens only once the camera is within ArrivalLen of him.
    /// </summary>
    void MovingToTim1M()
    {
        if (CheckIfCameraArrivedM(TimObjt.transform.position))
        {
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.TimTalking;
        }

    }
    /// <summary>
    /// After SwitchToTimWaitLen, the camera is pointed at Tim.
    /// </summary>
    void WaitingToTim1M()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CameraMan.OtherToFollow = TimObjt;
            CurrState = Staters.MovingToTim1;
        }

    }
    /// <summary>
    /// When Elizabeth's first dialog closes, the SwitchToTimWaitLen wait (index 4) is armed.
    /// </summary>
    void ElizabethTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[4].ParamValue + Values[1].ParamValue;
            CurrState = Staters.AwaitingSwitchToTim;
        }
    }
    /// <summary>
    /// Arrival means the camera lies within plus or minus index 3 of the target on x and y, with z
    /// ignored and no height offset. With an ArrivalLen of 0.5 and a target at (10, 2), a camera at
    /// (10.3, 1.6) counts as arrived.
    /// </summary>
    bool CheckIfCameraArrivedM(Vector3 TargetPos)
    {
        bool state = false;
        TargetPos = new Vector3(TargetPos.x, TargetPos.y , TargetPos.z);
        Vector3 CurrPos = CameraMan.transform.position;
        if (CurrPos.x >= TargetPos.x - Values[3].ParamValue &&
            CurrPos.x <= TargetPos.x + Values[3].ParamValue &&
            CurrPos.y >= TargetPos.y - Values[3].ParamValue &&
            CurrPos.y <= TargetPos.y + Values[3].ParamValue)
        {
            state = true;
        }
        return state;
    }
    /// <summary>
    /// After landing, Tim is activated and the ant is set to its idle clip, then Elizabeth's first
    /// dialog opens at the player.
    /// </summary>
    void AwaitingLandingM()
    {
        if (Explorer.GroundBelow)
        {
            
            AntBoss.GetComponent<tk2dSpriteAnimator>().Play("X Ant Rover L Idle");
            TimObjt.SetActive(true);
            Explorer.left = false;
            Explorer.right = true;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.ElizabethTalking1;

        }
    }
    /// <summary>
    /// Sets Interacting again only when another state has replaced it, so the player stays held
    /// through the sequence.
    /// </summary>
    void KeepPlayerInteractingM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }
}
