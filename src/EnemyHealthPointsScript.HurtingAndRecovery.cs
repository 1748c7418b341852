/*
 * Runs the hurt, stun, tired and recovery side of an enemy's combat state machine, and the full
 * attack cycle of the AntRover kind. MakeThemHurtM is called when the enemy is hit. It filters by
 * TypeOfEnemy and CurrCombatState, then one of the MakeItHurt variants stores a timer in the
 * shared Values array and sets CurrCombatState to Hurting. The per-type hurting methods play a
 * hurt clip that faces the player's side and call HurtingRecoveryM. That method waits until
 * Time.time passes Values[0], then restores a state chosen mostly from PreCombatState. Most timers
 * follow one pattern: Values[1] gets the start time and Values[0] gets that time plus a random
 * span.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using System.Linq;
public partial class EnemyHealthPointsScript : MonoBehaviour {

    #region ALL THE AntRovers FUNCTIONS



    /// <summary>
    /// Has the (animator, clip) signature of a tk2d animation-completed callback and acts only
    /// while Attacking. With stamina at or below zero the enemy goes Tired. Otherwise it returns to
    /// Prepping with a fresh wait (Resetter true).
    /// </summary>
    void AntRoverAttackDelgatingM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        if (CurrCombatState == CombatStates.Attacking)
        {
            if (CurrStamina <= 0)
            {
                MakeAntRoverTiredM();
            }
            else
            {
                MakeAntRoverCombatPrepM(true);
            }
        }
    }


    /// <summary>
    /// Plays the tired clip for the player's side. If both side flags are set, the PlayerRight Play
    /// runs last and wins. The tired deadline is Time.time plus a random span from TiredTimes[0] to
    /// TiredTimes[1], stored in Values[0] like the other timers.
    /// </summary>
    void MakeAntRoverTiredM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[13].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[12].Text);
        }
        
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(TiredTimes[0], TiredTimes[1]);
        CurrCombatState = CombatStates.Tired;
    }

    /// <summary>
    /// Resolves the current attack once per swing. It waits until AttackLimiter is 0 and the clip
    /// reaches the attack's AnimDamageFrame. It then sets AttackLimiter to 1 whatever the outcome,
    /// so later frames of the same clip do nothing until AntRoverHintingDelgator clears it.
    /// </summary>
    void AntRoverAttackM()
    {
        Explore_Movement PlayerMove = Player.GetComponent<Explore_Movement>();
        if (AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
        {
            // The swing connects only if the player's CurrBattleState equals any entry of
            // AreasOfHit. If AreasOfHit holds two states and the player is in neither, or the
            // array is empty, the swing counts as a miss.
            bool Matchers = false;
            for(int WhatIsYourName = 0; WhatIsYourName < Attacks[AttackNumber].AreasOfHit.Length; WhatIsYourName++)
            {
                if (PlayerMove.CurrBattleState == Attacks[AttackNumber].AreasOfHit[WhatIsYourName])
                {
                    Matchers = true;
                }
            }
            if (Matchers)
            {
                // Countering is checked before Defending, so a player who is doing both counters.
                // The enemy is stunned for a random span from StunTimes, the shield counter
                // routine receives the attack's miss regen value, and no damage is dealt.
                if (Player.GetComponent<Explore_Movement>().Countering)
                {
                    Values[1].ParamValue = Time.time;
                    Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]);
                    ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
                    CurrCombatState = CombatStates.Stunned;
                }
                else if (!Player.GetComponent<Explore_Movement>().Defending)
                {
                    // Damage is subtracted straight from the player's CurrentHealth before any
                    // status roll.
                    PlayerHeatlhScript PlayerHeatlhObj = Player.GetComponent<PlayerHeatlhScript>();
                    PlayerHeatlhObj.CurrentHealth -= Attacks[AttackNumber].Damage;
                    
                    // A status effect needs an element. With Random.Range(0, 100) the roll is 0 to
                    // 99, so a StatusChance of N succeeds N% of the time, and 100 or more always
                    // succeeds.
                    if (Attacks[AttackNumber].AttackType != PlayerHeatlhScript.Statuses.Normal)
                    {
                        if (UnityEngine.Random.Range(0, 100) < Attacks[AttackNumber].StatusChance)
                        {
                            PlayerHeatlhObj.CurrStatus = Attacks[AttackNumber].AttackType;
                        }
                    }

                    // A hit on a player who is already Damaged still lowers health and may set a
                    // status, but it leaves Fight_States and CurrBattleState as they are.
                    if (PlayerMove.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                    {
                        PlayerMove.Fight_States = Explore_Movement.Fighting_States.Hurting;
                        PlayerMove.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                    }

                }
                else
                {
                    // A defending player takes the hit on the shield, and the attack's full Damage
                    // is passed on.
                    ShieldDamagingM(Attacks[AttackNumber].Damage);
                }

            }
            else
            {
                // On a miss, the attack's StaminaRegenOnMiss goes to the miss regen routine.
                AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
            }
            AttackLimiter = 1;

        }

    }

    /// <summary>
    /// Plays the chosen attack's wind-up clip for the player's side. It registers
    /// AntRoverHintingDelgator as the AnimationCompleted callback, so the switch to Attacking
    /// happens when that clip ends, not on a timer.
    /// </summary>
    void AntRoverHintingM()
    {

        if (PlayerLeft)
        {
            EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
        }
        EnemyAnimator.AnimationCompleted = AntRoverHintingDelgator;

       
    }


    /// <summary>
    /// Runs when the wind-up clip finishes. It pays the attack's StaminaConsume, clears
    /// AttackLimiter so AntRoverAttackM can resolve exactly one hit, plays the attack sound and
    /// enters Attacking. Stamina may drop below zero here, and AntRoverAttackDelgatingM treats zero
    /// or less as tired.
    /// </summary>
    void AntRoverHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        CurrStamina -= Attacks[AttackNumber].StaminaConsume;
        AttackLimiter = 0;
        Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].AttackSound);
        CurrCombatState = CombatStates.Attacking;

    }


    /// <summary>
    /// Waits until Time.time passes Values[0], then picks a move. RandomizerMethod is given
    /// Attacks.Count + 1 as its first argument. Any result of Attacks.Count or more is the extra
    /// choice and sends the enemy MovingOut instead of attacking.
    /// </summary>
    void AntRoverPreppingM()
    {

        if (Time.time > Values[0].ParamValue)
        {
            AttackNumber = Trackington.RandomizerMethod(Attacks.Count + 1, 0, (Attacks.Count + 1) * 1000, 0);
            if (AttackNumber >= Attacks.Count)
            {

                if (PlayerLeft)
                {
                    // MothLaunchVect is transform.right when PlayerLeft is set and
                    // -transform.right when PlayerRight is set; with both set, the second
                    // assignment wins. MothyTacklingM translates along this vector.
                    MothLaunchVect = transform.right;
                }
                if (PlayerRight)
                {
                    MothLaunchVect = -transform.right;
                }
                // The move-out stamina cost is Values[12] rounded by Mathf.RoundToInt, which
                // rounds halves to even, so 2.5 costs 2 and 3.5 costs 4.
                CurrStamina -= Mathf.RoundToInt(Values[12].ParamValue);
                CurrCombatState = CombatStates.MovingOut;
            }
            else
            {
                // Any other result is a valid index into Attacks, so the wind-up clip and hint
                // sound start and the state becomes Hinting.
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
                }
                if (PlayerRight)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
                }
                Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject, Attacks[AttackNumber].HintSound);
                CurrCombatState = CombatStates.Hinting;
            }
        }

    }

    /// <summary>
    /// While Friendly, the player's first attack disables talking and starts combat prep with a
    /// fresh timer.
    /// </summary>
    void AntRoverFriendlyM()
    {

        if (Player.GetComponent<Explore_Movement>().IsAttacking)
        {
            CanTalk = false;
            MakeAntRoverCombatPrepM(true);
        }
    }

    /// <summary>
    /// Plays the combat idle clip for the side and enters Prepping. With Resetter true, the wait is
    /// Values[2] to Values[3] seconds from now: at time 10 with 1 and 3, Values[0] lands between 11
    /// and 13. With false, Values[0] keeps whatever deadline it held, which after a hurt has
    /// already passed, so AntRoverPreppingM's check is already true.
    /// </summary>
    void MakeAntRoverCombatPrepM(bool Resetter)
    {

        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }
        if (Resetter)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        }

        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// The per-type hurting methods share one shape: play a side-facing hurt clip, then let
    /// HurtingRecoveryM decide when to leave Hurting. The Anims index used for each side differs by
    /// type; Mothy uses 6 for PlayerLeft and AntRover uses 17.
    /// </summary>
    void MothyHurtingM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[6].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[7].Text);
        }
        HurtingRecoveryM();
    }

    /// <summary>
    /// ElDuro picks its hurt clip from the state it was hit in. SecondaryIdle uses Anims[16] and
    /// Anims[17]; any other state uses Anims[14] and Anims[15].
    /// </summary>
    void ElDuroHurtingM()
    {
        if (PreCombatState == CombatStates.SecondaryIdle)
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[16].Text);
            }
            if (PlayerRight)
            {
                EnemyAnimator.Play(Anims[17].Text);
            }
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[14].Text);
            }
            if (PlayerRight)
            {
                EnemyAnimator.Play(Anims[15].Text);
            }
        }
        HurtingRecoveryM();
    }

    void AntRoverHurtingM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[17].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[16].Text);
        }
        HurtingRecoveryM();
    
    }

    /// <summary>
    /// PartyGhost plays its clips through Trackington.MakeAnimPlay, not EnemyAnimator.Play.
    /// </summary>
    void PartyGhostHurtingM()
    {
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
        }
        if (PlayerRight)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
        }

        HurtingRecoveryM();
    }
    /// <summary>
    /// The reaction depends on PreCombatState. A Larvie hit while Friendly plays no hurt clip.
    /// Instead it gets a prep wait from Values[2] to Values[3], Values[6] is zeroed, Kamikazeing is
    /// set and the state goes straight to Prepping. HurtingRecoveryM below then compares against
    /// that new deadline. Prepping and OtherAttacking use the same two clips with the sides
    /// swapped, and other states play nothing.
    /// </summary>
    void LarvieHurtingM()
    {
        CombatStates Staticator = PreCombatState;
        switch (Staticator)
        {
            case CombatStates.Friendly:
                Values[1].ParamValue = Time.time;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
                Values[6].ParamValue = 0;
                CurrCombatState = CombatStates.Prepping;
                Kamikazeing = true;
                break;
            case CombatStates.OtherAttacking:

                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[6].Text);
                }
                if (PlayerRight)
                {
                    EnemyAnimator.Play(Anims[7].Text);
                }
                
                break;

            case CombatStates.Prepping:

                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[7].Text);
                }
                if (PlayerRight)
                {
                    EnemyAnimator.Play(Anims[6].Text);
                }

                break;

        }
        HurtingRecoveryM();

    }
    /// <summary>
    /// Monkan times its hurt with Values[1], which MakeItHurt2M sets, not with Values[0]. It calls
    /// MonkanRecoveringM directly instead of going through HurtingRecoveryM.
    /// </summary>
    void MonkanHurtingM()
    {
        if (PreCombatState == CombatStates.SecondaryIdle)
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[18].Text);
            }
            if (PlayerRight)
            {
                EnemyAnimator.Play(Anims[19].Text);
            }
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[20].Text);
            }
            if (PlayerRight)
            {
                EnemyAnimator.Play(Anims[21].Text);
            }
        }
        if (Time.time > Values[1].ParamValue)
        {
            MonkanRecoveringM();
        }

    }
    
    /// <summary>
    /// Batty and Itzy play a single hurt clip whatever side the player is on.
    /// </summary>
    void BattyHurtingM()
    {
        EnemyAnimator.Play(Anims[1].Text);
        HurtingRecoveryM();
    }
    void ItzyHurtingM()
    {
        EnemyAnimator.Play(Anims[1].Text);
        HurtingRecoveryM();
    }

    /// <summary>
    /// PvtSalty's prep wait is drawn from Values[3] to Values[4], one slot later than the Values[2]
    /// to Values[3] range used by AntRover and Larvie prep.
    /// </summary>
    public void MakeSaltyPrepM()
    {
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// Until Time.time passes Values[0], each call does nothing, so hurting methods can call it
    /// repeatedly. After that it routes by TypeOfEnemy. A type with no case, or a PreCombatState
    /// not listed in a nested switch, stays in Hurting.
    /// </summary>
    void HurtingRecoveryM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            switch (TypeOfEnemy)
            {
                case TypesOfEnemies.Mothys:
                    MakeCombatMothyPrepM();
                    break;
                case TypesOfEnemies.AntRovers:
                    AntRoverRecoveryM();
                    break;

                // A Larvie in Prepping resumes with its existing timer. In OtherAttacking it plays
                // a side clip and moves in. A Larvie hit while Friendly already left Hurting in
                // LarvieHurtingM.
                case TypesOfEnemies.Larvies:
                    switch (PreCombatState)
                    {
                        case CombatStates.Prepping:
                            CurrCombatState = CombatStates.Prepping;
                            break;
                        case CombatStates.OtherAttacking:
                            if (PlayerLeft)
                            {
                                Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
                            }
                            if (PlayerRight)
                            {
                                Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
                            }
                            CurrCombatState = CombatStates.MovingIn;
                            break;
                        default: break;
                    }
                    break;
                // A PvtSalty hit while Friendly gets a fresh prep wait over the same range as
                // MakeSaltyPrepM. Prepping and Responding simply resume.
                case TypesOfEnemies.PvtSalty:
                    switch (PreCombatState)
                    {
                        default: break;
                        case CombatStates.Friendly:
                            Values[1].ParamValue = Time.time;
                            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                            CurrCombatState = CombatStates.Prepping;
                            break;
                        case CombatStates.Prepping:

                            CurrCombatState = CombatStates.Prepping;


                            break;
                        case CombatStates.Responding:
                            CurrCombatState = CombatStates.Responding;
                            break;


                    }
                    break;
                // A PartyGhost hit while Friendly gets a new wait from AttackTimes. Prepping keeps
                // the already-passed Values[0], and the movement and Tired states resume as they
                // were.
                case TypesOfEnemies.PartyGhost:
                    switch (PreCombatState)
                    {
                        case CombatStates.Friendly:
                            MakePartyGhostPrepM(true);
                            break;
                        case CombatStates.Prepping:
                            MakePartyGhostPrepM(false);

                            break;
                        case CombatStates.MovingOut:
                            CurrCombatState = CombatStates.MovingOut;
                            break;

                        case CombatStates.MovingIn:

                            CurrCombatState = CombatStates.MovingIn;
                            break;
                        case CombatStates.Tired:

                            CurrCombatState = CombatStates.Tired;

                            break;
                        default: break;
                    }
                    break;
                case TypesOfEnemies.Battys:
                    BattyRecoveryM();
                    break;
                case TypesOfEnemies.Zompos:
                    ZomposRecoveringM();
                    break;
                case TypesOfEnemies.ItzySpider:
                    ItzyRecoveringM();
                    break;
                case TypesOfEnemies.Volcanoid:
                    VolcanoidRecoveringM();
                    break;
                case TypesOfEnemies.ElDuro:
                    ElDuroRecoveringM();
                    break;
                case TypesOfEnemies.Monkan:
                    MonkanRecoveringM();
                    break;
                case TypesOfEnemies.Volcarilla:
                    VolcarillaRecoveringM();
                    break;
                case TypesOfEnemies.Monitor:
                    ItormonRecoveringM();
                    break;
                default: break;
                case TypesOfEnemies.PolaDroid:

                    PoladroidRecoveringM();

                    break;
                case TypesOfEnemies.MaskedKid:
                    MaskedKidRecoveringM();
                    break;
            }
        }
    }
    /// <summary>
    /// Friendly and any unlisted state restart prep with a new timer, while Prepping keeps the old
    /// one. The moving states resume, and MovingOut also replays Sounds[1] and Anims[2] before
    /// resuming.
    /// </summary>
    void PoladroidRecoveringM()
    {
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeCombatPoladroidPrepM(true);
        }
        else if (PreCombatState == CombatStates.Prepping)
        {
            MakeCombatPoladroidPrepM(false);
        }
        else if (PreCombatState == CombatStates.MovingIn || PreCombatState == CombatStates.MovingOut)
        {
            if(PreCombatState == CombatStates.MovingOut)
            {
                Trackington.PlayOneShotOnSecondary(Sounds[1].Clip);
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
            }
            CurrCombatState = PreCombatState;
        }
        else
        {
            MakeCombatPoladroidPrepM(true);
        }
    }

    /// <summary>
    /// Movement states resume; every other state restarts prep with a fresh timer.
    /// </summary>
    void MaskedKidRecoveringM()
    {
        if (PreCombatState == CombatStates.MovingIn || PreCombatState == CombatStates.MovingOut)
        {
            CurrCombatState = PreCombatState;
        }
        else
        {
            MakeMaskedKidCombatPrepM(true);
        }
    }

    /// <summary>
    /// SecondaryIdle resumes and Friendly starts prep with a fresh timer. Any other state sets
    /// Prepping directly, without calling the prep method.
    /// </summary>
    void MonkanRecoveringM()
    {
        if (PreCombatState == CombatStates.SecondaryIdle)
        {
            CurrCombatState = CombatStates.SecondaryIdle;
        }
        else
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeCombatMonkanPrepM(true);
        }
        else
        {
            CurrCombatState = CombatStates.Prepping;
        }
    }

    /// <summary>
    /// ElDuro, like Volcanoid below, returns to exactly the state it was hit in.
    /// </summary>
    void ElDuroRecoveringM()
    {
        CurrCombatState = PreCombatState;
    }
    void VolcanoidRecoveringM()
    {
        CurrCombatState = PreCombatState;
    }
    /// <summary>
    /// Only a hit taken while Friendly resets the prep timer.
    /// </summary>
    void ItzyRecoveringM()
    {
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeCombatItzyPrepM(true);
        }
        else
        {
            MakeCombatItzyPrepM(false);
        }
    }

    /// <summary>
    /// After any hit outside Friendly, HideState is forced to Outside before prep. MakeThemHurtM
    /// only hurts a Zompo that is Outside.
    /// </summary>
    void ZomposRecoveringM()
    {
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeCombatZompoPrepM(true);
        }
        else
        {
            CurrHideState = HideStates.Outside;
            MakeCombatZompoPrepM(false);
        }
    }

    /// <summary>
    /// With ResetTimer false, Values[0] and Values[1] are left untouched.
    /// </summary>
    void MakePartyGhostPrepM(bool ResetTimer)
    {
        if (ResetTimer)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);
        }


        CurrCombatState = CombatStates.Prepping;
    }


    /// <summary>
    /// Moving and OtherAttacking states resume. Anything else goes to Prepping without a timer
    /// reset, so the next move is picked on the first check.
    /// </summary>
    void AntRoverRecoveryM()
    {
        if (PreCombatState == CombatStates.MovingIn || PreCombatState == CombatStates.MovingOut || PreCombatState == CombatStates.OtherAttacking)
        {
            CurrCombatState = PreCombatState;
        }
        else
        {
            MakeAntRoverCombatPrepM(false);
        }
    }

    /// <summary>
    /// Friendly and Tired restart the prep timer; other states keep the current one.
    /// </summary>
    void BattyRecoveryM()
    {
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeCombatBattyPrepM(true);
        }
        else if (PreCombatState == CombatStates.Tired)
        {
            MakeCombatBattyPrepM(true);
        }
        else
        {
            MakeCombatBattyPrepM(false);
        }
    }

    /// <summary>
    /// Entry point when the enemy is hit. Each type lists the states in which it can be hurt, and
    /// in any other state the hit changes nothing here. Monitor, PolaDroid and ElDuro are hurt in
    /// every state.
    /// </summary>
    public void MakeThemHurtM()
    {
        switch (TypeOfEnemy)
        {
            default: break;
            case TypesOfEnemies.Mothys:
                // From Friendly, Mothy and AntRover first run their friendly reaction. MakeItHurtM
                // then overwrites Values[0] and Values[1] and sets Hurting, so the hurt timer
                // replaces any prep timer set a moment earlier.
                if (CurrCombatState == CombatStates.Friendly)
                {
                    MothyAttackDetectingM();
                    MakeItHurtM();
                }
                else if (CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Responding)
                {
                    MakeItHurtM();
                }

                break;
            case TypesOfEnemies.AntRovers:
                if (CurrCombatState == CombatStates.Friendly)
                {
                    AntRoverFriendlyM();
                    MakeItHurtM();
                }
                else if (CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                {
                    MakeItHurtM();
                }
                else if (CurrCombatState == CombatStates.OtherAttacking)
                {
                    // An AntRover hit while OtherAttacking only plays a flinch clip, leaving its
                    // state and timers as they are.
                    if (PlayerLeft)
                    {
                        EnemyAnimator.Play(Anims[18].Text);
                    }
                    if (PlayerRight)
                    {
                        EnemyAnimator.Play(Anims[19].Text);
                    }
                }
                break;
            case TypesOfEnemies.Larvies:

                if (CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.OtherAttacking)
                {
                    MakeItHurtM();
                }

                break;
            case TypesOfEnemies.PvtSalty:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Responding)
                {
                    MakeItHurtM();
                }
                break;

            case TypesOfEnemies.PartyGhost:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Responding || 
                    CurrCombatState == CombatStates.MovingOut || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.Tired)
                {
                    MakeItHurtM();
                }
                break;

            case TypesOfEnemies.Battys:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping)
                {
                    MakeItHurtM();
                }
                break;

            case TypesOfEnemies.Zompos:
                // Besides the state check, a Zompo must be Outside to be hurt.
                if ((CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.MovingOut) && 
                        CurrHideState == HideStates.Outside)
                {
                    MakeItHurtM();
                }
                break;

            case TypesOfEnemies.ItzySpider:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting)
                {
                    MakeItHurtM();
                }
                break;

            case TypesOfEnemies.Volcanoid:
                if (CurrCombatState == CombatStates.SecondaryIdle)
                {
                    MakeItHurtM();
                }


                else if (CurrCombatState == CombatStates.OtherAttacking)
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);

                }
                break;
            case TypesOfEnemies.ElDuro:
                MakeItHurtM();

                break;
            case TypesOfEnemies.Monkan:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping ||
                    CurrCombatState == CombatStates.SecondaryIdle)
                {
                    MakeItHurt2M();
                }


                break;

            case TypesOfEnemies.Volcarilla:
                // Among the listed states, Volcarilla is hurt only while AttackNumber is not the
                // last index of Attacks.
                if (CurrCombatState == CombatStates.Hinting || CurrCombatState == CombatStates.Prepping ||
                     CurrCombatState == CombatStates.SecondaryIdle || CurrCombatState == CombatStates.Responding || CurrCombatState == CombatStates.Tired
                     || CurrCombatState == CombatStates.Friendly)
                {
                    if (CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.SecondMoveOut
                         && CurrCombatState != CombatStates.OtherAttacking && AttackNumber != Attacks.Count - 1)
                    {
                        VolcarillaMakeHurtM();
                    }

                }

                break;

            case TypesOfEnemies.Monitor:
                ItoMakeItHurtM();
                break;

            case TypesOfEnemies.PolaDroid:

                PolaMakeItHurtM();


                break;


            case TypesOfEnemies.MaskedKid:
                if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping ||
                    CurrCombatState == CombatStates.Hinting || CurrCombatState == CombatStates.Tired ||
                    CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut ||
                    CurrCombatState == CombatStates.Responding || CurrCombatState == CombatStates.SecondResponding ||
                    CurrCombatState == CombatStates.SecondMoveIn)
                {
                    // A Masked Kid hit while moving out has its rigidbody velocity halved.
                    if (CurrCombatState == CombatStates.MovingOut)
                    {
                        this.GetComponent<Rigidbody>().velocity *= 0.5f;
                    }

                    // Picks the hurt sound: a RandomizerMethod result below 5 plays Sounds[3],
                    // anything else plays Sounds[7].
                    if (Trackington.RandomizerMethod(10, 0, 10 * 1000, 0) < 5)
                    {
                        Trackington.PlayOneShotOnSpecific(this.GetComponent<AudioSource>(), Sounds[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSpecific(this.GetComponent<AudioSource>(), Sounds[7].Clip);
                    }



                    MakeItHurtM();
                }

                break;

        }
    }
    /// <summary>
    /// The Monitor's audio source is stopped before the hurt timer is started.
    /// </summary>
    void ItoMakeItHurtM()
    {

        Trackington.AuSourceStopper(this.GetComponent<AudioSource>());

        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0], HurtingTimes[1]);

        CurrCombatState = CombatStates.Hurting;
    }
    /// <summary>
    /// The timer base is copied from Values[2] instead of Time.time. The sound check and the
    /// PreCombatState copy both read CurrCombatState, so they must run before it becomes Hurting.
    /// </summary>
    void VolcarillaMakeHurtM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0], HurtingTimes[1]);


        if (CurrCombatState == CombatStates.SecondaryIdle || CurrCombatState == CombatStates.SecondMoveIn)
        {
            Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[8].Clip);
        }
        PreCombatState = CurrCombatState;

        CurrCombatState = CombatStates.Hurting;
    }

    /// <summary>
    /// Only Values[1] is set, as Values[2] plus a HurtingTimes span, and MonkanHurtingM compares
    /// Time.time with it. Values[0] is left unchanged.
    /// </summary>
    void MakeItHurt2M()
    {

        if(TypeOfEnemy == TypesOfEnemies.Monkan)
        {
            Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[1].Clip);
        }    
        Values[1].ParamValue = Values[2].ParamValue + Random.Range(HurtingTimes[0], HurtingTimes[1]);

        CurrCombatState = CombatStates.Hurting;


    }

    /// <summary>
    /// The laser component on BlowParticles is stopped before the hurt timer starts.
    /// </summary>
    void PolaMakeItHurtM()
    {
        BlowParticles.GetComponent<PoladroidLaserPointScr>().StopItM();
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0], HurtingTimes[1]);

        CurrCombatState = CombatStates.Hurting;

    }

    /// <summary>
    /// Shared hurt setup: the deadline is now plus a random span from HurtingTimes[0] to
    /// HurtingTimes[1]. ElDuro's sound test checks the state the hit landed in, so it has to come
    /// before the switch to Hurting.
    /// </summary>
    void MakeItHurtM()
    {

        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0], HurtingTimes[1]);

        if(TypeOfEnemy == TypesOfEnemies.ElDuro)
        {
            if(CurrCombatState == CombatStates.SecondaryIdle)
            {
                Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[7].Clip);
            }
        }

        CurrCombatState = CombatStates.Hurting;

    }

    /// <summary>
    /// Plays the stunned clip for the side. Unless the player is Bursting, it drifts at half of
    /// Values[4] toward a spot mirrored about the player's combat start position. Once Values[0]
    /// passes, it re-enters prep.
    /// </summary>
    void MothyStunnedM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[11].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[10].Text);
        }
        Explore_Movement PlayerMove = Player.GetComponent<Explore_Movement>();
        if(PlayerMove.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
        {
            // The offset is the enemy's start minus the player's start, and its x sign is forced
            // to match EnemyRight. For example, (-2,0,0) with EnemyRight true becomes (2,0,0), so
            // the target is 2 units right of the player's start.
            Vector3 PlayMoveDist = CombatStartPos - PlayerStartCombatPos;
            if (PlayerMove.EnemyRight)
            {
                if (PlayMoveDist.x < 0)
                {
                    PlayMoveDist = new Vector3(-PlayMoveDist.x, PlayMoveDist.y, PlayMoveDist.z);
                }
            }
            else
            {
                if (PlayMoveDist.x > 0)
                {
                    PlayMoveDist = new Vector3(-PlayMoveDist.x, PlayMoveDist.y, PlayMoveDist.z);
                }
            }
            MothyMoveToPos(Values[4].ParamValue * 0.5f, PlayerStartCombatPos + PlayMoveDist);
        }
        if (Time.time > Values[0].ParamValue)
        {


            MakeCombatMothyPrepM();
        }
    }
    void PvtSaltyHurtingM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[4].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[5].Text);
        }
        HurtingRecoveryM();
    }
    /// <summary>
    /// Returns to a hover spot beside the player while bobbing, with Values[5] as the bob offset.
    /// </summary>
    void MothyRecoveringM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }
        switch (CurrUpDowPos)
        {
            case UpperDownerPos.Top:
                // Values[5] steps by Values[8] per call between Values[6] and Values[7]. With 0,
                // 0.3 and 0.1 it goes 0, 0.1, 0.2, 0.3 and then flips to stepping down.
                if (Values[5].ParamValue < Values[7].ParamValue)
                {
                    Values[5].ParamValue += Values[8].ParamValue;
                }
                else
                {
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }
                break;
            case UpperDownerPos.Bottom:
                if (Values[5].ParamValue > Values[6].ParamValue)
                {
                    Values[5].ParamValue -= Values[8].ParamValue;
                }
                else
                {
                    CurrUpDowPos = UpperDownerPos.Top;
                }
                break;
        }
        Vector3 MoveSpot = new Vector3();
        Vector3 PlayerPos = Player.transform.position;
        if (PlayerLeft)
        {
            // The spot is Values[9] to the right of the player when PlayerLeft is set and to the
            // left when PlayerRight is set. Its height adds Values[10] and the bob, and z is
            // nudged by 0.0005.
            MoveSpot = new Vector3(PlayerPos.x + Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);
        }
        if (PlayerRight)
        {
            MoveSpot = new Vector3(PlayerPos.x - Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);
        }
        MothyMoveToPos(Values[4].ParamValue, MoveSpot);

        // Arrival is judged within 0.005 on x and y only, ignoring z. The enemy then goes tired if
        // stamina is at or below zero; otherwise it makes the collider solid again and preps.
        if (transform.position.x >= MoveSpot.x - 0.005f && transform.position.x <= MoveSpot.x + 0.005f &&
            transform.position.y >= MoveSpot.y - 0.005f && transform.position.y <= MoveSpot.y + 0.005f)
        {
            if (CurrStamina <= 0)
            {
                MakeMothyTiredM();
            }
            else
            {
                GetComponent<Collider>().isTrigger = false;
                MakeCombatMothyPrepM();
            }
        }
    }
    /// <summary>
    /// Moves along MothLaunchVect at Values[13] units per second; Translate uses local space by
    /// default. It acts only when exactly one side flag is set.
    /// </summary>
    void MothyTacklingM()
    {

        transform.Translate(MothLaunchVect * Values[13].ParamValue * Time.deltaTime);
        if (PlayerRight && !PlayerLeft)
        {
            if (transform.position.x > Player.transform.position.x)
            {
                PlayerLeft = !PlayerLeft;
                PlayerRight = !PlayerRight;
                // Once the enemy passes the player's x, the side flags swap. Miss regen always
                // uses Attacks[0] whatever AttackNumber holds, and the state becomes Responding.
                AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);
                CurrCombatState = CombatStates.Responding;
            }
        }
        else if (PlayerLeft && !PlayerRight)
        {
            if (transform.position.x < Player.transform.position.x)
            {
                PlayerLeft = !PlayerLeft;
                PlayerRight = !PlayerRight;
                AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);
                CurrCombatState = CombatStates.Responding;
            }
        }

    }



    #endregion





}
