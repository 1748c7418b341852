/*
 * Runs a save booth that the player must pay once before its save station works. Entering the
 * trigger shows a talk icon. Interacting opens a dialog box that slides in, types text letter by
 * letter, then slides out. Update drives an unpaid flow of intro, Yes/No choice and result
 * message, or a random four-line gossip once paid. Coroutines append letters to the shown strings,
 * and OnGUI draws text, arrow, coin and money from the same flags. The box is a DialogScript
 * icon-and-box pair when a DialogIconScript is attached, otherwise a SaveBoothBlackBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveBoothDialogManager : MonoBehaviour {

    /// <summary>
    /// PlayerPrefs key for this booth's paid flag; a stored 1 means paid, and it is written as 1
    /// when the player pays.
    /// </summary>
    public string BoothTaxPref;
    /// <summary>
    /// Money taken from PlayerPurseScript.PlayerMoney on a Yes; a purse holding less than this
    /// leads to the Failed dialog instead.
    /// </summary>
    public int TaxAmount;

    /// <summary>
    /// Index into Dialogger.Icons of the resting talk icon; typing alternates between this index
    /// and the next one.
    /// </summary>
    public int BaseIconNumber;
    /// <summary>
    /// Number of typed letters between icon flips in IconSwitcherM.
    /// </summary>
    public int PerLettersIcon;
    /// <summary>
    /// Letters typed since the last icon flip; OnEnable and each flip set it back to 0.
    /// </summary>
    int LetterPassedHolder;

    public GameObject TalkIcon;

    /// <summary>
    /// Mirrors the PlayerPrefs flag. It picks paying or gossip in CheckIfPayed and hides the coin
    /// and money once true.
    /// </summary>
    public bool PayedTax;

    /// <summary>
    /// Normal waits for an interaction, Paying runs the tax dialog and Talking runs the gossip
    /// dialog; DebounceM is the only place that returns to Normal.
    /// </summary>
    public enum BoothStates { Normal, Paying, Talking }
    public BoothStates BoothCurState;

    /// <summary>
    /// Typing shows text being printed and Choosing shows the Yes/No options with the arrow.
    /// </summary>
    public enum PayingStates { Typing, Choosing }
    public PayingStates CurrentPayingState;

    /// <summary>
    /// Which pair of lines PayPrinting types: the intro, or the reply after Yes with enough money,
    /// Yes without it, or No.
    /// </summary>
    public enum PayingDialogs { Intial, Succesful, Failed, Regreted }
    public PayingDialogs DialogChooser;

    /// <summary>
    /// Current Yes/No cursor position. Each Normal frame and each new paying dialog reset it to
    /// Yes.
    /// </summary>
    public enum ChoosingToPay { Yes, No }
    public ChoosingToPay PayingSelection;

    /// <summary>
    /// True while a Player-tagged collider is inside this trigger; CheckIfPayed only opens the
    /// dialog when it is set.
    /// </summary>
    bool PlayerHere;

    /// <summary>
    /// The Player that entered the trigger. It is null after exit, which is why DebounceM falls
    /// back to a tag search.
    /// </summary>
    GameObject Player;

    public GUIStyle LettersStyle;

    public int GuiDepth;

    /// <summary>
    /// ScreenMatrixAdjuster refreshes this every Update, and OnGUI applies it as GUI.matrix so the
    /// fixed pixel positions below scale with the screen.
    /// </summary>
    int ScrWid;
    int ScreHei;
    Matrix4x4 matrix;

    public AudioClip PayedSound;
    public AudioClip NoCashSound;

    /// <summary>
    /// Resting Y for the black box; the slide subtracts BoxOffsetY scaled by the curve from it.
    /// </summary>
    int TargetBoxY;

    /// <summary>
    /// Copied from DialogCurveHolder in Awake; MakeDebounceM uses half of it as the black box exit
    /// length.
    /// </summary>
    public float BounceTime;
    public AnimationCurve BounceCurve;
    /// <summary>
    /// Start and end times of the black box slide; CheckIfPayed and MakeDebounceM set them from
    /// Time.time.
    /// </summary>
    public float StartTime;
    public float MaxTime;
    /// <summary>
    /// Bounced means the entry slide finished, StartDeBounce means closing was requested, and
    /// DeBounce means the exit slide finished; together they pick the phase in Update, DebounceM
    /// and OnGUI.
    /// </summary>
    public bool Bounced;
    public bool StartDeBounce;
    public bool DeBounce;
    /// <summary>
    /// Distance the black box is pushed from TargetBoxY at a curve value of 1.
    /// </summary>
    public int BoxOffsetY;

    DialogScript Dialogger;

    /// <summary>
    /// Helper used for the screen matrix, the can-interact check and the secondary one-shot sound.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Purse found lazily from Player the first time the money is drawn.
    /// </summary>
    PlayerPurseScript MoneyGetter;

    /// <summary>
    /// Four frames cycled by CoinSpinRoutine into DisplayCoin, one every 0.15 seconds.
    /// </summary>
    public Texture2D Coin1;
    public Texture2D Coin2;
    public Texture2D Coin3;
    public Texture2D Coin4;
    Texture2D DisplayCoin;
    public Rect CoinRect;
    public Rect CashRect;

    public GUISkin RegisterSkin;

    /// <summary>
    /// Blocks accept and skip presses until joystick button 0 is released, so one press is not
    /// counted again by the next step. CheckIfPayed and each handled press set it.
    /// </summary>
    bool AcceptLimiter;
    /// <summary>
    /// Set after a stick move has changed the selection, and cleared when the stick returns inside
    /// the ±0.5 dead zone, so a held stick moves the cursor only once.
    /// </summary>
    bool LimitedStick;
    public AudioClip SelectSound;
    public AudioClip AcceptSound;
    public AudioClip BackSound;

    /// <summary>
    /// Set when the current message is fully shown. In Succesful, Failed, Regreted and gossip it
    /// turns the next press into closing instead of skipping, and it shows the continue square.
    /// </summary>
    public bool FinishedTalking;

    #region Dialog Printing and Arrow Things
    /// <summary>
    /// Letter-to-clip table. Start replaces it with the DialogScript list, so values set here in
    /// the Inspector are overwritten.
    /// </summary>
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
    /// <summary>
    /// Seconds between typed letters; Awake sets 0.04 when the DialogsLetterSpeed preference is 1
    /// and 0.06 otherwise.
    /// </summary>
    public float LettersTime;

    AudioClip NextDialogSound;
    AudioClip EndDialogsSound;
    public Texture ArrowCursor;

    /// <summary>
    /// Two frames each. NeoSquares is what gets drawn, and NeoArrows' length sets how far CurrNeo
    /// cycles.
    /// </summary>
    Texture2D[] NeoArrows;
    Texture2D[] NeoSquares;

    float NeoTimeHolder;
    /// <summary>
    /// Seconds per continue-square frame. With two frames, a full cycle takes 0.2 seconds.
    /// </summary>
    float PerNeoTime = 0.1f;

    #region Paying

    public string PayingLine1;
    /// <summary>
    /// Text shown so far for each paying line. A line counts as finished when its length equals the
    /// source line's length, so it must be cleared before printing starts.
    /// </summary>
    string PayingGuiLine1;
    /// <summary>
    /// Started keeps PayPrinting from launching a second coroutine for a line; Finished lets the
    /// next line begin.
    /// </summary>
    bool StartedPayingLine1;
    bool FinishedPayingLine1;

    public string PayingLine2;
    string PayingGuiLine2;
    bool StartedPayingLine2;
    bool FinishedPayingLine2;

    public string SuccesfulLine1;
    public string SuccesfulLine2;

    public string FailedLine1;
    public string FailedLine2;

    public string RegretedLine1;
    public string RegretedLine2;

    public int ArrowYesX;
    public int ArrowNoX;
    public int ArrowY;
    public int ArrowSizeX;
    public int ArrowSizeY;

    public int YesX;
    public int YesY;
    public int NoX;
    public int NoY;

    /// <summary>
    /// Index of the continue-square frame, advanced on the NeoTimeHolder timer.
    /// </summary>
    int CurrNeo;
    /// <summary>
    /// Where the continue square is drawn; Awake picks it by interface type.
    /// </summary>
    Rect SquareRect;

    /// <summary>
    /// Label positions for the paying lines. Both labels use Line1X, so Line2X is not read here.
    /// </summary>
    public int Line1X;
    public int Line1Y;
    public int Line2X;
    public int Line2Y;
    #endregion

    #region Regular Booth

    public string Opt1Line1;
    public string Opt1Line2;
    public string Opt1Line3;
    public string Opt1Line4;

    public string Opt2Line1;
    public string Opt2Line2;
    public string Opt2Line3;
    public string Opt2Line4;

    public string Opt3Line1;
    public string Opt3Line2;
    public string Opt3Line3;
    public string Opt3Line4;

    /// <summary>
    /// Y positions of the four gossip labels, all drawn at Line1X.
    /// </summary>
    public int Gossip1Y;
    public int Gossip2Y;
    public int Gossip3Y;
    public int Gossip4Y;

    /// <summary>
    /// Source gossip text, filled by RandomGossipSetter from RandomGossipScript; the Gui string
    /// holds what has been typed so far. An empty source line is skipped and marked finished at
    /// once.
    /// </summary>
    public string GossipLine1;
    public string GossipGuiLine1;
    public bool StartedGossip1;
    public bool FinishedGossip1;

    public string GossipLine2;
    public string GossipGuiLine2;
    public bool StartedGossip2;
    public bool FinishedGossip2;

    public string GossipLine3;
    public string GossipGuiLine3;
    public bool StartedGossip3;
    public bool FinishedGossip3;

    public string GossipLine4;
    public string GossipGuiLine4;
    public bool StartedGossip4;
    public bool FinishedGossip4;

    #endregion
    #endregion

    #region Base Ones

    /// <summary>
    /// Only a Player-tagged collider is remembered; other objects entering the trigger are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider HeIsHere) {

        if (HeIsHere.gameObject.tag == "Player") {
            Player = HeIsHere.gameObject;
            PlayerHere = true;

            TalkIcon.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing Player here means a dialog still closing must find the player by tag to hand
    /// control back.
    /// </summary>
    private void OnTriggerExit(Collider HeIsHere) {

        if (HeIsHere.gameObject.tag == "Player") {
            Player = null;
            PlayerHere = false;

            TalkIcon.SetActive(false);
        }
    }

    #region Awake
    private void Awake() {

        #region Letter Speed
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset preference gives the slower
        // 0.06.
        if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1) {
            LettersTime = 0.04f;
        }
        else {
            LettersTime = 0.06f;
        }
        #endregion

        NextDialogSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Next text");
        EndDialogsSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Close text");

        NeoArrows = new Texture2D[2];
        NeoSquares = new Texture2D[2];

        NeoArrows[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 1");
        NeoArrows[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 2");

        NeoSquares[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 3");
        NeoSquares[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 4");

        // Whether a DialogIconScript is present decides which interface is used: icon and box
        // through DialogScript, or SaveBoothBlackBox. The continue square position depends on
        // that choice.
        if (GetComponent<DialogIconScript>()) {
            // Position used with the icon-and-box interface.
            SquareRect = new Rect(870, 100, 40, 40);
        }
        else {
            // Position used with the black box interface.
            SquareRect = new Rect(820, 110, 40, 40);
        }

        // The paid state is restored from PlayerPrefs on every booth.
        if (PlayerPrefs.GetInt(BoothTaxPref) == 1) {
            PayedTax = true;
            // Paying enables the station's collider, and so does a load that finds the paid flag.
            // With no paid flag it is left as the scene has it.
            GameObject.Find("Save Station").GetComponent<BoxCollider>().enabled = true;
        }
        else {
            PayedTax = false;
        }

        // Requires an object tagged Item Database with a DialogCurveHolder; Awake stops with an
        // exception otherwise.
        var BounceAdjuster = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = BounceAdjuster.SecondaryCurve;
        BounceTime = BounceAdjuster.BounceTime;

        Dialogger = GetComponent<DialogScript>();
    }
    #endregion

    #region Start
    private void Start() {
        // Shares the DialogScript's letter sounds instead of keeping a separate list.
        LetterSounds = GetComponent<DialogScript>().LetterSounds;

        // Starts the coin animation, which restarts itself forever. Any StopAllCoroutines on this
        // component stops it until it is started again.
        StartCoroutine(CoinSpinRoutine());
        Trackingtong.ScreenMatrixAdjuster(ref matrix);
    }

    #endregion

    private void OnEnable() {
        // Makes icon flipping count from zero each time the component is re-enabled.
        LetterPassedHolder = 0;
    }

    private void Update() {
        // Recomputed every frame so resolution changes take effect in OnGUI.
        Trackingtong.ScreenMatrixAdjuster(ref matrix);

        // Only releasing joystick button 0 clears the limiter. A press that opened or advanced the
        // dialog cannot act again until then.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0")) {
            AcceptLimiter = false;
        }

        switch (BoothCurState) {
            case BoothStates.Normal:

                // Keeps sub-states at their starting values while idle so the next interaction
                // starts from the intro with Yes selected.
                CurrentPayingState = PayingStates.Typing;
                DialogChooser = PayingDialogs.Intial;
                PayingSelection = ChoosingToPay.Yes;

                // Opens the dialog when the player is inside and allowed to interact; it changes
                // BoothCurState, so the Paying or Talking branch runs from the next frame.
                CheckIfPayed(PlayerHere);

                if (Player != null) {
                    // Shows the player's HUD while the booth is idle; open dialogs hide it every
                    // frame.
                    PlayerGuiAbler(Player, true);
                }

                break;

            case BoothStates.Paying:

                // Entry slide. Nothing is typed and no input is read until it ends and sets
                // Bounced.
                if (!Bounced) {

                    if (GetComponent<DialogIconScript>()) {

                        // ObjectsYs[2] and [3] are the slide's start and end times set in
                        // CheckIfPayed.
                        if (Time.time <= Dialogger.ObjectsYs[3]) {

                            // Progress from 0 to 1 over the slide. For a 1 second slide started at
                            // t=10, t=10.125 gives 0.125.
                            float ActualValue = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);

                            // The first quarter of the time moves from off screen to rest.
                            // Multiplying by 4 stretches that quarter to 0–1, so 0.125 becomes
                            // 0.5, halfway.
                            if (ActualValue < 0.25f) {

                                Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[5], Dialogger.ObjectsYs[0], ActualValue * 4);

                                Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[6], Dialogger.ObjectsYs[1], ActualValue * 4);
                            }
                            else {

                                // The remaining three quarters get their own 0–1 progress. For the
                                // slide above it runs from t=10.25 to t=11, and the curve adds a
                                // bounce of up to BounceOffset around the rest Y.
                                float SecondValue = Mathf.InverseLerp(
                                                    Mathf.Lerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], 0.25f),
                                                    Dialogger.ObjectsYs[3], Time.time);

                                SecondValue = (Dialogger.BounceOffset) * BounceCurve.Evaluate(SecondValue);

                                Dialogger.Iconner.IconPosY = Dialogger.ObjectsYs[0] + SecondValue;

                                Dialogger.Boxer.BoxPosY = Dialogger.ObjectsYs[1] + SecondValue;
                            }

                        }
                        else {
                            Bounced = true;
                        }
                    }
                    else {
                        // Black box path. It uses the StartTime and MaxTime set in CheckIfPayed,
                        // and the curve sets how far above TargetBoxY the box sits.
                        if (Time.time <= MaxTime) {

                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(
                                                                       TargetBoxY
                                                                       - BoxOffsetY
                                                                       * BounceCurve.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time)));

                        }
                        else {
                            // Snaps to the exact resting Y so rounding or the curve's end value
                            // leaves no offset.
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY);
                            Bounced = true;
                        }

                    }
                }
                else if (Bounced && !StartDeBounce) {

                    switch (CurrentPayingState) {
                        case PayingStates.Typing:
                            PayPrinting();
                            break;
                        case PayingStates.Choosing:
                            // Both arguments are the option not selected, so pushing the stick
                            // either way switches between Yes and No.
                            switch (PayingSelection) {
                                case ChoosingToPay.Yes:
                                    PayingSelector(ChoosingToPay.No, ChoosingToPay.No);
                                    break;
                                case ChoosingToPay.No:
                                    PayingSelector(ChoosingToPay.Yes, ChoosingToPay.Yes);
                                    break;
                            }
                            break;
                    }

                    if (Player != null) {
                        // Hides the player's HUD on every frame of the open dialog, undoing the
                        // enable from the Normal branch.
                        PlayerGuiAbler(Player, false);
                    }

                }
                else if (Bounced && StartDeBounce) {
                    // Exit slide, then return to Normal once it ends.
                    DebounceM();
                }
                break;

            case BoothStates.Talking:

                if (!Bounced) {

                    if (GetComponent<DialogIconScript>()) {

                        if (Time.time <= Dialogger.ObjectsYs[3]) {

                            float ActualValue = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);

                            if (ActualValue < 0.25f) {

                                Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[5], Dialogger.ObjectsYs[0], ActualValue * 4);

                                Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[6], Dialogger.ObjectsYs[1], ActualValue * 4);
                            }
                            else {

                                float SecondValue = Mathf.InverseLerp(
                                                    Mathf.Lerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], 0.25f),
                                                    Dialogger.ObjectsYs[3], Time.time);

                                SecondValue = (Dialogger.BounceOffset) * BounceCurve.Evaluate(SecondValue);

                                Dialogger.Iconner.IconPosY = Dialogger.ObjectsYs[0] + SecondValue;

                                Dialogger.Boxer.BoxPosY = Dialogger.ObjectsYs[1] + SecondValue;
                            }

                        }
                        else {
                            Bounced = true;
                        }
                    }
                    else {
                        if (Time.time <= MaxTime) {

                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(
                                                                       TargetBoxY
                                                                       - BoxOffsetY
                                                                       * BounceCurve.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time)));

                        }
                        else {
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY);
                            Bounced = true;
                        }

                    }

                }
                else if (Bounced && !StartDeBounce) {

                    // Types the gossip lines and handles skip and close presses.
                    GossipPrinerFuntion();

                    if (Player != null) {
                        PlayerGuiAbler(Player, false);
                    }

                }
                else if (Bounced && StartDeBounce) {
                    DebounceM();
                }
                break;
        }
    }

    #region Debounce
    /// <summary>
    /// Plays the exit slide, then hands control back. It takes two stages over separate frames:
    /// first until DeBounce is set, then the cleanup that ends the dialog.
    /// </summary>
    void DebounceM() {
        if (!DeBounce) {

            if (GetComponent<DialogIconScript>()) {
                if (Time.time <= Dialogger.ObjectsYs[3]) {
                    // MakeDebounceM reset ObjectsYs[2] and [3] to the close time. As in the entry,
                    // only the first quarter of that time moves the icon and box, here from rest
                    // to off screen; Lerp clamps, so the rest is spent waiting.
                    float ActualValue = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);

                    Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[0], Dialogger.ObjectsYs[5], ActualValue * 4);
                    Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[1], Dialogger.ObjectsYs[6], ActualValue * 4);
                }
                else {
                    DeBounce = true;
                }
            }
            else {
                if (Time.time <= MaxTime) {

                    // Progress is reversed from MaxTime to StartTime, so the curve is read from 1
                    // down to 0. BoxY is only ever lowered here, never raised.
                    if (GetComponent<SaveBoothBlackBox>().BoxY > Mathf.RoundToInt(
                                                                       TargetBoxY
                                                                       - BoxOffsetY
                                                                       * BounceCurve.Evaluate(Mathf.InverseLerp(MaxTime, StartTime, Time.time)))) {
                        GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(
                                                            TargetBoxY
                                                            - BoxOffsetY
                                                            * BounceCurve.Evaluate(Mathf.InverseLerp(MaxTime, StartTime, Time.time)));
                    }

                }
                else {
                    DeBounce = true;
                }
            }

        }
        else {

            // Player is null if the player left the trigger during the dialog, so the
            // Player-tagged object is looked up instead.
            if (Player != null) {

                Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }
            else {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }

            // Back in Normal, Update resets the paying sub-states. CheckIfPayed can then reopen
            // the dialog once the player is allowed to interact again.
            BoothCurState = BoothStates.Normal;

            //Determining the Dialog Interface type
            //true means DialogInterfaceScript, false means BlackBoxScript
            if (GetComponent<DialogIconScript>()) {

                Dialogger.Iconner.enabled = false;
                Dialogger.Boxer.enabled = false;
            }
            else {

                GetComponent<SaveBoothBlackBox>().enabled = false;

            }
        }
    }

    /// <summary>
    /// Starts the exit. Icon mode reuses ObjectsYs[2] and [3] with a full BounceTime, while black
    /// box mode lasts half of the curve holder's BounceTime. Update sees StartDeBounce on the next
    /// frame and runs DebounceM.
    /// </summary>
    void MakeDebounceM() {

        //Debouncing means to get rid of something, like this method makes the box and the arrow dissapear or be taken off the screen

        if (GetComponent<DialogIconScript>()) {
            Dialogger.ObjectsYs[2] = Time.time;
            Dialogger.ObjectsYs[3] = Dialogger.ObjectsYs[2] + Dialogger.BounceTime;
        }
        else {
            StartTime = Time.time;
            MaxTime = StartTime + (BounceTime / 2);
        }

        // The close sound plays once here, when the exit starts.
        Trackingtong.PlayOneShotOnSecondary(EndDialogsSound);



        StartDeBounce = true;
    }
    #endregion

    #endregion

    #region GUI LAnd
    private void OnGUI() {
        // GuiDepth orders this GUI against other OnGUI components.
        GUI.depth = GuiDepth;

        GUI.matrix = matrix;

        // Coin and money show only while an unpaid dialog is open, including during the exit slide
        // until DeBounce is set. Once a payment sets PayedTax they disappear at once.
        if (!PayedTax) {
            if (BoothCurState == BoothStates.Paying) {
                if (Bounced && !DeBounce) {
                    MoneyPrinterMethod();
                }
            }
        }

        // Text is drawn only between the end of the entry slide and a close request, so it
        // vanishes as soon as the exit starts.
        if (Bounced && !StartDeBounce) {

            switch (BoothCurState) {
                case BoothStates.Normal:

                    break;

                case BoothStates.Paying:

                    #region Type Line Numbers 1 and 2
                    GUI.Label(new Rect(Line1X, Line1Y, 1, 1), PayingGuiLine1, LettersStyle);
                    GUI.Label(new Rect(Line1X, Line2Y, 1, 1), PayingGuiLine2, LettersStyle);
                    #endregion

                    switch (CurrentPayingState) {
                        case PayingStates.Typing:

                            break;
                        case PayingStates.Choosing:

                            // The No label is placed with YesY, so NoY is not read here.
                            GUI.Label(new Rect(YesX, YesY, 1, 1), "Yes", LettersStyle);
                            GUI.Label(new Rect(NoX, YesY, 1, 1), "No", LettersStyle);

                            switch (PayingSelection) {
                                case ChoosingToPay.Yes:
                                    GUI.DrawTexture(new Rect(ArrowYesX, ArrowY, ArrowSizeX, ArrowSizeY), ArrowCursor);
                                    break;
                                case ChoosingToPay.No:
                                    GUI.DrawTexture(new Rect(ArrowNoX, ArrowY, ArrowSizeX, ArrowSizeY), ArrowCursor);
                                    break;
                            }
                            break;
                    }

                    // The intro goes to the Yes/No choice instead of waiting, so the continue
                    // square appears only for the three result messages once their second line is
                    // done.
                    if (DialogChooser != PayingDialogs.Intial && FinishedPayingLine2) {
                        GUI.DrawTexture(SquareRect, NeoSquares[CurrNeo]);
                    }

                    break;

                case BoothStates.Talking:
                    #region Type Line Numbers 1 and 2
                    GUI.Label(new Rect(Line1X, Gossip1Y, 1, 1), GossipGuiLine1, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip2Y, 1, 1), GossipGuiLine2, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip3Y, 1, 1), GossipGuiLine3, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip4Y, 1, 1), GossipGuiLine4, LettersStyle);
                    #endregion

                    if (FinishedTalking) {
                        GUI.DrawTexture(SquareRect, NeoSquares[CurrNeo]);
                    }

                    break;
            }
        }

    }

    void MoneyPrinterMethod() {

        // Cached on first draw; Player must be set then, which holds while a dialog is open.
        if (MoneyGetter == null) {
            MoneyGetter = Player.GetComponent<PlayerPurseScript>();
        }


        GUI.DrawTexture(CoinRect, DisplayCoin);

        // Amounts up to 9999 are shown as numbers. Anything larger shows a fixed text instead, so
        // the label never holds more than four digits.
        if (MoneyGetter.PlayerMoney <= 9999) {
            GUI.Label(CashRect, MoneyGetter.PlayerMoney.ToString(), RegisterSkin.GetStyle("Money Style"));
        }

        if (MoneyGetter.PlayerMoney > 9999) {
            GUI.Label(CashRect, "Just Save...", RegisterSkin.GetStyle("Money Style"));
        }
    }

    /// <summary>
    /// Shows each coin frame for 0.15 seconds, about 0.6 seconds per turn. Each pass starts a fresh
    /// copy of itself instead of looping.
    /// </summary>
    IEnumerator CoinSpinRoutine() {

        DisplayCoin = Coin1;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin2;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin3;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin4;
        yield return new WaitForSeconds(0.15f);

        StartCoroutine(CoinSpinRoutine());
    }

    #endregion

    #region General Methods

    /// <summary>
    /// Turns the three HUD components on the given object on or off together; each must be present
    /// or GetComponent returns null and this throws.
    /// </summary>
    void PlayerGuiAbler(GameObject Otter, bool Abler) {

        if (Abler == true) {
            Otter.GetComponent<GuiCharacterElements>().enabled = true;
            Otter.GetComponent<GuiCharacterElements2>().enabled = true;
            Otter.GetComponent<GuiCharacterElements3>().enabled = true;
        }
        else {
            Otter.GetComponent<GuiCharacterElements>().enabled = false;
            Otter.GetComponent<GuiCharacterElements2>().enabled = false;
            Otter.GetComponent<GuiCharacterElements3>().enabled = false;
        }

    }

    /// <summary>
    /// Opens the booth dialog. The player must be inside the trigger and pass CheckIfCanInteract,
    /// which is only evaluated when Here is true, so Player is not read when absent.
    /// </summary>
    void CheckIfPayed(bool Here) {

        if (Here == true && Trackingtong.CheckIfCanInteract(Player.GetComponent<Explore_Movement>())) {
            // Blocks the same press that opened the dialog from also skipping its text.
            AcceptLimiter = true;

            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

            // Clearing all three phase flags makes Update run the entry slide next.
            Bounced = false;

            StartDeBounce = false;

            DeBounce = false;

            //Determining the Dialog Interface type
            //true means DialogInterfaceScript, false means BlackBoxScript
            if (GetComponent<DialogIconScript>()) {

                Dialogger.ObjectsYs[2] = Time.time;
                Dialogger.ObjectsYs[3] = Dialogger.ObjectsYs[2] + Dialogger.BounceTime;

                // Off-screen start Ys: each rest Y plus OffScreOffset, for the icon and the box.
                Dialogger.ObjectsYs[5] = Dialogger.OffScreOffset + Dialogger.ObjectsYs[0];
                Dialogger.ObjectsYs[6] = Dialogger.OffScreOffset + Dialogger.ObjectsYs[1];

                Dialogger.Iconner.enabled = true;
                Dialogger.Boxer.enabled = true;
            }
            else {
                StartTime = Time.time;
                MaxTime = StartTime + Dialogger.BounceTime;

                // The black box gets the current screen matrix before it is enabled, so its first
                // drawn frame is already scaled.
                GetComponent<SaveBoothBlackBox>().matrix = Trackingtong.ScreenMatrixAdjuster(GetComponent<SaveBoothBlackBox>().matrix);
                GetComponent<SaveBoothBlackBox>().enabled = true;
            }


            switch (PayedTax) {
                case false:

                    // Rewrites $$ placeholders in all eight paying lines before any of them is
                    // typed.
                    PayingInputChangerM();

                    Dialogger.Iconner.enabled = true;
                    Dialogger.Boxer.enabled = true;

                    BoothCurState = BoothStates.Paying;
                    CurrentPayingState = PayingStates.Typing;
                    DialogChooser = PayingDialogs.Intial;
                    PayingSelection = ChoosingToPay.Yes;

                    FinishedTalking = false;

                    // Typed strings must start empty, because each line is judged finished when
                    // its typed length reaches the source length.
                    PayingGuiLine1 = "";
                    PayingGuiLine2 = "";

                    StartedPayingLine1 = false;
                    FinishedPayingLine1 = false;
                    StartedPayingLine2 = false;
                    FinishedPayingLine2 = false;

                    break;

                case true:

                    // Picks and prepares a new gossip set on every visit after paying.
                    RandomGossipSetter();

                    BoothCurState = BoothStates.Talking;

                    FinishedTalking = false;

                    GossipGuiLine1 = "";
                    GossipGuiLine2 = "";
                    GossipGuiLine3 = "";
                    GossipGuiLine4 = "";

                    StartedGossip1 = false;
                    StartedGossip2 = false;
                    StartedGossip3 = false;
                    StartedGossip4 = false;

                    FinishedGossip1 = false;
                    FinishedGossip2 = false;
                    FinishedGossip3 = false;
                    FinishedGossip4 = false;

                    break;
            }
        }

    }
    #endregion

    /// <summary>
    /// Animates the talking icon while text types. Every PerLettersIcon letters it flips between
    /// Icons[BaseIconNumber] and the next index; with 3 it flips on letters 3, 6 and 9. It does
    /// nothing without a DialogIconScript.
    /// </summary>
    void IconSwitcherM() {

        if (GetComponent<DialogIconScript>()) {

            LetterPassedHolder++;

            if (LetterPassedHolder >= PerLettersIcon) {

                // Any icon other than the base one, including one set elsewhere, is switched to
                // the base one on the next flip.
                if (Dialogger.Iconner.Icon == Dialogger.Icons[BaseIconNumber]) {

                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber + 1];
                }
                else {

                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                }

                LetterPassedHolder = 0;
            }

        }

    }

    #region Specific Methods
    //We start with the Paying Booth

    #region Printing Specific Methods

    IEnumerator FirstPayingLinePrinting(string LineToType) {

        // Types the line one character per step: append, maybe flip the icon, play that letter's
        // sound, wait one frame if an AudioSource exists, then wait LettersTime. An empty line
        // never runs the loop and never sets FinishedPayingLine1, so the second line waits for a
        // skip press.
        foreach (char Lettero in LineToType.ToCharArray()) {
            PayingGuiLine1 = PayingGuiLine1 = PayingGuiLine1 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            // Checked after the wait, so the line counts as done one letter-delay after its last
            // character appears.
            if (PayingGuiLine1.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedPayingLine1 = true;
            }
        }

    }

    /// <summary>
    /// Same as the first-line coroutine, writing PayingGuiLine2 and setting FinishedPayingLine2
    /// when the typed length matches.
    /// </summary>
    IEnumerator SecondPayingLinePrinting(string LineToType) {

        foreach (char Lettero in LineToType.ToCharArray()) {
            PayingGuiLine2 = PayingGuiLine2 = PayingGuiLine2 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            if (PayingGuiLine2.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedPayingLine2 = true;
            }
        }

    }
    #endregion

    /// <summary>
    /// Runs the paying text each frame: advances the continue-square frame, starts line coroutines
    /// in order, and handles skip or close presses for the current PayingDialogs value.
    /// </summary>
    void PayPrinting() {

        if (Time.time > NeoTimeHolder) {
            // Wraps CurrNeo back to 0 after the last NeoArrows index, giving 0, 1, 0, 1 with two
            // frames.
            if (CurrNeo >= NeoArrows.Length - 1) {
                CurrNeo = 0;
            }
            else {
                CurrNeo++;
            }

            NeoTimeHolder = Time.time + PerNeoTime;
        }


        switch (DialogChooser) {
            #region Intial Dialog
            case PayingDialogs.Intial:

                // Started guards against launching the coroutine again on later frames, because
                // this check runs every Update.
                if ((!StartedPayingLine1 && !FinishedPayingLine1)) {
                    StartedPayingLine1 = true;

                    StartCoroutine(FirstPayingLinePrinting(PayingLine1));
                }
                if (FinishedPayingLine1 && !StartedPayingLine2) {
                    StartedPayingLine2 = true;

                    StartCoroutine(SecondPayingLinePrinting(PayingLine2));
                }

                if (FinishedPayingLine2) {

                    if (GetComponent<DialogIconScript>()) {

                        if (Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber]) {
                            Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                        }

                    }

                    // The intro has no close step; once its second line is typed, Update hands
                    // input to PayingSelector.
                    CurrentPayingState = PayingStates.Choosing;
                }

                // Buttons 2 and 0 both skip, but only when this booth's limiter and both shared
                // limiters on the input listener are clear.
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
                    if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {
                        // Stops the typing coroutines at once; this also stops the coin animation,
                        // so it is started again on the next line.
                        StopAllCoroutines();

                        StartCoroutine(CoinSpinRoutine());

                        AcceptLimiter = true;

                        // Fills in the full text and marks both lines started and finished, so the
                        // checks above launch nothing more.
                        PayingGuiLine1 = PayingLine1;
                        PayingGuiLine2 = PayingLine2;

                        StartedPayingLine1 = true;
                        FinishedPayingLine1 = true;

                        StartedPayingLine2 = true;
                        FinishedPayingLine2 = true;

                        CurrentPayingState = PayingStates.Choosing;

                        if (GetComponent<DialogIconScript>()) {

                            if (Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber]) {
                                Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                            }

                        }
                    }
                }


                break;
            #endregion

            #region Succesful Lines
            case PayingDialogs.Succesful:

                if ((!StartedPayingLine1 && !FinishedPayingLine1)) {
                    StartedPayingLine1 = true;

                    StartCoroutine(FirstPayingLinePrinting(SuccesfulLine1));
                }
                if (FinishedPayingLine1 && !StartedPayingLine2) {
                    StartedPayingLine2 = true;

                    StartCoroutine(SecondPayingLinePrinting(SuccesfulLine2));
                }

                if (FinishedPayingLine2) {
                    // Finishing a result message makes the next accepted press close the dialog.
                    FinishedTalking = true;
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
                    if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {
                        // The first accepted press while typing shows the full message, and a
                        // later press closes.
                        if (!FinishedTalking) {
                            // The coin coroutine is not restarted on this skip. The coin is not
                            // drawn once PayedTax is true.
                            StopAllCoroutines();

                            AcceptLimiter = true;

                            PayingGuiLine1 = SuccesfulLine1;
                            PayingGuiLine2 = SuccesfulLine2;

                            StartedPayingLine1 = true;
                            FinishedPayingLine1 = true;

                            StartedPayingLine2 = true;
                            FinishedPayingLine2 = true;

                            FinishedTalking = true;
                        }
                        else if (FinishedTalking == true) {
                            MakeDebounceM();
                        }
                    }
                }

                break;
            #endregion

            #region Failed Lines
            case PayingDialogs.Failed:

                if ((!StartedPayingLine1 && !FinishedPayingLine1)) {
                    StartedPayingLine1 = true;

                    StartCoroutine(FirstPayingLinePrinting(FailedLine1));
                }
                if (FinishedPayingLine1 && !StartedPayingLine2) {
                    StartedPayingLine2 = true;

                    StartCoroutine(SecondPayingLinePrinting(FailedLine2));
                }

                if (FinishedPayingLine2) {
                    FinishedTalking = true;
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
                    if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {
                        if (!FinishedTalking) {
                            // StopAllCoroutines also stops the coin animation, so it is started
                            // again right after.
                            StopAllCoroutines();

                            StartCoroutine(CoinSpinRoutine());

                            AcceptLimiter = true;

                            PayingGuiLine1 = FailedLine1;
                            PayingGuiLine2 = FailedLine2;

                            StartedPayingLine1 = true;
                            FinishedPayingLine1 = true;

                            StartedPayingLine2 = true;
                            FinishedPayingLine2 = true;

                            FinishedTalking = true;
                        }
                        else if (FinishedTalking == true) {
                            MakeDebounceM();
                        }
                    }


                }


                break;
            #endregion

            #region Regreted Lines
            case PayingDialogs.Regreted:

                if ((!StartedPayingLine1 && !FinishedPayingLine1)) {
                    StartedPayingLine1 = true;

                    StartCoroutine(FirstPayingLinePrinting(RegretedLine1));
                }
                if (FinishedPayingLine1 && !StartedPayingLine2) {
                    StartedPayingLine2 = true;

                    StartCoroutine(SecondPayingLinePrinting(RegretedLine2));
                }

                if (FinishedPayingLine2) {
                    FinishedTalking = true;
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
                    if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {
                        if (!FinishedTalking) {
                            // As in Failed, the coin animation is restarted after stopping the
                            // typing coroutines.
                            StopAllCoroutines();

                            StartCoroutine(CoinSpinRoutine());

                            AcceptLimiter = true;

                            PayingGuiLine1 = RegretedLine1;
                            PayingGuiLine2 = RegretedLine2;

                            StartedPayingLine1 = true;
                            FinishedPayingLine1 = true;

                            StartedPayingLine2 = true;
                            FinishedPayingLine2 = true;

                            FinishedTalking = true;
                        }
                        else if (FinishedTalking == true) {
                            MakeDebounceM();
                        }
                    }
                }

                break;

                #endregion
        }

    }

    #region Held Arrows Method
    /// <summary>
    /// Moves the Yes/No cursor with the stick and applies the choice on accept. Righty is used for
    /// a push left and Lefty for a push right. Update passes the same value for both, the option
    /// not currently selected.
    /// </summary>
    void PayingSelector(ChoosingToPay Righty, ChoosingToPay Lefty) {

        // Inside the ±0.5 dead zone the stick counts as released, allowing the next move.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < 0.5f &&
            NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -0.5f) {

            LimitedStick = false;

        }

        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && !LimitedStick) {

            GetComponent<AudioSource>().PlayOneShot(SelectSound);

            PayingSelection = Righty;

            LimitedStick = true;

        }
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && !LimitedStick) {

            GetComponent<AudioSource>().PlayOneShot(SelectSound);

            PayingSelection = Lefty;

            LimitedStick = true;
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {

            if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter &&!NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {

                // Set before handling the choice, so the same press cannot also skip the reply
                // that starts typing next.
                AcceptLimiter = true;

                switch (PayingSelection) {
                    case ChoosingToPay.Yes:

                        // Failed path: nothing is charged or saved. With TaxAmount 50 and 30 in
                        // the purse, the player gets the Failed lines.
                        if (Player.GetComponent<PlayerPurseScript>().PlayerMoney < TaxAmount) {

                            GetComponent<AudioSource>().PlayOneShot(NoCashSound);

                            PayingGuiLine1 = "";
                            PayingGuiLine2 = "";

                            StartedPayingLine1 = false;
                            FinishedPayingLine1 = false;

                            StartedPayingLine2 = false;
                            FinishedPayingLine2 = false;

                            CurrentPayingState = PayingStates.Typing;
                            DialogChooser = PayingDialogs.Failed;

                        }
                        else if (Player.GetComponent<PlayerPurseScript>().PlayerMoney >= TaxAmount) {

                            // Paid path: the flag is saved first and the save station is unlocked.
                            // With TaxAmount 50 and 50 in the purse, 0 remains.
                            PlayerPrefs.SetInt(BoothTaxPref, 1);
                            GameObject.Find("Save Station").GetComponent<BoxCollider>().enabled = true;

                            GetComponent<AudioSource>().PlayOneShot(AcceptSound);

                            GetComponent<AudioSource>().PlayOneShot(PayedSound);
                            // Setting this at once hides the coin and money in OnGUI even while
                            // the Succesful reply is typing.
                            PayedTax = true;

                            Player.GetComponent<PlayerPurseScript>().PlayerMoney -= TaxAmount;

                            // Every choice clears the typed lines and Started and Finished flags,
                            // so PayPrinting types the chosen reply from the start.
                            PayingGuiLine1 = "";
                            PayingGuiLine2 = "";

                            StartedPayingLine1 = false;
                            FinishedPayingLine1 = false;

                            StartedPayingLine2 = false;
                            FinishedPayingLine2 = false;

                            CurrentPayingState = PayingStates.Typing;
                            DialogChooser = PayingDialogs.Succesful;
                        }

                        break;

                    case ChoosingToPay.No:

                        // Declining charges nothing and leads to the Regreted lines.
                        GetComponent<AudioSource>().PlayOneShot(BackSound);

                        PayingGuiLine1 = "";
                        PayingGuiLine2 = "";

                        StartedPayingLine1 = false;
                        FinishedPayingLine1 = false;

                        StartedPayingLine2 = false;
                        FinishedPayingLine2 = false;

                        CurrentPayingState = PayingStates.Typing;
                        DialogChooser = PayingDialogs.Regreted;

                        break;
                }
            }
        }


    }
    #endregion

    /// <summary>
    /// Types up to four gossip lines in order, each starting once the previous one finished, then
    /// waits for a press to close. An empty line is marked started and finished at once so the next
    /// one starts, and four empty lines finish on the first frame.
    /// </summary>
    void GossipPrinerFuntion() {

        if (!StartedGossip1) {

            if (GossipLine1 == "") {
                StartedGossip1 = true;
                FinishedGossip1 = true;
            }
            else {
                StartedGossip1 = true;
                StartCoroutine(FirstGossipLinePrinting(GossipLine1));
            }

        }
        if (!StartedGossip2 && FinishedGossip1) {

            if (GossipLine2 == "") {
                StartedGossip2 = true;
                FinishedGossip2 = true;
            }
            else {
                StartedGossip2 = true;
                StartCoroutine(SecondGossipLinePrinting(GossipLine2));
            }
        }
        if (!StartedGossip3 && FinishedGossip2) {

            if (GossipLine3 == "") {
                StartedGossip3 = true;
                FinishedGossip3 = true;
            }
            else {
                StartedGossip3 = true;
                StartCoroutine(ThirdGossipLinePrinting(GossipLine3));
            }

        }
        if (!StartedGossip4 && FinishedGossip3) {

            if (GossipLine4 == "") {
                StartedGossip4 = true;
                FinishedGossip4 = true;
            }
            else {
                StartedGossip4 = true;
                StartCoroutine(FourthGossipLinePrinting(GossipLine4));
            }

        }

        // With the last line done, the icon goes back to its resting frame and the dialog counts
        // as finished.
        if (FinishedGossip4) {

            if (GetComponent<DialogIconScript>()) {

                if (Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber]) {
                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                }
                
            }
            FinishedTalking = true;
        }

        // The continue square animates only after all text is shown.
        if (FinishedTalking) {

            if (Time.time > NeoTimeHolder) {
                if (CurrNeo >= NeoArrows.Length - 1) {
                    CurrNeo = 0;
                }
                else {
                    CurrNeo++;
                }

                NeoTimeHolder = Time.time + PerNeoTime;
            }

        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) {
            if (!AcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter) {
                // First accepted press while typing shows all four lines; a press after that
                // starts the exit.
                if (!FinishedTalking) {
                    // Unlike the paying skips, the coin animation is not restarted here; OnGUI
                    // draws no coin in the Talking state.
                    StopAllCoroutines();

                    AcceptLimiter = true;

                    GossipGuiLine1 = GossipLine1;
                    GossipGuiLine2 = GossipLine2;
                    GossipGuiLine3 = GossipLine3;
                    GossipGuiLine4 = GossipLine4;

                    StartedGossip1 = true;
                    StartedGossip2 = true;
                    StartedGossip3 = true;
                    StartedGossip4 = true;

                    FinishedGossip1 = true;
                    FinishedGossip2 = true;
                    FinishedGossip3 = true;
                    FinishedGossip4 = true;

                    FinishedTalking = true;

                    if (GetComponent<DialogIconScript>()) {

                        if (Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber]) {
                            Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                        }

                    }

                }
                else if (FinishedTalking == true) {
                    MakeDebounceM();
                }
            }
        }
    }

    #region Print Gossip Coroutines
    /// <summary>
    /// Same letter-by-letter pattern as the paying coroutines, writing GossipGuiLine1 and setting
    /// FinishedGossip1 when the typed length matches.
    /// </summary>
    IEnumerator FirstGossipLinePrinting(string LineToType) {

        foreach (char Lettero in LineToType.ToCharArray()) {
            GossipGuiLine1 = GossipGuiLine1 = GossipGuiLine1 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            if (GossipGuiLine1.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedGossip1 = true;
            }
        }

    }

    /// <summary>
    /// Second gossip line, writing GossipGuiLine2 and setting FinishedGossip2.
    /// </summary>
    IEnumerator SecondGossipLinePrinting(string LineToType) {

        foreach (char Lettero in LineToType.ToCharArray()) {
            GossipGuiLine2 = GossipGuiLine2 = GossipGuiLine2 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            if (GossipGuiLine2.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedGossip2 = true;
            }
        }

    }

    /// <summary>
    /// Third gossip line, writing GossipGuiLine3 and setting FinishedGossip3.
    /// </summary>
    IEnumerator ThirdGossipLinePrinting(string LineToType) {

        foreach (char Lettero in LineToType.ToCharArray()) {
            GossipGuiLine3 = GossipGuiLine3 = GossipGuiLine3 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            if (GossipGuiLine3.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedGossip3 = true;
            }
        }

    }

    /// <summary>
    /// Fourth gossip line; setting FinishedGossip4 makes GossipPrinerFuntion mark the whole dialog
    /// finished.
    /// </summary>
    IEnumerator FourthGossipLinePrinting(string LineToType) {

        foreach (char Lettero in LineToType.ToCharArray()) {
            GossipGuiLine4 = GossipGuiLine4 = GossipGuiLine4 + Lettero;

            IconSwitcherM();

            string Otto = Lettero.ToString();

            if (GetComponent<AudioSource>() != null) {
                LetterSoundSelect(Otto);
                yield return 0;
            }

            yield return new WaitForSeconds(LettersTime);

            if (GossipGuiLine4.ToCharArray().Length == LineToType.ToCharArray().Length) {
                FinishedGossip4 = true;
            }
        }

    }
    #endregion

    #region letters and sounds
    /// <summary>
    /// Plays the clip of every LetterSounds entry whose Letter equals the typed character. The loop
    /// does not stop at a match, so duplicate entries all play. The match is case-sensitive, and
    /// entries with no clip are skipped.
    /// </summary>
    void LetterSoundSelect(string EnteredLetter) {

        for (int i = 0; i < LetterSounds.Count; i++) {

            if (EnteredLetter == LetterSounds[i].Letter) {

                if (LetterSounds[i].Sound != null) {
                    GetComponent<AudioSource>().PlayOneShot(LetterSounds[i].Sound);
                }

            }
        }

    }
    #endregion

    #region Data Metodos
    /// <summary>
    /// Picks one of three gossip sets from the RandomGossipScript on this object, not from this
    /// class's Opt fields, then fills in placeholders.
    /// </summary>
    public void RandomGossipSetter() {

        // Integer Random.Range leaves out the upper bound, giving 0 to 119, so each 40-value band
        // below gives one set a one-in-three chance; 120 itself never occurs.
        int StaggerPicker = Random.Range(0, 120);

        //40 posibilities
        if (StaggerPicker >= 0 && StaggerPicker < 40) {

            GossipLine1 = GetComponent<RandomGossipScript>().Opt1Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt1Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt1Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt1Line4;

        }
        //40 posibilties
        if (StaggerPicker >= 40 && StaggerPicker < 80) {

            GossipLine1 = GetComponent<RandomGossipScript>().Opt2Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt2Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt2Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt2Line4;
        }
        //40 Posibilities
        if (StaggerPicker >= 80 && StaggerPicker <= 120) {

            GossipLine1 = GetComponent<RandomGossipScript>().Opt3Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt3Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt3Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt3Line4;
        }

        GossipInputChangerM();

    }

    /// <summary>
    /// Fills in placeholders in all eight paying lines for the player's current input type. Each
    /// result is written back into the public field, so a line that had a placeholder keeps its
    /// first substitution on later visits.
    /// </summary>
    void PayingInputChangerM() {
        // Needs a Player-tagged object with Explore_Movement and an Item Database object with
        // DialogStringsVariantsScr.
        Explore_Movement Expperella = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();

        DialogStringsVariantsScr Variabelo = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();

        LineCheckerM(ref PayingLine1, Variabelo, Expperella);
        LineCheckerM(ref PayingLine2, Variabelo, Expperella);

        LineCheckerM(ref SuccesfulLine1, Variabelo, Expperella);
        LineCheckerM(ref SuccesfulLine2, Variabelo, Expperella);

        LineCheckerM(ref FailedLine1, Variabelo, Expperella);
        LineCheckerM(ref FailedLine2, Variabelo, Expperella);

        LineCheckerM(ref RegretedLine1, Variabelo, Expperella);
        LineCheckerM(ref RegretedLine2, Variabelo, Expperella);

    }

    /// <summary>
    /// Same substitution for the four gossip lines. RandomGossipSetter reloads them before each
    /// call, so every visit uses the current input type.
    /// </summary>
    void GossipInputChangerM() {
        Explore_Movement Expperella = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();

        DialogStringsVariantsScr Variabelo = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();

        LineCheckerM(ref GossipLine1,Variabelo,Expperella);
        LineCheckerM(ref GossipLine2, Variabelo, Expperella);
        LineCheckerM(ref GossipLine3, Variabelo, Expperella);
        LineCheckerM(ref GossipLine4, Variabelo, Expperella);

    }

    /// <summary>
    /// Replaces one placeholder: the first "$$" plus the eight characters after it form the key.
    /// That needs at least eight characters after the marker, or Substring throws.
    /// </summary>
    void LineCheckerM(ref string Liner, DialogStringsVariantsScr Vars, Explore_Movement Exper) {

        string Contraposition = Liner;

        if (Liner.Contains("$$")) {

            int BLo = Liner.IndexOf("$$");

            // For example, "Hit $$ABCDEFGH now" gives the key ABCDEFGH, and every "$$ABCDEFGH" in
            // the line is replaced.
            string TheKeyWord = Liner.Substring(BLo + 2, 8);

            // Stays 0 when no Occurrence matches, so an unknown key gets the first entry's text.
            int Hermenengildo = 0;

            for (int i = 0; i < Vars.Posibilities.Count; i++) {

                if (TheKeyWord == Vars.Posibilities[i].Occurrence) {
                    Hermenengildo = i;
                    break;
                }
            }

            // Input types other than these two leave Contraposition as the unchanged line.
            switch (Exper.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                    Contraposition = Liner.Replace("$$" + TheKeyWord, Vars.Posibilities[Hermenengildo].KeyboardSwitch);
                             break;
                case Explore_Movement.InputType.PcController:
                    Contraposition = Liner.Replace("$$" + TheKeyWord, Vars.Posibilities[Hermenengildo].ControllerSwitch);
                    break;
            }

            Liner = Contraposition;

        }

    }
    #endregion

    #endregion
}
