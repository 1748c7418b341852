/*
 * Plays a cutscene as a state machine that advances once per frame. A full-screen texture uncovers
 * the view, a delay passes, the dialog on DialogObjt runs until it disables itself, and another
 * delay passes. The screen then fades to white, an optional hold follows, and the next scene
 * loads. All timing is read from Values by index: 0 the deadline, 1 the wait start, 2 the current
 * time, 3 the pre-dialog wait, 4 the fade rate in alpha per second, 5 the post-dialog wait and 6
 * the after-fade hold. Values therefore needs at least seven entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheeringDialogManagerScr : MonoBehaviour {
    
    public Object NextScene;
    public string NextSceneName;
  
 
    public List<PrefsBuilderScript> Preffers = new List<PrefsBuilderScript>();

    public Character_Follow CameraMan;

    public List<DialogSwitcherAdditBuilder> DialogMovers = new List<DialogSwitcherAdditBuilder>();

    public int SongStartingDialog;
    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public bool UseAFterFadeTime;

    public int GuiDepth;
    public Color GuiColor;
    public Texture2D Filter;

    public enum Staters
    {
        FadingOut,
        PreDialogWait,
        Dialogging,
        PostDialogWait,
        FadingIn,
        AFterFadeHolding

    }

    public Staters CurrState;
    // Use this for initialization
    void Awake ()
    {
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        GuiColor.a = 1f;
        CurrState = Staters.FadingOut;    
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    /// <summary>
    /// Draws the filter on every GUI pass, even when it is transparent. Its opacity comes only from
    /// GuiColor.a.
    /// </summary>
    private void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.color = GuiColor;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
    }

    void UberM()
    {
        switch(CurrState)
        {
            case Staters.FadingOut:
                FadingOutM();
                break;
            case Staters.PreDialogWait:
                PreWaitingM();
                break;
            case Staters.Dialogging:
                DialoggingM();
                break;
            case Staters.PostDialogWait:
                PostWaitingM();
                break;
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.AFterFadeHolding:
                AfterFadeHoldingM();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes the current time each frame. Once the hold deadline has passed, it does the same
    /// hand-off as the no-hold branch of FadingInM.
    /// </summary>
    void AfterFadeHoldingM()
    {
        Values[2].ParamValue = Time.time;

        if(Values[0].ParamValue < Values[2].ParamValue)
        {
            Trackingtong.PlayerFindingMethod3().transform.parent = transform;
            PlayerPrefs.SetString("PastScene", Application.loadedLevelName);

            // Stores the playback positions, in samples, of the three music sources under the
            // FinalSongTimer keys before the scene is replaced.
            PlayerPrefs.SetInt("FinalSongTimer", Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().timeSamples);
            PlayerPrefs.SetInt("FinalSongTimer2", Trackingtong.MusicBoxFinder().BattleSoul.timeSamples);
            PlayerPrefs.SetInt("FinalSongTimer3", Trackingtong.MusicBoxFinder().BeatSoul.timeSamples);

            Application.LoadLevel(NextSceneName);
        }
    }

    /// <summary>
    /// Raises alpha by Values[4] per second; with a rate of 0.5, the screen is covered about two
    /// seconds after PostWaitingM resets alpha to 0. At full cover, the music scene type is set to
    /// Muted and every Preffers entry is written. Then either the hold starts or the next scene
    /// loads.
    /// </summary>
    void FadingInM()
    {
        Trackingtong.FinalLerpVolToZeroM(GuiColor.a);

        if (GuiColor.a >= 1f)
        {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            
            if (Preffers.Count > 0)
            {
                for(int i=0;i<Preffers.Count;i++)
                {
                    PlayerPrefs.SetInt(Preffers[i].PrefName, Preffers[i].PrefValue);
                }
            }

            // The hold deadline is the current time plus Values[6]. For example, a time of 40 and
            // a hold of 1.5 give 41.5.
            if (UseAFterFadeTime)
            {
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;

                Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;

                CurrState = Staters.AFterFadeHolding;
            }
            else
            {
                Trackingtong.PlayerFindingMethod3().transform.parent = transform;
                PlayerPrefs.SetString("PastScene", Application.loadedLevelName);

                PlayerPrefs.SetInt("FinalSongTimer", Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().timeSamples);
                PlayerPrefs.SetInt("FinalSongTimer2", Trackingtong.MusicBoxFinder().BattleSoul.timeSamples);
                PlayerPrefs.SetInt("FinalSongTimer3", Trackingtong.MusicBoxFinder().BeatSoul.timeSamples);

                Application.LoadLevel(NextSceneName);
            }
            
        }

        else
        {
            GuiColor.a = GuiColor.a + (Values[4].ParamValue * Time.deltaTime);
        }
    }
    /// <summary>
    /// Resets the colour to white at alpha 0, so the fade-in always goes from transparent to white,
    /// whatever GuiColor was before.
    /// </summary>
    void PostWaitingM()
    {
        Values[2].ParamValue = Time.time;

        if(Values[0].ParamValue < Values[2].ParamValue)
        {
            GuiColor = Color.white;
            GuiColor.a = 0f;
            CurrState = Staters.FadingIn;
          
        }
    }

    /// <summary>
    /// The dialog is treated as finished once DialogScript disables itself. The post-dialog
    /// deadline is then the current time plus Values[5].
    /// </summary>
    void DialoggingM()
    {
        if(Dialogger.enabled == false)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;

            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

            CurrState = Staters.PostDialogWait;
        }

        else
        {
            // Only for that scene name, once the dialog reaches SongStartingDialog, the music box
            // is unparented and marked DontDestroyOnLoad so that it survives the scene load. Its
            // three sources are also set to TargetVolum. Checking for a parent makes this run
            // once, because the first run clears the parent.
            if (NextSceneName == "The Ends Scene (Esta)")
            {
                if(Dialogger.CurrentDialog >= SongStartingDialog)
                {
                    if(Trackingtong.MusicBoxFinder() != null)
                    {
                        if(Trackingtong.MusicBoxFinder().transform.parent != null)
                        {
                            Trackingtong.MusicBoxFinder().transform.parent = null;
                            DontDestroyOnLoad(Trackingtong.MusicBoxFinder().gameObject);

                            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0f);
                            Trackingtong.MusicBoxFinder().TargetType = MusicBoxScript.SceneTypes.Normal;
                            Trackingtong.MusicBoxFinder().MusicState = MusicBoxScript.MusicPauseModes.Playing;
                            Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().volume = Trackingtong.MusicBoxFinder().TargetVolum;
                            Trackingtong.MusicBoxFinder().BattleSoul.volume = Trackingtong.MusicBoxFinder().TargetVolum;
	                        Trackingtong.MusicBoxFinder().BeatSoul.volume = Trackingtong.MusicBoxFinder().TargetVolum;
                        }
                    }
                }
            }

            // Each DialogMovers entry fires once, when the dialog reaches its number, and points
            // the camera at SwitchToObjt. If several entries fire in the same frame, the last one
            // in the list decides what the camera follows.
            if (DialogMovers.Count > 0)
            {
                for(int i=0;i<DialogMovers.Count;i++)
                {
                    if(Dialogger.CurrentDialog >= DialogMovers[i].DialogNumber && DialogMovers[i].Spent == false)
                    {
                        CameraMan.OtherToFollow = DialogMovers[i].SwitchToObjt;

                        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
                        {
                            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                        }
                       
                        DialogMovers[i].Spent = true;
                    }
                }
            }
        }


       
    }

    /// <summary>
    /// Enables the dialog only after the pre-dialog deadline set by FadingOutM has passed.
    /// </summary>
    void PreWaitingM()
    {
        Values[2].ParamValue = Time.time;

        if(Values[0].ParamValue < Values[2].ParamValue)
        {
            Dialogger.enabled = true;
            CurrState = Staters.Dialogging;
        }
    }

    /// <summary>
    /// Lowers alpha by Values[4] per second; with a rate of 2, the screen clears from 1 to 0 in
    /// half a second. When alpha reaches 0, the pre-dialog deadline is set to the current time plus
    /// Values[3].
    /// </summary>
    void FadingOutM()
    {
        if(GuiColor.a <= 0f)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;

            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

            CurrState = Staters.PreDialogWait;
        }

        else
        {
            GuiColor.a = GuiColor.a - (Values[4].ParamValue * Time.deltaTime);
        }
    }
}
