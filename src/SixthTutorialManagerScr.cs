/*
 * Runs a one-time tutorial for the first fight as a state machine that Update advances one step
 * per frame through CurrState. Start either deactivates the object or caches the enemy, dialog and
 * camera components. The player is then found, and the player and enemy are held in manual control
 * while dialogs, tutorial arrows, the burst HUD reveal, a two-button burst entry and a counted
 * attack loop run in turn. A dialog stage counts as finished when Dialogger.enabled turns false.
 * The Values list holds timestamps and tunings that several states share by index, and SkipTutM
 * can end the whole sequence on any frame once combat is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class SixthTutorialManagerScr : MonoBehaviour
{
    /// <summary>
    /// Indexed 0 to 5, one entry per dialog stage in the order they are shown: intro, burst reveal,
    /// meter, burst entered, attacks done, final talk.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Shared by index: 0 deadline, 1 stage start time, 2 current time, 3 HUD arrival tolerance, 4
    /// meter delay, 5 and 6 button press windows, 7 window length, 8 attack counter, 9 attack
    /// limit, 10 exit delay.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// The tutorial runs only when this pref holds 1; both the normal finish and the skip write 0,
    /// so the tutorial plays once.
    /// </summary>
    public string EnablingPref; //player pref to do the tutorial
    /// <summary>
    /// Stays null until FindingPlayerM finds it; every state after FindingPlayer reads it.
    /// </summary>
    GameObject PlayerS; //the player
    Explore_Movement Explorer; //the player movement
    tk2dSpriteAnimator PlayerMinator;
    public GameObject TutorialEnemy; //the enemy
    EnemyHealthPointsScript EnemScr;
    tk2dSpriteAnimator EnemMinator;
    public GameObject AnchorObjt; //the anchor
    Character_Follow CameraMan; //cam thingy
    public GameObject DialogObjt;
    DialogScript Dialogger;
    public CombatLimitersManagerScr LimitersManager;

    /// <summary>
    /// Index 0 is used for the burst input button, 1 for the burst meter and 2 for the sword
    /// target.
    /// </summary>
    public Vector2[] ArrowPosOffsets;
    bool Limiter;

    private void Start()
    {
        // GetInt returns 0 for a missing key, so the tutorial is deactivated unless the pref was
        // explicitly set to 1.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
        {
            UsedBootM();
        }
        else
        {
            UnUsedBootM();
        }
    }

    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // Each state method either does nothing or sets CurrState, so exactly one stage runs per
        // frame.
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;
            case Staters.AwaitingCombat:
                AwaitingCombatM();
                break;
            case Staters.AwaitingInCombat:
                AwaitingInCombatM();
                break;
            case Staters.IntroductionDialog:
                FirstTalkingM();
                break;
            case Staters.BurstAppearing:
                BurstAppearingM();
                break;
            case Staters.BurstTalking1:
                BurstTalking1M();
                break;
            case Staters.ShowingMeter:
                ShowingBurstMeterM();
                break;
            case Staters.BurstTalking2:
                BurstTalking2M();
                break;
            case Staters.AwaitingBurstInput:
                BurstInputtingM();
                break;
            case Staters.BurstEntering:
                BurstEnteringM();
                break;
            case Staters.InBurstTalk1:
                InBurstTalking1M();
                break;
            case Staters.InBurstInput:
                InBurstInputtingM();
                break;
            case Staters.BurstAttacking:
                InBurstAttackingM();
                break;
            case Staters.InBurstTalk2:
                InBurstTalking2M();
                break;
            case Staters.BurstExitting:
                BurstEndingM();
                break;
            case Staters.FinalTalk:
                FinalTalkingM();
                break;
        }

        // Runs after the state step, so a skip that fires overrides whatever state was set this
        // frame.
        SkipTutM();
    }

    /// <summary>
    /// Used both to mute and to restore, so the player is muted at a distance of 0.9 or less and
    /// restored only beyond 0.9.
    /// </summary>
    float DisterFromEnem = 0.9f;
    bool MutedPlayer;
    /// <summary>
    /// Toggles between muting and restoring based on distance to the enemy; MutedPlayer records
    /// which side of the threshold was last handled, so each call is made once per crossing.
    /// </summary>
    private void DialogDisablerCheckM()
    {
        if (MutedPlayer == false)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem) == true)
                MutedPlayer = true;
        }
        else
        {
            if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem)
            {
                Trackingtong.RestorePlayerDialogAndLizaM();
                MutedPlayer = false;
            }
        }
    }
    /// <summary>
    /// Seconds the skip input must be held without release before the tutorial is skipped.
    /// </summary>
    float SkipTime = 3f;
    float SkipTimeHolder;
    bool PressedSkip;
    private void SkipTutM()
    {
        // Skipping is possible only after the player is found, combat has started and the player
        // is in the Fighting state.
        if (CurrState != Staters.AwaitingCombat && CurrState != Staters.AwaitingCombat &&
            CurrState != Staters.FindingPlayer && Explorer.Over_State == Explore_Movement.Player_States.Fighting
            && EnemScr.InCombat == true)
        {            
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (UnityEngine.InputSystem.Keyboard.current.escapeKey.isPressed ||
                    UnityEngine.InputSystem.Keyboard.current.enterKey.isPressed)
                    {
                        if (PressedSkip == false)
                        {
                            // The deadline is stamped only on the first pressed frame; for
                            // example, holding from t=10 sets 13, and SkipItM fires on the first
                            // frame after 13. Releasing clears PressedSkip, so the next press
                            // restarts the full three seconds.
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                        if (PressedSkip == true)
                        PressedSkip = false;
                    break;
                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7"))
                    {
                        if (PressedSkip == false)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                        if (PressedSkip == true)
                        PressedSkip = false;
                    break;
            }

            if (PressedSkip == true)
            {
                if (Time.time > SkipTimeHolder)
                {
                    SkipItM();
                }
            }
        }
    }

    /// <summary>
    /// Gives the player the same burst access as a full run, closes any dialog and arrow, and
    /// returns camera, enemy and player to normal combat. The enemy is left Friendly here, whereas
    /// FinalTalkingM sets it to Prepping.
    /// </summary>
    private void SkipItM()
    {
        PlayerPrefs.SetInt("CanUseBurst", 1);
        Explorer.CanBurstUse = true;
        Explorer.CombatUseRefreshM();
        Explorer.BurstInputObjt.SetActive(true);
        PlayerPrefs.SetInt(EnablingPref, 0);
        //tigger a stop to dialog
        Dialogger.MakeDialogLeaveEnd();
        //tigger a stop to arrows
        Trackingtong.TutArrowStopperAtM();
        PlayerMinator.AnimationCompleted -= BurstAttackingDelgator;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        // Deactivating stops Update, so neither the states nor the skip check run again.
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Ends the tutorial after the last dialog: the pref is cleared, control goes back to the
    /// player, and the enemy is put into its prepping state before the object turns itself off.
    /// </summary>
    private void FinalTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Prepping;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            EnemScr.MakeSaltyPrepM();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits for the deadline set in InBurstTalking2M, then returns the enemy to its first
    /// animation and opens the final dialog.
    /// </summary>
    private void BurstEndingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            EnemMinator.Play(EnemScr.Anims[0].Text);
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalTalk;
        }
    }

    /// <summary>
    /// Starts the exit delay; for example, at t=20 with Values[10]=1.5, BurstEndingM proceeds once
    /// time passes 21.5.
    /// </summary>
    private void InBurstTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            PlayerMinator.Play(Explorer.Anims[1].Text);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            CurrState = Staters.BurstExitting;
        }
    }

    /// <summary>
    /// Assigning the handler replaces any earlier AnimationCompleted handler, and the handler runs
    /// when the current clip finishes.
    /// </summary>
    private void InBurstAttackingM()
    {
        PlayerMinator.AnimationCompleted = BurstAttackingDelgator;
    }

    /// <summary>
    /// Counts the burst attacks: BurstInputtingM sets Values[8] to 0, and each finished attack
    /// either loops back for another input or ends the loop. With Values[9]=2, counters 0 and 1
    /// loop back and the attack at counter 2 ends the loop, so three attacks are made in total.
    /// </summary>
    private void BurstAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {

        // Re-applied because the attack calls may have moved the player out of manual control.
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);

        PlayerMinator.Play(Explorer.Anims[85].Text);

        if (Values[8].ParamValue >= Values[9].ParamValue)
        {
            PlayerMinator.AnimationCompleted -= BurstAttackingDelgator;
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowStopperAtM();
            CurrState = Staters.InBurstTalk2;
        }
        else
        {
            Values[8].ParamValue += 1;
            CurrState = Staters.InBurstInput;
        }

    }

    /// <summary>
    /// Waits for the attack button, then fires one burst sword hit and its damage before waiting
    /// for the attack animation to end.
    /// </summary>
    private void InBurstInputtingM()
    {
        bool InputState = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                {
                    InputState = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                {
                    InputState = true;
                }
                break;
        }

        if (InputState == true)
        {
            Explorer.BurstSwordUseM();
            Explorer.BurstDamageProcessMethod();
            CurrState = Staters.BurstAttacking;
        }
    }

    /// <summary>
    /// After the burst-entered dialog, points the arrow at the sword target and begins waiting for
    /// attack input.
    /// </summary>
    private void InBurstTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Trackingtong.TutArrowPointAtM(LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[2]);
            CurrState = Staters.InBurstInput;
        }
    }

    /// <summary>
    /// The transition happens in BurstEnteringDelgator once the burst entry clip started in
    /// BurstInputtingM finishes.
    /// </summary>
    private void BurstEnteringM()
    {
        PlayerMinator.AnimationCompleted = BurstEnteringDelgator;
    }

    private void BurstEnteringDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {

        PlayerMinator.Play(Explorer.Anims[85].Text);

        Dialogger.Dialogs = Dialogs[3].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.InBurstTalk1;
    }

    /// <summary>
    /// Burst entry needs both buttons pressed within Values[7] seconds of each other: each press
    /// stamps a deadline of now plus Values[7], and entry fires while both deadlines are still
    /// ahead. With Values[7]=0.3, button 4 at t=5.0 gives 5.3 and button 5 at t=5.2 gives 5.5, so
    /// at t=5.2 both hold.
    /// </summary>
    private void BurstInputtingM()
    {
        bool InputState = false;
        Values[2].ParamValue = Time.time;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1))
                {
                    Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                }
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
                {
                    Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                }
                if (Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
                {
                    InputState = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1))
                {
                    Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                }
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
                {
                    Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
                }
                if (Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
                {
                    InputState = true;
                }
                break;
        }

        if (InputState == true)
        {
            Trackingtong.TutArrowStopperAtM();

            // Resets the attack counter that BurstAttackingDelgator compares with Values[9].
            Values[8].ParamValue = 0;
            Explorer.BurstFabSpawningM();

            EnemMinator.Play(EnemScr.Anims[8].Text);
            PlayerMinator.Play(Explorer.Anims[83].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[22].Clip);
            CurrState = Staters.BurstEntering;
        }
    }

    /// <summary>
    /// Fills the burst energy so that the burst input waited for next can succeed.
    /// </summary>
    private void BurstTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            //Tutorial Arrow Point: abilities
            Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
            Explorer.CurrBurstEnergy = Explorer.MaxBurstEnergy;
            CurrState = Staters.AwaitingBurstInput;
        }
    }

    /// <summary>
    /// Waits until the delay set in BurstTalking1M has passed before pointing at the meter and
    /// starting its dialog.
    /// </summary>
    private void ShowingBurstMeterM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            //Tutorial point arrow: burst meter
            Trackingtong.TutArrowPointAtM(PlayerS.GetComponent<PlayerBurstEnergyManagerScr>().MeterObjt, ArrowPosOffsets[1]);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BurstTalking2;
        }
    }

    /// <summary>
    /// Sets the meter delay; for example, at t=8 with Values[4]=1, ShowingBurstMeterM proceeds
    /// after t=9.
    /// </summary>
    private void BurstTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            CurrState = Staters.ShowingMeter;
        }
    }

    /// <summary>
    /// Waits until the burst HUD piece has nearly reached its end position: with EndPos.y=-2 and
    /// Values[3]=0.05, the state advances once local y lies between -2.05 and -1.95.
    /// </summary>
    private void BurstAppearingM()
    {
        Vector3 Abilityholder = Explorer.BurstInputObjt.transform.localPosition;
        Vector3 FinalPoosha = Explorer.BurstInputObjt.GetComponent<CombatHudPieceMoverScr>().EndPos;

        if (Abilityholder.y >= FinalPoosha.y - Values[3].ParamValue && Abilityholder.y <= FinalPoosha.y + Values[3].ParamValue)
        {
            //Tutorial arrow pont: ability meter
            Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.BurstTalking1;
        }
    }

    /// <summary>
    /// Holds both sides in manual control every frame while the intro dialog plays, then unlocks
    /// burst use and shows the burst HUD piece for the reveal.
    /// </summary>
    private void FirstTalkingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        if (Dialogger.enabled == false)
        {
            //Start burst combat management
            PlayerPrefs.SetInt("CanUseBurst", 1);
            Explorer.CombatUseRefreshM();
            Explorer.BurstInputObjt.SetActive(true);
            CurrState = Staters.BurstAppearing;
        }
    }

    /// <summary>
    /// Keeps the camera on the midpoint and the enemy idle until the approach is done and the fight
    /// is in Selecting, as in the other tutorials, then opens the intro dialog beside the player.
    /// </summary>
    private void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[0].Text);

        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            Explorer.CastHitM(Vector3.right);
            //do tutorial
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.EnemyLeft = false;
            Explorer.EnemyRight = true;
            PlayerMinator.Play(Explorer.Anims[1].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }

    /// <summary>
    /// Handles muting near the enemy until combat begins.
    /// </summary>
    private void AwaitingCombatM()
    {
        DialogDisablerCheckM();
        if (EnemScr.InCombat == true)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    /// <summary>
    /// Takes several frames: one or more to find the player, one to cache its components, and one
    /// more to move on once Explorer is set.
    /// </summary>
    private void FindingPlayerM()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            CurrState = Staters.AwaitingCombat;
        }
    }

    /// <summary>
    /// The anchor follows the midpoint every frame, but the camera is pointed at it only when it is
    /// not already following another object.
    /// </summary>
    private void KeepAnchorAtMidM()
    {
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }

    /// <summary>
    /// Writes only when the value differs.
    /// </summary>
    private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        if (EnemScr.CurrCombatState != ToKeep)
            EnemScr.CurrCombatState = ToKeep;
    }

    private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if (Explorer.CurrBattleState != ToKeep)
            Explorer.CurrBattleState = ToKeep;
    }

    /// <summary>
    /// Requires an object tagged MainCamera that carries Character_Follow; TutorialEnemy and
    /// DialogObjt must be assigned in the inspector.
    /// </summary>
    private void UnUsedBootM()
    {
        EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.FindingPlayer;
    }

    private void UsedBootM()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The numeric values do not follow the visiting order; BurstEntering (13) comes right after
    /// AwaitingBurstInput (8).
    /// </summary>
    public enum Staters
    {
        FindingPlayer = 0,
        AwaitingCombat = 1,
        AwaitingInCombat = 2,
        IntroductionDialog = 3,
        BurstAppearing = 4,
        BurstTalking1 = 5,
        ShowingMeter = 6,
        BurstTalking2 = 7, 
        AwaitingBurstInput = 8,
        InBurstTalk1 = 9,
        InBurstInput = 10,
        BurstAttacking = 11,
        InBurstTalk2 = 12,
        BurstEntering = 13,
        BurstExitting = 14,
        FinalTalk = 15
    }
    /// <summary>
    /// Defaults to FindingPlayer (0) when not set elsewhere.
    /// </summary>
    public Staters CurrState;
}
