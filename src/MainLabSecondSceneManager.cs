/*
 * Runs a one-time lab cutscene as a state machine keyed on CurrState. A trigger starts it, Update
 * calls one handler per state each frame, and each handler waits on a condition before setting up
 * the next step and advancing CurrState. The conditions are a landing, a dialog closing, a fade
 * limit, a timer, or all monitors reaching a state. Dialog steps hand a list from Dialogs to the
 * shared DialogScript and wait for it to disable itself, and OnGUI draws the fade overlay in the
 * fade states. Completion is stored in PlayerPrefs, and Start uses it to show either the cutscene
 * cast or the post-scene cast.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using Random = UnityEngine.Random;

using System.Linq;

public class MainLabSecondSceneManager : MonoBehaviour
{
    /// <summary>
    /// The explicit numbers are not in playback order. Update and the handlers compare by name, so
    /// the sequence comes from which state each handler assigns next, and the numbers only matter
    /// as the stored value of CurrState in the scene.
    /// </summary>
    public enum Staters {AwaitingPlayer = 0,AwaitingLanding = 1,Talking1 = 14,FadingIn = 15,FadeHolding = 2,FadingOut = 3,Talking2 = 4,MonitorsTurningOn = 5,
        Talking3 = 6,ElizabethLeaving = 7,Talking4 = 8,MonitorsTurningOff = 9,Talking5 = 10,CerezaUnmasking = 11,Talking6 = 12,Done = 13,CallRecieving = 16}
    /// <summary>
    /// A stored value equal to PrefValue marks the cutscene as seen. It is checked in Start and
    /// OnTriggerEnter and written in Talking6M.
    /// </summary>
    public PrefsBuilderScript CutscenePref;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;

    public GameObject CutsceneCereza;
    private tk2dSprite CerezaSpritter;
    private tk2dSpriteAnimator CerezaMinator;
    private NpcConversationScript CerezaNpcScr;
    public GameObject PostSceneCereza;

    public GameObject CutsceneHero;
    private tk2dSprite HeroSpritter;
    private tk2dSpriteAnimator HeroMinator;
    private NpcConversationScript HeroNpcScr;
    public GameObject PostSceneHero;

    public GameObject CutsceneLiza;
    private tk2dSprite LizaSpritter;
    private TBurElizabethScr LizaScr;
    public NpcConversationScript LizaNpcScr;
    public GameObject PostSceneLiza;

    public GameObject CutsceneHandy;
    public NpcConversationScript HandyNpcScr;
    public GameObject PostSceneHandy;

    public GameObject TheTube;
    private tk2dSpriteAnimator TubeMinator;
    public GameObject TubeObjts;

    public TBurMonitorScr[] Monitors;

    public LabDoorsScr ReturnDoor;

    public Character_Follow CameraMan;

    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public GameObject AnchorObjt;

    /// <summary>
    /// Read by index. Some entries are tuning inputs: camera settings at 3 and 4, fade speed at 7,
    /// hold length at 8, teleport x at 9 and 10, Liza gap at 11 and call length at 13. Others are
    /// overwritten at run time as timers (0, 1, 2) or saved camera values (5, 6), so the list needs
    /// at least 14 entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public int GuiDepther;
    /// <summary>
    /// Overlay drawn by OnGUI; the fade handlers ramp Colorer's alpha, which sets how opaque
    /// Filtert appears.
    /// </summary>
    public Texture2D Filtert;
    public Color Colorer;

    /// <summary>
    /// Once Dialogger.CurrentDialog reaches this index during the third dialog, Talking3M fades the
    /// music and switches to RevelationsSong; SettedRevelations stops this from repeating.
    /// </summary>
    public int RevelationsDialongNumber;
    public AudioClip RevelationsSong;
    private bool SettedRevelations;

    public AudioClip PrincessMelancholy;

    /// <summary>
    /// Dialogs, Anims and Sounds are read by fixed index: Dialogs needs six entries, Anims six and
    /// Sounds eight.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();

    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    private bool Finished; 

    public Staters CurrState;

    /// <summary>
    /// One-shot flags: MutedSong records that a mute was requested, and SecondRinged records that
    /// the delayed second ring has played.
    /// </summary>
    private bool MutedSong;
    private bool SecondRinged;

    void OnTriggerEnter(Collider Detektor)
    {
        // Starts only from the idle state and only if the cutscene is not stored as seen, so
        // re-entering the trigger mid-scene or after completion does nothing.
        if(CurrState==Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName)!=CutscenePref.PrefValue)
        {
            if(Detektor.gameObject.tag=="Player")
            {
                StartItM(Detektor.gameObject);
            }
        }
    }

    //called when the player is in the trigger area
    private void StartItM(GameObject Feed)
    {
        // The return door stays disabled for the whole scene until Talking6M turns it back on.
        ReturnDoor.enabled = false;
        PlayerS = Feed;
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();

        //stop player movement, make him walk
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;

        //focus the camera on an anchor set between the player and cereza, 
        //make the camera follow the player while falling, then talk is made to start
        Values[5].ParamValue = CameraMan.OtherDistance;
        Values[6].ParamValue = CameraMan.HeighForOther;
        CameraMan.OtherDistance = Values[3].ParamValue;
        CameraMan.MakeHeighHolder2(Values[4].ParamValue);
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        //going to state: AwaitingLanding

        CurrState = Staters.AwaitingLanding;
    }


    // Start is called before the first frame update
    void Start()
    {
        // Dialogger and the cutscene sprites, animators and NPC scripts are fetched only in the
        // else branch. OnTriggerEnter refuses to start the scene when this same pref check
        // succeeds, so the handlers that use them never run after completion.
        if(PlayerPrefs.GetInt(CutscenePref.PrefName)==CutscenePref.PrefValue)
        {
            //set up gameobjects for post scene
            CutsceneCereza.SetActive(false);
            CutsceneHandy.SetActive(false);
            CutsceneHero.SetActive(false);
            CutsceneLiza.SetActive(false);

            PostSceneCereza.SetActive(true);
            PostSceneHandy.SetActive(true);
            PostSceneHero.SetActive(true);
            PostSceneLiza.SetActive(true);

            TubeObjts.SetActive(false);
            PostSceneLiza.GetComponent<TBurElizabethScr>().Bouncy = false;

            TubeMinator = TheTube.GetComponent<tk2dSpriteAnimator>();
            // The tube plays Anims[1] in the post-scene layout and Anims[0] while the cutscene is
            // pending.
            TubeMinator.Play(Anims[1].Text);
        }else
        {
            //derrive needed items
            Dialogger = DialogObjt.GetComponent<DialogScript>();

            //set up cereza
            CerezaSpritter = CutsceneCereza.GetComponent<tk2dSprite>();
            CerezaMinator = CutsceneCereza.GetComponent<tk2dSpriteAnimator>();
            CerezaMinator.Play(Anims[2].Text);
            CerezaNpcScr = CutsceneCereza.GetComponent<NpcConversationScript>();
            // The cutscene NPCs have their conversation scripts and talk icons off, so their
            // dialogs cannot be started until Talking6M re-enables them.
            CerezaNpcScr.enabled = false;
            CerezaNpcScr.TalkIcon.SetActive(false);
            PostSceneCereza.SetActive(false);
            //cereza is frozen, gazeing at the tube
            
            //set up hero
            CutsceneHero.SetActive(false);
            HeroSpritter = CutsceneHero.GetComponent<tk2dSprite>();
            HeroMinator = CutsceneHero.GetComponent<tk2dSpriteAnimator>();
            HeroNpcScr = CutsceneHero.GetComponent<NpcConversationScript>();
            HeroNpcScr.enabled = false;    
            HeroNpcScr.TalkIcon.SetActive(false);
            PostSceneHero.SetActive(false);

            //set up elizabeth
            CutsceneLiza.SetActive(false);
            LizaSpritter = CutsceneLiza.GetComponent<tk2dSprite>();
            LizaScr = CutsceneLiza.GetComponent<TBurElizabethScr>();
            LizaNpcScr.enabled = false;
            LizaNpcScr.TalkIcon.SetActive(false);
            PostSceneLiza.SetActive(false);

            //set up handy
            CutsceneHandy.SetActive(false);
        
            HandyNpcScr.enabled = false;
            HandyNpcScr.TalkIcon.SetActive(false);
            PostSceneHandy.SetActive(false);

            TubeMinator = TheTube.GetComponent<tk2dSpriteAnimator>();
            TubeMinator.Play(Anims[0].Text);

            // Loops Sounds[0] on Cereza's own AudioSource until FadingInM stops it.
            Trackingtong.PlayLoopedOnSpecific(CutsceneCereza.GetComponent<AudioSource>(), Sounds[0].Clip);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // AwaitingPlayer and Done have no case, so no handler runs in those states.
        switch(CurrState)
        {
            case(Staters.AwaitingLanding):
            {
                AwaitingLandingM();
            }
            break;
            case(Staters.Talking1):
            {
                Talking1M();
            }
            break;
            case(Staters.FadingIn):
            {
                FadingInM();
            }
            break;
            case(Staters.FadeHolding):
            {
                FadeHoldingM();
            }
            break;
            case(Staters.FadingOut):
            {
                FadingOutM();
            }
            break;
            case(Staters.Talking2):
            {
                Talking2M();
            }
            break;
            case(Staters.MonitorsTurningOn):
            {
                MonitorsTurningOnM();
            }
            break;
            case(Staters.CallRecieving):
            {
                CallRecievingM();
            }
            break;
            case(Staters.Talking3):
            {
                Talking3M();
            }
            break;
            case(Staters.ElizabethLeaving):
            {
                LizaLeavingM();
            }
            break;
            case(Staters.Talking4):
            {
                Talking4M();
            }
            break;
            case(Staters.MonitorsTurningOff):
            {
                MonitorsTurningOffM();
            }
            break;
            case(Staters.Talking5):
            {
                Talking5M();
            }
            break;
            case(Staters.CerezaUnmasking):
            {
                CerezaUnmaskingM();
            }
            break;
            case(Staters.Talking6):
            {
                Talking6M();
            }
            break;
        }
    }

    void OnGUI()
    {
        // Drawn only in the three fade states; with Colorer.a at 0 the overlay is clear, and at 1
        // it is fully opaque.
        if(CurrState== Staters.FadingIn || CurrState== Staters.FadeHolding || CurrState == Staters.FadingOut)
        {
            GUI.depth = GuiDepther;
            GUI.color = Colorer;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
        }
    }


    //called when the last dialog is done, ends the cutscene
    private void Talking6M()
    {
        // Waits for the sixth dialog to close; DialogScript disabling itself is the signal every
        // Talking handler waits on.
        if(!Dialogger.enabled)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            //set cutscene as done
            PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);

            //set other prefs as well
            if (PrefOnDone.Count > 0)
            {
                // Extra prefs are written after the main one; an empty list writes nothing.
                for (int a = 0; a < PrefOnDone.Count; a++)
                {
                    PlayerPrefs.SetInt(PrefOnDone[a].PrefName, PrefOnDone[a].PrefValue);
                }
            }

            //set handy down
            Trackingtong.DeactivateHandyM();
            //activate handy and follow
            CutsceneHandy.transform.position = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.transform.position;
            CutsceneHandy.SetActive(true);
            //enable stuff/re-enable
            ReturnDoor.enabled = true;
            CerezaNpcScr.enabled = true;
            CutsceneCereza.GetComponent<Collider>().enabled = true;
            HeroNpcScr.enabled = true;
            LizaNpcScr.enabled = true;
            HandyNpcScr.enabled = true;

            //unlock trophy
            Trackingtong.UnlockTrophyM(34);
            Explorer.LizaRetained = true;
            // Done has no Update case, so the manager goes idle, and the stored pref keeps
            // OnTriggerEnter from starting it again.
            CurrState = Staters.Done;
        }
    }

    private void CerezaUnmaskingM()
    {
        // Reassigned every frame while waiting. Plain assignment keeps only this handler on the
        // animator, and tk2d calls it when the unmasking clip started in Talking5M completes.
        CerezaMinator.AnimationCompleted = UnMaskingDelgator;
    }

    private void UnMaskingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The state check makes the callback act once: it moves to Talking6 before any later
        // completion, such as that of Anims[5], can call it again.
        if(CurrState==Staters.CerezaUnmasking)
        {
            Trackingtong.MakeAnimPlay(CerezaMinator, Anims[5].Text);
            Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);

            //anchor the camera and talk
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, CutsceneCereza.transform.position, 0.5f);
            //player walks
            Explorer.left = false;
            Explorer.right = true;

            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking6;
        }
    }


    private void Talking5M()
    {
        if(!Dialogger.enabled)
        {
            //anchor the camera and unmask
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, CutsceneCereza.transform.position, 0.5f);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            //player walks
            Explorer.left = false;
            Explorer.right = true;
            CerezaSpritter.FlipX = false;

            //kill the music, start the melancholy
            Trackingtong.MakeTotalMusicBoxPlay(PrincessMelancholy, true,true,true);
            // Starts PrincessMelancholy and sets the normal scene type; Talking3M uses the same
            // pair of calls to switch songs.
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0.0f);

            //cereza unmasks
            CerezaMinator.Play(Anims[4].Text);
            // Resets the follow distance from the value set in StartItM to the camera's exploring
            // distance.
            CameraMan.OtherDistance = CameraMan.Explore_Distance;

            Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);

            CurrState = Staters.CerezaUnmasking;
        }
    }

    private void MonitorsTurningOffM()
    {
        //if turned off, continue
        bool Succeed = true;
        // Every monitor must report Off before the scene moves on; with an empty array the check
        // passes at once.
        for(int a = 0; a < Monitors.Length; a++)
        {
            if(Monitors[a].CurrState!=TBurMonitorScr.Staters.Off)
            {
                Succeed = false;
                break;
            }
        }

        if(Succeed)
        {
            // The anchor sits halfway between Liza and Cereza; for example, Liza at x=2 and Cereza
            // at x=6 puts it at x=4.
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, CutsceneCereza.transform.position, 0.5f);
            Explorer.left = false;
            Explorer.right = true;
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking5;
        }
    }


    private void Talking4M()
    {
        if(!Dialogger.enabled)
        {
            //cereza turns off the monitor
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            //player walks
            Explorer.left = true;
            Explorer.right = false;
            CerezaSpritter.FlipX = true;


            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);

            for(int a = 0; a < Monitors.Length; a++)
            {
                // Asks each monitor to turn off with a blank picture; MonitorsTurningOffM then
                // polls their states.
                Monitors[a].MakeTurnOff(TBurMonitorScr.PictureStates.Blank);
            }

            CurrState = Staters.MonitorsTurningOff;
        }
    }


    /// <summary>
    /// Waits until the player is more than Values[11] to the right of Liza along x. With the player
    /// at x=5 and Values[11]=3, Liza must pass below x=2. Then the camera follows the midpoint,
    /// Liza stops bouncing in place, and the fourth dialog opens.
    /// </summary>
    private void LizaLeavingM()
    {
        //move anchor

        if(PlayerS.transform.position.x-CutsceneLiza.transform.position.x>Values[11].ParamValue)
        {
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, PlayerS.transform.position, 0.5f);
            //focus on liza walking
            CameraMan.OtherToFollow = AnchorObjt;
            LizaScr.CurrState = TBurElizabethScr.Staters.Idling;
            LizaScr.Bouncy = false;

            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking4;
        }
    }


    private void Talking3M()
    {
        // While the third dialog runs, the else branch handles the music change. Once the dialog
        // closes, Liza is spawned at the player and set moving.
        if (!Dialogger.enabled)
        {
            //stop player movement
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            //player walks
            Explorer.left = true;
            Explorer.right = false;
            CerezaSpritter.FlipX = true;

            //make the player drop the leash
            PlayerS.GetComponent<PlayerInventory>().RemoveItem(42);

            //remove possible liza scroll from inventory
            PlayerS.GetComponent<PlayerInventory>().RemoveItem(5);

            // Liza takes the player's x and y but keeps her own z, so she appears where the player
            // stands.
            CutsceneLiza.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, CutsceneLiza.transform.position.z);
            CameraMan.OtherToFollow = CutsceneLiza;

            //make Liza appear
            CutsceneLiza.SetActive(true);
            LizaScr.CurrState = TBurElizabethScr.Staters.Moving;

            CurrState = Staters.ElizabethLeaving;
        }else
        {
            // Spread over several frames. The first frame at or past RevelationsDialongNumber
            // requests a mute, and later frames wait until the music box volume has dropped to
            // 0.05 or below before starting RevelationsSong. If the dialog closes first, the if
            // branch above takes over and the switch does not happen.
            if(!SettedRevelations && Dialogger.CurrentDialog >= RevelationsDialongNumber)
            {            
                if(!MutedSong)
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                    MutedSong = true;
                }else
                {
                    if(Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().volume<=0.05f)
                    {
                        Trackingtong.MakeTotalMusicBoxPlay(RevelationsSong, true,true,true);
                        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0.0f);
                        SettedRevelations = true;
                    }
                }
            }
        }
        
    }


    /// <summary>
    /// Values[0] is the call end and Values[1] the second ring time, both set in
    /// MonitorsTurningOnM. The end check comes first and returns, so if the call ends before the
    /// second ring time, that ring is skipped.
    /// </summary>
    private void CallRecievingM()
    {
        //wait for the call to end
        if (Time.time > Values[0].ParamValue)
        {
            for (int a = 0; a < Monitors.Length; a++)
            {
                // Monitors switch from the calling picture to the talking one as the third dialog
                // starts.
                Monitors[a].PictureState = TBurMonitorScr.PictureStates.TalkingNpc;
            }

            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            //cereza and the heros convo starts
            Trackingtong.PlayOneShotOnSecondary(Sounds[7].Clip);
            CurrState = Staters.Talking3;
            return;
        }else
        if(!SecondRinged)
        {
            if (Time.time > Values[1].ParamValue)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[6].Clip);
                SecondRinged = true;
            }
        }
    }


    private void MonitorsTurningOnM()
    {
        //if monitos are on
        bool Succeed=true;
        for(int a = 0; a < Monitors.Length; a++)
        {
            if(Monitors[a].CurrState!=TBurMonitorScr.Staters.On)
            {
                Succeed = false;
                break;
            }
        }

        if(Succeed)
        {
            //play ring

            Trackingtong.PlayOneShotOnSecondary(Sounds[6].Clip);

            SecondRinged = false;
            // The second ring is scheduled 0.2 s after the first clip ends: at t=20 with a 1.3 s
            // clip, it plays once Time.time passes 21.5. The call end follows Values[13] seconds
            // from now, so with Values[13]=4 the third dialog opens after t=24.
            Values[1].ParamValue = Time.time + 0.2f + Sounds[6].Clip.length;

            //wait till end of call
            Values[0].ParamValue = Values[13].ParamValue + Time.time;

            CurrState = Staters.CallRecieving;
        }
    }


    private void Talking2M()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            //player walks
            Explorer.left = true;
            Explorer.right = false;

            //make sure cereza looks forward
            CerezaSpritter.FlipX = false;

            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
            //talk in through the monitor while the other turns on
            for (int a = 0; a < Monitors.Length; a++)
            {
                // Forced turn-on with the calling picture; MonitorsTurningOnM waits until every
                // monitor reports On, and an empty array passes at once.
                Monitors[a].MakeForcedTurnOn(TBurMonitorScr.PictureStates.Calling);
            }

            CurrState = Staters.MonitorsTurningOn;
        }

    }


    //called after holding the fade
    private void FadingOutM()
    {
        // Alpha drops by Values[7] per second; with Values[7]=2, a full overlay clears in about
        // 0.5 s. Once it goes below zero it is clamped to 0 and the second dialog opens.
        Colorer.a -= Values[7].ParamValue * Time.deltaTime;
        if(Colorer.a<0.0f)
        {
            Colorer.a = 0.0f;
            
            //let the dialog of the villain continue

            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking2;
        }
    }


    //called after fading in
    private void FadeHoldingM()
    {
        // Values[2] is refreshed with the current time each frame and compared with the end time
        // set in FadingInM, so the teleport and swap happen while the screen is fully covered.
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue>Values[0].ParamValue)
        {
            //teleport both, swap cereza positions and flip

            Vector3 SubVec = PlayerS.transform.position;
            // Player and Cereza move to fixed x positions from Values[9] and Values[10], keeping
            // their y and z.
            PlayerS.transform.position = new Vector3(Values[9].ParamValue, SubVec.y, SubVec.z);

            SubVec = CutsceneCereza.transform.position;
            CutsceneCereza.transform.position = new Vector3(Values[10].ParamValue, SubVec.y, SubVec.z);
            CerezaSpritter.FlipX = true;

            //set the tube animator off, turn on hero
            TubeObjts.SetActive(false);
            CutsceneHero.SetActive(true);

            CurrState = Staters.FadingOut;
        }
    }


    //called after the first dialog
    private void FadingInM()
    {
        // Alpha rises by Values[7] per second until it passes 1; fading out uses the same rate.
        Colorer.a += Values[7].ParamValue * Time.deltaTime;
        if(Colorer.a>1.0f)
        {
            Trackingtong.MakeAnimPlay(CerezaMinator, Anims[3].Text);

            Trackingtong.AuSourceStopper(CutsceneCereza.GetComponent<AudioSource>());

            Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);

            Colorer.a = 1.0f;

            //cereza fumes
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // The hold ends Values[8] seconds after full cover: at t=10 with Values[8]=1.5,
            // FadeHoldingM acts after t=11.5.
            Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;
            // The camera turns to the hero, who is activated when the hold ends.
            CameraMan.OtherToFollow = CutsceneHero;
            CurrState = Staters.FadeHolding;
        }
    }


    //done at the onset of the scene
    private void Talking1M()
    {
        // After the first dialog closes, the player is locked and faced right, then the fade
        // starts.
        if(!Dialogger.enabled)
        {
            //stop player movement
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            //player walks
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.FadingIn;
        }
    }


    private void AwaitingLandingM()
    {
        // Waits for the player to touch ground after entering, then centres the camera halfway
        // between the player and Cereza and opens the first dialog.
        if(Explorer.GroundBelow)
        {
            //focus cam on anchor
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, CutsceneCereza.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;

            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking1;
        }
    }
}
