using UnityEngine;

public class PuzzleFloatScr : MonoBehaviour
{
    public Vector3 BasePos;
    public float MinSpeed;
    public float MaxSpeed;
    /// <summary>
    /// Fraction of the remaining distance moved each frame while following a curve; it is re-rolled
    /// between MinSpeed and MaxSpeed when a cycle ends.
    /// </summary>
    float CurrSpeed;

    /// <summary>
    /// StartTime and MaxTime bound the current cycle in Time.time seconds, and Lerper is the 0 to 1
    /// progress through it that the curves are sampled at.
    /// </summary>
    float StartTime;
    float MaxTime;
    float TimeHolder;
    float Lerper;

    public Poosers PosMode;
    public Floaters CurrState;
    /// <summary>
    /// The state that actually drives movement. It catches up with CurrState only at a cycle start,
    /// so a curve is not dropped midway.
    /// </summary>
    Floaters PreState;

    public CurvesBuilder IdleCurve;
    public CurvesBuilder FastCurve;
    public CurvesBuilder FastCurveY;

    // Start is called before the first frame update
    void Start()
    {
        TimeHolderMakerM();
    }

    // Update is called once per frame
    void Update()
    {
        // The base is refreshed first, then any queued state is applied, then the object moves.
        PosModeHandlerM();

        PreStateMakerM();

        FloaterM();
    }

    void FloaterM()
    {
        float realTime = Time.time;
        // No movement happens on the frame a cycle ends. The next window starts where the last one
        // ended: with TimeHolder 2 and MaxTime 10, the new window ends between 11.6 and 12.4.
        if (realTime > MaxTime)
        {
            CurrSpeed = Random.Range(MinSpeed, MaxSpeed);

            switch (CurrState)
            {
                case Floaters.Idle:
                    IdleCurve.Offset = Random.Range(IdleCurve.MinOffset, IdleCurve.MaxOffset);
                    break;

                case Floaters.Agressive:
                    FastCurve.Offset = Random.Range(FastCurve.MinOffset, FastCurve.MaxOffset);
                    break;

                case Floaters.AgressiveY:
                    FastCurveY.Offset = Random.Range(FastCurveY.MinOffset, FastCurveY.MaxOffset);
                    break;

                // Glitched rolls nothing, and the movement switch has no case for it, so the
                // object holds still.
                case Floaters.Glitched:

                    break;
            }

            StartTime = MaxTime;
            MaxTime = StartTime + TimeHolder * Random.Range(0.8f, 1.2f);
        }
        else
        {
            // For a window from 10 to 12, time 11 gives 0.5.
            Lerper = Mathf.InverseLerp(StartTime, MaxTime, realTime);

            switch (PreState)
            {
                case Floaters.NoFloat:
                    PosMakerM();
                    break;

                case Floaters.Idle:
                    PosMakerM(IdleCurve);
                    break;

                case Floaters.Agressive:
                    PosMakerM(FastCurve);
                    break;

                case Floaters.AgressiveY:
                    PosMakerM(FastCurveY);
                    break;
            }
        }
    }

    void PosMakerM()
    {
        transform.position = Vector3.Lerp(transform.position, BasePos, MaxSpeed);
    }


    void PosMakerM(CurvesBuilder Curver)
    {
        // Each axis is BasePos plus the shared Offset, scaled by that axis's curve value at the
        // current progress.
        var Posser = new Vector3(BasePos.x + Curver.Offset * Curver.CurveX.Evaluate(Lerper),
    BasePos.y + Curver.Offset * Curver.CurveY.Evaluate(Lerper),
    BasePos.z + Curver.Offset * Curver.CurveZ.Evaluate(Lerper));
        transform.position = Vector3.Lerp(transform.position, Posser, CurrSpeed);
    }

    void PreStateMakerM()
    {
        // A queued state is taken only when progress is within 0.025 of zero, as it is right after
        // a rollover. The new cycle then starts now, with the new state's length.
        if (PreState != CurrState && Lerper >= -0.025f && Lerper <= 0.025f)
        {
            StartTime = Time.time;
            TimeHolderMakerM();
            MaxTime = StartTime + TimeHolder;
            PreState = CurrState;
        }
    }

    void TimeHolderMakerM()
    {

        // NoFloat has no case, so TimeHolder keeps its previous value.
        switch (CurrState)
        {
            case Floaters.Idle:
                TimeHolder = IdleCurve.CurveTime;
                break;

            case Floaters.Agressive:
                TimeHolder = FastCurve.CurveTime;
                break;

            case Floaters.AgressiveY:
                TimeHolder = FastCurveY.CurveTime;
                break;

            case Floaters.Glitched:
                TimeHolder = 1f;
                break;
        }
    }

    public void MakeStateM(Floaters ToMake)
    {
        // Only queues the state; movement switches at the next cycle start.
        CurrState = ToMake;
    }

    void PosModeHandlerM()
    {
        var PM = PosMode;

        switch (PM)
        {
            case Poosers.LocalPos:
                // The base follows the object itself each frame, so curve offsets apply around
                // wherever it currently is.
                BasePos = transform.position;
                break;

            case Poosers.OtherPos:

                break;
        }
    }

    public void InmeaditeMaker(Floaters ToMake)
    {
        // Setting both states switches curves on the next frame without waiting for a cycle start;
        // the current window's times stay as they are.
        CurrState = ToMake;
        PreState = ToMake;
        TimeHolderMakerM();
    }

    public enum Floaters
    {
        Idle,
        Agressive,
        AgressiveY,
        Glitched,
        NoFloat
    }

    public enum Poosers
    {
        LocalPos,
        OtherPos,
    }
}
