/*
 * Scripted scene in which the helper fetches a board from a billboard and the player rides off on
 * it. The trigger locks the player facing left. Update then steps through Staters: wait for
 * landing, first dialog, a cutscene copy of the helper flying to the billboard and back, second
 * dialog, and finally the player set lava-boarding to the left. Each talking state ends once
 * DialogScript is found disabled. LeavingPlayer has no handler and the trigger reacts only in
 * AwaitingPlayer, so the scene plays once per load.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class VolcanoBillboardCutsceneScr : MonoBehaviour
{
    public enum Staters
    {
        AwaitingPlayer,
        AwaitingLanding,
        FirstTalking,
        HandyRetrievingBoard,
        HandyGoingToPlayer,
        SecondTalking,
        LeavingPlayer
    }

    GameObject PlayerS;
    Explore_Movement Explorer;

    public GameObject CutsceneHandy;
    public GameObject HandyBoardObjt;

    public GameObject BillboardObjt;
    tk2dSprite BillSpritter;

    public GameObject BillboardObjt2;
    tk2dSprite BillSpritter2;
    public string BillBoardPickedSprite;

    public GameObject DialogObjt;
    DialogScript Dialogger;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Staters CurrState;

    PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        if(CurrState == Staters.AwaitingPlayer)
        {
            // Only the first player contact while waiting starts the scene.
            if(Detektor.gameObject.tag == "Player")
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = true;
                Explorer.right = false;

                CurrState = Staters.AwaitingLanding;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        BillSpritter = BillboardObjt.GetComponent<tk2dSprite>();
        BillSpritter2 = BillboardObjt2.GetComponent<tk2dSprite>();

        Dialogger = DialogObjt.GetComponent<DialogScript>();

        CurrState = Staters.AwaitingPlayer;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.AwaitingLanding:

                AwaitingLandingM();

                break;

            case Staters.FirstTalking:

                FirstTalkingM();

                break;

            case Staters.HandyRetrievingBoard:

                RetrievingBoardM();

                break;

            case Staters.HandyGoingToPlayer:

                GoingToPlayerM();

                break;

            case Staters.SecondTalking:

                SecondTalkingM();

                break;
        }
    }

    private void SecondTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.SkateDirection = Explore_Movement.SkatingDirections.GoingLeft;
            // Ends the scene by sending the player off lava-boarding to the left.
            Explorer.Over_State = Explore_Movement.Player_States.LavaBoarding;
            CurrState = Staters.LeavingPlayer;
        }
    }

    private void GoingToPlayerM()
    {
        if(MoveHandyToM(PlayerS))
        {
            CutsceneHandy.SetActive(false);
            HandyBoardObjt.SetActive(false);
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            // Hides the helper and carried board, then puts the player in state Other with
            // animation 40 before the second dialog.
            Explorer.GetComponent<tk2dSpriteAnimator>().Play(Explorer.Anims[40].Text);

            Dialogger.Dialogs = Dialogs.ElementAt(1).Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.SecondTalking;
        }
    }

    private void RetrievingBoardM()
    {
        if(MoveHandyToM(BillboardObjt))
        {
            // Both billboard sprites switch to the picked sprite when the helper arrives.
            BillSpritter.SetSprite(BillBoardPickedSprite);
            BillSpritter2.SetSprite(BillBoardPickedSprite);
            CutsceneHandy.GetComponent<tk2dSprite>().FlipX = false;

            HandyBoardObjt.SetActive(true);

            CurrState = Staters.HandyGoingToPlayer;
        }
    }

    private bool MoveHandyToM(GameObject ToMove)
    {
        bool ItStoppedIt = false;

        Vector3 Dest = ToMove.transform.position;
        Vector3 Init = CutsceneHandy.transform.position;

        // Moves along the helper's own local axes at Values[0] per second; for example, speed 4 at
        // 0.02 s a frame steps 0.08.
        CutsceneHandy.transform.Translate((Dest - Init).normalized * Values[0].ParamValue * Time.deltaTime);

        // Distance is measured from the position before this frame's move and ignores z. Arrival
        // needs some frame to start within Values[1] of the target.
        if(Vector2.Distance(new Vector2(Dest.x,Dest.y), new Vector2(Init.x,Init.y)) <= Values[1].ParamValue)
        {
            ItStoppedIt = true;
        }

        return ItStoppedIt;
    }

    private void FirstTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            // The cutscene copy starts where the live helper is; the live helper is then turned
            // off, so only one is seen.
            CutsceneHandy.transform.position = Trackington.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.transform.position;

            Trackington.DeactivateHandyM();

            CutsceneHandy.SetActive(true);

            CurrState = Staters.HandyRetrievingBoard;
        }
    }

    private void AwaitingLandingM()
    {
        // The first dialog waits for ground, so it never starts mid-fall.
        if(Explorer.GroundBelow)
        {
            Dialogger.Dialogs = Dialogs.ElementAt(0).Dialogs;
            Dialogger.enabled = true;

            CurrState = Staters.FirstTalking;
        }
    }
}
