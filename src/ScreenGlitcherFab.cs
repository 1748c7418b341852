/*
 * Plays a glitch sound and captures a screenshot. A few frames later it covers the screen with
 * randomly placed, tinted copies of that screenshot, coloured bars and 8-digit binary strings,
 * then returns its transform to ObjectPool. Update drives a three-state machine through UberM.
 * Booting waits for the capture, Glitching runs GlitchPrepM once to build every array, and Drawing
 * holds the overlay for a random number of frames. OnGUI reads those arrays only in Drawing, so
 * they are filled before use, and ScreenFrame is the frame deadline each state compares against.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = System.Random;

public class ScreenGlitcherFab : MonoBehaviour
{
    public int GuiDepth;
    public Color GuiColor;

    public Texture2D WhiteFilter;
    public Texture2D ScreenImager;
    /// <summary>
    /// Fallback texture, created only when the screenshot cannot be loaded; it is reused on later
    /// enables and destroyed in OnDestroy.
    /// </summary>
    Texture2D BlankImager;
    /// <summary>
    /// Frame number the current state waits to pass; it is rewritten at each state change.
    /// </summary>
    int ScreenFrame;
    int GlitchCounter;
    /// <summary>
    /// Tints for screenshot pieces, paired by index with RectsHolders, which always has the same
    /// length.
    /// </summary>
    Color[] GlitchColorHolder;
    Texture2D[] GlitchScreens;
    Rect[] RectsHolders;
    public Color[] GlitchScreenColors, GlitchPixelColors;

    /// <summary>
    /// Tints and rectangles for the bars drawn with WhiteFilter, paired by index.
    /// </summary>
    Color[] LinesColorHolder;
    Rect[] LinesRects;

    /// <summary>
    /// Eight-character strings of 0s and 1s, paired by index with their positions and tints.
    /// </summary>
    string[] BinariesStrings;
    Rect[] BinariesRects;
    Color[] BinariesColors;
    public GUIStyle LettersStyle;

    public AudioClip[] GlitchSounds;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    Rect HeartbeatRect;

    public enum Staters
    {
        Booting,
        Glitching,
        Drawing
    }

    public Staters CurrState;

    void OnEnable()
    {
        // Random.Range with int bounds excludes the upper bound, so passing the length lets every
        // clip in GlitchSounds be picked.
        Explore_Movement.OverExper.Trackingtong.PlayOneShotOnSecondary(GlitchSounds[
         UnityEngine.Random.Range(0, GlitchSounds.Length)
         ]);
       // CaptureScreenshot writes the file only after the frame finishes rendering, so the states
       // wait a few frames before loading it.
       ScreenCapture.            CaptureScreenshot("Assets/Resources/GlitchShot.png");
        // Booting leaves once frameCount exceeds this, which is three frames after enabling.
        ScreenFrame = Time.frameCount + 2;
        CurrState = Staters.Booting;
    }
    void Update()
    {
        UberM();
    }

    void OnDestroy()
    {
        if (BlankImager != null)
        {
            Destroy(BlankImager);
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.color = GuiColor;
        switch (CurrState)
        {
            case Staters.Drawing:
                GlitchedDrawM();
                break;
        }
    }

    void GlitchedDrawM()
    {
        // This changes the colour OnGUI applies on its next pass; the loops below set GUI.color
        // themselves.
        GuiColor = Color.white;
        // The full-screen screenshot is drawn first, so everything after it lies on top.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ScreenImager);
        if (RectsHolders.Length != 0)
        {
            for (int a = 0; a < RectsHolders.Length; a++)
            {
                GUI.color = GlitchColorHolder[a];
                // Each piece draws the whole screenshot cropped into its rect with ScaleAndCrop,
                // tinted by GUI.color.
                ScreenRandomPieceDrawerM(ScreenImager,RectsHolders[a]);
            }
        }
                if (BinariesStrings.Length != 0)
        {
            for (int a = 0; a < BinariesStrings.Length; a++)
            {
                GUI.color =BinariesColors[a];

                ScreenRandomStringDrawerM(BinariesStrings[a],BinariesRects[a]);
            }
        }


        if (LinesColorHolder.Length != 0)
        {
            for (int a = 0; a < LinesColorHolder.Length; a++)
            {
                GUI.color = LinesColorHolder[a];
                // Bars are drawn last, so they sit above the pieces and the binary strings.
                ScreenRandomPieceDrawerM(WhiteFilter,LinesRects[a]);
            }
        }
    }

    void ScreenRandomPieceDrawerM(Texture2D ToDraw,Rect Recter)
    {
                GUI.DrawTexture(Recter, ToDraw, ScaleMode.ScaleAndCrop, false, 0f);
    }

        void ScreenRandomStringDrawerM(string Liner,Rect Recter)
    {
                GUI.Label(Recter, Liner,LettersStyle);

    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
                        case Staters.Glitching:
                GlitchingM();
                break;
                         case Staters.Drawing:
                DrawingM();
                break;
                     }
    }
    void DrawingM()
    {
        // Recycles once the random hold length set by GlitchPrepM has passed.
        if (Time.frameCount > ScreenFrame)
        {
            ObjectPool.Recycle(transform);

        }
    }
    void GlitchingM()
    {
        // ScreenFrame equals the frame on which Booting ended, so this runs on the next frame.
        if (Time.frameCount > ScreenFrame)
        {
            GlitchPrepM();
        }
    }
    void GlitchPrepM()
    {
        ScreenImager =Resources.Load<Texture2D>("GlitchShot");
        if(ScreenImager ==null)
        {
            if (BlankImager == null)
            {
                BlankImager = new Texture2D(Screen.width,Screen.height);
            }
            ScreenImager= BlankImager;
        }
        // The piece count is a rounded float drawn from [Values[2], Values[3]]; for example, 3 and
        // 6 give 3 to 6 pieces.
        GlitchColorHolder = new Color[Mathf.RoundToInt(UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue))];
        for (int a = 0; a < GlitchColorHolder.Length; a++)
        {
            GlitchColorHolder[a] = GlitchScreenColors[UnityEngine.Random.Range(0, GlitchScreenColors.Length)];

        }
        RectsHolders = new Rect[GlitchColorHolder.Length];
        for (int a = 0; a < RectsHolders.Length; a++)
        {
           // Sizes are a signed fraction of the screenshot size, so with width 1920 and Values[4]
           // = 0.25 the width falls anywhere from -480 to 480.
           int  WidthCalc = Mathf.RoundToInt(ScreenImager.width* UnityEngine.Random.Range(-Values[4].ParamValue, Values[4].ParamValue));
                 int  HeightCalc = Mathf.RoundToInt(ScreenImager.height  * UnityEngine.Random.Range(-Values[5].ParamValue, Values[5].ParamValue));

            // RoundToInt returns an int, so /2 is integer division. With Screen.width 1920,
            // Values[6] 100 and a draw of 1000, x is 500 minus half the width, which gives 350 for
            // width 300.
            RectsHolders[a] = new    Rect(  Mathf.RoundToInt(UnityEngine.Random.Range(-Values[6].ParamValue, Screen.width + Values[6].ParamValue))/2 - (WidthCalc/2), Mathf.RoundToInt(UnityEngine.Random.Range(-Values[7].ParamValue, Screen.height + Values[7].ParamValue))/2 - (HeightCalc/2), WidthCalc, HeightCalc);
        }

        LinesColorHolder = new Color[Mathf.RoundToInt(UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue))];
        LinesRects = new Rect[LinesColorHolder.Length];
        for (int a = 0; a < LinesColorHolder.Length; a++)
        {
            LinesColorHolder[a] = GlitchScreenColors[UnityEngine.Random.Range(0, GlitchScreenColors.Length)];
            // 5001 of the 10000 outcomes pick a horizontal bar (long width, thin height); the rest
            // pick a vertical one.
            if (UnityEngine.Random.Range(0, 10000) <= 5000)
            {
            LinesRects[a] = new   Rect( UnityEngine.Random.Range(0,Screen.width), UnityEngine.Random.Range(0,Screen.height), Mathf.RoundToInt(UnityEngine.Random.Range(Values[10].ParamValue, Screen.width + Values[6].ParamValue)), Mathf.RoundToInt(UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue)));
            }
            else
            {
                                LinesRects[a] = new   Rect( UnityEngine.Random.Range(0,Screen.width), UnityEngine.Random.Range(0,Screen.height), Mathf.RoundToInt(UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue)), Mathf.RoundToInt(UnityEngine.Random.Range(Values[10].ParamValue, Screen.height + Values[7].ParamValue)));

            }
        }

        BinariesStrings = new string[Mathf.RoundToInt(UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue))];
        BinariesRects = new Rect[BinariesStrings.Length];
        BinariesColors = new Color[BinariesStrings.Length];
        for (int a = 0; a < BinariesStrings.Length; a++)
        {
                        BinariesColors[a] = GlitchScreenColors[UnityEngine.Random.Range(0, GlitchScreenColors.Length)];
 // Labels get a zero-size rect; only the position comes from the random draw.
 BinariesRects[a] = new   Rect( UnityEngine.Random.Range(0,Screen.width), UnityEngine.Random.Range(0,Screen.height), 0, 0);
 BinariesStrings[a] ="";
 // Each character is 0 or 1, using the same near-even split as the bars.
 for(int b=0;b<8;b++)
 {
                         if (UnityEngine.Random.Range(0, 10000) <= 5000)
            {
              BinariesStrings[a] += "0";
            }
            else
            {
                             BinariesStrings[a] +="1";

            }
 }
        }
        

        // Hold length in frames; for example, Values[0] 5 and Values[1] 10 keep the overlay for 5
        // to 10 frames.
        ScreenFrame = Time.frameCount + Mathf.RoundToInt(UnityEngine.Random.Range(Values[0].ParamValue, Values[1].ParamValue));
        CurrState = Staters.Drawing;
    }
    void BootingM()
    {
        if (Time.frameCount > ScreenFrame)
        {
            // Re-anchoring here makes Glitching fire on the following frame.
            ScreenFrame = Time.frameCount;
            CurrState = Staters.Glitching;
        }
    }
}
