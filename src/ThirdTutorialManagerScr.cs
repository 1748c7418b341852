/*
 * Runs a one-time slingshot tutorial inside the first fight with TutorialEnemy. Start deactivates
 * the object unless the PlayerPrefs key EnablingPref holds 1, and finishing or skipping writes 0
 * so it does not run again. Update dispatches on CurrState: the player is located, combat is
 * awaited, then three dialogs from Dialogs[0..2] frame a scripted sling press, hold, release and
 * throw, followed by a timed wait on the enemy's reaction. The Keep methods hold player and enemy
 * in set states while dialogs play. SkipTutM runs after every dispatch, so holding the skip input
 * for SkipTime seconds during combat ends the tutorial from any later state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class ThirdTutorialManagerScr : MonoBehaviour
{
    public enum Staters
    {
        FindingPlayer,
        AwaitingCombat,
        AwaitingInCombat,
        IntroductionDialog,
        SlingAppearing,
        SlingTalking,
        SlingInputting,
        SlingPrepping,
        SlingHolding,
        SlingAttacking,
        EnemyHurting,
        FinalDialog,
    }

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public string EnablingPref;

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

    public UnityEngine.Vector2 ArrowPosOffset;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;

    /// <summary>
    /// Reset when the sling is pressed and set after the single SlingStoneThrowM2 call, so the
    /// stone is thrown once per attack animation.
    /// </summary>
    private bool Limiter;

    /// <summary>
    /// The same 0.9 is used both to mute the player's dialog and to restore it, so there is no gap
    /// between the two thresholds.
    /// </summary>
    private float DisterFromEnem = .9f;

    private bool MutedPlayer;

    /// <summary>
    /// SkipTimeHolder is Time.time at the first press plus SkipTime; a press at 10 s fires the skip
    /// on the first frame after 13 s if still held.
    /// </summary>
    private float SkipTime = 3f, SkipTimeHolder;

    private bool PressedSkip;

    // Start is called before the first frame update
    void Start()
    {
        // Only the stored value 1 runs the tutorial; a missing key reads as 0 and switches the
        // object off.
        if(PlayerPrefs.GetInt(EnablingPref) != 1)
        {
            UsedBootM();
        }
        else
        {
            UnUsedBootM();
        }
    }

    // Update is called once per frame
    void Update()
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
            case Staters.SlingAppearing:

                SlingAppearingM();

                break;
            case Staters.SlingTalking:

                SlingTalkingM();

                break;
            case Staters.SlingInputting:

                SlingInputtingM();

                break;
            case Staters.SlingPrepping:

                SlingPreppingM();

                break;
            case Staters.SlingHolding:

                SlingHoldingM();

                break;
            case Staters.SlingAttacking:

                SlingAttackingM();

                break;
            case Staters.EnemyHurting:

                EnemyHurtingM();

                break;
            case Staters.FinalDialog:

                FinalTalkingM();

                break;
        }

        SkipTutM();
    }

    /// <summary>
    /// While not muted, this asks Trackingtong to silence the player's dialog within DisterFromEnem
    /// of the enemy and marks it muted if that call returns true. Once muted, leaving the range
    /// restores it. It is called only in AwaitingCombat, and AwaitingInCombatM restores the dialog
    /// when selection begins.
    /// </summary>
    private void DialogDisablerCheckM()
    {
        if (!MutedPlayer)
        {
            if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem))
            {
                MutedPlayer = true;
            }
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
    /// Excluding FindingPlayer guarantees Explorer is assigned, since that state ends only after
    /// Explorer is found. Releasing the input clears PressedSkip, so the timer restarts on the next
    /// press; input types other than the two handled leave PressedSkip unchanged.
    /// </summary>
    private void SkipTutM()
    {
        if (CurrState != Staters.AwaitingCombat)
        {
            if(CurrState != Staters.AwaitingCombat)
            {
                if(CurrState != Staters.FindingPlayer)
                {
                    if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        if(EnemScr.InCombat == true)
                        {
                            switch (Explorer.CurrentInput)
                            {
                                case Explore_Movement.InputType.MouseAndKey:

                                    var K = Keyboard.current;

                                    if (K.enterKey.isPressed == true || K.escapeKey.isPressed == true)
                                    {
                                        if (PressedSkip == false)
                                        {
                                            SkipTimeHolder = Time.time + SkipTime;

                                            PressedSkip = true;
                                        }
                                    }
                                    else
                                    {
                                        if (PressedSkip == true)
                                        {
                                            PressedSkip = false;
                                        }
                                    }

                                    break;
                                case Explore_Movement.InputType.PcController:

                                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7") == true)
                                    {
                                        if (PressedSkip == false)
                                        {
                                            SkipTimeHolder = Time.time + SkipTime;

                                            PressedSkip = true;
                                        }
                                    }
                                    else
                                    {
                                        if (PressedSkip == true)
                                        {
                                            PressedSkip = false;
                                        }
                                    }

                                    break;
                            }

                            if(PressedSkip == true)
                            {
                                if(Time.time > SkipTimeHolder)
                                {
                                    SkipItM();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves the fight much as the full path would, plus what the skipped steps would have done:
    /// the sling is unlocked and usable, the dialog is closed, the arrow is removed and the enemy
    /// is made Friendly. Deactivating the object stops Update.
    /// </summary>
    private void SkipItM()
    {
        LimitersManager.ActivateOne(LimitersManager.SlingAbler);

        Explorer.CanSlingUse = true;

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
    /// Runs once the last dialog closes. MothyBattleSetting2M is called only when the throw never
    /// produced a hit reaction; MakeCombatMothyPrepM is always called before the player returns to
    /// selection and the object is deactivated.
    /// </summary>
    private void FinalTalkingM()
    {
        if(Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            if (Hitted == false)
            {
                EnemScr.MothyBattleSetting2M();
            }

            EnemScr.MakeCombatMothyPrepM();
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

            gameObject.SetActive(false);
        }
    }

    private bool Hitted;

    private float HurtDeadline;

    /// <summary>
    /// Values[3] holds how long to wait, from entering this state, before the deadline. Values[4] is overwritten with the current time each frame,
    /// and the final dialog opens once the deadline has passed.
    /// </summary>
    private void EnemyHurtingM()
    {
        Values[4].ParamValue = Time.time;

        if (Values[4].ParamValue > HurtDeadline)
        {
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.FinalDialog;

            return;
        }

        // Hitted latches once the enemy plays Anims[6] or Anims[7]; the deadline check returns
        // first, so the frame that opens the final dialog does not test for a hit.
        if(Hitted == false)
        {
            if (EnemScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(EnemScr.Anims[6].Text) == true || EnemScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(EnemScr.Anims[7].Text) == true)
            {
                Hitted = true;
            }
        }
    }

    /// <summary>
    /// The throw happens once, on the first frame the player's animator reports a frame index of 0
    /// or more, guarded by Limiter. AnimationCompleted is reassigned every frame, so
    /// SlingAttackingDelgator is the only handler when Anims[46] ends.
    /// </summary>
    private void SlingAttackingM()
    {
        if (PlayerMinator.CurrentFrame >= 0)
        {
            if(Limiter == false)
            {
                Explorer.SlingStoneThrowM2();

                Limiter = true;
            }
        }

        PlayerMinator.AnimationCompleted = SlingAttackingDelgator;
    }

    /// <summary>
    /// With Values[3] at 2 and the clip ending at 20 s, HurtDeadline becomes 22 s and EnemyHurtingM
    /// opens the final dialog on the first frame after that.
    /// </summary>
    private void SlingAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Anamator)
    {
        Explorer.SlingObjts.SetActive(false);
        PlayerMinator.Play(Explorer.Anims[0].Text);

        HurtDeadline = Time.time + Values[3].ParamValue;

        CurrState = Staters.EnemyHurting;
    }

    /// <summary>
    /// SlingHolding2M runs every frame of the hold; releasing the button checked for both input
    /// types plays Anims[46] and starts the attack.
    /// </summary>
    private void SlingHoldingM()
    {
        Explorer.SlingHolding2M();

        bool Wagner = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 3", 1) == true)
                {
                    Wagner = true;
                }

                break;
            case Explore_Movement.InputType.PcController:

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 3", 1) == true)
                {
                    Wagner = true;
                }

                break;
        }

        if(Wagner == true)
        {
            PlayerMinator.Play(Explorer.Anims[46].Text);

            CurrState = Staters.SlingAttacking;
        }
    }

    /// <summary>
    /// Waits for the Anims[44] clip started in SlingInputtingM to finish; the handler shows the
    /// sling objects and moves to the hold animation Anims[45].
    /// </summary>
    private void SlingPreppingM()
    {
        PlayerMinator.AnimationCompleted = SlingPreppingDelgator;
    }

    private void SlingPreppingDelgator(tk2dSpriteAnimator Kub, tk2dSpriteAnimationClip Clip)
    {
        Explorer.SlingObjts.SetActive(true);
        PlayerMinator.Play(Explorer.Anims[45].Text);

        CurrState = Staters.SlingHolding;
    }

    /// <summary>
    /// The press costs Values[21] of the player's stamina, clears the tutorial arrow, puts the
    /// enemy under manual control and rearms Limiter before the prep animation and sound start.
    /// </summary>
    private void SlingInputtingM()
    {
        bool Wagner = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1) == true)
                {
                    Wagner = true;
                }

                break;
            case Explore_Movement.InputType.PcController:

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1) == true)
                {
                    Wagner = true;
                }

                break;
        }

        if (Wagner == true)
        {
            Trackingtong.TutArrowStopperAtM();

            Explorer.CurrStamina -= Explorer.Values[21].ParamValue;

            EnemScr.MothyBattleSetting2M();

            KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;

            Limiter = false;

            PlayerMinator.Play(Explorer.Anims[44].Text);

            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);

            CurrState = Staters.SlingPrepping;
        }
    }

    private void SlingTalkingM()
    {
        if(Dialogger.enabled == false)
        {
            CurrState = Staters.SlingInputting;
        }
    }

    /// <summary>
    /// Waits until the limiter manager is back to Idle after the ActivateOne call in FirstTalkingM,
    /// then points the arrow at the sling limiter's target, offset by ArrowPosOffset, and opens
    /// Dialogs[1].
    /// </summary>
    private void SlingAppearingM()
    {
        if(LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Trackingtong.TutArrowPointAtM(LimitersManager.SlingAbler.TargetObjt, ArrowPosOffset);

            Dialogger.Dialogs = Dialogs[1].Dialogs;

            Dialogger.enabled = true;

            CurrState = Staters.SlingTalking;
        }
    }

    /// <summary>
    /// Player and enemy are forced back into manual control each frame while Dialogs[0] is open;
    /// closing it unlocks the sling limiter.
    /// </summary>
    private void FirstTalkingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

        if (Dialogger.enabled == false)
        {
            LimitersManager.ActivateOne(LimitersManager.SlingAbler);

            CurrState = Staters.SlingAppearing;
        }
    }

    /// <summary>
    /// Until the player reaches Selecting, each frame keeps the camera anchor between the fighters,
    /// holds the enemy Friendly and plays its Anims[0]. Then the player's dialog is restored, the
    /// player faces an enemy on the left under manual control with the sling preselected, and
    /// Dialogs[0] opens at the player's position.
    /// </summary>
    private void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.Friendly);

        EnemMinator.Play(EnemScr.Anims[0].Text);

        if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();

            Explorer.CastHitM(Vector3.left);

            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);

            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;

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

        if(EnemScr.InCombat == true)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    /// <summary>
    /// Takes at least three frames: one or more to find PlayerS, one to read its animator and
    /// Explore_Movement, and one to move on, so later states can rely on both.
    /// </summary>
    private void FindingPlayerM()
    {
        if(Explorer == null)
        {
            if(PlayerS == null)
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
    /// The anchor sits halfway between player and enemy, so a player at x 0 and an enemy at x 2 put
    /// it at x 1. The camera is re-targeted only when its state is not FollowingOther, so a camera
    /// already following another object keeps that target.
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
    /// Writes only on change; the Keep methods are called every frame from several states, so a
    /// value changed by other scripts is set back until the state moves on.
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
    /// Caches the enemy, dialog and camera references; the player is located afterwards by
    /// FindingPlayerM.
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
}
