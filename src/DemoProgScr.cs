/*
 * Runs an intro sequence as a two-level state machine: Update advances the current state each
 * frame and OnGUI draws whatever that state needs. The screen starts black and fades in, then
 * either plays the slides (Prologuing) or shows a test screen (AwaitingTester), depending on
 * Testing. Each slide fades its background in, types each text group letter by letter, waits for
 * an accept press, fades the text out and moves on. After the last slide a black filter fades back
 * in and NextScene loads; a skip from the test screen instead writes preset PlayerPrefs and loads
 * SkipScene. Colorer, Vals and Stringers are shared by every state, so each transition must leave
 * them ready for the next state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class DemoProgScr : MonoBehaviour
{
    public Explore_Movement Explorer;
    public GamePlayerPrefList DataLister;
    public bool Testing;
    public bool Skipped;
    public string NextScene;
    public string SkipScene;
    public Texture2D Filter;

    public TextMesh Texter;
    /// <summary>
    /// Index into Sliders, while CurrTexter indexes that slider's Texters. CurrTexter must be 0
    /// whenever CurrSlider changes, because PrepSliderTextersM reads Texters[CurrTexter] of the new
    /// slider.
    /// </summary>
    int CurrSlider;
    int CurrTexter;
    public GUIStyle TextStyler;
    /// <summary>
    /// Colorer's alpha is the black filter's opacity in Unfading and Fading, and the background's
    /// opacity while slides or the tester screen show; Colorer2's alpha fades only the text.
    /// </summary>
    public Color Colorer = Color.white;
    public Color Colorer2 = Color.white;
    /// <summary>
    /// Tunable numbers read by index: 0 next tick deadline, 1 last tick time, 2 current time, 3
    /// black fade step, 4 pause seconds, 5 and 6 text x and y, 7 line spacing, 8 background fade
    /// step, 9 per-letter delay, 10 text fade step, 11 filter cycle interval. The list needs at
    /// least 12 entries.
    /// </summary>
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    public List<PrologueSlidersBuilder> Sliders = new List<PrologueSlidersBuilder>();
    /// <summary>
    /// The part of each line typed so far, one entry per line of the current text group; the two
    /// Prep methods resize it before typing starts.
    /// </summary>
    public List<string> Stringers = new List<string>();
    public List<IconAndRectBuild> Recters = new List<IconAndRectBuild>();
    public List<Texture2D> BgFilters = new List<Texture2D>();
    int CurrFilter;
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
    public AudioClip SelectPressSound;
    public States CurrState;

    public enum States
    {
        Unfading,
        Waiting,
        Fading,
        Prologuing,
        AwaitingTester
    }
    public ProloguingStates CurrProgState;

    public enum ProloguingStates
    {
        FadingBackImgIn,
        WritingText,
        AwaitingTextPress,
        FadingTextOut,
        FadingBackImgOut
    }
    /// <summary>
    /// Ensures MakeSceneType3M runs only once, on the first Prologuing frame.
    /// </summary>
    bool MadeMusic;
    Matrix4x4 Matrixt;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        Skipped = false;
        CurrSlider = 0;
        CurrTexter = 0;
        // Alpha 1 makes the first Unfading frame draw a fully opaque filter.
        Colorer.a = 1;
        CurrProgState = ProloguingStates.FadingBackImgIn;
        CurrState = States.Unfading;
        // Reparents the object returned by PlayerFindingMethod3 under this object.
        Trackingtong.PlayerFindingMethod3().transform.parent = this.transform;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
    }

    // Update is called once per frame
    void Update()
    {

        switch(CurrState)
        {
            case States.Unfading:
                FadingOutM();
                break;
            case States.Prologuing:
                ProloguingM();
                break;
            case States.AwaitingTester:
                AwaitingTesterM();
                break;
            case States.Fading:
                FadingInM();
                break;
            // Nothing runs here; the WaitToFader coroutine moves the state on.
            case States.Waiting:
                break;
        }
    }

    void OnGUI()
    {
        switch(CurrState)
        {
            // Unfading and Fading both draw the filter at Colorer's alpha; they differ only in
            // whether that alpha falls or rises.
            case States.Unfading:
                BlackFilterDrawM();
                break;
            case States.Prologuing:
                DrawSlidersM();
                break;
            case States.AwaitingTester:
                TestersGuiM();
                break;
            case States.Fading:
                BlackFilterDrawM();
                break;
            case States.Waiting:
                break;
        }
    }

    void FadingInM()
    {
        // Called before the alpha step, so it receives the previous frame's alpha.
        Trackingtong.FinalLerpVolToZeroM(Colorer.a);
        if(Colorer.a < 1)
        {
            // Half the Unfading step, added per frame rather than per second: with Vals[3] at 0.02
            // the filter darkens over 100 frames instead of 50.
            Colorer.a += Vals[3].ParamValue * 0.5f;
        }
        else if(!Skipped)
        {
            // The normal end, reached after the last slide, including a tester accept that went on
            // to play the slides.
            Application.LoadLevel(NextScene);
        }
        else
        {
            // Skip path: writes a fixed set of progress and inventory values before loading
            // SkipScene.
            PlayerPrefs.SetInt("IntroHubElevatorTalk", 0);
            PlayerPrefs.SetInt("EmployeeCardActive", 0);
            PlayerPrefs.SetInt("PickupEmployeeCard", 0);
            PlayerPrefs.SetInt("StoreTutDialog", 0);
            PlayerPrefs.SetInt("SavingIntroDialog", 0);
            PlayerPrefs.SetInt("ForestSceneCaveDialog4", 0);
            PlayerPrefs.SetInt("World1PortalUsedOnce", 1);
            PlayerPrefs.SetInt("BlockedAccessDialog", 1);
            PlayerPrefs.SetInt("ElizabethActive", 0);
            PlayerPrefs.SetInt("TempInventorySlots", 5);
            PlayerPrefs.SetInt("TempInventorySlot0", 62);
            PlayerPrefs.SetInt("TempInventorySlot1", 41);
            PlayerPrefs.SetInt("TempInventorySlot2", 42);
            PlayerPrefs.SetInt("TempInventorySlot3", 4);
            PlayerPrefs.SetInt("TempInventorySlot4", 45);
            // The key is built from the current file number; with CurrentFilePref 2 it writes
            // File2SaveScene.
            PlayerPrefs.SetString("File" + PlayerPrefs.GetInt("CurrentFilePref"). ToString() + "SaveScene", "Downstairs Save Scene");
            PlayerPrefs.SetString("PastScene", "Skipped Scene");
            Application.LoadLevel(SkipScene);
        }
    }

    void TestersGuiM()
    {
        GUI.matrix = Matrixt;
        GUI.color = Colorer;
        // Every filter is drawn at BgFilters[0]'s width and height, under the scaled matrix.
        GUI.DrawTexture(new Rect(0, 0, BgFilters[0].width, BgFilters[0].height), BgFilters[CurrFilter]);
        GUI.DrawTexture(Recters[0].Recter, Recters[0].Texturer);
        // Recters[1] and [2] are drawn for mouse and keyboard, [3] and [4] for a controller; any
        // other input type gets neither pair.
        switch(Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                GUI.DrawTexture(Recters[1].Recter, Recters[1].Texturer);
                GUI.DrawTexture(Recters[2].Recter, Recters[2].Texturer);
                break;
            case Explore_Movement.InputType.PcController:

                GUI.DrawTexture(Recters[3].Recter, Recters[3].Texturer);
                GUI.DrawTexture(Recters[4].Recter, Recters[4].Texturer);
                break;
        }
    }

    void AwaitingTesterM()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        Vals[2].ParamValue = Time.time;
        // Cycles the tester background. Each time the current time passes Vals[0], CurrFilter
        // steps on and wraps, and the deadline moves Vals[11] ahead. With three filters and
        // Vals[11] at 0.5, the order is 0, 1, 2, 0 in half-second steps. Vals[0] is the same
        // deadline the typewriter reuses later.
        if(Vals[2].ParamValue > Vals[0].ParamValue)
        {
            if(CurrFilter >= BgFilters.Count - 1)
                CurrFilter = 0;
            else
                CurrFilter += 1;
            Vals[0].ParamValue = Vals[2].ParamValue + Vals[11].ParamValue;
        }
        switch(CurrProgState)
        {

            // The tester reuses ProloguingStates: FadingBackImgIn raises the background,
            // WritingText waits for a choice, and FadingBackImgOut lowers it.
            case ProloguingStates.FadingBackImgIn:
                if(Colorer.a < 1)
                    Colorer.a += Vals[8].ParamValue;
                else
                    CurrProgState = ProloguingStates.WritingText;
                break;
            case ProloguingStates.WritingText:
                bool Skrub = false;
                // Accept is ignored while UniversalAcceptLimiter is set; the skip inputs (button 1
                // or Escape) do not check it.
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter)
                {
                    Skipped = false;
                    Skrub = true;
                }
                else if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || Keyboard.current.escapeKey.wasPressedThisFrame)
                {
                    Skipped = true;
                    Skrub = true;
                }
                if(Skrub)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, SelectPressSound);
                    CurrProgState = ProloguingStates.FadingBackImgOut;
                }
                break;
            case ProloguingStates.FadingBackImgOut:
            if(Colorer.a > 0)
            {
                Colorer.a -= Vals[8].ParamValue;
            }
            else
            {
                // Switching to Waiting on the same frame keeps this branch from running again, so
                // the coroutine starts only once.
                StartCoroutine(WaitToFader());
                CurrState = States.Waiting;
            }
                break;
        }
    }

    /// <summary>
    /// Pauses Vals[4] seconds after a background fades out. It then either starts the slides from
    /// the first background fade or, when skipping, starts the fade to black.
    /// </summary>
    IEnumerator WaitToFader()
    {
        yield return new WaitForSeconds(Vals[4].ParamValue);
        if(!Skipped)
        {
            CurrProgState = ProloguingStates.FadingBackImgIn;
            CurrState = States.Prologuing;
        }
        else
            CurrState = States.Fading;
    }

    void ProloguingM()
    {
        // Holds this frame's time for every timing comparison below.
        Vals[2].ParamValue = Time.time;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch(CurrProgState)
        {
            case ProloguingStates.FadingBackImgIn:
                BgFadeInM();
                break;
            case ProloguingStates.WritingText:
                SliderWritingM();
                break;
            case ProloguingStates.AwaitingTextPress:
                AwaitingPressM();
                break;
            case ProloguingStates.FadingTextOut:
                TextFadingM();
                break;
            case ProloguingStates.FadingBackImgOut:
                BgFadeOutM();
                break;
        }
        if(!MadeMusic)
        {
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0);
            MadeMusic = true;
        }
    }
    
    void BgFadeOutM()
    {
        if(Colorer.a > 0)
        {
            Colorer.a -= Vals[8].ParamValue;
        }
        else
        {
            // After the last slide, the black filter fades in from alpha 0. Otherwise the next
            // slide's Stringers are sized and Colorer is reset to transparent before its
            // background fades in.
            if(CurrSlider >= Sliders.Count - 1)
            {
                CurrState = States.Fading;
            }
            else
            {
                CurrSlider += 1;
                PrepSliderTextersM();
                CurrProgState = ProloguingStates.FadingBackImgIn;
            }
        }
    }

    void TextFadingM()
    {

        if(Colorer2.a > 0)
        {
            Colorer2.a -= Vals[10].ParamValue;
        }
        else
        {
            // The last text group resets CurrTexter before the background fades, so the next slide
            // starts at its first group.
            if(CurrTexter >= Sliders[CurrSlider].Texters.Count - 1)
            {
                CurrTexter = 0;
                CurrProgState = ProloguingStates.FadingBackImgOut;
            }
            else
            {
                CurrTexter += 1;
                PrepSliderTextersM2();
                // Times the first letter of the next group from now, one Vals[9] ahead.
                Vals[1].ParamValue = Vals[2].ParamValue;
                Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
                CurrProgState = ProloguingStates.WritingText;
            }
        }
    }

    void AwaitingPressM()
    {
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter)
        {
            CurrProgState = ProloguingStates.FadingTextOut;
        }
    }

    /// <summary>
    /// Types one character per tick into the first Stringers line that differs from its target,
    /// filling the lines in order. A character is added only once the current time passes Vals[0].
    /// When every line matches, the state moves to AwaitingTextPress.
    /// </summary>
    void SliderWritingM()
    {
        bool Boober = true;
        if(Vals[2].ParamValue > Vals[0].ParamValue)
        {
            for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i++)
            {
                if(Stringers[i] != Sliders[CurrSlider].Texters[CurrTexter].TextLines[i])
                {
                    Boober = false;
                    break;
                }
            }
            if(Boober)
            {
                Vals[1].ParamValue = Vals[0].ParamValue;
                Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
                CurrProgState = ProloguingStates.AwaitingTextPress;
            }
            else
            {
                int x = 0;
                for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i++)
                {
                    if(Stringers[i] != Sliders[CurrSlider].Texters[CurrTexter].TextLines[i])
                    {
                        x = i;
                        break;
                    }
                }
                // Appends the target character at the index equal to the typed length: with target
                // "Hi there" and "Hi" already typed, index 2, the space, is added. A sound plays
                // for every character, spaces included.
                Stringers[x] += Sliders[CurrSlider].Texters[CurrTexter].TextLines[x].ToCharArray(Stringers[x].Length, 1) [0].ToString();
                SounderM(Stringers[x].Substring(Stringers[x].Length-1,1));
                if(Stringers[x].Length < Sliders[CurrSlider].Texters[CurrTexter].TextLines[x].Length)
                {
                    // When the next character is a space the deadline is left alone, so the space
                    // is typed on the very next frame. "Hi" is followed by " " with no pause, then
                    // "t" waits Vals[9].
                    if(Sliders[CurrSlider].Texters[CurrTexter].TextLines[x].ToCharArray(Stringers[x].Length, 1)[0].ToString() != " ")
                    {
                        Vals[1].ParamValue = Vals[2].ParamValue;
                        Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
                    }
                }
                else
                {
                    // A finished line also restarts the delay before the next line begins.
                    Vals[1].ParamValue = Vals[2].ParamValue;
                    Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
                }
            }
        }
        // Accept completes every line at once; the completion check moves on once the current
        // deadline passes.
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && !NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter)
        {
            for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i++)
            {
                Stringers[i] = Sliders[CurrSlider].Texters[CurrTexter].TextLines[i];
            }
        }
    }

    void SounderM(string ToRead)
    {
        // Nothing plays when the list is empty. The integer Random.Range excludes its upper bound,
        // so with 4 sounds the index runs 0 to 3.
        if(LetterSounds.Count > 0)
        {
            Trackingtong.PlayOneShotOnSecondary(LetterSounds[Mathf.RoundToInt(Random.Range(0, LetterSounds.Count))].Sound);
        }
    }

    void BgFadeInM()
    {
        if(Colorer.a < 1)
        {
            Colorer.a += Vals[8].ParamValue;
        }
        else
        {
            PrepSliderTextersM2();
            // The first letter's deadline counts from the old Vals[0], not from now. If that
            // deadline is already more than Vals[9] old, the first letter appears on the next
            // frame.
            Vals[1].ParamValue = Vals[0].ParamValue;
            Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
            CurrProgState = ProloguingStates.WritingText;
        }
    }
    
    void FadingOutM()
    {
        if(Colorer.a > 0)
        {
            Colorer.a -= Vals[3].ParamValue;
        }
        else
        {
            // Testing selects the tester screen, with Colorer left at alpha 0 so the tester
            // background fades in from transparent.
            if(!Testing)
            {
                PrepSliderTextersM();
                CurrState = States.Prologuing;
            }
            else
            {
                CurrProgState = ProloguingStates.FadingBackImgIn;
                CurrState = States.AwaitingTester;
            }
        }
    }

    /// <summary>
    /// Full reset for a new slide: the background is transparent, the text opaque, and Stringers
    /// holds one empty entry per line of the current group.
    /// </summary>
    void PrepSliderTextersM()
    {
        Colorer = Color.white;
        Colorer.a = 0;
        Colorer2 = Color.white;
        Colorer2.a = 1;
        Stringers.Clear();
        for(int R = 0; R < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; R++)
        {
            Stringers.Add("");
        }
    }
     /// <summary>
     /// Same as PrepSliderTextersM but leaves the background alpha alone, for a new text group on
     /// the same slide.
     /// </summary>
     void PrepSliderTextersM2()
    {
        Stringers.Clear();
        Colorer2 = Color.white;
        Colorer2.a = 1;
        for(int R = 0; R < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; R++)
        {
            Stringers.Add("");
        }
    }

   void DrawSlidersM()
    {
        // The background is drawn unscaled at full screen size; the text and prompts then use the
        // scaled Matrixt.
        GUI.matrix = Matrix4x4.identity;
        GUI.color = Colorer;
        if(Sliders[CurrSlider].BgTexture != null)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Sliders[CurrSlider].BgTexture);
        }
        GUI.matrix = Matrixt;
        GUI.color = Colorer2;
        if(CurrProgState == ProloguingStates.WritingText || CurrProgState == ProloguingStates.FadingTextOut ||  CurrProgState == ProloguingStates.AwaitingTextPress)
        {
            // Lines are centred on Vals[6] with spacing Vals[7]: three lines with Vals[6] at 400
            // and Vals[7] at 50 land at y 350, 400 and 450. Layouts exist for one to four lines.
            if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 1)
            {
                GuiLineDrawerM(0, Stringers[0]);
            }
            else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 2)
            {
                GuiLineDrawerM(-Vals[7].ParamValue * 0.5f, Stringers[0]);
                GuiLineDrawerM(Vals[7].ParamValue * 0.5f, Stringers[1]);
            }
            else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 3)
            {
                GuiLineDrawerM(-Vals[7].ParamValue , Stringers[0]);
                GuiLineDrawerM(0, Stringers[1]);
                GuiLineDrawerM(Vals[7].ParamValue, Stringers[2]);
            }
            else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 4)
            {
                GuiLineDrawerM(-Vals[7].ParamValue * 1.5f, Stringers[0]);
                GuiLineDrawerM(-Vals[7].ParamValue * 0.5f, Stringers[1]);
                GuiLineDrawerM(Vals[7].ParamValue * 0.5f, Stringers[2]);
                GuiLineDrawerM(Vals[7].ParamValue * 1.5f, Stringers[3]);
            }
            // The prompt shows while typing or waiting for a press, but not during the text fade.
            if(CurrProgState == ProloguingStates.WritingText || CurrProgState == ProloguingStates.AwaitingTextPress)
            {
                switch(Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        GUI.DrawTexture(Recters[5].Recter, Recters[5].Texturer);
                        break;
                    case Explore_Movement.InputType.PcController:
                        GUI.DrawTexture(Recters[6].Recter, Recters[6].Texturer);
                        break;
                }
            }
        }
    }

    void GuiLineDrawerM(float AdderForY, string Texter)
    {
        // Places the label at the point (Vals[5], Vals[6] + AdderForY); the 1 by 1 rect leaves the
        // layout to TextStyler.
        GUI.Label(new Rect (Vals[5].ParamValue, Vals[6].ParamValue + AdderForY, 1f, 1f), Texter, TextStyler);
    }

    void BlackFilterDrawM()
    {
        GUI.matrix = Matrix4x4.identity;
        // Tinting by Colorer makes Filter's opacity follow Colorer.a.
        GUI.color = Colorer;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
    }



}
