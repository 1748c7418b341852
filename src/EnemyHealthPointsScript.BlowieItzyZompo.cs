/*
 * Combat behaviour for three enemy kinds sharing this component: Blowie, Itzy and Zompo, each
 * built from per-state handler methods, Make* transition methods and animation-completed
 * callbacks. Handlers read the shared CurrCombatState, and Zompo also reads CurrHideState; they
 * compare Time.time against absolute deadlines kept in Values[i].ParamValue slots and switch
 * states once a deadline passes or the player attacks. Slot meanings differ per kind; Values[7],
 * for example, is a re-roll deadline for Blowie floating but a range bound in Itzy steering.
 * Callbacks are attached with '=' to EnemyAnimator.AnimationCompleted, so each assignment replaces
 * the previous handler and only one callback fires when a clip ends. AttackLimiter is the shared
 * once-per-attack latch: 0 means the hit or shot is still pending, and 1 means it has been spent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class EnemyHealthPointsScript : MonoBehaviour {

    /// <summary>
    /// Once the Values[0] deadline passes, the BlowieSuckingHelperScr component drives the choice.
    /// If the helper is disabled, it is enabled and the enemy hints; if it is enabled but not
    /// Filled, the enemy hints again; if it is Filled, the attack starts. Without that component,
    /// nothing happens after the deadline. Before the deadline, the enemy idles facing the player.
    /// Left-facing clips sit at the odd index and right-facing clips at the even one below it, for
    /// example 9 against 8.
    /// </summary>
    void BlowiePreppingM() {
        if (Time.time > Values[0].ParamValue) {
            if (GetComponent<BlowieSuckingHelperScr>()) {
                BlowieSuckingHelperScr BlowiesHelper = GetComponent<BlowieSuckingHelperScr>();
                if (!BlowiesHelper.enabled) {
                    // Zeroing the float re-roll deadline makes FarBlowieFloatM and
                    // CloseBlowieFloatM pick new jitter on their next call, because Time.time is
                    // then past it.
                    Values[7].ParamValue = 0f;
                    if (PlayerLeft && !PlayerRight) {
                        Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
                    } else {
                        Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
                    }
                    Trackington.Testtem(GetComponent<AudioSource>(), Sounds[4].Clip);
                    CurrCombatState = CombatStates.Hinting;
                    BlowiesHelper.enabled = true;
                } else {
                    if (BlowiesHelper.CurrState != BlowieSuckingHelperScr.Staters.Filled) {
                        Values[7].ParamValue = 0f;
                        if (PlayerLeft && !PlayerRight) {
                            Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
                        } else {
                            Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
                        }
                        Trackington.Testtem(GetComponent<AudioSource>(), Sounds[4].Clip);
                        CurrCombatState = CombatStates.Hinting;
                    } else {
                        if (PlayerLeft && !PlayerRight) {
                            Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
                        } else {
                            Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
                        }
                        // Values[1] records when this attack began; the next prep deadline is
                        // drawn from the Values[24]..Values[25] range, which is separate from
                        // AttackTimes.
                        Values[1].ParamValue = Time.time;
                        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[24].ParamValue, Values[25].ParamValue);
                        CurrCombatState = CombatStates.OtherAttacking;
                    }
                }
            }
        } else {
            if (PlayerLeft && !PlayerRight) {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
            } else {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
            }
            Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
            if (PlayerMoverScr.IsAttacking) {
                if (PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword || PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer) {
                    // Sword or Hammer attacks set the latch while the player swings, and it is
                    // cleared again once the player is back in Selecting.
                    if (AttackLimiter == 0) {
                        AttackLimiter = 1;
                    }
                }
            }
            if (PlayerMoverScr.Fight_States == Explore_Movement.Fighting_States.Selecting) {
                if (AttackLimiter != 0) {
                    AttackLimiter = 0;
                }
            }
        }
    }

    /// <summary>
    /// Hovers around CombatStartPos at an offset pushed away from the player. The offset is
    /// Values[10] horizontally plus jitter and Values[11] vertically plus jitter, and jitter is
    /// re-rolled within ±Values[12] and ±Values[13]. Re-rolling happens every Values[8]..Values[9]
    /// seconds, tracked by the Values[7] deadline.
    /// </summary>
    void FarBlowieFloatM() {
        if (SettedPlayerStartPos) {
            Vector3 MovementPoint = transform.position;
            if (Time.time > Values[7].ParamValue) {
                Values[14].ParamValue = UnityEngine.Random.Range(-Values[12].ParamValue, Values[12].ParamValue);
                Values[15].ParamValue = UnityEngine.Random.Range(-Values[13].ParamValue, Values[13].ParamValue);
                Values[7].ParamValue = Time.time + UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            }
            // The side factor is +1 when the enemy is right of the player, so the horizontal
            // offset grows away from them. For example, with Values[10]=3 and jitter 0.5, the
            // target sits 3.5 units further right.
            Vector3 GoHere = CombatStartPos + (transform.up * (Values[11].ParamValue + Values[15].ParamValue)) + (transform.right * (Values[10].ParamValue + Values[14].ParamValue) * ((transform.position.x > Player.transform.position.x) ? 1 : -1));
            // Each call covers the fraction Values[16] of the remaining gap. With 0.1 and 10 units
            // left, it moves 1 unit, so the speed depends on how often this runs.
            MovementPoint = Vector3.Lerp(MovementPoint, GoHere, Values[16].ParamValue);
            transform.position = MovementPoint;
        }
    }

    /// <summary>
    /// Like FarBlowieFloatM but with vertical jitter only, directly over CombatStartPos. Until the
    /// start position is set, the Rigidbody velocity and MovementVector are held at zero.
    /// </summary>
    void CloseBlowieFloatM() {
        if (SettedPlayerStartPos) {
            Vector3 MovementPoint = transform.position;
            if (Time.time > Values[7].ParamValue) {
                Values[15].ParamValue = UnityEngine.Random.Range(-Values[13].ParamValue, Values[13].ParamValue);
                Values[7].ParamValue = Time.time + UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            }
            Vector3 GoHere = CombatStartPos + (transform.up * (Values[15].ParamValue));
            MovementPoint = Vector3.Lerp(MovementPoint, GoHere, Values[16].ParamValue);
            transform.position = MovementPoint;
        } else {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            MovementVector = Vector3.zero;
        }
    }

    /// <summary>
    /// The dodge clip set by MakeBlowieDodgeM hands control to BlowieDodgeDelgator when it ends.
    /// </summary>
    void BlowieDodgingM() {
        EnemyAnimator.AnimationCompleted = BlowieDodgeDelgator;
    }

    /// <summary>
    /// After a dodge, the attack timer is re-rolled only if the enemy had been MovingIn. Otherwise
    /// it keeps its old Values[0] deadline, which may already have passed and then fire on the next
    /// prep check.
    /// </summary>
    void BlowieDodgeDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        if (PreCombatState == CombatStates.MovingIn) {
            MakeCombatBlowiePrepM(true);
        } else {
            MakeCombatBlowiePrepM(false);
        }
    }

    void BlowieFriendlyM() {
        Values[17].ParamValue = 0f; //Resets Charging
        Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
        // Any attack with an item other than Sword or Hammer turns the friendly Blowie hostile
        // with a fresh attack timer.
        if (PlayerMoverScr.IsAttacking && PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Sword && PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Hammer) {
            MakeCombatBlowiePrepM(true);
        }
    }

    public void MakeBlowieDodgeM() {
        // A solid collider and zero rotation are restored before the dodge clip plays; the
        // Responding state is then handled by the dodge callback.
        GetComponent<Collider>().isTrigger = false;
        if (PlayerLeft && !PlayerRight) {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
        } else {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
        }
        Trackington.PlayOneShotOnSecondary(Sounds[3].Clip);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Responding;
    }

    /// <summary>
    /// Resetter chooses whether to roll a new deadline in the AttackTimes[0]..AttackTimes[1] range
    /// measured from now; false keeps the existing Values[0].
    /// </summary>
    public void MakeCombatBlowiePrepM(bool Resetter) {
        GetComponent<Collider>().isTrigger = false;
        if (PlayerLeft && !PlayerRight) {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
        } else {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
        }
        if (Resetter) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// Here Values[1] is the end of the stuck period set by MakeItzyStuckM, not an attack start
    /// time as in the Blowie code.
    /// </summary>
    void ItzyStuckM() {
        EnemyAnimator.Play(Anims[2].Text);
        if (Time.time > Values[1].ParamValue) {
            MakeCombatItzyPrepM(true);
        }
    }

    public void MakeItzyStuckM() {
        // Stuck time is drawn from the Values[20]..Values[21] range.
        Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[20].ParamValue, Values[21].ParamValue);
        CurrCombatState = CombatStates.Responding;
    }

    void ItzyActMoverAndManagerM(float Speeder) {
        // MothLaunchVect is normalized when chosen, so Speeder is effectively units per second.
        GetComponent<Rigidbody>().velocity = MothLaunchVect * Speeder;
    }

    /// <summary>
    /// A shot is fired only when no poison-break particles and no instance of either projectile
    /// exist. Objects are matched by the "(Clone)" suffix that Unity gives instantiated objects. If
    /// one does exist, this Itzy still shoots when some other Itzy spider tagged Enemy is in
    /// combat.
    /// </summary>
    void ItzyAttackingM() {
        if (AttackLimiter == 0) {
            if (!GameObject.Find("Itzy Poison Break Particles(Clone)") && !GameObject.Find(ProjectilePrefab.name + "(Clone)") && !GameObject.Find(SecondaryProjectileFab.name + "(Clone)")) {
                ItzyShootingM();
            } else {
                GameObject[] BusyItzyBois = GameObject.FindGameObjectsWithTag("Enemy");
                bool BusyItzyExists = false;
                if (BusyItzyBois.Length != 0) {
                    for (int i = 0; i < BusyItzyBois.Length; i++) {
                        if (BusyItzyBois[i].GetComponent<EnemyHealthPointsScript>()) {
                            EnemyHealthPointsScript CurrItzyScr = BusyItzyBois[i].GetComponent<EnemyHealthPointsScript>();
                            if (CurrItzyScr.TypeOfEnemy == TypesOfEnemies.ItzySpider && CurrItzyScr.InCombat && BusyItzyBois[i] != gameObject) {
                                BusyItzyExists = true;
                                break;
                            }
                        }
                    }
                }
                if (BusyItzyExists) {
                    ItzyShootingM();
                }
            }
        }
        EnemyAnimator.AnimationCompleted = ItzyAttackingDelgator;
    }

    void ItzyShootingM() {
        // The spawn waits for the attack's damage frame, and the latch limits it to one shot per
        // attack. The first half of Attacks uses the primary projectile: with a Count of 5,
        // (5-1)/2 = 2, so attacks 0..2 are primary and 3..4 secondary. With a Count of 4 the split
        // is 0..1 and 2..3.
        if (AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame) {
            if (AttackNumber <= (Attacks.Count - 1) / 2) {
                ObjectPool.Spawn(ProjectilePrefab, DecoyExplosion.transform.position);
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[3].Clip);
            } else {
                ObjectPool.Spawn(SecondaryProjectileFab, DecoyExplosion.transform.position);
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
            }
            AttackLimiter = 1;
        }
    }

    void ItzyAttackingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        MakeCombatItzyPrepM(true);
    }

    void ItzyHintingM() {
        EnemyAnimator.AnimationCompleted = ItzyHintingDelgator;
    }

    void ItzyHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        // Switching to the attack clip and reopening the latch lets ItzyShootingM fire once during
        // Attacking.
        EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
        AttackLimiter = 0;
        CurrCombatState = CombatStates.Attacking;
    }

    /// <summary>
    /// When the Values[0] deadline passes, an attack is chosen and its stamina cost paid. Attack 0
    /// is forced while the player is in OtherFigthing. The hint sound follows the same half split
    /// as the projectiles.
    /// </summary>
    void ItzyPreppingM() {
        EnemyAnimator.Play(Anims[0].Text);
        if (Time.time > Values[0].ParamValue) {
            if (Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.OtherFigthing) {
                AttackNumber = 0;
            } else {
                AttackNumber = Trackington.RandomizerMethod(Attacks.Count, 0, Attacks.Count * 1000, 0);
            }
            CurrStamina -= Attacks[AttackNumber].StaminaConsume;
            EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
            if (AttackNumber <= ((Attacks.Count - 1) / 2)) {
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
            } else {
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
            }
            CurrCombatState = CombatStates.Hinting;
        }
    }

    void FriendlyItzyM() {
        EnemyAnimator.Play(Anims[0].Text);
        // A friendly Itzy is a trigger, and its BoxCollider is turned off. Any player attack,
        // whatever the item, starts combat.
        GetComponent<Collider>().isTrigger = true;
        if (GetComponent<BoxCollider>().enabled) {
            GetComponent<BoxCollider>().enabled = false;
        }
        if (Player.GetComponent<Explore_Movement>().IsAttacking) {
            MakeCombatItzyPrepM(true);
        }
    }

    void MakeCombatItzyPrepM(bool Resetter) {
        EnemyAnimator.Play(Anims[0].Text);
        if (Resetter) {
            // Unlike the Blowie and Zompo versions, this does not record a start time in
            // Values[1].
            Values[0].ParamValue = Time.time + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
        }
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// Maps an angle in degrees to a point on a diamond where |x|+|y| = 1, scaled by Values[11].
    /// For example, 45 gives (0.5, 0.5) and 135 gives (-0.5, 0.5), while 90 gives (0, 1). Angles
    /// outside (0, 360] keep the starting (1, 1) before scaling.
    /// </summary>
    Vector3 AnglesPrinterM(float Angle) {
        float LocalX = 0;
        float LocalY = 0;
        Vector3 Direction = new Vector3(1, 1, 0);
        if (Angle > 0 && Angle <= 90) {
            LocalX = Mathf.InverseLerp(90, 0, Angle);
            LocalY = Mathf.InverseLerp(0, 90, Angle);
            Direction = new Vector3(Direction.x * LocalX, Direction.y * LocalY, 0);
        } else if (Angle > 90 && Angle <= 180) {
            LocalX = Mathf.InverseLerp(90, 180, Angle);
            LocalY = Mathf.InverseLerp(180, 90, Angle);
            Direction = new Vector3(Direction.x * (-LocalX), Direction.y * LocalY, 0);
        } else if (Angle > 180 && Angle <= 270) {
            LocalX = Mathf.InverseLerp(270, 180, Angle);
            LocalY = Mathf.InverseLerp(180, 270, Angle);
            Direction = new Vector3(Direction.x * (-LocalX), Direction.y * (-LocalY), 0);
        } else if (Angle > 270 && Angle <= 360) {
            LocalX = Mathf.InverseLerp(270, 360, Angle);
            LocalY = Mathf.InverseLerp(360, 270, Angle);
            Direction = new Vector3(Direction.x * LocalX, Direction.y * (-LocalY), 0);
        }
        Direction *= Values[11].ParamValue;
        return Direction;
    }

    /// <summary>
    /// Drops entries equal to the one just kept, so only consecutive repeats go. For example, [up,
    /// up, down] becomes [up, down], but [up, down, up] is unchanged. Because the comparison starts
    /// from zero, leading zero vectors are also removed. Indices are removed from highest to lowest
    /// so earlier removals do not shift later ones.
    /// </summary>
    void VectorsCleaningM(ref List<Vector3> ArrVects) {
        Vector3 LocalVector = Vector3.zero;
        List<int> IndexesToRemove = new List<int>();
        for (int i = 0; i < ArrVects.Count; i++) {
            if (LocalVector == ArrVects[i]) { //If its same, remember in the index place
                IndexesToRemove.Add(i);
            } else {
                LocalVector = ArrVects[i];
            }
        }
        for (int i = IndexesToRemove.Count - 1; i >= 0; i--) {
            ArrVects.RemoveAt(IndexesToRemove[i]);
        }
    }

    /// <summary>
    /// A zero MothLaunchVect means no direction has been chosen yet. A forward linecast of length
    /// Values[3] that hits something supplies the struck object's up and down as candidates, and
    /// one is picked at random. After the Values[4] deadline, a ring of probes forces a new pick
    /// that differs from the current direction. After the Values[5] deadline, the new pick must
    /// also not be its reverse, and both deadlines are refreshed.
    /// </summary>
    void ItzyMoveVectorFinderM() {
        float Timer;
        Timer = Time.time;
        List<Vector3> LocalVectors = new List<Vector3>();
        if (MothLaunchVect == Vector3.zero) {
            if (Physics.Linecast(transform.position, transform.position + transform.forward * Values[3].ParamValue, out hit, CastingMask.value)) {
                FindAndAddItzyVects(ref LocalVectors, hit.collider);
                int LocalRandomVectorIndex = Trackington.RandomizerMethod(LocalVectors.Count, 0, LocalVectors.Count * 1000, 0);
                MothLaunchVect = LocalVectors[LocalRandomVectorIndex];
                MothLaunchVect = MothLaunchVect.normalized;
                Values[4].ParamValue = Timer + (UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue));
            }
        } else {
            if (Timer > Values[4].ParamValue) {
                Vector3 OldPos = transform.position;
                bool dumbyExists = false;
                // Probe origins step around the diamond from AnglesPrinterM every Values[10]
                // degrees up to 360; with a step of 30, that is 12 probes. The step must be
                // positive for the loop to end.
                for (float i = Values[10].ParamValue; i <= 360; i = i + Values[10].ParamValue) {
                    Vector3 Pos = OldPos;
                    Vector3 Dir = AnglesPrinterM(i);
                    Pos = Pos + Dir;
                    if (Physics.Linecast(Pos, Pos + transform.forward * Values[3].ParamValue, out hit, CastingMask.value)) {
                        FindAndAddItzyVects(ref LocalVectors, hit.collider);
                        if (!dumbyExists) {
                            dumbyExists = true;
                        }
                    }
                }
                if (dumbyExists) {
                    VectorsCleaningM(ref LocalVectors);
                    int LocalRandomVectorIndex = Trackington.RandomizerMethod(LocalVectors.Count, 0, LocalVectors.Count * 1000, 0);
                    // When the random pick equals the current direction, nothing changes, and the
                    // next call, still past the deadline, probes again.
                    if (LocalVectors[LocalRandomVectorIndex] != MothLaunchVect) {
                        MothLaunchVect = LocalVectors[LocalRandomVectorIndex];
                        MothLaunchVect = MothLaunchVect.normalized;
                        Values[4].ParamValue = Timer + (UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue));
                    }
                }

            } else if (Timer > Values[5].ParamValue) {
                Vector3 OldPos = transform.position;
                bool dumbyExists = false;
                for (float i = Values[10].ParamValue; i <= 360; i = i + Values[10].ParamValue) {
                    Vector3 Pos = OldPos;
                    Vector3 Dir = AnglesPrinterM(i);
                    Pos = Pos + Dir;
                    if (Physics.Linecast(Pos, Pos + transform.forward * Values[3].ParamValue, out hit, CastingMask.value)) {
                        FindAndAddItzyVects(ref LocalVectors, hit.collider);
                        if (!dumbyExists) {
                            dumbyExists = true;
                        }
                    }
                }
                if (dumbyExists) {
                    VectorsCleaningM(ref LocalVectors);
                    int LocalRandomVectorIndex = Trackington.RandomizerMethod(LocalVectors.Count, 0, LocalVectors.Count * 1000, 0);
                    if (LocalVectors[LocalRandomVectorIndex] != MothLaunchVect && LocalVectors[LocalRandomVectorIndex] != -MothLaunchVect) {
                        MothLaunchVect = LocalVectors[LocalRandomVectorIndex];
                        MothLaunchVect = MothLaunchVect.normalized;
                        Values[4].ParamValue = Timer + (UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue));
                        Values[5].ParamValue = Timer + (UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue));
                    }
                }
            }
        }
    }

    void FindAndAddItzyVects(ref List<Vector3> ArrVects, Collider FoundColl) {
        Vector3[] LocalHits = ItzyFoundCollDirsTurner(FoundColl.gameObject.transform);
        for (int i = 0; i < LocalHits.Length; i++) {
            ArrVects.Add(LocalHits[i]);
        }
    }

    /// <summary>
    /// Each hit collider contributes exactly two candidates: its transform's up and down axes.
    /// </summary>
    Vector3[] ItzyFoundCollDirsTurner(Transform Formax) {
        Vector3 UpDir = Formax.up;
        Vector3 DownDir = -Formax.up;
        return new Vector3[] { UpDir, DownDir };
    }

    /// <summary>
    /// Decoy sequence driven by CurrHideState. From Hidden with the idle clip playing, the enemy
    /// rises, then waits in DecoySet until Values[0] passes. It then hides, and ZompoAttackDelgator
    /// returns it to hiding. In any state, a player attack with a selected item sets off the decoy
    /// explosion and re-hides the Zompo.
    /// </summary>
    void ZompoDecoyM() {
        switch (CurrHideState) {
            case HideStates.Hidden:
                if (EnemyAnimator.IsPlaying(Anims[0].Text)) {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
                    EnemyAnimator.Play(Anims[4].Text);
                    CurrHideState = HideStates.RisingDecoy;
                }
                break;
            case HideStates.RisingDecoy:
                // ZompoDecoyRisingDelegate moves the decoy to DecoySet when the rise clip ends.
                EnemyAnimator.AnimationCompleted = ZompoDecoyRisingDelegate;
                break;
            case HideStates.DecoySet:
                if (Time.time > Values[0].ParamValue) {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
                    EnemyAnimator.Play(Anims[6].Text);
                    CurrHideState = HideStates.DecoyHide;
                }
                break;
            case HideStates.DecoyHide:
                EnemyAnimator.AnimationCompleted = ZompoAttackDelgator;
                break;
            case HideStates.DecoyUse:
                break;
        }
        //If hits, change
        Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
        if (PlayerMoverScr.IsAttacking && PlayerMoverScr.Fight_States == Explore_Movement.Fighting_States.Attacking) {
            if (PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None) {
                NewDecoyExplosionDoer();
                MakeHiddenZompoM();
            }
        }
    }

    void NewDecoyExplosionDoer() {
        // The activity check makes the explosion sounds play only when the explosion is newly
        // shown, not on every attacking call.
        if (!DecoyExplosion.activeInHierarchy) {
            DecoyExplosion.SetActive(true);
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[4].Clip);
            Trackington.Testtem(GetComponent<AudioSource>(), ChargeSound);
        }
        MakeHiddenZompoM();
    }

    /// <summary>
    /// The decoy stays up for a time drawn from the Values[9]..Values[10] range.
    /// </summary>
    void ZompoDecoyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
        EnemyAnimator.Play(Anims[5].Text);
        CurrHideState = HideStates.DecoySet;
    }

    /// <summary>
    /// Real rise: Hidden goes to Rising, and the rise clip's callback then moves it to Outside.
    /// Outside, a non-Hammer attack with a selected item starts normal prep, while one with no item
    /// selected starts quick prep. Otherwise the Zompo attacks on its own when the Values[0]
    /// deadline from ZompoRisingDelegate passes.
    /// </summary>
    void RisingZompoM() {
        switch (CurrHideState) {
            case HideStates.Hidden:
                if (EnemyAnimator.IsPlaying(Anims[0].Text)) {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
                    EnemyAnimator.Play(Anims[1].Text);
                    CurrHideState = HideStates.Rising;
                }
                break;
            case HideStates.Rising:
                EnemyAnimator.AnimationCompleted = ZompoRisingDelegate;
                break;
            case HideStates.Outside:
                Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
                if (PlayerMoverScr.IsAttacking && PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Hammer) {
                    if (PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None) {
                        MakeCombatZompoPrepM(true);
                    } else {
                        if (PlayerMoverScr.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Sword) {
                            MakeCombatZompoQuickPrepM(true);
                        }
                    }
                } else {
                    if (Time.time > Values[0].ParamValue) {
                        MakeCombatZompoPrepM(true);
                    }
                }
                break;
        }
    }

    void ZompoRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        Values[1].ParamValue = Time.time;
        // Time spent outside before attacking unprompted is drawn from the Values[12]..Values[13]
        // range.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
        EnemyAnimator.Play(Anims[2].Text);
        CurrHideState = HideStates.Outside;
    }

    /// <summary>
    /// Values[16] counts decoy rises and Values[15] caps them; once the cap is reached, every rise
    /// is a real one. Otherwise a decoy is chosen with about Values[2] percent chance. With
    /// Values[2]=25, the threshold is 2500, and the integer roll 0..9999 passes for 2501 of 10000
    /// values.
    /// </summary>
    void HiddenZompoM() {
        if (Time.time > Values[0].ParamValue) {
            if (Values[16].ParamValue >= Values[15].ParamValue) {
                MakeZompoRiseM();
                Values[16].ParamValue = Values[16].ParamValue + 0;
            } else {
                if (UnityEngine.Random.Range(0, 10000) <= (100 * Mathf.RoundToInt(Values[2].ParamValue))) {
                    MakeZompoDecoyRiseM();
                    Values[16].ParamValue = Values[16].ParamValue + 1;
                } else {
                    MakeZompoRiseM();
                    Values[16].ParamValue = Values[16].ParamValue + 0;
                }
            }
        }
    }

    /// <summary>
    /// OtherAttacking here marks the decoy path, whose hide states ZompoDecoyM steps through;
    /// MovingOut in MakeZompoRiseM marks a real rise.
    /// </summary>
    void MakeZompoDecoyRiseM() {
        CurrHideState = HideStates.Hidden;
        CurrCombatState = CombatStates.OtherAttacking;
    }

    void MakeZompoRiseM() {
        CurrHideState = HideStates.Hidden;
        CurrCombatState = CombatStates.MovingOut;
    }

    void ZompoAttackingM() {
        if (AttackLimiter == 0) {
            int CurrFrame = EnemyAnimator.CurrentFrame;
            // Damage applies only between animation frames round(Values[6]) and round(Values[7]).
            // It only lands if the player is Ducking or Grounded, and the latch limits it to once
            // per attack.
            if (CurrFrame >= (Mathf.RoundToInt(Values[6].ParamValue)) && CurrFrame <= (Mathf.RoundToInt(Values[7].ParamValue))) {
                Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
                if (PlayerMoverScr.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || PlayerMoverScr.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded) {
                    Trackington.CheckIfWasTryingToParryUnParryableM(Player.GetComponent<Explore_Movement>());
                    // The player loses round(Values[8]) health. The Damaged state and Hurting
                    // fight state are set only if the player is not already Damaged.
                    Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().CurrentHealth - (Mathf.RoundToInt(Values[8].ParamValue));
                    if (PlayerMoverScr.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
                        PlayerMoverScr.Fight_States = Explore_Movement.Fighting_States.Hurting;
                        PlayerMoverScr.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                    }
                    AttackLimiter = 1;
                }
            }
        }
        EnemyAnimator.AnimationCompleted = ZompoAttackDelgator;
    }

    void ZompoAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        // A latch still at 0 when the clip ends means the attack missed, so the miss handler
        // receives Values[14].
        if (AttackLimiter == 0) {
            AttackMissPlayerStaminaRegenM(Values[14].ParamValue);
        }
        transform.position = CombatStartPos;
        MakeHiddenZompoM();
    }

    /// <summary>
    /// Return to hiding: the Zompo snaps back to its combat start point, its collider becomes
    /// solid, and it waits Values[4]..Values[5] seconds on the Values[0] deadline that HiddenZompoM
    /// checks.
    /// </summary>
    void MakeHiddenZompoM() {
        transform.position = CombatStartPos;
        GetComponent<Collider>().isTrigger = false;
        CurrHideState = HideStates.Hidden;
        EnemyAnimator.Play(Anims[0].Text);
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        CurrCombatState = CombatStates.Responding;
    }

    void ZompoHintingM() {
        // The Hiding state guards the sound so it plays once per hint after frame
        // round(Values[3]).
        if (EnemyAnimator.CurrentFrame >= (Mathf.RoundToInt(Values[3].ParamValue)) && CurrHideState != HideStates.Hiding) {
            Trackington.Testtem(GetComponent<AudioSource>(), Sounds[0].Clip);
            CurrHideState = HideStates.Hiding;
        }
        EnemyAnimator.AnimationCompleted = ZompoHintDelgator;
    }

    void ZompoHintDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        GetComponent<Collider>().isTrigger = true;
        CurrHideState = HideStates.Hidden;
        // The Zompo is placed at the player's starting x and z, at its own start height. Its z is
        // 0.0001 smaller than the player's.
        transform.position = new Vector3(PlayerStartCombatPos.x, CombatStartPos.y, PlayerStartCombatPos.z - 0.0001f);
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[3].Clip);
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[10].Text);
        } else {
            EnemyAnimator.Play(Anims[9].Text);
        }
        // Reopening the latch lets ZompoAttackingM land one hit.
        AttackLimiter = 0;
        BlowParticles.GetComponent<ParticleSystem>().Play();
        CurrCombatState = CombatStates.Attacking;
    }

    void ZompoPreppingM() {
        if (Time.time > Values[0].ParamValue) {
            Trackington.Testtem(GetComponent<AudioSource>(), Sounds[2].Clip);
            EnemyAnimator.Play(Anims[8].Text);
            CurrCombatState = CombatStates.Hinting;
        } else { //Cancels it
            Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
            if (PlayerMoverScr.IsAttacking) {
                if (PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.None) {
                    EnemyAnimator.Play(Anims[8].Text);
                    CurrCombatState = CombatStates.Hinting;
                } else {
                    if (PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword) {
                        EnemyAnimator.Play(Anims[13].Text);
                        CurrCombatState = CombatStates.Hinting;
                    }
                }
            } else {
                EnemyAnimator.Play(Anims[2].Text);
            }
        }
    }

    void ZompoHurtingM() {
        EnemyAnimator.Play(Anims[11].Text);
        HurtingRecoveryM();
    }

    void MakeCombatZompoPrepM(bool Resetter) {
        GetComponent<Collider>().isTrigger = false;
        EnemyAnimator.Play(Anims[2].Text);
        if (Resetter) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// Random.Range(0, 0) uses the integer overload and returns 0, so the deadline is the current
    /// time and the next prep check hints at once.
    /// </summary>
    void MakeCombatZompoQuickPrepM(bool Resetter) {
        GetComponent<Collider>().isTrigger = false;
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
        EnemyAnimator.Play(Anims[13].Text);
        if (Resetter) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(0, 0);
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Prepping;

    }

    /// <summary>
    /// Mirrors the rise in RisingZompoM without sounds and keeps the collider a trigger. Once
    /// Outside, only a player attack with no item or with a Sword changes it, going straight to
    /// Hinting and skipping Prepping.
    /// </summary>
    void FriendlyZompoM() {
        GetComponent<Collider>().isTrigger = true;
        switch (CurrHideState) {
            case HideStates.Hidden:
                if (EnemyAnimator.IsPlaying(Anims[0].Text)) {
                    EnemyAnimator.Play(Anims[1].Text);
                    CurrHideState = HideStates.Rising;
                }
                break;
            case HideStates.Rising:
                EnemyAnimator.AnimationCompleted = ZompoRisingDelegate;
                break;
            case HideStates.Outside:
                Explore_Movement PlayerMoverScr = Player.GetComponent<Explore_Movement>();
                if (PlayerMoverScr.IsAttacking) {
                    if (PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.None) {
                        EnemyAnimator.Play(Anims[8].Text);
                        CurrCombatState = CombatStates.Hinting;
                    } else {
                        if (PlayerMoverScr.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword) {
                            EnemyAnimator.Play(Anims[13].Text);
                            CurrCombatState = CombatStates.Hinting;
                        }
                    }
                }
                break;
        }
    }
}
