/*
 * Runs a one-time scripted tutorial fight as a state machine: Start either disables the object or
 * caches components, and then Update dispatches one handler per frame by CurrState. The stages go
 * in this order: find the player, wait for the enemy to enter combat, introduction, sword
 * press-hold-release, stamina talk, jump dodge, duck dodge, and a final dialog. Dialog stages
 * advance when DialogScript disables itself, and animation stages advance through tk2d
 * AnimationCompleted callbacks. Dodge stages slow time during the enemy's attack and freeze it one
 * frame before impact until the right input arrives. The player is finished when FinalTalkingM
 * writes 0 to the pref and deactivates the object.
 */
#region Namespace Directives

using System.Collections.Generic;

using UnityEngine;

#endregion






public class ShieldIntroManagerScr : MonoBehaviour
{
    /// <summary>
    /// The numeric values do not follow the lesson order: SwordInputting (21) runs between
    /// SwordDialog and SwordPrepping, and StaminaAfterDialog (22) runs between JumpDodging and
    /// DuckAppearing. Dispatch goes by name.
    /// </summary>
    public enum Staters
    {
        FindingPlayer = 0,
        AwaitingCombat = 1,
        AwaitingInCombat = 2,
        IntroductionDialog = 3,
        SwordAppearing = 4,
        SwordDialog = 5,
        SwordPrepping = 6,
        SwordHolding = 7,
        SwordAttacking = 8,
        StaminaDialog = 9,
        JumpAppearing = 10,
        JumpDialog = 11,
        AminowanaHinting1 = 12,
        JumpDodgingInputting = 13,
        JumpDodging = 14,
        DuckAppearing = 15,
        DuckDialog = 16,
        AminowanaHinting2 = 17,
        DuckDodgingInputting = 18,
        DuckDodging = 19,
        FinalDialog = 20,
        SwordInputting = 21,
        StaminaAfterDialog = 22,
    }





    /// <summary>
    /// PlayerPrefs key: the lesson runs only when it holds 1, and FinalTalkingM writes 0 once the
    /// lesson is done.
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

    private DialogScript Dialogger;

    public CombatLimitersManagerScr LimitersManager;

    /// <summary>
    /// Arrow offsets for the sword limiter (0), the stamina bar (1), the jump limiter (2) and the
    /// duck limiter (3), so at least four entries are needed.
    /// </summary>
    public Vector2[] ArrowPosOffsets;



    /// <summary>
    /// Dialog sets in lesson order: intro, sword, stamina, jump, post-jump stamina, duck and final.
    /// Reaching a stage whose index is missing throws.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public Staters CurrState;

    /// <summary>
    /// Values[0] holds the time scale saved before a dodge slowdown so it can be restored;
    /// Values[1] is the slowed scale used during the enemy attack.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// One-shot guard that makes per-frame handlers apply a hit, sound or stamina regen once. It is
    /// cleared while awaiting input and when the sword press is read.
    /// </summary>
    private bool Limiter;



    private void Start ()
    {
        // A missing key reads as 0, so it also skips the lesson.
        if (PlayerPrefs.GetInt (EnablingPref) != 1)
        {
            UsedBootM ();
        }
        else
        {
            UnUsedBootM ();
        }
    }



    private void Update ()
    {
        UberM ();
    }



    /// <summary>
    /// Each stage's callback assignment is repeated every frame, replacing the previous one, and
    /// the callback is what moves CurrState on.
    /// </summary>
    private void UberM ()
    {
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM ();
                break;
            case Staters.AwaitingCombat:
                AwaitingCombatM ();
                break;

            case Staters.AwaitingInCombat:
                AwaitingInCombatM ();
                break;

            case Staters.IntroductionDialog:
                FirstTalkingM ();
                break;

            case Staters.SwordAppearing:
                SwordAppearingM ();
                break;

            case Staters.SwordDialog:
                SwordTalkingM ();
                break;

            case Staters.SwordInputting:
                SwordInputtingM ();
                break;

            case Staters.SwordPrepping:
                SwordPreppingM ();
                break;

            case Staters.SwordHolding:
                SwordHoldingM ();
                break;

            case Staters.SwordAttacking:
                SwordAttackingM ();
                break;

            case Staters.StaminaDialog:
                StaminaTalkingM ();
                break;

            case Staters.JumpAppearing:
                JumpAppearingM ();
                break;

            case Staters.JumpDialog:
                JumpTalkingM ();
                break;

            case Staters.AminowanaHinting1:
                JumpHintingM ();
                break;

            case Staters.JumpDodgingInputting:
                AwaitingJumpPressM ();
                break;

            case Staters.JumpDodging:
                JumpDodgingM ();
                break;

            case Staters.StaminaAfterDialog:
                AfterStaminaTalkingM ();
                break;

            case Staters.DuckAppearing:
                DuckAppearingM ();
                break;

            case Staters.DuckDialog:
                DuckTalkingM ();
                break;

            case Staters.AminowanaHinting2:
                DuckHintingM ();
                break;

            case Staters.DuckDodgingInputting:
                AwaitingDuckPressM ();
                break;

            case Staters.DuckDodging:
                DuckDodgingM ();
                break;

            case Staters.FinalDialog:
                FinalTalkingM ();
                break;


            default:
                break;
        }
    }




    /// <summary>
    /// After the last dialog this unlocks sword and jump, stops future runs, hands the camera back
    /// to the player, makes the enemy friendly and returns the player to grounded selection.
    /// Deactivating the object then stops Update.
    /// </summary>
    private void FinalTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;

            PlayerPrefs.SetInt (EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

            gameObject.SetActive (false);


        }
    }



    /// <summary>
    /// From the damage frame on, the attack's sound and the miss stamina regen fire once. Reaching
    /// this state requires the down input, so the attack is treated as a miss.
    /// </summary>
    private void DuckDodgingM ()
    {
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame && !Limiter)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond (EnemScr.gameObject, EnemScr.Attacks[1].AttackSound);
            EnemScr.PublicAttackMissPlayerStaminaRegenM (EnemScr.Attacks[1].StaminaRegenOnMiss);
            Limiter = true;
        }

        // When the enemy's attack clip ends, DuckDodgingDelgator runs.
        EnemMinator.AnimationCompleted = DuckDodgingDelgator;
    }



    /// <summary>
    /// Both actors return to Anims[1] and the final dialog opens.
    /// </summary>
    private void DuckDodgingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.ManualControl;

        PlayerMinator.Play (Explorer.Anims[1].Text);
        EnemMinator.Play (EnemScr.Anims[1].Text);

        Dialogger.Dialogs = Dialogs[6].Dialogs;
        Dialogger.enabled = true;

        CurrState = Staters.FinalDialog;
    }



    private void AwaitingDuckPressM ()
    {
        // The slowed attack plays until one frame before impact and then freezes; for example,
        // with damage frame 6, time stops on frame 5 and stays stopped until the press. The
        // timeScale check avoids rewriting 0.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame - 1 && Time.timeScale != 0f)
        {
            Time.timeScale = 0f;
        }


        // Cleared each waiting frame so DuckDodgingM starts with its one-shot effects unused.
        Limiter = false;

        bool JumpBlocker = false;

        // Both listed input types accept a downward push below -0.5 on either input vector. Any
        // other CurrentInput value leaves the flag false, so the stage keeps waiting.
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f
                  || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5)
                {
                    JumpBlocker = true;
                }

                break;
            case Explore_Movement.InputType.PcController:
                {
                    if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5)
                    {
                        JumpBlocker = true;
                    }
                }

                break;
        }

        if (JumpBlocker)
        {
            Trackingtong.TutArrowStopperAtM ();

            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;
            PlayerMinator.Play (Explorer.Anims[37].Text);

            // Restores the scale DuckHintingDelgator saved, which undoes both the freeze and the
            // slowdown.
            Time.timeScale = Values[0].ParamValue;

            CurrState = Staters.DuckDodging;
        }
        else
        {
            // While no press is read, sword and jump are re-blocked every frame.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
        }
    }



    private void DuckHintingM ()
    {
        EnemMinator.AnimationCompleted = DuckHintingDelgator;
    }


    /// <summary>
    /// Runs when the wind-up clip ends: it starts attack 1, saves the current time scale into
    /// Values[0] and slows time to Values[1] for the input window.
    /// </summary>
    private void DuckHintingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CanSwordUse = false;
        Explorer.CanJumpUse = false;
        EnemMinator.Play (EnemScr.Attacks[1].AttackAnimLeft);

        Values[0].ParamValue = Time.timeScale;

        Time.timeScale = Values[1].ParamValue;

        CurrState = Staters.DuckDodgingInputting;
    }



    /// <summary>
    /// When the duck dialog closes, sword and jump are blocked and attack 1's wind-up clip and hint
    /// sound start.
    /// </summary>
    private void DuckTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;


            EnemMinator.Play (EnemScr.Attacks[1].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks[1].HintSound, 0.9f);

            CurrState = Staters.AminowanaHinting2;
        }
    }



    private void DuckAppearingM ()
    {
        // Waits for LimitersManager to return to Idle after the duck limiter was activated, then
        // opens the duck dialog and points the arrow at that limiter's target.
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;

            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;


            Trackingtong.TutArrowPointAtM (LimitersManager.DuckAbler.TargetObjt, ArrowPosOffsets[3]);

            CurrState = Staters.DuckDialog;
        }
    }



    /// <summary>
    /// When the post-jump stamina dialog closes, sword and jump are blocked and the duck limiter is
    /// activated.
    /// </summary>
    private void AfterStaminaTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;

            LimitersManager.ActivateOne (LimitersManager.DuckAbler);

            CurrState = Staters.DuckAppearing;
        }
    }



    /// <summary>
    /// From the damage frame on, attack 0's sound and miss regen fire once, and after landing the
    /// player is held in ManualControl until the clip ends.
    /// </summary>
    private void JumpDodgingM ()
    {
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame)
        {
            if (!Limiter)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond (EnemScr.gameObject, EnemScr.Attacks[0].AttackSound);
                EnemScr.PublicAttackMissPlayerStaminaRegenM (EnemScr.Attacks[0].StaminaRegenOnMiss);
                Limiter = true;
            }

            if (Explorer.GroundBelow)
            {
                KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
            }
        }


        EnemMinator.AnimationCompleted = JumpDodgingDelgator;
    }



    /// <summary>
    /// When attack 0's clip ends, the enemy idles and the post-jump stamina dialog opens.
    /// </summary>
    private void JumpDodgingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        EnemMinator.Play (EnemScr.Anims[1].Text);

        Dialogger.Dialogs = Dialogs[4].Dialogs;
        Dialogger.enabled = true;

        CurrState = Staters.StaminaAfterDialog;
    }


    private void AwaitingJumpPressM ()
    {
        // This is the same freeze as the duck stage but timed to attack 0.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame - 1 && Time.timeScale != 0f)
        {
            Time.timeScale = 0f;
        }



        Limiter = false;

        bool JumpBlocker = false;

        switch (Explorer.CurrentInput)
        {
            // Both input types accept joystick button 0 through either CheckIfButtonDownM
            // overload, or an upward primary push above 0.5.
            case Explore_Movement.InputType.MouseAndKey:
                if (
                 NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 0") ||
                 NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 0", 4) ||
                 NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > 0.5f
                   )
                {
                    JumpBlocker = true;
                }

                break;
            case Explore_Movement.InputType.PcController:
                {
                    if (
                      NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 0") ||
                      NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 0", 4) ||
                      NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > 0.5f
                        )
                    {
                        JumpBlocker = true;
                    }
                }

                break;
        }

        // On the press the jump is started from here: grounded selecting state, upward speed from
        // Explorer.Values[68], dust on both sides, the saved time scale restored and the jump
        // sound played.
        if (JumpBlocker)
        {
            Trackingtong.TutArrowStopperAtM ();

            KeepPlayerStateM (Explore_Movement.PlayerBattleStates.Grounded);
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;

            Explorer.MovementVector.y = Explorer.Values[68].ParamValue;

            Explorer.SpawnDustersM (Explore_Movement.Dusters.Both, false);

            Time.timeScale = Values[0].ParamValue;

            Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds[31].Clip);


            // Sword and jump stay blocked through the dodge until the duck stage.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;


            CurrState = Staters.JumpDodging;
        }
    }



    private void JumpHintingM ()
    {
        EnemMinator.AnimationCompleted = JumpHintingDelgator;
    }


    /// <summary>
    /// Only the sword is blocked here; jump use is left as it was for the dodge. It then starts
    /// attack 0, saves the time scale and slows time.
    /// </summary>
    private void JumpHintingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CanSwordUse = false;
        EnemMinator.Play (EnemScr.Attacks[0].AttackAnimLeft);

        Values[0].ParamValue = Time.timeScale;

        Time.timeScale = Values[1].ParamValue;

        CurrState = Staters.JumpDodgingInputting;
    }



    /// <summary>
    /// When the jump dialog closes, attack 0's wind-up clip and hint sound start.
    /// </summary>
    private void JumpTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            EnemMinator.Play (EnemScr.Attacks[0].PreAttackAnimLeft);

            Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks[0].HintSound, 0.9f);

            CurrState = Staters.AminowanaHinting1;
        }
    }



    /// <summary>
    /// Waits for LimitersManager to return to Idle, then opens the jump dialog and points the arrow
    /// at the jump limiter's target.
    /// </summary>
    private void JumpAppearingM ()
    {
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;

            Trackingtong.TutArrowPointAtM (LimitersManager.JumpAbler.TargetObjt, ArrowPosOffsets[2]);

            CurrState = Staters.JumpDialog;
        }
    }



    /// <summary>
    /// When the stamina dialog closes, the arrow is removed, the enemy idles and the jump limiter
    /// is activated.
    /// </summary>
    private void StaminaTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            Trackingtong.TutArrowStopperAtM ();

            EnemMinator.Play (EnemScr.Anims[1].Text);

            LimitersManager.ActivateOne (LimitersManager.JumpAbler);

            CurrState = Staters.JumpAppearing;
        }
    }



    private void SwordAttackingM ()
    {
        // The hit lands on the first frame where CurrentFrame is at least 0: the enemy plays
        // Anims[15] and NewEnemyHittingMethod applies PlayerPower once.
        if (PlayerMinator.CurrentFrame >= 0 && !Limiter)
        {
            EnemMinator.Play (EnemScr.Anims[15].Text);

            Explorer.NewEnemyHittingMethod (EnemScr, Explorer.CharacterSounds[5].Clip, Explorer.PlayerPower);

            Limiter = true;
        }

        PlayerMinator.AnimationCompleted = SwordAttackingDelgator;
    }



    /// <summary>
    /// When the attack clip ends, the player idles, the stamina dialog opens and the arrow points
    /// at the object named "Stamina Bar Anchor", looked up by name.
    /// </summary>
    private void SwordAttackingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play (Explorer.Anims[1].Text);

        Dialogger.Dialogs = Dialogs[2].Dialogs;
        Dialogger.enabled = true;

        Trackingtong.TutArrowPointAtM (GameObject.Find ("Stamina Bar Anchor"), ArrowPosOffsets[1]);

        CurrState = Staters.StaminaDialog;
    }



    private void SwordHoldingM ()
    {
        bool BlockingSword = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                {
                    // Both input types test the release the same way, so the attack fires when
                    // the button is let go.
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM ("joystick button 2"))
                    {
                        BlockingSword = true;
                    }
                }

                break;
            case Explore_Movement.InputType.PcController:
                {
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM ("joystick button 2"))
                    {
                        BlockingSword = true;
                    }
                }

                break;
        }


        if (BlockingSword)
        {
            // The attack's stamina cost is Explorer.Values[20], taken when the button is released.
            Explorer.CurrStamina -= Explorer.Values[20].ParamValue;
            PlayerMinator.Play (Explorer.Anims[55].Text);

            CurrState = Staters.SwordAttacking;
        }
    }



    private void SwordPreppingM ()
    {
        // When the prep clip ends, SwordPreppingDelgator switches to the hold clip.
        PlayerMinator.AnimationCompleted = SwordPreppingDelgator;
    }



    private void SwordPreppingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play (Explorer.Anims[54].Text);

        CurrState = Staters.SwordHolding;
    }



    /// <summary>
    /// A press of joystick button 2 removes the arrow, selects the sword on the HUD, clears Limiter
    /// for the coming hit and plays the prep clip with its sound.
    /// </summary>
    private void SwordInputtingM ()
    {
        bool SwordBlock = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                {
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 2"))

                    {
                        SwordBlock = true;
                    }
                }

                break;
            case Explore_Movement.InputType.PcController:
                {
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("joystick button 2"))
                    {
                        SwordBlock = true;
                    }
                }

                break;
        }


        if (SwordBlock)
        {
            Trackingtong.TutArrowStopperAtM ();

            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;

            Limiter = false;



            PlayerMinator.Play (Explorer.Anims[53].Text);
            Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds[16].Clip);

            CurrState = Staters.SwordPrepping;
        }
    }



    /// <summary>
    /// Waiting for the sword dialog to close means the sword press is read on a later frame, in
    /// SwordInputtingM.
    /// </summary>
    private void SwordTalkingM ()
    {
        if (!Dialogger.enabled)
        {

            CurrState = Staters.SwordInputting;
        }
    }



    /// <summary>
    /// Waits for LimitersManager to return to Idle, then opens the sword dialog at the player's
    /// position with the arrow on the sword limiter's target.
    /// </summary>
    private void SwordAppearingM ()
    {
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {

            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;

            Trackingtong.TutArrowPointAtM (LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[0]);


            CurrState = Staters.SwordDialog;
        }
    }



    private void FirstTalkingM ()
    {
        if (!Dialogger.enabled)
        {
            // Closing the first dialog starts the sword lesson by activating the sword limiter.
            LimitersManager.ActivateOne (LimitersManager.SwordAbler);

            CurrState = Staters.SwordAppearing;
        }
        else
        {
            // While the intro dialog is open, both actors are forced into manual control every
            // frame.
            KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
            KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        }
    }



    /// <summary>
    /// Each frame this keeps the camera on the midpoint and the enemy idle under manual control.
    /// Once the player reaches Selecting, it calls CastHitM to the right, takes manual control and
    /// opens the intro dialog at the player.
    /// </summary>
    private void AwaitingInCombatM ()
    {
        KeepAnchorAtMidM ();

        KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play (EnemScr.Anims[1].Text);

        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Explorer.CastHitM (Vector3.right);

            KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);

            PlayerMinator.Play (Explorer.Anims[1].Text);

            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.IntroductionDialog;
        }
    }



    private void AwaitingCombatM ()
    {


        if (EnemScr.InCombat)
        {
            // The enemy is told the player is on its left, matching the Left attack clips played
            // later.
            EnemScr.PlayerLeft = true;
            EnemScr.PlayerRight = false;
            CurrState = Staters.AwaitingInCombat;
        }
    }



    /// <summary>
    /// Spread over frames: it calls PlayerFindingMethod2 until PlayerS is set, then caches the
    /// player's animator and Explore_Movement, then advances. If the player has no
    /// Explore_Movement, the stage never advances.
    /// </summary>
    private void FindingPlayerM ()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2 (ref PlayerS);
            }
            else
            {
                PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator> ();
                Explorer = PlayerS.GetComponent<Explore_Movement> ();
            }
        }
        else
        {
            CurrState = Staters.AwaitingCombat;
        }


    }



    private void KeepAnchorAtMidM ()
    {
        // Midpoint at t = 0.5; for example, the player at x 2 and the enemy at x 8 place the
        // anchor at x 5.
        AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);

        // The camera is retargeted only when it is not already following another object; the
        // anchor still moves every frame.
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }



    private void KeepEnemyStateM (EnemyHealthPointsScript.CombatStates ToKeep)
    {
        // Several stages call this every frame, and the write happens only when the state differs.
        if (EnemScr.CurrCombatState != ToKeep)
        {
            EnemScr.CurrCombatState = ToKeep;
        }
    }



    private void KeepPlayerStateM (Explore_Movement.PlayerBattleStates ToKeep)
    {
        // Same as KeepEnemyStateM, but for the player's battle state.
        if (Explorer.CurrBattleState != ToKeep)
        {
            Explorer.CurrBattleState = ToKeep;
        }
    }



    /// <summary>
    /// Caches the enemy, dialog and MainCamera-tagged camera components before any stage needs
    /// them; the player is found later, in FindingPlayer.
    /// </summary>
    private void UnUsedBootM ()
    {
        EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript> ();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator> ();
        Dialogger = DialogObjt.GetComponent<DialogScript> ();
        CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();

        CurrState = Staters.FindingPlayer;
    }



    private void UsedBootM ()
    {
        // Deactivating the object stops Update, so no stage runs.
        gameObject.SetActive (false);
    }



}
