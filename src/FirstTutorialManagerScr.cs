/*
 * Runs a one-time combat tutorial against a scripted enemy as a state machine that advances once
 * per frame from Update. Start reads a PlayerPrefs flag and either caches the enemy, dialog and
 * camera components or deactivates itself. The states then find the player, wait for combat, and
 * walk through dialogs that teach the sword attack, the jump dodge and the duck dodge, each
 * unlocked through the limiters manager. Dialog states hand a list to the shared DialogScript and
 * wait for it to disable itself, while animation states install tk2d completion callbacks that
 * choose the next state. Every frame also checks for a dead or missing enemy and for a held skip
 * input, and either one ends the tutorial through SkipItM.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class FirstTutorialManagerScr : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key read in Start. Only a stored value of 1 runs the tutorial, and both ways of
    /// ending it write 0 so it does not run again.
    /// </summary>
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
    /// <summary>
    /// Dialog lists handed to the DialogScript in play order, from entry 0 for the introduction to
    /// entry 6 for the closing talk, so at least seven entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    private DialogScript Dialogger;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Entry 0 holds the time scale saved just before a dodge slowdown and is written back when the
    /// dodge input arrives or the tutorial is skipped. Entry 1 is the slowed time scale used while
    /// the player is prompted.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public CombatLimitersManagerScr LimitersManager;
    /// <summary>
    /// Arrow offsets by step: 0 for the sword limiter target, 1 for the stamina bar, 2 for the jump
    /// limiter target and 3 for the duck limiter target.
    /// </summary>
    public Vector2[] ArrowPosOffsets;
    /// <summary>
    /// Declaration order is not play order: SwordInputting runs between SwordDialog and
    /// SwordPrepping, and StaminaAfterDialog runs between JumpDodging and DuckAppearing.
    /// </summary>
    public enum Staters
    {
        FindingPlayer,
        AwaitingCombat,
        AwaitingInCombat,
        IntroductionDialog,
        SwordAppearing,
        SwordDialog,
        SwordPrepping,
        SwordHolding,
        SwordAttacking,
        StaminaDialog,
        JumpAppearing,
        JumpDialog,
        AminowanaHinting1,
        JumpDodgingInputting,
        JumpDodging,
        DuckAppearing,
        DuckDialog,
        AminowanaHinting2,
        DuckDodgingInputting,
        DuckDodging,
        FinalDialog,
        SwordInputting,
        StaminaAfterDialog,
    }
    public Staters CurrState;
    /// <summary>
    /// One-shot latch so that a hit or miss effect fires on only one frame of an attack animation.
    /// The states that lead into each attack clear it.
    /// </summary>
    private bool Limiter;
    /// <summary>
    /// World-space radius around the enemy inside which the player's dialog is muted before combat
    /// starts.
    /// </summary>
    private float DisterFromEnem = 0.9f;
    /// <summary>
    /// Records whether the mute is active, so that mute and restore are each called once per
    /// crossing of the radius and not every frame.
    /// </summary>
    private bool MutedPlayer;
    /// <summary>
    /// Unscaled time at which a held skip input takes effect.
    /// </summary>
    private float SkipTimeHolder;
    private bool PressedSkip;
    private float SkipTime = 3;

    void Start()
    {
        // GetInt returns 0 for a missing key, so the tutorial stays off unless the key was set to
        // 1.
        if(PlayerPrefs.GetInt(EnablingPref) == 1)
        {
            UnUsedBootM();
        }
        else
        {
            UsedBootM();
        }
    }

    void Update()
    {
        UberM();
    }
    /// <summary>
    /// The failsafe runs before the state step, so a dead or missing enemy ends the tutorial before
    /// any state handler uses it. The skip check runs after the state step.
    /// </summary>
    private void UberM()
    {
        FailsafeM();
        switch(CurrState)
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

            case Staters.SwordAppearing:
                SwordAppearingM();
                break;

            case Staters.SwordDialog:
                SwordTalkingM();
                break;

            case Staters.SwordInputting:
                SwordInputtingM();
                break;

            case Staters.SwordPrepping:
                SwordPreppingM();
                break;

            case Staters.SwordHolding:
                SwordHoldingM();
                break;

            case Staters.SwordAttacking:
                SwordAttackingM();
                break;

            case Staters.StaminaDialog:
                StaminaTalkingM();
                break;

            case Staters.JumpAppearing:
                JumpAppearingM();
                break;

            case Staters.JumpDialog:
                JumpTalkingM();
                break;

            case Staters.AminowanaHinting1:
                JumpHintingM();
                break;

            case Staters.JumpDodgingInputting:
                AwaitingJumpPressM();
                break;

            case Staters.JumpDodging:
                JumpDodgingM();
                break;

            case Staters.StaminaAfterDialog:
                AfterStaminaTalkingM();
                break;

            case Staters.DuckAppearing:
                DuckAppearingM();
                break;

            case Staters.DuckDialog:
                DuckTalkingM();
                break;

            case Staters.AminowanaHinting2:
                DuckHintingM();
                break;

            case Staters.DuckDodgingInputting:
                AwaitingDuckPressM();
                break;

            case Staters.DuckDodging:
                DuckDodgingM();
                break;

            case Staters.FinalDialog:
                FinalTalkingM();
                break;
        }
        SkipTutM();
    }

    /// <summary>
    /// Ends the tutorial when the enemy reaches zero HP once the player is known, or as soon as the
    /// enemy component is gone, which Unity's null check also reports for a destroyed object. While
    /// the player is still unfound and the enemy exists, this does nothing.
    /// </summary>
    private void FailsafeM()
    {
        if (EnemScr != null && Explorer != null)
        {
            if (EnemScr.HP <= 0)
            {
                SkipItM();
            }
        }
        else
        {
            if (EnemScr == null)
            {
                SkipItM();
            }
        }
    }
    /// <summary>
    /// Calls the tracking helper to silence player dialog once the player is within DisterFromEnem
    /// of the enemy, and restores it once the distance is greater than that. For example, at 0.5
    /// units it mutes, and at 1.2 units it restores.
    /// </summary>
    private void DialogDisablerCheckM()
    {
        if(!MutedPlayer)
        {
            if(Trackingtong.KillPlayerDialogAndLizaIfNearbyM(EnemScr.gameObject.transform.position, DisterFromEnem))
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
    private void SkipTutM()
    {
        // Skipping is only possible after the player has been found and the fight has started, so
        // Explorer and EnemScr are set by then.
        if(CurrState != Staters.AwaitingCombat && CurrState != Staters.FindingPlayer && Explorer.Over_State == Explore_Movement.Player_States.Fighting && EnemScr.InCombat)
        {
            switch(Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    // Holding Escape or Enter starts a countdown on the first pressed frame.
                    // Releasing clears it, so a skip needs one continuous hold.
                    if(Keyboard.current.escapeKey.isPressed || Keyboard.current.enterKey.isPressed)
                    {
                        if(!PressedSkip)
                        {
                            // Unscaled time keeps the countdown running while a dodge prompt has
                            // frozen Time.timeScale at 0.
                            SkipTimeHolder = Time.unscaledTime + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if(PressedSkip)
                        {
                            PressedSkip = false;
                        }
                    }
                    break;

                case Explore_Movement.InputType.PcController:
                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7"))
                    {
                        if(!PressedSkip)
                        {
                            SkipTimeHolder = Time.unscaledTime + SkipTime;
                            PressedSkip = true;
                        }
                    }
                    else
                    {
                        if(PressedSkip)
                        {
                            PressedSkip = false;
                        }
                    }
                    break;
            }
            // For example, with a press at Time.unscaledTime 10 and SkipTime 3, the skip fires on the
            // first frame after 13 while the key is still held.
            if(PressedSkip && Time.unscaledTime > SkipTimeHolder)
            {
                SkipItM();
            }
        }
    }
    /// <summary>
    /// Forces the tutorial to its end from any state. It unlocks all three abilities on the player
    /// and in saved prefs, closes the dialog and arrow, returns the camera and enemy to normal
    /// play, and deactivates this object so Update stops.
    /// </summary>
    private void SkipItM()
    {
        LimitersManager.ActivateOne(LimitersManager.SwordAbler, 0);
        LimitersManager.ActivateOne(LimitersManager.JumpAbler, 1);
        LimitersManager.ActivateOne(LimitersManager.DuckAbler, 2);
        Explorer.CanSwordUse = true;
        Explorer.CanJumpUse = true;
        Explorer.CanDuckUse = true;
        PlayerPrefs.SetInt(EnablingPref, 0);
        Dialogger.MakeDialogLeaveEnd();
        Trackingtong.TutArrowStopperAtM();
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        if (EnemScr != null)
        {
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
        }
        Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        PlayerPrefs.SetInt("CanUseSword", 1);
        PlayerPrefs.SetInt("CanUseJump", 1);
        PlayerPrefs.SetInt("CanUseDuck", 1);
        // Only the two dodge prompt states leave time slowed or frozen, so only they restore the
        // time scale saved in Values[0].
        if (CurrState == Staters.JumpDodgingInputting || CurrState == Staters.DuckDodgingInputting)
        {
            Time.timeScale = Values[0].ParamValue;
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs once the final dialog closes. It hands control back to the player, makes the enemy
    /// friendly and deactivates the tutorial.
    /// </summary>
    private void FinalTalkingM()
    {
        if(!Dialogger.enabled)
        {
            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Once the enemy's second attack reaches its damage frame, this plays the attack sound and
    /// grants the miss stamina regen a single time. It relies on the Limiter that the prompt state
    /// cleared.
    /// </summary>
    private void DuckDodgingM()
    {
        if(EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame)
        {
            if (!Limiter)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Attacks[1].AttackSound);
                EnemScr.PublicAttackMissPlayerStaminaRegenM(EnemScr.Attacks[1].StaminaRegenOnMiss);
                Limiter = true;
            }
        }
        // This is assigned every frame, but assignment replaces any earlier handler, so callbacks
        // do not stack.
        EnemMinator.AnimationCompleted = DuckDodgingDelgator;
    }
    /// <summary>
    /// Called when the enemy attack clip ends. Both characters switch to their Anims[1] clips, the
    /// last dialog opens, and the flow moves to FinalDialog.
    /// </summary>
    private void DuckDodgingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.ManualControl;
        PlayerMinator.Play(Explorer.Anims[1].Text);
        EnemMinator.Play(EnemScr.Anims[1].Text);
        Dialogger.Dialogs = Dialogs[6].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.FinalDialog;
    }


    /// <summary>
    /// Time is frozen one frame before the damage frame, so the attack waits on the player's input.
    /// For example, with damage frame 6, time stops once the enemy reaches frame 5.
    /// </summary>
    private void AwaitingDuckPressM()
    {
        if(EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame - 1)
        {
            if(Time.timeScale != 0)
            {
                Time.timeScale = 0;
            }
        }
        // Cleared every frame while waiting, so that DuckDodgingM can fire its one-shot effects
        // after the press.
        Limiter = false;
        bool Pressed = false;
        switch(Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // A downward push past -0.5 on either input vector counts as the duck. Both input
                // types use the same test.
                if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5)
                {
                    Pressed = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5)
                {
                    Pressed = true;
                }
                break;
        }
        if (Pressed)
        {
            Trackingtong.TutArrowStopperAtM();
            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;
            PlayerMinator.Play(Explorer.Anims[37].Text);
            Time.timeScale = Values[0].ParamValue;
            CurrState = Staters.DuckDodging;
        }
        else
        {
            // Sword and jump stay locked until the duck is made, so only the duck can answer the
            // prompt.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
        }
    }
    private void DuckHintingM()
    {
        EnemMinator.AnimationCompleted = DuckHintingDelgator;
    }

    /// <summary>
    /// Fires when the hint clip ends. It starts the real attack, saves the current time scale into
    /// Values[0] and applies the slowed scale from Values[1].
    /// </summary>
    private void DuckHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CanSwordUse = false;
        Explorer.CanJumpUse = false;
        EnemMinator.Play(EnemScr.Attacks[1].AttackAnimLeft);
        Values[0].ParamValue = Time.timeScale;
        Time.timeScale = Values[1].ParamValue;
        CurrState = Staters.DuckDodgingInputting;
    }

    private void DuckTalkingM()
    {
        if(!Dialogger.enabled)
        {
            // Abilities other than the duck are locked before the hint plays.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            EnemMinator.Play(EnemScr.Attacks[1].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[1].HintSound, 0.9f);
            CurrState = Staters.AminowanaHinting2;
        }
    }

    /// <summary>
    /// Waits for the limiters manager to return to Idle after the ActivateOne call from the
    /// previous state. Then it opens the duck dialog and points the arrow at the duck limiter
    /// target.
    /// </summary>
    private void DuckAppearingM()
    {
        if(LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.DuckAbler.TargetObjt, ArrowPosOffsets[3]);
            CurrState = Staters.DuckDialog;
        }
    }
    private void AfterStaminaTalkingM()
    {
        if(!Dialogger.enabled)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            // Starts the duck unlock. DuckAppearingM waits for this activation to finish.
            LimitersManager.ActivateOne(LimitersManager.DuckAbler);
            CurrState = Staters.DuckAppearing;
        }
    }

    /// <summary>
    /// After the jump attack's damage frame, the sound and stamina regen fire once. Once the player
    /// is grounded again, the battle state is held at ManualControl.
    /// </summary>
    private void JumpDodgingM()
    {
        if(EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame)
        {
            if(!Limiter)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Attacks[0].AttackSound);
                EnemScr.PublicAttackMissPlayerStaminaRegenM(EnemScr.Attacks[0].StaminaRegenOnMiss);
                Limiter = true;
            }
            if(Explorer.GroundBelow)
            {
                KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            }
        }
        EnemMinator.AnimationCompleted = JumpDodgingDelgator;
    }
    /// <summary>
    /// Fires when the enemy attack clip ends. The enemy goes to its Anims[1] clip and the follow-up
    /// stamina dialog opens.
    /// </summary>
    private void JumpDodgingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        EnemMinator.Play(EnemScr.Anims[1].Text);
        Dialogger.Dialogs = Dialogs[4].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.StaminaAfterDialog;
    }


    private void AwaitingJumpPressM()
    {
        // Freezes time one frame before the damage frame, as in the duck prompt, so the jump must
        // be pressed before the hit can land.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame - 1)
        {
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0;
            }
        }
        Limiter = false;
        bool Pressed = false;
        // Uses the listener's down-press check for this button name, so the result does not depend
        // on the input type.
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
        {
            Pressed = true;
        }
        if(Pressed)
        {
            Trackingtong.TutArrowStopperAtM();
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.Grounded);
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            // Launches the jump by setting vertical movement from the player's Values entry 68.
            // Grounded is set first so that the movement script handles it as a normal jump.
            Explorer.MovementVector.y = Explorer.Values[68].ParamValue;
            Explorer.SpawnDustersM(Explore_Movement.Dusters.Both, false);
            Time.timeScale = Values[0].ParamValue;
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[31].Clip);
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            CurrState = Staters.JumpDodging;
        }
    }
    private void JumpHintingM()
    {
        EnemMinator.AnimationCompleted = JumpHintingDelgator;
    }
    
    /// <summary>
    /// Fires when the hint clip ends. It plays the first attack, saves the time scale in Values[0]
    /// and slows time to Values[1].
    /// </summary>
    private void JumpHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CanSwordUse = false;
        EnemMinator.Play(EnemScr.Attacks[0].AttackAnimLeft);
        Values[0].ParamValue = Time.timeScale;
        Time.timeScale = Values[1].ParamValue;
        CurrState = Staters.JumpDodgingInputting;
    }

    private void JumpTalkingM()
    {
        if(!Dialogger.enabled)
        {
            // Plays the first attack's pre-attack clip and hint sound. The completion callback set
            // in JumpHintingM then starts the attack itself.
            EnemMinator.Play(EnemScr.Attacks[0].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].HintSound, 0.9f);
            CurrState = Staters.AminowanaHinting1;
        }
    }

    private void JumpAppearingM()
    {
        if(LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.JumpAbler.TargetObjt, ArrowPosOffsets[2]);
            CurrState = Staters.JumpDialog;
        }
    }

    /// <summary>
    /// After the stamina dialog, clears the arrow and begins the jump unlock. JumpAppearingM waits
    /// for this activation to finish.
    /// </summary>
    private void StaminaTalkingM()
    {
        if(!Dialogger.enabled)
        {
            Trackingtong.TutArrowStopperAtM();
            EnemMinator.Play(EnemScr.Anims[1].Text);
            LimitersManager.ActivateOne(LimitersManager.JumpAbler);
            CurrState = Staters.JumpAppearing;
        }
    }
    /// <summary>
    /// Applies the sword hit to the enemy once, through Limiter, and switches the enemy to its
    /// Anims[15] clip.
    /// </summary>
    private void SwordAttackingM()
    {
        if(PlayerMinator.CurrentFrame >= 0)
        {
            if(!Limiter)
            {
                EnemMinator.Play(EnemScr.Anims[15].Text);
                Explorer.NewEnemyHittingMethod(EnemScr, Explorer.CharacterSounds[5].Clip, Explorer.PlayerPower);
                Limiter = true;
            }
        }
        // The player's completion callback moves on once the Anims[55] clip ends.
        PlayerMinator.AnimationCompleted = SwordAttackingDelgator;
    }
    private void SwordAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play(Explorer.Anims[1].Text);
        Dialogger.Dialogs = Dialogs[2].Dialogs;
        Dialogger.enabled = true;
        // The stamina bar is found by GameObject name each time this runs.
        Trackingtong.TutArrowPointAtM(GameObject.Find("Stamina Bar Anchor"), ArrowPosOffsets[1]);
        CurrState = Staters.StaminaDialog;
    }
    /// <summary>
    /// Waits for the attack button to be released. It then spends stamina equal to the player's
    /// Values entry 20 and plays the Anims[55] clip.
    /// </summary>
    private void SwordHoldingM()
    {
        bool Pressed = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2", 1))
                {
                    Pressed = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2", 1))
                {
                    Pressed = true;
                }
                break;
        }
        if(Pressed)
        {
            Explorer.CurrStamina -= Explorer.Values[20].ParamValue;
            PlayerMinator.Play(Explorer.Anims[55].Text);
            CurrState = Staters.SwordAttacking;
        }
    }
    private void SwordPreppingM()
    {
        // Anims[53] was started in SwordInputtingM. When it completes, the callback switches to
        // the Anims[54] clip and the release wait.
        PlayerMinator.AnimationCompleted = SwordPreppingDelgator;
    }
    private void SwordPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play(Explorer.Anims[54].Text);
        CurrState = Staters.SwordHolding;
    }

    /// <summary>
    /// On the first press, this selects the sword in the attack HUD, clears Limiter for the coming
    /// hit, and starts the Anims[53] clip.
    /// </summary>
    private void SwordInputtingM()
    {
        bool Pressed = false;
        switch(Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                {
                    Pressed = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                {
                    Pressed = true;
                }
                break;
        }
        if(Pressed)
        {
            Trackingtong.TutArrowStopperAtM();
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Limiter = false;
            PlayerMinator.Play(Explorer.Anims[53].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);
            CurrState = Staters.SwordPrepping;
        }
    }
    /// <summary>
    /// Waits for the sword dialog to close before accepting the attack press.
    /// </summary>
    private void SwordTalkingM()
    {
        if(!Dialogger.enabled)
        {
            CurrState = Staters.SwordInputting;
        }
    }
    /// <summary>
    /// Waits for the sword unlock started in FirstTalkingM to finish. The dialog object is moved to
    /// the player before it opens.
    /// </summary>
    private void SwordAppearingM()
    {
        if(LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[0]);
            CurrState = Staters.SwordDialog;
        }
    }
    /// <summary>
    /// Holds both sides in manual control on every frame of the introduction, so neither acts on
    /// its own until the sword step.
    /// </summary>
    private void FirstTalkingM()
    {
        KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        if(!Dialogger.enabled)
        {
            LimitersManager.ActivateOne(LimitersManager.SwordAbler);
            CurrState = Staters.SwordAppearing;
        }
    }
    /// <summary>
    /// Keeps the camera on the midpoint and the enemy on its Anims[1] clip until the player's
    /// Fight_States reaches Selecting. It then restores player dialog, casts a hit to the right and
    /// opens the introduction.
    /// </summary>
    private void AwaitingInCombatM()
    {
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[1].Text);
        if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Trackingtong.RestorePlayerDialogAndLizaM();
            Explorer.CastHitM(Vector3.right);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            PlayerMinator.Play(Explorer.Anims[1].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }
    /// <summary>
    /// Runs the proximity mute until the enemy enters combat, then marks the player as being on the
    /// enemy's left.
    /// </summary>
    private void AwaitingCombatM()
    {
        DialogDisablerCheckM();
        if(EnemScr.InCombat)
        {
            EnemScr.PlayerLeft = true;
            EnemScr.PlayerRight = false;
            CurrState = Staters.AwaitingInCombat;
        }
    }
    /// <summary>
    /// Spreads its work over frames. While PlayerS is null, it asks the helper to find it each
    /// frame. Once found, the next frame caches the animator and movement script, and the frame
    /// after that advances.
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
    /// Keeps the camera anchor halfway between player and enemy. For example, a player at x 0 and
    /// an enemy at x 4 put the anchor at x 2. The camera target is switched only once.
    /// </summary>
    private void KeepAnchorAtMidM()
    {
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);
        if(CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }
    /// <summary>
    /// Writes only when the value differs, so the same state is not reassigned every frame.
    /// </summary>
    private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        if(EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }
    }
    private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if(Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep;
        }
    }

    /// <summary>
    /// Caches the enemy, dialog and main-camera follower components that later states use. The
    /// player is looked up later, in FindingPlayerM.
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
