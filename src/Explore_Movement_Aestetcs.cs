/*
 * Spawns pooled ground particles at the character's left and right dust points, picking the prefab
 * pair from the floor type found by a downward raycast and throttling timed spawns with one shared
 * timer. SpawnDustersM and SpawnDustersForOtherM are the entry points. They go through
 * SpawnGroundEffect…Fab, which picks the floor, then FinalGroundEffect…M, which picks the side and
 * checks the renderer, then SpawnCOmpAtObtPosM, which spawns through ObjectPool with the
 * character's rotation. The rest are small helpers: hammer-hit dust, axis-locked velocity for four
 * facings, light toggling, miss feedback on the touched enemy, healing and antidote particles, and
 * the chute input state machine for non-hero characters.
 */
using System.Collections;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{

    #region Player Animations

    /// <summary>
    /// Coroutine, so it only runs when started with StartCoroutine. After 0.35 seconds it sets
    /// Over_State to Exploring, whatever state the player is in by then.
    /// </summary>
    public IEnumerator PlayerResetter()
    {
        yield return new WaitForSeconds(0.35f);
        Over_State = Player_States.Exploring;
    }

    public void SpawnDustersM(Dusters ToSpawn, bool CheckTime)
    {
        // MaxDustRunTimer is shared with SpawnDustersForOtherM, so a timed spawn from either
        // method blocks timed spawns from both. For example, with DusterTimer 0.2 and a spawn at
        // t=5.0, the next timed spawn waits until t>=5.2. Untimed calls (CheckTime false) ignore
        // the timer and don't move it.
        if (CheckTime)
        {
            if (Time.time >= MaxDustRunTimer)
            {
                SpawnGroundEffectFab(ToSpawn);
                MaxDustRunTimer = Time.time + Values[(int)FloatValVariables.DusterTimer].ParamValue;
            }
        }
        else
        {
            SpawnGroundEffectFab(ToSpawn);
        }

    }

    /// <summary>
    /// Same throttling as SpawnDustersM, but the effects are placed around OtherObjt. The floor
    /// type is still sampled under this character, not under OtherObjt.
    /// </summary>
    public void SpawnDustersForOtherM(Dusters ToSpawn, bool CheckTime, GameObject OtherObjt)
    {
        if (CheckTime)
        {
            if (Time.time >= MaxDustRunTimer)
            {
                SpawnGroundEffectForOtherFab(ToSpawn, OtherObjt);
                MaxDustRunTimer = Time.time + Values[(int)FloatValVariables.DusterTimer].ParamValue;
            }
        }
        else
        {
            SpawnGroundEffectForOtherFab(ToSpawn, OtherObjt);
        }

    }

    void SpawnGroundEffectFab(Dusters ToSpawnist)
    {
        // Casts down from this character for GroundDiff units against GroundMask and stores the
        // hit in the shared Hitter field. With no hit, or a floor without FloorTypeScr, it falls
        // back to the normal dust pair. A SoilType outside the three listed cases spawns nothing.
        if (Physics.Raycast(this.transform.position, -this.transform.up, out Hitter, GroundDiff, GroundMask.value))
        {
            if (Hitter.collider.gameObject.GetComponent<FloorTypeScr>())
            {
                switch (Hitter.collider.gameObject.GetComponent<FloorTypeScr>().SoilType)
                {
                    case FloorTypeScr.SoilTypes.Normal:
                        // Normal dust spawns exactly at the dust points. Snow and sand go through
                        // FinalGroundEffect2M, which shifts them by GroundParticlersOffsit.
                        FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
                        break;
                    case FloorTypeScr.SoilTypes.Snow:
                        FinalGroundEffect2M(ToSpawnist, LeftSnower, RightSnower);
                        break;
                    case FloorTypeScr.SoilTypes.Sand:
                        FinalGroundEffect2M(ToSpawnist, LeftSander, RightSander);
                        break;
                    default: break;
                }
            }
            else
            {
                FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
            }
        }
        else
        {
            FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
        }
    }

    void SpawnGroundEffectForOtherFab(Dusters ToSpawnist, GameObject OtherObjt)
    {
        if (Physics.Raycast(this.transform.position, -this.transform.up, out Hitter, GroundDiff, GroundMask.value))
        {
            if (Hitter.collider.gameObject.GetComponent<FloorTypeScr>())
            {
                switch (Hitter.collider.gameObject.GetComponent<FloorTypeScr>().SoilType)
                {
                    case FloorTypeScr.SoilTypes.Normal:
                        // Here all three floor types use the same unshifted placement; only the
                        // prefab pair differs.
                        FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster, OtherObjt);
                        break;
                    case FloorTypeScr.SoilTypes.Snow:
                        FinalGroundEffectForOtherM(ToSpawnist, LeftSnower, RightSnower, OtherObjt);
                        break;
                    case FloorTypeScr.SoilTypes.Sand:
                        FinalGroundEffectForOtherM(ToSpawnist, LeftSander, RightSander, OtherObjt);
                        break;
                    default: break;
                }
            }
            else
            {
                FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster, OtherObjt);
            }
        }
        else
        {
            FinalGroundEffectForOtherM(ToSpawnist, LeftDuster, RightDuster, OtherObjt);
        }
    }

    void FinalGroundEffectM(Dusters Spawnist, Component Lefter, Component Righter)
    {
        // Nothing spawns while the character's Renderer is disabled.
        if (GetComponent<Renderer>().enabled)
        {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position);
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position);
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                    break;
                default:
                    break;
            }
        }
    }

    void FinalGroundEffectForOtherM(Dusters Spawnist, Component Lefter, Component Righter, GameObject OtherObjt)
    {
        // Each dust point's offset from this character's pivot is carried over to OtherObjt.
        // Example: LeftDust at (-0.1,-0.2,0) from the pivot and OtherObjt at (3,1,0) gives an
        // effect at (2.9,0.8,0).
        Vector3 LefterOff = LeftDust.transform.position - this.transform.position;
        Vector3 RighterOff = RightDust.transform.position - this.transform.position;
        if (GetComponent<Renderer>().enabled)
        {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    SpawnCOmpAtObtPosM(Lefter, OtherObjt.transform.position + LefterOff);
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, OtherObjt.transform.position + RighterOff);
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, OtherObjt.transform.position + LefterOff);
                    SpawnCOmpAtObtPosM(Righter, OtherObjt.transform.position + RighterOff);
                    break;
                default:
                    break;
            }
        }
    }

    void FinalGroundEffect2M(Dusters Spawnist, Component Lefter, Component Righter)
    {
        if (GetComponent<Renderer>().enabled)
        {
            switch (Spawnist)
            {
                case Dusters.LeftDust:
                    // The left point moves by +x of the offset and the right point by -x, with the
                    // same y for both. With the default (0.025,-0.055,0), the two puffs move 0.025
                    // toward each other and 0.055 down in world space, and z is kept.
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position + new Vector3(GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    break;
                case Dusters.RightDust:
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    break;
                case Dusters.Both:
                    SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position + new Vector3(GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                    break;
                default:
                    break;
            }
        }
    }

    void SpawnCOmpAtObtPosM(Component ToSpawn, Vector3 Poster)
    {
        // Every pooled effect takes the character's current rotation.
        ObjectPool.Spawn(ToSpawn, Poster, this.transform.rotation);
    }

    void SpawnHammerDustM()
    {
        Vector3 Power = new Vector3();
        // The centre is placed HammerDusterX to the side of the enemy and raised by HammerDusterY
        // and HammerDusterZ. EnemyLeft is checked second, so it wins if both flags are set.
        // Example: x=2, HammerDusterX 0.5, HammerDusterXOff 0.1, enemy on the right gives a centre
        // at 2.5 and puffs at 2.4 and 2.6.
        if (EnemyRight)
        {
            Power = new Vector3(transform.position.x + Values[(int)FloatValVariables.HammerDusterX].ParamValue, transform.position.y + Values[(int)FloatValVariables.HammerDusterY].ParamValue, transform.position.z + Values[(int)FloatValVariables.HammerDusterZ].ParamValue);
        }
        if (EnemyLeft)
        {
            Power = new Vector3(transform.position.x - Values[(int)FloatValVariables.HammerDusterX].ParamValue, transform.position.y + Values[(int)FloatValVariables.HammerDusterY].ParamValue, transform.position.z + Values[(int)FloatValVariables.HammerDusterZ].ParamValue);
        }
        ObjectPool.Spawn(LeftDuster, new Vector3(Power.x - Values[(int)FloatValVariables.HammerDusterXOff].ParamValue, Power.y, Power.z), this.transform.rotation);
        ObjectPool.Spawn(RightDuster, new Vector3(Power.x + Values[(int)FloatValVariables.HammerDusterXOff].ParamValue, Power.y, Power.z), this.transform.rotation);
    }

    void TestMove3D()
    {
        // Each facing snaps yaw to a multiple of 90 and freezes rotation. Normal0 and Back180
        // freeze world Z, so the character moves in the X-Y plane; Left90 and Right270 freeze
        // world X, so it moves in the Z-Y plane. MovementVector is then remapped into world
        // velocity. Example for Left90: (1,2,0) becomes (0,2,-1); for Back180, x is negated.
        switch (CurrRott)
        {
            case PlayerRotts.Normal0:
                KeepPlayerRottAt(0);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                GetComponent<Rigidbody>().velocity = MovementVector;
                break;
            case PlayerRotts.Left90:
                KeepPlayerRottAt(90);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                GetComponent<Rigidbody>().velocity = new Vector3(MovementVector.z,
                           MovementVector.y,
                           -MovementVector.x);
                break;
            case PlayerRotts.Back180:
                KeepPlayerRottAt(180);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                GetComponent<Rigidbody>().velocity = new Vector3(-MovementVector.x,
                           MovementVector.y,
                           MovementVector.z);
                break;
            case PlayerRotts.Right270:
                KeepPlayerRottAt(270);
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                GetComponent<Rigidbody>().velocity = new Vector3(MovementVector.z,
                           MovementVector.y,
                           MovementVector.x);
                break;
            default:
                break;
        }
    }

    void KeepPlayerRottAt(float KeepAt)
    {
        // Writes the rotation only when yaw differs exactly. It keeps the current Z roll and sets
        // X pitch to 0.
        if (transform.rotation.eulerAngles.y != KeepAt)
        {
            transform.rotation = Quaternion.Euler(0, KeepAt, transform.rotation.eulerAngles.z);
        }
    }

    public void TurnLightsM(bool ToMake)
    {
        // Each entry's GameObject is switched on or off; an empty array does nothing.
        for (int i = 0; i < LightObjts.Length; i++)
        {
            LightObjts[i].gameObject.SetActive(ToMake);
        }
    }

    /// <summary>
    /// The miss marker spawns at TouchedEnemy only when an enemy is being touched.
    /// </summary>
    public void MissShowingM()
    {
        // The miss sound plays even when no enemy is touched.
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[(int)MainCharacterSoundsIndexex.SlingMissSound].Clip);
        if (TouchedEnemy != null)
        {
            ObjectPool.Spawn(MissObjt, TouchedEnemy.transform.position);
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
                EnemyHealthPointsScript HealthCurr = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                // Larvies are turned and DavidBlowie is made to dodge; other enemy types, or
                // enemies without EnemyHealthPointsScript, only get the marker.
                switch (HealthCurr.TypeOfEnemy)
                {
                    case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
                        HealthCurr.TurnTheLarvieM();
                        break;
                    case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                        HealthCurr.MakeBlowieDodgeM();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void SpawnHealingPaticlesM()
    {
        // Both particle spawns sit 0.11 below the pivot, and the 270-degree X rotation makes the
        // prefab's forward axis point up.
        ObjectPool.Spawn(HealingParticles, transform.position + new Vector3(0f, -0.11f, 0f),
            Quaternion.Euler(270, 0, 0));
    }

    public void SpawnAntidotePaticlesM()
    {
        ObjectPool.Spawn(AntidoteParticles, transform.position + new Vector3(0f, -0.11f, 0f),
            Quaternion.Euler(270, 0, 0));
    }
    // The time the chute window of the current jump opens.
    private float ChuteTimeHolder;
    /// <summary>
    /// Parachute input for non-hero characters: after a jump and once ChuteTimer has passed since
    /// its rise ended (Jumped set), a press sets ChuteRelease and releasing the button clears it.
    /// </summary>
    void JumpingChuteAblingM()
    {
        // Hero characters skip the whole method, so Released and ChuteRelease keep their values.
        if (!IsHero)
        {
            // While the jump still rises, the window's opening stays ChuteTimer ahead of now.
            if (!Jumped)
            {
                ChuteTimeHolder = Time.time + Values[(int)FloatValVariables.ChuteTimer].ParamValue;
            }

            // Example: with ChuteTimer 0.3 and the rise ending at t=10.0, the last refresh leaves
            // the holder at about 10.3, so presses before then are ignored.
            if (Jumped && Time.time > ChuteTimeHolder)
            {
                if (!ChuteRelease)
                {
                    switch (CurrentInput)
                    {
                        case InputType.PsController:
                            // On PlayStation a press on either index 1 or 3 opens the chute only
                            // while Released is true. Clearing Released means a held button can't
                            // reopen the chute after it closes; the button must first be up on
                            // both indices.
                            if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) ||
                                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3)) &&
                                Released)
                            {
                                ChuteRelease = true;
                                Released = false;
                            }
                            else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) &&
                                NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
                            {
                                Released = true;
                            }
                            break;
                        default:
                            // Other input types check index 1 only and have no Released gate.
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1))
                            {
                                ChuteRelease = true;
                            }
                            break;
                    }
                }
                else
                {
                    switch (CurrentInput)
                    {
                        case InputType.PsController:
                            // The chute closes only once the button is up on both indices, which
                            // also re-arms Released for the next press.
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) &&
                                NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
                            {
                                ChuteRelease = false;
                                Released = true;
                            }
                            break;
                        default:
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1))
                            {
                                ChuteRelease = false;
                            }
                            break;
                    }
                  
                }
            }
            else
            {
                // Outside the chute window Released is cleared, so on PlayStation a new window
                // needs a release before the chute can open.
                Released = false;
            }
            
        }
    }
    #endregion
}
