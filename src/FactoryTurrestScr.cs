/*
 * Runs a wall turret that stays Idle until the player stands inside the world-space box taken from
 * Anchor's BoxCollider. It then waits StartTime seconds and fires pooled laser copies every
 * ShotsTime seconds until the player leaves the box. Update drives a small state machine, and
 * RangeDetectingM, WaitingM and FiringM share the single MaxTime deadline to move between states.
 * Targeting turrets also call TrackingM each frame while Waiting or Firing. TrackingM turns the
 * turret toward the player within an angle range and slides it between three local positions.
 * ShootM copies the current aim onto the laser script before spawning each shot.
 */
using System.Collections;
using UnityEngine;

public class FactoryTurrestScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Component LaserFab;
    /// <summary>
    /// Loaded from Resources by LaserFab's name; the pool is created for this object and every shot
    /// is spawned from it, so a missing resource leaves it null and no pool is made.
    /// </summary>
    private Component PersonalLaser;

    public Transform SpawnPointTrans;
    public Transform Anchor;
    public float StartTime;
    public float ShotsTime;

    // Used for the initial detector box for turrets far from the player
    private float MinX;
    /// <summary>
    /// Copied once in Start, so later movement of Anchor does not move the detection box.
    /// </summary>
    private float MaxX;
    private float MinY;
    private float MaxY;

    // Used for the assests of tracking turret types
    public float MinAngle;
    public float MaxAngle;
    /// <summary>
    /// For targeting turrets Start overwrites this with the halfway angle, so any Inspector value
    /// is replaced.
    /// </summary>
    public float MidAngle;
    public Vector2 MinVect;
    public Vector2 MaxVect;
    /// <summary>
    /// The turret's local position at Start; it is where the turret sits when aiming exactly at
    /// MidAngle.
    /// </summary>
    private Vector2 IniVect;

    // Used for the spawning and shooting
    public Vector3 ShootVect;
    public float RottValuert;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    // Used for playing sounds on primary source
    public AudioClip ShootingSound;

    public enum TurretTypes
    {
        StaticTurret,
        TargetingTurret
    };

    public TurretTypes TurretType;

    public enum TurretStates
    {
        Idle,
        Waiting,
        Firing,
        StandBy
    };

    /// <summary>
    /// The Update switches have no StandBy case, so a turret left in that state does nothing.
    /// </summary>
    public TurretStates CurrTurretState;


    // Start is called before the first frame update
    void Start()
    {
        // Generate a laser prefab personal to this object
        PersonalLaser = Resources.Load<Component>("Prefabs/Level Prefabs/Factory/" + LaserFab.name);
        if (PersonalLaser != null)
            ObjectPool.CreatePool<Component>(PersonalLaser);


        // Instantiate boxcollider to find boundaries of overall turret range
        BoxCollider BC = Anchor.GetComponent<BoxCollider>();
        // The bounds are read before Destroy, so the range survives only as these four numbers.
        MinX = BC.bounds.min.x;
        MaxX = BC.bounds.max.x;
        MinY = BC.bounds.min.y;
        MaxY = BC.bounds.max.y;
        Destroy(BC);

        // Assign angle and vectors to be used for various turret types
        switch (TurretType)
        {
            // Turrets that will always be firing, and won't need to track anything
            case TurretTypes.StaticTurret:
                break;

            // Turrets that will track the player as the player approaches from the right or left of the turret
            case TurretTypes.TargetingTurret:
                IniVect = new Vector2(transform.localPosition.x, transform.localPosition.y);
                // Example: MinAngle -60 and MaxAngle 60 give MidAngle 0.
                MidAngle = Mathf.Lerp(MinAngle, MaxAngle, 0.5f);
                break;
        }


    }

    // Update is called once per frame
    void Update()
    {
        switch (TurretType)
        {
            case TurretTypes.StaticTurret:

                // Until the player is found, the break skips the state machine for this frame.
                if (PlayerS == null)
                {
                    PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
                    break;
                }

                if (Explorer == null)
                {
                    Explorer = PlayerS.GetComponent<Explore_Movement>();
                }

                switch (CurrTurretState)
                {
                    case TurretStates.Idle:
                        RangeDetectingM();
                        break;

                    // Waiting does not check the range, so once triggered the first shot always
                    // comes after StartTime, even if the player has left.
                    case TurretStates.Waiting:
                        WaitingM();
                        break;

                    case TurretStates.Firing:
                        RangeDetectingM();
                        FiringM();
                        break;
                }

                break;

            case TurretTypes.TargetingTurret:

                if (PlayerS == null)
                {
                    PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
                    break;
                }

                if (Explorer == null)
                {
                    Explorer = PlayerS.GetComponent<Explore_Movement>();
                }

                switch (CurrTurretState)
                {
                    case TurretStates.Idle:
                        RangeDetectingM();
                        break;

                    case TurretStates.Waiting:
                        // Tracking also runs during the start delay, so the turret is already
                        // aimed when WaitingM fires.
                        TrackingM();
                        WaitingM();
                        break;

                    case TurretStates.Firing:
                        TrackingM();
                        RangeDetectingM();
                        FiringM();
                        break;
                }

                break;
        }
    }


    private void TrackingM()
    {
        // Tracks the player
        Vector3 v = (PlayerS.transform.position - transform.position);
        v.Normalize();
        // Adding 90 measures the angle from straight down: a player directly below gives 0, one to
        // the right gives 90, and one to the left gives 270 before wrapping.
        float fAngle1 = (Mathf.Atan2(v.y, v.x) * (180.0f / Mathf.PI));
        fAngle1 += 90;
        // Values of 180 and above wrap into the negative range (270 becomes -90), and the parent's
        // z rotation is then removed from the result.
        if (fAngle1 >= 180f)
        {
            fAngle1 -= 360f;
            fAngle1 -= transform.parent.transform.rotation.eulerAngles.z;
        }
        else
        {
            fAngle1 -= transform.parent.transform.rotation.eulerAngles.z;
        }

        // The clamp accepts MinAngle and MaxAngle in either order.
        if (MaxAngle > MinAngle)
        {
            fAngle1 = Mathf.Clamp(fAngle1, MinAngle, MaxAngle);
        }
        else
        {
            fAngle1 = Mathf.Clamp(fAngle1, MaxAngle, MinAngle);
        }
        

        // Change position based on angle (based on being lerped between two vector locations)
        if (fAngle1 >= MidAngle && fAngle1 <= MaxAngle)
        {
            Vector2 NewLocationVect = Vector2.Lerp(IniVect, MaxVect, Mathf.InverseLerp(MidAngle, MaxAngle, fAngle1));
            transform.localPosition = new Vector3(NewLocationVect.x, NewLocationVect.y, transform.localPosition.z);
        }
        else if (fAngle1 < MidAngle && fAngle1 >= MinAngle)
        {
            Vector2 NewLocationVect = Vector2.Lerp(IniVect, MinVect, Mathf.InverseLerp(MidAngle, MinAngle, fAngle1));
            transform.localPosition = new Vector3(NewLocationVect.x, NewLocationVect.y, transform.localPosition.z);
        }

        // The clamped angle is applied as local rotation, so aim stays relative to the parent.
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, fAngle1));
    }

    /// <summary>
    /// The time of the next due action: the end of the start delay while Waiting, and the next shot
    /// while Firing.
    /// </summary>
    private float MaxTime;
    private void RangeDetectingM()
    {
        if (PlayerS.transform.position.x >= MinX && PlayerS.transform.position.x <= MaxX &&
            PlayerS.transform.position.y >= MinY && PlayerS.transform.position.y <= MaxY)
        {
            // Start is used when player enters turret range for the first time
            if (CurrTurretState == TurretStates.Idle)
            {
                MaxTime = Time.time + StartTime;
                CurrTurretState = TurretStates.Waiting;
            }
        }
        else if (CurrTurretState == TurretStates.Firing)
        {
            // Stops firing when player exits turret range for the first time
            MaxTime = Time.time;
            CurrTurretState = TurretStates.Idle;
        }
    }


    private void FiringM()
    {
        if (Time.time >= MaxTime)
        {
            // Shots are skipped while the player is not Exploring, but the timer still advances,
            // which keeps the rhythm.
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                ShootM();
            }
            MaxTime = Time.time + ShotsTime;
        }
    }

    private void WaitingM()
    {
        // Gives turret a moment to target acquisition before firing
        if (Time.time >= MaxTime)
        {
            // The first shot ignores the player's state, and Firing then continues on a ShotsTime
            // cadence.
            ShootM();
            MaxTime = Time.time + ShotsTime;
            CurrTurretState = TurretStates.Firing;
        }
    }

    // Following code snippets unused
    IEnumerator WaitToStartR()
    {
        yield return new WaitForSeconds(StartTime);
        ShootM();
        StartCoroutine(WaitTofireR());
    }

    IEnumerator WaitTofireR()
    {
        yield return new WaitForSeconds(ShotsTime);
        ShootM();
        StartCoroutine(WaitTofireR());
    }
    // The above code snippets were unused

    private void ShootM()
    {
        // Shoots a laser in the direction of the SpawnPoint position
        FactoryLaserScr LaserScrReference = LaserFab.GetComponent<FactoryLaserScr>();
        // The rotation and direction are written onto LaserFab's FactoryLaserScr before the spawn,
        // so the laser script receives the aim through that component.
        LaserScrReference.RottVal = transform.rotation.eulerAngles.z;
        RottValuert = transform.rotation.eulerAngles.z;
        Vector3 n = (SpawnPointTrans.position - transform.position).normalized;

        LaserScrReference.MoveVect = Vector3.zero;
        // The z component is dropped so the shot travels in the 2D play plane.
        LaserScrReference.MoveVect = new Vector3(n.x, n.y, 0);
        ShootVect = new Vector3(n.x, n.y, 0);
        

        // The laser spawns at the SpawnPoint's x and y but at a fixed z.
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ShootingSound);

        // Spawns the laser
        ObjectPool.Spawn<Component>(PersonalLaser, new Vector3(SpawnPointTrans.position.x, SpawnPointTrans.position.y, -0.0928f));
    }
}
