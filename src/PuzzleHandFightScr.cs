/*
 * Drives one of the boss's two floating hands in a puzzle fight as a per-frame state machine. Each
 * Update first finds the player. It then picks the animation, facing, sprite flip and scale, sets
 * the floater's motion values, runs the handler for CurrState to compute a target CurrPos, and
 * passes that target to PuzzleFloatScr as its base position. Public Make…M methods charge the
 * manager and put the hand into a prep state. tk2d animation-completed callbacks and Time.time
 * deadlines kept in Values[0] and Values[1] then move each attack to its active phase and back to
 * Idle. The two hands coordinate through OtherHandScr, reading and sometimes writing each other's
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleHandFightScr : MonoBehaviour
{
    //Script Assignables
    public PuzzleFightManagerScr Manager;
    /// <summary>
    /// The head this hand follows while idle; its CurrPos, PooserState and Shockwaving state shape
    /// the idle and rocket-wait positions.
    /// </summary>
    public PuzzleHeadFightScr HeadManager;

    /// <summary>
    /// Receives CurrPos as its BasePos at the end of every UberM pass, and its float mode is
    /// switched per state by FloatStateSetterM.
    /// </summary>
    private PuzzleFloatScr Floater;
    /// <summary>
    /// Helper used for finding the player, dealing damage with knockback, playing and stopping
    /// sounds, and the random picks in the shooting setup.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// The opposite hand. This script reads its CurrState so that rockets and smashes take turns.
    /// For beams and paired shots it also writes that hand's CurrState, PooserState, ShootTrack and
    /// FirstShot directly.
    /// </summary>
    public PuzzleHandFightScr OtherHandScr;

    //Object Assignables
    public Transform ShootingPoint;
    /// <summary>
    /// Activated with a sound during shot prep and pinned to ShootingPoint. It is set to Shrinking
    /// in AfterShoot, and once it goes inactive the hand returns to Idle.
    /// </summary>
    public GameObject ShootingSphere;
    /// <summary>
    /// Projectile prefab registered with ObjectPool in Start and spawned at ShootingPoint by
    /// ShootingM.
    /// </summary>
    public Component ShootFab;
    /// <summary>
    /// Shared beam object. If it becomes active while this hand is in an attack state,
    /// BeamingFailsafeM diverts the hand into the beam sequence. Its Idling state starts Beaming,
    /// and its deactivation ends it.
    /// </summary>
    public GameObject BeamSphere;
    private BeamSpherePosHandler BeamSphereScr;

    //Movement Vectors
    public Vector3 CurrPos;
    /// <summary>
    /// Launch origin for rocket and smash paths, captured from transform.position when they start.
    /// It is also the x/z point PosDetectM checks while MoveState is Moving.
    /// </summary>
    public Vector3 MovingPos;
    /// <summary>
    /// Target local scales that SizerM chooses between and SizeLerperM eases toward, a little each
    /// frame.
    /// </summary>
    public Vector3 FrontSizer;
    public Vector3 SideSizer;

    //Component Getters
    private tk2dSprite Spritter;
    /// <summary>
    /// tk2d animator used to play the per-facing clips and to hook AnimationCompleted callbacks
    /// that end the prep states.
    /// </summary>
    private tk2dSpriteAnimator Minator;

    //Offset Vectors
    public Vector3 CenterOffset;
    public Vector3 RightSideOffset;
    public Vector3 LeftSideOffset;

    //Animation Variables
    [Header("Animation Trackers")]
    public int PlayingAnim;
    /// <summary>
    /// Last animation index started from frame zero; lets MakeAminatorPlayM tell a real clip change
    /// from a mere facing change.
    /// </summary>
    private int PreAnim;

    //Facing values
    public enum Hands
    {
        RightHand,
        LeftHand
    }

    /// <summary>
    /// Hand states. Rockets run RocketWait/RocketPrepping, then Rocketting, then Idle. Smashes run
    /// SmashPrepping, Smashing, SmashRising, and back to Smashing until the deadline returns Idle.
    /// Shots run ShootPrepping, Shooting, AfterShoot, then Idle. Beams run MovingToBeam,
    /// BeamPrepping, Beaming, then Idle.
    /// </summary>
    public enum Staters
    {
        Idle,
        Glitched,
        RocketPrepping,
        Rocketting,
        SmashPrepping,
        Smashing,
        SmashRising,
        ShootPrepping,
        Shooting,
        AfterShoot,
        RocketWait,
        MovingToBeam,
        BeamPrepping,
        Beaming,
        Ending,
    }

    /// <summary>
    /// Side of the player this hand works from. It copies the head's value while idle or waiting,
    /// is set at random for shooting, and picks both the rocket prep line and the shot position.
    /// </summary>
    public PuzzleFightManagerScr.PuzzlePositions PooserState;
    public PuzzleFightManagerScr.FacingDirections FacingDirection;
    /// <summary>
    /// When a rocket or smash launches it is set to a value different from FacingDirection, so the
    /// facing-change check in RockettingM fires on its first frame.
    /// </summary>
    private PuzzleFightManagerScr.FacingDirections PreDirection;
    /// <summary>
    /// Only Moving is acted on here: PosDetectM then watches for arrival and switches it to AtPos.
    /// </summary>
    public PuzzleFightManagerScr.MovingStaters MoveState;

    [Header("Trackers")]
    public Hands Handy;
    public Staters CurrState;
    /// <summary>
    /// Tracker lines the shot position up with the player and uses height Values[26]; Overhead
    /// keeps the plain side offset and uses height Values[23].
    /// </summary>
    public enum ShootingTrackers
    {
        Tracker,
        Overhead
    }
    public ShootingTrackers ShootTrack;
    /// <summary>
    /// Found lazily in UberM; until it is set, nothing else in the frame runs.
    /// </summary>
    private GameObject PlayerS;
    /// <summary>
    /// Movement component of the player; its CurrRott picks the axis for smash offsets and for the
    /// rocket's lateral snap.
    /// </summary>
    private Explore_Movement Explorer;
    /// <summary>
    /// Limits contact damage to one hit per attack; it is cleared when a rocket or smash starts and
    /// set by DamagePlayerM after the first hit.
    /// </summary>
    private bool Damaged;
    /// <summary>
    /// When false, ShootingM fires at once on its first Shooting frame. The shooting setup methods
    /// clear it on both hands.
    /// </summary>
    public bool FirstShot;

    [Header("Variables/Components")]
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Clip names per facing, indexed by PlayingAnim (0 to 9), so each list needs at least ten
    /// entries; index 2 is also checked directly during smash prep.
    /// </summary>
    public List<StringsBuilder> FrontAnims = new List<StringsBuilder>();
    public List<StringsBuilder> RightSideAnims = new List<StringsBuilder>();
    public List<StringsBuilder> LeftSideAnims = new List<StringsBuilder>();
    public List<StringsBuilder> BackAnims = new List<StringsBuilder>();
    /// <summary>
    /// Clips by index: 0 rocket prep, 1 looped rocket flight, 2 smash landing, 3 shooting sphere
    /// appearing, 4 each shot.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    /// <summary>
    /// Direction of the current rocket or smash. Rockets keep it horizontal; smashes force y to -1
    /// with randomly scaled x and z, so it is not unit length.
    /// </summary>
    public Vector3 LaunchVect;

    /// <summary>
    /// Contact damage applies only while Rocketting (Values[40] damage, [41] force) or Smashing
    /// ([42], [43]), and only to objects tagged Player.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Rocketting:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[40].ParamValue, Values[41].ParamValue);
                }
                break;
            case Staters.Smashing:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[42].ParamValue, Values[43].ParamValue);
                }
                break;

            default:

                break;
        }
    }
    /// <summary>
    /// Repeats the enter check each physics step, so a player already overlapping when the state
    /// begins is still hit; Damaged keeps it to one hit per attack.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Rocketting:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[40].ParamValue, Values[41].ParamValue);
                }
                break;
            case Staters.Smashing:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[42].ParamValue, Values[43].ParamValue);
                }
                break;

            default:

                break;
        }
    }

    /// <summary>
    /// Knockback points from the hand's centre to the player. Damage goes through Mathf.RoundToInt,
    /// which rounds halves to even: 12.5 deals 12, 13.5 deals 14. Later calls do nothing until
    /// Damaged is cleared.
    /// </summary>
    private void DamagePlayerM(GameObject Objt, float Damage, float Force)
    {
        if (!Damaged)
        {
            Trackingtong.PlayerDamageAndToss(Objt, Mathf.RoundToInt(Damage),
                (Objt.transform.position - this.transform.position).normalized, Force);
            Damaged = true;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Components are cached from this object and the beam sphere, and the shot prefab gets a
        // pool so later Spawn calls in ShootingM have one to draw from.
        PlayingAnim = 0;
        Floater = GetComponent<PuzzleFloatScr>();
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        BeamSphereScr = BeamSphere.GetComponent<BeamSpherePosHandler>();

        ObjectPool.CreatePool<Component>(ShootFab);
    }


    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Per-frame order matters. Presentation (animation index, facing, flip, rotation, scale) is
    /// chosen from the state left by the previous frame. The state handler then writes CurrPos, and
    /// FloaterPosMakerM runs after it so the new target reaches the floater in the same frame.
    /// </summary>
    private void UberM()
    {
        // No other step can run without the player, since facing, rotation and nearly every
        // position are measured from it.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }
        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        // AnimsSetterM must run before MakeAnimPlayM, because it sets the index MakeAnimPlayM
        // reads; MakeFaceM in between picks which facing list that index goes into.
        AnimsSetterM();
        MakeFaceM();
        MakeAnimPlayM();

        // Copies the player's rotation first, so any tilt a state handler applies later in this
        // frame overrides it.
        MakeRottOnDir();
        SpritterFlipperM();
        SizerM();

        FloatterValsSetterM();
        FloatStateSetterM();


        // Most attack states first run BeamingFailsafeM, so an active beam sphere can pull the
        // hand out mid-attack; the beam states and Idle, Glitched and Ending skip it.
        switch (CurrState)
        {
            case Staters.Idle:
                IdleFollowM();
                break;
            case Staters.Glitched:
                IdleFollowM();
                break;
            case Staters.RocketWait:
                BeamingFailsafeM();
                RocketWaitM();
                break;
            case Staters.RocketPrepping:
                BeamingFailsafeM();
                RocketPreppingM();
                break;
            case Staters.Rocketting:
                BeamingFailsafeM();
                RockettingM();
                break;
            case Staters.SmashPrepping:
                BeamingFailsafeM();
                SmashPreppinngM();
                break;
            case Staters.Smashing:
                BeamingFailsafeM();
                SmashEnderM();
                SmashingM();
                break;
            case Staters.SmashRising:
                BeamingFailsafeM();
                SmashEnderM();
                SmashRiseM();
                break;
            case Staters.ShootPrepping:
                BeamingFailsafeM();
                ShootPreppingM();
                break;
            case Staters.Shooting:
                BeamingFailsafeM();
                OverShootingM();
                break;
            case Staters.AfterShoot:
                BeamingFailsafeM();
                AfterShootM();
                break;
            case Staters.MovingToBeam:
                MovingToBeamM();
                break;
            case Staters.BeamPrepping:
                BeamPreppingM();
                break;
            case Staters.Beaming:
                BeamingM();
                break;
            case Staters.Ending:
                IdleFollowM();
                EndingM();
                break;

            default:

                break;
        }


        FloaterPosMakerM();

        // Runs last, so an arrival is tested against the position the floater has already reached,
        // not the target just set.
        MoveStateDetectM();

    }

    /// <summary>
    /// Any attack state with the beam sphere active is turned into the beam sequence through
    /// MakeBeamingM, which also sets its deadline and applies its memory charge.
    /// </summary>
    private void BeamingFailsafeM()
    {
        if (BeamSphere.activeInHierarchy)
        {
            if (CurrState != Staters.Beaming
                && CurrState != Staters.BeamPrepping
                && CurrState != Staters.MovingToBeam)
            {
                MakeBeamingM();
            }
        }
    }

    /// <summary>
    /// Re-hooks the completion callback each frame, so the ending clip replays from its first frame
    /// whenever it finishes instead of stopping.
    /// </summary>
    private void EndingM()
    {
        Minator.AnimationCompleted = EndingDelgator;
    }

    private void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.PlayFromFrame(0);
    }

    /// <summary>
    /// Holds the beam position while the sphere is active. The frame it goes inactive the hand
    /// drops to Idle, and IdleFollowM takes over from the next frame.
    /// </summary>
    private void BeamingM()
    {
        CurrPos = BeamingPosFinder();

        if (!(BeamSphere.activeInHierarchy))
        {
            CurrState = Staters.Idle;
            return;
        }

        CurrPos = BeamingPosFinder();
    }

    /// <summary>
    /// The first frame only activates the beam sphere and returns. The hand then holds the beam
    /// position until the sphere's own state reaches Idling, and switches to Beaming.
    /// </summary>
    private void BeamPreppingM()
    {
        CurrPos = BeamingPosFinder();

        if (!(BeamSphere.activeInHierarchy))
        {
            BeamSphere.SetActive(true);
            return;
        }

        if (BeamSphereScr.CurrState == BeamSpherePosHandler.Staters.Idling)
        {
            CurrState = Staters.Beaming;
        }

    }



    /// <summary>
    /// Waits at the beam position until the deadline MakeBeamingM stored in Values[0]. It then
    /// moves itself to BeamPrepping and also pulls the other hand into BeamPrepping, unless that
    /// hand is already moving to or prepping the beam.
    /// </summary>
    private void MovingToBeamM()
    {
        CurrPos = BeamingPosFinder();
        if (Time.time > Values[0].ParamValue)
        {
            if (OtherHandScr.CurrState != Staters.BeamPrepping
                && OtherHandScr.CurrState != Staters.MovingToBeam)
            {
                OtherHandScr.CurrState = Staters.BeamPrepping;
            }

            CurrState = Staters.BeamPrepping;
        }
    }

    /// <summary>
    /// Example: arena at (0,0,0), head at (0,5,10), front facing. The flattened direction is
    /// (0,0,1); with Values[32]=3 that gives (0,0,3). A right hand with Values[35]=2 moves to
    /// (2,0,3), and Values[33]=1 lifts it to (2,1,3). Side facing uses Values[34] for the distance
    /// instead.
    /// </summary>
    private Vector3 BeamingPosFinder()
    {
        Vector3 Posit = Manager.PosHandler.BattleArena.transform.position;
        Vector3 DirecVect = Manager.HeadObj.transform.position - Manager.PosHandler.BattleArena.transform.position;
        DirecVect = new Vector3(DirecVect.x, 0, DirecVect.z);

        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera
            || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            Posit += DirecVect.normalized * Values[32].ParamValue;
        }
        else
        {
            Posit += DirecVect.normalized * Values[34].ParamValue;
        }

        switch (Handy)
        {
            case Hands.RightHand:
                // Vector3.left times a negative amount is +x, so the right hand sits on world +x
                // of the arena line and the left hand on -x, whatever the player's rotation.
                Posit += Vector3.left * -Values[35].ParamValue;
                break;
            case Hands.LeftHand:
                Posit += Vector3.left * Values[35].ParamValue;
                break;
            default:

                break;
        }

        Posit += Vector3.up * Values[33].ParamValue;

        return Posit;
    }

    /// <summary>
    /// Sets the wait before beam prep to Values[31] seconds from now and charges Values[39]; the
    /// other hand is pulled in later by MovingToBeamM.
    /// </summary>
    public void MakeBeamingM()
    {
        float CurrTiem = Time.time;
        Values[0].ParamValue = CurrTiem + Values[31].ParamValue;
        Manager.ReduceMomory(Values[39].ParamValue);
        CurrState = Staters.MovingToBeam;
    }


    /// <summary>
    /// Overall timeout for the smash cycle: Values[0] is set when the smash launches, and while it
    /// has not passed, the hand keeps alternating between Smashing and SmashRising.
    /// </summary>
    private void SmashEnderM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.Idle;
        }
    }

    /// <summary>
    /// Charges Values[37] and clears Damaged; the timing window is built later, in SmashPreppinngM
    /// and its completion callback.
    /// </summary>
    public void MakeSmashingM()
    {
        Manager.ReduceMomory(Values[37].ParamValue);
        Damaged = false;
        CurrState = Staters.SmashPrepping;
    }

    /// <summary>
    /// If the other hand is in RocketPrepping, this one goes to RocketWait without being charged;
    /// RocketWaitM charges it and starts its prep once the other hand has moved on.
    /// </summary>
    public void MakeRocketM()
    {
        Damaged = false;
        if (OtherHandScr.CurrState == Staters.RocketPrepping)
        {
            CurrState = Staters.RocketWait;
            return;
        }
        Manager.ReduceMomory(Values[36].ParamValue);

        Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);

        CurrState = Staters.RocketPrepping;
    }

    /// <summary>
    /// Sets up one hand shooting alone. Both hands' FirstShot flags are cleared, then a random side
    /// and a random tracking mode are picked, Values[38] is charged once, and only this hand enters
    /// ShootPrepping.
    /// </summary>
    public void MakeSingleShooterM()
    {
        FirstShot = false;
        OtherHandScr.FirstShot = false;
        // Results 0 to 3 each map to one back position; any other result leaves PooserState as it
        // was.
        int WhatIndex = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
        switch (WhatIndex)
        {
            case 0:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;

                break;
            case 1:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;

                break;
            case 2:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;

                break;
            case 3:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;

                break;
        }
        
        WhatIndex = Trackingtong.RandomizerMethod(2, 0, 8000, 0);
        switch (WhatIndex)
        {
            case 0:
                ShootTrack = ShootingTrackers.Tracker;

                break;
            case 1:
                ShootTrack = ShootingTrackers.Overhead;

                break;
        }


        Manager.ReduceMomory(Values[38].ParamValue);

        CurrState = Staters.ShootPrepping;
    }

    /// <summary>
    /// Sets up both hands shooting at once; only a call on the left hand does anything, and it
    /// writes both hands' side, tracking mode and state.
    /// </summary>
    public void MakeShootersM()
    {
        if (Handy == Hands.LeftHand)
        {
            FirstShot = false;
            OtherHandScr.FirstShot = false;
            int Indexed = Trackingtong.RandomizerMethod(2, 0, 2000, 0);
            int IndexedTwo = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
            // The pairing always puts the two hands on perpendicular sides: when one is on Back0
            // or Back180, the other is on Back90 or Back270. Indexed chooses which hand takes the
            // front/back axis, and IndexedTwo chooses the side on each axis.
            switch (Indexed)
            {
                case 0:
                    switch (IndexedTwo)
                    {
                        case 0:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;

                            break;
                        case 1:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;

                            break;
                        case 2:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;

                            break;
                        case 3:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;

                            break;
                    }
                    break;
                case 1:
                    switch (IndexedTwo)
                    {
                        case 0:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;

                            break;
                        case 1:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;

                            break;
                        case 2:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;

                            break;
                        case 3:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;

                            break;
                    }
                    break;
            }

            // Four outcomes cover every combination of Tracker and Overhead for the two hands,
            // including both the same.
            Indexed = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
            switch (Indexed)
            {
                case 0:
                    ShootTrack = ShootingTrackers.Tracker;
                    OtherHandScr.ShootTrack = ShootingTrackers.Overhead;

                    break;
                case 1:
                    ShootTrack = ShootingTrackers.Tracker;
                    OtherHandScr.ShootTrack = ShootingTrackers.Tracker;

                    break;
                case 2:
                    ShootTrack = ShootingTrackers.Overhead;
                    OtherHandScr.ShootTrack = ShootingTrackers.Overhead;

                    break;
                case 3:
                    ShootTrack = ShootingTrackers.Overhead;
                    OtherHandScr.ShootTrack = ShootingTrackers.Tracker;

                    break;
            }

            // Charges twice the single-shot cost, because this one call starts both hands.
            Manager.ReduceMomory(Values[38].ParamValue * 2);

            CurrState = Staters.ShootPrepping;
            OtherHandScr.CurrState = Staters.ShootPrepping;
        }
    }

    /// <summary>
    /// The hand stays in AfterShoot until the shooting sphere deactivates itself. Shrinking is
    /// written only when not already set, so the sphere's own state is not reset each frame.
    /// </summary>
    private void AfterShootM()
    {
        if (!(ShootingSphere.activeInHierarchy))
        {
            CurrState = Staters.Idle;
            return;
        }
        if (ShootingSphere.GetComponent<ShootingPointSphere>().CurrState != ShootingPointSphere.Staters.Shrinking)
        {
            ShootingSphere.GetComponent<ShootingPointSphere>().CurrState = ShootingPointSphere.Staters.Shrinking;
        }
    }



    /// <summary>
    /// Position and sphere are updated before ShootingM runs, so a shot spawned this frame leaves
    /// from the point as it stands this frame.
    /// </summary>
    private void OverShootingM()
    {
        ShootPosFinderM(ref CurrPos);
        KeepSphereAtPointM();

        ShootingM();
    }

    /// <summary>
    /// The first Shooting frame fires at once. After that each shot schedules the next one at a
    /// random time between Values[24] and Values[25] seconds; with 0.3 and 0.6, shots come 0.3 to
    /// 0.6 s apart. Once the Values[0] deadline passes, no more shots are fired and the hand moves
    /// to AfterShoot.
    /// </summary>
    private void ShootingM()
    {
        float CurrTiem = Time.time;

        if (CurrTiem > Values[0].ParamValue)
        {
            CurrState = Staters.AfterShoot;
            return;
        }
        if (!FirstShot)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[4].Clip);
            ObjectPool.Spawn(ShootFab, ShootingPoint.position);
            Values[1].ParamValue = CurrTiem + Random.Range(Values[24].ParamValue, Values[25].ParamValue);
            FirstShot = true;

            return;
        }

        if (CurrTiem > Values[1].ParamValue)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[4].Clip);

            ObjectPool.Spawn(ShootFab, ShootingPoint.position);
            Values[1].ParamValue = CurrTiem + Random.Range(Values[24].ParamValue, Values[25].ParamValue);
        }

    }

    /// <summary>
    /// The callback is re-hooked every frame, because other states replace it. The sphere's
    /// appearance sound plays only on the frame it is switched on, not while it stays active.
    /// </summary>
    private void ShootPreppingM()
    {
        Minator.AnimationCompleted = ShootPreppingDelgator;
        if (!ShootingSphere.activeInHierarchy)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[3].Clip);
            ShootingSphere.SetActive(true);
        }
        KeepSphereAtPointM();
        ShootPosFinderM(ref CurrPos);
    }

    /// <summary>
    /// Guarded by state so that a clip finishing after the hand has left ShootPrepping cannot
    /// restart shooting. The shooting window lasts a random Values[29] to Values[30] seconds.
    /// </summary>
    private void ShootPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.ShootPrepping)
        {

            Values[0].ParamValue = Time.time + Random.Range(Values[29].ParamValue, Values[30].ParamValue);

            CurrState = Staters.Shooting;
        }
    }

    private void KeepSphereAtPointM()
    {
        ShootingSphere.transform.position = ShootingPoint.position;
    }

    /// <summary>
    /// Maps the chosen side to a world direction from the player. Any other
    /// PuzzleFightManagerScr.PuzzlePositions value leaves the vector unchanged.
    /// </summary>
    private void ShootPosFinderM(ref Vector3 Vecter)
    {
        switch (PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                Vecter = ShootAdderM(Vector3.forward);

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                Vecter = ShootAdderM(Vector3.right);

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                Vecter = ShootAdderM(Vector3.back);

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                Vecter = ShootAdderM(Vector3.left);

                break;
        }
    }

    /// <summary>
    /// Starts at the player plus Values[22] along the direction. For Tracker with BackToCamera
    /// facing, the offset along that axis grows by 1.5: player z 10, Back180 and Values[22]=4 gives
    /// z 6, which becomes 10 + (6 - 10) * 1.5 = 4. The other axis is then set to the player's
    /// coordinate.
    /// </summary>
    private Vector3 ShootAdderM(Vector3 DirectionFromCenter)
    {
        Vector3 Vectur = PlayerS.transform.position;
        Vectur += DirectionFromCenter * Values[22].ParamValue;

        switch (ShootTrack)
        {
            case ShootingTrackers.Tracker:
                if (DirectionFromCenter.x == 0)
                {
                    if (FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
                    {
                        // The 1.5 factor scales the offset from the player, so its effect does not
                        // depend on where the arena sits relative to the origin.
                        Vectur = new Vector3(PlayerS.transform.position.x, Vectur.y, PlayerS.transform.position.z + (Vectur.z - PlayerS.transform.position.z) * 1.5f);
                    }
                    else
                    {
                        Vectur = new Vector3(PlayerS.transform.position.x, Vectur.y, Vectur.z);
                    }

                }
                else if (DirectionFromCenter.z == 0)
                {
                    if (FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
                    {
                        Vectur = new Vector3(PlayerS.transform.position.x + (Vectur.x - PlayerS.transform.position.x) * 1.5f, Vectur.y, PlayerS.transform.position.z);
                    }
                    else
                    {
                        Vectur = new Vector3(Vectur.x, Vectur.y, PlayerS.transform.position.z);
                    }
                }

                Vectur += Vector3.up * Values[26].ParamValue;

                break;
            case ShootingTrackers.Overhead:
                Vectur += Vector3.up * Values[23].ParamValue;

                break;
        }

        return Vectur;
    }



    /// <summary>
    /// Climbs back to the smash height above the player, accepting arrival 0.05 below it. It starts
    /// the next dive only while the other hand is not Smashing, so the two hands do not land
    /// together.
    /// </summary>
    private void SmashRiseM()
    {
        CurrPos = SmashTopFinderM();

        if (transform.position.y >= PlayerS.transform.position.y + Values[16].ParamValue - 0.05f)
        {
            if (OtherHandScr.CurrState != Staters.Smashing)
            {
                MovingPos = transform.position;
                LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
                // Each horizontal component is scaled by its own random factor in [-0.5, 0.9], and
                // y is forced to -1. For example, (0.6, -0.8, 0) with a factor of 0.5 on x becomes
                // (0.3, -1, 0), a mostly downward dive that drifts toward or away from the player.
                LaunchVect = new Vector3(LaunchVect.x * Random.Range(-0.5f, 0.9f), -1, LaunchVect.z * Random.Range(-0.5f, 0.9f));

                Values[19].ParamValue = 0;
                Damaged = false;
                CurrState = Staters.Smashing;
            }
        }
    }

    /// <summary>
    /// Travel along LaunchVect is counted per frame, not per second. It is clamped to 0..8 before
    /// use, and y is forced negative, so the dive always heads down.
    /// </summary>
    private void SmashingM()
    {
        Values[19].ParamValue = Mathf.Clamp(Values[19].ParamValue, 0, 8);
        if (LaunchVect.y >= 0)
        {
            LaunchVect = new Vector3(LaunchVect.x, -1, LaunchVect.z);
        }
        CurrPos = MovingPos + LaunchVect * Values[19].ParamValue;

        // Example: with Values[20]=0.2 the hand is 2 units along LaunchVect from MovingPos after
        // ten frames; frame rate therefore changes the dive speed.
        Values[19].ParamValue += Values[20].ParamValue;

        // Landing is tested against an absolute height (Values[21] above y = 0), not against the
        // player. The crash effect is placed at height Values[44] under the hand.
        if (transform.position.y <= 0 + Values[21].ParamValue)
        {
            Values[19].ParamValue = 0;
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[2].Clip);
            Manager.SpawnCrashFabsAtM(new Vector3(this.transform.position.x, 0 + Values[44].ParamValue, this.transform.position.z));
            LaunchVect = Vector3.zero;
            CurrState = Staters.SmashRising;
        }
    }

    /// <summary>
    /// Holds the hand above the player and hooks the completion callback that launches the smash.
    /// </summary>
    private void SmashPreppinngM()
    {
        Minator.AnimationCompleted = SmashingPreppingDelgator;

        float CurrTiem = Time.time;
        Vector3 Posit = SmashTopFinderM();

        // Once the previous window has passed and a prep clip is playing, the window is restarted
        // to span one clip length from now; the tilt below is timed across it.
        if (Values[0].ParamValue < CurrTiem)
        {
            if (Minator.IsPlaying(FrontAnims[2].Text)
                || Minator.IsPlaying(RightSideAnims[2].Text)
                || Minator.IsPlaying(LeftSideAnims[2].Text))
            {
                Values[1].ParamValue = CurrTiem;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
            }
        }


        Vector3 Rotty = transform.localRotation.eulerAngles;

        // Example of the tilt: with the window from 10.0 to 10.5 and Time.time at 10.25, Lerper is
        // 0.5 and the hand is tilted 45 degrees on z, or -45 when the sprite is flipped. Side
        // facings reset the tilt to 0.
        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera
            || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            // InverseLerp is clamped to 0..1, so the tilt eases from Values[1] to the window end
            // in Values[0] and then holds.
            float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, CurrTiem);

            if (!Spritter.FlipX)
            {
                transform.localRotation = Quaternion.Euler(Rotty.x, Rotty.y, Mathf.Lerp(0, 90, Lerper));
            }
            else
            {
                transform.localRotation = Quaternion.Euler(Rotty.x, Rotty.y, Mathf.Lerp(0, -90, Lerper));
            }
        }
        else
        {
            transform.localRotation = Quaternion.Euler(Rotty.x, Rotty.y, 0);
        }
        CurrPos = Posit;
    }

    /// <summary>
    /// Hovers Values[16] above the player. For each of the four player rotations, the right hand
    /// shifts +Values[15] on world x and the left hand -Values[15].
    /// </summary>
    private Vector3 SmashTopFinderM()
    {
        Vector3 Posit;
        Posit = new Vector3();
        Vector3 PlayPos = PlayerS.transform.position;
        Posit = new Vector3(PlayPos.x, PlayPos.y + Values[16].ParamValue, PlayPos.z);
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                switch (Handy)
                {
                    case Hands.RightHand:
                        Posit += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.LeftHand:
                        Posit += Vector3.right * -Values[15].ParamValue;
                        break;
                }

                break;
            case Explore_Movement.PlayerRotts.Back180:
                switch (Handy)
                {
                    case Hands.RightHand:
                        Posit += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.LeftHand:
                        Posit += Vector3.right * -Values[15].ParamValue;
                        break;
                }

                break;
            case Explore_Movement.PlayerRotts.Left90:
                switch (Handy)
                {
                    case Hands.RightHand:
                        Posit += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.LeftHand:
                        Posit += Vector3.right * -Values[15].ParamValue;
                        break;
                }

                break;
            case Explore_Movement.PlayerRotts.Right270:
                switch (Handy)
                {
                    case Hands.RightHand:
                        Posit += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.LeftHand:
                        Posit += Vector3.right * -Values[15].ParamValue;
                        break;
                }

                break;
        }

        return Posit;
    }
    /// <summary>
    /// Captures the launch origin, a flat direction to the player and a random distance, then sets
    /// a new window of Values[27] to Values[28] seconds. That window becomes the smash timeout
    /// checked by SmashEnderM.
    /// </summary>
    private void SmashingPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState != Staters.SmashPrepping)
        {
            return;
        }
        // Picks a PreDirection that is sure to differ from the current facing, as the rocket
        // callback does.
        if (FacingDirection != PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.BackToCamera;
        }
        else
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
        }
        MovingPos = transform.position;
        LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
        LaunchVect = new Vector3(LaunchVect.x, 0, LaunchVect.z);
        Values[13].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);

        Values[19].ParamValue = 0;
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[27].ParamValue, Values[28].ParamValue);

        // While the other hand is diving, this one stays in SmashPrepping with the new window;
        // otherwise the flat direction is replaced by a downward dive vector and smashing begins.
        if (OtherHandScr.CurrState == Staters.Smashing)
        {
            CurrState = Staters.SmashPrepping;
            return;
        }

        MovingPos = transform.position;
        LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
        LaunchVect = new Vector3(LaunchVect.x * Random.Range(-0.5f, 0.9f), -1, LaunchVect.z * Random.Range(-0.5f, 0.9f));

        CurrState = Staters.Smashing;
    }

    /// <summary>
    /// Moves the hand in a straight line from MovingPos along LaunchVect. When the window ends, the
    /// looped flight sound is stopped and the hand returns to Idle.
    /// </summary>
    private void RockettingM()
    {
        float CurrTiem = Time.time;
        if (CurrTiem > Values[0].ParamValue)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.Idle;
            return;
        }

        // Example: window 2.0 to 4.0 s, now 3.0, so Lerper is 0.5. With Values[13]=6, the target
        // is MovingPos plus 3 units along LaunchVect.
        float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, CurrTiem);
        Vector3 Posi;
        Posi = new Vector3();

        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera
            || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            Posi = (MovingPos + LaunchVect * (Values[13].ParamValue * (Manager.Values[2].ParamValue / Manager.Values[3].ParamValue) * Lerper));
        }
        else
        {
            Posi = MovingPos + LaunchVect * (Values[13].ParamValue * Lerper);
        }

        Posi = MovingPos + LaunchVect * (Values[13].ParamValue * Lerper);

        Vector3 Playr = PlayerS.transform.position;

        // On a frame where the facing differs from PreDirection, one axis of that frame's target
        // is set to the player's x (player rotation Normal0 or Back180) or z (any other rotation).
        // PreDirection is then updated, so this happens only once per facing change.
        if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0
            || Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180)
        {
            if (PreDirection != FacingDirection)
            {
                Posi = new Vector3(Playr.x, Posi.y, Posi.z);

                PreDirection = FacingDirection;
            }
        }
        else
        {
            if (PreDirection != FacingDirection)
            {
                Posi = new Vector3(Posi.x, Posi.y, Playr.z);

                PreDirection = FacingDirection;
            }
        }

        CurrPos = Posi;
    }

    /// <summary>
    /// Lines up behind the player. The coordinate facing the head is set Values[12] from the head's
    /// position, the other coordinate comes from the player, and the hand is lifted above the
    /// player's height.
    /// </summary>
    private void RocketPreppingM()
    {
        Minator.AnimationCompleted = RocketPreppingDelgator;

        Vector3 Posi;
        Posi = new Vector3();
        Vector3 Playr = PlayerS.transform.position;
        switch (PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                Posi = new Vector3(Playr.x, Playr.y, HeadManager.transform.position.z - Values[12].ParamValue);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                Posi = new Vector3(Playr.x, Playr.y, HeadManager.transform.position.z + Values[12].ParamValue);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                Posi = new Vector3(HeadManager.transform.position.x + Values[12].ParamValue, Playr.y, Playr.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                Posi = new Vector3(HeadManager.transform.position.x - Values[12].ParamValue, Playr.y, Playr.z);
                break;
        }

        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera
            || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            Posi = new Vector3(Posi.x, Posi.y + Values[14].ParamValue, Posi.z);
        }
        else
        {
            // Side facings use half the lift: with Values[14]=2 the hand sits 1 above the player
            // instead of 2.
            Posi = new Vector3(Posi.x, Posi.y + Values[14].ParamValue / 2, Posi.z);
        }

        CurrPos = Posi;
    }

    /// <summary>
    /// Launches the rocket: flat direction toward the player, a window of Values[8] to Values[9]
    /// seconds, a distance of Values[10] to Values[11], and the looped flight sound.
    /// </summary>
    private void RocketPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState != Staters.RocketPrepping)
        {
            return;
        }
        if (FacingDirection != PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.BackToCamera;
        }
        else
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
        }
        MovingPos = transform.position;
        LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
        LaunchVect = new Vector3(LaunchVect.x, 0, LaunchVect.z);

        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);

        Values[13].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);

        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);

        CurrState = Staters.Rocketting;
    }

    /// <summary>
    /// Maps CurrState to a clip index. RocketWait is not listed, so that state keeps whatever index
    /// was set last.
    /// </summary>
    private void AnimsSetterM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                PlayingAnim = 0;
                break;
            case Staters.Glitched:
                PlayingAnim = 1;
                break;


            case Staters.RocketPrepping:
                PlayingAnim = 2;

                break;
            case Staters.Rocketting:
                PlayingAnim = 3;

                break;
            case Staters.SmashPrepping:
                PlayingAnim = 2;

                break;
            case Staters.Smashing:
                PlayingAnim = 6;

                break;
            case Staters.SmashRising:
                PlayingAnim = 6;

                break;
            case Staters.ShootPrepping:
                PlayingAnim = 4;

                break;
            case Staters.Shooting:
                PlayingAnim = 5;

                break;
            case Staters.AfterShoot:
                PlayingAnim = 5;

                break;
            case Staters.BeamPrepping:
                PlayingAnim = 7;

                break;
            case Staters.MovingToBeam:
                PlayingAnim = 0;

                break;
            case Staters.Beaming:
                PlayingAnim = 8;

                break;
            case Staters.Ending:
                PlayingAnim = 9;
                break;

            default:

                break;
        }
    }

    /// <summary>
    /// Picks two tuning values per state for the floater; Glitched, RocketWait and Ending are not
    /// listed, so they keep the last values given.
    /// </summary>
    private void FloatterValsSetterM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.RocketPrepping:
                Manager.MakeFloatVals(Floater, Values[4].ParamValue, Values[5].ParamValue);
                break;
            case Staters.Rocketting:
                Manager.MakeFloatVals(Floater, Values[6].ParamValue, Values[7].ParamValue);
                break;
            case Staters.SmashPrepping:
                Manager.MakeFloatVals(Floater, Values[4].ParamValue, Values[5].ParamValue);
                break;
            case Staters.Smashing:
                Manager.MakeFloatVals(Floater, Values[17].ParamValue, Values[18].ParamValue);
                break;
            case Staters.SmashRising:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.ShootPrepping:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.Shooting:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.AfterShoot:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.BeamPrepping:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.MovingToBeam:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.Beaming:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// States are checked in order and the first match returns; every state not named here floats
    /// in Idle mode.
    /// </summary>
    private void FloatStateSetterM()
    {
        if (CurrState == Staters.Glitched)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
            return;
        }

        if (CurrState == Staters.RocketPrepping)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.AgressiveY);
            return;
        }
        if (CurrState == Staters.Rocketting)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Agressive);
            return;
        }

        if (CurrState == Staters.Smashing)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
            return;
        }
        if (CurrState == Staters.Ending)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
            return;
        }

        Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
    }

    /// <summary>
    /// Follows the head like IdleFollowM, with its rotation flattened, until the other hand leaves
    /// RocketPrepping.
    /// </summary>
    private void RocketWaitM()
    {
        transform.localRotation = Quaternion.Euler(0,
            transform.localRotation.eulerAngles.y, 0);
        PooserState = HeadManager.PooserState;

        Vector3 Vectur = HeadManager.CurrPos;

        // While the head is Shockwaving, the hand keeps its own current height and only follows
        // the head in x and z.
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            Vectur = new Vector3(Vectur.x, CurrPos.y, Vectur.z);
        }
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                OffsetAdderM(ref Vectur, CenterOffset);

                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:

                OffsetAdderM(ref Vectur, LeftSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:

                OffsetAdderM(ref Vectur, RightSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:

                OffsetAdderM(ref Vectur, CenterOffset);
                break;
        }

        // As soon as the other hand leaves RocketPrepping, this one is charged, starts its own
        // prep and plays the prep sound.
        if (OtherHandScr.CurrState != Staters.RocketPrepping)
        {
            Manager.ReduceMomory(Values[36].ParamValue);
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);
            CurrState = Staters.RocketPrepping;
        }

        CurrPos = Vectur;
    }

    /// <summary>
    /// Follows the head's target position plus the offset for the current facing. Rotation is
    /// flattened to yaw only, which also clears any tilt left from smash prep.
    /// </summary>
    private void IdleFollowM()
    {
        transform.localRotation = Quaternion.Euler(0,
            transform.localRotation.eulerAngles.y, 0);
        PooserState = HeadManager.PooserState;

        Vector3 Vectur = HeadManager.CurrPos;

        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            Vectur = new Vector3(Vectur.x, CurrPos.y, Vectur.z);
        }
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                OffsetAdderM(ref Vectur, CenterOffset);

                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:

                OffsetAdderM(ref Vectur, LeftSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:

                OffsetAdderM(ref Vectur, RightSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:

                OffsetAdderM(ref Vectur, CenterOffset);
                break;
        }
        CurrPos = Vectur;

    }

    /// <summary>
    /// Flips are mirrored between the hands. In front view the right hand flips except while
    /// beaming, Glitched or Ending, and the left hand flips only while beaming. In back view each
    /// hand takes the opposite flip during attack and beam states.
    /// </summary>
    private void SpritterFlipperM()
    {
        switch (Handy)
        {
            case Hands.RightHand:

                switch (FacingDirection)
                {
                    case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                        if (CurrState == Staters.BeamPrepping
                            || CurrState == Staters.Beaming
                            || CurrState == Staters.Glitched
                            || CurrState == Staters.Ending)
                        {
                            SpritterMaker(false);
                            break;
                        }

                        SpritterMaker(true);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                        SpritterMaker(true);

                        break;
                    case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                        SpritterMaker(false);

                        break;
                    case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                        if (
                            CurrState == Staters.Rocketting
                            || CurrState == Staters.ShootPrepping
                            || CurrState == Staters.Shooting
                            || CurrState == Staters.RocketPrepping
                            || CurrState == Staters.Smashing
                            || CurrState == Staters.SmashPrepping
                            || CurrState == Staters.SmashRising
                            || CurrState == Staters.BeamPrepping
                            || CurrState == Staters.MovingToBeam
                            || CurrState == Staters.Beaming)
                        {
                            SpritterMaker(true);
                            break;
                        }

                        SpritterMaker(false);

                        break;
                }
                break;
            case Hands.LeftHand:
                switch (FacingDirection)
                {
                    case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                        if (CurrState == Staters.BeamPrepping || CurrState == Staters.Beaming)
                        {
                            SpritterMaker(true);
                            break;
                        }

                        SpritterMaker(false);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                        SpritterMaker(true);

                        break;
                    case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                        SpritterMaker(false);

                        break;
                    case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                        if (
                            CurrState == Staters.Rocketting
                            || CurrState == Staters.ShootPrepping
                            || CurrState == Staters.Shooting
                            || CurrState == Staters.RocketPrepping
                            || CurrState == Staters.Smashing
                            || CurrState == Staters.SmashPrepping
                            || CurrState == Staters.SmashRising
                            || CurrState == Staters.BeamPrepping
                            || CurrState == Staters.MovingToBeam
                            || CurrState == Staters.Beaming)
                        {
                            SpritterMaker(false);
                            break;
                        }

                        SpritterMaker(true);

                        break;
                }
                break;
        }
    }

    private void SpritterMaker(bool Make)
    {
        Spritter.FlipX = Make;
    }

    /// <summary>
    /// Rotates the offset to the head's side. Offset (1,2,3) becomes (1,2,3) on Back0, (3,2,-1) on
    /// Back90, (1,2,-3) on Back180 and (3,2,1) on Back270. While the head is Shockwaving the height
    /// part is zeroed.
    /// </summary>
    private void OffsetAdderM(ref Vector3 RefVect, Vector3 Offsetter)
    {
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            Offsetter = new Vector3(Offsetter.x, 0, Offsetter.z);
        }
        switch (HeadManager.PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                RefVect += Offsetter;

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                RefVect += new Vector3(Offsetter.z, Offsetter.y, -Offsetter.x);

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                RefVect += new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z);

                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                RefVect += new Vector3(Offsetter.z, Offsetter.y, Offsetter.x);

                break;
        }
    }

    private void FloaterPosMakerM()
    {
        Floater.BasePos = CurrPos;
    }

    private void MoveStateDetectM()
    {
        switch (MoveState)
        {
            case PuzzleFightManagerScr.MovingStaters.AtPos:

                break;
            case PuzzleFightManagerScr.MovingStaters.Moving:
                PosDetectM();

                break;
        }
    }

    /// <summary>
    /// Arrival means within 0.05 of MovingPos on both x and z; height is ignored. This script only
    /// ever moves MoveState from Moving to AtPos.
    /// </summary>
    private void PosDetectM()
    {
        Vector3 Position = transform.position;
        if (Position.x >= MovingPos.x - 0.05f && Position.x <= MovingPos.x + 0.05f
            && Position.z >= MovingPos.z - 0.05f && Position.z <= MovingPos.z + 0.05f)
        {
            MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;
        }
    }

    /// <summary>
    /// Keeps the sprite plane matching the player's rotation every frame, before any state handler
    /// adds a tilt.
    /// </summary>
    private void MakeRottOnDir()
    {
        if (transform.rotation != PlayerS.transform.rotation)
        {
            transform.rotation = PlayerS.transform.rotation;
        }
    }

    /// <summary>
    /// The same PlayingAnim index picks a clip from whichever list matches the current facing.
    /// </summary>
    private void MakeAnimPlayM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                MakeAminatorPlayM(FrontAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                MakeAminatorPlayM(LeftSideAnims[PlayingAnim].Text);


                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                MakeAminatorPlayM(RightSideAnims[PlayingAnim].Text);



                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                MakeAminatorPlayM(BackAnims[PlayingAnim].Text);


                break;
        }
    }

    /// <summary>
    /// Nothing is restarted while the wanted clip is playing. A new index starts at frame 0; the
    /// same index under a new facing continues from the current frame number, so turning does not
    /// reset the animation.
    /// </summary>
    private void MakeAminatorPlayM(string Anim)
    {
        if (!Minator.IsPlaying(Anim))
        {
            if (PreAnim != PlayingAnim)
            {
                Minator.Play(Anim);
                PreAnim = PlayingAnim;
            }
            else
            {
                int InitFrame = Minator.CurrentFrame;
                Minator.PlayFromFrame(Anim, InitFrame);
            }
        }
    }

    /// <summary>
    /// While prepping or firing shots, facing is worked out with the hand taken into account; every
    /// other state uses only the side position.
    /// </summary>
    private void MakeFaceM()
    {
        if (CurrState == Staters.ShootPrepping
            || CurrState == Staters.Shooting)
        {
            Manager.ShootingMakeFacingM(ref FacingDirection, PooserState, Handy);
        }
        else
        {
            Manager.MakeFacingM(ref FacingDirection, PooserState);
        }

    }

    /// <summary>
    /// Front and back views use the front scale only in resting or rocket-prep states; Ending
    /// counts as resting only in front view. Other states and both side views use the side scale.
    /// </summary>
    private void SizerM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                if (CurrState == Staters.Idle
                    || CurrState == Staters.Glitched
                    || CurrState == Staters.RocketPrepping
                    || CurrState == Staters.RocketWait
                    || CurrState == Staters.Ending)
                {
                    SizeLerperM(FrontSizer);
                }
                else
                {
                    SizeLerperM(SideSizer);
                }

                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SizeLerperM(SideSizer);

                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SizeLerperM(SideSizer);

                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                if (CurrState == Staters.Idle
                    || CurrState == Staters.Glitched
                    || CurrState == Staters.RocketPrepping
                    || CurrState == Staters.RocketWait)
                {
                    SizeLerperM(FrontSizer);
                }
                else
                {
                    SizeLerperM(SideSizer);
                }

                break;
        }
    }

    /// <summary>
    /// Moves 5% of the remaining gap each frame: from 1 toward 2 the scale reads 1.05 after one
    /// frame. The speed depends on frame rate, and the update stops once Unity's approximate
    /// Vector3 equality treats the two as equal.
    /// </summary>
    private void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 CurrS = transform.localScale;
        if (CurrS != FeedVect)
        {
            CurrS = Vector3.Lerp(CurrS,
           FeedVect, 0.05f);
            transform.localScale = CurrS;
        }
    }
}
