/*
 * Runs the combat phases of the Volcarilla, Monkan and ElDuro enemies as timed states. Setup
 * methods play an animation, set a target and write a phase window into Values[1] (start) and
 * Values[0] (end), then set CurrCombatState and often PreCombatState. Per-state methods compare
 * Values[2] with Values[0] and hand off once the window has passed. All Monkan motion runs through
 * MonkanJumpingM, which moves from StartAttackPos toward TargetVector and returns true on arrival.
 * CombatStartPos and Values[4] anchor the ground spot beside the player, AttackLimiter allows one
 * attack per jump, and Charging with Values[17], Values[18] and Values[19] drives robbing,
 * counting and leaving.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Enters the Volcarilla prep phase. The rage helper and particles are switched on only while
    /// the particles are inactive, so repeated calls do not re-enable them. Coming from Friendly,
    /// it goes straight into the rage reaction and passes the current Values[5] fraction as the
    /// feed amount; that path ends in Tired rather than Prepping.
    /// </summary>
    void MakeCombatVolcarillaPrepM(bool Resetter)
    {
        CurrCombatState = CombatStates.Prepping;

        if (!BlowParticles.activeInHierarchy)
        {
            GetComponent<VolcarillaRageHelperScr>().enabled = true;
            BlowParticles.SetActive(true);
        }

        if (PreCombatState == CombatStates.Friendly)
        {
            MakeVolcarillaPissedM(Values[5].ParamValue);
        }
        else
        {
            if (Resetter)
            {
                // The new window starts at the Values[2] reading and lasts a random time between
                // AttackTimes[0] and AttackTimes[1]. For example, Values[2]=20 with times 2 and 4
                // gives an end between 22 and 24.
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);
            }
            CurrCombatState = CombatStates.Prepping;
        }
    }
    /// <summary>
    /// Plays Sounds[0] and the side-matching animation, has the rage helper spawn a chunk sized by
    /// Val, and leaves the state at Tired.
    /// </summary>
    void MakeVolcarillaPissedM(float Val)
    {
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
        if (PlayerLeft) { EnemyAnimator.Play(Anims[8].Text); }
        else { EnemyAnimator.Play(Anims[9].Text); }

        VolcarillaRageFeedingM(Val);

        CurrCombatState = CombatStates.Tired;
    }
    void VolcarillaRageFeedingM(float FeedVal)
    {
        GetComponent<VolcarillaRageHelperScr>().SpawnChunkM(FeedVal);
    }

    /// <summary>
    /// Climbs diagonally away from the player at Values[28] units per second. PlayerLeft puts the
    /// enemy on the +x side of the player (see CombatPos in MakeCombatMonkanPrepM), so that case
    /// heads toward +x.
    /// </summary>
    void MonkanLeavingM()
    {
        if (PlayerLeft) { transform.Translate(new Vector3(1, 1, 0) * Values[28].ParamValue * Time.deltaTime); }
        else { transform.Translate(new Vector3(-1, 1, 0) * Values[28].ParamValue * Time.deltaTime); }

        // The distance is measured in 3D, so the vertical climb also counts toward Values[29].
        // Passing it returns the player to Exploring and hands this object back to ObjectPool.
        if (Vector3.Distance(transform.position, Player.transform.position) > Values[29].ParamValue)
        {
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            ObjectPool.Recycle<EnemyHealthPointsScript>(this);
        }
    }

    /// <summary>
    /// Plays the stunned animation until the window passes. Then it opens a new window of
    /// Values[27] minus Values[26] and re-anchors the ground position if none was set or the fight
    /// began from Friendly. A Friendly start goes to a full prep; any other start resumes the state
    /// saved in PreCombatState.
    /// </summary>
    void StunnedMonkanM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + (Values[27].ParamValue - Values[26].ParamValue);
            StartAttackPos = transform.position;

            if (!SettedPlayerStartPos|| PreCombatState== CombatStates.Friendly)
            {
                CombatStartPos = transform.position;
                Values[4].ParamValue = Vector3.Distance(CombatStartPos, new Vector3(Player.transform.position.x, CombatStartPos.y, CombatStartPos.z));
                Charging = false;
                BeatableGhost = false;
                SettedPlayerStartPos = true;
            }

            if (PreCombatState == CombatStates.Friendly)
            {
                MakeCombatMonkanPrepM(true);
            }
            else
            {
                CurrCombatState = PreCombatState;
            }
        }
        else
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[22].Text); }
            else { EnemyAnimator.Play(Anims[23].Text); }
        }
    }
    /// <summary>
    /// Loops Sounds[3] on the enemy's own AudioSource until the downed window passes. It then stops
    /// that source before prepping, so the loop does not carry into the next phase.
    /// </summary>
    void DownedMonkanM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            MakeCombatMonkanPrepM(true);
        }
        else
        {
            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
        }
    }

    /// <summary>
    /// When the counting window ends, rolls a new jump budget into Values[19] from the
    /// Values[20]..Values[21] range before jumping. MakeCombatMonkanPrepM spends that budget one
    /// prep at a time.
    /// </summary>
    void MonkanCountingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[19].ParamValue = Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            MakeMonkanJumpM();
        }
    }
    /// <summary>
    /// Animation-completed callback form of the same hand-off. It jumps without rolling a new
    /// Values[19].
    /// </summary>
    void MonkanCountingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeMonkanJumpM();
    }

    /// <summary>
    /// While the player is in OtherFigthing and CoveredInShit, this loops Sounds[4]. Each time the
    /// window passes with money left, it moves a random rounded amount from Values[15]..Values[16]
    /// into the stolen total Values[17]. Once the player leaves that state, it rolls a jump budget,
    /// stops the loop and retreat-jumps.
    /// </summary>
    void MonkanRobbingM()
    {
        Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();
        if (Rambo.Fight_States == Explore_Movement.Fighting_States.OtherFigthing && Rambo.CurrOtherCombatState == Explore_Movement.OtherCombatStates.CoveredInShit)
        {
            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);

            PlayerPurseScript Slender = Player.GetComponent<PlayerPurseScript>();
            // With an empty purse, or before the deadline, only the looping sound runs. Robbing
            // therefore lasts until the player's state changes.
            if (Slender.PlayerMoney > 0)
            {
                if (Values[2].ParamValue > Values[0].ParamValue)
                {
                    int PurseStealage = Mathf.RoundToInt(Random.Range(Values[15].ParamValue, Values[16].ParamValue));

                    // The take is capped at what the player holds. For example, a purse of 7 and a
                    // roll of 10 adds 7 to Values[17] and leaves the purse at 0.
                    if (Slender.PlayerMoney >= PurseStealage)
                    {
                        Slender.PlayerMoney -= PurseStealage;
                        Values[17].ParamValue += PurseStealage;
                    }
                    else
                    {
                        Values[17].ParamValue += Slender.PlayerMoney;
                        Slender.PlayerMoney = 0;
                    }

                    // The next grab is measured from the Values[2] reading, not from the old
                    // deadline, and lands Values[13]..Values[14] later.
                    Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);

                    return;
                }
            }
        }
        else
        {
            Values[19].ParamValue = Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            MakeMonkanRetreatJumpM();
        }
    }

    /// <summary>
    /// Runs each update during the crossing jump. On arrival, AttackLimiter 0 means the attack for
    /// this jump is still due; 1 means it is spent or was never rolled, so the enemy falls.
    /// </summary>
    void MonkanSwitchJumpingM()
    {
        if (MonkanJumpingM())
        {
            if (AttackLimiter == 0)
            {
                MonkanMakeSwitchAttackM();
            }
            else
            {
                MonkanSwitchFallMakerM();
            }
        }
    }

    /// <summary>
    /// Sets up the crossing fall. The target is Values[4] from the player on the side opposite to
    /// CombatPos, so the enemy lands on the other side, and the rotation left by the tilted attack
    /// is cleared. The window lasts Values[10] plus Values[40]. SecondMoveIn makes MonkanJumpingM
    /// move x first and y last.
    /// </summary>
    void MonkanSwitchFallMakerM()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);

        if (PlayerLeft)
        {
            TargetVector = new Vector3(Player.transform.position.x - Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
        }
        else
        {
            TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
        }

        StartAttackPos = transform.position;
        // The animation indices are mirrored against the straight fall (Anims[5] here for
        // PlayerLeft, Anims[4] there) to match the side swap.
        if (PlayerLeft) { EnemyAnimator.Play(Anims[5].Text); }
        else { EnemyAnimator.Play(Anims[4].Text); }

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + (Values[10].ParamValue + Values[40].ParamValue);
        PreCombatState = CombatStates.SecondMoveIn;
        CurrCombatState = CombatStates.SecondMoveIn;
    }

    /// <summary>
    /// Attacks only while the stolen total in Values[17] is zero or less; otherwise it skips the
    /// attack and falls at once. The body is tilted by +45 or -45 degrees depending on PlayerLeft
    /// while the attack animation plays.
    /// </summary>
    void MonkanMakeSwitchAttackM()
    {
        if (Values[17].ParamValue <= 0)
        {

            if (PlayerLeft)
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
                EnemyAnimator.Play(Attacks[0].AttackAnimLeft);
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
                EnemyAnimator.Play(Attacks[0].AttackAnimRight);
            }

            CurrCombatState = CombatStates.Attacking;
        }
        else
        {
            MonkanSwitchFallMakerM();
        }
    }

    /// <summary>
    /// Spawns one projectile when the attack animation reaches AnimDamageFrame, then sets
    /// AttackLimiter to 1. Later updates then skip the spawn and only register the completion
    /// callback. MovingOut and OtherAttacking lead to the straight fall; other states lead to the
    /// crossing fall.
    /// </summary>
    void MonkanSwitchAttackingM()
    {
        if (AttackLimiter == 0)
        {
            if (EnemyAnimator.CurrentFrame >= (Attacks[0].AnimDamageFrame))
            {
                Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();
                Vector3 ProjectileSpawn = Vector3.zero;

                // The offset is built in the enemy's own axes, which the attack rotation tilts:
                // Values[6] along transform.right (negated for PlayerLeft) and Values[7] down
                // along -transform.up.
                if (PlayerLeft)
                {
                    ProjectileSpawn -= transform.right * Values[6].ParamValue;
                    ProjectileSpawn += -transform.up * Values[7].ParamValue;
                }
                else
                {
                    ProjectileSpawn = transform.right * Values[6].ParamValue;
                    ProjectileSpawn += -transform.up * Values[7].ParamValue;
                }
                // Moves the spawn point 0.0001 lower in z than the computed offset.
                ProjectileSpawn = new Vector3(ProjectileSpawn.x, ProjectileSpawn.y, ProjectileSpawn.z - 0.0001f);

                // A secondary projectile is spawned when the player is Fallen in OtherFigthing and
                // the stolen total is zero or less.
                if (Rambo.Fight_States == Explore_Movement.Fighting_States.OtherFigthing && Rambo.CurrOtherCombatState == Explore_Movement.OtherCombatStates.Fallen && Values[17].ParamValue <= 0)
                {
                    ObjectPool.Spawn(SecondaryProjectileFab, transform.position + ProjectileSpawn);
                }
                else if (PreCombatState == CombatStates.MovingOut)
                {
                    // Values[8] acts as a percentage. The roll over 0..100000 passes when it is at
                    // most 1000 times Values[8], so Values[8]=25 gives a threshold of 25000, about
                    // a one-in-four chance of the primary projectile. A failed roll falls back to
                    // the stolen-total check.
                    if (Random.Range(0f, 100000f) <= 1000 * Values[8].ParamValue)
                    {
                        ObjectPool.Spawn(ProjectilePrefab, transform.position + ProjectileSpawn);
                    }
                    else
                    {
                        if (Values[17].ParamValue <= 0)
                        {
                            ObjectPool.Spawn(SecondaryProjectileFab, transform.position + ProjectileSpawn);
                        }
                        else
                        {
                            ObjectPool.Spawn(ProjectilePrefab, transform.position + ProjectileSpawn);
                        }
                    }
                }
                else
                {
                    // Outside MovingOut the choice depends only on the stolen total: secondary at
                    // zero or less, primary otherwise.
                    if (Values[17].ParamValue <= 0)
                    {
                        ObjectPool.Spawn(SecondaryProjectileFab, transform.position + ProjectileSpawn);
                    }
                    else
                    {
                        ObjectPool.Spawn(ProjectilePrefab, transform.position + ProjectileSpawn);
                    }

                }

                AttackLimiter = 1;
            }
        }
        else
        {
            // The callback is reassigned on every update after the spawn. Assigning replaces any
            // earlier callback rather than adding another one.
            if (PreCombatState == CombatStates.MovingOut || PreCombatState == CombatStates.OtherAttacking)
            {
                EnemyAnimator.AnimationCompleted = MonkanStraightDelgator;
            }
            else
            {
                EnemyAnimator.AnimationCompleted = MonkanSwitchDelgator;
            }

           
        }
    }
    /// <summary>
    /// Matches the tk2d AnimationCompleted signature and ignores both arguments.
    /// </summary>
    void MonkanSwitchDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MonkanSwitchFallMakerM();
    }


    /// <summary>
    /// Straight-up counterpart of the attack handler. It uses the same AttackLimiter latch at
    /// AnimDamageFrame, after which the animation's completion leads to MonkanStraightFallMakerM.
    /// </summary>
    void MonkanStraightUpAttackingM()
    {
        if (AttackLimiter == 0)
        {
            if (EnemyAnimator.CurrentFrame >= (Attacks[0].AnimDamageFrame))
            {
                Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();
                Vector3 ProjectileSpawn = Vector3.zero;

                if (PlayerLeft)
                {
                    ProjectileSpawn -= transform.right * Values[6].ParamValue;
                    ProjectileSpawn += -transform.up * Values[7].ParamValue;
                }
                else
                {
                    ProjectileSpawn = transform.right * Values[6].ParamValue;
                    ProjectileSpawn += -transform.up * Values[7].ParamValue;
                }
                ProjectileSpawn = new Vector3(ProjectileSpawn.x, ProjectileSpawn.y, ProjectileSpawn.z - 0.0001f);
                if (Rambo.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
                {
                    Random.Range(0f, 100000f);
                }

                AttackLimiter = 1;
            }
        }
        else
        {
            EnemyAnimator.AnimationCompleted = MonkanStraightDelgator;
        }
    }

    void MonkanStraightDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MonkanStraightFallMakerM();
    }

    /// <summary>
    /// On arrival after a fall, plays Sounds[2] and reruns the full prep, which snaps the enemy
    /// back onto the ground line beside the player.
    /// </summary>
    void MonkanStraightUpFallingM()
    {
        if (MonkanJumpingM())
        {
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
            MakeCombatMonkanPrepM(true);
        }
    }

    /// <summary>
    /// Entry point for being knocked out of the air. Values[27] saves how much of the interrupted
    /// window remained; a deadline of 12 at reading 11.4 saves 0.6. PreCombatState records the
    /// interrupted state so MonkanAirHittedM can choose the fall timing, and Chibi=false marks that
    /// the Hinting pause has not ended yet.
    /// </summary>
    public void MakeMonkanFallM()
    {
        Chibi = false;
        if (PlayerLeft) { EnemyAnimator.Play(Anims[14].Text); }
        else { EnemyAnimator.Play(Anims[15].Text); }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
        StartAttackPos = transform.position;
        // The ground spot is Values[4] from the player on the CombatPos side, at CombatStartPos.y,
        // keeping the current z.
        TargetVector = new Vector3(Player.transform.position.x + (Values[4].ParamValue * (PlayerLeft ? 1 : -1)), CombatStartPos.y, transform.position.z);
        Values[27].ParamValue = Values[0].ParamValue - Values[2].ParamValue;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[30].ParamValue, Values[31].ParamValue);
        PreCombatState = CurrCombatState;
        CurrCombatState = CombatStates.Hinting;

    }

    /// <summary>
    /// While Chibi is false, waits for the Hinting window to pass. It then sizes a fall window from
    /// the saved remainder and the interrupted state, and switches PreCombatState to OtherAttacking
    /// so MonkanJumpingM moves in a straight line from the hit point to the ground. Once Chibi is
    /// true, each update moves the enemy and, on arrival, puts it down.
    /// </summary>
    void MonkanAirHittedM()
    {
        if (Chibi)
        {
            if (MonkanJumpingM()) { MakeDownedMonkanM(); }
        }
        else
        {
            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                switch (PreCombatState)
                {
                    case CombatStates.MovingIn:
                        Values[1].ParamValue = Values[2].ParamValue;
                        // Interrupted while falling in: the fall gets only the time that was left,
                        // so the landing comes when it would have anyway.
                        Values[0].ParamValue = Values[1].ParamValue + (Values[27].ParamValue);
                        break;
                    case CombatStates.MovingOut:
                        Values[1].ParamValue = Values[2].ParamValue;
                        // Interrupted while rising: the fall lasts Values[10] minus the remainder,
                        // or Values[9] minus it when that would be zero or less. For example,
                        // Values[10]=1.5 with 0.5 left gives a 1.0 window.
                        if (Values[10].ParamValue - Values[27].ParamValue <= 0)
                        {
                            Values[0].ParamValue = Values[1].ParamValue + (Values[9].ParamValue - Values[27].ParamValue);
                        }
                        else
                        {
                            Values[0].ParamValue = Values[1].ParamValue + (Values[10].ParamValue - Values[27].ParamValue);
                        }
                        break;
                    case CombatStates.Attacking:
                        Values[1].ParamValue = Values[2].ParamValue;
                        Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
                        break;
                }
                // For any other interrupted state no case matches, so Values[0] stays at the
                // already-passed Hinting deadline. The first movement call then reads progress 1
                // and the enemy goes down at once.
                PreCombatState = CombatStates.OtherAttacking;
                Chibi = true;
            }
        }
    }
    /// <summary>
    /// Lands flat: clears the rotation, plays the downed animation and waits a random
    /// Values[24]..Values[25] in SecondaryIdle.
    /// </summary>
    void MakeDownedMonkanM()
    {
        TargetVector = new Vector3(Player.transform.position.x + (Values[4].ParamValue * (PlayerLeft ? 1 : -1)), CombatStartPos.y, transform.position.z);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        if (PlayerLeft) { EnemyAnimator.Play(Anims[16].Text); }
        else { EnemyAnimator.Play(Anims[17].Text); }
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[24].ParamValue, Values[25].ParamValue);
        PreCombatState = CombatStates.SecondaryIdle;
        CurrCombatState = CombatStates.SecondaryIdle;
    }

    /// <summary>
    /// Same arrival decision as the crossing jump: AttackLimiter 0 attacks, 1 falls back on the
    /// same side.
    /// </summary>
    void MonkanStraightUpJumpingM()
    {
        if (MonkanJumpingM())
        {
            if (AttackLimiter == 0)
            {
                MonkanMakeStraightAttackM();
            }
            else
            {
                MonkanStraightFallMakerM();
            }
        }

    }

    /// <summary>
    /// The straight fall targets Values[4] from the player on the same side as CombatPos and lasts
    /// Values[10]. MovingIn makes MonkanJumpingM change only y.
    /// </summary>
    void MonkanStraightFallMakerM()
    {
        if (PlayerLeft)
        {
            TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
        }
        else
        {
            TargetVector = new Vector3(Player.transform.position.x - Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
        }

        StartAttackPos = transform.position;
        if (PlayerLeft) { EnemyAnimator.Play(Anims[4].Text); }
        else { EnemyAnimator.Play(Anims[5].Text); }

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
        PreCombatState = CombatStates.MovingIn;
        CurrCombatState = CombatStates.MovingIn;

    }
    /// <summary>
    /// Unlike the crossing attack, this one has no tilt and no stolen-total check.
    /// </summary>
    void MonkanMakeStraightAttackM()
    {
        if (PlayerLeft) { EnemyAnimator.Play(Attacks[0].AttackAnimLeft); }
        else { EnemyAnimator.Play(Attacks[0].AttackAnimRight); }
        CurrCombatState = CombatStates.Attacking;
    }


    /// <summary>
    /// Shared movement step. It writes progress fractions for the current window into Values[32],
    /// Values[34] and Values[5], shaped by PreCombatState; InverseLerp clamps each to 0..1. It then
    /// moves the transform and returns true, re-enabling the collider, once Values[5] reaches 1.
    /// </summary>
    bool MonkanJumpingM()
    {
        bool Skipper = false;
        if (PreCombatState == CombatStates.MovingOut)
        {
            // MovingOut stretches the motion past the window by the fraction Values[33]. With
            // Values[1]=10, Values[0]=12 and Values[33]=0.5, Values[32] runs from 10 to 12,
            // Values[34] from 12 to 13 and Values[5] from 10 to 13, so arrival comes at 13.
            float MiniValor = Values[0].ParamValue - Values[1].ParamValue;
            Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Values[34].ParamValue = Mathf.InverseLerp(Values[0].ParamValue, Values[0].ParamValue + (MiniValor * Values[33].ParamValue), Values[2].ParamValue);
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue + (MiniValor * Values[33].ParamValue), Values[2].ParamValue);
        }
        else if (PreCombatState == CombatStates.SecondMoveOut)
        {
            // Values[36] offsets the two axes: Values[32] starts Values[36] late and Values[34]
            // finishes Values[36] early. With a window of 0..1 and Values[36]=0.3, at reading 0.3
            // Values[32] is 0 while Values[34] is about 0.43.
            Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue + Values[36].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Values[34].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue - Values[36].ParamValue, Values[2].ParamValue);
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }
        else if (PreCombatState == CombatStates.SecondMoveIn)
        {
            // Same split using Values[41]; below, the axes are swapped so that x leads and y
            // trails on the way in.
            Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue + Values[41].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Values[34].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue - Values[41].ParamValue, Values[2].ParamValue);
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }
        else
        {
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }


        if (Values[5].ParamValue >= 1)
        {
            if (GetComponent<Collider>().enabled == false)
            {
                GetComponent<Collider>().enabled = true;
            }
            Skipper = true;
        }
        else
        {
            Vector3 LerpMaker = transform.position;
            if (PreCombatState == CombatStates.MovingOut)
            {
                // While Values[32] is at most 1 minus Values[33] (until reading 11 in the
                // example), only y moves, reaching halfway up. Past that point the enemy closes 2%
                // of the remaining distance per call until Values[5] reaches 1.
                if (Values[32].ParamValue <= 1 - Values[33].ParamValue)
                {
                    LampBounds = false;
                    LerpMaker = new Vector3(LerpMaker.x, Mathf.Lerp(StartAttackPos.y, TargetVector.y, Values[32].ParamValue), TargetVector.z);
                }
                else
                {
                    // LampBounds makes the snapshot into StartAttackPos happen once per entry into
                    // the easing part; the rising branch clears it again.
                    if (LampBounds == false)
                    {
                        StartAttackPos = LerpMaker;
                        LampBounds = true;
                    }
                    LerpMaker = Vector3.Lerp(LerpMaker, TargetVector, 0.02f);
                }
            }
            else if (PreCombatState == CombatStates.OtherAttacking)
            {
                // Straight lerp on all axes. It is used by the retreat jump and by the fall after
                // an air hit.
                LerpMaker = Vector3.Lerp(StartAttackPos, TargetVector, Values[5].ParamValue);
            }
            else if (PreCombatState == CombatStates.MovingIn)
            {
                // Falling in: x stays, z snaps to the target, and y follows the overall fraction.
                LerpMaker = new Vector3(LerpMaker.x, Mathf.Lerp(StartAttackPos.y, TargetVector.y, Values[5].ParamValue), TargetVector.z);
            }
            else if (PreCombatState == CombatStates.SecondMoveIn)
            {
                // SmoothStep eases in and out. Here x follows the early-finishing Values[34] and y
                // the late-starting Values[32], so the enemy crosses horizontally before dropping.
                LerpMaker = new Vector3(
                Mathf.SmoothStep(StartAttackPos.x, TargetVector.x, Values[34].ParamValue),
                Mathf.SmoothStep(StartAttackPos.y, TargetVector.y, Values[32].ParamValue),
                     Mathf.Lerp(StartAttackPos.z, TargetVector.z, Values[5].ParamValue));
            }
            else
            {
                // For SecondMoveOut and any other unlisted state, y follows the early-finishing
                // Values[34] and x the late-starting Values[32], so the enemy rises before moving
                // over. In the last Values[38] of the window it instead closes Values[38] of the
                // remaining distance per call.
                if (Values[5].ParamValue <= 1 - Values[38].ParamValue)
                {
                    LerpMaker = new Vector3(
                      Mathf.SmoothStep(StartAttackPos.x, TargetVector.x, Values[32].ParamValue),
                      Mathf.SmoothStep(StartAttackPos.y, TargetVector.y, Values[34].ParamValue),
                           Mathf.Lerp(StartAttackPos.z, TargetVector.z, Values[5].ParamValue));
                }
                else
                {
                    LerpMaker = Vector3.Lerp(LerpMaker, TargetVector, Values[38].ParamValue);
                }
            }
            transform.position = LerpMaker;
        }
        return Skipper;
    }



    /// <summary>
    /// With Charging set, it only waits for the window to pass before jumping. Otherwise, a player
    /// in OtherFigthing and CoveredInShit starts robbing if BeatableGhost is set, or keeps idling
    /// regardless of the deadline. Any other player state jumps once the window passes.
    /// </summary>
    void MonkanPreppingM()
    {
        Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();
        if (Charging)
        {

            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                MakeMonkanJumpM();
            }
            else
            {
                if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
                else { EnemyAnimator.Play(Anims[0].Text); }
            }

        }
        else
        {
            if (Rambo.Fight_States == Explore_Movement.Fighting_States.OtherFigthing && Rambo.CurrOtherCombatState == Explore_Movement.OtherCombatStates.CoveredInShit)
            {
                if (BeatableGhost)
                {
                    MakeMonkeyRobbingM();
                }
                else
                {
                    if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
                    else { EnemyAnimator.Play(Anims[0].Text); }
                }
            }
            else
            {
                if (Values[2].ParamValue > Values[0].ParamValue)
                {
                    MakeMonkanJumpM();
                }
                else
                {
                    if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
                    else { EnemyAnimator.Play(Anims[0].Text); }
                }


            }
        }
    }

    /// <summary>
    /// Starts robbing. The collider becomes a disabled trigger and the rigidbody stops. Values[0]=0
    /// lets the first grab come as soon as Values[2] is positive, and Charging routes later preps
    /// through the jump budget. The enemy is placed Values[12] from the player, on the ground line,
    /// 0.005 below the player in z.
    /// </summary>
    void MakeMonkeyRobbingM()
    {
        GetComponent<Collider>().isTrigger = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Collider>().enabled = false;
        Values[0].ParamValue = 0;
        Charging = true;
        CurrCombatState = CombatStates.OtherAttacking;

        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[6].Text);
            transform.position = new Vector3(Player.transform.position.x + Values[12].ParamValue, CombatStartPos.y, Player.transform.position.z - 0.005f);
        }
        else
        {
            EnemyAnimator.Play(Anims[7].Text);
            transform.position = new Vector3(Player.transform.position.x - Values[12].ParamValue, CombatStartPos.y, Player.transform.position.z - 0.005f);
        }
    }

    /// <summary>
    /// Retreat jump out of robbing. OtherAttacking makes MonkanJumpingM move straight to a point
    /// Values[3] above the CombatPos ground spot, and later makes the attack completion use the
    /// straight fall. If the randomizer returns anything but 0 or 1, CurrCombatState stays Friendly
    /// and AttackLimiter is left unchanged.
    /// </summary>
    void MakeMonkanRetreatJumpM()
    {
        GetComponent<Collider>().isTrigger = true;

        int RandValor =Trackington.RandomizerMethod(2,0,20000);
        CombatStates Ganimedes = CombatStates.Friendly;
        switch (RandValor)
        { //Almost Equally distributed possibilities
            case 0:
                AttackLimiter = 0;
                Ganimedes = CombatStates.MovingOut;
                break;
            case 1:
                AttackLimiter = 1;
                Ganimedes = CombatStates.MovingOut;
                break;
               
        }



        StartAttackPos = transform.position;
        TargetVector = new Vector3(Player.transform.position.x + (Values[4].ParamValue * (PlayerLeft ? 1 : -1)), CombatStartPos.y + Values[3].ParamValue, transform.position.z);

        if (PlayerLeft) { EnemyAnimator.Play(Anims[2].Text); }
        else { EnemyAnimator.Play(Anims[3].Text); }

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
        PreCombatState = CombatStates.OtherAttacking;
        CurrCombatState = Ganimedes;
    }

    /// <summary>
    /// Starts a jump with six listed outcomes. Four give MovingOut and two give SecondMoveOut, and
    /// within each half AttackLimiter is 0 (attack due at the top) or 1 (no attack).
    /// </summary>
    void MakeMonkanJumpM()
    {
        GetComponent<Collider>().isTrigger = true;

        int RandValor = Trackington.RandomizerMethod(6, 0, 30000);
        Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();


        CombatStates Ganimedes = CombatStates.Friendly;
        switch (RandValor)
        { //Almost Equally distributed possibilities
            case 0:
                AttackLimiter = 0;
                Ganimedes = CombatStates.MovingOut;
                break;
            case 1:
                AttackLimiter = 1;
                Ganimedes = CombatStates.MovingOut;
                break;
            case 2:
                AttackLimiter = 0;
                Ganimedes = CombatStates.SecondMoveOut;
                break;
            case 3:
                AttackLimiter = 1;
                Ganimedes = CombatStates.SecondMoveOut;
                break;
            case 4:
                AttackLimiter = 0;
                Ganimedes = CombatStates.MovingOut;
                break;
            case 5:
                AttackLimiter = 1;
                Ganimedes = CombatStates.MovingOut;
                break;
        }



        StartAttackPos = transform.position;
        // SecondMoveOut aims over the player's x and takes Values[37] longer. MovingOut goes
        // straight up from the enemy's own x over Values[9]. Both peak Values[3] above the ground
        // line.
        if (Ganimedes == CombatStates.SecondMoveOut)
        {
            TargetVector = new Vector3(Player.transform.position.x, CombatStartPos.y + Values[3].ParamValue, transform.position.z);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + (Values[9].ParamValue + Values[37].ParamValue);
        }
        else
        {
            TargetVector = new Vector3(transform.position.x, CombatStartPos.y + Values[3].ParamValue, transform.position.z);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
        }


        if (PlayerLeft) { EnemyAnimator.Play(Anims[2].Text); }
        else { EnemyAnimator.Play(Anims[3].Text); }

        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
        PreCombatState = Ganimedes;
        CurrCombatState = Ganimedes;

    }

    /// <summary>
    /// Full prep reset. It clears the trigger flag and rotation left by jumps and attacks, and
    /// anchors CombatStartPos and Values[4] on first use or from Friendly. It then snaps the enemy
    /// Values[4] from the player, on the +x side when PlayerLeft. Under Charging it spends the
    /// Values[19] budget: Values[19]=2.4 allows three more preps (1.4, 0.4, -0.6) before counting
    /// or, when Values[18] is 0 or less, leaving.
    /// </summary>
    void MakeCombatMonkanPrepM(bool Resetter)
    {
        GetComponent<Collider>().isTrigger = false;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        if (!SettedPlayerStartPos|| PreCombatState == CombatStates.Friendly)
        {
            CombatStartPos = transform.position;
            // The player point is flattened onto the enemy's y and z, so Values[4] holds only the
            // horizontal gap.
            Values[4].ParamValue = Vector3.Distance(CombatStartPos, new Vector3(Player.transform.position.x, CombatStartPos.y, CombatStartPos.z));
            Charging = false;
            BeatableGhost = false;
            SettedPlayerStartPos = true;
        }

        // Called before PlayerLeft is read for CombatPos.
        LefterRighterDetectM();
        Vector3 CombatPos = new Vector3(Player.transform.position.x + (Values[4].ParamValue * (PlayerLeft ? 1 : -1)), CombatStartPos.y, CombatStartPos.z);

        transform.position = CombatPos;
        if (Charging)
        {

            if (Values[19].ParamValue <= 0)
            {
                if (Values[18].ParamValue <= 0)
                {
                    MakeMonkanLeaveM();
                }
                else
                {
                    MonkanMakeCountM();
                }
            }
            else
            {
                Values[19].ParamValue--;
                MakeMonkanPrepM(Resetter);
            }
        }
        else
        {
            MakeMonkanPrepM(Resetter);
        }

    }

    /// <summary>
    /// Plays the jump animation and Sounds[6], disables the collider, and switches the main
    /// camera's Character_Follow to OffsetBased before entering Responding.
    /// </summary>
    void MakeMonkanLeaveM()
    {
        if (PlayerLeft) { EnemyAnimator.Play(Anims[2].Text); }
        else { EnemyAnimator.Play(Anims[3].Text); }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[6].Clip);
        GetComponent<Collider>().enabled = false;

        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().CurrFightMode = Character_Follow.FightCameraModes.OffsetBased;

        CurrCombatState = CombatStates.Responding;
    }

    /// <summary>
    /// Picks the count animation from Values[18] before decrementing it. At 3 or more it plays
    /// Anims[8]/[9], from 2 up to 3 Anims[10]/[11], and below 2 Anims[12]/[13]; so 3 plays the
    /// first pair and leaves 2. It then waits Values[22]..Values[23] in Tired.
    /// </summary>
    void MonkanMakeCountM()
    {
        if (Values[18].ParamValue >= 3)
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[8].Text); }
            else { EnemyAnimator.Play(Anims[9].Text); }
        }
        else if (Values[18].ParamValue >= 2 && Values[18].ParamValue < 3)
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[10].Text); }
            else { EnemyAnimator.Play(Anims[11].Text); }
        }
        else if (Values[18].ParamValue < 2)
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[12].Text); }
            else { EnemyAnimator.Play(Anims[13].Text); }
        }
        Values[18].ParamValue--;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[22].ParamValue, Values[23].ParamValue);

        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[5].Clip);
        CurrCombatState = CombatStates.Tired;
    }

    /// <summary>
    /// AttackLimiter is cleared on every Friendly update. Only a player attack with the Attack HUD
    /// entry selected starts combat, with a fresh window.
    /// </summary>
    void MonkanFriendlyM()
    {
        AttackLimiter = 0;
        Explore_Movement Rambo = Player.GetComponent<Explore_Movement>();
        if (Rambo.IsAttacking && Rambo.Battle_HUD_Select == Explore_Movement.Battle_HUD_Objects.Attack)
        {
            MakeCombatMonkanPrepM(true);
        }
        else
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
            else { EnemyAnimator.Play(Anims[0].Text); }
        }
    }

    /// <summary>
    /// Stamps the window from Time.time, while the Volcarilla prep uses Values[2]. Without Resetter
    /// the old window is kept.
    /// </summary>
    void MakeMonkanPrepM(bool Resetter)
    {
        CurrCombatState = CombatStates.Prepping;
        if (Resetter)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);
        }
    }

    /// <summary>
    /// Only registers ElDuroShockwaveDelgator as the completion callback, so the next step happens
    /// when the current animation ends.
    /// </summary>
    void ElDuroUnflippingM()
    {
        EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
    }
    /// <summary>
    /// Keeps requesting the flipped idle animation through Trackington.MakeAnimPlay until the
    /// window passes. It then plays Anims[10]/[11] with Sounds[6] and moves to Responding.
    /// </summary>
    void ElDuroFlippedIdleM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[10].Text); }
            else { EnemyAnimator.Play(Anims[11].Text); }
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[6].Clip);
            CurrCombatState = CombatStates.Responding;
        }
        else
        {
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text); }
        }

    }

    /// <summary>
    /// Same callback pattern, handing off to ElDuroFallingDelgator when the current animation ends.
    /// </summary>
    void ElDuroFallingM()
    {
        EnemyAnimator.AnimationCompleted = ElDuroFallingDelgator;
    }
}
