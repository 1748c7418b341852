/*
 * Runs a two-phase boss fight. Each frame, HandyManMethod sets or clears UnTouchable from the
 * candle timer on the object named "Mr Handy". ModeSelektorMethod then picks GhostMode while
 * UnTouchable is true, and ZombieMode once it is false and the player stands far enough to the
 * side. After that the current mode's state machine runs. In ghost mode the boss fades out, rolls
 * its next action in StandBySelector, teleports and fades back in with the lamps, then slashes or
 * activates the fire or ghost-manager objects; in zombie mode it walks, stops and slashes when the
 * player rides its lance platform, or enters contact combat on collision. Horizontal motion is
 * written to MovingVector.x and applied in FixedUpdate, while sprite-frame names, tk2d completion
 * callbacks and Time.time deadlines stored in Values entries sequence the attacks, so the Anims,
 * Values and AuClips lists must be filled up to every index read here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects on its own GameObject a BossHealthPointsScript, tk2dSprite, tk2dSpriteAnimator,
/// CapsuleCollider, BoxCollider, Rigidbody and AudioSource, all reached through GetComponent; the
/// Rigidbody, Collider and AudioSource are looked up again on every use rather than cached.
/// </summary>
public class GhostGregFightScript : MonoBehaviour {

    /// <summary>
    /// True selects ghost mode in ModeSelektorMethod. Within this class only Start and
    /// HandyManMethod change it.
    /// </summary>
    public bool UnTouchable = true;

    public enum OverStates {
        GhostMode,
        ZombieMode
    }
    public OverStates OverGregState;
    /// <summary>
    /// Mode most recently passed to StateSwitchingMethod. Start seeds it with ZombieMode, which
    /// differs from the starting GhostMode, so the very first frame still runs the switch and turns
    /// both colliders into triggers.
    /// </summary>
    private OverStates PreOverState;

    public enum GhostGregStates {
        Waiting,
        Moving,
        Cutting,
        SummoningParty,
        SummoningRain
    }
    public GhostGregStates CurrGhostState;
    /// <summary>
    /// Action picked while the ghost is invisible; GhostMovingMethod copies it into CurrGhostState
    /// only after the lamps have come back to full intensity.
    /// </summary>
    private GhostGregStates StandByGhost;

    public enum GhostMovingStates {
        Fading,
        Unfading
    }
    public GhostMovingStates CurrFade;

    public enum AttackModes {
        None,
        Cutting,
        Ghosting,
        Firing
    }
    /// <summary>
    /// Records the last summon kind so CheckIfNotPrevAttack can refuse the same Ghosting or Firing
    /// twice in a row; accepted slash rolls and SlashingMethod2 overwrite it so a summon can follow
    /// them.
    /// </summary>
    public AttackModes PrevAttack;

    public enum ZombieGregStates {
        Waiting,
        Walking,
        Slashing,
        InCombat,
        Idle,
        Tired,
        HoldingSlash
    }
    public ZombieGregStates CurrGregState;

    public enum WalkStates {
        Walking,
        Stopped,
        Angry
    }
    public WalkStates CurrWalkState;

    /// <summary>
    /// Sprite names during which WalkExceptFor and WalkBackExceptFor hold the horizontal speed at
    /// zero, which gives the walk a stop-and-step rhythm.
    /// </summary>
    public string[] StopingPrits;
    /// <summary>
    /// Clip that combat returns to after a hit animation: Anims[0] when the player touched the
    /// facing side, Anims[6] when the player touched the back.
    /// </summary>
    private string TempCAnim;

    public GameObject PlatformObject;
    private GregBladePlatSetter LancePlat;
    private PlatformScript PlatScr;
    /// <summary>
    /// OffsetZ read from the lance platform in Start; LancePlatOffsetterMethod and
    /// ModeSelektorMethod restore it whenever the platform is not in its summoning layout.
    /// </summary>
    private float LancePlatOffZ;
    /// <summary>
    /// Latch set on the first frame the player stands on the platform, so the stop, timer and
    /// exclamation run once per landing instead of every frame.
    /// </summary>
    private bool AngryLance;
    public GameObject ExclamationSign;

    public Component SwooshFab;
    public Vector2 SwooshOffset;

    public GameObject[] DustObjects;
    private tk2dSpriteAnimator[] DustAmminators;

    public LightStarterScript[] LampStarters;

    public GameObject ShootingFire;
    public GameObject GhostManager;
    private System.Collections.IEnumerator Summoner;

    private BossHealthPointsScript BossHealth;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Amminator;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    private GameObject HandyHandy;
    private MrHandyCharacterScript HandyMan;

    private CapsuleCollider CapCaps;
    private BoxCollider BoxerBox;

    public bool Attacked;

    private Vector3 MovingVector;
    /// <summary>
    /// Set by StandBySelector when it accepts an action. While it stays false the invisible ghost
    /// keeps rolling each frame and does not teleport.
    /// </summary>
    private bool DiffAttacked;

    /// <summary>
    /// Becomes true the first time zombie mode starts; after that, reaching MaxAttacks lets
    /// StandBySelector reset AttacksCounter.
    /// </summary>
    private bool FirstLit;
    private int AttacksCounter;
    public int MaxAttacks;

    /// <summary>
    /// Set by CheckPlayerWalls when the tossed player sits against a ForestLeaves wall;
    /// NewWalkingMethod then walks backwards until the Values[19] deadline.
    /// </summary>
    private bool BackingUp;

    /// <summary>
    /// Alpha step applied once per Update frame; going from 1 to 0 at 0.05 takes about twenty
    /// frames.
    /// </summary>
    private float FaderSpeeds = 0.05f;

    /// <summary>
    /// Guards the slow turn so only one pending turn exists, whether it is a WaitToTurn coroutine
    /// or a MaxTimer deadline.
    /// </summary>
    private bool StartedFlip;

    /// <summary>
    /// Time.time at which SlowSpriteFlipMethod2 may turn the sprite; it lives in a field rather
    /// than a coroutine, so StopAllCoroutines does not cancel it.
    /// </summary>
    private float MaxTimer;

    /// <summary>
    /// Indexed by position throughout the class: Anims holds clip names, and Values holds tuning
    /// numbers and several Time.time deadlines that are written back at run time (entries 18, 19
    /// and 21).
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Handle to the FrontCombatWait coroutine started by AngryLanceMethod, kept so the same
    /// instance can be stopped when the player leaves the platform.
    /// </summary>
    private System.Collections.IEnumerator Temper;

    /// <summary>
    /// Remembers that a lit candle made the boss touchable, so that expiry of the candle turns the
    /// boss untouchable again only once.
    /// </summary>
    private bool CandleOffer;

    /// <summary>
    /// A grounded player who is not standing on a platform starts combat on contact. FlipX true
    /// means the sprite faces +x, so a player on the facing side makes the boss defend with a
    /// Values[2] wait, and a player behind leaves it open with a Values[6] wait.
    /// </summary>
    void OnCollisionEnter(Collision Detektor) {
        if(Detektor.gameObject == PlayerS && Explorer.TouchedPlatform == null) {
            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
                // Cancels pending coroutines such as WaitToTurn and FrontCombatWait, so they
                // cannot change facing or state after combat has begun.
                StopAllCoroutines();
                if (Spritter.FlipX == true) {
                    if (PlayerS.transform.position.x > transform.position.x) {
                        BossHealth.Defending = true;
                        // Values[21] becomes the combat deadline read by CombatMethod; for
                        // example, contact at Time.time 10 with Values[2] = 1.5 resolves the clash
                        // at 11.5.
                        Values[21].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;                        
                    } else {
                        BossHealth.Defending = false;
                        Values[21].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;                        
                    }
                } else {
                    if (PlayerS.transform.position.x < transform.position.x) {
                        BossHealth.Defending = true;
                        Values[21].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;                        
                    } else {
                        BossHealth.Defending = false;
                        Values[21].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;                        
                    }
                }
            } else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne) {                
                if (Spritter.FlipX == true) {
                    if (PlayerS.transform.position.x > transform.position.x) {
                        Explorer.ChuteRelease = false;
                    }
                } else {
                    if (PlayerS.transform.position.x < transform.position.x) {
                        Explorer.ChuteRelease = false;
                    }
                }
            }
        } else if(Detektor.gameObject.tag == "ForestLeaves") {
            StopAllCoroutines();
            if (Spritter.FlipX == true) {
                if (Detektor.contacts[0].point.x > transform.position.x) {
                    Spritter.FlipX = false;
                }
            } else {
                if (Detektor.contacts[0].point.x < transform.position.x) {
                    Spritter.FlipX = true;
                }
            }
        } else {
            // Any other collider freezes the whole body, and walking in WalkCOnstraintsM loosens
            // this again on the next Update.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    /// <summary>
    /// Repeats the contact-combat start while walking, so a grounded player who is already touching
    /// when walking resumes still starts combat. Every other stay, including the player touching
    /// during combat, freezes the body.
    /// </summary>
    void OnCollisionStay(Collision Detektor) {
        if(Detektor.gameObject == PlayerS && CurrGregState == ZombieGregStates.Walking && Explorer.TouchedPlatform == null && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
            StopAllCoroutines();
            if (Spritter.FlipX == true) {
                if (PlayerS.transform.position.x > transform.position.x) {
                    BossHealth.Defending = true;
                    Values[21].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;                    
                } else {
                    BossHealth.Defending = false;
                    Values[21].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;                    
                }
            } else {
                if (PlayerS.transform.position.x < transform.position.x) {
                    BossHealth.Defending = true;
                    Values[21].ParamValue = Time.time + Values[2].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[0].Text;                    
                } else {
                    BossHealth.Defending = false;
                    Values[21].ParamValue = Time.time + Values[6].ParamValue;
                    CurrGregState = ZombieGregStates.InCombat;
                    Attacked = false;
                    MakeAnimPlay(Anims[0].Text);
                    TempCAnim = Anims[6].Text;                    
                }
            }
        } else {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    /// <summary>
    /// PlatformObject must carry GregBladePlatSetter and PlatformScript, and each DustObjects entry
    /// must carry a tk2dSpriteAnimator, because all of these are dereferenced right away.
    /// </summary>
    void Start () {

        PrevAttack = AttackModes.None;

        BossHealth = GetComponent<BossHealthPointsScript>();

        UnTouchable = true;

        Spritter = GetComponent<tk2dSprite>();

        Amminator = GetComponent<tk2dSpriteAnimator>();

        // The swoosh prefab is pooled once here so SpawnSwooshM can reuse instances.
        ObjectPool.CreatePool(SwooshFab);

        OverGregState = OverStates.GhostMode;
        // Deliberately different from OverGregState; see the note on the PreOverState field.
        PreOverState = OverStates.ZombieMode;

        CurrGhostState = GhostGregStates.Waiting;

        CurrFade = GhostMovingStates.Fading;

        CurrGregState = ZombieGregStates.Walking;

        MovingVector.x = 0f;

        StartedFlip = false;

        AngryLance = false;

        FirstLit = false;

        LancePlat = PlatformObject.GetComponent<GregBladePlatSetter>();
        PlatScr = PlatformObject.GetComponent<PlatformScript>();
        // Captured before any mode logic runs, so later code can zero OffsetZ and still know the
        // value to put back.
        LancePlatOffZ = LancePlat.OffsetZ;

        CapCaps = GetComponent<CapsuleCollider>();

        BoxerBox = GetComponent<BoxCollider>();

        DustAmminators = new tk2dSpriteAnimator[DustObjects.Length];
        for (int i = 0; i < DustObjects.Length; i += 1) {
            DustAmminators[i] = DustObjects[i].GetComponent<tk2dSpriteAnimator>();
        }

        CurrFade = GhostMovingStates.Fading;
    }

    void FixedUpdate() {
        // Only x is driven; y comes from physics and z is pinned to 0, so MovingVector.x is the
        // only horizontal control and the Rigidbody constraints decide whether it takes effect.
        GetComponent<Rigidbody>().velocity = new Vector3(MovingVector.x, GetComponent<Rigidbody>().velocity.y, 0f);
    }

    void Update () {
        OverControlMethod();
    }

    /// <summary>
    /// Order matters: HandyManMethod updates UnTouchable, and ModeSelektorMethod reads it in the
    /// same frame before the mode's state machine runs.
    /// </summary>
    void OverControlMethod() {
        HandyManMethod();
        ModeSelektorMethod();            

        switch (OverGregState) {
            case OverStates.GhostMode:
                GhostControlMethod();
                break;

            case OverStates.ZombieMode:
                ZombieControlMethod();
                break;
}
    }

    void OverWalkerM() {
        // Constraints are set first, so the Rigidbody freeze already matches the walk state before
        // that state acts.
        WalkCOnstraintsM();
        switch (CurrWalkState) {
            case WalkStates.Walking:
                NewWalkingMethod();
                break;

            case WalkStates.Stopped:
                WalkStopM();
                break;

            case WalkStates.Angry:
                AngrySlashingM();
                break;
        }
    }

    /// <summary>
    /// Angry platform slash. The hit lands on the frame whose sprite is named "Ghost Von Gregory
    /// Swing 2", once per swing because Attacked latches. Reach is tested only as x within
    /// Values[7] of the boss on the facing side.
    /// </summary>
    void AngrySlashingM() {
        MakeAnimPlay(Anims[5].Text);
        // The player is dropped from the platform flag, so the stop logic does not see a rider
        // once the slash ends.
        if (PlatScr.PlayerOnThis == true) {
            PlatScr.PlayerOnThis = false;
        }
        if(Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false) {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if(Spritter.FlipX == true) {
                if(PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue) {

                    // A wall behind the player switches to a mostly upward toss of (∓0.2, 2) with
                    // force Values[5]; otherwise the player is pushed away with (±1, 0.5) and
                    // force Values[4]. Each CheckPlayerWalls call also updates BackingUp.
                    if(CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1f, 0.5f, 0f), Values[4].ParamValue);                        
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2f, 0f), Values[5].ParamValue);                        
                    }

                }
            } else {
                if(PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue) {

                    if(CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1f, 0.5f, 0f), Values[4].ParamValue);                        
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2f, 0f), Values[5].ParamValue);                        
                    }

                }
            }
        }
        // When the slash clip finishes, SlashDelegator returns the boss to Walking and releases
        // the x axis.
        Amminator.AnimationCompleted = SlashDelegator;
    }

    void ExclamateM() {
        ExclamationSign.SetActive(true);
    }

    /// <summary>
    /// Stopped state, entered from NewAngryLanceMethod. Once Time.time passes Values[18], the boss
    /// goes Angry if the player is still on the platform, or resumes walking once the player is
    /// past the platform edge on the side the boss faces.
    /// </summary>
    void WalkStopM() {
        MakeAnimPlay(Anims[0].Text);
        if (MovingVector.x != 0f) {
            MovingVector.x = 0f;
        }
        if(PlatScr.PlayerOnThis == true) {
            if (Time.time > Values[18].ParamValue) {
                Attacked = false;

                CurrWalkState = WalkStates.Angry;
            }
            // Clearing the latch while the player is on the platform lets NewAngryLanceMethod
            // start a fresh stop cycle when walking resumes with the player still aboard.
            AngryLance = false;
        } else {
            if (Time.time > Values[18].ParamValue) {
                // True when the player has left the platform on its far side in the facing
                // direction, for example beyond bounds.max.x when FlipX is true.
                bool Thorguer = false;
                if (Spritter.FlipX == true) {
                    if (PlayerS.transform.position.x > PlatformObject.GetComponent<Collider>().bounds.max.x) {
                        Thorguer = true;
                    }
                } else {
                    if (PlayerS.transform.position.x < PlatformObject.GetComponent<Collider>().bounds.min.x) {
                        Thorguer = true;
                    }
                }
                if (Thorguer == true) {
                    CurrWalkState = WalkStates.Walking;
                    AngryLance = false;
                }
            }
        }
    }

    /// <summary>
    /// Stopped and Angry freeze the body completely. Walking frees only x, except when an airborne
    /// player's collider has any of its four corners inside the boss's collider rectangle, which
    /// freezes everything so the boss does not push into the player from below.
    /// </summary>
    void WalkCOnstraintsM() {
        switch (CurrWalkState) {
            case WalkStates.Walking:

                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne) {
                    Vector3 ThePointM = PlayerS.transform.position;
                    if (Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.max.x, PlayerS.GetComponent<Collider>().bounds.max.y, ThePointM.z), GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x, PlayerS.GetComponent<Collider>().bounds.max.y, ThePointM.z), GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x, PlayerS.GetComponent<Collider>().bounds.min.y, ThePointM.z), GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) ||
                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.max.x, PlayerS.GetComponent<Collider>().bounds.min.y, ThePointM.z), GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y)) {
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    } else {
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    }
                } else {
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                }

                break;

            case WalkStates.Stopped:
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                break;

            case WalkStates.Angry:
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                break;
        }
    }

    /// <summary>
    /// Walks forward with Anims[1], or backwards with Anims[9] while BackingUp. Dust and step
    /// sounds fire on walk sprites 3 and 7, and the direction follows FlipX: forward is +Values[0]
    /// when FlipX is true.
    /// </summary>
    void NewWalkingMethod() {

        DustPlayerMethod("Ghost Von Gregory Walk 3", "Ghost Von Gregory Walk 7");

        NewAngryLanceMethod();

        if (BackingUp == false) {
            // Switching from the backing clip starts the forward clip at the same frame index, so
            // the gait does not jump; the reverse switch below does the same.
            if (Amminator.CurrentClip.name == Anims[9].Text) {
				MakeAnimPlay(Anims[1].Text, Amminator.CurrentFrame);
            } else {
                MakeAnimPlay(Anims[1].Text);
            }            
            if (Spritter.FlipX == true) {
                WalkExceptFor(Values[0].ParamValue, StopingPrits);
            } else {
                WalkExceptFor(-Values[0].ParamValue, StopingPrits);
            }
        } else {
            if (Amminator.CurrentClip.name == Anims[1].Text) {
				MakeAnimPlay(Anims[9].Text, Amminator.CurrentFrame);
            } else {
                MakeAnimPlay(Anims[9].Text);
            }
            if (Spritter.FlipX == true) {
                WalkBackExceptFor(-Values[0].ParamValue, StopingPrits);
            } else {
                WalkBackExceptFor(Values[0].ParamValue, StopingPrits);
            }
            // Values[19] was set to now + Values[20] by CheckPlayerWalls; for example, 30 + 0.6
            // ends backing up after 30.6.
            if (Time.time > Values[19].ParamValue) {
                BackingUp = false;
            }
        }
    }

    /// <summary>
    /// On the first frame the player is on the platform, sets the stop deadline, shows the
    /// exclamation sign and moves to Stopped. For example, at Time.time 20 with Values[17] = 0.8,
    /// WalkStopM may act after 20.8.
    /// </summary>
    void NewAngryLanceMethod() {
		if(PlatScr.PlayerOnThis == true) {
			if (AngryLance == false) {
				Values[18].ParamValue = Time.time + Values[17].ParamValue;
				StartedFlip = false;
				ExclamateM();
				CurrWalkState = WalkStates.Stopped;
				AngryLance = true;
			}
		} else {
			if (AngryLance == true) {
				AngryLance = false;
			}
		}
    }

    /// <summary>
    /// During a rain or party summon in ghost mode, the platform is shown with OffsetZ 0; in every
    /// other case it is hidden and the stored offset is put back.
    /// </summary>
    void LancePlatOffsetterMethod() {

        if ((CurrGhostState == GhostGregStates.SummoningRain || CurrGhostState == GhostGregStates.SummoningParty) && OverGregState == OverStates.GhostMode) {
            PlatformObjectAblerMethod(true);
            if (LancePlat.OffsetZ != 0f) {
                LancePlat.OffsetZ = 0f;
            }
        } else {
            PlatformObjectAblerMethod(false);
            if (LancePlat.OffsetZ != LancePlatOffZ) {
                LancePlat.OffsetZ = LancePlatOffZ;
            }
        }
    }

    /// <summary>
    /// Speed is zeroed every frame because the ghost moves only by teleporting. The player and then
    /// its Explore_Movement are looked up on separate frames before any state runs.
    /// </summary>
    void GhostControlMethod() {

        MovingVector.x = 0f;
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        } else {
            if (Explorer == null) {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            } else {
                LancePlatOffsetterMethod();
                switch (CurrGhostState) {
                    case GhostGregStates.Waiting:

                        MakeAnimPlay(Anims[0].Text);

                        break;

                    // Faces the player at once and runs the fade, reposition and reappear cycle.
                    case GhostGregStates.Moving:

                        InstantSpriteFlip();

                        MakeAnimPlay(Anims[0].Text);

                        GhostMovingMethod();

                        break;

                    // Turns toward the player only after the Values[15] delay, and slashes with
                    // Anims[8].
                    case GhostGregStates.Cutting:

                        SlowSpriteFlipMethod2();

                        SlashingMethod3();

                        break;

                    case GhostGregStates.SummoningRain:

                        FireSummoningMethod();

                        break;

                    case GhostGregStates.SummoningParty:

                        MakeAnimPlay(Anims[7].Text);

                        PartySummonMethod();                        

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Plays AuClips[3] and activates GhostManager once; while the manager stays active, later
    /// frames do nothing.
    /// </summary>
    void PartySummonMethod() {
        if (GhostManager.activeInHierarchy == false) {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);

            GhostManager.SetActive(true);
        }
    }

    /// <summary>
    /// On the first frame, starts the delayed rain and latches Attacked. Afterwards, once
    /// ShootingFire has been deactivated, each frame calls AuSourceStopper on the boss's
    /// AudioSource.
    /// </summary>
    void FireSummoningMethod() {
        if (Attacked == false) {
            StartCoroutine(WaitToRain());
            Attacked = true;
        } else {
            if (ShootingFire.activeInHierarchy == false) {                
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            }
        }
    }

    /// <summary>
    /// Waits Values[16] seconds before activating the fire; StopAllCoroutines from a mode switch, a
    /// collision or MakeEnder cancels it before the fire appears.
    /// </summary>
    System.Collections.IEnumerator WaitToRain() {
        yield return new WaitForSeconds(Values[16].ParamValue);
        MakeAnimPlay(Anims[7].Text);
        ShootingFire.SetActive(true);
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
    }

    /// <summary>
    /// Fading dims the lamps first, then lowers alpha to 0, then rolls actions each frame until one
    /// is accepted, teleports and switches to Unfading. Unfading raises alpha, relights the lamps,
    /// and applies the stored action once the last lamp reaches its TargetIntent.
    /// </summary>
    void GhostMovingMethod() {
        switch (CurrFade) {
            case GhostMovingStates.Fading:

                // The last lamp stands for the whole set, because LampsLitter switches all lamps
                // together.
                if(LampStarters[LampStarters.Length - 1].LightBulb.intensity > 0f) {
                    LampsLitter(false);
                } else {
                    if (Spritter.color.a > 0f) {
                        Spritter.color = new Color(255f, 255f, 255f, (Spritter.color.a - FaderSpeeds));                
                    } else {
                        // Re-rolled on every invisible frame until DiffAttacked is true; refused
                        // rolls cost nothing, but an accepted roll changes PrevAttack and
                        // AttacksCounter.
                        StandByGhost = StandBySelector(StandByGhost);
                        if (DiffAttacked == true) {
                            InvisiblePositionerMethod(StandByGhost);
                            CurrFade = GhostMovingStates.Unfading;
                        }
                    }
                }

                break;

            case GhostMovingStates.Unfading:

                if (Spritter.color.a < 1f) {
                    Spritter.color = new Color(255f, 255f, 255f, (Spritter.color.a + FaderSpeeds));
                } else {
                    LampsLitter(true);
                }
                if(LampStarters[LampStarters.Length - 1].LightBulb.intensity >= LampStarters[LampStarters.Length - 1].TargetIntent) {
                    CurrGhostState = StandByGhost;
                }

                break;
        }
    }

    /// <summary>
    /// For a slash, a player inside the range from Values[12] to Values[13] gets the boss at a
    /// random side, Values[14] away. A player outside the range gets the boss on the inner side;
    /// for example, with range 0 to 20, offset 3 and the player at -1, the boss appears at x 2. A
    /// player exactly on a bound matches no test, so the boss stays put and no sound plays.
    /// </summary>
    void InvisiblePositionerMethod(GhostGregStates Stater) {
        switch (Stater) {
            case GhostGregStates.Cutting:
                if (PlayerS.transform.position.x > Values[12].ParamValue && PlayerS.transform.position.x < Values[13].ParamValue) {
                    // The switch handles only results 0 and 1; any other result leaves the
                    // position and sound unchanged.
                    int G = Trackingtong.RandomizerMethod(2, 0, 2000, 0);
                    switch (G) {
                        case 0:
                            transform.position = new Vector3(PlayerS.transform.position.x - Values[14].ParamValue, transform.position.y, transform.position.z);
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            break;

                        case 1:
                            transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, transform.position.y, transform.position.z);
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            break;
                    }
                } else {
                    if (PlayerS.transform.position.x < Values[12].ParamValue) {
                        transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, transform.position.y, transform.position.z);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                    } else if (PlayerS.transform.position.x > Values[13].ParamValue) {
                        transform.position = new Vector3(PlayerS.transform.position.x - Values[14].ParamValue, transform.position.y, transform.position.z);
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                    }
                }

                break;

            case GhostGregStates.SummoningParty:
                // Summons place the boss at a random x inside the range; only x changes, and y and
                // z are kept.
                transform.position = new Vector3(UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue), transform.position.y, transform.position.z);                
                break;

            case GhostGregStates.SummoningRain:
                transform.position = new Vector3(UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue), transform.position.y, transform.position.z);
                break;
        }
    }

    /// <summary>
    /// The incoming argument is ignored and overwritten. Of the nine switch cases, six pick
    /// Cutting, case 4 picks a party and cases 5 and 8 pick rain, and a summon equal to PrevAttack
    /// is refused, leaving DiffAttacked false. Once AttacksCounter reaches MaxAttacks, rain is
    /// forced. For example, with MaxAttacks 3, the fourth call forces rain and, after FirstLit, the
    /// counter goes 3 to 0 to 1.
    /// </summary>
    GhostGregStates StandBySelector(GhostGregStates Temper) {

        DiffAttacked = false;

        Temper = GhostGregStates.Cutting;
        if (AttacksCounter < MaxAttacks) {
            int I = Trackingtong.RandomizerMethod(9, 0, 90000, 0);
            switch (I) {
                case 0:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 1:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 2:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 3:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 4:
                    if (CheckIfNotPrevAttack(AttackModes.Ghosting, ref DiffAttacked) == true) {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningParty;
                    }
                    break;

                case 5:
                    if (CheckIfNotPrevAttack(AttackModes.Firing, ref DiffAttacked) == true) {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningRain;
                    }
                    break;

                case 6:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 7:
                    DiffAttacked = true;
                    PrevAttack = AttackModes.Cutting;
                    Attacked = false;
                    Temper = GhostGregStates.Cutting;
                    break;

                case 8:
                    if (CheckIfNotPrevAttack(AttackModes.Firing, ref DiffAttacked) == true) {
                        Attacked = false;
                        Temper = GhostGregStates.SummoningRain;
                    }
                    break;
            }
        } else {
            // A forced rain does not touch PrevAttack, so a rain roll right after it can still be
            // refused as a repeat.
            DiffAttacked = true;
            Attacked = false;
            Temper = GhostGregStates.SummoningRain;
            if(FirstLit == true) {
                AttacksCounter = 0;
            }
        }

        // Counts only accepted picks; refused summon rolls do not advance toward MaxAttacks.
        if (DiffAttacked == true) {
            AttacksCounter += 1;
        }        

        return Temper;
    }

    /// <summary>
    /// Accepts and records the kind only when it differs from PrevAttack; on refusal Modder stays
    /// as the caller left it, which is false in StandBySelector.
    /// </summary>
    bool CheckIfNotPrevAttack(AttackModes Comparert, ref bool Modder) {
        bool Narf = false;
        if(PrevAttack != Comparert) {
            Modder = true;
            Narf = true;
            PrevAttack = Comparert;
        }
        return Narf;
    }

    /// <summary>
    /// MakeEnder runs first so a defeated boss can enter Tired before dispatch. The platform and
    /// collider setup also run before the state acts, so they reflect the state at the start of the
    /// frame.
    /// </summary>
    void ZombieControlMethod() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        } else {
            if (Explorer == null) {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            } else {

                MakeEnder();

                PlatformObjectAblerMethod(true);

                CollsManagerMethod();


                switch (CurrGregState) {
                    case ZombieGregStates.Waiting:

                        InstantSpriteFlip();

                        MakeAnimPlay(Anims[0].Text);
                        
                        break;

                    case ZombieGregStates.Walking:

                        SlowSpriteFlipMethod();

                        OverWalkerM();

                        break;

                    case ZombieGregStates.InCombat:

                        CombatMethod();

                        break;

                    case ZombieGregStates.Slashing:

                        SlashingMethod();

                        break;

                    case ZombieGregStates.HoldingSlash:

                        SlashingMethod2();

                        break;

                    case ZombieGregStates.Tired:

                        TiredMethod();

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Tired does nothing but play Anims[4] while the player is attacking.
    /// </summary>
    void TiredMethod() {
        if (Explorer.IsAttacking == true) {            
            MakeAnimPlay(Anims[4].Text);
        }
    }

    /// <summary>
    /// Before the Values[21] deadline, the boss stands and reacts to player attacks. After it, a
    /// defending boss slashes if the player is Fighting, or is Exploring within Values[7] on the
    /// facing side; it walks on if the player is Exploring but out of reach, and holds still in
    /// other player states. An open boss turns around, freezes, forces the player back to Exploring
    /// and holds a slash.
    /// </summary>
    void CombatMethod() {
        if (Time.time > Values[21].ParamValue) {
            if (BossHealth.Defending == true) {

                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
                    CurrGregState = ZombieGregStates.Slashing;

                } else {

                    if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
                        bool Thorguer = false;
                        if (Spritter.FlipX == true) {
                            if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue) {
                                Thorguer = true;
                            }
                        } else {
                            if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue) {
                                Thorguer = true;
                            }
                        }
                        if (Thorguer == true) {
                            CurrGregState = ZombieGregStates.Slashing;
                        } else {
                            CurrGregState = ZombieGregStates.Walking;
                        }
                    } else {
                        MovingVector.x = 0f;
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                }

            } else {
                Spritter.FlipX = !Spritter.FlipX;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrGregState = ZombieGregStates.HoldingSlash;
            }
        } else {
            MovingVector.x = 0f;
            // While the player is Bursting, attacks trigger the damage clip and idle frames show
            // Anims[10]. Otherwise damage needs a back contact (TempCAnim equal to Anims[6]), an
            // attack in progress and an attack selected on the HUD.
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) {
                    DamageMaker();                    
                } else {
                    if (Amminator.IsPlaying(TempCAnim) || Amminator.IsPlaying(Anims[0].Text)) {
						Trackingtong.MakeAnimPlay(Amminator, Anims[10].Text);
					}
                }
                // The completion callback is reassigned every frame, and plain assignment replaces
                // any earlier handler, so the branch taken on the last frame decides what plays
                // after the damage clip.
                Amminator.AnimationCompleted = DamageAnimDeleg2;
            } else {
                if (Explorer.IsAttacking == true && TempCAnim == Anims[6].Text && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking
                    && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None) {
                    DamageMaker();                    
                } else {
                    if (Amminator.IsPlaying(Anims[10].Text)) {
						Trackingtong.MakeAnimPlay(Amminator, TempCAnim);
					}
                }
                Amminator.AnimationCompleted = DamageAnimDeleg;
            }
        }
    }

    /// <summary>
    /// Public so code outside this class can also trigger the damage animation.
    /// </summary>
    public void DamageMaker() {
        MakeAnimPlay(Anims[3].Text);
    }

    void DamageAnimDeleg(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        MakeAnimPlay(TempCAnim);
    }

    void DamageAnimDeleg2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
        MakeAnimPlay(Anims[10].Text);
    }

    /// <summary>
    /// Ghost slash. The hit needs the player strictly in front and within Values[7]. When the clip
    /// finishes, SlashDelegator2 sends the ghost back to Moving and Fading, so it vanishes and
    /// rolls again.
    /// </summary>
    void SlashingMethod3() {
        MakeAnimPlay(Anims[8].Text);
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false) {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX == true) {
                if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue && PlayerS.transform.position.x > transform.position.x) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            } else {
                if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue && PlayerS.transform.position.x < transform.position.x) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator2;
    }

    /// <summary>
    /// Held slash after a back contact in zombie mode. On the hit frame it also spawns the swoosh,
    /// clears PrevAttack, queues ghost state Moving with Fading, calls KillTheFireMethod and plays
    /// AuClips[5], which prepares the return to ghost mode. HandyMan must already be cached by
    /// HandyManMethod.
    /// </summary>
    void SlashingMethod2() {
        MakeAnimPlay(Anims[8].Text);
        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false) {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX == true) {
                if (PlayerS.transform.position.x > transform.position.x && PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if(CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            } else {
                if (PlayerS.transform.position.x < transform.position.x && PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            }
            SpawnSwooshM();
            PrevAttack = AttackModes.None;
            CurrFade = GhostMovingStates.Fading;
            CurrGhostState = GhostGregStates.Moving;
            HandyMan.KillTheFireMethod();
            Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
        }
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Slash after a front clash. The hit frame also stops a MovingPlatformScript on the platform,
    /// and completion returns the boss to walking through SlashDelegator.
    /// </summary>
    void SlashingMethod() {
        MakeAnimPlay(Anims[2].Text);

        if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false) {
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
            DeactivateMoverScriptOnPlat();
            Attacked = true;
            if (Spritter.FlipX == true) {
                if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            } else {
                if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue) {

                    if (CheckPlayerWalls() == false) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1f, 0.5f, 0f), Values[4].ParamValue);
                    } else if (CheckPlayerWalls() == true) {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2f, 0f), Values[5].ParamValue);
                    }

                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Shared completion handler for the zombie slashes: back to Walking with only the x axis free.
    /// </summary>
    void SlashDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {        
        CurrWalkState = WalkStates.Walking;
        CurrGregState = ZombieGregStates.Walking;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    }

    void SlashDelegator2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        CurrFade = GhostMovingStates.Fading;
        CurrGhostState = GhostGregStates.Moving;
    }

    /// <summary>
    /// Casts 0.3 units from the player's centre in the boss's facing direction, which is the
    /// direction the player is pushed, and reports a ForestLeaves hit. It also sets BackingUp and,
    /// on a hit, the back-up deadline; for example, at 12 with Values[20] = 0.5 the deadline is
    /// 12.5.
    /// </summary>
    bool CheckPlayerWalls() {
        bool Narf = false;
        RaycastHit Theit;
        if (Spritter.FlipX == true) {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.right, out Theit, 0.3f) && Theit.collider.tag == "ForestLeaves") {
                Narf = true;
            }
        } else {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.left, out Theit, 0.3f) && Theit.collider.tag == "ForestLeaves") {
                Narf = true;
            }
        }
        BackingUp = Narf;
        if (BackingUp == true) {
            Values[19].ParamValue = Time.time + Values[20].ParamValue;
        }
        return Narf;
    }

    /// <summary>
    /// Forward-only walk that uses StopingPrits[0] and StopingPrits[2] as dust frames and
    /// AngryLanceMethod's timed slash, so StopingPrits needs at least three entries for it.
    /// </summary>
    void WalkingMethod() {

        DustPlayerMethod(StopingPrits[0], StopingPrits[2]);

        AngryLanceMethod();


        if (Spritter.FlipX == true) {
            WalkExceptFor(Values[0].ParamValue, StopingPrits);
        } else {
            WalkExceptFor(-Values[0].ParamValue, StopingPrits);
        }
    }

    /// <summary>
    /// The result is 0 if the current sprite matches any stop name and Xpeed otherwise, because a
    /// later match overwrites speed set on earlier iterations and then breaks. With an empty array,
    /// MovingVector is left untouched.
    /// </summary>
    void WalkExceptFor(float Xpeed, string[] StopSprites) {
        for (int i = 0; i < StopSprites.Length; i += 1) {
            if (Spritter.CurrentSprite.name == StopSprites[i]) {
                if (MovingVector.x != 0f) {
                    MovingVector.x = 0f;
                }
                break;
            } else {
                if (MovingVector.x != Xpeed) {
                    MovingVector.x = Xpeed;
                }                
            }
        }
    }

    void WalkBackExceptFor(float Xpeed, string[] StopSprites) {
        for(int i = 0; i < StopSprites.Length; i += 1) {
            if (Spritter.CurrentSprite.name == StopSprites[i]) {
                if (MovingVector.x != 0f) {
                    MovingVector.x = 0f;
                }
                break;
            } else {
                if(MovingVector.x != Xpeed) {
                    MovingVector.x = Xpeed;
                }                
            }
        }
    }

    /// <summary>
    /// Starts the clip only when it is not already playing, so calling it every frame does not
    /// restart the animation.
    /// </summary>
    void MakeAnimPlay(string Anim) {
        if (Amminator.IsPlaying(Anim) == false) {
            Amminator.Play(Anim);
        }
    }

	/// <summary>
	/// Same guard, but starts at a given frame; used to swap between forward and backward walk
	/// clips in step.
	/// </summary>
	void MakeAnimPlay(string Anim, int Framer) {
		if (Amminator.IsPlaying(Anim) == false) {
			Amminator.PlayFromFrame(Anim,Framer);
		}
	}

    /// <summary>
    /// Faces +x only when the player is strictly to the right; equal x faces -x.
    /// </summary>
    void InstantSpriteFlip() {
        if (PlayerS.transform.position.x > transform.position.x) {
            if (Spritter.FlipX == false) {
                Spritter.FlipX = true;
            }
        } else {
            if (Spritter.FlipX == true) {
                Spritter.FlipX = false;
            }
        }
    }

    /// <summary>
    /// When the player is behind, schedules one WaitToTurn after Values[1] seconds; StartedFlip
    /// stops further scheduling until that turn happens.
    /// </summary>
    void SlowSpriteFlipMethod() {
        if (Spritter.FlipX == false) {
            if (PlayerS.transform.position.x > transform.position.x) {
                if (StartedFlip == false) {
                    StartCoroutine( WaitToTurn(Values[1].ParamValue) );
                    StartedFlip = true;
                }
            }
        } else {
            if (PlayerS.transform.position.x < transform.position.x) {
                if (StartedFlip == false) {
                    StartCoroutine(WaitToTurn(Values[1].ParamValue));
                    StartedFlip = true;
                }
            }
        }
    }

    /// <summary>
    /// Deadline-based turn for the ghost slash. If the player returns to the front before MaxTimer,
    /// StartedFlip stays true with the old deadline, so a later move behind after that time flips
    /// immediately.
    /// </summary>
    void SlowSpriteFlipMethod2() {
        if (Spritter.FlipX == false) {
            if (PlayerS.transform.position.x > transform.position.x) {
                if(StartedFlip == false) {
                    MaxTimer = Time.time + Values[15].ParamValue;
                    StartedFlip = true;
                } else if (Time.time > MaxTimer){
                    BackingUp = false;
                    Spritter.FlipX = !Spritter.FlipX;
                    if (StartedFlip == true) {
                        StartedFlip = false;
                    }
                }
            }
        } else {
            if (PlayerS.transform.position.x < transform.position.x) {
                if(StartedFlip == false) {
                    MaxTimer = Time.time + Values[15].ParamValue;
                    StartedFlip = true;
                } else if (Time.time > MaxTimer){
                    BackingUp = false;
                    Spritter.FlipX = !Spritter.FlipX;
                    if (StartedFlip == true) {
                        StartedFlip = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles the facing without re-checking the player's side, so the result depends on where the
    /// player was when the turn was scheduled.
    /// </summary>
    System.Collections.IEnumerator WaitToTurn(float WaitTime) {
        yield return new WaitForSeconds(WaitTime);
        Spritter.FlipX = !Spritter.FlipX;
        if (StartedFlip == true) {            
            StartedFlip = false;
        }
    }

    /// <summary>
    /// In ghost summons the platform is activated. A grounded player below it gets the collider on
    /// and PlatformScript off; an airborne player below passes the disabled collider with the
    /// script on; a player above the top plus 0.05 gets the script on; anywhere in between turns
    /// both off. In zombie mode the platform shows in Idle or Waiting while the player explores,
    /// and while walking when not Angry. Every other state, and Active false, hides it.
    /// </summary>
    void PlatformObjectAblerMethod(bool Active) {
        if (Active == true) {
            switch (OverGregState) {
                case OverStates.GhostMode:
                    if (CurrGhostState == GhostGregStates.SummoningRain || CurrGhostState == GhostGregStates.SummoningParty) {
                        if (PlatformObject.activeInHierarchy == false) {
                            ThePlatABlingM(true);
                        } else {
                            if (PlayerS.transform.position.y < PlatformObject.GetComponent<Collider>().bounds.min.y) {
                                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
                                    PlatformObject.GetComponent<Collider>().enabled = true;
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled == true) {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = false;
                                    }
                                } else {
                                    PlatformObject.GetComponent<Collider>().enabled = false;
                                    if (PlatformObject.GetComponent<PlatformScript>().enabled == false) {
                                        PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                        PlatformObject.GetComponent<PlatformScript>().enabled = true;
                                    }
                                }
                            } else if(PlayerS.transform.position.y > PlatformObject.GetComponent<Collider>().bounds.max.y + .05f){
                                if (PlatformObject.GetComponent<PlatformScript>().enabled == false) {
                                    PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                    PlatformObject.GetComponent<PlatformScript>().enabled = true;
                                }
                            } else {
                                PlatformObject.GetComponent<Collider>().enabled = false;
                                if (PlatformObject.GetComponent<PlatformScript>().enabled == true) {
                                    PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
                                    PlatformObject.GetComponent<PlatformScript>().enabled = false;
                                }
                            }

                        }
                    } else {
                        if (PlatformObject.activeInHierarchy == true) {
                            ThePlatABlingM(false);
                        }
                    }
                    break;

                case OverStates.ZombieMode:
                    if (CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting) {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
                            if (PlatformObject.activeInHierarchy == false) {
                                ThePlatABlingM(true);
                            }
                        } else {
                            if (PlatformObject.activeInHierarchy == true) {
                                ThePlatABlingM(false);
                            }
                        }
                    } else {
                        if (CurrGregState == ZombieGregStates.Walking) {
                            if (CurrWalkState != WalkStates.Angry) {
                                if (PlatformObject.activeInHierarchy == false) {
                                    ThePlatABlingM(true);
                                }
                            } else {
                                if (PlatformObject.activeInHierarchy == true) {
                                    ThePlatABlingM(false);
                                }
                            }
                        } else {
                            if (PlatformObject.activeInHierarchy == true) {
                                ThePlatABlingM(false);
                            }
                        }
                    }
                    break;
            }
        } else {
            if (PlatformObject.activeInHierarchy == true) {
                ThePlatABlingM(false);
            }
        }
    }

    /// <summary>
    /// Hiding also clears PlayerOnThis, so the walking logic does not act on a rider who was left
    /// on a hidden platform.
    /// </summary>
    void ThePlatABlingM(bool ToMake) {
        PlatformObject.GetComponent<PlatformScript>().enabled = ToMake;
        if (ToMake == false) {
            PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
        }
        PlatformObject.SetActive(ToMake);
    }

    /// <summary>
    /// The box collider is off during combat and slash states and back on in other states; Tired
    /// turns off both colliders, and nothing here turns the capsule back on.
    /// </summary>
    void CollsManagerMethod() {
        if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash || CurrGregState == ZombieGregStates.Slashing) {
            if(BoxerBox.enabled == true) {
                BoxerBox.enabled = false;
            }
        } else {
            if(CurrGregState == ZombieGregStates.Tired) {
                BoxerBox.enabled = false;
                CapCaps.enabled = false;
            } else {
                if (BoxerBox.enabled == false) {
                    BoxerBox.enabled = true;
                }
            }            
        }
    }

    /// <summary>
    /// Slash after a delay; AngryLanceMethod starts it and may stop it through Temper.
    /// </summary>
    IEnumerator FrontCombatWait(float Timer) {
        yield return new WaitForSeconds(Timer);
        CurrGregState = ZombieGregStates.Slashing;
    }

    /// <summary>
    /// Does the same as CombatMethod's open-back branch, but after a delay.
    /// </summary>
    IEnumerator BackCombatWait(float Timer) {
        yield return new WaitForSeconds(Timer);
        Spritter.FlipX = !Spritter.FlipX;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrGregState = ZombieGregStates.HoldingSlash;
    }

    /// <summary>
    /// Frees the player's x and y, clears velocity, subtracts damage and marks the player Tossed
    /// before the impulse. For example, (1, 0.5, 0) with force 10 gives the impulse (10, 5, 0).
    /// Damage comes from Mathf.RoundToInt, which rounds 12.5 to 12 because halves round to even.
    /// </summary>
    void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce) {
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        // The reset coroutine belongs to this boss, so StopAllCoroutines here can cancel it;
        // StateSwitchingMethod restarts it when the player is still Tossed.
        StartCoroutine(PlayerResetter(Explorer));
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater) {
        // The player stays Tossed for 0.35 seconds, and in that time the boss's state logic treats
        // them as not Exploring.
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;        
    }

    /// <summary>
    /// Starts only when CurrentHp drops strictly below 0, so exactly 0 does not end the fight.
    /// Until the player's fight state is Selecting, it repeats each frame, stopping coroutines and
    /// speed, and only then commits to Tired and sets the player to Interacting.
    /// </summary>
    void MakeEnder() {
        if(BossHealth.CurrentHp < 0 && CurrGregState != ZombieGregStates.Tired) {
            StopAllCoroutines();
            MovingVector.x = 0f;
            if(Explorer.IsAttacking == true) {
                MakeAnimPlay(Anims[3].Text);
            }
            if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting) {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrGregState = ZombieGregStates.Tired;
            }
        }
    }

    /// <summary>
    /// Places the two dust objects around a point Values[9] (first sprite) or Values[10] (second
    /// sprite) ahead of the boss, spread by ±Values[8]. For example, at x 5 facing +x with
    /// Values[9] = 1 and Values[8] = 0.3, they go to 5.7 and 6.3.
    /// </summary>
    void DustPlayerMethod(string Sprite1, string Sprite2) {
        if (Spritter.CurrentSprite.name == Sprite1) {
            if (Spritter.FlipX == true) {
                DustObjects[0].transform.position = new Vector3(transform.position.x + Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x + Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            } else {
                DustObjects[0].transform.position = new Vector3(transform.position.x - Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x - Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[6].Clip);
        } else if (Spritter.CurrentSprite.name == Sprite2) {
            if (Spritter.FlipX == true) {
                DustObjects[0].transform.position = new Vector3(transform.position.x + Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x + Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            } else {
                DustObjects[0].transform.position = new Vector3(transform.position.x - Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(transform.position.x - Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[6].Clip);
        }
    }

    /// <summary>
    /// Picks one of two step clips; results other than 0 and 1 play nothing.
    /// </summary>
    void PlayRandomStepSoundM(AudioClip Step1, AudioClip Step2) {
        int R = Trackingtong.RandomizerMethod(2, 0, 10000, 0);
            switch (R) {
            case 0:
                Trackingtong.Testtem(GetComponent<AudioSource>(), Step1);
                break;
            case 1:
                Trackingtong.Testtem(GetComponent<AudioSource>(), Step2);
                break;
            }
    }

    /// <summary>
    /// Schedules FrontCombatWait after Values[11] seconds when the player lands on the platform,
    /// and stops that same coroutine if the player leaves before it fires.
    /// </summary>
    void AngryLanceMethod() {
        if(PlatScr.PlayerOnThis == true) {
            if (AngryLance == false) {
                Temper = FrontCombatWait(Values[11].ParamValue);
                Attacked = false;
                StartCoroutine(Temper);
                AngryLance = true;
            }
        } else {
            if (AngryLance == true) {
                StopCoroutine(Temper);
                AngryLance = false;
            }
        }
    }

    /// <summary>
    /// Stops the platform's mover only if one exists and is enabled, and drops the rider flag at
    /// the same moment.
    /// </summary>
    void DeactivateMoverScriptOnPlat() {
        if(PlatformObject.GetComponent<MovingPlatformScript>() != null && PlatformObject.GetComponent<MovingPlatformScript>().enabled == true) {
            PlatScr.PlayerOnThis = false;
            PlatformObject.GetComponent<MovingPlatformScript>().enabled = false;
        }
    }

    /// <summary>
    /// Untouchable forces ghost mode, and entering it restarts the ghost at Moving so it fades
    /// first. When touchable, zombie mode is entered only once the player is more than Values[23]
    /// beyond either horizontal edge of the boss's collider; nearer than that, the current mode
    /// simply continues. PlayerS must already be found by the ghost loop before UnTouchable becomes
    /// false.
    /// </summary>
    void ModeSelektorMethod() {
        if (UnTouchable == true) {
            if (OverGregState != OverStates.GhostMode) {
                CurrGhostState = GhostGregStates.Moving;
                OverGregState = OverStates.GhostMode;
            }
            StateSwitchingMethod(OverStates.GhostMode, true);
        } else {
            if (PlayerS.transform.position.x > GetComponent<Collider>().bounds.max.x + Values[23].ParamValue || PlayerS.transform.position.x < GetComponent<Collider>().bounds.min.x - Values[23].ParamValue) {

                if (OverGregState != OverStates.ZombieMode) {
                    // Entering zombie mode restores full opacity and the lamps, resets the attack
                    // counter once, removes the fire and ghosts, frees x movement and starts
                    // walking.
                    Spritter.color = new Color(255f, 255f, 255f, 1f);
                    LampsLitter(true);
                    if (LancePlat.OffsetZ != LancePlatOffZ) {
                        LancePlat.OffsetZ = LancePlatOffZ;
                    }
                    if(FirstLit == false) {
                        AttacksCounter = 0;
                        FirstLit = true;
                    }
                    ShootingFire.SetActive(false);
                    GhostManager.SetActive(false);
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    StartedFlip = false;
                    ExclamationSign.SetActive(false);
                    // Turning the sign off and then on restarts it, so its OnEnable logic runs
                    // again even if it was already showing.
                    ExclamationSign.SetActive(true);
                    CurrGregState = ZombieGregStates.Walking;
                    OverGregState = OverStates.ZombieMode;
                }

                StateSwitchingMethod(OverStates.ZombieMode, false);
            }
        }
    }

    /// <summary>
    /// Runs only once per mode change. It cancels every coroutine, restarts the player reset if
    /// that left the player stuck Tossed, and makes both colliders triggers in ghost mode and solid
    /// in zombie mode.
    /// </summary>
    void StateSwitchingMethod(OverStates UberState, bool MakesTrigger) {
        if (PreOverState != UberState) {
            StopAllCoroutines();
            if (Explorer != null && Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
                StartCoroutine(PlayerResetter(Explorer));
            }
            CapCaps.isTrigger = MakesTrigger;
            BoxerBox.isTrigger = MakesTrigger;
            PreOverState = UberState;
        }
    }

    /// <summary>
    /// Searches by name each frame until the object is found. While its candle burns, the boss
    /// becomes touchable, but during Moving only when alpha is above 0.8, and it then snaps to full
    /// opacity. When the candle runs out after such an offer, or the object is inactive, the boss
    /// becomes untouchable again.
    /// </summary>
    void HandyManMethod() {
        if(HandyHandy == null) {
            if(GameObject.Find("Mr Handy") != null) {
                HandyHandy = GameObject.Find("Mr Handy");
            }
        } else {
            if(HandyMan == null) {
                HandyMan = HandyHandy.GetComponent<MrHandyCharacterScript>();
            }
            if(HandyHandy.activeInHierarchy == true) {
                if(HandyMan.CandleLifeTime > 0) {
                    if (CurrGhostState == GhostGregStates.Moving) {
                        if (Spritter.color.a > .8f) {
                            Spritter.color = new Color(255f, 255f, 255f, 1f);
                            UnTouchable = false;
                            CandleOffer = true;
                        }
                    } else {
                        UnTouchable = false;
                        CandleOffer = true;
                    }
                } else if (HandyMan.CandleLifeTime <= 0 && CandleOffer == true){
                    UnTouchable = true;
                    CandleOffer = false;
                }
            } else {
                UnTouchable = true;
                CandleOffer = true;
            }
        }
    }

    /// <summary>
    /// Uses the last lamp's Litting flag as the state of the whole set and changes all lamps
    /// together only when that flag differs from the request; LampStarters must not be empty.
    /// </summary>
    void LampsLitter(bool Lits) {
        if(LampStarters[LampStarters.Length - 1].Litting != Lits) {
            for(int i = 0; i < LampStarters.Length; i += 1) {
                if(Lits == true) {
                    LampStarters[i].LampLitter();
                } else {
                    LampStarters[i].LampKiller();
                }
            }
        }
    }

    /// <summary>
    /// The swoosh yaw is -90 when FlipX is false and 90 when true, with the same position offset
    /// used in both branches.
    /// </summary>
    void SpawnSwooshM() {
        if (Spritter.FlipX == false) {
            ObjectPool.Spawn(SwooshFab, new Vector3(transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler(new Vector3(-20f, -90f, 0f)));
        } else {
            ObjectPool.Spawn(SwooshFab, new Vector3(transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler(new Vector3(-20f, 90f, 0f)));
        }
    }    

    void SummoningDustMethod() {

    }
}
