/*
 * Runs one step of combat behaviour for a single enemy. It first updates damage-burst tracking and
 * attack readiness, then branches on TypeOfEnemy and, inside each kind, on CurrCombatState,
 * calling that kind's handler for the current state. Helpers such as LefterRighterDetectM and
 * AntRoverPreStaterSetterM are shared across kinds. After the dispatch it compares HP with
 * CompareHP to spawn damage or healing numbers, balloons and, for Interacting enemies, a hit
 * reaction, then saves HP so each change is reported once. HP at or below zero runs both kill
 * methods. Each kind gives its Values[] slots and Anims[] indices its own meaning.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public partial class EnemyHealthPointsScript : MonoBehaviour
{

    /// <summary>
    /// Each call does the whole pass: common updates, the per-kind and per-state dispatch, HP
    /// change reporting, and the death check, in that order.
    /// </summary>
    private void InCombatMethod()
    {
        // These two helpers run before the dispatch for every kind and state, so their effects are
        // already in place when the state handler below runs.
        DamageBurstTrackerM();

        MakeAttackReadyM();

        // A kind with no case here, such as Interacting, skips the dispatch entirely and only gets
        // the HP change reporting and death check that follow the switch.
        switch (TypeOfEnemy)
        {
            // Aminowanas has no per-state handler methods. It relies on the Attacks list,
            // RespondInKindM, the prepping and tired animation helpers, and callbacks assigned to
            // EnemyAnimator.AnimationCompleted.
            case TypesOfEnemies.Aminowanas:
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                // Runs in every combat state for this kind, before the state branch below.
                NormalEnemyZHandlerM();
                if (Attacks.Count > 0) //enemy can have no attack but still be vulnerable (such as PvtSalty after jumping once)
                {
                    // This branch is only for enemies with at least one entry in Attacks. The
                    // branch below serves those with an empty list.
                    switch (CurrCombatState)
                    {
                        // In Friendly both methods run in the same call, so RespondInKindM's
                        // reaction and the prepping animation update happen together.
                        case CombatStates.Friendly:
                            RespondInKindM();
                            EnemyPreppingAnimsM();
                            break;
                        case CombatStates.Prepping:
                            EnemyPreppingAnimsM();
                            break;
                        case CombatStates.Responding:
                            // Responding does not change state here. Assigning
                            // AttackInKindDelegate means the move on happens when the animator
                            // reports the current clip finished. Plain assignment replaces any
                            // earlier callback instead of adding to it.
                            EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                            break;
                        case CombatStates.Hinting:
                            // Hinting likewise waits for the clip to end, with HintingAnimDelgator
                            // as the completion callback.
                            EnemyAnimator.AnimationCompleted = HintingAnimDelgator;
                            break;
                        case CombatStates.Attacking: //animation is called at AnimationCompleted in Start()
                            // Attacking applies player damage through PlayerDamagingM2 on every
                            // call, then re-points the completion callback at
                            // AttackInKindDelegate.
                            PlayerDamagingM2();
                            EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                            break;
                        case CombatStates.Stunned:                    
                            // For this kind Values[0] holds the time the stun ends, compared with
                            // Time.time. For example, with Values[0] = 12.5, a call at Time.time
                            // 12.6 ends the stun and a call at 12.4 keeps playing the stunned
                            // clips.
                            if (Time.time > Values[0].ParamValue)
                            {
                                // The recovery clip depends on side: Anims[1] when PlayerLeft,
                                // otherwise Anims[0] when PlayerRight. If neither flag is set, no
                                // clip plays, but the resets below still happen.
                                if (PlayerLeft)
                                {
                                    EnemyAnimator.Play(Anims[1].Text);
                                }
                                else if (PlayerRight)
                                {
                                    EnemyAnimator.Play(Anims[0].Text);
                                }
                                // Leaving stun clears AttackLimiter and refills stamina, so the
                                // enemy comes out with full CurrStamina. AttackLimiter is the same
                                // counter that gates the Interacting hit reaction further down.
                                AttackLimiter = 0;
                                CurrStamina = MaxStamina;

                                // The coroutine held in AttackerRutine is stopped before a fresh
                                // AttackWaitingTimer enumerator is stored and started, so the
                                // field keeps pointing at the one timer that is running.
                                StopCoroutine(AttackerRutine);
                                AttackerRutine = AttackWaitingTimer();
                                StartCoroutine(AttackerRutine);

                                // Recovery always goes back to Prepping, so the next call takes
                                // the prepping animation path.
                                CurrCombatState = CombatStates.Prepping;
                            }
                            else
                            {
                                // While still stunned, the stunned clip is replayed on every call.
                                // These are two separate ifs rather than if/else, so with both
                                // flags set both Play calls happen in order.
                                if (PlayerLeft)
                                {
                                    EnemyAnimator.Play(Anims[11].Text); //aturdido izq
                                }
                                if (PlayerRight)
                                {
                                    EnemyAnimator.Play(Anims[10].Text); //aturdido derecha
                                }
                            }
                            break;
                        // Tired has its own animation helper. Any state with no case here, such as
                        // Hurting, does nothing in this branch.
                        case CombatStates.Tired:
                            EnemyTiredAnimsM();
                            break;
                    }
                }
                else //enemies without attacks like ANtRover
                {
                    // Without attacks, Friendly and Prepping both just call RespondInKindM with no
                    // prepping animation, and there is no Tired case, so Tired does nothing for
                    // these enemies.
                    switch (CurrCombatState)
                    {
                        // Friendly and Prepping share the same response call, so an attackless
                        // enemy reacts identically in both.
                        case CombatStates.Friendly:
                            RespondInKindM();
                            break;
                        case CombatStates.Prepping:
                            RespondInKindM();
                            break;
                        case CombatStates.Responding:
                            // Responding, Hinting and Attacking use the same completion-callback
                            // hand-off as the branch with attacks, but Attacking here does not
                            // call PlayerDamagingM2.
                            EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                            break;
                        case CombatStates.Hinting:
                            EnemyAnimator.AnimationCompleted = HintingAnimDelgator;
                            break;
                        case CombatStates.Attacking:
                            EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                            break;
                        case CombatStates.Stunned: //just in case we get an enemy without attacks to get stunned
                            // Unlike the branch with attacks, this stun never checks Values[0] for
                            // an end time, so this method never moves the enemy out of Stunned.
                            if (PlayerLeft)
                            {
                                EnemyAnimator.Play(Anims[11].Text); //aturdido izq
                            }
                            if (PlayerRight)
                            {
                                EnemyAnimator.Play(Anims[10].Text); //aturdido derecha
                            }
                            break;
                    }
                }
                break;

            // Mothys run MothyBattleSettingM and stop the Rigidbody on every call, before the
            // state branch.
            case TypesOfEnemies.Mothys:
                MothyBattleSettingM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        // For Mothys, side detection runs only in Friendly, together with the
                        // attack detection and the position handler.
                        LefterRighterDetectM();
                        MothyAttackDetectingM();
                        // MothyNonTacklePosHandlerM runs in Friendly, Prepping, Hinting,
                        // OtherAttacking and ManualCOntrol. Responding, Attacking, Stunned, Tired
                        // and Hurting leave position to their own handler.
                        MothyNonTacklePosHandlerM();
                        break;
                    case CombatStates.Prepping:
                        MothyPreppingM();
                        MothyNonTacklePosHandlerM();
                        break;
                    case CombatStates.Responding:
                        MothyRecoveringM();
                        break;
                    case CombatStates.Hinting:
                        MothyHintingM();
                        MothyNonTacklePosHandlerM();
                        break;
                    // Attacking runs only MothyTacklingM, with no position handler, so positioning
                    // during this state is that method's job.
                    case CombatStates.Attacking:
                        MothyTacklingM();
                        break;
                    case CombatStates.OtherAttacking:
                        MothyPolleingM();
                        MothyNonTacklePosHandlerM();
                        break;
                    case CombatStates.Stunned:
                        MothyStunnedM();
                        break;
                    case CombatStates.Tired:
                        MothyTiredM();
                        break;
                    case CombatStates.Hurting:
                        MothyHurtingM();
                        break;
                    // ManualCOntrol runs only the position handler, with no state logic, so some
                    // other code must move the Mothy out of this state.
                    case CombatStates.ManualCOntrol:
                        MothyNonTacklePosHandlerM();
                        break;
                }
                break;

            // For AntRovers, AntRoverPreStaterSetterM runs before the handler in Friendly,
            // Prepping, Hinting, MovingOut, MovingIn and OtherAttacking, but not in Attacking,
            // Stunned, Tired or Hurting. Many other kinds below reuse the same helper.
            case TypesOfEnemies.AntRovers:
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        AntRoverFriendlyM();
                        break;
                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        AntRoverPreppingM();
                        break;
                    case CombatStates.Hinting:
                        AntRoverPreStaterSetterM();
                        AntRoverHintingM();
                        break;
                    // Attacking skips AntRoverPreStaterSetterM, so whatever that helper does is
                    // not applied while the attack handler runs.
                    case CombatStates.Attacking:
                        AntRoverAttackingM();
                        break;
                    case CombatStates.MovingOut:
                        AntRoverPreStaterSetterM();
                        AntRoverMovingOutM();
                        break;
                    case CombatStates.MovingIn:
                        AntRoverPreStaterSetterM();
                        AntRoverMovingInM();
                        break;
                    case CombatStates.OtherAttacking:
                        AntRoverPreStaterSetterM();
                        AntRoverOtherAttackingM();
                        break;
                    case CombatStates.Stunned:
                        AntRoverStunnedM();
                        break;
                    case CombatStates.Tired:
                        AntRoverTiredM();
                        break;
                    case CombatStates.Hurting:
                        AntRoverHurtingM();
                        break;
                }
                break;

            // Larvies treat Friendly as a one-time setup step. It immediately moves on to
            // Prepping, so the setup below does not repeat on later calls.
            case TypesOfEnemies.Larvies:
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        // The death time is the start time plus a random float between Values[2]
                        // and Values[3]. For example, with Time.time 10, Values[2] = 3 and
                        // Values[3] = 5, Values[0] lands between 13 and 15.
                        Values[1].ParamValue = Time.time; //initial time
                        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue); //death at
                        Values[6].ParamValue = 0; //rotate currvalue set to 0

                        // The state changes before AntRoverPreStaterSetterM is called, so that
                        // helper already sees Prepping on this same call.
                        CurrCombatState = CombatStates.Prepping;
                        Kamikazeing = true; //first time a larvie gets here, it switches from jumping array to normal
                        AntRoverPreStaterSetterM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        LarviePreppingM();
                        break;

                    // Hinting, MovingOut, MovingIn, Hurting, Attacking and Stunned skip
                    // AntRoverPreStaterSetterM. Only Friendly, Prepping and OtherAttacking run it
                    // for Larvies.
                    case CombatStates.Hinting:
                        LarvieHintingM();
                        break;

                    case CombatStates.MovingOut:
                        LarvieMovingOutM();
                        break;

                    case CombatStates.OtherAttacking:
                        AntRoverPreStaterSetterM();
                        LarvieTunedAroundM();
                        break;

                    case CombatStates.MovingIn:
                        LarvieMovingInM();
                        break;

                    case CombatStates.Hurting:
                        LarvieHurtingM();
                        break;

                    case CombatStates.Attacking:
                        LarvieAttackingM();
                        break;

                    // There is no Tired case for Larvies, so a Larvie in Tired does nothing here.
                    case CombatStates.Stunned:
                        LarvieStunnedM();
                        break;

                }

                break;

            // PvtSalty runs SaltyBattleSetterM before side detection and stops the Rigidbody on
            // every call.
            case TypesOfEnemies.PvtSalty:
                SaltyBattleSetterM();
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        PvtSaltyIdleM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        PvtSaltyPreppingM();
                        break;

                    // Responding is used for holding the tackle, and OtherAttacking for preparing
                    // it. The state names do not match these roles.
                    case CombatStates.Responding:
                        AntRoverPreStaterSetterM();
                        PvtSaltyTackleHoldingM();
                        break;

                    case CombatStates.Hinting:
                        PvtSaltySpitHintingM();
                        break;

                    case CombatStates.Attacking:
                        PvtSaltySpittingM();
                        break;

                    case CombatStates.OtherAttacking:
                        PvtSaltyTacklePreppingM();
                        break;

                    // MovingIn and MovingOut are reused as the left and right tackle states for
                    // this kind.
                    case CombatStates.MovingIn:
                        PvtSaltyTacklingLeftM();
                        break;

                    case CombatStates.MovingOut:
                        PvtSaltyTacklingRightM();
                        break;

                    case CombatStates.Hurting:
                        PvtSaltyHurtingM();
                        break;

                    case CombatStates.Tired:
                        PvtSaltyTiredM();
                        break;

                    case CombatStates.Stunned:
                        PvtSaltyStunnedM();
                        break;
                }

                break;

            // Battys share MothyBattleSettingM with Mothys, but have their own state handlers and
            // position helpers.
            case TypesOfEnemies.Battys:
                MothyBattleSettingM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    // As with Mothys, side detection for Battys runs only in Friendly.
                    case CombatStates.Friendly:
                        LefterRighterDetectM();
                        BattyAttackDetectingM();
                        AntRoverPreStaterSetterM();
                        break;

                    case CombatStates.Prepping:
                        BattyPreppingM();
                        BattyNonTacklePosHandlerM();
                        AntRoverPreStaterSetterM();
                        break;

                    case CombatStates.Hinting:
                        BattyHintingM();
                        BattyNonTacklePosHandlerM();
                        break;

                    case CombatStates.MovingIn:
                        // Both tackle states switch the collider to a trigger. Nothing in this
                        // method sets isTrigger back to false, so another path has to restore it.
                        GetComponent<Collider>().isTrigger = true;
                        BattyLowTacklingM();
                        break;

                    case CombatStates.MovingOut:
                        GetComponent<Collider>().isTrigger = true;
                        BattyHighTacklingM();
                        break;

                    // Attacking and OtherAttacking are the two halves of the suck attack: tackling
                    // first, then sucking.
                    case CombatStates.Attacking:
                        BattySuckTacklingM();
                        break;

                    case CombatStates.OtherAttacking:
                        BattySuckingM();
                        break;

                    case CombatStates.Stunned:
                        BattyStunnedM();
                        break;

                    case CombatStates.Hurting:
                        BattyHurtingM();
                        break;

                    // Tired uses a separate tired position handler instead of
                    // BattyNonTacklePosHandlerM.
                    case CombatStates.Tired:
                        BattyTiredM();
                        BattyNonTackleTiredPosHandlerM();
                        AntRoverPreStaterSetterM();
                        break;
                }
                break;

            // Zompos run ZompoBattleSetterM and side detection on every call, whatever the state.
            case TypesOfEnemies.Zompos:
                ZompoBattleSetterM();
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        FriendlyZompoM();
                        break;
                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        ZompoPreppingM();
                        break;
                    case CombatStates.Hinting:
                        ZompoHintingM();
                        break;
                    case CombatStates.Attacking:
                        ZompoAttackingM();
                        break;
                    // For Zompos, Responding is the hidden state, MovingOut is rising and
                    // OtherAttacking is the decoy.
                    case CombatStates.Responding:
                        HiddenZompoM();
                        break;
                    case CombatStates.MovingOut:
                        RisingZompoM();
                        break;
                    case CombatStates.OtherAttacking:
                        ZompoDecoyM();
                        break;
                    case CombatStates.Hurting:
                        ZompoHurtingM();
                        break;
                    case CombatStates.Stunned:
                        ZompoStunnedM();
                        break;
                }
                break;

            // ItzySpider reuses ZompoBattleSetterM and runs ItzyMoverM on every call. Unlike most
            // kinds, its Rigidbody velocity is not zeroed here.
            case TypesOfEnemies.ItzySpider:
                ZompoBattleSetterM();
                ItzyMoverM();
                switch (CurrCombatState)
                {
                    // Side detection for ItzySpider runs only in Friendly.
                    case CombatStates.Friendly:
                        LefterRighterDetectM();
                        AntRoverPreStaterSetterM();
                        FriendlyItzyM();
                        break;
                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        ItzyPreppingM();
                        break;
                    case CombatStates.Hinting:
                        ItzyHintingM();
                        break;               
                    case CombatStates.Attacking:
                        ItzyAttackingM();
                        break;
                    // Responding is used for the stuck state of this kind.
                    case CombatStates.Responding:
                        ItzyStuckM();
                        break;
                    case CombatStates.Hurting:
                        ItzyHurtingM();
                        break;
                    case CombatStates.Stunned:
                        ItzyStunnedM();
                        break;
                }
                break;

            // DavidBlowie clears both the Rigidbody velocity and MovementVector on every call.
            case TypesOfEnemies.DavidBlowie:

                GetComponent<Rigidbody>().velocity = Vector3.zero; //don't move for any reason
                MovementVector = Vector3.zero;

                // Fades the sprite in while alive. Each call moves alpha toward 1 by the fraction
                // Values[6]. For example, alpha 0.5 with Values[6] = 0.1 becomes 0.55.
                if (HP > 0 && Spritter.color.a < 1)
                {
                    var color = Spritter.color;
                    color.a = Mathf.Lerp(color.a, 1, Values[6].ParamValue);
                    // InverseLerp over 0..1 gives the alpha clamped to that range. It is stored in
                    // Values[2] and scales both lights.
                    Values[2].ParamValue = Mathf.InverseLerp(0, 1, color.a);

                    // Values[4] and Values[3] act as full intensities for the two lights. For
                    // example, alpha 0.55 with Values[4] = 2 gives EnemLights[0] an intensity of
                    // 1.1.
                    EnemLights[0].intensity = Values[4].ParamValue * Values[2].ParamValue;
                    EnemLights[1].intensity = Values[3].ParamValue * Values[2].ParamValue;

                    // Color is a struct, so the edited copy must be written back to Spritter.color
                    // for the new alpha to take effect.
                    Spritter.color = color;
                }

                // These four helpers run before the state switch on every call, whatever the
                // state. GhostCheckForHandyInCombat is also used by PartyGhost, but only in some
                // states there.
                BlowieSleepParticlesM();

                BlowieBattleSetterM();
                BlowieCombatEnderM();
                GhostCheckForHandyInCombat();
                
                switch (CurrCombatState)
                {
                    // Friendly uses the close float, while Prepping, Hinting and Attacking use the
                    // far float. Responding, OtherAttacking, Tired, Hurting, Stunned and
                    // SecondResponding call neither.
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        LefterRighterDetectM();
                        BlowieFriendlyM();
                        CloseBlowieFloatM();
                        break;

                    case CombatStates.Responding:
                        BlowieDodgingM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        BlowiePreppingM();
                        FarBlowieFloatM();
                        break;

                    case CombatStates.Hinting:
                        BlowieHintingM();
                        FarBlowieFloatM();
                        break;

                    case CombatStates.Attacking:
                        BlowieSuckingM();
                        FarBlowieFloatM();
                        break;

                    case CombatStates.OtherAttacking:
                        BlowieBlowingM();
                        break;

                    case CombatStates.Tired:
                        MunchingBlowieM();
                        break;

                    case CombatStates.Hurting:
                        SleepPreppingBlowieM();
                        break;

                    // Stunned runs the sleeping handler here, and SecondResponding runs
                    // BlowieStunnedM.
                    case CombatStates.Stunned:
                        BlowieSleepingM();
                        break;

                    case CombatStates.SecondResponding:
                        BlowieStunnedM();
                        break;
                }
                break;

            // PartyGhost stops the Rigidbody and detects sides on every call, before the state
            // branch.
            case TypesOfEnemies.PartyGhost:
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        // PartyGhostBattleSettingM runs only in Friendly.
                        // GhostCheckForHandyInCombat runs in Friendly, Prepping, MovingOut,
                        // Hinting and MovingIn, but not in the attack, hurt or stun states.
                        GhostCheckForHandyInCombat();
                        PartyGhostBattleSettingM();
                        AntRoverPreStaterSetterM();
                        PartyGhostIdleM();
                        break;

                    case CombatStates.Prepping:
                        GhostCheckForHandyInCombat();
                        AntRoverPreStaterSetterM();
                        PartyGhostPreppingM();
                        break;

                    case CombatStates.MovingOut:
                        GhostCheckForHandyInCombat();
                        AntRoverPreStaterSetterM();
                        PartyGhostMovingOutM();
                        break;

                    case CombatStates.Hinting:
                        GhostCheckForHandyInCombat();
                        PartyGhostHintingM();
                        break;

                    case CombatStates.Attacking:
                        PartyGhostAttackingM();
                        break;

                    case CombatStates.OtherAttacking:
                        PartyGhostAfterAttackM();
                        break;

                    case CombatStates.MovingIn:
                        GhostCheckForHandyInCombat();
                        AntRoverPreStaterSetterM();
                        PartyGhostMovingInM();
                        break;

                    // Responding runs only AntRoverPreStaterSetterM, with no PartyGhost handler.
                    case CombatStates.Responding:
                        AntRoverPreStaterSetterM();
                        break;

                    case CombatStates.Hurting:
                        PartyGhostHurtingM();
                        break;

                    case CombatStates.Stunned:
                        ShockedPartyGhostM();
                        break;

                    case CombatStates.Tired:
                        AntRoverPreStaterSetterM();
                        SadPartyGhostM();
                        break;

                    // As with DavidBlowie, SecondResponding holds the stunned handler, and Stunned
                    // runs a different one.
                    case CombatStates.SecondResponding:
                        PartyGhostStunnedM();
                        break;
                }

                break;

            // Volcanoid runs VolcanoidCapsManagerM on every call, between side detection and
            // stopping the Rigidbody.
            case TypesOfEnemies.Volcanoid:
                LefterRighterDetectM();
                VolcanoidCapsManagerM();
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        FriendlyVolcanoidM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        PreppingVolcanoidM();
                        break;

                    case CombatStates.Hinting:
                        AntRoverPreStaterSetterM();
                        HintingVolcanoidM();
                        break;

                    case CombatStates.Responding:
                        MovingToSideVolcanoidM();
                        break;

                    case CombatStates.Attacking:
                        AntRoverPreStaterSetterM();
                        VolcanoidAttackingM();
                        break;

                    // Tired turns the Volcanoid back to center.
                    case CombatStates.Tired:
                        VolcanoidTurningToCenterM();
                        break;

                    // SecondMoveOut flips from A to B, SecondaryIdle idles while flipped, and
                    // SecondMoveIn flips back from B to A.
                    case CombatStates.SecondMoveOut:
                        VolcFlipAtoB();
                        break;

                    case CombatStates.SecondaryIdle:
                        AntRoverPreStaterSetterM();
                        VolcFlippedIdleM();
                        break;

                    // MovingOut, OtherAttacking and MovingIn form the take-off, top attack and
                    // landing sequence.
                    case CombatStates.MovingOut:
                        VolcTakeOffM();
                        break;

                    case CombatStates.OtherAttacking:
                        VolcTopAttackingM();
                        break;

                    case CombatStates.MovingIn:
                        VolcLandingM();
                        break;

                    case CombatStates.SecondMoveIn:
                        VolcFlipBtoA();
                        break;

                    case CombatStates.Hurting:
                        VolcHurtingM();
                        break;

                    case CombatStates.Stunned:
                        VolcanoidStunnedM();
                        break;
                }

                break;

            // Values[2] is refreshed with Time.time at the start of every call, so ElDuro handlers
            // read the current time from that slot.
            case TypesOfEnemies.ElDuro:
                Values[2].ParamValue = Time.time; //timer        

                switch (CurrCombatState)
                {
                    // Rigidbody velocity is zeroed only in Friendly and Prepping for ElDuro. In
                    // other states, motion is left to the handlers.
                    case CombatStates.Friendly:
                        LefterRighterDetectM();
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        ElDuroFriendlyM();
                        // ElDuroHoldTheX runs in every ElDuro state except the two rolling states,
                        // which need X free to change.
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        LefterRighterDetectM();
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        ElDuroPreppingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Hinting:
                        ElDuroHintingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Attacking:
                        ElDuroShockwavingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.OtherAttacking:
                        ElDuroDuritosSpewingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.MovingIn:
                        // MovingIn and MovingOut call the same rolling routine with both arguments
                        // sign-swapped: Values[14] and -Values[15] here, -Values[14] and
                        // Values[15] below.
                        ElDuroRollingM(Values[14].ParamValue, -Values[15].ParamValue);
                        break;

                    case CombatStates.MovingOut:
                        ElDuroRollingM(-Values[14].ParamValue, Values[15].ParamValue);
                        break;

                    case CombatStates.SecondMoveIn:
                        ElDuroWallsSpawningM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.SecondMoveOut:
                        ElDuroWallsCrashingM();
                        ElDuroHoldTheX();
                        break;

                    // Tired runs the falling handler. The tired behaviour itself lives in
                    // AuxStateN1.
                    case CombatStates.Tired:
                        ElDuroFallingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Responding:
                        ElDuroUnflippingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.SecondaryIdle:
                        AntRoverPreStaterSetterM();
                        ElDuroFlippedIdleM();
                        ElDuroHoldTheX();
                        break;

                    // AuxStateN1 is the only ElDuro state besides Friendly and Prepping that runs
                    // side detection.
                    case CombatStates.AuxStateN1:
                        LefterRighterDetectM();
                        ElDuroTiredM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Hurting:
                        ElDuroHurtingM();
                        ElDuroHoldTheX();
                        break;

                    case CombatStates.Stunned:
                        ElDuroStunnedM();
                        ElDuroHoldTheX();
                        break;
                }

                break;

            // Monkan refreshes the Values[2] timer and stops the Rigidbody on every call.
            case TypesOfEnemies.Monkan:
                Values[2].ParamValue = Time.time; //timer  
                GetComponent<Rigidbody>().velocity = Vector3.zero;

                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        LefterRighterDetectM();
                        MonkanFriendlyM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        LefterRighterDetectM();
                        MonkanPreppingM();
                        break;

                    case CombatStates.MovingOut:
                        MonkanStraightUpJumpingM();
                        break;

                    case CombatStates.Attacking:
                        MonkanSwitchAttackingM();
                        break;

                    // MovingIn and SecondMoveIn share the straight-up falling handler. Each jump,
                    // straight up or switching, ends with the same fall.
                    case CombatStates.MovingIn:
                        MonkanStraightUpFallingM();
                        break;

                    case CombatStates.SecondMoveOut:
                        MonkanSwitchJumpingM();
                        break;

                    case CombatStates.SecondMoveIn:
                        MonkanStraightUpFallingM();
                        break;

                    // Hinting is used for being hit in the air.
                    case CombatStates.Hinting:
                        MonkanAirHittedM();
                        break;

                    // SecondaryIdle holds the downed state.
                    case CombatStates.SecondaryIdle:
                        DownedMonkanM();
                        break;

                    case CombatStates.OtherAttacking:
                        MonkanRobbingM();
                        break;

                    case CombatStates.Tired:                        
                        MonkanCountingM();
                        break;

                    case CombatStates.Hurting:
                        MonkanHurtingM();
                        break;

                    case CombatStates.Stunned:
                        StunnedMonkanM();
                        break;

                    case CombatStates.Responding:
                        MonkanLeavingM();
                        break;
                }

                break;

            // Volcarilla runs side detection on every call. Friendly calls it again, so it runs
            // twice in that state.
            case TypesOfEnemies.Volcarilla:
                LefterRighterDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Values[2] serves as the current-time slot, as for ElDuro and Monkan.
                Values[2].ParamValue = Time.time; //timer

                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        LefterRighterDetectM();
                        VolcarillaFriendlyM();
                        break;

                    case CombatStates.Prepping:
                        VolcarillaPreppingM();
                        break;

                    case CombatStates.Hinting:
                        VolcarillaHintingM();
                        break;

                    case CombatStates.Attacking:
                        VolcarillaAttackingM();
                        break;

                    case CombatStates.Responding:
                        VolcarillaLaughingM();
                        break;

                    case CombatStates.Tired:
                        VolcarillaPissedM();
                        break;

                    // SecondMoveIn, SecondaryIdle, MovingIn, SecondResponding and MovingOut are
                    // reused for the hurt-rear, turned, raging, after-raging and cooling-down
                    // stages.
                    case CombatStates.SecondMoveIn:
                        VolcarillaAssHurtingM();
                        break;

                    case CombatStates.SecondaryIdle:
                        VolcarillaTurnedM();
                        break;

                    case CombatStates.MovingIn:
                        VolcarillaRagingM();
                        break;

                    case CombatStates.SecondResponding:
                        VolcarillaAfterRagingM();
                        break;

                    case CombatStates.MovingOut:
                        VolcarillaCoolingDownM();
                        break;

                    case CombatStates.Hurting:
                        VolcarillaHurtingM();
                        break;

                    case CombatStates.Stunned:
                        VolcarillaStunnedM();
                        break;
                }

                break;

            // Monitor stops the Rigidbody, refreshes the Values[2] timer, detects sides and runs
            // ItormonSpritterAndMinatorManagerM on every call.
            case TypesOfEnemies.Monitor:
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                Values[2].ParamValue = Time.time; //timer
                LefterRighterDetectM();
                ItormonSpritterAndMinatorManagerM();
                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        FriendlyMonitorM();
                        break;

                    case CombatStates.Prepping:
                        ItormonPreppingM();
                        break;

                    // The Monitor states run in the order their handler names suggest: showing
                    // icons, counting down, awaiting a response, then correct or error.
                    case CombatStates.Hinting:
                        ItormonShowingIconsM();
                        break;

                    case CombatStates.Responding:
                        ItormonCountingDownM();
                        break;

                    case CombatStates.Attacking:
                        ItormonAwaitingResponseM();
                        break;

                    case CombatStates.MovingIn:
                        ItormonCorrectM();
                        break;

                    case CombatStates.Tired:
                        ItormonAwaitingAttackM();
                        break;

                    case CombatStates.MovingOut:
                        ItormonErrorM();
                        break;

                    // SecondMoveIn prepares the flashes and OtherAttacking performs them.
                    case CombatStates.SecondMoveIn:
                        ItormonFlashesPreppingM();
                        break;

                    case CombatStates.OtherAttacking:
                        ItormonFlashingM();
                        break;

                    case CombatStates.Hurting:
                        ItormonHurtingM();
                        break;

                    case CombatStates.Stunned:
                        ItormonStunnedM();
                        break;
                }

                break;

            // PolaDroid refreshes the timer, detects sides and runs PoladroidAnimsManagerM on
            // every call.
            case TypesOfEnemies.PolaDroid:            
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                Values[2].ParamValue = Time.time; //timer
                LefterRighterDetectM();
                PoladroidAnimsManagerM();
                switch (CurrCombatState)
                {
                    // Friendly uses PoladroidIdleFlyingM. Every other PolaDroid state calls
                    // PoladroidFlyingM.
                    case CombatStates.Friendly:
                        AntRoverPreStaterSetterM();
                        PoladroidFriendlyM();
                        PoladroidIdleFlyingM();
                        break;

                    case CombatStates.Prepping:
                        AntRoverPreStaterSetterM();
                        PoladroidPreppingM();
                        PoladroidFlyingM();
                        break;

                    case CombatStates.Hinting:
                        PoladroidFlyingM();
                        break;

                    case CombatStates.Attacking:
                        PoladroidFlyingM();
                        break;

                    // Bombing runs in both OtherAttacking and MovingIn. MovingIn also runs
                    // AntRoverPreStaterSetterM first.
                    case CombatStates.OtherAttacking:
                        PoladroidFlyingM();
                        PoladroidBombingM();
                        break;

                    case CombatStates.MovingIn:
                        AntRoverPreStaterSetterM();
                        PoladroidFlyingM();
                        PoladroidBombingM();
                        break;

                    case CombatStates.MovingOut:
                        AntRoverPreStaterSetterM();
                        PoladroidFlyingM();
                        PoladroidFlashingM();
                        break;

                    case CombatStates.Hurting:
                        PoladroidHurtingM();
                        PoladroidFlyingM();
                        break;

                    case CombatStates.Stunned:
                        PoladroidFlyingM();
                        PoladroidStunnedM();
                        break;
                }

                break;

            // MaskedKid has no blanket velocity reset. Each state picks FreezeMaskedKidVelocity or
            // the X-only FreezeMaskedKidVelocityX.
            case TypesOfEnemies.MaskedKid:
                LefterRighterDetectM();
                // LampBounds is refreshed on every call from a ground cast of length Values[12]
                // along the enemy's own down direction, before the tire check and the state
                // branch.
                LampBounds = GroundCastingM(Values[12].ParamValue, -transform.up);
                MaskedKidTireDetectM();

                switch (CurrCombatState)
                {
                    case CombatStates.Friendly:
                        FreezeMaskedKidVelocity();
                        AntRoverPreStaterSetterM();
                        MaskedKidShieldHiddingM();
                        FriendlyMaskedKidM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Prepping:
                        FreezeMaskedKidVelocity();
                        AntRoverPreStaterSetterM();
                        MaskedKidShieldHiddingM();
                        MaskedKidPreppingM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Hinting:
                        FreezeMaskedKidVelocity();
                        AntRoverPreStaterSetterM();
                        MaskedKidHintingM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Attacking:
                        FreezeMaskedKidVelocity();
                        MaskedKidPunchingM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Responding:
                        FreezeMaskedKidVelocity();
                        MaskedKidAwaitingHammerM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    // SecondResponding freezes only X velocity, unlike the other awaiting states.
                    case CombatStates.SecondResponding:
                        FreezeMaskedKidVelocityX();
                        MaskedKidAwaitingSwordM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.SecondMoveIn:
                        FreezeMaskedKidVelocity();
                        MaskedKidAwaitingSlingM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.SecondaryIdle:
                        FreezeMaskedKidVelocity();
                        MaskedKidDuckedM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    // The jump states freeze only X velocity and skip KeepMaskedKidAtCorrectY, so
                    // vertical position is not pinned while ascending or descending.
                    case CombatStates.MovingOut:
                        AntRoverPreStaterSetterM();
                        FreezeMaskedKidVelocityX();
                        MaskedKidJumpAscendM();
                        break;

                    case CombatStates.MovingIn:
                        AntRoverPreStaterSetterM();
                        FreezeMaskedKidVelocityX();
                        MaskedKidJumpDescendM();
                        break;

                    case CombatStates.Hurting:
                        FreezeMaskedKidVelocity();
                        MaskedKidHurtingM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Stunned:
                        FreezeMaskedKidVelocity();
                        MaskedKidStunnedM();
                        KeepMaskedKidAtCorrectY();
                        break;

                    case CombatStates.Tired:
                        FreezeMaskedKidVelocity();
                        AntRoverPreStaterSetterM();
                        MaskedKidTiredM();
                        KeepMaskedKidAtCorrectY();
                        break;
                }

                break;
        }

        // CompareHP holds the HP from the last reported change. Any difference, from damage or
        // healing, is handled here once.
        if (CompareHP != HP)
        {
            // The combat spasm fires on any HP change, up or down.
            Trackington.MakeCombatSpasmM();

            if (CompareHP > HP)
            {
                // If HP is still positive, the shown damage is the difference. If HP reached zero
                // or below, it is capped at the HP that was left. For example, CompareHP 5 with HP
                // -3 shows 5, not 8.
                int damage = 0;
                if (HP > 0)
                {
                    damage = CompareHP - HP;
                }
                else
                {
                    damage = CompareHP;
                }

                // CheckIfBeated only decides which damage-number style is spawned. The amount is
                // the same either way.
                if (Trackington.CheckIfBeated())
                {
                    Trackington.MakeOtherDamageNumbers(this.gameObject, (damage).ToString());
                }
                else
                {
                    Trackington.MakeDamageNumbers(this.gameObject, damage.ToString());
                }
            }
            else if (CompareHP < HP)
            {
                // Healing shows the increase. For example, CompareHP 4 with HP 7 shows 3.
                Trackington.MakeHealingNumbers(this.gameObject, (HP - CompareHP).ToString());
            }

            // Balloons spawn on any HP change while the enemy is alive, except for Interacting,
            // Monitor and PolaDroid.
            if (TypeOfEnemy != TypesOfEnemies.Interacting && TypeOfEnemy != TypesOfEnemies.Monitor && TypeOfEnemy != TypesOfEnemies.PolaDroid
                && HP > 0)
            {
                Trackington.MakeBallons(this.gameObject);
            }

            // The hit reaction for Interacting enemies fires only while the player is attacking
            // and AttackLimiter is below 1. Setting it to 1 blocks repeats until it is cleared.
            if (TypeOfEnemy == TypesOfEnemies.Interacting && Player.GetComponent<Explore_Movement>().IsAttacking && AttackLimiter < 1)
            {
                AttackLimiter = 1;

                if (PlayerLeft)
                {
                    // Anims[3] plays when PlayerLeft and Anims[2] when PlayerRight. The reverse
                    // order from the stun clips above is per kind.
                    EnemyAnimator.Play(Anims[3].Text);
                }
                if (PlayerRight)
                {
                    EnemyAnimator.Play(Anims[2].Text);
                }

                //gotta put damaging sound here 'cause it works equally for larvies and maskindkids
                if (AttackSound != null)
                {
                    GetComponent<AudioSource>().PlayOneShot(AttackSound);
                }

                // When the hit clip ends, AttackCompleteDelegate runs, replacing any earlier
                // completion callback.
                EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
            }

            // AttackLimiter is cleared only here, inside the HP-change block. If HP stays the same
            // after the player stops attacking, this line does not run.
            if (!Player.GetComponent<Explore_Movement>().IsAttacking)
            {
                AttackLimiter = 0;
            }

            // Saving HP means the next call reacts only to a new change, so numbers and balloons
            // are not spawned again for the same hit.
            CompareHP = HP;
        }

        // The death check runs after the change block, so the final damage numbers are spawned
        // before the kill methods run.
        if (HP <= 0)
        {
            GeneralKillM();
            OtherKillM();
        }
    }

}
