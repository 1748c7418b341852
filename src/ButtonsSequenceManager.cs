/*
 * Runs a rhythm skating minigame from intro to scoring as a state machine that Update advances
 * once per frame through OverManagerMethod. OnEnable resets counters and pools, then after
 * StartTimeWaiter it moves from Noner to Starting, which fades in the stage and passes to Playing.
 * While the song plays, beats from two SpectrumDetektor components spawn button prompts and pulse
 * the Beater animation, and banked hits become random skate tricks. Once the song time is over and
 * the player is back on the ground, the state goes through Muting, Finished, StartCount and
 * Counting, and ends in Done with jury scores shown. HitAmount and AccumulatedBeats are public
 * counters that this class reads, and TextSpawnerMethod is a public entry for showing hit ratings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;

public class ButtonsSequenceManager : MonoBehaviour
{

    //_______________________________________________________________________________________________________________
    public Transform CameraBaseTrans;

    /// <summary>
    /// Added to SongBeats on each beat rising edge; SongBeats is the divisor in PercentageMethod,
    /// so this is the weight each detected beat carries in the maximum possible score.
    /// </summary>
    private int AddPerBeat = 2;
    public List<ScoresBuilder> Scorers = new List<ScoresBuilder>();
    public float MuteLerpSpeed;

    /// <summary>
    /// Song volume captured the first time Starting completes, and restored on later runs because
    /// MutingM leaves the song source at volume 0.
    /// </summary>
    private float BaseSongVoler;

    /// <summary>
    /// Helper used here to locate the player object and to play, loop and stop clips on the
    /// player's audio sources.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();    

    //Hits and Actions
    public AudioClip Track;       
    /// <summary>
    /// Seconds StartWait waits after OnEnable before leaving Noner, which has no handler, for
    /// Starting.
    /// </summary>
    public float StartTimeWaiter;
    public int HitAmount;
    /// <summary>
    /// Number of hits that TrickAccumulatingMethod converts into one banked trick; CheckForAllegro
    /// can override it per track.
    /// </summary>
    public int RequiredHits;
    public int AccumulatedTricks;

    //Total Beats in the song
    public int SongBeats;

    //Accumulated Beats
    public int AccumulatedBeats;

    //Track setted boolean
    private bool Setted;

    public string KeyboardContinueSprite;
    public string ControlContinueSprite;

    public GameObject ContinueObjt;
    public tk2dSprite ContinueSpritter;

    public Component[] Promps;
    public GameObject[] Anchors;

    //tk2dSprite Storing
    public tk2dSprite[] Spritters;
    public tk2dSprite[] Cards;
    //To store all the note times so we kow when to show the diferent prompts
    public float[] NoteTimes;

    //Audio Clips list
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    //_________________________________________________________________________________________________________________

    //_________________________________________________________________________________________________________________

    //BeatCatcher for the resultS

    public tk2dSpriteAnimator Beater;

    //Offset between the rectangle spawn pose in X and their anchors
    public float SpawnOffX;

    //Note Waiter
    public float PreNoteTime;

    //Player skater references
    public string[] PlayerAnims;
    //______________________________________________________________________________________

    public float SkatingSpeed;
    //______________________________________________________________________________
        
  
        
    //Privates
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSprite PlayerSpritter;
    private tk2dSpriteAnimator PlayerAmminator;
    private CapsuleCollider CapCaps;
    

    /// <summary>
    /// Capsule height recorded before the first 0.03 raise in OverManagerMethod.
    /// </summary>
    public float OriginalHeight;
    /// <summary>
    /// Raised capsule height used as the normal skating target; CapsDiff is added to it while a
    /// jump frame is shown.
    /// </summary>
    public float CapsHeigh;
    public float CapsDiff;
    public float JumpSpeed;
    /// <summary>
    /// Two-element range in seconds, [min, max], for the random delay before each trick in
    /// WaitToTrick.
    /// </summary>
    public float[] TrickTimes;

    //_______________________________________________________________________________________________________________
    public AudioClip[] Beeps;

    /// <summary>
    /// Start positions of each scorer's text, captured in OnEnable so CounterMethod can put the
    /// text back.
    /// </summary>
    private Vector3[] ScorersIniPos;

    public float OffsetsX;

    public Component Textert;

    public float[] TextertXs;
    public float[] TextertYs;

    public Color[] TextertColors;
    //_______________________________________________________________________________________________________________
    private SpectrumDetektor Beatter;
    /// <summary>
    /// Detector on MusicBoxes[1], the audible delayed source; its beats only drive the Beater
    /// pulse, while Beatter on MusicBoxes[0] drives prompt spawning and SongBeats.
    /// </summary>
    private SpectrumDetektor AuxBeatter;

    /// <summary>
    /// Rising-edge latch for Beatter.Beated, so one beat that stays true over several frames spawns
    /// only one prompt.
    /// </summary>
    private bool BeatAction;
    private bool BeatAction2;

    private bool Allegro;

    public List<SongAllegadores> AllegroTracks = new List<SongAllegadores>();
    //_______________________________________________________________________________________________________________

    public GameObject [] MusicBoxes;

    //Other audiosources

    public GameObject OtherSfxBox;

    public AudioClip DrumsSound;
    public AudioClip NumberSetSound;
    //________________________________________________________________________________________________________________

    public States CurrState = States.Noner;
    /// <summary>
    /// Noner and Done have no case in OverManagerMethod, so the manager is idle in those states.
    /// </summary>
    public enum States { Starting, Playing, Finished, StartCount, Counting, Noner, Done, Muting };

    public PlayerStates CurrPlayerState;
    public enum PlayerStates { Skating, Tricking, PreKating };

    /// <summary>
    /// Guard that TrickPerformerMethod uses so that only one WaitToTrick coroutine is pending at a
    /// time; PreKating, set by StartingMethod, is the value that lets the first trick be scheduled.
    /// </summary>
    public PlayerStates PrePlayerState = PlayerStates.Tricking;

    public enum TypeOfHits { Miss, Baw, Normal, Good, Perfect };

    public Directions Going;
    public enum Directions { GoingRight, GoingLeft, Idle };

    private Character_Follow CameraMan;

    public GameObject JuryObjt;

    /// <summary>
    /// Seconds the random placeholder numbers run in Counting before WaitToSetVals sets ValuesSet
    /// and the real scores appear.
    /// </summary>
    public float CountingTime = 2.6f;

    /// <summary>
    /// Alpha step applied once per frame in every fade; at 0.01 a full fade from 0 to 1 takes about
    /// 100 frames, so fade length depends on frame rate.
    /// </summary>
    private float Fader = 0.01f;
    //________________________________________________________________________________________________________________

    //Audio Clips
    public AudioClip ButtonBadPress;
    public AudioClip ButtonGoodPress;
    public AudioClip ButtonPerfectPress;
    public AudioClip JingleSound;
    //________________________________________________________________________________________________________________

    //Last checks
    private bool ValuesSet;
    private bool Jingler;

    /// <summary>
    /// Makes PlayingMethod start WaitToset only once per run; OnEnable clears it.
    /// </summary>
    private bool StartedRutine;

    //Jump related Bool

    private bool JumpTrick;

    //Time values

    private float SongStartTime;
    private float SongEndTime;

    private float Allegador;
    /// <summary>
    /// True once BaseSongVoler holds the captured volume, so later runs restore that value instead
    /// of capturing the muted one.
    /// </summary>
    private bool Volermer;

    /// <summary>
    /// Resets all per-run state on each enable, so the minigame can be replayed by disabling and
    /// enabling this object.
    /// </summary>
    void OnEnable()
    {
        // CameraMan serves as the marker for the first enable; the continue sprite and camera are
        // looked up only once.
        if (CameraMan == null)
        {
            ContinueSpritter = ContinueObjt.GetComponent<tk2dSprite>();
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        }

        ContinueObjt.SetActive(false);        

        // Both detectors are enabled and set to ComplexCompuation before CheckForAllegro runs,
        // because that call writes band count and beat duration into Beatter.
        MusicBoxes[0].GetComponent<SpectrumDetektor>().enabled = true;
        Beatter = MusicBoxes[0].GetComponent<SpectrumDetektor>();

        MusicBoxes[1].GetComponent<SpectrumDetektor>().enabled = true;
        AuxBeatter = MusicBoxes[1].GetComponent<SpectrumDetektor>();
        Beatter.ComplexCompuation = true;
        AuxBeatter.ComplexCompuation = true;

        // Only BeatAction is cleared here; BeatAction2 keeps its last value and clears itself on
        // the next frame where AuxBeatter reports no beat.
        BeatAction = false;

        Setted = false;
        ValuesSet = false;

        SongBeats = 0;
        AccumulatedBeats = 0;
        HitAmount = 0;
        AccumulatedTricks = 0;

        StartedRutine = false;

        // Spritters start fully transparent so StartingMethod can fade them in from alpha 0.
        BlankerMethod(0);

        CheckForAllegro();

        CurrState = States.Noner;

        // A pool is made for each prompt prefab; SpawnPrompsMethod indexes Promps with 0 to 3, so
        // at least four entries are expected.
        for (int i = 0; i < Promps.Length; i++)
        {
            ObjectPool.CreatePool(Promps[i]);
        }

        // Scorers must already be set in the inspector, because their text positions are copied
        // here before any run changes them.
        ScorersIniPos = new Vector3[Scorers.Count];
        for (int ig = 0; ig < ScorersIniPos.Length; ig++)
        {
            ScorersIniPos[ig] = Scorers[ig].TextObject.transform.position;
        }

        Jingler = false;

        ObjectPool.CreatePool(Textert);

        // Nothing else moves the state out of Noner, so the whole sequence waits on this
        // coroutine.
        StartCoroutine(StartWait());

    }



    /// <summary>
    /// Waits StartTimeWaiter seconds, then hands control to StartingMethod through the state
    /// switch.
    /// </summary>
    IEnumerator StartWait()
    {
        yield return new WaitForSeconds(StartTimeWaiter);
        CurrState = States.Starting;
    }

    void Update ()
    {
        OverManagerMethod();
    }

    #region MainManager
    /// <summary>
    /// Each frame it first makes sure the player and its components are cached, then dispatches on
    /// CurrState to one handler.
    /// </summary>
    void OverManagerMethod()
    {
        // Until the player is found the method returns early, so no state handler runs and nothing
        // below can touch a null player.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }

        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        if (PlayerSpritter == null)
        {
            PlayerSpritter = PlayerS.GetComponent<tk2dSprite>();
        }

        if (PlayerAmminator == null)
        {
            PlayerAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        }

        // Runs once per enable cycle while CapCaps is null: the original height is recorded, the
        // capsule is raised by 0.03, and that raised height becomes CapsHeigh, the resting target
        // for CapsHandlerMethod.
        if (CapCaps == null)
        {
            OriginalHeight = PlayerS.GetComponent<CapsuleCollider>().height;
            PlayerS.GetComponent<CapsuleCollider>().height += 0.03f;
            CapsHeigh = PlayerS.GetComponent<CapsuleCollider>().height;
            CapCaps = PlayerS.GetComponent<CapsuleCollider>();
        }

        // Starting, Playing, Muting, Finished, StartCount and Counting each have a handler; each
        // handler sets the next state itself.
        switch (CurrState)
        {
            case States.Starting:
                StartingMethod();
                break;

            case States.Playing:
                PlayingMethod();
                break;

            case States.Muting:
                MutingM();
                break;

            case States.Finished:
                FinisherMethod();
                break;

            case States.StartCount:
                PapersStarter();
                break;

            case States.Counting:
                CounterMethod();
                break;
        }
    }

    /// <summary>
    /// Two phases: until ValuesSet it shows random placeholder numbers every frame, and after that
    /// it shows the stored scores once and moves to Done.
    /// </summary>
    void CounterMethod()
    {
        // ValuesSet is set by WaitToSetVals CountingTime seconds after PapersStarter begins the
        // count.
        if (!ValuesSet)
        {
            for (int i = 0; i < Scorers.Count; i++)
            {
                Trackingtong.PlayLoopedOnSpecific(PlayerS.GetComponent<AudioSource>(), AuClips[4].Clip);
                // Placeholders run from 1.0 to 10.0, rounded to one decimal, for example 6.37
                // becomes 6.4, matching the range and precision of the final scores.
                float RandomTime = Random.Range(1.0f, 10f);
                RandomTime = (float)System.Math.Round(RandomTime, 1);
                Scorers[i].TextFill = RandomTime.ToString();
                Scorers[i].Texters.text = Scorers[i].TextFill;
            }

            // Returning keeps the state in Counting, so the placeholders are rolled again next
            // frame.
            return;
        }
        else
        {
            // The drum loop started in PapersStarter and the placeholder loop are stopped before
            // the set sound plays.
            Trackingtong.AuSourceStopper(Explorer.AuSource2);
            Trackingtong.AuSourceStopper(PlayerS.GetComponent<AudioSource>());

            Trackingtong.PlayOneShotOnSecondary(NumberSetSound);
            for (int i = 0; i < Scorers.Count; i++)
            {
                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[5].Clip);
                Scorers[i].TextFill = Scorers[i].ValueHolder.ToString();
                Scorers[i].Texters.text = Scorers[i].TextFill;
                // Any value other than exactly 10 puts the text back at its stored start position;
                // a value of 10 leaves the text where it is.
                if (Scorers[i].ValueHolder == 1 || Scorers[i].ValueHolder == 2 || Scorers[i].ValueHolder == 3 || Scorers[i].ValueHolder == 4 || Scorers[i].ValueHolder == 5 || Scorers[i].ValueHolder == 6 || Scorers[i].ValueHolder == 7 || Scorers[i].ValueHolder == 8 || Scorers[i].ValueHolder == 9)
                {
                    Scorers[i].TextObject.transform.position = new Vector3(ScorersIniPos[i].x, ScorersIniPos[i].y, ScorersIniPos[i].z);
                }
                else if (Scorers[i].ValueHolder != 10)
                {
                    Scorers[i].TextObject.transform.position = new Vector3(ScorersIniPos[i].x, ScorersIniPos[i].y, ScorersIniPos[i].z);
                }

                // Reads Scorers 0, 1 and 2 directly, so at least three scorers are needed; an
                // average below 5 picks AuClips[6], otherwise AuClips[7], for example 4.2, 5.1 and
                // 4.8 average 4.7 and pick clip 6.
                if ((Scorers[0].ValueHolder + Scorers[1].ValueHolder + Scorers[2].ValueHolder)/3 < 5)
                {
                    Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[6].Clip);
                }
                else
                {
                    Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[7].Clip);
                }
            }

            // The continue prompt appears once the scores are shown, with a sprite for keyboard or
            // for controller depending on the detected input type.
            ContinueObjt.SetActive(true);

            switch (Trackingtong.CheckIfControllerConnectedM())
            {
                case Explore_Movement.InputType.MouseAndKey:
                    ContinueSpritter.SetSprite(KeyboardContinueSprite);
                    break;
                case Explore_Movement.InputType.PcController:
                    ContinueSpritter.SetSprite(ControlContinueSprite);
                    break;
            }

            // Done has no handler, so this block runs only once.
            CurrState = States.Done;
        }
    }

    /// <summary>
    /// Fades in the score cards, then the scorer texts, then starts the drum loop and the count;
    /// each phase checks only the last element's alpha because all elements step together.
    /// </summary>
    void PapersStarter()
    {
        // Checking the last card assumes every card starts at the same alpha, as BlankerMethod or
        // the inspector leave them.
        if (Cards[Cards.Length - 1].color.a < 1)
        {
            for (int i = 0; i < Cards.Length; i++)
            {
                Cards[i].color = new Color(255, 255, 255, Cards[i].color.a + Fader);
            }
        }
        else
        {
            if (Scorers[Scorers.Count - 1].Texters.color.a < 1)
            {
                for (int i = 0; i < Scorers.Count; i++)
                {
                    Scorers[i].Texters.color = new Color(0, 0, 0, Scorers[i].Texters.color.a + Fader);
                }
            }
            else
            {
                // Drum loop goes on the player's second source and is stopped by CounterMethod
                // once values are shown.
                Trackingtong.PlayLoopedOnSpecific(Explorer.AuSource2, DrumsSound);
                // The coroutine and the state change happen in the same frame, so WaitToSetVals is
                // started only once.
                StartCoroutine(WaitToSetVals());
                CurrState = States.Counting;
            }
        }
    }

    /// <summary>
    /// Delays the switch from placeholder numbers to real scores by CountingTime seconds.
    /// </summary>
    IEnumerator WaitToSetVals()
    {
        yield return new WaitForSeconds(CountingTime);
        ValuesSet = true;
    }

    /// <summary>
    /// Turns the run percentage into one jury score per scorer, each jittered by up to ±10% so the
    /// jury does not agree exactly.
    /// </summary>
    void ScoresFillerMethod()
    {
        float TempPerc = PercentageMethod();

        for (int i = 0; i < Scorers.Count; i++)
        {
            // Example: TempPerc 7.4 times a jitter of 1.05 gives 7.77, which the rounding below
            // turns into 7.8.
            Scorers[i].ValueHolder = TempPerc * Random.Range(0.9f, 1.1f);

            // Clamped to 1 to 10, so even a run with no hits gives each scorer a score of 1.
            if (Scorers[i].ValueHolder < 1)
            {
                Scorers[i].ValueHolder = 1;
            }
            else if (Scorers[i].ValueHolder > 10)
            {
                Scorers[i].ValueHolder = 10;
            }

            // Rounds to one decimal through double because System.Math.Round takes a double.
            double TempRound = Scorers[i].ValueHolder;
            Scorers[i].ValueHolder = (float)System.Math.Round(TempRound, 1);
        }
    }

    /// <summary>
    /// Gives a score out of 10 from AccumulatedBeats over SongBeats, using integer division before
    /// the float step, for example 37 and 50 give 3700 / 50 = 74, then 7.4.
    /// </summary>
    float PercentageMethod()
    {
        // SongBeats must be above zero here; with no beats detected, the integer division by zero
        // throws.
        float TempResulter = AccumulatedBeats * 100 / SongBeats / 10f;
        TempResulter = (float)System.Math.Round(TempResulter, 1);

        return TempResulter;
    }

    /// <summary>
    /// Fades the stage sprites out, then points the camera at the jury and starts the score card
    /// sequence.
    /// </summary>
    void FinisherMethod()
    {
        // Every sprite gets Spritters[0]'s alpha minus Fader, so they all move to the same value
        // even if they started apart.
        if (Spritters[Spritters.Length - 1].color.a > 0)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                Spritters[i].color = new Color(255, 255, 255, Spritters[0].color.a - Fader);
            }
        }
        else
        {
            // BlankerMethod(0) forces alpha exactly to 0, since the last step may have gone below
            // it.
            BlankerMethod(0);

            // Camera switches to following JuryObjt for the counting phase.
            CameraMan.OtherToFollow = JuryObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            CurrState = States.StartCount;
        }
    }

    /// <summary>
    /// Fades the audible song source toward silence with a per-frame lerp, plays the jingle once
    /// halfway down, then stops the source and moves to Finished.
    /// </summary>
    void MutingM()
    {
        // Each frame removes a MuteLerpSpeed share of the current volume, for example 1.0 at 0.05
        // gives 0.95, then 0.9025, so the fade slows as it goes.
        MusicBoxes[1].GetComponent<AudioSource>().volume = Mathf.Lerp(MusicBoxes[1].GetComponent<AudioSource>().volume, 0, MuteLerpSpeed);

        // The lerp never reaches zero by itself, so the fade ends once volume is at or below
        // MuteLerpSpeed, and loop is turned off so the song does not restart.
        if (MusicBoxes[1].GetComponent<AudioSource>().volume <= MuteLerpSpeed)
        {
            MusicBoxes[1].GetComponent<AudioSource>().volume = 0;
            MusicBoxes[1].GetComponent<AudioSource>().Stop();
            MusicBoxes[1].GetComponent<AudioSource>().loop = false;
            CurrState = States.Finished;
        }
        else if (MusicBoxes[1].GetComponent<AudioSource>().volume > 0.5f)
        {
            // While volume is above 0.5 the jingle flag is cleared; the first frame at or below
            // 0.5 plays JingleSound once.
            Jingler = false;
        }
        else
        {
            if (!Jingler)
            {
                Trackingtong.PlayOneShotOnSecondary(JingleSound);
                Jingler = true;
            }
        }
        
    }

    /// <summary>
    /// Counts in with beeps when any are set, then starts both music sources and sets the song time
    /// window that PlayingMethod checks.
    /// </summary>
    IEnumerator WaitToset()
    {

        // With beeps present, Beeps[0] plays twice and Beeps[1] once, one second apart, so at
        // least two beeps are needed.
        if (Beeps.Length != 0)
        {
            Trackingtong.PlayOneShotOnSecondary(Beeps[0]);
            yield return new WaitForSeconds(1f);
            Trackingtong.PlayOneShotOnSecondary(Beeps[0]);
            yield return new WaitForSeconds(1f);
            Trackingtong.PlayOneShotOnSecondary(Beeps[1]);

            // Both sources get the same clip so their detectors analyse the same song.
            MusicBoxes[0].GetComponent<AudioSource>().clip = Track;
            MusicBoxes[1].GetComponent<AudioSource>().clip = Track;

            // The audible source starts PreNoteTime later than the muted source 0, so the muted
            // copy, which Beatter is attached to, runs PreNoteTime ahead of what the player hears.
            MusicBoxes[1].GetComponent<AudioSource>().PlayDelayed(PreNoteTime);

            // The song window is set from when the audible copy starts: for example Time.time 10,
            // PreNoteTime 1.5 and a 60 s clip give a start at 11.5 and an end at 71.5.
            SongStartTime = Time.time + PreNoteTime;
            SongEndTime = SongStartTime + Track.length;

            // Source 0 is muted so only the delayed copy is heard.
            MusicBoxes[0].GetComponent<AudioSource>().mute = true;
            MusicBoxes[0].GetComponent<AudioSource>().Play();

            PlayerAmminator.Play(PlayerAnims[1]);

            Setted = true;
        }
        else
        {
            // Without beeps only a one second wait stands in for the count-in, and AuClips[1]
            // plays on the player at the start.
            yield return new WaitForSeconds(1f);

            MusicBoxes[0].GetComponent<AudioSource>().clip = Track;
            MusicBoxes[1].GetComponent<AudioSource>().clip = Track;

            MusicBoxes[1].GetComponent<AudioSource>().PlayDelayed(PreNoteTime);

            SongStartTime = Time.time + PreNoteTime;
            SongEndTime = SongStartTime + Track.length;

            MusicBoxes[0].GetComponent<AudioSource>().mute = true;
            MusicBoxes[0].GetComponent<AudioSource>().Play();

            PlayerAmminator.Play(PlayerAnims[1]);

            Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[1].Clip);

            Setted = true;
        }
    }
    #endregion

    #region MainMethods

    /// <summary>
    /// Starts the song once, then each frame runs beat handling, trick banking, movement, input and
    /// trick scheduling until the song window ends, and after that waits for the player to settle
    /// before finishing.
    /// </summary>
    void PlayingMethod()
    {
        if (!StartedRutine)
        {
            StartCoroutine(WaitToset());
            StartedRutine = true;
        }

        // Setted is set at the end of WaitToset, so nothing runs during the count-in.
        if (Setted)
        {
            // Song time comes from SongEndTime, not from the audio source, because the source is
            // set to loop below and would not stop on its own.
            if (Time.time < SongEndTime)
            {
                ActionResetterMethod();
                
                TrickAccumulatingMethod();

                MovingMethod();

                SkatingControlsMethod();

                TrickPerformerMethod();

                // The audible song loops so it is still playing when MutingM fades it out.
                if (!MusicBoxes[1].GetComponent<AudioSource>().loop)
                {
                    MusicBoxes[1].GetComponent<AudioSource>().loop = true;
                }
            }
            else
            {
                // After the song window the player's speed is driven to zero while the capsule
                // keeps easing to its target.
                MovingMethod2();                

                // Ending waits until the player is not in PlayerAnims[0] and is back in Skating,
                // so a trick in progress finishes first.
                if (!PlayerAmminator.IsPlaying(PlayerAnims[0]))
                {
                    if (CurrPlayerState == PlayerStates.Skating)
                    {
                        // After a jump trick, ending also waits until a short ray 0.13 units down
                        // from the player hits something, meaning the player has landed.
                        if (JumpTrick)
                        {
                            Vector3 TempPos = PlayerS.transform.position;

                            // Physics.Linecast hits any collider in its path, including the
                            // player's own if the segment starts inside it.
                            if (Physics.Linecast(TempPos, TempPos + (Vector3.down * 0.13f)))
                            {
                                Trackingtong.AuSourceStopper(OtherSfxBox.GetComponent<AudioSource>());
                                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[3].Clip);

                                // StopAllCoroutines cancels any pending WaitToTrick, so no trick
                                // can start after the ending begins.
                                StopAllCoroutines();
                                Beater.Stop();
                                Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");

                                PlayerAmminator.Play(PlayerAnims[0]);

                                // Scores are fixed here, before Muting, from the beats counted
                                // during the song.
                                ScoresFillerMethod();

                                Going = Directions.Idle;

                                CurrState = States.Muting;
                            }
                        }
                        else
                        {
                            Trackingtong.AuSourceStopper(OtherSfxBox.GetComponent<AudioSource>());
                            Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[3].Clip);

                            StopAllCoroutines();
                            Beater.Stop();
                            Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");

                            PlayerAmminator.Play(PlayerAnims[0]);

                            ScoresFillerMethod();

                            Going = Directions.Idle;

                            CurrState = States.Muting;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Schedules one trick at a time while the player skates, has banked tricks and more than 1.5 s
    /// of song remain.
    /// </summary>
    void TrickPerformerMethod()
    {
        switch (CurrPlayerState)
        {
            case PlayerStates.Skating:
                if (AccumulatedTricks > 0)
                {
                    if(Time.time < SongEndTime - 1.5f)
                    {
                        // PrePlayerState becomes Skating when a trick is scheduled and Tricking
                        // when it begins, so no second coroutine starts while one is waiting.
                        if (PrePlayerState != PlayerStates.Skating)
                        {
                            StartCoroutine(WaitToTrick(Random.Range(TrickTimes[0], TrickTimes[1])));
                            PrePlayerState = PlayerStates.Skating;
                        }
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Waits a random time in the TrickTimes range, then plays one of six trick animations chosen
    /// with equal odds and spends one banked trick.
    /// </summary>
    IEnumerator WaitToTrick(float TempTime)
    {
        yield return new WaitForSeconds(TempTime);

        CurrPlayerState = PlayerStates.Tricking;

        // RandomizerMethod(6, 0, 6000, 0) splits 0 to 5999 into six blocks of 1000, for example
        // 2450 gives case 2; even cases are jump tricks with AuClips[0], odd cases are ground
        // tricks with AuClips[1].
        switch (RandomizerMethod(6, 0, 6000, 0))
        {
            case 0:
                PlayerAmminator.Play(PlayerAnims[2]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[0].Clip);

                JumpTrick = true;
                break;

            case 1:
                PlayerAmminator.Play(PlayerAnims[5]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[1].Clip);

                JumpTrick = false;
                break;

            case 2:
                PlayerAmminator.Play(PlayerAnims[3]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[0].Clip);

                JumpTrick = true;
                break;

            case 3:
                PlayerAmminator.Play(PlayerAnims[6]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[1].Clip);

                JumpTrick = false;
                break;

            case 4:
                PlayerAmminator.Play(PlayerAnims[4]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[0].Clip);

                JumpTrick = true;
                break;

            case 5:
                PlayerAmminator.Play(PlayerAnims[7]);

                Trackingtong.Testtem(PlayerS.GetComponent<AudioSource>(), AuClips[1].Clip);

                JumpTrick = false;
                break;
        }

        // A trick is spent even if it was scheduled before the song ended, because
        // StopAllCoroutines is the only way this coroutine is cancelled.
        AccumulatedTricks -= 1;

        // Back to Tricking so TrickPerformerMethod can schedule the next trick only after
        // TrickAminCompleted has set the player back to Skating.
        PrePlayerState = PlayerStates.Tricking;
    }

    /// <summary>
    /// Handles turning: joystick button 4 turns a right-moving player left, joystick button 5 turns
    /// a left-moving player right, and Escape turns either way; during jump tricks turning is
    /// blocked.
    /// </summary>
    void SkatingControlsMethod()
    {
        // Skating audio is updated every frame before input, whatever the player state.
        SkatingAudioM();

        switch (CurrPlayerState)
        {
            // Idle has no case, so no turn input is read when the player is idle.
            case PlayerStates.Skating:
                switch (Going)
                {
                    case Directions.GoingRight:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4"))
                        {
                            Going = Directions.GoingLeft;
                            InverseSpritteMethod();
                        }
                        // The Escape check runs after the button check, so a button press and
                        // Escape in the same frame turn twice and end up in the first direction.
                        if (Keyboard.current.escapeKey.wasPressedThisFrame)
                        {
                            Going = Directions.GoingLeft;
                            InverseSpritteMethod();
                        }
                        break;

                    case Directions.GoingLeft:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
                        {
                            Going = Directions.GoingRight;
                            InverseSpritteMethod();
                        }
                        if (Keyboard.current.escapeKey.wasPressedThisFrame)
                        {
                            Going = Directions.GoingRight;
                            InverseSpritteMethod();
                        }
                        break;
                }
                break;

            case PlayerStates.Tricking:
                // The completion callback is set every Tricking frame, so the trick animation
                // ending always reaches TrickAminCompleted.
                PlayerAmminator.AnimationCompleted = TrickAminCompleted;
                switch (Going)
                {
                    case Directions.GoingRight:
                        // JumpTrick blocks turning during jump tricks; ground tricks can still be
                        // turned.
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4") && !JumpTrick)
                        {
                            Going = Directions.GoingLeft;
                            InverseSpritteMethod();
                        }
                        if (Keyboard.current.escapeKey.wasPressedThisFrame && !JumpTrick)
                        {
                            Going = Directions.GoingLeft;
                            InverseSpritteMethod();
                        }
                        break;

                    case Directions.GoingLeft:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !JumpTrick)
                        {
                            Going = Directions.GoingRight;
                            InverseSpritteMethod();
                        }
                        if (Keyboard.current.escapeKey.wasPressedThisFrame && !JumpTrick)
                        {
                            Going = Directions.GoingRight;
                            InverseSpritteMethod();
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Keeps the rolling sound source on the player and loops AuClips[2] while the skate or ground
    /// trick animations play, stopping it otherwise.
    /// </summary>
    void SkatingAudioM()
    {
        OtherSfxBox.transform.position = PlayerS.transform.position;
        // PlayerAnims 1, 5, 6 and 7 are the plain skate and the three ground tricks from
        // WaitToTrick; jump animations 2, 3 and 4 and idle 0 stop the sound.
        if (PlayerAmminator.IsPlaying(PlayerAnims[1]) || PlayerAmminator.IsPlaying(PlayerAnims[5]) || PlayerAmminator.IsPlaying(PlayerAnims[6]) || PlayerAmminator.IsPlaying(PlayerAnims[7]))
        {
            Trackingtong.PlayLoopedOnSpecific(OtherSfxBox.GetComponent<AudioSource>(), AuClips[2].Clip);
        }
        else 
        {
            Trackingtong.AuSourceStopper(OtherSfxBox.GetComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Called by the animator when a trick animation ends: returns the player to the skate loop and
    /// to Skating, and removes itself as the callback.
    /// </summary>
    void TrickAminCompleted(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        switch (JumpTrick)
        {
            case true:
                // After a jump trick the sprite has a 50% chance to flip; Going is not changed.
                switch (RandomizerMethod(2, 0, 6000, 0))
                {
                    case 0:
                        PlayerAmminator.Play(PlayerAnims[1]);
                        break;

                    case 1:
                        PlayerSpritter.FlipX = !PlayerSpritter.FlipX;
                        PlayerAmminator.Play(PlayerAnims[1]);
                        break;
                }
                break;

            case false:
                PlayerAmminator.Play(PlayerAnims[1]);
                break;
        }

        // Clearing the callback keeps later skate animation completions from running this method.
        Minator.AnimationCompleted = null;
       
        // Setting Skating lets TrickPerformerMethod schedule the next banked trick.
        CurrPlayerState = PlayerStates.Skating;
    }

    /// <summary>
    /// Flips only the facing; movement direction is held in Going.
    /// </summary>
    void InverseSpritteMethod()
    {
        PlayerSpritter.FlipX = !PlayerSpritter.FlipX;
    }

    /// <summary>
    /// Used after the song window: same capsule logic as MovingMethod, but the target speed is
    /// always 0, so the player stops in either direction.
    /// </summary>
    void MovingMethod2()
    {
        switch (Going)
        {
            case Directions.GoingRight:
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")
                {
                    SpeedSetterMethod(0);
                    CapsHandlerMethod(CapsHeigh + CapsDiff);
                }
                else
                {
                    SpeedSetterMethod(0);
                    CapsHandlerMethod(CapsHeigh);
                }
                break;

            case Directions.GoingLeft:
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")
                {
                    SpeedSetterMethod(0);
                    CapsHandlerMethod(CapsHeigh + CapsDiff);
                }
                else
                {
                    SpeedSetterMethod(0);
                    CapsHandlerMethod(CapsHeigh);
                }
                break;
        }
    }

    /// <summary>
    /// Drives horizontal speed from Going and slows to 70% while a jump frame shows, for example
    /// SkatingSpeed 4 gives 2.8 in the air, and −4 or −2.8 going left.
    /// </summary>
    void MovingMethod()
    {
        switch (Going)
        {
            case Directions.GoingRight:
                // A jump is found by the current sprite's name matching one of six jump frames, so
                // renamed sprites would count as ground frames.
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")
                {
                    // In the air the capsule target rises by CapsDiff over the normal skating
                    // height.
                    SpeedSetterMethod(SkatingSpeed * 0.7f);
                    CapsHandlerMethod(CapsHeigh + CapsDiff);
                }
                else
                {
                    SpeedSetterMethod(SkatingSpeed);
                    CapsHandlerMethod(CapsHeigh);
                }
                break;

            case Directions.GoingLeft:
                if (PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 1" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 2" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 3" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 4" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 5" || PlayerSpritter.CurrentSprite.name == "Masked Kid Skate Jump 6")
                {
                    SpeedSetterMethod(-SkatingSpeed * 0.7f);
                    CapsHandlerMethod(CapsHeigh + CapsDiff);
                }
                else
                {
                    SpeedSetterMethod(-SkatingSpeed);
                    CapsHandlerMethod(CapsHeigh);
                }
                break;
        }
    }

    /// <summary>
    /// Moves the capsule height one JumpSpeed step per frame toward the target; there is no clamp,
    /// so it ends within one step of the target rather than on it.
    /// </summary>
    void CapsHandlerMethod(float TargetHeight)
    {
        if (CapCaps.height < TargetHeight)
        {
            CapCaps.height += JumpSpeed;
        }
        else if (CapCaps.height > TargetHeight)
        {
            CapCaps.height -= JumpSpeed;
        }
    }

    /// <summary>
    /// Sets the player's movement vector to the target x speed, keeping the current vertical
    /// velocity and zero z, but only when the x velocity differs.
    /// </summary>
    void SpeedSetterMethod(float TargetSpeed)
    {
        if (PlayerS.GetComponent<Rigidbody>().velocity.x != TargetSpeed)
        {
            // Movement goes through Explore_Movement's MovementVector rather than through the
            // Rigidbody.
            Explorer.MovementVector = new Vector3(TargetSpeed, PlayerS.GetComponent<Rigidbody>().velocity.y, 0);
        }
    }

    /// <summary>
    /// Banks one trick each time HitAmount reaches RequiredHits, for example with RequiredHits 4
    /// the fourth hit adds a trick and resets the count; with RequiredHits at 0 or below a trick is
    /// banked every frame.
    /// </summary>
    void TrickAccumulatingMethod()
    {
        if (HitAmount >= RequiredHits)
        {
            AccumulatedTricks += 1;
            HitAmount = 0;
        }
    }

    /// <summary>
    /// Scales Allegador by how much song is left: InverseLerp with the end first gives 1 at
    /// SongStartTime and 0 at SongEndTime.
    /// </summary>
    void AllegranteManagerMethod()
    {
        Beatter.Allegrante = Allegador * Mathf.InverseLerp(SongEndTime, SongStartTime, Time.time);
    }

    /// <summary>
    /// Turns the two detectors' Beated flags into single events on their rising edges, each latched
    /// until the flag goes false again.
    /// </summary>
    void ActionResetterMethod()
    {
        // Beatter follows the muted source, which runs PreNoteTime ahead, so prompts spawn ahead
        // of the audible beat.
        switch (Beatter.Beated)
        {
            case false:
                if (BeatAction)
                {
                    BeatAction = false;
                }
                break;

            case true:
                if (!BeatAction)
                {
                    // Four lanes with equal odds: RandomizerMethod(4, 0, 1400, 0) uses blocks of
                    // 350, and lanes 0 to 3 sit at −3, −1, 1 and 3 times SpawnOffX from this
                    // object.
                    int TestInt = RandomizerMethod(4, 0, 1400, 0);
                    switch (TestInt)
                    {
                        case 0:
                            SpawnPrompsMethod(TestInt, -3);
                            break;
                        case 1:
                            SpawnPrompsMethod(TestInt, -1);
                            break;
                        case 2:
                            SpawnPrompsMethod(TestInt, 1);
                            break;
                        case 3:
                            SpawnPrompsMethod(TestInt, 3);
                            break;
                    }

                    // Each spawned prompt raises the score divisor, so PercentageMethod measures
                    // against every beat in the song.
                    SongBeats += AddPerBeat;

                    BeatAction = true;
                }
                break;
        }

        // AuxBeatter follows the audible source, so the Beater pulse matches what the player
        // hears.
        switch (AuxBeatter.Beated)
        {
            case false:
                if (BeatAction2)
                {
                    BeatAction2 = false;
                }
                break;

            case true:
                if (!BeatAction2)
                {
                    MakeBeaterPlayMethod();

                    BeatAction2 = true;
                }
                break;
        }
    }

    /// <summary>
    /// Restarts the Beater animation from the "Beat 14" sprite so each beat shows the full pulse
    /// even if the last one has not finished.
    /// </summary>
    void MakeBeaterPlayMethod()
    {
        Beater.Stop();
        Beater.gameObject.GetComponent<tk2dSprite>().SetSprite("Beat 14");
        Beater.Play();
    }

    /// <summary>
    /// Locks the player into the minigame, fades in the stage, then prepares volume, capsule and
    /// trick state before switching to Playing.
    /// </summary>
    void StartingMethod()
    {
        // Runs once per entry: velocity is zeroed, Explore_Movement is set to LooseLess, the idle
        // animation plays, and the player faces flipped.
        if (Explorer.Over_State != Explore_Movement.Player_States.LooseLess)
        {
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Explorer.Over_State = Explore_Movement.Player_States.LooseLess;
            PlayerAmminator.Play(PlayerAnims[0]);
            PlayerSpritter.FlipX = true;
        }

        // Fade-in steps all sprites from Spritters[0]'s alpha, and progress is checked on the last
        // sprite.
        if (Spritters[Spritters.Length - 1].color.a < 1)
        {
            for (int i = 0; i < Spritters.Length; i++)
            {
                Spritters[i].color = new Color(255, 255, 255, Spritters[0].color.a + Fader);
            }
        }
        else
        {
            // Forces alpha to exactly 1 after the last fade step.
            BlankerMethod(1);

            // On the first run the inspector volume is stored; on later runs that stored volume
            // replaces the zero left by MutingM.
            if (!Volermer)
            {
                BaseSongVoler = MusicBoxes[1].GetComponent<AudioSource>().volume;
                Volermer = true;
            }
            else
            {
                MusicBoxes[1].GetComponent<AudioSource>().volume = BaseSongVoler;
            }

            // CapCaps is set in OverManagerMethod before any handler runs, and the capsule is
            // reset to the skating height so a run starts on the ground.
            if (CapCaps != null)
            {
                CapCaps.height = CapsHeigh;
            }

            JumpTrick = false;

            // PreKating differs from Skating, so TrickPerformerMethod may schedule the first
            // trick.
            PrePlayerState = PlayerStates.PreKating;

            CurrState = States.Playing;
        }
    }

    /// <summary>
    /// Sets every stage sprite's alpha at once; 0 hides them and 1 makes them fully opaque.
    /// </summary>
    void BlankerMethod(float Setter)
    {
        for (int i = 0; i < Spritters.Length; i++)
        {
            Spritters[i].color = new Color(255, 255, 255, Setter);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Every 2 to 3 seconds spawns a prompt in a random lane and then starts a new copy of itself,
    /// so it runs until coroutines are stopped.
    /// </summary>
    IEnumerator TestSpawnerRutine()
    {
        yield return new WaitForSeconds(Random.Range(2f, 3f));

        int TestInt = RandomizerMethod(4, 0, 1400, 0);
        switch (TestInt)
        {
            case 0:
                SpawnPrompsMethod(TestInt, -3);
                break;
            case 1:
                SpawnPrompsMethod(TestInt, -1);
                break;
            case 2:
                SpawnPrompsMethod(TestInt, 1);
                break;
            case 3:
                SpawnPrompsMethod(TestInt, 3);
                break;
        }

        StartCoroutine(TestSpawnerRutine());
    }

    /// <summary>
    /// Sets the prompt prefab's TimerDiffer to PreNoteTime, then spawns it from the pool at its
    /// lane offset of Xoffset × SpawnOffX on this object's x, with y and z unchanged.
    /// </summary>
    void SpawnPrompsMethod(int ComponentIndex, float Xoffset)
    {
        Promps[ComponentIndex].GetComponent<ButtomPrompScript>().TimerDiffer = PreNoteTime;

        ObjectPool.Spawn(Promps[ComponentIndex], new Vector3(this.transform.position.x + (SpawnOffX * Xoffset), this.transform.position.y, this.transform.position.z));
    }

    //Pool method, gimme the possibilities of outcomes, the range of the outcomes and the outcome array and iwll give you back your value, unless its not at range for some reason
    int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
    {
        // Range with ints excludes Max, so results run from Min to Max − 1, and each outcome i
        // covers a block of Max / Possibilities values starting at 0.
        int TempRandomin = UnityEngine.Random.Range(Min, Max);
        // Blocks start at 0, not at Min, so the split is even only with Min at 0; when Max is not
        // a multiple of Possibilities, values past the last block return the given Returner, for
        // example Max 1000 and 3 outcomes give blocks of 333, and 999 falls through.
        int Divider = Max / Possibilities;

        for (int i = 0; i < Possibilities; i++)
        {
            if (TempRandomin >= Divider * i && TempRandomin < Divider * (i + 1))
            {
                Returner = i;
                break;
            }
        }

        // Returner, passed in, is the fallback when no block matched.
        return Returner;
    }

    /// <summary>
    /// Looks for the current Track in AllegroTracks by reference; the first match overrides
    /// RequiredHits, Beatter's band count and beat duration, and no match keeps the inspector
    /// values.
    /// </summary>
    void CheckForAllegro()
    {
        for (int i = 0; i < AllegroTracks.Count; i++)
        {
            if (Track == AllegroTracks[i].Track)
            {
                RequiredHits = AllegroTracks[i].BeatsPerTrick;
                Beatter.NumberOfBands = (Mathf.RoundToInt(AllegroTracks[i].Bands));
                Beatter.BeatDuration = AllegroTracks[i].BeatDuration;
                return;
            }
        }
    }

    /// <summary>
    /// Sets text, colour and sprite for the rating on the Textert component, then spawns it from
    /// the pool at a random point around the camera base; Miss and Boo play no sound, Normal and
    /// Good share ButtonGoodPress.
    /// </summary>
    public void TextSpawnerMethod(TypeOfHits Type)
    {
        // TextMesh and tk2dSprite are both read from Textert, so the pooled object needs both
        // components.
        TextMesh TempTester = Textert.GetComponent<TextMesh>();
        tk2dSprite TempSpritter = Textert.GetComponent<tk2dSprite>();

        switch (Type)
        {
            case TypeOfHits.Miss:
                TempTester.color = TextertColors[0];
                TempTester.text = "Miss";
                TempSpritter.SetSprite("miss");
                break;

            case TypeOfHits.Baw:
                TempTester.color = TextertColors[1];
                TempTester.text = "Boo";
                TempSpritter.SetSprite("boo");
                break;

            case TypeOfHits.Normal:
                Trackingtong.PlayOneShotOnSecondary(ButtonGoodPress);
                TempTester.color = TextertColors[2];
                TempTester.text = "Normal";
                TempSpritter.SetSprite("normal");
                break;

            case TypeOfHits.Good:
                Trackingtong.PlayOneShotOnSecondary(ButtonGoodPress);
                TempTester.color = TextertColors[3];
                TempTester.text = "Good";
                TempSpritter.SetSprite("good");
                break;

            case TypeOfHits.Perfect:
                Trackingtong.PlayOneShotOnSecondary(ButtonPerfectPress);
                TempTester.color = TextertColors[4];
                TempTester.text = "Perfect";
                TempSpritter.SetSprite("perfect");
                break;
        }

        // Position is CameraBaseTrans ± TextertXs[0] in x and ± TextertYs[0] in y, with this
        // object's z; only the first entry of each range array is used.
        ObjectPool.Spawn(Textert, new Vector3(CameraBaseTrans.position.x + Random.Range(-TextertXs[0], TextertXs[0]), CameraBaseTrans.position.y + Random.Range(-TextertYs[0], TextertYs[0]), this.transform.position.z));
    }

    /// <summary>
    /// Same as the other overload, except Sounds decides whether Normal, Good and Perfect play
    /// their press sounds.
    /// </summary>
    public void TextSpawnerMethod(TypeOfHits Type, bool Sounds)
    {
        TextMesh TempTester = Textert.GetComponent<TextMesh>();
        tk2dSprite TempSpritter = Textert.GetComponent<tk2dSprite>();

        switch (Type)
        {
            case TypeOfHits.Miss:
                TempTester.color = TextertColors[0];
                TempTester.text = "Miss";
                TempSpritter.SetSprite("miss");
                break;

            case TypeOfHits.Baw:
                TempTester.color = TextertColors[1];
                TempTester.text = "Boo";
                TempSpritter.SetSprite("boo");
                break;

            case TypeOfHits.Normal:
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary(ButtonGoodPress);
                }

                TempTester.color = TextertColors[2];
                TempTester.text = "Normal";
                TempSpritter.SetSprite("normal");
                break;

            case TypeOfHits.Good:
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary(ButtonGoodPress);
                }

                TempTester.color = TextertColors[3];
                TempTester.text = "Good";
                TempSpritter.SetSprite("good");
                break;

            case TypeOfHits.Perfect:
                if (Sounds)
                {
                    Trackingtong.PlayOneShotOnSecondary(ButtonPerfectPress);
                }

                TempTester.color = TextertColors[4];
                TempTester.text = "Perfect";
                TempSpritter.SetSprite("perfect");
                break;
        }

        ObjectPool.Spawn(Textert, new Vector3(CameraBaseTrans.position.x + Random.Range(-TextertXs[0], TextertXs[0]), CameraBaseTrans.position.y + Random.Range(-TextertYs[0], TextertYs[0]), this.transform.position.z));
    }
#endregion

}
