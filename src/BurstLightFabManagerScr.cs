/*
 * Follows the player with a flash whose FrontLight intensity ramps up, holds while the player
 * stays in the Bursting battle state, then ramps down before the object is recycled. Values[2] is
 * the current time, and Values[1] and Values[0] are the start and end of the active ramp window;
 * each state change rewrites that window. The LightWanerScr on FrontLight is enabled only while
 * Waning.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurstLightFabManagerScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public GameObject FrontLight;
    public enum Staters
    {
        Appearing,
        Waning,
        Fading,
    }
    public Staters CurrState;
    void OnEnable()
    {
        if (Explorer == null) {            
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        transform.position = PlayerS.transform.position;
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        // This sets the rise window; enabling at time 5 with Values[3] = 0.5 gives Values[1] = 5
        // and Values[0] = 5.5.
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.Appearing;
    }

    // Update is called once per frame
    void Update()
    {
        Values[2].ParamValue = Time.time;
        transform.position = PlayerS.transform.position;
        switch (CurrState) {
            case Staters.Appearing:
                AppearingM();
                break;
            case Staters.Waning:
                WanningM();
                break;
            case Staters.Fading:
                DisappearingM();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Hold on and fade out falsh.
    /// </summary>
    void DisappearingM() {
        if (Values[2].ParamValue > Values[0].ParamValue) {
            ObjectPool.Recycle<Transform>(transform);
        } else {
            LightLerpingM(FrontLight.GetComponent<Light>(), Values[5].ParamValue, 0);
        }
    }
    /// <summary>
    /// Hold on to state, then fade.
    /// </summary>
    void WanningM() {
        // Waning ends whenever the player is not fighting, or is fighting but not Bursting. The
        // fall window then lasts Values[4].
        if ((Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting) || Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            FrontLight.GetComponent<LightWanerScr>().enabled = false;
            CurrState = Staters.Fading;
        }
    }
    /// <summary>
    /// Hold on to state then lerp flash.
    /// </summary>
    void AppearingM() {
        if (Values[2].ParamValue > Values[0].ParamValue) {
            FrontLight.GetComponent<LightWanerScr>().enabled = true;
            CurrState = Staters.Waning;
        } else {
            LightLerpingM(FrontLight.GetComponent<Light>(), 0,  Values[5].ParamValue);
        }
    }
    /// <summary>
    /// lerp lerp lerp
    /// </summary>
    void LightLerpingM(Light ToMod, float From, float To) {
        // InverseLerp clamps to 0..1. At time 5.25 in a 5 to 5.5 window, intensity sits halfway
        // between From and To, and it stays at To once past the end.
        ToMod.intensity = UnityEngine.Mathf.Lerp(From, To, Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
    }
}
