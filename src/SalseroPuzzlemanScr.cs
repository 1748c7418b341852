/*
 * Runs a scripted encounter that starts when the player walks into this trigger. It locks the
 * player in the Interacting state, plays an opening dialog, makes PuzzleMan appear with a sound
 * and a flash, and plays a second dialog. It then asks DoorManager to teleport, and plays a final
 * dialog at the destination before releasing the player. CurrState advances one step at a time and
 * each step is polled in Update, waiting either for DialogScript to be found disabled again or for
 * a tk2d AnimationCompleted callback. Dialogs are read at indexes 0, 1 and 2, PuzzleAnims at 0 and
 * Sounds at 1, so those lists must be at least that long.
 */
using System.Collections.Generic;
using UnityEngine;

public class SalseroPuzzlemanScr : MonoBehaviour {

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject AnchorObjt;
    public SalserissimoManagerScr Manager;
    public SalserisimoEnterDoorScr DoorManager;
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<StringsBuilder> PuzzleAnims = new List<StringsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public GameObject PuzzleMan;
    tk2dSprite PuzzleSpritter;
    tk2dSpriteAnimator PuzzleMinator;
    GameObject PlayerS;
    Explore_Movement Explorer;
    DialogScript Dialogger;
    public ManagerStates CurrState;
    public enum ManagerStates { AwaitingPlayer, Appearing, Talking, Snapping, Transitioning, FinalTalking, Disappearing, FirstTalking };

    void OnTriggerEnter(Collider Detektor) {

        // Only the first entry counts: once CurrState leaves AwaitingPlayer, later trigger hits
        // are ignored.
        if(Detektor.gameObject.tag == "Player" && CurrState == ManagerStates.AwaitingPlayer) {

            PlayerS = Detektor.gameObject;

            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            // Enabling DialogScript with a dialog set starts it, and the state methods take it
            // being disabled again as the end of that dialog.
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;

            CurrState = ManagerStates.FirstTalking;
        }
    }

    void Start() {

        Dialogger = GetComponent<DialogScript>();
        PuzzleSpritter = PuzzleMan.GetComponent<tk2dSprite>();
        PuzzleMinator = PuzzleMan.GetComponent<tk2dSpriteAnimator>();
        
    }

    // Update is called once per frame
    void Update () {

        UberM();
	}

    void UberM() {

        switch (CurrState) {

            // Every state up to Transitioning re-asserts Interacting each frame so the player
            // can't move mid-scene. FinalTalking does not, because it hands control back.
            case ManagerStates.FirstTalking: Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting); FirstTalkingM(); break;

            case ManagerStates.Appearing: Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting); AppearingM(); break;

            case ManagerStates.Talking: Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting); TalkingM(); break;

            case ManagerStates.Snapping: Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting); SnappingM(); break;

            case ManagerStates.Transitioning: Trackingtong.KeepExplorerInState(Explorer, Explore_Movement.Player_States.Interacting); TransitioningM(); break;

            case ManagerStates.FinalTalking: FinalTalkM(); break;
        }
    }

    void FinalTalkM() {

        if (!Dialogger.enabled) {

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            // Deactivating the whole object stops Update polling, so the encounter plays only
            // once.
            gameObject.SetActive(false);
        }
    }

    void TransitioningM() {

        if(DoorManager.CurrState == SalserisimoEnterDoorScr.TeleporterStates.FadingOut) {

            if (PuzzleMan.activeInHierarchy) {

                // Disabling the collider keeps the trigger from firing again once the character is
                // gone.
                GetComponent<Collider>().enabled = false;

                PuzzleMan.SetActive(false);
            }
        }

        else if(DoorManager.CurrState == SalserisimoEnterDoorScr.TeleporterStates.Idling) {
            
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            // Moves this object, which carries the DialogScript, to the player's post-teleport
            // position.
            transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);

            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;

            CurrState = ManagerStates.FinalTalking;
        }
    }

    void SnappingM() {

        PuzzleMinator.AnimationCompleted = PuzzleSnappingDelgator;
    }

    void PuzzleSnappingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {

        Trackingtong.MakeFollowOther(PlayerS);
        DoorManager.MakeTeleportation2();

        CurrState = ManagerStates.Transitioning;
    }

    void TalkingM() {

        if (!Dialogger.enabled) {

            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            
            DoorManager.MakeTeleportation2();

            CurrState = ManagerStates.Transitioning;
        }
    }

    void FirstTalkingM() {

        if (!Dialogger.enabled) {

            // The anchor sits halfway between PuzzleMan and the player and is then passed to
            // MakeFollowOther. For example, PuzzleMan at x 4 and the player at x 0 give an anchor
            // at x 2.
            AnchorObjt.transform.position = Vector3.Lerp(PuzzleMan.transform.position, PlayerS.transform.position, 0.5f);
            Trackingtong.MakeFollowOther(AnchorObjt);

            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            PuzzleMan.SetActive(true);

            Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
            Trackingtong.MakeWhiteFlash();
            CurrState = ManagerStates.Appearing;
        }
    }

    void AppearingM() {

        // Turns off the manager's countdown while the character appears. The check avoids writing
        // enabled on every frame.
        if (Manager.GetComponent<SalserissimoCountdownScr>().enabled){

            Manager.GetComponent<SalserissimoCountdownScr>().enabled = false;
        }

        // Assigning with = replaces any handler rather than adding one, so reassigning the same
        // method each frame still leaves one handler. The state moves on only when PuzzleMan's
        // animation finishes.
        PuzzleMinator.AnimationCompleted = AppearingPuzzleManDelgator;

    }

    void AppearingPuzzleManDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {

        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        Trackingtong.MakeAnimPlay(PuzzleMinator, PuzzleAnims[0].Text);

        Dialogger.Dialogs = Dialogs[1].Dialogs;
        Dialogger.enabled = true;

        CurrState = ManagerStates.Talking;
    }
}
