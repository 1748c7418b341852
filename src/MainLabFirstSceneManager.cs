/*
 * Plays a one-time lab cutscene that a PlayerPrefs entry guards. OnEnable either turns the scene
 * off because it was already seen, or makes Timothy and Frankie non-interactive and waits for the
 * player to touch the trigger. Once the player lands, a first dialog runs with the camera on an
 * anchor between the player and Frankie. Partway through that dialog Timothy appears and walks to
 * a target x, and a second dialog follows. When that dialog closes, interaction and the camera are
 * restored and the pref is saved so the scene won't run again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainLabFirstSceneManager : MonoBehaviour {
    public PrefsBuilderScript CutscenePref;
    public GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
    public GameObject PreSceneTimothy;
    public GameObject PostSceneTimothy, Timothy;
    tk2dSprite TimSpritter;
    tk2dSpriteAnimator TimMinator;
    TheTimsAnimsScr TimAnimScr;
    NpcConversationScript TimNpcScr;
    public GameObject Frankie;
    tk2dSprite FrankieSpritter;
    tk2dSpriteAnimator FrankieMinator;
    NpcConversationScript FrankieNpcScr;
    public Character_Follow CameraMan;
    public GameObject DialogObjt;
    DialogScript Dialogger;
    public GameObject AnchorObjt;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;
    bool Finished;
    /// <summary>
    /// FinalTalking is set to 11, so Done, AwaitingLanding and DoorClosing take 12, 13 and 14.
    /// Update acts on only four states, so the rest do nothing each frame.
    /// </summary>
    public enum Staters {
        AwaitingPlayer, FirstTalking, AwaitingTim, FinalTalking = 11, Done, AwaitingLanding, DoorClosing
    }


    void OnTriggerEnter(Collider Detektor) {
        // The scene starts only while it is awaiting the player, the pref doesn't already hold its
        // target value and the collider is tagged Player.
        if(CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue && Detektor.gameObject.tag == "Player") {
            StartItM(Detektor.gameObject);
        }
    }
    void StartItM(GameObject Feed) {
        PlayerS = Feed;
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        // The camera's current distance and height are stored in Values[5] and [6] before
        // Values[3] and [4] replace them.
        Values[5].ParamValue = CameraMan.OtherDistance;
        Values[6].ParamValue = CameraMan.HeighForOther;
        CameraMan.OtherDistance = Values[3].ParamValue;
        CameraMan.MakeHeighHolder2(Values[4].ParamValue);
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        CurrState = Staters.AwaitingLanding;
    }
    void OnEnable() {
        // A matching pref means the scene was already played, so the pre-scene Timothy is hidden
        // and this object switches itself off. Otherwise Timothy's script, conversation, talk icon
        // and collider are disabled until FinalTalkingM.
        if(PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue) {
            CurrState = Staters.Done;
            PreSceneTimothy.SetActive(false);
            gameObject.SetActive(false);
        } else {
            CurrState = Staters.AwaitingPlayer;
            TimSpritter = Timothy.GetComponent<tk2dSprite>();
            TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
            TimAnimScr = Timothy.GetComponent<TheTimsAnimsScr>();
            TimAnimScr.Dialogger2 = Dialogger;
            TimAnimScr.enabled = false;
            Timothy.GetComponent<NpcConversationScript>().enabled = false;
            Timothy.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            Timothy.GetComponent<Collider>().enabled = false;
            PostSceneTimothy.SetActive(false);
            FrankieSpritter = Frankie.GetComponent<tk2dSprite>();
            FrankieMinator = Frankie.GetComponent<tk2dSpriteAnimator>();
            FrankieNpcScr = Frankie.GetComponent<NpcConversationScript>();
            FrankieNpcScr.enabled = false;
            FrankieNpcScr.TalkIcon.SetActive(false);
            // This flip is undone in AwaitingLandingM, so the two flips together leave Frankie
            // facing as before.
            FrankieSpritter.FlipX = !FrankieSpritter.FlipX;
            Dialogger = DialogObjt.GetComponent<DialogScript>();
        }
    }

    // Update is called once per frame
    void Update() {
        switch(CurrState) {
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.AwaitingTim:
                AwaitingTimM();
                break;
            case Staters.FinalTalking:
                FinalTalkingM();
                break;
        }
    }
    void FinalTalkingM() {
        // Finishes once the second dialog has disabled itself. The camera returns to the player,
        // both NPCs can be talked to again, and the pref is saved so OnEnable skips the scene
        // later.
        if(!Dialogger.enabled) {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            Timothy.GetComponent<NpcConversationScript>().enabled = true;
            Timothy.GetComponent<Collider>().enabled = true;
            FrankieNpcScr.enabled = true;
            PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
            CurrState = Staters.Done;
        }
    }
    void AwaitingTimM() {
        if(MoveTimToConsoleM(Values[7].ParamValue)) {
            TimAnimScr.enabled = true;
            TimAnimScr.Dialogger2 = Dialogger;
            // The camera anchor sits at the midpoint between Timothy and Frankie, for example at x
            // 5 when they stand at 2 and 8.
            AnchorObjt.transform.position = Vector3.Lerp(Timothy.transform.position, Frankie.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FinalTalking;
        }
    }
    void FirstTalkingM() {
        if(Dialogger.enabled) {
            // The dialog index at which Timothy appears is Values[9] rounded. On the first such
            // frame he is only activated, and on later frames he animates and walks.
            if(Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[9].ParamValue)) {
                if(!Timothy.activeInHierarchy) {
                    Timothy.SetActive(true);
                    TimMinator.Play(Anims[0].Text);
                } else {
                    TimMinator.Play(Anims[0].Text);
                    MoveTimToConsoleM(Values[7].ParamValue);
                }
            }
        } else {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CameraMan.OtherToFollow = Timothy;
            CurrState = Staters.AwaitingTim;
        }
    }
    /// <summary>
    /// Returns true only once Timothy's local x is already at or past MoveToX, so a step that
    /// crosses it returns false. Example: with a target of 3, Timothy at 2.98, Values[8] at 2 and a
    /// 0.02 s frame, he moves to 3.02 and the call returns false; the next call returns true.
    /// </summary>
    bool MoveTimToConsoleM(float MoveToX) {
        bool Finished = false;
        if(Timothy.transform.localPosition.x >= MoveToX) {
            Finished = true;
        } else {
            Timothy.transform.Translate(Vector3.right * Values[8].ParamValue * Time.deltaTime);
        }
        // While no dialog is open, the player's left and right flags are set to face Timothy based
        // on their world x.
        if(!Dialogger.enabled) {
            if(Timothy.transform.position.x < PlayerS.transform.position.x) {
                Explorer.left = true;
                Explorer.right = false;
            } else {
                Explorer.left = false;
                Explorer.right = true;
            }
        }
        return Finished;
    }
    void AwaitingLandingM() {
        if(Explorer.GroundBelow) {
            // When the player lands, the first dialog opens with the camera on the midpoint
            // between the player and Frankie.
            FrankieSpritter.FlipX = !FrankieSpritter.FlipX;
            PreSceneTimothy.SetActive(false);
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Frankie.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }
}
