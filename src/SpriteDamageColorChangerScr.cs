/*
 * Flickers a sprite through random colors a random number of times and then restores its original
 * color. MakeChangeM starts a run only from Idle. Each Changing frame either eases the color
 * toward the current target or, once the interval deadline passes, picks a new target and counts
 * one change. Values is read by position and needs at least ten entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteDamageColorChangerScr : MonoBehaviour
{
    public tk2dSprite Spritter;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<Color> ChangeColors = new List<Color>();

    public Color BaseColor, CurrColor, TargetColor;
    //interval awaiter, current time for interval Holder, current time figured each update, 
    //min changes, max changes, changes holder, min colorchange interval, max color change interval

    public enum Staters
    {
        Idle,
        Changing
    };
    public Staters CurrState;
    // Use this for initialization
    void Start()
    {
        // Captured once here; every run ends by restoring it.
        BaseColor = Spritter.color;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                {
                    break;
                }
            case Staters.Changing:
                {
                    ChangerM();
                    break;
                }
        }
    }

    public void MakeChangeM()
    {
        if (CurrState == Staters.Idle)
        {
            CurrColor = BaseColor;
            // The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
            // can be picked; an empty list throws.
            TargetColor = ChangeColors[Random.Range(0, ChangeColors.Count)];
            Values[5].ParamValue = 0;
            // The change limit is a float, so it can fall between whole numbers: with a limit of
            // 3.4, the counter ends the run on its fourth expiry, after three further targets
            // beyond this first one.
            Values[6].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // Index 0 holds the deadline: the start time plus a random interval between entries 7
            // and 8.
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            CurrState = Staters.Changing;
        }
    }
    void ChangerM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrColor = Spritter.color;
            TargetColor = ChangeColors[Random.Range(0, ChangeColors.Count)];
            Values[5].ParamValue++;
            // A new target has already been picked before this check; when the limit is passed it
            // is dropped and BaseColor is restored.
            if (Values[5].ParamValue <= Values[6].ParamValue)
            {
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            }
            else
            {
                MakeSpritterColorM(BaseColor);
                CurrState = Staters.Idle;
            }
        }
        else if(Spritter.color != TargetColor)
        {
            // CurrColor is refreshed every frame, so each frame covers a fixed share of the
            // remaining gap: a speed of 10 at 60 fps closes about 17% per frame. The color
            // approaches the target and may never equal it exactly before the next deadline.
            MakeSpritterColorM(Color.Lerp(CurrColor, TargetColor, Values[9].ParamValue * Time.deltaTime));
            CurrColor = Spritter.color;
        }
    }
    void MakeSpritterColorM(Color ToMake)
    {
        Spritter.color = new Color(ToMake.r, ToMake.g, ToMake.b, ToMake.a);
    }


}
//0-max,1-before,2-current,3-minbtm,4-maxbtm,5-changes,6-changeslimit,7-minchange,8-maxchange,9-lerpspeed
