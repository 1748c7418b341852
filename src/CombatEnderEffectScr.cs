/*
 * Plays the end-of-battle banner: a randomly chosen word split into upper and lower halves that
 * slide together toward the centre rect. The halves hold while any multi-frame word animates once,
 * then slide apart, and the component switches itself off. OnEnable picks the word, places both
 * halves and starts the slide-in timing. Update advances the state, and OnGUI draws both halves
 * every GUI event through an adjusted screen matrix.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values slots as used here: [0] phase end, [1] phase start, [2] current time, [3] slide-in
/// length, [4] base step, [5] extra step scale, [6] current extra step, [7] frame interval, [8]
/// next frame time, [9] resting half-gap, [10] starting offset, [11] hold length, [12] slide-out
/// length.
/// </summary>
public class CombatEnderEffectScr : MonoBehaviour {

    //LISTS:
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    //COLORS:
    Color GuiColor = Color.white;

    //LISTS:
    public List<Textures2DListBuilder> WordsArray = new List<Textures2DListBuilder>();

    //TOOLS:
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //INTS:
    public int GuiDepther;
    private int SelectedWord;
    private int CurrTexture;

    //MATRIX:
    private Matrix4x4 Matrixt;

    //RECTS:
    public Rect LettersCenterRect;
    public Rect TopHalfLettersRect;
    public Rect LowerHalfLettersRect;

    //ENUMS:
    public enum Staters
    {
        Starting,
        SlidingIn,
        Holding,
        SlidingOut,
        Done,
    }

    //OTHERS:
    public Staters CurrState;
    private bool Doner;

    // Use this for initialization
    void OnEnable()
    {
        Doner = false;
        CurrState = Staters.Starting;
        SelectedWord = Trackingtong.RandomizerMethod(WordsArray.Count, 0, WordsArray.Count * 1000, 0);
        CurrTexture = 0;
        // Both halves take the chosen word's size and start Values[10] above and below the centre
        // y; SlidingOutM ends when the upper half returns to that offset.
        TopHalfLettersRect = new Rect(LettersCenterRect.x, LettersCenterRect.y - Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
        LowerHalfLettersRect = new Rect(LettersCenterRect.x, LettersCenterRect.y + Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.SlidingIn;
    }

    // Update is called once per frame
    void Update()
    {
        Values[2].ParamValue = Time.time;
        switch (CurrState)
        {
            // Starting and Done fall here and do nothing.
            default:
                return;
            case Staters.SlidingIn:
                SlidingInM();
                return;
            case Staters.Holding:
                CheckIfAnimatedTextM();
                HoldingM();
                return; 
            case Staters.SlidingOut:
                SlidingOutM();
                return;                
        }
    }

    void OnGUI()
    {
        GUI.color = GuiColor;
        GUI.depth = GuiDepther;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
        GUI.DrawTexture(TopHalfLettersRect, WordsArray[SelectedWord].UpperTextures[CurrTexture]);
        GUI.DrawTexture(LowerHalfLettersRect, WordsArray[SelectedWord].LowerTextures[CurrTexture]);
    }

    void SlidingOutM()
    {
        if (Values[2].ParamValue <= Values[0].ParamValue)
        {
            // Progress runs 0 to 1 here, so the extra step grows toward 1.2 times Values[5] and
            // the halves speed up as they part. After the end time the last extra step is kept.
            float a = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            Values[6].ParamValue = (Values[5].ParamValue * 1.2f) * a;
        }
        RectYAdderM(ref TopHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));
        RectYAdderM(ref LowerHalfLettersRect, (Values[4].ParamValue + Values[6].ParamValue));
        if (TopHalfLettersRect.y <= LettersCenterRect.y - Values[10].ParamValue)
        {
            Trackingtong.MakeMusicReduxM(false);
            CurrState = Staters.Done;
            this.enabled = false;
        }
    }

    void HoldingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[12].ParamValue;
            CurrState = Staters.SlidingOut;
        }
    }

    void SlidingInM()
    {
        if (Values[2].ParamValue <= Values[0].ParamValue)
        {
            // The endpoints are swapped, so a runs from 1 down to 0. With Values[5] = 10 the extra
            // step is 10 at the start, 5 halfway and 0 at the end, slowing the halves as they
            // meet.
            float a = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Values[2].ParamValue);
            Values[6].ParamValue = (Values[5].ParamValue) * a;
        }
        RectYAdderM(ref TopHalfLettersRect, (Values[4].ParamValue + Values[6].ParamValue));
        RectYAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));
        if (TopHalfLettersRect.y >= LettersCenterRect.y - Values[9].ParamValue)
        {
            // Snapping to the resting offset removes any overshoot from the last per-frame step.
            RectYMakerM(ref TopHalfLettersRect, LettersCenterRect.y - Values[9].ParamValue);
            RectYMakerM(ref LowerHalfLettersRect, LettersCenterRect.y + Values[9].ParamValue);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[11].ParamValue;
            Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
            CurrState = Staters.Holding;
        }
    }

    void RectYMakerM(ref Rect ToMdRect, float Adder)
    {
        ToMdRect = new Rect(ToMdRect.x, Adder, ToMdRect.width, ToMdRect.height);
    }

    void RectYAdderM(ref Rect ToMdRect, float Adder)
    {
        ToMdRect = new Rect(ToMdRect.x, ToMdRect.y + Adder, ToMdRect.width, ToMdRect.height);
    }

    void CheckIfAnimatedTextM()
    {
        // Runs only for words with more than one frame, and only until one cycle ends. With three
        // frames the index goes 0, 1, 2 and back to 0, then stops. The lower textures are read
        // with the same index.
        if (WordsArray[SelectedWord].UpperTextures.Length > 1 && Doner == false)
        {
            if (Values[2].ParamValue > Values[8].ParamValue)
            {
                if (CurrTexture >= WordsArray[SelectedWord].UpperTextures.Length - 1)
                {
                    CurrTexture = 0;
                    Doner = true;
                }
                else
                {
                    CurrTexture++;
                }
                Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
            }
            return;
        }
    }







}
