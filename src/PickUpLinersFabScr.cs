/*
 * Shows a pickup message of up to four text lines over an animated box: it slides the message in,
 * holds it for a random time, slides it out and then hands the object back to ObjectPool. Each
 * time the object is enabled it copies four lines from the ItemDatabase on the object tagged "Item
 * Database", picks a layout from how many lines are non-empty, and resets the vertical offset.
 * Update then advances a Downing, Holding, Leaving state machine and cycles the box textures,
 * while OnGUI draws with the rectangle and matrix that Update last computed. Every timing and
 * layout number is read from Values by index, so that list needs at least 13 entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PickUpLinersFabScr : MonoBehaviour
{
    private ItemDatabase Baser;
    public List<string> Stringers = new List<string>(4);
    public int GuiDepther;
    public Rect MainRect;
    private Rect CurrRect;
    public Texture2D[] BoxTextures;
    private int CurrBoxer;
    public GUIStyle LettersStyle;
    /// <summary>
    /// Index roles as used below: 0 is hold end time, 1 is next box frame time, 2 is current time,
    /// 3 is start offset, 4 is current vertical offset, 5 and 6 are passed to LerpOffsetToM, 7 is
    /// the leaving target offset, 8 and 9 bound the hold time, 10 is the frame interval, 11 is line
    /// spacing and 12 shifts only the box.
    /// </summary>
    public List <FloatsBuilder> Values = new List<FloatsBuilder > ();
    public LineTypers LineTyper;
    public enum LineTypers
    {
        OneLiner,
        TwoLiner,
        ThreeLiner,
        FourLiner,
        Noner
    }
    public Staters CurrState;
    public enum Staters
    {
        Downing,
        Holding,
        Leaving,
    }
    /// <summary>
    /// Filled by ScreenMatrixAdjuster through ref, then applied as GUI.matrix in OnGUI.
    /// </summary>
    private Matrix4x4 Matrixt;
    private void Awake()
    {
        Baser = GameObject.FindWithTag ("Item Database").GetComponent<ItemDatabase > ();
        Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
    }
    private void OnEnable ()
    {
        CurrBoxer = 0;
        // Indexing needs Stringers to already contain four entries; the capacity of 4 given at
        // construction adds none.
        Stringers [0] = Baser.Liner1;
        Stringers [1] = Baser.Liner2;
        Stringers [2] = Baser.Liner3;
        Stringers [3] = Baser.Liner4;
        LineModeCheckerM ();

        //set initial position
        Values [4].ParamValue = Values [3].ParamValue;
        // CurrRect is rebuilt straight away so it already includes the reset offset from
        // Values[3].
        RectUpdaterM ();
        CurrState = Staters.Downing;
    }
    private void Update()
    {
        RectUpdaterM ();
        Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
        Values [2].ParamValue = Time.time;
        BoxUpdaterM ();
        switch (CurrState)
        {
            case Staters.Downing:
                // Downing ends on the first frame LerpOffsetToM returns true for target 0. The
                // hold end is then set from the current time; for example, at time 10 with bounds
                // 2 and 3, leaving starts somewhere between 12 and 13 seconds.
                if (Trackingtong.LerpOffsetToM (ref Values [4].ParamValue, 0, Values [6].ParamValue, Values [5].ParamValue))
                {
                    Values [0].ParamValue = Values [2].ParamValue + UnityEngine.Random.Range (Values [8].ParamValue, Values [9].ParamValue);
                    CurrState = Staters.Holding;
                }
                break;
            case Staters.Holding:
                if (Values [2].ParamValue > Values [0].ParamValue)
                {
                    CurrState = Staters.Leaving;
                }
                break;
            case Staters.Leaving:
                if (Trackingtong.LerpOffsetToM (ref Values [4].ParamValue, Values [7].ParamValue, Values [6].ParamValue, Values [5].ParamValue))
                {
                    // Once the offset reaches Values[7], the object goes back to the pool, and the
                    // next enable runs OnEnable again with fresh lines.
                    ObjectPool.Recycle<Transform> (this.transform);
                }
                break;
        }
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    private void OnGUI()
    {
        // In Unity's immediate-mode GUI, lower depth values are drawn on top of higher ones.
        GUI.depth = GuiDepther;
        GUI.matrix = Matrixt;
        // Only the box is shifted by Values[12]; the labels use CurrRect unchanged.
        GUI.DrawTexture (new Rect(CurrRect.x, CurrRect.y + Values [12].ParamValue, CurrRect.width, CurrRect.height), BoxTextures [CurrBoxer]);
        LinesDrawerM ();
    }
    private void LinesDrawerM()
    {
        // Lines are centred around CurrRect.y, Values[11] apart. With spacing 20, two lines sit at
        // -10 and +10 and four at -30, -10, +10 and +30. Noner draws no text.
        switch (LineTyper)
        {
            case LineTypers.OneLiner:
                GUI.Label(CurrRect, Stringers[0], LettersStyle);
                break;
            case LineTypers.TwoLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values [11].ParamValue/2, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values [11].ParamValue/2, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                break;
            case LineTypers.ThreeLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values [11].ParamValue, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values [11].ParamValue, CurrRect.width, CurrRect.height), Stringers[2], LettersStyle);
                break;
            case LineTypers.FourLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values [11].ParamValue * 1.5f, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values [11].ParamValue * 0.5f, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values [11].ParamValue * 0.5f, CurrRect.width, CurrRect.height), Stringers[2], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values [11].ParamValue * 1.5f, CurrRect.width, CurrRect.height), Stringers[3], LettersStyle);
                break;
        }
    }
    private void BoxUpdaterM ()
    {
        // When the current time passes the scheduled time, the texture index moves on and wraps
        // around: with 3 textures, index 2 goes back to 0. The next change is due Values[10]
        // seconds later.
        if (Values [2].ParamValue > Values [1].ParamValue)
        {
            if (CurrBoxer < BoxTextures.Length - 1)
            {
                CurrBoxer++;
            }
            else
            {
                CurrBoxer = 0;
            }
            Values [1].ParamValue = Values [2].ParamValue + Values [10].ParamValue;
        }
    }
    private void RectUpdaterM()
    {
        // Halves MainRect's x and y, then centres the size on that point and adds the vertical
        // offset. Example: x 1920 with width 400 gives 960 - 200 = 760.
        CurrRect = new Rect(MainRect.x / 2 - MainRect.width / 2, MainRect.y / 2 - MainRect.height / 2 + Values[4].ParamValue, MainRect.width, MainRect.height);
    }
    private void LineModeCheckerM ()
    {
        // Only the number of non-empty entries is counted, not where they sit, and the drawing
        // shows entries from index 0 upward. Any count other than 1 to 4 leaves Noner.
        LineTyper = LineTypers.Noner;
        int LineCount = 0;
        for (int i = 0; i < Stringers.Count; i++)
        {
            if (Stringers [i].Length > 0)
            {
                LineCount++;
            }
        }
        switch (LineCount)
        {
            case 1:
                LineTyper = LineTypers.OneLiner;
                break;
            case 2:
                LineTyper = LineTypers.TwoLiner;
                break;
            case 3:
                LineTyper = LineTypers.ThreeLiner;
                break;
            case 4:
                LineTyper = LineTypers.FourLiner;
                break;
        }
    }
}
