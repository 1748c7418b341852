/*
 * Spins a group of water jets around the z axis and tracks whether they have fully appeared or
 * vanished. MakeActiveM and MakeInactiveM forward the request to every jet and enter a fading
 * state. Update rotates the anchor in every state but Inactive, settling into Active or Inactive
 * once all jets report Full or Faded.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TBurWaterWhirlsAnchorScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters { Inactive, FadingIn, Active, FadingOut};
    public Staters CurrState;

    public WaterJetScr[] Jets;

    GameObject[] JetObjts;

    private void Start()
    {
        if(Jets.Length != 0)
        {
            JetObjts = new GameObject[Jets.Length];
            for(int i = 0; i < Jets.Length; i++)
            {
                if(Jets[i] != null)
                {
                    JetObjts[i] = Jets[i].gameObject;
                }
            }
        }
    }

    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch(CurrState)
        {
            case Staters.FadingIn:
                RottMeM();
                if(CheckJettersFor(WaterJetScr.FadeStaters.Full))
                {
                    CurrState = Staters.Active;
                }
                break;

            case Staters.Active:
                RottMeM();
                break;

            case Staters.FadingOut:
                RottMeM();
                if(CheckJettersFor(WaterJetScr.FadeStaters.Faded))
                {
                    CurrState = Staters.Inactive;
                }
                break;
        }
    }

    /// <summary>
    /// Two independent timers drive the spin. When slot 0's deadline passes, slot 10 becomes +1 or
    /// -1 and the next flip is due Values[3] to Values[4] seconds later. When slot 1's deadline
    /// passes, slot 7 takes a new speed between Values[8] and Values[9] and the next change is due
    /// Values[5] to Values[6] seconds later. Example: a speed of 90 with sign -1 turns the anchor
    /// -90 degrees per second about its own z axis.
    /// </summary>
    void RottMeM()
    {
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            // Draws of 0 to 5000 out of 10000 give +1, so that direction wins marginally more than
            // half the time.
            if(UnityEngine.Random.Range(0,10000) <= 5000)
            {
                Values[10].ParamValue = 1;
            }
            else
            {
                Values[10].ParamValue = -1;
            }
            Values[0].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }

        if(Values[2].ParamValue > Values[1].ParamValue)
        {
            Values[7].ParamValue = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);

            Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        }

        transform.Rotate(Vector3.forward * Values[7].ParamValue * Values[10].ParamValue * Time.deltaTime);
    }

    bool CheckJettersFor(WaterJetScr.FadeStaters ToCheck)
    {
        // Checks every jet with no early exit. An empty Jets array counts as a match, so such an
        // anchor finishes fading at once.
        bool Returner = true;
        if (Jets.Length != 0)
        {
            for (int i = 0; i < Jets.Length; i++)
            {
                if(Jets[i] != null && Jets[i].FadeState != ToCheck)
                {
                    Returner = false;
                }
            }
        }

        return Returner;
    }

    public void MakeInactiveM()
    {
        if(Jets.Length != 0)
        {
            for(int i = 0; i < Jets.Length; i++)
            {
                if(Jets[i] != null)
                {
                    Jets[i].MakeInactive();
                }
            }
        }
        CurrState = Staters.FadingOut;
    }

    public void MakeActiveM()
    {
        if (Jets.Length != 0)
        {
            for (int i = 0; i < Jets.Length; i++)
            {
                if (Jets[i] != null)
                {
                    Jets[i].MakeActive();
                }
            }
        }
        CurrState = Staters.FadingIn;
    }
}
