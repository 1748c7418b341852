/*
 * Runs a staged speech in which a host object is animated per dialog line, while crowd excitement
 * and confetti each fire once at configured lines. The object stays idle in Awaiting until
 * CurrState is set to Booting from outside this class. The boot step hands the Speech list to the
 * parent manager's dialog component, enables it and switches to Talking. While Talking, every
 * frame runs the fade-away sequence, the confetti and crowd checks and then the animation step,
 * all keyed on the dialog's CurrentDialog index. When the dialog disables itself and no fade is
 * running, the host sprite is unflipped and this object deactivates.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeechTalkingScr : MonoBehaviour
{
    /// <summary>
    /// Helper instance used below for one-shot sounds and for switching the music scene type.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public SpeechManagerScr Manager;
    /// <summary>
    /// Stays null until BootingM copies it from Manager, so the Talking-state methods that
    /// dereference it must only run after boot.
    /// </summary>
    private DialogScript Dialogger;
    public float SongStartTime;
    public GameObject MrStitches;
    private tk2dSprite MrSpritter;
    private tk2dSpriteAnimator MrMinator;
    public AudioClip ConfettiSound;
    public AudioClip FadingSound;
    public AudioClip UnFadingSound;
    public ParticleSystem[] ConfettiParticlers;
    public bool Disappears;
    /// <summary>
    /// Added to or taken from the overlay alpha once per frame, so the fade length depends on frame
    /// rate: 0.02 takes about 50 frames each way.
    /// </summary>
    public float FadeSpeed;
    /// <summary>
    /// First dialog index at which the fade-away starts; it is only checked when Disappears is
    /// true.
    /// </summary>
    public int DisappearsDialog;
    public Texture2D Filtert;
    /// <summary>
    /// Tint for the full-screen Filtert texture; its alpha is the fade level that DisappearerM
    /// ramps up and down.
    /// </summary>
    public Color GuiColorer;

    public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<SpeechAnimsBuilder> AnimsMaker = new List<SpeechAnimsBuilder>();
    public List<DialogBuilder> Speech = new List<DialogBuilder>();
    public List<SpeechBoolBuilderScr> ConfettiDialogActivers = new List<SpeechBoolBuilderScr>();
    /// <summary>
    /// Each entry fires at most once: NumberHolder is the dialog index, DetectType picks the start
    /// or end of that line, and Booler records that it has fired.
    /// </summary>
    public List<SpeechBoolBuilderScr> CrowdExciterActivers = new List<SpeechBoolBuilderScr>();

    public enum MusicStates
    {
        Starting,
        Holding,
        Fading
    };
    public enum Staters
    {
        Awaiting,
        Booting,
        Talking,
        Done
    };
    public enum StitchesMoveStates
    {
        Idle,
        Walking
    };
    public enum StitchesOverStates
    {
        Normal,
        FadingIn,
        FadingOut,
        Disappeared
    };
    public Staters CurrState;
    public StitchesOverStates StitchesState;
    public StitchesMoveStates MoveStateM;
    public MusicStates MuscState;

    void Start()
    {
        StitchesState = StitchesOverStates.Normal;
        // MrStitches must carry both a tk2dSprite and a tk2dSpriteAnimator, because the Talking
        // methods use both without null checks.
        MrSpritter = MrStitches.GetComponent<tk2dSprite>();
        MrMinator = MrStitches.GetComponent<tk2dSpriteAnimator>();
        // Overwrites any inspector value with the first SpeechManagerScr found on this object or
        // its parents.
        Manager = GetComponentInParent<SpeechManagerScr>();
    }

    void Update()
    {
        UberM();
    }

    void OnGUI()
    {
        // The overlay is drawn only while fading, so in Normal and Disappeared nothing covers the
        // screen.
        if (StitchesState == StitchesOverStates.FadingIn || StitchesState == StitchesOverStates.FadingOut)
        {
            // Lower GUI depth draws on top, which places this overlay relative to other OnGUI
            // drawing.
            GUI.depth = 2;
            GUI.color = GuiColorer;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
        }
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Booting:
                {
                    BootingM();
                    break;
                }
            case Staters.Talking:
                {
                    // TalkingM runs last because it may deactivate this object; the fade and
                    // trigger checks for the current frame are handled first.
                    DisappearerM();
                    ConfettiDetektorM();
                    ExcitementDetektorM();
                    TalkingM();
                    break;
                }
        }
    }

    void DisappearerM()
    {
        switch (StitchesState)
        {
            case StitchesOverStates.Normal:
                {
                    // The state leaves Normal at once, so the fading sound plays only one time.
                    if (Disappears && Dialogger.CurrentDialog >= DisappearsDialog)
                    {
                        Trackingtong.PlayOneShotOnSecondary(FadingSound);
                        StitchesState = StitchesOverStates.FadingIn;
                    }
                    break;
                }
            case StitchesOverStates.FadingIn:
                {
                    // The screen fades to opaque first; alpha can pass 1 by up to one FadeSpeed
                    // step before the else branch runs.
                    if (GuiColorer.a < 1f)
                    {
                        GuiColorer.a += FadeSpeed;
                    }
                    else
                    {
                        // The host is hidden while the screen is fully covered, and the overlay
                        // then fades back out to reveal the empty spot.
                        MrStitches.SetActive(false);
                        Trackingtong.PlayOneShotOnSecondary(UnFadingSound);
                        StitchesState = StitchesOverStates.FadingOut;
                    }
                    break;
                }
            case StitchesOverStates.FadingOut:
                {
                    if (GuiColorer.a > 0f)
                    {
                        GuiColorer.a -= FadeSpeed;
                    }
                    else
                    {
                        // Once the overlay is fully clear, the music is muted and the state
                        // becomes Disappeared, which lets TalkingM deactivate this object after
                        // the dialog ends.
                        Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                        StitchesState = StitchesOverStates.Disappeared;
                    }
                    break;
                }
        }
    }

    void ExcitementDetektorM()
    {
        bool Condition = false;
        // When the last entry has fired, the whole scan is skipped, so any earlier entry that has
        // not fired by then never will; entries are expected in ascending dialog order.
        if (CrowdExciterActivers.Count > 0 && !CrowdExciterActivers[CrowdExciterActivers.Count - 1].Booler)
        {
            for (int i = 0; i < CrowdExciterActivers.Count; i++)
            {
                // The return below lets only one entry fire per frame: with entries at 2 and 4 and
                // CurrentDialog jumping to 5, entry 2 fires this frame and entry 4 the next.
                if (!CrowdExciterActivers[i].Booler && Dialogger.CurrentDialog >= CrowdExciterActivers[i].NumberHolder)
                {
                    switch (CrowdExciterActivers[i].DetectType)
                    {
                        case DialogScript.SoundDetectTypes.AtStart:
                            {
                                Condition = true;
                                break;
                            }
                        case DialogScript.SoundDetectTypes.AtEnd:
                            {
                                // An AtEnd entry waits until Dialogger.NextDialog is true for a
                                // line at or past its index.
                                if (Dialogger.NextDialog)
                                {
                                    Condition = true;
                                }
                                break;
                            }
                    }
                    if (Condition)
                    {
                        Manager.CrowdScr.MakeExcitedM();
                        CrowdExciterActivers[i].Booler = true;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like ExcitementDetektorM, but a firing entry plays the confetti sound and starts every
    /// confetti particle system.
    /// </summary>
    void ConfettiDetektorM()
    {
        bool Condition = false;
        if (ConfettiDialogActivers.Count > 0 && !ConfettiDialogActivers[ConfettiDialogActivers.Count - 1].Booler)
        {
            for (int i = 0; i < ConfettiDialogActivers.Count; i++)
            {
                if (!ConfettiDialogActivers[i].Booler && Dialogger.CurrentDialog >= ConfettiDialogActivers[i].NumberHolder)
                {
                    switch (ConfettiDialogActivers[i].DetectType)
                    {
                        case DialogScript.SoundDetectTypes.AtStart:
                            {
                                Condition = true;
                                break;
                            }
                        case DialogScript.SoundDetectTypes.AtEnd:
                            {
                                if (Dialogger.NextDialog)
                                {
                                    Condition = true;
                                }
                                break;
                            }
                    }
                    if (Condition)
                    {
                        // With an empty particle array there is no sound, but the entry is still
                        // marked as fired.
                        if (ConfettiParticlers.Length > 0)
                        {
                            Trackingtong.PlayOneShotOnSecondary(ConfettiSound);
                            foreach (ParticleSystem Particler in ConfettiParticlers)
                            {
                                Particler.Play();
                            }
                        }
                        ConfettiDialogActivers[i].Booler = true;
                        return;
                    }
                }
            }
        }
    }

    void TalkingM()
    {
        // While the dialog is disabled but a fade is still running, this falls through to
        // MakeAnimsM and keeps animating until the fade settles.
        if (!Dialogger.enabled)
        {
            if (StitchesState == StitchesOverStates.Normal || StitchesState == StitchesOverStates.Disappeared)
            {
                MrSpritter.FlipX = false;
                gameObject.SetActive(false);
                return;
            }
        }
        MakeAnimsM();
    }

    void MakeAnimsM()
    {
        // Entries must be sorted by ascending DialogNumber, because each entry covers from its own
        // number up to the next entry's number, and the last one is open-ended. With numbers 0, 3,
        // 7, a CurrentDialog of 5 selects entry 1 and 9 selects entry 2. Below the first number
        // nothing plays and the walk state stays as it was.
        for (int i = 0; i < AnimsMaker.Count; i++)
        {
            bool InRange;
            if (i < AnimsMaker.Count - 1)
            {
                InRange = Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber && Dialogger.CurrentDialog < AnimsMaker[i + 1].DialogNumber;
            }
            else
            {
                InRange = Dialogger.CurrentDialog >= AnimsMaker[i].DialogNumber;
            }
            if (InRange)
            {
                // The IsPlaying check keeps the clip from restarting every frame; an AtEnd entry
                // starts only once the current line reports NextDialog.
                if (!MrMinator.IsPlaying(AnimsMaker[i].Anim))
                {
                    switch (AnimsMaker[i].When)
                    {
                        case SpeechAnimsBuilder.DialogPoint.AtStart:
                        case SpeechAnimsBuilder.DialogPoint.Middle:
                            {
                                MrMinator.Play(AnimsMaker[i].Anim);
                                break;
                            }
                        case SpeechAnimsBuilder.DialogPoint.AtEnd:
                            {
                                if (Dialogger.NextDialog)
                                {
                                    MrMinator.Play(AnimsMaker[i].Anim);
                                }
                                break;
                            }
                    }
                }
                CheckWalkM(AnimsMaker[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Sets MoveStateM from the selected entry's Walks flag and leaves it unchanged when it already
    /// matches.
    /// </summary>
    void CheckWalkM(SpeechAnimsBuilder ANimm)
    {
        if (ANimm.Walks)
        {
            if (MoveStateM != StitchesMoveStates.Walking)
            {
                MoveStateM = StitchesMoveStates.Walking;
            }
        }
        else if (MoveStateM != StitchesMoveStates.Idle)
        {
            MoveStateM = StitchesMoveStates.Idle;
        }
    }

    void BootingM()
    {
        // Runs a single time, because the state moves to Talking at the end. The dialog's Dialogs
        // list is replaced with Speech before the dialog is enabled, so it starts on this speech.
        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, SongStartTime);
        Dialogger = Manager.Dialogger;
        Dialogger.Dialogs = Speech;
        Dialogger.enabled = true;
        CurrState = Staters.Talking;
    }
}
