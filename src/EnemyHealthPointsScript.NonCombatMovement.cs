/*
 * Moves an enemy and sets its facing while it is out of combat, through two routines:
 * InNonCombatKidMethod, gated by KidCheckForCorrectPlayerModeM, and InNonCombatMethod, gated by
 * whether the player's Explore_Movement is enabled and by its Over_State. Both sort the enemy by
 * its CanChase and Patrols flags into one of three behaviours: standing still and facing the
 * player, chasing within the MinXChase..MaxXChase band, or patrolling between those bounds with
 * PatrolTurner started at each end. Normal types play clip 1 when the player is to their left and
 * clip 0 when the player is to their right. Clips 4 and 5 go with rightward and leftward walking,
 * and PartyGhost, like PvtSalty when standing, uses 0 and 1 the mirrored way. The routines write
 * MovementVector, the animator clip and the shared flags PlayerInBounds, AtStart, KidSideRight,
 * SettedKidSide and WaiterTer. They move the transform themselves only by a 0.001 unit shift when
 * a patrol or latched chase starts from rest.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Runs one frame of out-of-combat behaviour for this variant. Exactly one of four branches
    /// runs, tested in this order: a stationary enemy, a patroller that
    /// KidCheckForCorrectPlayerModeM allows, a chaser that it allows, and a last branch that halts
    /// the enemy facing the player. After the branch, the chase sound and the rigidbody constraints
    /// are set from whichever clip ended up playing.
    /// </summary>
    private void InNonCombatKidMethod()
    {
        // ChaserChecker runs on every path, before any branch reads EnemyAhead.
        ChaserChecker();

        // The enemy neither chases nor patrols, so it only faces the player. Zompos and Battys
        // match none of the clip branches, so no clip is started for them. When the player's x
        // equals the enemy's exactly, neither side branch runs and nothing changes this frame.
        if (!CanChase && !Patrols)
        {
            if (Player.transform.position.x < this.transform.position.x)
            {
                // Most types use clip 1 when the player is to the left. PvtSalty and PartyGhost
                // use clip 0 for the same case, the mirrored mapping.
                if (TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                } else if (TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                } else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }

                // ItzySpider keeps whatever MovementVector it already had. Every other type is
                // brought to a full stop, with y and z cleared too.
                if (TypeOfEnemy != TypesOfEnemies.ItzySpider)
                {
                    MovementVector = Vector3.zero;
                }


            } else if (Player.transform.position.x > this.transform.position.x)
            {
                if (TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                } else if (TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                if (TypeOfEnemy != TypesOfEnemies.ItzySpider)
                {
                    MovementVector = Vector3.zero;
                }
            }

            // Zompos gets its hide-and-seek step after the facing step, whichever side the player
            // is on.
            if(TypeOfEnemy == TypesOfEnemies.Zompos)
            {
                NonCombatHideAndSeekEnemy();
            }

        }
        else if (Patrols && KidCheckForCorrectPlayerModeM())
        {
            // An enemy in the way halts the patroller, which then faces the player. PartyGhost
            // uses the mirrored clips.
            if (EnemyAhead)
            {
                MovementVector = Vector3.zero;
                if (Player.transform.position.x < this.transform.position.x)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    } else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    }
                }
                if (Player.transform.position.x > this.transform.position.x)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    } else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    }
                   
                }
            }
            if (!EnemyAhead)
            {


                // While the player is Fighting, the patroller stops and faces them instead of
                // walking on.
                if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
                {
                    MovementVector = Vector3.zero;
                    if (Player.transform.position.x < this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                    }
                    if (Player.transform.position.x > this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                    }
                }
                else if (GoingRight)
                {

                    // Walking right continues until x reaches MaxXChase.
                    if (this.transform.position.x < MaxXChase)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[4].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);

                        }
                        //play the going right animation
                        if (MovementVector.x == 0)
                        {
                            // Starting from rest. Inside this branch GoingRight is true, so the
                            // else path runs: the transform shifts 0.001 units left and x is set
                            // to -ChaseSpeed. The assignment after this block then replaces that x
                            // with +ChaseSpeed, so only the small shift remains.
                            if (GoingRight == false)
                            {
                                MovementVector.x = ChaseSpeed;
                                this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                            }
                            else
                            {
                                MovementVector.x = (-ChaseSpeed);
                                this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                            }
                        }
                        MovementVector.x = ChaseSpeed;
                    }
                    else if (this.transform.position.x >= MaxXChase && WaiterTer == false)
                    {

                        // At or past the right bound with no turn pending, the enemy stops, shows
                        // clip 0 and starts PatrolTurner once. WaiterTer stays true, so later
                        // frames at the bound skip this block and the enemy stays stopped while it
                        // is true.
                        EnemyAnimator.Play(Anims[0].Text);
                        MovementVector.x = 0;
                        StartCoroutine(PatrolTurner());
                        WaiterTer = true;
                    }
                }
                else if (GoingRight == false)
                {
                    // Walking left continues while x is above MinXChase.
                    if (this.transform.position.x > MinXChase)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[5].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                        
                        //play the going left animation
                        if (MovementVector.x == 0)
                        {
                            // From rest with GoingRight false, the first path runs: the transform
                            // shifts 0.001 units right and x is set to ChaseSpeed. The assignment
                            // after this block then turns that x into -ChaseSpeed.
                            if (GoingRight == false)
                            {
                                MovementVector.x = ChaseSpeed;
                                this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                            }
                            else
                            {
                                MovementVector.x = (-ChaseSpeed);
                                this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                            }
                        }
                        MovementVector.x = -ChaseSpeed;
                    }
                    else if (this.transform.position.x <= MaxXChase && WaiterTer == false)
                    {
                        // Reached once x is at or below MinXChase, provided x is also at or below
                        // MaxXChase and no turn is pending. The enemy stops on clip 1 and one
                        // PatrolTurner is started.
                        EnemyAnimator.Play(Anims[1].Text);
                        MovementVector.x = 0;
                        StartCoroutine(PatrolTurner());
                        WaiterTer = true;

                    }

                }

            }
            // Set with = rather than +=, so each frame replaces any handler on AnimationCompleted
            // with AttackCompleteDelegate instead of stacking another.
            EnemyAnimator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(AttackCompleteDelegate);
        }
        else if (CanChase && KidCheckForCorrectPlayerModeM())
        {



            // Chase branch. The player's side is latched once, the first time the player is seen
            // inside the chase box. From then on SettedKidSide keeps PlayerInBounds true and this
            // branch no longer updates KidSideRight, wherever the player goes.
            if (SettedKidSide == false)
            {
                // The chase box needs the player's x within MinXChase..MaxXChase inclusive, and
                // the player's y strictly within HeighDiff of the enemy's y. Example: enemy at (0,
                // 2), HeighDiff 1.5, bounds -4..6; a player at (3, 3) qualifies because 0.5 < 3 <
                // 3.5, and since 3 > 0, KidSideRight becomes true.
                if (Player.transform.position.x >= MinXChase && Player.transform.position.x <= MaxXChase && Player.transform.position.y < this.transform.position.y + HeighDiff && Player.transform.position.y > this.transform.position.y - HeighDiff)
                {
                    // A player at exactly the enemy's x counts as being on the left.
                    if (Player.transform.position.x > this.transform.position.x)
                    {
                        KidSideRight = true;

                    }
                    else
                    {
                        KidSideRight = false;
                    }
                    SettedKidSide = true;
                    PlayerInBounds = true;
                }
                else
                {
                    PlayerInBounds = false;
                }
            }
            else
            {
                PlayerInBounds = true;
            }
            if (PlayerInBounds)
            {
                // An enemy in the way stops the chaser, which faces the player with the usual
                // clips and the PartyGhost swap.
                if (EnemyAhead)
                {
                    MovementVector = Vector3.zero;
                    if (Player.transform.position.x < this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                    }
                    if (Player.transform.position.x > this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                    }
                }
                if (!EnemyAhead)
                {

                    // While the player is Fighting, the chaser holds still and faces them.
                    if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        MovementVector = Vector3.zero;
                        if (Player.transform.position.x < this.transform.position.x)
                        {
                            if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[1].Text);
                            }
                            else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[0].Text);
                            }
                        }
                        if (Player.transform.position.x > this.transform.position.x)
                        {
                            if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[0].Text);
                            }
                            else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[1].Text);
                            }
                        }
                    }
                    else if (KidSideRight)
                    {

                        // Charges toward the latched right side. Here clips 4 and 5 are played for
                        // PartyGhost too. The shift from rest below is chosen by GoingRight, not
                        // by KidSideRight.
                        if (this.transform.position.x < MaxXChase)
                        {
                            EnemyAnimator.Play(Anims[4].Text);
                            //play the going right animation
                            if (MovementVector.x == 0)
                            {
                                if (GoingRight == false)
                                {
                                    MovementVector.x = ChaseSpeed;
                                    this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                                }
                                else
                                {
                                    MovementVector.x = (-ChaseSpeed);
                                    this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                                }
                            }
                            MovementVector.x = ChaseSpeed;
                        }
                        else if (this.transform.position.x >= MaxXChase && WaiterTer == false)
                        {

                            // At the right bound the chaser stops facing with clip 0. No
                            // PatrolTurner is started and WaiterTer is not set, so this repeats on
                            // each frame the enemy stays there.
                            EnemyAnimator.Play(Anims[0].Text);
                            MovementVector.x = 0;
                        }
                    }
                    else if (this.transform.position.x > MinXChase)
                    {
                        // With KidSideRight false, the chaser charges left while x is above
                        // MinXChase, ending each frame with x at -ChaseSpeed.
                        EnemyAnimator.Play(Anims[5].Text);

                        //play the going left animation
                        if (MovementVector.x == 0)
                        {
                            if (GoingRight == false)
                            {
                                MovementVector.x = ChaseSpeed;
                                this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                            }
                            else
                            {
                                MovementVector.x = (-ChaseSpeed);
                                this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                            }
                        }
                        MovementVector.x = -ChaseSpeed;
                    }
                    else if (this.transform.position.x <= MaxXChase && WaiterTer == false)
                    {

                        // At the left end the chaser stops on clip 1, again without scheduling a
                        // turn.
                        EnemyAnimator.Play(Anims[1].Text);
                        MovementVector.x = 0;


                    }


                }
                // Handler replaced each frame, as in the patrol branch.
                EnemyAnimator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(AttackCompleteDelegate);
            }
            else
            {

                // The player has not yet been seen inside the chase box, so the enemy stays put
                // and faces them. This uses the plain clip mapping, with no PartyGhost swap.
                MovementVector = Vector3.zero;
                if (Player.transform.position.x < this.transform.position.x)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                if (Player.transform.position.x > this.transform.position.x)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }
            }
        }
        else
        {
            // Reached when KidCheckForCorrectPlayerModeM refuses a patroller or chaser. It records
            // the player's side and halts horizontal motion, keeping MovementVector's y and z. It
            // also rewrites KidSideRight while SettedKidSide stays set, so a chase that resumes
            // later heads toward the side the player was on during the last refused frame.
            if (Player.transform.position.x > this.transform.position.x)
            {
                KidSideRight = true;

            }
            else
            {
                KidSideRight = false;
            }


            // When the player is on the left, this plays clip 1, the same mapping used by the
            // other branches, with PartyGhost using its reversed clips.
            if (KidSideRight == false)
            {
                EnemyAnimator.Play(Anims[TypeOfEnemy == TypesOfEnemies.PartyGhost ? 0 : 1].Text);
                MovementVector.x = 0;


            }
            else
            {
                EnemyAnimator.Play(Anims[TypeOfEnemy == TypesOfEnemies.PartyGhost ? 1 : 0].Text);
                MovementVector.x = 0;


            }
        }

        // The chase sound follows the clip, not MovementVector: it loops only while clip 4 or 5 is
        // playing and is stopped otherwise.
        if (EnemyAnimator.IsPlaying(Anims[4].Text) || EnemyAnimator.IsPlaying(Anims[5].Text))
        {
            // Testing isPlaying first keeps the loop from restarting on every frame.
            if (GetComponent<AudioSource>().isPlaying != true)
            {
                Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), ChaseSound);
            }
            // While walking, the body may move only along x and may not rotate. The else branch
            // leaves these constraints as they are.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        }
        else
        {
            if (GetComponent<AudioSource>().isPlaying == true)
            {
                Trackington.AuSourceStopper(GetComponent<AudioSource>());
            }
        }


    }

    /// <summary>
    /// Decides whether the player's Over_State lets this enemy carry on with its out-of-combat
    /// moves. Exploring, Other and Climbing allow it outright. Paused and Interacting allow it only
    /// when a scene-wide scan finds nothing engaged. Tossed, and any state without a case, leave
    /// the answer false. Both scans call FindObjectsOfType on every call, so their cost grows with
    /// the number of active objects in the scene.
    /// </summary>
    private bool KidCheckForCorrectPlayerModeM()
    {
        // PlayerFreeE collects the unconditional yes cases and is folded into PermissionToKid
        // after the switch.
        bool PermissionToKid = false;
        bool PlayerFreeE = false;
        // GhostsC is filled only in the Paused and Interacting cases. Otherwise it stays empty.
        List<GameObject> GhostsC = new List<GameObject>();
        bool AnyCombatKids = false;


        switch (Player.GetComponent<Explore_Movement>().Over_State)
        {
            case Explore_Movement.Player_States.Exploring:
                PlayerFreeE = true;
                break;
            case Explore_Movement.Player_States.Other:
                PlayerFreeE = true;
                break;
            case Explore_Movement.Player_States.Paused:

                // Paused: gather every active GameObject and keep those, other than this one, that
                // carry a CastleSideDoorScr. Permission is refused if any of them has a CurrState
                // other than 0. When none are found, the loop is skipped, AnyCombatKids stays
                // false and permission is granted.
                Trackington.AddObjtsToListM(ref GhostsC, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
                List<CastleSideDoorScr> KidsScriptsC = new List<CastleSideDoorScr>();

                for (int i = 0; i < GhostsC.Count; i++)
                {
                    // The GetComponent result is tested as a Unity object, so an object without
                    // the component counts as false and is skipped.
                    if (GhostsC[i].GetComponent<CastleSideDoorScr>() && GhostsC[i] != gameObject)
                    {
                        KidsScriptsC.Add(GhostsC[i].GetComponent<CastleSideDoorScr>());
                    }
                }
                if (KidsScriptsC.Count > 0)
                {
                    for (int j = 0; j < KidsScriptsC.Count; j++)
                    {
                        // One non-zero CurrState is enough, and break skips the rest.
                        if (KidsScriptsC[j].CurrState != 0)
                        {
                            AnyCombatKids = true;
                            break;
                        }
                    }
                }

                if (!AnyCombatKids)
                {
                    PermissionToKid = true;
                }


                break;
            case Explore_Movement.Player_States.Interacting:
                // Interacting: the same scan, but over other EnemyHealthPointsScript instances,
                // refusing when any reports InCombat. Example: three other enemies with InCombat
                // false, false, true set AnyCombatKids to true, and the method returns false.
                Trackington.AddObjtsToListM(ref GhostsC, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
                List<EnemyHealthPointsScript> LilGhostsC = new List<EnemyHealthPointsScript>();

                for (int i = 0; i < GhostsC.Count; i++)
                {
                    if (GhostsC[i].GetComponent<EnemyHealthPointsScript>() && GhostsC[i] != gameObject)
                    {
                        LilGhostsC.Add(GhostsC[i].GetComponent<EnemyHealthPointsScript>());
                    }
                }
                if (LilGhostsC.Count > 0)
                {
                    for (int j = 0; j < LilGhostsC.Count; j++)
                    {
                        if (LilGhostsC[j].InCombat)
                        {
                            AnyCombatKids = true;
                            break;
                        }
                    }
                }

                if (!AnyCombatKids)
                {
                    PermissionToKid = true;
                }
                break;
            // Tossed never grants permission, even with no enemy in combat.
            case Explore_Movement.Player_States.Tossed:
                break;
            case Explore_Movement.Player_States.Climbing:
                PlayerFreeE = true;
                break;
        }

        // An unconditional yes overrides the scan results, which only the Paused and Interacting
        // cases produce.
        if (PlayerFreeE)
        {
            PermissionToKid = true;
        }

        return PermissionToKid;
    }
    /// <summary>
    /// The other out-of-combat routine, gated on the player's Explore_Movement being enabled rather
    /// than on KidCheckForCorrectPlayerModeM. Chasers here walk back to their starting x when the
    /// player leaves the box, instead of latching a side. DavidBlowie is kept out of the chase and
    /// patrol branches and handed to NonCombatBlowieM at the end. ChaserChecker runs only inside
    /// the branches that read EnemyAhead.
    /// </summary>
    private void InNonCombatMethod()
    {
        // Same stationary handling as the kid variant: the same clip mapping, the ItzySpider
        // exception and the Zompos hand-off, but without ChaserChecker first.
        if (!CanChase && !Patrols)
        {
            if (Player.transform.position.x < this.transform.position.x)
            {
                if (TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                else if (TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }
                else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }

                if (TypeOfEnemy != TypesOfEnemies.ItzySpider)
                {
                    MovementVector = Vector3.zero;
                }


            }
            else if (Player.transform.position.x > this.transform.position.x)
            {

                if (TypeOfEnemy != TypesOfEnemies.Zompos && TypeOfEnemy != TypesOfEnemies.Battys && TypeOfEnemy != TypesOfEnemies.PvtSalty && TypeOfEnemy != TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }
                else if (TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                if (TypeOfEnemy != TypesOfEnemies.ItzySpider)
                {
                    MovementVector = Vector3.zero;
                }
            }

            if(TypeOfEnemy == TypesOfEnemies.Zompos)
            {
                NonCombatHideAndSeekEnemy();
            }

        }
        else if (CanChase && Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy != TypesOfEnemies.DavidBlowie)
        {
            // PlayerInBounds is recomputed every frame. It uses the kid variant's box test plus
            // the player being in the Exploring state, so any other state counts as out of bounds
            // and sends the enemy home.
            if (Player.transform.position.x >= MinXChase && Player.transform.position.x <= MaxXChase && Player.transform.position.y < this.transform.position.y + HeighDiff && Player.transform.position.y > this.transform.position.y - HeighDiff && Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
            {
                PlayerInBounds = true;
            }
            else
            {
                PlayerInBounds = false;
            }

            // The home window is InitialX ± InitialOffset inclusive. Inside it, with the player
            // out of bounds, AtStart is set and the enemy stops facing the player. This runs
            // before the return step below, so on the frame the enemy enters the window it already
            // stops.
            if (this.transform.position.x <= InitialX + InitialOffset && this.transform.position.x >= InitialX - InitialOffset && PlayerInBounds == false)
            {
                AtStart = true;
                if (Player.transform.position.x < this.transform.position.x)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    }
                    else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    }

                    MovementVector = Vector3.zero;
                }
                if (Player.transform.position.x > this.transform.position.x)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    }
                    else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    }
                    MovementVector = Vector3.zero;
                }
            }

            // Walks back toward InitialX at ReturnSpeed. Example: InitialX 10, InitialOffset 0.5,
            // enemy at 12. MovementVector.x stays -ReturnSpeed until x is at or below 10.5, when
            // the window check sets AtStart and zeroes the vector. AtStart then stays true until
            // the player is in bounds again.
            if (PlayerInBounds == false && AtStart == false)
            {
                if (this.transform.position.x < InitialX)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[4].Text);
                    }
                    else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    }
                    MovementVector.x = ReturnSpeed;
                }
                if (this.transform.position.x > InitialX)
                {
                    if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[5].Text);
                    }
                    else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    }
                    MovementVector.x = -ReturnSpeed;
                }


            }
            // With the player in the box, AtStart is cleared, so the enemy walks home once the
            // player leaves.
            if (PlayerInBounds == true)
            {
                ChaserChecker();

                AtStart = false;

                // An enemy in the way stops the chaser, which faces the player with the PartyGhost
                // swap.
                if (EnemyAhead)
                {
                    MovementVector = Vector3.zero;
                    if (Player.transform.position.x < this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                    }
                    if (Player.transform.position.x > this.transform.position.x)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                    }
                }
                if (!EnemyAhead)
                {
                    // Chases straight toward the player's current x at ChaseSpeed. Nothing here
                    // limits the enemy's own x to MinXChase..MaxXChase. With equal x neither
                    // branch runs, and MovementVector keeps its previous value.
                    if (Player.transform.position.x < this.transform.position.x && EnemyAhead == false)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[5].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[0].Text);
                        }

                        MovementVector.x = -ChaseSpeed;
                    }
                    if (Player.transform.position.x > this.transform.position.x && EnemyAhead == false)
                    {
                        if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[4].Text);
                        }
                        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                        {
                            EnemyAnimator.Play(Anims[1].Text);
                        }
                        MovementVector.x = ChaseSpeed;
                    }
                }
            }
        }
        else if (CanChase && Player.GetComponent<Explore_Movement>().enabled == false)
        {
            // With the player's Explore_Movement disabled, a chaser simply stops on clip 0,
            // whichever side the player is on.
            MovementVector = Vector3.zero;
            EnemyAnimator.Play(Anims[0].Text);
        }
        else
        {

            // Reached by patrollers that cannot chase, and by a chasing DavidBlowie. A patroller
            // whose player has Explore_Movement disabled matches neither if below, so its
            // MovementVector is left as it was.
            if (Patrols && Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy != TypesOfEnemies.DavidBlowie)
            {
                // Seven states allow patrolling. The second if below is their exact complement, so
                // for a patroller with Explore_Movement enabled, exactly one of the two runs.
                if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Climbing || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Interacting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.FacePlanting || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Tossed || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Paused)
                {
                    ChaserChecker();
                    if (EnemyAhead)
                    {
                        MovementVector = Vector3.zero;
                        if (Player.transform.position.x < this.transform.position.x)
                        {
                            if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[1].Text);
                            }
                            else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[0].Text);
                            }
                        }
                        if (Player.transform.position.x > this.transform.position.x)
                        {
                            if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[0].Text);
                            }
                            else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                            {
                                EnemyAnimator.Play(Anims[1].Text);
                            }
                        }
                    }
                    if (!EnemyAhead)
                    {
                        // Unlike the kid variant, there is no stop while the player is Fighting;
                        // the patroller keeps walking.
                        if (GoingRight)
                        {
                            if (this.transform.position.x < MaxXChase)
                            {
                                if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                                {
                                    EnemyAnimator.Play(Anims[4].Text);
                                }
                                else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                                {
                                    EnemyAnimator.Play(Anims[1].Text);

                                }
                                //play the going right animation
                                if(MovementVector.x == 0)
                                {
                                    // From rest while going right, the else path applies: a 0.001
                                    // unit shift left, after which x is replaced by ChaseSpeed.
                                    if(GoingRight == false)
                                    {
                                        MovementVector.x = ChaseSpeed;
                                        this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                                    } else
                                    {
                                        MovementVector.x = (-ChaseSpeed);
                                        this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                                    }
                                }
                                MovementVector.x = ChaseSpeed;
                            }
                            else if (this.transform.position.x >= MaxXChase && WaiterTer == false)
                            {

                                // Turn-around at the right bound, as in the kid variant:
                                // PatrolTurner is started only while WaiterTer is false, and
                                // WaiterTer is then set.
                                EnemyAnimator.Play(Anims[0].Text);
                                MovementVector.x = 0;
                                StartCoroutine(PatrolTurner());
                                WaiterTer = true;
                            }
                        }
                        else if (GoingRight == false)
                        {
                            if (this.transform.position.x > MinXChase)
                            {
                                if (TypeOfEnemy != TypesOfEnemies.PartyGhost)
                                {
                                    EnemyAnimator.Play(Anims[5].Text);
                                }
                                else if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                                {
                                    EnemyAnimator.Play(Anims[0].Text);
                                }
                                //play the going left animation
                                if (MovementVector.x == 0)
                                {
                                    // From rest while going left, the first path applies: a 0.001
                                    // unit shift right, after which x is replaced by -ChaseSpeed.
                                    if (GoingRight == false)
                                    {
                                        MovementVector.x = ChaseSpeed;
                                        this.transform.position = new Vector3(this.transform.position.x + .001f, this.transform.position.y, this.transform.position.z);
                                    }
                                    else
                                    {
                                        MovementVector.x = (-ChaseSpeed);
                                        this.transform.position = new Vector3(this.transform.position.x - .001f, this.transform.position.y, this.transform.position.z);

                                    }
                                }
                                MovementVector.x = -ChaseSpeed;
                            }
                            else if (this.transform.position.x <= MaxXChase && WaiterTer == false)
                            {

                                // Turn-around at the left end: the enemy stops on clip 1 and one
                                // PatrolTurner is started.
                                EnemyAnimator.Play(Anims[1].Text);
                                MovementVector.x = 0;
                                StartCoroutine(PatrolTurner());
                                WaiterTer = true;
                            }

                        }

                    }
                    // Handler replaced each frame, only while the player is in one of the seven
                    // patrol states.
                    EnemyAnimator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(AttackCompleteDelegate);
                }

            }
            if (Patrols && Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy != TypesOfEnemies.DavidBlowie && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Climbing && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Interacting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.FacePlanting && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Tossed && Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Paused)


            {

                // The player is in some other state, so the patroller stands still facing them,
                // without the PartyGhost swap.
                MovementVector = Vector3.zero;
                if (Player.transform.position.x < this.transform.position.x)
                {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                if (Player.transform.position.x > this.transform.position.x)
                {
                    EnemyAnimator.Play(Anims[0].Text);
                }
            }



        }
        // Runs after whichever branch ran above, for DavidBlowie only and only while
        // Explore_Movement is enabled.
        if (Player.GetComponent<Explore_Movement>().enabled == true && TypeOfEnemy == TypesOfEnemies.DavidBlowie)
        {
            NonCombatBlowieM();
        }
    }


}
