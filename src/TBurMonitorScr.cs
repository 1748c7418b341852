/*
 * Drives a screen that grows into view, plays an animation chosen by PictureState, and shrinks
 * away again. At Start, a ShowCaser is switched on at once with a random showcase animation, while
 * a CutScene monitor is hidden at zero scale. MakeTurnOn, MakeForcedTurnOn and MakeTurnOff stamp
 * timings into Values and set a transition state that Update then plays out. SpriteItM keeps
 * requesting the picture's animation on every frame the monitor is not Off. In Values, slot 0 is
 * the end of the current timed step, slot 1 is its start and slot 2 is the time sampled this
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TBurMonitorScr : MonoBehaviour
{
    /// <summary>
    /// Needs at least ten entries. Slots 3 and 4 bound the delay between showcase swaps, 7 is the
    /// turn-on length, 8 is the fraction of it spent widening, and 9 is the turn-off length.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public enum Staters { Off, TurningOn, On, TurningOff};
    public Staters CurrState;

    public enum MonitorTypes { ShowCaser, CutScene };
    public MonitorTypes MonitorType;

    public enum PictureStates { IdleNpc, TalkingNpc, Showcasing, Calling, Blank};
    public PictureStates PictureState;

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    string[] IdleSprites;
    string[] TalkingSprites;
    public string BlankAnim;
    public string CallAnim;
    public string IdleAnim;
    public string TalkingAnim;
    public string[] ShowcaseAnims;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        switch (MonitorType)
        {
            case MonitorTypes.ShowCaser:
                // Picks an index through Trackingtong.RandomizerMethod and schedules the next swap
                // between Values[3] and Values[4] seconds ahead.
                Trackingtong.MakeAnimPlay(Minator, ShowcaseAnims[Trackingtong.RandomizerMethod(ShowcaseAnims.Length, 0, ShowcaseAnims.Length * 1000, 0)]);
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                PictureState = PictureStates.Showcasing;
                CurrState = Staters.On;
                break;

            case MonitorTypes.CutScene:
                PictureState = PictureStates.IdleNpc;
                CurrState = Staters.Off;
                transform.localScale = Vector3.zero;
                break;
        }
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.TurningOn:
                TurnOnM();
                break;
            case Staters.TurningOff:
                TurnOffM();
                break;
            case Staters.Off:
                break;
        }

        // Runs after the state step, so a monitor that has just reached Off stops requesting
        // animations in the same frame.
        SpriteItM();
    }

    public void MakeForcedTurnOn(PictureStates PicState)
    {
        // Unlike MakeTurnOn, this starts from any state, even mid turn-off, and snaps the scale to
        // zero first so the grow always begins from nothing.
        transform.localScale = Vector3.zero;
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
        PictureState = PicState;
        CurrState = Staters.TurningOn;
    }

    void TurnOffM()
    {
        float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
        // Shrinks all axes together from full size to zero over Values[9] seconds. InverseLerp
        // clamps, so Lerper stops at 1, which is when the state moves to Off.
        transform.localScale = Vector3.Lerp(new Vector3(1,1,1), Vector3.zero, Lerper);
        if(Lerper >= 1)
        {
            CurrState = Staters.Off;
        }
    }

    public void MakeTurnOff()
    {
        // Ignored unless the monitor is fully On, so a turn-off cannot cut into a grow in
        // progress.
        if (CurrState == Staters.On)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
            PictureState = PictureStates.IdleNpc;
            CurrState = Staters.TurningOff;
        }
    }

    public void MakeTurnOff(PictureStates PicState)
    {
        if (CurrState == Staters.On)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
            PictureState = PicState;
            CurrState = Staters.TurningOff;
        }
    }

    void SpriteItM()
    {
        if (CurrState != Staters.Off)
        {
            // Refreshes slot 2, which RandomSPriteM compares against the swap deadline in slot 0.
            Values[2].ParamValue = Time.time;
            switch (PictureState)
            {
                case PictureStates.IdleNpc:
                    Trackingtong.MakeAnimPlay(Minator, IdleAnim);
                    break;

                case PictureStates.TalkingNpc:
                    Trackingtong.MakeAnimPlay(Minator, TalkingAnim);
                    break;

                case PictureStates.Showcasing:
                    RandomSPriteM(ShowcaseAnims);
                    break;

                case PictureStates.Calling:
                    Trackingtong.MakeAnimPlay(Minator, CallAnim);
                    break;

                case PictureStates.Blank:
                    Trackingtong.MakeAnimPlay(Minator, BlankAnim);
                    break;
            }
        }
    }

    void RandomSPriteM(string[] Stringy)
    {
        // Once the deadline passes, plays a fresh random showcase animation and sets the next
        // deadline between Values[3] and Values[4] seconds ahead.
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackingtong.MakeAnimPlay(Minator, ShowcaseAnims[Trackingtong.RandomizerMethod(ShowcaseAnims.Length, 0, ShowcaseAnims.Length * 1000, 0)]);

            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }

    /// <summary>
    /// Draws an int in [Min, Max) and returns which of Possibilities equal bands, each Max /
    /// Possibilities wide, it falls into. Example: Possibilities 3 and Max 3000 give a width of
    /// 1000, so a draw of 2500 returns 2. Draws below 0 or in the remainder above width times
    /// Possibilities return the passed-in Returner. A Possibilities of 0 throws on the division.
    /// </summary>
    int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
    {
        int RandomNumba = Random.Range(Min, Max);
        int Splitter = Max / Possibilities;

        for (int i = 0; i < Possibilities; i++)
        {
            if (RandomNumba >= Splitter * i && RandomNumba < Splitter * (i + 1))
            {
                Returner = i;
                break;
            }
        }

        return Returner;
    }

    /// <summary>
    /// When the deadline in slot 0 passes, steps the sprite to the name after the current one in
    /// Stringy, wrapping from last to first. If the current sprite is not in the list, it stays
    /// put. The next step is always scheduled Timer seconds on.
    /// </summary>
    void NextSPriteM(float Timer, string[] Stringy)
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (Stringy.Length != 0)
            {
                for (int i = 0; i < Stringy.Length; i++)
                {
                    if (Spritter.CurrentSprite.name == Stringy[i])
                    {
                        if (i >= Stringy.Length - 1)
                        {
                            Spritter.SetSprite(Stringy[0]);
                            break;
                        }
                        else
                        {
                            Spritter.SetSprite(Stringy[i + 1]);
                            break;
                        }
                    }
                }
            }

            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Timer;
        }
    }

    void TurnOnM()
    {
        // Two phases share the Values[7] window: x and z grow over its first Values[8] fraction,
        // then y grows over the rest. Example: a start of 10, Values[7] of 1 and Values[8] of 0.4
        // grow width and depth from 10 to 10.4 and height from 10.4 to 11. The state then becomes
        // On.
        float LerpColor = Mathf.InverseLerp(Values[1].ParamValue, Values[1].ParamValue + Values[7].ParamValue * Values[8].ParamValue, Time.time);
        float LerpSize = Mathf.InverseLerp(Values[1].ParamValue + Values[7].ParamValue * Values[8].ParamValue, Values[0].ParamValue, Time.time);

        Vector3 Vect = new Vector3(Mathf.Lerp(0, 1, LerpColor), Mathf.Lerp(0, 1, LerpSize), Mathf.Lerp(0, 1, LerpColor));

        transform.localScale = Vect;
        
        if(LerpSize >= 1)
        {
            CurrState = Staters.On;
        }
    }

    public void MakeTurnOn()
    {
        // Only works from Off, and always opens on the idle picture.
        if (CurrState == Staters.Off)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
            PictureState = PictureStates.IdleNpc;
            CurrState = Staters.TurningOn;
        }
    }
}
