/*
 * Runs the title and main-menu scene as a state machine. Update reads input each frame and
 * advances CurrentMenuState together with the sub-state of the current screen: the start sequence,
 * the main list, the new-game slot flow, the load flow and the options. OnGUI then draws icons,
 * outlined text and cursors for the same states at positions taken from the Offsets list. Awake
 * restores the saved screen mode, writes first-run defaults to PlayerPrefs, aims the camera and
 * starts the blink coroutines, and Start marks save slots whose scene cannot be streamed as empty.
 * Repeated input is held off by three latches: LimitedStick, AcceptLimiter and the listener's
 * shared UniversalBackLimiter.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
/// <summary>
/// Expects an AudioSource and a MenuBlackScreenScript on the same GameObject, because every sound
/// effect goes through GetComponent&lt;AudioSource&gt;().PlayOneShot and DrawBlackScreen toggles
/// the MenuBlackScreenScript every frame. The object tagged MainCamera must carry both a Camera and
/// a Character_Follow, since Awake and the aspect option fetch them by tag. A Player field must
/// point at an object with tk2dSpriteAnimator and MainMenuCharacterScript for the idle and run
/// animations.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Drawn unoutlined with VersionStyle at VerRect on the normal options screen only.
    /// </summary>
    public string GameVersionString;
    public GameObject Player;
    public GameObject LogoAnchorObjt;
    public GameObject MenuAnchorObjt;
    /// <summary>
    /// Activated while the start screen waits for input and hidden again once a confirm starts the
    /// move to the menu.
    /// </summary>
    public GameObject StartPressObjt;
    /// <summary>
    /// Found in Awake on the MainCamera-tagged object. The start sequence swaps its OtherToFollow
    /// between LogoAnchorObjt and MenuAnchorObjt to move the view between the logo and the menu.
    /// </summary>
    Character_Follow CameraMan;
    /// <summary>
    /// Activated by LogoWaitingM only when build detection reports a Gamejolt build.
    /// </summary>
    public GameObject GamejoltLogging;
    public MainMenuLogoScr LogoScr;
    public EarthBallMenuScr EarthBallScr;
    public GameObject HeroObjts;
    public GameObject MinionObjts;
    public Texture2D NewGameOn;
    public Texture2D NewGameOff;
    /// <summary>
    /// The five Current* textures are what OnGUI draws for the main entries. AtMainTextureSetter
    /// fills them every frame from the On/Off pairs, so only the highlighted entry shows its On
    /// texture.
    /// </summary>
    Texture2D CurrentNewGame;
    public Texture2D ContinueOn;
    public Texture2D ContinueOff;
    Texture2D CurrentContinue;
    public Texture2D LoadOn;
    public Texture2D LoadOff;
    Texture2D CurrentLoad;
    public Texture2D OptionsOn;
    public Texture2D OptionsOff;
    Texture2D CurrentOptions;
    public Texture2D ExitOn;
    public Texture2D ExitOff;
    Texture2D CurrentExit;
    public Texture2D Card;
    public Texture2D Box;
    /// <summary>
    /// Base origin and size added to most Offsets entries in OnGUI; changing these shifts or
    /// resizes the whole menu layout together.
    /// </summary>
    public int IconsX;
    public int IconsY;
    public int IconsSizeX;
    public int IconsSizeY;
    public GUIStyle LettersStyle;
    public GUIStyle VersionStyle;
    public Texture2D MaskCursor;
    public Texture2D MaskCursor2;
    public Texture2D EnterButton;
    public Texture2D BackButton;
    public Texture2D CheckBox;
    public Texture2D UnCheckBox;
    /// <summary>
    /// Each source gets 0.1 × the SFX setting whenever the SFX entry is highlighted in options.
    /// </summary>
    public AudioSource[] SfxSources;
    public AudioSource MusicSource;
    public Color ControlOpsColor;
    int ScrWid;
    int ScreHei;
    /// <summary>
    /// Refreshed by Trackingtong.ScreenMatrixAdjuster in Start and in every Update, then assigned
    /// to GUI.matrix near the top of OnGUI. Every Offsets-based rectangle therefore goes through
    /// it, while the exit fade resets the matrix to identity to span the true screen.
    /// </summary>
    Matrix4x4 matrix;
    /// <summary>
    /// Stick latch shared by every selector. It is set when a direction changes the selection and
    /// cleared only when the stick is back inside the open range -0.5..0.5. Holding a direction
    /// therefore moves one step, not one step per frame.
    /// </summary>
    bool LimitedStick;
    /// <summary>
    /// Latch for button 0. Confirm handlers set it, and Update clears it when button 0 is released
    /// on either listener slot. A press that opens a screen cannot also confirm on that screen,
    /// because the handlers there check it first.
    /// </summary>
    bool AcceptLimiter;
    /// <summary>
    /// Set when D requests a delete on the load list and cleared in Update when joystick button 3
    /// is released.
    /// </summary>
    bool AcceptLimiter2;
    /// <summary>
    /// Text typed on the new-game name screen. ContinueToName empties it, LeaveNameInputM puts the
    /// placeholder back, and LetterInputCommandKeyboard keeps it at no more than 9 characters.
    /// </summary>
    public string NameInput = "Name";
    public Texture2D Filter;
    public Texture2D WhiteFilter;
    /// <summary>
    /// Top-level screen. Update and OnGUI both switch on it, so a new screen needs a case in each
    /// to get both input and drawing.
    /// </summary>
    public MenuStates CurrentMenuState;
    public OverSelect OverSelecting;
    public StarterStaters CurrStarter;
    public NewGameStates NewGameCurState;
    public LoadGameStates LoadCurrState;
    /// <summary>
    /// Highlighted new-game slot, moved by AtFilesSelectorNew. OnGUI mirrors it into the
    /// CurrentFilePref key while the slot list or prompt is drawn.
    /// </summary>
    public NewGameSelect NewGameFile;
    /// <summary>
    /// Current answer of whichever Yes/No prompt is open: new-game, load or delete. ContinueToName,
    /// BackToNewFileSelect and SelectedNewGameFile reset it to Yes.
    /// </summary>
    public SureNewGame AreYouNewGame;
    public InputLetters CurrLetter;
    public ReadyToNewGame ReadyNewState;
    public LoadGameSelect LoadGameFile;
    public OptionsState SelectedOption;
    /// <summary>
    /// Entry that was highlighted before F10 opened the forced-resolution entry.
    /// OptionsControlMethod refreshes it every normal frame and restores it when that entry is
    /// left, either by F10 or by applying a size.
    /// </summary>
    public OptionsState PreOption;
    public AudioClip Select;
    public AudioClip Accept;
    public AudioClip Back;
    public AudioClip StartSound;
    /// <summary>
    /// RezzLimit is the count, made in CommitTheFirstRezM, of listed modes at least as large as the
    /// desktop; CurrRezz is that count minus one.
    /// </summary>
    int CurrRezz;
    int RezzLimit = 1;
    public Rect VerRect;
    /// <summary>
    /// Name and level of the slot being shown, re-read from the Database in OnGUI before drawing.
    /// An empty name is displayed as "No Data".
    /// </summary>
    string Namert;
    int Levert;
    public Color BorderColor;
    public Color FillerColor;
    /// <summary>
    /// Alpha step applied to UberColor per Update while the menu icons fade. With 0.05, a full fade
    /// from 0 to 1 takes 20 frames.
    /// </summary>
    public float FadeColorSpeed;
    /// <summary>
    /// Blinking caret appended after NameInput on the name screen. StripperChanger flips it between
    /// "_" and a space every half second.
    /// </summary>
    string StripperLiner;
    bool CapsLockOn;
    bool Shifted;
    /// <summary>
    /// Next Time.time at which BlinkInputLineM flips DrawResLine. This gives the forced-resolution
    /// caret a half-second on/off rhythm.
    /// </summary>
    float TimeLineHolder;
    bool DrawResLine;
    /// <summary>
    /// Forced-resolution field that receives typed digits. Enter moves Width → Height → LeftR →
    /// RightR, and Enter on RightR applies the size.
    /// </summary>
    public ForcesResStates Restate;
    /// <summary>
    /// Digit strings typed on the forced-resolution screen. ResWit and ResHei are parsed with
    /// int.Parse when the last field is confirmed.
    /// </summary>
    public string ResWit;
    public string ResHei;
    public string AspL;
    public string AspR = "";
    string ParseRest = "";
    /// <summary>
    /// F10 latch. It is set when F10 enters or cancels the forced-resolution entry and cleared once
    /// F10 is no longer held, so one press cannot both enter and leave.
    /// </summary>
    bool LockForceResPress;
    /// <summary>
    /// Helper instance that supplies the GUI matrix, controller detection, build detection, the
    /// last typed character and rect centring.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new();
    /// <summary>
    /// Rewritten every Update by ControllerDetetctionFunction. It picks the guide textures in
    /// KeysGuideDrawMethod and decides which keys confirm on the name screen.
    /// </summary>
    public Explore_Movement.InputType CurrentInput;
    public Texture2D NewKeys;
    public Texture2D LoadKeys;
    public Texture2D OptionsKeys;
    public Texture2D OptionsKeysV;
    public Texture2D NewButtons;
    public Texture2D LoadButtons;
    public Texture2D OptionsButtons;
    public Texture2D OptionsButtonsV;
    public Rect ButtonsRect;
    public Rect ButtonsRectV;
    /// <summary>
    /// WhiteColor tints the opening white flash drawn by DrawWhite. UberColor tints the menu icons
    /// and fades them in and out. TempColor tints the full-screen Filter that darkens the scene
    /// when leaving the menu. Awake sets their alphas to 1, 0 and 0.
    /// </summary>
    Color WhiteColor = Color.white;
    public Color UberColor = Color.white;
    Color TempColor = Color.white;
    /// <summary>
    /// While false, KillTheWhite hands over to the logo once the white flash is gone. DrawLogoM
    /// only starts timing once it is true, and back from the main list clears it.
    /// </summary>
    bool SetteTime;
    string PressTarter;
    public Rect PressTartRect;
    /// <summary>
    /// Set by DrawLogoM once Time.time passes MaxTime after SetteTime is set. The back action on
    /// the main list clears it.
    /// </summary>
    bool BouncedLogo;
    public float DiffY;
    public AnimationCurve BounceCurv;
    public float BounceTime;
    float StartTime;
    float MaxTime;
    /// <summary>
    /// Copied to the GameIsDemo pref as 1 or 0 on every Awake.
    /// </summary>
    public bool IsDemo;
    /// <summary>
    /// Layout table indexed by position. OnGUI reads indexes up to 143 on the forced-resolution
    /// screen, so the list needs at least 144 entries. Index 109 is the shift used for every
    /// outline drawn by DrawBorderTextM and the V-Sync checkbox.
    /// </summary>
    public List<MenuOffsets> Offsets = new();
    /// <summary>
    /// Picks and applies the starting fullscreen mode from the saved HeldRezzIndexer. It receives
    /// Awake's mode array by ref and replaces it with a fresh Screen.resolutions read.
    /// </summary>
    void CommitTheFirstRezM(ref Resolution[] Rezz)
    {
        // RezzLimit starts at 0, because Awake resets it, and gains one for each listed mode whose
        // width and height are both at least the desktop's. Example: a 1920x1080 desktop with
        // modes 1280x720, 1920x1080 and 2560x1440 gives RezzLimit 2 and CurrRezz 1.
        for (int i = 0; i < Rezz.Length; i++)
        {
            if (Screen.currentResolution.width <= Rezz[i].width)
            {
                if (Screen.currentResolution.height <= Rezz[i].height)
                {
                    RezzLimit++;
                }
            }
        }
        CurrRezz = RezzLimit - 1;
        // Re-reads the mode list into the caller's array through ref, so the indexes below and
        // Awake's Reso refer to the same list.
        Rezz = Screen.resolutions;

        // Only a fullscreen start applies a mode here. In a window the saved index is left
        // untouched and no size is requested.
        if (Screen.fullScreen)
        {
            // GetInt returns 0 for a missing key, so a fresh install and a saved index of 0 both
            // take this branch. Both select the last listed mode and store its index.
            if (PlayerPrefs.GetInt("HeldRezzIndexer") == 0)
            {
                Screen.SetResolution(Rezz[Rezz.Length - 1].width, Rezz[Rezz.Length - 1].height, Screen.fullScreen, Rezz[Rezz.Length - 1].refreshRate);
                PlayerPrefs.SetInt("HeldRezzIndexer", Rezz.Length - 1);
            }
            else
            {
                int Val = PlayerPrefs.GetInt("HeldRezzIndexer");
                // Keeps a saved index from a screen with more modes inside the current list.
                // Example: saved 7 with five modes listed becomes 4.
                Val = Mathf.Clamp(Val, 0, Rezz.Length - 1);
                // The refresh rate comes from the saved mode itself, so the requested size and
                // refresh rate belong to the same listed mode.
                Screen.SetResolution(Rezz[Val].width, Rezz[Val].height, Screen.fullScreen, Rezz[Val].refreshRate);
                // The key keeps the (clamped) saved index, so the next run that reaches this
                // branch starts from the same mode again.
                PlayerPrefs.SetInt("HeldRezzIndexer", Val);
            }
        }
    }
    /// <summary>
    /// Runs before Start. The first-run block depends on DisplayVillainOnMainMenu being 0, which is
    /// also what GetInt returns when the key was never written.
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 62;
        // Restores normal time, because WaitForSeconds in the blink and exit coroutines and
        // Time.deltaTime in the brightness slider all use scaled time.
        Time.timeScale = 1;

        // Must be zeroed before CommitTheFirstRezM counts into it, since the field initializer
        // sets it to 1.
        RezzLimit = 0;

        Resolution[] Reso = Screen.resolutions;


        // The saved mode is restored only when there is no Database yet or it has not been to the
        // menu. Returning to the menu from play therefore keeps the current mode.
        if (GamePlayerPrefList.Database == null)
        {
            CommitTheFirstRezM(ref Reso);
        }
        else if (!GamePlayerPrefList.Database.BeenToMenu)
        {
            CommitTheFirstRezM(ref Reso);
        }

        // Stores the main camera's aspect each time the menu loads. The aspect option later
        // compares this stored value against five exact ratios.
        PlayerPrefs.SetFloat("AspectRatioPref", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().aspect);



        // Replaced by UnFading further down in Awake, so the start sequence actually begins with
        // the white fade.
        CurrStarter = StarterStaters.AwaitingLogo;


        CurrentMenuState = MenuStates.AtStart;

        if (IsDemo)
        {
            PlayerPrefs.SetInt("GameIsDemo", 1);
        }
        else
        {
            PlayerPrefs.SetInt("GameIsDemo", 0);
        }

        WhiteColor.a = 1;
        UberColor.a = 0;
        TempColor.a = 0;
        // Value 0 is the first launch: defaults are written and the key is set to 1. Later
        // launches take case 1, which highlights Continue when the current slot's saved scene can
        // be streamed and New Game otherwise. Any other stored value leaves OverSelecting at its
        // serialized value.
        switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
        {
            case 0:
                PlayerPrefs.SetInt("UsingVSync", 0);
                // A stored volume of exactly 0 is treated as unset and raised to 5, the middle of
                // the 0..10 scale used on the options screen.
                if (PlayerPrefs.GetFloat("SFXVolume") == 0)
                {
                    PlayerPrefs.SetFloat("SFXVolume", 5);
                }
                if (PlayerPrefs.GetFloat("MusicVolume") == 0)
                {
                    PlayerPrefs.SetFloat("MusicVolume", 5);
                }

                Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerIdle);
                PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
                PlayerPrefs.SetFloat("ScreenFilterGamma", .075f);
                PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);
                break;

            case 1:
                Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerIdle);

                // The key is built from the slot number; for example, slot 2 reads
                // "File2SaveScene". An empty or unknown scene name fails CanStreamedLevelBeLoaded,
                // so New Game is highlighted.
                if (Application.CanStreamedLevelBeLoaded(PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene")))
                {
                    OverSelecting = OverSelect.Continue;
                }
                else
                {
                    OverSelecting = OverSelect.NewGame;
                }

                break;
        }

        // Starts the camera on the logo anchor. AtStartButtonPress later points it at
        // MenuAnchorObjt, and StarterFadingOutM points it back.
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CameraMan.OtherToFollow = LogoAnchorObjt;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

        CurrStarter = StarterStaters.UnFading;
        NewGameCurState = NewGameStates.SelectingFile;
        NewGameFile = NewGameSelect.File1;
        LoadGameFile = LoadGameSelect.File1;
        SelectedOption = OptionsState.SFX;

        // Applies the stored V-Sync choice. Both branches use a 60 frame target, and the options
        // toggle keeps this pair in step with the UsingVSync key.
        if (PlayerPrefs.GetInt("UsingVSync") == 0)
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = 60;
        }

        // Both blink coroutines start a fresh copy of themselves at the end of each cycle, so they
        // keep running while this object is active.
        StartCoroutine(StripperChanger());

        // Seeds the global generator with the hour of day, 0 to 23. Runs started within the same
        // hour therefore get the same random sequence.
        UnityEngine.Random.seed = DateTime.Now.Hour;

        StartCoroutine(PressStartTiling());

        bool GottenBuild = false;
        ApiSelektorScr.Platforms WhatBuild = ApiSelektorScr.Platforms.EditorBuild;
        // GottenBuild is filled through ref and gates the switch that follows.
        WhatBuild = Trackingtong.FindRunningBuildM(ref GottenBuild);
        if (GottenBuild)
        {
            switch (WhatBuild)
            {
                case ApiSelektorScr.Platforms.EditorBuild:
                    break;

                case ApiSelektorScr.Platforms.SteamBuild:
                    break;

                case ApiSelektorScr.Platforms.GamejoltBuild:
                    break;

                case ApiSelektorScr.Platforms.GOG_Build:
                    break;
            }
        }
        Reso = Screen.resolutions;

        // To bypass the Font filtering settings
        Font[] FontsInLines = Resources.LoadAll<Font>("Fonts/");
        // Applies to every Font found under Resources/Fonts. Point filtering with anisotropy 0
        // means scaled glyphs are sampled without smoothing.
        if (FontsInLines.Length != 0)
        {
            for (int i = 0; i < FontsInLines.Length; i++)
            {
                FontsInLines[i].material.mainTexture.filterMode = FilterMode.Point;
                FontsInLines[i].material.mainTexture.anisoLevel = 0;
            }
        }
    }

    /// <summary>
    /// Reads GamePlayerPrefList.Database without a null check, so the Database must exist by now
    /// even though Awake allows it to be null.
    /// </summary>
    private void Start()
    {
        Trackingtong.ScreenMatrixAdjuster(ref matrix);

        string CurrScene = "";
        // Each slot's resume scene is StringsList[4] when GeneralList[69] equals 1 and
        // StringsList[1] otherwise. Continue in AtMainSelector uses the same rule.
        if (GamePlayerPrefList.Database.File1Lists.GeneralList[69].PrefValue == 1)
        {
            CurrScene = GamePlayerPrefList.Database.File1Lists.StringsList[4].Text;
        }
        else
        {
            CurrScene = GamePlayerPrefList.Database.File1Lists.StringsList[1].Text;
        }

        // A slot whose scene cannot be streamed is shown as empty: its name pref becomes "No Data"
        // and its level pref becomes 0. The concatenation yields keys such as
        // "TempPlayerLevelFile1".
        if (!Application.CanStreamedLevelBeLoaded(CurrScene))
        {
            PlayerPrefs.SetString("FileName1", "No Data");
            PlayerPrefs.SetInt("TempPlayerLevelFile" + 1, 0);
        }

        if (GamePlayerPrefList.Database.File2Lists.GeneralList[69].PrefValue == 1)
        {
            CurrScene = GamePlayerPrefList.Database.File2Lists.StringsList[4].Text;
        }
        else
        {
            CurrScene = GamePlayerPrefList.Database.File2Lists.StringsList[1].Text;
        }
        if (!Application.CanStreamedLevelBeLoaded(CurrScene))
        {
            PlayerPrefs.SetString("FileName2", "No Data");
            PlayerPrefs.SetInt("TempPlayerLevelFile" + 2, 0);
        }

        if (GamePlayerPrefList.Database.File3Lists.GeneralList[69].PrefValue == 1)
        {
            CurrScene = GamePlayerPrefList.Database.File3Lists.StringsList[4].Text;
        }
        else
        {
            CurrScene = GamePlayerPrefList.Database.File3Lists.StringsList[1].Text;
        }
        if (!Application.CanStreamedLevelBeLoaded(CurrScene))
        {
            PlayerPrefs.SetString("FileName3", "No Data");
            PlayerPrefs.SetInt("TempPlayerLevelFile" + 3, 0);
        }
    }
    /// <summary>
    /// Order matters here. Latches are released first, then CurrentInput is refreshed, then one
    /// screen handler runs. A release seen this frame therefore already allows a new confirm in the
    /// same frame.
    /// </summary>
    private void Update()
    {
        Trackingtong.ScreenMatrixAdjuster(ref matrix);
        // Button 0 is checked on the default slot and on slot 4; a release on either frees
        // AcceptLimiter.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4))
        {
            AcceptLimiter = false;
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 3"))
        {
            AcceptLimiter2 = false;
        }

        ControllerDetetctionFunction();

        // Each case also calls DrawBlackScreen, which sets the MenuBlackScreenScript on or off for
        // the current screen every frame.
        switch (CurrentMenuState)
        {
            // FakU and Starting are the leaving states: music drops by 0.02 per frame while OnGUI
            // fades in the black filter. From volume 1 the music is silent after 50 frames.
            case MenuStates.FakU:
                DrawBlackScreen(false);
                if (MusicSource.volume > 0)
                {
                    MusicSource.volume -= .02f;
                }
                break;

            case MenuStates.Starting:
                DrawBlackScreen(false);
                if (MusicSource.volume > 0)
                {
                    MusicSource.volume -= .02f;
                }
                break;

            case MenuStates.AtStart:
                DrawBlackScreen(false);
                // Start sequence: UnFading → AwaitingLogo → AwaitingInput → MovingToMenu →
                // FadingIn, which sets AtMain. Back from the main list goes FadingOut →
                // MovingToLogo → AwaitingInput. LoggingIn has no case here, so this script does
                // nothing while in it.
                switch (CurrStarter)
                {
                    case StarterStaters.UnFading:
                        KillTheWhite();
                        break;

                    case StarterStaters.AwaitingLogo:
                        LogoWaitingM();
                        break;

                    case StarterStaters.AwaitingInput:
                        AtStartButtonPress();
                        break;

                    case StarterStaters.MovingToMenu:
                        MovingToMenuM();
                        break;

                    case StarterStaters.FadingIn:
                        StarterFadingInM();
                        break;

                    case StarterStaters.FadingOut:
                        StarterFadingOutM();
                        break;

                    case StarterStaters.MovingToLogo:
                        MovingToLogoM();
                        break;
                }
                break;

            case MenuStates.AtMain:
                DrawBlackScreen(false);
                // The main list wraps: down from Exit selects New Game, and up from New Game
                // selects Exit. Only New Game and Exit have extra handlers, because
                // AtMainSelector's confirm switch takes no action for those two.
                switch (OverSelecting)
                {
                    case OverSelect.NewGame:
                        AtMainTextureSetter(NewGameOn, ContinueOff, LoadOff, OptionsOff, ExitOff);
                        AtMainSelector(OverSelect.Continue, OverSelect.Exit);
                        // Runs after AtMainSelector in the same frame, so a confirm while New Game
                        // is highlighted is caught here.
                        SelectedNewGame();
                        break;
                    case OverSelect.Continue:
                        AtMainTextureSetter(NewGameOff, ContinueOn, LoadOff, OptionsOff, ExitOff);
                        AtMainSelector(OverSelect.Load, OverSelect.NewGame);
                        break;
                    case OverSelect.Load:
                        AtMainTextureSetter(NewGameOff, ContinueOff, LoadOn, OptionsOff, ExitOff);
                        AtMainSelector(OverSelect.Options, OverSelect.Continue);
                        break;
                    case OverSelect.Options:
                        AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOn, ExitOff);
                        AtMainSelector(OverSelect.Exit, OverSelect.Load);
                        break;
                    case OverSelect.Exit:
                        AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOff, ExitOn);
                        AtMainSelector(OverSelect.NewGame, OverSelect.Options);
                        SelectedExit();
                        break;
                }
                // Keeps the options screen opening on SFX whenever it is entered from the main
                // list.
                SelectedOption = OptionsState.SFX;
                break;

            case MenuStates.AtNewGame:
                DrawBlackScreen(true);
                switch (NewGameCurState)
                {
                    case NewGameStates.SelectingFile:
                        // Back is polled before the slot switch, so button 1 returns to the main
                        // list from any highlighted slot.
                        BackToMainMenu();
                        // Left and right cycle the three slots with wrap-around: left from File1
                        // goes to File3, and right from File3 goes to File1.
                        switch (NewGameFile)
                        {
                            case NewGameSelect.File1:
                                AtFilesSelectorNew(NewGameSelect.File3, NewGameSelect.File2);
                                SelectedNewGameFile();
                                break;

                            case NewGameSelect.File2:
                                AtFilesSelectorNew(NewGameSelect.File1, NewGameSelect.File3);
                                SelectedNewGameFile();
                                break;

                            case NewGameSelect.File3:
                                AtFilesSelectorNew(NewGameSelect.File2, NewGameSelect.File1);
                                SelectedNewGameFile();
                                break;
                        }
                        break;
                    case NewGameStates.AreYouSure:
                        // Button 1 returns to slot selection, guarded by the shared
                        // UniversalBackLimiter so the same press is not used by another back
                        // handler.
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
                        {
                            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
                            {
                                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                                NewGameCurState = NewGameStates.SelectingFile;
                                GetComponent<AudioSource>().PlayOneShot(Back);
                            }
                        }
                        // SureNewGameSelectorYN is given the other answer, so any vertical flick
                        // toggles Yes and No. The confirm handler then acts on the answer
                        // currently shown.
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                SureNewGameSelectorYN(SureNewGame.No);
                                ContinueToName();
                                break;
                            case SureNewGame.No:
                                SureNewGameSelectorYN(SureNewGame.Yes);
                                BackToNewFileSelect();
                                break;
                        }
                        break;
                    case NewGameStates.NameInput:
                        // Typing is processed every frame on this screen, before the Yes/No
                        // selection and confirm logic.
                        LetterInputCommandKeyboard();
                        switch (ReadyNewState)
                        {
                            case ReadyToNewGame.Yes:
                                ReadyToNewStateSelector(ReadyToNewGame.No);
                                break;

                            case ReadyToNewGame.No:
                                ReadyToNewStateSelector(ReadyToNewGame.Yes);
                                break;
                        }

                        break;

                    case NewGameStates.DeletingFile:
                        // Both answers call the same handler, which reads AreYouNewGame itself
                        // when button 0 is pressed.
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                SureNewGameSelectorYN(SureNewGame.No);
                                AtFileDelete2();
                                break;
                            case SureNewGame.No:
                                SureNewGameSelectorYN(SureNewGame.Yes);
                                AtFileDelete2();
                                break;
                        }
                        break;
                }
                break;

            case MenuStates.AtLoad:
                DrawBlackScreen(true);
                switch (LoadCurrState)
                {
                    case LoadGameStates.SelectingFile:
                        // Same wrap-around cycle as the new-game slots. Confirm, back and the D
                        // delete request are all handled inside AtFilesSelectorLoad.
                        switch (LoadGameFile)
                        {
                            case LoadGameSelect.File1:
                                AtFilesSelectorLoad(LoadGameSelect.File3, LoadGameSelect.File2);
                                break;

                            case LoadGameSelect.File2:
                                AtFilesSelectorLoad(LoadGameSelect.File1, LoadGameSelect.File3);
                                break;

                            case LoadGameSelect.File3:
                                AtFilesSelectorLoad(LoadGameSelect.File2, LoadGameSelect.File1);
                                break;
                        }
                        break;

                    case LoadGameStates.AreYouSure:
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                SureNewGameSelectorYN(SureNewGame.No);
                                AtSureLoad();
                                break;

                            case SureNewGame.No:
                                SureNewGameSelectorYN(SureNewGame.Yes);
                                AtSureLoad();
                                break;
                        }
                        break;

                    case LoadGameStates.SureToDelete:
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                SureNewGameSelectorYN(SureNewGame.No);
                                AtFileDelete();
                                break;

                            case SureNewGame.No:
                                SureNewGameSelectorYN(SureNewGame.Yes);
                                AtFileDelete();
                                break;
                        }
                        break;
                }
                break;

            case MenuStates.AtOptions:
                // The MenuBlackScreenScript is off only while the Vibration entry, which adjusts
                // ScreenFilterGamma, is highlighted. It stays on for the rest of the options
                // screen.
                if (SelectedOption == OptionsState.Vibration)
                {
                    DrawBlackScreen(false);
                }
                else
                {
                    DrawBlackScreen(true);
                }
                // Each call passes the entries reached by down and up. From SFX, down runs Music →
                // TrueResSel → Vibration → AtControls → SFX, and up reverses it. AtResolutionForce
                // passes itself for both, and OptionsControlMethod returns before stick navigation
                // in that state.
                switch (SelectedOption)
                {
                    case OptionsState.SFX:
                        OptionsControlMethod(OptionsState.Music, OptionsState.AtControls);
                        break;

                    case OptionsState.Music:
                        OptionsControlMethod(OptionsState.TrueResSel, OptionsState.SFX);
                        break;

                    case OptionsState.TrueResSel:
                        OptionsControlMethod(OptionsState.Vibration, OptionsState.Music);
                        break;

                    case OptionsState.ResolutionSel:
                        OptionsControlMethod(OptionsState.Vibration, OptionsState.Music);
                        break;

                    case OptionsState.Vibration:
                        OptionsControlMethod(OptionsState.AtControls, OptionsState.TrueResSel);
                        break;

                    case OptionsState.TextSpeed:
                        OptionsControlMethod(OptionsState.AtControls, OptionsState.Vibration);
                        break;

                    case OptionsState.AtControls:
                        OptionsControlMethod(OptionsState.SFX, OptionsState.Vibration);
                        break;

                    case OptionsState.AtResolutionForce:
                        OptionsControlMethod(OptionsState.AtResolutionForce, OptionsState.AtResolutionForce);
                        break;
                }

                break;

            case MenuStates.Null:
                DrawBlackScreen(false);
                break;

            // StillHolding has no input in Update and no case in OnGUI.
            case MenuStates.StillHolding:
                break;
        }
    }
    /// <summary>
    /// Runs after Update and can run more than once per frame. The TempColor fade stepped here
    /// therefore advances per GUI call rather than per frame.
    /// </summary>
    private void OnGUI()
    {
        // Drawn before GUI.matrix is assigned, so the white flash covers the raw screen using
        // Screen.width and Screen.height.
        DrawWhite();

        // Drawing to the back
        GUI.depth = 1;

        GUI.matrix = matrix;

        // Everything drawn after this is tinted by UberColor, so its alpha fades the menu icons
        // during FadingIn and FadingOut. Text from DrawBorderTextM sets its own colors and does
        // not follow this fade.
        GUI.color = UberColor;
        KeysGuideDrawMethod();

        // The Count > 15 check on slot 3 guards the GeneralList[15] reads below. The reads for
        // slots 1 and 2 rely on their lists being at least as long.
        if (GamePlayerPrefList.Database != null && GamePlayerPrefList.Database.File3Lists.GeneralList.Count > 15)
        {
            switch (GamePlayerPrefList.Database.CurrentFile)
            {
                case 1:
                    Namert = GamePlayerPrefList.Database.File1Lists.StringsList[0].Text;
                    Levert = GamePlayerPrefList.Database.File1Lists.GeneralList[15].PrefValue;
                    break;

                case 2:
                    Namert = GamePlayerPrefList.Database.File2Lists.StringsList[0].Text;
                    Levert = GamePlayerPrefList.Database.File2Lists.GeneralList[15].PrefValue;
                    break;

                case 3:
                    Namert = GamePlayerPrefList.Database.File3Lists.StringsList[0].Text;
                    Levert = GamePlayerPrefList.Database.File3Lists.GeneralList[15].PrefValue;
                    break;
            }
        }
        // An empty stored name is displayed as "No Data"; a null name is left null.
        if (Namert != null && Namert.Length < 1)
        {
            Namert = "No Data";
        }
        switch (CurrentMenuState)
        {
            case MenuStates.FakU:
                // Resets the matrix so the filter spans the real screen. TempColor rises by 0.004
                // per GUI call, so from 0 it reaches full black after 250 calls.
                GUI.matrix = Matrix4x4.identity;
                GUI.color = TempColor;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
                if (TempColor.a < 1)
                {
                    TempColor.a += .004f;
                }
                break;

            case MenuStates.Starting:
                GUI.matrix = Matrix4x4.identity;
                GUI.color = TempColor;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
                if (TempColor.a < 1)
                {
                    TempColor.a += .004f;
                }
                break;

            case MenuStates.AtStart:
                switch (CurrStarter)
                {
                    // Each entry takes four consecutive Offsets for x, y, width and height. For
                    // example, 0–3 place New Game and 16–19 place Exit.
                    case StarterStaters.FadingIn:
                        GUI.DrawTexture(new Rect(IconsX + Offsets[0].Value, IconsY + Offsets[1].Value, IconsSizeX + Offsets[2].Value, IconsSizeY + Offsets[3].Value), CurrentNewGame);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[4].Value, IconsY + Offsets[5].Value, IconsSizeX + Offsets[6].Value, IconsSizeY + Offsets[7].Value), CurrentContinue);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[8].Value, IconsY + Offsets[9].Value, IconsSizeX + Offsets[10].Value, IconsSizeY + Offsets[11].Value), CurrentLoad);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[12].Value, IconsY + Offsets[13].Value, IconsSizeX + Offsets[14].Value, IconsSizeY + Offsets[15].Value), CurrentOptions);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[16].Value, IconsY + Offsets[17].Value, IconsSizeX + Offsets[18].Value, IconsSizeY + Offsets[19].Value), CurrentExit);
                        break;

                    case StarterStaters.FadingOut:
                        GUI.DrawTexture(new Rect(IconsX + Offsets[0].Value, IconsY + Offsets[1].Value, IconsSizeX + Offsets[2].Value, IconsSizeY + Offsets[3].Value), CurrentNewGame);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[4].Value, IconsY + Offsets[5].Value, IconsSizeX + Offsets[6].Value, IconsSizeY + Offsets[7].Value), CurrentContinue);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[8].Value, IconsY + Offsets[9].Value, IconsSizeX + Offsets[10].Value, IconsSizeY + Offsets[11].Value), CurrentLoad);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[12].Value, IconsY + Offsets[13].Value, IconsSizeX + Offsets[14].Value, IconsSizeY + Offsets[15].Value), CurrentOptions);
                        GUI.DrawTexture(new Rect(IconsX + Offsets[16].Value, IconsY + Offsets[17].Value, IconsSizeX + Offsets[18].Value, IconsSizeY + Offsets[19].Value), CurrentExit);
                        break;
                }
                break;

            case MenuStates.AtMain:
                GUI.DrawTexture(new Rect(IconsX + Offsets[0].Value, IconsY + Offsets[1].Value, IconsSizeX + Offsets[2].Value, IconsSizeY + Offsets[3].Value), CurrentNewGame);
                GUI.DrawTexture(new Rect(IconsX + Offsets[4].Value, IconsY + Offsets[5].Value, IconsSizeX + Offsets[6].Value, IconsSizeY + Offsets[7].Value), CurrentContinue);
                GUI.DrawTexture(new Rect(IconsX + Offsets[8].Value, IconsY + Offsets[9].Value, IconsSizeX + Offsets[10].Value, IconsSizeY + Offsets[11].Value), CurrentLoad);
                GUI.DrawTexture(new Rect(IconsX + Offsets[12].Value, IconsY + Offsets[13].Value, IconsSizeX + Offsets[14].Value, IconsSizeY + Offsets[15].Value), CurrentOptions);
                GUI.DrawTexture(new Rect(IconsX + Offsets[16].Value, IconsY + Offsets[17].Value, IconsSizeX + Offsets[18].Value, IconsSizeY + Offsets[19].Value), CurrentExit);
                break;

            case MenuStates.AtNewGame:
                // Reads the highlighted slot without the Database guard used at the top of OnGUI.
                // This screen therefore needs the Database and its lists to be loaded.
                switch (NewGameFile)
                {
                    case NewGameSelect.File1:
                        Namert = GamePlayerPrefList.Database.File1Lists.StringsList[0].Text;
                        Levert = GamePlayerPrefList.Database.File1Lists.GeneralList[15].PrefValue;
                        break;

                    case NewGameSelect.File2:
                        Namert = GamePlayerPrefList.Database.File2Lists.StringsList[0].Text;
                        Levert = GamePlayerPrefList.Database.File2Lists.GeneralList[15].PrefValue;
                        break;

                    case NewGameSelect.File3:
                        Namert = GamePlayerPrefList.Database.File3Lists.StringsList[0].Text;
                        Levert = GamePlayerPrefList.Database.File3Lists.GeneralList[15].PrefValue;
                        break;
                }
                switch (NewGameCurState)
                {
                    case NewGameStates.DeletingFile:
                        DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Delete this file?", LettersStyle);
                        // The slot number comes from the CurrentFilePref key, which this method
                        // writes while a slot is highlighted.
                        DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. " + PlayerPrefs.GetInt("CurrentFilePref"), LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                        // The level line sits one row below the name, using row spacing
                        // Offsets[42] - Offsets[40]. Example: 40 = 100 and 42 = 130 place it at
                        // 160.
                        DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[42].Value + (Offsets[42].Value - Offsets[40].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;

                            case SureNewGame.No:
                                GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;
                        }
                        break;

                    case NewGameStates.SelectingFile:
                        // The highlighted card is drawn at y Offsets[24] and the other two at
                        // Offsets[23], so the selection shows as a height change. Writing
                        // CurrentFilePref here is how the highlighted slot reaches the delete and
                        // load code, which read that key.
                        switch (NewGameFile)
                        {
                            case NewGameSelect.File1:
                                PlayerPrefs.SetInt("CurrentFilePref", 1);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 1", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                break;

                            case NewGameSelect.File2:
                                PlayerPrefs.SetInt("CurrentFilePref", 2);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 2", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                break;

                            case NewGameSelect.File3:
                                PlayerPrefs.SetInt("CurrentFilePref", 3);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 3", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                break;
                        }
                        break;

                    case NewGameStates.AreYouSure:
                        switch (NewGameFile)
                        {
                            case NewGameSelect.File1:
                                PlayerPrefs.SetInt("CurrentFilePref", 1);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Use this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 1", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }
                                break;

                            case NewGameSelect.File2:
                                PlayerPrefs.SetInt("CurrentFilePref", 2);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Use this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 2", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }
                                break;

                            case NewGameSelect.File3:
                                PlayerPrefs.SetInt("CurrentFilePref", 3);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Use this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 3", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }
                                break;
                        }
                        break;

                    case NewGameStates.NameInput:
                        DrawBorderTextM(new Rect(IconsX + Offsets[52].Value, IconsY + Offsets[53].Value, 1, 1), "Name Please", LettersStyle);
                        // Shows NameInput with a 9-character limit, but the returned text is not
                        // stored. NameInput changes only through LetterInputCommandKeyboard.
                        GUI.TextField(new Rect(IconsX + Offsets[54].Value, IconsY + Offsets[55].Value, 1, 1), NameInput, 9, LettersStyle);
                        // These two labels ignore IconsX and IconsY and add fixed amounts to their
                        // Offsets. No sits 80 units below Yes.
                        DrawBorderTextM(new Rect(Offsets[56].Value + 40, Offsets[57].Value + 30, Offsets[58].Value, Offsets[59].Value), "Yes", LettersStyle);
                        DrawBorderTextM(new Rect(Offsets[56].Value + 40, Offsets[57].Value + 30 + 80, Offsets[58].Value, Offsets[59].Value), "No", LettersStyle);
                        DrawBorderTextM(new Rect(Offsets[107].Value, Offsets[108].Value, 1, 1), "Use your keyboard", LettersStyle);
                        // The blinking caret is drawn only while there is room for another
                        // character.
                        if (NameInput.Length < 9)
                        {
                            DrawBorderTextM(new Rect(IconsX + Offsets[54].Value, IconsY + Offsets[55].Value, 1, 1), NameInput + StripperLiner, LettersStyle);
                        }
                        switch (ReadyNewState)
                        {
                            case ReadyToNewGame.Yes:
                                GUI.DrawTexture(new Rect(Offsets[60].Value, Offsets[61].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;

                            case ReadyToNewGame.No:
                                // The No cursor uses Offsets[62] plus 5 for its y position.
                                GUI.DrawTexture(new Rect(Offsets[60].Value, Offsets[62].Value + 05, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;
                        }
                        break;
                }
                break;

            case MenuStates.AtLoad:
                switch (LoadCurrState)
                {
                    case LoadGameStates.SelectingFile:
                        // Same guard as the top of OnGUI, repeated because the highlighted load
                        // slot can differ from the Database's current file.
                        if (GamePlayerPrefList.Database != null && GamePlayerPrefList.Database.File3Lists.GeneralList.Count > 15)
                        {
                            switch (LoadGameFile)
                            {
                                case LoadGameSelect.File1:
                                    Namert = GamePlayerPrefList.Database.File1Lists.StringsList[0].Text;
                                    Levert = GamePlayerPrefList.Database.File1Lists.GeneralList[15].PrefValue;
                                    break;

                                case LoadGameSelect.File2:
                                    Namert = GamePlayerPrefList.Database.File2Lists.StringsList[0].Text;
                                    Levert = GamePlayerPrefList.Database.File2Lists.GeneralList[15].PrefValue;
                                    break;

                                case LoadGameSelect.File3:
                                    Namert = GamePlayerPrefList.Database.File3Lists.StringsList[0].Text;
                                    Levert = GamePlayerPrefList.Database.File3Lists.GeneralList[15].PrefValue;
                                    break;
                            }
                        }

                        switch (LoadGameFile)
                        {
                            case LoadGameSelect.File1:
                                PlayerPrefs.SetInt("CurrentFilePref", 1);
                                // Same card layout as the new-game slots, plus a level line one
                                // row below the name, using Offsets[30] - Offsets[28] as the row
                                // spacing.
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 1", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[30].Value + (Offsets[30].Value - Offsets[28].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                break;

                            case LoadGameSelect.File2:
                                PlayerPrefs.SetInt("CurrentFilePref", 2);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 2", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[30].Value + (Offsets[30].Value - Offsets[28].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                break;

                            case LoadGameSelect.File3:
                                PlayerPrefs.SetInt("CurrentFilePref", 3);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[20].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[21].Value, IconsY + Offsets[23].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[22].Value, IconsY + Offsets[24].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[28].Value, 1, 1), "Employee No. 3", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[29].Value, IconsY + Offsets[30].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[27].Value, IconsY + Offsets[30].Value + (Offsets[30].Value - Offsets[28].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                break;
                        }
                        break;

                    case LoadGameStates.AreYouSure:
                        switch (LoadGameFile)
                        {
                            case LoadGameSelect.File1:
                                PlayerPrefs.SetInt("CurrentFilePref", 1);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Load this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 1", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[42].Value + (Offsets[42].Value - Offsets[40].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }

                                break;

                            case LoadGameSelect.File2:
                                PlayerPrefs.SetInt("CurrentFilePref", 2);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Load this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 2", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[42].Value + (Offsets[42].Value - Offsets[40].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }
                                break;

                            case LoadGameSelect.File3:
                                PlayerPrefs.SetInt("CurrentFilePref", 3);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[35].Value, IconsY + Offsets[36].Value, IconsSizeX + Offsets[25].Value, IconsSizeY + Offsets[26].Value), Card);
                                GUI.DrawTexture(new Rect(IconsX + Offsets[31].Value, IconsY + Offsets[32].Value, IconsSizeX + Offsets[33].Value, IconsSizeY + Offsets[34].Value), Box);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Load this file?", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. 3", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[42].Value + (Offsets[42].Value - Offsets[40].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                                DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                                switch (AreYouNewGame)
                                {
                                    case SureNewGame.Yes:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;

                                    case SureNewGame.No:
                                        GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                        break;
                                }
                                break;
                        }
                        break;

                    case LoadGameStates.SureToDelete:
                        DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[38].Value, 1, 1), "Delete this file?", LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[39].Value, IconsY + Offsets[40].Value, 1, 1), "Employee No. " + PlayerPrefs.GetInt("CurrentFilePref"), LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[41].Value, IconsY + Offsets[42].Value, 1, 1), Namert, LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[37].Value, IconsY + Offsets[42].Value + (Offsets[42].Value - Offsets[40].Value), 1, 1), "Level: " + Levert.ToString(), LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[43].Value, IconsY + Offsets[44].Value, 1, 1), "Yes", LettersStyle);
                        DrawBorderTextM(new Rect(IconsX + Offsets[45].Value, IconsY + Offsets[46].Value, 1, 1), "No", LettersStyle);
                        switch (AreYouNewGame)
                        {
                            case SureNewGame.Yes:
                                GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[48].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;

                            case SureNewGame.No:
                                GUI.DrawTexture(new Rect(IconsX + Offsets[47].Value, IconsY + Offsets[49].Value, IconsSizeX + Offsets[50].Value, IconsSizeY + Offsets[51].Value), MaskCursor);
                                break;
                        }
                        break;
                }
                break;

            case MenuStates.AtOptions:
                // The forced-resolution screen lays out "width X height" and "left : right". Each
                // value has its own alignment, so right-aligned values grow leftward away from the
                // separator and left-aligned ones grow rightward.
                if (SelectedOption == OptionsState.AtResolutionForce)
                {
                    // A copy is made so that changing its alignment leaves LettersStyle, which
                    // every other label uses, as it was.
                    GUIStyle LettersLeft = new GUIStyle(LettersStyle);
                    LettersLeft.alignment = TextAnchor.MiddleLeft;
                    DrawBorderTextM(new Rect(IconsX + Offsets[124].Value, IconsY + Offsets[125].Value, 1, 1), "Resolution:", LettersLeft);
                    DrawBorderTextM(new Rect(IconsX + Offsets[126].Value, IconsY + Offsets[127].Value, 1, 1), "Aspect Ratio:", LettersLeft);

                    DrawBorderTextM(new Rect(IconsX + Offsets[131].Value, IconsY + Offsets[128].Value, 1, 1), ResHei, LettersLeft);
                    DrawBorderTextM(new Rect(IconsX + Offsets[135].Value, IconsY + Offsets[132].Value, 1, 1), AspR, LettersLeft);



                    LettersLeft.alignment = TextAnchor.MiddleRight;

                    DrawBorderTextM(new Rect(IconsX + Offsets[129].Value, IconsY + Offsets[128].Value, 1, 1), ResWit, LettersLeft);
                    DrawBorderTextM(new Rect(IconsX + Offsets[133].Value, IconsY + Offsets[132].Value, 1, 1), AspL, LettersLeft);

                    LettersLeft.alignment = TextAnchor.MiddleCenter;
                    DrawBorderTextM(new Rect(IconsX + Offsets[130].Value, IconsY + Offsets[128].Value, 1, 1), " X ", LettersLeft);
                    DrawBorderTextM(new Rect(IconsX + Offsets[134].Value, IconsY + Offsets[132].Value, 1, 1), " : ", LettersLeft);

                    DrawBorderTextM(new Rect(IconsX + Offsets[136].Value, IconsY + Offsets[137].Value, 1, 1), " Press F9 to Clear & Reset ", LettersLeft);

                    // The caret bar is drawn beside the field being typed into, while
                    // BlinkInputLineM has DrawResLine on.
                    switch (Restate)
                    {
                        case ForcesResStates.Width:
                            if (DrawResLine) { DrawBorderTextM(new Rect(IconsX + Offsets[139].Value, IconsY + Offsets[138].Value, 1, 1), " | ", LettersLeft); }
                            break;
                        case ForcesResStates.Height:
                            if (DrawResLine) { DrawBorderTextM(new Rect(IconsX + Offsets[140].Value, IconsY + Offsets[138].Value, 1, 1), " | ", LettersLeft); }
                            break;
                        case ForcesResStates.LeftR:
                            if (DrawResLine) { DrawBorderTextM(new Rect(IconsX + Offsets[142].Value, IconsY + Offsets[141].Value, 1, 1), " | ", LettersLeft); }
                            break;
                        case ForcesResStates.RightR:
                            if (DrawResLine) { DrawBorderTextM(new Rect(IconsX + Offsets[143].Value, IconsY + Offsets[141].Value, 1, 1), " | ", LettersLeft); }
                            break;
                    }
                }
                else
                {
                    GUI.Label(VerRect, GameVersionString, VersionStyle);
                    DrawBorderTextM(new Rect(IconsX + Offsets[63].Value, IconsY + Offsets[64].Value, 1, 1), "SFX Volume", LettersStyle);
                    DrawBorderTextM(new Rect(IconsX + Offsets[65].Value, IconsY + Offsets[66].Value, 1, 1), Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume")).ToString(), LettersStyle);
                    DrawBorderTextM(new Rect(IconsX + Offsets[67].Value, IconsY + Offsets[68].Value, 1, 1), "Music Volume", LettersStyle);
                    DrawBorderTextM(new Rect(IconsX + Offsets[65].Value, IconsY + Offsets[69].Value, 1, 1), Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume")).ToString(), LettersStyle);

                    DrawBorderTextM(new Rect(IconsX + Offsets[96].Value, IconsY + Offsets[97].Value, 1, 1), "Resolution", LettersStyle);
                    // Controls gets ControlOpsColor by briefly changing the shared style's text
                    // color. The color is restored straight after, so later labels keep the normal
                    // color.
                    Color StorageCol = LettersStyle.normal.textColor;
                    LettersStyle.normal.textColor = ControlOpsColor;
                    DrawBorderTextM(new Rect(IconsX + Offsets[120].Value, IconsY + Offsets[121].Value, 1, 1), "Controls", LettersStyle);
                    LettersStyle.normal.textColor = StorageCol;
                    if (Screen.fullScreen)
                    {
                        // The x position shifts by Offsets[98] when the width has more than three
                        // digits and by Offsets[99] otherwise. For example, 1920 uses 98 and 800
                        // uses 99.
                        DrawBorderTextM(new Rect(IconsX + Offsets[72].Value - (Screen.currentResolution.width.ToString().Length > 3 ? Offsets[98].Value : Offsets[99].Value), IconsY + Offsets[100].Value, 1, 1), Screen.currentResolution.width + " x " + Screen.currentResolution.height, LettersStyle);
                    }
                    else
                    {
                        DrawBorderTextM(new Rect(IconsX + Offsets[110].Value, IconsY + Offsets[100].Value, 1, 1), "Windowed", LettersStyle);
                    }

                    DrawBorderTextM(new Rect(IconsX + Offsets[74].Value, IconsY + Offsets[75].Value, 1, 1), "Brightness", LettersStyle);
                    // Shows (MaxOpp - Spritter.color.a) × 20, rounded and clamped to 0..10.
                    // Example: MaxOpp 0.5 and an alpha of 0.25 show 5.
                    if (ScreenBlackOvlFab.Mainer != null && Offsets.Count > 76)
                    {
                        DrawBorderTextM(Trackingtong.CenteredRectTurnerM(new Rect(IconsX + Offsets[76].Value, IconsY + Offsets[77].Value, 1, 1)), Mathf.Clamp(Mathf.Round((ScreenBlackOvlFab.Mainer.MaxOpp - ScreenBlackOvlFab.Mainer.Spritter.color.a) * 20), 0, 10).ToString(), LettersStyle);
                    }
                    DrawBorderTextM(new Rect(IconsX + Offsets[113].Value, IconsY + Offsets[114].Value, 1, 1), "V-Sync", LettersStyle);
                    Texture2D BoxToUse;
                    // The checkbox reflects the live QualitySettings.vSyncCount, not the stored
                    // UsingVSync pref.
                    if (QualitySettings.vSyncCount == 0)
                    {
                        BoxToUse = UnCheckBox;
                    }
                    else
                    {
                        BoxToUse = CheckBox;
                    }

                    // The checkbox is outlined like DrawBorderTextM's text: four copies shifted by
                    // Offsets[109] in BorderColor, then one in FillerColor, after which the
                    // previous GUI color is restored.
                    Color StoreColor = GUI.color;
                    // Border
                    GUI.color = BorderColor;
                    GUI.DrawTexture(new Rect(IconsX + Offsets[115].Value - Offsets[109].Value, IconsY + Offsets[116].Value, IconsSizeX + Offsets[78].Value, IconsSizeY + Offsets[79].Value), BoxToUse);
                    GUI.DrawTexture(new Rect(IconsX + Offsets[115].Value + Offsets[109].Value, IconsY + Offsets[116].Value, IconsSizeX + Offsets[78].Value, IconsSizeY + Offsets[79].Value), BoxToUse);
                    GUI.DrawTexture(new Rect(IconsX + Offsets[115].Value, IconsY + Offsets[116].Value - Offsets[109].Value, IconsSizeX + Offsets[78].Value, IconsSizeY + Offsets[79].Value), BoxToUse);
                    GUI.DrawTexture(new Rect(IconsX + Offsets[115].Value, IconsY + Offsets[116].Value + Offsets[109].Value, IconsSizeX + Offsets[78].Value, IconsSizeY + Offsets[79].Value), BoxToUse);
                    // Filler
                    GUI.color = FillerColor;
                    GUI.DrawTexture(new Rect(IconsX + Offsets[115].Value, IconsY + Offsets[116].Value, IconsSizeX + Offsets[78].Value, IconsSizeY + Offsets[79].Value), BoxToUse);

                    GUI.color = StoreColor;

                    // Left and right markers (MaskCursor and MaskCursor2) appear only when a step
                    // that way is possible. For the volumes, that means left while above 0 and
                    // right while below 10.
                    switch (SelectedOption)
                    {
                        case OptionsState.SFX:
                            if (PlayerPrefs.GetFloat("SFXVolume") > 0)
                            {
                                GUI.DrawTexture(new Rect(IconsX + Offsets[83].Value, IconsY + Offsets[82].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                            }
                            if (PlayerPrefs.GetFloat("SFXVolume") < 10)
                            {
                                GUI.DrawTexture(new Rect(IconsX + Offsets[84].Value, IconsY + Offsets[82].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor2);
                            }
                            break;

                        case OptionsState.Music:
                            if (PlayerPrefs.GetFloat("MusicVolume") > 0)
                            {
                                GUI.DrawTexture(new Rect(IconsX + Offsets[86].Value, IconsY + Offsets[85].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                            }
                            if (PlayerPrefs.GetFloat("MusicVolume") < 10)
                            {
                                GUI.DrawTexture(new Rect(IconsX + Offsets[87].Value, IconsY + Offsets[85].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor2);
                            }
                            break;
                        case OptionsState.ResolutionSel:
                            GUI.DrawTexture(new Rect(IconsX + Offsets[89].Value, IconsY + Offsets[88].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                            GUI.DrawTexture(new Rect(IconsX + Offsets[90].Value, IconsY + Offsets[88].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor2);
                            break;
                        case OptionsState.Vibration:
                            // The brightness markers compare the stored gamma with MaxOpp and
                            // MinOpp. The second marker reuses MaskCursor with a negative width,
                            // which draws it mirrored.
                            if (PlayerPrefs.GetFloat("ScreenFilterGamma") < ScreenBlackOvlFab.Mainer.MaxOpp)
                            {
                                GUI.DrawTexture(new Rect(IconsX + Offsets[111].Value, IconsY + Offsets[91].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                            }
                            if (PlayerPrefs.GetFloat("ScreenFilterGamma") > ScreenBlackOvlFab.Mainer.MinOpp) { GUI.DrawTexture(new Rect(IconsX + Offsets[112].Value, IconsY + Offsets[91].Value, -(IconsSizeX + Offsets[80].Value), IconsSizeY + Offsets[81].Value), MaskCursor); }
                            break;
                        case OptionsState.AtControls:
                            GUI.DrawTexture(new Rect(IconsX + Offsets[122].Value, IconsY + Offsets[123].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                            break;
                        case OptionsState.TrueResSel:
                            if (Screen.fullScreen)
                            {
                                // Same index search as the TrueResSel input in
                                // OptionsControlMethod, used here only to decide which markers to
                                // show.
                                Resolution[] AccesArrey = Screen.resolutions;
                                int Resuter = 0;
                                // Finds the last listed mode that fits inside the current screen
                                // size. Example: modes 800x600, 1280x720 and 1920x1080 with a
                                // 1600x900 screen. The size is not at or above the last mode, nor
                                // at or below the first, and the loop's last match is index 1.
                                if (Screen.width >= AccesArrey[AccesArrey.Length - 1].width && Screen.height >= AccesArrey[AccesArrey.Length - 1].height)
                                {
                                    Resuter = AccesArrey.Length - 1;
                                }
                                else if (Screen.width <= AccesArrey[0].width && Screen.height <= AccesArrey[0].height)
                                {
                                    Resuter = 0;
                                }
                                else
                                {
                                    bool Hugus = false;
                                    // The loop keeps overwriting Resuter, so the highest matching
                                    // index wins. If no entry from index 1 onward fits, the value
                                    // falls back to 1.
                                    for (int i = 1; i < AccesArrey.Length; i++)
                                    {
                                        if (Screen.width >= AccesArrey[i].width && Screen.height >= AccesArrey[i].height)
                                        {
                                            Resuter = i;
                                            Hugus = true;
                                        }
                                    }
                                    if (!Hugus)
                                    {
                                        Resuter = 1;
                                    }
                                }

                                // No left marker at the first mode and no right marker at the
                                // last.
                                if (Resuter > 0)
                                {
                                    GUI.DrawTexture(new Rect(IconsX + Offsets[101].Value, IconsY + Offsets[102].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor);
                                }
                                if (Resuter < AccesArrey.Length - 1) { GUI.DrawTexture(new Rect(IconsX + Offsets[103].Value, IconsY + Offsets[102].Value, IconsSizeX + Offsets[80].Value, IconsSizeY + Offsets[81].Value), MaskCursor2); }
                            }
                            break;
                    }
                }
                break;
        }

    }
    /// <summary>
    /// Draws outlined text: four copies offset left, right, up and down by Offsets[109] in
    /// BorderColor, then the text itself in FillerColor on top. The caller's GUI.color is saved and
    /// restored around the drawing.
    /// </summary>
    void DrawBorderTextM(Rect DrawRect, string Texter, GUIStyle Stylo)
    {
        Color SotrageBell = GUI.color;

        GUI.color = BorderColor;
        GUI.Label(new Rect(DrawRect.x - Offsets[109].Value, DrawRect.y, DrawRect.width, DrawRect.height), Texter, Stylo);
        GUI.Label(new Rect(DrawRect.x + Offsets[109].Value, DrawRect.y, DrawRect.width, DrawRect.height), Texter, Stylo);
        GUI.Label(new Rect(DrawRect.x, DrawRect.y - Offsets[109].Value, DrawRect.width, DrawRect.height), Texter, Stylo);
        GUI.Label(new Rect(DrawRect.x, DrawRect.y + Offsets[109].Value, DrawRect.width, DrawRect.height), Texter, Stylo);

        GUI.color = FillerColor;
        GUI.Label(new Rect(DrawRect.x, DrawRect.y, DrawRect.width, DrawRect.height), Texter, Stylo);
        GUI.color = SotrageBell;
    }
    /// <summary>
    /// Waits for the logo to report StartPressHolding. It then plays the idle animation chosen by
    /// DisplayVillainOnMainMenu (HeroIdle for 0, PlayerIdle for 1), sets the earth ball idle and
    /// returns to awaiting input.
    /// </summary>
    void MovingToLogoM()
    {
        if (LogoScr.CurrState == MainMenuLogoScr.Staters.StartPressHolding)
        {
            switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
            {
                case 0:
                    Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().HeroIdle);
                    break;

                case 1:
                    Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerIdle);
                    break;
            }
            EarthBallScr.CurrState = EarthBallMenuScr.Staters.Idle;
            CurrStarter = StarterStaters.AwaitingInput;
        }
    }
    /// <summary>
    /// Lowers UberColor's alpha by FadeColorSpeed per frame. Once it reaches 0 or below, the camera
    /// follows the logo anchor again and the logo is told to transition back.
    /// </summary>
    void StarterFadingOutM()
    {
        if (UberColor.a > 0)
        {
            UberColor.a -= FadeColorSpeed;
        }
        else
        {
            CameraMan.OtherToFollow = LogoAnchorObjt;
            LogoScr.CurrState = MainMenuLogoScr.Staters.TrasitioningToLogo;
            CurrStarter = StarterStaters.MovingToLogo;
        }
    }
    /// <summary>
    /// Mirror of the fade-out. CurrentMenuState stays AtStart until the alpha reaches 1, so the
    /// main-list handlers do not run during the fade.
    /// </summary>
    void StarterFadingInM()
    {
        if (UberColor.a < 1)
        {
            UberColor.a += FadeColorSpeed;
        }
        else
        {
            CurrentMenuState = MenuStates.AtMain;
        }
    }
    /// <summary>
    /// Waits for the logo script to reach MenuHolding before starting the icon fade-in.
    /// </summary>
    void MovingToMenuM()
    {
        if (LogoScr.CurrState == MainMenuLogoScr.Staters.MenuHolding)
        {
            CurrStarter = StarterStaters.FadingIn;
        }
    }
    /// <summary>
    /// Chooses the next state from the running build: Gamejolt builds show GamejoltLogging and
    /// enter LoggingIn, while the editor, Steam and GOG builds go straight to awaiting input.
    /// </summary>
    void LogoWaitingM()
    {
        if (LogoScr.CurrState == MainMenuLogoScr.Staters.StartPressHolding)
        {
            StartCoroutine(PressStartTiling());
            bool GottenBuild = false;
            ApiSelektorScr.Platforms WhatBuild = ApiSelektorScr.Platforms.EditorBuild;
            WhatBuild = Trackingtong.FindRunningBuildM(ref GottenBuild);
            switch (WhatBuild)
            {
                case ApiSelektorScr.Platforms.EditorBuild:
                    CurrStarter = StarterStaters.AwaitingInput;
                    break;

                case ApiSelektorScr.Platforms.SteamBuild:
                    CurrStarter = StarterStaters.AwaitingInput;
                    break;

                case ApiSelektorScr.Platforms.GamejoltBuild:
                    GamejoltLogging.SetActive(true);
                    CurrStarter = StarterStaters.LoggingIn;
                    break;

                case ApiSelektorScr.Platforms.GOG_Build:
                    CurrStarter = StarterStaters.AwaitingInput;
                    break;
            }
        }
    }
    /// <summary>
    /// Called every Update, so the component follows the current screen without separate enter or
    /// exit code.
    /// </summary>
    void DrawBlackScreen(bool On)
    {
        GetComponent<MenuBlackScreenScript>().enabled = On;
    }
    /// <summary>
    /// Half a second each of "_" and a space, then starts a fresh copy of itself, giving a
    /// one-second blink cycle.
    /// </summary>
    IEnumerator StripperChanger()
    {
        StripperLiner = "_";
        yield return new WaitForSeconds(.5f);
        StripperLiner = " ";
        yield return new WaitForSeconds(.5f);
        StartCoroutine(StripperChanger());
    }
    /// <summary>
    /// Handles movement, Continue, Load, Options and back on the main list. Confirms on New Game
    /// and Exit are handled by SelectedNewGame and SelectedExit, which run after this call.
    /// </summary>
    void AtMainSelector(OverSelect Down, OverSelect Up)
    {
        // The dead zone is strictly between -0.5 and 0.5; a reading of exactly ±0.5 counts as a
        // push. Down selects the Down argument and up selects the Up argument.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            OverSelecting = Down;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            OverSelecting = Up;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                switch (OverSelecting)
                {
                    case OverSelect.Continue:
                        string Canzene = "";
                        // Chooses the resume scene of the Database's current slot with the same
                        // GeneralList[69] rule used in Start. Any slot number other than 1–3
                        // leaves the name empty, which cannot be streamed.
                        switch (GamePlayerPrefList.Database.CurrentFile)
                        {
                            case 1:
                                if (GamePlayerPrefList.Database.File1Lists.GeneralList[69].PrefValue == 1)
                                {
                                    Canzene = GamePlayerPrefList.Database.File1Lists.StringsList[4].Text;
                                }
                                else
                                {
                                    Canzene = GamePlayerPrefList.Database.File1Lists.StringsList[1].Text;
                                }
                                break;
                            case 2:
                                if (GamePlayerPrefList.Database.File2Lists.GeneralList[69].PrefValue == 1)
                                {
                                    Canzene = GamePlayerPrefList.Database.File2Lists.StringsList[4].Text;
                                }
                                else
                                {
                                    Canzene = GamePlayerPrefList.Database.File2Lists.StringsList[1].Text;
                                }
                                break;
                            case 3:
                                if (GamePlayerPrefList.Database.File3Lists.GeneralList[69].PrefValue == 1)
                                {
                                    Canzene = GamePlayerPrefList.Database.File3Lists.StringsList[4].Text;
                                }
                                else
                                {
                                    Canzene = GamePlayerPrefList.Database.File3Lists.StringsList[1].Text;
                                }
                                break;
                        }
                        // Only a streamable scene starts the quick load and moves to FakU.
                        // Otherwise the Back sound plays and the menu stays put.
                        if (Application.CanStreamedLevelBeLoaded(Canzene))
                        {
                            GetComponent<AudioSource>().PlayOneShot(StartSound);
                            GamePlayerPrefList.Database.QuickLoadGameFunction();
                            CurrentMenuState = MenuStates.FakU;
                        }
                        else
                        {
                            GetComponent<AudioSource>().PlayOneShot(Back);
                        }
                        break;

                    case OverSelect.Load:
                        GetComponent<AudioSource>().PlayOneShot(Accept);
                        CurrentMenuState = MenuStates.AtLoad;
                        LoadCurrState = LoadGameStates.SelectingFile;
                        // Opens the load list on the slot from CurrentFilePref, with 0 (also the
                        // value for a missing key) mapped to File1. Any other value keeps the
                        // previous LoadGameFile.
                        switch (PlayerPrefs.GetInt("CurrentFilePref"))
                        {
                            case 1:
                                LoadGameFile = LoadGameSelect.File1;
                                break;

                            case 2:
                                LoadGameFile = LoadGameSelect.File2;
                                break;

                            case 3:
                                LoadGameFile = LoadGameSelect.File3;
                                break;

                            case 0:
                                LoadGameFile = LoadGameSelect.File1;
                                break;
                        }
                        break;

                    case OverSelect.Options:
                        GetComponent<AudioSource>().PlayOneShot(Accept);
                        CurrentMenuState = MenuStates.AtOptions;
                        break;

                    default:
                        break;
                }
            }
        }
        // Back clears every highlight, resets SetteTime and BouncedLogo and starts the icon
        // fade-out. CurrentMenuState returns to AtStart, so the start sequence runs again from
        // FadingOut.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOff, ExitOff);
                GetComponent<AudioSource>().PlayOneShot(Back);
                SetteTime = false;
                BouncedLogo = false;
                CurrStarter = StarterStaters.FadingOut;
                CurrentMenuState = MenuStates.AtStart;
            }
        }
    }
    /// <summary>
    /// Only moves the highlighted new-game slot. Confirm and back for that screen are handled by
    /// SelectedNewGameFile and BackToMainMenu.
    /// </summary>
    void AtFilesSelectorNew(NewGameSelect Left, NewGameSelect Right)
    {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            NewGameFile = Left;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            NewGameFile = Right;
            LimitedStick = true;
        }
    }
    /// <summary>
    /// Load slot list: moves the highlight, opens the load prompt, handles back and opens the
    /// delete prompt on D.
    /// </summary>
    void AtFilesSelectorLoad(LoadGameSelect Left, LoadGameSelect Right)
    {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            LoadGameFile = Left;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            LoadGameFile = Right;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                // Confirm is accepted only when the slot's StringsList[1] scene can be streamed.
                // An empty slot plays no sound and stays on this screen.
                switch (LoadGameFile)
                {
                    case LoadGameSelect.File1:
                        if (Application.CanStreamedLevelBeLoaded(GamePlayerPrefList.Database.File1Lists.StringsList[1].Text))
                        {
                            GetComponent<AudioSource>().PlayOneShot(Accept);
                            LoadCurrState = LoadGameStates.AreYouSure;
                        }
                        break;

                    case LoadGameSelect.File2:
                        if (Application.CanStreamedLevelBeLoaded(GamePlayerPrefList.Database.File2Lists.StringsList[1].Text))
                        {
                            GetComponent<AudioSource>().PlayOneShot(Accept);
                            LoadCurrState = LoadGameStates.AreYouSure;
                        }
                        break;

                    case LoadGameSelect.File3:
                        if (Application.CanStreamedLevelBeLoaded(GamePlayerPrefList.Database.File3Lists.StringsList[1].Text))
                        {
                            GetComponent<AudioSource>().PlayOneShot(Accept);
                            LoadCurrState = LoadGameStates.AreYouSure;
                        }
                        break;
                }
            }
        }
        // && binds tighter than ||. With a controller connected, button 1 leaves at once. Without
        // one, it also needs UniversalBackLimiter clear and D not pressed this frame.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") && Trackingtong.CheckBoolIfControllerConnectedM() || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") && !Trackingtong.CheckBoolIfControllerConnectedM() && !NewInputListenerTaltezoScr.Instance.UniversalBackLimiter && !Keyboard.current.dKey.wasPressedThisFrame)
        {
            NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
            GetComponent<AudioSource>().PlayOneShot(Back);
            CurrentMenuState = MenuStates.AtMain;
        }
        // The delete check reads the File<n>SaveScene pref of the CurrentFilePref slot, which
        // OnGUI keeps equal to the highlighted slot.
        if (Keyboard.current.dKey.wasPressedThisFrame)
        {
            AcceptLimiter2 = true;
            if (Application.CanStreamedLevelBeLoaded(PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene")))
            {
                GetComponent<AudioSource>().PlayOneShot(Accept);
                LoadCurrState = LoadGameStates.SureToDelete;
            }
        }
    }
    /// <summary>
    /// Called every frame on the main list with exactly one On texture, and with all Off textures
    /// when leaving it, so no highlight remains during the fades.
    /// </summary>
    void AtMainTextureSetter(Texture2D NewGame, Texture2D Continue, Texture2D Load, Texture2D Options, Texture2D Exit)
    {
        CurrentNewGame = NewGame;
        CurrentContinue = Continue;
        CurrentLoad = Load;
        CurrentOptions = Options;
        CurrentExit = Exit;
    }
    /// <summary>
    /// Back from the new-game slot list, guarded by UniversalBackLimiter so a single press triggers
    /// one back action.
    /// </summary>
    void BackToMainMenu()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Back);
                CurrentMenuState = MenuStates.AtMain;
            }
        }
    }
    /// <summary>
    /// Yes loads the slot through the Database's LoadGameFunction and moves to FakU. No, or button
    /// 1, returns to the slot list.
    /// </summary>
    void AtSureLoad()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                switch (AreYouNewGame)
                {
                    case SureNewGame.Yes:
                        GetComponent<AudioSource>().PlayOneShot(StartSound);
                        GamePlayerPrefList.Database.LoadGameFunction();
                        CurrentMenuState = MenuStates.FakU;
                        break;
                    case SureNewGame.No:
                        GetComponent<AudioSource>().PlayOneShot(Back);
                        LoadCurrState = LoadGameStates.SelectingFile;
                        break;
                }
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Back);
                LoadCurrState = LoadGameStates.SelectingFile;
            }
        }
    }
    /// <summary>
    /// Yes calls FileDeleteFunction and returns to the load list. No and button 1 only return.
    /// </summary>
    void AtFileDelete()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                switch (AreYouNewGame)
                {
                    case SureNewGame.Yes:
                        GetComponent<AudioSource>().PlayOneShot(Accept);
                        GamePlayerPrefList.Database.FileDeleteFunction();
                        LoadCurrState = LoadGameStates.SelectingFile;
                        break;
                    case SureNewGame.No:
                        GetComponent<AudioSource>().PlayOneShot(Back);
                        LoadCurrState = LoadGameStates.SelectingFile;
                        break;
                }
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Back);
                LoadCurrState = LoadGameStates.SelectingFile;
            }
        }
    }
    /// <summary>
    /// Unlike AtFileDelete, Yes first blanks the File&lt;n&gt;SaveScene pref of the CurrentFilePref
    /// slot. The checks that read that pref, Awake's initial highlight and the D delete request,
    /// then fail for that slot.
    /// </summary>
    void AtFileDelete2()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                switch (AreYouNewGame)
                {
                    case SureNewGame.Yes:
                        GetComponent<AudioSource>().PlayOneShot(Accept);
                        PlayerPrefs.SetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene", "");
                        GamePlayerPrefList.Database.FileDeleteFunction();
                        NewGameCurState = NewGameStates.SelectingFile;
                        break;

                    case SureNewGame.No:
                        GetComponent<AudioSource>().PlayOneShot(Back);
                        NewGameCurState = NewGameStates.SelectingFile;
                        break;
                }
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Back);
                NewGameCurState = NewGameStates.SelectingFile;
            }
        }
    }
    /// <summary>
    /// Does not check AcceptLimiter but sets it. SelectedNewGameFile, which runs from the next
    /// frame, therefore ignores the same held button until it is released.
    /// </summary>
    void SelectedNewGame()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            AcceptLimiter = true;
            GetComponent<AudioSource>().PlayOneShot(Accept);
            AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOff, ExitOff);
            CurrentMenuState = MenuStates.AtNewGame;
            NewGameCurState = NewGameStates.SelectingFile;
        }
    }

    /// <summary>
    /// Waits two seconds of scaled time before quitting, while the death animation and sound
    /// started in SelectedExit play. Application.Quit has no effect when running in the editor.
    /// </summary>
    IEnumerator ExitTimer()
    {
        yield return new WaitForSeconds(2);
        Application.Quit();
    }
    /// <summary>
    /// Saves PlayerPrefs first so the settings changed on the menu are written out. It then finds
    /// the Player-tagged object (the local hides the Player field), moves it to z = -3, plays its
    /// death animation and sound, and enters FakU so music and screen fade while ExitTimer counts
    /// down.
    /// </summary>
    void SelectedExit()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            GetComponent<AudioSource>().PlayOneShot(Back);
            PlayerPrefs.Save();
            GameObject Player = GameObject.FindWithTag("Player");
            Player.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, -3);
            Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerDeath);
            Player.GetComponent<AudioSource>().Play();
            CurrentMenuState = MenuStates.FakU;
            StartCoroutine(ExitTimer());
        }
    }
    /// <summary>
    /// Opens the Yes/No prompt for the highlighted slot with Yes preselected. AcceptLimiter keeps
    /// the press that opened the slot list from confirming here.
    /// </summary>
    void SelectedNewGameFile()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Accept);
                CurrentMenuState = MenuStates.AtNewGame;
                NewGameCurState = NewGameStates.AreYouSure;
                AreYouNewGame = SureNewGame.Yes;
            }
        }
    }
    /// <summary>
    /// Both directions assign the same value, so the caller decides the result. Because callers
    /// pass the answer not currently shown, up or down flips between Yes and No.
    /// </summary>
    void SureNewGameSelectorYN(SureNewGame State)
    {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            LimitedStick = true;
            AreYouNewGame = State;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            LimitedStick = true;
            AreYouNewGame = State;
        }
    }
    /// <summary>
    /// Empties the name so typing starts from nothing and resets the prompt to Yes for the next
    /// time it opens.
    /// </summary>
    void ContinueToName()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                GetComponent<AudioSource>().PlayOneShot(Accept);
                AcceptLimiter = true;
                AreYouNewGame = SureNewGame.Yes;
                NameInput = "";
                NewGameCurState = NewGameStates.NameInput;
            }
        }
    }
    /// <summary>
    /// Confirm on No returns to slot selection and resets the prompt to Yes.
    /// </summary>
    void BackToNewFileSelect()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                GetComponent<AudioSource>().PlayOneShot(Back);
                AcceptLimiter = true;
                AreYouNewGame = SureNewGame.Yes;
                NewGameCurState = NewGameStates.SelectingFile;
            }
        }
    }
    /// <summary>
    /// Backspace on an empty name leaves the screen; otherwise it removes one character. New
    /// characters are appended only while Backspace, Enter and Tab are all up and the name has
    /// fewer than 9 characters.
    /// </summary>
    void LetterInputCommandKeyboard()
    {
        if (Keyboard.current.backspaceKey.wasPressedThisFrame && !NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
        {
            if (NameInput.Length == 0)
            {
                LeaveNameInputM();
            }
            else
            {
                NameInput = NameInput.Remove(NameInput.Length - 1);
            }
        }
        else if (!Keyboard.current.backspaceKey.isPressed && !Keyboard.current.enterKey.isPressed && !Keyboard.current.tabKey.isPressed && NameInput.Length < 9)
        {
            // RetrieveLastCharM is called twice, once to test for null and once to append.
            if (Trackingtong.RetrieveLastCharM() != null)
            {
                NameInput += Trackingtong.RetrieveLastCharM();
            }
        }
        // Limit the input to the max of 9 letters
        if (NameInput.Length > 9)
        {
            NameInput = NameInput.Remove(9);
        }
    }
    /// <summary>
    /// Operator precedence means Enter confirms for every input type, while button 0 counts only
    /// when CurrentInput is not MouseAndKey. BackSpace removes one character, Enter adds nothing,
    /// and every other letter appends Letter.
    /// </summary>
    void LetterInputCommandJoystick(String Letter)
    {

        if (Keyboard.current.enterKey.wasPressedThisFrame || (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4)) && CurrentInput != Explore_Movement.InputType.MouseAndKey)
        {

            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                if (CurrLetter != InputLetters.BackSpace && CurrLetter != InputLetters.Enter)
                {
                    NameInput += Letter;
                }
                if (CurrLetter == InputLetters.BackSpace)
                {
                    NameInput = NameInput.Substring(0, NameInput.Length - 1);
                }
            }
        }
    }
    /// <summary>
    /// Shared exit from the name screen. It sets the back latch so the same press is not reused,
    /// restores the placeholder "Name" and returns to slot selection.
    /// </summary>
    void LeaveNameInputM()
    {
        NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
        GetComponent<AudioSource>().PlayOneShot(Back);
        NewGameCurState = NewGameStates.SelectingFile;
        NameInput = "Name";
    }

    /// <summary>
    /// Flips Yes and No on the name screen and decides when the choice counts as confirmed.
    /// </summary>
    void ReadyToNewStateSelector(ReadyToNewGame State)
    {
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            ReadyNewState = State;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            ReadyNewState = State;
            LimitedStick = true;
        }
        bool Performing = false;

        // Keyboard users confirm with Enter. Controller users confirm Yes with Enter only, so
        // button 0 starts nothing while Yes is highlighted, and confirm No with button 0 or Enter.
        // Any other input type never confirms.
        switch (CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Keyboard.current.enterKey.wasPressedThisFrame)
                {
                    Performing = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                switch (ReadyNewState)
                {
                    case ReadyToNewGame.Yes:
                        if (Keyboard.current.enterKey.wasPressedThisFrame)
                        {
                            Performing = true;
                        }
                        break;
                    case ReadyToNewGame.No:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || Keyboard.current.enterKey.wasPressedThisFrame)
                        {
                            Performing = true;
                        }
                        break;
                }
                break;
        }
        if (Performing)
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                switch (ReadyNewState)
                {
                    case ReadyToNewGame.Yes:
                        // An empty name blocks the start and the prompt stays open.
                        if (NameInput != "")
                        {
                            GetComponent<AudioSource>().PlayOneShot(StartSound);
                            CurrentMenuState = MenuStates.FakU;
                            GamePlayerPrefList.Database.SettingPrefForNewGame();
                        }
                        break;
                    case ReadyToNewGame.No:
                        LeaveNameInputM();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the digits whose top-row or numpad key went down this frame, in the order 0 to 9.
    /// Several in one frame come out sorted; for example, 7 and 2 together give "27".
    /// </summary>
    string AddToStringNumberM()
    {
        string Val = "";
        if (Keyboard.current.digit0Key.wasPressedThisFrame || Keyboard.current.numpad0Key.wasPressedThisFrame) { Val += "0"; }
        if (Keyboard.current.digit1Key.wasPressedThisFrame || Keyboard.current.numpad1Key.wasPressedThisFrame) { Val += "1"; }
        if (Keyboard.current.digit2Key.wasPressedThisFrame || Keyboard.current.numpad2Key.wasPressedThisFrame) { Val += "2"; }
        if (Keyboard.current.digit3Key.wasPressedThisFrame || Keyboard.current.numpad3Key.wasPressedThisFrame) { Val += "3"; }
        if (Keyboard.current.digit4Key.wasPressedThisFrame || Keyboard.current.numpad4Key.wasPressedThisFrame) { Val += "4"; }
        if (Keyboard.current.digit5Key.wasPressedThisFrame || Keyboard.current.numpad5Key.wasPressedThisFrame) { Val += "5"; }
        if (Keyboard.current.digit6Key.wasPressedThisFrame || Keyboard.current.numpad6Key.wasPressedThisFrame) { Val += "6"; }
        if (Keyboard.current.digit7Key.wasPressedThisFrame || Keyboard.current.numpad7Key.wasPressedThisFrame) { Val += "7"; }
        if (Keyboard.current.digit8Key.wasPressedThisFrame || Keyboard.current.numpad8Key.wasPressedThisFrame) { Val += "8"; }
        if (Keyboard.current.digit9Key.wasPressedThisFrame || Keyboard.current.numpad9Key.wasPressedThisFrame) { Val += "9"; }
        return Val;
    }
    /// <summary>
    /// Removes one trailing character per Backspace press and leaves null or empty strings
    /// unchanged.
    /// </summary>
    void CheckStringDeleteM(ref string Stringy)
    {
        if (Keyboard.current.backspaceKey.wasPressedThisFrame && !string.IsNullOrEmpty(Stringy)) { Stringy = Stringy.Remove(Stringy.Length - 1, 1); }

    }
    /// <summary>
    /// Flips DrawResLine at most once every 0.5 seconds of Time.time.
    /// </summary>
    void BlinkInputLineM()
    {
        if (Time.time > TimeLineHolder) { TimeLineHolder = Time.time + .5f; DrawResLine = !DrawResLine; }
    }
    public enum ForcesResStates
    {
        Width,
        Height,
        LeftR,
        RightR
    }
    /// <summary>
    /// While AtResolutionForce is selected, this handles only the typed resolution and returns
    /// early. Otherwise it handles navigation, back, fullscreen (F or button 3), V-Sync (V or
    /// button 2) and the adjustment for the highlighted entry.
    /// </summary>
    void OptionsControlMethod(OptionsState Down, OptionsState Up)
    {
        bool Val = true;
        // A release of F10 frees the latch before either F10 check below runs.
        if (!Keyboard.current.f10Key.isPressed) { LockForceResPress = false; }

        if (SelectedOption == OptionsState.AtResolutionForce)
        {
            BlinkInputLineM();
            switch (Restate)
            {
                case ForcesResStates.Width:
                    // Example entry: 1, 9, 2, 0, Enter, 1, 0, 8, 0, Enter, 1, 6, Enter, 9, Enter
                    // applies 1920x1080 in fullscreen. Enter on an empty field does not advance.
                    ResWit += AddToStringNumberM();
                    CheckStringDeleteM(ref ResWit);
                    if (Keyboard.current.enterKey.wasPressedThisFrame || Keyboard.current.numpadEnterKey.wasPressedThisFrame)
                    {
                        if (ResWit != "") { Restate = ForcesResStates.Height; }
                    }
                    break;
                case ForcesResStates.Height:
                    ResHei += AddToStringNumberM();
                    CheckStringDeleteM(ref ResHei);
                    if (Keyboard.current.enterKey.wasPressedThisFrame || Keyboard.current.numpadEnterKey.wasPressedThisFrame)
                    {
                        if (ResHei != "") { Restate = ForcesResStates.LeftR; }
                    }
                    break;
                case ForcesResStates.LeftR:
                    AspL += AddToStringNumberM();
                    CheckStringDeleteM(ref AspL);
                    if (Keyboard.current.enterKey.wasPressedThisFrame || Keyboard.current.numpadEnterKey.wasPressedThisFrame)
                    {
                        if (AspL != "") { Restate = ForcesResStates.RightR; }
                    }
                    break;
                case ForcesResStates.RightR:
                    AspR += AddToStringNumberM();
                    CheckStringDeleteM(ref AspR);
                    if (Keyboard.current.enterKey.wasPressedThisFrame || Keyboard.current.numpadEnterKey.wasPressedThisFrame)
                    {
                        if (AspR != "")
                        {
                            // Only width and height are parsed here. Every camera's aspect is then
                            // set from the Database's AproximateRatioCheckerM.
                            Screen.SetResolution(int.Parse(ResWit), int.Parse(ResHei), true);
                            if (Camera.allCameras.Length != 0)
                            {
                                for (int i = 0; i < Camera.allCameras.Length; i++)
                                {
                                    Camera.allCameras[i].aspect = GamePlayerPrefList.Database.AproximateRatioCheckerM();
                                }
                            }
                            LockForceResPress = false;
                            SelectedOption = PreOption;
                        }
                    }
                    break;
            }
            // F10 here returns to PreOption without applying. It only works once F10 has been
            // released since entering.
            if (Keyboard.current.f10Key.wasPressedThisFrame && !LockForceResPress)
            {
                LockForceResPress = true;
                SelectedOption = PreOption;
            }
            // F9 clears all four fields, restarts at Width and switches to fullscreen.
            if (Keyboard.current.f9Key.wasPressedThisFrame)
            {
                Screen.fullScreen = true;
                Restate = ForcesResStates.Width;
                ParseRest = "";
                ResWit = "";
                ResHei = "";
                AspL = "";
                AspR = "";
            }
            return;
        }

        // Tracks the highlighted entry every frame so F10 can return to it.
        PreOption = SelectedOption;

        // Opening the forced-resolution entry clears the fields and switches to fullscreen before
        // typing begins.
        if (Keyboard.current.f10Key.wasPressedThisFrame && !LockForceResPress)
        {
            LockForceResPress = true;
            Screen.fullScreen = true;
            Restate = ForcesResStates.Width;
            ParseRest = "";
            ResWit = "";
            ResHei = "";
            AspL = "";
            AspR = "";
            SelectedOption = OptionsState.AtResolutionForce;
        }
        // The latch needs both axes in the dead zone here, because the same latch also gates the
        // left and right changes below.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -.5f)
        {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= .5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            SelectedOption = Up;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -.5f && !LimitedStick)
        {
            GetComponent<AudioSource>().PlayOneShot(Select);
            SelectedOption = Down;
            LimitedStick = true;
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!NewInputListenerTaltezoScr.Instance.UniversalBackLimiter)
            {
                NewInputListenerTaltezoScr.Instance.UniversalBackLimiter = true;
                GetComponent<AudioSource>().PlayOneShot(Back);
                SelectedOption = OptionsState.SFX;
                CurrentMenuState = MenuStates.AtMain;
            }
        }
        // Game Resolution And Fullscreen
        if (Keyboard.current.fKey.wasPressedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3") && !NewInputListenerTaltezoScr.Instance.UniversalHudLimiter)
        {
            // A window switches to fullscreen at the last listed mode. Fullscreen switches to a
            // window sized like the second-to-last listed mode, using the last mode's refresh
            // rate. Button 3 counts only while UniversalHudLimiter is clear; the F key does not
            // check it.
            Resolution[] Rezzez = Screen.resolutions;
            if (!Screen.fullScreen)
            {
                Screen.fullScreen = true;
                Resolution[] Rezzez2 = Screen.resolutions;
                Screen.SetResolution(Rezzez2[Rezzez2.Length - 1].width, Rezzez2[Rezzez2.Length - 1].height, true, Rezzez2[Rezzez2.Length - 1].refreshRate);
            }
            else
            {
                if (Screen.fullScreen == Val)
                {
                    Screen.fullScreen = false;
                    Rezzez = Screen.resolutions;
                    Screen.SetResolution(Rezzez[Rezzez.Length - 2].width, Rezzez[Rezzez.Length - 2].height, false, Rezzez[Rezzez.Length - 1].refreshRate);
                }
            }
        }
        // V-Sync
        if (Keyboard.current.vKey.wasPressedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
        {
            // Any vSyncCount other than 0 or 1 is also turned off, so the toggle always lands on 0
            // or 1 and UsingVSync matches it. Button 2 counts only while UniversalInteractLimiter
            // is clear.
            switch (QualitySettings.vSyncCount)
            {
                case 0:
                    QualitySettings.vSyncCount = 1;
                    Application.targetFrameRate = 60;
                    PlayerPrefs.SetInt("UsingVSync", 1);
                    break;
                case 1:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    PlayerPrefs.SetInt("UsingVSync", 0);
                    break;
                case 2:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    PlayerPrefs.SetInt("UsingVSync", 0);
                    break;
                case 3:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    PlayerPrefs.SetInt("UsingVSync", 0);
                    break;
                case 4:
                    QualitySettings.vSyncCount = 0;
                    Application.targetFrameRate = 60;
                    PlayerPrefs.SetInt("UsingVSync", 0);
                    break;
                default:
                    break;
            }
        }

        switch (SelectedOption)
        {
            case OptionsState.SFX:
                // Volume steps are whole numbers from 0 to 10, applied as 0.1 × value; for
                // example, 7 gives 0.7 on every SfxSources entry. The latch is set even at a
                // limit, so pushing past 10 or 0 makes no sound.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                {
                    LimitedStick = true;
                    if (PlayerPrefs.GetFloat("SFXVolume") < 10)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("SFXVolume", PlayerPrefs.GetFloat("SFXVolume") + 1);
                    }
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                {
                    LimitedStick = true;
                    if (PlayerPrefs.GetFloat("SFXVolume") > 0)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("SFXVolume", PlayerPrefs.GetFloat("SFXVolume") - 1);
                    }
                }
                foreach (AudioSource Sposocre in SfxSources)
                {
                    Sposocre.volume = .1f * PlayerPrefs.GetFloat("SFXVolume");
                }
                break;

            case OptionsState.Music:
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                {
                    LimitedStick = true;
                    if (PlayerPrefs.GetFloat("MusicVolume") < 10)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") + 1);
                    }
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                {
                    LimitedStick = true;
                    if (PlayerPrefs.GetFloat("MusicVolume") > 0)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") - 1);
                    }
                }
                // Music volume goes to MusicBoxScript's MuscVol rather than directly onto the
                // AudioSource.
                if (MusicSource != null)
                {
                    MusicSource.GetComponent<MusicBoxScript>().MuscVol = .1f * PlayerPrefs.GetFloat("MusicVolume");
                }

                break;

            case OptionsState.TrueResSel:
                // Mode stepping works only in fullscreen; in a window this entry ignores the
                // stick.
                if (Screen.fullScreen)
                {
                    Resolution[] AccesArrey = Screen.resolutions;
                    int Resuter = 0;
                    if (Screen.width >= AccesArrey[AccesArrey.Length - 1].width && Screen.height >= AccesArrey[AccesArrey.Length - 1].height)
                    {
                        Resuter = AccesArrey.Length - 1;
                    }
                    else if (Screen.width <= AccesArrey[0].width && Screen.height <= AccesArrey[0].height)
                    {
                        Resuter = 0;
                    }
                    else
                    {
                        bool Hugus = false;
                        for (int i = 1; i < AccesArrey.Length; i++)
                        {
                            if (Screen.width >= AccesArrey[i].width && Screen.height >= AccesArrey[i].height)
                            {
                                Resuter = i;
                                Hugus = true;
                            }
                        }
                        if (!Hugus)
                        {
                            Resuter = 1;
                        }
                    }

                    // Keeps the index valid when the fallback value 1 exceeds a one-entry list:
                    // with one mode it becomes 0.
                    Resuter = Mathf.Clamp(Resuter, 0, AccesArrey.Length - 1);

                    bool GotAResu = false;
                    int Adder = 0;
                    Resolution Storer = Screen.currentResolution;

                    // The test here is strict (> 0.5), unlike the ≥ 0.5 used elsewhere, so a
                    // reading of exactly 0.5 does not step. Pushing past either end plays Back and
                    // leaves the index unchanged.
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > .5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GotAResu = true;
                        if (Resuter + 1 < AccesArrey.Length)
                        {
                            GetComponent<AudioSource>().PlayOneShot(Select);
                            Adder++;
                        }
                        else
                        {
                            GetComponent<AudioSource>().PlayOneShot(Back);
                        }
                    }
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GotAResu = true;
                        if (Resuter > 0)
                        {
                            GetComponent<AudioSource>().PlayOneShot(Select);
                            Adder--;
                        }
                        else
                        {
                            GetComponent<AudioSource>().PlayOneShot(Back);
                        }
                    }

                    // After the first request, each following call runs only while
                    // Screen.currentResolution still equals Storer. The size change only applies at
                    // the end of the frame, so Storer is marked as unmatched and they do not run now.
                    if (GotAResu)
                    {
                        // Example: at index 1 of three modes, right gives index 2, and
                        // SetResolution requests that mode with its own refresh rate.
                        Resuter += Adder;
                        Resuter = Mathf.Clamp(Resuter, 0, AccesArrey.Length - 1);
                        // Trigger Glitch Protection
                        Resolution TempHold = AccesArrey[Resuter];

                        Screen.SetResolution(AccesArrey[Resuter].width, AccesArrey[Resuter].height, true, AccesArrey[Resuter].refreshRate);
                        Storer.width = -1;
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, Screen.fullScreen);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.ExclusiveFullScreen);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.FullScreenWindow);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.MaximizedWindow);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, Screen.fullScreen, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.ExclusiveFullScreen, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.FullScreenWindow, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.MaximizedWindow, TempHold.refreshRate);
                                Resuter += Adder;
                                Resuter = Mathf.Clamp(Resuter, 0, AccesArrey.Length - 1);
                            }
                        }




                        TempHold = AccesArrey[Resuter];

                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, Screen.fullScreen, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.ExclusiveFullScreen, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.FullScreenWindow, TempHold.refreshRate);
                            }
                        }
                        if (Screen.currentResolution.width == Storer.width)
                        {
                            if (Screen.currentResolution.height == Storer.height)
                            {
                                Screen.SetResolution(TempHold.width, TempHold.height, FullScreenMode.MaximizedWindow, TempHold.refreshRate);
                            }
                        }

                        // Saves the index so that CommitTheFirstRezM restores this mode at the
                        // next fullscreen start.
                        PlayerPrefs.SetInt("HeldRezzIndexer", Resuter);
                        GotAResu = false;
                    }
                }
                break;

            case OptionsState.ResolutionSel:
                // Right steps the aspect through 1.5, 1.333333, 1.25, 1.777778 and 1.6, and left
                // steps back; the ends do not wrap. Comparisons are exact, so a stored value
                // outside these five, such as the camera aspect Awake can store, matches no branch
                // and the stick does nothing.
                if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.500f)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.333333f);
                    }
                }
                else if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.333333f)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.250f);
                    }
                    else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.500f);
                    }
                }
                else if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.250f)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.777778f);
                    }
                    else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.333333f);
                    }
                }
                else if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.777778f)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.600f);
                    }
                    else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.250f);
                    }
                }
                else if (PlayerPrefs.GetFloat("AspectRatioPref") == 1.600f)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetFloat("AspectRatioPref", 1.777778f);
                    }
                }

                // The chosen ratio is pushed to the main camera only when it differs from the
                // camera's current aspect.
                if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().aspect != PlayerPrefs.GetFloat("AspectRatioPref"))
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().aspect = PlayerPrefs.GetFloat("AspectRatioPref");
                }
                break;

            case OptionsState.Vibration:
                // ScreenFilterGamma
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x != 0)
                {
                    // Uses the raw stick value, so the change is continuous and scaled by
                    // Time.deltaTime, and pushing right lowers the stored gamma. Example: x = 1,
                    // SecondModSpeed 0.2 and a 0.016 s frame lower it by 0.0032, after which it is
                    // clamped to MinOpp..MaxOpp.
                    float Gamma = PlayerPrefs.GetFloat("ScreenFilterGamma");
                    Gamma -= NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x * ScreenBlackOvlFab.Mainer.SecondModSpeed * Time.deltaTime;
                    Gamma = Mathf.Clamp(Gamma, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
                    PlayerPrefs.SetFloat("ScreenFilterGamma", Gamma);
                    ScreenBlackOvlFab.Mainer.RefreshFilterM();
                }
                break;

            case OptionsState.AtControls:
                // Confirm calls KeyBindingManagerScr's CanvasAblerM(true) and sets
                // MenuStates.Null, in which Update only switches the black screen off.
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
                {
                    if (!AcceptLimiter)
                    {
                        AcceptLimiter = true;
                        CurrentMenuState = MenuStates.Null;
                        KeyBindingManagerScr.Instance.CanvasAblerM(true);
                    }
                }
                break;

            case OptionsState.TextSpeed:
                // DialogsLetterSpeed toggles between 1 and 0: left from 1 sets 0, and right from
                // any other value sets 1.
                if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -.5f && !LimitedStick)
                    {
                        LimitedStick = true;
                        GetComponent<AudioSource>().PlayOneShot(Select);
                        PlayerPrefs.SetInt("DialogsLetterSpeed", 0);
                    }
                }
                else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= .5f && !LimitedStick)
                {
                    LimitedStick = true;
                    GetComponent<AudioSource>().PlayOneShot(Select);
                    PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
                }
                break;
        }
    }
    /// <summary>
    /// Applies the fullscreen flag first, waits for two end-of-frame points, then requests the size
    /// with the fullscreen flag as it stands at that moment.
    /// </summary>
    public IEnumerator WaitForScreenChange(int X, int Y, bool fullscreen, int Fresh)
    {
        int width = X;
        int height = Y;
        Screen.fullScreen = fullscreen;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Screen.SetResolution(width, height, Screen.fullScreen, Fresh);
    }

    /// <summary>
    /// Writes the detected input type into CurrentInput through ref once per Update.
    /// </summary>
    void ControllerDetetctionFunction()
    {
        // Looking for controllers
        Trackingtong.CheckIfControllerConnectedM(ref CurrentInput);
    }

    /// <summary>
    /// Draws guides only for MouseAndKey and PcController, and only on the load, new-game and
    /// options screens. Options adds a second guide in ButtonsRectV.
    /// </summary>
    void KeysGuideDrawMethod()
    {
        switch (CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                switch (CurrentMenuState)
                {
                    case MenuStates.AtLoad:
                        GUI.DrawTexture(ButtonsRect, LoadKeys);
                        break;

                    case MenuStates.AtNewGame:
                        GUI.DrawTexture(ButtonsRect, NewKeys);
                        break;

                    case MenuStates.AtOptions:
                        GUI.DrawTexture(ButtonsRect, OptionsKeys);
                        GUI.DrawTexture(ButtonsRectV, OptionsKeysV);
                        break;
                }
                break;

            case Explore_Movement.InputType.PcController:
                switch (CurrentMenuState)
                {
                    case MenuStates.AtLoad:
                        GUI.DrawTexture(ButtonsRect, LoadButtons);
                        break;

                    case MenuStates.AtNewGame:
                        GUI.DrawTexture(ButtonsRect, NewButtons);
                        break;

                    case MenuStates.AtOptions:
                        GUI.DrawTexture(ButtonsRect, OptionsButtons);
                        GUI.DrawTexture(ButtonsRectV, OptionsButtonsV);
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Alpha drops by 0.02 per frame, so the white flash clears after about 50 frames from alpha 1.
    /// The logo is then started and the sequence waits for it.
    /// </summary>
    void KillTheWhite()
    {
        if (WhiteColor.a > 0)
        {
            WhiteColor.a -= .02f;
        }
        else
        {
            if (!SetteTime)
            {
                LogoScr.StartMeM();
                CurrStarter = StarterStaters.AwaitingLogo;
            }
        }
    }
    /// <summary>
    /// Drawn on every GUI call; at alpha 0 it is invisible but still drawn.
    /// </summary>
    void DrawWhite()
    {
        GUI.color = WhiteColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
    }

    /// <summary>
    /// Shows the text for 0.8 s and clears it for 0.8 s, then starts a new copy of itself for the
    /// next cycle.
    /// </summary>
    IEnumerator PressStartTiling()
    {
        PressTarter = "Press Start";
        yield return new WaitForSeconds(.8f);
        PressTarter = "";
        yield return new WaitForSeconds(.8f);
        StartCoroutine(PressStartTiling());
    }
    /// <summary>
    /// Marks the logo bounce finished once Time.time passes MaxTime. This happens only after
    /// SetteTime is set, and only once until BouncedLogo is cleared.
    /// </summary>
    void DrawLogoM()
    {
        if (!BouncedLogo)
        {
            if (SetteTime)
            {
                if (Time.time > MaxTime)
                {
                    BouncedLogo = true;
                }
            }
        }
    }

    /// <summary>
    /// Shows the Press Start object while waiting. A confirm with button 0 (either slot), 7 or 8
    /// sets AcceptLimiter, so the same press cannot confirm on the main list. The Enter path in the
    /// else branch does not set it.
    /// </summary>
    void AtStartButtonPress()
    {
        if (CurrentMenuState != MenuStates.Starting)
        {
            if (CurrentMenuState == MenuStates.AtStart)
            {
                if (!StartPressObjt.activeInHierarchy)
                {
                    StartPressObjt.SetActive(true);
                }
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 8"))
                {
                    AcceptLimiter = true;
                    GetComponent<AudioSource>().PlayOneShot(Accept);
                    AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOff, ExitOff);
                    switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
                    {
                        case 0:
                            Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerRun);
                            break;

                        case 1:
                            Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerRun);
                            break;
                    }
                    StartPressObjt.SetActive(false);
                    // Starts the move to the menu: the earth ball rotates, the logo moves to its
                    // menu position and the camera follows MenuAnchorObjt. MovingToMenuM then
                    // waits for the logo to settle.
                    EarthBallScr.CurrState = EarthBallMenuScr.Staters.Rotting;
                    LogoScr.CurrState = MainMenuLogoScr.Staters.TrasitioningToMenu;
                    CameraMan.OtherToFollow = MenuAnchorObjt;
                    CurrStarter = StarterStaters.MovingToMenu;
                }
                else if (Keyboard.current.enterKey.wasPressedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7"))
                {
                    GetComponent<AudioSource>().PlayOneShot(Accept);
                    AtMainTextureSetter(NewGameOff, ContinueOff, LoadOff, OptionsOff, ExitOff);
                    switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
                    {
                        case 0:
                            Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerRun);
                            break;

                        case 1:
                            Player.GetComponent<tk2dSpriteAnimator>().Play(Player.GetComponent<MainMenuCharacterScript>().PlayerRun);
                            break;
                    }
                    StartPressObjt.SetActive(false);
                    EarthBallScr.CurrState = EarthBallMenuScr.Staters.Rotting;
                    LogoScr.CurrState = MainMenuLogoScr.Staters.TrasitioningToMenu;
                    CameraMan.OtherToFollow = MenuAnchorObjt;
                    CurrStarter = StarterStaters.MovingToMenu;
                }
            }
        }
    }

    /// <summary>
    /// Update and OnGUI both switch on these. FakU and Starting fade out music and screen, Null
    /// leaves input to the key-binding canvas, and StillHolding does nothing in either method.
    /// </summary>
    public enum MenuStates
    {
        AtMain,
        AtNewGame,
        AtLoad,
        AtOptions,
        Starting,
        AtStart,
        FakU,
        StillHolding,
        Null
    }
    /// <summary>
    /// Main-list entries. Navigation follows this order with wrap-around at both ends, as set by
    /// the AtMainSelector calls in Update.
    /// </summary>
    public enum OverSelect
    {
        NewGame,
        Continue,
        Load,
        Options,
        Exit
    }
    /// <summary>
    /// Sub-states of AtStart, stepped by Update's AtStart switch. AwaitingLogo, MovingToMenu and
    /// MovingToLogo wait for states reported by the logo script.
    /// </summary>
    public enum StarterStaters
    {
        UnFading,
        AwaitingLogo,
        AwaitingInput,
        MovingToMenu,
        MovingToLogo,
        FadingIn,
        FadingOut,
        LoggingIn
    }
    /// <summary>
    /// Steps of the new-game flow: slot list, Yes/No prompt, then name entry.
    /// </summary>
    public enum NewGameStates
    {
        SelectingFile,
        AreYouSure,
        NameInput,
        DeletingFile
    }
    /// <summary>
    /// Load flow: slot list, load prompt, and the delete prompt opened with D.
    /// </summary>
    public enum LoadGameStates
    {
        SelectingFile,
        AreYouSure,
        SureToDelete
    }
    public enum NewGameSelect
    {
        File1,
        File2,
        File3
    }
    public enum LoadGameSelect
    {
        File1,
        File2,
        File3
    }
    /// <summary>
    /// Shared by the new-game, load and delete prompts; AreYouNewGame holds the answer currently
    /// shown.
    /// </summary>
    public enum SureNewGame
    {
        Yes,
        No
    }
    /// <summary>
    /// Answer on the name screen, held in ReadyNewState separately from the SureNewGame prompts.
    /// </summary>
    public enum ReadyToNewGame
    {
        Yes,
        No
    }
    /// <summary>
    /// Enum order is not the on-screen order; navigation comes from the Down/Up pairs passed to
    /// OptionsControlMethod in Update.
    /// </summary>
    public enum OptionsState
    {
        SFX,
        Music,
        ResolutionSel,
        Vibration,
        TextSpeed,
        TrueResSel,
        AtControls,
        AtResolutionForce
    }
    /// <summary>
    /// Compared with CurrLetter in LetterInputCommandJoystick, where only BackSpace and Enter get
    /// special handling.
    /// </summary>
    public enum InputLetters
    {
        A,
        B,
        C,
        D,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Blank,
        Enter,
        BackSpace
    }
}
