/*
 * Lets the player start the big elevator after the tree switches are done. Update first finds the
 * player and their Explore_Movement, then runs the state machine. Inactive waits for the switch
 * manager to reach Done. AwaitingPlayer shows the action icon while the trigger reports the player
 * inside. On interact, it enables the elevator's platform scripts, points the camera at the player
 * and locks them into Interacting. The trigger callbacks only write PlayerHere, which
 * AwaitingPlayerM reads.
 */
using UnityEngine;

public class TreeBigElevatorStarterScr : MonoBehaviour
{
    public GameObject ActionIcon;
    public TreeSwitchesEventManagerScr SwitcherScr;

    GameObject PlayerS;
    Explore_Movement Explorer;
    bool PlayerHere;

    public GameObject BigElev;
    PlatformScript PlatScr;
    MovingPlatformScript MovingPlatScr;

    Character_Follow CameraMan;


    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters { Inactive, AwaitingPlayer, Active, Done }
    public Staters CurrState;




    #region TRIGGER AREAS
    private void OnTriggerEnter(Collider Detektor)
    {
        // Entry is recorded only while awaiting, so a player already inside the trigger when this
        // state begins counts as absent until they leave and re-enter.
        if (CurrState == Staters.AwaitingPlayer)
        {
            if (Detektor.gameObject == PlayerS)
            {
                PlayerHere = true;
            }
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (CurrState == Staters.AwaitingPlayer)
        {
            if (Detektor.gameObject == PlayerS)
            {
                PlayerHere = false;
            }
        }
    }
    #endregion TRIGGER AREAS







    void Start()
    {
        // BigElev must carry both components; TreeBigElevatorStopperScr turns the same two off at
        // the top.
        PlatScr = BigElev.GetComponent<PlatformScript>();
        MovingPlatScr = BigElev.GetComponent<MovingPlatformScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        CurrState = Staters.Inactive;
    }

    void Update()
    {
        // Finding the player takes two frames, first filling PlayerS by ref and then reading its
        // component, and the state machine waits until both exist.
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
            switch (CurrState)
            {
                case Staters.Inactive:
                    InactiveM();
                    break;
                case Staters.AwaitingPlayer:
                    AwaitingPlayerM();
                    break;
                case Staters.Active:
                    // ded
                    break;
                case Staters.Done:
                    // ded
                    break;
                default:
                    break;
            }
        }
    }



    #region FSM

    void AwaitingPlayerM()
    {
        // The icon is shown every frame for exactly as long as PlayerHere is true.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            Trackingtong.ActionIconEnabler(ActionIcon, false);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // These two lines start the lift; the stopper reverses both once the top height is
            // reached.
            PlatScr.enabled = true;
            MovingPlatScr.Active = true;

            CameraMan.OtherToFollow = PlayerS;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            // Jumps straight to Done, after which Update does nothing more for this object.
            CurrState = Staters.Done;
        }
    }

    void InactiveM()
    {
        if (SwitcherScr.CurrState == TreeSwitchesEventManagerScr.Staters.Done)
        {
            CurrState = Staters.AwaitingPlayer;
        }
        else
        {
            // Keeps the icon hidden while the switches are unfinished.
            Trackingtong.ActionIconEnabler(ActionIcon, false);
        }
    }

    #endregion FSM
}
