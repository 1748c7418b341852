/*
 * Runs a one-time ending cutscene as a state machine stepped from Update. The player entering the
 * trigger locks input and the camera, then the sequence runs through Elizabeth's dialog, Tim
 * walking in and talking, Tim sliding along a dive path, Tim falling under physics, and a final
 * dialog. Each state method polls one condition per frame and, once it holds, sets up the next
 * state and writes CurrState. The conditions are a dialog being closed, Tim's x or y passing a
 * threshold, or Time.time passing an end marker in Values. The dialog states share one
 * DialogScript, which is loaded from Dialogs by index, enabled, and watched until it reads
 * disabled again. The sequence only starts while the AblingPref player pref is 1, and it writes 0
 * when finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeHubEndCutsceneManager : MonoBehaviour
{
    public enum Staters
    {
        AwaitingPlayer,
        AwaitingLanding,
        AwaitingTims,
        ElizabethTalking1,
        TimsTalking,
        AwaitingDive,
        TimDiving,
        TimFalling,
        ElizabethTalking2,
        Done
    }
    /// <summary>
    /// Each entry is read and written through ParamValue, and the list needs at least 12 entries.
    /// Indices 0 to 2 are shared time markers that the timed states overwrite: index 2 holds the
    /// current time and index 0 the end time being waited for.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //0 EndWaitTime
    //1 EndWaitMarker
    //2 StartWaitMarker
    //3 ArrivalLen
    //4 TimMoveSpeed
    //5 TimWaitLen
    //6 StarterLen
    //7 DiveLen
    //8 DiveStart
    //9 DiveDistance
    //10 TorquerStrength
    //11 FallerLandMarker


    //Dev Added
    public string AblingPref;

    /// <summary>
    /// Tim must carry NpcConversationScript, TheTimsAnimsScr and tk2dSpriteAnimator, since the
    /// states fetch each of them with GetComponent; a Rigidbody is added to Tim when the dive ends.
    /// </summary>
    public GameObject TimObjt;
    /// <summary>
    /// Filled in by UberM through Trackingtong. Until it is found, no state method runs and the
    /// trigger cannot match the player.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Clip names played on Tim's tk2dSpriteAnimator: TimboldtAnim after Elizabeth's first dialog,
    /// TimAnim after Tim's dialog.
    /// </summary>
    public string TimboldtAnim;
    public string TimAnim;

    //Dev Added
    public AudioClip TimDropSound;



    //world movers
    Character_Follow CameraMan;

    public GameObject DialogObjt;
    DialogScript Dialogger;
    /// <summary>
    /// Indexed 0 for Elizabeth's first dialog, 1 for Tim's and 2 for the final one, so at least
    /// three entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    //Dev Added
    Vector3 StartDivePos;
    /// <summary>
    /// Only x and y are used. AwaitingDiveM replaces z with Tim's z at the start of the dive, so
    /// the dive never moves Tim in depth.
    /// </summary>
    public Vector3 EndDivePos;
    //Exports
    public Staters CurrState;
    //Prive functions
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Only the AwaitingPlayer state reacts, so re-entering the trigger later in the sequence is
    /// ignored. Explorer is fetched here if UberM has not found it yet.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                if (Detektor.gameObject == PlayerS)
                {
                    if (Explorer == null)
                    {
                        Explorer = PlayerS.GetComponent<Explore_Movement>();
                    }
                    // Holding the player in Interacting and pointing the camera at PlayerS keeps
                    // the scene still while AwaitingLandingM waits for ground contact.
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    CameraMan.OtherToFollow = PlayerS;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                    CurrState = Staters.AwaitingLanding;
                }
                break;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged MainCamera that carries Character_Follow; every camera move in
        // the sequence goes through this reference.
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CurrState = Staters.AwaitingPlayer;
        // PlayerPrefs.GetInt returns 0 for a missing key, so the cutscene stays disabled unless
        // the pref was set to 1. After one full run ElizabethTalking2M writes 0, so it does not
        // replay.
        if (PlayerPrefs.GetInt(AblingPref) != 1)
        {
            gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// Runs one step per frame. The player is located first, one frame to find PlayerS and a later
    /// frame to read its Explore_Movement; after that, the handler for CurrState is called.
    /// </summary>
    void UberM()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

        }
        else
        {
            // AwaitingPlayer and Done have no case, so nothing happens here in those states;
            // AwaitingPlayer advances only through OnTriggerEnter.
            switch (CurrState)
            {
                case Staters.AwaitingLanding:
                    AwaitingLandingM();
                    break;
                case Staters.ElizabethTalking1:
                    ElizabethTalking1M();
                    break;
                case Staters.AwaitingTims:
                    AwatingTimsM();
                    break;
                case Staters.TimsTalking:
                    TimsTalkingM();
                    break;
                case Staters.AwaitingDive:
                    AwaitingDiveM();
                    break;
                case Staters.TimDiving:
                    TimDivingM();
                    break;
                case Staters.TimFalling:
                    TimFallingM();
                    break;
                case Staters.ElizabethTalking2:
                    ElizabethTalking2M();
                    break;
            }
        }
    }
    /// <summary>
    /// Runs once the last dialog closes. It returns the camera to the player, clears the pref so
    /// Start disables the object on later loads, and deactivates both Tim and this object, which
    /// ends the Update calls.
    /// </summary>
    void ElizabethTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            PlayerPrefs.SetInt(AblingPref, 0);
            TimObjt.SetActive(false);
            gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// Waits for Tim's world y to drop below FallerLandMarker (index 11) before starting the final
    /// dialog at the player's position.
    /// </summary>
    void TimFallingM()
    {
        float FallDistance = TimObjt.transform.position.y;
        if (FallDistance < Values[11].ParamValue)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
           

            Dialogger.Dialogs = Dialogs[2].Dialogs;

            Dialogger.enabled = true;
            CurrState = Staters.ElizabethTalking2;
        }
        else
        {
            // The camera goes back to the player once Tim is below the player's height. The second
            // check stops OtherToFollow from being reassigned every frame afterwards.
            if (FallDistance < PlayerS.transform.position.y && CameraMan.OtherToFollow != PlayerS)
            {
                CameraMan.OtherToFollow = PlayerS;
            }
        }

        TimFallerM();
    }
    void TimFallerM()
    {
    }
    /// <summary>
    /// Until Time.time passes the dive end (index 0), Tim is placed on the line from StartDivePos
    /// to EndDivePos. The fraction comes from InverseLerp over DiveStart to the end time: with a
    /// start of 10, an end of 12 and a current time of 11, the fraction is 0.5 and Tim sits at the
    /// midpoint.
    /// </summary>
    void TimDivingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // The Rigidbody is added only once, because this branch switches to TimFalling in the
            // same call. Freezing X and Z position leaves gravity to move Tim straight down, while
            // the impulse torque spins him about the forward axis.
            TimObjt.AddComponent<Rigidbody>();
            TimObjt.GetComponent<Rigidbody>().useGravity = true;
            TimObjt.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            TimObjt.GetComponent<Rigidbody>().AddTorque(
                Values[10].ParamValue * Vector3.forward, ForceMode.Impulse
                );
            Trackingtong.PlayOneShotOnSecondary(TimDropSound);
            CurrState = Staters.TimFalling;
        }
        else
        {
            float DistanceLerp = Mathf.InverseLerp(Values[8].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Vector3 RestrainedPos;
            RestrainedPos = new Vector3();
            RestrainedPos = Vector3.Lerp(StartDivePos, EndDivePos, DistanceLerp);
            TimObjt.transform.position = RestrainedPos;
        }
    }

    /// <summary>
    /// Waits out TimWaitLen, then records Tim's current position as the dive start and sets the
    /// dive's start and end times for TimDivingM.
    /// </summary>
    void AwaitingDiveM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            //Dev Added
            StartDivePos = TimObjt.transform.position;
            EndDivePos = new Vector3(EndDivePos.x, EndDivePos.y, StartDivePos.z);
            //End
            Values[2].ParamValue = Time.time;
            Values[8].ParamValue = Values[2].ParamValue;
            Values[1].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
            // The end time is the current time plus DiveLen: a current time of 20 with a DiveLen
            // of 1.5 gives 21.5.
            Values[0].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
            CurrState = Staters.TimDiving;
        }
    }
    /// <summary>
    /// After Tim's dialog closes, his animation script and its music are stopped. A wait of
    /// TimWaitLen is armed: a current time of 8 with a TimWaitLen of 2 gives an end time of 10,
    /// checked by AwaitingDiveM.
    /// </summary>
    void TimsTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            TimObjt.GetComponent<TheTimsAnimsScr>().enabled = false;
            TimObjt.GetComponent<TheTimsAnimsScr>().MusicScr.EndItM();
            KeepPlayerInteractingM();
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            TimObjt.GetComponent<tk2dSpriteAnimator>().Play(TimAnim);
            CurrState = Staters.AwaitingDive;
        }
    }

    /// <summary>
    /// Tim moves right at TimMoveSpeed units per second, because the speed is scaled by deltaTime.
    /// He stops once his world x exceeds index 3, which is then used as an x position and not as a
    /// distance.
    /// </summary>
    void AwatingTimsM()
    {
        if (TimObjt.transform.position.x > Values[3].ParamValue)
        {
            CameraMan.OtherToFollow = TimObjt;
            // The animation script is reset before being re-enabled, so it starts fresh for Tim's
            // dialog.
            TimObjt.GetComponent<TheTimsAnimsScr>().ResetPooosersM();
            TimObjt.GetComponent<TheTimsAnimsScr>().enabled = true;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.TimsTalking;
        }
        else
        {
            TimObjt.transform.Translate(Vector3.right * Values[4].ParamValue * Time.deltaTime);
        }
    }
    /// <summary>
    /// When Elizabeth's first dialog closes, Tim's conversation and animation scripts are turned
    /// off and TimboldtAnim plays while AwatingTimsM walks him in.
    /// </summary>
    void ElizabethTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            TimObjt.GetComponent<NpcConversationScript>().enabled = false;
            TimObjt.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            TimObjt.GetComponent<TheTimsAnimsScr>().enabled = false;
            TimObjt.GetComponent<tk2dSpriteAnimator>().Play(TimboldtAnim);
            KeepPlayerInteractingM();
            CurrState = Staters.AwaitingTims;
        }
    }
    /// <summary>
    /// Arrival means the camera lies within plus or minus index 3 of the target on both x and y,
    /// with z ignored; the target is first raised by the camera's HeighForOther. For example, with
    /// a target at (4, 1), a HeighForOther of 2 and an ArrivalLen of 0.5, a camera at (4.3, 2.8)
    /// counts as arrived.
    /// </summary>
    bool CheckIfCameraArrivedM(Vector3 TargetPos)
    {
        bool state = false;
        TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther, TargetPos.z);
        Vector3 CurrPos = CameraMan.transform.position;
        if (CurrPos.x >= TargetPos.x - Values[3].ParamValue &&
            CurrPos.x <= TargetPos.x + Values[3].ParamValue &&
            CurrPos.y >= TargetPos.y - Values[3].ParamValue &&
            CurrPos.y <= TargetPos.y + Values[3].ParamValue)
        {
            state = true;
        }
        return state;
    }
    /// <summary>
    /// Dialog starts only once Explore_Movement reports ground below, so the player finishes any
    /// fall into the trigger before Elizabeth speaks. Tim's own talk prompt is disabled first so it
    /// cannot compete with the cutscene dialog.
    /// </summary>
    void AwaitingLandingM()
    {
        if (Explorer.GroundBelow)
        {
            TimObjt.GetComponent<NpcConversationScript>().enabled = false;
            TimObjt.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            Explorer.left = false;
            Explorer.right = true;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
           
            CurrState = Staters.ElizabethTalking1;
            
        }
    }
    /// <summary>
    /// Sets Interacting again only when the state differs, so the player stays held between dialogs
    /// without the field being rewritten every call.
    /// </summary>
    void KeepPlayerInteractingM()
    {
        if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }
}
