/*
 * Plays a one-time cutscene at a locked door as a chain of states that Update advances. A player
 * entering the trigger while the cutscene pref is unset starts it. Dialog stages then wait for
 * DialogScript to disable itself, and movement or fade stages wait for a position or alpha
 * threshold. Values holds both inspector settings and runtime scratch such as timers and copied
 * camera values, and Anims, Dialogs and Sound are read by fixed index. The door's
 * closing-animation callback writes both prefs and sets Finished, after which DoneM hands control
 * back and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryFirstDoorCutsceneManager : MonoBehaviour
{
    #region Variables
    #region GameObjects
    /// <summary>
    /// Once PlayerPrefs holds PrefValue under PrefName, Start hides the scene and OnTriggerEnter
    /// ignores the player.
    /// </summary>
    public PrefsBuilderScript CutscenePref;
    public GameObject PlayerS;
    /// <summary>
    /// Set in StartItM from the player that triggered the cutscene; every later state relies on it.
    /// </summary>
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
    public GameObject GrayKid;
    tk2dSprite GraySpritter;
    tk2dSpriteAnimator GrayMinator;
    public GameObject Timothy;
    tk2dSprite TimSpritter;
    tk2dSpriteAnimator TimMinator;
    public GameObject DoorObjt;
    tk2dSpriteAnimator DoorMinator;
    /// <summary>
    /// Disabled in Start so the door's own script stays off during the cutscene, and re-enabled
    /// only by DoorColsingDelgator.
    /// </summary>
    LabDoorsScr DoorScr;
    public Character_Follow CameraMan;
    public GameObject DialogObjt;
    DialogScript Dialogger;
    /// <summary>
    /// Camera target placed at the midpoint between the player and Timothy or GrayKid.
    /// </summary>
    public GameObject AnchorObjt;
    #endregion
    /// <summary>
    /// Set only by the closing-animation callback; DoneM waits for it before releasing the player.
    /// </summary>
    bool Finished;
    /// <summary>
    /// Order of play: AwaitingPlayer, AwaitingLanding, FirstTalking, AwaitingTim, TimAtWork,
    /// TimTalking, DoorOpening, TimLeaving, TimFading, GreyTalking, GreyLeaving, GreyFading,
    /// FinalTalking, Done. AwaitingPlayer has no Update case and is left only through
    /// OnTriggerEnter.
    /// </summary>
    public enum Staters
    {
        AwaitingPlayer
        ,FirstTalking
        ,AwaitingTim
        ,TimAtWork
        ,TimTalking
        ,DoorOpening
        ,TimLeaving
        ,TimFading
        ,GreyTalking
        ,GreyLeaving
        ,GreyFading
        ,FinalTalking
        ,Done
        ,AwaitingLanding
        ,DoorClosing
        
    }
    #region General

    #region Things
    
    #endregion
    #endregion
    #region Lists
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by position. Indexes 0 to 2 are timer scratch, and 3 and 4 hold the cutscene camera
    /// distance and height. Indexes 5 and 6 receive the camera's previous values, and 7 is the
    /// dialog index at which Timothy appears. Indexes 8 and 11 are Timothy's stop positions, 9 his
    /// speed and 10 the work delay. Index 12 is the fade rate, and 13 and 14 are GrayKid's stop
    /// position and speed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> Sound = new List<AudioClipsBuilder>();
    #endregion
    #region Times
    #endregion
    #region Sounds
    #endregion
    #region KeyCommands
    #endregion
    #region Scalars
    #endregion
    #region VectorsAndQuats
    #endregion
    #region Enumatorators
    public Staters CurrState;
    #endregion
    #region Booleaniacs
    #endregion
    #region Functions
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion
    #endregion
    #region OtsideClasses
    #endregion
    private void OnTriggerEnter(Collider Detektor)
    {
        // The state check stops a second entry from restarting the cutscene while it runs; the
        // pref check stops it once it has finished.
        if(CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue)
        {
            if(Detektor.gameObject.tag == "Player")
            {
                StartItM(Detektor.gameObject);
            }
        }
    }
    void StartItM(GameObject Feed)
    {
        #region PlayerStuff
        // The player is locked in Interacting and faced right; later stages re-apply this after
        // each dialog ends.
        PlayerS = Feed;
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        #endregion
        #region CameraStuff
        // The camera's current distance and height are copied into Values[5] and Values[6] before
        // Values[3] and Values[4] replace them.
        Values[5].ParamValue = CameraMan.OtherDistance;
        Values[6].ParamValue = CameraMan.HeighForOther;
        CameraMan.OtherDistance = Values[3].ParamValue;
        CameraMan.MakeHeighHolder2(Values[4].ParamValue);
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        #endregion
        CurrState = Staters.AwaitingLanding;
    }
    private void Start()
    {
        // When the cutscene has already run, GrayKid and this object are deactivated and none of
        // the component lookups happen.
        if (PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue)
        {
            CurrState = Staters.AwaitingPlayer;
            #region Get Components
            GraySpritter = GrayKid.GetComponent<tk2dSprite>();
            GrayMinator = GrayKid.GetComponent<tk2dSpriteAnimator>();
            TimSpritter = Timothy.GetComponent<tk2dSprite>();
            TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
            DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
            DoorScr = DoorObjt.GetComponent<LabDoorsScr>();
            Dialogger = DialogObjt.GetComponent<DialogScript>();
            #endregion
            #region Main Sets
            GrayMinator.Play(Anims[0].Text);
            // The door script stays disabled while the bulb shows red; it is re-enabled when the
            // closing animation ends.
            DoorScr.enabled = false;
            DoorScr.Bulb.color = DoorScr.RedColor;
            #endregion
        }
        else
        {
            GrayKid.SetActive(false);
            gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        #region StateManager
        switch (CurrState)
        {
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.AwaitingTim:
                AwaitingTimConsoleM();
                break;
            case Staters.TimAtWork:
                TimAtWorkM();
                break;
            case Staters.DoorOpening:
                DoorOpeningM();
                break;
            case Staters.TimTalking:
                TimTalkingM();
                break;
            case Staters.TimLeaving:
                AwaitingTimLeaveM();
                break;
            case Staters.TimFading:
                TimFadingM();
                break;
            case Staters.GreyTalking:
                GrayTalkingM();
                break;
            case Staters.GreyLeaving:
                GreyKidLeavingM();
                break;
            case Staters.GreyFading:
                GrayFadingM();
                break;
            case Staters.FinalTalking:
                FinalTalkingM();
                break;
            case Staters.Done:
                DoneM();
                break;
        }
        #endregion
    }
    /// <summary>
    /// Runs every frame until the door callback sets Finished, which can come after the last dialog
    /// closes. Only then is the player freed, the camera returned to the player and this component
    /// disabled, which stops Update.
    /// </summary>
    void DoneM()
    {
        #region Finishers
        if (Finished)
        {
            #region PlayerState
            if(Explorer.Over_State != Explore_Movement.Player_States.Exploring)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
            #endregion
            #region CameraState
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            #endregion
            enabled = false;
        }
        
        #endregion
    }
    /// <summary>
    /// While the last dialog is open, the door's completion callback points at DoorColsingDelgator,
    /// replacing DoorOpeningDelgate. If the dialog closes before the door clip ends, the player
    /// stays locked until DoneM sees Finished.
    /// </summary>
    void FinalTalkingM()
    {
        if (Dialogger.enabled)
        {
            DoorMinator.AnimationCompleted = DoorColsingDelgator;
        }
        else
        {
            if (!Finished)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = false;
                Explorer.right = true;
            }
            CurrState = Staters.Done;
        }
    }
    /// <summary>
    /// Stores the door's pref and the cutscene pref, so this script's Start skips the cutscene on
    /// later loads, then hands the door back to its own script.
    /// </summary>
    void DoorColsingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerPrefs.SetInt(DoorScr.DoorPref, 1);
        PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
        Finished = true;
        DoorScr.enabled = true;
    }
    /// <summary>
    /// Once GrayKid has faded, the camera returns to the player, dialog 3 opens, and the clip at
    /// Anims[5] plays on the door with the closing sound.
    /// </summary>
    void GrayFadingM()
    {
        if (SpritterFadingM(ref GraySpritter))
        {
            GrayKid.SetActive(false);
            #region PlayerFocus
            CameraMan.OtherToFollow = PlayerS;
            #endregion
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            DoorMinator.Play(Anims[5].Text);
            Explorer.Trackingtong.PlayOneShotOnSecondary(DoorScr.ClosingSound);
            CurrState = Staters.FinalTalking;
        }
    }
    /// <summary>
    /// Moves right at Values[14] units per second until local x reaches Values[13]. Example: a
    /// speed of 2 at 60 frames per second moves about 0.033 units per frame.
    /// </summary>
    void GreyKidLeavingM()
    {
        if(GrayKid.transform.localPosition.x >= Values[13].ParamValue)
        {
            GrayMinator.Play(Anims[0].Text);
            CurrState = Staters.GreyFading;
        }
        else
        {
            #region Move
            GrayKid.transform.Translate(Vector3.right * Values[14].ParamValue * Time.deltaTime);
            #endregion
        }
    }
    /// <summary>
    /// After this dialog, the camera follows GrayKid while it is unflipped and starts the clip at
    /// Anims[4].
    /// </summary>
    void GrayTalkingM()
    {
        if (!Dialogger.enabled)
        {
            #region Cameraplace
            CameraMan.OtherToFollow = GrayKid;
            #endregion
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            GraySpritter.FlipX = false;
            GrayMinator.Play(Anims[4].Text);
            CurrState = Staters.GreyLeaving;
        }
    }
    /// <summary>
    /// After Timothy fades, GrayKid is flipped, the camera anchor is centred between the player and
    /// GrayKid, and dialog 2 opens.
    /// </summary>
    void TimFadingM()
    {
        if (SpritterFadingM(ref TimSpritter))
        {
            Timothy.SetActive(false);
            GraySpritter.FlipX = true;
            #region Camera Updates
            AnchorObjt.transform.position = Vector3.Lerp
                (PlayerS.transform.position,
                GrayKid.transform.position,
                0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            #endregion
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.GreyTalking;
        }
    }
    /// <summary>
    /// Lowers alpha by Values[12] per second and returns true only on a frame where alpha is
    /// already at or below 0, so completion comes one frame after the last decrease. Example: a
    /// rate of 2 and alpha 0.05 with delta 0.05 gives -0.05, and the next call returns true.
    /// </summary>
    bool SpritterFadingM(ref tk2dSprite Spritter)
    {
        #region DownFader
        bool FlagaDone = false;
        if(Spritter.color.a <= 0)
        {
            FlagaDone = true;
        }
        else
        {
            Color Holder = Spritter.color;
            Holder.a -= Values[12].ParamValue * Time.deltaTime;
            Spritter.color = Holder;
        }

        #endregion
        return FlagaDone;
    }
    /// <summary>
    /// Reuses the walk used for the console, with the further stop position Values[11].
    /// </summary>
    void AwaitingTimLeaveM()
    {
        if (MoveTimToConsoleM(Values[11].ParamValue))
        {
            CurrState = Staters.TimFading;
        }
    }
    /// <summary>
    /// The bulb is forced green on every frame of the dialog. When the dialog closes, the camera
    /// follows Timothy and the door starts opening.
    /// </summary>
    void TimTalkingM()
    {
        if (Dialogger.enabled)
        {
            #region TurningGreen
            DoorScr.Bulb.color = DoorScr.GreenColor;
            #endregion
        }
        else
        {
            #region PlayerFocus
            CameraMan.OtherToFollow = Timothy;
            #endregion
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.DoorOpening;
        }
    }
    /// <summary>
    /// The first frame starts the clip at Anims[3] with the opening sound. Later frames, while it
    /// plays, register DoorOpeningDelgate, so the callback is set before this clip can complete.
    /// </summary>
    void DoorOpeningM()
    {
        DoorScr.Bulb.color = DoorScr.GreenColor;
        if (!DoorMinator.IsPlaying(Anims[3].Text))
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(DoorScr.OpeningSound);
            DoorMinator.Play(Anims[3].Text);
        }
        else
        {
            DoorMinator.AnimationCompleted = DoorOpeningDelgate;
        }
    }
    /// <summary>
    /// The state guard makes this callback do nothing if another door clip completes while it is
    /// still assigned.
    /// </summary>
    void DoorOpeningDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.DoorOpening)
        {
            TimMinator.Play(Anims[2].Text);
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = false;
            CurrState = Staters.TimLeaving;
        }
    }
    /// <summary>
    /// Values[2] carries the current time, and Values[0] the end time set on arrival. Example:
    /// arriving at 12.0 with Values[10] of 3 sets Values[0] to 15.0, so this branch runs on the
    /// first frame after 15.0.
    /// </summary>
    void TimAtWorkM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackingtong.MakeAnimPlay(DoorMinator, DoorScr.Anims[0].Text);
            DoorScr.Bulb.color = DoorScr.GreenColor;
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = true;
            #region Camera Updates
            AnchorObjt.transform.position = Vector3.Lerp
                (PlayerS.transform.position,
                Timothy.transform.position,
                0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            #endregion
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            Explorer.Trackingtong.PlayOneShotOnSecondary(Sound[3].Clip);
            CurrState = Staters.TimTalking;
        }
    }
    /// <summary>
    /// Once Timothy reaches Values[8], the arrival time goes into Values[2] and Values[1], the end
    /// time into Values[0] using Values[10], and Sound[0] plays.
    /// </summary>
    void AwaitingTimConsoleM()
    {
        if (MoveTimToConsoleM(Values[8].ParamValue))
        {
            #region PlayerFocus
            CameraMan.OtherToFollow = Timothy;
            #endregion
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            Explorer.Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
            CurrState = Staters.TimAtWork;
        }
    }
    /// <summary>
    /// While dialog 0 runs, Timothy appears once the dialog index reaches Values[7] rounded; for
    /// example, 2.6 rounds to 3. The first such frame only activates and animates him, and later
    /// frames replay the clip and walk him toward Values[8].
    /// </summary>
    void FirstTalkingM()
    {
        if (Dialogger.enabled)
        {
            #region SpawnTim
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[7].ParamValue))
            {
                if (!Timothy.activeInHierarchy)
                {
                    Timothy.SetActive(true);
                    TimMinator.Play(Anims[2].Text);
                }
                else
                {
                    #region AnimatorFix
                    TimMinator.Play(Anims[2].Text);
                    #endregion
                    MoveTimToConsoleM(Values[8].ParamValue);
                }
            }
            
            #endregion
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.AwaitingTim;
        }
    }
    /// <summary>
    /// Returns true once local x is at or past MoveToX; otherwise moves right at Values[9] units
    /// per second. The stop test uses local x, while the facing checks use world x. When no dialog
    /// is open, the player and GrayKid are turned toward Timothy.
    /// </summary>
    bool MoveTimToConsoleM(float MoveToX)
    {
        bool FlagaDone = false;
        #region MoveTim
        if (Timothy.transform.localPosition.x >= MoveToX)
        {
            FlagaDone = true;
        }
        else
        {
            
            Timothy.transform.Translate(Vector3.right * Values[9].ParamValue * Time.deltaTime);
            
        }
        #endregion

        #region FaceTim
        if (!Dialogger.enabled)
        {
            if (Timothy.transform.position.x < PlayerS.transform.position.x)
            {
                Explorer.left = true;
                Explorer.right = false;
            }
            else
            {
                Explorer.left = false;
                Explorer.right = true;
            }
            if(Timothy.transform.position.x < GrayKid.transform.position.x)
            {
                GraySpritter.FlipX = true;
            }
            else
            {
                GraySpritter.FlipX = false;
            }
        }
        #endregion

        return FlagaDone;
    }
    /// <summary>
    /// Waits for GroundBelow, so the first dialog starts only after the player has landed; the
    /// dialog object is moved to the player before dialog 0 opens.
    /// </summary>
    void AwaitingLandingM()
    {
        if (Explorer.GroundBelow)
        {
            GraySpritter.FlipX = true;
            #region Camera Updates
            AnchorObjt.transform.position = Vector3.Lerp
                (PlayerS.transform.position,
                GrayKid.transform.position,
                0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            DialogObjt.transform.position = PlayerS.transform.position;
            #endregion
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }
    #region SecondryFunctions

    #endregion

    
}
