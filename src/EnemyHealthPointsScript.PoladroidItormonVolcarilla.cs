/*
 * Runs the combat behaviour of three enemy kinds, Poladroid, Itormon and Volcarilla, as methods on
 * the shared enemy health component. The methods move between states by setting CurrCombatState.
 * Many of them wait until Values[2] passes a deadline in Values[0], then stamp Values[1] with that
 * reading, draw the next deadline from a random range and switch state. The meaning of each Values
 * slot depends on the enemy kind: Values[22], for example, is a curve sign in Poladroid flight but
 * a grace deadline in Itormon flashing. Damage reaches the player through
 * PlayerHeatlhScript.CurrentHealth and Explore_Movement's fight and battle states, with
 * AttackLimiter allowing one resolution per attack window. Volcarilla also keeps a rage meter in
 * Values[4] that is checked against the cap in Values[3], and it hands some transitions to tk2d
 * AnimationCompleted callbacks.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    #region RangerManagement

    /// <summary>
    /// Turns the Poladroid toward the player and picks a clip for the current state. Anims[0] plays
    /// for Friendly, Prepping, Attacking and MovingIn, Anims[1] for Hinting and OtherAttacking,
    /// Anims[3] for Hurting and Anims[4] for Stunned. Any other state leaves the clip already
    /// playing.
    /// </summary>
    void PoladroidAnimsManagerM()
    {
        // FlipX is true while the player is on the left; the checks mean it is written only when
        // it actually changes.
        if (PlayerLeft)
        {
            if (Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
        else
        {
            if (Spritter.FlipX == true)
            {
                Spritter.FlipX = false;
            }
        }


        switch (CurrCombatState)
        {
            case CombatStates.Friendly:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                }
                break;
            case CombatStates.Prepping:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                }
                break;
            case CombatStates.Hinting:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);

                }
                break;
            case CombatStates.Attacking:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);

                }
                break;
            case CombatStates.OtherAttacking:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
                }
                break;
            case CombatStates.MovingIn:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                }
                break;
            case CombatStates.Hurting:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
                }
                break;
            case CombatStates.Stunned:
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
                }
                break;
            default:
                break;


        }

    }
    /// <summary>
    /// Leaves the friendly state as soon as the player's Fight_States is anything other than
    /// Starting, Healing or the enum's default value. Otherwise it records the player's side in
    /// Values[7]: 1 for left and -1 for right. If neither side flag is set, Values[7] keeps its old
    /// value. PoladroidFlyingM may later invert that sign.
    /// </summary>
    void PoladroidFriendlyM()
    {
        Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();
        if (PlayScript.Fight_States != Explore_Movement.Fighting_States.Starting && PlayScript.Fight_States != default(Explore_Movement.Fighting_States) && PlayScript.Fight_States != Explore_Movement.Fighting_States.Healing)
        {
            CanTalk = false;

            // Passing true starts a fresh attack deadline rather than keeping an old one.
            MakeCombatPoladroidPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                Values[7].ParamValue = 1;
            }
            if (PlayerRight)
            {
                Values[7].ParamValue = -1;
            }
        }
    }


    /// <summary>
    /// Plays a side clip directly through EnemyAnimator.Play: Anims[1] when the player is on the
    /// left and Anims[0] when on the right. If both flags are true, the right-side clip is played
    /// last and wins. The state always becomes Prepping.
    /// </summary>
    public void MakeCombatPoladroidPrepM(bool Reset)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }

        // With Reset the deadline is measured from Time.time. For example, at 20 s with
        // AttackTimes of 1.5 and 3, Values[0] lands between 21.5 and 23. Without Reset the
        // existing deadline stands.
        if (Reset)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);
        }

        CurrCombatState = CombatStates.Prepping;
    }

    public void PoladroidLaserDetectedM()
    {

    }

    /// <summary>
    /// Hovers around a fixed anchor point. Each call refreshes Values[2] from Time.time. Once
    /// Values[17] has passed, it picks a new target, easing factor and curve sign; between
    /// retargets it bobs along a curve around the stored target.
    /// </summary>
    void PoladroidIdleFlyingM()
    {
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
            LefterRighterDetectM();

            if (PlayerLeft)
            {
                Spritter.FlipX = true;
            }
            else
            {
                Spritter.FlipX = false;
            }
            // Values[2] is written here; PoladroidFlyingM reads it without refreshing it.
            Values[2].ParamValue = Time.time;
            if (Values[2].ParamValue > Values[17].ParamValue)
            {
                AttackLimiter = 0;
                // Values[11] is the fraction of the remaining distance covered on each call, drawn
                // from the range Values[12] to Values[13].
                Values[11].ParamValue = Random.Range(Values[12].ParamValue, Values[13].ParamValue);

                TargetVector = Vector3.zero;
                TargetVector = Player.transform.position;
                // Only the player's z survives here; x and y come from Values[25] and Values[24],
                // so the idle hover is anchored to a fixed point rather than to the player.
                TargetVector = new Vector3(Values[25].ParamValue, Values[24].ParamValue, TargetVector.z);

                // The jitter is a quarter of the flying ranges. For example, Values[8] = 0.4 gives
                // an x offset within ±0.1. TargetVector2 keeps the jittered point as the base for
                // the curve.
                TargetVector += new Vector3(Random.Range(-Values[8].ParamValue, Values[8].ParamValue) * 0.25f, Random.Range(-Values[9].ParamValue, Values[9].ParamValue) * 0.25f, 0.0002f);
                TargetVector2 = TargetVector;

                // Only results 0 and 1 set the curve sign in Values[22] to +1 or -1; any other
                // result keeps the previous sign.
                int CurveRand = Trackington.RandomizerMethod(2, 0, 40000, 0);
                switch (CurveRand)
                {
                    case 0:
                        {
                            Values[22].ParamValue = 1;
                        }
                        break;
                    case 1:
                        {
                            Values[22].ParamValue = -1;
                        }
                        break;
                    default:
                        break;
                }
                // Schedules the next retarget after a random delay between Values[3] and
                // Values[4].
                Values[17].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            }
            else
            {
                Vector3 PosCurr = transform.position;
                // Within one target, the curve runs in sub-windows from Values[20] to Values[21],
                // each Values[18] to Values[19] long. The call that opens a new sub-window does
                // not move the object.
                if (Values[2].ParamValue > Values[21].ParamValue)
                {
                    Values[20].ParamValue = Values[2].ParamValue;
                    Values[21].ParamValue = Values[20].ParamValue + Random.Range(Values[18].ParamValue, Values[19].ParamValue);
                }
                else
                {
                    // The y offset is Values[23] × Values[22] × curve(t), where t is the clamped
                    // fraction of the sub-window already elapsed. For example, 0.2 × -1 × 0.5 puts
                    // the target 0.1 below the base. With an easing factor of 0.1, a point 1 unit
                    // away moves 0.1 on this call. Because the step is per call, speed depends on
                    // how often the method runs.
                    TargetVector = new Vector3(TargetVector2.x, TargetVector2.y + Values[23].ParamValue * Values[22].ParamValue * GetComponent<CurveHolderScr>().Curver.Evaluate(Mathf.InverseLerp(Values[20].ParamValue, Values[21].ParamValue, Values[2].ParamValue)), TargetVector2.z);
                    PosCurr = Vector3.Lerp(PosCurr, TargetVector, Values[11].ParamValue);
                    transform.position = PosCurr;
                }
            }
        }
    }
    /// <summary>
    /// Flies around the player in two phases per target, tracked by AttackLimiter. In phase 0 it
    /// eases toward the target until within tolerance; in phase 1 it bobs on the curve around the
    /// point it reached. It relies on Values[2] without updating it.
    /// </summary>
    void PoladroidFlyingM()
    {
        if (Values[2].ParamValue > Values[17].ParamValue)
        {
            AttackLimiter = 0;
            Values[11].ParamValue = Random.Range(Values[12].ParamValue, Values[13].ParamValue);

            TargetVector = Vector3.zero;
            TargetVector = Player.transform.position;

            {
                float Left = 0;
                if (PlayerLeft)
                {
                    Left = 1;
                }
                else
                {
                    Left = -1;
                }
                // The target is offset from the player by Values[5] on the x side chosen by Left,
                // and by Values[6] upward, plus full jitter of ±Values[8] and ±Values[9]. For
                // example, a player at x = 2 on the left with Values[5] = 1.5 gives x = 3.5 before
                // jitter.
                TargetVector += new Vector3(Values[5].ParamValue * Left + Random.Range(-Values[8].ParamValue, Values[8].ParamValue), Values[6].ParamValue + Random.Range(-Values[9].ParamValue, Values[9].ParamValue), 0.0002f);
            }

            // SettedPlayerStartPos is false before the first retarget, so the first retarget never
            // flips. Later ones flip Values[7] with a percentage chance: Random.Range(0, 100)
            // yields 0 to 99, so Values[10] = 25 flips on 25 of 100 outcomes.
            if (SettedPlayerStartPos)
            {
                if (Random.Range(0, 100) < Mathf.RoundToInt(Values[10].ParamValue))
                {
                    Values[7].ParamValue *= -1;
                }
            }

            int CurveRand = Trackington.RandomizerMethod(2, 0, 40000, 0);
            switch (CurveRand)
            {
                case 0:
                    {
                        Values[22].ParamValue = 1;
                    }
                    break;
                case 1:
                    {
                        Values[22].ParamValue = -1;
                    }
                    break;
                default:
                    break;
            }
            SettedPlayerStartPos = true;
            Values[17].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else
        {
            Vector3 PosCurr = transform.position;
            if (AttackLimiter == 0)
            {
                // Arrival means being inside a 0.01-wide square around the target in x and y; z is
                // ignored. The reached point is frozen in TargetVector2 as the curve base. If
                // Values[11] is 0, the object never moves and so never arrives.
                if (PosCurr.x >= TargetVector.x - 0.005f && PosCurr.x <= TargetVector.x + 0.005f && PosCurr.y >= TargetVector.y - 0.005f && PosCurr.y <= TargetVector.y + 0.005f)
                {
                    TargetVector2 = TargetVector;
                    AttackLimiter = 1;
                }
                else
                {
                    PosCurr = Vector3.Lerp(PosCurr, TargetVector, Values[11].ParamValue);
                    transform.position = PosCurr;
                }
            }
            else
            {
                if (Values[2].ParamValue > Values[21].ParamValue)
                {
                    Values[20].ParamValue = Values[2].ParamValue;
                    Values[21].ParamValue = Values[20].ParamValue + Random.Range(Values[18].ParamValue, Values[19].ParamValue);
                }
                else
                {
                    // Same curve formula as the idle hover, measured from the point reached in
                    // phase 0.
                    TargetVector = new Vector3(TargetVector2.x, TargetVector2.y + Values[23].ParamValue * Values[22].ParamValue * GetComponent<CurveHolderScr>().Curver.Evaluate(Mathf.InverseLerp(Values[20].ParamValue, Values[21].ParamValue, Values[2].ParamValue)), TargetVector2.z);
                    PosCurr = Vector3.Lerp(PosCurr, TargetVector, Values[11].ParamValue);
                    transform.position = PosCurr;
                }
            }
        }
    }

    /// <summary>
    /// Only a player in OtherFigthing is sent back to Selecting; every other fight state is left
    /// untouched.
    /// </summary>
    public void UnmakePlayerOtherCombatM()
    {
        Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();
        if (PlayScript.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
        {
            PlayScript.Fight_States = Explore_Movement.Fighting_States.Selecting;
        }
    }

    /// <summary>
    /// Plays Anims[1] when the player is on the left and Anims[2] otherwise, then runs
    /// HurtingRecoveryM on every call.
    /// </summary>
    void ItormonHurtingM()
    {
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
        }
        HurtingRecoveryM();
    }

    /// <summary>
    /// Recovery goes straight back to Prepping, with a new deadline drawn from AttackTimes.
    /// </summary>
    void ItormonRecoveringM()
    {
        MakeItormonCombatPrepM();
    }

    /// <summary>
    /// Until the window deadline in Values[0], the player takes periodic damage ticks. When the
    /// window ends, the audio source is stopped and the enemy returns to Prepping.
    /// </summary>
    void ItormonFlashingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            MakeItormonCombatPrepM();
        }
        else
        {
            Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();
            if (PlayScript.Fight_States == Explore_Movement.Fighting_States.Hurting)
            {
                // While the player is Hurting, this grace deadline keeps being pushed to Time.time
                // + Values[23]. Ticks therefore resume only Values[23] seconds after the player
                // leaves Hurting.
                Values[22].ParamValue = Time.time + Values[23].ParamValue;
            }
            else
            {
                if (Time.time > Values[22].ParamValue)
                {
                    // A ducking player takes no tick. Otherwise a tick lands once Values[2] passes
                    // Values[1].
                    if (PlayScript.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking)
                    {
                        if (Values[2].ParamValue > Values[1].ParamValue)
                        {
                            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[0].Damage;

                            // Health is subtracted even if the player is already Damaged; only the
                            // state change is skipped in that case.
                            if (PlayScript.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                            {
                                PlayScript.Fight_States = Explore_Movement.Fighting_States.Hurting;
                                PlayScript.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                            }
                            // The next tick comes after a random gap between Values[17] and
                            // Values[18].
                            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[17].ParamValue, Values[18].ParamValue);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// First frees the player from OtherFigthing. When the deadline passes, it opens the flashing
    /// window, sets the state to OtherAttacking and loops Sounds[5].
    /// </summary>
    void ItormonFlashesPreppingM()
    {
        UnmakePlayerOtherCombatM();

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // Setting Values[1] to the current reading lets the first damage tick in
            // ItormonFlashingM land on its first eligible call.
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[15].ParamValue, Values[16].ParamValue);

            AudioSource SourceObject = GetComponent<AudioSource>();
            Trackington.AuSourceStopper(SourceObject);

            Trackington.PlayLoopedOnSpecific(SourceObject, Sounds[5].Clip);

            CurrCombatState = CombatStates.OtherAttacking;
        }
    }

    /// <summary>
    /// Does nothing until the deadline passes, then returns to Prepping.
    /// </summary>
    void ItormonAwaitingAttackM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeItormonCombatPrepM();
        }
    }

    /// <summary>
    /// When the deadline passes, opens a Tired window lasting between Values[13] and Values[14].
    /// </summary>
    void ItormonCorrectM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);

            CurrCombatState = CombatStates.Tired;
        }
    }

    /// <summary>
    /// Before the deadline, a player in OtherFigthing with HoldHurting takes Values[19] damage,
    /// rounded to an integer. Mathf.RoundToInt rounds .5 to the even number, so 2.5 deals 2. After
    /// the deadline, the enemy returns to Prepping.
    /// </summary>
    void ItormonErrorM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeItormonCombatPrepM();
        }
        else
        {
            Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();

            if (PlayScript.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
            {
                if (PlayScript.CurrOtherCombatState == Explore_Movement.OtherCombatStates.HoldHurting)
                {
                    if (Values[2].ParamValue > Values[1].ParamValue)
                    {
                        // AttackLimiter allows a single hit per error window; ItormonMakeErrorM
                        // clears it. That method also sets Values[1] to the moment of the error,
                        // so the hit can land right away.
                        if (AttackLimiter == 0)
                        {
                            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[19].ParamValue);
                            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[20].ParamValue, Values[21].ParamValue);
                            AttackLimiter = 1;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Arms one error hit, plays Sounds[13] then Sounds[11], and opens a MovingOut window lasting
    /// between Values[11] and Values[12].
    /// </summary>
    public void ItormonMakeErrorM()
    {
        AttackLimiter = 0;
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[13].Clip);
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[11].Clip);

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[11].ParamValue, Values[12].ParamValue);

        CurrCombatState = CombatStates.MovingOut;
    }
    /// <summary>
    /// Plays Sounds[10] and opens a MovingIn window lasting between Values[9] and Values[10].
    /// </summary>
    public void ItormonMakeCorrectM()
    {
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[10].Clip);

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[9].ParamValue, Values[10].ParamValue);

        CurrCombatState = CombatStates.MovingIn;
    }
    void ItormonAwaitingResponseM()
    {

    }
    /// <summary>
    /// When the countdown expires, opens an Attacking window lasting between Values[7] and
    /// Values[8] and plays Sounds[8].
    /// </summary>
    void ItormonCountingDownM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);

            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[8].Clip);

            CurrCombatState = CombatStates.Attacking;
        }
    }
    /// <summary>
    /// The response window is a fixed 3 seconds. For example, a deadline passing at 12.0 sets
    /// Values[0] to 15.0.
    /// </summary>
    void ItormonShowingIconsM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + 3;
            CurrCombatState = CombatStates.Responding;
        }
    }
    /// <summary>
    /// When the prep deadline passes, it chooses between a selective round and a flasher round.
    /// Once a flasher round has set LampBounds, the next expiry forces a selective round and clears
    /// the flag. Otherwise a RandomizerMethod result of 2 or less picks selective and anything
    /// higher picks flasher.
    /// </summary>
    void ItormonPreppingM()
    {

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (LampBounds)
            {
                MakeItormonSelectiveM();
                LampBounds = false;
            }
            else
            {
                int TheRandomizer = Trackington.RandomizerMethod(5, 0, 50000, 0);
                if (TheRandomizer <= 2)
                {
                    MakeItormonSelectiveM();
                }
                else
                {
                    MakeItormonFlasherM();

                    LampBounds = true;
                }
            }
        }
    }

    /// <summary>
    /// Opens a window lasting between Values[5] and Values[6], starts Sounds[4] looping on the
    /// AudioSource and moves to SecondMoveIn.
    /// </summary>
    void MakeItormonFlasherM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);

        Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);

        CurrCombatState = CombatStates.SecondMoveIn;
    }
    /// <summary>
    /// Opens a Hinting window lasting between Values[3] and Values[4] and plays Sounds[9].
    /// </summary>
    void MakeItormonSelectiveM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);

        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[9].Clip);

        CurrCombatState = CombatStates.Hinting;
    }
    /// <summary>
    /// Stays friendly until the player is in OtherFigthing with HoldBlocked, then enters Prepping.
    /// </summary>
    void FriendlyMonitorM()
    {
        Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();

        if (PlayScript.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
        {
            if (PlayScript.CurrOtherCombatState == Explore_Movement.OtherCombatStates.HoldBlocked)
            {
                MakeItormonCombatPrepM();
            }
        }
    }
    /// <summary>
    /// Unlike MakeCombatPoladroidPrepM, this bases the deadline on Values[2] rather than Time.time
    /// and plays no clip.
    /// </summary>
    void MakeItormonCombatPrepM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);

        CurrCombatState = CombatStates.Prepping;
    }



    /// <summary>
    /// In Hurting, FlipX is always false and direction comes from the two clips, Anims[1] and
    /// Anims[2]. Recovering and every other state fall to the default branch, which faces the
    /// player and plays Anims[0].
    /// </summary>
    void ItormonSpritterAndMinatorManagerM()
    {
        switch (CurrCombatState)
        {
            case CombatStates.Hurting:
                {

                    Spritter.FlipX = false;
                    if (PlayerLeft)
                    {
                        Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
                    }
                    else
                    {
                        Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
                    }

                }
                break;
            case CombatStates.Recovering:
            default:
                {
                    if (PlayerLeft)
                    {
                        Spritter.FlipX = true;
                    }
                    else
                    {
                        Spritter.FlipX = false;
                    }
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                }
                break;
        }
    }
    /// <summary>
    /// A rage meter at or above its cap in Values[3] starts a rage. Otherwise rage is fed by
    /// Values[5], or by Values[8] if the previous state was SecondaryIdle, and the amount is
    /// tripled when the player has the Hammer selected. For example, Values[5] = 4 with the Hammer
    /// passes 12.
    /// </summary>
    void VolcarillaRecoveringM()
    {
        if (Values[4].ParamValue >= Values[3].ParamValue)
        {
            MakeVolcarillaRageM();
        }
        else
        {
            float RageFeeding = 0;
            if (PreCombatState != CombatStates.SecondaryIdle)
            {
                RageFeeding = Values[5].ParamValue;
            }
            else
            {
                RageFeeding = Values[8].ParamValue;
            }

            if (Player.GetComponent<Explore_Movement>().Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer)
            {
                RageFeeding *= 3;
            }
            MakeVolcarillaPissedM(RageFeeding);
        }
    }

    /// <summary>
    /// Chooses the hurt clip pair by PreCombatState: Anims[18] and Anims[19] after SecondaryIdle,
    /// Anims[16] and Anims[17] otherwise. Within each pair, the side picks the clip.
    /// HurtingRecoveryM runs on every call.
    /// </summary>
    void VolcarillaHurtingM()
    {
        if (PreCombatState == CombatStates.SecondaryIdle)
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
            }
        }
        else
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text);
            }
        }
        HurtingRecoveryM();
    }

    /// <summary>
    /// Assigning with = replaces any AnimationCompleted handler set earlier, so the cooldown work
    /// happens only when the current clip ends.
    /// </summary>
    void VolcarillaCoolingDownM()
    {
        EnemyAnimator.AnimationCompleted = (VolcarillaCoolingDownDelgator);
    }

    /// <summary>
    /// Drains rage in proportion to how far Values[2] has moved through the clip since Values[1].
    /// For example, a cap of 100, a 2 s clip, Values[1] = 10 and Values[2] = 11 give t = 0.5 and
    /// leave 50 rage. It then re-enters Prepping with a fresh deadline.
    /// </summary>
    void VolcarillaCoolingDownDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        Values[4].ParamValue = Mathf.Lerp(Values[3].ParamValue, 0, Mathf.InverseLerp(Values[1].ParamValue, Values[1].ParamValue + EnemyAnimator.ClipTimeSeconds, Values[2].ParamValue));
        MakeCombatVolcarillaPrepM(true);
    }

    /// <summary>
    /// When the deadline passes, plays Anims[12] or Anims[13] and moves to MovingOut. It stamps
    /// Values[1] but leaves Values[0] as it was.
    /// </summary>
    void VolcarillaAfterRagingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
            }
            Values[1].ParamValue = Values[2].ParamValue;
            CurrCombatState = CombatStates.MovingOut;
        }
    }

    /// <summary>
    /// When the deadline passes, the rage always uses the last entry in Attacks, so Attacks must
    /// not be empty. It records the current state in PreCombatState, clears AttackLimiter and
    /// BeatableGhost, plays the pre-attack clip and opens a Hinting window lasting between
    /// Values[21] and Values[22].
    /// </summary>
    void VolcarillaRagingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            PreCombatState = CurrCombatState;
            AttackLimiter = 0;
            BeatableGhost = false;
            AttackNumber = Attacks.Count - 1;

            {
                if (PlayerLeft)
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimLeft);
                }
                else
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimRight);
                }
            }
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[21].ParamValue, Values[22].ParamValue);
            CurrCombatState = CombatStates.Hinting;
        }
    }

    /// <summary>
    /// Plays the rage clip, Anims[10] or Anims[11], plays Sounds[9] and opens a MovingIn window
    /// lasting between Values[19] and Values[20].
    /// </summary>
    void MakeVolcarillaRageM()
    {
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
            }
        }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[9].Clip);

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
        CurrCombatState = CombatStates.MovingIn;
    }

    /// <summary>
    /// Once the deadline passes, returns to Prepping with a fresh deadline.
    /// </summary>
    void VolcarillaTurnedM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeCombatVolcarillaPrepM(true);
        }
    }

    /// <summary>
    /// Waits for the current clip to end; that single handler then replaces any earlier one.
    /// </summary>
    void VolcarillaAssHurtingM()
    {
        EnemyAnimator.AnimationCompleted = (AssHurtingDelgator);
    }

    /// <summary>
    /// Plays Anims[4] or Anims[5] and opens a SecondaryIdle window lasting between Values[17] and
    /// Values[18]. SecondaryIdle later changes which hurt clips play and which rage amount is fed
    /// on recovery.
    /// </summary>
    void AssHurtingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[5].Text);
        }
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[17].ParamValue, Values[18].ParamValue);
        CurrCombatState = CombatStates.SecondaryIdle;
    }

    /// <summary>
    /// Plays Anims[2] or Anims[3], plays Sounds[7] through PlayOneShotOnSecondary and moves to
    /// SecondMoveIn without setting a new deadline.
    /// </summary>
    public void MakeVolcarillaAssHurtM()
    {
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
        }
        Trackington.PlayOneShotOnSecondary(Sounds[7].Clip);

        CurrCombatState = CombatStates.SecondMoveIn;
    }

    /// <summary>
    /// Moves the capsule's x centre to -0.04 when the player is on the left and to 0.04 otherwise,
    /// keeping y and z.
    /// </summary>
    void VolcarillaColliderCorrecterScr()
    {
        CapsuleCollider HitBox = GetComponent<CapsuleCollider>();
        if (PlayerLeft)
        {
            HitBox.center = new Vector3(-0.04f, HitBox.center.y, HitBox.center.z);
        }
        else
        {
            HitBox.center = new Vector3(0.04f, HitBox.center.y, HitBox.center.z);
        }
    }

    /// <summary>
    /// Resolves the current attack once, at its damage frame; AttackLimiter then blocks a second
    /// resolution. Every call after that installs VolcarillaNormalAttackDelgator to run when the
    /// clip ends.
    /// </summary>
    void VolcarillaAttackingM()
    {
        if (AttackLimiter == 0)
        {
            if (EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
            {
                bool NotMissed = false;
                Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();
                // The attack connects only if the player's battle state is listed in AreasOfHit;
                // an empty array means a miss.
                for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
                {
                    if (PlayScript.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                    {
                        NotMissed = true;
                        break;
                    }
                }

                if (NotMissed)
                {
                    if (PlayScript.Countering)
                    {
                        // The last attack, which is the rage attack, cannot be countered: a
                        // counter against it is handled as shield damage. Countering any other
                        // attack feeds rage by Values[27] and stuns the enemy for a span drawn
                        // from StunTimes, based on Time.time.
                        if (AttackNumber == Attacks.Count - 1)
                        {
                            Trackington.CheckIfWasTryingToParryUnParryableM(Player.GetComponent<Explore_Movement>());

                            ShieldDamagingM(Attacks[AttackNumber].Damage);
                        }
                        else
                        {
                            VolcarillaRageFeedingM(Values[27].ParamValue);
                            Values[1].ParamValue = Time.time;
                            Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]);

                            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
                            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);

                            CurrCombatState = CombatStates.Stunned;
                        }
                    }
                    else
                    {
                        if (!PlayScript.Defending)
                        {
                            // Damage and the switch to Hurting/Damaged happen only when the player
                            // is not already Damaged. Attacks 0 and 1 play Sounds[3] and the
                            // others Sounds[6], even when no damage was dealt.
                            if (PlayScript.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                            {
                                Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[AttackNumber].Damage;

                                if (PlayScript.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                                {
                                    PlayScript.Fight_States = Explore_Movement.Fighting_States.Hurting;
                                    PlayScript.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                                    BeatableGhost = true;
                                }
                            }

                            if (AttackNumber <= 1)
                            {
                                Trackington.PlayOneShotOnSecondary(Sounds[3].Clip);
                            }
                            else
                            {
                                Trackington.PlayOneShotOnSecondary(Sounds[6].Clip);
                            }
                        }
                        else
                        {
                            ShieldDamagingM(Attacks[AttackNumber].Damage);
                            // BeatableGhost records that the attack was taken or blocked; the
                            // end-of-clip handler uses it to decide what follows.
                            BeatableGhost = true;
                        }
                    }
                }
                else
                {
                    AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }
                AttackLimiter = 1;
            }
        }
        else
        {
            EnemyAnimator.AnimationCompleted = (VolcarillaNormalAttackDelgator);
        }
    }

    /// <summary>
    /// Plays the laugh clip, Anims[6] or Anims[7], until the deadline, then returns to Prepping
    /// with a fresh deadline.
    /// </summary>
    void VolcarillaLaughingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeCombatVolcarillaPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
            }
        }
    }

    /// <summary>
    /// Picks the follow-up once the attack clip ends. An attack started while PreCombatState was
    /// MovingIn leads to SecondResponding. An attack that was taken or blocked makes the enemy
    /// laugh, lowers rage by Values[25] for attacks 0 and 1 or by Values[26] for the others, and
    /// leads to Responding. A missed or countered attack passes Values[6] or Values[7] to
    /// MakeVolcarillaPissedM.
    /// </summary>
    void VolcarillaNormalAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PreCombatState == CombatStates.MovingIn)
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text);
            }
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
            CurrCombatState = CombatStates.SecondResponding;
        }
        else
        {
            if (BeatableGhost)
            {
                if (PlayerLeft)
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
                }
                else
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
                }
                if (AttackNumber <= 1)
                {
                    VolcarillaRageFeedingM(-Values[25].ParamValue);
                }
                else
                {
                    VolcarillaRageFeedingM(-Values[26].ParamValue);
                }
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);

                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
                CurrCombatState = CombatStates.Responding;
            }
            else
            {
                if (AttackNumber <= 1)
                {
                    MakeVolcarillaPissedM(Values[6].ParamValue);
                }
                else
                {
                    MakeVolcarillaPissedM(Values[7].ParamValue);
                }
            }
        }
    }
    /// <summary>
    /// Uses &gt;= here, so the attack also fires when Values[2] exactly equals the deadline. The
    /// sound follows the attack index: Sounds[2] for 0 and 1, Sounds[10] for the last, Sounds[5]
    /// otherwise. If the list has two entries or fewer, the first branch wins.
    /// </summary>
    void VolcarillaHintingM()
    {
        if (Values[2].ParamValue >= Values[0].ParamValue)
        {
            if (AttackNumber <= 1)
            {
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
            }
            else if (AttackNumber == Attacks.Count - 1)
            {
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[10].Clip);
            }
            else
            {
                Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[5].Clip);
            }

            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].AttackAnimLeft);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].AttackAnimRight);
            }

            CurrCombatState = CombatStates.Attacking;
        }
        else
        {
            // While hinting at attack 0 or 1, the index can be re-rolled. PlayFromFrame carries
            // the current frame into the newly chosen pre-attack clip, so switching clips does not
            // restart the animation.
            if (AttackNumber <= 1)
            {
                VolcarillaBoopTrackerM();
                if (PlayerLeft)
                {
                    if (EnemyAnimator.IsPlaying(Attacks[AttackNumber].PreAttackAnimLeft) == false)
                    {
                        EnemyAnimator.PlayFromFrame(Attacks[AttackNumber].PreAttackAnimLeft, EnemyAnimator.CurrentFrame);
                    }
                }
                else
                {
                    if (EnemyAnimator.IsPlaying(Attacks[AttackNumber].PreAttackAnimRight) == false)
                    {
                        EnemyAnimator.PlayFromFrame(Attacks[AttackNumber].PreAttackAnimRight, EnemyAnimator.CurrentFrame);
                    }
                }
            }
            else
            {
                if (PlayerLeft)
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimLeft);
                }
                else
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimRight);
                }
            }
        }
    }

    /// <summary>
    /// Each time Values[2] passes Values[1], this re-rolls AttackNumber and schedules the next roll
    /// after a gap between Values[13] and Values[14]. VolcarillaPreppingM set Values[1] to the
    /// start of the hint, so the first call rolls at once.
    /// </summary>
    void VolcarillaBoopTrackerM()
    {
        Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();

        {
            if (Values[2].ParamValue > Values[1].ParamValue)
            {
                AttackNumber = Trackington.RandomizerMethod(2, 0, 20000, 0);

                Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);
            }
        }
    }

    /// <summary>
    /// A full rage meter takes priority over attacking. Before the deadline, the idle clip Anims[1]
    /// (player left) or Anims[0] (player right) plays.
    /// </summary>
    void VolcarillaPreppingM()
    {
        if (Values[4].ParamValue >= Values[3].ParamValue)
        {
            MakeVolcarillaRageM();
        }
        else
        {
            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                PreCombatState = CurrCombatState;
                AttackLimiter = 0;
                BeatableGhost = false;

                // The random pick is used directly as the index into Attacks. Attacks 0 and 1 get
                // a hint window from Values[9] to Values[10]; the others play Sounds[4] and get a
                // window from Values[11] to Values[12].
                int RandomAttackPick = Trackington.RandomizerMethod(4, 0, 40000, 0);


                AttackNumber = RandomAttackPick;
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
                }
                else
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
                }

                Values[1].ParamValue = Values[2].ParamValue;
                if (AttackNumber <= 1)
                {
                    Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[9].ParamValue, Values[10].ParamValue);
                }
                else
                {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[4].Clip);
                    Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
                }
                CurrCombatState = CombatStates.Hinting;

            }
            else
            {
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                else
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }
            }
        }
    }

    /// <summary>
    /// Waits for the current clip to end. The handler then records the state it ends in as
    /// PreCombatState and re-enters Prepping with a fresh deadline.
    /// </summary>
    void VolcarillaPissedM()
    {
        EnemyAnimator.AnimationCompleted = (VolcarillaPissedDelgator);
    }

    void VolcarillaPissedDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        PreCombatState = CurrCombatState;
        MakeCombatVolcarillaPrepM(true);
    }

    /// <summary>
    /// Clears AttackLimiter on every call. Once the player is attacking, it enters Prepping; until
    /// then it faces the player and shifts the collider to that side.
    /// </summary>
    void VolcarillaFriendlyM()
    {
        AttackLimiter = 0;
        Explore_Movement PlayScript = Player.GetComponent<Explore_Movement>();
        if (PlayScript.IsAttacking)
        {
            MakeCombatVolcarillaPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[0].Text);
            }

            VolcarillaColliderCorrecterScr();
        }
    }

    #endregion RangerManagement


}
