/*
 * Lets the player ride a vent path. While Idle, IdleM shows the interact icon when the player is
 * in the trigger and starts the ride on interaction. StartMoveM freezes and hides the player,
 * splits MovingTime across the path segments in proportion to their length, and points the camera
 * at CameraAnchorObjt. MovingM lerps the anchor and player through each pair of Poosers and plays
 * random clank sounds. EndMoveM drops the player at EndPos and undoes every change that StartMoveM
 * made.
 */
using UnityEngine;

public class FactoryVentMoverScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// The Rigidbody constraints in place before the ride, restored by EndMoveM.
    /// </summary>
    private RigidbodyConstraints Constraints;
    /// <summary>
    /// Set only by triggers from PlayerS, so it stays false until the player has been found.
    /// </summary>
    private bool PlayerHere = false;

    public GameObject CameraAnchorObjt = null;
    private Character_Follow CameraMan;

    public GameObject InteractIcon;
    public float MovingTime = .7f;
    private float StartTime = 0;
    private float EndTime = 0;
    public Vector2 EndPos;
    /// <summary>
    /// The player's z at the ride's start, reused so EndPos keeps the same depth.
    /// </summary>
    private float Zolder;
    public Transform[] Poosers;
    /// <summary>
    /// The share of the total path length for each segment; the shares sum to 1.
    /// </summary>
    private float[] MoveTimers;
    
    /// <summary>
    /// The index of the segment being travelled, from Poosers[Countert] to Poosers[Countert + 1].
    /// </summary>
    private int Countert = 0;

    public AudioClip UsingSound;
    public AudioClip ExittingSound;

    public AudioClip SpinSound;
    public AudioClip[] ClankSounds;
    private float ClankTimeHolder = 0;
    // IF statement is used inside MovingM() to see if there is a clank outcomes and minimum and maximum time values
    public float MinClankTime = 0.7f;
    public float MaxClankTime = 4f;

    public enum Staters
    {
        Idle,
        Moving
    };

    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }


    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        PlayerHere = false;
        // Needs a MainCamera-tagged object that carries Character_Follow when the scene starts.
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        InteractIcon.SetActive(false);
        CurrState = Staters.Idle;
    }


    void Update()
    {
        // The lookup spreads over frames: first the player is found, and its Explore_Movement is
        // fetched on a later frame before any state runs.
        if(Explorer == null)
        {
            if(PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else //(Explorer != null)
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                break;

                case Staters.Moving:
                    MovingM();
                break;
            }
        }
    }

    private void EndMoveM()
    {
        Trackingtong.MakeFollowPlayer();
        // The player is placed at EndPos before the saved constraints and Exploring state are
        // restored, so it starts moving from the exit.
        PlayerS.transform.position = new Vector3(EndPos.x, EndPos.y, Zolder);
        PlayerS.GetComponent<Rigidbody>().constraints = Constraints;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        PlayerS.GetComponent<Renderer>().enabled = true;
        Trackingtong.StopLoopedInSecondary();
        Trackingtong.PlayOneShotOnSecondary(ExittingSound);
        // Clearing the direction flags stops input held before the ride from carrying over.
        Explorer.Righty = false; Explorer.Lefty = false;
        PlayerHere = false;
        CurrState = Staters.Idle;
    }

    private void MovingM()
    {
        // If the time has reached the targeted endpoint vector for that portion of the Pooser object array, then
        if (Time.time > EndTime)
        {
            // If moved through the entire area, return player to locomotion state at bottom exit
            if (Countert >= Poosers.Length - 2)
            {
                EndMoveM();
            }
            else //(Countert < Poosers.Length - 2)
            {
                // Continue onto the next portion of the bumber object array
                ++Countert;
                StartTime = Time.time;
                EndTime = StartTime + (MovingTime * MoveTimers[Countert]);
            }
        }
        else
        {
            // (Time.time <= EndTime) then continue to lerp between the current and next pooser object in array
            CameraAnchorObjt.transform.position = Vector3.Lerp(Poosers[Countert].position, Poosers[Countert + 1].position, Mathf.InverseLerp(StartTime, EndTime, Time.time));
            // The anchor moves by the elapsed fraction of the segment's time, and the player is
            // snapped onto it, so the camera and player stay together.
            PlayerS.transform.position = CameraAnchorObjt.transform.position;

            // Clanks come at random gaps between MinClankTime and MaxClankTime; an empty
            // ClankSounds only resets the gap.
            if(Time.time > ClankTimeHolder)
            {
                if(ClankSounds.Length != 0)
                {
                    Trackingtong.PlayOneShotOnSecondary(ClankSounds[Random.Range(0, ClankSounds.Length)]);
                }
                ClankTimeHolder = Time.time + Random.Range(MinClankTime, MaxClankTime);
            }
        }
    }

    private void IdleM()
    {
        // Display or hide interact button depending on if player is in relevant area
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);

        if (PlayerHere)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                StartMoveM();
            }
        }
    }

    private void StartMoveM()
    {
        // Begins movement through, detaches player from regular gameplay, sets up vectors and values for use

        // Find a hard line on the Z axis that players can't exceed while moving along the vent path
        Zolder = PlayerS.transform.position.z;
        
        Trackingtong.ActionIconEnabler(InteractIcon, false);

        // Save the Player Constraints status, and then lock player position in place for future operations
        Constraints = PlayerS.GetComponent<Rigidbody>().constraints;
        // Freezing the body keeps physics from pulling against the positions set each frame.
        PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        PlayerS.GetComponent<Renderer>().enabled = false;


        Trackingtong.PlayOneShotOnSecondary(UsingSound);
        Trackingtong.PlayLoopedInSecondary(SpinSound);
        // The first clank comes no earlier than MinClankTime into the ride.
        ClankTimeHolder = Time.time + MinClankTime;

        // For socalled "Smooth Movement", IF multiple wholepoint positions in array of bumber objects
        // Then change focus based on the total time and distance between pooler array objects
        float OverDistance = 0;
        float LocalDistance = 0;
        // Poosers needs at least two points, because MoveTimers[0] is read below.
        MoveTimers = new float[(Poosers.Length - 1)];
        for (int i = 0; i <= (Poosers.Length - 2); ++i)
        {
            LocalDistance = Vector3.Distance(Poosers[i].position, Poosers[i + 1].position);
            OverDistance += LocalDistance;
            MoveTimers[i] = LocalDistance;
        }
        for (int i = 0; i <= (MoveTimers.Length - 1); ++i)
        {
            // Example: segment lengths 2 and 6 give a total of 8, so the shares are 0.25 and 0.75;
            // with MovingTime 0.7 the segments take 0.175 s and 0.525 s.
            MoveTimers[i] = Mathf.InverseLerp(0, OverDistance, MoveTimers[i]);
        }

        CameraMan.OtherToFollow = CameraAnchorObjt;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

        Countert = 0;
        StartTime = Time.time;
        // The whole ride lasts MovingTime, split across the segments by MoveTimers.
        EndTime = StartTime + (MovingTime * MoveTimers[Countert]);
        PlayerHere = false;
        CurrState = Staters.Moving;
    }
}
