using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pans the camera for the dungeon door cutscene using Values[0] as one running deadline that each
/// state compares with Time.time. Start aims the camera at the player and sets the first wait.
/// AwaitingAtDoorM switches the camera to GrayKid. MovingToM then sets the hold time. When the hold
/// at GrayKid ends, it saves the cutscene flag, sets the door to Fading and disables itself.
/// </summary>
public class TreeDungeonDoorCutsceneManager : MonoBehaviour
{
    GameObject PlayerS;
    Explore_Movement Explorer;

    /// <summary>
    /// Values[0] is overwritten in Start, so its inspector value is ignored; indices up to 4 must
    /// exist for the path from the door to GrayKid.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //Values[0]; Timer
    //Values[1]; Timer2:Timer1
    //Values[2]; Timer2-1
    //Values[3]; Timer3
    //Values[4]; Timer3-2
    //Values[5]; Timer4
    //Values[6]; Timer4-3

    public PrefsBuilderScript CutscenePref;
    public DungeonDoorManager DoorScr;
    public GameObject GrayKid;
    public GameObject CameraAnchorObjt;


    public Character_Follow CameraMan;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters { AwaitingAtDoor, MovingToKid, HoldingAtKid, MovingToPlayer, HoldingAtPlayer }
    public Staters CurrState;







    void Start()
    {
        PlayerS = Trackingtong.PlayerFindingMethod3();
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        Trackingtong.MakeFollowOther(PlayerS);

        // For example, with Values[2]=1, Values[3]=2 and Values[4]=3, starting at time 0, the
        // camera moves to GrayKid at 1, the hold starts at 3 and the door fades at 6.
        Values[0].ParamValue = Time.time + Values[2].ParamValue;

        CurrState = Staters.AwaitingAtDoor;
    }


    void Update()
    {
        UberM();
    }



    #region FSM

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwaitingAtDoor:
                AwaitingAtDoorM();
                break;
            case Staters.MovingToKid:
                MovingToM(Staters.HoldingAtKid, Values[4].ParamValue);
                break;
            case Staters.HoldingAtKid:
                HoldingAtKidM();
                break;
            case Staters.MovingToPlayer:
                MovingToM(Staters.HoldingAtPlayer, Values[6].ParamValue);
                break;
            case Staters.HoldingAtPlayer:
                HoldingAtPlayerM();
                break;
            default:
                break;
        }
    }


    private void HoldingAtPlayerM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            Trackingtong.MakeFollowPlayer();
            PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
            DoorScr.CurrState = DungeonDoorManager.Staters.Fading;
            // Disabling stops Update, so no state runs again and the flag and door state are set
            // only once.
            enabled = false;
        }
    }


    private void HoldingAtKidM()
    {
        // The camera is left following GrayKid here, because only HoldingAtPlayerM calls
        // MakeFollowPlayer.
        if (Time.time > Values[0].ParamValue)
        {
            PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
            DoorScr.CurrState = DungeonDoorManager.Staters.Fading;
            enabled = false;
        }
    }



    /// <summary>
    /// Each move waits out the current deadline, then sets the next one from NextTime before
    /// switching state.
    /// </summary>
    private void MovingToM(Staters ToState, float NextTime)
    {
        if(Time.time > Values[0].ParamValue)
        {
            Values[0].ParamValue = Time.time + NextTime;
            CurrState = ToState;
        }
    }


    private void AwaitingAtDoorM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            Trackingtong.MakeFollowOther(GrayKid);
            Values[0].ParamValue = Time.time + Values[3].ParamValue;

            CurrState = Staters.MovingToKid;
        }
    }
    #endregion FSM
}
