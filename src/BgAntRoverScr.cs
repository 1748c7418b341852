/*
 * Drives a background creature's animations through tk2dSpriteAnimator with a small timer state
 * machine. Values is a shared slot table: index 2 holds the current time, 0 the time of the next
 * animation change and 1 the time of the last one. The pairs 3–4, 5–6 and 7–8 give the random wait
 * ranges for the non-specific idle, specific idle and special states. Idle states play Anims 0 or
 * 1 and special states play Anims 2 or 3. The public Make methods let other code switch the state
 * and restart the timer. Values needs at least nine entries and Anims at least four.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgAntRoverScr : MonoBehaviour
{

    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public GameObject LookAtObjt;

    tk2dSprite Spritter;

    tk2dSpriteAnimator Minator;

    public Staters CurrState;

    public enum Staters
    {
        NonSpecificIdle, SpecificIdle, NonSpecificSpecialAnim, SpecificSpecialAnim, None
    }

    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        CurrState = Staters.NonSpecificIdle;
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // The current time is written before dispatch, so every state compares against this
        // frame's time.
        Values[2].ParamValue = Time.time;

        switch (CurrState)
        {
            case Staters.NonSpecificIdle:
                NonSpecificIdleM();
                break;
            case Staters.SpecificIdle:
                SpecificIdleM();
                break;
            case Staters.NonSpecificSpecialAnim:
                NonSpecificSpecialM();
                break;
            case Staters.SpecificSpecialAnim:
                SpecificSpecialM();
                break;
            case Staters.None:
                break;
        }    
    }

    void NonSpecificSpecialM()
    {
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // An integer range of 0 to 19999 with a cut at 10000 gives an even choice between the
            // two animations.
            if (Random.Range(0, 20000) < 10000)
            {
                Minator.Play(Anims[2].Text);
            }
            else
            {
                Minator.Play(Anims[3].Text);
            }

            Values[1].ParamValue = Values[2].ParamValue;
            // Schedules the next change; with 7–8 set to 2 and 5 and a change at t=10, the next
            // one falls between t=12 and t=15.
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        }
    }

    void SpecificSpecialM()
    {

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            float TargetPosX = LookAtObjt.transform.position.x;
            float CurrPosX = transform.position.x;


            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        }

    }

    /// <summary>
    /// Starts a fresh wait drawn from the 5–6 range before the first facing-based idle plays.
    /// </summary>
    public void MakeSpecificIdleM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        CurrState = Staters.SpecificIdle;
    }

    void SpecificIdleM()
    {
        
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // Picks the idle by side: Anims[0] when LookAtObjt is at or to the left of the
            // creature's x, otherwise Anims[1].
            if (LookAtObjt.transform.position.x <= transform.position.x)
            {
                 
                Minator.Play(Anims[0].Text);

            }
            else
            {
                Minator.Play(Anims[1].Text);
            }

            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        }
    }

    public void MakeSpecificSpecialM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        // The special state's first check comes only 0.1 seconds after the switch.
        Values[0].ParamValue = Values[1].ParamValue + 0.1f;
        CurrState = Staters.SpecificSpecialAnim;
    }

    void NonSpecificIdleM()
    {
        Values[2].ParamValue = Time.time;

        // The first change happens as soon as the time passes whatever Values[0] holds at start.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (Random.Range(0, 20000) < 10000)
            {
                Minator.Play(Anims[0].Text);
            }
            else
            {
                Minator.Play(Anims[1].Text);
            }

            Values[1].ParamValue = Values[2].ParamValue;
            // The non-specific idle draws its wait from the 3–4 range.
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }
}
