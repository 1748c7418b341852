/*
 * Drives the player character while a fight runs: it backs away from a touched enemy until it is
 * far enough, classifies what lies ahead with a short linecast, reacts to the effect states held
 * in CurrOtherCombatState, and sequences the hammer and sword attacks. Many steps come in two
 * parts: a method called while a state holds assigns a handler to Animatrix.AnimationCompleted,
 * and that handler moves Fight_States or CurrOtherCombatState on when the current clip ends. Each
 * public Make...M entry point switches the character into OtherFigthing, resets the press counter
 * in Values[34] to 0 and draws a random target into Values[33]; the struggle methods raise the
 * counter on presses until it reaches the target. All of this shares class fields: the Values and
 * Anims tables, Fight_States, the facing flags left and right, and EnemyLeft and EnemyRight.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// On the ground it backs the character away from TouchedEnemy. It returns Fight_States to
    /// Selecting and clears FoundOther in three cases: the distance exceeds Values[40] plus
    /// RangeAdder, something that is neither an enemy nor a shield lies in the retreat direction,
    /// or the character has stalled. In the air it plays a jump clip before the first landing and
    /// ends the battle after it. A separate leash check can then end the battle when the enemy is
    /// too far away.
    /// </summary>
    private void FightStartingM()
    {
        if (GroundBelow)
        {
            // StartLanded latches the baselines on the first grounded frame, so later frames
            // compare against them instead of recording them again.
            if (!StartLanded)
            {
                CombatStartMeasureX = transform.position.x;
                CombatXRefreshTime = 2;
                CombatXFailsafeOffset = 0.05f;
                // Arms the stall check. With Time.time at 10 and CombatXRefreshTime at 2, the
                // first comparison happens once Time.time passes 12.
                CombatStartXTimeHolder = Time.time + CombatXRefreshTime;

                CombatY = transform.position.y;
                // Records the landing height together with a small tolerance of 0.025.
                CombatOffsetY = 0.025f;

                StartLanded = true;
            }
            
            // RangeAdder widens the exit distance for one enemy type. With Values[40] at 1.0, a
            // Volcarilla must be farther than 1.17 before the retreat ends.
            float RangeAdder = 0;
            if (TouchedEnemy != null)
            {
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy ==
                        EnemyHealthPointsScript.TypesOfEnemies.Volcarilla)
                    {
                        RangeAdder = 0.17f;
                    }
                    // A Larvies target ends the retreat at once, but the movement and stall checks
                    // below still run in this frame.
                    if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy ==
                        EnemyHealthPointsScript.TypesOfEnemies.Larvies)
                    {
                        FoundOther = null;
                        Fight_States = Fighting_States.Selecting;
                    }
                }
                
            }

            // Each exit below clears FoundOther along with the state change, so no object stored
            // by StartingRayM is kept when returning to Selecting.
            if(Vector3.Distance(transform.position, TouchedEnemy.transform.position) > Values[40].ParamValue + RangeAdder)
            {
                FoundOther = null;
                Fight_States = Fighting_States.Selecting;
            }
            else if (EnemyLeft == true && EnemyRight == false)
            {
                // With the enemy only on the left, it plays clip 19 and translates right, away
                // from the enemy, at Movement_Speed per second.
                Trackingtong.MakeAnimPlay(Animatrix, Anims[19].Text);
                transform.Translate(Movement_Speed * Vector3.right * Time.deltaTime);

                // The linecast looks in the direction of travel. Any collider not tagged Enemy or
                // Shield within Values[72] ends the retreat, so the character stops moving into
                // it.
                if (StartingRayM(transform.right) == CombatRayFoundType.NonCombatant)
                {
                    FoundOther = null;
                    Fight_States = Fighting_States.Selecting;
                }
            }
            else
            {
                // Every other case plays clip 18 and translates left. This includes an enemy on
                // the right and both flags having the same value.
                Trackingtong.MakeAnimPlay(Animatrix, Anims[18].Text);
                transform.Translate(Movement_Speed * Vector3.left * Time.deltaTime);

                if (StartingRayM(-transform.right) == CombatRayFoundType.NonCombatant)
                {
                    FoundOther = null;
                    Fight_States = Fighting_States.Selecting;
                }
            }

            // Stall failsafe: if X is still within plus or minus CombatXFailsafeOffset of the
            // baseline when the timer expires, the retreat is abandoned. Example: with a baseline
            // of 3.00 and an offset of 0.05, an X of 3.03 gives up, while an X of 3.20 becomes the
            // new baseline.
            if(Time.time > CombatStartXTimeHolder)
            {
                float MeasuredPos = transform.position.x;

                if (MeasuredPos <= CombatStartMeasureX + CombatXFailsafeOffset && MeasuredPos >= CombatStartMeasureX - CombatXFailsafeOffset)
                {
                    FoundOther = null;
                    Fight_States = Fighting_States.Selecting;
                }
                else
                {
                    CombatStartMeasureX = transform.position.x;
                }

                // The timer is re-armed in both cases, so the check repeats every
                // CombatXRefreshTime seconds.
                CombatStartXTimeHolder = Time.time + CombatXRefreshTime;
            }
        }
        else
        {
            if(!StartLanded)
            {
                // Before the first landing, only the air clip is maintained: 27 when facing right
                // and 26 when facing left. IsPlaying keeps the clip from restarting each frame.
                // With both flags set or neither set, nothing changes.
                if(right == true && left == false && !Animatrix.IsPlaying(Anims[27].Text))
                {
                    Animatrix.Play(Anims[27].Text);
                }

                if(right == false && left == true && !Animatrix.IsPlaying(Anims[26].Text))
                {
                    Animatrix.Play(Anims[26].Text);
                }
            }
            else
            {
                // Leaving the ground after having landed ends the battle.
                BattleEnderM();
            }
        }
        
        // The leash check runs whatever the ground state. An enemy with EnemyHealthPointsScript
        // that is farther away than Values[81] ends the battle. This can call BattleEnderM a
        // second time in the same frame as the airborne branch.
        if(TouchedEnemy != null)
        {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
               if(Vector3.Distance(transform.position, TouchedEnemy.transform.position) > Values[81].ParamValue)
               {
                   BattleEnderM(); 
               }
            }
        }
    }

    /// <summary>
    /// Casts a line of length Values[72] from the character along Dir and classifies the first
    /// collider hit; no hit returns None. The field hit is class state and is overwritten by each
    /// call.
    /// </summary>
    private CombatRayFoundType StartingRayM(Vector3 Dir)
    {
        CombatRayFoundType CurrType = CombatRayFoundType.None;
        
        if(Physics.Linecast(transform.position, transform.position + Dir * Values[72].ParamValue, out hit))
        {
            // Enemy-tagged colliders are tested in order, and later matches override earlier ones.
            // EnemyHealthPointsScript gives Enemy, BossHealthPointsScript gives Boss, and
            // DuroWallScr gives Other and also stores the object in FoundOther. An Enemy tag with
            // none of these components stays None.
            if(hit.collider.tag == "Enemy")
            {
                if(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                {
                    CurrType = CombatRayFoundType.Enemy;
                }

                if(hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                {
                    CurrType = CombatRayFoundType.Boss;
                }

                if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                {
                    FoundOther = hit.collider.gameObject;
                    CurrType = CombatRayFoundType.Other;
                }
            }

            // The Shield tag gives Shield. Every other tag gives NonCombatant, which
            // FightStartingM treats as an obstacle.
            if (hit.collider.tag == "Shield")
            {
                CurrType = CombatRayFoundType.Shield;
            }

            if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
            {
                CurrType = CombatRayFoundType.NonCombatant;
            }
        }

        return CurrType;
    }

    /// <summary>
    /// Assigning with = replaces whatever handler the animator had. Calling this repeatedly
    /// therefore keeps CombatHealingDelgator as the only completion handler until another step
    /// assigns its own.
    /// </summary>
    private void CombatHealingM()
    {
        Animatrix.AnimationCompleted = CombatHealingDelgator;
    }

    /// <summary>
    /// Runs at the end of each clip. Only while still in Healing does it play clip 0 for an enemy
    /// on the left or clip 1 for the right (the right one wins if both are set) and then return to
    /// Selecting.
    /// </summary>
    private void CombatHealingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if(Fight_States == Fighting_States.Healing)
        {
            if(EnemyLeft)
            {
                Animatrix.Play(Anims[0].Text);
            }

            if(EnemyRight)
            {
                Animatrix.Play(Anims[1].Text);
            }

            if (Fight_States != default(Fighting_States))
            {
                Fight_States = Fighting_States.Selecting;
            }
        }
    }

    /// <summary>
    /// Keeps StickedTapPresser and SlingObjts in step with the effect state. In OtherFigthing with
    /// None, BloodSucked, WebStuck or Fallen, the presser is shown; for other effect states or
    /// outside OtherFigthing it is hidden. The activeInHierarchy checks mean SetActive is called
    /// only when the visibility has to change.
    /// </summary>
    private void CombatOtherObjtsManagerM()
    {
        if(Fight_States == Fighting_States.OtherFigthing)
        {
            if (CurrOtherCombatState == OtherCombatStates.None || CurrOtherCombatState == OtherCombatStates.BloodSucked || CurrOtherCombatState == OtherCombatStates.WebStuck || CurrOtherCombatState == OtherCombatStates.Fallen)
            {
                if(SlingObjts.activeInHierarchy)
                {
                    SlingObjts.SetActive(false);
                }
                
                if(!StickedTapPresser.activeInHierarchy)
                {
                    StickedTapPresser.SetActive(true);
                }
            }
            else
            {
                if (StickedTapPresser.activeInHierarchy)
                {
                    StickedTapPresser.SetActive(false);
                }
            }
        }
        else
        {
            if (StickedTapPresser.activeInHierarchy)
            {
                StickedTapPresser.SetActive(false);
            }
        }

        // SlingObjts is hidden for every effect state while in OtherFigthing, not just for the
        // four listed above.
        if(Fight_States == Fighting_States.OtherFigthing)
        {
            if (SlingObjts.activeInHierarchy)
            {
                SlingObjts.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Calls ShieldReleaseM only while the shield object is active, so the dispatcher can call this
    /// every frame without releasing an inactive shield.
    /// </summary>
    private void OtherShieldDisablerM()
    {
        if(PlayerShield.activeInHierarchy)
        {
            ShieldReleaseM();
        }
    }
    
    /// <summary>
    /// Updates vertical speed first, so falling applies in every effect state, then runs the
    /// handler for CurrOtherCombatState; None does nothing. Fallen, CoveredInShit and the three
    /// Hold states also drop the shield, while the spit, suck and web states do not.
    /// </summary>
    private void OtherFightingManagerM()
    {
        OtherSpeedYM();
        
        switch (CurrOtherCombatState)
        {
            case OtherCombatStates.None:
                break;
            case OtherCombatStates.SpitStuck:
                SpitStickedM();
                break;
            case OtherCombatStates.SpitReleasing:
                SpitReleasingM();
                break;
            case OtherCombatStates.BloodSucked:
                SuckStickedM();
                break;
            case OtherCombatStates.BloodSuckRelease:
                SuckReleasingM();
                break;
            case OtherCombatStates.WebStuck:
                WebStickedM();
                break;
            case OtherCombatStates.WebReleasing:
                WebReleasingM();
                break;
            case OtherCombatStates.Fallen:
                OtherFightFallenM();
                OtherShieldDisablerM();
                break;
            case OtherCombatStates.CoveredInShit:
                CoveredInShitM();
                OtherShieldDisablerM();
                break;
            case OtherCombatStates.HoldBlocked:
                RestrainedM();
                OtherShieldDisablerM();
                break;
            case OtherCombatStates.HoldHurting:
                ShockedM();
                OtherShieldDisablerM();
                break;
            case OtherCombatStates.HoldBurnt:
                BurntM();
                OtherShieldDisablerM();
                break;
        }
    }

    /// <summary>
    /// Plays the left-facing clip 94 only when left is set and right is not; any other combination
    /// plays clip 95. ShockedM, RestrainedM and CoveredInShitM pick their clips the same way.
    /// </summary>
    private void BurntM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[94].Text);
        }
        else
        {
            Animatrix.Play(Anims[95].Text);
        }
    }
    
    private void ShockedM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[92].Text);
        }
        else
        {
            Animatrix.Play(Anims[93].Text);
        }
    }
    
    private void RestrainedM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[90].Text);
        }
        else
        {
            Animatrix.Play(Anims[91].Text);
        }

        // While restrained, a press can call TalkToElizabethM: button 9 with mouse and keyboard,
        // or the LT axis with a PC controller. A PS controller or no input does nothing here.
        switch (CurrentInput)
        {
            case InputType.None:
                break;

            case InputType.MouseAndKey:
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(9))
                {
                    TalkToElizabethM();
                }

            break;

            case InputType.PsController:
            break;

            case InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("LT axis"))
                {
                    TalkToElizabethM();
                }
            break;
        }
    }
    
    /// <summary>
    /// On the ground, vertical speed is zeroed. In the air, speed falls by JumpReductor per second
    /// until it reaches the cap Physics.gravity.y * AvityMult. The check runs before the
    /// subtraction, so the last step can overshoot: with gravity at -9.81 and AvityMult at 2 the
    /// cap is -19.62, and a speed of -19.5 can drop past it.
    /// </summary>
    private void OtherSpeedYM()
    {
        if(GroundBelow == true)
        {
            MovementVector.y = 0f;
        }
        else
        {
            if(InWater == false)
            {
                if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * Time.deltaTime;
                }
            }
            else
            {
                // In water, the cap is scaled by Values[66] and the fall rate by Values[64].
                if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue)
                {
                    MovementVector.y -= JumpReductor * Values[64].ParamValue * Time.deltaTime;
                }
            }
        }
    }
    
    private void CoveredInShitM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[0].Text);
        }
        else
        {
            Animatrix.Play(Anims[1].Text);
        }
    }

    /// <summary>
    /// Enters the CoveredInShit effect with a target drawn from Values[38] and Values[39]. While
    /// the effect lasts, CoveredInShitM keeps replaying the same facing clip, 0 or 1.
    /// </summary>
    public void MakeShitCoveredM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[0].Text);
        }
        else
        {
            Animatrix.Play(Anims[1].Text);
        }
        Values[34].ParamValue = 0;
        Values[33].ParamValue = Random.Range(Values[38].ParamValue, Values[39].ParamValue);
        CurrOtherCombatState = OtherCombatStates.CoveredInShit;
        Fight_States = Fighting_States.OtherFigthing;
    }
    
    /// <summary>
    /// Struggle to get up: counted presses raise Values[34]. Once the count reaches the target in
    /// Values[33], the character returns to Selecting with an upward speed of Values[68]
    /// (Values[69] in water) and CombatJumped set. With a target of 5, the fifth counted press
    /// frees it. CurrBattleState is held at Grounded while this runs.
    /// </summary>
    private void OtherFightFallenM()
    {
        CurrBattleState = PlayerBattleStates.Grounded;
        
        switch (CurrentInput)
        {
            // With mouse and keyboard, a press is joystick button 0 or the secondary stick pushed
            // above 0.5. LimitedPadD makes one push count only once.
            case InputType.MouseAndKey:
               if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
               {
                   if(LimitedPadD == false)
                   {
                       Values[34].ParamValue++;
                       LimitedPadD = true;
                   }
               }

               // This runs after the press check in the same frame, so a button press with the
               // stick at rest clears the latch at once. The latch only holds back repeats while
               // the stick stays above 0.5.
               if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < 0.5f || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 2))
               {
                   LimitedPadD = false;
               }
               break;

            // With a PC controller, each button-down counts, with no latch on the count.
            case InputType.PcController:
                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                    {
                        Values[34].ParamValue++;
                        LimitedPress = true;
                    }

                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 2))
                    {
                        LimitedPress = false;
                    }
            break;
        }
        
        if(Values[34].ParamValue >= Values[33].ParamValue)
        {
            Fight_States = Fighting_States.Selecting;

            if(InWater == false)
            {
                MovementVector.y = Values[68].ParamValue;
            }
            else
            {
                MovementVector.y = Values[69].ParamValue;
            }

            CombatJumped = true;
        }
    }
    
    /// <summary>
    /// Enters the Fallen effect: it clears LimitedPress, plays clip 108 or 109 by facing, and draws
    /// the target from Values[38] and Values[39].
    /// </summary>
    public void MakeCombatFallM()
    {
        LimitedPress = false;
        
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[108].Text);
        }
        else
        {
            Animatrix.Play(Anims[109].Text);
        }
        Values[34].ParamValue = 0;
        Values[33].ParamValue = Random.Range(Values[38].ParamValue, Values[39].ParamValue);
        CurrOtherCombatState = OtherCombatStates.Fallen;
        Fight_States = Fighting_States.OtherFigthing;
    }

    /// <summary>
    /// Swaps the completion handler so that when the release clip started by WebPressDelgator ends,
    /// the fight returns to Selecting.
    /// </summary>
    private void WebReleasingM()
    {
        Animatrix.AnimationCompleted = WebReleasingDelgator;
    }

    /// <summary>
    /// Only leaves OtherFigthing; CurrOtherCombatState stays at WebReleasing.
    /// </summary>
    private void WebReleasingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Fight_States == Fighting_States.OtherFigthing)
        {
            Fight_States = Fighting_States.Selecting;
        }
    }

    /// <summary>
    /// Web struggle, counted the same way as the fall. Each counted press also plays struggle clip
    /// 76 or 77 with sound 20, but only if neither struggle clip is already playing, so rapid
    /// presses still count without restarting the clip. The completion handler is reassigned on
    /// every call so that WebPressDelgator decides what happens when each clip ends.
    /// </summary>
    private void WebStickedM()
    {
        CurrBattleState = PlayerBattleStates.Grounded;

        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
                {
                    if(LimitedPadD == false)
                    {
                        Values[34].ParamValue++;
                        
                        if(!Animatrix.IsPlaying(Anims[76].Text) && !Animatrix.IsPlaying(Anims[77].Text))
                        {
                            if(left == true && right == false)
                            {
                                Animatrix.Play(Anims[76].Text);
                            }
                            else
                            {
                                Animatrix.Play(Anims[77].Text);
                            }

                            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[20].Clip);
                        }
                        LimitedPadD = true;
                    }
                }

                // Unlike the fall, the mouse-and-keyboard latch here is cleared only by the stick
                // dropping below 0.5, not by a button-up.
                if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < 0.5f)
                {
                    LimitedPadD = false;
                }
                break;

            case InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                {
                    Values[34].ParamValue++;
                    
                    if(!Animatrix.IsPlaying(Anims[76].Text) && !Animatrix.IsPlaying(Anims[77].Text))
                    {
                        if(left == true && right == false)
                        {
                            Animatrix.Play(Anims[76].Text);
                        }
                        else
                        {
                            Animatrix.Play(Anims[77].Text);
                        }
                        
                        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[20].Clip);
                    }
                }
            break;
        }

        Animatrix.AnimationCompleted = WebPressDelgator;
    }

    /// <summary>
    /// Checked at the end of every clip while stuck. If enough presses were counted, it plays
    /// release clip 78 or 79 with sound 21 and moves to WebReleasing. Otherwise it loops stuck clip
    /// 74 or 75, the clip MakeWebStuckM began with. Facing here follows EnemyLeft, not the left and
    /// right flags.
    /// </summary>
    private void WebPressDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Values[34].ParamValue >= Values[33].ParamValue)
        {
            if(EnemyLeft)
            {
                Animatrix.Play(Anims[78].Text);
            }
            else
            {
                Animatrix.Play(Anims[79].Text);
            }

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[21].Clip);
            CurrOtherCombatState = OtherCombatStates.WebReleasing;
        }
        else
        {
            if(EnemyLeft)
            {
                Animatrix.Play(Anims[74].Text);
            }
            else
            {
                Animatrix.Play(Anims[75].Text);
            }
        }
    }

    /// <summary>
    /// Same release pattern as the web: the handler it installs returns to Selecting when the suck
    /// release clip ends.
    /// </summary>
    private void SuckReleasingM()
    {
        Animatrix.AnimationCompleted = SuckReleasingDelgator;
    }

    private void SuckReleasingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Fight_States == Fighting_States.OtherFigthing)
        {
            Fight_States = Fighting_States.Selecting;
        }
    }

    /// <summary>
    /// Blood-suck struggle, counted like the web but with struggle clips 70 and 71 and no sound.
    /// </summary>
    private void SuckStickedM()
    {
        CurrBattleState = PlayerBattleStates.Grounded;
        
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
                {
                    if(LimitedPadD == false)
                    {
                        Values[34].ParamValue++;
                        
                        if(!Animatrix.IsPlaying(Anims[70].Text) && !Animatrix.IsPlaying(Anims[71].Text))
                        {
                            if(left == true && right == false)
                            {
                                Animatrix.Play(Anims[70].Text);
                            }
                            else
                            {
                                Animatrix.Play(Anims[71].Text);
                            }
                        }
                        LimitedPadD = true;
                    }
                }

                if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < 0.5f)
                {
                    LimitedPadD = false;
                }
                break;

            case InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                {
                    Values[34].ParamValue++;
                    
                    if(!Animatrix.IsPlaying(Anims[70].Text) && !Animatrix.IsPlaying(Anims[71].Text))
                    {
                        if(left == true && right == false)
                        {
                            Animatrix.Play(Anims[70].Text);
                        }
                        else
                        {
                            Animatrix.Play(Anims[71].Text);
                        }
                    }
                }
            break;
        }

        Animatrix.AnimationCompleted = SuckPressDelgator;
    }

    /// <summary>
    /// At each clip end, if the target is met, it plays release clip 72 or 73 and a sound chosen by
    /// enemy type, then moves to BloodSuckRelease. Otherwise it loops clip 68 or 69.
    /// </summary>
    private void SuckPressDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Values[34].ParamValue >= Values[33].ParamValue)
        {
            if(EnemyLeft)
            {
                Animatrix.Play(Anims[72].Text);
            }
            else
            {
                Animatrix.Play(Anims[73].Text);
            }

            // The default type Aminowanas means sound 47 plays when there is no touched enemy or
            // the enemy lacks EnemyHealthPointsScript.
            EnemyHealthPointsScript TypeGetter = new EnemyHealthPointsScript();
            TypeGetter.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;

            if(TouchedEnemy != null)
            {
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    TypeGetter = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                }
            }

            // Aminowanas and Battys use sound 47, while ElDuro and MaskedKid use sound 54. Any
            // other type plays no sound but still releases.
            switch (TypeGetter.TypeOfEnemy)
            {
                case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[47].Clip);
                    break;

                case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[47].Clip);
                    break;
                
                case EnemyHealthPointsScript.TypesOfEnemies.ElDuro:
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[54].Clip); 
                    break;

                case EnemyHealthPointsScript.TypesOfEnemies.MaskedKid:
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[54].Clip);
                    break;
            }
            
            CurrOtherCombatState = OtherCombatStates.BloodSuckRelease;
        }
        else
        {
            if(EnemyLeft)
            {
                Animatrix.Play(Anims[68].Text);
            }
            else
            {
                Animatrix.Play(Anims[69].Text);
            }
        }
    }

    /// <summary>
    /// Same release pattern for spit: the installed handler returns to Selecting when the spit
    /// release clip ends.
    /// </summary>
    private void SpitReleasingM()
    {
        Animatrix.AnimationCompleted = SpitReleasingDelgator;
    }

    private void SpitReleasingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Fight_States == Fighting_States.OtherFigthing)
        {
            Fight_States = Fighting_States.Selecting;
        }
    }

    /// <summary>
    /// Spit struggle, counted like the web, with struggle clips 64 and 65 and sound 20.
    /// </summary>
    private void SpitStickedM()
    {
        CurrBattleState = PlayerBattleStates.Grounded;
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > 0.5f)
                {
                    if(LimitedPadD == false)
                    {
                        Values[34].ParamValue++;
                        
                        if(!Animatrix.IsPlaying(Anims[65].Text) && !Animatrix.IsPlaying(Anims[64].Text))
                        {
                            if(left == true && right == false)
                            {
                                Animatrix.Play(Anims[64].Text);
                            }
                            else
                            {
                                Animatrix.Play(Anims[65].Text);
                            }

                            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[20].Clip);
                        }
                        LimitedPadD = true;
                    }
                }

                if(NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < 0.5f)
                {
                    LimitedPadD = false;
                }
                break;

            case InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                {
                    Values[34].ParamValue++;
                    
                    if(!Animatrix.IsPlaying(Anims[65].Text) && !Animatrix.IsPlaying(Anims[64].Text))
                    {
                        if(left == true && right == false)
                        {
                            Animatrix.Play(Anims[64].Text);
                        }
                        else
                        {
                            Animatrix.Play(Anims[65].Text);
                        }
                        
                        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[20].Clip);
                    }
                }
            break;
        }

        Animatrix.AnimationCompleted = StickyPressDelgator;
    }

    /// <summary>
    /// Unlike the web and suck handlers, facing here follows left and right. On success it plays
    /// release clip 66 or 67 with sound 21 and moves to SpitReleasing; otherwise it loops clip 62
    /// or 63.
    /// </summary>
    private void StickyPressDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(Values[34].ParamValue >= Values[33].ParamValue)
        {
            if(left == true && right == false)
            {
                Animatrix.Play(Anims[66].Text);
            }
            else
            {
                Animatrix.Play(Anims[67].Text);
            }

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[21].Clip);
            CurrOtherCombatState = OtherCombatStates.SpitReleasing;
        }
        else
        {
            if(left == true && right == false)
            {
                Animatrix.Play(Anims[62].Text);
            }
            else
            {
                Animatrix.Play(Anims[63].Text);
            }
        }
    }

    /// <summary>
    /// Enters WebStuck with stuck clip 74 or 75 and sound 19. The target range, Values[38] to
    /// Values[39], is shared with the fall and covered effects.
    /// </summary>
    public void MakeWebStuckM()
    {
        if(left == true && right == false)
        {
            Animatrix.Play(Anims[74].Text);
        }
        else
        {
            Animatrix.Play(Anims[75].Text);
        }
        
        Values[34].ParamValue = 0;
        Values[33].ParamValue = Random.Range(Values[38].ParamValue, Values[39].ParamValue);
        CurrOtherCombatState = OtherCombatStates.WebStuck;
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[19].Clip);
        Fight_States = Fighting_States.OtherFigthing;
    }
    
    /// <summary>
    /// Enters SpitStuck, whose target range comes from Values[31] and Values[32].
    /// </summary>
    public void MakeSpitStuckM()
    {
        if (left == true && right == false)
        {
            Animatrix.Play(Anims[62].Text);
        }
        else
        {
            Animatrix.Play(Anims[63].Text);
        }
        Values[34].ParamValue = 0;
        Values[33].ParamValue = Random.Range(Values[31].ParamValue, Values[32].ParamValue);
        CurrOtherCombatState = OtherCombatStates.SpitStuck;
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[19].Clip);
        Fight_States = Fighting_States.OtherFigthing;
    }

    /// <summary>
    /// Enters BloodSucked with clip 68 or 69 and no sound; the target range is Values[36] to
    /// Values[37].
    /// </summary>
    public void MakeBloodSuckM()
    {
        if(left == true && right == false)
        {
            Animatrix.Play(Anims[68].Text);
        }
        else
        {
            Animatrix.Play(Anims[69].Text);
        }

        Values[34].ParamValue = 0;
        Values[33].ParamValue = Random.Range(Values[36].ParamValue, Values[37].ParamValue);
        CurrOtherCombatState = OtherCombatStates.BloodSucked;
        Fight_States = Fighting_States.OtherFigthing;
    }

    /// <summary>
    /// Releasing joystick button 1 plays release clip 58 or 61 with sound 38 and moves to
    /// Attacking, but only once the current clip has reached frame 2, so a quick tap still waits
    /// for that frame. Until then, clip 57 or 60 keeps playing.
    /// </summary>
    private void HammerHoldingM()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 1", 1) && Animatrix.CurrentFrame >= 2)
        {
            if (EnemyLeft)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[58].Text);
            }

            if (EnemyRight)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[61].Text);
            }
            
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[38].Clip);
            Fight_States = Fighting_States.Attacking;
        }
        else
        {
            if (EnemyLeft == true)
            {
                Animatrix.Play(Anims[57].Text);
            }

            if (EnemyRight == true)
            {
                Animatrix.Play(Anims[60].Text);
            }
        }
    }

    /// <summary>
    /// Installs HammerPreppingDelgator, which at the next clip end plays clip 57 or 60 and moves to
    /// HoldingHammer.
    /// </summary>
    private void HammerPreppingM()
    {
        Animatrix.AnimationCompleted = HammerPreppingDelgator;
    }

    private void HammerPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (EnemyLeft == true)
        {
            Trackingtong.MakeAnimPlay(Animatrix, Anims[57].Text);
        }

        if (EnemyRight == true)
        {
            Trackingtong.MakeAnimPlay(Animatrix, Anims[60].Text);
        }
        Fight_States = Fighting_States.HoldingHammer;
    }
    
    /// <summary>
    /// Starts a hammer attack. Attack ray detection runs first, then clip 56 or 59 and sound 16
    /// play. After that, the ThrewSlingStone and HammerSound flags are cleared, stamina is consumed
    /// and the battle pre-state is set to Grounded, all before Fight_States moves to
    /// PreppingHammer.
    /// </summary>
    private void CombatHammerUseM()
    {
        StartAttackRayDetectionM();

        if (EnemyLeft)
        {
            Animatrix.Play(Anims[56].Text);
        }

        if (EnemyRight)
        {
            Animatrix.Play(Anims[59].Text);
        }
        
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);
        ThrewSlingStone = false;
        HammerSound = false;
        StaminaConsumeOnTypeM();
        CombattingPreStateMaker(PlayerBattleStates.Grounded);
        Fight_States = Fighting_States.PreppingHammer;
    }

    /// <summary>
    /// Releasing joystick button 2 plays clip 52 or 55 and moves to Attacking at once, with no
    /// frame minimum like the hammer has. While the button is held, charging advances, and if
    /// charging is not allowed, clip 51 or 54 keeps playing.
    /// </summary>
    private void SwordHoldingM()
    {
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2", 1))
        {
            if(EnemyLeft)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[52].Text);
            }

            if(EnemyRight)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[55].Text);
            }

            Fight_States = Fighting_States.Attacking;
        }
        else
        {
            SwordChargingM();
            if(!CanChargeSword1)
            {
                if(EnemyLeft)
                {
                    Animatrix.Play(Anims[51].Text);
                }

                if(EnemyRight)
                {
                    Animatrix.Play(Anims[54].Text);
                }
            }
        }
    }

    /// <summary>
    /// A two-stage charge timed by the deadline in Values[86]. On the first call after SpawnedHold
    /// is cleared: sound 57 plays, the first charge effect spawns, and the deadline becomes now
    /// plus Values[87]. After that deadline: sound 58 plays, a second effect with sound 59 spawns
    /// if allowed, clip 128 or 129 continues from the current frame, the deadline becomes now plus
    /// Values[88], and ChargedSword1 is set. If a second charge is allowed, passing that deadline
    /// sets ChargedSword2 with sound 60, and later calls play clip 130 or 131. Example: pressed at
    /// time 10 with Values[87] at 0.5 and Values[88] at 0.7, the stages arrive after 10.5 and 11.2.
    /// </summary>
    private void SwordChargingM()
    {
        if (CanChargeSword1)
        {
            if (ChargedSword1 == false)
            {
                if(SpawnedHold == false)
                {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[57].Clip);
                    ObjectPool.Spawn(FirstSwordChargeFab);
                    Values[86].ParamValue = Time.time + Values[87].ParamValue;
                    SpawnedHold = true;
                }
                else
                {
                    if(Time.time > Values[86].ParamValue)
                    {
                        if (CanChargeSword2)
                        {
                            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[59].Clip);
                            ObjectPool.Spawn(SecondSwordChargeFab);
                        }
                        
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[58].Clip);

                        if (EnemyLeft)
                        {
                            // The current frame is passed so the charged clip picks up where the
                            // previous clip was.
                            Trackingtong.MakeAnimPlayFromFrame(Animatrix, Anims[128].Text, Animatrix.CurrentFrame);
                        }

                        if (EnemyRight)
                        {
                            Trackingtong.MakeAnimPlayFromFrame(Animatrix, Anims[129].Text, Animatrix.CurrentFrame);
                        }
                        Values[86].ParamValue = Time.time + Values[88].ParamValue;
                        ChargedSword1 = true;
                    }
                }
            }
            else
            {
                if (CanChargeSword2)
                {
                    if (ChargedSword2 == false)
                    {
                        if (Time.time > Values[86].ParamValue)
                        {
                            ChargedSword2 = true;
                            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[60].Clip);
                        }
                    }
                    else
                    {
                        if (EnemyLeft)
                        {
                            Trackingtong.MakeAnimPlayFromFrame(Animatrix, Anims[130].Text, Animatrix.CurrentFrame);
                        }

                        if (EnemyRight)
                        {
                            Trackingtong.MakeAnimPlayFromFrame(Animatrix, Anims[131].Text, Animatrix.CurrentFrame);
                        }
                    }
                }
            }
        }
    }
    
    private void SwordPreppingM()
    {
        Animatrix.AnimationCompleted = SwordPreppingDelgator;
    }

    /// <summary>
    /// At the next clip end, this resets both charge flags and plays clip 51 or 54. If charging is
    /// allowed, it then clears SpawnedHold so SwordChargingM starts its timer afresh, and replaces
    /// that clip with clip 126 or 127. The state then becomes HoldingSword.
    /// </summary>
    private void SwordPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(EnemyLeft)
        {
            Trackingtong.MakeAnimPlay(Animatrix, Anims[51].Text);
        }

        if(EnemyRight)
        {
            Trackingtong.MakeAnimPlay(Animatrix, Anims[54].Text);
        }
        
        ChargedSword1 = false;
        ChargedSword2 = false;

        if (CanChargeSword1)
        {
            SpawnedHold = false;

            if (EnemyLeft)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[126].Text);
            }

            if (EnemyRight)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[127].Text);
            }
        }
        else
        {
            if (EnemyLeft)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[51].Text);
            }

            if (EnemyRight)
            {
                Trackingtong.MakeAnimPlay(Animatrix, Anims[54].Text);
            }
        }

        Fight_States = Fighting_States.HoldingSword;
    }

    /// <summary>
    /// Starts a sword attack in the same order as the hammer but leaves HammerSound untouched, then
    /// moves to PreppingSword.
    /// </summary>
    private void CombatSwordUseM()
    {
        StartAttackRayDetectionM();

        if (EnemyLeft)
        {
            Animatrix.Play(Anims[50].Text);
        }

        if (EnemyRight)
        {
            Animatrix.Play(Anims[53].Text);
        }        
        
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);
        ThrewSlingStone = false;
        StaminaConsumeOnTypeM();
        CombattingPreStateMaker(PlayerBattleStates.Grounded);
        Fight_States = Fighting_States.PreppingSword;
    }
}
