/*
 * Drives three kinds of enemy behaviour on a partial MonoBehaviour, built to run once per frame,
 * as their per-call Lerp steps and Time.deltaTime use show. The first is a Blowie routine that
 * fades or blows at the player and otherwise patrols. The second is a party ghost that glides to
 * the player, grabs them and rises with them pinned below. The third is a tackling enemy run as a
 * four-state machine: StandingBy detects the player and starts a charge coroutine, Tackling dashes
 * along a captured direction, Waiting swaps perches and starts a fly-off coroutine, and Returning
 * steers back to the new perch. The coroutines and the state machine share TargetVector,
 * TargetVector2, LaunchPos, TackleOffset and RestPos, and TargetVector2 means a dash direction
 * during Tackling but a start position during Returning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Per-call Blowie update. While BeatableGhost is false, the enemy stands still. In that phase
    /// it fades its sprite and two lights out while the player is in a box of InitialOffset by
    /// HeighDiff around it, and fades them back in otherwise. Once BeatableGhost is true, the same
    /// box starts a one-time blow attack instead, and outside it the enemy faces the player or
    /// patrols, depending on EnemyAhead.
    /// </summary>
    void NonCombatBlowieM()
    {
        // If a BlowieSuckingHelperScr is attached but disabled, DeactivatorM is called on it, and
        // this repeats on every call for as long as it stays disabled.
        if (GetComponent<BlowieSuckingHelperScr>() != null)
        {
            if (GetComponent<BlowieSuckingHelperScr>().enabled == false)
            {
                GetComponent<BlowieSuckingHelperScr>().DeactivatorM();
            }
        }
        // SettedPlayerStartPos is cleared on every call; the test only skips a write when it is
        // already false.
        if (SettedPlayerStartPos)
        {
            SettedPlayerStartPos = false;
        }
        // In the fading phase MovementVector is zeroed first, so the enemy never moves here
        // whatever the bounds test decides.
        if (BeatableGhost == false)
        {
            MovementVector = Vector3.zero;
            // The player is in bounds when their x is within InitialOffset either side, edges
            // included, and their y is strictly within HeighDiff above or below. For example, with
            // the enemy at (5,0), InitialOffset 1 and HeighDiff 0.5, a player at (6,0.4) is in and
            // one at (6,0.5) is out.
            if (Player.transform.position.x >= transform.position.x - InitialOffset && Player.transform.position.x <= transform.position.x + InitialOffset)
            {
                if (Player.transform.position.y< transform.position.y+HeighDiff && Player.transform.position.y> transform.position.y - HeighDiff)
                {
                    PlayerInBounds = true;
                }
                else
                {
                    PlayerInBounds = false;
                }
            }
            else
            {
                PlayerInBounds = false;
            }
            if(PlayerInBounds)
            {
                // Lerp uses Values[6].ParamValue as t, so each call moves alpha that fraction of
                // the remaining way to 0. With t 0.1 alpha goes 1, 0.9, 0.81, an easing fade
                // rather than a jump.
                if(Spritter.color.a > 0)
                {
                    Color WConverse = Spritter.color;
                    WConverse.a = Mathf.Lerp(WConverse.a, 0, Values[6].ParamValue);
                    // InverseLerp(0,1,a) just clamps alpha into 0..1, so Values[2].ParamValue
                    // mirrors the sprite alpha and both lights scale with it. With Values[4] at 2
                    // and alpha 0.5, light 0 gets intensity 1; Values[3] feeds light 1 the same
                    // way.
                    Values[2].ParamValue = Mathf.InverseLerp(0, 1, WConverse.a);
                    EnemLights[0].intensity = Values[4].ParamValue* Values[2].ParamValue;
                    EnemLights[1].intensity = Values[3].ParamValue * Values[2].ParamValue;
                    Spritter.color = WConverse;
                }
            }
            else
            {
                // Out of bounds the same steps run toward alpha 1, bringing the sprite and both
                // lights back to full strength.
                if (Spritter.color.a < 1)
                {
                    Color WConverse = Spritter.color;
                    WConverse.a = Mathf.Lerp(WConverse.a, 1, Values[6].ParamValue);
                    Values[2].ParamValue = Mathf.InverseLerp(0, 1, WConverse.a);
                    EnemLights[0].intensity = Values[4].ParamValue * Values[2].ParamValue;
                    EnemLights[1].intensity = Values[3].ParamValue * Values[2].ParamValue;
                    Spritter.color = WConverse;
                }
            }


        }
        else//confirm that party is over
        {
            // The bounds test is repeated here because the fading branch above, which computed it,
            // is skipped once BeatableGhost is true.
            if (Player.transform.position.x >= transform.position.x - InitialOffset && Player.transform.position.x <= transform.position.x + InitialOffset)
            {
                if (Player.transform.position.y < transform.position.y + HeighDiff && Player.transform.position.y > transform.position.y - HeighDiff)
                {
                    PlayerInBounds = true;
                }
                else
                {
                    PlayerInBounds = false;
                }
            }
            else
            {
                PlayerInBounds = false;
            }
            if (PlayerInBounds && BeatableGhost)
            {
                
                // Blowing latches true the first time the player is in bounds, so the exclamation,
                // blow clip and charge sound fire once. It is never cleared in this method, and
                // while it stays set the patrol branch below cannot run either.
                if (Blowing == false)
                {
                    Blowing = true;
                    MovementVector = Vector3.zero;
                    Trackington.MakeExclamation(gameObject, ExclamationOffset);
                    // The blow clip follows PlayerRight or PlayerLeft; if neither flag is set, no
                    // clip is played but Blowing still latches.
                    if (PlayerRight)
                    {
                        EnemyAnimator.Play("Blowie R Blow");
                    }
                    else if (PlayerLeft)
                    {
                        EnemyAnimator.Play("Blowie L Blow");
                    }
                    Trackington.Testtem(GetComponent<AudioSource>(), ChargeSound);
                }

            }
            else if (PlayerInBounds == false && Blowing == false)
            {
                // Only while the player is out of bounds and no blow has started does the enemy
                // loop its idle sound and run ChaserChecker, whose EnemyAhead result picks between
                // facing the player and patrolling.
                Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
                ChaserChecker();
                if (EnemyAhead) //letting the enemies sniff you
                {
                    // With EnemyAhead set the enemy stands still and faces the player, using
                    // Anims[1] when the player is to the left and Anims[0] when to the right. When
                    // the x positions are exactly equal, neither clip is started.
                    MovementVector = Vector3.zero;
                    if (Player.transform.position.x < transform.position.x)
                    {
                        EnemyAnimator.Play(Anims[1].Text);
                    }
                    if (Player.transform.position.x > transform.position.x)
                    {
                        EnemyAnimator.Play(Anims[0].Text);
                    }
                }
                if(EnemyAhead == false)
                {
                    // Patrol needs Patrols set and a nonzero DistanceDiff. It walks at ChaseSpeed
                    // toward MaxXChase while GoingRight and toward MinXChase otherwise, turning
                    // around on the call where the limit is reached.
                    if (Patrols && DistanceDiff != 0)
                    {
                        if (GoingRight)
                        {
                            if (transform.position.x < MaxXChase)
                            {
                                EnemyAnimator.Play(Anims[0].Text);
                                MovementVector.x = ChaseSpeed;
                            }
                            else if (transform.position.x >= MaxXChase)
                            {
                                // On the turning call MovementVector.x is not rewritten, so it
                                // keeps the previous call's value until the next call sets the new
                                // direction.
                                GoingRight = false;
                            }
                        }
                        else if (GoingRight == false)
                        {
                            if (transform.position.x > MinXChase)
                            {
                                EnemyAnimator.Play(Anims[1].Text);
                                MovementVector.x = -ChaseSpeed;
                            }
                            else if (transform.position.x <= MinXChase)
                            {
                                GoingRight = true;
                            }
                        }


                        // The chase clip is assigned only when ChaseSound is set, and Play is
                        // called only when the source is not already playing.
                        if (ChaseSound != null)
                        {
                            GetComponent<AudioSource>().clip = ChaseSound;
                            if (GetComponent<AudioSource>().isPlaying == false)
                            {
                                GetComponent<AudioSource>().Play();
                            }
                        }

                    }
                }
            }
        }
        // AnimationCompleted is reassigned on every call, whichever branch ran, so
        // AttackCompleteDelegate stays hooked to the animator.
        EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
    }

    /// <summary>
    /// Runs the interaction for the PartyGhostInteracting case. The ghost first glides to a point
    /// just above the player while the player is held in the Interacting state. Once it hangs
    /// inside a small window above them, it grabs the player, pins them 0.16 below itself and
    /// rises. Values[0].ParamValue works as a Time.time deadline for starting PartyGhostLoadRutine.
    /// </summary>
    void InteractingEnemyMethod()
    {
        switch (InteractionType)
        {
            case TypeOfEnemyInteraction.PartyGhostInteracting:
                {
                    // Only Z is frozen during the approach, leaving X, Y and rotation free, and
                    // both solid colliders are switched off so neither blocks the glide.
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                    if (GetComponent<BoxCollider>().enabled == true)
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }
                    if (GetComponent<CapsuleCollider>().enabled == true)
                    {
                        GetComponent<CapsuleCollider>().enabled = false;
                    }
                    if (BeatableGhost == false)
                    {
                        if (PartyFailSafe == false)
                        {
                            // Before any grab, passing the deadline starts the load coroutine, and
                            // PartyFailSafe stops this test and the one at grab time from starting
                            // it again.
                            if (Time.time > Values[0].ParamValue)
                            {
                                StartCoroutine(PartyGhostLoadRutine());
                                PartyFailSafe = true;
                            }
                        }
                        // Grab window: the ghost's x is from 0.02 left to 0.01 right of the
                        // player, and its y is strictly between 0.14 and 0.18 above them. The
                        // approach target 0.155 above the player lies inside this window, so the
                        // glide below ends here.
                        if (transform.position.x > Player.transform.position.x - .02f && transform.position.x < Player.transform.position.x + .01f)
                        {
                            if (transform.position.y < Player.transform.position.y + .18f && transform.position.y > Player.transform.position.y + .14f)
                            {
                                // During the approach MovementVector.x is set to .0002, so a
                                // nonzero value marks the first grab frame. On that frame the load
                                // coroutine is started unless the deadline already did it, the
                                // marker is cleared and the charge sound plays.
                                if (MovementVector.x != 0)
                                {
                                    if(PartyFailSafe == false)
                                    {
                                        StartCoroutine(PartyGhostLoadRutine());
                                    }
                                    MovementVector.x = 0;
                                    Trackington.Testtem(GetComponent<AudioSource>(), ChargeSound);
                                }
                                // The player is moved to the Other state with gravity off, once,
                                // guarded by the state check. Their velocity and MovementVector
                                // are then zeroed and they are placed 0.16 below and 0.002 lower
                                // in z than the ghost.
                                if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Other)
                                {
                                    Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
                                    Player.GetComponent<Rigidbody>().useGravity = false;
                                }
                                Trackington.MakeCharacterPlayForLeftOrRight("R Jump D", "L Jump D");
                                Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                                Player.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
                                Player.transform.position = transform.position + new Vector3(0, -.16f, -.002f);
                                // The ghost is locked to vertical motion with gravity off and
                                // given an upward velocity of 1.5 × ChaseSpeed. It also gets a
                                // direct upward translate of 1.75 × ChaseSpeed per second;
                                // ChaseSpeed 1 gives velocity 1.5 and a step of about 0.029 at 60
                                // frames per second.
                                GetComponent<Rigidbody>().constraints =
                                    RigidbodyConstraints.FreezePositionX
                                | RigidbodyConstraints.FreezeRotation
                                | RigidbodyConstraints.FreezePositionZ;
                                GetComponent<Rigidbody>().useGravity = false;
                                GetComponent<Rigidbody>().velocity = new Vector3(0, ChaseSpeed * 1.5f, 0);
                                transform.Translate(Vector3.up * (ChaseSpeed * 1.75f) * Time.deltaTime);
                                // The grab pushes the deadline six seconds ahead and sets
                                // BeatableGhost, so every later call takes the carrying branch
                                // below instead.
                                PartyFailSafe = true;
                                Values[0].ParamValue = Time.time + 6;
                                BeatableGhost = true;
                            }
                            else
                            {
                                // The player is switched to Interacting only once, guarded by the
                                // state check. That single switch also zeroes their motion, clears
                                // TouchedEnemy and hides the battle HUD.
                                if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Interacting)
                                {
                                    Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                                    Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                                    Player.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
                                    Player.GetComponent<Explore_Movement>().TouchedEnemy = null;
                                    Player.GetComponent<Explore_Movement>().Battle_HUD.SetActive(false);
                                }
                                // The ghost eases toward a point 0.155 above the player with
                                // SmoothDamp and a 0.4 second smooth time. MothLaunchVect carries
                                // the damping velocity from frame to frame, so it must persist
                                // across calls for the easing to work.
                                Vector3 MoveTarget = new Vector3(Player.transform.position.x, Player.transform.position.y + .155f, Player.transform.position.z);
                                // Both outcomes set MovementVector.x to .0002, so whichever side
                                // the ghost is on, it is flagged as approaching for the grab test
                                // above.
                                if (transform.position.x < Player.transform.position.x - .01f)
                                {
                                    MovementVector.x = .0002f;
                                }
                                else
                                {
                                    MovementVector.x = .0002f;
                                }
                                transform.position = Vector3.SmoothDamp(transform.position, MoveTarget, ref MothLaunchVect, .4f);
                            }

                        }
                        else
                        {
                            // Same approach steps as above, taken when the ghost is outside the
                            // grab window horizontally.
                            if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Interacting)
                            {
                                Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                                Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                                Player.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
                                Player.GetComponent<Explore_Movement>().TouchedEnemy = null;
                                Player.GetComponent<Explore_Movement>().Battle_HUD.SetActive(false);
                            }
                            Vector3 MoveTarget = new Vector3(Player.transform.position.x, Player.transform.position.y + .155f, Player.transform.position.z);
                            if (transform.position.x < Player.transform.position.x - .01f)
                            {
                                MovementVector.x = .0002f;
                            }
                            else
                            {
                                MovementVector.x = .0002f;
                            }
                            transform.position = Vector3.SmoothDamp(transform.position, MoveTarget, ref MothLaunchVect, .4f);
                        }
                    }
                    else
                    {
                        // Carrying phase: once the deadline set at grab time has passed,
                        // PartyGhostLoadRutine is started from here.
                        if (Time.time > Values[0].ParamValue)
                        {
                            StartCoroutine(PartyGhostLoadRutine());
                            PartyFailSafe = true;
                        }
                        // A nonzero MovementVector.x here would mean the approach marker was never
                        // cleared; the coroutine starts, the marker resets and the charge sound
                        // plays.
                        if (MovementVector.x != 0)
                        {
                            StartCoroutine(PartyGhostLoadRutine());
                            MovementVector.x = 0;
                            Trackington.Testtem(GetComponent<AudioSource>(), ChargeSound);
                        }
                        // The remaining steps repeat the grab on every call. The player stays
                        // pinned 0.16 below the ghost with zero velocity, and the ghost keeps
                        // rising on its X-locked body and the per-frame translate.
                        if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Other)
                        {
                            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
                            Player.GetComponent<Rigidbody>().useGravity = false;
                        }
                        Trackington.MakeCharacterPlayForLeftOrRight("R Jump D", "L Jump D");
                        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        Player.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
                        Player.transform.position = transform.position + new Vector3(0, -.16f, -.002f);
                        GetComponent<Rigidbody>().constraints =
                            RigidbodyConstraints.FreezePositionX
                        | RigidbodyConstraints.FreezeRotation
                        | RigidbodyConstraints.FreezePositionZ;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().velocity = new Vector3(0, ChaseSpeed * 1.5f, 0);
                        transform.Translate(Vector3.up * (ChaseSpeed * 1.75f) * Time.deltaTime);
                    }
                    return;
                }
        }
    }


    /// <summary>
    /// Per-call state machine for the tackling enemy. The first calls cache the box, capsule and
    /// sphere colliders, plus the box's starting y size and the capsule's starting height. The
    /// state switch is skipped on the call that caches the sphere, and it needs all three colliders
    /// to be found. After the switch, Rigidbody constraints and collider sizes are adjusted from
    /// CurrTackle.
    /// </summary>
    void TacklingEnemy()
    {
        if(BoxerBox == null)
        {
            // IniBoxer and IniCaps are read only when caching, so they hold the sizes restored
            // after the Waiting stretch further down.
            IniBoxer = GetComponent<BoxCollider>().size.y;
            BoxerBox=GetComponent<BoxCollider>();
        }
        if(CapsCap == null)
        {
            IniCaps= GetComponent<CapsuleCollider>().height;
            CapsCap= GetComponent<CapsuleCollider>();
        }
        if(EsperSpher == null)
        {
            EsperSpher = GetComponent<SphereCollider>();
        }
        else
        {
            if (CapsCap != null && BoxerBox != null && EsperSpher != null)
            {
                switch (CurrTackle)
                {
                    case TacklingStates.StandingBy:
                        {
                            // StandingBy: the enemy rests on its perch with all three colliders
                            // off. It faces the player with Anims[0] when the player is right of
                            // it or level, and Anims[1] otherwise. The IsPlaying checks stop the
                            // clip from restarting every call.
                            DeactivateComp(CapsCap);
                            DeactivateComp(BoxerBox);
                            DeactivateComp(EsperSpher);
                            if (Player.transform.position.x >= transform.position.x)
                            {
                                if(EnemyAnimator.IsPlaying(Anims[0].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[0].Text);
                                }
                            }
                            else
                            {
                                if (EnemyAnimator.IsPlaying(Anims[1].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[1].Text);
                                }
                            }
                            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
                            // RestPos tells which perch the enemy sits on, and together with
                            // GoingRight it decides which side is watched. At the initial perch
                            // the enemy looks the way GoingRight points, and at the secondary
                            // perch the opposite way.
                            switch (RestPos)
                            {
                                case TacklingPos.AtInitial:
                                    {
                                        // Vertical motion is zeroed only at the initial perch; the
                                        // secondary case leaves MovementVector as it was.
                                        MovementVector.y = 0;
                                        if (GoingRight)
                                        {
                                            // Detection reach is InitialOffset / DetectFrac *
                                            // DetectMult, evaluated left to right, so 2 / 4 * 3
                                            // gives 1.5 units. The player must also be below
                                            // InitialPos.y and less than HeighDiff below the
                                            // enemy. ReadyToTackle stops the charge coroutine from
                                            // being started again before Tackling clears the flag.
                                            if (ReadyToTackle == false && Player.transform.position.x > transform.position.x && Player.transform.position.x < transform.position.x + InitialOffset/DetectFrac*DetectMult)
                                            {
                                                if (Player.transform.position.y < InitialPos.y && Player.transform.position.y > transform.position.y - HeighDiff)
                                                {
                                                    StartCoroutine(WaitToTackleRutine());
                                                    ReadyToTackle = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (ReadyToTackle == false && Player.transform.position.x < transform.position.x && Player.transform.position.x > transform.position.x - InitialOffset/DetectFrac * DetectMult)
                                            {
                                                if (Player.transform.position.y < InitialPos.y && Player.transform.position.y > transform.position.y - HeighDiff)
                                                {
                                                    StartCoroutine(WaitToTackleRutine());
                                                    ReadyToTackle = true;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case TacklingPos.AtSecondary:
                                    {
                                        if (GoingRight)
                                        {
                                            // Secondary perch: the sides are mirrored, and the
                                            // upper height limit comes from SecondaryPos.y.
                                            if (ReadyToTackle == false && Player.transform.position.x < transform.position.x && Player.transform.position.x > transform.position.x - InitialOffset/DetectFrac * DetectMult)
                                            {
                                                if (Player.transform.position.y < SecondaryPos.y && Player.transform.position.y > transform.position.y - HeighDiff)
                                                {
                                                    StartCoroutine(WaitToTackleRutine());
                                                    ReadyToTackle = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (ReadyToTackle == false && Player.transform.position.x > transform.position.x && Player.transform.position.x < transform.position.x + InitialOffset/DetectFrac * DetectMult)
                                            {
                                                if (Player.transform.position.y < SecondaryPos.y && Player.transform.position.y > transform.position.y - HeighDiff)
                                                {
                                                    StartCoroutine(WaitToTackleRutine());
                                                    ReadyToTackle = true;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case TacklingStates.Tackling:
                        {
                            // Tackling: the sphere is enabled as a trigger for the dash. Its
                            // enabled flag is what tells Waiting, on its first call, that a dash
                            // just ended. Anims[2] and Anims[3] are picked by the same
                            // right-or-left test as the idle clips.
                            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
                            ActivateComp(EsperSpher);
                            EsperSpher.isTrigger = true;
                            if(ReadyToTackle)
                            {
                                ReadyToTackle = false;
                            }
                            if (Player.transform.position.x >= transform.position.x)
                            {
                                if (EnemyAnimator.IsPlaying(Anims[2].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[2].Text);
                                }
                            }
                            else
                            {
                                if (EnemyAnimator.IsPlaying(Anims[3].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[3].Text);
                                }
                            }
                            // Each RestPos and GoingRight pair dashes along TargetVector2, the
                            // unit direction captured at launch, until x passes TargetVector.x +
                            // TackleOffset. The comparison sign matches the direction of travel,
                            // and passing the end point switches the enemy to Waiting.
                            switch (RestPos)
                            {
                                case TacklingPos.AtInitial://to left
                                    {
                                        if(GoingRight)
                                        {
                                            // The outer tests split dives, where the target was at
                                            // or below LaunchPos.y, from climbs, where it was
                                            // above.
                                            if (transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y)
                                            {
                                                if(transform.position.y > Player.transform.position.y)
                                                {
                                                    // Vertical speed gets a bend from InverseLerp(end x,
                                                    // InitialPos.x, x), which is 1 at the perch and 0 at
                                                    // the end point, so the bend fades during the dash.
                                                    // With the end at 4, the perch at 0 and x at 1 it is
                                                    // 0.75. Then BendY 2, ChaseSpeed 1 and direction y
                                                    // -0.6 give a y speed of -0.6 × 2.5 = -1.5.
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if(Player.transform.position.y - BattiesSafeOffset > transform.position.y)
                                                {
                                                    // If the player is more than BattiesSafeOffset above
                                                    // the enemy, the y term uses -ChaseSpeed minus a
                                                    // bend measured from the enemy's y position. Within
                                                    // that margin, y motion stops and only x continues.
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed- BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                // When the captured direction is nearly vertical (x
                                                // within ±0.1) and the enemy has dropped below the
                                                // player, TargetVector2.x is forced to 1. Otherwise
                                                // x would barely change and the end-point test that
                                                // leads to Waiting might never be passed.
                                                if(TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//his reaching the maximum it can and needs to charge down
                                                {
                                                    if (transform.position.y< Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = 1;//charge down based on what stage he is
                                                    }
                                                }                                            
                                            }
                                            else if (transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y)//going to move up
                                            {
                                                // In a climb, the bend applies while the enemy is
                                                // still below the player, and the fallback tests
                                                // mirror the dive with the safe offset added instead
                                                // of subtracted.
                                                if (transform.position.y < Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y + BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                // A near-vertical climb that has risen above the
                                                // player is given full horizontal speed in the same
                                                // way.
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//down
                                                {
                                                    if (transform.position.y > Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = 1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Past the end point the dash is over; the Waiting
                                                // case takes over from the next call.
                                                CurrTackle = TacklingStates.Waiting;
                                            }
                                        }
                                        else if(GoingRight == false)
                                        {
                                            // Leftward dash from the initial perch: the same steps
                                            // run with >= tests, and x is forced to -1.
                                            if (transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y)
                                            {
                                                if (transform.position.y > Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x - TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y - BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//his reaching the maximum it can and needs to charge down
                                                {
                                                    if (transform.position.y < Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = -1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else if (transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y)//going to move up
                                            {
                                                if (transform.position.y < Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y + BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//down
                                                {
                                                    if (transform.position.y > Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = -1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                CurrTackle = TacklingStates.Waiting;
                                            }
                                        }
                                    }
                                    break;
                                case TacklingPos.AtSecondary://to right
                                    {
                                        if (GoingRight)
                                        {
                                            // Secondary perch with GoingRight: the player was
                                            // detected on the left, so the dash runs leftward with
                                            // >= tests and x is forced to -1.
                                            if (transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y)
                                            {
                                                if (transform.position.y > Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x - TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y - BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//his reaching the maximum it can and needs to charge down
                                                {
                                                    if (transform.position.y< Player.transform.position.y)
                                                    { 
                                                        TargetVector2.x = -1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else if (transform.position.x >= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y)//going to move up
                                            {
                                                if (transform.position.y < Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y + BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//down
                                                {
                                                    if (transform.position.y > Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = -1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                CurrTackle = TacklingStates.Waiting;
                                            }
                                        }
                                        else if (GoingRight == false)
                                        {
                                            // Secondary perch without GoingRight: the player was
                                            // detected on the right, so the dash runs rightward
                                            // with <= tests and x is forced to 1.
                                            if (transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y <= LaunchPos.y)
                                            {
                                                if (transform.position.y > Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y - BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//his reaching the maximum it can and needs to charge down
                                                {
                                                    if (transform.position.y < Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = 1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else if (transform.position.x <= TargetVector.x + TackleOffset && TargetVector.y > LaunchPos.y)//going to move up
                                            {
                                                if (transform.position.y < Player.transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * (ChaseSpeed + BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.x)), TargetVector2.z);
                                                }
                                                else if (Player.transform.position.y + BattiesSafeOffset > transform.position.y)
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, TargetVector2.y * -ChaseSpeed - BendY * Mathf.InverseLerp(TargetVector.x + TackleOffset, InitialPos.x, transform.position.y), TargetVector2.z);
                                                }
                                                else
                                                {
                                                    MovementVector = new Vector3(TargetVector2.x * ChaseSpeed, 0, TargetVector2.z);
                                                }
                                                if (TargetVector2.x >= -.1f && TargetVector2.x <= .1f)//down
                                                {
                                                    if (transform.position.y > Player.transform.position.y)
                                                    {
                                                        TargetVector2.x = 1;//charge down based on what stage he is
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                CurrTackle = TacklingStates.Waiting;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case TacklingStates.Waiting:
                        {
                            // Waiting: the enemy faces the player with the idle clips and loops
                            // the idle sound.
                            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
                            if (Player.transform.position.x >= transform.position.x)
                            {
                                if (EnemyAnimator.IsPlaying(Anims[0].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[0].Text);
                                }
                            }
                            else
                            {
                                if (EnemyAnimator.IsPlaying(Anims[1].Text) == false)
                                {
                                    EnemyAnimator.Play(Anims[1].Text);
                                }
                            }
                            // The sphere still being enabled marks the first Waiting call, so this
                            // block runs once per tackle. It stops the enemy, freezes X so only Y
                            // can change, turns the solid colliders back on, swaps the perch,
                            // starts the fly-off timer and finally disables the sphere.
                            if (EsperSpher.enabled)
                            {
                                MovementVector = Vector3.zero;
                                GetComponent<Rigidbody>().constraints =
                                    RigidbodyConstraints.FreezePositionX|
                                    RigidbodyConstraints.FreezeRotation|
                                    RigidbodyConstraints.FreezePositionZ;
                                ActivateComp(CapsCap);
                                ActivateComp(BoxerBox);
                                // SpecialJumping is a fresh local that starts false, and the
                                // else-if lets only one swap run: AtInitial becomes AtSecondary
                                // and the other way round.
                                bool SpecialJumping = false;
                                if (SpecialJumping == false && RestPos == TacklingPos.AtInitial)
                                {
                                    RestPos = TacklingPos.AtSecondary; SpecialJumping = true;
                                }
                                else if (SpecialJumping == false && RestPos == TacklingPos.AtSecondary)
                                {
                                    RestPos = TacklingPos.AtInitial; SpecialJumping = true;
                                }
                                StartCoroutine(WaitToFlyOffRutine());
                                DeactivateComp(EsperSpher);
                            }
                        }
                        break;
                    case TacklingStates.Returning:
                        {
                            // Returning: all colliders are off while the enemy steers toward
                            // TargetVector, the perch chosen in WaitToFlyOffRutine. Within 0.1 on
                            // both axes it becomes StandingBy and stops.
                            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
                            DeactivateComp(CapsCap);
                            DeactivateComp(BoxerBox);
                            DeactivateComp(EsperSpher);
                            //if at position
                            if (transform.position.x <= TargetVector.x + .1f && transform.position.x >= TargetVector.x - .1f)
                            {
                                if (transform.position.y <= TargetVector.y + .1f && transform.position.y >= TargetVector.y - .1f)
                                {
                                    CurrTackle = TacklingStates.StandingBy;
                                    MovementVector = Vector3.zero;
                                }
                                else
                                {
                                    //if its below return to pos
                                    if (transform.position.y < TargetVector.y)
                                    {
                                        // Here TargetVector2 holds the position where the return
                                        // began, so InverseLerp(start x, perch x, x) grows from 0
                                        // to 1 along the way. The climb speed therefore rises from
                                        // ChaseSpeed to ChaseSpeed + BendY; a start of 4, a perch
                                        // of 0 and x of 2 give 0.5, which with BendY 2 and
                                        // ChaseSpeed 1 means a climb at 2.
                                        MovementVector.y = Mathf.InverseLerp(TargetVector2.x,TargetVector.x, transform.position.x)*BendY + ChaseSpeed;
                                    }
                                    else if (transform.position.y > TargetVector.y)
                                    {
                                        // Above the perch height the enemy sinks at half
                                        // ChaseSpeed, while x moves toward the perch at full
                                        // ChaseSpeed.
                                        MovementVector.y = -(ChaseSpeed / 2);
                                    }
                                    else
                                    {
                                        MovementVector.y = 0;
                                    }
                                    if (transform.position.x > TargetVector.x)
                                    {
                                        MovementVector.x = -ChaseSpeed;
                                    }
                                    else if (transform.position.x < TargetVector.x)
                                    {
                                        MovementVector.x = ChaseSpeed;
                                    }
                                    else if(transform.position.x == TargetVector.x)
                                    {
                                        MovementVector.x = 0;
                                    }
                                }
                            }
                            //if not at position
                            else
                            {
                                //if its below return to pos
                                if (transform.position.y < TargetVector.y)
                                {
                                    // Outside the x window the same steering runs, so x and y are
                                    // corrected on the same call.
                                    MovementVector.y = Mathf.InverseLerp(TargetVector2.x, TargetVector.x, transform.position.x) * BendY + ChaseSpeed;
                                }
                                else if (transform.position.y > TargetVector.y)
                                {
                                    MovementVector.y = -(ChaseSpeed / 2);
                                }
                                else
                                {
                                    MovementVector.y = 0;
                                }
                                if (transform.position.x > TargetVector.x)
                                {
                                    MovementVector.x = -ChaseSpeed;
                                }
                                else if (transform.position.x < TargetVector.x)
                                {
                                    MovementVector.x = ChaseSpeed;
                                }
                                else if (transform.position.x == TargetVector.x)
                                {
                                    MovementVector.x = 0;
                                }
                            }
                        }
                        break;
                }
                // Returning above InitialPos.y also freezes Y, and at or below that height
                // Returning keeps whatever constraints it already had. StandingBy and Tackling get
                // only rotation and Z frozen, and Waiting keeps the X lock it set on entry.
                if(CurrTackle == TacklingStates.Returning)
                {
                    if(transform.position.y > InitialPos.y)
                    {
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation 
                            | RigidbodyConstraints.FreezePositionY
                            | RigidbodyConstraints.FreezePositionZ;
                    }
                }
                else if(CurrTackle != TacklingStates.Waiting)
                {
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation 
                        | RigidbodyConstraints.FreezePositionZ;                 
                }
                // If the box reference has been lost, both the box and the capsule are fetched
                // again before any size change.
                if(BoxerBox == null)
                {
                    CapsCap = GetComponent<CapsuleCollider>();
                    BoxerBox = GetComponent<BoxCollider>();
                }
                else
                {
                    // In Waiting, while the enemy is above the player, the box's y size and the
                    // capsule's height grow by CollsDiffer × InverseLerp(y, y - CollsDiffer,
                    // player y). That factor is 0 with the player level and 1 once they are
                    // CollsDiffer or more below; CollsDiffer 0.4 with the player 0.2 below adds
                    // 0.2.
                    if(CurrTackle == TacklingStates.Waiting)
                    {
                        if(transform.position.y > Player.transform.position.y)
                        {
                            BoxerBox.size = new Vector3(BoxerBox.size.x, IniBoxer + CollsDiffer * Mathf.InverseLerp(transform.position.y, transform.position.y - CollsDiffer, Player.transform.position.y), BoxerBox.size.z);
                            CapsCap.height = IniCaps + CollsDiffer * Mathf.InverseLerp(transform.position.y, transform.position.y - CollsDiffer, Player.transform.position.y);
                        }
                    }
                    else
                    {
                        // Outside Waiting both shapes return to the cached sizes, with the capsule
                        // height alone deciding whether a reset is needed.
                        if(CapsCap.height != IniCaps)
                        {
                            BoxerBox.size = new Vector3(BoxerBox.size.x, IniBoxer, BoxerBox.size.z);
                            CapsCap.height = IniCaps;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Started once when Waiting begins. After AttackTime seconds it unlocks X and Y and targets
    /// the perch matching the already swapped RestPos. It stores the current position in
    /// TargetVector2 as the start point for the Returning climb, turns the colliders off, and sets
    /// the player back to Exploring if TouchedEnemy is this enemy. It then switches to Returning.
    /// </summary>
    IEnumerator WaitToFlyOffRutine()
    {
        yield return new WaitForSeconds(AttackTime);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        switch (RestPos)
        {
            case TacklingPos.AtInitial:
                {
                    TargetVector = InitialPos;
                }
                break;
            case TacklingPos.AtSecondary:
                {
                    TargetVector = SecondaryPos;
                }
                break;
        }
        TargetVector2 = transform.position;
        DeactivateComp(CapsCap);
        DeactivateComp(BoxerBox);
        DeactivateComp(EsperSpher);
        if (Player.GetComponent<Explore_Movement>().TouchedEnemy == gameObject)
        {
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
        }
        CurrTackle = TacklingStates.Returning;
    }

    /// <summary>
    /// Turns a collider on only when it is off; a null collider would throw when its enabled flag
    /// is read.
    /// </summary>
    void ActivateComp(Collider Comper)
    {
        if(Comper.enabled == false)
        {
            Comper.enabled = true;
        }
    }
    /// <summary>
    /// Turns a collider off only when it is on, the mirror of ActivateComp.
    /// </summary>
    void DeactivateComp(Collider Comper)
    {
        if (Comper.enabled ==true)
        {
            Comper.enabled = false;
        }
    }

    /// <summary>
    /// Charge delay: after ChargeTime seconds it reads the player's position at that moment, not at
    /// detection, keeping the enemy's own z. It stores the normalized launch-to-target direction in
    /// TargetVector2; a launch at (0,2) and a player at (3,-2) give (3,-4), normalized to
    /// (0.6,-0.8). TackleOffset takes the sign of the player's side, so the end point lies past the
    /// player by its magnitude, and then the state becomes Tackling.
    /// </summary>
    IEnumerator WaitToTackleRutine()
    {
        yield return new WaitForSeconds(ChargeTime);
        TargetVector = new Vector3(Player.transform.position.x, Player.transform.position.y, transform.position.z);
        LaunchPos = transform.position;
        TargetVector2 = (TargetVector - LaunchPos);
        TargetVector2 = TargetVector2.normalized;
        if (Player.transform.position.x >= LaunchPos.x)
        {
            if(TackleOffset < 0)
            {
                TackleOffset *= -1;
            }
        }
        else
        {
            if(TackleOffset > 0)
            {
                TackleOffset *= -1;
            }
        }
        CurrTackle = TacklingStates.Tackling;
    }

}
