/*
 * Drives a block that repeatedly moves out along one axis until it strikes the ground, then
 * returns to its resting coordinate, cycling through Waiting, Pressing, Grounded and Rising.
 * Update calls UberM each frame to run the handler for the current state, and each transition
 * switches the Rigidbody's constraints and velocity so that only the movement axis is free while
 * the block moves. The first press and the first return are driven by Rigidbody velocity and
 * record their durations and end points into FallingTime, EndPos, RisingTime and StartPos. Later
 * cycles replay those values with Vector3.SmoothDamp. Collision callbacks end a press on ground
 * tags and, while pressing, either call the PitfallScript or carry an airborne or swimming player
 * along with the block. With WaterException set, a per-frame check also moves the player relative
 * to the block when it lies within the block's extents.
 */
using UnityEngine;

public class MachacabolaScr : MonoBehaviour
{
    /// <summary>
    /// Axis and sense of motion. Downer and Upper move along y and Lefter and Righter along x, and
    /// the value also picks which side of the block the player contact checks test.
    /// </summary>
    public enum Directions
    {
        Downer,
        Upper,
        Lefter,
        Righter,
    }

    /// <summary>
    /// Phases of one cycle, advanced in the order Waiting, Pressing, Grounded, Rising and back to
    /// Waiting by WaitingM, HitTheGroundM, GroundedM and RisingM.
    /// </summary>
    public enum Staters
    {
        Waiting,
        Pressing,
        Rising,
        Grounded,
    }

    /// <summary>
    /// When set, Downer and Upper pitfall a player on Player.GroundBelow instead of the Grounded
    /// state, OnTriggerStay no longer holds the block in water, later returns use constant-speed
    /// Translate, and InsidedFailsafeM runs every frame.
    /// </summary>
    public bool WaterException;
    public Component RightDust;
    /// <summary>
    /// Offset of the right dust spawn from the block's position; half of its x or y is also the
    /// threshold that the player contact checks compare against.
    /// </summary>
    public Vector3 RightDustPos;
    public Component LeftDust;
    public Vector3 LeftDustPos;
    /// <summary>
    /// Delay in seconds before the first press, added to Time.time in Start.
    /// </summary>
    public float StartTime;
    public float FallingSpeed;
    /// <summary>
    /// Smooth time for later presses; HitTheGroundM overwrites it with the measured duration of the
    /// first press.
    /// </summary>
    public float FallingTime;
    /// <summary>
    /// Seconds held in Grounded after a hit and in Waiting after a return, and the hold kept while
    /// the block touches water.
    /// </summary>
    public float GroundTime;
    /// <summary>
    /// Time.time deadline for the current Waiting or Grounded phase; WaitingM and GroundedM move on
    /// only once Time.time passes it.
    /// </summary>
    private float MaxTime;
    public float RisingSpeed;
    /// <summary>
    /// Smooth time for later returns; RisingM overwrites it with the measured duration of the first
    /// return.
    /// </summary>
    public float RisingTime;
    /// <summary>
    /// Time.time at which the first press or the first return began, used to measure FallingTime
    /// and RisingTime.
    /// </summary>
    private float StartTimeHolder;
    private float EndTimeHolder;
    /// <summary>
    /// Margin added to both sides of the collider's x extent in OnCollisionEnter's Downer checks
    /// and in the pitfall check of its Upper case.
    /// </summary>
    public float InsideSafingOffset;
    /// <summary>
    /// Resting coordinate along the movement axis (y for Downer and Upper, x for Lefter and
    /// Righter), captured in Start; RisingM ends a return once the block is back at or past it.
    /// </summary>
    private float MaxHeigh;
    public AudioClip GroundHittingSound;
    /// <summary>
    /// Resting and ground positions, where Vector3.zero means not recorded yet; a non-zero value
    /// switches later moves from Rigidbody velocity to SmoothDamp.
    /// </summary>
    public Vector3 StartPos = Vector3.zero;
    public Vector3 EndPos = Vector3.zero;
    /// <summary>
    /// SmoothDamp velocity state shared by PressingM and RisingM; it is reset to zero on each phase
    /// change so that a new damp starts from rest.
    /// </summary>
    public Vector3 RelativeSmoothHolder = Vector3.zero;

    public Directions Direction;
    public Staters CurrState;
    /// <summary>
    /// PitfallScript on the same object, fetched in Start; its UsePitfallScr is what a qualifying
    /// pressing contact with the player calls.
    /// </summary>
    private PitfallScript Pitfaller;

    /// <summary>
    /// Helper used to find the player and to test the player's position against the collider's
    /// extents.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private bool InBounds;
    /// <summary>
    /// Length of the linecast from the player toward the side the block pushes, used in the Righter
    /// and Lefter cases.
    /// </summary>
    private float WaterHitOffst = 0.2f;
    private float Pointerx;
    /// <summary>
    /// Player object cached by InsidedFailsafeM on its first call.
    /// </summary>
    private GameObject PlayerS;


    /// <summary>
    /// Ends a press when any of the four ground tags is hit, and while pressing handles contact
    /// with the player. Collisions in any other state do nothing here.
    /// </summary>
    void OnCollisionEnter(Collision JumperDetector)
    {
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
        {
            // Only a Pressing block reacts to ground contact; the other states return or fall
            // through without acting.
            if (CurrState == Staters.Rising || CurrState == Staters.Grounded) { return; }
            else if(CurrState == Staters.Pressing) { HitTheGroundM(); }
        }
        else if (JumperDetector.gameObject.tag == "Player" && CurrState == Staters.Pressing)
        {
            // World-space extents of this collider, used to test whether the contact lies across
            // the block's face.
            float xmin = GetComponent<Collider>().bounds.min.x;
            float xmax = GetComponent<Collider>().bounds.max.x;
            float ymin = GetComponent<Collider>().bounds.min.y;
            float ymax = GetComponent<Collider>().bounds.max.y;

            // Only the first contact point is tested.
            Vector3 Washer = JumperDetector.contacts[0].point;
            Vector3 MyVect = transform.position;

            // Relies on the player object carrying Explore_Movement.
            Explore_Movement Player = JumperDetector.gameObject.GetComponent<Explore_Movement>();

            switch (Direction)
            {
                default:
                    break;
                case Directions.Downer:
                    // For Downer, the contact counts when its x lies within the widened x extent
                    // and its y is at or below position.y plus half of RightDustPos.y. For
                    // example, position.y 10 and RightDustPos.y -2 give a threshold of 9, so a
                    // contact at y 8.5 qualifies.
                    if (Washer.x <= xmax + InsideSafingOffset && Washer.x >= xmin - InsideSafingOffset && Washer.y <= MyVect.y + (RightDustPos.y / 2f))
                    {
                        // In water mode the pitfall fires when Player.GroundBelow is true;
                        // otherwise it fires only when the player is in the Grounded state.
                        if (WaterException)
                        {
                            if (Player.GroundBelow)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        else if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) { Pitfaller.UsePitfallScr(); }
                    }
                    // The same region is tested again. An airborne or swimming player is carried
                    // instead: Jumped is set and the player's vertical movement is forced to
                    // FallingSpeed downward.
                    if (Washer.x <= xmax + InsideSafingOffset && Washer.x >= xmin - InsideSafingOffset && Washer.y <= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.y = -FallingSpeed;
                        }
                    }
                    break;
                case Directions.Upper:
                    // Upper mirrors Downer, with the contact at or above the threshold and the
                    // same water rule.
                    if (Washer.x <= xmax + InsideSafingOffset && Washer.x >= xmin - InsideSafingOffset && Washer.y >= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (WaterException)
                        {
                            if (Player.GroundBelow)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        else if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) { Pitfaller.UsePitfallScr(); }
                    }
                    // The carry test for Upper uses the unwidened x extent, so a contact inside
                    // the InsideSafingOffset margin can pitfall but cannot carry.
                    if (Washer.x <= xmax && Washer.x >= xmin && Washer.y >= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.y = FallingSpeed;
                        }
                    }
                    break;
                case Directions.Righter:
                    // For Righter, the contact must be within the y extent and at or beyond the x
                    // threshold, and a linecast WaterHitOffst to the right of the player must hit
                    // something. In that case the pitfall fires whatever the player's state.
                    if (Washer.y <= ymax && Washer.y >= ymin && Washer.x >= MyVect.x + (RightDustPos.x / 2f) && Physics.Linecast(Player.gameObject.transform.position, Player.gameObject.transform.position + (Vector3.right * WaterHitOffst)))
                    {
                        Pitfaller.UsePitfallScr();
                    }
                    else if (Washer.y <= ymax && Washer.y >= ymin && Washer.x >= MyVect.x + (RightDustPos.x / 2f))
                    {
                        // This is the same region with nothing hit by the linecast. Airborne or
                        // swimming players are carried right at FallingSpeed, and a grounded
                        // player is left alone.
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.x = FallingSpeed;
                        }
                    }
                    break;
                case Directions.Lefter:
                    // Lefter mirrors Righter, with the contact at or left of the threshold and the
                    // linecast cast to the left.
                    if (Washer.y <= ymax && Washer.y >= ymin && Washer.x <= MyVect.x + (RightDustPos.x / 2f) && Physics.Linecast(Player.gameObject.transform.position, Player.gameObject.transform.position + (Vector3.left * WaterHitOffst)))
                    {
                        Pitfaller.UsePitfallScr();
                    }
                    else if (Washer.y <= ymax && Washer.y >= ymin && Washer.x <= MyVect.x + (RightDustPos.x / 2f))
                    {
                        // With nothing to the player's left, airborne or swimming players are
                        // carried left at FallingSpeed.
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.x = -FallingSpeed;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Repeats OnCollisionEnter's checks on every physics step for as long as the contact lasts, so
    /// a player resting against a pressing block keeps being tested. Here Downer and Upper both use
    /// the unwidened x extent.
    /// </summary>
    void OnCollisionStay(Collision JumperDetector)
    {
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
        {
            // HitTheGroundM leaves the block Grounded, so a lasting floor contact ends the press
            // only once.
            if (CurrState == Staters.Rising || CurrState == Staters.Grounded) { return; }
            else if (CurrState == Staters.Pressing) { HitTheGroundM(); }
        }
        else if (JumperDetector.gameObject.tag == "Player" && CurrState == Staters.Pressing)
        {
            float xmin = GetComponent<Collider>().bounds.min.x;
            float xmax = GetComponent<Collider>().bounds.max.x;
            float ymin = GetComponent<Collider>().bounds.min.y;
            float ymax = GetComponent<Collider>().bounds.max.y;

            Vector3 Washer = JumperDetector.contacts[0].point;
            Vector3 MyVect = transform.position;

            Explore_Movement Player = JumperDetector.gameObject.GetComponent<Explore_Movement>();

            switch (Direction)
            {
                default:
                    break;
                case Directions.Downer:
                    if (Washer.x <= xmax  && Washer.x >= xmin && Washer.y <= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (WaterException)
                        {
                            if (Player.GroundBelow)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        else if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) { Pitfaller.UsePitfallScr(); }
                    }
                    if (Washer.x <= xmax && Washer.x >= xmin && Washer.y <= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.y = -FallingSpeed;
                        }
                    }
                    break;
                case Directions.Upper:
                    if (Washer.x <= xmax && Washer.x >= xmin && Washer.y >= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (WaterException)
                        {
                            if (Player.GroundBelow)
                            {
                                Pitfaller.UsePitfallScr();
                            }
                        }
                        else if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded) { Pitfaller.UsePitfallScr(); }
                    }
                    if (Washer.x <= xmax && Washer.x >= xmin && Washer.y >= MyVect.y + (RightDustPos.y / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.y = FallingSpeed;
                        }
                    }
                    break;
                case Directions.Righter:
                    if (Washer.y <= ymax && Washer.y >= ymin && Washer.x >= MyVect.x + (RightDustPos.x / 2f) && Physics.Linecast(Player.gameObject.transform.position, Player.gameObject.transform.position + (Vector3.right * WaterHitOffst)))
                    {
                        Pitfaller.UsePitfallScr();
                    }
                    else if (Washer.y <= ymax && Washer.y >= ymin && Washer.x >= MyVect.x + (RightDustPos.x / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.x = FallingSpeed;
                        }
                    }
                    break;
                case Directions.Lefter:
                    if (Washer.y <= ymax && Washer.y >= ymin && Washer.x <= MyVect.x + (RightDustPos.x / 2f) && Physics.Linecast(Player.gameObject.transform.position, Player.gameObject.transform.position + (Vector3.left * WaterHitOffst)))
                    {
                        Pitfaller.UsePitfallScr();
                    }
                    else if (Washer.y <= ymax && Washer.y >= ymin && Washer.x <= MyVect.x + (RightDustPos.x / 2f))
                    {
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne || Player.Exp_State == Explore_Movement.Exploring_States.Swinming)
                        {
                            Player.Jumped = true;
                            Player.MovementVector.x = -FallingSpeed;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// While the block waits inside a Water trigger, the deadline keeps moving to GroundTime past
    /// now, so the press starts only GroundTime seconds after the block leaves the water. With
    /// WaterException set, water has no effect here.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Water" && CurrState == Staters.Waiting && !WaterException)
        {
            MaxTime = GroundTime + Time.time;
        }
    }



    void Start()
    {
        // The block starts fully frozen so that it stays still during the initial StartTime wait.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;

        Pitfaller = GetComponent<PitfallScript>();

        // Pools both dust prefabs so that SpawnDustM can reuse their instances.
        ObjectPool.CreatePool<Component>(RightDust);
        ObjectPool.CreatePool<Component>(LeftDust);

        // Records the resting coordinate on the movement axis as MaxHeigh.
        switch (Direction)
        {
            case Directions.Downer:
                MaxHeigh = transform.position.y;
                break;
            case Directions.Upper:
                MaxHeigh = transform.position.y;
                break;
            case Directions.Righter:
                MaxHeigh = transform.position.x;
                break;
            case Directions.Lefter:
                MaxHeigh = transform.position.x;
                // Lefter also records StartPos here. As a result its first return already
                // smooth-damps toward StartPos, GroundedM gives it no rising velocity, and RisingM
                // never measures RisingTime for it.
                StartPos = transform.position;
                break;
        }

        // For example, StartTime 2 at Time.time 0 makes the first press begin once Time.time
        // passes 2.
        MaxTime = Time.time + StartTime;
        CurrState = Staters.Waiting;
    }
    /// <summary>
    /// Sets the velocity along -transform.up at FallingSpeed on every physics step while Pressing,
    /// including later cycles in which PressingM also moves the transform toward EndPos.
    /// </summary>
    void FixedUpdate()
    {
        if (CurrState == Staters.Pressing) { GetComponent<Rigidbody>().velocity = -transform.up * FallingSpeed; }
    }
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// Runs one phase handler per frame; in water mode the failsafe runs after it in every state.
    /// </summary>
    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Waiting:
                WaitingM();
                break;
            case Staters.Pressing:
                PressingM();
                break;
            case Staters.Grounded:
                GroundedM();
                break;
            case Staters.Rising:
                RisingM();
                break;
        }
        if (WaterException) { InsidedFailsafeM(); }
    }

    /// <summary>
    /// Called only when WaterException is set. The first call only caches the player. Later calls
    /// check whether the player's coordinate across the movement axis (x for Downer and Upper, y
    /// for Righter and Lefter) lies within the collider's extent on that axis.
    /// </summary>
    private void InsidedFailsafeM()
    {
        // Reset on every call so that a result from an earlier frame never carries over.
        InBounds = false;
        float MaxPointer = 0f;
        float MinPointer = 0f;

        if (PlayerS == null) { PlayerS = Trackingtong.PlayerFindingMethod3(); }
        else
        {
            switch (Direction)
            {
                case Directions.Downer:
                    MinPointer = GetComponent<Collider>().bounds.min.x;
                    MaxPointer = GetComponent<Collider>().bounds.max.x;
                    Pointerx = PlayerS.transform.position.x;

                    if (Pointerx <= MaxPointer && Pointerx >= MinPointer) { InBounds = true; }
                    break;
                case Directions.Upper:
                    MinPointer = GetComponent<Collider>().bounds.min.x;
                    MaxPointer = GetComponent<Collider>().bounds.max.x;
                    Pointerx = PlayerS.transform.position.x;

                    if (Pointerx <= MaxPointer && Pointerx >= MinPointer) { InBounds = true; }
                    break;
                case Directions.Righter:
                    MinPointer = GetComponent<Collider>().bounds.min.y;
                    MaxPointer = GetComponent<Collider>().bounds.max.y;
                    // For horizontal blocks, Pointerx holds the player's y.
                    Pointerx = PlayerS.transform.position.y;

                    if (Pointerx <= MaxPointer && Pointerx >= MinPointer) { InBounds = true; }
                    break;
                case Directions.Lefter:
                    MinPointer = GetComponent<Collider>().bounds.min.y;
                    MaxPointer = GetComponent<Collider>().bounds.max.y;
                    Pointerx = PlayerS.transform.position.y;

                    if (Pointerx <= MaxPointer && Pointerx >= MinPointer) { InBounds = true; }
                    break;
            }

            // When both the cross-axis test and Trackingtong.IfObjectInBounds over the collider's
            // x and y extents pass, the player is placed at a fixed offset from the block's
            // centre. Vertical blocks set the player's x to the block's x plus 0.3, and horizontal
            // blocks set its y to the block's y minus 0.3; the player's other coordinates are
            // kept.
            if (InBounds)
            {
                if (Trackingtong.IfObjectInBounds(PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y))
                {
                    switch (Direction)
                    {
                        default:
                            break;
                        case Directions.Downer:
                            PlayerS.transform.position = new Vector3(transform.position.x + 0.3f, PlayerS.transform.position.y, PlayerS.transform.position.z);
                            break;
                        case Directions.Upper:
                            PlayerS.transform.position = new Vector3(transform.position.x + 0.3f, PlayerS.transform.position.y, PlayerS.transform.position.z);
                            break;
                        case Directions.Righter:
                            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, transform.position.y - 0.3f, PlayerS.transform.position.z);
                            break;
                        case Directions.Lefter:
                            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, transform.position.y - 0.3f, PlayerS.transform.position.z);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only after the first ground hit has stored EndPos, and then smooth-damps toward EndPos
    /// over FallingTime in both water modes. For example, a first press from 3.0 to 3.8 seconds
    /// gives a FallingTime of 0.8, so later presses take roughly 0.8 seconds to approach EndPos.
    /// </summary>
    private void PressingM()
    {
        if (EndPos != Vector3.zero)
        {
            if (WaterException)
            {
                transform.position = Vector3.SmoothDamp(transform.position, EndPos, ref RelativeSmoothHolder, FallingTime);
            }
            else { transform.position = Vector3.SmoothDamp(transform.position, EndPos, ref RelativeSmoothHolder, FallingTime); }
        }
    }
    /// <summary>
    /// Moves the block back toward its resting coordinate and ends the return once the block
    /// reaches or passes MaxHeigh. Reaching rest stops and fully freezes the body and starts a
    /// GroundTime wait.
    /// </summary>
    private void RisingM()
    {
        switch (Direction)
        {
            default:
                break;
            case Directions.Downer:
                // Downer rises in +y, so rest is reached at y >= MaxHeigh.
                if (transform.position.y >= MaxHeigh)
                {
                    // On the first arrival only, RisingTime becomes the duration of the first
                    // return. For example, a StartTimeHolder of 4.3 and arrival at 5.5 give 1.2.
                    if (StartPos == Vector3.zero) { RisingTime = Time.time - StartTimeHolder; StartPos = transform.position; }

                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    // Once StartPos is known, water mode climbs at a constant RisingSpeed, while
                    // the normal mode smooth-damps toward StartPos over RisingTime. Before
                    // StartPos is known, the block also Translates along transform.up by
                    // RisingSpeed per second, on top of the velocity set by GroundedM.
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                        }
                        else { transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime); }
                    }
                    else { transform.Translate(transform.up * RisingSpeed * Time.deltaTime); }
                }
                break;
            case Directions.Upper:
                // Upper ends its return when y has come back down to MaxHeigh or below.
                if (transform.position.y <= MaxHeigh)
                {
                    if (StartPos == Vector3.zero) { RisingTime = Time.time - StartTimeHolder; StartPos = transform.position; }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(transform.up * RisingSpeed * Time.deltaTime);
                        }
                        else { transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime); }
                    }
                    else { transform.Translate(transform.up * RisingSpeed * Time.deltaTime); }
                }
                break;
            case Directions.Righter:
                // Righter ends its return at x <= MaxHeigh. It has no Translate fallback, so its
                // first return relies on the velocity set in GroundedM, and in water mode it
                // translates along Vector3.down.
                if (transform.position.x <= MaxHeigh)
                {
                    if (StartPos == Vector3.zero) {RisingTime = Time.time - StartTimeHolder; StartPos = transform.position; }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(Vector3.down * RisingSpeed * Time.deltaTime);
                        }
                        else { transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime); }
                    }
                }
                break;
            case Directions.Lefter:
                // Lefter ends its return at x >= MaxHeigh, and in water mode it translates along
                // Vector3.up.
                if (transform.position.x >= MaxHeigh)
                {
                    if (StartPos == Vector3.zero) { RisingTime = Time.time - StartTimeHolder; StartPos = transform.position; }
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                    MaxTime = GroundTime + Time.time;
                    CurrState = Staters.Waiting;
                }
                else
                {
                    if (StartPos != Vector3.zero)
                    {
                        if (WaterException)
                        {
                            transform.Translate(Vector3.up * RisingSpeed * Time.deltaTime);
                        }
                        else { transform.position = Vector3.SmoothDamp(transform.position, StartPos, ref RelativeSmoothHolder, RisingTime); }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Once the GroundTime hold expires, switches to Rising and frees the movement axis. If
    /// StartPos is already known, only the constraints change and RisingM positions the block.
    /// Otherwise the start time is stored and the Rigidbody gets transform.up times RisingSpeed for
    /// the measured first return.
    /// </summary>
    private void GroundedM()
    {
        if (Time.time > MaxTime)
        {
            RelativeSmoothHolder = Vector3.zero;
            CurrState = Staters.Rising;
            if (StartPos != Vector3.zero)
            {
                switch (Direction)
                {
                    default:
                        break;
                    case Directions.Downer:
                        // Vertical blocks free only y and horizontal blocks free only x; rotation
                        // and z stay frozen.
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                }
            }
            else
            {
                StartTimeHolder = Time.time;
                GetComponent<Rigidbody>().velocity = transform.up * RisingSpeed;

                switch (Direction)
                {
                    default:
                        break;
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Called from the collision callbacks while Pressing. The first hit records FallingTime as the
    /// time since StartTimeHolder and EndPos as the current position, and these stay fixed
    /// afterward. It then stops and fully freezes the body, plays GroundHittingSound, spawns dust
    /// and holds in Grounded.
    /// </summary>
    private void HitTheGroundM()
    {
        if (EndPos == Vector3.zero) { FallingTime = Time.time - StartTimeHolder; EndPos = transform.position; }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        PlayerTrackingFunctions theSFX = new PlayerTrackingFunctions();

        theSFX.TrySinglePlayOnObjtOrSecond(this.gameObject, GroundHittingSound);
        SpawnDustM();

        // For example, a hit at Time.time 2.8 with a GroundTime of 1.5 lets GroundedM start the
        // return after 4.3.
        MaxTime = GroundTime + Time.time;
        CurrState = Staters.Grounded;
    }
    /// <summary>
    /// Mirrors GroundedM for the start of a press. After MaxTime it resets the SmoothDamp state,
    /// switches to Pressing and frees the movement axis, and on the first press it also records
    /// StartTimeHolder and sets the velocity to -transform.up times FallingSpeed.
    /// </summary>
    private void WaitingM()
    {
        if (Time.time > MaxTime)
        {
            RelativeSmoothHolder = Vector3.zero;
            CurrState = Staters.Pressing;
            // Once EndPos is known, PressingM and FixedUpdate move the block, so no start time is
            // recorded.
            if (EndPos != Vector3.zero)
            {
                switch (Direction)
                {
                    default:
                        break;
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                }
            }
            else
            {
                StartTimeHolder = Time.time;
                GetComponent<Rigidbody>().velocity = -transform.up * FallingSpeed;

                switch (Direction)
                {
                    default:
                        break;
                    case Directions.Downer:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Upper:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Righter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                    case Directions.Lefter:
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Spawns one pooled instance of each dust prefab at the block's position plus that prefab's x
    /// and y offset, keeping the block's z.
    /// </summary>
    private void SpawnDustM()
    {
        ObjectPool.Spawn(RightDust, new Vector3(transform.position.x + RightDustPos.x, transform.position.y + RightDustPos.y, transform.position.z));
        ObjectPool.Spawn(LeftDust, new Vector3(transform.position.x + LeftDustPos.x, transform.position.y + LeftDustPos.y, transform.position.z));
    }
}
