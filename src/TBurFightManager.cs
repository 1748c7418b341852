/*
 * Runs a boss fight against Tbur as a per-frame state machine, from the player entering the start
 * trigger, through scripted dialogs and the fight, to a post-fight scene. It records the defeat in
 * PlayerPrefs so later loads jump straight to the aftermath. Update calls UberM, which first syncs
 * the boss health bar, the camera bounds and the visible switch set, then dispatches on CurrState
 * to one handler that either waits or moves to the next state. The manager drives Tbur by writing
 * TburScr's state fields and reading them back, and turns turrets, the major laser and tesla
 * anchors on as the chosen attack requires. Values is a shared inspector table of timings and
 * offsets read by position, and Values[0] acts as a common deadline that several states set and
 * poll in turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class TBurFightManager : MonoBehaviour {

    /// <summary>
    /// Handlers advance roughly in this order: AwaitingPlayer, FirstTalking, DroppingPlayer,
    /// SecondTalk, TburIntro, TburSplashing, then the loop Swinming, Choosing, StartingAttack,
    /// Attacking, Falling, Grounded, Damaged and AwaitingWater. After defeat the order is
    /// IntroFanfareing, ThirdTalk, FadingIn, FadingOut, FourthTalk, FadingIn2, FadingOut2,
    /// FifthTalk, WaitingElizabeth, SixthTalk and Done. Bitting and Sliding have no handler, so the
    /// dispatcher does nothing while in them.
    /// </summary>
    public enum Staters
    {
        AwaitingPlayer,
        FirstTalking,
        SecondTalk,
        TburIntro,
        TburSplashing,
        Swinming,
        Choosing,
        Attacking,
        Bitting,
        Falling,
        Grounded,
        Damaged,
        Sliding,
        DroppingPlayer,
        StartingAttack,
        AwaitingWater,
        ThirdTalk,
        FadingIn,
        FadingOut,
        FourthTalk,
        WaitingElizabeth,
        FifthTalk,
        FadingIn2,
        FadingOut2,
        SixthTalk,
        Done,
        IntroFanfareing

    }

    /// <summary>
    /// The ordinal doubles as damage taken: HealthSetterM shows MaxHp minus the ordinal, so
    /// ThirdPhase1 (ordinal 4) with MaxHp 8 shows 4, and Defeated shows 0. GroundedM only steps
    /// between the Phase1 entries, so each hit before the last drops the bar by two.
    /// </summary>
    public enum DamageLevels
    {
        FirstPhase1,
        FirstPhase2,
        SecondPhase1,
        SecondPhase2,
        ThirdPhase1,
        ThirdPhase2,
        FourthPhase1,
        FourthPhase2,
        Defeated
    }

    /// <summary>
    /// Normal restores the bounds saved in Holders once BiggerPicture has been used. BiggerPicture
    /// and AtGround apply BigCameraVals or GroundCameraVals, and Lerping blends between those two
    /// by the water height.
    /// </summary>
    public enum CameraStates
    {
        Normal,
        BiggerPicture,
        AtGround,
        Lerping
    }

    public enum Attacks
    {
        SimpleCeilingLasers,
        SimpleWallLaser,
        SimpleFloorLasers,
        SimpleTesla,
        SimpleMajor,
        SimpleTackle,
        SimpleTornado,
        WallAndCeiling,
        WallAndFloor,
        FloorAndCeiling,
        CeilingAndMajor,
        WallAndMajor,
        FloorAndMajor,
        TackleAndWall,
        TackleAndCeiling,
        TackleAndFloor,
        TeslaAndWall,
        TeslaAndCeiling,
        TeslaAndFloor,
        TeslaAndTornado,
        TornadoAndWall,
        TornadoAndCeiling,
        TornadoAndFloor,
        TornadoTeslaAndWall,
        TornadoTeslaAndCeiling,
        TornadoTeslaAndFloor,
        WallCeilingAndTesla,
        WallFloorAndTesla,
        CeilingFloorAndTesla,
        MajorAndTesla,
        MajorWallAndTesla,
        MajorCeilingAndTesla,
        MajorFloorAndTesla,
        MajorAndTornado,
        MajorWallAndCeiling,
        MajorWallAndFloor,
        MajorCeilingAndFloor = 35,
        MajorWallAndTornado,
        MajorCeilingAndTornado,
        MajorFloorAndTornado,
        MajorAndWall,
        MajorAndCeiling,
        MajorAndFloor,
        WallCeilingAndFloor,
        MajorTeslaAndTornado,
        WallCeilingTornado,
        CeilingFloorTornado,
        WallFloorTornado,
        WallTeslaTornado
    }

    /// <summary>
    /// When PlayerPrefs holds PrefValue under PrefName, Start treats the boss as already beaten;
    /// SixthTalkM writes it at the end of the fight.
    /// </summary>
    public PrefsBuilderScript DefeatedPref;
    /// <summary>
    /// Extra flags written together with the defeat flag once the last dialog closes.
    /// </summary>
    public List<PrefsBuilderScript> PrefOnDone;

    /// <summary>
    /// Animation clip names read by position: 0 is played at start and again after the first fade,
    /// 2 by every swim command, and 11 on defeat.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Several entries are overwritten at run time: 0 is the shared deadline, 1 becomes the
    /// explosion timer, 6 to 8 are turned from offsets into world positions, 9 holds the splash
    /// start time, 13 the end of the attack window, 22 accumulates the explosion depth offset and
    /// 27 the swim timeout.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public List<AudioClipsBuilder> Sound = new List<AudioClipsBuilder>();

    /// <summary>
    /// Six camera values in the order MinX, MaxX, MinY, MaxY, Explore_Distance, Heigh_for_Explore,
    /// as the MakeCameraValsM overloads read them. GroundCameraVals uses the same layout, and both
    /// lists need at least six entries.
    /// </summary>
    public List<FloatsBuilder> BigCameraVals = new List<FloatsBuilder>();
    public List<FloatsBuilder> GroundCameraVals = new List<FloatsBuilder>();

    /// <summary>
    /// IntroAttacks drives the first phase. Entries play in list order from index 4 on, and its
    /// last entry is the fallback attack that CheckIfBoolersM forces once the current run of random
    /// picks is used up.
    /// </summary>
    public List<TBurattacksBuilder> IntroAttacks = new List<TBurattacksBuilder>();
    public List<TBurattacksBuilder> SecondPhaseAttacks = new List<TBurattacksBuilder>();
    public List<TBurattacksBuilder> FinalPhaseAttacks = new List<TBurattacksBuilder>();

    /// <summary>
    /// Six dialog sets, used in order: 0 on the trigger, 1 after the drop, 2 after the defeat
    /// fanfare, 3 and 4 after each fade, and 5 after Elizabeth leaves.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    /// <summary>
    /// Only the first entry is read: the frame of the intro clip on which the glasses appear.
    /// </summary>
    public List<IntsBuilder> DialogNumberActions = new List<IntsBuilder>();

    public GameObject Tbur;
    private TburFightScr TburScr;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;

    private BossHealthPointsScript BossLifeScr;

    public GameObject Glasses;
    public GameObject Segway;

    public tk2dSpriteAnimator TBurSplasher;

    public GameObject TheChatters;
    public GameObject TittleObjt;

    public GameObject PlayerS;
    private Explore_Movement Explorer;
    private Character_Follow CameraMan;
    private Vector3 StartPos;
    public GameObject StartTrigger;

    /// <summary>
    /// Start copies this collider's world bounds into Ranges as min x, max x, min y, max y and then
    /// deactivates its object. The swim commands pick targets uniformly inside that rectangle.
    /// </summary>
    public BoxCollider RangeSetter;
    private float[] Ranges;

    public FactoryWorldWaterManager WaterManager;
    public GameObject WaterJetsAnchorObjt;

    public TburBridgesManager LeftBridgeManager;
    public TburBridgesManager RightBridgeManager;

    public TBurWallTurretMover[] WallTurrets;
    public TBurCeilingTurretMover[] CeilingTurrets;
    public TBurFloorTurretTimer[] FloorTurrets;

    public MajorLazerScr MajorLazer;

    public GameObject[] TeslaAnchors;

    /// <summary>
    /// One switch set per pair of damage levels; SwitchesManagerM shows only the set for the
    /// current pair during combat states.
    /// </summary>
    public TburSwitchesAnchorScr[] FirstSwitches;
    public TburSwitchesAnchorScr[] SecondSwitches;
    public TburSwitchesAnchorScr[] ThirdSwitches;
    public TburSwitchesAnchorScr[] FourthSwitches;

    public Texture2D Filter;
    /// <summary>
    /// Black, with an alpha driven by the fade states; OnGUI tints Filter with it.
    /// </summary>
    private Color GuiCOlor;
    public Vector3 FinalPlayerPos;
    public Vector3 FinalTBurPos;

    public GameObject GrayKid;
    public GameObject Elizabeth;
    public GameObject TimTim;
    public GameObject TheHero;
    public GameObject Frankie;

    public GameObject TburColl;

    public LabDoorsScr LeftDoor;

    public GameObject PreFightEliDialogger;
    public GameObject PostFightEliDialogger;


    public CameraStates CurrCameraState;

    /// <summary>
    /// Camera bounds captured when the splash hands the camera over to the fight, so
    /// CameraStates.Normal can put them back. It uses the same six-value layout as BigCameraVals.
    /// </summary>
    public float[] Holders;

    public DamageLevels CurrDamageLevel;
    public Staters CurrState;
    public TBurattacksBuilder CurrAttackState;
    /// <summary>
    /// One flag per random attack allowed before the forced fallback. Only ResetBoolersM allocates
    /// it, and ChoosingM calls that when Tbur starts a tackle, so it has to exist before any random
    /// pick.
    /// </summary>
    private bool[] AttackBoolers;
    /// <summary>
    /// Tracks which intro attacks have already played in order. Start marks the first four as done,
    /// so the scripted run starts at index 4.
    /// </summary>
    private bool[] StartAttackBools;

    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public GameObject AnchorObjt;

    public AudioClip FanfareIntro;
    public AudioClip FanfareLoop;

    public Component ExplosionFab;

    /// <summary>
    /// Deactivates the trigger so the intro cannot start twice, locks the player into Interacting,
    /// points the camera at Tbur and opens dialog set 0. It relies on Explorer, which is only
    /// assigned once AwaitingPlayer has run.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            StartTrigger.SetActive(false);
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraMan.OtherToFollow = Tbur;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            DialogObjt.transform.position = PlayerS.transform.position;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Dialogger.enabled = true;
            CurrState = Staters.FirstTalking;
        }
    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Makes AwaitingPlayer set Explorer.LizaRetained only once, on the first frame Explorer is
    /// known.
    /// </summary>
    private bool LockedLiza;

    // Use this for initialization
    void Start () {
        // On a revisit after victory, the scene is put into the same door and dialog layout
        // SixthTalkM leaves. The manager then deactivates itself, so none of the fight states run.
        if(PlayerPrefs.GetInt(DefeatedPref.PrefName) == DefeatedPref.PrefValue)
        {
            LeftDoor.CurrDoorState = LabDoorsScr.DoorStaters.Closed;
            LeftDoor.GetComponent<tk2dSpriteAnimator>().Play(LeftDoor.Anims[1].Text);
            PreFightEliDialogger.SetActive(false);
            PostFightEliDialogger.SetActive(true);
            Tbur.SetActive(false);
            this.gameObject.SetActive(false);
        }else
        {
            LockedLiza = false;
            // The explosion pool must exist before IntroFanfareingM spawns from it.
            ObjectPool.CreatePool(ExplosionFab);
            TburScr = Tbur.GetComponent<TburFightScr>();
            Spritter = Tbur.GetComponent<tk2dSprite>();
            Minator = Tbur.GetComponent<tk2dSpriteAnimator>();
            Minator.Play(Anims[0].Text);
            BossLifeScr = this.GetComponent<BossHealthPointsScript>();
            // Sized to IntroAttacks, so that list needs at least four entries for the writes
            // below.
            StartAttackBools = new bool[IntroAttacks.Count];
            StartAttackBools[0] = true;
            StartAttackBools[1] = true;
            StartAttackBools[2] = true;
            StartAttackBools[3] = true;
            Dialogger = DialogObjt.GetComponent<DialogScript>();
            Ranges = new float[4];
            Ranges[0] = RangeSetter.bounds.min.x;
            Ranges[1] = RangeSetter.bounds.max.x;
            Ranges[2] = RangeSetter.bounds.min.y;
            Ranges[3] = RangeSetter.bounds.max.y;
            // The collider only supplies bounds, so its object is switched off once they are
            // copied.
            RangeSetter.gameObject.SetActive(false);
            GuiCOlor = Color.black;
            // Fully transparent black, so OnGUI draws nothing visible until a fade raises alpha.
            GuiCOlor.a = 0;
            Holders = new float[6];
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        UberM();
    }

    private void UberM()
    {
        // These three run every frame in every state, before the dispatch, so health, camera
        // bounds and switch visibility follow whatever state the previous frame left.
        HealthSetterM();
        CameraManagingM();
        SwitchesManagerM();
        switch (CurrState)
        {
            // Finds the player over successive frames: first the object, then on a later frame its
            // Explore_Movement, and once both exist it sets LizaRetained a single time. This state
            // only ends through OnTriggerEnter.
            case Staters.AwaitingPlayer: if (Explorer == null) { if (PlayerS == null) { PlayerS = Trackingtong.PlayerFindingMethod3(); } else { Explorer = PlayerS.GetComponent<Explore_Movement>(); } } else { if (!LockedLiza) { Explorer.LizaRetained = true; LockedLiza = true; } } break;
            case Staters.FirstTalking: FirstTalkM(); break;
            case Staters.DroppingPlayer: DroppingPlayerM(); break;
            case Staters.SecondTalk: SecondTalkM(); break;
            case Staters.TburIntro: IntroM(); break;
            case Staters.TburSplashing: SplashingM(); break;
            case Staters.Swinming: SwinmmingM(); break;
            case Staters.Choosing: ChoosingM(); break;
            case Staters.StartingAttack: StartingAttackM(); break;
            case Staters.Attacking: AttackingM(); break;
            case Staters.Falling: FallingM(); break;
            case Staters.Grounded: GroundedM(); break;
            case Staters.Damaged: DamagedM(); break;
            case Staters.IntroFanfareing: IntroFanfareingM(); break;
            case Staters.AwaitingWater: AwaitingWaterM(); break;
            case Staters.ThirdTalk: ThirdTalkM(); break;
            case Staters.FadingIn: FadingInM(); break;
            case Staters.FadingOut: FadingOut(); break;
            case Staters.FourthTalk: FourthTalkM(); break;
            case Staters.FadingIn2: FadingIn2M(); break;
            case Staters.FadingOut2: FadingOut2(); break;
            case Staters.FifthTalk: FifthTalkM(); break;
            case Staters.WaitingElizabeth: ElizabethWaiterM(); break;
            case Staters.SixthTalk: SixthTalkM(); break;
            // Keeps LizaRetained cleared for as long as the manager stays active.
            case Staters.Done: if (Explorer.LizaRetained) { Explorer.LizaRetained = false; } break;
            case Staters.Bitting: break;
            case Staters.Sliding: break;
        }
    }

    /// <summary>
    /// Until Values[0], which DamagedM set to the end of FanfareIntro, explosions spawn around
    /// Tbur. After that the water is raised, dialog 2 opens with the looping fanfare, and the
    /// camera returns to Normal.
    /// </summary>
    private void IntroFanfareingM()
    {
        if(Time.time > Values[0].ParamValue)
        {
            WaterManager.UpSwitchPressM(0.0f, false);
            Minator.Play(Anims[14].Text);
            Dialogger.gameObject.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraMan.OtherToFollow = Tbur;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Dialogger.enabled = true;
            Trackingtong.MakeTotalMusicBoxPlay(FanfareLoop, true, true, true);
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, 0.0f);
            CurrCameraState = CameraStates.Normal;
            CurrState = Staters.ThirdTalk;
        }else
        {
            if(Time.time > Values[1].ParamValue)
            {
                // Offsets are uniform within plus or minus Values[24] in x and Values[25] in y. z
                // is Tbur's minus Values[22], which grows by Values[23] after each spawn; with
                // 0.01 and 0.01, the spawns sit 0.01, 0.02 and 0.03 below Tbur's z.
                ObjectPool.Spawn(ExplosionFab, Tbur.transform.position + new Vector3(Random.Range(-Values[24].ParamValue, Values[24].ParamValue), Random.Range(-Values[25].ParamValue, Values[25].ParamValue), -Values[22].ParamValue));
                Values[22].ParamValue += Values[23].ParamValue;
                // The next spawn follows a random gap of Values[20] to Values[21] seconds.
                // Values[1] starts from its inspector value, which FirstTalkM also used as the
                // drop delay.
                Values[1].ParamValue = Time.time + Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            }
        }
    }

    /// <summary>
    /// Set by AttackingM while any hazard or Tbur action of the current attack is still running.
    /// </summary>
    public bool Checker;
    /// <summary>
    /// Time after which FallingM may lower the water, 2 s after Tbur starts hurting.
    /// </summary>
    private float FailSafeTimer;
    /// <summary>
    /// Limits that water check to once per fall.
    /// </summary>
    private bool DownChecked;
    /// <summary>
    /// Set once BiggerPicture has applied, so Normal only restores Holders after they were
    /// captured.
    /// </summary>
    private bool Changed;

    /// <summary>
    /// Waits until Tbur is grounded or sliding before reacting to the level GroundedM just set. At
    /// Defeated it stops the laser and Tbur, places Tbur at the player's z plus 0.0002, mutes the
    /// music and plays the fanfare intro. Otherwise the first hit of a grounding returns to
    /// Grounded with a fresh rise timer, and a second hit in the same grounding wakes Tbur at once.
    /// </summary>
    public void DamagedM()
    {
        if (TburScr.CurrState == TburFightScr.Staters.Grounded || TburScr.CurrState == TburFightScr.Staters.Sliding)
            if (CurrDamageLevel == DamageLevels.Defeated)
            {
                MajorLazer.DeactivateM();
                TburScr.CurrState = TburFightScr.Staters.Inactive;
                Tbur.GetComponent<Rigidbody>().velocity = Vector3.zero;
                Tbur.transform.position = new Vector3(Tbur.transform.position.x, Tbur.transform.position.y, PlayerS.transform.position.z + 0.0002f);
                MajorLazer.DeactivateM();
                Minator.Play(Anims[11].Text);
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CameraMan.OtherToFollow = Tbur;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Muted);
                Trackingtong.PlayOneShotMusicInSecondary(FanfareIntro);
                // Values[0] becomes the end of the fanfare intro, which IntroFanfareingM polls.
                Values[0].ParamValue = Time.time + FanfareIntro.length;
                CurrCameraState = CameraStates.Normal;
                CurrState = Staters.IntroFanfareing;
            }
            else
            {
                if (CurrDamageLevel != DamageLevels.Defeated)
                {
                    if (!HittedOnce)
                    {
                        HittedOnce = true;
                        WaitToRiseM();
                        CurrState = Staters.Grounded;
                    }
                    else
                    {
                        TburScr.MakeWakeM();
                        CurrState = Staters.AwaitingWater;
                    }
                }
            }
    }

    /// <summary>
    /// Cleared in GroundedM while Tbur is not damaged; GroundedM only advances the level while it
    /// is false.
    /// </summary>
    private bool ProcessedDamage;
    /// <summary>
    /// Marks the first hit of each grounding; FallingM clears it when Tbur lands.
    /// </summary>
    private bool HittedOnce;

    /// <summary>
    /// Only works while the health GUI is active, which SplashingM enables at the end of the
    /// splash. MakeHealthInt writes CurrentHp only when it differs from the target.
    /// </summary>
    private void HealthSetterM()
    {
        if (this.GetComponent<AlexandriaHealthGuiScr>().CurrState == AlexandriaHealthGuiScr.Staters.Active)
        {
            switch (CurrDamageLevel)
            {
                case DamageLevels.FirstPhase1: MakeHealthInt(BossLifeScr.MaxHp); break;
                case DamageLevels.FirstPhase2: MakeHealthInt(BossLifeScr.MaxHp - 1); break;
                case DamageLevels.SecondPhase1: MakeHealthInt(BossLifeScr.MaxHp - 2); break;
                case DamageLevels.SecondPhase2: MakeHealthInt(BossLifeScr.MaxHp - 3); break;
                case DamageLevels.ThirdPhase1: MakeHealthInt(BossLifeScr.MaxHp - 4); break;
                case DamageLevels.ThirdPhase2: MakeHealthInt(BossLifeScr.MaxHp - 5); break;
                case DamageLevels.FourthPhase1: MakeHealthInt(BossLifeScr.MaxHp - 6); break;
                case DamageLevels.FourthPhase2: MakeHealthInt(BossLifeScr.MaxHp - 7); break;
                case DamageLevels.Defeated: MakeHealthInt(0); break;
            }
        }
    }

    private void MakeHealthInt(int Remainder)
    {
        if (BossLifeScr.CurrentHp != Remainder)
        {
            BossLifeScr.CurrentHp = Remainder;
        }
    }

    /// <summary>
    /// Covers the whole screen with Filter tinted by GuiCOlor during the four fade states. Depth 1
    /// places it behind GUI drawn at lower depth values.
    /// </summary>
    private void OnGUI()
    {
        if (CurrState == Staters.FadingIn || CurrState == Staters.FadingOut || CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut2)
        {
            GUI.depth = 1;
            GUI.color = GuiCOlor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    /// <summary>
    /// When the last dialog closes, it resets NPC dialogs and re-enables the conversations
    /// FadingIn2M turned off. It also saves the defeat and PrefOnDone flags, unlocks trophy 35,
    /// returns the camera to the player, and sets the door and Elizabeth dialog objects the way
    /// Start does on a revisit.
    /// </summary>
    private void SixthTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Trackingtong.ResetAllCastleNpcsDialogsM();
            Trackingtong.ResetShiamoM();
            Tbur.GetComponent<NpcConversationScript>().enabled = true;
            GrayKid.GetComponent<NpcConversationScript>().enabled = true;
            TimTim.GetComponent<NpcConversationScript>().enabled = true;
            TheHero.GetComponent<NpcConversationScript>().enabled = true;
            Frankie.GetComponent<NpcConversationScript>().enabled = true;
            // The defeat flag is written before the extra flags; from here on, Start skips the
            // fight.
            PlayerPrefs.SetInt(DefeatedPref.PrefName, DefeatedPref.PrefValue);
            if(PrefOnDone.Count > 0)
            {
                foreach(PrefsBuilderScript Vari in PrefOnDone)
                {
                    PlayerPrefs.SetInt(Vari.PrefName, Vari.PrefValue);
                }
            }
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            LeftDoor.CurrDoorState = LabDoorsScr.DoorStaters.Closed;
            LeftDoor.GetComponent<tk2dSpriteAnimator>().Play(LeftDoor.Anims[1].Text);
            PreFightEliDialogger.SetActive(false);
            PostFightEliDialogger.SetActive(true);
            Trackingtong.UnlockTrophyM(35);
            Explorer.LizaRetained = false;
            CurrState = Staters.Done;
        }
    }

    /// <summary>
    /// After dialog 4, keeps the player locked and sends Elizabeth moving; ElizabethWaiterM then
    /// waits for her object to deactivate.
    /// </summary>
    private void FifthTalkM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Elizabeth.GetComponent<TBurElizabethScr2>().CurrState = TBurElizabethScr2.Staters.Moving;
            CurrState = Staters.WaitingElizabeth;
        }
    }

    /// <summary>
    /// Elizabeth going inactive is the signal that her move is finished. The player then receives
    /// inventory entries 5 and 42, a character sound plays, and dialog 5 opens.
    /// </summary>
    private void ElizabethWaiterM()
    {
        if (Elizabeth.activeInHierarchy == false)
        {
            PlayerS.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(5);
            PlayerS.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(42);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[4].Clip);
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.enabled = true;
            CurrState = Staters.SixthTalk;
        }
    }

    /// <summary>
    /// Works like FadingOut but opens dialog 4. It waits out the hold in Values[0], then lowers
    /// alpha by Values[15] per frame until it reaches zero.
    /// </summary>
    private void FadingOut2()
    {
        if(Time.time > Values[0].ParamValue)
        {
            if(GuiCOlor.a > 0.0f)
            {
                GuiCOlor.a -= Values[15].ParamValue;
            }
            else
            {
                Dialogger.gameObject.transform.position = PlayerS.transform.position;
                Dialogger.Dialogs = Dialogs[4].Dialogs;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Dialogger.enabled = true;
                CurrState = Staters.FifthTalk;
            }
        }
    }

    /// <summary>
    /// While the screen is black, the closing scene is set up: conversations and talk icons are
    /// switched off, the NPCs and TburColl are activated, and the camera anchor is placed midway
    /// between GrayKid and Tbur.
    /// </summary>
    private void FadingIn2M()
    {
        if(GuiCOlor.a < 1.0f)
        {
            GuiCOlor.a += Values[15].ParamValue;
            // Reset on every frame that raises alpha, so the hold of Values[16] seconds counts
            // from the last such frame.
            Values[0].ParamValue = Time.time + Values[16].ParamValue;
        }else
        {
            Tbur.GetComponent<NpcConversationScript>().enabled = false;
            GrayKid.GetComponent<NpcConversationScript>().enabled = false;
            TimTim.GetComponent<NpcConversationScript>().enabled = false;
            TheHero.GetComponent<NpcConversationScript>().enabled = false;
            Frankie.GetComponent<NpcConversationScript>().enabled = false;
            Tbur.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            GrayKid.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            TimTim.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            TheHero.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            Frankie.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            // Hands TimTim's animation script this manager's dialog box.
            TimTim.GetComponent<TheTimsAnimsScr>().Dialogger2 = Dialogger;
            GrayKid.SetActive(true);
            Elizabeth.SetActive(true);
            TimTim.SetActive(true);
            TheHero.SetActive(true);
            Frankie.SetActive(true);
            TburColl.SetActive(true);
            AnchorObjt.transform.position = Vector3.Lerp(GrayKid.transform.position, Tbur.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Explorer.InteractState = Explore_Movement.InteractingStates.Normal;
            CurrState = Staters.FadingOut2;
        }
    }

    /// <summary>
    /// After dialog 3, starts the second fade to black.
    /// </summary>
    private void FourthTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CurrState = Staters.FadingIn2;
        }
    }

    /// <summary>
    /// Waits until the hold set in FadingInM has passed, then lowers alpha by Values[15] per frame;
    /// with 0.05 that takes 20 frames. At zero alpha it opens dialog 3.
    /// </summary>
    private void FadingOut()
    {
        if(Time.time > Values[0].ParamValue)
        {
            if (GuiCOlor.a > 0.0f)
            {
                GuiCOlor.a -= Values[15].ParamValue;
            }
            else
            {
                Dialogger.gameObject.transform.position = PlayerS.transform.position;
                Dialogger.Dialogs = Dialogs[3].Dialogs;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Dialogger.enabled = true;
                CurrState = Staters.FourthTalk;
            }
        }
    }

    /// <summary>
    /// Raises alpha by Values[15] per frame, so the fade speed depends on frame rate. Once the
    /// screen is opaque, it moves player and Tbur to their final positions, sets their facing,
    /// hides the water jets and segway, and centres the camera anchor between them.
    /// </summary>
    private void FadingInM()
    {
        if(GuiCOlor.a < 1.0f)
        {
            GuiCOlor.a += Values[15].ParamValue;
            Values[0].ParamValue = Time.time + Values[16].ParamValue;
        }else
        {
            WaterJetsAnchorObjt.SetActive(false);
            PlayerS.transform.position = FinalPlayerPos;
            Explorer.left = false;
            Explorer.right = true;
            Tbur.transform.position = FinalTBurPos;
            Spritter.FlipY = false;
            Spritter.FlipX = true;
            Minator.Play(Anims[0].Text);
            Segway.SetActive(false);
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Tbur.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            CurrState = Staters.FadingOut;
        }
    }

    /// <summary>
    /// After dialog 2, starts the first fade to black with the camera still on Tbur.
    /// </summary>
    private void ThirdTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraMan.OtherToFollow = Tbur;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            CurrState = Staters.FadingIn;
        }
    }

    /// <summary>
    /// After MakeWakeM, waits until Tbur reports AtPos before sending it swimming again.
    /// </summary>
    private void AwaitingWaterM()
    {
        if(TburScr.CurrState == TburFightScr.Staters.AtPos)
        {
            MakeTburSwinmM();
        }
        
    }

    /// <summary>
    /// Sets the shared deadline to now plus Values[12]; GroundedM wakes Tbur once it passes.
    /// </summary>
    private void WaitToRiseM()
    {
        Values[0].ParamValue = Time.time + Values[12].ParamValue;
    }

    /// <summary>
    /// A Damaged report from Tbur advances the level one Phase1 entry at a time (FirstPhase1,
    /// SecondPhase1, ThirdPhase1, FourthPhase1, Defeated, so four hits win) and hands over to
    /// DamagedM. At FirstPhase1 the rise timer is pushed forward every frame, so Tbur stays down
    /// until its first hit. Past the deadline, Tbur wakes.
    /// </summary>
    private void GroundedM()
    {
        WaterFailsafeM();
        if (TburScr.CurrState == TburFightScr.Staters.Damaged)
        {
            if (ProcessedDamage == false)
            {
                switch (CurrDamageLevel)
                {
                    case DamageLevels.FirstPhase1: CurrDamageLevel = DamageLevels.SecondPhase1; break;
                    case DamageLevels.SecondPhase1: CurrDamageLevel = DamageLevels.ThirdPhase1; break;
                    case DamageLevels.ThirdPhase1: CurrDamageLevel = DamageLevels.FourthPhase1; break;
                    case DamageLevels.FourthPhase1: CurrDamageLevel = DamageLevels.Defeated; break;
                    case DamageLevels.FourthPhase2: break;
                }
                CurrState = Staters.Damaged;
            }
        }
        else
        {
            if (ProcessedDamage == true)
            {
                ProcessedDamage = false;
            }
            if (CurrDamageLevel == DamageLevels.FirstPhase1)
            {
                WaitToRiseM();
            }
        }

        if (Time.time > Values[0].ParamValue)
        {
            TburScr.MakeWakeM();
            CurrState = Staters.AwaitingWater;
        }
    }

    /// <summary>
    /// If the player is more than 0.3 above the top of the fluid collider while still flagged
    /// InWater, clears the water flags and turns ground checks back on.
    /// </summary>
    private void WaterFailsafeM()
    {
        if(PlayerS.transform.position.y > WaterManager.FluidObject.GetComponent<Collider>().bounds.max.y + 0.3f && Explorer.InWater == true)
        {
            Explorer.WaterBottom = false;
            Explorer.ChuteRelease = false;
            Explorer.DoGroundChecks = true;
            Explorer.InRapidWater = false;
            Explorer.InWater = false;
        }
    }

    /// <summary>
    /// Waits for Tbur to land after being hurt. On landing it clears HittedOnce, arms the rise
    /// timer and switches to ground camera bounds. Until then the camera blends with the water
    /// level, and once FailSafeTimer passes the water is lowered one step if it is idle at its top
    /// level; this is checked once per fall.
    /// </summary>
    private void FallingM()
    {
        WaterFailsafeM();
        if (TburScr.CurrState == TburFightScr.Staters.Grounded)
        {
            Values[0].ParamValue = Time.time + Values[12].ParamValue;
            HittedOnce = false;
            WaitToRiseM();
            CurrCameraState = CameraStates.AtGround;
            CurrState = Staters.Grounded;
        }else
        {
            if(DownChecked == false)
            {
                if (Time.time > FailSafeTimer)
                {
                    if (WaterManager.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle)
                    {
                        // FluidLevelsPref.Count - 1 is the highest level index; with 4 levels, the
                        // water must be at level 3.
                        if (WaterManager.CurrFluidLevel >= (WaterManager.FluidLevelsPref.Count - 1))
                        {
                            WaterManager.DownSwitchPressM(0.0f, false);
                        }
                    }
                    DownChecked = true;
                }
                
            }
            if(CurrCameraState != CameraStates.Lerping)
                CurrCameraState = CameraStates.Lerping;
        }
    }

    /// <summary>
    /// During combat states, only the switch set for the current damage pair is shown; in every
    /// other state all sets are hidden.
    /// </summary>
    private void SwitchesManagerM()
    {
        if(CurrState == Staters.Swinming || CurrState == Staters.Choosing || CurrState == Staters.Attacking || CurrState == Staters.Bitting || CurrState == Staters.StartingAttack || CurrState == Staters.AwaitingWater)
        {
            switch (CurrDamageLevel)
            {
                case DamageLevels.FirstPhase1: UnhideAllButAnchorM(FirstSwitches); break;
                case DamageLevels.FirstPhase2: UnhideAllButAnchorM(FirstSwitches); break;
                case DamageLevels.SecondPhase1: UnhideAllButAnchorM(SecondSwitches); break;
                case DamageLevels.SecondPhase2: UnhideAllButAnchorM(SecondSwitches); break;
                case DamageLevels.ThirdPhase1: UnhideAllButAnchorM(ThirdSwitches); break;
                case DamageLevels.ThirdPhase2: UnhideAllButAnchorM(ThirdSwitches); break;
                case DamageLevels.FourthPhase1: UnhideAllButAnchorM(FourthSwitches); break;
                case DamageLevels.FourthPhase2: UnhideAllButAnchorM(FourthSwitches); break;

            }
        }else
        {
            HideAllSwitchesM();
        }
    }

    private void HideAllSwitchesM()
    {
        MakeHideM(FirstSwitches);
        MakeHideM(SecondSwitches);
        MakeHideM(ThirdSwitches);
        MakeHideM(FourthSwitches);
    }

    /// <summary>
    /// Sets are compared by array reference, so the requested set is left out of the hiding and
    /// then unhidden.
    /// </summary>
    private void UnhideAllButAnchorM(TburSwitchesAnchorScr[] Unhide)
    {
        if(Unhide != FirstSwitches)
        MakeHideM(FirstSwitches);
        if (Unhide != SecondSwitches)
            MakeHideM(SecondSwitches);
        if (Unhide != ThirdSwitches)
            MakeHideM(ThirdSwitches);
        if (Unhide != FourthSwitches)
            MakeHideM(FourthSwitches);

        MakeUnhideM(Unhide);
    }

    private void MakeUnhideM(TburSwitchesAnchorScr[] ToHide)
    {
        for(int Routine = 0; Routine < ToHide.Length; Routine++)
        {
            // Skips switches already unhiding or active, which would otherwise be set back to
            // Unhidding on every frame.
            if(ToHide[Routine].CurrState != TburSwitchesAnchorScr.Staters.Unhidding && ToHide[Routine].CurrState != TburSwitchesAnchorScr.Staters.Active)
            ToHide[Routine].CurrState = TburSwitchesAnchorScr.Staters.Unhidding;
        }
    }

    private void MakeHideM(TburSwitchesAnchorScr[] ToHide)
    {
        for (int Routine = 0; Routine < ToHide.Length; Routine++)
        {
            // Likewise skips switches already hidden or hiding.
            if (ToHide[Routine].CurrState != TburSwitchesAnchorScr.Staters.Hidden && ToHide[Routine].CurrState != TburSwitchesAnchorScr.Staters.Hidding)
                ToHide[Routine].CurrState = TburSwitchesAnchorScr.Staters.Hidding;
        }
    }

    /// <summary>
    /// Decides each frame whether the current attack is still running. Checker becomes true if any
    /// wall, ceiling or floor turret is not Inactive, any tesla anchor is active, or the major
    /// laser is not on StandBy; each later loop exits at once when Checker is already true.
    /// </summary>
    private void AttackingM()
    {
        Checker = false;
        for(int Routine = 0; Routine < WallTurrets.Length; Routine++)
        {
            if(WallTurrets[Routine].CurrState != TBurWallTurretMover.Staters.Inactive)
            {
                Checker = true;
                break;
            }
        }

        for (int Routine = 0; Routine < CeilingTurrets.Length; Routine++)
        {
            if (Checker)
                break;
            if (CeilingTurrets[Routine].CurrState != TBurCeilingTurretMover.Staters.Inactive)
            {
                Checker = true;
                break;
            }
        }

        for (int Routine = 0; Routine < FloorTurrets.Length; Routine++)
        {
            if (Checker)
                break;
            if (FloorTurrets[Routine].CurrState != TBurFloorTurretTimer.Staters.Inactive)
            {
                Checker = true;
                break;
            }
        }

        for (int Routine = 0; Routine < TeslaAnchors.Length; Routine++)
        {
            if (Checker)
                break;
            if (TeslaAnchors[Routine].activeInHierarchy == true)
            {
                Checker = true;
                break;
            }
        }

        if (MajorLazer.CurrTurretState != MajorLazerScr.TurretStates.StandBy)
            Checker = true;

        // A crash keeps the attack alive; Hurting ends it and starts the fall, with the water
        // check allowed after 2 s.
        if (TburScr.CurrState == TburFightScr.Staters.Crashing)
            Checker = true;
        else
        {
            if (TburScr.CurrState == TburFightScr.Staters.Hurting)
            {
                DownChecked = false;
                FailSafeTimer = Time.time + 2.0f;
                CurrState = Staters.Falling;
                Checker = true;
            }
            else {
                // With hazards still running and the window in Values[13] over, an idle Tbur gets
                // a new swim target while the manager stays in Attacking. MakeTburSwinmM2 also
                // pushes the window forward by Values[14].
                if (Checker == true)
                {
                    if (Time.time > Values[13].ParamValue)
                    {
                        if (TburScr.CurrState != TburFightScr.Staters.Crashing && TburScr.CurrState != TburFightScr.Staters.Hurting)
                        {
                            if (TburScr.CurrState == TburFightScr.Staters.NonTburAttacking || TburScr.CurrState == TburFightScr.Staters.AtPos)
                            {
                                MakeTburSwinmM2();
                            }
                        }
                    }

                }
                else
                {
                    // No hazards are left, but Tbur is still busy with its own attack, so the
                    // attack is not over yet.
                    if (TburScr.CurrState != TburFightScr.Staters.NonTburAttacking && TburScr.CurrState != TburFightScr.Staters.AtPos)
                    {
                        Checker = true;
                    }
                }
            }
            
        }

        // More than one object tagged Counting 1 also keeps the attack running.
        if(Checker == false)
            if(GameObject.FindGameObjectsWithTag("Counting 1").Length > 1)
            {
                Checker = true;
            }
        // Everything has finished: Tbur swims and the manager returns to Swinming for the next
        // choice.
        if(Checker == false)
        {
            MakeTburSwinmM();
        }
    }

    /// <summary>
    /// Runs for a single frame. It switches on each hazard group the chosen attack enables plus one
    /// random tesla anchor, then sets Values[13], the earliest time AttackingM may send an idle
    /// Tbur to a new spot.
    /// </summary>
    private void StartingAttackM()
    {
        if (CurrAttackState.EnablesWall == true)
        {
            foreach (TBurWallTurretMover Routine in WallTurrets)
            {
                Routine.ActivateM();
            }
        }

        if (CurrAttackState.EnablesCeiling == true)
        {
            foreach (TBurCeilingTurretMover Routine in CeilingTurrets)
            {
                Routine.ActivateM();
            }
        }

        if (CurrAttackState.EnablesFloor == true)
        {
            foreach (TBurFloorTurretTimer Routine in FloorTurrets)
            {
                Routine.ActivateM();
            }
        }

        if(CurrAttackState.EnablesMajor == true)
        {
            MajorLazer.ActivateM();
        }

        if(CurrAttackState.EnablesTesla == true)
        {
            // The exclusive upper bound of Random.Range for ints means every tesla anchor can be
            // picked. With one anchor the index is always 0.
            int Routine = Random.Range(0, TeslaAnchors.Length);
            TeslaAnchors[Routine].SetActive(true);
        }
        Values[13].ParamValue = Time.time + Values[14].ParamValue;
        CurrState = Staters.Attacking;
    }

    /// <summary>
    /// Waits for TburScr to leave PreppingAttack for one of three attack modes, plays the matching
    /// clip, and starts Tbur's tornado or tackle; any other state keeps waiting. A tackle also
    /// draws a fresh count of random attacks through ResetBoolersM.
    /// </summary>
    private void ChoosingM()
    {
        switch (TburScr.CurrState)
        {
            case TburFightScr.Staters.NonTburAttacking: Minator.Play(Anims[3].Text); CurrState = Staters.StartingAttack; break;
            case TburFightScr.Staters.Tornadoing: Minator.Play(Anims[4].Text); TburScr.StartTornadoM(); CurrState = Staters.StartingAttack; break;
            case TburFightScr.Staters.Tackling: Minator.Play(Anims[5].Text); TburScr.StartTackleM(); ResetBoolersM(); CurrState = Staters.StartingAttack; break;
        }
    }

    /// <summary>
    /// An attack is chosen as soon as Tbur reaches its target, or else when the swim timeout in
    /// Values[27] passes; with Values[26] = 4, that is at most 4 s of swimming.
    /// </summary>
    private void SwinmmingM()
    {
        if (TburScr.CurrState == TburFightScr.Staters.AtPos)
        {
            AttackChoosingM();
        }else
        {
            if(Time.time > Values[27].ParamValue)
            {
                AttackChoosingM();
            }
        }
    }

    /// <summary>
    /// Phase one uses the intro list, phases two and three share SecondPhaseAttacks, and phase four
    /// uses FinalPhaseAttacks. Defeated matches no case.
    /// </summary>
    private void AttackChoosingM()
    {
        switch (CurrDamageLevel)
        {
            case DamageLevels.FirstPhase1: FirstAttacksChooser(); break;
            case DamageLevels.FirstPhase2: FirstAttacksChooser(); break;
            case DamageLevels.SecondPhase1: SecondAttacksChooser(); break;
            case DamageLevels.SecondPhase2: SecondAttacksChooser(); break;
            case DamageLevels.ThirdPhase1: SecondAttacksChooser(); break;
            case DamageLevels.ThirdPhase2: SecondAttacksChooser(); break;
            case DamageLevels.FourthPhase1: FinalAttacksChooser(); break;
            case DamageLevels.FourthPhase2: FinalAttacksChooser(); break;
        }
    }

    /// <summary>
    /// CheckIfBoolersM either uses one random slot and returns true, or forces the last intro
    /// attack itself and returns false, in which case nothing more is chosen here.
    /// </summary>
    private void FinalAttacksChooser()
    {
        if(CheckIfBoolersM() == true)
        {
            // The int overload of Random.Range excludes its maximum, so the list count is used
            // to let every entry be drawn.
            MakeTburAttackM(FinalPhaseAttacks[Random.Range(0, FinalPhaseAttacks.Count)]);
        }
    }

    private void SecondAttacksChooser()
    {
        if (CheckIfBoolersM() == true)
        {
            MakeTburAttackM(SecondPhaseAttacks[Random.Range(0, SecondPhaseAttacks.Count)]);
        }
    }

    /// <summary>
    /// While the last flag in StartAttackBools is unset, plays the first unplayed intro attack in
    /// list order and marks it; with six intro attacks, index 4 and then 5 play first. After that,
    /// picks are random through CheckIfBoolersM.
    /// </summary>
    private void FirstAttacksChooser()
    {
        if(StartAttackBools[StartAttackBools.Length - 1] == false)
        {
            for(int Routine = 0; Routine < StartAttackBools.Length; Routine++)
            {
                if(StartAttackBools[Routine] == false)
                {
                    MakeTburAttackM(IntroAttacks[Routine]);
                    StartAttackBools[Routine] = true;
                    break;
                }
            }
        }else
        {
            if (CheckIfBoolersM() == true)
            {
                // Count - 1 as the exclusive bound means the random draw never picks the last
                // entry, which CheckIfBoolersM uses as its fallback.
                MakeTburAttackM(IntroAttacks[Random.Range(0, IntroAttacks.Count - 1)]);
            }
        }
    }

    /// <summary>
    /// Puts Tbur into PreppingAttack with the attack's target state in ToState, plays its prep
    /// clip, and records the attack so StartingAttackM knows which hazards to enable.
    /// </summary>
    private void MakeTburAttackM(TBurattacksBuilder AttackBuild)
    {
        TburScr.PreppingSound = false;
        TburScr.CurrState = TburFightScr.Staters.PreppingAttack;
        Minator.Play(AttackBuild.AttackAnim);
        CurrAttackState = AttackBuild;
        TburScr.ToState = AttackBuild.TburToState;
        CurrState = Staters.Choosing;
    }

    /// <summary>
    /// Values[0] is the splash end and Values[5] its length D. The first third of D, from
    /// Values[9], is the leap: x moves from StartPos to Values[6], rotation from Values[3] to
    /// Values[4], and y rises to Values[7], then falls back. The last two thirds sink Tbur from
    /// StartPos.y to Values[8]. With start 10 and D 3, the leap runs 10 to 11, peaking at 10.5, and
    /// the sink runs 11 to 13.
    /// </summary>
    private void SplashingM()
    {
        float CurrTime = Time.time;
        float SplashTimerLerpEnd = Values[0].ParamValue - (Values[5].ParamValue / 3 * 2);
        float TimeLerper;
        float TimeLerperTwo;
        if (CurrTime < SplashTimerLerpEnd)
        {
            TimeLerper = Mathf.InverseLerp(Values[9].ParamValue, SplashTimerLerpEnd, CurrTime);
            Tbur.transform.position = new Vector3(Mathf.Lerp(StartPos.x, Values[6].ParamValue, TimeLerper), Tbur.transform.position.y, Tbur.transform.position.z);

            // Starts at the end minus 2.5 thirds of D, the midpoint of the leap, so the descent
            // covers the leap's second half.
            TimeLerperTwo = Mathf.InverseLerp(Values[0].ParamValue - ((Values[5].ParamValue / 3) * 2.5f), SplashTimerLerpEnd, Time.time);
            if (TimeLerper <= 0.5f)
            {
                Tbur.transform.position = new Vector3(Tbur.transform.position.x, Mathf.Lerp(StartPos.y, Values[7].ParamValue, TimeLerper * 2), Tbur.transform.position.z);
            }
            else
            {
                Tbur.transform.position = new Vector3(Tbur.transform.position.x, Mathf.Lerp(Values[7].ParamValue, StartPos.y, TimeLerperTwo), Tbur.transform.position.z);
            }
            Tbur.transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(Values[3].ParamValue, Values[4].ParamValue, TimeLerper));
        }
        else
        {
            // Over_State works as a once-only gate. The first frame past the leap fires the
            // splash, grows the right bridge, frees the player, saves the camera bounds in
            // Holders, and switches to the wide camera and action music.
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
            {
                TBurSplasher.Play();
                Trackingtong.PlayOneShotOnSecondary(Sound[4].Clip);
                Trackingtong.SpawnWaterSplashFab(TBurSplasher.transform.position);
                Trackingtong.PlayOneShotOnSecondary(Sound[1].Clip);
                RightBridgeManager.CurrState = TburBridgesManager.Staters.Growing;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                Holders[0] = CameraMan.MinX;
                Holders[1] = CameraMan.MaxX;
                Holders[2] = CameraMan.MinY;
                Holders[3] = CameraMan.MaxY;
                Holders[4] = CameraMan.Explore_Distance;
                Holders[5] = CameraMan.Heigh_for_Explore;
                CurrCameraState = CameraStates.BiggerPicture;
                Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Action, 0.0f);
            }

            TimeLerperTwo = Mathf.InverseLerp(SplashTimerLerpEnd, Values[0].ParamValue, CurrTime);
            if (CurrTime < Values[0].ParamValue)
            {
                Tbur.transform.position = new Vector3(Tbur.transform.position.x, Mathf.Lerp(StartPos.y, Values[8].ParamValue, TimeLerperTwo), Tbur.transform.position.z);
            }
            else
            {
                // At the splash end, Tbur starts swimming and the title and health GUI appear;
                // MakeTburSwinmM moves CurrState on unless Tbur is SwimHitted.
                MakeTburSwinmM();
                TittleObjt.SetActive(true);
                this.GetComponent<AlexandriaHealthGuiScr>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Shows the glasses once, on the configured frame of the intro clip. The completion handler is
    /// reassigned every frame and clears itself when it runs, so it fires once when the clip ends.
    /// </summary>
    private void IntroM()
    {
        if (Minator.CurrentFrame == DialogNumberActions[0].Value)
        {
            if (Glasses.activeInHierarchy == false)
            {
                Trackingtong.PlayOneShotOnSecondary(Sound[2].Clip);
                Glasses.SetActive(true);
            }
        }
        Minator.AnimationCompleted = IntroAnimDelgator;
    }

    /// <summary>
    /// Turns Values[6] to Values[8] from offsets into world coordinates from Tbur's current spot;
    /// an offset of 5 with Tbur at x 2 gives a target x of 7. It also stamps the splash start and
    /// end times for SplashingM.
    /// </summary>
    private void IntroAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.AnimationCompleted = null;
        StartPos = Tbur.transform.position;
        Values[6].ParamValue += Tbur.transform.position.x;
        Values[7].ParamValue += Tbur.transform.position.y;
        Values[8].ParamValue += Tbur.transform.position.y;
        Segway.SetActive(true);
        Minator.Play(Anims[2].Text);
        Trackingtong.PlayOneShotOnSecondary(Sound[3].Clip);
        Tbur.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);
        Values[9].ParamValue = Time.time;
        Values[0].ParamValue = Values[9].ParamValue + Values[5].ParamValue;
        CurrState = Staters.TburSplashing;
    }

    /// <summary>
    /// Keeps the dialog box on the player while dialog 1 runs; when it closes, the intro clip
    /// starts.
    /// </summary>
    private void SecondTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Minator.Play(Anims[1].Text);
            CurrState = Staters.TburIntro;
        }else
        {
            Dialogger.gameObject.transform.position = PlayerS.transform.position;
        }
    }

    /// <summary>
    /// A two-stage wait from the deadline set in FirstTalkM. Past Values[0], the camera follows the
    /// falling player; Values[2] seconds later, dialog 1 opens and the bridges swap, with the left
    /// growing and the right receding.
    /// </summary>
    private void DroppingPlayerM()
    {
        float CurrTime = Time.time;
        if (CurrTime > Values[0].ParamValue)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            if(CurrTime > (Values[0].ParamValue + Values[2].ParamValue))
            {
                CameraMan.OtherToFollow = Tbur;
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                DialogObjt.transform.position = PlayerS.transform.position;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Dialogger.enabled = true;
                Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
                Trackingtong.PlayOneShotOnSecondary(Sound[1].Clip);
                LeftBridgeManager.CurrState = TburBridgesManager.Staters.Growing;
                RightBridgeManager.CurrState = TburBridgesManager.Staters.Receding;
                CurrState = Staters.SecondTalk;
            }
        }
    }

    /// <summary>
    /// After dialog 0, the left bridge recedes and Values[0] is set Values[1] seconds ahead for
    /// DroppingPlayerM.
    /// </summary>
    private void FirstTalkM()
    {
        if(Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraMan.OtherToFollow = PlayerS;
            Values[0].ParamValue = Time.time + Values[1].ParamValue;
            Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
            LeftBridgeManager.CurrState = TburBridgesManager.Staters.Receding;
            CurrState = Staters.DroppingPlayer;
        }
    }

    private void TestingM()
    {
    }

    private void HideSwitches(TburSwitchesAnchorScr[] ToDeactivate)
    {
        for (int Routine = 0; Routine < ToDeactivate.Length; Routine++)
        {
            ToDeactivate[Routine].CurrState = TburSwitchesAnchorScr.Staters.Hidding;
        }
    }

    private void UnhideSwitches(TburSwitchesAnchorScr[] ToActivate)
    {
        for (int Routine = 0; Routine < ToActivate.Length; Routine++)
        {
            ToActivate[Routine].CurrState = TburSwitchesAnchorScr.Staters.Unhidding;
        }
    }

    private void ActivateRandomTeslaM()
    {
        int Routine = Random.Range(0, TeslaAnchors.Length - 1);
        TeslaAnchors[Routine].SetActive(true);
    }

    /// <summary>
    /// Does nothing while Tbur is SwimHitted. Otherwise it picks a random point inside Ranges at
    /// Tbur's own z, sets Tbur swimming, starts the swim timeout, and moves the manager to
    /// Swinming.
    /// </summary>
    private void MakeTburSwinmM()
    {
        if (TburScr.CurrState != TburFightScr.Staters.SwimHitted)
        {
            Minator.Play(Anims[2].Text);
            TburScr.TargetPos = new Vector3(Random.Range(Ranges[0], Ranges[1]), Random.Range(Ranges[2], Ranges[3]), Tbur.transform.position.z);
            TburScr.CurrState = TburFightScr.Staters.Swinming;
            Values[27].ParamValue = Time.time + Values[26].ParamValue;
            CurrState = Staters.Swinming;
        }
    }

    /// <summary>
    /// Makes the same redirection without changing the manager state, and also restarts the attack
    /// window in Values[13]; AttackingM calls it while hazards are still active.
    /// </summary>
    public void MakeTburSwinmM2()
    {
        if (TburScr.CurrState != TburFightScr.Staters.SwimHitted)
        {
            Minator.Play(Anims[2].Text);
            TburScr.TargetPos = new Vector3(Random.Range(Ranges[0], Ranges[1]), Random.Range(Ranges[2], Ranges[3]), Tbur.transform.position.z);
            Values[27].ParamValue = Time.time + Values[26].ParamValue;
            TburScr.CurrState = TburFightScr.Staters.Swinming;
            Values[13].ParamValue = Time.time + Values[14].ParamValue;
        }
    }

    /// <summary>
    /// Like MakeTburSwinmM2, but with a caller-given x and y; z is kept from Tbur and the attack
    /// window is left alone.
    /// </summary>
    public void MakeTburGoTo(Vector3 TargetPos)
    {
        if (TburScr.CurrState != TburFightScr.Staters.SwimHitted)
        {
            Minator.Play(Anims[2].Text);
            TburScr.TargetPos = new Vector3(TargetPos.x, TargetPos.y, Tbur.transform.position.z);
            Values[27].ParamValue = Time.time + Values[26].ParamValue;
            TburScr.CurrState = TburFightScr.Staters.Swinming;
        }
    }

    /// <summary>
    /// Marks the first free slot and returns true. When every slot is used, including the case of a
    /// zero-length array, it forces the last intro attack and returns false.
    /// </summary>
    private bool CheckIfBoolersM()
    {
        bool Check = false;
        for(int Routine = 0; Routine < AttackBoolers.Length; Routine++)
        {
            if(AttackBoolers[Routine] == false)
            {
                Check = true;
                AttackBoolers[Routine] = true;
                break;
            }
        }
        if(Check == false)
        {
            MakeTburAttackM(IntroAttacks[IntroAttacks.Count - 1]);
        }
        return Check;
    }

    /// <summary>
    /// The int overload of Random.Range excludes its maximum, so the length runs from
    /// round(Values[10]) to round(Values[11]) - 1; 2 and 5 give 2, 3 or 4 random attacks before the
    /// fallback. When both are equal, the length is that value.
    /// </summary>
    public void ResetBoolersM()
    {
        AttackBoolers = new bool[Random.Range(Mathf.RoundToInt(Values[10].ParamValue), Mathf.RoundToInt(Values[11].ParamValue))];
        for(int Routine = 0; Routine < AttackBoolers.Length; Routine++)
        {
            AttackBoolers[Routine] = false;
        }
    }

    /// <summary>
    /// For Lerping, InverseLerp maps the fluid's y between the last two fluid levels to a clamped 0
    /// to 1. Levels at 2 and 6 with the fluid at 5 give 0.75, three quarters of the way from ground
    /// to wide bounds.
    /// </summary>
    private void CameraManagingM()
    {
        switch (CurrCameraState)
        {
            case CameraStates.Normal: if (Changed == true) { MakeCameraValsM(Holders); } break;
            case CameraStates.BiggerPicture: MakeCameraValsM(BigCameraVals); Changed = true; break;
            case CameraStates.AtGround: MakeCameraValsM(GroundCameraVals); break;
            case CameraStates.Lerping: MakeCameraValsM(GroundCameraVals, BigCameraVals, Mathf.InverseLerp(WaterManager.FluidLevels[WaterManager.FluidLevels.Count - 2].ParamValue, WaterManager.FluidLevels[WaterManager.FluidLevels.Count - 1].ParamValue, WaterManager.FluidObject.transform.position.y)); break;
        }
    }

    /// <summary>
    /// Lerper 0 gives ZeroArray's values and 1 gives OneArray's, for each of the six camera fields.
    /// </summary>
    private void MakeCameraValsM(List<FloatsBuilder> ZeroArray, List<FloatsBuilder> OneArray, float Lerper)
    {
        CameraMan.MinX = Mathf.Lerp(ZeroArray[0].ParamValue, OneArray[0].ParamValue, Lerper);
        CameraMan.MaxX = Mathf.Lerp(ZeroArray[1].ParamValue, OneArray[1].ParamValue, Lerper);
        CameraMan.MinY = Mathf.Lerp(ZeroArray[2].ParamValue, OneArray[2].ParamValue, Lerper);
        CameraMan.MaxY = Mathf.Lerp(ZeroArray[3].ParamValue, OneArray[3].ParamValue, Lerper);
        CameraMan.Explore_Distance = Mathf.Lerp(ZeroArray[4].ParamValue, OneArray[4].ParamValue, Lerper);
        CameraMan.Heigh_for_Explore = Mathf.Lerp(ZeroArray[5].ParamValue, OneArray[5].ParamValue, Lerper);
    }

    /// <summary>
    /// Used by CameraStates.Normal to restore the bounds saved in Holders.
    /// </summary>
    private void MakeCameraValsM(float[] Arraay)
    {
        CameraMan.MinX = Arraay[0];
        CameraMan.MaxX = Arraay[1];
        CameraMan.MinY = Arraay[2];
        CameraMan.MaxY = Arraay[3];
        CameraMan.Explore_Distance = Arraay[4];
        CameraMan.Heigh_for_Explore = Arraay[5];
    }

    private void MakeCameraValsM(List<FloatsBuilder> Arraay)
    {
        CameraMan.MinX = Arraay[0].ParamValue;
        CameraMan.MaxX = Arraay[1].ParamValue;
        CameraMan.MinY = Arraay[2].ParamValue;
        CameraMan.MaxY = Arraay[3].ParamValue;
        CameraMan.Explore_Distance = Arraay[4].ParamValue;
        CameraMan.Heigh_for_Explore = Arraay[5].ParamValue;
    }
}
