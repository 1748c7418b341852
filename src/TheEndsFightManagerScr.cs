/*
 * Runs the closing boss scene as one of two per-frame state machines, picked once at start from a
 * saved preference: a scripted mock fight or the final fight. Start caches components, hides the
 * boss pieces, pools the glitch and heartbeat effects, then boots the chosen mode. Each Update
 * checks for player death, then advances the current state one step. Most steps wait on a dialog
 * closing, a Time.time deadline held in the float lists, or a pooled effect clone vanishing. The
 * player, its movement script, the boss manager and the music box are shared across every step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheEndsFightManagerScr : MonoBehaviour
{
    public List<FloatsBuilder> FinalValues = new List<FloatsBuilder>();//0FinalTalkWaiting //1FinalTalkHelp //2FinalTalkTimer //3FinalTalkTimerToWait
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();//0Mock1st, 1MockLast, 2MockWatchFinal, 3FinalPreSpawn, 4FinalPostSpawn, 5FinalPreOthers, 6FinalPreClear
    public PrefsBuilderScript FinalFightPref;
    public GameObject FakeTitleObjt;
    public GameObject TrueTitleObjt;
    public GameObject PrePlatsEliDialog;
    public GameObject PostPlatsEliDialog;
    /// <summary>
    /// Helper instance used for every player and music-box lookup and music-box command in this
    /// class.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Player cached by PlayerFinderM; it stays null until that lookup succeeds, which also keeps
    /// PlayerDeathDetectM idle.
    /// </summary>
    private GameObject PlayerS;
    /// <summary>
    /// Movement script of the cached player, set on the call after PlayerS is found; its being
    /// non-null is what lets PlayerFinderM return true.
    /// </summary>
    private Explore_Movement Explorer;
    public GameObject CameraObjt;
    private TriCameraFollowScr CameraMan;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public GameObject PuzzleMan;
    public GameObject PuzzleManShadow;
    public GameObject EndsManAnchor;
    public GameObject EndsManManagerObjt;
    private PuzzleFightManagerScr EndsManManagerScr;
    public GameObject EndsManHead;
    public GameObject EndsManHat;
    public GameObject EndsManLeftHand;
    public GameObject EndsManRightHand;
    public GameObject EndsManHeadShadow;
    public GameObject EndsManHatShadow;
    public GameObject EndsManLeftHandShadow;
    public GameObject EndsManRightHandShadow;
    public GameObject PlatsAnchor;
    public DialogPlatsSpawnerScr PlatsSpawnerScr;
    public DialogPlatsManagerScr PlatsManagerScr;
    public GameObject InitialPlat;
    public GameObject InSceneMusicBox;
    /// <summary>
    /// Heartbeats repeated after the first one; reset to 0 when the PuzzleMan dialog ends and
    /// compared against the rounded Beats value.
    /// </summary>
    private int IncsCounter;
    public List<FloatsBuilder> MockValues;//0TimeSwitch, //1Before, //2Current, //3TimeToMove, //4Beats, //5MinRange, //6MaxRange, //7OldPuzzleMemory, //8MockPuzzleMemory
    /// <summary>
    /// True once the current glitch or heartbeat clone has been found and stored in CurrentFab;
    /// each state that spawns a new effect clears it so the next clone is searched for again.
    /// </summary>
    private bool LookedAtFab;
    public Component GlitchFab;
    public Component HeartbeatFab;
    /// <summary>
    /// Last effect clone found by CheckIfSomeActiveInHeararchyM; read every frame while LookedAtFab
    /// is true, even after the clone deactivates.
    /// </summary>
    private GameObject CurrentFab;
    public AudioClip MockSong;
    public AudioClip FinalSong;
    public AudioClip FinalBattleSong;
    public AudioClip FinalMetronome;
    /// <summary>
    /// Frames of held silence, counted from the first frame the music box is seen stopped, before
    /// the final song is started.
    /// </summary>
    private int FramesToPlayFinalSong = 160;
    public enum OverControlModes
    {
        MockFight,
        FinalFight
    }
    public OverControlModes OverMode;
    public enum MockFightModes
    {
        PlayerFalling,
        AwaitingLanding,
        LandedWaiting,
        FirstGlitching,
        PuzzleManTalking,
        HeartBeating,
        AfterBeatsHolding,
        HeadGlitching,
        HatGlitching,
        LeftHandGlitching,
        RightHandGlitching,
        EndManTalking,
        EndsManFighting,
        AfterGlitches,
        ThisIsItTalking,
        MockShockwaving,
    }
    public MockFightModes MockState;
    public enum FinalFightModes
    {
        Booting,
        Talking1,
        AwaitingPlatClimb,
        Talking2,
        OtherPlatsSpawning,
        Talking3,
        PickingUpIniPlats,
        Talking4,
        FinalFighting,
        AwaitingFreeHits,
        FreeHitting,
    }
    public FinalFightModes FinalState;
    /// <summary>
    /// SettedAuger is set once the playing box has been moved to its saved sample positions;
    /// SettedSilenceFames once the silence deadline in finalSongFrameHolder is fixed. Neither is
    /// reset, so each step happens at most once per scene load.
    /// </summary>
    private bool SettedAuger;
    private bool SettedSilenceFames;
    private int finalSongFrameHolder;
    void Start()
    {
        // OverBootM must run before the mode boot because it caches the component references and
        // decides the OverMode this switch reads.
        OverBootM();
        switch (OverMode)
        {
            case OverControlModes.MockFight:
                MockBootM();
                break;
            case OverControlModes.FinalFight:
                FinalBootM();
                break;
        }
    }
    void MockBootM()
    {
        PrePlatsEliDialog.SetActive(true);
        PostPlatsEliDialog.SetActive(false);
        EndsManAnchor.SetActive(true);
        PuzzleManShadow.SetActive(false);
        EndsManHeadShadow.SetActive(false);
        EndsManHatShadow.SetActive(false);
        EndsManLeftHandShadow.SetActive(false);
        EndsManRightHandShadow.SetActive(false);
        // The mock opening starts muted; EndsManFighting switches the box back to Normal. The boss
        // pieces stay hidden here and appear one by one during the glitch states.
        Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
        MockState = MockFightModes.PlayerFalling;
    }
    void FinalBootM()
    {
        PrePlatsEliDialog.SetActive(false);
        PostPlatsEliDialog.SetActive(true);
        EndsManAnchor.SetActive(true);
        PuzzleManShadow.SetActive(false);
        // Unlike the mock boot, every boss piece and shadow is shown at once, with the manager
        // Inactive and each piece Glitched; FinalChillEndManM reasserts this every frame until the
        // free hits.
        EndsManHeadShadow.SetActive(true);
        EndsManHatShadow.SetActive(true);
        EndsManLeftHandShadow.SetActive(true);
        EndsManRightHandShadow.SetActive(true);
        EndsManHead.SetActive(true);
        EndsManHat.SetActive(true);
        EndsManLeftHand.SetActive(true);
        EndsManRightHand.SetActive(true);
        EndsManManagerObjt.SetActive(true);
        EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Inactive;
        EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Glitched;
        EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Glitched;
        EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        FinalState = FinalFightModes.Booting;
    }
    void OverBootM()
    {
        CameraMan = CameraObjt.GetComponent<TriCameraFollowScr>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        EndsManManagerScr = EndsManManagerObjt.GetComponent<PuzzleFightManagerScr>();
        // Everything boss-related starts hidden; each mode boot re-enables what that mode needs.
        PuzzleMan.SetActive(false);
        EndsManAnchor.SetActive(false);
        EndsManManagerObjt.SetActive(false);
        EndsManHead.SetActive(false);
        EndsManHat.SetActive(false);
        EndsManLeftHand.SetActive(false);
        EndsManRightHand.SetActive(false);
        PlatsAnchor.SetActive(false);
        InitialPlat.SetActive(false);
        // Both effect prefabs are pooled here because the mock states spawn them through
        // ObjectPool.Spawn.
        ObjectPool.CreatePool(GlitchFab);
        ObjectPool.CreatePool(HeartbeatFab);
        // PlayerPrefs.GetInt returns 0 for a missing key; the final fight runs only when the
        // stored value equals the preference's expected value, and anything else falls back to the
        // mock fight.
        if (PlayerPrefs.GetInt(FinalFightPref.PrefName) == FinalFightPref.PrefValue)
        {
            OverMode = OverControlModes.FinalFight;
        }
        else
        {
            OverMode = OverControlModes.MockFight;
        }
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        // Death is checked before any state step, so a dead player halts this script and the boss
        // manager in the same frame.
        PlayerDeathDetectM();
        switch (OverMode)
        {
            case OverControlModes.MockFight:
                MockFightManagerM();
                break;
            case OverControlModes.FinalFight:
                FinalFightManagerM();
                break;
        }
    }
    void PlayerDeathDetectM()
    {
        // PlayerS is set only through PlayerFinderM, so this does nothing until the player is
        // cached. Disabling this component stops Update entirely.
        if (PlayerS != null && PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth <= 0)
        {
            EndsManManagerScr.enabled = false;
            this.enabled = false;
        }
    }

    void FinalFightManagerM()
    {
        switch (FinalState)
        {
            case FinalFightModes.Booting:
                FinalSongSettingM();
                // With no music box found yet, the scene's own box and its battle and beat sources
                // are started and the state stays Booting. Once a box is found, a muted one is set
                // Normal and FinalBottingM waits for the player.
                if (Trackingtong.MusicBoxFinder() == null)
                {
                    InitialPlat.SetActive(true);
                    InSceneMusicBox.SetActive(true);
                    InSceneMusicBox.GetComponent<AudioSource>().Play();
                    InSceneMusicBox.GetComponent<MusicBoxScript>().BattleSoul.GetComponent<AudioSource>().Play();
                    InSceneMusicBox.GetComponent<MusicBoxScript>().BeatSoul.GetComponent<AudioSource>().Play();
                }
                else
                {
                    if (Trackingtong.MusicBoxFinder().SceneType == MusicBoxScript.SceneTypes.Muted)
                    {
                        Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
                    }
                    FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                    FinalBottingM();
                }
                break;
            case FinalFightModes.Talking1:
                FinalSongSettingM();
                // Talking1 and AwaitingPlatClimb still force a muted box back to Normal; the later
                // states no longer do.
                if (Trackingtong.MusicBoxFinder().SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
                }
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking1M();
                break;
            case FinalFightModes.AwaitingPlatClimb:
                FinalSongSettingM();
                if (Trackingtong.MusicBoxFinder().SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
                }
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalAwaitingPlatClimbM();
                break;
            case FinalFightModes.Talking2:
                FinalSongSettingM();
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking2M();
                break;
            case FinalFightModes.OtherPlatsSpawning:
                FinalSongSettingM();
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalPlatsWaitingM();
                break;
            case FinalFightModes.Talking3:
                FinalSongSettingM();
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking3M();
                break;
            case FinalFightModes.PickingUpIniPlats:
                FinalSongSettingM();
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalPickingUpPlatsM();
                break;
            case FinalFightModes.Talking4:
                FinalSongSettingM();
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking4M();
                break;
            case FinalFightModes.AwaitingFreeHits:
                FinalSongSettingM();
                // CurrMemory is zeroed and the boss kept glitched on every frame until the player
                // starts fighting.
                EndsManManagerScr.CurrMemory = 0;
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Glitched);
                FinalAwaitingFreeHitsM();
                break;
            case FinalFightModes.FreeHitting:
                // FreeHitting skips FinalChillEndManM, so the manager keeps the Vulnerable state
                // set on entry.
                FinalSongSettingM();
                FinalFreeHittingM();
                break;
            case FinalFightModes.FinalFighting:
                // In FinalFighting only the song logic runs here; the Idle states set on entry are
                // left to the boss manager.
                FinalSongSettingM();
                break;
            default:

                break;
        }
    }
    void FinalFreeHittingM()
    {
        BossHealthPointsScript BossHp = EndsManHead.GetComponent<BossHealthPointsScript>();
        // The head's HP is floored at half its maximum during free hits; with MaxHp 100, any value
        // below 50 is raised back to 50.
        if (BossHp.CurrentHp < (BossHp.MaxHp / 2))
        {
            BossHp.CurrentHp = (BossHp.MaxHp / 2);
        }
        // The outcome is decided when the player returns to Exploring. At full HP the boss is made
        // vulnerable again and the state stays FreeHitting. Below full, the dialog platforms are
        // cleared, the true title is shown, every piece and the manager are set Idle, and
        // FinalFighting begins.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            if (BossHp.CurrentHp >= BossHp.MaxHp)
            {
                EndsManManagerScr.CurrMemory = 0;
                EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Vulnerable;
                EndsManManagerScr.CurrMemory = 0;
                FinalState = FinalFightModes.FreeHitting;
            }
            else
            {
                EndsManManagerScr.PlatsSpawnerScr.ClearPlatsM();
                EndsManManagerScr.LeftFirstCombat = true;
                TrueTitleObjt.SetActive(true);
                EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Idle;
                EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Idle;
                EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Idle;
                EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Idle;
                EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Idle;
                FinalState = FinalFightModes.FinalFighting;
            }
        }
    }
    void FinalAwaitingFreeHitsM()
    {
        // Waits for the player to switch to Fighting on their own, then opens the boss to hits.
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            EndsManManagerScr.CurrMemory = 0;
            EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Vulnerable;
            EndsManManagerScr.CurrMemory = 0;
            FinalState = FinalFightModes.FreeHitting;
        }
    }
    void FinalTalking4M()
    {
        // Dialogger being disabled marks the end of the dialog started in the previous state.
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            FinalState = FinalFightModes.AwaitingFreeHits;
        }
    }
    void FinalPickingUpPlatsM()
    {
        bool SpawnedAll = true;
        // Passes only when every Platters slot holds an object that is inactive in the hierarchy.
        // A null slot blocks it, while a zero-length array passes on the first frame.
        for (int i = 0; i < PlatsManagerScr.Platters.Length; i++)
        {
            if (PlatsManagerScr.Platters[i] != null)
            {
                if (PlatsManagerScr.Platters[i].activeInHierarchy)
                {
                    SpawnedAll = false;
                }
            }
            else
            {
                SpawnedAll = false;
            }
        }
        if (SpawnedAll)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[6].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking4;
        }
    }
    void FinalTalking3M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            FinalState = FinalFightModes.PickingUpIniPlats;
        }
    }
    void FinalPlatsWaitingM()
    {
        // FinalValues[0] is the deadline set in FinalTalking2M; leaving Talking2 at time 10 with
        // FinalValues[3] at 4 opens the next dialog on the first frame after time 14.
        FinalValues[2].ParamValue = Time.time;
        if (FinalValues[2].ParamValue > FinalValues[0].ParamValue)
        {
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking3;
        }
    }
    void FinalTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            // The player is held in Interacting, facing right, while the other platforms appear.
            // PlatsAnchor is enabled here for the first time since OverBootM hid it.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            FinalValues[2].ParamValue = Time.time;
            FinalValues[1].ParamValue = FinalValues[2].ParamValue;
            FinalValues[0].ParamValue = FinalValues[1].ParamValue + FinalValues[3].ParamValue;
            PlatsAnchor.SetActive(true);
            FinalState = FinalFightModes.OtherPlatsSpawning;
        }
    }
    void FinalAwaitingPlatClimbM()
    {
        // Both the platform's PlayerOnThis flag and the player's ground check must hold on the
        // same frame before the next dialog starts.
        if (InitialPlat.GetComponent<DialogPlatformScr>().PlayerOnThis && Explorer.GroundBelow)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking2;
        }
    }
    void FinalSongSettingM()
    {
        // Runs every frame of every final state and does nothing while no music box is found.
        if (Trackingtong.MusicBoxFinder() != null)
        {
            if (Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().isPlaying == false)
            {
                // The silence deadline is fixed only once, on the first frame the box is stopped;
                // at frame 1000 with FramesToPlayFinalSong 160, the song starts at frame 1160.
                if (SettedSilenceFames == false)
                {
                    finalSongFrameHolder = Time.frameCount + FramesToPlayFinalSong;
                    SettedSilenceFames = true;
                }
                if (Time.frameCount >= finalSongFrameHolder)
                {
                    // After the deadline, this start call repeats on every frame the box still
                    // reports not playing.
                    Trackingtong.MakeTotalMusicBoxPlay(FinalSong, FinalBattleSong, FinalMetronome, true, true, true);
                    Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Normal);
                }
                else
                {
                    // Until the deadline, all three sources are held at their saved sample
                    // positions with looping off, the main source at pitch zero and stopped.
                    Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Zero);
                    Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().pitch = 0;
                    Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().timeSamples = PlayerPrefs.GetInt("FinalSongTimer");
                    Trackingtong.MusicBoxFinder().BattleSoul.timeSamples = PlayerPrefs.GetInt("FinalSongTimer2");
                    Trackingtong.MusicBoxFinder().BeatSoul.timeSamples = PlayerPrefs.GetInt("FinalSongTimer3");
                    Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().loop = false;
                    Trackingtong.MusicBoxFinder().BattleSoul.loop = false;
                    Trackingtong.MusicBoxFinder().BeatSoul.loop = false;
                    Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().Stop();
                }
            }
            else
            {
                if (SettedAuger == false)
                {
                    // Only while the main source is under 2 seconds in are the three sources moved
                    // to their saved positions, and only once, so playback continues from the
                    // points those PlayerPrefs values hold.
                    if (Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().time < 2)
                    {
                        Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().timeSamples = PlayerPrefs.GetInt("FinalSongTimer");
                        Trackingtong.MusicBoxFinder().BattleSoul.timeSamples = PlayerPrefs.GetInt("FinalSongTimer2");
                        Trackingtong.MusicBoxFinder().BeatSoul.timeSamples = PlayerPrefs.GetInt("FinalSongTimer3");
                        Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().loop = false;
                        Trackingtong.MusicBoxFinder().BattleSoul.loop = false;
                        Trackingtong.MusicBoxFinder().BeatSoul.loop = false;
                        SettedAuger = true;
                    }
                }
                else
                {
                    // Once the silence path has run, pitch rises 0.3 per second and is clamped at
                    // 1; from pitch 0 that takes about 3.3 seconds.
                    if (SettedSilenceFames)
                    {
                        if (Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().pitch < 1)
                        {
                            Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().pitch += 0.3f * Time.deltaTime;
                        }
                        else
                        {
                            Trackingtong.MusicBoxFinder().GetComponent<AudioSource>().pitch = 1;
                        }
                    }
                }
            }
        }

    }
    void FinalTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            // Looks the player up again into a local and empties its burst energy before the
            // platform climb.
            GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
            PlayerS.GetComponent<Explore_Movement>().CurrBurstEnergy = 0;
            FinalState = FinalFightModes.AwaitingPlatClimb;
        }
    }
    void FinalBottingM()
    {
        // Nothing happens until PlayerFinderM reports the player cached, which takes at least
        // three frames.
        if (PlayerFinderM())
        {
            // The first shadow is pointed at the initial platform; Target is written only when it
            // differs.
            if (PlatsManagerScr.ShadowsScrs[0].Target != InitialPlat)
            {
                PlatsManagerScr.ShadowsScrs[0].Target = InitialPlat;
            }
            Trackingtong.ObjectCheckEnabler(PlatsManagerScr.Shadows[0]);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            // The first dialog waits until the spawner's GUI colour alpha reaches zero, with the
            // player held facing left.
            if (GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>().GuiColor.a <= 0)
            {
                InitialPlat.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Right270;
                InitialPlat.SetActive(true);
                Dialogger.Dialogs = Dialogs[3].Dialogs;
                Dialogger.enabled = true;
                PlatsSpawnerScr.PosHandler.RottDown();
                FinalState = FinalFightModes.Talking1;
            }
        }
    }
    void FinalChillEndManM(PuzzleFightManagerScr.Staters OverStater)
    {
        // Sets the manager to the given state and all four pieces to Glitched. The final states
        // call this every frame before FreeHitting, so any change the boss scripts make to these
        // states is overwritten.
        EndsManManagerScr.CurrState = OverStater;
        EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Glitched;
        EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Glitched;
        EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
    }
    void MockFightManagerM()
    {
        switch (MockState)
        {
            case MockFightModes.PlayerFalling:
                MockPlayerFallingM();
                break;
            case MockFightModes.AwaitingLanding:
                MockAwaitingLandingM();
                break;
            case MockFightModes.LandedWaiting:
                MockLandedWaitingM();
                break;
            case MockFightModes.FirstGlitching:
                MockFirstGlitchM();
                break;
            case MockFightModes.PuzzleManTalking:
                MockPuzzleManTalkingM();
                break;
            case MockFightModes.HeartBeating:
                MockHearbeatingM();
                break;
            case MockFightModes.AfterBeatsHolding:
                MockPostHeartbeatingM();
                break;
            case MockFightModes.HeadGlitching:
                // The piece states chain Head, Hat, LeftHand, RightHand, then AfterGlitches; each
                // passes its next state and the shadow shown with that piece.
                MockPieceGlitchM(EndsManHead, MockFightModes.HatGlitching, EndsManHeadShadow);
                break;
            case MockFightModes.HatGlitching:
                MockPieceGlitchM(EndsManHat, MockFightModes.LeftHandGlitching, EndsManHatShadow);
                break;
            case MockFightModes.LeftHandGlitching:
                MockPieceGlitchM(EndsManLeftHand, MockFightModes.RightHandGlitching, EndsManLeftHandShadow);
                break;
            case MockFightModes.RightHandGlitching:
                MockPieceGlitchM(EndsManRightHand, MockFightModes.AfterGlitches, EndsManRightHandShadow);
                break;
            case MockFightModes.AfterGlitches:
                MockAfterGlitchesM();
                break;
            case MockFightModes.EndManTalking:
                MockEndManTalkingM();
                break;
            case MockFightModes.EndsManFighting:
                // EndsManFighting only unmutes the box and stays put until EndTheMockFightM
                // changes the state.
                if (Trackingtong.MusicBoxFinder().SceneType == MusicBoxScript.SceneTypes.Muted)
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
                }
                break;
            case MockFightModes.MockShockwaving:
                MockShockwavingM();
                break;
            case MockFightModes.ThisIsItTalking:
                MockFinalTalkingM();
                break;
        }
    }
    void MockShockwavingM()
    {
        // Waits until no active object named after the head's shockwave prefab plus "(Clone)"
        // remains.
        if (!GameObject.Find(EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().ShockwaveFab.name + "(Clone)"))
        {
            Explorer.GetComponent<DialogScript>().enabled = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // Turns the player toward the boss: on side walls by rotation alone, on floor and
            // ceiling by comparing x with the head. The Back180 comparison is reversed, so player
            // x 2 and head x 5 faces right on Normal0 but left on Back180.
            switch (Explorer.CurrRott)
            {
                case Explore_Movement.PlayerRotts.Right270:
                    Explorer.left = true;
                    Explorer.right = false;
                    break;
                case Explore_Movement.PlayerRotts.Left90:
                    Explorer.left = false;
                    Explorer.right = true;
                    break;
                case Explore_Movement.PlayerRotts.Normal0:
                    if (PlayerS.transform.position.x < EndsManHead.transform.position.x)
                    {
                        Explorer.left = false;
                        Explorer.right = true;
                    }
                    else
                    {
                        Explorer.left = true;
                        Explorer.right = false;
                    }
                    break;
                case Explore_Movement.PlayerRotts.Back180:
                    if (PlayerS.transform.position.x > EndsManHead.transform.position.x)
                    {
                        Explorer.left = false;
                        Explorer.right = true;
                    }
                    else
                    {
                        Explorer.left = true;
                        Explorer.right = false;
                    }
                    break;
            }
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            MockState = MockFightModes.ThisIsItTalking;
        }
    }
    void MockFinalTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // The state never changes after this, so once the dialog closes, the parenting, the
            // Interacting hold and enabling the manager's scene-switching object repeat every
            // frame.
            PlayerS.transform.parent = this.transform;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            EndsManManagerScr.SceneSwitchingObjt.SetActive(true);
        }
    }
    public void EndTheMockFightM()
    {
        // Public hook that ends the fighting phase; MockShockwavingM then waits for the shockwave
        // to finish.
        MockState = MockFightModes.MockShockwaving;
    }
    void MockEndManTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // Hands control to the boss manager in Idle and restores the camera value saved on
            // landing.
            FakeTitleObjt.SetActive(true);
            EndsManManagerScr.enabled = true;
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Idle;
            CameraMan.CameraVals[11].ParamValue = MockValues[7].ParamValue;
            MockState = MockFightModes.EndsManFighting;
        }
    }
    void MockAfterGlitchesM()
    {
        // Lasts a single frame: it opens the EndsMan dialog and moves on straight away.
        Dialogger.Dialogs = Dialogs[1].Dialogs;
        Dialogger.enabled = true;
        MockState = MockFightModes.EndManTalking;
    }
    void MockPieceGlitchM(GameObject Piece, MockFightModes NextState, GameObject Shadowd)
    {
        // Follows the same three-phase wait as MockFirstGlitchM: find the glitch clone, act while
        // it is active, then wait a random delay after it disappears.
        MockValues[2].ParamValue = Time.time;
        if (LookedAtFab == false)
        {
            if (CheckIfSomeActiveInHeararchyM(GlitchFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }

        }
        else
        {
            if (CurrentFab.activeInHierarchy)
            {
                if (CheckForFabberStaterM())
                {
                    // Only the first piece finds PuzzleMan still active, so swapping to the
                    // EndsMan manager and starting the mock song happen once.
                    if (PuzzleMan.activeInHierarchy)
                    {
                        EndsManManagerObjt.SetActive(true);
                        PuzzleMan.SetActive(false);
                        PuzzleManShadow.SetActive(false);
                        Trackingtong.MakeTotalMusicBoxPlay(MockSong, true, true, true);
                        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal);
                    }
                    if (Piece.activeInHierarchy == false)
                    {
                        Piece.SetActive(true);
                        Shadowd.SetActive(true);
                    }
                }
                // While the clone is active the deadline is pushed forward every frame, so the
                // random delay is counted from when it disappears; vanishing at time 20 with a 1
                // to 3 range fires between 21 and 23.
                MockValues[1].ParamValue = MockValues[2].ParamValue;
                MockValues[0].ParamValue = MockValues[1].ParamValue + UnityEngine.Random.Range(MockValues[5].ParamValue, MockValues[6].ParamValue);
            }
            else
            {
                if (MockValues[2].ParamValue > MockValues[0].ParamValue)
                {
                    LookedAtFab = false;
                    // The next glitch is spawned and the manager disabled on entering the next
                    // state; after RightHand this glitch carries into AfterGlitches.
                    ObjectPool.Spawn(GlitchFab);
                    EndsManManagerScr.enabled = false;
                    MockState = NextState;
                }
            }
        }
    }
    void MockPostHeartbeatingM()
    {
        MockValues[2].ParamValue = Time.time;
        if (CurrentFab.activeInHierarchy)
        {
            MockValues[1].ParamValue = MockValues[2].ParamValue;
            MockValues[0].ParamValue = MockValues[1].ParamValue + UnityEngine.Random.Range(MockValues[5].ParamValue, MockValues[6].ParamValue);
        }
        else
        {
            if (MockValues[2].ParamValue > MockValues[0].ParamValue)
            {
                LookedAtFab = false;
                // Beats is rounded to an int. With Beats 3 the counter goes from 0 to 3 through
                // three extra heartbeats, so four play in all before the head glitch.
                if (IncsCounter >= Mathf.RoundToInt(MockValues[4].ParamValue))
                {
                    ObjectPool.Spawn(GlitchFab);
                    MockState = MockFightModes.HeadGlitching;
                }
                else
                {
                    IncsCounter++;
                    ObjectPool.Spawn(HeartbeatFab);
                    MockState = MockFightModes.HeartBeating;
                }
            }
        }
    }
    void MockHearbeatingM()
    {
        // Waits until the heartbeat clone is found, then moves on as soon as it is Drawing; the
        // wait after the beat happens in MockPostHeartbeatingM.
        if (LookedAtFab == false)
        {
            if (CheckIfSomeActiveInHeararchyM(HeartbeatFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }
        }
        else
        {
            if (CheckForFabberStaterM())
            {
                MockState = MockFightModes.AfterBeatsHolding;
            }
        }
    }
    void MockPuzzleManTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // The counter is reset here because this is where the first heartbeat is spawned.
            LookedAtFab = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            ObjectPool.Spawn(HeartbeatFab);
            IncsCounter = 0;
            MockState = MockFightModes.HeartBeating;
        }
    }
    void MockFirstGlitchM()
    {
        if (LookedAtFab == false)
        {
            if (CheckIfSomeActiveInHeararchyM(GlitchFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }
        }
        else
        {
            // While the glitch is active and Drawing, PuzzleMan and its shadow are shown. Once the
            // held clone is inactive, the first dialog begins; CurrentFab keeps the reference,
            // which is how that end is seen.
            if (CurrentFab.activeInHierarchy)
            {
                if (CheckForFabberStaterM())
                {
                    if (PuzzleMan.activeInHierarchy == false)
                    {
                        PuzzleMan.SetActive(true);
                        PuzzleManShadow.SetActive(true);
                    }
                }
            }
            else
            {
                Dialogger.Dialogs = Dialogs[0].Dialogs;
                Dialogger.enabled = true;
                MockState = MockFightModes.PuzzleManTalking;
            }
        }
    }
    bool CheckForFabberStaterM()
    {
        // Reports whether the stored clone's glitch or heartbeat script is in its Drawing state;
        // an object with neither script yields false.
        bool ItIs = false;
        if (CurrentFab.GetComponent<ScreenGlitcherFab>())
        {
            if (CurrentFab.GetComponent<ScreenGlitcherFab>().CurrState == ScreenGlitcherFab.Staters.Drawing)
            {
                ItIs = true;
            }
        }
        else
        {
            if (CurrentFab.GetComponent<ScreenHeartbeatFab>())
            {
                if (CurrentFab.GetComponent<ScreenHeartbeatFab>().CurrState == ScreenHeartbeatFab.Staters.Drawing)
                {
                    ItIs = true;
                }
            }
        }
        return ItIs;
    }
    bool CheckIfSomeActiveInHeararchyM(string ObjtNamer)
    {
        // GameObject.Find returns only active objects, so a deactivated pooled clone is not found;
        // on a hit the object is stored in CurrentFab.
        bool ItDid = false;
        if (GameObject.Find(ObjtNamer))
        {
            CurrentFab = GameObject.Find(ObjtNamer);
            ItDid = true;
        }
        return ItDid;
    }
    void MockLandedWaitingM()
    {
        // Waits until the TimeToMove delay set on landing has passed, then spawns the first
        // glitch.
        MockValues[2].ParamValue = Time.time;
        if (MockValues[2].ParamValue > MockValues[0].ParamValue)
        {
            LookedAtFab = false;
            ObjectPool.Spawn(GlitchFab);
            MockState = MockFightModes.FirstGlitching;
        }
    }
    void MockAwaitingLandingM()
    {
        MockValues[2].ParamValue = Time.time;
        if (Explorer.GroundBelow)
        {
            // The camera's value 11 is swapped for the mock value, and the old one is kept in
            // MockValues[7] for MockEndManTalkingM to restore. The landing time starts the
            // TimeToMove deadline.
            MockValues[7].ParamValue = CameraMan.CameraVals[11].ParamValue;
            CameraMan.CameraVals[11].ParamValue = MockValues[8].ParamValue;
            MockValues[1].ParamValue = MockValues[2].ParamValue;
            MockValues[0].ParamValue = MockValues[1].ParamValue + MockValues[3].ParamValue;
            MockState = MockFightModes.LandedWaiting;
        }
    }
    void MockPlayerFallingM()
    {
        if (PlayerFinderM())
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            // The player is set to x 0 and z 0 at its current height, held in Interacting and
            // facing right.
            PlayerS.transform.position = new Vector3(0, PlayerS.transform.position.y, 0);
            MockState = MockFightModes.AwaitingLanding;
        }
    }
    bool PlayerFinderM()
    {
        // Does one lookup step per call and returns true only when Explorer was already cached on
        // entry. The first call finds PlayerS; the second caches Explorer and sets its HUD offset,
        // rotation mode and a zero rotation; the third returns true. If the player lookup yields
        // null, the first step repeats.
        bool SomeNull = true;
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
                Explorer.BattleHuDOffset = new Vector3(-0.32f, 0.16f, -1f);
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                PlayerS.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
            SomeNull = false;
        }
        return SomeNull;
    }
}
