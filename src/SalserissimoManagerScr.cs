/*
 * Runs a multi-phase boss encounter in Unity; UberM is called from every Update frame and
 * dispatches on a layered set of state enums. Before combat, a non-combat machine handles talking
 * to and feeding the starting figure until it sinks, and StartFightM then hands control to the
 * combat branch. In combat, OverCombatState picks which body part (back, side or tail) is active,
 * and each part runs its own sub-state machine. Many transitions happen in tk2d AnimationCompleted
 * callbacks that are registered every frame, or in coroutines timed from the Values list. Shared
 * health lives in SalserissimoHealth and is mirrored into every appendage health script and
 * clamped per inside phase. Music-time dance windows interrupt attacks, and the final phase lowers
 * the lava, plays victory music, runs a last dialog and writes PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single MonoBehaviour that owns every phase of the fight. Most numeric tuning is read by index
/// from Values, clip names from Anims and audio from Sounds, so reordering those inspector lists
/// changes behaviour everywhere in the class.
/// </summary>
public class SalserissimoManagerScr : MonoBehaviour
{
    /// <summary>
    /// Debris and teleport offsets read by index: entry 0 is added to y, one of entries 1 to 3 is
    /// picked at random for x (Random.Range with int bounds 1 and 4 excludes 4), and entry 5 is
    /// added to z.
    /// </summary>
    public List<FloatsBuilder> DebrisShootingOffsets = new List<FloatsBuilder>();
    /// <summary>
    /// Animation clip names passed to MakeAnimPlay and IsPlaying by index; entry 15 is the back's
    /// resting animation used after most attacks.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Indexed tuning list. Not all of it is static: Start overwrites entries 0, 1 and 6,
    /// StartFightM overwrites 1, SpewingM stores a deadline in 62 and MakeFinalDescendM stores a
    /// timeout in 64.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Dialog sets chosen by index for the intro, repeat, feeding, after-feeding, final and
    /// post-rise conversations (entries 0 to 5).
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// PlayerPrefs keys by index: entry 0 marks that the first talk happened, entry 1 marks that
    /// the wanted item was given, entry 2 marks that some other item was given.
    /// </summary>
    [SerializeField] private List<StringsBuilder> PrefList = new List<StringsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Raised by one each time the player leaves the inside after health passed a phase threshold.
    /// Above 1 it turns on the back smoke in SpewingPlayerM; above 2 StartCountdownM uses an 82
    /// second timer.
    /// </summary>
    public int FightDamageLevel;
    /// <summary>
    /// Inclusive range of "WorldEnemy" numbers whose prefs are zeroed when the final dialog ends.
    /// </summary>
    public int EnemyPrefStartNumber;
    public int EnemyPrefEndNumber;
    /// <summary>
    /// Helper instance used for animation, audio, randomness, camera shake and finding the player;
    /// every sound and clip change goes through it.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Start setup
    public GameObject TitleObjt;
    public GameObject StartSalserissimo;
    tk2dSpriteAnimator StartMinator;
    public GameObject StartSmoker;
    public GameObject SideSalserissimo;
    tk2dSprite SideSpritter;
    tk2dSpriteAnimator SideMinator;
    public GameObject BackSalserissimo;
    tk2dSprite BackSpritter;
    tk2dSpriteAnimator BackMinator;
    public GameObject SalserissimoTail;
    tk2dSpriteAnimator TailMinator;
    public BossHealthPointsScript[] AppendagesHealthScrs;
    public int SalserissimoHealth;
    /// <summary>
    /// One third of the starting health using integer division, e.g. 100 gives 33, so the phase
    /// thresholds are 66 and 33.
    /// </summary>
    int HealthFracts;
    /// <summary>
    /// Target position used while BackSalseroFollow is MovingToSpecific; only x is chosen, y and z
    /// are copied from the back's position at the time it is set.
    /// </summary>
    Vector3 BackSalseroSpecificPos;
    /// <summary>
    /// Set by WaitToDropM four seconds after sinking begins; SinkingM only moves the starting
    /// figure down while it is true.
    /// </summary>
    bool Dropping;
    /// <summary>
    /// Remembers that the hurt sound already played for the current showing of the hurt sprite, so
    /// it plays once per showing rather than every frame.
    /// </summary>
    bool BlnkSound;

    //Main setup
    public int IdOfWant;
    public GameObject StartBlocker;
    public GameObject SinkingAnchor;
    public GameObject BackTrackingObjt;
    public GameObject ArenaCenterObjt;
    public ParticleSystem BackSpewParticles;
    public Component DebrisPrefab;
    public Component DebrisParticles;
    public Component LifeDebriDrop;
    bool Downed;
    /// <summary>
    /// Earliest time the next death explosion may spawn; MakeBoomsM pushes it forward by
    /// BoomTimeOffset after each spawn.
    /// </summary>
    float BoomTime;
    float BoomTimeOffset = 0.2f;

    //Tail attack
    int MaxTailThrusters;
    int TailThrustersCounter;
    /// <summary>
    /// Set after the tail hits the player once, so PlayerDamageAndToss2 deals damage only once per
    /// tracking cycle; MakeTailTrackM clears it.
    /// </summary>
    bool TailHitter;

    //Dance attack
    float TimeFract;
    /// <summary>
    /// Number of dance slots the dance window is split into, and the length of DanceOption.
    /// </summary>
    int DancingFractioner = 8;
    /// <summary>
    /// Least number of moves with option value 4 or more that DancingDetectionM guarantees among
    /// the generated options.
    /// </summary>
    int MinDanceOpens = 2;
    int[] DanceOption;
    /// <summary>
    /// Id handed to MakeEatingM; FightEatingDelgatorM branches on it once the eating animation
    /// finishes.
    /// </summary>
    int EatedID;
    int MouthOpens;
    float DancingTime;
    float StartDanceTime;
    float EndDanceTime;
    /// <summary>
    /// Third BoxCollider on the back object, enabled during dances and mirrored to the side the
    /// back faces.
    /// </summary>
    BoxCollider EatingTrigger;

    //Erupt attack
    public GameObject SideParticlesObjt;
    ParticleSystem SideParticler;
    public GameObject VerticalShine;
    public GameObject HorizontalShine;
    int ProjectilesCounter;
    int MaxProjectiles;
    PlatformScript ConveyorBeltPlatScr;
    public GameObject ConveyorBeltObjt;
    bool FinishedErupting;
    /// <summary>
    /// Handle to the currently scheduled debris coroutine so it can be stopped before a new one is
    /// started.
    /// </summary>
    IEnumerator DebrisSpawningRutine;

    //Spewing attack
    public GameObject SmokedParticler;
    private float ArenaCenter;
    /// <summary>
    /// Left and right limits of the back's spewing sweep, set in Start as the arena centre minus
    /// and plus Values[24].
    /// </summary>
    private float MinSpewingPosX;
    private float MaxSpewingPosX;

    //Cutting side attacks
    bool Slashed;
    /// <summary>
    /// Extra x added to the player's position while the back follows; vertical slash prep sets it
    /// to plus or minus Values[19], and choosing and dance start reset it to zero.
    /// </summary>
    float FollowOffsetActX;
    BoxCollider VerticalSlashTrigger;
    BoxCollider HorizontalSlashTrigger;

    //Falling down attack
    public Component DeathBooms;
    bool SlashHitter;

    //Winning falling
    public GameObject WinLeftMeausreObjt;
    public GameObject WinRightBlocker;
    public GameObject FinalConvoMeasureObjt;
    public SalseroGateScr GateScr;
    public GameObject FrontSmokeManager;
    public GameObject BackSmokeManager;
    public GameObject ElTerryble;
    public GameObject EscapingFabObjt;
    public GameObject FinalTurnOff;
    /// <summary>
    /// Ensures the first frame of the final fall drops the player from the belt before anything
    /// else.
    /// </summary>
    bool KilledBands;

    //Music stuff
    [SerializeField] private GameObject MusicBoxObjt;
    public MusicBoxScript MusicBoxScr;
    AudioSource MusicBoxSource;
    [SerializeField] private GameObject OtherBoxObjt;

    //Waiting
    IEnumerator BackWaiterRutine;

    //Conveyor belt
    RaycastHit Hitts;
    GameObject SwitchObjt;
    /// <summary>
    /// Tells ConveyorBeltBackOn whether a switch under the player was disabled and has to be
    /// switched back on.
    /// </summary>
    bool FoundSwitch;

    //Inies
    [SerializeField] private GameObject EnterDoorObjt;
    SalserisimoEnterDoorScr EnterDoorScr;
    SalserissimoCountdownScr CountDowner;
    /// <summary>
    /// One flag per back attack in an appearance; AddBackCounterM sets the next free flag and
    /// BackChoosingM makes the back descend once the last flag is set.
    /// </summary>
    bool[] BackCounters;
    /// <summary>
    /// Guards the one-time setup in PlayerSpewingM; FightFallingDelgatorM clears it before the next
    /// time the back becomes enterable.
    /// </summary>
    bool StartedSpew;
    /// <summary>
    /// Guards the one-time music, water and smoke handling in SpewingPlayerM; cleared together with
    /// StartedSpew.
    /// </summary>
    bool Spewed;
    /// <summary>
    /// Prevents more than one countdown halving per player attack while inside; DamageDetectingM
    /// clears it when the player is exploring or back at selecting.
    /// </summary>
    bool Halved;
    bool InCombated;
    /// <summary>
    /// Camera follow speed saved when the player is spewed out, restored when the back returns to
    /// choosing.
    /// </summary>
    float SpeedHolder;

    //Dialoges
    bool DiffAttacked;
    bool MadeMusic;
    /// <summary>
    /// Time at which the victory intro is treated as finished and the victory loop takes over.
    /// </summary>
    float VictIntroTime;
    public AudioClip VictoryIntro;
    public AudioClip VictoryLoop;
    /// <summary>
    /// False until the first ChoosingModeM call, which always raises the back and shows the title.
    /// </summary>
    bool FirstAppeareace;
    /// <summary>
    /// Set when a dance window interrupts the side or tail, so the next ChoosingModeM raises the
    /// back; cleared whenever a part finishes its normal descent.
    /// </summary>
    bool MakeBackUp;
    /// <summary>
    /// Set when the back finishes its normal descent, so the next choice is only side or tail;
    /// cleared when either of those activates.
    /// </summary>
    bool JustHidBack;

    //Player
    GameObject PlayerS;
    public Explore_Movement Explorer;
    [SerializeField] private LocalLavaManager LavaManager;
    [SerializeField] private SalserissimoStringsScr StringsSpawner;
    [SerializeField] private Character_Follow CameraMan;
    DialogScript Dialogger;
    /// <summary>
    /// Starting health captured in Start; healing never raises health past it.
    /// </summary>
    int MaxHealth;

    //States
    public NonCombatStates CurrNonCombatState;
    NonCombatStates TalkNonCombatState;
    NonCombatStates TargetNonCombatState;
    public OverCombatStates OverCombatState;
    public BackCombatStates CurrBackState;
    BackCombatStates TargetCombatState;
    public BackSpewingSides BackSpewSide;
    public SideCombatStates CurrSideState;
    public TailCombatStates CurrTailState;
    public BackSalserissimoFollowModes BackSalseroFollow;
    public CameraStates CameraMode;
    public InsidesStates CurrInsideState;
    public InsidesStates PreInsideState;
    public AttackModes PrevAttack;

    /// <summary>
    /// Top-level combat phase. The combat branch in UberM has no case for Insided or Done, so in
    /// those states only the per-frame health and follow work runs.
    /// </summary>
    public enum OverCombatStates : int
    {
        AwaitingStart = 0,
        Choosing = 1,
        BackActive = 2,
        SideActive = 3,
        TailHitting = 4,
        Insided = 5,
        Done = 6,
        FinalFalling = 7,
        FinalTalkingM = 8,
        AfterRiseTalking = 9,
    }

    /// <summary>
    /// Pre-fight phases. Done means the fight has started and UberM switches to the combat branch
    /// for good.
    /// </summary>
    public enum NonCombatStates : int
    {
        NonCombatIdle = 0,
        NonCombatTalking = 1,
        NonCombatEating = 2,
        NonCombatAfterEat = 3,
        NonCombatSinking = 4,
        Done = 5,
    }

    /// <summary>
    /// Back body part sub-states. Inactive skips the whole switch, and Waiting only checks for a
    /// dance window until WaitToBackAttack moves it on.
    /// </summary>
    public enum BackCombatStates : int
    {
        Rising = 0,
        Descending = 1,
        Choosing = 2,
        Dancing = 3,
        PreppingSlashV = 4,
        SlashingV = 5,
        PreppingSlashH = 6,
        SlashingH = 7,
        PreppingEruption = 8,
        Erupting = 9,
        PreppingSpewing = 10,
        Spewing = 11,
        Eating = 12,
        Hurting = 13,
        Falling = 14,
        Enterable = 15,
        Inactive = 16,
        Waiting = 17,
        SpewingPlayer = 18,
        Insided = 19,
        Healing = 20,
    }

    /// <summary>
    /// Tail sub-states; Inactive has no handler, so the tail does nothing while another part is
    /// active.
    /// </summary>
    public enum TailCombatStates : int
    {
        Ascending = 0,
        Descending = 1,
        Upping = 2,
        Downing = 3,
        Tracking = 4,
        Inactive = 5,
    }

    /// <summary>
    /// Side sub-states; Hidding and Inactive have no per-frame handler, and the WaitToHideSide
    /// coroutine moves Hidding on.
    /// </summary>
    public enum SideCombatStates : int
    {
        Rising = 0,
        Descending = 1,
        FlamerPrepping = 2,
        Flaming = 3,
        Hidding = 4,
        Inactive = 5,
    }

    public enum BackSpewingSides : int
    {
        AtLeft = 0,
        AtRight = 1,
    }

    /// <summary>
    /// How BackSalserissimoFollowingM moves the back each frame: not at all, lerping after the
    /// player, snapping to the player's x, or lerping to BackSalseroSpecificPos.
    /// </summary>
    public enum BackSalserissimoFollowModes : int
    {
        None = 0,
        Following = 1,
        Tracking = 2,
        MovingToSpecific = 3,
    }

    public enum CameraStates : int
    {
        Normal = 0,
        InBigCombat = 1,
        Inside = 2,
    }

    public enum AttackModes : int
    {
        None = 0,
        CuttingV = 1,
        CuttingH = 2,
        Erupting = 3,
        BackSpewing = 4,
        SideSpewing = 5,
        Tailing = 6,
    }

    /// <summary>
    /// Which trip inside the boss the player is on; the phase value selects the health threshold
    /// used by the clamping methods.
    /// </summary>
    public enum InsidesStates : int
    {
        Outside = 0,
        FirstIn = 1,
        SecondIn = 2,
        ThirdIn = 3,
        FirstIn2 = 4,
    }

    /// <summary>
    /// Caches components, sizes the back counters and records camera defaults. It has to run before
    /// UberM because the dispatch reads these caches without null checks.
    /// </summary>
    void Start()
    {
        MaxHealth = SalserissimoHealth;
        // Integer thirds of health drive every phase threshold; HealthFillerM sets each
        // appendage's MaxHp to the full value.
        HealthFracts = SalserissimoHealth / 3;
        HealthFillerM(SalserissimoHealth);
        StartMinator = StartSalserissimo.GetComponent<tk2dSpriteAnimator>();
        SideSpritter = SideSalserissimo.GetComponent<tk2dSprite>();
        SideMinator = SideSalserissimo.GetComponent<tk2dSpriteAnimator>();
        BackSpritter = BackSalserissimo.GetComponent<tk2dSprite>();
        BackMinator = BackSalserissimo.GetComponent<tk2dSpriteAnimator>();
        EnterDoorScr = EnterDoorObjt.GetComponent<SalserisimoEnterDoorScr>();
        TailMinator = SalserissimoTail.GetComponent<tk2dSpriteAnimator>();
        // Number of back attacks per appearance, rounded from Values[18]; e.g. 3.6 gives four
        // flags.
        BackCounters = new bool[Mathf.RoundToInt(Values[18].ParamValue)];
        Dialogger = GetComponent<DialogScript>();
        // Relies on the back object having at least three BoxColliders in this order: vertical
        // slash, horizontal slash, eating.
        BoxCollider[] Holee = BackSalserissimo.GetComponents<BoxCollider>();
        VerticalSlashTrigger = Holee[0];
        HorizontalSlashTrigger = Holee[1];
        EatingTrigger = Holee[2];
        ArenaCenter = ArenaCenterObjt.transform.position.x;
        // The pools have to exist before ObjectPool.Spawn is used for debris, particles or life
        // drops.
        ObjectPool.CreatePool(DebrisPrefab);
        ObjectPool.CreatePool(DebrisParticles);
        ObjectPool.CreatePool(LifeDebriDrop);
        SideParticler = SideParticlesObjt.GetComponent<ParticleSystem>();
        CountDowner = GetComponent<SalserissimoCountdownScr>();
        MinSpewingPosX = ArenaCenter - Values[24].ParamValue;
        MaxSpewingPosX = ArenaCenter + Values[24].ParamValue;
        MusicBoxScr = MusicBoxObjt.GetComponent<MusicBoxScript>();
        MusicBoxSource = MusicBoxObjt.GetComponent<AudioSource>();
        Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
        Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[0].Clip);
        ConveyorBeltPlatScr = ConveyorBeltObjt.GetComponent<PlatformScript>();
        // The camera's starting distance and height are stored so CameraHeighSetterM can restore
        // them in Normal mode.
        Values[0].ParamValue = CameraMan.Explore_Distance;
        Values[1].ParamValue = CameraMan.Heigh_for_Explore;
        // Midpoint between the two camera height bounds, e.g. 2 and 10 give 6; the combat camera
        // offset is measured away from it.
        Values[6].ParamValue = (Values[4].ParamValue + Values[5].ParamValue) / 2f;
    }

    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Per-frame dispatcher. Nothing runs until the player is found, and the frame that finds it
    /// returns early. The camera setter runs every frame in both branches.
    /// </summary>
    void UberM()
    {
        if (PlayerS == null)
        {
            // Keeps searching every frame until a player object exists.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }
        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        CameraHeighSetterM();
        if (CurrNonCombatState != NonCombatStates.Done)
        {
            switch (CurrNonCombatState)
            {
                case NonCombatStates.NonCombatIdle:
                    //Nothing
                    break;
                case NonCombatStates.NonCombatTalking:
                    NonCombatTalkM();
                    break;
                case NonCombatStates.NonCombatEating:
                    KeepPlayerInteractingM();
                    NonCombatEatingM();
                    break;
                case NonCombatStates.NonCombatAfterEat:
                    NonCombatAfterEatingM();
                    break;
                case NonCombatStates.NonCombatSinking:
                    SinkingM();
                    break;
            }
        }
        else
        {
            // Health clamping, health syncing and back following run every combat frame before the
            // state handler, so handlers see clamped health and an updated back position.
            LifeRetainerM();
            HealthEqualizerM();
            BackSalserissimoFollowingM();
            switch (OverCombatState)
            {
                case OverCombatStates.AwaitingStart:
                    AwaitingCombatStartM();
                    break;
                case OverCombatStates.AfterRiseTalking:
                    AfterSalsaRiseTalkingM();
                    break;
                case OverCombatStates.Choosing:
                    ChoosingModeM();
                    break;
                case OverCombatStates.BackActive:
                    // Prepping and choosing states also check for a dance window first, so a music
                    // cue can cut off an attack before it fires.
                    if (CurrBackState != BackCombatStates.Inactive)
                    {
                        switch (CurrBackState)
                        {
                            case BackCombatStates.Rising:
                                BackRisingM();
                                break;
                            case BackCombatStates.Descending:
                                BackDescendingM();
                                break;
                            case BackCombatStates.Choosing:
                                DancingDetectionM();
                                BackChoosingM();
                                break;
                            case BackCombatStates.PreppingSlashV:
                                DancingDetectionM();
                                PreppingVerticalSlashM();
                                break;
                            case BackCombatStates.SlashingV:
                                VerticalSlashingM();
                                break;
                            case BackCombatStates.PreppingSlashH:
                                DancingDetectionM();
                                PreppingHorizontalSlashM();
                                break;
                            case BackCombatStates.SlashingH:
                                HorizontalSlashingM();
                                break;
                            case BackCombatStates.PreppingSpewing:
                                DancingDetectionM();
                                SpewingPreppingM();
                                break;
                            case BackCombatStates.Spewing:
                                DancingDetectionM();
                                SpewingM();
                                break;
                            case BackCombatStates.PreppingEruption:
                                DancingDetectionM();
                                EruptionPreppingM();
                                break;
                            case BackCombatStates.Erupting:
                                DancingDetectionM();
                                EruptingM();
                                break;
                            case BackCombatStates.Dancing:
                                DancingM();
                                break;
                            case BackCombatStates.Eating:
                                EatingM();
                                break;
                            case BackCombatStates.Hurting:
                                FightHurtingM();
                                break;
                            case BackCombatStates.Falling:
                                FightFallingM();
                                break;
                            case BackCombatStates.Enterable:
                                EnterAbleM();
                                break;
                            case BackCombatStates.SpewingPlayer:
                                SpewingPlayerM();
                                break;
                            case BackCombatStates.Insided:
                                // While the player is inside, the back's x is pinned once the last
                                // phase is won, and hits on the appendages are turned into
                                // countdown halving.
                                InsidedMoverM();
                                DamageDetectingM();
                                break;
                            case BackCombatStates.Waiting:
                                DancingDetectionM();
                                break;
                            case BackCombatStates.Healing:
                                BackHealingM();
                                break;
                        }
                    }
                    break;
                case OverCombatStates.SideActive:
                    // Only the side states with active work are handled; Hidding waits on
                    // WaitToHideSide.
                    switch (CurrSideState)
                    {
                        case SideCombatStates.Rising:
                            SideDancingDetectionM();
                            SideRisingM();
                            break;
                        case SideCombatStates.Descending:
                            SideDescendingM();
                            break;
                        case SideCombatStates.FlamerPrepping:
                            SideDancingDetectionM();
                            SideFlamePreppingM();
                            break;
                        case SideCombatStates.Flaming:
                            SideFlamingM();
                            break;
                    }
                    break;
                case OverCombatStates.TailHitting:
                    switch (CurrTailState)
                    {
                        case TailCombatStates.Ascending:
                            TailDancingDetectionM();
                            TailRisingM();
                            break;
                        case TailCombatStates.Descending:
                            TailDescendingM();
                            break;
                        case TailCombatStates.Upping:
                            TailThrustingM();
                            break;
                        case TailCombatStates.Downing:
                            TailRecedingM();
                            break;
                        case TailCombatStates.Tracking:
                            TailDancingDetectionM();
                            TailTrackingM();
                            break;
                    }
                    break;
                case OverCombatStates.FinalFalling:
                    // The victory music handler runs before the fall handler each frame so the
                    // music switch keeps progressing while the back falls.
                    MakeVictoryMusicM();
                    DefeaterFallingM();
                    break;
                case OverCombatStates.FinalTalkingM:
                    FinalTalkingM();
                    break;
            }
        }
    }

    /// <summary>
    /// Once the third inside trip has brought health to zero, moves WinRightBlocker to (Values[57],
    /// Values[58]) and pins the back's x at Values[56] every frame, keeping the back's y and z.
    /// </summary>
    private void InsidedMoverM()
    {
        if (CurrInsideState == InsidesStates.ThirdIn && SalserissimoHealth <= 0)
        {
            WinRightBlocker.transform.position = new Vector3(Values[57].ParamValue, Values[58].ParamValue, PlayerS.transform.position.z);
            Vector3 Holder = BackSalserissimo.transform.position;
            BackSalserissimo.transform.position = new Vector3(Values[56].ParamValue, Holder.y, Holder.z);
        }
    }

    /// <summary>
    /// Two-step music change. First it asks for the Muted scene type and waits until the main
    /// source has faded to 0.01 volume, then stops the music sources and starts the victory intro.
    /// Later, once the intro time has passed, it restarts the sources with the loop clip and
    /// returns the scene type to Normal, which also ends further work here.
    /// </summary>
    void MakeVictoryMusicM()
    {
        if (!MadeMusic)
        {
            if (MusicBoxScr.SceneType != MusicBoxScript.SceneTypes.Muted)
            {
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            }
            else if (MusicBoxSource.volume <= 0.01f)
            {
                MusicBoxScr.BeatSoul.Stop();
                MusicBoxScr.BattleSoul.Stop();
                MusicBoxSource.Stop();
                Trackingtong.PlayMusicSingleInSecondary(VictoryIntro);
                // For example, a 10 second intro with Values[59] at 0.5 makes the loop start 9.5
                // seconds later, letting it overlap the tail of the intro.
                VictIntroTime = Time.time + (VictoryIntro.length - Values[59].ParamValue);
                MadeMusic = true;
            }
        }
        else
        {
            if (MusicBoxScr.SceneType != MusicBoxScript.SceneTypes.Normal)
            {
                if (Time.time > VictIntroTime)
                {
                    MusicBoxScr.BeatSoul.Play();
                    MusicBoxScr.BattleSoul.Play();
                    MusicBoxSource.Play();
                    Trackingtong.StopMusicLoopedInSecondary();
                    MusicBoxScr.BeatSoul.clip = VictoryLoop;
                    MusicBoxScr.BattleSoul.clip = VictoryLoop;
                    MusicBoxSource.clip = VictoryLoop;
                    Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Public hook for other objects to drop a pooled life pickup at a point with no rotation.
    /// </summary>
    public void SpawnLifeDrop(Vector3 Pooser)
    {
        ObjectPool.Spawn(LifeDebriDrop, Pooser, Quaternion.Euler(Vector3.zero));
    }

    /// <summary>
    /// Re-registers the completion callback every frame while healing, so the callback fires when
    /// the healing animation ends.
    /// </summary>
    private void BackHealingM()
    {
        BackMinator.AnimationCompleted = BackHealingDelgatorM;
    }

    /// <summary>
    /// Plays the heal sound and refills health, then returns to dancing. For example, with
    /// MaxHealth 90, health 70 and Values[48] at 25, the sum is 95, so no health is added at all
    /// rather than a partial fill up to 90.
    /// </summary>
    void BackHealingDelgatorM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[17].Clip);
        // Health is refilled only if adding Values[48] stays within MaxHealth. The refill writes
        // health plus the amount.
        if (SalserissimoHealth + Mathf.RoundToInt(Values[48].ParamValue) <= MaxHealth)
        {
            HealthFillerM2(SalserissimoHealth + Mathf.RoundToInt(Values[48].ParamValue));
        }
        CurrBackState = BackCombatStates.Dancing;
    }

    /// <summary>
    /// Waits for the final dialog to close, then swaps music objects, records the defeat in
    /// PlayerPrefs, resets the listed world enemies and starts the escape countdown. Setting Done
    /// makes the combat switch stop calling this.
    /// </summary>
    private void FinalTalkingM()
    {
        if (!Dialogger.enabled)
        {
            MusicBoxObjt.SetActive(false);
            OtherBoxObjt.SetActive(true);
            PlayerPrefs.SetInt("SalserissimoDefeated", 1);
            PlayerPrefs.SetInt("SalserissimoDefeatedSequence", 1);
            PlayerPrefs.SetFloat("CameraCountdownVal", Values[49].ParamValue);
            // Both bounds are inclusive, so start 3 and end 5 reset enemies 3, 4 and 5 and their
            // bribed flags.
            for (int i = EnemyPrefStartNumber; i <= EnemyPrefEndNumber; i += 1)
            {
                PlayerPrefs.SetInt("WorldEnemy" + i, 0);
                PlayerPrefs.SetInt("WorldEnemy" + i + "Bribed", 0);
            }
            if (EscapingFabObjt != null && EscapingFabObjt.GetComponent<CameraCountDownScr>())
            {
                EscapingFabObjt.GetComponent<CameraCountDownScr>().enabled = true;
            }
            Trackingtong.ObjectCheckEnabler(EscapingFabObjt);
            OverCombatState = OverCombatStates.Done;
        }
    }

    /// <summary>
    /// Runs each frame of the final fall: the back sinks with explosions, the lava is stepped down
    /// to zero, and the final conversation starts once both are done. After the timeout stored in
    /// Values[64] the parts are hidden and the conversation is tried every frame regardless of the
    /// fall.
    /// </summary>
    void DefeaterFallingM()
    {
        if (!KilledBands)
        {
            PermaDropPlayerFromBandM();
            KilledBands = true;
        }
        // The descent result is passed to the lava method, so the lava only starts lowering once
        // the back has reached its resting height.
        if ((LavaFinalDownerM(SalserissimoDefeatDescendM())))
        {
            StartFinalConvoM();
        }
        if (Time.time > Values[64].ParamValue)
        {
            PermaDropPlayerFromBandM();
            KilledBands = true;
            SideSalserissimo.SetActive(false);
            SalserissimoTail.SetActive(false);
            BackSalserissimo.SetActive(false);
            FinalTurnOff.SetActive(false);
            StartFinalConvoM();
        }
    }

    /// <summary>
    /// Starts the closing dialog only when the player is left of FinalConvoMeasureObjt, exploring
    /// and grounded; otherwise it does nothing and is tried again on later frames.
    /// </summary>
    void StartFinalConvoM()
    {
        if (PlayerS.transform.position.x < FinalConvoMeasureObjt.transform.position.x && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            Explorer.GetComponent<DialogScript>().EndItM();
            GateScr.CurrState = SalseroGateScr.Staters.Upping;
            CameraMode = CameraStates.Inside;
            Trackingtong.ShakeTheCamM2();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // This object is moved onto the player when the dialog starts.
            transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            OverCombatState = OverCombatStates.FinalTalkingM;
        }
    }

    /// <summary>
    /// Sinks the back at 0.3 of the normal part speed while spawning explosions, and returns true
    /// once it is at or below Values[17]. It also switches off both smoke managers on every call.
    /// </summary>
    bool SalserissimoDefeatDescendM()
    {
        bool Holder = true;
        if (FrontSmokeManager.activeInHierarchy)
        {
            FrontSmokeManager.SetActive(false);
        }
        if (BackSmokeManager.activeInHierarchy)
        {
            BackSmokeManager.SetActive(false);
        }
        if (BackSalserissimo.transform.position.y > Values[17].ParamValue)
        {
            Holder = false;
            MakeBoomsM();
            BackSalserissimo.transform.Translate(Vector3.down * (Values[13].ParamValue*0.3f) * Time.deltaTime);
        }
        return Holder;
    }

    /// <summary>
    /// Spawns one pooled explosion at a random point within plus or minus Values[46] in x and
    /// Values[47] in y of the back, drawn just in front of it in z. With BoomTimeOffset at 0.2 this
    /// gives at most five per second.
    /// </summary>
    void MakeBoomsM()
    {
        if (BoomTime < Time.time)
        {
            Vector3 TempVec = new Vector3(BackSalserissimo.transform.position.x + UnityEngine.Random.Range(-Values[46].ParamValue, Values[46].ParamValue), BackSalserissimo.transform.position.y + UnityEngine.Random.Range(-Values[47].ParamValue, Values[47].ParamValue), BackSalserissimo.transform.position.z - 0.001f);
            ObjectPool.Spawn(DeathBooms, TempVec);
            BoomTime = Time.time + BoomTimeOffset;
        }
    }

    /// <summary>
    /// Steps the lava down one level at a time whenever the lava manager is idle. Level 2 drops
    /// straight away; level 1 waits until the player is left of WinLeftMeausreObjt and then also
    /// puts the camera back to Normal. The return value depends only on the lava being at zero or
    /// below and idle, not on CanLower.
    /// </summary>
    bool LavaFinalDownerM(bool CanLower)
    {
        bool Holder = false;
        if (CanLower)
        {
            if (LavaManager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle)
            {
                switch (LavaManager.CurrSalsaLevel)
                {
                    case 1:
                        if (PlayerS.transform.position.x <= WinLeftMeausreObjt.transform.position.x)
                        {
                            LavaManager.DownSwitchPressM(0f, false, false);
                            CameraMode = CameraStates.Normal;
                        }
                        break;
                    case 2:
                        LavaManager.DownSwitchPressM(0f, false, false);
                        break;


                }
            }
        }
        if (LavaManager.CurrSalsaLevel <= 0 && LavaManager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle)
        {
            Holder = true;
        }

        return Holder;
    }

    /// <summary>
    /// Once health is at or below two thirds, each call flips the lava: level 1 is raised and level
    /// 2 is lowered. It runs on every back choice and every side or tail activation, so the lava
    /// keeps alternating in the later phases. With HealthFracts 33, health 66 already qualifies.
    /// </summary>
    void LavaUpperDownerM()
    {
        if (SalserissimoHealth <= HealthFracts * 2)
        {
            switch (LavaManager.CurrSalsaLevel)
            {
                case 1:
                    LavaManager.UpSwitchPressM(0f, false, false);
                    break;
                case 2:
                    LavaManager.DownSwitchPressM(0f, false, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the tail a fixed fraction (Values[44]) of the remaining x distance toward the player
    /// each frame; e.g. 0.1 closes ten percent of the gap per frame. The TrackingTailTimer
    /// coroutine ends this state.
    /// </summary>
    void TailTrackingM()
    {
        SalserissimoTail.transform.position = Vector3.Lerp(SalserissimoTail.transform.position, new Vector3(PlayerS.transform.position.x, SalserissimoTail.transform.position.y, SalserissimoTail.transform.position.z), Values[44].ParamValue);
    }

    /// <summary>
    /// After a thrust, lowers the tail back to its resting height for the current lava level, then
    /// either schedules another thrust (keeping the counter) or, once the count is reached, sends
    /// the tail fully down. Lava levels other than 1 and 2 leave the tail where it is.
    /// </summary>
    void TailRecedingM()
    {
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[36].ParamValue))
                {
                    if (TailThrustersCounter < MaxTailThrusters)
                    {
                        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
                        MakeTailTrackM(false);
                    }
                    else
                    {
                        MakeBackUp = false;
                        CurrTailState = TailCombatStates.Descending;
                    }
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[37].ParamValue))
                {
                    if (TailThrustersCounter < MaxTailThrusters)
                    {
                        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
                        MakeTailTrackM(false);
                    }
                    else
                    {
                        MakeBackUp = false;
                        CurrTailState = TailCombatStates.Descending;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Raises the tail at thrust speed Values[39] to Values[38] above its resting height for the
    /// lava level, then disables its collider and starts the retreat.
    /// </summary>
    void TailThrustingM()
    {
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[39].ParamValue, Values[36].ParamValue + Values[38].ParamValue))
                {
                    MakeTailRedeM();
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[39].ParamValue, Values[37].ParamValue + Values[38].ParamValue))
                {
                    MakeTailRedeM();
                }
                break;
        }

    }

    void MakeTailRedeM()
    {
        SalserissimoTail.GetComponent<Collider>().enabled = false;
        CurrTailState = TailCombatStates.Downing;
    }

    /// <summary>
    /// Both lava levels sink the tail to Values[17], stop its looping sound and return to top-level
    /// choosing without marking the back as just hidden.
    /// </summary>
    void TailDescendingM()
    {
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[17].ParamValue))
                {
                    Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
                    MakeOverChoosingM(false);
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.down, Values[13].ParamValue, Values[17].ParamValue))
                {
                    Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
                    MakeOverChoosingM(false);
                }
                break;
        }
    }

    /// <summary>
    /// Ends a tracking period after the given delay: counts the thrust, arms the tail's collider,
    /// plays the thrust sound and starts rising. StopAllCoroutines in the dance checks cancels it.
    /// </summary>
    IEnumerator TrackingTailTimer(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        // The counter goes up before the thrust and TailRecedingM compares it with
        // MaxTailThrusters afterwards. With a maximum of 3 that gives exactly three thrusts, and a
        // maximum that rounds to 0 still gives one.
        TailThrustersCounter += 1;
        SalserissimoTail.GetComponent<Collider>().enabled = true;
        Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
        Trackingtong.PlayOneShotOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[8].Clip);
        CurrTailState = TailCombatStates.Upping;
    }

    /// <summary>
    /// Starts a tracking period of random length between Values[42] and Values[43]. Passing true
    /// rolls a new thrust count, e.g. Values[40] 2 and Values[41] 4 with a roll of 3.4 gives 3, and
    /// resets the counter.
    /// </summary>
    void MakeTailTrackM(bool ResetCounter)
    {
        if (ResetCounter)
        {
            MaxTailThrusters = Mathf.RoundToInt(UnityEngine.Random.Range(Values[40].ParamValue, Values[41].ParamValue));
            TailThrustersCounter = 0;
        }
        TailHitter = false;
        StartCoroutine(TrackingTailTimer(UnityEngine.Random.Range(Values[42].ParamValue, Values[43].ParamValue)));
        CurrTailState = TailCombatStates.Tracking;
    }

    /// <summary>
    /// Raises the tail to its resting height for the current lava level, then starts the first
    /// tracking period with a fresh thrust count.
    /// </summary>
    void TailRisingM()
    {
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[13].ParamValue, Values[36].ParamValue))
                {
                    MakeTailTrackM(true);
                }
                break;
            case 2:
                if (TransformInY_M(SalserissimoTail, Vector3.up, Values[13].ParamValue, Values[37].ParamValue))
                {
                    MakeTailTrackM(true);
                }
                break;
        }
    }

    /// <summary>
    /// Moves an object along TransVect until its y reaches TargetTrans and returns true from then
    /// on. The sign of TransVect.y picks the comparison, with 0 counted as upward. There is no
    /// clamp, so the last step can pass the target by up to one frame's movement, and the frame
    /// that moves returns false.
    /// </summary>
    bool TransformInY_M(GameObject ToTrans, Vector3 TransVect, float TransSpeed, float TargetTrans)
    {
        bool Holder = false;
        Holder = false;
        if (TransVect.y >= 0f)
        {
            if (ToTrans.transform.position.y < TargetTrans)
            {
                ToTrans.transform.Translate(TransVect * TransSpeed * Time.deltaTime);
            }
            else
            {
                Holder = true;
            }
        }
        else
        {
            if (ToTrans.transform.position.y > TargetTrans)
            {
                ToTrans.transform.Translate(TransVect * TransSpeed * Time.deltaTime);
            }
            else
            {
                Holder = true;
            }
        }
        return Holder;
    }

    /// <summary>
    /// Sets up the enterable state once: marks the player as outside, starts the smoke, idles each
    /// appendage and shows the entry door. While the door is active this does nothing; the state
    /// moves on when PlayerSpewingM is called.
    /// </summary>
    void EnterAbleM()
    {
        if (!EnterDoorObjt.activeInHierarchy)
        {
            CurrInsideState = InsidesStates.Outside;
            SmokedParticler.SetActive(true);
            for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
            {
                Trackingtong.MakeAnimPlay(AppendagesHealthScrs[i].GetComponent<tk2dSpriteAnimator>(), "Appendage Idle");
            }
            EnterDoorObjt.SetActive(true);
        }
    }

    /// <summary>
    /// Handles the player being ejected by the entry door. While the door is spewing, or fading out
    /// after an inside trip, the one-time work restarts the music, clears the player's water flags
    /// and sets the smoke by damage. When the door is idle again, the back either returns to
    /// choosing or, after the third trip at zero health, starts the final descent.
    /// </summary>
    void SpewingPlayerM()
    {
        // Outside, the trigger is the door's SpewingPlayer state; after an inside trip it is
        // either fade-out state.
        if ((EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.SpewingPlayer && CurrInsideState == InsidesStates.Outside) || (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.FadingOut && CurrInsideState != InsidesStates.Outside) || (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.OutFadingOut && CurrInsideState != InsidesStates.Outside))
        {
            if (!Spewed)
            {
                if (SalserissimoHealth > 0)
                {
                    MusicBoxScr.StartAtZeroM();
                }
                // The player's water movement flags are cleared so the ejected player uses normal
                // ground checks.
                if (Explorer.InWater)
                {
                    Explorer.WaterRestrict = false;
                    Explorer.WaterDescend = false;
                    Explorer.WaterBottom = false;
                    Explorer.WaterAscend = false;
                    Explorer.DoGroundChecks = true;
                    Explorer.InWater = false;
                }
                Spewed = true;
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    FrontSmokeManager.SetActive(true);
                }
                if (FightDamageLevel > 1)
                {
                    BackSmokeManager.SetActive(true);
                }
            }
        }
        // The appendages stop defending and FightDamageLevel rises only if health has crossed the
        // threshold of the trip just taken, e.g. two thirds after FirstIn and one third after
        // SecondIn.
        if (EnterDoorScr.CurrState == SalserisimoEnterDoorScr.TeleporterStates.Idling)
        {
            if (SalserissimoHealth > 0)
            {
                for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
                {
                    AppendagesHealthScrs[i].Defending = false;
                }
                switch (CurrInsideState)
                {
                    case InsidesStates.FirstIn:
                        if (SalserissimoHealth <= HealthFracts * 2)
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                    case InsidesStates.SecondIn:
                        if (SalserissimoHealth <= HealthFracts)
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                    case InsidesStates.ThirdIn:
                        if (SalserissimoHealth <= 0)
                        {
                            FightDamageLevel += 1;
                        }
                        break;
                }
                EnterDoorObjt.SetActive(false);
                Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                // Restores the camera speed saved in PlayerSpewingM before giving the back control
                // again.
                CameraMan.spped = SpeedHolder;
                CurrBackState = BackCombatStates.Choosing;
            }
            else
            {
                if (CurrInsideState == InsidesStates.ThirdIn)
                {
                    MakeFinalDescendM();
                }
                else
                {
                    for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
                    {
                        AppendagesHealthScrs[i].Defending = false;
                    }
                    switch (CurrInsideState)
                    {
                        case InsidesStates.FirstIn:
                            if (SalserissimoHealth <= HealthFracts * 2)
                            {
                                FightDamageLevel += 1;
                            }
                            break;
                        case InsidesStates.SecondIn:
                            if (SalserissimoHealth <= HealthFracts)
                            {
                                FightDamageLevel += 1;
                            }
                            break;
                    }
                    EnterDoorObjt.SetActive(false);
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                    CameraMan.spped = SpeedHolder;
                    CurrBackState = BackCombatStates.Choosing;
                }
            }
        }
    }

    /// <summary>
    /// Starts the victory music, creates the explosion pool before MakeBoomsM spawns from it, hides
    /// the tracking object and every appendage, plays the fall animation and stores a timeout of
    /// now plus Values[63] in Values[64].
    /// </summary>
    void MakeFinalDescendM()
    {
        MakeVictoryMusicM();
        ObjectPool.CreatePool(DeathBooms);
        BackTrackingObjt.SetActive(false);
        for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
        {
            AppendagesHealthScrs[i].gameObject.SetActive(false);
        }
        Trackingtong.MakeAnimPlay(BackMinator, Anims[23].Text);
        Values[64].ParamValue = Time.time + Values[63].ParamValue;
        OverCombatState = OverCombatStates.FinalFalling;
    }

    /// <summary>
    /// Starts the flame particles once the flame animation has moved past its first frame; the
    /// isPlaying check keeps Play from being called again every frame.
    /// </summary>
    void SideFlamingM()
    {
        if (SideMinator.CurrentFrame > 0 && !SideParticler.isPlaying)
        {
            SideParticler.Play();
        }
    }

    /// <summary>
    /// Registers the prep-finished callback every frame while prepping, so it fires when the prep
    /// animation ends.
    /// </summary>
    void SideFlamePreppingM()
    {
        SideMinator.AnimationCompleted = SideFlamePreppingDelgatorM;
    }

    /// <summary>
    /// Switches to the flame animation and mirrors the particle emitter to the side the sprite
    /// faces. Flipped, the local x is made positive and the emitter is turned to 90 degrees in y;
    /// unflipped, the local x is made negative and turned to minus 90. It then starts the stop
    /// timer and the looping flame sound.
    /// </summary>
    void SideFlamePreppingDelgatorM(tk2dSpriteAnimator Thonker, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeAnimPlay(SideMinator, Anims[6].Text);
        if (SideSpritter.FlipX)
        {
            if (SideParticlesObjt.transform.localPosition.x < 0f)
            {
                SideParticlesObjt.transform.localPosition = new Vector3(-SideParticlesObjt.transform.localPosition.x, SideParticlesObjt.transform.localPosition.y, SideParticlesObjt.transform.localPosition.z);
            }
            SideParticlesObjt.transform.rotation = Quaternion.Euler(-8f, 90f, -90f);
        }
        else
        {
            if (SideParticlesObjt.transform.localPosition.x > 0f)
            {
                SideParticlesObjt.transform.localPosition = new Vector3(-SideParticlesObjt.transform.localPosition.x, SideParticlesObjt.transform.localPosition.y, SideParticlesObjt.transform.localPosition.z);
                SideParticlesObjt.transform.rotation = Quaternion.Euler(-8f, -90f, -90f);
            }
        }
        StartCoroutine(WaitToStopFlaming());
        Trackingtong.PlayLoopedOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[6].Clip);
        CurrSideState = SideCombatStates.Flaming;
    }

    /// <summary>
    /// Flame duration is Values[33] seconds, followed by Values[34] seconds of hiding in
    /// WaitToHideSide before the side descends, so the whole sequence takes their sum.
    /// </summary>
    IEnumerator WaitToStopFlaming()
    {
        yield return new WaitForSeconds(Values[33].ParamValue);
        SideParticler.Stop();
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        Trackingtong.AuSourceStopper(SideMinator.GetComponent<AudioSource>());
        CurrSideState = SideCombatStates.Hidding;
        StartCoroutine(WaitToHideSide());
    }

    /// <summary>
    /// Disables the side's collider before descent so it cannot hurt the player while sinking, and
    /// clears MakeBackUp because this is a normal end of a side attack.
    /// </summary>
    IEnumerator WaitToHideSide()
    {
        yield return new WaitForSeconds(Values[34].ParamValue);
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        SideSalserissimo.GetComponent<Collider>().enabled = false;
        MakeBackUp = false;
        CurrSideState = SideCombatStates.Descending;
    }

    /// <summary>
    /// Sinks the side to Values[17] at the shared part speed Values[13], then returns to top-level
    /// choosing.
    /// </summary>
    void SideDescendingM()
    {
        if (SideSalserissimo.transform.position.y > Values[17].ParamValue)
        {
            SideSalserissimo.transform.Translate(Vector3.down * Values[13].ParamValue * Time.deltaTime);
        }
        else
        {
            MakeOverChoosingM(false);
        }
    }

    /// <summary>
    /// Raises the side to Values[11] at lava level 1 or Values[12] at level 2 while drifting it
    /// toward the player. At the top it plays the prep animation and sound, arms its collider and
    /// starts flame prep.
    /// </summary>
    void SideRisingM()
    {
        switch (LavaManager.CurrSalsaLevel)
        {
            case 1:
                if (SideSalserissimo.transform.position.y < Values[11].ParamValue)
                {
                    SideSalserissimo.transform.Translate(Vector3.up * Values[13].ParamValue * Time.deltaTime);
                    SideRiserMoverXM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(SideMinator, Anims[5].Text);
                    Trackingtong.PlayOneShotOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                    SideSalserissimo.GetComponent<Collider>().enabled = true;
                    CurrSideState = SideCombatStates.FlamerPrepping;
                }
                break;
            case 2:
                if (SideSalserissimo.transform.position.y < Values[12].ParamValue)
                {
                    SideSalserissimo.transform.Translate(Vector3.up * Values[13].ParamValue * Time.deltaTime);
                    SideRiserMoverXM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(SideMinator, Anims[5].Text);
                    Trackingtong.PlayOneShotOnSpecific(SideMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                    SideSalserissimo.GetComponent<Collider>().enabled = true;
                    CurrSideState = SideCombatStates.FlamerPrepping;
                }
                break;
        }
    }

    /// <summary>
    /// Lerps the side two percent per frame toward a point Values[32] away from the player on the
    /// side it faces, but only while that point stays on its own half of the arena. For example,
    /// with the centre at 0, a flipped side and Values[32] at 5, a player at 3 gives a target of
    /// minus 2 and the side moves, while a player at 6 gives 1 and it holds still.
    /// </summary>
    void SideRiserMoverXM()
    {
        if (SideSpritter.FlipX)
        {
            float TempVec = PlayerS.transform.position.x - Values[32].ParamValue;
            if (TempVec < ArenaCenter)
            {
                SideSalserissimo.transform.position = Vector3.Lerp(SideSalserissimo.transform.position, new Vector3(TempVec, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z), 0.02f);
            }
        }
        else
        {
            float TempVec = PlayerS.transform.position.x + Values[32].ParamValue;
            if (TempVec > ArenaCenter)
            {
                SideSalserissimo.transform.position = Vector3.Lerp(SideSalserissimo.transform.position, new Vector3(TempVec, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z), 0.02f);
            }
        }
    }

    /// <summary>
    /// Registers the fall callback every frame so it fires when the fall animation ends.
    /// </summary>
    void FightFallingM()
    {
        BackMinator.AnimationCompleted = FightFallingDelgatorM;
    }

    /// <summary>
    /// Clearing StartedSpew and Spewed arms PlayerSpewingM and SpewingPlayerM for the coming inside
    /// trip before the back becomes enterable.
    /// </summary>
    void FightFallingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.ShakeTheCamM();
        StartedSpew = false;
        Spewed = false;
        CurrBackState = BackCombatStates.Enterable;
    }

    void FightHurtingM()
    {
        BackMinator.AnimationCompleted = FightHurtingDelgatorM;
    }

    /// <summary>
    /// Runs when the hurt animation ends: plays the fall animation and sound and moves to Falling,
    /// whose callback then makes the back enterable.
    /// </summary>
    void FightHurtingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeAnimPlay(BackMinator, Anims[12].Text);
        Trackingtong.PlayOneShotOnSecondary(Sounds[16].Clip);
        CurrBackState = BackCombatStates.Falling;
    }

    /// <summary>
    /// Registers the eating callback every frame until the eating animation ends.
    /// </summary>
    void EatingM()
    {
        BackMinator.AnimationCompleted = FightEatingDelgatorM;
    }

    /// <summary>
    /// Picks what eating leads to by EatedID. Id 54 leads to hurt, then fall, then the enterable
    /// state. Ids 48 to 53 play the heal animation and go to Healing, after ending any active
    /// poison or burn effect. Any other id plays the sound and leaves CurrBackState at Eating.
    /// </summary>
    void FightEatingDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (EatedID == 54)
        {
            Trackingtong.MakeAnimPlay(BackMinator, Anims[11].Text);
            Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[15].Clip);
            CurrBackState = BackCombatStates.Hurting;
        }
        else
        {
            Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[14].Clip);
            if (BackSalserissimo.GetComponent<SalseroPosionScr>().enabled)
            {
                BackSalserissimo.GetComponent<SalseroPosionScr>().InstaKillM();
            }
            if (BackSalserissimo.GetComponent<SalseroBurntScr>().enabled)
            {
                BackSalserissimo.GetComponent<SalseroBurntScr>().InstaKillM();
            }
            switch (EatedID)
            {
                case 48:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 49:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 50:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 51:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 52:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
                case 53:
                    Trackingtong.MakeAnimPlay(BackMinator, Anims[24].Text);
                    CurrBackState = BackCombatStates.Healing;
                    break;
            }
        }
    }

    /// <summary>
    /// Public entry when an object is eaten during a dance. It stores the id, plays the eating
    /// animation and sound, and hides the eating trigger and ElTerryble; DancingM turns the trigger
    /// back on if the dance resumes.
    /// </summary>
    public void MakeEatingM(int EatedObjtId)
    {
        EatedID = EatedObjtId;
        CurrBackState = BackCombatStates.Eating;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[10].Text);
        Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[1].Clip);
        EatingTrigger.enabled = false;
        ElTerryble.SetActive(false);
    }

    /// <summary>
    /// Runs the dance while the music time is inside the window stored by DancingDetectionM. The
    /// slot index is the time since the start divided by TimeFract. For example, with a start of
    /// 40, an end of 48 and TimeFract 1, time 42.5 plays DanceOption[2]. The loop checks slots 0 to
    /// 6, so in the last slot no new move is chosen and the previous one keeps playing. When the
    /// window ends, the back goes idle and returns to choosing.
    /// </summary>
    void DancingM()
    {
        bool Flippy = true;
        float TimeExplo = MusicBoxSource.time;
        if (TimeExplo < EndDanceTime && TimeExplo >= StartDanceTime)
        {
            DanceCenteringM();
            int i;
            for (i = 0; i < DancingFractioner - 1; i += 1)
            {
                if (TimeExplo >= StartDanceTime + (TimeFract * i) && TimeExplo < StartDanceTime + (TimeFract * (i + 1)))
                {
                    MakeDanceM(DanceOption[i]);
                }
            }
            if (EatingTrigger.enabled == false)
            {
                EatingTrigger.enabled = true;
            }
            // The eating trigger's centre is mirrored to match the facing: positive x when
            // flipped, negative when not.
            if (BackSpritter.FlipX)
            {
                if (BackSpritter.FlipX == Flippy)
                {
                    if (EatingTrigger.center.x < 0)
                    {
                        EatingTrigger.center = new Vector3(-EatingTrigger.center.x, EatingTrigger.center.y, EatingTrigger.center.z);
                    }
                }
            }
            else
            {
                if (EatingTrigger.center.x > 0)
                {
                    EatingTrigger.center = new Vector3(-EatingTrigger.center.x, EatingTrigger.center.y, EatingTrigger.center.z);
                }
            }
        }
        else
        {
            Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
            CurrBackState = BackCombatStates.Choosing;
            ElTerryble.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the dancing back inside x bounds Values[52] and Values[53]. Outside them it targets a
    /// point pushed Values[55] inside the bound; inside them it stops moving. For example, bounds
    /// minus 5 and 5 with Values[55] at 1 send a back at minus 7 toward minus 4.
    /// </summary>
    void DanceCenteringM()
    {
        if (BackSalserissimo.transform.position.x < Values[52].ParamValue)
        {
            MakeSalseroDanceMovingM(Values[52].ParamValue + Values[55].ParamValue);
        }
        else if (BackSalserissimo.transform.position.x > Values[53].ParamValue)
        {
            MakeSalseroDanceMovingM(Values[53].ParamValue - Values[55].ParamValue);
        }
        else if (BackSalseroFollow != BackSalserissimoFollowModes.None)
        {
            BackSalseroFollow = BackSalserissimoFollowModes.None;
        }
    }

    /// <summary>
    /// Only x is taken from the argument; y and z are frozen at the current position so the lerp
    /// only moves the back sideways.
    /// </summary>
    void MakeSalseroDanceMovingM(float Xer)
    {
        BackSalseroSpecificPos = new Vector3(Xer, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z);
        if (BackSalseroFollow != BackSalserissimoFollowModes.MovingToSpecific)
        {
            BackSalseroFollow = BackSalserissimoFollowModes.MovingToSpecific;
        }
    }

    /// <summary>
    /// Plays a dance move. Even selectors face right (FlipX false) and odd ones face left.
    /// Selectors 0 and 1 use clip 7, 2 and 3 use clip 8, and 4 to 7 use clip 9. Sound and rope
    /// spawning fire only when the clip changes or the facing has to flip. Because 4 to 7 share one
    /// clip, moving between 4 and 6 with the same facing adds no new sound.
    /// </summary>
    void MakeDanceM(int Selektor)
    {
        if (!ElTerryble.activeInHierarchy)
        {
            ElTerryble.SetActive(true);
        }
        switch (Selektor)
        {
            case 0:
                //Right
                if (!BackMinator.IsPlaying(Anims[7].Text) || BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[7].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 1:
                //Left
                if (!BackMinator.IsPlaying(Anims[7].Text) || !BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[7].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 2:
                //Right open
                if (!BackMinator.IsPlaying(Anims[8].Text) || BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[8].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 3:
                //Left open
                if (!BackMinator.IsPlaying(Anims[8].Text) || !BackSpritter.FlipX)
                {
                    SoundItDanceM();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[8].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 4:
                //Right turn
                if (!BackMinator.IsPlaying(Anims[9].Text) || BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 5:
                //Left turn
                if (!BackMinator.IsPlaying(Anims[9].Text) || !BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
            case 6:
                //Right open2
                if (!BackMinator.IsPlaying(Anims[9].Text) || BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = false;
                }
                break;
            case 7:
                //Left open2
                if (!BackMinator.IsPlaying(Anims[9].Text) || !BackSpritter.FlipX)
                {
                    SoundItDance2M();
                    RopeSpawningM();
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[9].Text);
                if (!BackSpritter.FlipX)
                {
                    BackSpritter.FlipX = true;
                }
                break;
        }
    }

    void SoundItDance2M()
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[12].Clip);
    }

    /// <summary>
    /// Plays one of three dance sounds by the helper's random result; a result outside 0 to 2 plays
    /// nothing.
    /// </summary>
    void SoundItDanceM()
    {
        switch (Trackingtong.RandomizerMethod(3, 0, 6000, 0))
        {
            case 0:
                Trackingtong.PlayOneShotOnSecondary(Sounds[11].Clip);
                break;
            case 1:
                Trackingtong.PlayOneShotOnSecondary(Sounds[12].Clip);
                break;
            case 2:
                Trackingtong.PlayOneShotOnSecondary(Sounds[13].Clip);
                break;
        }
    }

    /// <summary>
    /// Dance window check used while the tail is up: the music must be playing and its time must
    /// lie within Values[30] to Values[31], both ends included. On a hit it cancels every coroutine
    /// on this object, including the thrust timer and any pending belt restore, sends the tail down
    /// and marks the back to rise next.
    /// </summary>
    void TailDancingDetectionM()
    {
        float TimeExplo = MusicBoxSource.time;
        bool Danceable = false;
        if (TimeExplo >= Values[30].ParamValue && TimeExplo <= Values[31].ParamValue)
        {
            if (MusicBoxSource.isPlaying)
            {
                Danceable = true;
            }
        }
        if (Danceable)
        {
            StopAllCoroutines();
            MakeBackUp = true;
            Trackingtong.AuSourceStopper(TailMinator.GetComponent<AudioSource>());
            CurrTailState = TailCombatStates.Descending;
            RopeSpawningM();
        }
    }

    /// <summary>
    /// Same window test as the tail check, but it cancels the side's flame timers, idles the side
    /// and stops its sound before sending it down.
    /// </summary>
    void SideDancingDetectionM()
    {
        float TimeExplo = MusicBoxSource.time;
        bool Danceable = false;
        if (TimeExplo >= Values[30].ParamValue && TimeExplo <= Values[31].ParamValue)
        {
            if (MusicBoxSource.isPlaying)
            {
                Danceable = true;
            }
        }
        if (Danceable)
        {
            StopAllCoroutines();
            MakeBackUp = true;
            Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
            Trackingtong.AuSourceStopper(SideMinator.GetComponent<AudioSource>());
            CurrSideState = SideCombatStates.Descending;
            RopeSpawningM();
        }
    }

    /// <summary>
    /// Starts a dance when the playing music is inside the window. The remaining time is split into
    /// DancingFractioner slots; for example, a window ending at 56 detected at 44 gives 12 seconds
    /// and slots of 1.5. The back is made Inactive at once and WaitToBackAttack switches it to
    /// Dancing after Values[15] times 2.5 seconds.
    /// </summary>
    void DancingDetectionM()
    {
        float TimeExplo = MusicBoxSource.time;
        bool Danceable = false;
        if (TimeExplo >= Values[30].ParamValue && TimeExplo <= Values[31].ParamValue)
        {
            if (MusicBoxSource.isPlaying)
            {
                DancingTime = Values[31].ParamValue - TimeExplo;
                StartDanceTime = TimeExplo;
                EndDanceTime = Values[31].ParamValue;
                TimeFract = (DancingTime / DancingFractioner);
                Danceable = true;
            }
        }
        if (Danceable)
        {
            // Cancels every running coroutine on this object, which stops any debris, slash shine
            // or pending back attack that was in progress.
            StopAllCoroutines();
            Trackingtong.AuSourceStopper(BackMinator.GetComponent<AudioSource>());
            if (BackSpewParticles.isPlaying)
            {
                BackSpewParticles.Stop();
            }
            if (BackSpritter.FlipX)
            {
                BackSpritter.FlipX = false;
            }
            TargetCombatState = BackCombatStates.Dancing;
            BackSalseroFollow = BackSalserissimoFollowModes.None;
            if (BackWaiterRutine != null)
            {
                StopCoroutine(BackWaiterRutine);
                BackWaiterRutine = null;
            }
            BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue * 2.5f);
            StartCoroutine(BackWaiterRutine);
            FollowOffsetActX = 0f;
            // The belt is switched back on so the player can stand near the dancing back.
            if (!ConveyorBeltObjt.activeInHierarchy)
            {
                ConveyorBeltObjt.SetActive(true);
            }
            CurrBackState = BackCombatStates.Inactive;
            Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
            // Builds a fresh move list each time. For the last MinDanceOpens plus one slots
            // (indices 5 to 7 with the defaults), any slot that has fewer than two earlier moves
            // with value 4 or more is forced to 6. In the worst case slots 5 and 6 are both
            // forced, so the first seven slots always hold at least two such moves.
            DanceOption = new int[DancingFractioner];
            for (int i = 0; i < DanceOption.Length; i += 1)
            {
                if (i >= (DanceOption.Length - (MinDanceOpens + 1)))
                {
                    int ItsOpen = 0;
                    for (int t = 0; t < i; t += 1)
                    {
                        if (DanceOption[t] >= 4)
                        {
                            ItsOpen += 1;
                        }
                    }
                    if (ItsOpen < MinDanceOpens)
                    {
                        DanceOption[i] = 6;
                    }
                    else
                    {
                        DanceOption[i] = Trackingtong.RandomizerMethod(8, 0, 16000, DanceOption[i]);
                    }
                }
                else
                {
                    DanceOption[i] = Trackingtong.RandomizerMethod(8, 0, 16000, DanceOption[i]);
                }
            }
            RopeSpawningM();
        }
    }

    /// <summary>
    /// The eruption ends only after the debris chain has finished and no object tagged "Explosion"
    /// is left in the scene.
    /// </summary>
    void EruptingM()
    {
        if (FinishedErupting && GameObject.FindGameObjectsWithTag("Explosion").Length == 0)
        {
            CurrBackState = BackCombatStates.Choosing;
        }
    }

    /// <summary>
    /// Calls the setup directly rather than through an animation callback; the state guard inside
    /// makes it run once, because it changes the state to Erupting.
    /// </summary>
    void EruptionPreppingM()
    {
        EruptionPreppingDelgatorM();
    }

    /// <summary>
    /// Spawns one debris piece after the delay, then chains another while the back is still
    /// erupting and the counter is at or below MaxProjectiles. The spawn comes before the check, so
    /// a maximum of 2 gives four pieces: spawns at counters 0, 1, 2 and 3, and the fourth check
    /// fails. If the state has changed, the chain stops and the eruption is marked finished.
    /// </summary>
    IEnumerator DebrisWaiterR(float Waiter)
    {
        yield return new WaitForSeconds(Waiter);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[5].Clip);
        ObjectPool.Spawn(DebrisPrefab, new Vector3 (BackSalserissimo.transform.position.x + DebrisShootingOffsets[UnityEngine.Random.Range(1, 4)].ParamValue, BackSalserissimo.transform.position.y + DebrisShootingOffsets[0].ParamValue, BackSalserissimo.transform.position.z + DebrisShootingOffsets[5].ParamValue));
        if (CurrBackState == BackCombatStates.Erupting && OverCombatState == OverCombatStates.BackActive)
        {
            if (ProjectilesCounter <= MaxProjectiles)
            {
                StopCoroutine(DebrisSpawningRutine);
                ProjectilesCounter += 1;
                DebrisSpawningRutine = DebrisWaiterR(UnityEngine.Random.Range(Values[28].ParamValue, Values[29].ParamValue));
                StartCoroutine(DebrisSpawningRutine);
            }
            else
            {
                Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
                FinishedErupting = true;
            }
        }
        else
        {
            FinishedErupting = true;
        }
    }

    /// <summary>
    /// Rolls the debris count from Values[26] to Values[27] and the first delay from Values[28] to
    /// Values[29], then replaces any earlier debris coroutine before starting the new one.
    /// </summary>
    void EruptionPreppingDelgatorM()
    {
        if (CurrBackState == BackCombatStates.PreppingEruption)
        {
            ProjectilesCounter = 0;
            MaxProjectiles = Mathf.RoundToInt(UnityEngine.Random.Range(Values[26].ParamValue, Values[27].ParamValue));
            Trackingtong.MakeAnimPlay(BackMinator, Anims[14].Text);
            if (DebrisSpawningRutine != null)
            {
                StopCoroutine(DebrisSpawningRutine);
                DebrisSpawningRutine = null;
            }
            DebrisSpawningRutine = DebrisWaiterR(UnityEngine.Random.Range(Values[28].ParamValue, Values[29].ParamValue));
            CurrBackState = BackCombatStates.Erupting;
            StartCoroutine(DebrisSpawningRutine);
        }
    }

    /// <summary>
    /// Sweeps the back sideways at Values[25] while spewing. Each time the particles are not
    /// playing, they start and a deadline of now plus a random Values[60] to Values[61] seconds is
    /// stored in Values[62]. Reaching that deadline or a sweep limit ends the spew. The direction
    /// reverses once the back is Values[51] past the player; for example, with the player at 0 and
    /// Values[51] at 3, a leftward sweep turns at minus 3.
    /// </summary>
    void SpewingM()
    {
        switch (BackSpewSide)
        {
            case BackSpewingSides.AtLeft:
                if (BackSalserissimo.transform.position.x > MinSpewingPosX)
                {
                    if (!BackSpewParticles.isPlaying)
                    {
                        Values[62].ParamValue = Time.time + UnityEngine.Random.Range(Values[60].ParamValue, Values[61].ParamValue);
                        // The spew particles' counter is reset on each restart when that component
                        // is present.
                        if (BackSpewParticles.GetComponent<SalseroSpewScr>())
                        {
                            BackSpewParticles.GetComponent<SalseroSpewScr>().Counter = 0;
                        }
                        BackSpewParticles.Play();
                    }
                    else
                    {
                        if (Time.time > Values[62].ParamValue)
                        {
                            EndTheSpewM();//Back to choosing
                        }
                    }
                    BackSalserissimo.transform.Translate(Vector3.left * Values[25].ParamValue * Time.deltaTime);
                    if (BackSalserissimo.transform.position.x < PlayerS.transform.position.x - Values[51].ParamValue)
                    {
                        BackSpewSide = BackSpewingSides.AtRight;
                    }
                }
                else
                {
                    EndTheSpewM();//Back to choosing
                }
                break;
            case BackSpewingSides.AtRight:
                if (BackSalserissimo.transform.position.x < MaxSpewingPosX)
                {
                    if (!BackSpewParticles.isPlaying)
                    {
                        Values[62].ParamValue = Time.time + UnityEngine.Random.Range(Values[60].ParamValue, Values[61].ParamValue);
                        if (BackSpewParticles.GetComponent<SalseroSpewScr>())
                        {
                            BackSpewParticles.GetComponent<SalseroSpewScr>().Counter = 0;
                        }
                        BackSpewParticles.Play();
                    }
                    else
                    {
                        if (Time.time > Values[62].ParamValue)
                        {
                            EndTheSpewM();//Back to choosing
                        }
                    }
                    BackSalserissimo.transform.Translate(Vector3.right * Values[25].ParamValue * Time.deltaTime);
                    if (BackSalserissimo.transform.position.x > PlayerS.transform.position.x + Values[51].ParamValue)
                    {
                        BackSpewSide = BackSpewingSides.AtLeft;
                    }
                }
                else
                {
                    EndTheSpewM();//Back to choosing
                }
                break;
        }
    }

    /// <summary>
    /// Public so other objects can end the spew: it stops the particles and sound, idles the back
    /// and returns it to choosing.
    /// </summary>
    public void EndTheSpewM()
    {
        BackSpewParticles.Stop();
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        Trackingtong.AuSourceStopper(BackMinator.GetComponent<AudioSource>());
        CurrBackState = BackCombatStates.Choosing;
    }

    /// <summary>
    /// Registers the callback every frame while prepping, so it fires when the prep animation ends.
    /// </summary>
    void SpewingPreppingM()
    {
        BackMinator.AnimationCompleted = SpewingPreppingDelgator;
    }

    /// <summary>
    /// Picks the starting sweep direction toward the player; a player exactly level with the back
    /// counts as on the right.
    /// </summary>
    void SpewingPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerS.transform.position.x >= BackSalserissimo.transform.position.x)
        {
            BackSpewSide = BackSpewingSides.AtRight;
        }
        else
        {
            BackSpewSide = BackSpewingSides.AtLeft;
        }
        Trackingtong.MakeAnimPlay(BackMinator, Anims[21].Text);
        Trackingtong.PlayLoopedOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[6].Clip);
        CurrBackState = BackCombatStates.Spewing;
    }

    /// <summary>
    /// Moves the back according to BackSalseroFollow. Tracking copies the player's x outright.
    /// Following lerps toward the player's x plus FollowOffsetActX, at Values[14] halved in slash
    /// and eruption prep and at a third in choosing, waiting and spew prep; for example, 0.3 gives
    /// 0.15 and 0.1 of the gap per frame. Other back states hold still.
    /// </summary>
    void BackSalserissimoFollowingM()
    {
        switch (BackSalseroFollow)
        {
            case BackSalserissimoFollowModes.Tracking:
                BackSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z);
                break;
            case BackSalserissimoFollowModes.Following:
                switch (CurrBackState)
                {
                    case BackCombatStates.PreppingSlashH:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 2f);
                        break;
                    case BackCombatStates.PreppingSlashV:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 2f);
                        break;
                    case BackCombatStates.Choosing:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 3f);
                        break;
                    case BackCombatStates.Waiting:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 3f);
                        break;
                    case BackCombatStates.PreppingEruption:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 2f);
                        break;
                    case BackCombatStates.PreppingSpewing:
                        BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, new Vector3(PlayerS.transform.position.x + FollowOffsetActX, BackSalserissimo.transform.position.y, BackSalserissimo.transform.position.z), Values[14].ParamValue / 3f);
                        break;
                }
                break;
            case BackSalserissimoFollowModes.MovingToSpecific:
                BackSalserissimo.transform.position = Vector3.Lerp(BackSalserissimo.transform.position, BackSalseroSpecificPos, Values[54].ParamValue);
                break;
        }
    }

    /// <summary>
    /// The horizontal hit box is on only while the animation sits on frame Values[21] rounded, so
    /// the slash can only connect on that frame.
    /// </summary>
    void HorizontalSlashingM()
    {
        if (BackMinator.CurrentFrame == Mathf.RoundToInt(Values[21].ParamValue))
        {
            if (HorizontalSlashTrigger.enabled == false)
            {
                HorizontalSlashTrigger.enabled = true;
            }
        }
        else
        {
            if (HorizontalSlashTrigger.enabled)
            {
                HorizontalSlashTrigger.enabled = false;
            }
        }
        BackMinator.AnimationCompleted = HorizontalSlashDelgator;
    }

    /// <summary>
    /// After a horizontal slash the back goes idle, faces right, follows the player again and
    /// chooses its next attack.
    /// </summary>
    void HorizontalSlashDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        if (BackSpritter.FlipX)
        {
            BackSpritter.FlipX = false;
        }
        BackSalseroFollow = BackSalserissimoFollowModes.Following;
        CurrBackState = BackCombatStates.Choosing;
    }

    /// <summary>
    /// While the prep animation plays, the hit box centre is mirrored every frame: positive x when
    /// flipped, negative when not.
    /// </summary>
    void PreppingHorizontalSlashM()
    {
        bool Flippy = true;
        BackMinator.AnimationCompleted = HorizontalSlashPrepDelgator;
        if (BackSpritter.FlipX)
        {
            if (BackSpritter.FlipX == Flippy)
            {
                if (HorizontalSlashTrigger.center.x < 0)
                {
                    HorizontalSlashTrigger.center = new Vector3(-HorizontalSlashTrigger.center.x, HorizontalSlashTrigger.center.y, HorizontalSlashTrigger.center.z);
                }
            }
        }
        else
        {
            if (HorizontalSlashTrigger.center.x > 0)
            {
                HorizontalSlashTrigger.center = new Vector3(-HorizontalSlashTrigger.center.x, HorizontalSlashTrigger.center.y, HorizontalSlashTrigger.center.z);
            }
        }
    }

    /// <summary>
    /// Clears Slashed so this slash can hit once, and stops following so the back stays where it
    /// was when the slash starts.
    /// </summary>
    void HorizontalSlashPrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Slashed = false;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[17].Text);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[10].Clip);
        CurrBackState = BackCombatStates.SlashingH;
    }

    /// <summary>
    /// Same frame-gated hit box as the horizontal slash, using frame Values[20].
    /// </summary>
    void VerticalSlashingM()
    {
        if (BackMinator.CurrentFrame == Mathf.RoundToInt(Values[20].ParamValue))
        {
            if (VerticalSlashTrigger.enabled == false)
            {
                VerticalSlashTrigger.enabled = true;
            }
        }
        else
        {
            if (VerticalSlashTrigger.enabled)
            {
                VerticalSlashTrigger.enabled = false;
            }
        }
        BackMinator.AnimationCompleted = VerticalSlashDelgator;
    }

    void VerticalSlashDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        if (BackSpritter.FlipX)
        {
            BackSpritter.FlipX = false;
        }
        BackSalseroFollow = BackSalserissimoFollowModes.Following;
        CurrBackState = BackCombatStates.Choosing;
    }

    /// <summary>
    /// Sets the follow offset to the side the back faces (minus Values[19] when flipped, plus when
    /// not) and mirrors the vertical hit box centre to match before registering the prep callback.
    /// </summary>
    void PreppingVerticalSlashM()
    {
        bool Flippy = true;
        if (BackSpritter.FlipX)
        {
            if (BackSpritter.FlipX == Flippy)
            {
                FollowOffsetActX = -Values[19].ParamValue;
                if (VerticalSlashTrigger.center.x < 0)
                {
                    VerticalSlashTrigger.center = new Vector3(-VerticalSlashTrigger.center.x, VerticalSlashTrigger.center.y, VerticalSlashTrigger.center.z);
                }
            }
        }
        else
        {
            FollowOffsetActX = Values[19].ParamValue;
            if (VerticalSlashTrigger.center.x > 0)
            {
                VerticalSlashTrigger.center = new Vector3(-VerticalSlashTrigger.center.x, VerticalSlashTrigger.center.y, VerticalSlashTrigger.center.z);
            }
        }
        BackMinator.AnimationCompleted = VerticalSlashPrepDelgator;
    }

    void VerticalSlashPrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Slashed = false;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[19].Text);
        Trackingtong.TrySinglePlayOnObjtOrSecond(BackSalserissimo, Sounds[10].Clip);
        CurrBackState = BackCombatStates.SlashingV;
    }

    /// <summary>
    /// Returns true and records the attack when it differs from PrevAttack, so the same attack type
    /// cannot be picked twice in a row through this check. The ref flag is set to true only on
    /// success.
    /// </summary>
    bool CheckIfNotPrevAttack(AttackModes Comparert, ref bool Modder)
    {
        bool Holder = false;
        if (PrevAttack != Comparert)
        {
            Modder = true;
            Holder = true;
            PrevAttack = Comparert;
        }
        return Holder;
    }

    /// <summary>
    /// Picks the back's next attack, or starts its descent once every entry in BackCounters is set.
    /// For example, with four flags the back picks four times after rising, and the fifth visit to
    /// Choosing sends it down. After a pick it toggles the lava, uses one flag, and waits
    /// Values[15] seconds (2.5 times longer for spew) in Waiting before the prep animation starts.
    /// </summary>
    void BackChoosingM()
    {
        if (BackCounters[BackCounters.Length - 1])
        {
            CurrBackState = BackCombatStates.Descending;
            BackSalseroFollow = BackSalserissimoFollowModes.None;
        }
        else
        {
            DiffAttacked = false;
            int Choosey = 0;
            // Rolls one of six cases: 0 and 4 give a horizontal slash at lava level 1 and a
            // vertical slash otherwise, 1 and 5 give a vertical slash, 2 gives an eruption and 3
            // gives a spew.
            Choosey = Trackingtong.RandomizerMethod(6, 0, 12000, Choosey);
            switch (Choosey)
            {
                case 0:
                    if (LavaManager.CurrSalsaLevel == 1)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingH, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashH;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            // The facing is a coin flip, and it also decides which side the hit
                            // box and follow offset are placed on during prep.
                            Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                            switch (Choosey)
                            {
                                case 0:
                                    //player Right
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    //player Left
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashV;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                            switch (Choosey)
                            {
                                case 0:
                                    //player Right
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    //player Left
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case 1:
                    if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingSlashV;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        SlashHitter = false;
                        Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                        switch (Choosey)
                        {
                            case 0:
                                //player Right
                                if (!BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = true;
                                }
                                break;
                            case 1:
                                //player Left
                                if (BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = false;
                                }
                                break;
                        }
                    }
                    break;
                case 2:
                    if (CheckIfNotPrevAttack(AttackModes.Erupting, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingEruption;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        FinishedErupting = false;
                    }
                    break;
                case 3:
                    if (CheckIfNotPrevAttack(AttackModes.BackSpewing, ref DiffAttacked))
                    {
                        // Spewing is only chosen when the back is more than Values[50] inside both
                        // sweep limits, so the sweep has room to run.
                        if (BackSalserissimo.transform.position.x > (MinSpewingPosX + Values[50].ParamValue))
                        {
                            if (BackSalserissimo.transform.position.x < (MaxSpewingPosX - Values[50].ParamValue))
                            {
                                TargetCombatState = BackCombatStates.PreppingSpewing;
                                BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            }
                        }
                    }
                    break;
                case 4:
                    if (LavaManager.CurrSalsaLevel == 1)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingH, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashH;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                            switch (Choosey)
                            {
                                case 0:
                                    //player Right
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    //player Left
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                        {
                            TargetCombatState = BackCombatStates.PreppingSlashV;
                            BackSalseroFollow = BackSalserissimoFollowModes.Following;
                            SlashHitter = false;
                            Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                            switch (Choosey)
                            {
                                case 0:
                                    //player Right
                                    if (!BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = true;
                                    }
                                    break;
                                case 1:
                                    //player Left
                                    if (BackSpritter.FlipX)
                                    {
                                        BackSpritter.FlipX = false;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case 5:
                    if (CheckIfNotPrevAttack(AttackModes.CuttingV, ref DiffAttacked))
                    {
                        TargetCombatState = BackCombatStates.PreppingSlashV;
                        BackSalseroFollow = BackSalserissimoFollowModes.Following;
                        SlashHitter = false;
                        Choosey = Trackingtong.RandomizerMethod(2, 0, 2000, Choosey);
                        switch (Choosey)
                        {
                            case 0:
                                //player Right
                                if (!BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = true;
                                }
                                break;
                            case 1:
                                //player Left
                                if (BackSpritter.FlipX)
                                {
                                    BackSpritter.FlipX = false;
                                }
                                break;
                        }
                    }
                    break;
            }
            LavaUpperDownerM();
            AddBackCounterM();
            if (BackWaiterRutine != null)
            {
                StopCoroutine(BackWaiterRutine);
                BackWaiterRutine = null;
            }
            if (TargetCombatState == BackCombatStates.PreppingSpewing)
            {
                BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue * 2.5f);
            }
            else
            {
                BackWaiterRutine = WaitToBackAttack(Values[15].ParamValue);
            }
            StartCoroutine(BackWaiterRutine);
            FollowOffsetActX = 0f;
            CurrBackState = BackCombatStates.Waiting;
        }
    }

    /// <summary>
    /// Clears all attack flags, called each time the back finishes rising.
    /// </summary>
    void ResetBackCounter()
    {
        for (int i = 0; i < BackCounters.Length; i += 1)
        {
            BackCounters[i] = false;
        }
    }

    /// <summary>
    /// Sets the first flag that is still false; once all are set it does nothing.
    /// </summary>
    void AddBackCounterM()
    {
        for (int i = 0; i < BackCounters.Length; i += 1)
        {
            if (!BackCounters[i])
            {
                BackCounters[i] = true;
                break;
            }
        }
    }

    /// <summary>
    /// Waits, then plays the prep animation for the chosen attack (slash preps also turn on their
    /// shine after Values[45] seconds), drops the player from the belt if they are above
    /// VerticalShine, and hands the back to TargetCombatState. A Dancing target plays nothing here
    /// and just switches state.
    /// </summary>
    IEnumerator WaitToBackAttack(float Waiter)
    {
        yield return new WaitForSeconds(Waiter);
        switch (TargetCombatState)
        {
            case BackCombatStates.PreppingSlashH:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[16].Text);
                StartCoroutine(WaitToTurnShine(HorizontalShine));
                break;
            case BackCombatStates.PreppingSlashV:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[18].Text);
                StartCoroutine(WaitToTurnShine(VerticalShine));
                break;
            case BackCombatStates.PreppingEruption:
                Trackingtong.MakeAnimPlay(BackMinator, Anims[13].Text);
                break;
            case BackCombatStates.PreppingSpewing:
                // The spew prep sound plays only if the spew prep animation is not already
                // running, so a repeated spew does not double the sound.
                if (!BackMinator.IsPlaying(Anims[20].Text))
                {
                    Trackingtong.PlayOneShotOnSpecific(BackMinator.GetComponent<AudioSource>(), Sounds[21].Clip);
                }
                Trackingtong.MakeAnimPlay(BackMinator, Anims[20].Text);
                break;
        }
        DropPlayerFromBandM(VerticalShine);
        CurrBackState = TargetCombatState;
    }

    /// <summary>
    /// Sinks the back to Values[17], then returns to top-level choosing marked as just hidden, so
    /// the next choice is side or tail.
    /// </summary>
    void BackDescendingM()
    {
        if (BackSalserissimo.transform.position.y > Values[17].ParamValue)
        {
            BackSalserissimo.transform.Translate(Vector3.down * Values[13].ParamValue * Time.deltaTime);
        }
        else
        {
            MakeBackUp = false;
            MakeOverChoosingM(true);
        }
    }

    /// <summary>
    /// Raises the back to Values[10], then clears the attack flags and drops the player if they are
    /// above VerticalShine before the first choice.
    /// </summary>
    void BackRisingM()
    {
        if (BackSalserissimo.transform.position.y < Values[10].ParamValue)
        {
            BackSalserissimo.transform.Translate(Vector3.up * Values[13].ParamValue * Time.deltaTime);
        }
        else
        {
            ResetBackCounter();
            DropPlayerFromBandM(VerticalShine);
            CurrBackState = BackCombatStates.Choosing;
        }
    }

    /// <summary>
    /// Top-level choice of body part. The first call always raises the back and shows the title.
    /// Later, MakeBackUp forces the back. Otherwise a four-way roll gives the back on 0 or 1 and
    /// side or tail on 2 or 3, and right after the back hides a two-way roll gives only side or
    /// tail. A refused repeat leaves the state at Choosing, so the roll is made again next frame.
    /// </summary>
    void ChoosingModeM()
    {
        bool GiverBool = true;
        if (FirstAppeareace)
        {
            if (MakeBackUp)
            {
                MakeBackActiveM();
            }
            else
            {
                int Chooser = 0;
                bool Reallu = JustHidBack;
                if (Reallu == false)
                {
                    Chooser = Trackingtong.RandomizerMethod(4, 0, 8000, Chooser);
                    switch (Chooser)
                    {
                        case 0:
                            MakeBackActiveM();
                            break;
                        case 1:
                            MakeBackActiveM();
                            break;
                        case 2:
                            if (CheckIfNotPrevAttack(AttackModes.SideSpewing, ref DiffAttacked))
                            {
                                MakeSideActiveM();
                            }
                            break;
                        case 3:
                            if (CheckIfNotPrevAttack(AttackModes.Tailing, ref DiffAttacked))
                            {
                                MakeTailActiveM();
                            }
                            break;
                    }
                }
                else if (Reallu == GiverBool)
                {
                    Chooser = Trackingtong.RandomizerMethod(2, 0, 4000, Chooser);
                    switch (Chooser)
                    {
                        case 0:
                            if (CheckIfNotPrevAttack(AttackModes.SideSpewing, ref DiffAttacked))
                            {
                                MakeSideActiveM();
                            }
                            break;
                        case 1:
                            if (CheckIfNotPrevAttack(AttackModes.Tailing, ref DiffAttacked))
                            {
                                MakeTailActiveM();
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            MakeBackActiveM();
            TitleObjt.SetActive(true);
            FirstAppeareace = true;
        }
    }

    /// <summary>
    /// Parks every part and sets the back to Tracking so it stays under the player's x while
    /// hidden, then returns to top-level choosing.
    /// </summary>
    void MakeOverChoosingM(bool MakeJustHid)
    {
        CurrBackState = BackCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.Tracking;
        CurrSideState = SideCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        JustHidBack = MakeJustHid;
        OverCombatState = OverCombatStates.Choosing;
    }

    /// <summary>
    /// Hands the fight to the tail: parks the back and side, drops the player if they are above
    /// VerticalShine, starts the tail rise with its looping sound and toggles the lava.
    /// </summary>
    void MakeTailActiveM()
    {
        CurrBackState = BackCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        CurrSideState = SideCombatStates.Inactive;
        if (JustHidBack == true)
        {
            JustHidBack = false;
        }
        DropPlayerFromBandM(VerticalShine);
        CurrTailState = TailCombatStates.Ascending;
        Trackingtong.PlayLoopedOnSpecific(TailMinator.GetComponent<AudioSource>(), Sounds[9].Clip);
        LavaUpperDownerM();
        OverCombatState = OverCombatStates.TailHitting;
    }

    /// <summary>
    /// Places the side Values[32] away from the player toward the player's own half of the arena
    /// and faces it back toward the player, with a player right of the centre facing it unflipped.
    /// It then parks the other parts, drops the player if needed, toggles the lava and starts the
    /// side rising.
    /// </summary>
    void MakeSideActiveM()
    {
        Trackingtong.MakeAnimPlay(SideMinator, Anims[0].Text);
        CurrBackState = BackCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        if (PlayerS.transform.position.x >= ArenaCenter)
        {
            SideSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x + Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z);
            if (SideSpritter.FlipX)
            {
                SideSpritter.FlipX = false;
            }
        }
        else
        {
            SideSalserissimo.transform.position = new Vector3(PlayerS.transform.position.x - Values[32].ParamValue, SideSalserissimo.transform.position.y, SideSalserissimo.transform.position.z);
            if (!SideSpritter.FlipX)
            {
                SideSpritter.FlipX = true;
            }
        }
        DropPlayerFromBandM(VerticalShine);
        CurrSideState = SideCombatStates.Rising;
        if (JustHidBack == true)
        {
            JustHidBack = false;
        }
        LavaUpperDownerM();
        OverCombatState = OverCombatStates.SideActive;
    }

    /// <summary>
    /// Hands the fight to the back: idle animation, rise, no following during the rise, and the
    /// side and tail parked.
    /// </summary>
    void MakeBackActiveM()
    {
        Trackingtong.MakeAnimPlay(BackMinator, Anims[15].Text);
        CurrBackState = BackCombatStates.Rising;
        BackSalseroFollow = BackSalserissimoFollowModes.None;
        CurrSideState = SideCombatStates.Inactive;
        CurrTailState = TailCombatStates.Inactive;
        OverCombatState = OverCombatStates.BackActive;
    }

    /// <summary>
    /// When the opening combat dialog closes, frees the player, switches dialog to key presses,
    /// sets the combat camera and restarts the music before the first choice.
    /// </summary>
    void AfterSalsaRiseTalkingM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.LizaRetained = false;
            Dialogger.ProgressType = DialogScript.DialogProgressTypes.NormalPress;
            CameraMode = CameraStates.InBigCombat;
            OverCombatState = OverCombatStates.Choosing;
            CurrBackState = BackCombatStates.Inactive;
            MusicBoxScr.StartAtZeroM();
        }
    }

    /// <summary>
    /// Waits for the lava raised by WaitToRiseSalsa to settle at level 1, then starts the automatic
    /// opening dialog, closes any dialog the player has open and holds the player in place.
    /// </summary>
    void AwaitingCombatStartM()
    {
        if (LavaManager.CurrSalsaLevel == 1)
        {
            if (LavaManager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle)
            {
                Dialogger.ProgressType = DialogScript.DialogProgressTypes.AutoDialog;
                Dialogger.Dialogs = Dialogs[5].Dialogs;
                Dialogger.enabled = true;
                if (PlayerS.GetComponent<DialogScript>()) { if (PlayerS.GetComponent<DialogScript>().enabled) { PlayerS.GetComponent<DialogScript>().EndItM(); } }
                Explorer.LizaRetained = true;
                OverCombatState = OverCombatStates.AfterRiseTalking;
            }
        }
    }

    /// <summary>
    /// Sets camera distance and height each frame by CameraMode. Normal restores the values saved
    /// in Start. InBigCombat uses Values[2] and an offset of Values[3] scaled by how far the camera
    /// is from the midpoint Values[6]: with bounds 2 and 10, a camera at 8 gives minus half of
    /// Values[3] and a camera at 4 gives plus half. Inside mode leaves the camera alone.
    /// </summary>
    void CameraHeighSetterM()
    {
        float RealValou = 0f;
        switch (CameraMode)
        {
            case CameraStates.Normal:
                CameraMan.Explore_Distance = Values[0].ParamValue;
                RealValou = Values[1].ParamValue;
                CameraMan.MakeHeighHolder1(RealValou);
                break;
            case CameraStates.InBigCombat:
                CameraMan.Explore_Distance = Values[2].ParamValue;
                if (CameraMan.transform.position.y >= Values[6].ParamValue)
                {
                    RealValou = -Values[3].ParamValue * Mathf.InverseLerp(Values[6].ParamValue, Values[5].ParamValue, CameraMan.transform.position.y);
                }
                else
                {
                    RealValou = Values[3].ParamValue * Mathf.InverseLerp(Values[6].ParamValue, Values[4].ParamValue, CameraMan.transform.position.y);
                }
                CameraMan.MakeHeighHolder1(RealValou);
                break;
        }
    }

    /// <summary>
    /// Ends the pre-fight phase: removes the blocker, lowers the saved Normal camera height to 0.1,
    /// returns the player and camera to normal, hides the starting figure and schedules the lava
    /// rise. Setting Done makes UberM run combat from the next frame.
    /// </summary>
    void StartFightM()
    {
        Trackingtong.StopLoopedInSecondary();
        StartBlocker.SetActive(false);
        Values[1].ParamValue = 0.1f;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        StartSalserissimo.SetActive(false);
        StartCoroutine(WaitToRiseSalsa());
        CurrNonCombatState = NonCombatStates.Done;
    }

    /// <summary>
    /// After Values[9] seconds, raises the lava one level, which AwaitingCombatStartM waits for.
    /// </summary>
    IEnumerator WaitToRiseSalsa()
    {
        yield return new WaitForSeconds(Values[9].ParamValue);
        LavaManager.UpSwitchPressM(0f, false, false);
    }

    /// <summary>
    /// Sinks the starting figure at Values[7] once Dropping is set, and starts the fight once it is
    /// below Values[8]. StartFightM sets Done, so this runs only once.
    /// </summary>
    void SinkingM()
    {
        if (Dropping)
        {
            StartSalserissimo.transform.Translate(Vector3.down * Values[7].ParamValue * Time.deltaTime);
        }
        if (StartSalserissimo.transform.position.y < Values[8].ParamValue)
        {
            StartFightM();
        }
    }

    /// <summary>
    /// The four second delay before the sinking sound and movement is fixed here, not read from
    /// Values.
    /// </summary>
    IEnumerator WaitToDropM()
    {
        yield return new WaitForSeconds(4f);
        Trackingtong.PlayLoopedInSecondary(Sounds[4].Clip);
        Dropping = true;
    }

    /// <summary>
    /// Registers the after-eating callback each frame and plays the hurt sound once each time the
    /// sprite named "Salserissimo Side hurt 1" appears, resetting when the sprite changes so a
    /// looping animation sounds again on each loop.
    /// </summary>
    void NonCombatAfterEatingM()
    {
        StartMinator.AnimationCompleted = AfterEatingDelgatorM;
        tk2dSprite SpriteGetter = StartSalserissimo.GetComponent<tk2dSprite>();
        if (BlnkSound == false)
        {
            if (SpriteGetter.CurrentSprite.name == "Salserissimo Side hurt 1")
            {
                Trackingtong.PlayOneShotOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[2].Clip);
                BlnkSound = true;
            }
        }
        else
        {
            if (SpriteGetter.CurrentSprite.name != "Salserissimo Side hurt 1")
            {
                BlnkSound = false;
            }
        }
    }

    /// <summary>
    /// Applies the outcome chosen in MakeTalkM after the after-eating animation. Talking restores
    /// the idle loop and opens the after-feeding dialog. Sinking points the camera at the anchor,
    /// starts the sinking animation, sound and smoke, holds the player, lowers the gate and
    /// schedules the drop.
    /// </summary>
    void AfterEatingDelgatorM(tk2dSpriteAnimator Hitter, tk2dSpriteAnimationClip Clipper)
    {
        switch (TargetNonCombatState)
        {
            case NonCombatStates.NonCombatTalking:
                Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[0].Clip);
                Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                Dialogger.Dialogs = Dialogs[3].Dialogs;
                Dialogger.enabled = true;
                break;
            case NonCombatStates.NonCombatSinking:
                CameraMan.OtherToFollow = SinkingAnchor;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Trackingtong.MakeAnimPlay(StartMinator, Anims[4].Text);
                Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[3].Clip);
                StartSmoker.SetActive(true);
                Explorer.LizaRetained = true;
                GateScr.CurrState = SalseroGateScr.Staters.Downing;
                StartCoroutine(WaitToDropM());
                break;
        }
        CurrNonCombatState = TargetNonCombatState;
    }

    /// <summary>
    /// Registers the callback every frame so it fires when the eating animation ends.
    /// </summary>
    void NonCombatEatingM()
    {
        StartMinator.AnimationCompleted = EatingDelgatorM;
    }

    /// <summary>
    /// Stops the eating sound and moves to the after-eating animation and state.
    /// </summary>
    void EatingDelgatorM(tk2dSpriteAnimator Hitter, tk2dSpriteAnimationClip Clipper)
    {
        CurrNonCombatState = NonCombatStates.NonCombatAfterEat;
        Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
        Trackingtong.MakeAnimPlay(StartMinator, Anims[3].Text);
    }

    /// <summary>
    /// Acts when the dialog closes. A pending TalkNonCombatState is applied once (Eating starts the
    /// eating sound and animation, Idle the idle animation) and then replaced with Done, so the
    /// next dialog close just returns to idle.
    /// </summary>
    void NonCombatTalkM()
    {
        if (!Dialogger.enabled)
        {
            switch (TalkNonCombatState)
            {
                case NonCombatStates.Done:
                    Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                    CurrNonCombatState = NonCombatStates.NonCombatIdle;
                    break;
                default:
                    if (TalkNonCombatState != NonCombatStates.Done)
                    {
                        switch (TalkNonCombatState)
                        {
                            case NonCombatStates.NonCombatEating:
                                Trackingtong.AuSourceStopper(StartSalserissimo.GetComponent<AudioSource>());
                                Trackingtong.PlayLoopedOnSpecific(StartSalserissimo.GetComponent<AudioSource>(), Sounds[1].Clip);
                                Trackingtong.MakeAnimPlay(StartMinator, Anims[2].Text);
                                break;
                            case NonCombatStates.NonCombatIdle:
                                Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
                                break;
                        }
                        CurrNonCombatState = TalkNonCombatState;
                        TalkNonCombatState = NonCombatStates.Done;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Public entry when the player talks to or offers something to the starting figure. The very
    /// first talk always plays the intro and records PrefList[0], whatever id is passed. After
    /// that, id 0 is plain talk, the wanted id leads to sinking and any other positive id leads to
    /// more talk after eating. A negative id other than IdOfWant sets no pref and keeps the earlier
    /// TargetNonCombatState.
    /// </summary>
    public void MakeTalkM(int PassedOnId)
    {
        if (PlayerPrefs.GetInt(PrefList[0].Text) == 0)
        {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            TalkNonCombatState = NonCombatStates.NonCombatIdle;
            TargetNonCombatState = NonCombatStates.NonCombatIdle;
            PlayerPrefs.SetInt(PrefList[0].Text, 1);
        }
        else if (PassedOnId == 0)
        {
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            TalkNonCombatState = NonCombatStates.NonCombatIdle;
            TargetNonCombatState = NonCombatStates.NonCombatIdle;
        }
        else
        {
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            TalkNonCombatState = NonCombatStates.NonCombatEating;
            if (PassedOnId == IdOfWant)
            {
                PlayerPrefs.SetInt(PrefList[1].Text, 1);
                TargetNonCombatState = NonCombatStates.NonCombatSinking;
            }
            else if (PassedOnId > 0 && PassedOnId != IdOfWant)
            {
                PlayerPrefs.SetInt(PrefList[2].Text, 1);
                TargetNonCombatState = NonCombatStates.NonCombatTalking;
            }
        }
        // The player is locked into interacting and made to face right for the conversation.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        Dialogger.enabled = true;
        Trackingtong.MakeAnimPlay(StartMinator, Anims[1].Text);
        CurrNonCombatState = NonCombatStates.NonCombatTalking;
    }

    /// <summary>
    /// Keeps the player locked in interacting during the eating animation in case other code
    /// changes the state.
    /// </summary>
    void KeepPlayerInteractingM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    /// <summary>
    /// Public hit handler for the back's slash triggers. It damages at most once per slash, using
    /// Values[22] as damage and Values[23] rounded as force. Vertical slashes always push right;
    /// horizontal slashes push right when unflipped and left when flipped. Slashed is set even if
    /// the back is in neither slash state.
    /// </summary>
    public void SlashDetectionM()
    {
        bool Flipper = true;
        if (Slashed == false)
        {
            switch (CurrBackState)
            {
                case BackCombatStates.SlashingV:
                    PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[22].ParamValue), new Vector3(1f, 0.75f, 0f), Mathf.RoundToInt(Values[23].ParamValue));
                    break;
                case BackCombatStates.SlashingH:
                    if (BackSpritter.FlipX == false)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[22].ParamValue), new Vector3(1f, 0.75f, 0f), Mathf.RoundToInt(Values[23].ParamValue));
                    }
                    else if (BackSpritter.FlipX == Flipper)
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[22].ParamValue), new Vector3(-1f, 0.75f, 0f), Mathf.RoundToInt(Values[23].ParamValue));
                    }
                    break;
            }
            Slashed = true;
        }
    }

    /// <summary>
    /// Skips the hit if the player is already Tossed, so overlapping hits do not stack. Otherwise
    /// it locks z and rotation, zeroes velocity, subtracts health, marks the player tossed and
    /// applies an impulse; for example, a push of (1, 0.75, 0) with force 12 gives (12, 9, 0).
    /// </summary>
    void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Health.CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Public version for other objects, using the cached player instead of passed references.
    /// </summary>
    public void PlayerDamageAndToss(int Damage, Vector3 PushVector, float PushForce)
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Tail version: also requires TailHitter to be clear and then sets it, so one tail tracking
    /// cycle can hurt only once.
    /// </summary>
    public void PlayerDamageAndToss2(int Damage, Vector3 PushVector, float PushForce)
    {
        if (TailHitter == false && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            Explorer.Over_State = Explore_Movement.Player_States.Tossed;
            PlayerS.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
            TailHitter = true;
        }
    }

    public void SpawnDebrisParticlesM(Vector3 SpawnPoint)
    {
        ObjectPool.Spawn(DebrisParticles, SpawnPoint);
    }

    /// <summary>
    /// Sets the maximum on every appendage and turns any disabled health script on.
    /// </summary>
    void HealthFillerM(int ToFill)
    {
        for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
        {
            AppendagesHealthScrs[i].MaxHp = ToFill;
            if (!AppendagesHealthScrs[i].enabled)
            {
                AppendagesHealthScrs[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Writes one current value to every appendage, keeping them all equal.
    /// </summary>
    void HealthFillerM2(int ToFill)
    {
        for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
        {
            AppendagesHealthScrs[i].CurrentHp = ToFill;
        }
    }

    /// <summary>
    /// Syncs shared health from the appendages. The first appendage that differs becomes the new
    /// value, which is clamped by PreInsideState and written back to all appendages, so later ones
    /// in the loop already match. Each clamp lets health cross the phase threshold by one point,
    /// e.g. with HealthFracts 33 a FirstIn hit to 60 is raised to 65.
    /// </summary>
    void HealthEqualizerM()
    {
        for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
        {
            if (AppendagesHealthScrs[i].CurrentHp != SalserissimoHealth)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[18].Clip);
                SalserissimoHealth = AppendagesHealthScrs[i].CurrentHp;
                switch (PreInsideState)
                {
                    case InsidesStates.Outside:
                        if (SalserissimoHealth <= 0)
                        {
                            SalserissimoHealth = 1;
                        }
                        break;
                    case InsidesStates.FirstIn:
                        if (SalserissimoHealth <= HealthFracts * 2)
                        {
                            SalserissimoHealth = (HealthFracts * 2) - 1;
                        }
                        break;
                    case InsidesStates.FirstIn2:
                        if (SalserissimoHealth <= HealthFracts * 2)
                        {
                            SalserissimoHealth = (HealthFracts * 2) - 1;
                        }
                        break;
                    case InsidesStates.SecondIn:
                        if (SalserissimoHealth <= HealthFracts)
                        {
                            SalserissimoHealth = HealthFracts - 1;
                        }
                        break;
                    case InsidesStates.ThirdIn:
                        if (SalserissimoHealth <= 0)
                        {
                            SalserissimoHealth = 0;
                        }
                        break;
                }
                HealthFillerM2(SalserissimoHealth);
            }
        }
    }

    /// <summary>
    /// Applies the same per-phase floor to the shared health without writing the appendages. While
    /// the player is fighting with no target, it assigns the nearest appendage within 1000 units,
    /// and index 0 if none is that close, so AppendagesHealthScrs must not be empty.
    /// </summary>
    void LifeRetainerM()
    {
        switch (PreInsideState)
        {
            case InsidesStates.Outside:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 1;
                }
                break;
            case InsidesStates.FirstIn:
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                }
                break;
            case InsidesStates.FirstIn2:
                if (SalserissimoHealth <= HealthFracts * 2)
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                }
                break;
            case InsidesStates.SecondIn:
                if (SalserissimoHealth <= HealthFracts)
                {
                    SalserissimoHealth = HealthFracts - 1;
                }
                break;
            case InsidesStates.ThirdIn:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 0;
                }
                break;
        }
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (Explorer.TouchedEnemy == null)
            {
                float Distayer = 1000f;
                int Chooser = 0;
                for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
                {
                    if (Vector3.Distance(PlayerS.transform.position, AppendagesHealthScrs[i].gameObject.transform.position) < Distayer)
                    {
                        Chooser = i;
                        Distayer = Vector3.Distance(PlayerS.transform.position, AppendagesHealthScrs[i].gameObject.transform.position);
                    }
                }
                if (Explorer.TouchedEnemy != AppendagesHealthScrs[Chooser].gameObject)
                {
                    Explorer.TouchedEnemy = AppendagesHealthScrs[Chooser].gameObject;
                }
            }
        }
    }

    /// <summary>
    /// While the player is inside, keeps the music at LowerNormal and clamps health by
    /// CurrInsideState. Each attack that lands while health is at the phase floor halves the
    /// countdown once and shows the player's power as damage numbers. Halved rearms once the player
    /// is exploring or back at selecting.
    /// </summary>
    void DamageDetectingM()
    {
        if (MusicBoxScr.SceneType != MusicBoxScript.SceneTypes.LowerNormal)
        {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
        }
        if (Halved)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                Halved = false;
            }
            else if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    Halved = false;
                }
            }
        }
        switch (CurrInsideState)
        {
            case InsidesStates.FirstIn:
                if (SalserissimoHealth <= (HealthFracts * 2))
                {
                    SalserissimoHealth = (HealthFracts * 2) - 1;
                    if (!Halved)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                        {
                            if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                            {
                                if (Explorer.IsAttacking)
                                {
                                    CountDowner.HalfTheTimeM();
                                    if (Explorer.TouchedEnemy != null)
                                    {
                                        Trackingtong.MakeDamageNumbers(Explorer.TouchedEnemy, Explorer.PlayerPower.ToString());
                                    }
                                    Halved = true;
                                }
                            }
                        }
                    }
                }
                break;
            case InsidesStates.SecondIn:
                if (SalserissimoHealth <= HealthFracts)
                {
                    SalserissimoHealth = HealthFracts - 1;
                    if (!Halved)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                        {
                            if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                            {
                                if (Explorer.IsAttacking)
                                {
                                    CountDowner.HalfTheTimeM();
                                    if (Explorer.TouchedEnemy != null)
                                    {
                                        Trackingtong.MakeDamageNumbers(Explorer.TouchedEnemy, Explorer.PlayerPower.ToString());
                                    }
                                    Halved = true;
                                }
                            }
                        }
                    }
                }
                break;
            case InsidesStates.ThirdIn:
                if (SalserissimoHealth <= 0)
                {
                    SalserissimoHealth = 0;
                    if (!Halved)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                        {
                            if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                            {
                                if (Explorer.IsAttacking)
                                {
                                    CountDowner.HalfTheTimeM();
                                    if (Explorer.TouchedEnemy != null)
                                    {
                                        Trackingtong.MakeDamageNumbers(Explorer.TouchedEnemy, Explorer.PlayerPower.ToString());
                                    }
                                    Halved = true;
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Public entry that ejects the player from inside. Every call plays the back animation and
    /// sets the door lights. The first call since the back became enterable saves the camera speed,
    /// freezes the player and the countdown, makes the appendages defend, teleports the player to a
    /// debris offset beside the back and enters SpewingPlayer. On the third trip at zero health it
    /// also mutes the music and pins the back's x at Values[56].
    /// </summary>
    public void PlayerSpewingM()
    {
        EnterDoorScr.ToLights = SalserisimoEnterDoorScr.TransitionerLights.NormalLights;
        Trackingtong.MakeAnimPlay(BackMinator, Anims[14].Text);
        if (StartedSpew == false)
        {
            SpeedHolder = CameraMan.spped;
            CameraMan.OtherToFollow = PlayerS;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            CameraMan.spped = 1f;
            CountDowner.enabled = false;
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            for (int i = 0; i < AppendagesHealthScrs.Length; i += 1)
            {
                AppendagesHealthScrs[i].Defending = true;
            }
            EnterDoorScr.MakeTeleportation(new Vector3(BackSalserissimo.transform.position.x + DebrisShootingOffsets[UnityEngine.Random.Range(1, 4)].ParamValue, BackSalserissimo.transform.position.y + DebrisShootingOffsets[0].ParamValue, PlayerS.transform.position.z), SalserisimoEnterDoorScr.TransitionerLights.NormalLights);
            if (CurrInsideState == InsidesStates.ThirdIn)
            {
                if (SalserissimoHealth <= 0)
                {
                    Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                    Vector3 Holder = BackSalserissimo.transform.position;
                    BackSalserissimo.transform.position = new Vector3(Values[56].ParamValue, Holder.y, Holder.z);
                }
            }
            CurrBackState = BackCombatStates.SpewingPlayer;
            StartedSpew = true;
        }
    }

    /// <summary>
    /// Spawns a short string at lava level 2 and a long one at level 1; other levels spawn none.
    /// </summary>
    void RopeSpawningM()
    {
        if (LavaManager.CurrSalsaLevel == 2)
        {
            StringsSpawner.SpawnShortString();
        }
        else if (LavaManager.CurrSalsaLevel == 1)
        {
            StringsSpawner.SpawnLongString();
        }
    }

    /// <summary>
    /// Uses an 82 second timer only above damage level 2; otherwise it keeps the timer value the
    /// countdown already holds.
    /// </summary>
    public void StartCountdownM()
    {
        if (FightDamageLevel > 2)
        {
            CountDowner.TimerTime = 82f;
        }
        CountDowner.enabled = true;
    }

    public void StartCountdownM(float Timer)
    {
        CountDowner.TimerTime = Timer;
        CountDowner.enabled = true;
    }

    /// <summary>
    /// Turns on a slash shine with its sound Values[45] seconds after the prep animation starts.
    /// </summary>
    IEnumerator WaitToTurnShine(GameObject Shiner)
    {
        yield return new WaitForSeconds(Values[45].ParamValue);
        Trackingtong.PlayOneShotOnSecondary(Sounds[7].Clip);
        Shiner.SetActive(true);
    }

    /// <summary>
    /// Removes the belt for good at the end of the fight: no height check, no camera shake and no
    /// restore coroutine. A linecast from half a unit below the player's position up to it finds a
    /// drop switch under their feet and disables its script and every collider on it.
    /// </summary>
    void PermaDropPlayerFromBandM()
    {
        if (EatingTrigger.enabled)
        {
            EatingTrigger.enabled = false;
        }
        ConveyorBeltObjt.SetActive(false);
        ConveyorBeltPlatScr.PlayerOnThis = false;
        FoundSwitch = false;
        if (Physics.Linecast(PlayerS.transform.position + (Vector3.down * 0.5f), PlayerS.transform.position, out Hitts))
        {
            if (Hitts.collider.gameObject.GetComponent<DropSwitchScr>())
            {
                SwitchObjt = Hitts.collider.gameObject;
                SwitchObjt.GetComponent<DropSwitchScr>().enabled = false;
                Collider[] Davs = SwitchObjt.GetComponents<Collider>();
                for (int i = 0; i < Davs.Length; i += 1)
                {
                    Davs[i].enabled = false;
                }
                FoundSwitch = true;
            }
        }
    }

    /// <summary>
    /// Drops the player by hiding the belt for three seconds, but only when they are above the
    /// given object (every call passes VerticalShine). It also shakes the camera and disables any
    /// drop switch found under the player, and ConveyorBeltBackOn restores both.
    /// </summary>
    void DropPlayerFromBandM(GameObject CompareObjt)
    {
        if (PlayerS.transform.position.y > CompareObjt.transform.position.y)
        {
            if (EatingTrigger.enabled)
            {
                EatingTrigger.enabled = false;
            }
            Trackingtong.ShakeTheCamM();
            ConveyorBeltObjt.SetActive(false);
            ConveyorBeltPlatScr.PlayerOnThis = false;
            FoundSwitch = false;
            if (Physics.Linecast(PlayerS.transform.position + (Vector3.down * 0.5f), PlayerS.transform.position, out Hitts))
            {
                if (Hitts.collider.gameObject.GetComponent<DropSwitchScr>())
                {
                    SwitchObjt = Hitts.collider.gameObject;
                    SwitchObjt.GetComponent<DropSwitchScr>().enabled = false;
                    Collider[] Davs = SwitchObjt.GetComponents<Collider>();
                    for (int i = 0; i < Davs.Length; i += 1)
                    {
                        Davs[i].enabled = false;
                    }
                    FoundSwitch = true;
                }
            }
            StartCoroutine(ConveyorBeltBackOn());
        }
    }

    /// <summary>
    /// After three seconds, re-enables the switch and its colliders if one was found and still
    /// exists, then shows the belt again.
    /// </summary>
    IEnumerator ConveyorBeltBackOn()
    {
        yield return new WaitForSeconds(3f);
        if (FoundSwitch)
        {
            if (SwitchObjt != null)
            {
                SwitchObjt.GetComponent<DropSwitchScr>().enabled = true;
                Collider[] Davs = SwitchObjt.GetComponents<Collider>();
                for (int i = 0; i < Davs.Length; i += 1)
                {
                    Davs[i].enabled = true;
                }
            }
        }
        ConveyorBeltObjt.SetActive(true);
    }

    /// <summary>
    /// Public hook that turns off the smoke started when the back became enterable.
    /// </summary>
    public void StopSmokingM()
    {
        SmokedParticler.SetActive(false);
    }
}
