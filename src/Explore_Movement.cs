/*
 * Drives the player avatar's reactions while exploring. Trigger and collision callbacks move
 * Over_State and Exp_State between exploring, swimming, interacting and fighting, and pass enemy
 * contacts to StartFightM. Ground raycasts set GroundBelow and keep TouchedPlatform in step with
 * the surface under the player, and they share the Hitter result. BattleHudPositionerM sets the
 * EnemyLeft and EnemyRight flags so that only one is true, then places Battle_HUD.
 * AttackCompleteDelgate later reads those flags to pick a clip. Short coroutines time the switch
 * to airborne, the return of a platform's script and an enemy's flicker after the player runs
 * away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public partial class Explore_Movement:MonoBehaviour{
    public static Explore_Movement OverExper;
    public bool IsHero;
    public bool ForcedWalk;
    public bool CombatBribed;
    private float StartingWater;
    /// <summary>
    /// Set to the player's height when a fight starts while swimming.
    /// </summary>
    private float MaximunWater;
    public float WaterDiff;
    public bool InWater;
    public bool InRapidWater;
    /// <summary>
    /// While set, any airborne contact with a ground tag counts as a landing, whatever the contact
    /// height.
    /// </summary>
    public bool OnIce;
    public bool OnRamp;
    public bool OnBelt;
    public bool CantSwitchVine;
    public bool Defending;
    public bool Countering;
    public bool DoGroundChecks;
    public int PlayerPower;
    public float MaxStamina;
    public float CurrStamina;
    public float StaminaRegenSpeed;
    public float MaxBurstEnergy;
    public float CurrBurstEnergy;
    public float BurstStaminaConsumeSpeed;
    public float CombatJumpTime;
    public float JumpDragger;
    private float Max_Jump_Time;
    public float Water_Timer;
    /// <summary>
    /// Reset to 0, together with Jumped and Falling, when an airborne contact is accepted as a
    /// landing.
    /// </summary>
    private int JumpHelper;
    public float CurAir;
    /// <summary>
    /// Height recorded at each accepted landing.
    /// </summary>
    public float PreAir;
    public float CurWater;
    /// <summary>
    /// PreWater and WaterTop both record the player's height on entering water. WaterTop is later
    /// the reference for WaterBottom when a floor is touched while swimming.
    /// </summary>
    public float PreWater;
    public float WaterTop;
    public float WaterDrag;
    public float OutWaterForce;
    /// <summary>
    /// Offset of Battle_HUD from the player. Its x is subtracted when the enemy is to the right and
    /// added when it is to the left. In the rotation-based layout, x and z swap roles.
    /// </summary>
    public Vector3 BattleHuDOffset;
    public Joystick_Restrict Scripter;
    public Jump_Button Jumper;
    public bool Jumped;
    public bool Falling;
    public bool NoJump;
    public float colliderpos;
    public bool left;
    public bool Righty;
    public bool Lefty;
    /// <summary>
    /// Set by the HUD positioning methods, which clear the opposite flag in the same step.
    /// AttackCompleteDelgate reads them to choose a clip for one side.
    /// </summary>
    public bool EnemyRight;
    public bool EnemyLeft;
    public bool CombatSwitcher;
    public bool IsAttacking;
    /// <summary>
    /// Set true when an airborne landing hits a Platform or BackPlatform tag, and false for Floor
    /// or BackPlane.
    /// </summary>
    public bool OnPlatform;
    public bool DroppedPlatform;
    public bool WaterDescend;
    public bool WaterAscend;
    /// <summary>
    /// True after touching a floor below WaterTop while swimming, and false after touching one
    /// above it.
    /// </summary>
    public bool WaterBottom;
    public bool WaterRestrict;
    /// <summary>
    /// One-shot request consumed by OtherCompleteDelegate. When set, the next completion switches
    /// to Interacting instead of the idle animations.
    /// </summary>
    public bool DelegateOtherToInteract;
    public GameStarterScript Starter;
    private PlayerInventory PInventory;
    private PlayerDialogHolder ElizabethTalks;
    private int PotionCounter;
    private int RunnersCounter;
    private bool Spent;
    public bool CanBribe;
    public bool Incorruptible;
    public RaycastHit hit;
    /// <summary>
    /// Enemy that the current fight or HUD placement refers to. PlayerQuitCombatM and RunAwayTime
    /// need it to be non-null.
    /// </summary>
    public GameObject TouchedEnemy;
    /// <summary>
    /// Written by both raycast helpers and by landing collisions. GroundCastingM sets it to null
    /// when the surface below has no PlatformScript.
    /// </summary>
    public GameObject TouchedPlatform;
    public GameObject TouchedVine;
    public GameObject Battle_HUD;
    public GameObject Battle_Attack_HUD;
    public GameObject Dialog;
    public GameObject SlingObjts;
    public GameObject StickedTapPresser;
    public GameObject BurstInputObjt;
    private bool CanDialog;
    public GameObject Poisontier;
    public TextMesh RunnersText;
    private int RunCunt;
    public Component MissObjt;
    public Component RushSlashFab;
    public Component FirstSwordChargeFab;
    public Component SecondSwordChargeFab;
    public Component SlingTrailerFab;
    public GameObject TrailerRenderer;
    public GameObject TiredBalloon;
    public GameObject PlayerShield;
    public PlayerShieldScr Shielder;
    public Vector3 ShieldOffset;
    public float CounterTimeWindow;
	private float StartCounterTime;
	private float EndCounterTime;
    public Component SlingStones;
    public Component BribeCoins;
    public Vector3 MovementVector;
    public bool GroundBelow;
    public GameObject LeftDust;
    public GameObject RightDust;
    public Component LeftDuster;
    public Component RightDuster;
    public Component LeftSnower;
    public Component RightSnower;
    public Component LeftSander;
    public Component RightSander;
    private float MaxDustRunTimer;
    public Component BurstStartFab;
    public Component BurstParticlesFab;
    public Component HealingParticles;
    public Component AntidoteParticles;
    public AudioSource AuSource1;
    public AudioSource AuSource2;
    private bool TossedSounder;
    private CapsuleCollider Coll;
    public tk2dSprite Spritter;
    /// <summary>
    /// GroundCastingM decides partly by which clip this animator is playing.
    /// </summary>
    public tk2dSpriteAnimator Animatrix;
    public GameObject Exploring_HUD;
    private Character_Follow CameraMan;
    private Player_States PrevOverState;
    public Player_States Over_State;
    public Exploring_States PreExpState;
    public Exploring_States Exp_State;
    public ClimbingSides ClimbSide;
    public ClimbingStates ClimbState;
    public InteractingStates InteractState;
    private InteractingStates PreInterState;
    public Fighting_States Fight_States;
    public PlayerBattleStates CurrBattleState;
    private PlayerBattleStates PreBatttleState;
    public OtherCombatStates CurrOtherCombatState;
    public SkatingDirections SkateDirection;
    public InputType CurrentInput;
    private bool XinputIndexSet;
    public bool VibrationOn;
    private bool TopRight;
    private bool TopLeft;
    public AudioClip Pause;
    public SpectrumDetektor BeatBox;
    /// <summary>
    /// Seconds PlatformRestore waits before turning a platform's script back on.
    /// </summary>
    public float PlatformWait;
    /// <summary>
    /// Enemy currently flickering in RunAwayTime. It is cleared when that routine ends, unless a
    /// later run has replaced it.
    /// </summary>
    private GameObject Enemyst;
    /// <summary>
    /// Raycast result shared by GroundCastingM and PlatformCastingM. Each call overwrites it.
    /// </summary>
    private RaycastHit Hitter;
    /// <summary>
    /// Ray length for ground checks. LooseLess stretches it by 1.125, so 0.8 becomes 0.9.
    /// </summary>
    public float GroundDiff;
    private bool LimitedPadD;
    private bool StartLanded;
    public GameObject[] CombatObjtst;
    public bool ActivateAll;
    public bool Moving3D;
    public float BattleEndDistance;
	private float XInputter;
	private float YInputter;
    public bool AfterPause;
    private float AfterPauseTimeHolder;
    private float PlatWallStuckTimeHolder;
    private float PlatWallTime;
    private float PlatHoldingY;
    public bool CanStunner;
    public bool CanSwordUse;
    public bool CanJumpUse;
    public bool CanDuckUse;
    public bool CanTalkUse;
    public bool CanPotionUse;
    public bool CanBribeUse;
    public bool CanBurstUse;
    public bool CanSlingUse;
    public bool CanShieldUse;
    public bool CanHammerUse;
    public bool CanChargeSword1;
    public bool ChargedSword1;
    public bool CanChargeSword2;
    public bool ChargedSword2;
    public bool HammerCanStun;
    public bool SlingTrailerOn;
    private bool BurstReduxed;
    private float CombatY;
    private float CombatOffsetY;
    private float CombatStartMeasureX;
    private float CombatStartXTimeHolder;
    private float CombatXRefreshTime;
    private float CombatXFailsafeOffset;
    private bool LimitedPress;
    private bool SpawnedHold;
    public Vector3 StoneLaunchVect;
    private bool SoundedSHieldBadPress;
    private int AttackStaminaConsume;
    public Player_States PrevState;
    public bool PressedPause;
    public bool ControlsCaseM;
    private float VibTimer;
    private bool XButtonLimitter;
    private bool PressedInventory;
    public GameObject LightObject;
    private Light LightComp;
    public GameObject SlingParticleObjt;
    public GameObject SwordParticleObjt;
    public GameObject SwordBlueParticleObjt;
    public GameObject SwordRedParticleObjt;
    public GameObject HammerParticleObjt;
    public GameObject SparksEffect;
    private Light SparkEffectLight;
    public float SparksLightIntent;
    private ParticleSystem SparksParticles;
    public Color SparksColor1;
    public Color SparksColor2;
    public GameObject Notes1Objt;
    private ParticleSystem Notes1Particles;
    public GameObject Notes2Objt;
    private ParticleSystem Notes2Particles;
    public AudioClip[] NoteSounds;
    public Color[] NoteColors;
    public GameObject[] BeatMultNumbers;
    public Vector3 NotesImpactOffset;
    public int NotesCounter;
    public float BeatMult;
    public LayerMask EnemMask;
    /// <summary>
    /// Layers the ground rays can hit. Tag checks then filter the hit further.
    /// </summary>
    public LayerMask GroundMask;
    public int ButtonPresses;
    private bool Faceplanted;
    private bool recovering;
    private float SparksXoff;
    private GameObject FoundOther;
    private int HammerFramer;
    private bool CastedHit;
    private bool HammerSound;
    private bool ThrewSlingStone;
    public float RepiqueBooster;
    public float AirPiqueBooster;
    public float GroundBrakes;
    public float GroundZeroBrakeOffset;
    public float AirBrakes;
    public PlayerHeatlhScript Lifer;
    private bool CheckedIdleAnim;
    private bool PlaySittingIdle;
    public int[] IdleSkipAnims;
    private float JumpForce;
    public bool ChuteRelease;
    private bool ChuteSounded;
    private Player_States FailSafeState;
    private FailsafeStates FailSafeStateMode;
    public float FailSafeTime;
    private float FailSafeRestoreTime;
    private float NonIdleTimeHolder;
    public bool LizaRetained;
    private bool CombatAxisLimiter;
    private bool CombatJumped;
    private bool CombatLocked;
    public AnimationCurve CombatDamageCurve;
    public AnimationCurve HammerImpact;
    private bool Seiked;
    public PlayerRotts CurrRott;
    public GameObject[] LightObjts;
    private bool Released;

    /// <summary>
    /// Completion callback with the tk2d animator delegate signature. When DelegateOtherToInteract
    /// is set it consumes the flag and enters Interacting; otherwise it calls IdleAnimsMethod.
    /// </summary>
    void OtherCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
        if (DelegateOtherToInteract == false){
            IdleAnimsMethod();
        }
        else{
            // The flag is cleared first, so the request fires only once.
            DelegateOtherToInteract = false;
            Over_State = Player_States.Interacting;
        }
	}

    /// <summary>
    /// Completion callback for attack clips. It returns to a clip for one side, using the Anims
    /// entries 84 and 85 while bursting and 0 and 1 otherwise.
    /// </summary>
    void AttackCompleteDelgate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		if (CurrBattleState == PlayerBattleStates.Bursting){
            // Left is tested before right, so if both flags were set the right clip would play
            // last and win. The HUD methods keep only one of them set.
            if (EnemyLeft){
                Animatrix.Play(Anims[84].Text);
            }
            if (EnemyRight){
				Animatrix.Play(Anims[85].Text);
			}
        }
		else{
            if (EnemyLeft){
                Animatrix.Play(Anims[0].Text);
            }
            if (EnemyRight){
				Animatrix.Play(Anims[1].Text);
			}
		}

        // A sword being prepped keeps its state. Any other fight state goes back to Selecting for
        // the next choice.
        if (Fight_States != Fighting_States.PreppingSword){
            Fight_States = Fighting_States.Selecting;
        }
	}

    /// <summary>
    /// Waits PlatformWait seconds, then enables the PlatformScript on the given object again.
    /// </summary>
    IEnumerator PlatformRestore(GameObject Platform){
        yield return new WaitForSeconds(PlatformWait);
        Platform.GetComponent<PlatformScript>().enabled = true;
    }

    /// <summary>
    /// Leaves Exp_State unchanged for 0.1 seconds, then marks the player Airborne. This gives a
    /// short window after leaving the ground.
    /// </summary>
    IEnumerator Take_Off_Time(){
		
		yield return new WaitForSeconds(0.1f);
		Exp_State = Exploring_States.Airborne;
	}

    IEnumerator SwitchToAttack(){
           
        yield return new WaitForSeconds(1);
     
    }

    /// <summary>
    /// Ends combat at once. The enemy's collider is switched off before the reference is dropped,
    /// so OnCollisionEnter gets no contact from it while it is off. The player then returns to
    /// grounded exploring. TouchedEnemy must not be null here.
    /// </summary>
    public void PlayerQuitCombatM(){
		TouchedEnemy.GetComponent<Collider>().enabled = false;
        TouchedEnemy = null;
        Over_State = Player_States.Exploring;
		Exp_State = Exploring_States.Grounded;
    }

    /// <summary>
    /// Runs away from the current enemy: it leaves combat, loses its shield flag and stops
    /// colliding while the player resumes exploring. The renderer toggles off, on, off, on, off,
    /// on, with five 0.35 s waits in between. The enemy therefore stays without colliders for 1.75
    /// s before both colliders come back.
    /// </summary>
    IEnumerator RunAwayTime(){
        // The field marks which enemy is flickering. The local copy keeps this routine on that
        // enemy even if the field or TouchedEnemy changes during the waits.
        this.Enemyst = TouchedEnemy;
        var Enemyst = this.Enemyst;
        TouchedEnemy.GetComponent<EnemyHealthPointsScript>().InCombat = false;
        TouchedEnemy.GetComponent<EnemyHealthPointsScript>().Shielded = false;
        Enemyst.GetComponent<Collider>().enabled = false;
        Over_State = Player_States.Exploring;
		Exp_State = Exploring_States.Grounded;
        Enemyst.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.35f);
        Enemyst.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(0.35f);
        Enemyst.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.35f);
        Enemyst.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(0.35f);
        Enemyst.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.35f);
        Enemyst.GetComponent<MeshRenderer>().enabled = true;
        Enemyst.GetComponent<BoxCollider>().enabled = true;
        Enemyst.GetComponent<Collider>().enabled = true;
        // Clears the field only if it still names this enemy. A later run-away started during the
        // waits keeps its own reference.
        if (this.Enemyst == Enemyst){
            this.Enemyst = null;
        }
	}

	/// <summary>
	/// Reacts to entering triggers. Water switches the player to swimming, and an enemy may start
	/// the encounter.
	/// </summary>
	void OnTriggerEnter(Collider Swinmer){
		if (Swinmer.gameObject.tag == "Water"){
            // Water ends climbing by forcing exploring before the swim state is set.
            if (Over_State == Player_States.Climbing){
                Over_State = Player_States.Exploring;
            }
			Exp_State = Exploring_States.Swinming;
            // The entry height is stored as both PreWater and WaterTop. OnCollisionEnter later
            // compares the player's y with WaterTop to decide WaterBottom.
            PreWater = transform.position.y;
            WaterTop = transform.position.y;
            WaterRestrict = true;
            // Ground ray checks are switched off while swimming.
            DoGroundChecks = false;
            InWater = true;
            if (XinputIndexSet){
                RumbleController(VibrationOn, 0.1f);
            }
            // Entering water while Burnt plays a sound and resets the status to Normal.
            if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Burnt){
                Trackingtong.PlayPlayerSoundM(51);
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
            }
		}

        if (Swinmer.gameObject.tag == "Enemy"){
            // For the hero, the touch only switches to Interacting and nothing else runs.
            if (IsHero){
                Over_State = Player_States.Interacting;
                return;
            }
            // Note sounds are reset for ordinary enemies but not for bosses.
            if (!Swinmer.gameObject.GetComponent<BossHealthPointsScript>()){
                NoteSoundsResetter();
            }
            if (Swinmer.gameObject.GetComponent<EnemyHealthPointsScript>()){ 
                var CombatCheckedM = false;
                var OtherEnem = Swinmer.gameObject.GetComponent<EnemyHealthPointsScript>();
                // Only these two enemy types start combat through a trigger, and only when no
                // fight is already running.
                if (OtherEnem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider || OtherEnem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid){
                    if (Over_State != Player_States.Fighting){
                        CombatCheckedM = true;
                    }
                }
                if (CombatCheckedM){
                    // Any Exp_State other than these three starts no fight. When swimming, the
                    // current height is also kept in MaximunWater.
                    switch (Exp_State){
                        case Exploring_States.Grounded:
                            StartFightM(Swinmer.gameObject);
							break;
                        case Exploring_States.Airborne:
                            StartFightM(Swinmer.gameObject);
                            break; 
                        case Exploring_States.Swinming:
                            StartFightM(Swinmer.gameObject);
                            MaximunWater = transform.position.y;
                            break;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Refreshes GroundBelow with a ray whose length and direction depend on the overall state.
    /// </summary>
    void GroundChecker(){
        if (Over_State == Player_States.LavaBoarding){
            // This compares the quaternion's z component, not an angle. Only an unrolled board
            // casts straight down; a tilted one casts along its own -up, so the ray stays
            // perpendicular to the board.
            if (transform.rotation.z == 0){
                GroundBelow = GroundCastingM(GroundDiff, Vector3.down);
            }
            else{
                GroundBelow = GroundCastingM(GroundDiff, -transform.up);
            }
        }
        else if (Over_State == Player_States.LooseLess){
            // LooseLess reaches 12.5% further, so a GroundDiff of 0.8 gives a 0.9 ray.
            GroundBelow = GroundCastingM(GroundDiff * 1.125f, Vector3.down);
        }
        else{
            GroundBelow = GroundCastingM(GroundDiff, Vector3.down);
        }
    }

    /// <summary>
    /// Reports whether a ray along Direction, within Distance, hits a Floor, Platform, BackPlane or
    /// BackPlatform collider that carries a PlatformScript. On success TouchedPlatform becomes that
    /// object; otherwise it is left as it was.
    /// </summary>
    bool PlatformCastingM(float Distance, Vector3 Direction){
        bool BoolResult = false;
        if (Physics.Raycast(transform.position, Direction, out Hitter, Distance, GroundMask.value)){ 
            if (Hitter.collider.tag == "Floor" || Hitter.collider.tag == "Platform" || Hitter.collider.tag == "BackPlane" || Hitter.collider.tag == "BackPlatform"){
                if (Hitter.collider.GetComponent<PlatformScript>()){
                    TouchedPlatform = Hitter.collider.gameObject;
                    BoolResult = true;
                }
            }
        }
        return BoolResult;
    }

    /// <summary>
    /// Main ground test. It casts the same kind of ray, also accepts the Potion tag and updates
    /// TouchedPlatform from the hit. It then uses the playing clip and vertical motion to decide
    /// whether the hit counts as ground. A miss, or a hit with any other tag, returns false.
    /// </summary>
    bool GroundCastingM(float Distance, Vector3 Direction){
        bool BoolResult = false;
        if (Physics.Raycast(transform.position, Direction, out Hitter, Distance, GroundMask.value)){ 
            if (Hitter.collider.tag == "Floor" || Hitter.collider.tag == "Platform" || Hitter.collider.tag == "BackPlane" || Hitter.collider.tag == "BackPlatform" || Hitter.collider.tag == "Potion"){
                // TouchedPlatform follows the hit on every cast: it is set to an object with a
                // PlatformScript and cleared for any other accepted surface.
                if (Hitter.collider.GetComponent<PlatformScript>()){
                    if (TouchedPlatform != Hitter.collider.gameObject){
                        TouchedPlatform = Hitter.collider.gameObject;
                    }
                }
                else{
                    if (TouchedPlatform != null){
                        TouchedPlatform = null;
                    }
                }           
                // Ramp triggers and coin colliders never count as ground, even when their tag
                // matched.
                if (!Hitter.collider.GetComponent<RampTriggerScript>() && !Hitter.collider.GetComponent<CoinMoneyYieldScript>() && !Hitter.collider.GetComponent<CoinMoneyChestScript>()){
                    if (TouchedPlatform != null){
                        if (Hitter.collider.gameObject == TouchedPlatform){
                            // While Jumped is set, the platform counts as ground at once.
                            if (Jumped){
                                BoolResult = true;
                            }
                            else{
                                // These four clips count once CurrentFrame passes 1. The method
                                // returns early here, so the later checks cannot override that
                                // result.
                                if (
                                    Animatrix.IsPlaying(Anims[26].Text) ||
                                    Animatrix.IsPlaying(Anims[27].Text) ||
                                    Animatrix.IsPlaying(Anims[22].Text) ||
                                    Animatrix.IsPlaying(Anims[23].Text)){
                                    if (Animatrix.CurrentFrame > 1){
                                        BoolResult = true;
                                        return BoolResult;
                                    }
                                }
                                if (Animatrix.IsPlaying(Anims[0].Text) || Animatrix.IsPlaying(Anims[1].Text)){
                                    BoolResult = true;
                                }
                                else if (Animatrix.IsPlaying(Anims[24].Text) || Animatrix.IsPlaying(Anims[25].Text)){
                                    if (Hitter.collider.gameObject.GetComponent<MovingPlatformScript>()){
                                        BoolResult = false;
                                    }
                                    else{
                                        BoolResult = true;
                                    }
                                }
                                else if (MovementVector.y <= 0){ 
                                    BoolResult = true;
                                }
                            }
                        }
                    }
                    else{ 
                    // For surfaces that are not platforms, having no animator leaves the result
                    // false.
                    if (Animatrix != null){
                        if (
                            Animatrix.IsPlaying(Anims[24].Text) ||
                            Animatrix.IsPlaying(Anims[25].Text) ||
                            Animatrix.IsPlaying(Anims[20].Text) ||
                            Animatrix.IsPlaying(Anims[21].Text)){
                                // During these four clips the surface counts when the listener
                                // reports joystick button 0 unpressed, or down, for the argument
                                // 1.
                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1)){
                                    BoolResult = true;
                                }
                                if (
                                Animatrix.IsPlaying(Anims[24].Text) ||
                                Animatrix.IsPlaying(Anims[25].Text) ||
                                Animatrix.IsPlaying(Anims[20].Text) ||
                                Animatrix.IsPlaying(Anims[21].Text)){
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1)){
                                        BoolResult = true;
                                    }
                                }
                            }
                        else{
                            // With any other clip, every branch here yields true, including the
                            // two frame-based ones.
                            if (
                                (Animatrix.IsPlaying(Anims[26].Text) ||
                                Animatrix.IsPlaying(Anims[27].Text)) && Animatrix.CurrentFrame > 1){
                                BoolResult = true;
                            }
                            else if (
                                (Animatrix.IsPlaying(Anims[26].Text) ||
                                Animatrix.IsPlaying(Anims[27].Text)) && Animatrix.CurrentFrame >= Animatrix.CurrentClip.frames.Length){
                                BoolResult = true;
                            }
                            else{
                                BoolResult = true;
                            }
                        }
                        }
                    }
                }
            }
        }
        else{
            BoolResult = false;
        }

        return BoolResult;
    }

    /// <summary>
    /// Swaps the walking, jumping and landing clips to match the floor's SoilTypeHolder. Floors
    /// without one keep the current set.
    /// </summary>
    void SoundsChangerM(GameObject Floor){
        if (Floor.GetComponent<SoilTypeHolder>()){
            foreach (var Card in SoilsSounds){
                if (Card.TypeOfSoil == Floor.GetComponent<SoilTypeHolder>().TypeOfSoil){
                    // A matching card whose walking clip is already loaded changes nothing. The
                    // first matching card with a different walking clip swaps all three clips and
                    // ends the search.
                    if (CharacterSounds[0].Clip != Card.WalkingSound){
                        CharacterSounds[1].Clip = Card.JumpingSound;
                        CharacterSounds[2].Clip = Card.LandingSound;
                        CharacterSounds[0].Clip = Card.WalkingSound;
                        AuSource1.clip = CharacterSounds[0].Clip;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks one of three jump clips from RandomizerMethod's result: 0, 1 or 2 map to
    /// CharacterSounds 1, 27 and 28. Any other result plays nothing.
    /// </summary>
    void PlayRandomJumpSound(){
        switch (Trackingtong.RandomizerMethod(3, 0, 12000, 0)){
			case 0:
				 AuSource2.PlayOneShot(CharacterSounds[1].Clip);
				break;
			case 1:
				 AuSource2.PlayOneShot(CharacterSounds[27].Clip);
				break;
			case 2:
				AuSource2.PlayOneShot(CharacterSounds[28].Clip);
				break;
        }
    }

    /// <summary>
    /// Uses the same scheme with two outcomes. A result of 0 or 1 selects CharacterSounds 10 or 29,
    /// played through Trackingtong.Testtem on this object's AudioSource.
    /// </summary>
    public void PlayRandomDamageSound(){
		switch (Trackingtong.RandomizerMethod(2, 0, 12000, 0)){
				case 0:
					Trackingtong.Testtem(this.GetComponent<AudioSource>(), CharacterSounds[10].Clip);
					break;
				case 1:
					Trackingtong.Testtem(this.GetComponent<AudioSource>(), CharacterSounds[29].Clip);
					break;
		}
	}

    /// <summary>
    /// Stores the damage window in Values 17 and 18; for example, a Time.time of 40 and a
    /// DamageTime of 0.5 give start 40 and end 40.5. It then subtracts Damage from CurrentHealth
    /// and switches to LavaBoardingDamage.
    /// </summary>
    public void LavaBoardingDamageM(int Damage, float DamageTime){
        Values[17].ParamValue = Time.time;
        Values[18].ParamValue = Values[17].ParamValue + DamageTime;
        Lifer.CurrentHealth -= Damage;
        Over_State = Player_States.LavaBoardingDamage;
        
    }
    /// <summary>
    /// Handles solid contacts. Only Exploring does real work; Fighting just forces Grounded, and
    /// the other listed states ignore the contact.
    /// </summary>
    void OnCollisionEnter (Collision JumperDetector){
        switch(Over_State){
			case Player_States.Exploring:
					if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform"){
						// On a landing from the air, Floor and BackPlane clear the platform
						// reference, while Platform and BackPlatform store the touched object.
						if (Exp_State == Exploring_States.Airborne){
                            if (JumperDetector.gameObject.GetComponent<MovingPlatformScript>()){
                                var Mover = JumperDetector.gameObject.GetComponent<MovingPlatformScript>().MovementType;
                            }
                            DroppedPlatform = false;
                            if (JumperDetector.gameObject.tag == "Floor"){
                                TouchedPlatform = null;
                                OnPlatform = false;
                            }
							if (JumperDetector.gameObject.tag == "BackPlane"){
								TouchedPlatform = null;
                                OnPlatform = false;
							}
							if (JumperDetector.gameObject.tag == "BackPlatform"){
								TouchedPlatform = JumperDetector.gameObject;
                                OnPlatform = true;
							}
							if (JumperDetector.gameObject.tag == "Platform"){
								TouchedPlatform = JumperDetector.gameObject;
                                OnPlatform = true;
							}
                            // Jump flags reset only when the first contact point lies below the
                            // player's position or the player is on a ramp. Side or ceiling hits
                            // in the air are therefore not taken as landings. Exp_State itself is
                            // not changed here.
                            if (JumperDetector.contacts[0].point.y < transform.position.y && !OnRamp == true){
                                Jumped = false;
                                JumpHelper = 0;
                                Falling = false;
                                PreAir = transform.position.y;
                            }
                            else if (OnRamp == true){
                                Jumped = false;
                                JumpHelper = 0;
                                Falling = false;
                                PreAir = transform.position.y;
                            }
                            if (XinputIndexSet){
                                RumbleController(VibrationOn, 0.2f);
                            }
						}
					}

                    if (JumperDetector.gameObject.tag == "Floor"){
                        if (Exp_State == Exploring_States.Swinming){
                            DroppedPlatform = false;
                            // Only contacts more than 40% of the collider height below the player
                            // count; with a height of 2, the point must be more than 0.8 below.
                            // Above WaterTop clears WaterBottom, below sets it, and exactly level
                            // leaves it as it was.
                            if (JumperDetector.contacts[0].point.y < transform.position.y - ((Coll.height / 10) * 4f)){
                                if (transform.position.y > WaterTop){
                                    WaterBottom = false;
                                }
                                if (transform.position.y < WaterTop){
                                    WaterBottom = true;
                                }
                                if (XinputIndexSet){
                                    RumbleController(VibrationOn, 0.2f);
                                }
                            }
                        }
                    }

                    if (JumperDetector.gameObject.tag == "Enemy"){
                        // The hero switches to Interacting on enemy contact and leaves the method.
                        if (IsHero){
                            Over_State = Player_States.Interacting;
                            return;
                        }
                        // Ordinary enemies reset note sounds and go straight to fight entry.
                        if (!JumperDetector.gameObject.GetComponent<BossHealthPointsScript>()){
                            NoteSoundsResetter();
                            EnemCollisionEnterM(JumperDetector.gameObject);
                        }
                        else{
                            var FoundBoss = JumperDetector.gameObject.GetComponent<BossHealthPointsScript>();
                            // These two bosses engage only when the player is grounded and not on
                            // a platform. Any other boss engages from every substate that
                            // EnemCollisionEnterM accepts.
                            if (
                                FoundBoss.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight ||
                                FoundBoss.Boss == BossHealthPointsScript.TypesOfBosses.ZombieKnight){
                                if (TouchedPlatform == null && Exp_State == Exploring_States.Grounded){
                                    EnemCollisionEnterM(JumperDetector.gameObject);
                                }
                            }
                            else{
                                EnemCollisionEnterM(JumperDetector.gameObject);
                            }
                        }
                    }
				break;
			case Player_States.Dying:
				break;
			case Player_States.Dead:
				break;
			case Player_States.Fighting:
					// A collision during a fight snaps the player back to Grounded.
					Exp_State = Exploring_States.Grounded;
				break;
            case Player_States.Interacting:
                    break;
        }
    }

    /// <summary>
    /// Starts a fight with Objt from Grounded, Airborne or Swinming, and from swimming also records
    /// the current height in MaximunWater. Other exploring states start nothing.
    /// </summary>
    void EnemCollisionEnterM(GameObject Objt){
        switch (Exp_State){
            case Exploring_States.Grounded:
                StartFightM(Objt);
				break;
            case Exploring_States.Airborne:
                StartFightM(Objt);
                break; 
            case Exploring_States.Swinming:
                StartFightM(Objt);
                MaximunWater = transform.position.y;
                break;
        }
    }

    /// <summary>
    /// Zeroes horizontal movement unless OnBelt is set, so motion on the belt keeps its x.
    /// </summary>
    void MakeZeroXifNotOnBeltM(){
        if (OnBelt == false){
            MovementVector.x = 0;
        }
    }

    /// <summary>
    /// Decides which side the enemy is on, places Battle_HUD, then activates it in every case. With
    /// an enemy present, the side comes from positions, except for the TheEndsMan boss in 3D
    /// movement, which uses the rotation-based layout.
    /// </summary>
    public void BattleHudPositionerM(){
        if (TouchedEnemy != null){
            if (Moving3D){
                if (TouchedEnemy.GetComponent<BossHealthPointsScript>()){
                    if (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheEndsMan){
                        FinalLefterRighterM();
                    }
                    else{
                        WithEnemyNormalLefterRighterM();
                    }
                }
                else{
                    WithEnemyNormalLefterRighterM();
                }
            }
            else{
                WithEnemyNormalLefterRighterM();
            }
            Battle_HUD.SetActive(true);
        }
        else{
            // With no enemy, the facing flag decides. Facing right marks the enemy as right and
            // puts the HUD at x minus offset.x; a player x of 10 and an offset of 2 give a HUD x
            // of 8.
            if (right == true){
                EnemyRight = true;
                Battle_HUD.transform.position = new Vector3(transform.position.x - BattleHuDOffset.x, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.z);
                EnemyLeft = false;
            }
            else{ 
                EnemyLeft = true;
                Battle_HUD.transform.position = new Vector3(transform.position.x + BattleHuDOffset.x, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.z);  
                EnemyRight = false;
            }
            Battle_HUD.SetActive(true);
        }
    }

    /// <summary>
    /// Rotation-based layout: horizontal placement uses BattleHuDOffset.z and depth uses its x.
    /// Left90 marks the enemy left with the HUD at x minus offset.z, and Right270 marks it right
    /// with the HUD at x plus offset.z. Both cases also set the facing flags.
    /// </summary>
    void FinalLefterRighterM(){
        if (CurrRott == PlayerRotts.Left90 || CurrRott == PlayerRotts.Right270){
            switch (CurrRott){
                case PlayerRotts.Left90:
                    EnemyLeft = true;
                    Battle_HUD.transform.position = new Vector3(transform.position.x - BattleHuDOffset.z, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.x);
                    EnemyRight = false;
                    left = true;
                    right = false;
                    break;
                case PlayerRotts.Right270:
                    EnemyRight = true;
                    Battle_HUD.transform.position = new Vector3(transform.position.x + BattleHuDOffset.z, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.x);
                    EnemyLeft = false;
                    right = true;
                    left = false;
                    break;
            }
        }
        else{
            // Any other rotation ends the battle. BattleHudPositionerM still activates the HUD
            // afterwards.
            BattleEnderM();
        }
    }

    /// <summary>
    /// Compares X positions. TouchedEnemy must not be null, and Battle_HUD needs a FixInY
    /// component. An enemy at exactly the player's X matches neither branch and leaves every flag
    /// unchanged.
    /// </summary>
    void WithEnemyNormalLefterRighterM(){
        if (TouchedEnemy.transform.position.x > transform.position.x){
            EnemyRight = true; 
            // When FixInY.Fixeed is set, only x follows the player, and the HUD keeps its current
            // y and z.
            if (Battle_HUD.GetComponent<FixInY>().Fixeed == false){
                Battle_HUD.transform.position = new Vector3(transform.position.x - BattleHuDOffset.x, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.z);
            }
            else{
                Battle_HUD.transform.position = new Vector3(transform.position.x - BattleHuDOffset.x, Battle_HUD.transform.position.y, Battle_HUD.transform.position.z);
            }
            EnemyLeft = false;
            right = true;
            left = false;
        }
        if (TouchedEnemy.transform.position.x < transform.position.x){
            EnemyLeft = true;
            if (Battle_HUD.GetComponent<FixInY>().Fixeed == false){
                Battle_HUD.transform.position = new Vector3(transform.position.x + BattleHuDOffset.x, transform.position.y + BattleHuDOffset.y, transform.position.z + BattleHuDOffset.z);
            }
            else{
                Battle_HUD.transform.position = new Vector3(transform.position.x + BattleHuDOffset.x, Battle_HUD.transform.position.y, Battle_HUD.transform.position.z);
            }
            EnemyRight = false;
            left = true;
            right = false;
        }
    }
}
