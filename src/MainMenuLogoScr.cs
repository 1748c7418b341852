/*
 * Plays a logo sprite's entrance and its moves between a start-screen spot and a menu spot.
 * StartMeM records the current time and switches to Appearing, where the logo bounces over LogoPos
 * for a set duration and then rests in StartPressHolding. Each frame, Update first sets the
 * sprite's alpha to 0 in Faded and 1 otherwise, then runs the step for the current state. Entering
 * TrasitioningToMenu, TrasitioningToLogo or Faded is left to whoever sets the public CurrState.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuLogoScr : MonoBehaviour
{
    /// <summary>
    /// Must hold at least seven entries, since they are read by index; entries 0 to 2 are
    /// overwritten at runtime by StartMeM and AppearingM.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>(); //0 = reachTime |1 = logoAnimStime |2 = logoAnimTime |3 = logoAnimDuration |4 = bounciness |5 = Precision of movements |6 = Smoothness of movements 
    tk2dSprite Spritter;
    public Vector3 LogoPos;
    public Vector3 MenuPos;
    public Vector3 LogoSizer;
    public Vector3 MenuSizer;
    public AnimationCurve BounceCurve;

    public Staters CurrState;

    public enum Staters
    {
        Inactive,
        Appearing, //Initial sequece
        StartPressHolding, //Logo waits for ready press
        TrasitioningToMenu, //Moving to Play position
        MenuHolding, //The menu has appeared
        TrasitioningToLogo, //Returning to startscreen
        Faded

    }
    void Start()
    {
        Spritter = this.GetComponent<tk2dSprite>();
        // Starting at logo size and Inactive keeps the logo still until StartMeM is called.
        this.transform.localScale = LogoSizer;
        CurrState = Staters.Inactive;
    }
    void Update()
    {
        FadeDetectM();
        switch (CurrState)
        {
            case Staters.Appearing:
                AppearingM();

                break;
            case Staters.TrasitioningToMenu:
                if (MovingToM(MenuPos))
                {
                    CurrState = Staters.MenuHolding;
                }
                else
                {
                    float Distance = Vector3.Distance(MenuPos, LogoPos);
                    // InverseLerp clamps to 0..1, so with LogoPos 10 units from MenuPos, a logo 4
                    // units from MenuPos gets 0.4 and a scale 40% of the way from MenuSizer to
                    // LogoSizer.
                    float LogPros = Mathf.InverseLerp(0, Distance, Vector3.Distance(MenuPos, this.transform.position));
                    this.transform.localScale = Vector3.Lerp(MenuSizer, LogoSizer, LogPros);
                }
                break;
            case Staters.TrasitioningToLogo:
                if (MovingToM(LogoPos))
                {
                    CurrState = Staters.StartPressHolding;
                }
                else
                {
                    float Distance = Vector3.Distance(MenuPos, LogoPos);
                    float LogPros = Mathf.InverseLerp(0, Distance, Vector3.Distance(MenuPos, this.transform.position));
                    this.transform.localScale = Vector3.Lerp(MenuSizer, LogoSizer, LogPros);
                }
                break;


        }
    }
    void FadeDetectM()
    {
        Color SpriterCOlorTemp = Spritter.color;
        if (CurrState == Staters.Faded)
        {
            Spritter.color = new Color(SpriterCOlorTemp.r, SpriterCOlorTemp.g, SpriterCOlorTemp.b, 0);
        }
        else
        {
            Spritter.color = new Color(SpriterCOlorTemp.r, SpriterCOlorTemp.g, SpriterCOlorTemp.b, 1);
        }
    }
    private bool MovingToM(Vector3 ToPos)
    {
        bool HasArrived = false;
        Vector3 CurrPos = this.transform.position;
        // Only x and y are tested against the tolerance in Values[5]; the snap below also sets z.
        if (CurrPos.x >= ToPos.x - Values[5].ParamValue && CurrPos.x <= ToPos.x + Values[5].ParamValue && CurrPos.y >= ToPos.y - Values[5].ParamValue && CurrPos.y <= ToPos.y + Values[5].ParamValue)
        {
            this.transform.position = ToPos;
            HasArrived = true;
        }
        else
        {
            // Each frame covers the fraction Values[6] of the remaining gap, so the motion eases
            // out and relies on the tolerance to finish.
            CurrPos = Vector3.Lerp(CurrPos, ToPos, Values[6].ParamValue);
            this.transform.position = CurrPos;
        }
        return HasArrived;
    }
    void AppearingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            this.transform.position = LogoPos;
            CurrState = Staters.StartPressHolding;
        }
        else
        {
            // With a start of 5, a duration of 2 and a time of 6, CurveInput is 0.5, and the logo
            // sits Values[4] times BounceCurve(0.5) above LogoPos.
            float CurveInput = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            this.transform.position = LogoPos + Vector3.up * (Values[4].ParamValue * BounceCurve.Evaluate(CurveInput));
        }

    }
    public void StartMeM()
    {
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        // The reach time is the start time plus the duration from Values[3].
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

        CurrState = Staters.Appearing;
    }
}
