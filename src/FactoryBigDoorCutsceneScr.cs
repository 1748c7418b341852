/*
 * Runs a scripted cutscene as a state machine polled from Update: after the player lands a door
 * opens and a dialog plays, Timothy walks off and fades, the grey kid walks off and fades, a
 * second dialog plays while the door animates, and control returns to the player. OnEnable must
 * run first, since it caches the components every step uses and puts the player into Interacting.
 * A dialog counts as finished when the DialogScript component is disabled, and door clips report
 * back through the animator's AnimationCompleted callback. Anims, Values, Dialogs and Sounds are
 * read by fixed index.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryBigDoorCutsceneScr : MonoBehaviour
{
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    
    public GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;
    public GameObject GrayKid;
    private tk2dSprite GraySpritter;
    private tk2dSpriteAnimator GrayMinator;
    public GameObject Timothy;
    private tk2dSprite TimSpritter;
    private tk2dSpriteAnimator TimMinator;
    private TheTimsAnimsScr TimAnimScr;
    public GameObject DoorObjt;
    private tk2dSpriteAnimator DoorMinator;
    private LabDoorsScr DoorScr;
    public Character_Follow CameraMan;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public GameObject AnchorObjt;
    /// <summary>
    /// Set only by the door callback DoorColsingDelgator; DoneM waits for it before releasing the
    /// player.
    /// </summary>
    private bool Finished;

    public enum Staters
    {
        AwaitingPlayer,
        FirstTalking,
        AwaitingTim,
        TimAtWork,
        TimTalking,
        DoorOpening,
        TimLeaving,
        TimFading,
        GreyTalking,
        GreyLeaving,
        GreyFading,
        FinalTalking,
        Done,
        AwaitingLanding,
        DoorClosing,
    }
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    void OnEnable()
    {
        PlayerS = Trackingtong.PlayerFindingMethod3();
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        // left and right are always set as an opposite pair in this class.
        Explorer.left = true;
        Explorer.right = false;
        Dialogger = DialogObjt.GetComponent<DialogScript>();


        CurrState = Staters.AwaitingLanding;



        GraySpritter = GrayKid.GetComponent<tk2dSprite>();
        GrayMinator = GrayKid.GetComponent<tk2dSpriteAnimator>();
        // Both NPCs have their conversation script, talk icon and collider switched off here, and
        // nothing in this class switches them back on.
        GrayKid.GetComponent<NpcConversationScript>().enabled = false;
        GrayKid.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        GrayKid.GetComponent<Collider>().enabled = false;


        TimSpritter = Timothy.GetComponent<tk2dSprite>();
        TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
        TimAnimScr = Timothy.GetComponent<TheTimsAnimsScr>();
        TimAnimScr.Dialogger2 = Dialogger;
        TimMinator.Play(TimAnimScr.Anims[1].Text);
        Timothy.GetComponent<NpcConversationScript>().enabled = false;
        Timothy.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        Timothy.GetComponent<Collider>().enabled = false;


        DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
        DoorScr = DoorObjt.GetComponent<LabDoorsScr>();
        // The door's own script stays off until DoorColsingDelgator turns it back on.
        DoorScr.enabled = false;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.DoorOpening:
                DoorOpeningM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.TimLeaving:
                AwaitingTimLeaveM();
                break;
            case Staters.TimFading:
                TimFadingM();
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
            default:
                break;
        }
    }

    private void DoneM()
    {
        // Because Finished comes from the door clip callback, the player stays Interacting until
        // that clip completes after the final dialog.
        if (Finished)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            // Disabling the component stops Update, ending the cutscene.
            enabled = false;
        }
    }

    private void FinalTalkingM()
    {
        if (Dialogger.enabled)
        {
            // While the dialog runs, the callback is reassigned every frame, replacing
            // DoorOpeningDelgate; once it fires and re-enables DoorScr, reassignment stops.
            if (DoorScr.enabled == false)
            {
                DoorMinator.AnimationCompleted = DoorColsingDelgator;
            }
        }
        else
        {
            // Until the door callback has fired, the player is held in Interacting with right set
            // before moving to Done.
            if (Finished == false)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = false;
                Explorer.right = true;

            }
            CurrState = Staters.Done;

        }
    }

    private void DoorColsingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Finished = true;
        DoorScr.enabled = true;
    }

    private void GrayFadingM()
    {
        // On the frame the grey kid is fully transparent it is deactivated, the camera returns to
        // the player, Dialogs[1] starts and the door plays Anims[1] with Sounds[1].
        if (SpritterFadingM(ref GraySpritter))
        {
            GrayKid.SetActive(false);
            CameraMan.OtherToFollow = PlayerS;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            DoorMinator.Play(Anims[1].Text);
            Trackingtong.PlayOneShotOnSpecific(DoorObjt.GetComponent<AudioSource>(), Sounds[1].Clip);
            CurrState = Staters.FinalTalking;
        }
    }

    private void GreyKidLeavingM()
    {
        // Walks the grey kid along local -x at Values[7] units per second until its local x
        // reaches Values[6], then plays Anims[3] and starts fading.
        if (GrayKid.transform.localPosition.x <= Values[6].ParamValue)
        {
            GrayMinator.Play(Anims[3].Text);
            CurrState = Staters.GreyFading;
        }
        else
        {
            Trackingtong.MakeAnimPlay(GrayMinator, Anims[4].Text);
            GrayKid.transform.Translate(-Vector3.right * Values[7].ParamValue * Time.deltaTime);
        }
    }

    private void GrayTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.OtherToFollow = GrayKid;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            GraySpritter.FlipX = false;
            GrayMinator.Play(Anims[4].Text);
            CurrState = Staters.GreyLeaving;
        }
    }

    private void TimFadingM()
    {
        if (SpritterFadingM(ref TimSpritter))
        {
            Timothy.SetActive(false);
            // Tim's fade hands straight to GreyLeaving, with the camera switched to the grey kid
            // first.
            GraySpritter.FlipX = true;
            CameraMan.OtherToFollow = GrayKid;
            CurrState = Staters.GreyLeaving;
        }
    }

    private bool SpritterFadingM(ref tk2dSprite Spritter)
    {
        // This local Finished is separate from the field of the same name.
        bool Finished = false;
        if (Spritter.color.a <= 0)
        {
            Finished = true;
        }
        else
        {
            Color opacity = Spritter.color;
            // Alpha drops by Values[3] per second: at 0.5 a sprite at alpha 1 reaches 0 after
            // about 2 seconds, and true is returned on the next call, when alpha is already at or
            // below 0.
            opacity.a -= Values[3].ParamValue * Time.deltaTime;
            Spritter.color = opacity;
        }

        return Finished;
    }

    private void AwaitingTimLeaveM()
    {
        // Tim walks right until his local x reaches Values[4].
        if (MoveTimToConsoleM(Values[4].ParamValue))
        {
            CurrState = Staters.TimFading;
        }
    }

    private void TimTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.OtherToFollow = Timothy;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;

            DoorMinator.Play(Anims[3].Text);

            CurrState = Staters.DoorOpening;
        }
    }

    private void DoorOpeningM()
    {
        // The handler is assigned every frame while in DoorOpening and acts only when a clip
        // completes; its own state check keeps it inert once the state has moved on while it is
        // still attached.
        DoorMinator.AnimationCompleted = DoorOpeningDelgate;
    }

    private void DoorOpeningDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.DoorOpening)
        {
            // The camera anchor is the midpoint of Timothy and the grey kid: with x at 2 and 6 it
            // sits at x 4.
            AnchorObjt.transform.position = Vector3.Lerp(Timothy.transform.position, GrayKid.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            // The dialog object is moved to the player before the first dialog, Dialogs[0], is
            // started.
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }

    private void TimAtWorkM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = true;
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Timothy.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.TimTalking;
        }
    }

    private void AwaitingTimConsoleM()
    {
        if (MoveTimToConsoleM(Values[8].ParamValue))
        {
            CameraMan.OtherToFollow = Timothy;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            CurrState = Staters.TimAtWork;
        }
    }

    private void FirstTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // Tim's own animation script is turned off before Anims[2] plays on his animator.
            Timothy.GetComponent<TheTimsAnimsScr>().enabled = false;
            TimMinator.Play(Anims[2].Text);
            CameraMan.OtherToFollow = Timothy;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            CurrState = Staters.TimLeaving;
        }
        else
        {
            // While the first dialog runs, Timothy is activated once the dialog index reaches
            // Values[7] rounded to the nearest integer, e.g. 2.6 gives index 3.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[7].ParamValue))
            {
                if (Timothy.activeInHierarchy == false)
                {
                    Timothy.SetActive(true);
                }
            }
        }
    }

    private bool MoveTimToConsoleM(float MoveToX)
    {
        bool Finished = false;
        // Translate moves along Timothy's local +x at Values[5] units per second; the target is
        // compared with localPosition, not world position.
        if (Timothy.transform.localPosition.x >= MoveToX)
        {
            Finished = true;
        }
        else
        {
            Timothy.transform.Translate(Vector3.right * Values[5].ParamValue * Time.deltaTime);
        }


        // Only while no dialog is open, the player's left/right pair and the grey kid's FlipX
        // follow which side Timothy is on, compared in world x.
        if (Dialogger.enabled == false)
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

            if (Timothy.transform.position.x < GrayKid.transform.position.x)
            {
                GraySpritter.FlipX = true;
            }
            else
            {
                GraySpritter.FlipX = false;
            }
        }

        return Finished;
    }

    private void AwaitingLandingM()
    {
        // Starts the sequence once Explore_Movement reports ground below the player: the door
        // plays Anims[0] with Sounds[0] and the state jumps to DoorOpening.
        if (Explorer.GroundBelow == true)
        {
            DoorScr.enabled = false;
            DoorMinator.Play(Anims[0].Text);
            Trackingtong.PlayOneShotOnSpecific(DoorObjt.GetComponent<AudioSource>(), Sounds[0].Clip);
            CurrState = Staters.DoorOpening;
        }
    }
}
