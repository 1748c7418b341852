/*
 * Runs a typed conversation box on the IMGUI layer: each DialogBuilder entry in Dialogs is shown
 * as up to three lines typed one character at a time, with an alternating speaker portrait and
 * per-letter sounds. On enable it rewrites placeholder text in the entries and slides the box and
 * icon down from off screen with a curve-driven bounce. Update then drives a per-entry cycle:
 * start-of-entry events, the three typing coroutines in sequence, end-of-entry events, and a wait
 * for a press or a timer before the next entry. Skipping, holding to fast-forward and the final
 * slide back up share one set of flags and the ObjectsYs cache of positions and times. Camera,
 * sound, icon and spawn side effects go through a PlayerTrackingFunctions helper, and EndingM
 * restores the camera and player state before the component disables itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs DialogIconScript and DialogBoxScript on the same object for Awake to build ObjectsYs,
/// which OnEnable and Update index without a check, plus a tagged "Item Database" object holding
/// DialogCurveHolder and DialogStringsVariantsScr.
/// </summary>
public class DialogScript : MonoBehaviour
{
    /// <summary>
    /// Speaker portraits loaded by index in Awake; an entry's Icon value indexes this list, and the
    /// texture at the next index serves as the alternate talking frame.
    /// </summary>
    public List<Texture2D> Icons = new List<Texture2D>();

    /// <summary>
    /// Conversation entries shown in order; OnEnable rewrites their names and lines in place, so
    /// the substitutions stay in the entries after the first enable.
    /// </summary>
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();

    /// <summary>
    /// Letter-to-clip table searched by LetterSoundSelect for each typed character.
    /// </summary>
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();

    public string PlayerName;

    /// <summary>
    /// Chooses the player state EndingM sets: Fighting when true, Exploring otherwise.
    /// </summary>
    public bool CombatDialog;

    /// <summary>
    /// Added to the icon's and box's resting Y to get their off-screen start; with -300 and a
    /// resting icon Y of 20 the icon starts at -280.
    /// </summary>
    public float OffScreOffset = -300.0f;

    /// <summary>
    /// Scale applied to BounceCurve's value during the settle phase of the slide-in, in reference
    /// GUI units.
    /// </summary>
    public float BounceOffset = 25.0f;

    /// <summary>
    /// When set, EndingM leaves the player's Over_State as it is.
    /// </summary>
    public bool SpecialDiagEnd;

    public enum SpecialEnds
    {
        None,
        Unchanged,
    }

    public SpecialEnds SpecialEnd = SpecialEnds.None;

    /// <summary>
    /// Passed to GUI.depth in each OnGUI call to order this box against other IMGUI drawing.
    /// </summary>
    public int GuiDepth;

    private int ScrWid;
    private int ScreHei;

    /// <summary>
    /// GUI scaling matrix rebuilt every Update from the 1024x768 reference layout and applied in
    /// OnGUI.
    /// </summary>
    private Matrix4x4 matrix1;

    /// <summary>
    /// Size and reference-space position of the continue, end or fast-forward marker drawn in
    /// OnGUI.
    /// </summary>
    public float ArrowSizeX;

    public float ArrowSizeY;

    public float ArrowPosX;
    public float ArrowPosY;

    /// <summary>
    /// Reference-space positions of the speaker name and the three text lines; TestUpM overwrites
    /// them in Awake.
    /// </summary>
    public float NamePosX;
    public float NamePosY;

    public float FirstLineX;
    public float FirstLineY;

    public float SecondLineX;
    public float SecondLineY;

    public float ThirdLineX;
    public float ThirdLineY;

    /// <summary>
    /// Y positions for the Medium and Large lettering layouts, recomputed each OnGUI from the line
    /// Ys.
    /// </summary>
    private float TopMidLineY;
    private float BottomMidLineY;
    private float LargeLineY;

    public Texture2D DialogBox;
    public Texture2D NextArrow;

    /// <summary>
    /// Two-frame animations picked by CurrNeo: arrows while more entries remain, squares on the
    /// last entry, skipping arrows while fast-forwarding.
    /// </summary>
    private Texture2D[] NeoArrows;

    private Texture2D[] NeoSquares;

    private Texture2D[] SkippingArrows;

    /// <summary>
    /// Time at which CurrNeo next flips; NormalDialogProgresser pushes it forward by PerNeoTime, so
    /// the marker frame changes every 0.3 seconds while waiting.
    /// </summary>
    private float NeoTimeHolder;

    private int CurrNeo;

    private float PerNeoTime = 0.3f;

    /// <summary>
    /// Delay after each non-space character while typing; Awake sets 0.04 or 0.06 from the letter
    /// speed preference.
    /// </summary>
    public float LettersTime;

    public GUIStyle LettersStyle;

    /// <summary>
    /// Copies of LettersStyle scaled in Awake to 1.2x, 2x, 0.8x and 0.5x its size.
    /// </summary>
    private GUIStyle MediumStyle;

    private GUIStyle LargeStyle;

    private GUIStyle MiniStyle;

    private GUIStyle MicroStyle;

    /// <summary>
    /// Shift in GUI units for the four copies that outline the speaker name.
    /// </summary>
    private int NameBordersOffset = 2;

    public GUIStyle NameStyle;

    /// <summary>
    /// Index in Icons of the current speaker's base frame; IconsSwitchingM alternates between it
    /// and the next index.
    /// </summary>
    public int IconNumber;

    /// <summary>
    /// Characters to count before each portrait frame flip: 0 flips on every character, 1 on every
    /// second.
    /// </summary>
    public int LetterPerIcon;

    private int LettersIconCounter;

    private int DialogsNumber;

    /// <summary>
    /// Index of the entry being shown; it reaches Dialogs.Count only as the conversation ends, and
    /// the end paths set StartDebounce in that same call so nothing reads Dialogs at that index.
    /// </summary>
    public int CurrentDialog;

    public string Name;

    /// <summary>
    /// Portions of the current entry's lines typed so far; OnGUI draws these, not the full entry
    /// text.
    /// </summary>
    private string FirstLine;
    private string SecondLine;
    private string ThirdLine;

    /// <summary>
    /// Set when a press completed typing instantly so the same press is not also taken as an
    /// advance; cleared once the button is released.
    /// </summary>
    private bool Skipped;

    /// <summary>
    /// Per-line progress: StartedX turns true as soon as a typing coroutine begins and XComplete
    /// when the whole line is shown; each Complete flag lets Update start the next line's
    /// coroutine.
    /// </summary>
    private bool StartedFirst;
    private bool FirstLineComplete;

    private bool StartedSecond;

    private bool SecondLineComplete;

    private bool StartedThird;
    private bool ThirdLineComplete;

    /// <summary>
    /// True once the third line is finished and the entry waits to advance; it switches input from
    /// skipping to progressing and shows the marker.
    /// </summary>
    public bool NextDialog;

    /// <summary>
    /// Blocks the single-press skip and hold timing in NonFastSkippingPressM; OnEnable sets it in
    /// AutoDialog mode.
    /// </summary>
    public bool CantSkip;

    /// <summary>
    /// True while the skip button is held past SkipPressTime; entries are then completed and
    /// advanced every SkipTime seconds.
    /// </summary>
    public bool FastSkipping;

    /// <summary>
    /// A skip press is being timed to see whether it becomes a hold.
    /// </summary>
    private bool DetectedSkipPress;

    private Explore_Movement.Player_States State;

    private string Letter;

    public DialogIconScript Iconner;

    public DialogBoxScript Boxer;

    /// <summary>
    /// Curve and duration come from the Item Database's DialogCurveHolder in Awake.
    /// </summary>
    public AnimationCurve BounceCurve;

    /// <summary>
    /// Position and timing cache: 0 and 1 are icon and box resting Y, 2 and 3 the start and end
    /// time of the current slide, 5 and 6 the off-screen Ys, 7 and 9 the box and icon resting X, 8
    /// and 10 the box and icon Y captured when the slide-in ends, and 11 the shake scale.
    /// </summary>
    public float[] ObjectsYs;

    public float BounceTime;

    /// <summary>
    /// Animation phases in order: Bounced ends the slide-in, StartDebounce begins the slide-out,
    /// DeBounced ends it and lets EndingM run.
    /// </summary>
    public bool Bounced;

    public bool StartDebounce;

    public bool DeBounced;

    /// <summary>
    /// Camera shake amounts read each frame while DidShake is set; MakeShakersM moves box and icon
    /// by their negatives times ObjectsYs[11].
    /// </summary>
    private float ShakerX;
    private float ShakerY;

    public AudioClip NextDialogSound;
    public AudioClip EndDialogsSound;

    /// <summary>
    /// Time after which AutoDialogProgresser may advance; set AutoTimeDiff seconds after the third
    /// line completes.
    /// </summary>
    private float AutoTimeHolder;

    /// <summary>
    /// Pitch profiles matched by speaker name in ActingPitcMakerM, checked after those the tracking
    /// helper returns.
    /// </summary>
    public List<DialogPitchShiftBuilder> NpcPitchHolders = new List<DialogPitchShiftBuilder>();

    /// <summary>
    /// ChangedZoom records that an entry zoomed the camera; the two holders keep the camera
    /// distances read on enable for restoring.
    /// </summary>
    private bool ChangedZoom;
    private float InitialZoomHolder;
    private float InitialZoomHolder2;

    /// <summary>
    /// Pitch profile applied to letter sounds for the current entry's speaker.
    /// </summary>
    private DialogPitchShiftBuilder ActingPitcher;

    /// <summary>
    /// Interval between automatic completions and advances while fast-skipping.
    /// </summary>
    private float SkipTime = 0.065f;

    /// <summary>
    /// How long the skip button must stay held before fast-skipping begins.
    /// </summary>
    private float SkipPressTime = 0.9f;

    private float SkipTimeHolder;

    private float SkipPressTimeHolder;

    /// <summary>
    /// Set while the skip button is up, so a held button cannot trigger a second single skip.
    /// </summary>
    private bool ReleasedSkip;

    /// <summary>
    /// Helper that performs the scene side effects: camera follow and zoom, sounds, talk and
    /// expression icons, tutorial arrow, shakes and spawns.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum DialogProgressTypes
    {
        NormalPress,
        AutoDialog
    }

    /// <summary>
    /// NormalPress advances on button presses; AutoDialog advances on a timer and makes OnEnable
    /// set CantSkip.
    /// </summary>
    public DialogProgressTypes ProgressType;

    /// <summary>
    /// Moment an entry event fires. Sound, arrow, zoom, enable, disable, item and expression checks
    /// are passed AtStart or AtEnd, while camera move and crowd cheer checks are passed AtStartFix
    /// or AtEndFix; None and NoneFix are never passed, so they turn an event off.
    /// </summary>
    public enum SoundDetectTypes
    {
        AtStart,
        AtEnd,
        None,
        AtStartFix,
        AtEndFix,
        NoneFix
    }

    public enum DialogsTypes
    {
        OldNoNpcPitch,
        NewNoNpcPitch,
        NewWithNpcPitch
    }

    public DialogsTypes TypeOfDialog;

    public enum ZoomModes
    {
        Null,
        MakesDialogZoom,
        RestoresOriginal
    }

    /// <summary>
    /// How EndingM resets camera follow: Null returns it to the player, MovesToOther sends it to
    /// the last entry's LookAtObjt, and Remains leaves it.
    /// </summary>
    public enum MoveEndModes
    {
        Null,
        Remains,
        MovesToOther
    }

    public enum LookAtPoints
    {
        None,
        LookAtLeft,
        LookAtRight,
    }

    public enum SpeakerObjtForms
    {
        NonPlayer,
        Player
    }

    public bool MiningText;

    public enum ArrowModes
    {
        None,
        EnableArrow,
        DisableArrow,
    }

    /// <summary>
    /// Preset heights used for expression icons when an entry has no custom offset.
    /// </summary>
    public enum TalkIconOffsets
    {
        Small,
        Medium,
        Large,
    }

    public enum ExpressionIcons
    {
        None,
        Exclamation,
        Interrogation,
    }

    public enum DialogBellaModes
    {
        None,
        AtStartAppear,
        AtEndAppear,
        AtEndHide,
    }

    /// <summary>
    /// OnGUI layout: Small, Mini and Micro draw three lines, Medium the first two, Large only the
    /// first; Null draws no text.
    /// </summary>
    public enum LetteringTypes
    {
        Small,
        Medium,
        Large,
        Mini,
        Micro,
        Null,
    }

    /// <summary>
    /// When and how a line shakes the camera: at the start or end of that line, with or without
    /// sound.
    /// </summary>
    public enum CameraLineShakeModes
    {
        None,
        AtLineStartMute,
        AtLineStartSounds,
        AtLineEndMute,
        AtLineEndSounds,
    }

    /// <summary>
    /// Builds layout, assets and styles once. A "DialogsLetterSpeed" preference of 1 picks fast
    /// typing, 0.04 seconds per character with a frame flip every second character; any other value
    /// gives 0.06 seconds and a flip on every character.
    /// </summary>
    private void Awake()
    {
        Trackingtong.ScreenMatrixAdjuster(ref matrix1);
        GUI.matrix = matrix1;
        if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1) {
            LettersTime = 0.04f;
            LetterPerIcon = 1;
        } else {
            LettersTime = 0.06f;
            LetterPerIcon = 0;
        }
        DialogCurveHolder WorldVariantsDeck = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = WorldVariantsDeck.BounceCurve;
        BounceTime = WorldVariantsDeck.BounceTime;
        // TestUpM must run before ObjectsYs is filled, because the cache stores the resting layout
        // it writes into box and icon; without both components ObjectsYs is never created and
        // OnEnable indexes it anyway.
        if (GetComponent<DialogIconScript>() && GetComponent<DialogBoxScript>()) {
            Iconner = GetComponent<DialogIconScript>();
            Boxer = GetComponent<DialogBoxScript>();
            TestUpM();
            ObjectsYs = new float[12];
            ObjectsYs[0] = Iconner.IconPosY;
            ObjectsYs[1] = Boxer.BoxPosY;
            ObjectsYs[7] = Boxer.BoxPosX;
            ObjectsYs[9] = Iconner.IconPosX;
            // Shake amounts are multiplied by this scale in MakeShakersM.
            ObjectsYs[11] = 20.0f;
        }
        // Loads "Icon 0" through "Icon 163" in index order so entry Icon values and the next-frame
        // rule line up with the file numbers.
        Icons.Clear();
        for (int Ice = 0; Ice < 164; Ice++) {
            Icons.Add(Resources.Load<Texture2D>("Character Icons/Icon " + Ice.ToString()));
        }
        NextDialogSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Next text");
        EndDialogsSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Close text");
        NeoArrows = new Texture2D[2];
        NeoSquares = new Texture2D[2];
        SkippingArrows = new Texture2D[2];
        NeoArrows[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 1");
        NeoArrows[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 2");
        NeoSquares[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 3");
        NeoSquares[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 4");
        SkippingArrows[0] = Resources.Load<Texture2D>("Character Icons/Fast Forward Button 1");
        SkippingArrows[1] = Resources.Load<Texture2D>("Character Icons/Fast Forward Button 2");
        // Derived styles copy LettersStyle after TestUpM set its size to 50, so with both
        // components present RoundToInt gives 60, 100, 40 and 25.
        int FontSizer;
        FontSizer = LettersStyle.fontSize;
        MediumStyle = new GUIStyle(LettersStyle);
        MediumStyle.fontSize = Mathf.RoundToInt(FontSizer * 1.2f);
        LargeStyle = new GUIStyle(LettersStyle);
        LargeStyle.fontSize = Mathf.RoundToInt(FontSizer * 2.0f);
        MiniStyle = new GUIStyle(LettersStyle);
        MiniStyle.fontSize = Mathf.RoundToInt(FontSizer * 0.8f);
        MicroStyle = new GUIStyle(LettersStyle);
        MicroStyle.fontSize = Mathf.RoundToInt(FontSizer * 0.5f);

        // The save slot index from "CurrentFilePref" picks the key, so slot 2 reads "FileName2";
        // YoChangerM uses this name for "Yo" speakers and "nombrejugador" in lines.
        PlayerName = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
        MiningText = true;
    }

    /// <summary>
    /// Sets each entry's LookMovePoint to NoneFix, which CheckMoverM is never passed, so none of
    /// these entries moves the camera; it changes the list passed in, which need not be Dialogs.
    /// </summary>
    public void MoverCleanerForEnemy(List<DialogBuilder> Diagger)
    {
        if (Diagger.Count > 0) {
            for (int DiggerCount = 0; DiggerCount < Diagger.Count; DiggerCount++) {
                Diagger[DiggerCount].LookMovePoint = SoundDetectTypes.NoneFix;
            }
        }
    }

    /// <summary>
    /// Writes the fixed reference layout: a full box with a marker position when no
    /// AutoDialogScript is present, otherwise a 500 by 180 box and smaller icon with the marker
    /// position left unchanged. Also forces a base font size of 50 and white, middle-left name
    /// text.
    /// </summary>
    private void TestUpM()
    {
        LettersStyle.fontSize = 50;
        NameStyle.alignment = TextAnchor.MiddleLeft;
        NameStyle.normal.textColor = Color.white;
        if (!GetComponent<AutoDialogScript>()) {

            ArrowPosX = 870.0f;
            ArrowPosY = 100.0f;

            NamePosX = 295.0f;
            NamePosY = 40.0f;

            FirstLineX = 305.0f;
            SecondLineX = 305.0f;
            ThirdLineX = 305.0f;
            FirstLineY = 50.0f;
            SecondLineY = 95.0f;
            ThirdLineY = 140.0f;

            Boxer.BoxSizeY = 240.0f;
            Boxer.BoxSizeX = 880.0f;
            Boxer.BoxPosX = 70.0f;
            Boxer.BoxPosY = 0.0f;

            Iconner.IconSizeX = 188.0f;
            Iconner.IconSizeY = 196.0f;
            Iconner.IconPosX = 93.0f;
            Iconner.IconPosY = 20.0f;
        } else {
            NamePosX = 295.0f;
            NamePosY = 40.0f;

            FirstLineX = 305.0f;
            SecondLineX = 305.0f;
            ThirdLineX = 305.0f;
            FirstLineY = 50.0f;
            SecondLineY = 95.0f;
            ThirdLineY = 140.0f;

            Boxer.BoxSizeY = 180.0f;
            Boxer.BoxSizeX = 500.0f;
            Boxer.BoxPosX = 70.0f;
            Boxer.BoxPosY = 0.0f;

            Iconner.IconSizeX = 107.0f;
            Iconner.IconSizeY = 146.0f;
            Iconner.IconPosX = 93.0f;
            Iconner.IconPosY = 20.0f;
        }
    }

    /// <summary>
    /// Hides box and icon together whenever the icon is still enabled, so disabling
    /// mid-conversation removes the visuals too.
    /// </summary>
    private void OnDisable()
    {
        if (Iconner.enabled) {
            Iconner.enabled = false;
            Boxer.enabled = false;
        }
    }

    /// <summary>
    /// Resets every per-conversation value and starts the slide-in. Name and input substitution run
    /// before any line is typed, and ActingPitcMakerM runs after CurrentDialog is back at 0.
    /// Dialogs needs at least one entry, since entry 0 is read here.
    /// </summary>
    private void OnEnable()
    {
        SkipPressTime = 0.9f;
        if (ProgressType == DialogProgressTypes.AutoDialog) {
            CantSkip = true;
        } else {
            CantSkip = false;
        }
        // Forcing this type makes ActingPitcMakerM take the speaker-matching branch unless the
        // field is changed later.
        TypeOfDialog = DialogsTypes.NewWithNpcPitch;
        YoChangerM();

        InputChangerM();

        CurrentDialog = 0;

        Bounced = false;

        StartDebounce = false;

        DeBounced = false;

        MovedCamera = false;

        LettersIconCounter = 0;

        DialogsNumber = Dialogs.Count;
        // Off-screen start is resting Y plus OffScreOffset; box and icon are moved there before
        // the first frame so they do not appear at rest first.
        ObjectsYs[5] = OffScreOffset + ObjectsYs[0];
        ObjectsYs[6] = OffScreOffset + ObjectsYs[1];
        Iconner.IconPosY = ObjectsYs[5];
        Boxer.BoxPosY = ObjectsYs[6];
        ShakerX = 0.0f;
        ShakerY = 0.0f;

        // Finds the portrait's current texture in Icons; the last match wins, and with no match
        // IconNumber keeps its earlier value.
        for (int Icerformer = 0; Icerformer < Icons.Count; Icerformer++) {
            if (Iconner.Icon == Icons[Icerformer]) {
                IconNumber = Icerformer;
            }
        }
        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];

        Iconner.Icon = null;
        Boxer.enabled = true;
        Iconner.enabled = true;
        // Entry 0's portrait is shown from the first frame; Update repeats this for each entry.
        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];

        // Slide-in runs from now to now plus BounceTime, read by Update through ObjectsYs[2] and
        // [3].
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = Time.time + BounceTime;

        FirstLine = "";

        SecondLine = "";

        ThirdLine = "";

        Skipped = false;

        StartedFirst = false;

        FirstLineComplete = false;

        StartedSecond = false;

        SecondLineComplete = false;

        StartedThird = false;

        ThirdLineComplete = false;

        NextDialog = false;

        FastSkipping = false;

        DetectedSkipPress = false;

        ActingPitcMakerM();

        ChangedZoom = false;
        // Distances are cached so any zoom restore returns to the values from before this
        // conversation.
        Character_Follow CameraEvaluator = Trackingtong.FindCameraManM();
        if (CameraEvaluator != null) {
            InitialZoomHolder = CameraEvaluator.Explore_Distance;
            InitialZoomHolder2 = CameraEvaluator.OtherDistance;
        }

    }

    /// <summary>
    /// Chooses the pitch for the current speaker. Candidates are the tracker's list followed by
    /// copies of NpcPitchHolders, and the first whose SpeakerName equals the entry's Name wins, so
    /// tracker entries take precedence on a repeated name. A default DialogPitchShiftBuilder is
    /// used for other dialog types, when CurrentDialog is past the last entry, or when no name
    /// matches.
    /// </summary>
    private void ActingPitcMakerM()
    {
        if (TypeOfDialog != DialogsTypes.NewWithNpcPitch) {
            ActingPitcher = new DialogPitchShiftBuilder();
        } else {
            bool AreNpcPitchsWorking = false;
            if (CurrentDialog <= Dialogs.Count - 1) {
                List<DialogPitchShiftBuilder> ToReviewPitchers = new List<DialogPitchShiftBuilder>();
                ToReviewPitchers = Trackingtong.FindListOfOverPitcherM();
                if (NpcPitchHolders.Count > 0) {
                    for (int PitchCountEval = 0; PitchCountEval < NpcPitchHolders.Count; PitchCountEval++) {
                        ToReviewPitchers.Add(new DialogPitchShiftBuilder(NpcPitchHolders[PitchCountEval]));
                    }
                }
                if (ToReviewPitchers.Count > 0) {
                    for (int SubPitchCountEval = 0; SubPitchCountEval < ToReviewPitchers.Count; SubPitchCountEval++) {
                        if (Dialogs [CurrentDialog].Name == ToReviewPitchers[SubPitchCountEval].SpeakerName) {
                            ActingPitcher = ToReviewPitchers[SubPitchCountEval];
                            AreNpcPitchsWorking = true;
                            break;
                        }
                    }
                }
            }
            if (!AreNpcPitchsWorking) {
                ActingPitcher = new DialogPitchShiftBuilder();
            }
        }
    }

    /// <summary>
    /// Drives three phases in order: slide-in, the entry cycle with input, then slide-out followed
    /// by EndingM.
    /// </summary>
    private void Update()
    {
        float ScaleBaseY = 768.0f;
        float ScaleBaseX = 1024.0f;
        // With the 1024x768 reference, a 1920x1080 screen scales by 1.875 across and 1.40625 down.
        matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / ScaleBaseX, Screen.height / ScaleBaseY, 1));
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        // Slide-in: the first quarter of BounceTime lerps from off screen to rest (factor times
        // 4), the last three quarters add BounceOffset times the curve. With BounceTime 1, at
        // 0.125 seconds the factor 0.125 gives a lerp of 0.5, so an icon going from -280 to 20
        // sits at -130.
        if (!Bounced) {
            if (Time.time <= ObjectsYs[3]) {
                float BouncerLerpFactorMain = Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time);
                if (BouncerLerpFactorMain < 0.25f) {
                    Iconner.IconPosY = Mathf.Lerp(ObjectsYs[5], ObjectsYs[0], BouncerLerpFactorMain * 4.0f);
                    Boxer.BoxPosY = Mathf.Lerp(ObjectsYs[6], ObjectsYs[1], BouncerLerpFactorMain * 4.0f);
                } else {
                    // Maps time within the last three quarters of the slide to 0..1 for the curve.
                    float BouncerLerpFactor = Mathf.InverseLerp(Mathf.Lerp(ObjectsYs[2], ObjectsYs[3], 0.25f), ObjectsYs[3], Time.time);
                    BouncerLerpFactor = BounceOffset * BounceCurve.Evaluate(BouncerLerpFactor);
                    Iconner.IconPosY = ObjectsYs[0] + BouncerLerpFactor;
                    Boxer.BoxPosY = ObjectsYs[1] + BouncerLerpFactor;
                }
            } else {
                // Positions at the end of the slide, including the curve's final offset, become
                // the base Ys MakeShakersM returns to.
                ObjectsYs[8] = Boxer.BoxPosY;
                ObjectsYs[10] = Iconner.IconPosY;
                DidShake = false;
                Bounced = true;
            }
        } else {
            if (!StartDebounce) {
                if (Bounced) {
                    // Shake amounts are read only after a shake fired for the current entry;
                    // DidShake is cleared on each advance.
                    if (DidShake) {
                        ShakerX = Trackingtong.CameraEvalX();
                        ShakerY = Trackingtong.CameraEvalY();
                    } else {
                        ShakerX = 0.0f;
                        ShakerY = 0.0f;
                    }
                }
                if (!NextDialog) {
                    // Start-of-entry events run once per entry: StartCoroutine executes
                    // FirstLineTypping up to its first yield right away, and that sets
                    // StartedFirst in this same frame.
                    if (!StartedFirst) {

                        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];
                        // Refreshes IconNumber to the new speaker's base frame; the last match
                        // wins.
                        for (int Icerformer = 0; Icerformer < Icons.Count; Icerformer++) {
                            if (Iconner.Icon == Icons[Icerformer]) {
                                IconNumber = Icerformer;
                            }
                        }
                        CheckTalkIconM(Dialogs [CurrentDialog]);
                        CheckPlayingSoundsM(SoundDetectTypes.AtStart);
                        CheckArrowM(SoundDetectTypes.AtStart);
                        CheckMoverM(SoundDetectTypes.AtStartFix);
                        CheckZoomerM(SoundDetectTypes.AtStart);
                        CheckAblersM(SoundDetectTypes.AtStart);
                        CheckExcitedM(SoundDetectTypes.AtStartFix);
                        CheckDisblersM(SoundDetectTypes.AtStart);
                        CheckIfSpawnItemM(SoundDetectTypes.AtStart);
                        CheckExpressionIconsM(SoundDetectTypes.AtStart);
                        CheckBellaStateM(DialogBellaModes.AtStartAppear);
                        CheckPlayerTurnerM();

                    }
                    // The player's InteractState follows each entry's InterState every frame; this
                    // needs an object named "Main Character(Clone)".
                    Explore_Movement TempExploreMove = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
                    if (TempExploreMove.InteractState != Dialogs [CurrentDialog].InterState) {
                        TempExploreMove.InteractState = Dialogs [CurrentDialog].InterState;
                    }
                    Name = Dialogs [CurrentDialog].Name;
                    if (!FirstLineComplete) {
                        if (!StartedFirst) {
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs [CurrentDialog].FirstLineShake);
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs [CurrentDialog].FirstLineShake);
                            StartCoroutine(FirstLineTypping());
                        }
                    }

                    // Lines chain through the Complete flags: an empty line completes inside
                    // StartCoroutine, so the next line can start in the same frame, and an entry
                    // with all three lines empty completes in one frame.
                    if (FirstLineComplete) {
                        if (!StartedSecond) {
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs [CurrentDialog].SecondLineShake);
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs [CurrentDialog].SecondLineShake);
                            StartCoroutine(SecondLineTypping());
                        }
                    }
                    if (SecondLineComplete) {
                        if (!StartedThird) {
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs [CurrentDialog].ThirdLineShake);
                            CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs [CurrentDialog].ThirdLineShake);
                            StartCoroutine(ThirdLineTypping());
                        }
                    }

                }
                // While waiting, the portrait is set back to the base frame so it does not stay on
                // the alternate one.
                if (NextDialog) {
                    if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber]) {
                        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                    }
                }
                // Shake offsets apply every frame, and input is read after line progress, so a
                // skip this frame overrides coroutines just started.
                MakeShakersM();
                OverSkipPressingM();
            } else {
                // Slide-out: ObjectsYs[3] is start plus half of BounceTime and the factor is
                // multiplied by 4, so the lerp reaches off screen after an eighth of BounceTime
                // and stays clamped; with BounceTime 1 the box is gone at 0.125 seconds and
                // EndingM runs on the first frame after 0.5 seconds.
                if (Bounced) {
                    if (!DeBounced) {
                        if (Time.time <= ObjectsYs[3]) {
                            float BouncerLerpFactor = Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time);
                            Iconner.IconPosY = Mathf.Lerp(ObjectsYs[0], ObjectsYs[5], BouncerLerpFactor * 4.0f);
                            Boxer.BoxPosY = Mathf.Lerp(ObjectsYs[1], ObjectsYs[6], BouncerLerpFactor * 4.0f);
                        } else {
                            DeBounced = true;
                        }
                    } else {
                        EndingM();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Routes input by phase: while typing, a press skips and a hold fast-forwards; while waiting,
    /// NormalPress reads presses to advance and AutoDialog advances on its timer. Hold detection
    /// runs afterwards in every case.
    /// </summary>
    private void OverSkipPressingM()
    {
        if (!NextDialog) {
            if (!FastSkipping) {
                NonFastSkippingPressM();
            } else {
                FastSkippingM();
            }
        } else {
            switch (ProgressType) {
            case DialogProgressTypes.NormalPress:
                if (!FastSkipping) {
                    NonFastSkippingPressM();
                }
                NormalDialogProgresser();
                break;
            case DialogProgressTypes.AutoDialog:
                AutoDialogProgresser();
                break;
            }
        }
        FastSkipDetectingM();
    }

    /// <summary>
    /// Turns a tracked press into fast-skipping once held until SkipPressTimeHolder, 0.9 seconds
    /// after it was recorded; releasing earlier drops the tracking, and releasing while
    /// fast-skipping stops it.
    /// </summary>
    private void FastSkipDetectingM()
    {
        if (!FastSkipping) {
            if (DetectedSkipPress) {
                if (Time.time >= SkipPressTimeHolder) {
                    FastSkipping = true;
                } else {
                    if (!SkipInputDetectM()) {
                        DetectedSkipPress = false;
                    }
                }
            }
        } else {
            if (!SkipInputDetectM()) {
                FastSkipping = false;
                DetectedSkipPress = false;
            }
        }
    }

    /// <summary>
    /// True while joystick button 0, the skip button, is held this frame.
    /// </summary>
    private bool SkipInputDetectM()
    {
        bool SkipingSaver = false;
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0")) {
            SkipingSaver = true;
        }
        return SkipingSaver;
    }

    /// <summary>
    /// While fast-skipping during typing, completes the current entry once every SkipTime (0.065
    /// seconds); advancing is handled by AtNextDialogFastM.
    /// </summary>
    private void FastSkippingM()
    {
        if (FastSkipping) {
            if (Time.time >= SkipTimeHolder) {
                SkipTimeHolder = Time.time + SkipTime;
                SkipDoingM();
            }
        }
    }

    /// <summary>
    /// Handles a single press. A release arms ReleasedSkip and ends fast-skipping; the next press
    /// while typing completes the entry at once, and a press while waiting starts hold timing
    /// instead.
    /// </summary>
    private void NonFastSkippingPressM()
    {
        if (!SkipInputDetectM()) {
            ReleasedSkip = true;
            FastSkipping = false;
        }
        if (SkipInputDetectM()) {
            if (!CantSkip) {
                if (ReleasedSkip) {
                    ReleasedSkip = false;
                    if (!NextDialog) {
                        SkipDoingM();
                    } else {
                        if (!FastSkipping) {
                            SkipPressTimeHolder = Time.time + SkipPressTime;
                            DetectedSkipPress = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Completes the current entry instantly: fills all three lines, stops the typing coroutines
    /// and fires every end-of-entry event in the same order as ThirdLineTypping. Like the typed
    /// path, this also fires the AtEnd item spawn.
    /// </summary>
    private void SkipDoingM()
    {
        // Starts hold timing as well, so keeping the button down after a skip leads to
        // fast-skipping 0.9 seconds later.
        if (!FastSkipping) {
            SkipPressTimeHolder = Time.time + SkipPressTime;
            DetectedSkipPress = true;
        }
        // Makes the next fast advance wait SkipTime.
        SkipTimeHolder = Time.time + SkipTime;

        Skipped = true;

        NextDialog = true;
        FirstLineComplete = true;
        FirstLine = Dialogs [CurrentDialog].Line1;
        StartedFirst = true;
        SecondLineComplete = true;
        SecondLine = Dialogs [CurrentDialog].Line2;
        StartedSecond = true;
        ThirdLineComplete = true;
        ThirdLine = Dialogs [CurrentDialog].Line3;
        StartedThird = true;
        // Stops the typing coroutines so they no longer append to the lines just filled in full.
        StopAllCoroutines();
        CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
        CheckArrowM(SoundDetectTypes.AtEnd);
        CheckMoverM(SoundDetectTypes.AtEndFix);
        CheckZoomerM(SoundDetectTypes.AtEnd);
        CheckAblersM(SoundDetectTypes.AtEnd);
        CheckExcitedM(SoundDetectTypes.AtEndFix);
        CheckDisblersM(SoundDetectTypes.AtEnd);
        CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
        CheckExpressionIconsM(SoundDetectTypes.AtEnd);
        CheckBellaStateM(DialogBellaModes.AtEndAppear);
        CheckBellaStateM(DialogBellaModes.AtEndHide);
        CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].ThirdLineShake);
        CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].ThirdLineShake);
    }

    /// <summary>
    /// In AutoDialog mode, advances AutoTimeDiff seconds after the third line completes by moving
    /// to the next entry and clearing the entry state. If that reaches Dialogs.Count, the slide-out
    /// starts in the same call. No sound plays on this path.
    /// </summary>
    public void AutoDialogProgresser()
    {
        Skipped = false;
        if (Time.time > AutoTimeHolder) {
            if (CurrentDialog < Dialogs.Count) {
                ShakerX = 0.0f;
                ShakerY = 0.0f;
                Skipped = false;
                CurrentDialog++;
                FirstLine = "";
                SecondLine = "";
                ThirdLine = "";
                StartedFirst = false;
                FirstLineComplete = false;
                StartedSecond = false;
                SecondLineComplete = false;
                StartedThird = false;
                ThirdLineComplete = false;
                NextDialog = false;
                DidShake = false;
                ActingPitcMakerM();
            }
            if (CurrentDialog == Dialogs.Count) {
                ShakerX = 0.0f;
                ShakerY = 0.0f;
                ObjectsYs[2] = Time.time;
                // Slide-out lasts half of BounceTime.
                ObjectsYs[3] = ObjectsYs[2] + BounceTime / 2.0f;
                Trackingtong.DisableConvTalIcon();
                StartDebounce = true;
            }
        }
    }

    /// <summary>
    /// Animates the waiting marker, then lets the fast or single-press path advance; when either
    /// advanced, plays the close sound if that advance ended the conversation, otherwise the
    /// next-entry sound.
    /// </summary>
    public void NormalDialogProgresser()
    {
        if (Time.time > NeoTimeHolder) {
            if (CurrNeo >= NeoArrows.Length - 1) {
                CurrNeo = 0;
            } else {
                CurrNeo++;
            }
            NeoTimeHolder = Time.time + PerNeoTime;
        }
        // Set through ref by MakeNextDialogM or EndTheConvM.
        bool OverPresser = false;
        if (!FastSkipping) {
            AtNextDialogNonFastM(ref OverPresser);
        } else {
            AtNextDialogFastM(ref OverPresser);
        }
        // StartDebounce is already set when the final press ended the conversation, which is how
        // the close sound is chosen.
        if (OverPresser) {
            if (StartDebounce) {
                Trackingtong.PlayOneShotOnSecondary(EndDialogsSound);
            } else {
                Trackingtong.PlayOneShotOnSecondary(NextDialogSound);
            }
        }
    }

    /// <summary>
    /// While fast-skipping, advances once SkipTime has passed since the last skip or advance. On
    /// the last entry MakeNextDialogM moves CurrentDialog to Dialogs.Count and EndTheConvM then
    /// runs in the same call.
    /// </summary>
    private void AtNextDialogFastM(ref bool OverPresser)
    {
        if (Time.time >= SkipTimeHolder) {
            if (CurrentDialog < Dialogs.Count) {
                MakeNextDialogM(ref OverPresser);
            }
            if (CurrentDialog == Dialogs.Count) {
                EndTheConvM(ref OverPresser);
            }
        }
    }

    /// <summary>
    /// Advances on a fresh button-down. Skipped stays set from the press that completed the typing
    /// until the button is released, so that press cannot also advance. On the last entry one press
    /// moves CurrentDialog to Dialogs.Count and then ends the conversation.
    /// </summary>
    private void AtNextDialogNonFastM(ref bool OverPresser)
    {
        if (Skipped) {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0")) {
                Skipped = false;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
            if (CurrentDialog < Dialogs.Count) {
                if (!Skipped) {
                    MakeNextDialogM(ref OverPresser);
                }
            }
            if (CurrentDialog == Dialogs.Count) {
                if (!Skipped) {
                    EndTheConvM(ref OverPresser);
                }
            }
        }
    }

    /// <summary>
    /// Starts the slide-out, removes the talk marker and tutorial arrow, and reports through the
    /// ref flag that a sound should play.
    /// </summary>
    private void EndTheConvM(ref bool Continuer)
    {
        Continuer = true;
        ShakerX = 0.0f;
        ShakerY = 0.0f;
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = ObjectsYs[2] + BounceTime / 2.0f;
        Trackingtong.DisableConvTalIcon();
        Trackingtong.TutArrowStopperAtM();
        StartDebounce = true;
    }

    /// <summary>
    /// Moves to the next entry and clears each per-entry flag and line so Update fires the new
    /// entry's start events; SkipTimeHolder makes fast-skipping wait SkipTime before completing the
    /// new entry, and the speaker pitch is picked again.
    /// </summary>
    private void MakeNextDialogM(ref bool Continuer)
    {
        ShakerX = 0.0f;
        ShakerY = 0.0f;
        Skipped = false;
        CurrentDialog++;
        FirstLine = "";
        SecondLine = "";
        ThirdLine = "";
        StartedFirst = false;
        FirstLineComplete = false;
        StartedSecond = false;
        SecondLineComplete = false;
        StartedThird = false;
        ThirdLineComplete = false;
        NextDialog = false;
        DidShake = false;
        Continuer = true;
        SkipTimeHolder = Time.time + SkipTime;
        ActingPitcMakerM();
    }

    /// <summary>
    /// Ends the conversation from outside, whatever entry is shown, with the slide-out and the
    /// close sound; the tutorial arrow is left as is.
    /// </summary>
    public void MakeDialogLeaveEnd()
    {
        ShakerX = 0.0f;
        ShakerY = 0.0f;
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = ObjectsYs[2] + BounceTime / 2.0f;
        Trackingtong.DisableConvTalIcon();
        StartDebounce = true;
        Trackingtong.PlayOneShotOnSecondary(EndDialogsSound);
    }

    /// <summary>
    /// Offsets box and icon from the cached positions by minus shake times ObjectsYs[11]: ShakerX
    /// 0.5 and ShakerY 0.2 move both 10 units left and 4 up. Shaking is applied only when ShakerX
    /// is positive; otherwise both snap back on both axes.
    /// </summary>
    private void MakeShakersM()
    {
        if (ShakerX > 0.0f) {
            Boxer.BoxPosX = ObjectsYs[7] + (-ShakerX * ObjectsYs[11]);
            Boxer.BoxPosY = ObjectsYs[8] + (-ShakerY * ObjectsYs[11]);
            Iconner.IconPosX = ObjectsYs[9] + (-ShakerX * ObjectsYs[11]);
            Iconner.IconPosY = ObjectsYs[10] + (-ShakerY * ObjectsYs[11]);
        } else {
            Boxer.BoxPosX = ObjectsYs[7];
            Boxer.BoxPosY = ObjectsYs[8];
            Iconner.IconPosX = ObjectsYs[9];
            Iconner.IconPosY = ObjectsYs[10];
        }
    }

    /// <summary>
    /// Places the speaker marker over the entry's TalkerObjt, or over the player for Player
    /// speakers; a NonPlayer entry with no object removes the marker.
    /// </summary>
    private void CheckTalkIconM(DialogBuilder ToCheck)
    {
        switch (ToCheck.TalkerForm) {
        case SpeakerObjtForms.NonPlayer:
            if (ToCheck.TalkerObjt == null) {
                Trackingtong.DisableConvTalIcon();
            } else {
                Trackingtong.MakeTalkIcon(ToCheck.TalkerObjt, ToCheck.IconOffset);

            }
            break;
        case SpeakerObjtForms.Player:
            Trackingtong.MakeTalkIcon(Trackingtong.PlayerFindingMethod3(), ToCheck.IconOffset);
            break;
        }

    }

    /// <summary>
    /// Plays each clip of the entry when its SoundsType matches the moment; the clips all start in
    /// the same frame.
    /// </summary>
    private void CheckPlayingSoundsM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].SoundsType == ToDetect) {
            if (Dialogs [CurrentDialog].Sounds.Length != 0) {
                for (int SoundCycler = 0; SoundCycler < Dialogs [CurrentDialog].Sounds.Length; SoundCycler++) {
                    Trackingtong.PlayOneShotOnSecondary(Dialogs [CurrentDialog].Sounds [SoundCycler]);
                }
            }
        }
    }

    /// <summary>
    /// Passed the Fix moments, so an entry's CrowdCheerPoint must be AtStartFix or AtEndFix to
    /// fire.
    /// </summary>
    private void CheckExcitedM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].CrowdCheerPoint == ToDetect) {
            Trackingtong.CrowdExciterM();
        }
    }

    /// <summary>
    /// Enables the entry's AblingObjts at the matching moment.
    /// </summary>
    private void CheckAblersM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].AblingPoint == ToDetect) {
            Trackingtong.ObjectCheckEnabler(Dialogs [CurrentDialog].AblingObjts);
        }
    }

    /// <summary>
    /// Disables the entry's DisablingObjts at the matching moment.
    /// </summary>
    private void CheckDisblersM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].DisablingPoint == ToDetect) {
            Trackingtong.ObjectCheckDisabler(Dialogs [CurrentDialog].DisablingObjts);
        }
    }

    /// <summary>
    /// MakesDialogZoom sets both camera distances to the entry's ZoomValue and turns AllZooming on;
    /// RestoresOriginal returns the distances cached in OnEnable and keeps AllZooming on. A restore
    /// does nothing unless an earlier zoom in this conversation set ChangedZoom.
    /// </summary>
    private void CheckZoomerM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].ZoomPoint == ToDetect) {
            switch (Dialogs [CurrentDialog].ZoomMode) {
            case ZoomModes.Null:
                break;
            case ZoomModes.MakesDialogZoom:
                if (!ChangedZoom) {
                    ChangedZoom = true;
                }
                Character_Follow CameraM = Trackingtong.FindCameraManM();
                if (CameraM != null) {
                    CameraM.AllZooming = true;
                    CameraM.Explore_Distance = Dialogs [CurrentDialog].ZoomValue;
                    CameraM.OtherDistance = Dialogs [CurrentDialog].ZoomValue;
                }
                break;
            case ZoomModes.RestoresOriginal:
                CheckCameraZoomsRestoreM();
                break;
            }
        }
    }

    private void CheckCameraZoomsRestoreM()
    {
        if (ChangedZoom) {
            Character_Follow CameraM = Trackingtong.FindCameraManM();
            if (CameraM != null) {
                CameraM.Explore_Distance = InitialZoomHolder;
                CameraM.OtherDistance = InitialZoomHolder2;
            }
        }
    }

    /// <summary>
    /// Called from EndingM: restores the cached distances like CheckCameraZoomsRestoreM and also
    /// turns AllZooming off.
    /// </summary>
    private void FinalCheckCameraZoomsRestoreM()
    {
        if (ChangedZoom) {
            Character_Follow CameraM = Trackingtong.FindCameraManM();
            if (CameraM != null) {
                CameraM.AllZooming = false;
                CameraM.Explore_Distance = InitialZoomHolder;
                CameraM.OtherDistance = InitialZoomHolder2;
            }
        }
    }

    /// <summary>
    /// Set once an entry moved the camera so EndingM knows to reset camera follow; cleared in
    /// OnEnable.
    /// </summary>
    public bool MovedCamera;

    /// <summary>
    /// At the matching Fix moment, makes the camera follow the entry's LookAtObjt, or the player
    /// when none is set; the first entry with no object leaves the camera alone but still sets
    /// MovedCamera.
    /// </summary>
    private void CheckMoverM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].LookMovePoint == ToDetect) {
            if (Dialogs [CurrentDialog].LookAtObjt == null) {
                if (CurrentDialog > 0) {
                    Trackingtong.MakeFollowOther(Trackingtong.PlayerFindingMethod3());
                }
            } else {
                Trackingtong.MakeFollowOther(Dialogs [CurrentDialog].LookAtObjt);
            }
            if (!MovedCamera) {
                MovedCamera = true;
            }
        }
    }

    /// <summary>
    /// At entry start, faces the player left or right when TurnsArround is set; the player object
    /// is looked up even when no turn is requested.
    /// </summary>
    private void CheckPlayerTurnerM()
    {
        GameObject PlayerTemp = Trackingtong.PlayerFindingMethod3();
        Explore_Movement PlayerMovementScr = PlayerTemp.GetComponent<Explore_Movement>();
        if (Dialogs [CurrentDialog].TurnsArround) {
            switch (Dialogs [CurrentDialog].LookAtDir) {
            case LookAtPoints.None:
                break;
            case LookAtPoints.LookAtLeft:
                PlayerMovementScr.left = true;
                PlayerMovementScr.right = false;
                break;
            case LookAtPoints.LookAtRight:
                PlayerMovementScr.left = false;
                PlayerMovementScr.right = true;
                break;
            }
        }
    }

    /// <summary>
    /// Points the tutorial arrow at PointAtObjt, or at the player when none is set, with the
    /// entry's offset; DisableArrow stops it and None does nothing.
    /// </summary>
    private void CheckArrowM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].ArrowPoint == ToDetect) {
            switch (Dialogs [CurrentDialog].ArrowAction) {
            case ArrowModes.EnableArrow:
                GameObject ToPointAt = gameObject;
                if (Dialogs [CurrentDialog].PointAtObjt == null) {
                    ToPointAt = Trackingtong.PlayerFindingMethod3();
                } else {
                    ToPointAt = Dialogs [CurrentDialog].PointAtObjt;
                }
                Trackingtong.TutArrowPointAtM(ToPointAt, Dialogs [CurrentDialog].PointAtOffset);
                break;
            case ArrowModes.DisableArrow:
                Trackingtong.TutArrowStopperAtM();
                break;
            }
        }
    }

    /// <summary>
    /// Spawns the entry's item at the matching moment; a null item spawns nothing.
    /// </summary>
    private void CheckIfSpawnItemM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].ItemThrowPoint == ToDetect) {
            if (Dialogs [CurrentDialog].ToSpawnItem != null) {
                Trackingtong.SpawnThrowFab(Dialogs [CurrentDialog].ToSpawnItem);
            }
        }
    }

    /// <summary>
    /// Spawns a given entry's item outside the typed flow, without checking its moment.
    /// </summary>
    public void PublicSpawnItemM(DialogBuilder FedDiag)
    {
        if (FedDiag.ToSpawnItem != null) {
            Trackingtong.SpawnThrowFab(FedDiag.ToSpawnItem);
        }
    }

    /// <summary>
    /// Shows an exclamation or question icon over ExpressionObjt, or the player when none is set. A
    /// custom offset is used unless it is zero or (0, 0.5, -1); either of those falls back to the
    /// preset, which raises the icon by 0.225, 0.3 or 0.4 with Z at -1.
    /// </summary>
    private void CheckExpressionIconsM(SoundDetectTypes ToDetect)
    {
        if (Dialogs [CurrentDialog].ExpressionPoint == ToDetect) {
            if (Dialogs [CurrentDialog].Expression != ExpressionIcons.None) {
                GameObject ToShowIcon = gameObject;
                Vector3 OffsetToDetect = Vector3.zero;
                if (Dialogs [CurrentDialog].ExpressionObjt == null) {
                    ToShowIcon = Trackingtong.PlayerFindingMethod3();
                } else {
                    ToShowIcon = Dialogs [CurrentDialog].ExpressionObjt;
                }
                if (Dialogs [CurrentDialog].ExpressionOffset != Vector3.zero && Dialogs [CurrentDialog].ExpressionOffset != new Vector3(0.0f, 0.5f, -1.0f)) {
                    OffsetToDetect = Dialogs [CurrentDialog].ExpressionOffset;
                } else {
                    switch (Dialogs [CurrentDialog].ExpressionPreOffset) {
                    case TalkIconOffsets.Small:
                        OffsetToDetect = new Vector3(0.0f, 0.225f, -1.0f);
                        break;
                    case TalkIconOffsets.Medium:
                        OffsetToDetect = new Vector3(0.0f, 0.3f, -1.0f);
                        break;
                    case TalkIconOffsets.Large:
                        OffsetToDetect = new Vector3(0.0f, 0.4f, -1.0f);
                        break;
                    }
                }
                switch (Dialogs [CurrentDialog].Expression) {
                case ExpressionIcons.Exclamation:
                    Trackingtong.MakeExclamation(ToShowIcon, OffsetToDetect);
                    break;
                case ExpressionIcons.Interrogation:
                    Trackingtong.MakeInterrogation(ToShowIcon, OffsetToDetect);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Both appear modes call ActivateHandyM and, when MrHandy was not active in the hierarchy
    /// beforehand, KillHandyLife; AtEndHide calls DeactivateHandyM. The end paths ask for both end
    /// modes, and only the one set on the entry matches.
    /// </summary>
    private void CheckBellaStateM(DialogBellaModes Tocheck)
    {
        if (Dialogs [CurrentDialog].BellaMode == Tocheck) {
            switch (Tocheck) {
            case DialogBellaModes.None:
                break;
            case DialogBellaModes.AtStartAppear:
                bool AlreadyActive = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.activeInHierarchy;
                Trackingtong.ActivateHandyM();
                if (!AlreadyActive) {
                    Trackingtong.KillHandyLife();
                }
                break;
            case DialogBellaModes.AtEndAppear:
                bool AlreadyActive2 = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.activeInHierarchy;
                Trackingtong.ActivateHandyM();
                if (!AlreadyActive2) {
                    Trackingtong.KillHandyLife();
                }
                break;
            case DialogBellaModes.AtEndHide:
                Trackingtong.DeactivateHandyM();
                break;
            }
        }
    }

    /// <summary>
    /// Set whenever a line shake fires; while true, Update reads the camera's shake amounts.
    /// Cleared when the slide-in ends and on each advance.
    /// </summary>
    public bool DidShake;

    /// <summary>
    /// Shakes the camera when the line's configured mode equals the moment asked for; callers ask
    /// for both the Mute and Sounds variant of a moment, so at most one of each pair fires. Mute
    /// modes pass false and Sounds modes true to DialogShakeTheCam.
    /// </summary>
    private void CheckDialogShakerM(CameraLineShakeModes ToCheck, CameraLineShakeModes Comparer)
    {
        if (Comparer == ToCheck) {
            switch (ToCheck) {
            case CameraLineShakeModes.None:
                break;
            case CameraLineShakeModes.AtLineStartMute:
                Trackingtong.DialogShakeTheCam(false);
                DidShake = true;
                break;
            case CameraLineShakeModes.AtLineStartSounds:
                Trackingtong.DialogShakeTheCam(true);
                DidShake = true;
                break;
            case CameraLineShakeModes.AtLineEndMute:
                Trackingtong.DialogShakeTheCam(false);
                DidShake = true;
                break;
            case CameraLineShakeModes.AtLineEndSounds:
                Trackingtong.DialogShakeTheCam(true);
                DidShake = true;
                break;
            }
        }
    }

    /// <summary>
    /// Closes at once, with no slide-out and without the camera, zoom and player-state reset
    /// EndingM performs.
    /// </summary>
    public void EndItM()
    {
        Iconner.enabled = false;
        Boxer.enabled = false;
        enabled = false;
    }

    /// <summary>
    /// Runs after the slide-out. Camera follow is reset from the last entry's EndMoveType only if
    /// an entry moved the camera, zoom is restored, the player's Over_State is set unless
    /// SpecialDiagEnd is on, and the component disables itself, which also runs OnDisable.
    /// </summary>
    private void EndingM()
    {
        if (MovedCamera) {
            switch (Dialogs [Dialogs.Count - 1].EndMoveType) {
            case MoveEndModes.Null:
                Trackingtong.MakeFollowPlayer();
                break;
            case MoveEndModes.MovesToOther:
                Trackingtong.MakeFollowOther(Dialogs [Dialogs.Count - 1].LookAtObjt);
                break;
            }
        }
        FinalCheckCameraZoomsRestoreM();
        Iconner.enabled = false;
        Boxer.enabled = false;
        if (SpecialDiagEnd) {
            switch (SpecialEnd) {
            case SpecialEnds.None:
                break;
            case SpecialEnds.Unchanged:
                break;
            }
        } else {
            if (CombatDialog) {
                GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Fighting;
            } else {
                GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
        // Returns the experience tracker to Idle when it is in another state and no clone of its
        // LevelUpPrefab exists in the scene.
        if (GameObject.Find("Main Character(Clone)")) {
            if (GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>()) {
                if (GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>().CurrState != PlayerExperienceTracker.Staters.Idle) {
                    if (!GameObject.Find(GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>().LevelUpPrefab.name + "(Clone)")) {
                        GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>().CurrState = PlayerExperienceTracker.Staters.Idle;
                    }
                }
            }
        }
        enabled = false;
    }

    private void MakeValueM(float CheckValue, float MakeValue)
    {
        if (CheckValue != MakeValue) {
            CheckValue = MakeValue;
        }
    }

    /// <summary>
    /// Called once per typed character. With LetterPerIcon 1 the counter goes from 0 to 1 on one
    /// character and the frame flips on the next, so the portrait alternates every two characters;
    /// with 0 it flips on each character. When IconNumber is the last index there is no second
    /// frame and the base frame is kept.
    /// </summary>
    private void IconsSwitchingM()
    {
        if (LettersIconCounter >= LetterPerIcon) {
            if (Icons.Count > IconNumber + 1) {
                if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber]) {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber + 1];
                } else if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber + 1]) {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            } else {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber]) {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            LettersIconCounter = 0;
        } else {
            LettersIconCounter++;
        }
    }

    /// <summary>
    /// Types Line1 one character at a time with portrait flip and letter sound, waiting one frame
    /// plus LettersTime after each non-space character and just the frame after a space. "Hi there"
    /// has seven non-space characters, so at 0.06 it takes about 0.42 seconds plus eight frames. An
    /// empty line completes at once; completion fires the line's end shake.
    /// </summary>
    IEnumerator FirstLineTypping()
    {
        if (Dialogs [CurrentDialog].Line1 == "") {
            StartedFirst = true;
            FirstLineComplete = true;
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].FirstLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].FirstLineShake);
        } else {
            StartedFirst = true;
            foreach (char Letterer in Dialogs [CurrentDialog].Line1.ToCharArray()) {
                FirstLine = FirstLine + Letterer.ToString();
                IconsSwitchingM();
                Letter = Letterer.ToString();
                LetterSoundSelect(Letter);
                yield return 0;
                if (Letter != " ") {
                    yield return new WaitForSeconds(LettersTime);
                }
                // Completion is found by comparing the length of the typed text with Line1.
                if ((FirstLine.ToCharArray()).Length == (Dialogs [CurrentDialog].Line1.ToCharArray()).Length) {
                    FirstLineComplete = true;
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].FirstLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].FirstLineShake);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as FirstLineTypping for Line2; its completion lets Update start the third line.
    /// </summary>
    IEnumerator SecondLineTypping()
    {
        if (Dialogs [CurrentDialog].Line2 == "") {
            StartedSecond = true;
            SecondLineComplete = true;
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].SecondLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].SecondLineShake);
        } else {
            StartedSecond = true;
            foreach (char Letterer in Dialogs [CurrentDialog].Line2.ToCharArray()) {
                SecondLine = SecondLine + Letterer.ToString();
                IconsSwitchingM();
                Letter = Letterer.ToString();
                LetterSoundSelect(Letter);
                yield return 0;
                if (Letter != " ") {
                    yield return new WaitForSeconds(LettersTime);
                }
                if ((SecondLine.ToCharArray()).Length == (Dialogs [CurrentDialog].Line2.ToCharArray()).Length) {
                    SecondLineComplete = true;
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].SecondLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].SecondLineShake);
                }
            }
        }
    }

    /// <summary>
    /// Seconds an AutoDialog entry stays after its third line completes.
    /// </summary>
    private float AutoTimeDiff = 2.0f;

    /// <summary>
    /// Types Line3 like the other lines; on completion, or at once when empty, it marks the entry
    /// as waiting, starts the auto timer and fires the end-of-entry events plus the third line's
    /// end shake.
    /// </summary>
    IEnumerator ThirdLineTypping()
    {

        if (Dialogs [CurrentDialog].Line3 == "") {
            StartedThird = true;
            AutoTimeHolder = Time.time + AutoTimeDiff;
            ThirdLineComplete = true;
            NextDialog = true;
            CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
            CheckArrowM(SoundDetectTypes.AtEnd);
            CheckMoverM(SoundDetectTypes.AtEndFix);
            CheckZoomerM(SoundDetectTypes.AtEnd);
            CheckAblersM(SoundDetectTypes.AtEnd);
            CheckExcitedM(SoundDetectTypes.AtEndFix);
            CheckDisblersM(SoundDetectTypes.AtEnd);
            CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
            CheckExpressionIconsM(SoundDetectTypes.AtEnd);
            CheckBellaStateM(DialogBellaModes.AtEndAppear);
            CheckBellaStateM(DialogBellaModes.AtEndHide);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].ThirdLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].ThirdLineShake);
        } else {
            StartedThird = true;
            foreach (char Letterer in Dialogs [CurrentDialog].Line3.ToCharArray()) {
                ThirdLine = ThirdLine + Letterer.ToString();
                IconsSwitchingM();
                Letter = Letterer.ToString();
                LetterSoundSelect(Letter);
                yield return 0;
                if (Letter != " ") {
                    yield return new WaitForSeconds(LettersTime);
                }
                if ((ThirdLine.ToCharArray()).Length == (Dialogs [CurrentDialog].Line3.ToCharArray()).Length) {
                    AutoTimeHolder = Time.time + AutoTimeDiff;
                    ThirdLineComplete = true;
                    NextDialog = true;
                    CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
                    CheckArrowM(SoundDetectTypes.AtEnd);
                    CheckMoverM(SoundDetectTypes.AtEndFix);
                    CheckZoomerM(SoundDetectTypes.AtEnd);
                    CheckAblersM(SoundDetectTypes.AtEnd);
                    CheckExcitedM(SoundDetectTypes.AtEndFix);
                    CheckDisblersM(SoundDetectTypes.AtEnd);
                    CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
                    CheckExpressionIconsM(SoundDetectTypes.AtEnd);
                    CheckBellaStateM(DialogBellaModes.AtEndAppear);
                    CheckBellaStateM(DialogBellaModes.AtEndHide);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs [CurrentDialog].ThirdLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs [CurrentDialog].ThirdLineShake);
                }
            }
        }
    }

    /// <summary>
    /// Draws the marker and the text with the shared scaling matrix; text appears only between the
    /// end of the slide-in and the start of the slide-out.
    /// </summary>
    void OnGUI()
    {
        GUI.color = Color.white;
        GUI.depth = GuiDepth;
        GUI.matrix = matrix1;
        if (GUI.matrix != Matrix4x4.zero) {
            Matrix4x4 TempMat = GUI.matrix;
            // During fast-skipping the skip marker replaces the waiting marker; AutoDialog mode
            // shows no waiting marker. The square marks the last entry, the arrow earlier ones.
            if (FastSkipping) {
                if (!StartDebounce) {
                    GUI.DrawTexture(new Rect(ArrowPosX, ArrowPosY, ArrowSizeX, ArrowSizeY), SkippingArrows [CurrNeo]);
                }
            } else {
                if (NextDialog) {
                    if (ProgressType != DialogProgressTypes.AutoDialog) {
                        if (CurrentDialog >= Dialogs.Count - 1) {
                            GUI.DrawTexture(new Rect(ArrowPosX, ArrowPosY, ArrowSizeX, ArrowSizeY), NeoSquares [CurrNeo]);
                        } else {
                            GUI.DrawTexture(new Rect(ArrowPosX, ArrowPosY, ArrowSizeX, ArrowSizeY), NeoArrows [CurrNeo]);
                        }
                    }
                }
            }
            if (Bounced) {
                if (!StartDebounce) {
                    switch (Dialogs [CurrentDialog].LetteringType) {
                    case LetteringTypes.Small:
                        GUI.Label(new Rect(FirstLineX, FirstLineY, 0.0f, 0.0f), LineMakerM(FirstLine, Dialogs [CurrentDialog].FirstLineColorChangers), LettersStyle);
                        GUI.Label(new Rect(SecondLineX, SecondLineY, 0.0f, 0.0f), LineMakerM(SecondLine, Dialogs [CurrentDialog].SecondLineColorChangers), LettersStyle);
                        GUI.Label(new Rect(ThirdLineX, ThirdLineY, 0.0f, 0.0f), LineMakerM(ThirdLine, Dialogs [CurrentDialog].ThirdLineColorChangers), LettersStyle);
                        break;
                    case LetteringTypes.Medium:
                        // With the default Ys of 50, 95 and 140, the Medium lines sit at 59 and
                        // 113.
                        TopMidLineY = Mathf.Lerp(FirstLineY, SecondLineY, 0.2f);
                        BottomMidLineY = Mathf.Lerp(SecondLineY, ThirdLineY, 0.4f);
                        GUI.Label(new Rect(FirstLineX, TopMidLineY, 0.0f, 0.0f), LineMakerM(FirstLine, Dialogs [CurrentDialog].FirstLineColorChangers), MediumStyle);
                        GUI.Label(new Rect(SecondLineX, BottomMidLineY, 0.0f, 0.0f), LineMakerM(SecondLine, Dialogs [CurrentDialog].SecondLineColorChangers), MediumStyle);
                        break;
                    case LetteringTypes.Large:
                        // With the default Ys, the Large line sits at 50 + 0.15 * 90 = 63.5.
                        LargeLineY = Mathf.Lerp(FirstLineY, ThirdLineY, 0.15f);
                        GUI.Label(new Rect(FirstLineX, LargeLineY, 0.0f, 0.0f), LineMakerM(FirstLine, Dialogs [CurrentDialog].FirstLineColorChangers), LargeStyle);
                        break;
                    case LetteringTypes.Mini:
                        GUI.Label(new Rect(FirstLineX, FirstLineY, 0.0f, 0.0f), LineMakerM(FirstLine, Dialogs [CurrentDialog].FirstLineColorChangers), MiniStyle);
                        GUI.Label(new Rect(SecondLineX, SecondLineY, 0.0f, 0.0f), LineMakerM(SecondLine, Dialogs [CurrentDialog].SecondLineColorChangers), MiniStyle);
                        GUI.Label(new Rect(ThirdLineX, ThirdLineY, 0.0f, 0.0f), LineMakerM(ThirdLine, Dialogs [CurrentDialog].ThirdLineColorChangers), MiniStyle);
                        break;
                    case LetteringTypes.Micro:
                        GUI.Label(new Rect(FirstLineX, FirstLineY, 0.0f, 0.0f), LineMakerM(FirstLine, Dialogs [CurrentDialog].FirstLineColorChangers), MicroStyle);
                        GUI.Label(new Rect(SecondLineX, SecondLineY, 0.0f, 0.0f), LineMakerM(SecondLine, Dialogs [CurrentDialog].SecondLineColorChangers), MicroStyle);
                        GUI.Label(new Rect(ThirdLineX, ThirdLineY, 0.0f, 0.0f), LineMakerM(ThirdLine, Dialogs [CurrentDialog].ThirdLineColorChangers), MicroStyle);
                        break;
                    }
                    // The name is outlined by drawing it four times shifted by NameBordersOffset
                    // in the border colour and once on top in the inside colour; it is not drawn
                    // when an AutoDialogScript is present.
                    if (!GetComponent<AutoDialogScript>()) {
                        DialogCurveHolder WorldVariantsDeck = GameObject.FindWithTag("Item Database").GetComponent<DialogCurveHolder>();
                        GUI.color = WorldVariantsDeck.BorderColor;
                        GUI.Label(new Rect(NamePosX - NameBordersOffset, NamePosY, 0.0f, 0.0f), Name, NameStyle);
                        GUI.Label(new Rect(NamePosX + NameBordersOffset, NamePosY, 0.0f, 0.0f), Name, NameStyle);
                        GUI.Label(new Rect(NamePosX, NamePosY - NameBordersOffset, 0.0f, 0.0f), Name, NameStyle);
                        GUI.Label(new Rect(NamePosX, NamePosY + NameBordersOffset, 0.0f, 0.0f), Name, NameStyle);

                        GUI.color = WorldVariantsDeck.InsideColor;

                        GUI.Label(new Rect(NamePosX, NamePosY, 0.0f, 0.0f), Name, NameStyle);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Horizontal advance per character used by SpecialDrawingM.
    /// </summary>
    private float SmallSpacing = 17.5f;
    private float MediumSpacing = 21.5f;
    private float LargeSpacing;

    /// <summary>
    /// Draws text as one label per character, moving X by a fixed spacing for the lettering type;
    /// Mini, Micro and Null types draw nothing here.
    /// </summary>
    private void SpecialDrawingM(string Text, Rect StartPoint, List<DialogLineColorChangerBuilder> Changer)
    {
        float AddX = 0.0f;
        for (int Letterer = 0; Letterer < Text.Length; Letterer++) {
            switch (Dialogs [CurrentDialog].LetteringType) {
            case LetteringTypes.Small:
                GUI.Label(new Rect(StartPoint.x + AddX, StartPoint.y, 0.0f, 0.0f), Text.Substring(Letterer, 1), LettersStyle);
                AddX = AddX + SmallSpacing;
                break;
            case LetteringTypes.Medium:
                GUI.Label(new Rect(StartPoint.x + AddX, StartPoint.y, 0.0f, 0.0f), Text.Substring(Letterer, 1), MediumStyle);
                AddX = AddX + MediumSpacing;
                break;
            case LetteringTypes.Large:
                GUI.Label(new Rect(StartPoint.x + AddX, StartPoint.y, 0.0f, 0.0f), Text.Substring(Letterer, 1), LargeStyle);
                AddX = AddX + LargeSpacing;
                break;
            }

        }
    }

    /// <summary>
    /// Wraps ranges of the typed text in rich-text tags. A changer applies once the text is longer
    /// than its start index; if the typed text ends before EndChangeChar the tags close near the
    /// current end, otherwise near EndChangeChar. AddedSize adds up every tag inserted so far and
    /// shifts later positions, so changers are laid out in ascending, non-overlapping order. "Hello
    /// world" with a bold changer 6 to 11 gives "Hello &lt;b&gt;world&lt;/b&gt;"; with only "Hello
    /// wo" typed it gives "Hello &lt;b&gt;wo&lt;/b&gt;".
    /// </summary>
    private string LineMakerM(string Line, List<DialogLineColorChangerBuilder> Changer)
    {
        string Liner = Line;
        if (Changer.Count > 0) {
            int WorkSize = Liner.Length;
            int AddedSize = 0;
            for (int ChangeVar = 0; ChangeVar < Changer.Count; ChangeVar++) {
                // Opening tags go in b, i, size, color order, each after the previous one, and
                // closing tags follow in reverse order so the tags nest.
                if (WorkSize > Changer [ChangeVar].StartChangeChar + AddedSize) {
                    if (WorkSize < Changer [ChangeVar].EndChangeChar + AddedSize) {
                        if (Changer [ChangeVar].Bold) {
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, "<b>");
                            AddedSize = AddedSize + 3;
                            WorkSize = WorkSize + 3;
                        }
                        if (Changer [ChangeVar].Italic) {
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, "<i>");
                            AddedSize = AddedSize + 3;
                            WorkSize = WorkSize + 3;
                        }
                        if (Changer [ChangeVar].ReSize) {
                            string ReSizer = "<size=" + Changer [ChangeVar].Sizer.ToString() + ">";
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, ReSizer);
                            AddedSize = AddedSize + ReSizer.Length;
                            WorkSize = WorkSize + ReSizer.Length;
                        }
                        // Black means the range keeps its colour.
                        if (Changer [ChangeVar].ChangeColor != Color.black) {
                            string Colorer = "<color=" + ColorToHexM(Changer [ChangeVar].ChangeColor) + ">";
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, Colorer);
                            AddedSize = AddedSize + Colorer.Length;
                            WorkSize = WorkSize + Colorer.Length;
                            // Closing colour, size and italic tags go one position before the
                            // computed end, while the bold close goes at it.
                            Liner = Liner.Insert(WorkSize - 1, "</color>");
                            AddedSize = AddedSize + 8;
                            WorkSize = WorkSize + 8;
                        }
                        if (Changer [ChangeVar].ReSize) {
                            Liner = Liner.Insert(WorkSize - 1, "</size>");
                            AddedSize = AddedSize + 7;
                            WorkSize = WorkSize + 7;
                        }
                        if (Changer [ChangeVar].Italic) {
                            Liner = Liner.Insert(WorkSize - 1, "</i>");
                            AddedSize = AddedSize + 4;
                            WorkSize = WorkSize + 4;
                        }
                        if (Changer [ChangeVar].Bold) {
                            Liner = Liner.Insert(WorkSize, "</b>");
                            AddedSize = AddedSize + 4;
                            WorkSize = WorkSize + 4;
                        }
                    } else {
                        if (Changer [ChangeVar].Bold) {
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, "<b>");
                            AddedSize = AddedSize + 3;
                            WorkSize = WorkSize + 3;
                        }
                        if (Changer [ChangeVar].Italic) {
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, "<i>");
                            AddedSize = AddedSize + 3;
                            WorkSize = WorkSize + 3;
                        }
                        if (Changer [ChangeVar].ReSize) {
                            string ReSizer = "<size=" + Changer [ChangeVar].Sizer.ToString() + ">";
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, ReSizer);
                            AddedSize = AddedSize + ReSizer.Length;
                            WorkSize = WorkSize + ReSizer.Length;
                        }
                        if (Changer [ChangeVar].ChangeColor != Color.black) {
                            string Colorer = "<color=" + ColorToHexM(Changer [ChangeVar].ChangeColor) + ">";
                            Liner = Liner.Insert(Changer [ChangeVar].StartChangeChar + AddedSize, Colorer);
                            AddedSize = AddedSize + Colorer.Length;
                            WorkSize = WorkSize + Colorer.Length;
                            Liner = Liner.Insert(Changer [ChangeVar].EndChangeChar + AddedSize - 1, "</color>");
                            AddedSize = AddedSize + 8;
                            WorkSize = WorkSize + 8;
                        }
                        if (Changer [ChangeVar].ReSize) {
                            Liner = Liner.Insert(Changer [ChangeVar].EndChangeChar + AddedSize - 1, "</size>");
                            AddedSize = AddedSize + 7;
                            WorkSize = WorkSize + 7;
                        }
                        if (Changer [ChangeVar].Italic) {
                            Liner = Liner.Insert(Changer [ChangeVar].EndChangeChar + AddedSize - 1, "</i>");
                            AddedSize = AddedSize + 4;
                            WorkSize = WorkSize + 4;
                        }
                        if (Changer [ChangeVar].Bold) {
                            Liner = Liner.Insert(Changer [ChangeVar].EndChangeChar + AddedSize, "</b>");
                            AddedSize = AddedSize + 4;
                            WorkSize = WorkSize + 4;
                        }
                    }
                }
            }
        }
        return Liner;
    }


    /// <summary>
    /// Builds "#RRGGBB" for a colour tag, ignoring alpha; (1, 0.5, 0) gives "#FF7F00".
    /// </summary>
    private string ColorToHexM(Color ToConvert)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}", ByterM(ToConvert.r), ByterM(ToConvert.g), ByterM(ToConvert.b));
    }

    /// <summary>
    /// Clamps to 0..1 and truncates: 0.5 * 255 = 127.5 becomes 127.
    /// </summary>
    private byte ByterM(float f)
    {
        f = Mathf.Clamp01(f);
        return (byte)(f * 255);
    }

    /// <summary>
    /// Plays the first matching letter's clip at the current speaker's pitch; matching entries with
    /// no clip are passed over, and a letter with no entry stays silent.
    /// </summary>
    private void LetterSoundSelect(string EnteredLetter)
    {
        for (int LetterSounder = 0; LetterSounder < LetterSounds.Count; LetterSounder++) {
            if (EnteredLetter == LetterSounds [LetterSounder].Letter) {
                if (LetterSounds [LetterSounder].Sound != null) {
                    Trackingtong.PlayOneShotOnSecondaryPitch(LetterSounds [LetterSounder].Sound, ActingPitcher.Pitcher);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Replaces input placeholders in every line of every entry for the player's current input
    /// type, using the "Player"-tagged object's Explore_Movement and the Item Database's
    /// DialogStringsVariantsScr.
    /// </summary>
    private void InputChangerM()
    {
        Explore_Movement MovementKeeper = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
        DialogStringsVariantsScr WorldVarianter1 = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();
        for (int LinerCount = 0; LinerCount < Dialogs.Count; LinerCount++) {
            LineCheckerM(ref Dialogs [LinerCount].Line1, WorldVarianter1, MovementKeeper);
            LineCheckerM(ref Dialogs [LinerCount].Line2, WorldVarianter1, MovementKeeper);
            LineCheckerM(ref Dialogs [LinerCount].Line3, WorldVarianter1, MovementKeeper);
        }
    }

    /// <summary>
    /// Handles the first "$$" in a line: the eight characters after it name a placeholder looked up
    /// in Vars.Posibilities, and each occurrence of "$$" plus that name is replaced with the
    /// keyboard or controller text. The line needs at least eight characters after "$$"; an unknown
    /// name uses entry 0, other input types leave the line unchanged, and only one distinct
    /// placeholder per line is handled.
    /// </summary>
    private void LineCheckerM(ref string Liner, DialogStringsVariantsScr Vars, Explore_Movement Exper)
    {
        string FiLiner = Liner;
        if (Liner.Contains("$$")) {
            int Indexer = Liner.IndexOf("$$");
            string Ocurrence = Liner.Substring(Indexer + 2, 8);
            int TempSub = 0;
            for (int SubLiner = 0; SubLiner < Vars.Posibilities.Count; SubLiner++) {
                if (Ocurrence == Vars.Posibilities [SubLiner].Occurrence) {
                    TempSub = SubLiner;
                    break;
                }
            }
            switch (Exper.CurrentInput) {
            case Explore_Movement.InputType.MouseAndKey:
                FiLiner = Liner.Replace("$$" + Ocurrence, Vars.Posibilities [TempSub].KeyboardSwitch);
                break;
            case Explore_Movement.InputType.PcController:
                FiLiner = Liner.Replace("$$" + Ocurrence, Vars.Posibilities [TempSub].ControllerSwitch);
                break;
            }
            Liner = FiLiner;
        }
    }

    /// <summary>
    /// Replaces the speaker names "Yo", "YO" and "yo" with PlayerName and the "nombrejugador"
    /// placeholder inside each line; since entries change in place, later enables find nothing left
    /// to replace.
    /// </summary>
    private void YoChangerM()
    {
        for (int Liner = 0; Liner < Dialogs.Count; Liner++) {
            string NameChanger = Dialogs [Liner].Name;
            if (NameChanger == "Yo" || NameChanger == "YO" || NameChanger == "yo") {
                NameChanger = PlayerName;
                Dialogs [Liner].Name = NameChanger;
            }
            InLineNameChangerM(ref Dialogs [Liner].Line1);
            InLineNameChangerM(ref Dialogs [Liner].Line2);
            InLineNameChangerM(ref Dialogs [Liner].Line3);
        }
    }

    /// <summary>
    /// Replaces every occurrence, matching case exactly.
    /// </summary>
    private void InLineNameChangerM(ref string Linert)
    {

        if(Linert.Contains("nombrejugador")){
            Linert = Linert.Replace("nombrejugador", PlayerName);
        }
    }
}
