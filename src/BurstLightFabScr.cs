/*
 * Places a pooled light behind the player, drives its intensity from the clips the player's
 * animator plays, and scales an AudioSource's volume to match. StartHold waits for either of two
 * clips. Waning eases intensity toward Values[10], which adds a curve-shaped swell over each
 * clip-length window while UnAnim is set. Fading lowers intensity and recycles the object unless a
 * watched clip starts again. WoomVolumerM runs after the state handler each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurstLightFabScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private tk2dSpriteAnimator Minator;
    public bool UnAnim;
    public AnimationCurve WaneCurve;
    public enum Staters
    {
        StartHold,
        Waning,
        Fading
    }
    public Staters CurrState;

    void OnEnable()
    {
        if (Explorer == null) {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();

            // Peak volume is a tenth of the stored SFXVolume preference, read once on first
            // enable.
            Values[11].ParamValue = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        UnAnim = false;
        // Intensity starts at 0 on each enable, so the lerps ramp up from dark and the volume
        // starts silent.
        GetComponent<Light>().intensity = 0;
        transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[3].ParamValue);
        if (GetComponent<AudioSource>().clip != null) {
            GetComponent<AudioSource>().Play();
        }
        CurrState = Staters.StartHold;
    }
    
    void Update()
    {
        switch (CurrState) {
            case Staters.StartHold:
                StartHoldM();
                break;
            case Staters.Waning:
                WaningM();
                break;
            case Staters.Fading:
                FadingM();
                break;
            default:
                break;
        }
        WoomVolumerM();
    }
    void WoomVolumerM() {
        // Volume follows intensity over the range 0 to Values[4] + Values[5]. With 1 and 2 and an
        // intensity of 1.5, volume is half of Values[11].
        float AudioLerper = Mathf.InverseLerp(0, Values[4].ParamValue + Values[5].ParamValue, GetComponent<Light>().intensity);
        GetComponent<AudioSource>().volume = Mathf.Lerp(0, Values[11].ParamValue, AudioLerper);
    }
    /// <summary>
    /// Checks if its still playing animation then disables if it is, recycles if it isnt given enough time.
    /// </summary>
    void FadingM() {
        // Intensity shrinks by the fraction Values[8] per frame, and the object is recycled once
        // it is within Values[9] of zero.
        GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, 0, Values[8].ParamValue);
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text)) {
            UnAnim = false;
            CurrState = Staters.Waning;
        } else {
            if (GetComponent<Light>().intensity <= 0 + Values[9].ParamValue) {
                ObjectPool.Recycle<Transform>(transform);
            }
        }
    }
    void WaningM() {
        Values[2].ParamValue = Time.time;
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text)) {
            if (UnAnim) {
                // When a clip-length window ends, a new one starts now, so the swell repeats for
                // as long as either clip plays.
                if (Values[2].ParamValue > Values[0].ParamValue) {
                    Values[2].ParamValue = Time.time;
                    Values[1].ParamValue = Values[2].ParamValue;
                    Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
                } else {
                    // The swell is Values[5] scaled by WaneCurve at the window's progress, added
                    // to the base Values[4].
                    Values[6].ParamValue = Values[5].ParamValue * WaneCurve.Evaluate( Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
                    Values[10].ParamValue = Values[4].ParamValue + Values[6].ParamValue;
                }
            } else {
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
            }
        } else {
            if(Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text)) {
                if (UnAnim) {
                    // On the other two clips, the target drops back to the base Values[4]. UnAnim
                    // is cleared and is set again only by StartHoldM, so the swell stays off until
                    // the next enable.
                    Values[10].ParamValue = Values[4].ParamValue;
                    UnAnim = false;
                }
            } else {
                CurrState = Staters.Fading;
            }
        }
        // Every frame in Waning, whichever branch ran, intensity eases toward Values[10] by the
        // fraction Values[7].
        GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, Values[10].ParamValue, Values[7].ParamValue);
    }
    /// <summary>
    /// Checks if its playing, if it is then start playing waving logic.
    /// </summary>
    void StartHoldM() {
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text)) {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
            UnAnim = true;
            CurrState = Staters.Waning;
        }
    }
}
