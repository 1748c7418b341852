/*
 * Runs a scripted scene in which a spirit character talks to the player, glides to three positions
 * in turn, blows out a candle at each, talks again and then fades away. Start either switches the
 * object off based on saved prefs or caches its components. A trigger entry opens the first
 * dialog, and Update then advances a state machine. The timed states share Values[0] and Values[1]
 * as the start and end time of the current step, and each step overwrites them for the next one,
 * so the states must run in the order the enum lists them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BroBlowieManagerScr : MonoBehaviour
{
    /// <summary>
    /// AwaitingPlayer has no case in UberM, so nothing happens until OnTriggerEnter sets
    /// FirstTalking.
    /// </summary>
    public enum Staters
    {
        AwaitingPlayer,
        FirstTalking,
        GoingToFirst,
        PreppingFirst,
        BlowingFirst,
        WaitingFirst,
        GoingToSecond,
        PreppingSecond,
        BlowingSecond,
        WaitingSecond,
        GoingToThird,
        PreppingThird,
        BlowingThird,
        WaitingThird,
        FinalTalking,
        Disappearing
    }

    /// <summary>
    /// Index 0 holds the opening conversation and index 1 the closing one.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Index 0 is replayed whenever the character rests, index 1 runs through each blowing window
    /// and its frames drive the particles, and index 2 starts the fade.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Slots 0 and 1 are the current step's start and end times and are rewritten at runtime. Slot
    /// 3 is the arrival tolerance, 4 the pause after arriving, 5 the blowing window, 6 the pause
    /// after blowing, 7 the fade length and 8 the SmoothDamp smooth time.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<Vector3> Poosers = new List<Vector3>();
    /// <summary>
    /// Index 1 plays when the particles start, index 2 when a candle goes out, and index 3 when the
    /// fade begins.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public PrefsBuilderScript EnablerPref;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private Character_Follow CameraMan;
    public GameObject BroBlowie;
    private tk2dSprite BroSpritter;
    private tk2dSpriteAnimator BroMinator;
    public ParticleSystem BroParticler;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public GameObject FirstCandle;
    public PrefsBuilderScript FirstCandlePref;
    public GameObject SecondCandle;
    public PrefsBuilderScript SecondCandlePref;
    public GameObject ThirdCandle;
    public PrefsBuilderScript ThirdCandlePref;
    public Light FrontBroLight;
    /// <summary>
    /// Start captures both light intensities so that the fade can lerp from them down to zero.
    /// </summary>
    private float FrontIntent;
    public Light BackBroLight;
    private float BackIntent;
    public Staters CurrState;
    /// <summary>
    /// Holds the SmoothDamp velocity for MoveToPosM, and it carries over from one target to the
    /// next.
    /// </summary>
    Vector3 Zolder = Vector3.zero;

    /// <summary>
    /// Locks the player in Interacting and faces them right, moves the dialog to the player and
    /// points the camera at the spirit before enabling the dialog. Explorer is cached on the first
    /// entry and reused for the whole sequence.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")//Player
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            BroSpritter.FlipX = false;
            CameraMan.OtherToFollow = BroBlowie;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt(EnablerPref.PrefName) != EnablerPref.PrefValue)
        {
            gameObject.SetActive(false);
            return;
        }

        // A saved third-candle pref means the scene already finished, so the object stays off on
        // later loads.
        if (PlayerPrefs.GetInt(ThirdCandlePref.PrefName) == ThirdCandlePref.PrefValue)
        {
            gameObject.SetActive(false);
            return;
        }

        BroSpritter = BroBlowie.GetComponent<tk2dSprite>();
        BroMinator = BroBlowie.GetComponent<tk2dSpriteAnimator>();
        // Stop followed by Clear empties the system, so no particles show before the first blow.
        BroParticler.Stop();
        BroParticler.Clear();
        FrontIntent = FrontBroLight.intensity;
        BackIntent = BackBroLight.intensity;
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        BroMinator.Play(Anims[0].Text);
        CurrState = Staters.AwaitingPlayer;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    
    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.FirstTalking:
                FirstTalkM();
                break;

            case Staters.GoingToFirst:
                // The three candle legs share the same handlers and differ only in the position,
                // pref and candle passed in.
                GoingToM(Staters.PreppingFirst, Poosers[0]);
                break;

            case Staters.PreppingFirst:
                PreppingM(Staters.BlowingFirst);
                break;

            case Staters.BlowingFirst:
                BlowingM(Staters.WaitingFirst, FirstCandlePref, ref FirstCandle);
                break;

            case Staters.WaitingFirst:
                WaitingM(Staters.GoingToSecond); 
                break;

            case Staters.GoingToSecond:
                GoingToM(Staters.PreppingSecond, Poosers[1]);
                break;

            case Staters.PreppingSecond:
                PreppingM(Staters.BlowingSecond);
                break;

            case Staters.BlowingSecond:
                BlowingM(Staters.WaitingSecond, SecondCandlePref, ref SecondCandle);
                break;

            case Staters.WaitingSecond:
                WaitingM(Staters.GoingToThird);
                break;

            case Staters.GoingToThird:
                GoingToM(Staters.PreppingThird, Poosers[2]);
                break;

            case Staters.PreppingThird:
                PreppingM(Staters.BlowingThird);
                break;

            case Staters.BlowingThird:
                BlowingM(Staters.WaitingThird, ThirdCandlePref, ref ThirdCandle);
                break;

            case Staters.WaitingThird:
                WaitingM(Staters.FinalTalking);
                break;

            case Staters.FinalTalking:
                FinalTalkingM();
                break;

            case Staters.Disappearing:
                DisappearingM();
                break;
        }
    }

    /// <summary>
    /// Fades the sprite alpha and both lights linearly over the window that FinalTalkingM opened.
    /// For example, with a window from 20 to 22, time 21 gives a Fraction of 0.5, an alpha of 0.5
    /// and half of each starting intensity.
    /// </summary>
    private void DisappearingM()
    {
        float Praesent = Time.time;
        // Once the window has passed, control goes back to the player and the camera, and then the
        // manager deactivates itself.
        if (Praesent > Values[1].ParamValue)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            gameObject.SetActive(false);
            return;
        }
        // Hides the sprite and lights as soon as the Anims[2] clip finishes, even while the time
        // window is still running.
        BroMinator.AnimationCompleted = FadeDelgator;
        float Fraction = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Praesent);
        BroSpritter.color = new Color(BroSpritter.color.r, BroSpritter.color.g, BroSpritter.color.b, Mathf.Lerp(1f, 0f, Fraction));
        FrontBroLight.intensity = Mathf.Lerp(FrontIntent, 0, Fraction);
        BackBroLight.intensity = Mathf.Lerp(BackIntent, 0, Fraction);
    }

    private void FadeDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        BroBlowie.SetActive(false);
        FrontBroLight.gameObject.SetActive(false);
        BackBroLight.gameObject.SetActive(false);
    }

    /// <summary>
    /// Once the closing dialog is off, this keeps the player locked and opens a fade window of
    /// Values[7] seconds.
    /// </summary>
    private void FinalTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            float Presend = Time.time;
            Values[0].ParamValue = Presend;
            Values[1].ParamValue = Values[0].ParamValue + Values[7].ParamValue;
            BroMinator.Play(Anims[2].Text);
            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            CurrState = Staters.Disappearing;
        }
    }

    /// <summary>
    /// Waits for the pause that BlowingM opened. Only before the closing talk does it reopen the
    /// dialog, using the same setup as OnTriggerEnter but with Dialogs[1].
    /// </summary>
    private void WaitingM(Staters ToState)
    {
        if (Time.time > Values[1].ParamValue)
        {
            BroMinator.Play(Anims[0].Text);
            if (ToState == Staters.FinalTalking)
            {
                DialogObjt.transform.position = PlayerS.transform.position;
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                BroSpritter.FlipX = false;
                CameraMan.OtherToFollow = BroBlowie;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Dialogger.enabled = true;
            }
            CurrState = ToState;
        }
    }

    /// <summary>
    /// The first block closes the blowing window and opens a Values[6] pause for WaitingM. While
    /// the candle is active, particles and their sound start once on entering animator frames 21 to
    /// 33 and stop outside that range. At 75 percent of the window, the pref is saved and the
    /// candle is hidden. For example, a window from 10 to 14 puts that point at 13.
    /// </summary>
    private void BlowingM(Staters ToState, PrefsBuilderScript Preffer, ref GameObject ToDisable)
    {
        float Presend =Time.time;
        if (Presend > Values[1].ParamValue)
        {
            Values[0].ParamValue = Presend;
            Values[1].ParamValue = Values[0].ParamValue + Values[6].ParamValue;
            BroMinator.Play(Anims[0].Text);
            BroParticler.Stop();
            BroParticler.Clear();
            CurrState = ToState;
        }
        if (ToDisable.activeInHierarchy == true)
        {
            float Endus = Mathf.Lerp(Values[0].ParamValue, Values[1].ParamValue, 0.75f);
            if (BroMinator.CurrentFrame >= 21 && BroMinator.CurrentFrame <= 33)
            {
                if (BroParticler.isPlaying == false)
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                    BroParticler.Play();
                }
            }
            else
            {
                if (BroParticler.isPlaying == true)
                {
                    BroParticler.Stop();
                }
            }

            if (Presend >= Endus)
            {
                PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
                Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                ToDisable.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits out the Values[4] pause that GoingToM opened, then opens a Values[5] blowing window
    /// with Anims[1].
    /// </summary>
    private void PreppingM(Staters ToState)
    {
        float Presend = Time.time;
        if (Presend > Values[1].ParamValue)
        {
            Values[0].ParamValue = Presend;
            Values[1].ParamValue = Values[0].ParamValue + Values[5].ParamValue;
            BroMinator.Play(Anims[1].Text);
            CurrState = ToState;
        }
    }

    private void GoingToM(Staters ToState, Vector3 GoingToPos)
    {
        if (MoveToPosM(GoingToPos) == true)
        {
            Values[0].ParamValue = Time.time;
            Values[1].ParamValue = Values[0].ParamValue + Values[4].ParamValue;
            BroMinator.Play(Anims[0].Text);
            CurrState = ToState;
        }
    }

    /// <summary>
    /// Arrival is tested with a box rather than a distance: x must be within LimitDistance and y
    /// within half of it. With a LimitDistance of 0.4 and a target of (5, 2), x must lie between
    /// 4.6 and 5.4 and y between 1.8 and 2.2. Each frame before arrival moves the character one
    /// SmoothDamp step toward the target.
    /// </summary>
    private bool MoveToPosM(Vector3 TargetPos)
    {
        bool Reacher = false;
        Vector3 CurrPos = BroBlowie.transform.position;
        float LimitDistance = Values[3].ParamValue;

        
        if (CurrPos.x >= TargetPos.x - LimitDistance && CurrPos.x <= TargetPos.x + LimitDistance && (CurrPos.y >= TargetPos.y - (LimitDistance/2) && CurrPos.y <= TargetPos.y + (LimitDistance / 2)))
        {
            Reacher = true;
        }
        else
        {
            CurrPos = Vector3.SmoothDamp(CurrPos, TargetPos, ref Zolder, Values[8].ParamValue);
            BroBlowie.transform.position = CurrPos;
        }
        return Reacher;
    }

    /// <summary>
    /// After the opening dialog closes, the player stays in Interacting and the sprite flips before
    /// the first move.
    /// </summary>
    private void FirstTalkM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            BroSpritter.FlipX = true;
            CurrState = Staters.GoingToFirst ;
        }
    }

    
}
