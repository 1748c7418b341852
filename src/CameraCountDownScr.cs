/*
 * Runs a volcano escape countdown drawn as an MM:SS label. OnEnable resumes the remaining time
 * from PlayerPrefs only when the defeated-sequence flag is 1 and time is left; otherwise the
 * component disables itself. When it resumes, it also sets the main camera's shake settings and
 * switches the music to action at a set pitch. Each frame, once the player is found and Playable,
 * time drains and is saved back. At zero, the "Killer Salsa" object starts rising, completion is
 * stored and the component disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraCountDownScr : MonoBehaviour {
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<Light> Lightts = new List<Light>();
    public List<float> Intents = new List<float>();
    public List<Color> LightColors = new List<Color>();
    private PlayerExperienceTracker Exper;
    public float TimeForWhite;
    public float TimeForRed;
    private float TimeRenmant;
    private int MinutesRemaining;
    private int SecondsRemaniing;
    public Rect DrawRect;
    public int GuiLayer;
    public GUIStyle Styler;
    public Color StartColor;
    public Color EndColor;
    private Matrix4x4 Matrixt;
    public float CamShakeTime;
    public float CamShakeOffset;
    public AnimationCurve CamShakeCurve;
    public float MusicPitch = 1.25f;
    public enum CountDownTypes { VolcanoCountDown};
    public CountDownTypes Type;
    private bool SwitchedMusic;
    private bool FinishedVolcanoCountdown;

    private void OnEnable() {
        // Resuming from the saved value means re-enabling continues the same countdown instead of
        // restarting it.
        if (PlayerPrefs.GetInt("SalserissimoDefeatedSequence") == 1) {
            TimeRenmant = PlayerPrefs.GetFloat("CameraCountdownVal");
            if (TimeRenmant > 0) {
                // The done flag reads 0 while a countdown with time left is active; the zero
                // branch in UberM sets it to 1.
                PlayerPrefs.SetInt("CameraCountdownDone", 0);
                Character_Follow Foller = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
                Foller.ShakeTime = CamShakeTime;
                Foller.ShakeOffset = CamShakeOffset;
                Foller.BounceCurve = CamShakeCurve;
                Foller.NormalCurve = CamShakeCurve;
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Action);
                Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, MusicPitch);
                if (GameObject.Find("Volcano Light")) {
                    Lightts.Add(GameObject.Find("Volcano Light").GetComponent<Light>());
                }
            }
            else {
                this.enabled = false;
            }
        }
        else {
            this.enabled = false;
        }
    }
    private void Update() {
        UberM();
    }
    private void OnGUI() {
        GUI.depth = GuiLayer;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
        // Both fields are zero-padded to two digits, so 3 minutes 7 seconds draws "03:07", while
        // minutes above 9 are drawn as they are.
        if (MinutesRemaining > 9) {
            if (SecondsRemaniing > 9) {
                GUI.Label(DrawRect, MinutesRemaining.ToString() + ":" + SecondsRemaniing.ToString(), Styler);
            }
            else {
                GUI.Label(DrawRect, MinutesRemaining.ToString() + ":0" + SecondsRemaniing.ToString(), Styler);
            }
        }
        else {
            if (SecondsRemaniing > 9) {
                GUI.Label(DrawRect, "0" + MinutesRemaining.ToString() + ":" + SecondsRemaniing.ToString(), Styler);
            }
            else {
                GUI.Label(DrawRect, "0" + MinutesRemaining.ToString() + ":0" + SecondsRemaniing.ToString(), Styler);
            }
        }
    }

    private void UberM() {
        switch (Type) {
            case CountDownTypes.VolcanoCountDown:
                if (Exper == null) {
                    if (Trackingtong.PlayerFindingMethod3()) {
                        Exper = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerExperienceTracker>();
                    }
                }
                else {
                    // Time only drains while the player is in the Playable state; every other
                    // state freezes the countdown.
                    if (Exper.CurrState == PlayerExperienceTracker.Staters.Idle) {
                        TimeRenmant -= Time.deltaTime;
                        // Saved every frame so that OnEnable can pick up the latest value.
                        PlayerPrefs.SetFloat("CameraCountdownVal", TimeRenmant);
                        TimeSetterM();
                    }
                }
                // The shake call runs every frame, whatever state the player is in.
                Trackingtong.ShakeTheCamM2();
                if (TimeRenmant <= 0) {
                    // The flag makes the Killer Salsa trigger and the done flag happen once, even
                    // if UberM runs again before the disable takes effect.
                    if (FinishedVolcanoCountdown == false) {
                        GameObject KSala = GameObject.Find("Killer Salsa");
                        KSala.GetComponent<KillerSalsaScr>().CurrState = KillerSalsaScr.Staters.Rising;
                        FinishedVolcanoCountdown = true;
                        PlayerPrefs.SetInt("CameraCountdownDone", 1);
                        this.enabled = false;
                    }
                }
                else {
                    // InverseLerp(200, 30, t) gives 0 at 200 seconds or more and 1 at 30 or less;
                    // at 115 seconds, (200-115)/170 = 0.5, so the colour is halfway between
                    // StartColor and EndColor.
                    Styler.normal.textColor = Color.Lerp(StartColor, EndColor, Mathf.InverseLerp(200, 30, TimeRenmant));
                }
                break;
            default:
                break;
        }
    }
    private void NoSceneSwitching() {
    }
    /// <summary>
    /// Whole minutes are counted by stepping through 60-second boundaries, up to 30 minutes (1800
    /// s). For 125.4 s, the loop passes 60 and 120, stops at 180, and leaves minutes 2 and seconds
    /// round(5.4) = 5, which draws "02:05".
    /// </summary>
    private void TimeSetterM() {
        if (TimeRenmant > 59) {
            MinutesRemaining = 0;
            float Holder = 0;
            float HolderOther = 0;
            for (int j = 1; j <= 30; j++) {
                HolderOther = 60 * j;
                if (TimeRenmant <= HolderOther) {
                    break;
                }
                else {
                    MinutesRemaining += 1;
                    Holder = HolderOther;
                }
            }
            SecondsRemaniing = Mathf.RoundToInt(TimeRenmant - Holder);
            if (SecondsRemaniing == 60) {
                MinutesRemaining += 1;
                SecondsRemaniing = 0;
            }
        }
        else {
            MinutesRemaining = 0;
            SecondsRemaniing = Mathf.RoundToInt(TimeRenmant);
        }
    }
}
