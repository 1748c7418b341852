/*
 * Runs a pair of hinged trap doors. Start begins a timed close that turns gravity off and hands
 * the doors to their hinge springs. After that, each frame the player is inside the trigger the
 * action icon shows, and an accepted interaction pauses the player and lets both doors fall under
 * gravity. A night-time preference makes the doors inert and keeps the icon hidden. A separate
 * coroutine can step both doors through stored poses over ResetTimer seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalsTrapDorrsManager : MonoBehaviour
{
    public List<Vector3> PosDoorL = new List<Vector3>();
    List<Vector3> RotsDoorL = new List<Vector3>();
    public List<Vector3> PosDoorR = new List<Vector3>();
    List<Vector3> RotsDoorR = new List<Vector3>();
    public Vector3 FinalPosL;
    public Vector3 FinalPosR;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int PosAmount;
    int PosCounter;
    public AudioClip DoorsClosingSound, DoorsOpeningSound;
    public float WaitTimer, ResetTimer;
    public GameObject LeftDoor, RightDoor;
    GameObject PlayerS;
    bool PlayerHere;
    bool Inactive;
    public GameObject ActionSprite;
    /// <summary>
    /// Presence registers only after PlayerFinderMethod has cached PlayerS; before that the
    /// comparison fails.
    /// </summary>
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
        StartCoroutine(StartToReset());
        // Night mode blocks only the icon and the interaction; the close coroutine started above
        // still runs.
        if(PlayerPrefs.GetInt("CastleNightTimeOn") == 1)
        {
            Inactive = true;
        }
    }
    void Update()
    {
        PlayerFinderMethod();
    }
    /// <summary>
    /// Places both doors at pose PosCounter, waits ResetTimer divided by the number of poses, then
    /// starts a fresh run for the next pose. When all poses are used, the doors end at FinalPosL
    /// and FinalPosR. For example, ResetTimer 2 with four poses steps every 0.5 seconds. PosDoorR,
    /// RotsDoorL and RotsDoorR need at least as many entries as PosDoorL, and PosCounter must start
    /// at a valid index.
    /// </summary>
    IEnumerator ResetterTimer()
    {
        LeftDoor.transform.position = PosDoorL[PosCounter];
        RightDoor.transform.position = PosDoorR[PosCounter];
        LeftDoor.transform.rotation = Quaternion.Euler(RotsDoorL[PosCounter]);
        RightDoor.transform.rotation = Quaternion.Euler(RotsDoorR[PosCounter]);
        yield return new WaitForSeconds(ResetTimer / PosDoorL.Count);
        PosCounter++;
        if (PosCounter < PosDoorL.Count)
        {
            StartCoroutine(ResetterTimer());
        }
        else
        {
            LeftDoor.transform.position = FinalPosL;
            RightDoor.transform.position = FinalPosR;
        }
    }
    IEnumerator StartToReset()
    {
        PosCounter = 0;
        yield return new WaitForSeconds(WaitTimer);
        // Turns gravity off and the hinge springs on to hold the doors; DropDownPlayer reverses
        // both to release them.
        LeftDoor.GetComponent<Rigidbody>().useGravity = false;
        RightDoor.GetComponent<Rigidbody>().useGravity = false;
        LeftDoor.GetComponent<HingeJoint>().useSpring = true;
        RightDoor.GetComponent<HingeJoint>().useSpring = true;
        Trackingtong.Testtem(GetComponent<AudioSource>(), DoorsClosingSound);
    }
    void DropDownPlayer(bool Checker, Explore_Movement Inputter)
    {
        if (Checker)
        {
            // On every frame the player is inside and the interaction check passes, the player is
            // paused and the doors are released.
            if (Trackingtong.CheckIfCanInteract(Inputter))
            {
                PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Paused;
                LeftDoor.GetComponent<HingeJoint>().useSpring = false;
                RightDoor.GetComponent<HingeJoint>().useSpring = false;
                LeftDoor.GetComponent<Rigidbody>().useGravity = true;
                RightDoor.GetComponent<Rigidbody>().useGravity = true;
                Trackingtong.Testtem(GetComponent<AudioSource>(), DoorsOpeningSound);
            }
        }
    }
    public void PlayerFinderMethod()
    {
        if (PlayerS == null)
        {
            // The player is found by the name Unity gives an instantiated clone; the search
            // repeats each frame until it succeeds.
            PlayerS = GameObject.Find("Main Character(Clone)");
        }
        if (PlayerS != null)
        {
            if (Inactive)
            {
                ActionIconEnabler(ActionSprite, false);
            }
            else
            {
                ActionIconEnabler(ActionSprite, PlayerHere);
                DropDownPlayer(PlayerHere, PlayerS.GetComponent<Explore_Movement>());
            }
        }
    }
    /// <summary>
    /// SetActive is called only when the icon's state differs, so repeated per-frame calls do
    /// nothing.
    /// </summary>
    public void ActionIconEnabler(GameObject Icon, bool Activest)
    {
        bool val = true;
        if (Activest)
        {
            if (Activest == val && !Icon.activeInHierarchy)
            {
                Icon.SetActive(true);
            }
        }
        else
        {
            if (Icon.activeInHierarchy)
            {
                Icon.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Chooses the action sprite from the player's input type and sets it only when it differs;
    /// other input types leave the icon unchanged.
    /// </summary>
    public void ActionIconChangerMethod(Explore_Movement PlayerInputter, tk2dSprite TargetIcon)
    {
        switch (PlayerInputter.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (TargetIcon.CurrentSprite.name != "Action button Enter")
                {
                    TargetIcon.SetSprite("Action button Enter");
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (TargetIcon.CurrentSprite.name != "Action Button")
                {
                    TargetIcon.SetSprite("Action Button");
                }
                break;
            default:
                break;
        }
    }
}
