/*
 * Runs an in-game pause menu as a state machine: Update reads stick and button input through
 * NewInputListenerTaltezoScr, moves between the main list, quit confirmation, options and controls
 * screens, and writes option changes straight to PlayerPrefs, QualitySettings, Screen and the
 * brightness overlay. OnGUI only reads that state to draw labels, cursors and arrows on a 1024x768
 * layout scaled to the screen. A shared LimitedStick latch turns a held stick into single steps.
 * Enabling the component resets it to Resume; PauseQuitM returns control to Explore_Movement and
 * disables it, and OnDisable clears every drawer element keyed by AllHashesArray.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class PauseMenuScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance whose Explore_Movement is not the hero; later non-hero
    /// instances destroy their whole GameObject, while hero instances never read or write it.
    /// </summary>
    public static PauseMenuScript BigPause;
    /// <summary>
    /// Both flags are reset to false when an instance becomes BigPause; the music branch of
    /// OptionsControlMethod sets SwitchingSFX to true after pushing a new music volume.
    /// </summary>
    public bool SwitchingSFX;
    public bool SwitchingMusic;
    /// <summary>
    /// Applied to GUI.depth in OnGUI and passed as the layer to every DrawManagerScr draw call, so
    /// all menu elements share one depth.
    /// </summary>
    public int GuiDepth;
    /// <summary>
    /// One texture serves as the selection pointer and, when drawn with a negative width so it is
    /// mirrored, as the left-hand option arrow.
    /// </summary>
    public Texture2D MaskCursor;
    /// <summary>
    /// Horizontal cursor positions per entry: CursorX for Resume and for both rows of the quit
    /// confirmation, CursorX2 for Controls, CursorX3 for Quit and CursorX4 for Options.
    /// </summary>
    public int CursorX;
    public int CursorX2;
    public int CursorX3;
    public int CursorX4;
    /// <summary>
    /// Vertical cursor rows for each main-list entry; the confirmation reuses CursorResumeY for
    /// "No" and CursorQuitY for "Yes".
    /// </summary>
    public int CursorResumeY;
    public int CursorControlsY;
    public int CursorOptionsY;
    public int CursorQuitY;
    /// <summary>
    /// Width and height of every cursor and arrow drawing; left arrows pass -CursorSizeX to mirror
    /// the texture.
    /// </summary>
    public int CursorSizeX;
    public int CursorSizeY;
    /// <summary>
    /// Top-left anchors for the four main-list labels in 1024x768 layout units; the confirmation
    /// reuses ResumeX/ResumeY for "No" and ResumeX/QuitY for "Yes".
    /// </summary>
    public int ResumeX;
    public int ResumeY;
    public int ControlsX;
    public int ControlsY;
    public int OptionsX;
    public int OptionsY;
    public int QuitX;
    public int QuitY;
    /// <summary>
    /// Options screen layout; OtherTitleRect and OtherValueRect hold the brightness row,
    /// OtherTitleRect2 and OtherValueRect2 the resolution row.
    /// </summary>
    public Rect SfxTitleRect;
    public Rect SfxValueRect;
    public Rect MusicTitleRect;
    public Rect MusicValueRect;
    public Rect OtherTitleRect;
    public Rect OtherValueRect;
    public Rect OtherTitleRect2;
    public Rect OtherValueRect2;
    public Rect VSyncTitleRect;
    public Rect VSyncSquareRect;
    /// <summary>
    /// LeftOptionArrowX and RightOptionArrowX frame the volume and brightness rows at the Y values
    /// below; the X2 pair with ResArrowY frames the resolution row.
    /// </summary>
    public int LeftOptionArrowX;
    public int RightOptionArrowX;
    public int SfxArrowY;
    public int MusicArrowY;
    public int BrightnessArrowY;
    public int LeftOptionArrowX2;
    public int RightOptionArrowX2;
    public int ResArrowY;
    public GUIStyle LettersStyle;
    public Texture2D KeyInputText;
    public Texture2D ContInputText;
    public Rect InputDrawRect;
    /// <summary>
    /// Shown next to "V-Sync": CheckBox while QualitySettings.vSyncCount is non-zero, UnCheckBox
    /// while it is zero.
    /// </summary>
    public Texture2D CheckBox;
    public Texture2D UnCheckBox;
    private int ScrWid;
    private int ScreHei;
    /// <summary>
    /// Scale-only transform from the 1024x768 layout to the current screen, rebuilt in Awake and
    /// every Update and applied to GUI.matrix at the start of OnGUI.
    /// </summary>
    private Matrix4x4 matrix;
    /// <summary>
    /// Frame number up to which QuitterM ignores the close input; OnEnable sets it to
    /// Time.frameCount plus EscapeTimeValue.
    /// </summary>
    public float EscapeTimeHolder;
    /// <summary>
    /// Options legends: the Keys pair is drawn when no controller is connected, the Buttons pair
    /// when one is, in ButtonsRect and ButtonsRectV.
    /// </summary>
    public Texture2D OptionsKeys;
    public Texture2D OptionsKeysV;
    public Texture2D OptionsButtons;
    public Texture2D OptionsButtonsV;
    public Rect ButtonsRect;
    public Rect ButtonsRectV;

    /// <summary>
    /// Active screen; Update and OnGUI both branch on it, and OnEnable resets it to Selecting.
    /// </summary>
    public OverPauseMenuStates PauseState;
    public StartMenuOptions MenuSelection;
    public SureMenuOptions SureState;
    public OptionsState SelectedOption;
    public AudioSource AuSource;
    /// <summary>
    /// Most clips play through Explorer.Trackingtong.PlayOneShotOnSecondary; the resolution row
    /// plays Selectioner and Back on this GameObject's own AudioSource instead.
    /// </summary>
    public AudioClip Pause;
    public AudioClip Back;
    public AudioClip Accept;
    public AudioClip Selectioner;
    /// <summary>
    /// Explore_Movement on the same GameObject, fetched in Awake; its Trackingtong member supplies
    /// controller detection, sound playback and SFX volume.
    /// </summary>
    private Explore_Movement Explorer;
    /// <summary>
    /// OnEnable sets this to 20 before QuitterM first reads the holder, so the close delay is 20
    /// frames.
    /// </summary>
    float EscapeTimeValue = 1f;
    /// <summary>
    /// Horizontal shift applied to the resolution value rect when the game is windowed and the
    /// label reads "Windowed".
    /// </summary>
    public int WindowedOffsetX;
    public Rect SureYouWantRect;
    /// <summary>
    /// Edge-trigger latch for stick input: a move fires only while it is false and sets it true,
    /// and it returns to false only once the stick is back inside the -0.5 to 0.5 dead zone, so
    /// holding a direction moves one step.
    /// </summary>
    private bool LimitedStick;

    /// <summary>
    /// The order of this array matters: TaltezoGUI and the recycle methods refer to entries by
    /// index.
    /// </summary>
    private int[] AllHashesArray = new int[] {Animator.StringToHash("LeftCursoHash"), Animator.StringToHash("RightCursorHash"), Animator.StringToHash("OverOptionsStrings1"), Animator.StringToHash("OverOptionsStrings2"), Animator.StringToHash("OverOptionsStrings3"), Animator.StringToHash("OverOptionsStrings4"), Animator.StringToHash("ControlsImageHash"),
                                                      Animator.StringToHash("KeyboardImageHash"), Animator.StringToHash("OptionsTitle1Hash"), Animator.StringToHash("OptionsTitle2Hash"), Animator.StringToHash("OptionsTitle3Hash"), Animator.StringToHash("OptionsTitle4Hash"), Animator.StringToHash("OptionsTitle5Hash"), Animator.StringToHash("OptionsSfxNumberHash")
                                                      , Animator.StringToHash("OptionsVolumeNumberHash"), Animator.StringToHash("OptionsVSyncBoxHash"), Animator.StringToHash("OptionsRezzTestHash"), Animator.StringToHash("OptionsBrightnessBoxHash"), Animator.StringToHash("OptionsButtonsLegend1Hash"), Animator.StringToHash("OptionsButtonsLegend2Hash"),
                                                      Animator.StringToHash("QuitTitleHash"), Animator.StringToHash("QuitText1Hash"), Animator.StringToHash("QuitText2Hash") };

    /// <summary>
    /// AtControls is entered after the key binding canvas is enabled; OnGUI draws nothing for it
    /// and Update has no input case for it.
    /// </summary>
    public enum OverPauseMenuStates
    {
        Selecting,
        Sure,
        AtControls,
        AtOptions,
    }

    /// <summary>
    /// Declaration order differs from on-screen order; the StateSwitcher calls in Update define the
    /// wrap-around sequence Resume, Controls, Options, Quit.
    /// </summary>
    public enum StartMenuOptions
    {
        Resume,
        Quit,
        Controls,
        Options,
    }

    /// <summary>
    /// No is the top row and Yes the bottom; since both stick directions toggle, the order has no
    /// other effect.
    /// </summary>
    public enum SureMenuOptions
    {
        No,
        Yes,
    }

    /// <summary>
    /// Options rows. Vibration drives the brightness row through ScreenFilterGamma and TrueResSel
    /// the resolution row; AtOptionsOverM only cycles SFX, Music, TrueResSel and Vibration, so
    /// ResolutionSel and TextSpeed are reached only if SelectedOption is set to them directly.
    /// </summary>
    public enum OptionsState
    {
        SFX,
        Music,
        ResolutionSel,
        Vibration,
        TextSpeed,
        TrueResSel,
    }



    /// <summary>
    /// Builds the GUI scale matrix, caches Explore_Movement and, for non-hero objects, claims the
    /// BigPause slot or removes the duplicate.
    /// </summary>
    void Awake()
    {
        // Layout is authored at 1024x768; on a 1920x1080 screen the scale is (1.875, 1.40625, 1),
        // so a label at x 512 lands at pixel 960.
        float h = 768f;
        float w = 1024f;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / w, Screen.height / h, 1));

        GUI.matrix = matrix;
        Explorer = GetComponent<Explore_Movement>();
        // Hero objects skip the singleton check entirely, so they are never destroyed here and
        // never become BigPause.
        if (!Explorer.IsHero)
        {
            if (BigPause == null)
            {
                BigPause = this;
                BigPause.SwitchingSFX = false;
                BigPause.SwitchingMusic = false;
            }
            else
            {
                // Destroys the whole GameObject, not just this component, so every other script on
                // the duplicate goes with it.
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Runs each time the menu opens: every open starts on the main list with Resume highlighted
    /// and SFX preselected for options. SureState is not reset, so the confirmation keeps its last
    /// choice.
    /// </summary>
    void OnEnable()
    {

        PauseState = OverPauseMenuStates.Selecting;
        MenuSelection = StartMenuOptions.Resume;

        // Example: opened at frame 500, EscapeTimeHolder becomes 520 and QuitterM accepts the
        // close input only from frame 521.
        EscapeTimeValue = 20;
        EscapeTimeHolder = Time.frameCount + EscapeTimeValue;

        SelectedOption = OptionsState.SFX;
        GetComponent<MenuBlackScreenScript>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The brightness readout and brightness row need the overlay; while
        // ScreenBlackOvlFab.Mainer stays null, a new one is spawned from Resources through
        // ObjectPool every frame.
        if (ScreenBlackOvlFab.Mainer == null)
        {
            ObjectPool.Spawn(Resources.Load<Component>("Prefabs/Misc Prefabs/Screen Overlayer Fab"));
        }
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        // Rebuilt every frame so a resolution change made on the options screen is reflected in
        // the next OnGUI pass.
        float h = 768f;
        float w = 1024f;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / w, Screen.height / h, 1));
        
        
        // The darkening backdrop is turned off while the brightness row is selected and on the
        // controls screen, and back on in every other state; the enabled checks avoid setting it
        // again each frame.
        if(PauseState == OverPauseMenuStates.AtOptions && SelectedOption == OptionsState.Vibration)
        {
            if (GetComponent<MenuBlackScreenScript>().enabled == true)
            {
                GetComponent<MenuBlackScreenScript>().enabled = false;
            }
        }
        else if (PauseState == OverPauseMenuStates.AtControls)
        {
            if (GetComponent<MenuBlackScreenScript>().enabled == true)
            {
                GetComponent<MenuBlackScreenScript>().enabled = false;
            }
        }
        else
        {
            if (GetComponent<MenuBlackScreenScript>().enabled == false)
            {
                GetComponent<MenuBlackScreenScript>().enabled = true;
            }
        }
        

        // Per-state input; AtControls has no case here, so in that state only QuitterM runs.
        switch (PauseState)
        {
            case OverPauseMenuStates.Selecting:
                // Each StateSwitcher call passes the entry above and the entry below, forming the
                // loop Resume, Controls, Options, Quit, Resume going down and the reverse going
                // up.
                switch (MenuSelection)
                {
                    case StartMenuOptions.Resume:
                        StateSwitcher(StartMenuOptions.Quit, StartMenuOptions.Controls);
                        break;
                    case StartMenuOptions.Controls:
                        StateSwitcher(StartMenuOptions.Resume, StartMenuOptions.Options);
                        break;
                    case StartMenuOptions.Options:
                        StateSwitcher(StartMenuOptions.Controls, StartMenuOptions.Quit);
                        break;
                    case StartMenuOptions.Quit:
                        StateSwitcher(StartMenuOptions.Options, StartMenuOptions.Resume);
                        break;
                }
                break;
            // Both arguments are the other option, so any vertical step toggles between No and
            // Yes.
            case OverPauseMenuStates.Sure:
                switch (SureState)
                {
                    case SureMenuOptions.No:
                        SureStateSwitcher(SureMenuOptions.Yes, SureMenuOptions.Yes);
                        break;
                    case SureMenuOptions.Yes:
                        SureStateSwitcher(SureMenuOptions.No, SureMenuOptions.No);
                        break;
                }

                break;
            case OverPauseMenuStates.AtOptions:

                // All options input, including the back button to the main list, is handled inside
                // AtOptionsOverM.
                AtOptionsOverM();

                break;
        }

        // Runs after the state handlers, so once the delay has passed the close input works on
        // every screen, including options and the confirmation.
        QuitterM();
        FailSafeM();


    }

    /// <summary>
    /// Closes the menu on the pause input after EscapeTimeHolder has passed, but not while the key
    /// binding canvas is active in the hierarchy.
    /// </summary>
    private void QuitterM()
    {
        bool containersCondition = true;

        if (Time.frameCount > EscapeTimeHolder)
        {
            // Without a controller either Escape or joystick button 7 closes the menu; with one,
            // Escape is ignored and only joystick button 7 counts. containersCondition is always
            // true, so the else-if is simply the connected case.
            bool ControllerConnected = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();

            if (ControllerConnected == false)
            {
                if (
                   (Keyboard.current.escapeKey.wasPressedThisFrame == true || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7") == true)
                  && KeyBindingCanvasManagerScr.Instance.gameObject.activeInHierarchy == false
                    )
                {
                    // PauseQuitM disables the component; the return only ends QuitterM for this
                    // frame.
                    PauseQuitM();
                    return;
                }
            }
            else if (ControllerConnected == containersCondition)
            {
                if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7") == true) && KeyBindingCanvasManagerScr.Instance.gameObject.activeInHierarchy == false)
                {
                    PauseQuitM();
                    return;
                }
            }
        }
    }

    private void FailSafeM()
    {
        

        
    }

    /// <summary>
    /// Draws the same screens as OnGUI through DrawManagerScr.Drawer, naming each text or texture
    /// by its AllHashesArray entry so the drawer can clear it later; arrows, legends and the whole
    /// quit confirmation still use GUI calls. Nothing is drawn when Drawer is null.
    /// </summary>
    void TaltezoGUI()
    {
        bool containerscondition = true;

        if (DrawManagerScr.Drawer != null)
        {
            switch (PauseState)
            {
                case OverPauseMenuStates.Selecting:

                    // Entries 2 to 5 hold the four labels and entry 1 the cursor; these indexes
                    // must stay in safeIndexes below or RecycleAllHashesButM clears them right
                    // after drawing.
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[2], GuiDepth, Color.white, new Rect(ResumeX, ResumeY, 1, 1), "Resume", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[3], GuiDepth, Color.white, new Rect(ControlsX, ControlsY, 1, 1), "Controls", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[4], GuiDepth, Color.white, new Rect(OptionsX, OptionsY, 1, 1), "Options", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[5], GuiDepth, Color.white, new Rect(QuitX, QuitY, 1, 1), "Quit", LettersStyle);

                    switch (MenuSelection)
                    {
                        case StartMenuOptions.Resume:
                            DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect(CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
                            break;
                        case StartMenuOptions.Controls:
                            DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect(CursorX2, CursorControlsY, CursorSizeX, CursorSizeY), MaskCursor);

                            break;
                        case StartMenuOptions.Options:
                            DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect(CursorX4, CursorOptionsY, CursorSizeX, CursorSizeY), MaskCursor);

                            break;
                        case StartMenuOptions.Quit:
                            DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[1], GuiDepth, Color.white, new Rect(CursorX3, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
                            break;
                    }

                    // Keeps the cursor and four labels and clears every other entry, index 0 and 6
                    // through 22, which is 18 of the 23, including the options elements.
                    int[] safeIndexes = new int[] { 1, 2, 3, 4, 5 };

                    RecycleAllHashesButM(safeIndexes);

                    break;
                case OverPauseMenuStates.AtOptions:

                    // Entries 8 to 17 back the options screen: titles at 8 to 11, SFX and music
                    // values at 12 and 13, V-Sync title at 14, checkbox at 15, brightness value at
                    // 16 and resolution value at 17. Nothing is recycled in this state.
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[8], GuiDepth, Color.white, SfxTitleRect, "SFX Volume", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[9], GuiDepth, Color.white, MusicTitleRect, "Music Volume", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[10], GuiDepth, Color.white, OtherTitleRect2, "Resolution", LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[11], GuiDepth, Color.white, OtherTitleRect, "Brightness", LettersStyle);
                    // Volumes are floats kept between 0 and 10 by OptionsControlMethod and shown
                    // rounded; a missing key reads as 0.
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[12], GuiDepth, Color.white, SfxValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume")).ToString(), LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[13], GuiDepth, Color.white, MusicValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume")).ToString(), LettersStyle);
                    DrawManagerScr.Drawer.DrawTextM(AllHashesArray[14], GuiDepth, Color.white, VSyncTitleRect, "V-Sync", LettersStyle);



                    Texture2D DaCheckBox;

                    if (QualitySettings.vSyncCount == 0)
                    {
                        DaCheckBox = UnCheckBox;
                    }
                    else
                    {
                        DaCheckBox = CheckBox;
                    }

                    DrawManagerScr.Drawer.DrawTextureM(AllHashesArray[15], GuiDepth, Color.white, VSyncSquareRect, DaCheckBox);


                    // Fullscreen shows the monitor's current mode from Screen.currentResolution;
                    // windowed shows the word "Windowed", shifted right by WindowedOffsetX.
                    if (Screen.fullScreen == true)
                    {
                        DrawManagerScr.Drawer.DrawTextM(AllHashesArray[17], GuiDepth, Color.white, OtherValueRect2, Screen.currentResolution.width + " x " + Screen.currentResolution.height, LettersStyle);
                    }
                    else
                    {
                        DrawManagerScr.Drawer.DrawTextM(AllHashesArray[17], GuiDepth, Color.white, new Rect(OtherValueRect2.x + WindowedOffsetX, OtherValueRect2.y, OtherValueRect2.width, OtherValueRect2.height), "Windowed", LettersStyle);
                    }

                    if (ScreenBlackOvlFab.Mainer != null)
                    {
                        // Brightness readout from the overlay alpha: (MaxOpp - alpha) * 20,
                        // rounded and clamped to 0..10. With MaxOpp 0.5 and alpha 0.2 this is 0.3
                        // * 20 = 6; an overlay at MaxOpp shows 0.
                        DrawManagerScr.Drawer.DrawTextM(AllHashesArray[16], GuiDepth, Color.white, OtherValueRect, Mathf.Clamp(Mathf.Round((ScreenBlackOvlFab.Mainer.MaxOpp - ScreenBlackOvlFab.Mainer.Spritter.color.a) * 20), 0, 10).ToString(), LettersStyle);
                    }

                    int HenPos = 0;
                    int MenPos = 0;
                    float TenPos = 0;

                    bool ControllerConnected = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();

                    if (ControllerConnected == false)
                    {
                        GUI.DrawTexture(ButtonsRect, OptionsKeys);
                        GUI.DrawTexture(ButtonsRectV, OptionsKeysV);
                    }
                    else if (ControllerConnected == containerscondition)
                    {
                        GUI.DrawTexture(ButtonsRect, OptionsButtons);
                        GUI.DrawTexture(ButtonsRectV, OptionsButtonsV);
                    }

                    // HenPos receives the selected volume, TenPos the clamped brightness and
                    // MenPos the row's arrow Y; rows without a case keep 0 for both.
                    switch (SelectedOption)
                    {
                        case OptionsState.SFX:
                            HenPos = Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume"));
                            MenPos = SfxArrowY;
                            break;
                        case OptionsState.Music:
                            HenPos = Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume"));
                            MenPos = MusicArrowY;
                            break;
                        // Finds the current size's index in Screen.resolutions the same way
                        // OptionsControlMethod does, then draws a left arrow unless it is the
                        // first entry and a right arrow unless it is the last; in windowed mode no
                        // arrows appear.
                        case OptionsState.TrueResSel:
                            if (Screen.fullScreen == true)
                            {
                                Resolution[] SystemRezz = Screen.resolutions;

                                int RezzBank = 0;

                                if (Screen.width >= SystemRezz[SystemRezz.Length - 1].width && Screen.height >= SystemRezz[SystemRezz.Length - 1].height)
                                {
                                    RezzBank = SystemRezz.Length - 1;
                                }
                                else if (Screen.width <= SystemRezz[0].width && Screen.height <= SystemRezz[0].height)
                                {
                                    RezzBank = 0;
                                }
                                else
                                {
                                    bool Found = false;

                                    for (int i = 1; i < SystemRezz.Length; i++)
                                    {
                                        if (Screen.width >= SystemRezz[i].width && Screen.height >= SystemRezz[i].height)
                                        {
                                            RezzBank = i;

                                            Found = true;
                                        }
                                    }

                                    if (Found == false)
                                    {
                                        RezzBank = 1;
                                    }
                                }

                                if (RezzBank > 0)
                                {
                                    // The negative width mirrors MaskCursor so it points left.
                                    GUI.DrawTexture(new Rect(LeftOptionArrowX2, ResArrowY, -CursorSizeX, CursorSizeY), MaskCursor);
                                }

                                if (RezzBank < SystemRezz.Length - 1)
                                {
                                    GUI.DrawTexture(new Rect(RightOptionArrowX2, ResArrowY, CursorSizeX, CursorSizeY), MaskCursor);
                                }
                            }
                            break;
                        case OptionsState.Vibration:
                            if (ScreenBlackOvlFab.Mainer != null)
                            {
                                TenPos = PlayerPrefs.GetFloat("ScreenFilterGamma");
                                TenPos = Mathf.Clamp(TenPos, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
                                MenPos = BrightnessArrowY;
                            }
                            break;
                    }

                    // Brightness arrows use fixed bounds: left appears while the clamped
                    // ScreenFilterGamma is below 0.5, right while it is above 0, since moving
                    // right lowers the value and moving left raises it.
                    if (SelectedOption == OptionsState.Vibration)
                    {
                        if (TenPos < 0.5f)
                        {
                            GUI.DrawTexture(new Rect(LeftOptionArrowX, MenPos, -CursorSizeX, CursorSizeY), MaskCursor);
                        }

                        if (TenPos > 0)
                        {
                            GUI.DrawTexture(new Rect(RightOptionArrowX, MenPos, CursorSizeX, CursorSizeY), MaskCursor);
                        }
                    }
                    else if (SelectedOption != OptionsState.TrueResSel)
                    {
                        if (HenPos > 0)
                        {
                            GUI.DrawTexture(new Rect(LeftOptionArrowX, MenPos, -CursorSizeX, CursorSizeY), MaskCursor);
                        }

                        if (HenPos < 10)
                        {
                            GUI.DrawTexture(new Rect(RightOptionArrowX, MenPos, CursorSizeX, CursorSizeY), MaskCursor);
                        }
                    }

                    break;
                    
                case OverPauseMenuStates.Sure:

                    GUI.Label(SureYouWantRect, "Quit to Main Menu?", LettersStyle);
                    GUI.Label(new Rect(ResumeX + 10, ResumeY, 1, 1), "No", LettersStyle);
                    GUI.Label(new Rect(ResumeX, QuitY, 1, 1), "Yes", LettersStyle);

                    switch (SureState)
                    {
                        case SureMenuOptions.No:

                            GUI.DrawTexture(new Rect(CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);

                            break;
                        case SureMenuOptions.Yes:

                            GUI.DrawTexture(new Rect(CursorX, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
                            break;
                    }

                    break;
            }
        }
        
    }

    /// <summary>
    /// Clears every one of the 23 entries from the drawer; OnDisable calls it, so closing the menu
    /// clears all of them.
    /// </summary>
    private void RecycleAllHashesM()
    {
        for(int i = 0; i < AllHashesArray.Length; i++)
        {
            DrawManagerScr.Drawer.ClearSpecificFabM(AllHashesArray[i]);
        }
    }

    /// <summary>
    /// For each entry index, scans SafeIndexes; a match skips the clear and writes a log line,
    /// otherwise ClearSpecificFabM removes the element. The cost is entries times safe indexes, 23
    /// by 5 for the main list.
    /// </summary>
    private void RecycleAllHashesButM(int[] SafeIndexes)
    {
        bool Safety = true;

        for(int i = 0; i < AllHashesArray.Length; i++)
        {
            Safety = true;
            for (int b = 0; b < SafeIndexes.Length; b++)
            {
                if(i == SafeIndexes[b])
                {
                    Safety = false;
                    Debug.Log("Don't recycle number " + i);
                    break;
                }
            }

            if (Safety == true)
            {
                DrawManagerScr.Drawer.ClearSpecificFabM(AllHashesArray[i]);
            }
        }
    }

    /// <summary>
    /// Runs whenever the component is disabled, including from PauseQuitM and from the quit
    /// confirmation.
    /// </summary>
    private void OnDisable()
    {
        RecycleAllHashesM();
    }

    /// <summary>
    /// Immediate-mode drawing of the active screen; apart from screen, quality and controller
    /// queries it only reads fields set in Update and values in PlayerPrefs.
    /// </summary>
    void OnGUI()
    {
        bool sexyNo = true;

        // Depth and matrix are set before any draw call so every label and texture below uses the
        // scaled 1024x768 layout.
        GUI.depth = GuiDepth;

        GUI.matrix = matrix;

        Matrix4x4 guiMatrix = GUI.matrix;

        switch (PauseState)
        {
            case OverPauseMenuStates.Selecting:

                GUI.Label(new Rect(ResumeX, ResumeY, 1, 1), "Resume", LettersStyle);
                GUI.Label(new Rect(ControlsX, ControlsY, 1, 1), "Controls", LettersStyle);
                GUI.Label(new Rect(OptionsX, OptionsY, 1, 1), "Options", LettersStyle);
                GUI.Label(new Rect(QuitX, QuitY, 1, 1), "Quit", LettersStyle);

                // Only the highlighted entry gets a cursor, and each entry has its own CursorX
                // field, so the pointer can sit at a different x per row.
                switch (MenuSelection)
                {
                    case StartMenuOptions.Resume:
                        GUI.DrawTexture(new Rect(CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);
                        break;
                    case StartMenuOptions.Controls:
                        GUI.DrawTexture(new Rect(CursorX2, CursorControlsY, CursorSizeX, CursorSizeY), MaskCursor);
                        break;
                    case StartMenuOptions.Options:
                        GUI.DrawTexture(new Rect(CursorX4, CursorOptionsY, CursorSizeX, CursorSizeY), MaskCursor);
                        break;
                    case StartMenuOptions.Quit:
                        GUI.DrawTexture(new Rect(CursorX3, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
                        break;
                }
                break;
            case OverPauseMenuStates.AtOptions:

                GUI.Label(SfxTitleRect, "SFX Volume", LettersStyle);
                GUI.Label(MusicTitleRect, "Music Volume", LettersStyle);
                GUI.Label(OtherTitleRect2, "Resolution", LettersStyle);
                GUI.Label(OtherTitleRect, "Brightness", LettersStyle);

                GUI.Label(SfxValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume")).ToString(), LettersStyle);
                GUI.Label(MusicValueRect, Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume")).ToString(), LettersStyle);

                GUI.Label(VSyncTitleRect, "V-Sync", LettersStyle);

                Texture2D DaCheckBox;

                if (QualitySettings.vSyncCount == 0)
                {
                    DaCheckBox = UnCheckBox;
                }
                else
                {
                    DaCheckBox = CheckBox;
                }

                GUI.DrawTexture(VSyncSquareRect, DaCheckBox);

                if (Screen.fullScreen == true)
                {
                    GUI.Label(OtherValueRect2, Screen.currentResolution.width + " x " + Screen.currentResolution.height, LettersStyle);
                }
                else
                {
                    GUI.Label(new Rect(OtherValueRect2.x + WindowedOffsetX, OtherValueRect2.y, OtherValueRect2.width, OtherValueRect2.height), "Windowed", LettersStyle);
                }

                // The readout is skipped until the overlay exists; Update spawns one when it is
                // missing.
                if (ScreenBlackOvlFab.Mainer != null)
                {
                    GUI.Label(OtherValueRect, Mathf.Clamp(Mathf.Round((ScreenBlackOvlFab.Mainer.MaxOpp - ScreenBlackOvlFab.Mainer.Spritter.color.a)*20), 0, 10).ToString(), LettersStyle);
                }

                int HenPos = 0;
                int MenPos = 0;
                float TenPos = 0;

                // Queried on every GUI pass, so the legend follows the check's result from frame
                // to frame.
                bool ControllerConnected = Explorer.Trackingtong.CheckBoolIfControllerConnectedM();

                if (ControllerConnected == false)
                {
                    GUI.DrawTexture(ButtonsRect, OptionsKeys);
                    GUI.DrawTexture(ButtonsRectV, OptionsKeysV);
                }
                else if (ControllerConnected == sexyNo)
                {
                    GUI.DrawTexture(ButtonsRect, OptionsButtons);
                    GUI.DrawTexture(ButtonsRectV, OptionsButtonsV);
                }

                switch (SelectedOption)
                {
                    case OptionsState.SFX:
                        HenPos = Mathf.RoundToInt(PlayerPrefs.GetFloat("SFXVolume"));
                        MenPos = SfxArrowY;
                        break;
                    case OptionsState.Music:
                        HenPos = Mathf.RoundToInt(PlayerPrefs.GetFloat("MusicVolume"));
                        MenPos = MusicArrowY;
                        break;
                    case OptionsState.TrueResSel:
                        // Resolution arrows appear only in fullscreen, matching
                        // OptionsControlMethod, which steps the resolution only in fullscreen.
                        if (Screen.fullScreen == true)
                        {
                            Resolution[] SystemRezz = Screen.resolutions;

                            int RezzBank = 0;

                            // Index of the current size: the last index when the screen is at
                            // least the last entry in both dimensions, 0 when at most the first,
                            // otherwise the highest i from 1 whose entry fits inside the screen,
                            // or 1 if none does. With entries 1280x720, 1600x900, 1920x1080 and a
                            // 1600x900 screen, i=1 fits and i=2 does not, so the index is 1 and
                            // both arrows show. Reading the first and last entry needs a non-empty
                            // list.
                            if (Screen.width >= SystemRezz[SystemRezz.Length - 1].width && Screen.height >= SystemRezz[SystemRezz.Length - 1].height)
                            {
                                RezzBank = SystemRezz.Length - 1;
                            }
                            else if (Screen.width <= SystemRezz[0].width && Screen.height <= SystemRezz[0].height)
                            {
                                RezzBank = 0;
                            }
                            else
                            {
                                bool Found = false;

                                for (int i = 1; i < SystemRezz.Length; i++)
                                {
                                    if (Screen.width >= SystemRezz[i].width && Screen.height >= SystemRezz[i].height)
                                    {
                                        RezzBank = i;

                                        Found = true;
                                    }
                                }

                                if (Found == false)
                                {
                                    RezzBank = 1;
                                }
                            }

                            if(RezzBank > 0)
                            {
                                GUI.DrawTexture(new Rect(LeftOptionArrowX2, ResArrowY, -CursorSizeX, CursorSizeY), MaskCursor);
                            }

                            if(RezzBank < SystemRezz.Length - 1)
                            {
                                GUI.DrawTexture(new Rect(RightOptionArrowX2, ResArrowY, CursorSizeX, CursorSizeY), MaskCursor);
                            }
                        }
                        break;
                    case OptionsState.Vibration:
                        if (ScreenBlackOvlFab.Mainer != null)
                        {
                            TenPos = PlayerPrefs.GetFloat("ScreenFilterGamma");
                            TenPos = Mathf.Clamp(TenPos, ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp);
                            MenPos = BrightnessArrowY;
                        }
                        break;
                }

                // Only TrueResSel draws its arrows inside the switch; brightness and the volume
                // rows draw here from the values gathered above.
                if (SelectedOption == OptionsState.Vibration)
                {
                    if(TenPos < 0.5f)
                    {
                        GUI.DrawTexture(new Rect(LeftOptionArrowX, MenPos, -CursorSizeX, CursorSizeY), MaskCursor);
                    }

                    if (TenPos > 0)
                    {
                        GUI.DrawTexture(new Rect(RightOptionArrowX, MenPos, CursorSizeX, CursorSizeY), MaskCursor);
                    }
                } else if (SelectedOption != OptionsState.TrueResSel)
                {
                    if (HenPos > 0)
                    {
                        GUI.DrawTexture(new Rect(LeftOptionArrowX, MenPos, -CursorSizeX, CursorSizeY), MaskCursor);
                    }

                    if (HenPos < 10)
                    {
                        GUI.DrawTexture(new Rect(RightOptionArrowX, MenPos, CursorSizeX, CursorSizeY), MaskCursor);
                    }
                }

                break;
            // The confirmation reuses main-list positions: "No" sits on the Resume row shifted 10
            // right and "Yes" on the Quit row, with the cursor at CursorX on the Resume or Quit Y.
            case OverPauseMenuStates.Sure:

                GUI.Label(SureYouWantRect, "Quit to Main Menu?", LettersStyle);
                GUI.Label(new Rect(ResumeX + 10, ResumeY, 1, 1), "No", LettersStyle);
                GUI.Label(new Rect(ResumeX, QuitY, 1, 1), "Yes", LettersStyle);

                switch (SureState)
                {
                    case SureMenuOptions.No:

                        GUI.DrawTexture(new Rect(CursorX, CursorResumeY, CursorSizeX, CursorSizeY), MaskCursor);

                        break;
                    case SureMenuOptions.Yes:

                        GUI.DrawTexture(new Rect(CursorX, CursorQuitY, CursorSizeX, CursorSizeY), MaskCursor);
                        break;
                }


                break;
            case OverPauseMenuStates.AtControls:
                break;
        }
    }


    /// <summary>
    /// Maps the selected row to its neighbours. OptionsControlMethod takes (Down, Up), the reverse
    /// of StateSwitcher's order, so SFX goes down to Music and up to Vibration, giving the loop
    /// SFX, Music, TrueResSel, Vibration going down.
    /// </summary>
    private void AtOptionsOverM() {

        switch (SelectedOption)
        {
            case OptionsState.SFX:
                OptionsControlMethod(OptionsState.Music, OptionsState.Vibration);
                break;
            case OptionsState.Music:
                OptionsControlMethod(OptionsState.TrueResSel, OptionsState.SFX);
                break;
            case OptionsState.TrueResSel:
                OptionsControlMethod(OptionsState.Vibration, OptionsState.Music);
                break;
            // ResolutionSel and TextSpeed have exits, but no row here leads into them.
            case OptionsState.ResolutionSel:
                OptionsControlMethod(OptionsState.Vibration, OptionsState.TrueResSel);
                break;
            case OptionsState.Vibration:
                OptionsControlMethod(OptionsState.SFX, OptionsState.TrueResSel);
                break;
            case OptionsState.TextSpeed:
                OptionsControlMethod(OptionsState.SFX, OptionsState.Vibration);
                break;
        }
    }

    /// <summary>
    /// One frame of options input, in fixed order: vertical row change, back button, fullscreen
    /// toggle, V-Sync toggle, then horizontal adjustment of whichever row is selected after those
    /// steps. Every change is written to PlayerPrefs or applied at once, with no confirm or cancel.
    /// </summary>
    private void OptionsControlMethod(OptionsState Down, OptionsState Up) {

        bool containsCondition = true;

        bool SwickSwitch = false;

        // Here the latch resets only when both axes are inside the dead zone, so a diagonal hold
        // keeps both vertical and horizontal moves blocked.
        if((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -0.5f)
            && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -0.5f))
        {
            LimitedStick = false;
        }

        // A vertical step sets the latch, so none of the horizontal checks below can also fire in
        // the same frame.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= 0.5f && LimitedStick == false)
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            SelectedOption = Up;
            LimitedStick = true;
        }
        else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -0.5f && LimitedStick == false)
        {
            
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            SelectedOption = Down;
            LimitedStick = true;
        }
        
        // Back returns to the main list with Options still highlighted and resets the row to SFX;
        // the method does not return, so the rest still runs this frame against the SFX row.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Back);
            SelectedOption = OptionsState.SFX;
            PauseState = OverPauseMenuStates.Selecting;
        }

        // F, or joystick button 3 when UniversalHudLimiter is not set, toggles fullscreen. Leaving
        // fullscreen applies the second-to-last entry of Screen.resolutions with the last entry's
        // refresh rate; entering applies the last entry. Leaving needs at least two entries,
        // entering at least one.
        if (Keyboard.current.fKey.wasPressedThisFrame == true || (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3") == true && NewInputListenerTaltezoScr.Instance.UniversalHudLimiter == false))
        {
            Resolution[] SystemRezz = Screen.resolutions;

            if (Screen.fullScreen == true)
            {
                if (Screen.fullScreen == containsCondition)
                {
                    Screen.fullScreen = false;
                    // Screen.resolutions is read again after the mode change, before a size is
                    // chosen.
                    SystemRezz = Screen.resolutions;
                    Screen.SetResolution(SystemRezz[SystemRezz.Length - 2].width, SystemRezz[SystemRezz.Length - 2].height, false, SystemRezz[SystemRezz.Length - 1].refreshRate);
                }
            }
            else
            {
                Screen.fullScreen = true;
                SystemRezz = Screen.resolutions;
                Screen.SetResolution(SystemRezz[SystemRezz.Length - 1].width, SystemRezz[SystemRezz.Length - 1].height, true, SystemRezz[SystemRezz.Length - 1].refreshRate);
            }
        }

        // V, or joystick button 2 when UniversalInteractLimiter is not set, toggles V-Sync: 0
        // becomes 1, and any of 1 to 4 becomes 0. Every case sets targetFrameRate to 60 and stores
        // the new state in UsingVSync as 1 or 0.
        if (Keyboard.current.vKey.wasPressedThisFrame == true || (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false))
        {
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
            }
        }

        // Horizontal input for the row selected now, which may have just changed through the
        // vertical step or the back button.
        switch (SelectedOption)
        {
            case OptionsState.SFX:
                
                // The latch is set even when the volume is already at 10 or 0, so a held stick at
                // the limit does not retry every frame; the sound plays only when the value
                // changes.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;

                    if (PlayerPrefs.GetFloat("SFXVolume") < 10)
                    {
                        
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                        PlayerPrefs.SetFloat("SFXVolume", PlayerPrefs.GetFloat("SFXVolume") + 1);
                        SwickSwitch = true;
                    }
                }
                else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;

                    if (PlayerPrefs.GetFloat("SFXVolume") > 0)
                    {
                        
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                        PlayerPrefs.SetFloat("SFXVolume", PlayerPrefs.GetFloat("SFXVolume") - 1);
                        SwickSwitch = true;
                    }
                }

                if (SwickSwitch == true)
                {
                    // SFX volume is applied as a 0 to 1 factor; a stored 7 gives
                    // MakeAllSfxVolsM(0.7).
                    Explorer.Trackingtong.MakeAllSfxVolsM(0.1f * PlayerPrefs.GetFloat("SFXVolume"));
                }

                break;
            case OptionsState.Music:
                
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;

                    if (PlayerPrefs.GetFloat("MusicVolume") < 10)
                    {
                        
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                        PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") + 1);
                        SwickSwitch = true;
                    }
                }
                else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;

                    if (PlayerPrefs.GetFloat("MusicVolume") > 0)
                    {
                        
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                        PlayerPrefs.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume") - 1);
                        SwickSwitch = true;
                    }
                }

                // Music changes are pushed to scene objects: each found GameObject with
                // MusicVolumeSetter gets its AudioSource volume set, and each with MusicBoxScript
                // gets both TargetVolum and MuscVol, all to the stored value times 0.1.
                if (SwickSwitch == true)
                {
                    float Reserve = 0.1f * PlayerPrefs.GetFloat("MusicVolume");

                    List<GameObject> ListObjts = new List<GameObject>();

                    // FindObjectsOfType returns loaded, active objects, so inactive music objects
                    // are not updated here.
                    AddObjtsToListM(ref ListObjts, FindObjectsOfType(typeof(GameObject)) as GameObject[]);
                    AddObjtsToListM(ref ListObjts, FindObjectsOfType(typeof(GameObject)) as GameObject[]);

                    if (ListObjts.Count > 0)
                    {
                        for (int i = 0; i < ListObjts.Count; i++)
                        {
                            if (ListObjts[i].GetComponent<MusicVolumeSetter>())
                            {
                                ListObjts[i].GetComponent<AudioSource>().volume = Reserve;
                            }

                            if (ListObjts[i].GetComponent<MusicBoxScript>())
                            {
                                ListObjts[i].GetComponent<MusicBoxScript>().TargetVolum = Reserve;
                                ListObjts[i].GetComponent<MusicBoxScript>().MuscVol = Reserve;
                            }
                        }
                    }

                    SwitchingSFX = true;
                }


                break;
            case OptionsState.TrueResSel:

                // Resolution stepping works only in fullscreen; in windowed mode left and right do
                // nothing on this row.
                if (Screen.fullScreen == true)
                {
                    Resolution[] SystemRezz = Screen.resolutions;

                    int RezzBank = 0;

                    // Same index derivation as OnGUI. The clamp after it matters only when the
                    // fallback value 1 meets a single-entry list, where it becomes 0.
                    if (Screen.width >= SystemRezz[SystemRezz.Length-1].width && Screen.height >= SystemRezz[SystemRezz.Length-1].height)
                    {
                        RezzBank = SystemRezz.Length - 1;
                    } else if (Screen.width <= SystemRezz[0].width && Screen.height <= SystemRezz[0].height)
                    {
                        RezzBank = 0;
                    }
                    else{
                        bool Found = false;

                        for (int i = 1; i < SystemRezz.Length; i++)
                        {
                            if (Screen.width >= SystemRezz[i].width && Screen.height >= SystemRezz[i].height)
                            {
                                RezzBank = i;

                                Found = true;
                            }
                        }

                        if(Found == false)
                        {
                            RezzBank = 1;
                        }
                    }

                    RezzBank = Mathf.Clamp(RezzBank, 0, SystemRezz.Length - 1);

                    SwickSwitch = false;

                    // RewwzSound holds the step: +1 or -1 when there is room, 0 at an end, where
                    // Back plays instead of Selectioner.
                    int RewwzSound = 0;

                    Resolution ThePrev = Screen.currentResolution;

                    // Uses strict greater-than 0.5 here, so an axis value of exactly 0.5 does not
                    // step the resolution, unlike the other rows.
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f && LimitedStick == false)
                    {
                        LimitedStick = true;
                        SwickSwitch = true;

                        if (RezzBank + 1 < SystemRezz.Length)
                            {
                                GetComponent<AudioSource>().PlayOneShot(Selectioner);
                                RewwzSound++;
                            }
                            else
                            {
                                GetComponent<AudioSource>().PlayOneShot(Back);
                            }
                    }
                    else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f && LimitedStick == false)
                    {
                        LimitedStick = true;
                        SwickSwitch = true;

                        if (RezzBank > 0)
                            {
                                GetComponent<AudioSource>().PlayOneShot(Selectioner);
                                RewwzSound--;
                            }
                            else
                            {
                                GetComponent<AudioSource>().PlayOneShot(Back);
                            }
                    }

                    // Runs after any accepted horizontal press, even at an end with RewwzSound 0,
                    // where the current entry is applied and saved again. With three entries at
                    // index 1, pressing right gives index 2 and applies the third entry.
                    if (SwickSwitch == true)
                    {
                        RezzBank += RewwzSound;
                        RezzBank = Mathf.Clamp(RezzBank, 0, SystemRezz.Length - 1);

                        // Targeted keeps the chosen entry for the fallback SetResolution calls
                        // that follow.
                        Resolution Targeted = SystemRezz[RezzBank];

                        // First attempt uses the exact entry from Screen.resolutions, including
                        // its refresh rate. The size change only applies at the end of the frame,
                        // so ThePrev is marked as unmatched and the calls below do not run now.
                        Screen.SetResolution(SystemRezz[RezzBank].width, SystemRezz[RezzBank].height, true, SystemRezz[RezzBank].refreshRate);
                        ThePrev.width = -1;

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, Screen.fullScreen);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.ExclusiveFullScreen);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.FullScreenWindow);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.MaximizedWindow);
                        }


                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, Screen.fullScreen, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.ExclusiveFullScreen, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.FullScreenWindow, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.MaximizedWindow, Targeted.refreshRate);

                            RezzBank += RewwzSound;
                            RezzBank = Mathf.Clamp(RezzBank, 0, SystemRezz.Length - 1);
                        }

                        Targeted = SystemRezz[RezzBank];

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, Screen.fullScreen, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.ExclusiveFullScreen, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.FullScreenWindow, Targeted.refreshRate);
                        }

                        if (Screen.currentResolution.width == ThePrev.width && Screen.currentResolution.height == ThePrev.height)
                        {
                            Screen.SetResolution(Targeted.width, Targeted.height, FullScreenMode.MaximizedWindow, Targeted.refreshRate);
                        }

                        // The saved value is an index into Screen.resolutions, so it maps to the
                        // same size only while that list stays unchanged.
                        PlayerPrefs.SetInt("HeldRezzIndexer", RezzBank);
                        SwickSwitch = false;
                        
                    }

                }                    

                break;
            // Brightness changes continuously rather than in latched steps: every frame with
            // non-zero x adjusts ScreenFilterGamma, clamps it and refreshes the overlay.
            case OptionsState.Vibration:
                if(NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x != 0)
                {
                    if (ScreenBlackOvlFab.Mainer != null)
                    {

                        // Subtracts x times ModSpeed times deltaTime; with x 1, ModSpeed 0.5 and a
                        // 0.016 s frame the value drops by 0.008, while pushing left raises it.
                        PlayerPrefs.SetFloat("ScreenFilterGamma", PlayerPrefs.GetFloat("ScreenFilterGamma") - (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x * ScreenBlackOvlFab.Mainer.ModSpeed * Time.deltaTime));


                        // Clamped to the overlay's MinOpp..MaxOpp range before RefreshFilterM
                        // applies it.
                        PlayerPrefs.SetFloat("ScreenFilterGamma", Mathf.Clamp(PlayerPrefs.GetFloat("ScreenFilterGamma"), ScreenBlackOvlFab.Mainer.MinOpp, ScreenBlackOvlFab.Mainer.MaxOpp));


                        ScreenBlackOvlFab.Mainer.RefreshFilterM();
                    }
                    else
                    {
                        // Without an overlay the input only spawns one; the value changes only in
                        // a later frame where Mainer is set.
                        ObjectPool.Spawn(Resources.Load<Component>("Prefabs/Misc Prefabs/Screen Overlayer Fab"));
                    }
                }
                break;
            // Two-valued setting in DialogsLetterSpeed: from 1, left sets 0; from any other value,
            // right sets 1.
            case OptionsState.TextSpeed:
                if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1)
                {
                    if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && LimitedStick == false)
                    {
                        LimitedStick = true;
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                        PlayerPrefs.SetInt("DialogsLetterSpeed", 0);
                    }
                }
                else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
                    PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
                }
                break;
        }
    }

    /// <summary>
    /// Leaves the controls screen on joystick button 2, 0 or 1 unless either universal limiter is
    /// set, playing Back and returning to the main list.
    /// </summary>
    private void ControlsScreenM()
    {
        if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")
            || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")
            || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1")))
        {
            if(NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                Explorer.Trackingtong.PlayOneShotOnSecondary(Back);
                PauseState = OverPauseMenuStates.Selecting;
            }
        }
    }

    /// <summary>
    /// Appends every element of Arrs to Objts in order; an empty array adds nothing.
    /// </summary>
    private void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
    {
        if(Arrs.Length != 0)
        {
            for(int i = 0; i< Arrs.Length; i++)
            {
                Objts.Add(Arrs[i]);
            }
        }
    }

    /// <summary>
    /// Main-list input for one frame: a latched vertical move to UpState or DownState, then accept.
    /// Unlike OptionsControlMethod, the latch resets once only the vertical axis is centred.
    /// </summary>
    private void StateSwitcher(StartMenuOptions UpState, StartMenuOptions DownState)
    {
        if((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -0.5f))
        {
            LimitedStick = false;
        }

        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= 0.5f && LimitedStick == false)
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            MenuSelection = UpState;
            LimitedStick = true;
        }
        else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -0.5f && LimitedStick == false)
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            MenuSelection = DownState;
            LimitedStick = true;
        }

        // Accept is joystick button 2 or 0, ignored while UniversalAcceptLimiter or
        // UniversalInteractLimiter is set; it acts on MenuSelection after this frame's move.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
        {
            if(NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                switch (MenuSelection)
                {
                    case StartMenuOptions.Resume:
                        PauseQuitM();
                        break;
                    // Clears all drawer prefabs before enabling the key binding canvas; while that
                    // canvas is active in the hierarchy, QuitterM will not close the menu.
                    case StartMenuOptions.Controls:
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);

                        DrawManagerScr.Drawer.ClearThePrefabsM();

                        KeyBindingManagerScr.Instance.CanvasAblerM(true);

                        PauseState = OverPauseMenuStates.AtControls;
                        break;
                    case StartMenuOptions.Options:
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
                        PauseState = OverPauseMenuStates.AtOptions;
                        break;
                    // SureState keeps its value from the last confirmation, so the cursor may
                    // start on Yes.
                    case StartMenuOptions.Quit:
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
                        PauseState = OverPauseMenuStates.Sure;
                        break;
                }
            }
            
        }
    }

    /// <summary>
    /// Closes the menu: plays Pause, runs Explore_Movement's after-pause step, restores its
    /// Over_State to PrevState, turns off the backdrop, then disables this component, which
    /// triggers OnDisable and clears all drawer entries.
    /// </summary>
    private void PauseQuitM() {
        Explorer.Trackingtong.PlayOneShotOnSecondary(Pause);

        GetComponent<Explore_Movement>().MakeAfterPause();

        GetComponent<Explore_Movement>().Over_State = GetComponent<Explore_Movement>().PrevState;
        GetComponent<MenuBlackScreenScript>().enabled = false;
        this.enabled = false;
    }
    /// <summary>
    /// Confirmation input with the same latch and accept buttons as StateSwitcher. No returns to
    /// the main list with Quit still highlighted; Yes moves this object under the manager found
    /// through PlayerTrackingFunctions and asks to load "Main Menu" with the Black filter.
    /// </summary>
    private void SureStateSwitcher(SureMenuOptions UpState, SureMenuOptions DownState)
    {
        if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -0.5f))
        {
            LimitedStick = false;
        }

        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= 0.5f && LimitedStick == false)
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            SureState = UpState;
            LimitedStick = true;
        }else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -0.5f && LimitedStick == false)
        {
            Explorer.Trackingtong.PlayOneShotOnSecondary(Selectioner);
            SureState = DownState;
            LimitedStick = true;
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
        {
            if(NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                switch (SureState)
                {
                    case SureMenuOptions.No:
                        Explorer.Trackingtong.PlayOneShotOnSecondary(Accept);
                        PauseState = OverPauseMenuStates.Selecting;
                        break;
                    case SureMenuOptions.Yes:

                        Explorer.Trackingtong.PlayOneShotOnSecondary(Back);

                        PlayerTrackingFunctions Tracking10 = new PlayerTrackingFunctions();

                        // The object is reparented before the load request is made.
                        this.transform.parent = Tracking10.FindHandyManager().transform;

                        // When CheckIfCanLoadM returns false the component is disabled here; when
                        // it returns true it stays enabled in the Sure state.
                        bool CanCheck = Tracking10.CheckIfCanLoadM("Main Menu", LaggedSceneLoaderScr.FiltertModes.Black);

                        if (CanCheck == false)
                        {
                            this.enabled = false;
                        }
                        break;
                }
            }
        }
    }
}
