/*
 * Moves a platform back and forth between configured bounds on Y (Vertical), X (Horizontal), or Y
 * with X left free by the constraints (Combined), and carries the player who lands on top of it.
 * The collision callbacks decide when the player counts as on the platform and record the player's
 * horizontal distance from its centre. Each Update first sets the Rigidbody constraints, then
 * either computes MovementVector and repositions the player (active) or only pins Z and the
 * player's height (inactive), then plays or stops the AudioSource and clears PlayerOn if the
 * player has drifted away. FixedUpdate applies MovementVector either as a Translate for kinematic
 * bodies or as the body's velocity. Start and RestartM can re-centre the bounds on the current
 * position and pick a random first direction; MovementVector, PlayerOn, PlayerLock, StopTime,
 * RelativePos and Player are the state these methods share.
 */
using UnityEngine;

public class MovingPlatformScript : MonoBehaviour {

    /// <summary>
    /// Start resets this to false, and only Horizontal platforms set it on landing and clear it on
    /// leaving. While it is true, horizontal input shifts RelativePos. While it is false, the
    /// player is held at a fixed offset from the platform.
    /// </summary>
    public bool PlayerLock;
    /// <summary>
    /// When true, Start and RestartM overwrite MinY/MaxY (Vertical) or MinX/MaxX (Horizontal) with
    /// the current position plus or minus Offset; Combined platforms keep their typed-in bounds.
    /// </summary>
    public bool UsesOffset;
    /// <summary>
    /// Half-width of the travel range when UsesOffset is set. Below MinY it also sets the depth
    /// (Offset / 5) over which the climb-back speed ramps up.
    /// </summary>
    public float Offset;
    /// <summary>
    /// When true, Start and RestartM call RandomStarter to choose the first direction. Combined
    /// platforms are left unchanged.
    /// </summary>
    public bool RandomStart;
  
    /// <summary>
    /// Combined platforms only use the vertical bounds in PlatformingM, but their constraints leave
    /// both X and Y free.
    /// </summary>
    public enum TypeOfPlatform { Vertical, Horizontal, Combined };                    // Defining the types of platforms that exist
    /// <summary>
    /// The subtype only changes Vertical platforms: their upward speed while the player is on,
    /// their descent speeds, the collider shrink in Start (None only), and the extra freeze for
    /// ChallengePlat.
    /// </summary>
    public enum SubTypes { None,FlyingTable,LavaPlatform,SlowPlat, ChallengePlat}     // Defining the Sub Types of platforms

    /// <summary>
    /// Selects which branch of PlatformingM and ConstraintsSetterM runs.
    /// </summary>
    public TypeOfPlatform MovementType;                               // Variable to select Type of platform in editor

    [Space(10)]
    public bool MoveDown;                                              // Variable to select move down
    public bool MoveUp;                                                // Variable to select move up
    public bool MoveLeft;                                              // Variable to select move left
    public bool MoveRight;                                             // Variable to select move right

    /// <summary>
    /// Limits are checked with &lt;= and &gt;=, so a platform sitting exactly on a bound flips
    /// direction on that frame.
    /// </summary>
    public float MaxY;                                                 // Maximum Y value the platform can reach
    public float MinY;                                                 // Minimum Y value the platform can reach

    /// <summary>
    /// Used only by Horizontal platforms. Reaching MinX sets MoveRight; reaching MaxX sets
    /// MoveLeft.
    /// </summary>
    public float MaxX;                                                 // Maximum X value the platform can reach
    public float MinX;                                                 // Minimum X value the platform can reach

    /// <summary>
    /// Kept between frames and only overwritten, never reset. Any component a branch does not
    /// assign keeps its previous value, and Vertical platforms never assign x, so x stays at its
    /// default of zero for them.
    /// </summary>
    Vector3 MovementVector;                                            // Movement vector used for all platforms

    /// <summary>
    /// Base speed in units per second. Horizontal carrying also uses it as the band the player's x
    /// velocity must stay inside to be moved with the platform.
    /// </summary>
    public float MoveSpeed;                                            // Speed to be used on all platforms

    /// <summary>
    /// Added to RelativePos once per frame while horizontal input is held, not scaled by deltaTime.
    /// For example, 0.02 at 60 frames per second moves the player about 1.2 units per second across
    /// the platform.
    /// </summary>
    public float OffsetSpeed;                                          // Offset applied to a platform while a player is on it

    /// <summary>
    /// Whenever the player's y is below platform y plus this value, the player is snapped up to
    /// that height.
    /// </summary>
    public float PlayerYOffset;                                        // Y offset used for platforms with a static player position

    /// <summary>
    /// Moves both collider edges inward for the centre-weighted speed on Vertical platforms. For
    /// example, bounds 0..4 with 0.5 give an inner range of 0.5..3.5.
    /// </summary>
    public float PlayerXOffset;                                        // X offset used for platforms with a static player position

    /// <summary>
    /// When false, the platform's z is set to the player's z minus ZoffsteVal.
    /// </summary>
    public bool NoFollowZ;                                             // Var to select if a platform should follow the player

    /// <summary>
    /// Drives the branch taken in Update and whether FixedUpdate moves the body. When false,
    /// ConstraintsSetterM also freezes position and SoundsPlayerM stops the audio.
    /// </summary>
    public bool Active = true;                                         // Bool to turn off a platform
    /// <summary>
    /// Set only by OnCollisionEnter, when the player's pivot is above the collider top. Cleared on
    /// exit, by PlayerOnFailsafeM, or when an airborne player drops below a Horizontal platform.
    /// </summary>
    public bool PlayerOn;                                              // Bool to check if a player is ON a platform

    /// <summary>
    /// Filled from the first qualifying collision, by tag in ConstraintsSetterM (Vertical only), or
    /// by object name in NoPlatformingM/PlatformingM. Once set, it is never replaced.
    /// </summary>
    GameObject Player;                                                 // Object to store player

    /// <summary>
    /// An absolute Time.time. While Time.time is below it, upward movement is forced to zero and
    /// the downward branch is skipped. Start and RestartM set it to the current time so there is no
    /// pause at first.
    /// </summary>
    float StopTime;                                                    // Time for cool down on platform switching direction

    /// <summary>
    /// Signed x distance from the platform centre to the player. Collisions and velocity overruns
    /// store it as a magnitude, and PlatformingM gives it a negative sign when the player is left
    /// of centre.
    /// </summary>
    public float RelativePos;                                          // Position of the object relative to player

    /// <summary>
    /// Receives the platform's own position, not the player's, whenever a jump pause begins.
    /// </summary>
    private Vector3 PreezePos;                                         // Store player's position

    // Vertical platform sub types ******

    [SerializeField]
    SubTypes Subtype;

    /// <summary>
    /// Set to 30 in Start. It multiplies MoveSpeed for LavaPlatform movement while the player is
    /// on, so a MoveSpeed of 2 gives 60 up or -60 down.
    /// </summary>
    float LavaPlatVal;
    //***********************************


    //  ZoffsetVal should not be changed in the future unless this can be achieved in a better and consistant way
                                                                       // offset val used to keep platforms in foreground; 
    float ZoffsteVal = 0.001f;                                         // Is NOT to be modified at ALL; it always need the same number

    // MOVING PLATFORM OnCollision Enter & Exit
    // Assigning player var when player is on platform and removing it when it's off
    void OnCollisionEnter(Collision Parenter)
    {
        // Only contacts with an object tagged Player are considered. Any other collision is
        // ignored.
        if (Parenter.gameObject.tag == "Player")
        {
            // Compares the player's pivot to the collider's world-space top, so contact from the
            // side or from below does not count as standing on the platform.
            if (Parenter.gameObject.transform.position.y > GetComponent<BoxCollider>().bounds.max.y)
            {
                PlayerOn = true;

                // Only Horizontal platforms use the lock. Vertical and Combined platforms leave
                // PlayerLock as it is.
                if (MovementType == TypeOfPlatform.Horizontal && !PlayerLock)
                {
                    PlayerLock = true;
                }


                // The first player object seen is kept. Later collisions do not replace the
                // reference.
                if (Player == null)
                {
                    Player = Parenter.gameObject;
                }


                // Both branches store the absolute distance. For example, platform x 5 and player
                // x 3.5 give 1.5, which PlatformingM then turns into -1.5 because the player is on
                // the left.
                if (Player.transform.position.x < transform.position.x)
                {

                    RelativePos = transform.position.x - Player.transform.position.x;
                }
                // Equal x falls into this branch and gives 0.
                if (Player.transform.position.x >= transform.position.x)
                {
                    RelativePos = Player.transform.position.x - transform.position.x;
                }
            }
        }
    }

    /// <summary>
    /// Any ending contact with the player clears PlayerOn, even one that did not pass the height
    /// test on entry.
    /// </summary>
    void OnCollisionExit(Collision Parenter)
    {
        // Non-player contacts ending do not change any state.
        if (Parenter.gameObject.tag == "Player")
        {
            PlayerOn = false;

            if (MovementType == TypeOfPlatform.Horizontal && PlayerLock)
            {
                PlayerLock = false;
            }
        }
    }
  

    // MOVING PLATFORM START
    void Start()
    {
        // This field is not serialized, so this assignment is the only value it ever has.
        LavaPlatVal = 30;
        // Starts unlocked even if the inspector had it ticked. OnCollisionEnter sets it again for
        // Horizontal platforms.
        PlayerLock = false;

        // Puts the pause deadline in the present, so the first frames are not treated as paused.
        StopTime = Time.time;

        // check if using an offset

        if (UsesOffset)
        {
            // Example: a Vertical platform at y 10 with Offset 3 gets MinY 7 and MaxY 13. Combined
            // has no case, so its bounds stay as set.
            switch (MovementType)
            {
                case TypeOfPlatform.Vertical:
                    MinY = transform.position.y - Offset;
                    MaxY = transform.position.y + Offset;
                    break;
                case TypeOfPlatform.Horizontal:
                    MinX = transform.position.x - Offset;
                    MaxX = transform.position.x + Offset;
                    break;
            }
        }

        //      Var modifications

        if (GetComponent<BoxCollider>())
        {
            // Only subtype None shrinks the collider height to 88 percent, for example from 1 to
            // 0.88. RestartM does not repeat this, so restarting does not shrink it again.
            if (Subtype == SubTypes.None)
            {
                // Only the y size changes; x and z are written back unchanged.
                GetComponent<BoxCollider>().size = new Vector3(GetComponent<BoxCollider>().size.x, GetComponent<BoxCollider>().size.y * 0.88f, GetComponent<BoxCollider>().size.z);
            }
        }

        // Function that checks if random start is enabled so platform can start itself in a random direction
       
        if (RandomStart) { RandomStarter(); }
    }

    /// <summary>
    /// Repeats Start's timing, bound and random-direction steps, without touching LavaPlatVal,
    /// PlayerLock or the collider. Because the bounds are re-centred on the current position,
    /// calling it mid-travel shifts the whole range.
    /// </summary>
    public void RestartM()
    {
        // Clears any jump pause still pending.
        StopTime = Time.time;

        // check if using an offset

        if (UsesOffset)
        {
            // Same re-centring as in Start, using wherever the platform is now.
            switch (MovementType)
            {
                case TypeOfPlatform.Vertical:
                    MinY = transform.position.y - Offset;
                    MaxY = transform.position.y + Offset;
                    break;
                case TypeOfPlatform.Horizontal:
                    MinX = transform.position.x - Offset;
                    MaxX = transform.position.x + Offset;
                    break;
            }
        }

        // Function that checks if random start is enabled so platform can start itself in a random direction

        if (RandomStart) { RandomStarter(); }
    }

    /// <summary>
    /// Random.Range with integers excludes 500, so values run 0..499. The test passes for 251 of
    /// 500 values, giving down/right a slightly higher chance than up/left.
    /// </summary>
    void RandomStarter()
    {
        if (Random.Range(0, 500) <= 250)
        {
            // Only one pair of flags is set; the other pair is left as it was.
            switch (MovementType)
            {
                case TypeOfPlatform.Vertical:
                    MoveDown = true;
                    MoveUp = false;
                    break;
                case TypeOfPlatform.Horizontal:
                    MoveRight = true;
                    MoveLeft = false;
                    break;
            }
        }

        else
        {
            switch (MovementType)
            {
                case TypeOfPlatform.Vertical:
                    MoveDown = false;
                    MoveUp = true;
                    break;
                case TypeOfPlatform.Horizontal:
                    MoveRight = false;
                    MoveLeft = true;
                    break;
            }
        }
    }

    // # Physics & Update 

    void FixedUpdate()
    {
        // Without a Rigidbody, FixedUpdate does nothing and the platform never moves.
        if (GetComponent<Rigidbody>())
        {
            // Kinematic bodies are moved by translation. Only the y component of MovementVector is
            // used on this path, so any x movement comes only from the velocity branch below.
            if (GetComponent<Rigidbody>().isKinematic)

            {
                // Velocity is cleared every step so the body carries none into the physics solver
                // while it is being translated.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // While the player is on, the step is scaled to 0.055 of MovementVector.y. This
                // runs only while Active is set.
                if (Active) transform.Translate(transform.up * (PlayerOn ? 0.055f : 1) * MovementVector.y * Time.deltaTime); //increazed due to bug, same on update sometimes with horizontal

            }

            else
            {
                if (Active)
                {
                    // The full vector, x included, becomes the velocity. The constraints set in
                    // ConstraintsSetterM decide which axes can actually move.
                    GetComponent<Rigidbody>().velocity = MovementVector;
                }

                else
                {
                    // An inactive non-kinematic platform has its velocity cleared every physics
                    // step.
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }

        }
    }

    /// <summary>
    /// Order matters. Constraints are set before movement is computed, and the failsafe runs last,
    /// so a PlayerOn it clears affects only the next frame's movement.
    /// </summary>
    void Update()
    {
        // Runs every frame, active or not, so constraints follow changes to Active or to the
        // player's state right away.
        ConstraintsSetterM();

        // Checks if plat is on and sends to platform each platform's script to pass or no pass

        switch (Active)
        {
            // Active platforms compute movement and carry the player.
            case true:
                {
                    PlatformingM();
                }

                break;

            case false:
                // Inactive platforms only keep their z and the standing player's height.
                NoPlatformingM();

                break;
        }

       

        // Sound check
        SoundsPlayerM();                                                 // not cleared cuz is needed to be called always
        // Runs after movement so the current frame still uses the PlayerOn value it started with.
        PlayerOnFailsafeM();
    }
    /// <summary>
    /// Needs the player to carry an Explore_Movement component, because it is read whenever
    /// PlayerOn is set.
    /// </summary>
    void PlayerOnFailsafeM()                                             // if the player gets too far away from the platform, set playeron to false
    {

        if (PlayerOn && Player != null)
        {
            // A grounded player is never cleared here. For example, with a collider 4 units wide,
            // PlayerOn is cleared once a non-grounded player is 4.8 or more units away in XY.
            if (Player.GetComponent<Explore_Movement>().Exp_State != Explore_Movement.Exploring_States.Grounded)
            {
                // The distance is measured in the XY plane and compared to 1.2 times the
                // collider's world-space width, so it follows the transform's scale. This only runs
                // when the player is not idle.
                if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(Player.transform.position.x, Player.transform.position.y)) >= GetComponent<BoxCollider>().bounds.size.x * 1.2f)
                {
                    PlayerOn = false;
                }

            }

        }
    }
    /// <summary>
    /// Needs an AudioSource on the same object. While active with a clip assigned, it starts
    /// playback whenever the source has stopped, so a non-looping clip restarts each time it ends.
    /// </summary>
    void SoundsPlayerM()
    {
        if (Active)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                if (GetComponent<AudioSource>().clip != null)
                {
                    GetComponent<AudioSource>().Play();                      // Added because sound was not playing
                }
            }
        }

        else
        {
            // Stops playback as soon as the platform becomes inactive. It does not resume until
            // Active is true again.
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Stop();
            }
        }

    }

    /// <summary>
    /// Without a Rigidbody, no constraints are written. Otherwise they are rewritten every frame.
    /// </summary>
    void ConstraintsSetterM()
    {
        if (GetComponent<Rigidbody>())
        {
            switch (Active)
            {
                case true:
                    switch (MovementType)
                    {
                        case TypeOfPlatform.Vertical:

                            // Vertical platforms look the player up by tag. On the frame the
                            // player is found, no constraints are written until the next frame.
                            if (Player == null)
                            {
                                Player = GameObject.FindWithTag("Player");
                            }
                            else
                            {
                                if (Subtype == SubTypes.ChallengePlat)
                                {
                                    // A ChallengePlat freezes completely whenever the player's
                                    // overall state is not Exploring.
                                    if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring)
                                    {
                                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                                    }

                                    else
                                    {
                                        // Leaves only Y free for the vertical movement.
                                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                                    }
                                }

                                else
                                {

                                    // Every non-ChallengePlat vertical subtype can move only on Y.
                                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                                }
                            }
                            break;

                        case TypeOfPlatform.Horizontal:

                            // Horizontal platforms can move only on X.
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;

                            break;

                        case TypeOfPlatform.Combined:

                            // Combined platforms keep both X and Y free; only Z and rotation are
                            // locked.
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

                            break;
                    }

                    break;

                case false:

                    // An inactive platform is frozen in place, and kinematic Translate in
                    // FixedUpdate does not move it either.
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

                    break;
            }
        }
    }

    /// <summary>
    /// Runs only while Active is false, every frame.
    /// </summary>
    void NoPlatformingM()
    {
        // Unlike ConstraintsSetterM, this looks the player up by its object name, not by tag.
        if (Player == null)
        {
            Player = GameObject.Find("Main Character(Clone)");
        }

        // The z match runs every frame while inactive, looking the object up by name again each
        // time.
        if (transform.position.z != GameObject.Find("Main Character(Clone)").transform.position.z - ZoffsteVal && !NoFollowZ)
        { 
            transform.position = new Vector3(transform.position.x, transform.position.y, GameObject.Find("Main Character(Clone)").transform.position.z - ZoffsteVal); // the manual z-offset, do not change this
        }

        // added to override player y position
        if (PlayerOn)
        {
            // Only while the player stands on the platform and the listener's unpressed check for
            // that button returns true is the player lifted to the platform height plus
            // PlayerYOffset.
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1))
            {
                if (Player.transform.position.y < transform.position.y + PlayerYOffset)
                {
                    Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y + PlayerYOffset, Player.transform.position.z);

                }
            }
        }
    }

    /// <summary>
    /// Set after the first z alignment while active and never reset, so later changes to the
    /// player's z are not followed while the platform stays active.
    /// </summary>
    bool Zeed;                                                               // added this to execute the first zeed check once! so that it's not being executed each frame
    /// <summary>
    /// Runs each frame while Active is true. It sets the direction flags at the bounds, fills
    /// MovementVector for the platform type, and for Horizontal platforms moves the player along
    /// with the platform.
    /// </summary>
    void PlatformingM()
    {
        // On the frame the player is found, the one-time z alignment waits until the next frame.
        if (Player == null)
        {
            Player = GameObject.Find("Main Character(Clone)");
        }
        else
        {
            if (Zeed == false)                                               // added this to execute the first zeed check once! so that it's not being executed each frame
            {
                // Puts the platform ZoffsteVal in front of the player's z, unless NoFollowZ is
                // set.
                if (transform.position.z != Player.transform.position.z - ZoffsteVal && !NoFollowZ)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, Player.transform.position.z - ZoffsteVal);
                }
                Zeed = true;
            }
        }


        // Switching direction when limits are reached

        switch (MovementType)
        {
            // Combined platforms have no subtype, pause or player handling.
            case TypeOfPlatform.Combined:

                // Combined platforms only reverse and move vertically here, at plain MoveSpeed.
                if (transform.position.y <= MinY)
                {
                    MoveDown = false;
                    MoveUp = true;
                }

                if (transform.position.y >= MaxY)
                {
                    MoveUp = false;
                    MoveDown = true;
                }

                // If neither flag is set, MovementVector.y keeps its previous value.
                if (MoveUp)
                {
                    MovementVector.y = MoveSpeed;
                }
                else if (MoveDown)
                {
                    MovementVector.y = -MoveSpeed;
                }
                break;

            // Setting Vertical Movement
            case TypeOfPlatform.Vertical:

                // Reversing at the limits comes before the speed is chosen, so the new direction
                // applies in the same frame.
                if (transform.position.y <= MinY)
                {
                    MoveDown = false;
                    MoveUp = true;
                }

                if (transform.position.y >= MaxY)
                {
                    MoveUp = false;
                    MoveDown = true;
                }

                // The upward branch holds all of the subtype and player-dependent speeds, plus the
                // short pause after a jump.
                if (MoveUp)
                {
                    // Input types other than these two start no pause.
                    switch (Player.GetComponent<Explore_Movement>().CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            if (PlayerOn)
                            {
                                // A jump-pause window opens when the listener reports either of
                                // the two checks for this button, the player is Exploring, and the
                                // stick is not pushed down past -0.75. For example, at Time.time
                                // 10.00 the platform holds until 10.16.
                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                {
                                    if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)                                                              // added last condition here - when player jumps so that platforms dont trigger stop and weird platform's pole movement
                                    {
   
                                        if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -0.75f)
                                        {
                                            // Mouse-and-keyboard gets a 0.16 s pause and
                                            // controller input gets 0.12 s. In both cases
                                            // MovementVector.y is held at zero during the pause.
                                            StopTime = Time.time + 0.16f;
                                            PreezePos = transform.position;
                                        }
                                    }
                                }
                            }
                            break;
                        // Same conditions as the mouse-and-keyboard case above, but with a shorter
                        // pause window.
                        case Explore_Movement.InputType.PcController:
                            if (PlayerOn)
                            {
                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                {
                                    if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)                                    // added last condition here - when player jumps so that platforms dont trigger stop and weird platform's pole movement
                                    {
                              
                                        if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -0.75f)
                                        {
                                            StopTime = Time.time + 0.12f;
                                            PreezePos = transform.position;
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    // Without a player, the platform either waits out the pause or rises at plain
                    // MoveSpeed.
                    if (!PlayerOn)
                    {
                        if (Time.time < StopTime)
                        {
                            MovementVector.y = 0;
                        }
                        else
                        {
                            MovementVector.y = MoveSpeed;
                        }
                    }

                    else
                    {
                        if (Time.time < StopTime)
                        {
                            MovementVector.y = 0;
                        }

                        else
                        {
                            // Past the pause, a player-carrying platform picks its upward speed by
                            // subtype.
                            switch (Subtype)
                            {
                                case SubTypes.None:
                                    // A None platform named exactly "Flying Table" only gets a
                                    // speed while below MinY. Otherwise MovementVector.y is left
                                    // unchanged.
                                    if (gameObject.name == "Flying Table")   
                                    {
                                        if (transform.position.y < MinY)
                                        {
                                            // Let g be Physics.gravity.y (-9.81 by default) and t
                                            // the InverseLerp. The formula gives -(0.75g +
                                            // 0.25g·t). That is about 7.36 at MinY (t 0), rising
                                            // to about 9.81 once the platform is Offset / 5 below
                                            // MinY (t 1).
                                            MovementVector.y = -(Physics.gravity.y - Physics.gravity.y / 4 + (Physics.gravity.y / 4) * Mathf.InverseLerp(MinY, MinY - Offset / 5, transform.position.y));                                               
                                        }
                                    }
                                    else
                                    {
                                        if (MoveUp)
                                        {
                                            // Keeps the player from sinking below the platform
                                            // surface while it rises.
                                            if (Player.transform.position.y < transform.position.y + PlayerYOffset)
                                            {
                                                Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y + PlayerYOffset, Player.transform.position.z);
                                            }

                                            // A Tossed player gets plain MoveSpeed, with no centre
                                            // weighting.
                                            if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Tossed)
                                            {
                                                MovementVector.y = MoveSpeed;
                                            }

                                            else
                                            {
                                                // With the player between the inset edges, the
                                                // platform rises at four times MoveSpeed; otherwise
                                                // at 1.65 times. For example, with an inner range of
                                                // 0.5..3.5, a player at x 2 gives 4×MoveSpeed and
                                                // one at x 3.8 gives 1.65×MoveSpeed.
                                                if (Player.transform.position.x > GetComponent<Collider>().bounds.min.x + PlayerXOffset)
                                                {
                                                    if (Player.transform.position.x < GetComponent<Collider>().bounds.max.x - PlayerXOffset)
                                                    {
                                                        float val = Mathf.Lerp(GetComponent<Collider>().bounds.min.x + PlayerXOffset, GetComponent<Collider>().bounds.max.x - PlayerXOffset, 0.5f);

                                                        if (Player.transform.position.x < val)
                                                        {
                                                            val = Mathf.InverseLerp(GetComponent<Collider>().bounds.min.x + PlayerXOffset, val, Player.transform.position.x);
                                                        }

                                                        else
                                                        {
                                                            val = Mathf.InverseLerp(GetComponent<Collider>().bounds.max.x - PlayerXOffset, val, Player.transform.position.x);
                                                        }

                                                        val = 4;

                                                        MovementVector.y = MoveSpeed * val;
                                                    }
                                                    else
                                                    {
                                                        MovementVector.y = MoveSpeed * 1.65f;
                                                    }
                                                }

                                                else
                                                {
                                                    MovementVector.y = MoveSpeed * 1.65f;
                                                }

                                            }
                                        }

                                        else
                                        {
                                            if (MovementVector.y < MoveSpeed)
                                            {
                                                MovementVector.y = MoveSpeed;
                                            }

                                        }
                                    }

                                    break;


                                // Below MinY it climbs back with the gravity-based formula. Above
                                // it, the speed depends on whether the player is standing on top.
                                case SubTypes.FlyingTable:
                                    if (transform.position.y < MinY)
                                    {
                                        MovementVector.y = -(Physics.gravity.y - Physics.gravity.y/ 4 + (Physics.gravity.y / 4) * Mathf.InverseLerp(MinY ,MinY-Offset/5, transform.position.y));
                                    }

                                    else
                                    {
                                        if (Player != null)
                                        {
                                            // When a grounded player is above the platform, its
                                            // speed becomes 23×MoveSpeed, provided the current y
                                            // speed and MoveSpeed do not have opposite signs. For
                                            // example, a MoveSpeed of 1 gives 23.
                                            if (Player.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Grounded && Player.transform.position.y > transform.position.y)
                                            {
                                                if (MovementVector.y *MoveSpeed * 23 >= 0)
                                                {
                                                    MovementVector.y = MoveSpeed * 23;
                                                }
                                            }

                                            else
                                            {
                                                // Otherwise it waits out the pause and then rises at
                                                // plain MoveSpeed.
                                                if (Time.time < StopTime)
                                                {
                                                    MovementVector.y = 0;
                                                }

                                                else
                                                {
                                                    MovementVector.y = MoveSpeed;
                                                }
                                            }
                                        }

                                        else
                                        {
                                            if (Time.time < StopTime)
                                            {
                                                MovementVector.y = 0;
                                            }

                                            else
                                            {
                                                MovementVector.y = MoveSpeed;
                                            }
                                        }
                                    }
                                    break;

                                // Below MinY it uses the same climb-back formula; above it, it
                                // rises at LavaPlatVal times MoveSpeed.
                                case SubTypes.LavaPlatform:
                                    if (transform.position.y < MinY)
                                    {
                                        MovementVector.y = -(Physics.gravity.y - Physics.gravity.y / 4 + (Physics.gravity.y / 4) * Mathf.InverseLerp(MinY, MinY - Offset / 5, transform.position.y));
                                    }

                                    else
                                    {
                                        MovementVector.y = MoveSpeed * LavaPlatVal;
                                    }
                                    break;


                                // Ignores the pause-free bounds and player position. With default
                                // gravity this is 9.81 + 2.45 + MoveSpeed, so a MoveSpeed of 2
                                // gives about 14.26.
                                case SubTypes.SlowPlat:
                                 
                                        MovementVector.y = -Physics.gravity.y + -Physics.gravity.y / 4 + MoveSpeed;

                                                                      break;

                                // The centre-weighted rise applies only while the player is Tossed
                                // or Exploring. In any other state, the player is only held at the
                                // platform height.
                                case SubTypes.ChallengePlat:

                                    if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Tossed || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                                    {
                                        if (MoveUp)
                                        {
                                            if (Player.transform.position.y < transform.position.y + PlayerYOffset)
                                            {
                                                Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y + PlayerYOffset, Player.transform.position.z);
                                            }

                                            if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Tossed)
                                            {
                                                MovementVector.y = MoveSpeed;
                                            }

                                            else
                                            {
                                                // Between the inset edges, t runs from 0 at either
                                                // edge to 1 at the centre, and the speed factor from
                                                // 2.6 to 4.4. For example, an inner range of
                                                // 0.5..3.5 has its centre at 2; a player at 1.25
                                                // gives t 0.5 and a speed of 3.5×MoveSpeed.
                                                if (Player.transform.position.x > GetComponent<Collider>().bounds.min.x + PlayerXOffset)
                                                {
                                                    if (Player.transform.position.x < GetComponent<Collider>().bounds.max.x - PlayerXOffset)
                                                    {
                                                        float val = Mathf.Lerp(GetComponent<Collider>().bounds.min.x + PlayerXOffset, GetComponent<Collider>().bounds.max.x - PlayerXOffset, 0.5f);

                                                        if (Player.transform.position.x < val)
                                                        {
                                                            val = Mathf.InverseLerp(GetComponent<Collider>().bounds.min.x + PlayerXOffset, val, Player.transform.position.x);
                                                        }

                                                        else
                                                        {
                                                            val = Mathf.InverseLerp(GetComponent<Collider>().bounds.max.x - PlayerXOffset, val, Player.transform.position.x);
                                                        }

                                                        val = Mathf.Lerp(2.6f, 4.4f, val);

                                                        MovementVector.y = MoveSpeed * val;
                                                    }
                                                    else
                                                    {
                                                        // At or beyond the inset right edge, the speed is
                                                        // 1.65×MoveSpeed.
                                                        MovementVector.y = MoveSpeed * 1.65f;
                                                    }
                                                }

                                                else
                                                {
                                                    // At or beyond the inset left edge, the same
                                                    // 1.65×MoveSpeed applies.
                                                    MovementVector.y = MoveSpeed * 1.65f;
                                                }

                                            }
                                        }

                                        else
                                        {
                                            if (MovementVector.y < MoveSpeed)
                                            {
                                                MovementVector.y = MoveSpeed;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // In other player states the platform's speed is left
                                        // unchanged, and the player is only kept from sinking
                                        // through it.
                                        if (Player.transform.position.y < transform.position.y + PlayerYOffset)
                                        {
                                            Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y + PlayerYOffset, Player.transform.position.z);
                                        }
                                    }

                                     break;

                                // Every named subtype has its own case, so this is reached only by
                                // values outside the enum.
                                default:
                            
                                    break;

                            }
                        }

                    }

                }

                else if (MoveDown && Time.time >= StopTime)
                {
                    // The downward branch runs only after any pause has expired. During a pause
                    // with MoveDown set, MovementVector.y keeps its last value.
                    if (Subtype == SubTypes.SlowPlat)
                    {
                        if (PlayerOn)
                        {
                            // With default gravity and a MoveSpeed of 2, this gives about 7.81, a
                            // positive y speed, while the player is on.
                            MovementVector.y = -Physics.gravity.y - MoveSpeed;
                        }

                        else
                        {
                            MovementVector.y = -MoveSpeed;
                        }
                    }

                    else if (Subtype == SubTypes.FlyingTable)
                    {
                        // While a grounded player stands above it, the table moves at 13×MoveSpeed
                        // even in the downward branch. In every other case it descends at
                        // MoveSpeed.
                        if (PlayerOn)
                        {
                            if (Player != null)
                            {
                                if (Player.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Grounded && Player.transform.position.y > transform.position.y)
                                {
                                    MovementVector.y = MoveSpeed * 13;
                                }
                                else
                                {
                                    MovementVector.y = -MoveSpeed;
                                }
                            }
                            else
                            {
                                MovementVector.y = -MoveSpeed;
                            }
                        }
                        else
                        {
                            MovementVector.y = -MoveSpeed;
                        }
                    }

                    else if (Subtype == SubTypes.LavaPlatform)
                    {
                        // With the player on, it climbs back below MinY and otherwise descends at
                        // LavaPlatVal times MoveSpeed. Without the player, it descends at plain
                        // MoveSpeed.
                        if (PlayerOn)
                        {
                            MovementVector.y = 0;

                            if (transform.position.y < MinY)
                            {
                                MovementVector.y = -(Physics.gravity.y - Physics.gravity.y / 4 + (Physics.gravity.y / 4) * Mathf.InverseLerp(MinY, MinY - Offset / 5, transform.position.y));
                            }

                            else
                            {
                                MovementVector.y = MoveSpeed * -LavaPlatVal;
                            }
                        }
                        else
                        {
                            MovementVector.y = -MoveSpeed;
                        }
                    }

                    else
                    {
                        // Subtype None and ChallengePlat both descend at plain MoveSpeed.
                        MovementVector.y = -MoveSpeed;
                    }
                }

                break;

            // Setting Horizontal Movement
            case TypeOfPlatform.Horizontal:

                // As with the vertical limits, reversing happens before the x speed is set below.
                if (transform.position.x <= MinX)
                {
                    MoveLeft = false;
                    MoveRight = true;
                }

                if (transform.position.x >= MaxX)
                {
                    MoveRight = false;
                    MoveLeft = true;
                }

                // Reads the player's input type on every frame, whether or not the player is on
                // the platform.
                switch(Player.GetComponent<Explore_Movement>().CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (PlayerOn)
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                            {
                                // A jump by an Exploring player clears PlayerLock. From then on,
                                // until the next landing, the player is held at a fixed offset
                                // instead of being steered by input.
                                if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                                {
                                    PlayerLock = false;
                                }
                            }
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (PlayerOn)
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                            {
                                if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                                {
                                    PlayerLock = false;
                                }
                            }
                        }
                        break;
                }

                
                //PARENTING PLAYER

                if (PlayerOn)
                {

                     // Gives RelativePos its sign from the side the player is on: negative to the
                     // left of the platform centre, positive to the right. Equal x leaves it
                     // unchanged.
                     if (Player.transform.position.x < transform.position.x)
                     {
                            if (RelativePos > 0)
                            {
                                RelativePos = -RelativePos;
                            }
                    }
                    else if(Player.transform.position.x > transform.position.x)
                    {
                            if (RelativePos < 0)
                            {
                                RelativePos = -RelativePos;
                            }
                    }
                   

                    // Same height snap as on inactive platforms, applied only when the listener's
                    // unpressed check returns true.
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1))
                    {
                        if (Player.transform.position.y < transform.position.y + PlayerYOffset)
                        {
                            Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y + PlayerYOffset, Player.transform.position.z);

                        }
                    }


                    //PLAYER MANIPULATION BASE ON IT'S INPUT AND CALCULATES POSITION ON RELATION TO PLATFORM CENTER

                    if (PlayerLock)
                    {
                        // The player is carried only while their own x velocity is strictly inside
                        // -MoveSpeed..MoveSpeed. For example, with MoveSpeed 3, a velocity of 4
                        // skips carrying and re-measures the distance instead.
                        if (Player.GetComponent<Rigidbody>().velocity.x < MoveSpeed && Player.GetComponent<Rigidbody>().velocity.x > -MoveSpeed)
                        {
                            // Input beyond half deflection moves the player's spot on the platform
                            // by OffsetSpeed per frame.
                            if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x> 0.5f)
                            {
                                RelativePos += OffsetSpeed;
                            }
                            else if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x < -0.5)
                            {
                                RelativePos -= OffsetSpeed;
                            }

                            // Both branches place the player at platform x plus RelativePos. A
                            // player at exactly the platform's x is not repositioned on this
                            // frame.
                            if (Player.transform.position.x < transform.position.x)
                            {
                                Player.transform.position = new Vector3(transform.position.x + RelativePos, Player.transform.position.y, Player.transform.position.z);
                            }
                            if (Player.transform.position.x > transform.position.x)
                            {
                                Player.transform.position = new Vector3(transform.position.x + RelativePos, Player.transform.position.y, Player.transform.position.z);
                            }
                        }

                        else
                        {
                            // The distance is stored unsigned here, and the sign is restored at
                            // the top of the next frame.
                            if (Player.transform.position.x <= transform.position.x)
                            {
                                RelativePos = transform.position.x - Player.transform.position.x;
                            }
                            if (Player.transform.position.x > transform.position.x)
                            {
                                RelativePos = Player.transform.position.x - transform.position.x;
                            }
                        }
                    }

                    else
                    {
                        // Without the lock, the offset is not changed by input; the player is just
                        // kept at platform x plus RelativePos.
                        if (Player.GetComponent<Rigidbody>().velocity.x < MoveSpeed && Player.GetComponent<Rigidbody>().velocity.x > -MoveSpeed)
                        {
                            // Uses <= here, so a player exactly at the centre is also
                            // repositioned, unlike the locked branch.
                            if (Player.transform.position.x <= transform.position.x)
                            {
                                Player.transform.position = new Vector3(transform.position.x + RelativePos, Player.transform.position.y, Player.transform.position.z);
                            }
                            if (Player.transform.position.x > transform.position.x)
                            {
                                Player.transform.position = new Vector3(transform.position.x + RelativePos, Player.transform.position.y, Player.transform.position.z);
                            }
                        }

                        else
                        {
                            // Re-measured as an unsigned distance, just as in the locked branch.
                            if (Player.transform.position.x <= transform.position.x)
                            {
                                RelativePos = transform.position.x - Player.transform.position.x;
                            }
                            if (Player.transform.position.x > transform.position.x)
                            {
                                RelativePos = Player.transform.position.x - transform.position.x;
                            }
                        }
                    }
                }
                // END OF PARENTING

                if (MoveLeft)
                {
                    // If both flags are true, MoveRight wins because it is assigned second. If
                    // neither is set, x keeps its previous value.
                    MovementVector.x = -MoveSpeed;
                }

                if (MoveRight)
                {
                    MovementVector.x = MoveSpeed;
                }

                // Frees player from horizontal platforms cause they were causing to stop the player's vertical raycast
                if (PlayerOn)
                {
                    // An airborne player whose pivot is below the platform's is released from both
                    // PlayerOn and PlayerLock.
                    if (Player.transform.position.y < transform.position.y)
                    {
                        if (Player.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Airborne)
                        {
                            PlayerOn = false;
                            PlayerLock = false;
                        }
                    }
                }
                break;
        }

    }
}
