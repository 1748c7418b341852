/*
 * Climbable vine that latches the player onto its left or right side and keeps them inside a box.
 * Start derives the grab positions from the vine's centre and its collider: Values[2] and [3] are
 * the left and right x, and [4] and [5] are the lowest and highest y. Each frame UberMethod finds
 * the player and drops back to Idle once the player is exploring or tossed again. It then
 * refreshes the x limits on a horizontally moving vine. Finally it either looks for a climb
 * request or, while climbed, pins the player to a side, copies the limits into Explorer.Values and
 * clamps their height. Explorer.TouchedVine holds the vine grabbed last, shared by all vines.
 */
using System.Collections.Generic;
using UnityEngine;

public class VineToClimbScript : MonoBehaviour
{
    public enum VineStates
    {
        Idle,
        Climbing
    }

    public enum VineTypes
    {
        Static,
        HorizontalMover,
        VerticalMover,
    }

    /// <summary>
    /// Set by the triggers only while the player is exploring. Cleared on exit, on release and
    /// whenever the vine returns to Idle.
    /// </summary>
    private bool PlayerHere;
    private GameObject PlayerS;
    /// <summary>
    /// Public, but refilled from the player whenever it is null.
    /// </summary>
    public Explore_Movement Explorer;
    private BoxCollider BoxerBox;

    public AudioClip ClimbSound;

    public VineStates VineState;

    /// <summary>
    /// Slots: 0 horizontal offset, 1 vertical inset, 2–5 derived limits, 6 height snapshot, 7
    /// upward drift per second, 8 left offset for a horizontal mover.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    
    [SerializeField]
    private VineTypes VineType;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                PlayerHere = true;
            }
    }

    /// <summary>
    /// Sets PlayerHere again on each physics step. This matters because NoClimbingM and the release
    /// button clear it while the player is still inside.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if (Explorer == null)
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (PlayerHere == false)
                    PlayerHere = true;
            }
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        VineState = VineStates.Idle;

        BoxerBox = GetComponent<BoxCollider>();
        // For example, a vine at x 10 with offset 0.5 gives a left grab of 9.5 and a right grab of
        // 10.5. A collider spanning y 0 to 8 with inset 1 limits height to 1..7.
        Values[2].ParamValue = transform.position.x - Values[0].ParamValue;
        Values[3].ParamValue = transform.position.x + Values[0].ParamValue;
        Values[4].ParamValue = BoxerBox.bounds.min.y + Values[1].ParamValue;
        Values[5].ParamValue = BoxerBox.bounds.max.y - Values[1].ParamValue;
        // Replaces any inspector value, so the drift rate is always 0.00915 units per second.
        Values[7].ParamValue = 0.00915f;
    }

    // Update is called once per frame
    void Update()
    {
        UberMethod();
    }

    private void UberMethod()
    {
        if (PlayerS == null)
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            // Runs before the state switch, so a player who has stopped climbing is treated as
            // Idle in the same frame.
            NoClimbingM();

            switch(VineType)
            {
                case VineTypes.Static:

                    break;

                case VineTypes.HorizontalMover:

                    // A moving vine's collider shifts, so the x limits follow its bounds every
                    // frame. VerticalMover has no case here and keeps the limits from Start.
                    Values[2].ParamValue = GetComponent<Collider>().bounds.min.x + Values[8].ParamValue;
                    Values[3].ParamValue = GetComponent<Collider>().bounds.max.x + Values[0].ParamValue;

                    break;
            }

            switch (VineState)
            {
                case VineStates.Idle:

                    ClimbDetectionM();

                    break;

                case VineStates.Climbing:

                    BeingClimbedM();

                    break;
            }
        }
    }

    private void BeingClimbedM()
    {
        PlayerPosCorr();

        // Explorer.Values 0..3 receive the left x, right x, lowest y and highest y. Each is
        // written only when it differs.
        MakeExploreVal(0, 2);
        MakeExploreVal(1, 3);
        MakeExploreVal(2, 4);
        MakeExploreVal(3, 5);

        // The jump button releases the vine. Clearing PlayerHere also skips the drift below for
        // this frame and blocks a re-grab until a trigger callback sets it again.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
        {
            PlayerHere = false;
            VineState = VineStates.Idle;
        }

        // When both Explorer checks are false and the player is still here, they are raised by
        // Values[7] × frame time; at 60 fps that is about 0.00015 units a frame.
        if (Explorer.CheckSimpleForAboveY() == false && Explorer.CheckSimpleForBelowY() == false)
        {
            Values[6].ParamValue = PlayerS.transform.position.y;

            if (PlayerHere == true)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[6].ParamValue + Values[7].ParamValue * Time.deltaTime, PlayerS.transform.position.z);
            }
        }

        // Clamped after every other move, so neither input nor drift carries the player past the
        // inset ends.
        if (PlayerS.transform.position.y < Values[4].ParamValue)
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[4].ParamValue, PlayerS.transform.position.z);
        else if (PlayerS.transform.position.y > Values[5].ParamValue)
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[5].ParamValue, PlayerS.transform.position.z);
    }

    private void PlayerPosCorr()
    {
        // Climb states ending in L hold the player on the left x and those ending in R on the
        // right x; any other state leaves x alone.
        if (Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningL 
            || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingL
            || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingL)
        {
            if (PlayerS.transform.position.x != Values[2].ParamValue)
            {
                PlayerS.transform.position = new Vector3(Values[2].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
            }
        }
        else if (Explorer.ClimbState == Explore_Movement.ClimbingStates.DowningR 
            || Explorer.ClimbState == Explore_Movement.ClimbingStates.UppingR
            || Explorer.ClimbState == Explore_Movement.ClimbingStates.IdlingR)
        {
            if (PlayerS.transform.position.x != Values[3].ParamValue)
            {
                PlayerS.transform.position = new Vector3(Values[3].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Copies one of this vine's values into the given slot of Explorer.Values.
    /// </summary>
    private void MakeExploreVal(int ExpValPos, int OwnValPos)
    {
        if (Explorer.Values[ExpValPos].ParamValue != Values[OwnValPos].ParamValue)
        {
            Explorer.Values[ExpValPos].ParamValue = Values[OwnValPos].ParamValue;
        }
    }

    private void ClimbDetectionM()
    {
        // A climb starts only while the player is inside and exploring. A player at or left of the
        // vine's x takes the left side.
        if (PlayerHere == true)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:

                    if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if (PlayerS.transform.position.x <= transform.position.x)
                        {
                            // The else makes the up check win when both are true.
                            if (Explorer.EasyCheckCompareForAboveY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL, true);
                            }
                            else if (Explorer.EasyCheckCompareForBelowY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL, true);
                            }
                        }
                        else
                        {
                            if (Explorer.EasyCheckCompareForAboveY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR, false);
                            }
                            else if (Explorer.EasyCheckCompareForBelowY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR, false);
                            }
                        }
                    }

                    break;

                case Explore_Movement.InputType.PcController:

                    if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if (PlayerS.transform.position.x <= transform.position.x)
                        {
                            if (Explorer.EasyCheckCompareForAboveY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.UppingL, true);
                            }

                            // With no else, both checks can fire. The second call then finds
                            // TouchedVine set to this vine, so it goes through only if the player
                            // is airborne and falling.
                            if (Explorer.EasyCheckCompareForBelowY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.DowningL, true);
                            }
                        }
                        else
                        {
                            if (Explorer.EasyCheckCompareForAboveY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.UppingR, false);
                            }

                            if (Explorer.EasyCheckCompareForBelowY() == true && Explorer.InWater == false)
                            {
                                MakePlayerClimb(Explore_Movement.ClimbingStates.DowningR, false);
                            }
                        }
                    }

                    break;
            }
        }
    }

    private void MakePlayerClimb(Explore_Movement.ClimbingStates MakeClimb, bool Left)
    {
        // A first or different vine is always grabbed. The vine touched last is grabbed again only
        // while the player is airborne and falling, so after a release it cannot be re-grabbed
        // from the ground.
        if (Explorer.TouchedVine == null)
        {
            ClimbDoerM(MakeClimb, Left);
        }
        else
        {
            if (Explorer.TouchedVine != gameObject)
            {
                ClimbDoerM(MakeClimb, Left);
            }
            else
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling == true)
                {
                    ClimbDoerM(MakeClimb, Left);
                }
            }
        }
    }

    private void ClimbDoerM(Explore_Movement.ClimbingStates MakeClimb, bool Left)
    {
        bool DoLeft = Left == true ? true : false;

        // Static clears CantSwitchVine and HorizontalMover sets it; VerticalMover leaves the flag
        // as it was.
        switch(VineType)
        {
            case VineTypes.Static:

                Explorer.CantSwitchVine = false;

                break;

            case VineTypes.HorizontalMover:

                Explorer.CantSwitchVine = true;

                break;
        }

        // Every player AudioSource is stopped and unlooped first, so no looping sound carries into
        // the climb.
        foreach (AudioSource i in Explorer.gameObject.GetComponents<AudioSource>())
        {
            i.Stop();
            i.loop = false;
        }

        Explorer.ClimbState = MakeClimb;
        Explorer.Over_State = Explore_Movement.Player_States.Climbing;
        Trackingtong.PlayOneShotOnSecondary(ClimbSound);

        // A grab outside the height range snaps to the nearer end; for example, grabbing at y 0.2
        // with limits 1..7 moves the player to 1.
        if (PlayerS.transform.position.y <= Values[4].ParamValue)
        {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[4].ParamValue, PlayerS.transform.position.z);
        }
        else if(PlayerS.transform.position.y >= Values[5].ParamValue)
        {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, Values[5].ParamValue, PlayerS.transform.position.z);
        }
        else
        {
            PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
        }

        // The side sets both ClimbSide and the x the player is moved to, which PlayerPosCorr then
        // keeps enforcing.
        if (Left)
        {
            if (Left == DoLeft)
            {
                Explorer.ClimbSide = Explore_Movement.ClimbingSides.Left;
                PlayerS.transform.position = new Vector3(Values[2].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
            }
        }
        else
        {
            Explorer.ClimbSide = Explore_Movement.ClimbingSides.Right;
            PlayerS.transform.position = new Vector3(Values[3].ParamValue, PlayerS.transform.position.y, PlayerS.transform.position.z);
        }

        // Recorded so MakePlayerClimb on this or any other vine can tell which vine was grabbed
        // last.
        Explorer.TouchedVine = this.gameObject;
        Trackingtong.PlayPlayerSoundM(52);
        VineState = VineStates.Climbing;
    }

    private void NoClimbingM()
    {
        // Leaving climbing by any route ends this vine's climb. PlayerHere is cleared, so
        // OnTriggerStay must set it again before another grab.
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
        {
            if(VineState != VineStates.Idle)
            {
                PlayerHere = false;
                VineState = VineStates.Idle;
            }
        }
    }
}
