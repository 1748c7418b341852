/*
 * Runs the player's per-frame combat state machine over CurrBattleState (Grounded, Ducking,
 * Airborne, Damaged). Ground contact, stick and button input and stamina drive it, and each clip
 * is chosen left- or right-facing from EnemyLeft and EnemyRight. PlayerBattleStatesSetter first
 * picks the state, then decays MovementVector.y toward a gravity-based floor and plays the
 * matching clip; in Damaged it hands off to StaggerMethod, which times recovery through the
 * DeathTimer slot in Values. PreBatttleState holds the state recorded before, so entry effects
 * such as the hit sound and timer reset fire only once per hit. FightStaterHurtingM and
 * NewStaggerMethod are a second hurt path that also stops audio, shakes the camera and returns
 * Fight_States to Selecting.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    
    void PlayerBattleStatesSetter()
    {
        // Damaged is sticky: neither branch overwrites it, and only the stagger methods leave it
        // once DeathTimer has passed.
        if (GroundBelow && CurrBattleState != PlayerBattleStates.Damaged)
        {
            // Against the TheEndsMan boss, being below the bottom of its collider counts as a
            // miss, and MissFoughtMethod is called on every frame this holds.
            if (TouchedEnemy != null && TouchedEnemy.GetComponent<BossHealthPointsScript>() && TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheEndsMan)
            {
                if (this.transform.position.y < TouchedEnemy.GetComponent<Collider>().bounds.min.y)
                {
                    MissFoughtMethod();
                }
            }
            // Set before the decision and overwritten by the Ducking and Grounded branches. A
            // frame that takes the jump branch leaves it at Ducking.
            CombattingPreStateMaker(PlayerBattleStates.Ducking);
            bool ShouldDuck = false;
            bool ShouldJump = false;
            // Pushing either stick's y below -0.5 asks for a duck, which also needs CanDuckUse and
            // at least 3 stamina.
            if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f)
            {
                if (CanDuckUse&&CurrStamina>= 3f)
                {
                    ShouldDuck = true;
                }
            }
            // A jump needs the button press, CanJumpUse and the same 3-stamina threshold. It is
            // refused when a duck is wanted, so ducking takes priority.
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",2) && CanJumpUse && CurrStamina >= 3f && !ShouldDuck)
            {
                ShouldJump = true;
            }
           
            
            if (ShouldDuck && !ShouldJump && CheckCombatJumpingInputsM())
            {
                if (CurrBattleState != PlayerBattleStates.Ducking)
                {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[(int)MainCharacterSoundsIndexex.DuckingSound].Clip);
                    CurrBattleState = PlayerBattleStates.Ducking;
                }
                CombattingPreStateMaker(PlayerBattleStates.Ducking);
                CombatJumped = false;
            }
            else if (!ShouldDuck && ShouldJump && !CombatJumped && CheckCombatJumpingInputsM())
            {
                // The jump sets vertical speed in one step and doesn't change CurrBattleState. The
                // state becomes Airborne on a later frame once GroundBelow is false. CombatJumped
                // blocks another jump until it is cleared below.
                if (!InWater)
                {
                    MovementVector.y = Values[(int)FloatValVariables.JumpingSpeed].ParamValue;
                }
                else
                {
                    MovementVector.y = Values[(int)FloatValVariables.SwimmingJumpingSpeed].ParamValue;
                }
                SpawnDustersM(Dusters.Both, false);
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[(int)MainCharacterSoundsIndexex.DuckingSound].Clip);
                CombatJumped = true;
            }
            else
            {
                if (CurrBattleState != PlayerBattleStates.Grounded)
                {
                    // Landing sound and dust only play when coming from Airborne, so going from
                    // Ducking to Grounded is silent.
                    if (CurrBattleState == PlayerBattleStates.Airborne)
                    {
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[(int)MainCharacterSoundsIndexex.LandingSound].Clip);
                        SpawnDustersM(Dusters.Both, false);
                    }
                    CurrBattleState = PlayerBattleStates.Grounded;
                }
                CombattingPreStateMaker(PlayerBattleStates.Grounded);
                // CombatJumped clears only when both sticks' y are at or below 0.5, so holding a
                // stick up keeps further jumps locked out.
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y <= 0.5f && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= 0.5f)
                {
                    CombatJumped = false;
                }
            }

        }
        else if (CurrBattleState != PlayerBattleStates.Damaged)
        {
            // Any state other than Damaged becomes Airborne once there is no ground below.
            if (CurrBattleState != PlayerBattleStates.Airborne)
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
            CombattingPreStateMaker(PlayerBattleStates.Airborne);
        }
        switch (CurrBattleState)
        {
            case PlayerBattleStates.Damaged:
                if (GroundBelow)
                {
                    CombatLeftRightAnimer(Anims[(int)AnimsIndexex.DamagingL].Text, Anims[(int)AnimsIndexex.DamagingR].Text);
                }
                else
                {
                    CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingL].Text, Anims[(int)AnimsIndexex.JumpingR].Text);
                    if (!InWater)
                    {
                        // Vertical speed drops by JumpReductor per second until it reaches
                        // Physics.gravity.y * AvityMult. With gravity -9.81 and AvityMult 1.5 that
                        // floor is about -14.7, and the last step may pass it slightly. In water
                        // the floor is scaled by SteamBump and the step by
                        // SwimmingJumpingReductor.
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[(int)FloatValVariables.SteamBump].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[(int)FloatValVariables.SwimmingJumpingReductor].ParamValue * Time.deltaTime;
                        }
                    }
                }
                StaggerMethod();
                break;
            case PlayerBattleStates.Grounded:
                    // While a cure clip plays, AnimationCompleted is replaced with
                    // CombatHealDelgator on every frame, so the idle clip takes over when the cure
                    // ends.
                    if (Animatrix.IsPlaying("R Cure") || Animatrix.IsPlaying("L Cure"))
                    {
                        Animatrix.AnimationCompleted = this.CombatHealDelgator;
                        
                    }
                    else {
                    if (!IsAttacking)
                        {
                            IdleAnimM();
                        }
                        

                    }
                    
                break;
            case PlayerBattleStates.Ducking:
            // Attacking or defending keeps the current clip instead of the ducking idle.
            if (!IsAttacking && !Defending)
            {
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleDuckingL].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleDuckingL].Text);
                    }
                    else
                    {
                        if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleDuckingR].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleDuckingR].Text);
                    }
                    else
                    {
                        if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }
                }
            }
            
            break;
        case PlayerBattleStates.Airborne:
                // Holding down, or CheckCompareForBelowY returning true, speeds the fall. On land
                // the step is multiplied by SwimmingJumpingReductor + 1, so a reductor of 1
                // doubles it; in water it is multiplied by SwimmingJumpingExtender.
                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || CheckCompareForBelowY())
                {
                    if (!InWater)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * (Values[(int)FloatValVariables.SwimmingJumpingReductor].ParamValue + 1) * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[(int)FloatValVariables.SteamBump].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[(int)FloatValVariables.SwimmingJumpingExtender].ParamValue * Time.deltaTime;
                        }
                    }
                }
                else
                {
                    if (!InWater)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[(int)FloatValVariables.SteamBump].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[(int)FloatValVariables.SwimmingJumpingReductor].ParamValue * Time.deltaTime;
                        }
                    }
                }
                // A vertical speed above -0.005 counts as rising and picks the up clip, anything
                // lower picks the down clip. Water and land use the same clips.
                if (MovementVector.y > -0.005f)
                {
                    if (!InWater)
                    {
                        CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingUpL].Text, Anims[(int)AnimsIndexex.JumpingUpR].Text);
                    }
                    else
                    {
                        CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingUpL].Text, Anims[(int)AnimsIndexex.JumpingUpR].Text);
                    }
                }
                else
                {
                    if (!InWater)
                    {
                        CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingDownL].Text, Anims[(int)AnimsIndexex.JumpingDownR].Text);
                    }
                    else
                    {
                        CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingDownL].Text, Anims[(int)AnimsIndexex.JumpingDownR].Text);
                    }
                }
                break;
        }
    }

    void FightStaterHurtingM()
    {
        // On ground it plays the damage clip; in the air it plays the jump clip and keeps applying
        // fall physics while NewStaggerMethod runs the recovery timer.
        if (GroundBelow)
        {
            CombatLeftRightAnimer(Anims[(int)AnimsIndexex.DamagingL].Text, Anims[(int)AnimsIndexex.DamagingR].Text);
            NewStaggerMethod();
        }
        else
        {
            CombatLeftRightAnimer(Anims[(int)AnimsIndexex.JumpingL].Text, Anims[(int)AnimsIndexex.JumpingR].Text);
            if (!InWater)
            {
                if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * 1f * Time.deltaTime;
                }
            }
            else
            {
                // In water vertical speed is set straight to gravity / 1.2 (about -8.2 with -9.81)
                // instead of being decayed.
                MovementVector.y = Physics.gravity.y / 1.2f;
            }
            NewStaggerMethod();
        }
        
    }

    void IdleAnimM()
    {
        // The tired look is used when health is below MinLifeForTired or stamina is under 3. In
        // Fighting the balloon shows only while stamina is below StaminaInitalizer; outside
        // Fighting the BigFailSafeRest clips are used instead.
        if (Lifer.CurrentHealth < Lifer.MinLifeForTired || CurrStamina < 3f)
        {
            if (Over_State == Player_States.Fighting)
            {
                if (CurrStamina < Values[(int)FloatValVariables.StaminaInitalizer].ParamValue)
                {
                    TiredBalloonMakerM(true);
                }
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleTiredL].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleTiredL].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleTiredR].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleTiredR].Text);
                    }
                }
            }
            else
            {
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.BigFailSafeRestL].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.BigFailSafeRestL].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.BigFailSafeRestR].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.BigFailSafeRestR].Text);
                    }
                }
            }
        }
        else
        {
            // In Fighting, not being tired hides the balloon. Both branches then play the same
            // idle clips.
            if (Over_State == Player_States.Fighting)
            {
                TiredBalloonMakerM(false);
                
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleL].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleL].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleR].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleR].Text);
                    }
                }
            }
            else
            {
                if (EnemyLeft)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleL].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleL].Text);
                    }
                }
                else if (EnemyRight)
                {
                    if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleR].Text))
                    {
                        Animatrix.Play(Anims[(int)AnimsIndexex.IdleR].Text);
                    }
                }
            }
        }
    }

    void HurtingStateDelgatorM()
    {
    }

    void PlayerUberFightingM()
    {

    }

    /// <summary>
    /// Signature matches tk2dSpriteAnimator.AnimationCompleted. It stops the finished clip and
    /// starts the idle for the side the enemy is on.
    /// </summary>
    void CombatHealDelgator(tk2dSpriteAnimator Mination, tk2dSpriteAnimationClip Clipper)
    {
        Animatrix.Stop();
        if (EnemyLeft)
        {
            Animatrix.Play(Anims[(int)AnimsIndexex.IdleL].Text);
        }
        else if (EnemyRight)
        {
            Animatrix.Play(Anims[(int)AnimsIndexex.IdleR].Text);
        }
    }

    /// <summary>
    /// Takes crouch and jump flags from the caller. While CombatJumped is set it forces vertical
    /// speed to Jump_Speed, or Movement_Speed / 4 * 4.2 in water (8.4 with the default 8).
    /// Otherwise it plays the ducking or standing idle and syncs CurrBattleState once that clip is
    /// already playing.
    /// </summary>
    void GroundCombattingM(bool CrouchInput, bool JumpInput)
    {
        if (!CombatJumped)
        {
            if (CrouchInput)
            {
                if (!IsAttacking && !Defending)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleDuckingL].Text))
                        {
                            Animatrix.Play(Anims[(int)AnimsIndexex.IdleDuckingL].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Ducking)
                            {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleDuckingR].Text))
                        {
                            Animatrix.Play(Anims[(int)AnimsIndexex.IdleDuckingR].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Ducking)
                            {
                                CurrBattleState = PlayerBattleStates.Ducking;
                            }
                        }
                    }
                }
            }
            else
            {
                if (!IsAttacking)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleL].Text))
                        {
                            Animatrix.Play(Anims[(int)AnimsIndexex.IdleL].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Grounded)

                            {
                                CurrBattleState = PlayerBattleStates.Grounded;

                            }
                        }
                    }
                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[(int)AnimsIndexex.IdleR].Text))
                        {
                            Animatrix.Play(Anims[(int)AnimsIndexex.IdleR].Text);
                        }
                        else
                        {
                            if (CurrBattleState != PlayerBattleStates.Grounded)
                            {
                                CurrBattleState = PlayerBattleStates.Grounded;
                            }
                        }
                    }
                    // A jump press sets a deadline of CombatJumpTime from now, 1.4 times longer in
                    // water; for example 0.5 becomes 0.7.
                    if (JumpInput)
                    {
                        if (!InWater)
                        {
                            Max_Jump_Time = Time.time + CombatJumpTime;
                        }
                        else
                        {
                            Max_Jump_Time = Time.time + CombatJumpTime * 1.4f;
                        }
                    }
                }
            }
        }
        else
        {
            if (!InWater)
            {
                if (MovementVector.y != Jump_Speed)
                {
                    MovementVector = new Vector3(MovementVector.x, Jump_Speed, MovementVector.z);
                }
            }
            else
            {
                if (MovementVector.y != Movement_Speed / 4 * 4.2f)
                {
                    MovementVector = new Vector3(MovementVector.x, Movement_Speed / 4 * 4.2f, MovementVector.z);
                }
            }
            
        }
       
    }

    /// <summary>
    /// The IsPlaying check keeps a running clip from restarting each frame. If EnemyLeft and
    /// EnemyRight are both true, the left clip wins; if neither is, nothing plays.
    /// </summary>
    void CombatLeftRightAnimer(string LeftAnim, string RightAnim)
    {
        if (EnemyLeft)
        {
            if (!Animatrix.IsPlaying(LeftAnim))
            {
                Animatrix.Play(LeftAnim);
            }
        }
        else if (EnemyRight)
        {
            if (!Animatrix.IsPlaying(RightAnim))
            {
                Animatrix.Play(RightAnim);
            }
        }
    }

  
    #region Other Actions
    void CombatHudLockerUnlocker(bool WannaLock)
    {
        // Locking pins the battle HUD's FixInY to 0.168 above the player's y at that moment. The
        // CombatLocked guard makes repeat calls do nothing, so the pinned height isn't refreshed
        // until the HUD is unlocked and locked again.
        if (WannaLock)
        {
            if (!CombatLocked)
            {
                FixInY FixerTop = Battle_HUD.GetComponent<FixInY>();
                FixerTop.Posy = this.transform.position.y + 0.168f;
                FixerTop.Fixeed = true;
                CombatLocked = true;
            }
        }
        else
        {
            if (CombatLocked)
            {
                FixInY FixerTop = Battle_HUD.GetComponent<FixInY>();
                FixerTop.Fixeed = false;
                CombatLocked = false;
            }
        }
    }

    void CombattingPreStateMaker(PlayerBattleStates StateToMake)
    {
        // Records the state without triggering any side effects; the stagger methods compare
        // against it to detect their first frame.
        if(PreBatttleState!= StateToMake)
        {
            PreBatttleState = StateToMake;
        }
    }

    void StaggerMethod()
    {
        // Runs on the first Damaged frame only. It stores an absolute deadline, now +
        // DeathTimerMax, in the DeathTimer slot and plays the hit sound once. Example:
        // DeathTimerMax 0.6 at t=12 means the player leaves Damaged after t=12.6.
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
            Values[(int)FloatValVariables.DeathTimer].ParamValue = Time.time + Values[(int)FloatValVariables.DeathTimerMax].ParamValue;
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, CharacterSounds[(int)MainCharacterSoundsIndexex.TouchedByEnemySound].Clip);
            PreBatttleState = PlayerBattleStates.Damaged;
        }

        if (Time.time > Values[(int)FloatValVariables.DeathTimer].ParamValue)
        {
            if (GroundBelow)
            {
                // Other input types, such as the keyboard, go back to Grounded; the next frame's
                // checks then pick Ducking from the stick.
                switch (CurrentInput)
                {
                    case InputType.PsController:
                        if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                    case InputType.PcController:
                        // The PC controller also counts CheckCompareForBelowY as a duck, while
                        // PlayStation uses the stick alone.
                        if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                    default:
                        CurrBattleState = PlayerBattleStates.Grounded;
                        break;

                }
               
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
        }
    }

    void NewStaggerMethod()
    {
        // Runs once per hit: it stops both audio sources, starts the combat spasm, hides the
        // sling, releases the shield if it is up, resets Seiked and arms the same DeathTimer
        // deadline.
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
            Trackingtong.AuSourceStopper(AuSource1);
            Trackingtong.AuSourceStopper(AuSource2);
			
            Trackingtong.MakeCombatSpasmM();
            Seiked = false;
            Values[(int)FloatValVariables.DeathTimer].ParamValue = Time.time + Values[(int)FloatValVariables.DeathTimerMax].ParamValue;
            if (SlingObjts.activeInHierarchy)
            {
                SlingObjts.SetActive(false);
            }
            if (PlayerShield.activeInHierarchy)
            {
                ShieldReleaseM();
            }
            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[(int)MainCharacterSoundsIndexex.TouchedByEnemySound].Clip);
            PreBatttleState = PlayerBattleStates.Damaged;
        }

        if (Time.time > Values[(int)FloatValVariables.DeathTimer].ParamValue)
        {
            if (GroundBelow)
            {
                // Unlike StaggerMethod there is no default case, so input types other than the two
                // controllers keep their current CurrBattleState here.
                switch (CurrentInput)
                {
                    case InputType.PsController:
                        if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                    case InputType.PcController:
                        if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;

                }
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
            // Fight_States goes back to Selecting on every call made after the deadline.
            Fight_States = Fighting_States.Selecting;
        }
        else
        {
            // Before the deadline, the camera shake is retried each frame until
            // MakeCombatSpasmPlayerM returns true; Seiked then stops further shakes for this hit.
            if (!Seiked)
            {
                if (Trackingtong.MakeCombatSpasmPlayerM())
                {
                    Trackingtong.ShakeTheCamM(Values[(int)FloatValVariables.CombatSpasmR].ParamValue, Values[(int)FloatValVariables.CombatSpasmL].ParamValue, CombatDamageCurve);
                    Seiked = true;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Indexed by casting AnimsIndexex, so the list order must match that enum; a shorter list
    /// makes an indexed read throw.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public float Movement_Speed = 8f;
    public float Jump_Speed = 1.5f;
    public float Jump_Time = 1f;
    public float FuerzaSuspension = 0.05f;
    /// <summary>
    /// Indexed by FloatValVariables in the same way. The DeathTimer slot holds a runtime timestamp
    /// written by the stagger methods, not a tuning value.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public bool Jump_Enabler = true;
    public bool right = true;
    /// <summary>
    /// Indexed by MainCharacterSoundsIndexex, so the order must match that enum.
    /// </summary>
    public List<MainCharacterSounds> CharacterSounds = new List<MainCharacterSounds>();
    public Battle_HUD_Objects Battle_HUD_Select = Battle_HUD_Objects.Attack;
    public Attack_HUD_Objects Attack_HUD_Select = Attack_HUD_Objects.Sword;
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<SoilSoundsBuilder> SoilsSounds = new List<SoilSoundsBuilder>();
    /// <summary>
    /// Scales Physics.gravity.y to set the lowest vertical speed the fall decay moves toward.
    /// </summary>
    public float AvityMult = 1.5f;
    /// <summary>
    /// Per-second amount the fall code takes off MovementVector.y, multiplied by the water and
    /// fast-fall factors.
    /// </summary>
    public float JumpReductor = 0.15f;
    private float AfterPauseTime = 0.5f;
    private float StickDeadZoneF = 0.05f;
    private bool NonIntroScenes = true;
    private bool UseBeat = true;
    private float recoverDiff = 0.005f;
    private float HammerRays = 6f;
    public float StartMoveMult = 0.5f;
    public float MoveFracAddMult = 35f;
    public float IceBraker = 0.015f;
    private float IceOffset = 0.08f;
    private float NonIdleHoldTime = 2f;
    /// <summary>
    /// Used only by FinalGroundEffect2M for snow and sand; x is mirrored between the left and right
    /// points, and z is ignored.
    /// </summary>
    private Vector3 GroundParticlersOffsit = new Vector3(0.025f, -0.055f, 0f);

    public enum Attack_HUD_Objects
    {
        Slingshot,
        Sword,
        Hammer,
        Lance,
        None
    }

    public enum Battle_HUD_Objects
    {
        Run,
        Attack,
        Potion
    }

    public enum ClimbingSides
    {
        Left,
        Right
    }

    public enum ClimbingStates
    {
        UppingL,
        DowningL,
        IdlingL,
        UppingR,
        DowningR,
        IdlingR,
        Switching
    }

    public enum CombatRayFoundType
    {
        Enemy,
        Shield,
        Boss,
        NonCombatant,
        None,
        Other
    }

    /// <summary>
    /// Chooses which dust points get an effect; Both spawns left then right.
    /// </summary>
    public enum Dusters
    {
        LeftDust,
        RightDust,
        Both
    }

    public enum Exploring_States
    {
        Grounded,
        Airborne,
        Swinming
    }

    public enum FailsafeStates
    {
        TakingFailsafe,
        StartedFailSafe,
        StoppedFailSafe
    }
}
