/*
 * Ties two switches together: each switch's lowered state is saved in PlayerPrefs and restored at
 * start-up. When both are down at once, both saved values are cleared and, after WaitTime seconds,
 * both switches are raised again. Update polls the switches' CurrState each frame.
 */
using UnityEngine;

public class BreadCrumbSwitchManager : MonoBehaviour {
    public PrefsBuilderScript LeftPref;
    public PrefsBuilderScript RightPref;
    bool BothPressed;
    bool StartedCount;
    public float WaitTime;
    float MaxTime;
    public GameObject LeftSwitch;
    BreadCrumbSwitchScr LeftScr;
    public GameObject RightSwitch;
    BreadCrumbSwitchScr RightScr;

    void Start() {
        BothPressed = false;
        StartedCount = false;
        LeftScr = LeftSwitch.GetComponent< BreadCrumbSwitchScr >();
        RightScr = RightSwitch.GetComponent< BreadCrumbSwitchScr >();
        // A saved value equal to PrefValue means this switch was left lowered, so it starts
        // lowered.
        if (PlayerPrefs.GetInt(LeftPref.PrefName) == LeftPref.PrefValue) {
            LeftScr.CurrState = BreadCrumbSwitchScr.Staters.Inactive;
        }
        if (PlayerPrefs.GetInt(RightPref.PrefName) == RightPref.PrefValue) {
            RightScr.CurrState = BreadCrumbSwitchScr.Staters.Inactive;
        }
    }
    
    void Update() {
        ControlM();
    }

    void ControlM() {
        // The deadline is set on the frame after both switches are detected, not the same frame.
        // For example, WaitTime 3 with that frame at 10.0 s raises both switches on the first
        // frame after 13.0 s.
        if (BothPressed) {
            if (!StartedCount) {
                MaxTime = Time.time + WaitTime;
                StartedCount = true;
            } else {
                if (Time.time > MaxTime) {
                    LeftScr.CurrState = BreadCrumbSwitchScr.Staters.Active;
                    RightScr.CurrState = BreadCrumbSwitchScr.Staters.Active;
                    StartedCount = false;
                    BothPressed = false;
                }
            }
        } else {
            bool LeftBooler = false;
            bool RightBooler = false;
            CheckScr(ref LeftBooler, LeftScr, LeftPref);
            CheckScr(ref RightBooler, RightScr, RightPref);
            if (LeftBooler && RightBooler) {
                // Both saved values go to 0 in the same frame that CheckScr wrote PrefValue, so a
                // pair lowered together is not remembered as lowered.
                PlayerPrefs.SetInt(LeftPref.PrefName, 0);
                PlayerPrefs.SetInt(RightPref.PrefName, 0);
                BothPressed = true;
            }
        }
    }

    /// <summary>
    /// Booler is only ever set to true, so callers reset it to false first. PrefValue is written
    /// only when the stored value differs, so PlayerPrefs is not rewritten every frame.
    /// </summary>
    void CheckScr(ref bool Booler, BreadCrumbSwitchScr Scr, PrefsBuilderScript Preffer) {
        if (Scr.CurrState == BreadCrumbSwitchScr.Staters.Inactive) {
            if (PlayerPrefs.GetInt(Preffer.PrefName) != Preffer.PrefValue) {
                PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
            }
            Booler = true;
        }
    }
}
