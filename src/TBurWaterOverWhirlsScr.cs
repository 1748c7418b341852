/*
 * Cycles the whirlpool anchors during the fight: one randomly chosen anchor is switched on for a
 * while, then all are switched off for a pause, and the cycle repeats. The script stays Inactive
 * until the fight manager reaches Swinming and drops back when it reaches ThirdTalk. While an
 * anchor is on, the water manager's level and state, the ElecRays objects and the fight's damage
 * level can cut its time short. In Values, slot 0 holds the next deadline, slot 1 the step's start
 * and slot 2 this frame's time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TBurWaterOverWhirlsScr : MonoBehaviour
{
    /// <summary>
    /// Slots 3 and 4 bound how long an anchor stays on, and slots 5 and 6 bound the pause, so at
    /// least seven entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public TBurFightManager FightScr;
    public FactoryWorldWaterManager WaterManager;

    public enum Staters { Inactive, Active };
    public Staters CurrState;

    public enum FadeStaters { Faded, OnActive};
    public FadeStaters FadeState;

    public TBurWaterWhirlsAnchorScr[] WhirlsScrs;
    public GameObject[] ElecRays;

    public int CurrWhirl;

    private void Start()
    {
        MakeAlWhirlsM(TBurWaterWhirlsAnchorScr.Staters.Inactive);
        FadeState = FadeStaters.Faded;
        CurrState = Staters.Inactive;
    }

    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                InactiveM();
                break;

            case Staters.Active:
                ActiveM();
                break;
        }
    }
    
    void ActiveM()
    {
        if(FightScr.CurrState == TBurFightManager.Staters.ThirdTalk)
        {
            // Only this script's state changes here; the anchors keep whatever state they had when
            // ThirdTalk began.
            CurrState = Staters.Inactive;
        }
        else
        {
            Values[2].ParamValue = Time.time;
            switch (FadeState)
            {
                case FadeStaters.Faded:
                    if (Values[2].ParamValue > Values[0].ParamValue)
                    {
                        // Int Random.Range excludes the top, so any index from 0 to Length - 1 can
                        // come up, including the previous one.
                        CurrWhirl = UnityEngine.Random.Range(0, WhirlsScrs.Length);

                        Values[1].ParamValue = Values[2].ParamValue;
                        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                        MakeAllWhirlsButM(TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
                        FadeState = FadeStaters.OnActive;
                    }
                    break;

                case FadeStaters.OnActive:
                    if (Values[2].ParamValue > Values[0].ParamValue)
                    {
                        // The on-time has run out, so everything is switched off and the next pick
                        // is scheduled after a pause of Values[5] to Values[6] seconds.
                        MakeAlWhirlsM(TBurWaterWhirlsAnchorScr.Staters.Inactive);
                        Values[1].ParamValue = Values[2].ParamValue;
                        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                        FadeState = FadeStaters.Faded;
                    }
                    else
                    {
                        if (WaterManager != null)
                        {
                            // To stay on, all of these must hold: fluid level at least 3, fluid
                            // Idling, no ElecRays object active, and a damage level other than
                            // StartingDamage and FirstPhase2. Meanwhile, the chosen anchor is
                            // re-sent MakeActiveM every frame.
                            if (WaterManager.CurrFluidLevel >= 3 && WaterManager.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle && !CheckElecRaysM() && FightScr.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase1 && FightScr.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase2)
                            {
                                MakeAllWhirlsButM(TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
                            }
                            else
                            {
                                // Any failed condition ends the on-time early and starts the same
                                // pause as a timeout.
                                MakeAlWhirlsM(TBurWaterWhirlsAnchorScr.Staters.Inactive);
                                Values[1].ParamValue = Values[2].ParamValue;
                                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                                FadeState = FadeStaters.Faded;
                            }
                        }
                        else
                        {
                            // Without a water manager, the chosen anchor stays on for its full
                            // time with no checks.
                            MakeAllWhirlsButM(TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any non-null entry is active in the hierarchy; null entries and an
    /// empty array count as none active.
    /// </summary>
    bool CheckElecRaysM()
    {
        bool Returner = false;
        if(ElecRays.Length != 0)
        {
            for(int i = 0; i < ElecRays.Length; i++)
            {
                if(ElecRays[i] != null && ElecRays[i].activeInHierarchy)
                {
                    Returner = true;
                    break;
                }
            }
        }

        return Returner;
    }

    void InactiveM()
    {
        if(FightScr.CurrState == TBurFightManager.Staters.Swinming)
        {
            CurrState = Staters.Active;
        }
    }

    /// <summary>
    /// Every anchor except index Numberer gets ToMake: Active and FadingIn map to MakeActiveM, and
    /// Inactive and FadingOut map to MakeInactiveM. Index Numberer is sent MakeActiveM whatever
    /// ToMake2 is. An index outside the array leaves every anchor on ToMake, and null entries are
    /// skipped.
    /// </summary>
    void MakeAllWhirlsButM(TBurWaterWhirlsAnchorScr.Staters ToMake, int Numberer, TBurWaterWhirlsAnchorScr.Staters ToMake2)
    {
        if(WhirlsScrs.Length != 0)
        {
            for(int i = 0; i < WhirlsScrs.Length; i++)
            {
                if (WhirlsScrs[i] != null)
                {
                    if(i != Numberer)
                    {
                        switch (ToMake)
                        {
                            case TBurWaterWhirlsAnchorScr.Staters.Active:
                                WhirlsScrs[i].MakeActiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
                                WhirlsScrs[i].MakeActiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.Inactive:
                                WhirlsScrs[i].MakeInactiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
                                WhirlsScrs[i].MakeInactiveM();
                                break;
                        }
                    }
                    else
                    {
                        switch (ToMake2)
                        {
                            case TBurWaterWhirlsAnchorScr.Staters.Active:
                                WhirlsScrs[i].MakeActiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
                                WhirlsScrs[i].MakeActiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.Inactive:
                                WhirlsScrs[i].MakeActiveM();
                                break;

                            case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
                                WhirlsScrs[i].MakeActiveM();
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends the same request to every non-null anchor, using the same mapping of the four states
    /// onto MakeActiveM and MakeInactiveM.
    /// </summary>
    void MakeAlWhirlsM(TBurWaterWhirlsAnchorScr.Staters ToMake)
    {
        if (WhirlsScrs.Length != 0)
        {
            for (int i = 0; i < WhirlsScrs.Length; i++)
            {
                if (WhirlsScrs[i] != null)
                {
                    switch (ToMake)
                    {
                        case TBurWaterWhirlsAnchorScr.Staters.Active:
                            WhirlsScrs[i].MakeActiveM();
                            break;

                        case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
                            WhirlsScrs[i].MakeActiveM();
                            break;

                        case TBurWaterWhirlsAnchorScr.Staters.Inactive:
                            WhirlsScrs[i].MakeInactiveM();
                            break;

                        case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
                            WhirlsScrs[i].MakeInactiveM();
                            break;
                    }
                }
            }
        }
    }
}
