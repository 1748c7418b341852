/*
 * Runs the intro before the puzzle fight. It waits for the player, then watches the FirstTalker
 * dialogue. When that dialogue turns on, it sets the player's status to normal. While it runs, the
 * player's own dialogue component stays off. Once it turns off, the camera is pointed at an anchor
 * placed halfway between the player and PuzzleMan.
 */
using UnityEngine;

public class PuzzleManKidnapperStartScr : MonoBehaviour
{
    public GameObject AnchorObjt;
    public GameObject PuzzleMan;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public DialogScript FirstTalker;
    Character_Follow CameraMan;
    public enum Staters
    {
        AwaitingPlayer,
        FirstTalking,
        PuzzleTakeOver
    }
    public Staters CurrState;

    void Start()
    {
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.AwaitingPlayer;
    }
    void Update()
    {
        // Nothing else runs until both the player object and its Explore_Movement are found. Each
        // lookup takes its own frame.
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
            return;
        }

        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                AwaitingPlayerM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.PuzzleTakeOver:
                PuzzleTakeOverM();
                break;
        }
    }

    private void PuzzleTakeOverM()
    {
        // Runs every frame in PuzzleTakeOver, so if anything else moves the camera away, it is
        // pointed back at the anchor on the next frame.
        CameraMan.OtherToFollow = AnchorObjt;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
    }

    private void FirstTalkingM()
    {
        if (FirstTalker.enabled == false)
        {
            // The anchor sits halfway between the two. A player at (0,0,0) and PuzzleMan at
            // (4,0,2) put it at (2,0,1).
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            CurrState = Staters.PuzzleTakeOver;
        }
        else
        {
            if (PlayerS != null && PlayerS.GetComponent<DialogScript>())
            {
                if (PlayerS.GetComponent<DialogScript>().enabled == true)
                {
                    // Keeps the player's own dialogue turned off for as long as the intro dialogue
                    // runs.
                    PlayerS.GetComponent<DialogScript>().enabled = false;
                }
            }

        }
    }

    private void AwaitingPlayerM()
    {
        if (FirstTalker.enabled == true)
        {
            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
            CurrState = Staters.FirstTalking;
        }
    }
}
