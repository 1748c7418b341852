/*
 * Pops a sprite in and out each time it is enabled. It scales from StartSize to MaxSize, holds,
 * then shrinks toward a randomly chosen end shape and deactivates itself. LerperM turns the
 * current phase into a 0 to 1 fraction every frame. The state methods then apply that fraction, or
 * start the next phase by moving the deadline forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverheadspriteDisabler : MonoBehaviour
{
    /// <summary>
    /// Needs eight entries, indexed as listed below. Entries 4 and 5 bound both the grow and the
    /// shrink durations, and 6 and 7 bound the hold.
    /// </summary>
    public List<FloatsBuilder> Values = new();
    //0: LastTime
    //1: PreviousTime
    //2: CurrentTime
    //3: Lerp
    //4: MinShrinkTimer
    //5: MaxShrinkTimer
    //6: MinHoldTimer
    //7: MaxHoldTimer
    public float Timer;
    public Vector3 StartSize;
    public Vector3 MaxSize;
    Vector3 FinalSizer;
    public Staters CurrState;

    public enum Staters
    {
        Growing,
        Holding,
        Shrinking
    }

    IEnumerator DispTimer()
    {
        yield return new WaitForSeconds(Timer);
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        transform.localScale = StartSize;

        // Random.Range with ints excludes 15000. Values 0 to 5000 flatten y to zero, 5001 to 10000
        // flatten x to zero, and the rest shrink to a point, so each outcome is about a third.
        int Holdrer = Random.Range(0, 15000);

        if (Holdrer <= 5000)
            FinalSizer = new Vector3(MaxSize.x, 0, MaxSize.z);
        else if (Holdrer <= 10000 && Holdrer > 5000)
            FinalSizer = new Vector3(0, MaxSize.y, MaxSize.z);
        else
            FinalSizer = new Vector3(0, 0, 0);

        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        // The first phase runs from now to now plus a random grow time, which sets the window
        // LerperM maps onto 0 to 1.
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        CurrState = Staters.Growing;
    }

    void Update()
    {
        // Runs before the state methods, so they compare and interpolate with this frame's time
        // and fraction.
        LerperM();

        switch (CurrState)
        {
            case Staters.Growing:
                {
                    GrowingM();
                }
                break;
            case Staters.Holding:
                {
                    HoldingM();
                }
                break;
            case Staters.Shrinking:
                {
                    ShrinkingM();
                }
                break;
        }
    }

    void ShrinkingM()
    {
        // The end of the shrink window deactivates the object, so the next enable starts the whole
        // cycle again.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            gameObject.SetActive(false);
        }
        else
        {
            transform.localScale = Vector3.Lerp(MaxSize, FinalSizer, Values[3].ParamValue);
        }
    }

    void HoldingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // The shrink duration reuses the grow range from entries 4 and 5.
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            CurrState = Staters.Shrinking;
        }
    }

    void GrowingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            CurrState = Staters.Holding;
        }
        else
        {
            transform.localScale = Vector3.Lerp(StartSize, MaxSize, Values[3].ParamValue);
        }
    }

    void LerperM()
    {
        Values[2].ParamValue = Time.time;
        // InverseLerp clamps to 0 to 1. For example, a start of 10, an end of 12 and a time of 11
        // give 0.5. Equal start and end times give 0.
        Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
    }
}
