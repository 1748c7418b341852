/*
 * Sets up a player controller component when its scene loads, and keeps its exploring and fighting
 * states in step with physics contacts and saved preferences. Awake and Start both cache sibling
 * components, create object pools for the effect prefabs that are assigned, and load per-ability
 * flags from PlayerPrefs through CombatUseRefreshM; Start then calls CheckIfNotIntroSceneM.
 * Trigger and collision callbacks move Exp_State between grounded, airborne and swimming, and a
 * grounded touch of a knight boss enters combat through EnemCollisionEnterM. StartFightM arms a
 * fight against the touched object, BattleEndCheckM decides when it ends, and BattleEnderM returns
 * the player to exploring. FixedUpdate either calls TestMove3D or writes MovementVector into the
 * Rigidbody, except in six excluded Over_State values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Prepares a fight against Touched: it reads upgrade flags, silences the first audio source,
    /// zeroes movement, records the enemy, and sets Fight_States to Starting and Over_State to
    /// Fighting. The upgrade flags are only ever switched on here, so a saved 0 leaves a flag that
    /// was already true unchanged.
    /// </summary>
    void StartFightM(GameObject Touched)
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an upgrade that was
        // never stored counts as not bought.
        if (PlayerPrefs.GetInt("SwordChargeUpgrade1") == 1)
        {
            CanChargeSword1 = true;
        }
        if (PlayerPrefs.GetInt("SwordChargeUpgrade2") == 1)
        {
            CanChargeSword2 = true;
        }
        if (PlayerPrefs.GetInt("HammerStunUpgrade") == 1)
        {
            HammerCanStun = true;
        }
        if (PlayerPrefs.GetInt("SlingshotReticuleUpgrade") == 1)
        {
            SlingTrailerOn = true;
        }
        // Clears the talk icon's pressed state so the new fight starts with it unpressed.
        Dialog.GetComponent<CombatTalkIconScr>().Pressed = false;
        AuSource1.loop = false;

        // Assigning the first character sound and stopping at once means nothing plays now, and
        // with loop off a later Play sounds only once.
        AuSource1.clip = CharacterSounds[0].Clip;
        AuSource1.Stop();

        CombatBribed = false;

        // Zeroing the vector keeps FixedUpdate from carrying the exploring velocity into the
        // fight.
        MovementVector = Vector3.zero;
        MovementVector.x = 0;

        TouchedEnemy = Touched;

        // Only enemies that carry an EnemyBribeScr can be bribed. Incorruptible is copied from
        // that script; for other enemies it keeps its previous value, and only CanBribe is
        // cleared.
        if (TouchedEnemy.GetComponent<EnemyBribeScr>())
        {
            Incorruptible = TouchedEnemy.GetComponent<EnemyBribeScr>().UnBribeable;
            CanBribe = true;
        }
        else
        {
            CanBribe = false;
        }


        LimitedPadD = true;

        StartLanded = false;

        Fight_States = Fighting_States.Starting;
        Over_State = Player_States.Fighting;

        CombatJumped = false;

        // Both side flags are cleared first, so only what BattleHudPositionerM sets decides which
        // facing clip plays below. If it sets neither flag, the current animation is left running.
        EnemyRight = false;
        EnemyLeft = false;

        BattleHudPositionerM();

        if (EnemyRight == true)
        {

            // Anims[1] is used when the enemy is on the right and Anims[0] when it is on the left.
            // Nulling AnimationCompleted drops any earlier completion callback so it cannot fire
            // when this clip ends.
            Animatrix.Play(Anims[1].Text);

            Animatrix.AnimationCompleted = null;

            
        }
        if (EnemyLeft == true)
        {

            Animatrix.Play(Anims[0].Text);

            Animatrix.AnimationCompleted = null;

           
        }

        // The AmountOfPotionsGetter on Poisontier is switched on, and the burst input object is
        // hidden for the start of the fight.
        Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;

        BurstInputObjt.SetActive(false);
    }
    /// <summary>
    /// Moves each CombatObjtst entry to Battle_HUD's x plus Offset and keeps the entry's own y and
    /// z. For example, with the HUD at x 10 and Offset -2, every entry ends up at x 8.
    /// </summary>
    void RearrangeCombats(float Offset)
    {
        for (int a = 0; a < CombatObjtst.Length; a++)
        {
            CombatObjtst[a].transform.position = new Vector3(Battle_HUD.transform.position.x + Offset, CombatObjtst[a].transform.position.y, CombatObjtst[a].transform.position.z);
        }
    }
    /// <summary>
    /// Runs on every physics step while the player overlaps a trigger. Inside a "Water" trigger it
    /// records the top of that object's BoxCollider bounds as WaterTop, switches to swimming and
    /// turns off ground checks. Water objects therefore need a BoxCollider.
    /// </summary>
    void OnTriggerStay(Collider Swinmer)
    {
        if (Swinmer.gameObject.tag == "Water")
        {
            WaterTop = Swinmer.gameObject.GetComponent<BoxCollider>().bounds.max.y;

            Exp_State = Exploring_States.Swinming;

            DoGroundChecks = false;

            InWater=true;

            // Water clears only the Burnt status, setting it back to Normal. Any other status is
            // kept.
            if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Burnt)
            {
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
            }
        }
    }

    void OnCollisionStay(Collision JumperDetector)
    {

        if (JumperDetector.gameObject.tag == "Floor")
        {
            if (Exp_State != Exploring_States.Swinming)
            {
                if (WaterBottom == true)
                {
                    WaterBottom = true;
                }

            }
        }
        // A touch from an "Enemy" starts combat only when the enemy is a GhostKnight or
        // ZombieKnight boss and the player is exploring, grounded and not on a platform
        // (TouchedPlatform is null). Because this runs on every contact step, the fight begins on
        // the first step that all of these conditions hold.
        if (JumperDetector.gameObject.tag == "Enemy")
        {
            if (JumperDetector.gameObject.GetComponent<BossHealthPointsScript>())
            {
                var Bossio = JumperDetector.gameObject.GetComponent<BossHealthPointsScript>();

                if (Bossio.Boss != BossHealthPointsScript.TypesOfBosses.GrayKid)
                {
                    if (Bossio.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight || Bossio.Boss == BossHealthPointsScript.TypesOfBosses.ZombieKnight)
                    {
                        if (Over_State == Player_States.Exploring)
                        {

                            if (TouchedPlatform == null)
                            {
                                if (Exp_State== Exploring_States.Grounded)
                                {
                                    EnemCollisionEnterM(JumperDetector.gameObject);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that turns ground checks back on 0.38 seconds after it starts. WaitForSeconds
    /// counts scaled time, so a paused timeScale also holds back the checks.
    /// </summary>
    IEnumerator WaitForChecks()
    {
        yield return new WaitForSeconds(0.38f);

        DoGroundChecks = true;
    }
    /// <summary>
    /// Leaving a water trigger counts only when the player's pivot is above the recorded WaterTop.
    /// An exit through the sides or bottom below the surface keeps InWater and the other water
    /// flags set. Exp_State is not changed here.
    /// </summary>
    void OnTriggerExit(Collider Swinmer)
    {

        if (Swinmer.gameObject.tag == "Water")
        {
            if (this.transform.position.y> WaterTop)
            {
                WaterBottom = false;
                ChuteRelease = false;

                DoGroundChecks = true;
                InRapidWater=false;
                InWater=false;
            }

			
        }
    }
    /// <summary>
    /// Losing contact with any of the four walkable tags while exploring and grounded makes the
    /// player airborne. The second block, for the same tags while swimming, clears WaterBottom and
    /// leaves the swimming state as it is.
    /// </summary>
    void OnCollisionExit(Collision JumperDetector)
    {

        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag== "BackPlane" || JumperDetector.gameObject.tag== "BackPlatform")
        {
            if (Over_State == Player_States.Exploring)
            {
                if (Exp_State == Exploring_States.Grounded)
                {
                    Exp_State = Exploring_States.Airborne;
                }
            }
        }

        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag== "BackPlane" || JumperDetector.gameObject.tag== "BackPlatform")
        {
            if (Over_State == Player_States.Exploring)
            {
                if (Exp_State == Exploring_States.Swinming)
                {
                    Exp_State = Exploring_States.Swinming;

                    WaterBottom = false;
                }
            }
        }
    }

    /// <summary>
    /// Keeps this GameObject alive when a new scene is loaded, so its state carries across scenes.
    /// </summary>
    public void ActivateNonDestroyer()
    {

        DontDestroyOnLoad(this.gameObject);


    }
    /// <summary>
    /// Stores this instance in OverExper when it is not the hero and that field is still empty, so
    /// the first such instance keeps the slot. It then caches components, creates pools and resets
    /// combat state. Its null and size guards let it run with optional references left empty, while
    /// Start reads most of the same references without such guards.
    /// </summary>
    void Awake()
    {
        if (IsHero == false)
        {
            if (OverExper == null)
            {

                OverExper = this;

            }
        }
       
        ForcedWalk = false;

        // Index 60 exists only when Count is above 60. Gravity's y is negative, so negating it
        // gives a positive factor; for example, gravity -9.81 with a parameter of 2 gives 19.62.
        if (Values.Count > 60)
        {

            JumpReductor = -Physics.gravity.y * Values[59].ParamValue; //From InspectorModeling
            AvityMult = -Physics.gravity.y * Values[60].ParamValue; //From Inspector
        }
        if (LeftDust != null)
        {
            LeftDust.GetComponent<tk2dSpriteAnimator>().Play();
            RightDust.GetComponent<tk2dSpriteAnimator>().Play();
        }


        // Each effect prefab is pooled only if it is assigned. See CreatePoolIfNoNullM.
        CreatePoolIfNoNullM(ref LeftDuster);

        CreatePoolIfNoNullM(ref RightDuster);

        CreatePoolIfNoNullM(ref LeftSnower);

        CreatePoolIfNoNullM(ref RightSnower);

        CreatePoolIfNoNullM(ref LeftSander);

        CreatePoolIfNoNullM(ref RightSander);

        CreatePoolIfNoNullM(ref MissObjt);

        CreatePoolIfNoNullM(ref HealingParticles);

        CreatePoolIfNoNullM(ref AntidoteParticles);

        CreatePoolIfNoNullM(ref BurstStartFab);

        CreatePoolIfNoNullM(ref BurstParticlesFab);

        CreatePoolIfNoNullM(ref FirstSwordChargeFab);

        CreatePoolIfNoNullM(ref SecondSwordChargeFab);

        CreatePoolIfNoNullM(ref SlingTrailerFab);

        // Looks up the camera by object name, so the scene needs an active object named "Main
        // Camera" that carries a Character_Follow.
        CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

        if (GetComponent<CapsuleCollider>())
        {

            colliderpos = GetComponent<CapsuleCollider>().height;
        }
        
        
        Spritter = GetComponent<tk2dSprite>();

        Animatrix = GetComponent<tk2dSpriteAnimator>();

        // Both audio fields are filled only when the object has at least two AudioSources; the
        // first one becomes AuSource1, which StartFightM uses.
        var Source = GetComponents<AudioSource>();

        if (Source.Length > 1)
        {
            AuSource1= Source[0];
            AuSource2 = Source[1];
        }

        if (GameObject.Find("Gamestarter") != null)
        {
            Starter = GameObject.Find("Gamestarter").GetComponent<GameStarterScript>();
        }

        PInventory = GetComponent<PlayerInventory>();

        ElizabethTalks = GetComponent<PlayerDialogHolder>();

        Lifer = GetComponent<PlayerHeatlhScript>();

        DoGroundChecks = true;

        // Battle HUD and selection state are reset only in scenes that contain a "Gamestarter"
        // object.
        if (Starter != null)
        {
            Battle_HUD.SetActive(false);
            Fight_States = Fighting_States.Selecting;
            Battle_HUD_Select = Battle_HUD_Objects.Attack;
            Battle_Attack_HUD.SetActive(false);
            Attack_HUD_Select = Attack_HUD_Objects.Sword;
            EnemyLeft = false;
            EnemyRight = false;
            TouchedEnemy = null;
            Jump_Enabler = true;


        }

        // Vibration is switched off and rumble is stopped first. Vibration comes back on only when
        // the saved ControllerVib preference is exactly 1.
        VibrationOn = false;
        RumbleController(false, 0f);

        if (PlayerPrefs.GetInt("ControllerVib") == 1)
        {
            VibrationOn = true;
        }
        OnRamp = false;
        Coll = GetComponent<CapsuleCollider>();

        if (PlayerShield != null)
        {
            Shielder = PlayerShield.GetComponent<PlayerShieldScr>();
            LightComp = LightObject.GetComponent<Light>();

            SparksParticles = SparksEffect.GetComponent<ParticleSystem>();

            SparkEffectLight = SparksEffect.GetComponent<Light>();
        }

        
        WaterRestrict = true;

        // Loads the ability flags. If ActivateAll is set, this first rewrites the saved
        // preferences as well.
        CombatUseRefreshM();

        if (Notes1Objt != null)
        {
            Notes1Particles = Notes1Objt.GetComponent<ParticleSystem>();

            Notes2Particles = Notes2Objt.GetComponent<ParticleSystem>();
        }

        CreatePoolIfNoNullM(ref RushSlashFab);

        CreatePoolIfNoNullM(ref SlingStones);

        CreatePoolIfNoNullM(ref BribeCoins);

        // Only y is cleared here; x and z keep their current values.
        MovementVector.y = 0;
    }

    /// <summary>
    /// Repeats Awake's setup once before the first frame, adds timing constants, and ends by
    /// calling CheckIfNotIntroSceneM. Unlike Awake, it needs Values to have at least 61 entries,
    /// and needs LeftDust, RightDust, PlayerShield, LightObject, SparksEffect, Notes1Objt,
    /// Notes2Objt and a CapsuleCollider to be present.
    /// </summary>
    void Start()
    {
        if (IsHero == false)
        {
            if (OverExper == null)
            {

                OverExper = this;

            }


        }
        PrevOverState = Player_States.Dying;

        AfterPauseTime = 0.1f; //Easy reaction delay

        // Timing values used by movement code elsewhere; they are set here rather than in the
        // inspector.
        NonIdleHoldTime = 1;

        PlatWallTime = 4;

        ForcedWalk = false; //This boolean is required in cutscenes where the player has to walk into a direction even though they please otherwise

        JumpReductor = -Physics.gravity.y * Values[59].ParamValue; //From InspectorModeling
        AvityMult = -Physics.gravity.y * Values[60].ParamValue; //From Inspector

        LeftDust.GetComponent<tk2dSpriteAnimator>().Play();
        RightDust.GetComponent<tk2dSpriteAnimator>().Play();

        CreatePoolIfNoNullM(ref LeftDuster);

        CreatePoolIfNoNullM(ref RightDuster);

        CreatePoolIfNoNullM(ref LeftSnower);

        CreatePoolIfNoNullM(ref RightSnower);

        CreatePoolIfNoNullM(ref LeftSander);

        CreatePoolIfNoNullM(ref RightSander);

        CreatePoolIfNoNullM(ref MissObjt);

        CreatePoolIfNoNullM(ref HealingParticles);

        CreatePoolIfNoNullM(ref AntidoteParticles);

        CreatePoolIfNoNullM(ref BurstStartFab);

        CreatePoolIfNoNullM(ref BurstParticlesFab);

        CreatePoolIfNoNullM(ref FirstSwordChargeFab);

        CreatePoolIfNoNullM(ref SecondSwordChargeFab);

        CreatePoolIfNoNullM(ref SlingTrailerFab);

        CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

        colliderpos = GetComponent<CapsuleCollider>().height;

        Spritter = GetComponent<tk2dSprite>();

        Animatrix = GetComponent<tk2dSpriteAnimator>();

        if (GameObject.Find("Gamestarter")!= null)
        {
            Starter = GameObject.Find("Gamestarter").GetComponent<GameStarterScript>();
        }

        PInventory = GetComponent<PlayerInventory>();

        ElizabethTalks = GetComponent<PlayerDialogHolder>();

        Lifer = GetComponent<PlayerHeatlhScript>();

        DoGroundChecks = true;

        if (Starter != null)
        {
            Battle_HUD.SetActive(false);
            Fight_States = Fighting_States.Selecting;
            Battle_HUD_Select = Battle_HUD_Objects.Attack;
            Battle_Attack_HUD.SetActive(false);
            Attack_HUD_Select = Attack_HUD_Objects.Sword;
            EnemyLeft = false;
            EnemyRight = false;
            TouchedEnemy = null;
            Jump_Enabler = true;


        }

        VibrationOn = false;
        RumbleController(false, 0f);

        if (PlayerPrefs.GetInt("ControllerVib") == 1)
        {
            VibrationOn = true;
        }
        OnRamp = false;
        Coll = GetComponent<CapsuleCollider>();

        Shielder = PlayerShield.GetComponent<PlayerShieldScr>();

        LightComp = LightObject.GetComponent<Light>();

        SparksParticles = SparksEffect.GetComponent<ParticleSystem>();

        SparkEffectLight = SparksEffect.GetComponent<Light>();

        WaterRestrict = true;

       CombatUseRefreshM();

       Notes1Particles = Notes1Objt.GetComponent<ParticleSystem>();

       Notes2Particles = Notes2Objt.GetComponent<ParticleSystem>();

        CreatePoolIfNoNullM(ref RushSlashFab);

        CreatePoolIfNoNullM(ref SlingStones);

        CreatePoolIfNoNullM(ref BribeCoins);

        MovementVector.y = 0;

        CheckIfNotIntroSceneM();
    }

    /// <summary>
    /// Passes the prefab to ObjectPool.CreatePool only when it is assigned, so unused effect slots
    /// can be left empty. The ref argument itself is never reassigned.
    /// </summary>
    void CreatePoolIfNoNullM(ref Component ToCreate)
    {
        if (ToCreate != null)
        {
            ObjectPool.CreatePool(ToCreate);
        }
    }
    /// <summary>
    /// When ActivateAll is set, flips all ten CanUse preferences together and then clears
    /// ActivateAll, so each request toggles once. Afterwards it copies each of the ten preferences
    /// into its Can...Use flag.
    /// </summary>
    public void CombatUseRefreshM()
    {
        if (ActivateAll == true)
        {
            // The test checks nine keys and leaves out CanUseBribe, yet all ten keys are written.
            // For example, with the nine keys at 1 and CanUseBribe at 0, every key becomes 0; if
            // any of the nine is 0, every key becomes 1.
            if (PlayerPrefs.GetInt("CanUseBurst") == 1 && PlayerPrefs.GetInt("CanUseHammer") == 1 && PlayerPrefs.GetInt("CanUseSword") == 1 && PlayerPrefs.GetInt("CanUseJump") == 1 && PlayerPrefs.GetInt("CanUseDuck") == 1 && PlayerPrefs.GetInt("CanUseTalk") == 1 && PlayerPrefs.GetInt("CanUsePotion") == 1 && PlayerPrefs.GetInt("CanUseSling") == 1 && PlayerPrefs.GetInt("CanUseShield") == 1)
            {
                PlayerPrefs.SetInt("CanUseSword", 0);
                PlayerPrefs.SetInt("CanUseJump", 0);
                PlayerPrefs.SetInt("CanUseDuck", 0);
                PlayerPrefs.SetInt("CanUseTalk", 0);
                PlayerPrefs.SetInt("CanUsePotion", 0);
                PlayerPrefs.SetInt("CanUseBribe", 0);
                PlayerPrefs.SetInt("CanUseSling", 0);
                PlayerPrefs.SetInt("CanUseShield", 0);
                PlayerPrefs.SetInt("CanUseHammer", 0);
                PlayerPrefs.SetInt("CanUseBurst", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CanUseSword", 1);
                PlayerPrefs.SetInt("CanUseJump", 1);
                PlayerPrefs.SetInt("CanUseDuck", 1);
                PlayerPrefs.SetInt("CanUseTalk", 1);
                PlayerPrefs.SetInt("CanUsePotion", 1);
                PlayerPrefs.SetInt("CanUseBribe", 1);
                PlayerPrefs.SetInt("CanUseSling", 1);
                PlayerPrefs.SetInt("CanUseShield", 1);
                PlayerPrefs.SetInt("CanUseHammer", 1);
                PlayerPrefs.SetInt("CanUseBurst", 1);
            }

            ActivateAll = false;
        }

        // An ability is enabled only by a stored 1. A 0, a missing key or any other number leaves
        // it disabled.
        if (PlayerPrefs.GetInt("CanUseSword") == 1)
        {
            CanSwordUse = true;
        }
        else
        {
            CanSwordUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseJump") == 1)
        {
            CanJumpUse = true;
        }
        else
        {
            CanJumpUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseDuck") == 1)
        {
            CanDuckUse = true;
        }
        else
        {
            CanDuckUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseTalk") == 1)
        {
            CanTalkUse = true;
        }
        else
        {
            CanTalkUse = false;
        }
        if (PlayerPrefs.GetInt("CanUsePotion") == 1)
        {
            CanPotionUse = true;
        }
        else
        {
            CanPotionUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseBribe") == 1)
        {
            CanBribeUse = true;
        }
        else
        {
            CanBribeUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseSling") == 1)
        {
            CanSlingUse = true;
        }
        else
        {
            CanSlingUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseShield") == 1)
        {
            CanShieldUse = true;
        }
        else
        {
            CanShieldUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseHammer") ==1)
        {
            CanHammerUse = true;
        }
        else
        {
            CanHammerUse = false;
        }
        if (PlayerPrefs.GetInt("CanUseBurst") == 1)
        {
            CanBurstUse = true;
        }
        else
        {
            CanBurstUse = false;
        }
    }

    /// <summary>
    /// Because ActivateAll is checked on every physics step, setting it at runtime takes effect on
    /// the next step. In the six listed states this method does not apply movement to the body.
    /// </summary>
    void FixedUpdate ()
    {
        if (ActivateAll == true)
        {
            CombatUseRefreshM();
        }
        if (Over_State != Player_States.Tossed && Over_State != Player_States.Spawning && Over_State != Player_States.Other && Over_State != Player_States.FacePlanting &&Over_State!=Player_States.Teleporting && Over_State != Player_States.LavaBoardingDamage)
        {

            MoveMentVectModderM();
        }
    }
    /// <summary>
    /// Hides every active BeatMultNumbers object, but only while Battle_HUD is active in the
    /// hierarchy; otherwise the numbers are left as they are.
    /// </summary>
    void DeactivateNumbers()
    {
        if (Battle_HUD.activeInHierarchy == true)
        {
            foreach (GameObject Numbers in BeatMultNumbers)
            {
                if (Numbers.activeInHierarchy == true)
                {
                    Numbers.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// The 2D path replaces whatever velocity physics produced with MovementVector on each step, so
    /// vertical motion also comes only from MovementVector.y.
    /// </summary>
    void MoveMentVectModderM()
    {
        if (Moving3D == true)
        {
            TestMove3D();
        }
        else
        {
            GetComponent<Rigidbody>().velocity = MovementVector;
        }
    }
    /// <summary>
    /// Ends the current fight when the enemy is gone, too far away or beaten, and only while the
    /// player is Fighting. During OtherFigthing the check returns early unless the combat state is
    /// BloodSucked. Whenever a burst is running, EndBurstModeM is called instead of BattleEnderM.
    /// The scene named below skips every ending.
    /// </summary>
    void BattleEndCheckM()
    {
        if (Over_State == Player_States.Fighting)
        {
            if (Fight_States == Fighting_States.OtherFigthing)
            {
                if (CurrOtherCombatState != OtherCombatStates.BloodSucked)
                {
                    return;
                }
            }
            // Each branch below ends the fight for a different reason: the enemy is inactive, it
            // has moved beyond BattleEndDistance, or it has been beaten within range.
            if (TouchedEnemy != null)
            {
                if (Application.loadedLevelName != "Island Salserisimo Scene")
                {
                    if (TouchedEnemy.activeInHierarchy == false)
                    {
                        if (CurrBattleState == PlayerBattleStates.Bursting)
                        {
                            EndBurstModeM();
                        }
                        else
                        {
                            BattleEnderM();
                        }
                    }
                    else
                    {
                        // Beyond BattleEndDistance, a regular enemy ends the fight only while
                        // Fight_States is still Starting or a burst is running. A boss ends it
                        // only when GreyFailsafeM allows.
                        if (Vector3.Distance(this.transform.position, TouchedEnemy.transform.position) > BattleEndDistance)
                        {
                            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                            {
                                if (CurrBattleState == PlayerBattleStates.Bursting)
                                {
                                    EndBurstModeM();
                                }
                                else
                                {
                                    if (Fight_States == Fighting_States.Starting)
                                    {
                                        BattleEnderM();
                                    }
                                }
                            }
                            else if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                            {
                                if (GreyFailsafeM() == true)
                                {

                                    BattleEnderM();
                                }
                            }
                        }
                        else
                        {
                            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                            {
                                var Enemy = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();

                                // HP at or below zero ends the fight, so overkill damage that
                                // drives HP negative still counts.
                                if (Enemy.HP <= 0)
                                {
                                    if (CurrBattleState == PlayerBattleStates.Bursting)
                                    {
                                        EndBurstModeM();
                                    }
                                    else
                                    {
                                        BattleEnderM();
                                    }
                                }
                                else
                                {
                                    // A Larvies enemy ends the fight once its KamikaseDeathScript
                                    // is enabled and its animator has stopped playing. That enemy
                                    // must carry both components.
                                    if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Larvies)
                                    {
                                        if (TouchedEnemy.GetComponent<KamikaseDeathScript>().enabled == true && TouchedEnemy.GetComponent<tk2dSpriteAnimator>().Playing == false)
                                        {
                                            BattleEnderM();
                                        }
                                    }
                                }
                            }
                            else if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                            {
                                if (GreyFailsafeM() == true)
                                {

                                    BattleEnderM();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (Application.loadedLevelName != "Island Salserisimo Scene")
                {
                    if (CurrBattleState == PlayerBattleStates.Bursting)
                    {
                        EndBurstModeM();
                    }
                    else
                    {
                        BattleEnderM();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only for the GrayKid boss in a mode other than Inactive, InCombat or Moving.
    /// Every other boss returns false, so the distance and in-range checks never end a fight with
    /// those bosses.
    /// </summary>
    bool GreyFailsafeM()
    {
        bool CanContinue = false;
        if (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.GrayKid)
        {
            var GrayController = TouchedEnemy.GetComponent<GrayKidFightScript>();


            if (GrayController.CurrMode != GrayKidFightScript.AttackModes.Inactive)
            {

                if (GrayController.CurrMode != GrayKidFightScript.AttackModes.InCombat)
                {
                    if (GrayController.CurrMode != GrayKidFightScript.AttackModes.Moving)
                    {
                        CanContinue = true;
                    }
                }
            }

        }
        return CanContinue;
    }
    /// <summary>
    /// Calls EndBurstModeM and TiredBalloonMakerM(false) even when no burst is running. It then
    /// sets the player grounded and exploring with menu selection reset, and forgets the enemy.
    /// Exp_State becomes Grounded even if the player is in the air at that moment.
    /// </summary>
    public void BattleEnderM()
    {
        EndBurstModeM();
    
        TiredBalloonMakerM(false);

        CurrBattleState = PlayerBattleStates.Grounded;

        Fight_States = Fighting_States.Selecting;
        Exp_State = Exploring_States.Grounded;

        Over_State = Player_States.Exploring;

        TouchedEnemy = null;
    }

    /// <summary>
    /// Writes the state only when it differs, which gives the same result as a plain assignment.
    /// </summary>
    void MakeExpStateM(Exploring_States ToMake)
    {
        if (Exp_State != ToMake)
        {
            Exp_State = ToMake;
        }
    }

    /// <summary>
    /// True when the vertical input is at or below the negative threshold in Values[74]. With a
    /// threshold of 0.5, an input of -0.5 gives true and -0.4 gives false. The Above version uses a
    /// strict &gt;, so exactly 0.5 gives false.
    /// </summary>
    public bool CheckSimpleForBelowY()
    {
        bool GoingBelow = false;

        if (YInputter <= -Values[74].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }
    public bool CheckSimpleForAboveY()
    {
        bool GoingBelow = false;

        if (YInputter > Values[74].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }
    /// <summary>
    /// The Compare versions also require the horizontal input to lie strictly inside (-threshold,
    /// threshold), so diagonals do not count. With a threshold of 0.5, the input (0.3, -0.8) gives
    /// true and (0.6, -0.8) gives false.
    /// </summary>
    public bool CheckCompareForBelowY()
    {
        bool GoingBelow = false;

        if (YInputter <= -Values[74].ParamValue && XInputter>-Values[74].ParamValue && XInputter<Values[74].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }
    public bool CheckCompareForAboveY()
    {
        bool GoingBelow = false;

        if (YInputter > Values[74].ParamValue && XInputter > -Values[74].ParamValue && XInputter < Values[74].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }

    /// <summary>
    /// Same test as the Compare versions, but with the threshold in Values[96].
    /// </summary>
    public bool EasyCheckCompareForBelowY()
    {
        bool GoingBelow = false;

        if (YInputter <= -Values[96].ParamValue && XInputter > -Values[96].ParamValue && XInputter < Values[96].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }
    public bool EasyCheckCompareForAboveY()
    {
        bool GoingBelow = false;

        if (YInputter > Values[96].ParamValue && XInputter > -Values[96].ParamValue && XInputter < Values[96].ParamValue)
        {
            GoingBelow = true;
        }
        return GoingBelow;

    }
    /// <summary>
    /// The trail is shown only while the player is exploring, swimming and in rapid water; in every
    /// other exploring case it is hidden. Outside exploring it is hidden too, except in the two
    /// lava boarding states, where it is left untouched.
    /// </summary>
    void TrailerAblerM()
    {
        if (Over_State == Player_States.Exploring)
        {

            if (Exp_State == Exploring_States.Swinming)
            {
                if (InRapidWater==true)
                {
                    Trackingtong.ObjectCheckEnabler(TrailerRenderer);
                }
                else
                {
                    Trackingtong.ObjectCheckDisabler(TrailerRenderer);
                }
            }
            else
            {
                Trackingtong.ObjectCheckDisabler(TrailerRenderer);
            }
        }
        else
        {
            if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage)
            {
                Trackingtong.ObjectCheckDisabler(TrailerRenderer);
            }
        }
    }
    /// <summary>
    /// Marks the point at which the after-pause window ends. With Start's AfterPauseTime of 0.1, it
    /// closes 0.1 seconds after this call.
    /// </summary>
    public void MakeAfterPause()
    {
        AfterPauseTimeHolder = Time.time + AfterPauseTime;
        AfterPause = true;
    }

    /// <summary>
    /// Casts a line one unit straight down from OriPos, so a start height of 3 tests down to 2. It
    /// returns the first object hit only if that object has a PlatformScript; anything else hit
    /// first, or no hit at all, gives null.
    /// </summary>
    public GameObject CheckIfPlatAtM(Vector3 OriPos)
    {
        GameObject TopBlock = null;

        RaycastHit hit = new RaycastHit();

        if (Physics.Linecast(OriPos, OriPos + Vector3.down * 1.0f, out hit))
        {
            if (hit.collider.gameObject.GetComponent<PlatformScript>())
            {
                TopBlock = hit.collider.gameObject;
            }
        }
        return TopBlock;
    }
}
