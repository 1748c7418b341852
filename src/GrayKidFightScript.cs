/*
 * Runs a boss enemy as a state machine that advances once per frame. Update dispatches on
 * CurrMode. Collision and trigger callbacks, and the tk2d animation-completed delegates, move the
 * boss between modes: running to an arena edge, attacks (tackle dash, projectile cutting, pogo
 * bounces, high jump with sky dive), lying stuck after a dive, and close combat with the player.
 * Timing uses one shared scheme: Values[TimeChecker] is refreshed to Time.time each managed frame
 * and compared with a ChargeUpper deadline, which the start and restart helpers set as
 * ChargeUnityTime plus a tuned delay. Tuning numbers, clip names and sounds sit in the Values,
 * Anims and AuClips lists, and AcceleratorMethod raises many of them in steps as the boss's hit
 * points fall. The player's movement, health, stamina and shield components are read and written
 * directly to deal damage, toss the player and move them in and out of the Fighting state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// The GetComponent calls below expect this object to also carry a Rigidbody, an AudioSource, a
/// BoxCollider, a tk2dSprite, a tk2dSpriteAnimator and a BossHealthPointsScript. The Values list
/// must hold an entry for every index read, up to 53, or the list indexer throws.
/// </summary>
public class GrayKidFightScript : MonoBehaviour
{
    /// <summary>
    /// Helper created with the component; all player lookup, sound playback, animation,
    /// camera-shake, icon toggling and random-number calls made throughout the class go through it.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Clip names played through Amminator, indexed by Moves or by raw number; each entry exposes
    /// the name as Text.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning numbers that are also rewritten at run time. The timers store absolute times in these
    /// entries, and AcceleratorMethod scales speeds and counts in place, so the inspector values
    /// are only the starting state.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Sound clips indexed by the Audios enum; each entry exposes Clip.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Entries of Values, Anims and AuClips read by name; each value is the entry's index in its list.
    /// The entries read by raw index (Values 1, 2, 8, 11, 19, 45; Anims 7, 10, 14, 15) are left free.
    /// </summary>
    public enum Floats
    {
        TimeChecker = 0, HorizontalThrustTopSpeed = 3, AirThrustTopSpeed = 4, SlownessThreshX = 5, HighJumpSpeed = 6, SkyDiveSpeed = 7,
        ProjectileSpeed = 9, ChargeUnityTime = 10, BossRestTime = 12, AttackAmMin = 13, ChargeUpper = 14, CombatLeaveUpper = 15,
        AdditionalTimeToCombatLeave = 16, CombatRepelTimer = 17, TickedTime = 18, DoNothing = 20, UpperWaitReduction = 21,
        SlownessThresholdIncrease = 22, AirThrustMultiplier = 23, CutStopperReducer = 24, BouncesAuger = 25, UpperBouncesAuger = 26,
        HealthDivider = 27, RandomChargeDivider = 28, PogoMinJump = 29, PogoPlusJump = 30, PogoEndYerLess = 31, HighJumpMin = 32,
        HighJumpPlus = 33, FixedPushForce = 34, ThrustingDamage = 35, PogoThrustDamage = 36, SkyDiveDamage = 37, AttackDamage = 38,
        ProjectileDamage = 39, CloseCombatFighterFrame = 40, LayedAttackFrame = 41, CounterStaminaRegen = 42, MinChargeStunT = 43,
        MaxStunTime = 44, MAxAnger = 51, AngrySmokeMax = 52, AngerLosterSpeed = 53
    }
    /// <summary>
    /// Values follow declaration order from 0, so PogoJumping reads AuClips[0] and BossJumping
    /// reads AuClips[11]; the list must be ordered to match.
    /// </summary>
    public enum Audios
    {
        PogoJumping, BossFall, BlockingSound, PlayerAttackedSound, RunningSound, PreTacklingSound, ThrustingDash, PreAirborneSound,
        ShootingSound, BossSkyDive, OWWSound, BossJumping
    }
    /// <summary>
    /// Indices into Anims. Horz_Blocking1 to Horz_Blocking3 must sit at 1 to 3, because the block
    /// reactions play Anims[Random.Range(1, 4)] directly, and that integer overload never returns
    /// 4.
    /// </summary>
    public enum Moves
    {
        Idle = 0, Horz_Blocking1 = 1, Horz_Blocking2 = 2, Horz_Blocking3 = 3, Counter_Action = 4, Big_Flinch = 5, Stun_Idle = 6,
        Airborne_Setting = 8, Airborne_Attack = 9, Fly_South = 11, Tackle_Attack = 12, Plain_Trouncing = 13, Close_Combat_Attack = 16,
        Layed_Attack = 17, Close_Combat_Hint = 18, Layed_Hinting = 19, Cut_Attack_Prep = 20, Shooting_North = 21, Cutting_North = 22
    }

    /// <summary>
    /// Player object found in Start; every collision handler compares the other object with it by
    /// reference.
    /// </summary>
    private GameObject PlayerS;
    /// <summary>
    /// Player movement and fight state. Its Over_State is read here (Tossed blocks entering combat)
    /// and written here to move the player between Fighting, Exploring and Tossed.
    /// </summary>
    private Explore_Movement Explorer;
    private PlayerHeatlhScript PlayerHealth;

    /// <summary>
    /// Boss health component. Its Defending flag is driven each frame by BoolsManagerMethod and the
    /// combat sub-states, and CurrentHp and MaxHp feed the speed-up and move-choice thresholds.
    /// </summary>
    private BossHealthPointsScript HealthScript;
    /// <summary>
    /// Speed stage, set to 1 in Start and raised by AcceleratorMethod. It scales the jump heights
    /// and the ComparationValue threshold, and from stage 4 on the trail shows while moving.
    /// </summary>
    public int CurrSpeed;
    /// <summary>
    /// Hit points at or below which AcceleratorMethod applies the next speed-up. Start replaces the
    /// 20000 initializer before any use, and each speed-up step recomputes it.
    /// </summary>
    int ComparationValue = 20000;
    /// <summary>
    /// Hit-point line for move choice. Above it, ChargeEndM and PreJumpDelegator use their random
    /// pools; at or below it, ChargeEndM always goes to the jump wind-up and PreJumpDelegator uses
    /// its wider pool. Start replaces the initializer.
    /// </summary>
    int SameChargeThresh = 20000;
    /// <summary>
    /// Anger level. It is set to MAxAnger while stunned and decays outside InCombat and Stuck.
    /// While above zero, combat attacks without a hint, the repel wait shortens to 0.1 s and the
    /// sprite is tinted.
    /// </summary>
    public float CurrentAnger;

    /// <summary>
    /// Attacks counted since the last reset. Once it reaches floor(Values[19]), the next charge is
    /// forced into the high jump and sky dive. It is reset to 0 only on the high-jump paths in
    /// RealFight mode.
    /// </summary>
    private int NumberOfCharges;
    /// <summary>
    /// Shots or pogo bounces made in the current cutting or pogo attack; compared with
    /// ceil(AttackAmMin) to decide whether another follows.
    /// </summary>
    private int AttacksCounter;

    /// <summary>
    /// Direction of the current pogo thrust. It is fixed at the top of each pogo jump and also used
    /// as the push direction when that thrust hits the player.
    /// </summary>
    Vector3 AirThrustVector;

    /// <summary>
    /// Absolute y the pogo and high jumps rise to, set when the attack is chosen.
    /// </summary>
    float JumpTop;
    /// <summary>
    /// Height the high jump took off from. It sizes the sky-dive tracking band and is where the
    /// boss is snapped back to on landing.
    /// </summary>
    float FloorBase;

    /// <summary>
    /// True once a shot has been fired in the current cutting interval. It is cleared at each
    /// interval deadline and on every frame the mode is not Cutting.
    /// </summary>
    bool Attacked;
    /// <summary>
    /// Hit guard so the dash, pogo and dive attacks damage the player at most once each; each
    /// attack start resets it to false.
    /// </summary>
    bool ProcessedDamage;

    /// <summary>
    /// Projectile spawn offset from the boss. CuttingMethod flips the sign of the x part to the
    /// facing side before the first shot.
    /// </summary>
    float CutsOffsetX = 0.15F;
    float CutsOffsetY = -0.01F;

    
    /// <summary>
    /// Striking capsule, enabled only during Thrusting and PogoThrust and placed at the sprite's
    /// front by CapsuleForThrustManager.
    /// </summary>
    public CapsuleCollider CapsColl;
    /// <summary>
    /// Body collider. It is turned off during PogoJump and HighJump, and its bounds place the block
    /// effects at the sprite's front edge.
    /// </summary>
    public CapsuleCollider NonCaps;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Amminator;
    /// <summary>
    /// Rest clip that InternStateM and CombatAnimsDelgater return to; the combat states set it to
    /// Idle or Stun_Idle.
    /// </summary>
    string PreAnim;

    /// <summary>
    /// Latch so a block or flinch reaction plays once per player attack. It is cleared when the
    /// player's fight state leaves Attacking, or, in the hint and single-timer paths, when the
    /// player is Selecting and not attacking.
    /// </summary>
    public bool LimitedAnim;

    /// <summary>
    /// Attack family stored in PrevAttack, so the same family is not picked twice in a row; None
    /// only holds at start.
    /// </summary>
    public enum AttackModers
    {
        None,
        Slashing,
        Pogo,
        Tackling,
        SkyDiving
    }


    /// <summary>
    /// Top-level modes dispatched by OverManagermethod and the collision callbacks. Waiting and
    /// Inactive have no case in the dispatch, so only the shared per-frame steps run in them.
    /// </summary>
    public enum AttackModes
    { 
        Idling,
        InCombat,
        Moving,
        Waiting,
        PreThrusting,
        Thrusting,
        PreJumping,
        PogoJump,
        PogoThrust,
        HighJump,
        SkyDive,
        Cutting,
        Stuck,
        Inactive,
        InternState,
        PreCutting,
        OutOfBoundsIntern
    }
    /// <summary>
    /// Sub-states of InCombat, dispatched by InCombatMethod.
    /// </summary>
    public enum InCombatStates
    { 
        Awaiting,
        Attacking,
        Stunned,
        Stuck,
        Hinting
    }
    /// <summary>
    /// In MockFight the jumps never reset the charge count. Once the count reaches its limit, every
    /// later charge ends in the forced high jump.
    /// </summary>
    public enum FightModes
    {
        RealFight,
        MockFight
    }
    /// <summary>
    /// A horizontal attack only hits a grounded or ducking player; a vertical one also hits an
    /// airborne player.
    /// </summary>
    public enum CloseCombatAttacks
    {
        HorizontalAttack,
        VerticalAttack
    }

    /// <summary>
    /// Mode the boss was in when the player touched it. InternStateM returns to it. A Stuck value
    /// shortens the combat timers and sends the boss to Moving afterwards.
    /// </summary>
    AttackModes PreState;
    /// <summary>
    /// Pogo thrust angle in degrees (0 to 360), used for the boss rotation and flip quadrant while
    /// in PogoThrust.
    /// </summary>
    float Rotter;
    /// <summary>
    /// Arena edges the boss runs between. Combat is only left by running away while x is strictly
    /// inside them.
    /// </summary>
    public float MinX;
    public float MaxX;
    /// <summary>
    /// x the boss is pinned to by HoldTheXerM in held modes. It must be refreshed before entering
    /// such a mode, or the boss snaps back to the last stored x.
    /// </summary>
    public float HoldX;

    /// <summary>
    /// Edge the boss is heading for or standing at. Left means it runs toward MinX and then faces
    /// right, and the dash and cut attacks fire away from that edge.
    /// </summary>
    public enum StandingPos
    {
        Left,
        Right
    }
    /// <summary>
    /// Projectile prefabs. [0] is spawned by the shooting move and [1] by the cutting move; each
    /// needs a tk2dSprite and a HorizontalProjectile and is pooled in Start.
    /// </summary>
    public Component[] Projectiles;

    public GameObject Explosion;
    public GameObject TrailerRenderer;
    public ParticleSystem AngryParticler;
    public Color AngryColor;

    public StandingPos CurrStand;
    public AttackModes CurrMode;
    public InCombatStates CurrCombatState;
    public CloseCombatAttacks CombatAttack;
    public AttackModers PrevAttack;
    public FightModes FightMode;


    public GameObject BlockEffects;
    public GameObject VulnerableBalloon;
    public GameObject AngryBalloon;
    public Component DoubleJumpFab;
    public float LightIntesity;
    public Color EffectColor1;
    public Color EffectColor2;

    private Light EffectLight;
    private ParticleSystem EffectsParticles;

    Vector3 MoveVector;

    /// <summary>
    /// Set when combat is left. CombatLeavingM then releases the player from Fighting once
    /// CombatLeaveUpper passes.
    /// </summary>
    bool CombatLeaved;
    /// <summary>
    /// Whether the out-of-bounds exit began from a stun. If so, InternState2M runs the normal
    /// charge choice instead of a sudden attack.
    /// </summary>
    bool OutBoundsStunned;
    /// <summary>
    /// True once the current close attack has checked for a hit, so ProcessAttackM runs once per
    /// swing.
    /// </summary>
    bool CombatProcessed;
    /// <summary>
    /// Whether the current close attack damaged the player; decides whether combat ends when the
    /// swing completes.
    /// </summary>
    bool HittedHim;

    /// <summary>
    /// Marks that the charge timer was started at the current edge, so MovingMethod starts it once
    /// per arrival; it is reset while running.
    /// </summary>
    bool Started;
    /// <summary>
    /// One-shot flags, so the step and falling sounds play once per trigger instead of every frame.
    /// </summary>
    bool StepSounded;
    bool FallingSounded;

    /// <summary>
    /// Reset to 0 by StartCombatRepelM outside Stuck.
    /// </summary>
    int MockAttacksCounter;


    bool AttackDone;
    /// <summary>
    /// Set by the CheckIfAttackIsNotPrev helpers when a pick succeeds. If it is still false after
    /// ChargeEndM or PreJumpDelegator, the pick is retried.
    /// </summary>
    bool AttackStarted;

    /// <summary>
    /// Reacts to solid contacts according to CurrMode. Touching the player on the ground opens
    /// close combat, touching during dashes or dives damages them once, and landing on the floor
    /// repeats or ends the airborne attacks. The Tossed check stops a player who was just knocked
    /// back from pulling the boss straight into combat.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:

                if(Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    // PreState is stored before CurrMode changes, so InternStateM and the Stuck
                    // timing can return to where the boss was.
                    PreState = CurrMode;

                    // StopAllCoroutines ends every pending coroutine on this component, including
                    // a PlayerResetter from an earlier hit. StartCombatRepelM must run before
                    // CurrMode is reassigned, because it reads the old mode to choose the Stuck or
                    // the normal wait.
                    StopAllCoroutines();
                    StartCombatRepelM();

                    // Pins the boss where contact happened for its whole InCombat stay.
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            // Already fighting: a new contact restarts the wait and returns to Awaiting, leaving
            // PreState as it was.
            case AttackModes.InCombat:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    StopAllCoroutines();
                    StartCombatRepelM();

                    CurrCombatState = InCombatStates.Awaiting;
                }

                break;

            case AttackModes.Moving:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    // Forces the Idle clip so the run animation stops at once.
                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreThrusting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Thrusting:

                // The dash hit has no Tossed check, only ProcessedDamage, so the player is damaged
                // once per dash even while tossed.
                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            // Left means the boss dashes toward MaxX, so the push goes to +x with
                            // an upward part. The vector is not normalised: with FixedPushForce 10
                            // the impulse is (10, 15, 0).
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;

                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(-1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;
                    }

                    ProcessedDamage = true;
                }

                break;

            case AttackModes.PreCutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Cutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

              

                break;

            case AttackModes.PreJumping:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PogoThrust:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    // After the hit, the striking capsule becomes a trigger so it no longer shoves
                    // the player physically. CapsuleForThrustManager turns that off again when the
                    // dash ends.
                    PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.PogoThrustDamage].ParamValue), AirThrustVector, Values[(int)Floats.FixedPushForce].ParamValue);
                    CapsColl.isTrigger = true;

                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);

                    // Example: AttackAmMin 2.5 rounds up to 3, so the first and second landings
                    // jump again and the third sends the boss to Moving. JumpTop is not
                    // recomputed, so repeat bounces rise to the same absolute height.
                    if (AttacksCounter < Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        // Clears FlipY, which the thrust quadrant logic in BoolsManagerMethod may
                        // have set.
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PogoJumping].Clip);
                    }
                    else if(AttacksCounter >= Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges++;
                        CurrMode = AttackModes.Moving;
                    }
                }

                break;

            case AttackModes.SkyDive:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    // Pushes the player away from the landing point; a player exactly under the
                    // boss is pushed right.
                    if (PlayerS.transform.position.x >= transform.position.x)
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.SkyDiveDamage].ParamValue), Vector3.right, Values[(int)Floats.FixedPushForce].ParamValue);
                        
                    }
                    else
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.SkyDiveDamage].ParamValue), Vector3.left, Values[(int)Floats.FixedPushForce].ParamValue);
                        
                    }


                    ProcessedDamage = true;
                }
                else if(Detektor.gameObject.tag == "Floor")
                {
                    // Sky-dive landing: the boss stops, snaps to FloorBase, shakes the camera,
                    // arms the stuck deadline, shows the explosion and switches to Stuck.
                    MakeRenderT(false);

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    transform.position = new Vector3(transform.position.x, FloorBase, transform.position.z);

                    Trackingtong.ShakeTheCamM();
                    // StartStuckTime sets ChargeUpper from Values[8], which StuckMethod waits on.
                    StartStuckTime();
                    ActivateBoom();

                    HoldX = transform.position.x;

                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossFall].Clip);

                    CurrMode = AttackModes.Stuck;
                }

                break;
            case AttackModes.Stuck:

                // Stuck has no Tossed check, so any touch by the player starts stuck combat.
                // StartCombatRepelM still sees Stuck here and uses CombatRepelTimer.
                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    CurrCombatState = InCombatStates.Stuck;
                    CurrMode = AttackModes.InCombat;
                }

                break;
        }
    }

    /// <summary>
    /// Same mode table as OnCollisionEnter, for trigger contacts, which arrive here when either
    /// collider is a trigger, such as CapsColl after a pogo hit. Two differences: the pogo hit does
    /// not turn the capsule into a trigger, and in Stuck any entering trigger, not only the player,
    /// starts stuck combat.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.InCombat:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    StopAllCoroutines();
                    StartCombatRepelM();

                    CurrCombatState = InCombatStates.Awaiting;
                }

                break;

            case AttackModes.Moving:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreThrusting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;
            case AttackModes.Thrusting:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;

                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(-1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;
                    }

                    ProcessedDamage = true;
                }

                break;

            case AttackModes.PreCutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Cutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreJumping:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PogoThrust:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.PogoThrustDamage].ParamValue), AirThrustVector, Values[(int)Floats.FixedPushForce].ParamValue);
                    ProcessedDamage = true;
                }
                else if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);

                    if (AttacksCounter < Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PogoJumping].Clip);
                    }
                    else if (AttacksCounter >= Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges++;
                        CurrMode = AttackModes.Moving;
                    }
                }

                break;

            case AttackModes.SkyDive:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    if (PlayerS.transform.position.x >= transform.position.x)
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.SkyDiveDamage].ParamValue), Vector3.right, Values[(int)Floats.FixedPushForce].ParamValue);
                    }
                    else
                    {
                        PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.SkyDiveDamage].ParamValue), Vector3.left, Values[(int)Floats.FixedPushForce].ParamValue);
                    }

                    ProcessedDamage = true;
                }
                else if(Detektor.gameObject.tag == "Floor")
                {
                    MakeRenderT(false);

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    transform.position = new Vector3(transform.position.x, FloorBase, transform.position.z);

                    Trackingtong.ShakeTheCamM();
                    StartStuckTime();
                    ActivateBoom();

                    HoldX = transform.position.x;

                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossFall].Clip);

                    CurrMode = AttackModes.Stuck;
                }

                break;

            case AttackModes.Stuck:

                // No player check here: any trigger collider entering while Stuck switches to
                // InCombat with the Stuck sub-state.
                PreState = CurrMode;

                StopAllCoroutines();
                StartCombatRepelM();

                HoldX = transform.position.x;

                CurrCombatState = InCombatStates.Stuck;
                CurrMode = AttackModes.InCombat;

                break;
        }
    }

    /// <summary>
    /// Runs every physics step while touching, so a player who stays in contact still starts combat
    /// after the Enter callback was skipped, for example while tossed. It has no InCombat, SkyDive
    /// or Stuck case, and its PogoThrust case only handles landing, so pogo damage comes from the
    /// Enter callbacks.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Moving:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreThrusting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Thrusting:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;

                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(-1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;
                    }

                    ProcessedDamage = true;
                }

                break;

            case AttackModes.PreCutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }



                break;

            case AttackModes.Cutting:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                

                break;

            case AttackModes.PreJumping:

                if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PogoThrust:

                // Landing is also caught during continued contact, so a thrust that starts
                // touching the floor ends on the next physics step.
                if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);

                    if (AttacksCounter < Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PogoJumping].Clip);
                    }
                    else if (AttacksCounter >= Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges++;
                        CurrMode = AttackModes.Moving;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Like OnCollisionStay for trigger contacts, but without the Tossed check, so a tossed player
    /// who is still inside a trigger pulls the boss into combat.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        switch (CurrMode)
        {
            case AttackModes.Idling:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Moving:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreThrusting:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Thrusting:

                if (Detektor.gameObject == PlayerS && !ProcessedDamage)
                {
                    switch (CurrStand)
                    {
                        case StandingPos.Left:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;

                        case StandingPos.Right:
                            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.ThrustingDamage].ParamValue), new Vector3(-1F, 1.5F, 0), Values[(int)Floats.FixedPushForce].ParamValue);

                            break;
                    }

                    ProcessedDamage = true;
                }

                break;

            case AttackModes.PreCutting:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.Cutting:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PreJumping:

                if (Detektor.gameObject == PlayerS)
                {
                    PreState = CurrMode;

                    StopAllCoroutines();
                    StartCombatRepelM();

                    Amminator.Play(Anims[(int)Moves.Idle].Text);
                    HoldX = transform.position.x;

                    CurrCombatState = InCombatStates.Awaiting;
                    CurrMode = AttackModes.InCombat;
                }

                break;

            case AttackModes.PogoThrust:

                if (Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves")
                {
                    MakeRenderT(false);

                    if (AttacksCounter < Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        CurrMode = AttackModes.PogoJump;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PogoJumping].Clip);
                    }
                    else if (AttacksCounter >= Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                    {
                        FlipperUnflipper2(false);
                        NumberOfCharges++;
                        CurrMode = AttackModes.Moving;
                    }
                }

                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        PrevAttack = AttackModers.None;

        // The player lookup goes through Trackingtong; the GetComponent calls that follow need it
        // to return the player object.
        PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);

        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();

        HealthScript = GetComponent<BossHealthPointsScript>();

        // The pools must exist before SpawnDoubleJumpFab and CuttingMethod spawn from them.
        ObjectPool.CreatePool<Component>(DoubleJumpFab);
        

        CurrSpeed = 1;
        // Example: MaxHp 100 with HealthDivider 4 gives 100 − 25 × 1 = 75 as the first speed-up
        // level, then 50 and 25 at later stages.
        ComparationValue = HealthScript.MaxHp - (HealthScript.MaxHp / Mathf.FloorToInt(Values[(int)Floats.HealthDivider].ParamValue)) * CurrSpeed;
        // With RandomChargeDivider 4 and MaxHp 100, hit points above 25 use the random move pools.
        SameChargeThresh = HealthScript.MaxHp / Mathf.FloorToInt(Values[(int)Floats.RandomChargeDivider].ParamValue);

        NumberOfCharges = 0;
        AttacksCounter = 0;

        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();

        for (int Counter = 0; Counter < Projectiles.Length; Counter++)
        {
            ObjectPool.CreatePool<Component>(Projectiles[Counter]);
        }
        // BlockEffects must carry a Light and a ParticleSystem for the block flash.
        EffectLight = BlockEffects.GetComponent<Light>();
        EffectsParticles = BlockEffects.GetComponent<ParticleSystem>();
    }

    void FixedUpdate()
    {
        
    }

    /// <summary>
    /// Runs the fight only while the player has health. Once health reaches zero, the boss is reset
    /// a single time to an idle, upright, gravity-bound state. The reset sets CurrMode to Idling,
    /// so the guard skips every later frame.
    /// </summary>
    void Update()
    {
        if(PlayerHealth.CurrentHealth > 0)
        {
            OverManagermethod();
        }
        else
        {
            if(CurrMode != AttackModes.Idling)
            {
                if (Spritter.FlipY)
                {
                    Spritter.FlipY = false;
                }

                GetComponent<Rigidbody>().useGravity = true;
                // Freezing x and rotation keeps the body from drifting or spinning while it idles.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
                transform.rotation = Quaternion.Euler(Vector3.zero);

                StopAllCoroutines();
                Trackingtong.MakeAnimPlay(Amminator, Anims[(int)Moves.Idle].Text);
                CurrMode = AttackModes.Idling;
            }
        }



    }

    /// <summary>
    /// One managed frame. TimeChecker is refreshed first, so every deadline test this frame uses
    /// the current time. Colliders, flags and combat-exit timing are updated before the mode
    /// handler runs. Constraints and the anger and icon visuals run after it, so a mode change made
    /// here takes effect in the same frame.
    /// </summary>
    void OverManagermethod()
    {
        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        

        

        CapsuleForThrustManager();
        BoolsManagerMethod();
        CombatLeavingM();
        
        

        switch (CurrMode)
        {
            case AttackModes.Idling:

                IdlingMethod();

                break;

            case AttackModes.InCombat:

                // HoldTheXerM runs before the handler in held modes, so the handler works from the
                // pinned x.
                HoldTheXerM();
                InCombatMethod();

                break;

            case AttackModes.InternState:

                HoldTheXerM();
                InternStateM();

                break;

            case AttackModes.OutOfBoundsIntern:

                HoldTheXerM();
                InternState2M();

                break;

            case AttackModes.Moving:

                MovingMethod();

                break;

            case AttackModes.PreThrusting:
                HoldTheXerM();
                PreThrustingMethod();

                break;

            case AttackModes.Thrusting:
                // Dash and airborne modes run the failsafe, so the player is not left marked
                // Fighting while the boss is away from them.
                PlayerCombatFailsafeM();
                ThrustingMethod();

                break;

            case AttackModes.PreJumping:
                HoldTheXerM();
                JumpingPrepMethod();

                break;

            case AttackModes.PreCutting:
                HoldTheXerM();
                CuttingPrepMethod();

                break;

            case AttackModes.Cutting:
                HoldTheXerM();
                CuttingMethod();

                break;

            case AttackModes.PogoJump:
                PlayerCombatFailsafeM();
                PogoJumpingMethod();

                break;

            case AttackModes.PogoThrust:
                PlayerCombatFailsafeM();
                PogoThrustMethod();

                break;

            case AttackModes.HighJump:
                PlayerCombatFailsafeM();
                HighJumpMethod();

                break;

            case AttackModes.SkyDive:
                PlayerCombatFailsafeM();
                SkyDiveMethod();

                break;

            case AttackModes.Stuck:
                HoldTheXerM();
                StuckMethod();

                break;
        }

        RigidbodyConstraintsM();


        AngerReduxingM();
        AngrySmokePartM();
        AngryColorerM();

        BalloonsManagerM();
    }

    /// <summary>
    /// Clears only Fighting; a Tossed player stays tossed until PlayerResetter restores Exploring.
    /// </summary>
    void PlayerCombatFailsafeM()
    {
        if (Explorer != null)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
    }

    /// <summary>
    /// At most one icon shows each frame. The vulnerable icon shows while the boss is stuck or
    /// stunned, the angry icon while anger is above zero, and neither during a pogo thrust.
    /// </summary>
    void BalloonsManagerM()
    {
        if (CurrMode == AttackModes.Stuck)
        {
            Trackingtong.ActionIconEnabler(VulnerableBalloon, true);
            Trackingtong.ActionIconEnabler(AngryBalloon, false);
        }
        else if(CurrMode == AttackModes.InCombat)
        {
            if (CurrCombatState == InCombatStates.Stuck || CurrCombatState == InCombatStates.Stunned)
            {
                Trackingtong.ActionIconEnabler(VulnerableBalloon, true);
                Trackingtong.ActionIconEnabler(AngryBalloon, false);
            }
            else
            {
                if(CurrentAnger > 0)
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, true);
                }
                else
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, false);
                }
            }
        }
        else
        {
            if(CurrMode == AttackModes.PogoThrust)
            {
                Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                Trackingtong.ActionIconEnabler(AngryBalloon, false);
            }
            else
            {
                if(CurrentAnger > 0)
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, true);
                }
                else
                {
                    Trackingtong.ActionIconEnabler(VulnerableBalloon, false);
                    Trackingtong.ActionIconEnabler(AngryBalloon, false);
                }
            }
        }

    }

    /// <summary>
    /// InverseLerp clamps to 0..1. With MAxAnger 10, an anger of 5 gives a half tint, and anything
    /// at or above 10 gives the full AngryColor.
    /// </summary>
    public void AngryColorerM()
    {
        Spritter.color = Color.Lerp(Color.white, AngryColor, Mathf.InverseLerp(0, Values[(int)Floats.MAxAnger].ParamValue, CurrentAnger));
    }

    /// <summary>
    /// Smoke starts when anger rises above zero. Its emission is scaled by the same 0..1 fraction
    /// only on frames after Play, so it follows anger from the second frame on. When anger is gone,
    /// emission is zeroed and live particles are paused and cleared.
    /// </summary>
    public void AngrySmokePartM()
    {
        if(CurrentAnger > 0)
        {
            if(!AngryParticler.isPlaying)
            {
                AngryParticler.Play();
            }
            else
            {
                AngryParticler.emissionRate = Mathf.Lerp(0, Values[(int)Floats.AngrySmokeMax].ParamValue, Mathf.InverseLerp(0, Values[(int)Floats.MAxAnger].ParamValue, CurrentAnger));
            }
        }
        else
        {
            if (AngryParticler.isPlaying)
            {
                if(AngryParticler.emissionRate > 0)
                {
                    AngryParticler.emissionRate = 0;
                }

                if (AngryParticler.IsAlive())
                {
                    AngryParticler.Pause();
                    AngryParticler.Clear();
                }
            }
        }
    }
    /// <summary>
    /// Anger falls by AngerLosterSpeed per second, only outside InCombat and Stuck; anger 10 at
    /// speed 2 lasts 5 s. The subtraction can leave a small negative value for one frame, which the
    /// next frame's else branch sets to 0.
    /// </summary>
    public void AngerReduxingM()
    {
        if (CurrMode != AttackModes.InCombat && CurrMode != AttackModes.Stuck)
        {
            if (CurrentAnger > 0)
            {
                CurrentAnger -= Values[(int)Floats.AngerLosterSpeed].ParamValue * Time.deltaTime;
            }
            else
            {
                CurrentAnger = 0;
            }
        }
    }

    /// <summary>
    /// Stage 4 is reached after three speed-ups; from then on the trail shows while moving.
    /// </summary>
    void ActivateRendererIfLastLeg()
    {
        if(CurrSpeed >= 4)
        {
            MakeRenderT(true);
        }
    }

    /// <summary>
    /// Overwrites x only, so gravity and vertical physics still act while the boss is held.
    /// </summary>
    void HoldTheXerM()
    {
        transform.position = new Vector3(HoldX, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// InCombat adds an x freeze on top of the per-frame pin. Every other mode leaves x and z
    /// rotation free for running and the pogo spin.
    /// </summary>
    void RigidbodyConstraintsM()
    {
        if (CurrMode == AttackModes.InCombat)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        }
        else
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        }
    }

    /// <summary>
    /// Stands still facing the player until the charge deadline, then picks the next attack. The
    /// health check prevents a pick after the player is defeated.
    /// </summary>
    void IdlingMethod()
    {
        CheckIfFlip();

        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue && PlayerHealth.CurrentHealth > 0)
        {
            ChargeEndM();
           
        }
    }

    /// <summary>
    /// After a combat exit, the player stays in Fighting until CombatLeaveUpper passes, and is then
    /// released only if the boss has not re-entered combat. The flag is cleared either way, so this
    /// runs once per exit.
    /// </summary>
    void CombatLeavingM()
    {
        if (CombatLeaved)
        {
            if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.CombatLeaveUpper].ParamValue)
            {
                if(CurrMode != AttackModes.InCombat)
                {
                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }

                CombatLeaved = false;
            }
        }
    }

    /// <summary>
    /// Leaves close combat through InternState. Inside the arena, the wait before resuming is zero
    /// after a stuck combat and Values[2] otherwise, and the player stays held for
    /// AdditionalTimeToCombatLeave more. Example: at time 20 with Values[2] 1.5 and an extra 2, the
    /// boss resumes after 21.5 and the player is released after 23.5. Outside the bounds, the
    /// out-of-bounds exit runs instead.
    /// </summary>
    void MakeCombatLeaveM()
    {
        if(transform.position.x > MinX && transform.position.x < MaxX)
        {
            if (PreState == AttackModes.Stuck)
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue;
                Values[(int)Floats.CombatLeaveUpper].ParamValue = Values[(int)Floats.ChargeUpper].ParamValue + Values[(int)Floats.AdditionalTimeToCombatLeave].ParamValue;
            }
            else
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[2].ParamValue;
                Values[(int)Floats.CombatLeaveUpper].ParamValue = Values[(int)Floats.ChargeUpper].ParamValue + Values[(int)Floats.AdditionalTimeToCombatLeave].ParamValue;
            }

            // The boss heads for the edge away from the player: a player at or left of it sends
            // the boss toward MaxX.
            if (PlayerS.transform.position.x <= transform.position.x)
            {
                CurrStand = StandingPos.Right;
            }
            else
            {
                CurrStand = StandingPos.Left;
            }

            CombatLeaved = true;
            CurrMode = AttackModes.InternState;
        }
        else
        {
            OutOfBoundCombatLeaver();
        }
    }

    /// <summary>
    /// Exit after a stun. It sets the same timers with half the extra player hold, puts the player
    /// in Exploring at once, and sends the boss straight to Moving instead of waiting in
    /// InternState.
    /// </summary>
    void MakeCombatLeave2M()
    {
        if (transform.position.x > MinX && transform.position.x < MaxX)
        {
            if(PreState == AttackModes.Stuck)
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue;
                Values[(int)Floats.CombatLeaveUpper].ParamValue = Values[(int)Floats.ChargeUpper].ParamValue + Values[(int)Floats.AdditionalTimeToCombatLeave].ParamValue * 0.5F;
            }
            else
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[2].ParamValue;
                Values[(int)Floats.CombatLeaveUpper].ParamValue = Values[(int)Floats.ChargeUpper].ParamValue + Values[(int)Floats.AdditionalTimeToCombatLeave].ParamValue * 0.5F;
            }


            if (PlayerS.transform.position.x <= transform.position.x)
            {
                CurrStand = StandingPos.Right;
            }
            else
            {
                CurrStand = StandingPos.Left;
            }

            CombatLeaved = true;
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrMode = AttackModes.Moving;
        }
        else
        {
            OutOfBoundCombatLeaver();
        }
    }

    /// <summary>
    /// Used when the boss is at or beyond an arena edge, where it cannot run away. It idles for
    /// TickedTime and then attacks from there through InternState2M; CurrStand is left unchanged.
    /// </summary>
    void OutOfBoundCombatLeaver()
    {
        Values[(int)Floats.ChargeUpper].ParamValue = Time.time + Values[(int)Floats.TickedTime].ParamValue;
        Trackingtong.MakeAnimPlay(Amminator, Anims[(int)Moves.Idle].Text);

        

        if (CurrCombatState == InCombatStates.Stunned)
        {
            OutBoundsStunned = true;
        }
        else
        {
            OutBoundsStunned = false;
        }

        CurrMode = AttackModes.OutOfBoundsIntern;
    }

    /// <summary>
    /// Every combat frame stops horizontal motion, hides the trail, turns to face the player, runs
    /// the sub-state, and then checks the failsafe.
    /// </summary>
    void InCombatMethod()
    {
        MakeRenderT(false);

        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
        MoveVector = Vector3.zero;

        CheckIfFlip();

        switch (CurrCombatState)
        {
            case InCombatStates.Awaiting:
                CombatWaitingM();
                break;

            case InCombatStates.Stuck:
                CombatStuck();
                break;

            case InCombatStates.Hinting:
                CombatHintingM();
                break;

            case InCombatStates.Attacking:
                CombatAttackingM();
                break;

            case InCombatStates.Stunned:
                CombatStunnedM();
                break;
        }

        CombatFailsafeM();
    }

    /// <summary>
    /// Leaves combat if the player is no longer Fighting once more than 35 % of the current wait
    /// has passed; a wait from 10 to 12 reaches 0.4 at time 10.8. When the deadline equals the
    /// start, InverseLerp returns 0 and this never fires.
    /// </summary>
    void CombatFailsafeM()
    {
        if(Mathf.InverseLerp(Values[(int)Floats.ChargeUnityTime].ParamValue, Values[(int)Floats.ChargeUpper].ParamValue, Time.time) > 0.35F)
        {
            if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
            {
                MakeCombatLeaveM();
            }
        }
    }


    /// <summary>
    /// While stunned, the boss cannot defend, plays the big flinch and keeps anger at its maximum.
    /// When the random deadline from StunMeM passes, it leaves through MakeCombatLeave2M.
    /// </summary>
    void CombatStunnedM()
    {
        if (HealthScript.Defending)
        {
            HealthScript.Defending = !HealthScript.Defending;
        }

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            MakeCombatLeave2M();
        }
        else
        {
            CurrentAnger = Values[(int)Floats.MAxAnger].ParamValue;

            if (!Amminator.IsPlaying(Anims[(int)Moves.Big_Flinch].Text))
            {
                Amminator.Play(Anims[(int)Moves.Big_Flinch].Text);
            }
        }
    }

    /// <summary>
    /// The hit is checked once, when the attack clip reaches the configured frame (rounded from
    /// Values). The completion handler is switched to CombatAttackingDelgatoria only after that
    /// check, so the frame must be reached before the clip ends.
    /// </summary>
    void CombatAttackingM()
    {
        if (!CombatProcessed)
        {
            PreAnim = Anims[(int)Moves.Idle].Text;
            int Frameno = 0;
            List<Explore_Movement.PlayerBattleStates> DetectAreas = new List<Explore_Movement.PlayerBattleStates>();

            switch (CombatAttack)
            {
                case CloseCombatAttacks.HorizontalAttack:
                    Frameno = Mathf.RoundToInt(Values[(int)Floats.CloseCombatFighterFrame].ParamValue);
                    // The horizontal swing covers grounded and ducking players only, so a jumping
                    // player avoids it.
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
                    break;

                case CloseCombatAttacks.VerticalAttack:
                    Frameno = Mathf.RoundToInt(Values[(int)Floats.LayedAttackFrame].ParamValue);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
                    DetectAreas.Add(Explore_Movement.PlayerBattleStates.Airborne);
                    break;
            }

            

            if (Amminator.CurrentFrame >= Frameno)
            {
                //Do Hit Detection
                
                
                    ProcessAttackM(DetectAreas);
                

                CombatProcessed = true;
            }
        }
        else
        {
            Amminator.AnimationCompleted = CombatAttackingDelgatoria;
        }
    }

    /// <summary>
    /// Searches DetectAreas for the player's battle state. On a match, a defending player loses
    /// shield durability, a countering player stuns the boss, and an open player takes damage. If
    /// there is no match (a dodge), the player gains CounterStaminaRegen stamina.
    /// </summary>
    void ProcessAttackM(List<Explore_Movement.PlayerBattleStates> DetectAreas)
    {

        bool AreasMatching = false;

        for(int Counter = 0; Counter < DetectAreas.Count; Counter++)
        {
            if(DetectAreas[Counter] == Explorer.CurrBattleState)
            {
                AreasMatching = true;
                break;
            }
        }

        if (AreasMatching)
        {
            // Rounded here but floored in DamageHimM: with AttackDamage 2.6, the shield loses 3
            // while health would lose 2.
            int PlayerDamage = Mathf.RoundToInt(Values[(int)Floats.AttackDamage].ParamValue);

            if (Explorer.Defending)
            {
                if (!Explorer.Countering)
                {
                    ShieldDamagingM(PlayerDamage);
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BlockingSound].Clip);
                }
                else
                {
                    StunMeM();
                }
            }
            else
            {
                DamageHimM();
                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PlayerAttackedSound].Clip);
            }
        }
        else
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[(int)Floats.CounterStaminaRegen].ParamValue);
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BlockingSound].Clip);
        }
    }

    /// <summary>
    /// After a successful hit the boss retreats. After a miss or a block it restarts the repel wait
    /// and stays in combat in Awaiting.
    /// </summary>
    void CombatAttackingDelgatoria(tk2dSpriteAnimator Minatoriat, tk2dSpriteAnimationClip Clippert)
    {
        if (HittedHim)
        {
            MakeCombatLeaveM();
        }
        else
        {
            StartCombatRepelM();
            Amminator.Play(Anims[(int)Moves.Idle].Text);
            CurrCombatState = InCombatStates.Awaiting;
        }
    }

    /// <summary>
    /// CheckIfFlip sets FlipX to false when the player is to the right, so the push always points
    /// away from the boss.
    /// </summary>
    void DamageHimM()
    {
        if (Spritter.FlipX == false)
        {
            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
        }
        else
        {
            PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(-1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
        }

        HittedHim = true;
    }

    /// <summary>
    /// Half of CounterStaminaRegen, floored, goes to the player. The stun lasts a random time
    /// between MinChargeStunT and MaxStunTime, measured from now.
    /// </summary>
    void StunMeM()
    {
        ShieldCounterPartsM(Values[(int)Floats.CounterStaminaRegen].ParamValue * 0.5F);
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.ShieldCounter].Clip);

        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
        Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + UnityEngine.Random.Range(Values[(int)Floats.MinChargeStunT].ParamValue, Values[(int)Floats.MaxStunTime].ParamValue);

        CurrCombatState = InCombatStates.Stunned;
    }

    /// <summary>
    /// Mathf.Floor drops the fraction: 7 × 0.5 = 3.5 gives 3 stamina.
    /// </summary>
    public void ShieldCounterPartsM(float StaminaRegenAmount)
    {
        float StaminaDeployed = Mathf.Floor(StaminaRegenAmount);

        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingNoLettersM(StaminaDeployed);
        PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>().MakeCounterEffects();
    }

    /// <summary>
    /// Subtracts the raw damage, while PlayerDamageAndToss subtracts three times its damage.
    /// </summary>
    void ShieldDamagingM(int Damager)
    {
        PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Damager;
    }

    /// <summary>
    /// The boss keeps blocking the player's attacks while the hint plays. The completion handler is
    /// reassigned every frame, so whichever clip finishes next, the hint or a block reaction
    /// started here, launches the attack.
    /// </summary>
    void CombatHintingM()
    {
        if(Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking1].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking2].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking3].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Counter_Action].Text))
        {
            LimitedAnim = true;

            // The integer Random.Range excludes its upper bound, so this picks Anims 1, 2 or 3,
            // the blocking clips.
            int Randint = UnityEngine.Random.Range(1, 4);

            Amminator.Play(Anims[Randint].Text);
            EffectsParticlesMethod();
        }
        else if(!Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            LimitedAnim = false;
        }

        AcceleratorMethod();

        Amminator.AnimationCompleted = CombatHintingDelgator;
    }

    /// <summary>
    /// Starts the attack matching the hinted kind and clears the per-swing flags, so
    /// CombatAttackingM checks the hit afresh.
    /// </summary>
    void CombatHintingDelgator(tk2dSpriteAnimator Minatoriax, tk2dSpriteAnimationClip Clippert)
    {
        switch (CombatAttack)
        {
            case CloseCombatAttacks.HorizontalAttack:
                Amminator.Play(Anims[(int)Moves.Close_Combat_Attack].Text);
                break;

            case CloseCombatAttacks.VerticalAttack:
                Amminator.Play(Anims[(int)Moves.Layed_Attack].Text);
                break;
        }

        CombatProcessed = false;
        HittedHim = false;
        CurrCombatState = InCombatStates.Attacking;
    }

    /// <summary>
    /// Results 0 and 1 give a horizontal attack and 2 to 4 a vertical one; any other result keeps
    /// the previous CombatAttack. It then plays that kind's hint clip and enters Hinting.
    /// </summary>
    void MakeCloseAttackHintM()
    {
        int Randint = Trackingtong.RandomizerMethod(5, 0, 25000);

        switch (Randint)
        {
            case 0:
                CombatAttack = CloseCombatAttacks.HorizontalAttack;
                break;

            case 1:
                CombatAttack = CloseCombatAttacks.HorizontalAttack;
                break;

            case 2:
                CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;

            case 3:
                CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;

            case 4:
                CombatAttack = CloseCombatAttacks.VerticalAttack;
                break;
        }


        switch (CombatAttack)
        {
            case CloseCombatAttacks.HorizontalAttack:
                Amminator.Play(Anims[(int)Moves.Close_Combat_Hint].Text);
                break;

            case CloseCombatAttacks.VerticalAttack:
                Amminator.Play(Anims[(int)Moves.Layed_Hinting].Text);
                break;
        }

        CurrCombatState = InCombatStates.Hinting;
    }

    /// <summary>
    /// Fight while the boss lies stuck. It cannot defend, rests on Stun_Idle and flinches with
    /// Plain_Trouncing when the player attacks. At the deadline set by StartCombatRepelM, it leaves
    /// combat.
    /// </summary>
    void CombatStuck()
    {
        if (HealthScript.Defending)
        {
            HealthScript.Defending = !HealthScript.Defending;
        }

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            MakeCombatLeaveM();
        }
        else
        {
                PreAnim = Anims[(int)Moves.Stun_Idle].Text;

            if (!Amminator.IsPlaying(Anims[(int)Moves.Plain_Trouncing].Text))
            {
                if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                {
                    LimitedAnim = true;
                    Amminator.Play(Anims[(int)Moves.Plain_Trouncing].Text);
                }


                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }
            else
            {
                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }

            AcceleratorMethod();

            Amminator.AnimationCompleted = CombatAnimsDelgater;
        }




    }



    /// <summary>
    /// Plays the flinch and sets the latch, so the same player attack does not start it again here.
    /// </summary>
    public void DoDamageAnimsM()
    {
        LimitedAnim = true;
        Amminator.Play(Anims[(int)Moves.Plain_Trouncing].Text);
    }

    /// <summary>
    /// Defends and blocks until the deadline. Then an angry boss strikes at once with a random
    /// kind, while a calm boss plays a hint first. A player in Bursting triggers a block without
    /// the IsAttacking and HUD checks.
    /// </summary>
    void CombatWaitingM()
    {
        if (!HealthScript.Defending)
        {
            HealthScript.Defending = !HealthScript.Defending;
        }

      

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            if (CurrentAnger > 0)
            {
                int Randint = Trackingtong.RandomizerMethod(5, 0, 25000);

                switch (Randint)
                {
                    case 0:
                        CombatAttack = CloseCombatAttacks.HorizontalAttack;
                        break;

                    case 1:
                        CombatAttack = CloseCombatAttacks.HorizontalAttack;
                        break;

                    case 2:
                        CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;

                    case 3:
                        CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;

                    case 4:
                        CombatAttack = CloseCombatAttacks.VerticalAttack;
                        break;
                }


                switch (CombatAttack)
                {
                    case CloseCombatAttacks.HorizontalAttack:
                        Amminator.Play(Anims[(int)Moves.Close_Combat_Attack].Text);
                        break;

                    case CloseCombatAttacks.VerticalAttack:
                        Amminator.Play(Anims[(int)Moves.Layed_Attack].Text);
                        break;
                }

                CombatProcessed = false;
                HittedHim = false;
                CurrCombatState = InCombatStates.Attacking;
            }
            else
            {
                MakeCloseAttackHintM();
            }
        }
        else
        {
            // Stops any sound still playing from before, such as the looped dash, while the boss
            // stands in combat.
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

            PreAnim = Anims[(int)Moves.Idle].Text;

            if (!Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking1].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking2].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking3].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Counter_Action].Text))
            {
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
                {
                    if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                    {
                        DoBlockingAnimsM();
                    }
                }
                else
                {
                    if (!LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                    {
                        DoBlockingAnimsM();
                    }
                }

                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }
            else
            {
                if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking)
                {
                    LimitedAnim = false;
                }
            }

            AcceleratorMethod();

            // After any block clip ends, CombatAnimsDelgater plays PreAnim (Idle) again.
            Amminator.AnimationCompleted = CombatAnimsDelgater;
        }
    }


    /// <summary>
    /// Picks one of Anims 1 to 3 and fires the block effect at the sprite's front edge.
    /// </summary>
    public void DoBlockingAnimsM()
    {
        LimitedAnim = true;

        int Randint = UnityEngine.Random.Range(1, 4);

        Amminator.Play(Anims[Randint].Text);
        EffectsParticlesMethod();

    }

    /// <summary>
    /// Immediate counter-hit, then a retreat. Random.Range(0, 100) gives 0–99: 51 of the 100 values
    /// play the horizontal attack with an upward push, and the rest play the low attack with a flat
    /// push. The boss then waits in InternState, for 0.3 s after a stuck combat or Values[2]
    /// otherwise.
    /// </summary>
    void CombatRepelM()
    {

        int Rander = UnityEngine.Random.Range(0, 100);

        if (Rander <= 50)
        {

            MakeIfNotPlaying(Anims[(int)Moves.Close_Combat_Attack].Text);

            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(-1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
        }

        if (Rander > 50)
        {
            MakeIfNotPlaying(Anims[(int)Moves.Layed_Attack].Text);

            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(1F, 0F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(-1F, 0F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
        }


        if (PreState == AttackModes.Stuck)
        {
            Values[(int)Floats.TimeChecker].ParamValue = Time.time;
            Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
            Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + 0.300f;

            CurrMode = AttackModes.InternState;
        }
        else
        {
            Values[(int)Floats.TimeChecker].ParamValue = Time.time;
            Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
            Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[2].ParamValue;

            CurrMode = AttackModes.InternState;
        }
    }

    /// <summary>
    /// Single-timer combat loop. It blocks or flinches depending on HealthScript.Defending and
    /// calls CombatRepelM at the deadline.
    /// </summary>
    void OldCombatM()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

        CheckIfFlip();

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            CombatRepelM();

        }
        else
        {

            if (HealthScript.Defending)
            {
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

                PreAnim = Anims[(int)Moves.Idle].Text;

                if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking1].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking2].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Horz_Blocking3].Text) && !Amminator.IsPlaying(Anims[(int)Moves.Counter_Action].Text))
                {
                    LimitedAnim = true;

                    int Randint = UnityEngine.Random.Range(1, 4);

                    Amminator.Play(Anims[Randint].Text);
                    EffectsParticlesMethod();
                }
                else if (!Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    LimitedAnim = false;
                }
            }
            else
            {
                PreAnim = Anims[(int)Moves.Stun_Idle].Text;

                if (Explorer.IsAttacking && !LimitedAnim && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && !Amminator.IsPlaying(Anims[(int)Moves.Plain_Trouncing].Text))
                {
                    LimitedAnim = true;
                    Amminator.Play(Anims[(int)Moves.Plain_Trouncing].Text);

                }
                else if (!Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    LimitedAnim = false;
                }
            }

            AcceleratorMethod();

            Amminator.AnimationCompleted = CombatAnimsDelgater;


            
        }
        
    }

    /// <summary>
    /// Holds PreAnim until the deadline, then resumes PreState. A boss coming from Stuck resumes as
    /// Moving, and a cutting boss restarts its cut interval from now.
    /// </summary>
    void InternStateM()
    {
        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            if (PreState == AttackModes.Stuck)
            {
                PreState = AttackModes.Moving;
                CurrMode = PreState;
            }
            else
            {
                if(PreState == AttackModes.Cutting || PreState == AttackModes.PreCutting)
                {
                    RestartCuttingTimeM();
                }

                CurrMode = PreState;
            }
        }
        else
        {
            if (!Amminator.IsPlaying(PreAnim))
            {
                Amminator.Play(PreAnim);
            }
        }
    }

    /// <summary>
    /// After the out-of-bounds pause, a boss that was not stunned makes a sudden attack. A stunned
    /// one waits for the Idle clip and then runs the normal charge choice, which retries every 0.1
    /// s until a pick succeeds.
    /// </summary>
    void InternState2M()
    {
        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            if (!OutBoundsStunned)
            {
                OutBoundsSuddenEnderM();
            }
            else
            {
                if (Amminator.IsPlaying(Anims[(int)Moves.Idle].Text))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
                    ChargeEndM();
                }

                MakeIfNotPlaying(Anims[(int)Moves.Idle].Text);

                // Refreshes the pin every frame, so the boss is held where it now stands.
                HoldX = transform.position.x;
            }
        }
        
    }

    /// <summary>
    /// Results 0–1 dash, 2–3 cut and 4–5 pogo. If the pick repeats PrevAttack nothing changes, and
    /// because the deadline has already passed, the next frame tries again. The dash starts at full
    /// speed without the wind-up clip.
    /// </summary>
    void OutBoundsSuddenEnderM()
    {

        int Randint = Trackingtong.RandomizerMethod(6, 0, 60000);

        if (Randint == 0 || Randint == 1)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
            {
                ProcessedDamage = false;
                CurrMode = AttackModes.Thrusting;
            }

        }
        else if (Randint == 2 || Randint == 3)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
            {
                AttacksCounter = 0;

                CurrMode = AttackModes.PreCutting;
                Amminator.Play(Anims[(int)Moves.Cut_Attack_Prep].Text);
            }
            
        }
        else if(Randint == 4 || Randint == 5)
        {
            if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
            {
                AttacksCounter = 0;
                JumpTop = transform.position.y + ((Values[(int)Floats.PogoMinJump].ParamValue + (Values[(int)Floats.PogoPlusJump].ParamValue * (float)CurrSpeed)));
                CurrMode = AttackModes.PogoJump;
            }
        }
        

        // Cancels pending coroutines, such as PlayerResetter, whatever was picked.
        StopAllCoroutines();
    }

    /// <summary>
    /// Places the effect at the collider edge the sprite faces (min x when flipped to face left),
    /// turns it outward and moves it 0.1 toward negative z. Each colour channel is picked at random
    /// between the two configured colours.
    /// </summary>
    void EffectsParticlesMethod()
    {
        if (Spritter.FlipX == true)
        {
            BlockEffects.transform.position = new Vector3(NonCaps.bounds.min.x, transform.position.y, transform.position.z - 0.1f);
            BlockEffects.transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else
        {
            BlockEffects.transform.position = new Vector3(NonCaps.bounds.max.x, transform.position.y, transform.position.z - 0.1f);
            BlockEffects.transform.rotation = Quaternion.Euler(0, 90, 0);
        }

        float Ranger1 = UnityEngine.Random.Range(EffectColor1.r, EffectColor2.r);
        float Ranger2 = UnityEngine.Random.Range(EffectColor1.g, EffectColor2.g);
        float Ranger3 = UnityEngine.Random.Range(EffectColor1.b, EffectColor2.b);

        EffectLight.color = new Color(Ranger1, Ranger2, Ranger3, 1);
        EffectLight.intensity = LightIntesity;

        EffectsParticles.Play();
    }

    /// <summary>
    /// Runs toward the edge named by CurrStand. Beyond SlownessThreshX from the edge, it plays the
    /// run clip and step sound; closer in, it keeps pushing quietly. At the edge it stops, faces
    /// inward, starts the charge timer once, and picks the next attack when the deadline passes
    /// with Idle showing. Example: MinX -5 with a threshold of 1 plays the run clip until x ≤ -4.
    /// </summary>
    void MovingMethod()
    {

        ActivateRendererIfLastLeg();

        switch (CurrStand)
        {
            case StandingPos.Left:
                if (transform.position.x <= MinX)
                {
                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

                    if (!Started)
                    {
                        StartChargeTime();
                        Started = true;
                    }

                    // The pick waits until Idle is actually playing; MakeIfNotPlaying below starts
                    // it on the first frame at the edge.
                    if (Amminator.IsPlaying(Anims[(int)Moves.Idle].Text))
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

                        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
                        {
                            ChargeEndM();

                        }
                    }



                    // FlipX false faces right, into the arena, at the left edge.
                    FlipperUnflipper(false);
                    MakeIfNotPlaying(Anims[(int)Moves.Idle].Text);

                    HoldX = transform.position.x;

                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
                else
                {
                    if (transform.position.x > MinX + Values[(int)Floats.SlownessThreshX].ParamValue)
                    {
                        RunningStepSoundM();

                        // Values[1] serves as both the speed cap and the acceleration. The cap
                        // only withholds further force, so speed can pass it by one frame's push.
                        if (GetComponent<Rigidbody>().velocity.x > -Values[1].ParamValue)
                        {
                            GetComponent<Rigidbody>().AddForce(Vector3.left * Values[1].ParamValue, ForceMode.Acceleration);
                        }

                        FlipperUnflipper(true);
                        // Anims[10] plays while running in either direction.
                        MakeIfNotPlaying(Anims[10].Text);
                        Started = false;
                    }
                    else
                    {
                        if (GetComponent<Rigidbody>().velocity.x > -Values[1].ParamValue)
                        {
                            GetComponent<Rigidbody>().AddForce(Vector3.left * Values[1].ParamValue, ForceMode.Acceleration);
                        }
                    }
                }

                break;

            case StandingPos.Right:

                if (transform.position.x >= MaxX)
                {
                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

                    if (!Started)
                    {
                        StartChargeTime();
                        Started = true;
                    }

                    if (Amminator.IsPlaying(Anims[(int)Moves.Idle].Text))
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

                        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
                        {
                            ChargeEndM();
                        }
                    }



                    FlipperUnflipper(true);
                    MakeIfNotPlaying(Anims[(int)Moves.Idle].Text);

                    HoldX = transform.position.x;

                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
                else
                {
                    if (transform.position.x < MaxX - Values[(int)Floats.SlownessThreshX].ParamValue)
                    {
                        RunningStepSoundM();

                        if (GetComponent<Rigidbody>().velocity.x < Values[1].ParamValue)
                        {
                            GetComponent<Rigidbody>().AddForce(Vector3.right * Values[1].ParamValue, ForceMode.Acceleration);
                        }

                        FlipperUnflipper(false);
                        MakeIfNotPlaying(Anims[10].Text);
                        Started = false;
                    }
                    else
                    {
                        if (GetComponent<Rigidbody>().velocity.x < Values[1].ParamValue)
                        {
                            GetComponent<Rigidbody>().AddForce(Vector3.right * Values[1].ParamValue, ForceMode.Acceleration);
                        }
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Plays the step once each time the sprite shows the frame named by Anims[Fly_South]. The flag
    /// resets on any other frame, so each pass through that frame gives one step.
    /// </summary>
    void RunningStepSoundM()
    {
        if (Spritter.CurrentSprite.name == Anims[(int)Moves.Fly_South].Text)
        {
            if (!StepSounded)
            {

                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.RunningSound].Clip);

                StepSounded = true;
            }
        }
        else
        {
            StepSounded = false;
        }
    }

    /// <summary>
    /// Winds up the dash facing away from the current edge. The pre-tackle sound plays only while
    /// the clip is not yet running, which is the first frame. When the clip completes,
    /// PreThrustDelegator starts the dash.
    /// </summary>
    void PreThrustingMethod()
    {
        switch (CurrStand)
        {
            case StandingPos.Left:
                FlipperUnflipper(false);
                break;

            case StandingPos.Right:
                FlipperUnflipper(true);
                break;
        }

        if (Amminator.IsPlaying(Anims[(int)Moves.Tackle_Attack].Text))
        {

        }
        else
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PreTacklingSound].Clip);
        }


        Amminator.Play(Anims[(int)Moves.Tackle_Attack].Text);
        Amminator.AnimationCompleted = PreThrustDelegator;
    }

    void MakeIfNotPlaying(string Anim)
    {
        
        if (!Amminator.IsPlaying(Anim))
        {
            
            Amminator.Play(Anim);
        }
    }

    /// <summary>
    /// Dashes at HorizontalThrustTopSpeed toward the far edge and stops one eighth of the arena
    /// short; MinX 0 and MaxX 16 end a dash from the left edge at x 14. There the speed drops to a
    /// sixth, a random side is chosen, and the boss returns to Moving.
    /// </summary>
    void ThrustingMethod()
    {
        Amminator.Play(Anims[14].Text);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)Audios.ThrustingDash].Clip);

        switch (CurrStand)
        {
            case StandingPos.Left:
                if (transform.position.x < MaxX - ((MaxX - MinX) / 8))
                {
                    // Sets the y velocity to Physics.gravity.y every frame, so the boss moves down
                    // at a steady speed and stays on the ground.
                    GetComponent<Rigidbody>().velocity = new Vector3(Values[(int)Floats.HorizontalThrustTopSpeed].ParamValue, Physics.gravity.y, 0);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(Values[(int)Floats.HorizontalThrustTopSpeed].ParamValue / 6, GetComponent<Rigidbody>().velocity.y, 0);

                    // 0–50 out of 0–99 is 51 values, so Left is picked slightly more often than
                    // Right.
                    if (UnityEngine.Random.Range(0, 100) <= 50)
                    {
                        CurrStand = StandingPos.Left;
                    }
                    else
                    {
                        CurrStand = StandingPos.Right;
                    }

                    MakeRenderT(false);

                    CurrMode = AttackModes.Moving;
                }
                break;

            case StandingPos.Right:

                if (transform.position.x > MinX + ((MaxX - MinX) / 8))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-Values[(int)Floats.HorizontalThrustTopSpeed].ParamValue, Physics.gravity.y, 0);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-(Values[(int)Floats.HorizontalThrustTopSpeed].ParamValue / 6), GetComponent<Rigidbody>().velocity.y, 0);

                    if (UnityEngine.Random.Range(0, 100) <= 50)
                    {
                        CurrStand = StandingPos.Left;
                    }
                    else
                    {
                        CurrStand = StandingPos.Right;
                    }

                    MakeRenderT(false);

                    CurrMode = AttackModes.Moving;
                }

                break;
        }

    }

    /// <summary>
    /// Faces inward and plays the jump wind-up; PreJumpDelegator picks the airborne attack when the
    /// clip ends.
    /// </summary>
    void JumpingPrepMethod()
    {
        switch (CurrStand)
        {
            case StandingPos.Left:
                FlipperUnflipper(false);
                break;

            case StandingPos.Right:
                FlipperUnflipper(true);
                break;
        }

        Amminator.Play(Anims[(int)Moves.Airborne_Setting].Text);
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PreAirborneSound].Clip);

        Amminator.AnimationCompleted = PreJumpDelegator;
    }

    /// <summary>
    /// Plays the cut wind-up once and hands over to Cutting through PreCuttingDelegator.
    /// </summary>
    void CuttingPrepMethod()
    {
        MakeIfNotPlaying(Anims[(int)Moves.Cut_Attack_Prep].Text);
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PreAirborneSound].Clip);

        Amminator.AnimationCompleted = PreCuttingDelegator;
    }

    /// <summary>
    /// Ranged attack from the edge. Each time the interval deadline passes, Attacked is cleared and
    /// a new Values[11] interval starts, which allows one shot. Before the first shot, the facing,
    /// the offset sign and the projectile settings are aligned with CurrStand. After
    /// ceil(AttackAmMin) shots, the next interval ends the attack: the boss either stays and
    /// charges from this edge or runs to the other one, each about half the time.
    /// </summary>
    void CuttingMethod()
    {
        // Zero horizontal speed plus a steady downward speed keep the boss planted while firing.
        GetComponent<Rigidbody>().velocity = new Vector3(0, Physics.gravity.y, 0);

        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            Attacked = false;
             RestartCuttingTimeM();
            
        }
        else
        {

            if (AttacksCounter == 0)
            {
                switch (CurrStand)
                {
                    case StandingPos.Left:
                        FlipperUnflipper(false);

                        if (CutsOffsetX < 0)
                        {
                            CutsOffsetX *= -1;
                        }

                        // Writes the settings on the components in Projectiles, the same objects
                        // passed to ObjectPool.Spawn below.
                        for (int Counter = 0; Counter < Projectiles.Length; Counter++)
                        {
                            if (Projectiles[Counter].GetComponent<tk2dSprite>().FlipX == true)
                            {
                                Projectiles[Counter].GetComponent<tk2dSprite>().FlipX = false;
                            }




                            HorizontalProjectile Compy2 = Projectiles[Counter].GetComponent<HorizontalProjectile>();

                            // The push points toward +x, away from the left edge, with an upward
                            // part.
                            Compy2.PushVector = new Vector3(1F, 1F, 1F);
                            Compy2.PushForce = Values[(int)Floats.FixedPushForce].ParamValue;
                            Compy2.Damage = Mathf.FloorToInt(Values[(int)Floats.ProjectileDamage].ParamValue);
                            Compy2.Speed = Values[(int)Floats.ProjectileSpeed].ParamValue;
                            Compy2.Directon = HorizontalProjectile.Directions.Right;
                        }


                        break;

                    case StandingPos.Right:
                        FlipperUnflipper(true);

                        if (CutsOffsetX > 0)
                        {
                            CutsOffsetX *= -1;
                        }

                        for (int Counter = 0; Counter < Projectiles.Length; Counter++)
                        {
                            if (Projectiles[Counter].GetComponent<tk2dSprite>().FlipX == false)
                            {
                                Projectiles[Counter].GetComponent<tk2dSprite>().FlipX = true;
                            }



                            HorizontalProjectile Compy2 = Projectiles[Counter].GetComponent<HorizontalProjectile>();

                            Compy2.PushVector = new Vector3(-1F, 1F, 1F);
                            Compy2.PushForce = Values[(int)Floats.FixedPushForce].ParamValue;
                            Compy2.Damage = Mathf.FloorToInt(Values[(int)Floats.ProjectileDamage].ParamValue);
                            Compy2.Speed = Values[(int)Floats.ProjectileSpeed].ParamValue;
                            Compy2.Directon = HorizontalProjectile.Directions.Left;
                        }


                        break;
                }
            }


            // Example: AttackAmMin 2.3 rounds up to 3, so three intervals fire one projectile each
            // and the fourth ends the attack.
            if (Attacked == false && AttacksCounter < Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
            {
                Attacked = true;
                AttacksCounter += 1;

                // Random.Range gives 0–199; 0–100 is 101 values, so the shot is picked slightly
                // more often than the cut.
                int Ranger = UnityEngine.Random.Range(0, 200);

                if (Ranger <= 100)
                {
                    MakeIfNotPlaying(Anims[(int)Moves.Shooting_North].Text);
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.ShootingSound].Clip);

                    

                    ObjectPool.Spawn<Component>(Projectiles[0], new Vector3(transform.position.x + CutsOffsetX, transform.position.y + CutsOffsetY, transform.position.z));
                }
                else
                {
                    if (Ranger > 100)
                    {
                        MakeIfNotPlaying(Anims[(int)Moves.Cutting_North].Text);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.ShootingSound].Clip);
                        ObjectPool.Spawn<Component>(Projectiles[1], new Vector3(transform.position.x + CutsOffsetX, transform.position.y + CutsOffsetY, transform.position.z));

                    }
                }
            }
            else
            {
                if (Attacked == false && AttacksCounter >= Mathf.CeilToInt(Values[(int)Floats.AttackAmMin].ParamValue))
                {
                    if (UnityEngine.Random.Range(0, 100) <= 50)
                    {

                        switch (CurrStand)
                        {
                            case StandingPos.Left:

                                StartChargeTime();
                                NumberOfCharges += 1;
                                CurrMode = AttackModes.Idling;


                                break;

                            case StandingPos.Right:
                                CurrStand = StandingPos.Left;
                                NumberOfCharges += 1;
                                CurrMode = AttackModes.Moving;

                                break;
                        }
                    }
                    else
                    {
                        switch (CurrStand)
                        {
                            case StandingPos.Left:
                                CurrStand = StandingPos.Right;
                                NumberOfCharges += 1;
                                CurrMode = AttackModes.Moving;

                                break;

                            case StandingPos.Right:
                                StartChargeTime();
                                NumberOfCharges += 1;
                                CurrMode = AttackModes.Idling;

                                break;
                        }
                    }
                }
            }

        }

        // When the shot clip finishes, CutsDelegator returns to Idle.
        Amminator.AnimationCompleted = CutsDelegator;
    }

    /// <summary>
    /// Rises toward JumpTop with gravity off, covering Values[45] of the remaining gap each frame;
    /// with a factor of 0.1 and a gap of 2, the steps are 0.2, 0.18 and so on. Once within
    /// PogoEndYerLess of the top, it aims at the player and switches to PogoThrust.
    /// </summary>
    void PogoJumpingMethod()
    {
        MakeIfNotPlaying(Anims[7].Text);

        // PogoEndYerLess must be above zero: the lerp only approaches JumpTop and never quite
        // reaches it.
        if (transform.position.y < JumpTop - Values[(int)Floats.PogoEndYerLess].ParamValue)
        {
            // Velocity is zeroed once, when gravity is turned off, so the rise comes only from the
            // lerp.
            if(GetComponent<Rigidbody>().useGravity)
            {
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            Vector3 VectorDestiny = new Vector3(transform.position.x, JumpTop, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, VectorDestiny, Values[45].ParamValue);
            
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());


            // Atan2 gives radians and Rad2Deg converts them to degrees. Negative angles are
            // wrapped into 0..360 so the quadrant tests in BoolsManagerMethod apply.
            float XDifference = PlayerS.transform.position.x - transform.position.x;

            float Angle = Mathf.Atan2(PlayerS.transform.position.y - transform.position.y, XDifference) * Mathf.Rad2Deg;

            if (Angle < 0)
            {
                Angle += 360;
            }

            Rotter = Mathf.Clamp(Rotter, 225, 315);

            Rotter = Angle;

            // Spawns the effect rotated 90° less than the thrust angle.
            SpawnDoubleJumpFab(Rotter - 90);

            // Direction from the boss to the player in the x–y plane. A player above is treated as
            // y -0.05, so the thrust still goes down, and after normalising, y is clamped to at
            // most -0.25. Example: a player 4 to the right and 2 above gives about (1.0, -0.0125),
            // which is clamped to (1.0, -0.25) and left unnormalised.
            AirThrustVector = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, transform.position.z) - transform.position;

            if (AirThrustVector.y > 0)
            {
                AirThrustVector.y = -0.05F;
            }

            AirThrustVector = AirThrustVector.normalized;

            AirThrustVector = new Vector3(Mathf.Clamp(AirThrustVector.x, -1, 1), Mathf.Clamp(AirThrustVector.y, -1, -0.25F), AirThrustVector.z);

            // Counted at take-off, so the landing checks include this bounce.
            AttacksCounter += 1;
            ProcessedDamage = false;

            GetComponent<Rigidbody>().useGravity = true;
            MakeRenderT(true);
            CurrMode = AttackModes.PogoThrust;
        }
    }

    /// <summary>
    /// Sets the velocity every frame along AirThrustVector at AirThrustTopSpeed, until a floor
    /// contact ends the bounce.
    /// </summary>
    void PogoThrustMethod()
    {
        MakeIfNotPlaying(Anims[15].Text);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)Audios.ThrustingDash].Clip);
        GetComponent<Rigidbody>().velocity = new Vector3(AirThrustVector.x * Values[(int)Floats.AirThrustTopSpeed].ParamValue, AirThrustVector.y * Values[(int)Floats.AirThrustTopSpeed].ParamValue, 0);
    }

    /// <summary>
    /// Rises at HighJumpSpeed until JumpTop, then starts the sky dive with the hit guard cleared.
    /// </summary>
    void HighJumpMethod()
    {
        MakeIfNotPlaying(Anims[7].Text);

        if (transform.position.y < JumpTop)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, Values[(int)Floats.HighJumpSpeed].ParamValue, 0);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

            ProcessedDamage = false;
            CurrMode = AttackModes.SkyDive;
        }
    }

    /// <summary>
    /// Falls at SkyDiveSpeed. In the top quarter of the jump, the boss snaps its x to the player
    /// every frame; below that, x stays put and the falling sound plays once. Example: FloorBase 0
    /// and JumpTop 8 track the player above y 6.
    /// </summary>
    void SkyDiveMethod()
    {
        MakeIfNotPlaying(Anims[(int)Moves.Airborne_Attack].Text);

        GetComponent<Rigidbody>().velocity = new Vector3(0, -Values[(int)Floats.SkyDiveSpeed].ParamValue, 0);

        if (transform.position.y >= JumpTop - ((JumpTop - FloorBase) / 8) * 2)
        {
            FallingSounded = false;
            transform.position = new Vector3(PlayerS.transform.position.x, transform.position.y, transform.position.z);
            if (!ProcessedDamage)
            {
                StopAllCoroutines();
            }
        }
        else
        {
            if (!FallingSounded)
            {
                Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossSkyDive].Clip);

                FallingSounded = true;
            }
        }
    }

    /// <summary>
    /// Lies stunned with a looped cry until the Values[8] deadline from StartStuckTime passes, then
    /// runs to a random edge.
    /// </summary>
    void StuckMethod()
    {
        if (Values[(int)Floats.TimeChecker].ParamValue > Values[(int)Floats.ChargeUpper].ParamValue)
        {
            StuckEnderM();
        }
        else
        {
            MakeIfNotPlaying(Anims[(int)Moves.Stun_Idle].Text);
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)Audios.OWWSound].Clip);
        }
    }

    /// <summary>
    /// Syncs flags and colliders to CurrMode every frame. Defending is off when Stuck, left to the
    /// combat sub-states in InCombat, and on otherwise. Attacked is cleared outside Cutting, and
    /// the body colliders are off during the rising jumps. The rotation follows Rotter only in
    /// PogoThrust, and the tag is "Enemy" in grounded modes and "Untagged" while dashing or
    /// airborne.
    /// </summary>
    void BoolsManagerMethod()
    {
        if (CurrMode == AttackModes.Stuck)
        {
            if (HealthScript.Defending)
            {
                HealthScript.Defending = false;
            }
        }
        else if (CurrMode == AttackModes.InCombat)
        {
            HealthScript.Defending = HealthScript.Defending;
        }
        else
        {
            if (!HealthScript.Defending)
            {
                HealthScript.Defending = true;
            }
        }

        if (CurrMode != AttackModes.Cutting)
        {
            if (Attacked)
            {
                Attacked = false;
            }
        }

        if (CurrMode == AttackModes.PogoJump || CurrMode == AttackModes.HighJump)
        {
            if (NonCaps.enabled)
            {
                NonCaps.enabled = false;
            }
        }
        else
        {
            if (!NonCaps.enabled)
            {
                NonCaps.enabled = true;
            }
        }



        if (CurrMode != AttackModes.PogoThrust)
        {
            if (transform.rotation.z != 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else
        {
            if (transform.rotation.z != Rotter)
            {
                // Quadrant flips: 90–180 mirrors horizontally, 180–270 mirrors vertically, and the
                // two right-pointing quadrants clear both flips.
                if (Rotter >= 0 && Rotter < 90)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(false);
                }
                else if (Rotter >= 90 && Rotter < 180)
                {
                    FlipperUnflipper(true);
                    FlipperUnflipper2(false);
                }
                else if (Rotter >= 180 && Rotter < 270)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(true);
                }
                else if (Rotter >= 270 && Rotter < 360)
                {
                    FlipperUnflipper(false);
                    FlipperUnflipper2(false);
                }

                transform.rotation = Quaternion.Euler(0, 0, Rotter);
            }
        }

        // The BoxCollider is off in combat and otherwise follows NonCaps, so it is also off during
        // the rising jumps.
        if (CurrMode == AttackModes.InCombat)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (NonCaps.enabled)
            {
                GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }


        if (CurrMode == AttackModes.Idling || CurrMode == AttackModes.Moving || CurrMode == AttackModes.Stuck || CurrMode == AttackModes.PreJumping || CurrMode == AttackModes.PreThrusting || CurrMode == AttackModes.PreCutting || CurrMode == AttackModes.Cutting || CurrMode == AttackModes.InCombat)
        {
            if (gameObject.tag != "Enemy")
            {
                gameObject.tag = "Enemy";
            }
        }
        else
        {
            if (gameObject.tag != "Untagged")
            {
                gameObject.tag = "Untagged";
            }
        }


    }

    /// <summary>
    /// Called every frame from the waiting, hinting and stuck combat states. While hit points are
    /// at or below ComparationValue and above zero, each call multiplies speeds, shortens waits and
    /// raises attack counts in Values, then raises CurrSpeed and lowers the threshold by one slice.
    /// A big hit can therefore cross several thresholds over successive frames.
    /// </summary>
    void AcceleratorMethod()
    {
        if (HealthScript.CurrentHp <= ComparationValue && HealthScript.CurrentHp > 0)
        {
            Values[1].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[2].ParamValue -= Values[(int)Floats.UpperWaitReduction].ParamValue;
            Values[(int)Floats.HorizontalThrustTopSpeed].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[45].ParamValue += Values[(int)Floats.SlownessThresholdIncrease].ParamValue;
            Values[(int)Floats.AirThrustTopSpeed].ParamValue *= Values[(int)Floats.AirThrustMultiplier].ParamValue;
            Values[(int)Floats.HighJumpSpeed].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[(int)Floats.SkyDiveSpeed].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[8].ParamValue -= Values[(int)Floats.UpperWaitReduction].ParamValue;
            Values[(int)Floats.ProjectileSpeed].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[11].ParamValue -= Values[(int)Floats.CutStopperReducer].ParamValue;
            Values[(int)Floats.BossRestTime].ParamValue *= Values[(int)Floats.DoNothing].ParamValue;
            Values[(int)Floats.AttackAmMin].ParamValue += Values[(int)Floats.BouncesAuger].ParamValue;
            Values[19].ParamValue += Values[(int)Floats.UpperBouncesAuger].ParamValue;

            CurrSpeed += 1;
            // Integer division: HealthDivider is floored first, so a value below 1 divides by
            // zero, and any remainder of MaxHp is left out of every slice.
            ComparationValue = HealthScript.MaxHp - (HealthScript.MaxHp / Mathf.FloorToInt(Values[(int)Floats.HealthDivider].ParamValue)) * CurrSpeed;
        }
    }

    /// <summary>
    /// The striking capsule is on only in the two dash modes, offset 0.2 toward the facing side.
    /// Leaving those modes also clears the trigger setting left by a pogo hit, so the next dash
    /// starts solid.
    /// </summary>
    void CapsuleForThrustManager()
    {

        if (CurrMode == AttackModes.PogoThrust || CurrMode == AttackModes.Thrusting)
        {
            if (!CapsColl.enabled)
            {
                CapsColl.enabled = true;
            }

            if (Spritter.FlipX == false)
            {
                if (CapsColl.center != new Vector3(0.200F, 0.003F, 0.000F))
                {
                    CapsColl.center = new Vector3(0.200F, 0.003F, 0.000F);
                }

            }
            else
            {
                if (CapsColl.center != new Vector3(-0.200F, 0.003F, 0.000F))
                {
                    CapsColl.center = new Vector3(-0.200F, 0.003F, 0.000F);
                }
            }
        }
        else
        {
            if (CapsColl.enabled)
            {
                if(CapsColl.isTrigger)
                {
                    CapsColl.isTrigger = false;
                }

                CapsColl.enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets FlipX to the argument, writing only when it differs.
    /// </summary>
    void FlipperUnflipper(bool Flip)
    {
        bool RightPointer = true;
        if (Flip == RightPointer)
        {
            if (Flip == RightPointer && !Spritter.FlipX)
            {
                Spritter.FlipX = true;
            }
        }
        else
        {
            if (Spritter.FlipX)
            {
                Spritter.FlipX = false;
            }
        }
    }
    /// <summary>
    /// Sets FlipY to the argument, writing only when it differs.
    /// </summary>
    void FlipperUnflipper2(bool Flip)
    {
        bool RightPointer = true;
        if (Flip == RightPointer)
        {
            if (Flip == RightPointer && !Spritter.FlipY)
            {
                Spritter.FlipY = true;
            }
        }
        else
        {
            if (Spritter.FlipY)
            {
                Spritter.FlipY = false;
            }
        }
    }

    /// <summary>
    /// Faces the player: FlipX is false when the player is strictly to the right, and true when the
    /// player is at or left of the boss.
    /// </summary>
    void CheckIfFlip()
    {
        if (PlayerS.transform.position.x > transform.position.x && Spritter.FlipX == true)
        {
            Spritter.FlipX = false;
        }
        else
        {
            if (PlayerS.transform.position.x <= transform.position.x && Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
    }

    /// <summary>
    /// Only activates the Explosion object; nothing in this class deactivates it.
    /// </summary>
    void ActivateBoom()
    {
        if (!Explosion.activeInHierarchy)
        {
            Explosion.SetActive(true);
        }
    }

    /// <summary>
    /// Deadline for lying stuck: Values[8] seconds from now.
    /// </summary>
    void StartStuckTime()
    {
        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
        Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[8].ParamValue;
    }

    void StuckEnderM()
    {
        if (UnityEngine.Random.Range(0, 100) <= 50)
        {
            CurrStand = StandingPos.Left;
        }
        else
        {
            CurrStand = StandingPos.Right;
        }

        CurrMode = AttackModes.Moving;
    }

    /// <summary>
    /// Coroutine form of StuckEnderM, run after Values[8] seconds.
    /// </summary>
    IEnumerator WaitToUnstuck()
    {
        yield return new WaitForSeconds(Values[8].ParamValue);

        if (UnityEngine.Random.Range(0, 100) <= 50)
        {
            CurrStand = StandingPos.Left;
        }
        else
        {
            CurrStand = StandingPos.Right;
        }

        CurrMode = AttackModes.Moving;
    }

    /// <summary>
    /// Sets the combat wait. Callers run it before changing CurrMode, so the Stuck test sees the
    /// mode the boss is coming from. Outside Stuck, an angry boss waits only 0.1 s before striking;
    /// otherwise the wait is CombatRepelTimer.
    /// </summary>
    void StartCombatRepelM()
    {
        if (CurrMode == AttackModes.Stuck)
        {
            Values[(int)Floats.TimeChecker].ParamValue = Time.time;
            Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
            Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[(int)Floats.CombatRepelTimer].ParamValue;
        }
        else
        {
            MockAttacksCounter = 0;

            if (CurrentAnger > 0)
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + 0.1F;
            }
            else
            {
                Values[(int)Floats.TimeChecker].ParamValue = Time.time;
                Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
                Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[(int)Floats.CombatRepelTimer].ParamValue;
            }
            
        }
    }

    /// <summary>
    /// Coroutine form of CombatRepelM with the player-hit sound. It resumes PreState after 0.22 s
    /// from a stuck combat, or after Values[2] otherwise.
    /// </summary>
    IEnumerator WaitToCombatRepel()
    {
        yield return new WaitForSeconds(Values[(int)Floats.CombatRepelTimer].ParamValue);

        int Rander = UnityEngine.Random.Range(0, 100);

        if (Rander <= 50)
        {
            MakeIfNotPlaying(Anims[(int)Moves.Close_Combat_Attack].Text);

            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(-1F, 1F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
        }

        if (Rander > 50)
        {
            MakeIfNotPlaying(Anims[(int)Moves.Layed_Attack].Text);

            if (Spritter.FlipX == false)
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(1F, 0F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
            else
            {
                PlayerDamageAndToss(Mathf.FloorToInt(Values[(int)Floats.AttackDamage].ParamValue), new Vector3(-1F, 0F, 0F), Values[(int)Floats.FixedPushForce].ParamValue);
            }
        }

        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.PlayerAttackedSound].Clip);

        if (PreState == AttackModes.Stuck)
        {
            yield return new WaitForSeconds(0.22F);

            PreState = AttackModes.Moving;
            CurrMode = PreState;
        }
        else
        {
            yield return new WaitForSeconds(Values[2].ParamValue);

            if(PreState == AttackModes.Cutting || PreState == AttackModes.PreCutting)
            {
                RestartCuttingTimeM();
            }

            CurrMode = PreState;
        }
    }

    /// <summary>
    /// Returns to the rest clip after a reaction; the waiting and stuck combat states assign it.
    /// </summary>
    void CombatAnimsDelgater(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(PreAnim);
    }

    /// <summary>
    /// Wind-up done: counts the charge, clears the hit guard and starts the dash with the trail
    /// showing.
    /// </summary>
    void PreThrustDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeRenderT(true);
        NumberOfCharges += 1;
        ProcessedDamage = false;
        CurrMode = AttackModes.Thrusting;
    }

    void CutsDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(Anims[(int)Moves.Idle].Text);
    }

    /// <summary>
    /// Resets the shot count, so CuttingMethod sets up the projectiles again before the first shot.
    /// </summary>
    void PreCuttingDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        AttacksCounter = 0;
        Amminator.Play(Anims[(int)Moves.Idle].Text);
        CurrMode = AttackModes.Cutting;
    }

    /// <summary>
    /// Picks the airborne attack when the wind-up ends. At the charge limit, the sky dive is forced
    /// and recorded in PrevAttack. Above SameChargeThresh, results 0–2 choose the pogo and others
    /// the sky dive; at or below it, the pool also includes the dash and the cut. If the pick
    /// repeats PrevAttack, AttackStarted stays false and the clip restarts, so this runs again when
    /// it next completes.
    /// </summary>
    void PreJumpDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        AttackStarted = false;

        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                int MoveNoA = Trackingtong.RandomizerMethod(6, 0, 30000);

                if (MoveNoA == 0 || MoveNoA == 1 || MoveNoA == 2)
                {
                    // In this scene the pogo slot becomes a high jump without the PrevAttack
                    // check, so PrevAttack is not updated.
                    if (SceneManager.GetActiveScene().name == "Theater Back Scene")
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }


                        FloorBase = transform.position.y;

                        // Example: HighJumpMin 3 and HighJumpPlus 0.5 at CurrSpeed 2 put JumpTop 4
                        // above the take-off height.
                        JumpTop = transform.position.y + ((Values[(int)Floats.HighJumpMin].ParamValue + (Values[(int)Floats.HighJumpPlus].ParamValue * (float)CurrSpeed)));
                        MakeRenderT(true);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                    else
                    {
                        if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttacksCounter = 0;
                            JumpTop = transform.position.y + ((Values[(int)Floats.PogoMinJump].ParamValue + (Values[(int)Floats.PogoPlusJump].ParamValue * (float)CurrSpeed)));

                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                            CurrMode = AttackModes.PogoJump;
                        }

                    }
                }
                else
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.SkyDiving, ref AttackStarted))
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }


                        FloorBase = transform.position.y;

                        JumpTop = transform.position.y + ((Values[(int)Floats.HighJumpMin].ParamValue + (Values[(int)Floats.HighJumpPlus].ParamValue * (float)CurrSpeed)));
                        MakeRenderT(true);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                }

                StopAllCoroutines();
            }
            else
            {
                int MoveNoB = Trackingtong.RandomizerMethod(8, 0, 80000);

                if (MoveNoB == 0 || MoveNoB == 1)
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
                    {
                        ProcessedDamage = false;
                        MakeRenderT(true);
                        CurrMode = AttackModes.Thrusting;
                    }
                }
                else if (MoveNoB == 2 || MoveNoB == 3)
                {
                    if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
                    {
                        AttacksCounter = 0;

                        CurrMode = AttackModes.PreCutting;
                        Amminator.Play(Anims[(int)Moves.Cut_Attack_Prep].Text);
                    }
                   
                }
                else if (MoveNoB == 4 || MoveNoB == 5)
                {


                    if (SceneManager.GetActiveScene().name == "Theater Back Scene")
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }


                        FloorBase = transform.position.y;

                        JumpTop = transform.position.y + ((Values[(int)Floats.HighJumpMin].ParamValue + (Values[(int)Floats.HighJumpPlus].ParamValue * (float)CurrSpeed)));
                        MakeRenderT(true);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                    else
                    {
                        if (CheckIfAttackIsNotPrev(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttacksCounter = 0;
                            JumpTop = transform.position.y + ((Values[(int)Floats.PogoMinJump].ParamValue + (Values[(int)Floats.PogoPlusJump].ParamValue * (float)CurrSpeed)));

                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                            CurrMode = AttackModes.PogoJump;
                        }
                    }
                }
                else
                {
                    if(CheckIfAttackIsNotPrev(AttackModers.SkyDiving, ref AttackStarted))
                    {
                        if (FightMode == FightModes.RealFight)
                        {
                            NumberOfCharges = 0;
                        }


                        FloorBase = transform.position.y;

                        JumpTop = transform.position.y + ((Values[(int)Floats.HighJumpMin].ParamValue + (Values[(int)Floats.HighJumpPlus].ParamValue * (float)CurrSpeed)));
                        MakeRenderT(true);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)Audios.BossJumping].Clip);
                        CurrMode = AttackModes.HighJump;
                    }
                }

                StopAllCoroutines();
            }
        }
        else
        {
            // Set directly, so the forced dive counts as the previous attack for the next pick.
            PrevAttack = AttackModers.SkyDiving;
            AttackStarted = true;

            if (FightMode == FightModes.RealFight)
            {
                NumberOfCharges = 0;
            }


            FloorBase = transform.position.y;

            JumpTop = transform.position.y + ((Values[(int)Floats.HighJumpMin].ParamValue + (Values[(int)Floats.HighJumpPlus].ParamValue * (float)CurrSpeed)));
            MakeRenderT(true);
            CurrMode = AttackModes.HighJump;
            StopAllCoroutines();
        }

        

        // Replaying the wind-up from frame 0 makes its completion call this method again for
        // another pick.
        if(!AttackStarted)
        {
            Minator.PlayFromFrame(0);
        }
    }

    /// <summary>
    /// A defending player loses three times the damage from shield durability and keeps their
    /// health; otherwise health drops by the damage. Both cases toss the player with an impulse of
    /// PushVector × PushForce and restore Exploring after 0.35 s through PlayerResetter. Any
    /// StopAllCoroutines on this component within that window cancels the restore.
    /// </summary>
    void PlayerDamageAndToss(int Damage, Vector3 PushVector, float PushForce)
    {
        if (Explorer.Defending)
        {
            Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Mathf.RoundToInt((Damage * 3));



            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);

            StartCoroutine(PlayerResetter(Explorer));
        }
        else
        {
            PlayerHealth.CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);

            StartCoroutine(PlayerResetter(Explorer));
        }
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35F);

        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// Standard charge wait: the deadline is Values[2] seconds from now.
    /// </summary>
    void StartChargeTime()
    {
        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
        Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[2].ParamValue;
    }

    /// <summary>
    /// Same with an explicit delay; ChargeEndM passes 0.1 s for retries.
    /// </summary>
    void StartChargeTime(float Retrier)
    {
        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
        Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Retrier;
    }

    /// <summary>
    /// Chooses the next ground attack. Above SameChargeThresh and under the charge limit, result 0
    /// dashes, 1 cuts and 2–4 prepare a jump, each refused if it repeats PrevAttack. At or below
    /// the threshold, or at the limit, the jump wind-up is forced. A refused pick leaves the mode
    /// unchanged and re-arms the charge timer for 0.1 s, so the caller retries.
    /// </summary>
    void ChargeEndM()
    {
        MakeRenderT(false);
        AttackStarted = false;


        // Drops the x freeze left by combat or defeat, so the next attack can move.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

        // Example: Values[19] of 3.7 floors to 3, so after three counted attacks the jump is
        // forced.
        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                int MoveNoA = Trackingtong.RandomizerMethod(5, 0, 20000);

                switch (MoveNoA)
                {
                    case 0:
                        if (CheckIfAttackIsNotPrev(AttackModers.Tackling, ref AttackStarted))
                        {
                            AttackDone = false;

                            CurrMode = AttackModes.PreThrusting;
                        }


                        break;

                    case 1:
                        if (CheckIfAttackIsNotPrev(AttackModers.Slashing, ref AttackStarted))
                        {
                            AttackDone = false;
                            AttacksCounter = 0;

                            CurrMode = AttackModes.PreCutting;
                            Amminator.Play(Anims[(int)Moves.Cut_Attack_Prep].Text);
                        }

                        break;

                    case 2:
                        // Checks without recording, so PrevAttack is updated only when
                        // PreJumpDelegator picks the actual airborne attack; both pogo and sky
                        // dive must differ from it.
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving, ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;

                            CurrMode = AttackModes.PreJumping;
                        }
                        
                        break;

                    case 3:
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving, ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreJumping;
                        }
                        

                        break;

                    case 4:
                        if (CheckIfAttackIsNotPrev2(AttackModers.SkyDiving, ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo, ref AttackStarted))
                        {
                            AttackDone = false;
                            CurrMode = AttackModes.PreJumping;
                        }
                        break;
                }
            }
            else
            {

                AttackDone = false;
                AttackStarted = true;
                CurrMode = AttackModes.PreJumping;
            }
        }
        else
        {
            AttackStarted = true;
            AttackDone = false;
            CurrMode = AttackModes.PreJumping;
        }

        
        StopAllCoroutines();

        if(!AttackStarted)
        {
            StartChargeTime(0.1F);
            Started = false;
        }
        
    }

    /// <summary>
    /// Succeeds only when Compare differs from PrevAttack; on success it records Compare and sets
    /// Checker. A failure leaves Checker untouched, so callers clear it first.
    /// </summary>
    bool CheckIfAttackIsNotPrev(AttackModers Compare, ref bool Checker)
    {
        bool Returner = false;

        if (Compare != PrevAttack)
        {
            Checker = true;
            Returner = true;
            PrevAttack = Compare;
        }

        return Returner;
    }

    /// <summary>
    /// Same test, without recording PrevAttack.
    /// </summary>
    bool CheckIfAttackIsNotPrev2(AttackModers Compare, ref bool Checker)
    {
        bool Returner = false;

        if (Compare != PrevAttack)
        {
            Checker = true;
            Returner = true;
        }

        return Returner;
    }

    /// <summary>
    /// Coroutine form of the charge choice. It freezes the body for Values[2] seconds, then uses
    /// Random.Range(0, 210): 0–74 dashes, 75–144 cuts and 145–209 jumps, with no PrevAttack check.
    /// </summary>
    IEnumerator WaitToChargeTime()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        yield return new WaitForSeconds(Values[2].ParamValue);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);

        if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue))
        {
            if (HealthScript.CurrentHp > SameChargeThresh)
            {
                int MoveNo = UnityEngine.Random.Range(0, 210);

                if (MoveNo < 75)
                {
                    CurrMode = AttackModes.PreThrusting;
                }
                else if (MoveNo >= 75 && MoveNo < 145)
                {
                    AttacksCounter = 0;

                    CurrMode = AttackModes.PreCutting;
                    Amminator.Play(Anims[(int)Moves.Cut_Attack_Prep].Text);
                }
                else if (MoveNo >= 145)
                {
                    CurrMode = AttackModes.PreJumping;
                }
            }
            else
            {
                CurrMode = AttackModes.PreJumping;
            }

        }
        else
        {
            CurrMode = AttackModes.PreJumping;
        }



        StopAllCoroutines();

    }

    /// <summary>
    /// Cut interval: the next shot is allowed Values[11] seconds from now.
    /// </summary>
    void RestartCuttingTimeM()
    {
        Values[(int)Floats.TimeChecker].ParamValue = Time.time;
        Values[(int)Floats.ChargeUnityTime].ParamValue = Values[(int)Floats.TimeChecker].ParamValue;
        Values[(int)Floats.ChargeUpper].ParamValue = Values[(int)Floats.ChargeUnityTime].ParamValue + Values[11].ParamValue;
    }


    /// <summary>
    /// Clears Attacked after Values[11] seconds, then stops every coroutine on this component.
    /// </summary>
    IEnumerator WaitToCut()
    {
        yield return new WaitForSeconds(Values[11].ParamValue);
        Attacked = false;

        StopAllCoroutines();

    }
    /// <summary>
    /// Moves the camera height up by 0.1 and back three times, 0.1 s apart, ending on the height
    /// read at the start. The camera is found by the object name "Main Camera".
    /// </summary>
    IEnumerator CameraShakeGroundingb()
    {

        Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        float NorHeigh = CameraMan.Heigh_for_Explore;

        float UpHeigh = NorHeigh + 0.1F;

        CameraMan.Heigh_for_Explore = UpHeigh;

        yield return new WaitForSeconds(0.1F);

        CameraMan.Heigh_for_Explore = NorHeigh;

        yield return new WaitForSeconds(0.1F);

        CameraMan.Heigh_for_Explore = UpHeigh;

        yield return new WaitForSeconds(0.1F);

        CameraMan.Heigh_for_Explore = NorHeigh;


        yield return new WaitForSeconds(0.1F);

        CameraMan.Heigh_for_Explore = UpHeigh;

        yield return new WaitForSeconds(0.1F);

        CameraMan.Heigh_for_Explore = NorHeigh;


    }

    /// <summary>
    /// Cancels this component's coroutines, including a pending PlayerResetter.
    /// </summary>
    public void StopEverything()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Spawned 0.002 further along z than the boss and rotated about z by the given angle.
    /// </summary>
    void SpawnDoubleJumpFab(float Rotter)
    {
        ObjectPool.Spawn<Component>(DoubleJumpFab, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.002F), Quaternion.Euler(new Vector3(0, 0, Rotter)));
    }

    /// <summary>
    /// Shows or hides the trail object, changing it only when the state differs.
    /// </summary>
    void MakeRenderT(bool ToMake)
    {
        if (TrailerRenderer.activeInHierarchy != ToMake)
        {
            TrailerRenderer.SetActive(ToMake);
        }
    }

   
}
