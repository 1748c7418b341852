/*
 * Runs a save-room music album menu and restores the saved music choice. Starter, called from
 * outside, turns the object on for a moment and reads PlayerPrefs to either mute the scene or play
 * the chosen song. Enabling the object opens the menu on page 0 in Booting, and Update then moves
 * through Booting, Moving and Holding. Holding pins the menu to the camera, turns pages with Q/E
 * or the shoulder buttons, shows only the current page and quits on button 1 or Escape. The public
 * helpers take a tape's SaveAlbumPerTapeManagerScr and MusicAlbumSelectionsBuilder. They share the
 * LimitedStick latch, so one push of the stick moves the selection only once. Song choices are
 * stored as numbers and matched to clip names that start with the number minus one and a dash.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class SaveAlbumManagerSCr : MonoBehaviour {

    /// <summary>
    /// Indices used here: 0 page turn, 1 selection move, 2 new song, 3 empty tape, 4 toggling the
    /// current song, 5 opening, 6 quitting, so the list needs at least seven entries.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Clip names under Resources "Music/Juke Box Songs"; TryMakeSongM and SelectingM search them
    /// by the "N-" prefix.
    /// </summary>
    public List<string> SongNamesArray = new List<string>();

    public tk2dSprite BgSprite;
    public string ControllerSprite;
    public string KeyboardSprite;
    //prefs builder for music at start
    public PrefsBuilderScript ActiveMusicPref; 
    public PrefsBuilderScript DefaultMusicPref;
    public PrefsBuilderScript CustomMusicPref;
    //finders
    GameObject PlayerS;
    Explore_Movement Explorer;
    public SaveSceneMusicChangerScr Manager;
    //camera tracking
    GameObject CameraObjt;
    public Vector3 CameraOffset;
    //bg
    public GameObject BgObjt;
    public GameObject CanvasObjt;
    [Range(0.0f, 1.0f)]
    public float DoneTextAlpha;

    
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //start bootup
    public void Starter() {
        base.gameObject.SetActive(true);
        // If the active pref's stored value differs from its PrefValue, the scene is muted.
        // Otherwise, a default pref that differs from its PrefValue plays the custom song. Pausing
        // in SelectingM writes 0 to the active pref and 1 to the default pref; choosing a song
        // writes the active pref's PrefValue and 0 to the default pref.
        if (PlayerPrefs.GetInt(ActiveMusicPref.PrefName) != ActiveMusicPref.PrefValue) {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
        }
        else {
            if (PlayerPrefs.GetInt(DefaultMusicPref.PrefName) != DefaultMusicPref.PrefValue) {
                TryMakeSongM();
            }
        }
        // Leaves the object inactive until the menu is opened again.
        base.gameObject.SetActive(false);
    }

    //page switcher
    public int CurrPage;
    public GameObject[] Pages;

    public GameObject HighLightObjt;
    tk2dSprite HiglightSpritter;
    public string PlaySprite;
    public string PauseSprite;

    /// <summary>
    /// Makes the object's first PlaySoundM call silent, so the enable inside Starter, if it comes
    /// first, plays no opening sound.
    /// </summary>
    bool FirstSounded;

    void OnEnable() {
        // Both the player lookup and the highlight sprite lookup happen only until Explorer is
        // found.
        if (Explorer == null) {
            HiglightSpritter = HighLightObjt.GetComponent<tk2dSprite>();
            PlayerS = Trackingtong.PlayerFindingMethod3();
            if (PlayerS != null) {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        BgObjt.SetActive(true);
        CanvasObjt.SetActive(true);
        CurrPage = 0;
        // Booting lasts until frameCount passes this value; opened at frame 100, it leaves Booting
        // on the first Update with frame 106.
        FramesHolder = Time.frameCount + 5;//this is for bootup to let all frames go through with the getfocuses.
        PlaySoundM(Sounds[5].Clip);
        CurrState = Staters.Booting;
    }

    void PlaySoundM(AudioClip Clipper) {
        if (FirstSounded) {
            Trackingtong.PlayOneShotOnSecondary(Clipper);
        }
        else {
            FirstSounded = true;
        }
    }

    /*
     * 
     *      M A I N
     *      M E T H O D S
     * 
     */

    void Update() {//update method
        UberM();
    }

    void UberM() {
        // Runs in every state and reads Explorer, so the player must have been found in OnEnable.
        BgManageM();
        switch (CurrState) {
            case Staters.Booting:
                BootingM();
                break;
            case Staters.Moving:
                MovingM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Any other input type leaves the current background sprite as it is.
    /// </summary>
    void BgManageM() {
        switch (Explorer.CurrentInput) {
            case Explore_Movement.InputType.MouseAndKey:
                MakeBg(KeyboardSprite);
                break;
            case Explore_Movement.InputType.PcController:
                MakeBg(ControllerSprite);
                break;
            default:
                break;
        }
    }

    void MakeBg(string ToMake) {
        // Comparing names first avoids calling SetSprite again on every frame.
        if (!(BgSprite.CurrentSprite.name == ToMake)) {
            BgSprite.SetSprite(ToMake);
        }
    }

    public void MakeSongM() {
        // The song number is the saved pref minus one, matched as the prefix "N-" in the clip
        // name. For example, a pref of 3 finds a clip whose name starts with "2-". Matching is
        // on the start of the name, so it does not hit "12-".
        string SongName = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        // Every clip in the folder is loaded on each call; the first match in load order is
        // played, and with no match nothing changes.
        AudioClip[] RawSongs = Resources.LoadAll<AudioClip>("Music/Juke Box Songs");
        if (RawSongs.Length != 0) {
            for (int i = 0; i < RawSongs.Length; i++) {
                if (RawSongs[i].name.StartsWith(SongName + "-")) {
                    Trackingtong.MakeTotalMusicBoxPlay(RawSongs[i], true, true, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Loads only the matched clip by name from SongNamesArray; for example, a pref of 5 looks for
    /// a name starting with "4-". The scene type is set to Normal even when no name matches.
    /// </summary>
    public void TryMakeSongM() {
        string SongName = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        List<string> SongToSearchIn = new List<string>();
        if (SongNamesArray.Count > 0) {
            for (int i = 0; i < SongNamesArray.Count; i++) {
                if (SongNamesArray[i].StartsWith(SongName + "-")) {
                    Trackingtong.MakeTotalMusicBoxPlay(Resources.Load<AudioClip>("Music/Juke Box Songs/" + SongNamesArray[i]), true, true, true);
                    break;
                }
            }
        }
        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0f);
    }

    public void MakeSongM(AudioClip ToMakeSong) {
        string SongName = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        AudioClip[] RawSongs = Resources.LoadAll<AudioClip>("Music/Juke Box Songs");
        if (RawSongs.Length != 0) {
            for (int i = 0; i < RawSongs.Length; i++) {
                if (RawSongs[i].name.StartsWith(SongName + "-")) {
                    Trackingtong.MakeTotalMusicBoxPlay(RawSongs[i], true, true, true);
                    break;
                }
            }
        }
    }

    //selectings

    public void SelectingM(SaveAlbumPerTapeManagerScr TaperScr, MusicAlbumSelectionsBuilder Builder) {
        // Only acts when both global limiters are clear. An Inactive tape just plays the
        // empty-tape sound.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")) {
            if (NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false) {
                if (TaperScr.CasetteMode == SaveAlbumPerTapeManagerScr.TextStates.Inactive) {
                    PlaySoundM(Sounds[3].Clip);
                }
                else {
                    AudioSource MusicPlaying = Trackingtong.MusicBoxFinder().GetComponent<AudioSource>();
                    // A PrefValue of 3 searches for "2-" and is replaced by the full list name.
                    // With no match it stays a bare number, which equals no clip name, so the tape
                    // is treated as a different song.
                    string OtherSongName = (Builder.CasettePref.PrefValue - 1).ToString();//this is the name of the file we must play
                    List<string> SongToSearchIn = new List<string>();
                    if (SongNamesArray.Count > 0) {
                        for (int i = 0; i < SongNamesArray.Count; i++) {
                            if (SongNamesArray[i].StartsWith(OtherSongName + "-")) {
                                OtherSongName = SongNamesArray[i];
                                break;
                            }
                        }
                    }
                    // With no AudioSource found, the press does nothing.
                    if (MusicPlaying != null) {
                        if (MusicPlaying.clip != null) {
                            if (MusicPlaying.isPlaying) {
                                // The same song is playing, so it is paused and the prefs are set
                                // to the paused combination that Starter turns into a muted scene.
                                if (MusicPlaying.clip.name == OtherSongName) {//pausing or stopping
                                    PlaySoundM(Sounds[4].Clip);
                                    PlayerPrefs.SetInt(ActiveMusicPref.PrefName, 0);
                                    PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 1);
                                    Trackingtong.MakeMusicBoxPausePlay();
                                }
                                else {//playing different song
                                    PlaySoundM(Sounds[2].Clip);
                                    PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                    PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                    PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                    PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                                    Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                                    TryMakeSongM();
                                }
                            }
                            else {//not playing anything
                                // The same song is loaded but stopped, so it resumes and the
                                // new-icon state is left alone.
                                if (MusicPlaying.clip.name == OtherSongName) {
                                    PlaySoundM(Sounds[4].Clip);
                                    PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                    PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                    PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                    Trackingtong.MakeMusicBoxResumePlay(true);
                                }
                                else {
                                    PlaySoundM(Sounds[2].Clip);
                                    PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                    PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                    PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                    PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                                    Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                                    TryMakeSongM();
                                }
                            }
                        }
                        else {
                            // An AudioSource with no clip is treated as a new song.
                            PlaySoundM(Sounds[2].Clip);
                            PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                            PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                            PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                            PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                            Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                            TryMakeSongM();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A latch set when a stick push is acted on and cleared only when both axes come back within
    /// plus or minus 0.5, so holding the stick acts only once.
    /// </summary>
    bool LimitedStick;
    public void SelectionSwitcherM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder) {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f) {
            if (LimitedStick) {
                LimitedStick = false;
            }
        }
        // The checks run left, right, down, up, and the first one to fire sets the latch, so a
        // diagonal of (-0.8, 0.8) picks LeftSwitch.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.LeftSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.RightSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.DownSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.UpSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
    }

    /// <summary>
    /// Pushing left turns the page back instead of moving the selection. The latch is set even on
    /// page 0, where nothing changes and no sound plays.
    /// </summary>
    public void SelectionSwitcherLeftM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder) {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f) {
            if (LimitedStick) {
                LimitedStick = false;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f) {
            if (LimitedStick == false) {
                PagesSwitcherMethod(true);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.RightSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.DownSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.UpSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
    }

    /// <summary>
    /// Mirrors the left version: pushing right turns the page forward, and the other directions
    /// move the selection.
    /// </summary>
    public void SelectionSwitcherRightM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder) {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f) {
            if (LimitedStick) {
                LimitedStick = false;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.LeftSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f) {
            if (LimitedStick == false) {
                PagesSwitcherMethod(false);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.DownSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f) {
            if (LimitedStick == false) {
                CurrentSelection = Builder.UpSwitch;
                PlaySoundM(Sounds[1].Clip);
                LimitedStick = true;
            }
        }
    }

    /// <summary>
    /// Reports a fresh left push without setting the latch; RightInputDetectM does the same for
    /// right.
    /// </summary>
    public bool LeftInputDetectM() {
        bool ToReturn = false;
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f) {//left side
            if (LimitedStick == false) {//and not limited by stick input
                ToReturn = true;
            }
        }
        return ToReturn;
    }

    public bool RightInputDetectM() {
        bool ToReturn = false;
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f) {//right side
            if (LimitedStick == false) {
                ToReturn = true;
            }
        }
        return ToReturn;
    }

    public void MakeHighlightM(GameObject BaseObjt, Vector3 Offset) {
        HighLightObjt.transform.position = BaseObjt.transform.position + Offset;
    }

    public void MakeHighlightM(GameObject BaseObjt, Vector3 Offset, SaveAlbumPerTapeManagerScr TaperScr, MusicAlbumSelectionsBuilder Builder) {
        HighLightObjt.transform.position = BaseObjt.transform.position + Offset;
        // An Inactive tape shows the pause sprite. Otherwise the pause sprite shows only while
        // this tape's clip is playing, and every other case shows play. The clip is compared by
        // reference, unlike SelectingM, which compares names.
        if (TaperScr.CasetteMode == SaveAlbumPerTapeManagerScr.TextStates.Inactive) {
            MakeHighSPrite(PauseSprite);//pause when empty
        }
        else {
            AudioSource MusicPlaying = Trackingtong.MusicBoxFinder().GetComponent<AudioSource>();
            if (MusicPlaying.isPlaying) {
                if (MusicPlaying.clip == Builder.CasetteSong) {
                    MakeHighSPrite(PauseSprite);
                }
                else {
                    MakeHighSPrite(PlaySprite);
                }
            }
            else {
                if (MusicPlaying.clip == Builder.CasetteSong) {
                    MakeHighSPrite(PlaySprite);
                }
                else {
                    MakeHighSPrite(PlaySprite);
                }
            }
        }
    }

    void MakeHighSPrite(string ToMake) {
        if (!(HiglightSpritter.CurrentSprite.name == ToMake)) {
            HiglightSpritter.SetSprite(ToMake);
        }
    }

    /*
     * 
     * 
     * 
     *      S T A T E S 
     *      V O I D S
     * 
     * 
     * 
    */

    void HoldingM() {
        // The order is follow the camera, read page input, show the current page, then check for
        // quit, so a page change made on the quit frame is still shown.
        KeepMeAtposM();
        PagesSwitcherMethod();
        MakeAllPagesActiveBut();
        QuitterM();
    }

    void QuitterM() {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || Keyboard.current.escapeKey.wasPressedThisFrame) {
            QuitM();
        }
    }

    void QuitM() {
        PlaySoundM(Sounds[6].Clip);
        // Tells the Manager before deactivating, so Update stops after this frame.
        Manager.QuitSelectionM();
        base.gameObject.SetActive(false);
    }

    void PagesSwitcherMethod() {
        bool ToDo = true;
        // Switcheroo and Lefter are shared with the bool overload and reset on every call.
        Switcheroo = false;
        switch (Explorer.CurrentInput) {
            case Explore_Movement.InputType.MouseAndKey:
                // When both keys are pressed in one frame, the later check wins: E over Q on
                // keyboard, and button 4 over button 5 on a controller.
                if (Keyboard.current.qKey.wasPressedThisFrame) {
                    Lefter = true;
                    Switcheroo = true;
                }
                if (Keyboard.current.eKey.wasPressedThisFrame) {
                    Lefter = false;
                    Switcheroo = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5")) {
                    Lefter = false;
                    Switcheroo = true;
                }
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1)) {
                    Lefter = true;
                    Switcheroo = true;
                }
                break;
            default:
                break;
        }
        if (Switcheroo) {
            bool Changing = false;
            int ChangingItemNum = CurrPage;
            JournalPerItemManagerScr[] JournalManScrs = new JournalPerItemManagerScr[0];
            if (Lefter) {
                if (ToDo == true) {
                    // Pages stay within 0 to Pages.Length - 1. With 3 pages on page 2, a forward
                    // press changes nothing and plays no sound.
                    if (CurrPage > 0) {//if its not less than 0
                        ChangingItemNum = CurrPage - 1;
                        Changing = true;
                    }
                }
            }
            else {
                if (Lefter == false) {
                    if (ToDo == true) {
                        if (CurrPage < Pages.Length - 1) {//if its not more than its ceiling
                            ChangingItemNum = CurrPage + 1;
                            Changing = true;
                        }
                    }
                }
            }
            if (Changing) {
                PlaySoundM(Sounds[0].Clip);
                CurrPage = ChangingItemNum;
            }
        }
    }

    /// <summary>
    /// Takes the direction from its argument and returns true only when the page actually changed.
    /// </summary>
    public bool PagesSwitcherMethod(bool LefterRighter) {
        bool ToDo = true;
        bool SwitcherooReturn = false;
        Switcheroo = true;
        Lefter = LefterRighter;
        if (Switcheroo) {
            bool Changing = false;
            int ChangingItemNum = CurrPage;
            JournalPerItemManagerScr[] JournalManScrs = new JournalPerItemManagerScr[0];
            if (Lefter) {
                if (ToDo == true) {
                    if (CurrPage > 0) {//if its not less than 0
                        ChangingItemNum = CurrPage - 1;
                        Changing = true;
                    }
                }
            }
            else {
                if (Lefter == false) {
                    if (ToDo == true) {
                        if (CurrPage < Pages.Length - 1) {//if its not more than its ceiling
                            ChangingItemNum = CurrPage + 1;
                            Changing = true;
                        }
                    }
                }
            }
            if (Changing) {
                PlaySoundM(Sounds[0].Clip);
                CurrPage = ChangingItemNum;
                SwitcherooReturn = true;
            }
        }
        return SwitcherooReturn;
    }

    int FramesHolder;
    void BootingM() {
        // Every Booting frame hides all pages and then shows the current one, so each page runs
        // its enable again until boot ends.
        for (int i = 0; i < Pages.Length; i++) {
            Pages[i].SetActive(false);
        }
        MakeAllPagesActiveBut();
        if (Time.frameCount > FramesHolder) {
            CurrState = Staters.Moving;
        }
    }

    /// <summary>
    /// Exactly one page is shown when CurrPage is in range, and none when it is not.
    /// </summary>
    void MakeAllPagesActiveBut() {
        for (int i = 0; i < Pages.Length; i++) {
            if (!(i == CurrPage)) {
                Trackingtong.ObjectCheckDisabler(Pages[i]);
            }
            else {
                Trackingtong.ObjectCheckEnabler(Pages[CurrPage]);
            }
        }
    }

    void MovingM() {
        // The frame that finds the camera does nothing else, so Moving lasts at least one frame
        // before Holding.
        if (CameraObjt == null) {
            CameraObjt = GameObject.FindWithTag("MainCamera");
        }
        else {
            KeepMeAtposM();
            CurrState = Staters.Holding;
        }
    }

    void KeepMeAtposM() {
        // Runs every Holding frame, so the menu follows the camera plus CameraOffset.
        transform.position = CameraObjt.transform.position + CameraOffset;
    }
    public enum Staters {
        Booting,
        Moving,
        Holding,
    }
    public Staters CurrState;
    bool LimitedAxis;
    bool Switcheroo;
    bool Lefter;
}
