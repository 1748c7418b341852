/*
 * Runs a one-time hammer tutorial fight as a per-frame state machine. Update calls UberM, which
 * dispatches on CurrState and then checks for a held skip input on every frame. The tutorial
 * starts only when the PlayerPrefs int under EnablingPref is 1. It finds the player, waits for
 * combat with TutorialEnemy, then walks the player through dialogs, a hammer press, hold and
 * release, and a scripted hit. State handlers advance CurrState themselves, some directly and some
 * through tk2d AnimationCompleted callbacks. Finishing or skipping writes 0 to EnablingPref and
 * deactivates the object, so later Start calls disable it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class FifthTutorialManagerScr : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key that gates the tutorial: it runs only while the stored int is 1, and both
    /// exit paths write 0 to it.
    /// </summary>
    public string EnablingPref;
    /// <summary>
    /// Indexed 0, 1 and 2 for the introduction, hammer and final dialogs; each is copied into
    /// Dialogger.Dialogs before the dialog is enabled.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Timing slots: index 2 holds the hit time, 5 the delay after it, 3 their sum as the end time,
    /// and 4 the current time on each frame of EnemyHurting.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;
    public GameObject TutorialEnemy;
    private EnemyHealthPointsScript EnemScr;
    private tk2dSpriteAnimator EnemMinator;
    public GameObject AnchorObjt;
    private Character_Follow CameraMan;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public CombatLimitersManagerScr LimitersManager;
    /// <summary>
    /// Radius around the enemy within which the player's dialog gets muted while awaiting combat.
    /// </summary>
    private float DisterFromEnem = 0.9f;
    /// <summary>
    /// Seconds the skip input must stay held before the tutorial is skipped.
    /// </summary>
    private float SkipTime = 3f;
    public Vector2 ArrowPosOffset;
    public Staters CurrState;
    /// <summary>
    /// Guard so the hammer hit in HammerAttackingM lands only once; HammerInputtingM resets it to
    /// false when the hammer input starts.
    /// </summary>
    private bool Limiter;
    /// <summary>
    /// True while the player's dialog is muted by proximity, so the restore call happens only once,
    /// when the player leaves range.
    /// </summary>
    private bool MutedPlayer;
    /// <summary>
    /// Time after which a still-held skip input triggers SkipItM.
    /// </summary>
    private float SkipTimeHolder;
    private bool PressedSkip;

    private void Start()
    {
        // GetInt yields 0 for a missing key, so an unset pref also disables the tutorial.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
        {
            UsedBootM();
            return;
        }else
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
            case Staters.HammerAppearing:
                HammerAppearingM();
                break;
            case Staters.HammerTalking:
                HammerTalkingM();
                break;
            case Staters.HammerInputting:
                HammerInputtingM();
                break;
            case Staters.HammerPrepping:
                HammerPreppingM();
                break;
            case Staters.HammerHolding:
                HammerHoldingM();
                break;
            case Staters.HammerAttacking:
                HammerAttackingM();
                break;
            case Staters.EnemyHurting:
                EnemyHurtingM();
                break;
            case Staters.FinalDialog:
                FinalTalkingM();
                break;                
        }
        // Runs after the state handler on every frame, whatever the state.
        SkipTutM();
    }

    /// <summary>
    /// Toggles the player's dialog by distance, with MutedPlayer tracking which side it is on.
    /// Muting depends on the tracking helper returning true; restoring happens only once the player
    /// is more than DisterFromEnem away.
    /// </summary>
    private void DialogDisablerCheckM()
    {
        if (!MutedPlayer)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem))
            {
                MutedPlayer = true;
            }
        }else
        {
            if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem)
            {
                Trackingtong.RestorePlayerDialogAndLizaM();
                MutedPlayer = false;
            }
        }
    }

    /// <summary>
    /// Skips the tutorial when the skip input is held for SkipTime seconds during the actual fight.
    /// The state tests come first so the &amp;&amp; chain stops before Explorer is read, since
    /// Explorer is still null while the player is being found.
    /// </summary>
    private void SkipTutM()
    { if (CurrState != Staters.AwaitingCombat &&
            CurrState != Staters.AwaitingCombat &&
            CurrState != Staters.FindingPlayer &&
            Explorer.Over_State == Explore_Movement.Player_States.Fighting &&
            EnemScr.InCombat)
        {
            // A press records the deadline only on its first frame, and a release clears
            // PressedSkip, so the hold must be continuous. Example: pressed at 5.0 with SkipTime
            // 3, the skip fires on the first frame after 8.0 while the input is still held. Input
            // types without a case leave PressedSkip unchanged.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Keyboard.current.escapeKey.isPressed || Keyboard.current.enterKey.isPressed)
                    {
                        if (!PressedSkip)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if (PressedSkip)
                        {
                            PressedSkip = false;
                        }
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7"))
                    {
                        if (!PressedSkip)
                        {
                            SkipTimeHolder = Time.time + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if (PressedSkip)
                        {
                            PressedSkip = false;
                        }
                    }
                    break;
            }
            if (PressedSkip)
            {
                if (Time.time > SkipTimeHolder)
                {
                    SkipItM();
                }
            }
        }
    }

    /// <summary>
    /// Puts player, enemy and camera into the same end state as FinalTalkingM. It also enables the
    /// hammer through the limiter and CanHammerUse, ends the dialog and removes the arrow, since a
    /// skip can come before those steps ran. Unlike FinalTalkingM, it does not call MakeAminoPrepM.
    /// </summary>
    private void SkipItM()
    {
        LimitersManager.ActivateOne(LimitersManager.HammerAbler);
        Explorer.CanHammerUse = true;
        PlayerPrefs.SetInt(EnablingPref, 0);
        Dialogger.MakeDialogLeaveEnd();
        Trackingtong.TutArrowStopperAtM();
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Final exit once Dialogger is disabled after the last dialog. Writing 0 to EnablingPref keeps
    /// Start from running the tutorial again; control then returns to normal combat and this object
    /// deactivates.
    /// </summary>
    private void FinalTalkingM()
    {
        if (!Dialogger.enabled)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            EnemScr.MakeAminoPrepM();
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits out the delay set at the hit. Example: a hit at 10.0 with Values[5] at 1.5 gives
    /// Values[3] 11.5, so the final dialog starts on the first frame after 11.5.
    /// </summary>
    private void EnemyHurtingM()
    {
        Values[4].ParamValue = Time.time;
        if (Values[4].ParamValue > Values[3].ParamValue)
        {
            EnemMinator.Play(EnemScr.Anims[0].Text);
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalDialog;
        }
    }

    /// <summary>
    /// Frame 20 of the attack clip is the hit point; Limiter keeps the enemy animation, damage,
    /// camera shake and timers from repeating on later frames.
    /// </summary>
    private void HammerAttackingM()
    {
        if (PlayerMinator.CurrentFrame >= 20)
        {
            if (!Limiter)
            {
                EnemMinator.Play(EnemScr.Anims[14].Text);
                Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
                // Damage is PlayerPower times Values[35] rounded to a whole number, then cast to
                // int; e.g. power 3 and 1.6 give 3 * 2 = 6.
                Explorer.NewEnemyHammerHittingMethod(EnemScr, Explorer.CharacterSounds[39].Clip, (int)(Explorer.PlayerPower * Mathf.RoundToInt(Explorer.Values[35].ParamValue)));
                Trackingtong.ShakeTheCamM();
                Values[2].ParamValue = Time.time;
                Values[3].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
                Limiter = true;
            }
        }
        // Assigned with =, so it replaces any handler already on the player's animator; the
        // callback moves to EnemyHurting when the attack clip ends.
        PlayerMinator.AnimationCompleted = HammerAttackingDelgator;
    }

    private void HammerAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play(Explorer.Anims[0].Text);
        CurrState = Staters.EnemyHurting;
    }

    /// <summary>
    /// Releasing the button moves to the attack, but only if the hold clip has reached frame 2; an
    /// earlier release changes nothing.
    /// </summary>
    private void HammerHoldingM()
    {
        var boolee = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 1", 1))
                {
                    boolee = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 1", 1))
                {
                    boolee = true;
                }
                break;
        }
        if (boolee)
        {
            if (PlayerMinator.CurrentFrame >= 2)
            {
                Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
                PlayerMinator.Play(Explorer.Anims[58].Text);
                Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[38].Clip);
                CurrState = Staters.HammerAttacking;
            }
        }
    }

    /// <summary>
    /// Only installs the completion callback; the state advances when the prep clip started in
    /// HammerInputtingM finishes.
    /// </summary>
    private void HammerPreppingM()
    {
        PlayerMinator.AnimationCompleted = HammerPreppingDelgator;
    }

    private void HammerPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play(Explorer.Anims[57].Text);
        CurrState = Staters.HammerHolding;
    }

    /// <summary>
    /// Both input types test the same button-down. On a press the arrow is hidden, the hit guard is
    /// reset, the stamina cost Values[22] is paid, and the prep clip and sound start.
    /// </summary>
    private void HammerInputtingM()
    {
        var boolee = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1))
                {
                    boolee = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1))
                {
                    boolee = true;
                }
                break;
        }
        if (boolee)
        {
            Trackingtong.TutArrowStopperAtM();
            Limiter = false;
            Explorer.CurrStamina -= Explorer.Values[22].ParamValue;
            PlayerMinator.Play(Explorer.Anims[56].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);
            CurrState = Staters.HammerPrepping;
        }
    }

    private void HammerTalkingM()
    {
        if (!Dialogger.enabled)
        {
            CurrState = Staters.HammerInputting;
        }
    }

    /// <summary>
    /// Waits for the limiter manager to return to Idle after the activation in FirstTalkingM. Only
    /// then does it point the arrow at the hammer target and start the hammer dialog.
    /// </summary>
    private void HammerAppearingM()
    {
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Trackingtong.TutArrowPointAtM(LimitersManager.HammerAbler.TargetObjt, ArrowPosOffset);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.HammerTalking;
        }
    }

    /// <summary>
    /// Holds both fighters in manual control on each frame while the introduction dialog runs.
    /// </summary>
    private void FirstTalkingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        if (!Dialogger.enabled)
        {
            LimitersManager.ActivateOne(LimitersManager.HammerAbler);
            CurrState = Staters.HammerAppearing;
        }
    }

    /// <summary>
    /// On each frame, keeps the camera on the midpoint and the enemy idle in manual control until
    /// the player reaches Selecting. That one frame then sets facing, HUD and dialog position, and
    /// opens the introduction dialog.
    /// </summary>
    private void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[0].Text);
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            Explorer.CastHitM(Vector3.left);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
            Explorer.EnemyLeft = true;
            Explorer.EnemyRight = false;
            PlayerMinator.Play(Explorer.Anims[0].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }

    private void AwaitingCombatM()
    {
        DialogDisablerCheckM();
        if (EnemScr.InCombat)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    /// <summary>
    /// Takes at least three frames: one to find the player object, one to read its components, and
    /// one to advance. If Explorer is not found on the object, it keeps retrying.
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

    private void KeepAnchorAtMidM()
    {
        // Midpoint of player and enemy; e.g. a player at (0,0,0) and an enemy at (4,2,0) put the
        // anchor at (2,1,0).
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);

        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }

    /// <summary>
    /// Assigns only when the value differs, so the per-frame calls from the state handlers leave a
    /// matching state untouched.
    /// </summary>
    private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        if (EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }
    }

    private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if (Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep;
        }
    }

    /// <summary>
    /// Caches the enemy, dialog and camera components used by later states; Character_Follow must
    /// be on the object tagged MainCamera.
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
    /// Tutorial steps in the order they are normally entered; SkipTutM can jump from any step after
    /// AwaitingCombat straight to the end.
    /// </summary>
    public enum Staters
    {
        FindingPlayer,
        AwaitingCombat,
        AwaitingInCombat,
        IntroductionDialog,
        HammerAppearing,
        HammerTalking,
        HammerInputting,
        HammerPrepping,
        HammerHolding,
        HammerAttacking,
        EnemyHurting,
        FinalDialog,
    }
}
