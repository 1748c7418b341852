/*
 * Runs an enemy's setup, per-frame dispatch and looped audio. Start, and OnEnable for MaskedKid,
 * reset stats, roll random shield, cash and masochist flags, create object pools and copy per-type
 * starting values into Values. Update finds the player by name, drops the enemy out of combat when
 * the player stops fighting, and calls the behaviour method for the enemy's type and combat flag.
 * It then runs shield checks and the type's looped sounds, which map CurrCombatState to a clip or
 * stop clips. The attack cycle alternates between AttackInKindDelegate and AttackWaitingTimer,
 * which waits, enters Hinting and picks an attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;

public partial class EnemyHealthPointsScript : MonoBehaviour {

/// <summary>
/// Has the tk2d animation callback shape (animator, clip) and ends an attack animation. With
/// attacks defined and stamina at or below zero, it plays the side's Anims[13] or Anims[12] and
/// swaps in a fresh StunnerWaiter. In every other case, including an empty Attacks list whatever
/// the stamina, it plays Anims[1] or Anims[0] and starts a fresh AttackWaitingTimer. If neither
/// PlayerLeft nor PlayerRight is set, no clip plays, but the state and coroutines still change.
/// </summary>
void AttackInKindDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
        if (Attacks.Count > 0) {
            if (CurrStamina <= 0) {
                if (PlayerLeft) {           
                    EnemyAnimator.Play (Anims [13].Text);
                } else if (PlayerRight) {
                    EnemyAnimator.Play (Anims [12].Text);
                }
                AttackLimiter = 0;

                CurrCombatState = CombatStates.Tired;
                // The old StunnerWaiter is stopped before the field is overwritten, because once
                // it is replaced the running enumerator can no longer be reached to stop it.
                StopCoroutine (StunnerRutine);
                StunnerRutine = StunnerWaiter ();
                // Stopping the attack timer keeps it from moving the enemy into Hinting while it
                // is Tired.
                StopCoroutine (AttackerRutine);
                CurrCombatState = CombatStates.Tired;
                StartCoroutine (StunnerRutine);
            } else {
                if (PlayerLeft) {
                    EnemyAnimator.Play (Anims [1].Text);
                } else if (PlayerRight) {
                    EnemyAnimator.Play (Anims [0].Text);
                }
                AttackLimiter = 0;
                // A new enumerator is made each time because starting a stopped or finished one
                // again would not rewind it.
                StopCoroutine (AttackerRutine);
                AttackerRutine = AttackWaitingTimer ();
                StartCoroutine (AttackerRutine);
                CurrCombatState = CombatStates.Prepping;
            }
				    
        } else {
            // Without attacks, stamina is never checked, so this path always returns to Prepping.
            if (PlayerLeft) {
                EnemyAnimator.Play (Anims [1].Text);
            } else if (PlayerRight) {
                EnemyAnimator.Play (Anims [0].Text);
            }
            AttackLimiter = 0;
            StopCoroutine (AttackerRutine);
            AttackerRutine = AttackWaitingTimer ();
            StartCoroutine (AttackerRutine);
            CurrCombatState = CombatStates.Prepping;
        }
    }

    /// <summary>
    /// Sets the delay before the next attack hint. The wait is a random float between
    /// AttackTimes[0] and AttackTimes[1], passed through AccelTimeReducerM. For example,
    /// AttackTimes 1 and 3 give a raw wait anywhere from 1 to 3 seconds before that scaling.
    /// </summary>
    IEnumerator AttackWaitingTimer() {


        yield return new WaitForSeconds (AccelTimeReducerM(UnityEngine.Random.Range (AttackTimes [0], AttackTimes [1])));
        // Hinting is set even when there are no attacks. In that case only Anims[9] or Anims[8]
        // plays and no hint sound is made.
        CurrCombatState = CombatStates.Hinting;
        if (Attacks.Count > 0) {
            // The integer Range excludes its upper bound, so with 3 attacks AttackNumber is 0, 1
            // or 2 and always indexes Attacks. The choice is stored in a field, not a local.
            AttackNumber = (UnityEngine.Random.Range (0, Attacks.Count));
            if (PlayerLeft) {
                EnemyAnimator.Play (Attacks [AttackNumber].PreAttackAnimLeft);
            } else if (PlayerRight) {
                EnemyAnimator.Play (Attacks [AttackNumber].PreAttackAnimRight);
            }
            // The hint sound goes to the secondary channel at volume 0.9, together with the
            // pre-attack animation for the player's side.
            Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound,0.9f);
        } else {

            if (PlayerLeft) {
                EnemyAnimator.Play (Anims [9].Text);
            } else if (PlayerRight) {
                EnemyAnimator.Play (Anims [8].Text);
            }


        }

    }
    /// <summary>
    /// Initializes the enemy once; OnEnable repeats most of these steps for MaskedKid.
    /// </summary>
    void Start () {
        AcceleratorsBuilderM ();
        CurrCombatState = CombatStates.Friendly;
        CurrStamina = MaxStamina;
        Spritter = GetComponent<tk2dSprite> ();
        EnemyAnimator = GetComponent<tk2dSpriteAnimator> ();
        // MaxHp and CompareHP take the HP set before play, so Update can treat HP below MaxHp as
        // damage taken.
        MaxHp = HP;
        CompareHP = HP;
        AttackLimiter = 0;
        ObjectPool.CreatePool(ShieldPrefab);
        Shielded = false;
        // Values below 1 skip the roll. Otherwise the roll is 0 to 9999 against ShieldChance*100,
        // so ShieldChance 25 passes rolls 0 through 2500, which is 2501 of 10000.
        if (ShieldChance >=1) {
            if (UnityEngine.Random.Range (0, 10000) <= ShieldChance * 100) {				
                Shielded = true;
            }
        }

        YieldsCash = false;
        // Random.Range(0,100) gives 0 to 99, so MoneyChance 30 passes 31 of the 100 rolls, and any
        // value of 99 or more always passes.
        if (UnityEngine.Random.Range (0, 100) <= (MoneyChance)) {
                
            YieldsCash = true;
        }
        // Outside the scene named Island Arena Scene, FirstAttack is cleared; inside it, the flag
        // keeps whatever value it had.
        if(Application.loadedLevelName != "Island Arena Scene"){
            FirstAttack = false;
        }

        SpawnedShield = false;
        Charging = false;
        InitialX = transform.position.x;
        // The chase range is centred on the spawn x: x 10 with DistanceDiff 3 gives 7 to 13.
        MinXChase = InitialX - DistanceDiff;
        MaxXChase = InitialX + DistanceDiff;
        Bonuser = GetComponent<BonusValues> ();
        ExpTimer = ExpBonusTime;
        ItemTimer = ItemBonusTime;
        // CashTimer counts from TimeForCash only when the cash roll succeeded; otherwise it is 0.
        if (YieldsCash) {
            CashTimer = TimeForCash;
        }
        if (!YieldsCash) {
            CashTimer = 0;
        }

        // Masochist is only ever set to true here, with 21 of 100 rolls (0 to 20) passing.
        if (UnityEngine.Random.Range (0, 100) <= 20) {
            Masochist = true;
        }
        // Returning uses half the chase speed, so ChaseSpeed 4 gives 2.
        ReturnSpeed = ChaseSpeed / 2;
        // LampBounds is forced off for every type except Battys, which keep their set value.
        if (TypeOfEnemy != TypesOfEnemies.Battys) {
            LampBounds = false;
        }
        if (ProjectilePrefab != null) {
            ObjectPool.CreatePool(ProjectilePrefab);
            if (ProjectilePrefab.GetComponent<NewGhostFistFabScr> ()) {
                // Shooter is written on the prefab object itself, not on a spawned copy.
                ProjectilePrefab.GetComponent<NewGhostFistFabScr> ().Shooter = gameObject;
            }
        }
        if(SecondaryProjectileFab != null){
            ObjectPool.CreatePool (SecondaryProjectileFab);
        }
        if (TypeOfEnemy == TypesOfEnemies.ItzySpider) {
            // Sets the vertical range for ItzySpider. With y 5 and HeighDiff 2, BottomPos is 3,
            // TopPos is 7.2, and HeightUpperDiffer is (5+2-3)/2 = 2, which always equals
            // HeighDiff.
            BottomPos = transform.position.y - HeighDiff;
            TopPos = transform.position.y + (HeighDiff * 1.1f);
            HeightUpperDiffer = (transform.position.y + HeighDiff - BottomPos) / 2;
            // The up-down coroutine starts here, and OnEnable does not start it again.
            StartCoroutine (UpDownTimer ());
        }
        if(TypeOfEnemy == TypesOfEnemies.DavidBlowie){
            // The starting light intensities are copied into Values[4] and Values[3].
            Values [4].ParamValue = EnemLights [0].intensity;
            Values [3].ParamValue = EnemLights [1].intensity;
            // Particles left active are turned off and the enemy's AudioSource is stopped.
            if (BlowParticles.activeInHierarchy) {
                BlowParticles.SetActive (false);
                Trackington.AuSourceStopper(GetComponent<AudioSource>());
            }
        }
        if(TypeOfEnemy == TypesOfEnemies.Zompos){
            // After being detached, the NPC object no longer moves with this enemy's transform.
            BlowieNpcObject.transform.parent = null;
        }
        if(TypeOfEnemy == TypesOfEnemies.ElDuro){
            Values [24].ParamValue = transform.position.x;
        }
        if (TypeOfEnemy == TypesOfEnemies.Volcanoid) {
            CapsCap = GetComponent<CapsuleCollider> ();
            // The collider's starting height, its centre y and a tenth of the saved SFXVolume
            // preference go into Values[14], [15] and [18].
            Values [14].ParamValue = CapsCap.height;
            Values[15].ParamValue = CapsCap.center.y;
            Values[18].ParamValue = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
        }
        if (TypeOfEnemy == TypesOfEnemies.PolaDroid) {
            // The spawn position goes into Values[25] (x) and Values[24] (y).
            Values [25].ParamValue = transform.position.x;
            Values[24].ParamValue = transform.position.y;
        }
        if (TypeOfEnemy == TypesOfEnemies.MaskedKid) {
            Values [10].ParamValue = MaxStamina;
            Values [16].ParamValue = transform.position.y;
        }
        // A value of 0 is treated as unset and replaced with 0.38.
        if (CollsDiffer == 0) {
            CollsDiffer = 0.38f;
        }
        // Only Aminowanas and PvtSalty get an attack coroutine here, and it is created but not
        // started. PvtSalty's charge time is scaled by AccelTimeReducerM once, at this point.
        switch (TypeOfEnemy) {
		case TypesOfEnemies.Aminowanas:
            AttackerRutine = AttackWaitingTimer ();
            break;
        case TypesOfEnemies.PvtSalty:
            AttackerRutine = ChargeTimer (AccelTimeReducerM (ChargeTime));
            break;
        }
        // StunnerRutine must hold an enumerator before AttackInKindDelegate stops it.
        StunnerRutine = StunnerWaiter ();
        if (GetComponent<DialogScript> ()) {
            // The dialog script is given its own Dialogs list.
            GetComponent<DialogScript> ().MoverCleanerForEnemy (GetComponent<DialogScript> ().Dialogs);
        }
    }
    /// <summary>
    /// Unity calls OnEnable before Start on first activation and again at every re-enable. So a
    /// MaskedKid rerolls its shield, cash and masochist flags and resets its stats each time it is
    /// switched on. Unlike Start, this skips setup for other types and leaves AttackerRutine alone.
    /// </summary>
    void OnEnable(){
        if(TypeOfEnemy == TypesOfEnemies.MaskedKid){

            SettedKidSide = false;
            AcceleratorsBuilderM ();
            CurrCombatState = CombatStates.Friendly;
            CurrStamina = MaxStamina;
            Spritter = GetComponent<tk2dSprite> ();
            EnemyAnimator = GetComponent<tk2dSpriteAnimator> ();
            MaxHp = HP;
            CompareHP = HP;
            AttackLimiter = 0;
            ObjectPool.CreatePool(ShieldPrefab);
            Shielded = false;
            if (ShieldChance >=1) {
                if (UnityEngine.Random.Range (0, 10000) <= ShieldChance * 100) {				
                    Shielded = true;
                }
            }

            YieldsCash = false;
            if (UnityEngine.Random.Range (0, 100) <= (MoneyChance)) {
                YieldsCash = true;
            }
            if(Application.loadedLevelName != "Island Arena Scene"){
                FirstAttack = false;
            }

            SpawnedShield = false;
            Charging = false;

            // A Chibi keeps its earlier chase range instead of recentring on its current x.
            if (!Chibi) {
                InitialX = transform.position.x;
                MinXChase = InitialX - DistanceDiff;
                MaxXChase = InitialX + DistanceDiff;
            }

            Bonuser = GetComponent<BonusValues> ();
            ExpTimer = ExpBonusTime;
            ItemTimer = ItemBonusTime;
            if (YieldsCash) {
                CashTimer = TimeForCash;
            }
            if (!YieldsCash) {
                CashTimer = 0;
            }

            if (UnityEngine.Random.Range (0, 100) <= 20) {
                Masochist = true;
            }
            ReturnSpeed = ChaseSpeed / 2;
            if (ProjectilePrefab != null) {
                ObjectPool.CreatePool (ProjectilePrefab);
                if (ProjectilePrefab.GetComponent<NewGhostFistFabScr> ()) {
                    ProjectilePrefab.GetComponent<NewGhostFistFabScr> ().Shooter = gameObject;
                }
            }
            if (SecondaryProjectileFab != null) {
                ObjectPool.CreatePool (SecondaryProjectileFab);
            }
            if (TypeOfEnemy == TypesOfEnemies.MaskedKid) {
                Values [10].ParamValue = MaxStamina;
                Values [16].ParamValue = transform.position.y;
            }
            if (CollsDiffer == 0) {
                CollsDiffer = 0.38f;
            }

            // A fresh StunnerWaiter replaces any enumerator left from a previous activation.
            StunnerRutine = StunnerWaiter ();
        }
    }
	/// <summary>
	/// Out of combat, the Rigidbody velocity is set from MovementVector at each physics step. In
	/// combat, MovementVector is zeroed for every type but ItzySpider, so leaving combat later
	/// starts from rest; the velocity itself is not written while in combat.
	/// </summary>
	void FixedUpdate () {

        if (!InCombat) {
            GetComponent<Rigidbody> ().velocity = MovementVector;
        }
        if (InCombat && TypeOfEnemy != TypesOfEnemies.ItzySpider) {
            MovementVector = Vector3.zero;
        }
    }
    /// <summary>
    /// Sets EnemyAhead by casting a line from a point at this enemy's x but the player's y and z,
    /// RowDistance units toward the player's side. Enemy x 10, player x 6 and RowDistance 5 cast
    /// from x 10 to x 5. When both x values are equal, neither branch runs and EnemyAhead keeps its
    /// value. The hit is stored in the hits field.
    /// </summary>
    void ChaserChecker(){
        if (Player.transform.position.x < transform.position.x) {
            if (Physics.Linecast(new Vector3(transform.position.x,Player.transform.position.y,Player.transform.position.z),new Vector3(transform.position.x,Player.transform.position.y,Player.transform.position.z)+(Vector3.left * RowDistance), out hits)){
                RowRayProcessM (hits);
            }

			else{
				EnemyAhead = false;
			}
		}
        if (Player.transform.position.x > transform.position.x) {
            if (Physics.Linecast(new Vector3(transform.position.x,Player.transform.position.y,Player.transform.position.z),new Vector3(transform.position.x,Player.transform.position.y,Player.transform.position.z)+(Vector3.right* RowDistance), out hits)){
                RowRayProcessM (hits);
            }
            else{
                EnemyAhead = false;
            }
        }
    }
    /// <summary>
    /// Decides EnemyAhead from the hit. An Enemy-tagged collider blocks unless it is a MaskedKid
    /// out of combat, the player blocks unless exploring, and any other tag clears the flag.
    /// </summary>
    void RowRayProcessM(RaycastHit Fed){
        if (Fed.collider.tag == "Enemy") {
            if (Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript> ()) {
                if (Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript> ().TypeOfEnemy == TypesOfEnemies.MaskedKid) {
                    if (Fed.collider.gameObject.GetComponent<EnemyHealthPointsScript> ().InCombat) {
                        EnemyAhead = true;
                    } else {
                        EnemyAhead = false;
                    }
                } else {
                        EnemyAhead = true;
                }
            } else {
                // Enemy-tagged objects without this script still count as ahead.
                EnemyAhead = true;
            }
        } else if (Fed.collider.tag == "Player") {
            if (Player.GetComponent<Explore_Movement> ().Over_State == Explore_Movement.Player_States.Fighting) {
                EnemyAhead = true;
            }
            else if(Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring){
                EnemyAhead = false;
            }
            else{
                // Player states other than Fighting and Exploring also count as ahead.
                EnemyAhead = true;
            }
        }
        else{
            EnemyAhead = false;
        }
    }
	/// <summary>
	/// Runs once per frame; nothing past the player lookup runs until the player object exists.
	/// </summary>
	void Update () {
        // AccesHp mirrors CompareHP every frame.
        AccesHp = CompareHP;
        if (HP < MaxHp) {
            // Once the enemy is damaged, CanTalk is cleared, and nothing here sets it back.
            CanTalk = false;
        }
        if (Player == null) {
            // The player is found by object name, and the frame that finds it does no other work.
            Player = GameObject.Find ("Main Character(Clone)");
        } else {

            if (TypeOfEnemy == TypesOfEnemies.DavidBlowie) {
                BlowieHelperMethod ();
            }
            // Leaves combat when the player is neither Fighting nor Other, unless an enabled
            // DialogScript is attached. The box collider is turned back on first. Because InCombat
            // is cleared before the dispatch below, the non-combat branch runs in this same frame.
            if (Player.GetComponent<Explore_Movement> ().Over_State != Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement> ().Over_State != Explore_Movement.Player_States.Other) {
                if (InCombat && (GetComponent<DialogScript> () == null || !GetComponent<DialogScript> ().enabled)) {
                    if (!GetComponent<BoxCollider> ().enabled) {
                        GetComponent<BoxCollider> ().enabled = true;
                    }
                    InCombat = false;
                }
            }
            // At most one idle routine runs per type: the general roaming method for most types,
            // flying for PolaDroid, its own method for MaskedKid, and none for ItzySpider or
            // Monitor.
            if (!InCombat && TypeOfEnemy != TypesOfEnemies.Interacting && TypeOfEnemy != TypesOfEnemies.ItzySpider && TypeOfEnemy != TypesOfEnemies.Monitor && TypeOfEnemy != TypesOfEnemies.PolaDroid && TypeOfEnemy != TypesOfEnemies.MaskedKid) {
                InNonCombatMethod ();
            } else if (!InCombat && TypeOfEnemy != TypesOfEnemies.Interacting && TypeOfEnemy == TypesOfEnemies.PolaDroid) {
                PoladroidIdleFlyingM ();
            }
            if (!InCombat && TypeOfEnemy != TypesOfEnemies.Interacting && TypeOfEnemy == TypesOfEnemies.MaskedKid) {
                InNonCombatKidMethod ();
            }
            if (InCombat && TypeOfEnemy != TypesOfEnemies.Interacting) {
                InCombatMethod ();
            }

            if (TypeOfEnemy == TypesOfEnemies.Interacting) {
                InteractingEnemyMethod ();
            }

            if (TypeOfEnemy == TypesOfEnemies.ItzySpider) {
                // The ItzySpider rotation runs every frame, in or out of combat.
                ItzyRotterM ();
            }

            // Shield checks and looped sounds run last, after any state changes made by this
            // frame's behaviour methods.
            ShieldSpawnModesChecker ();

            EnemyLoopedSoundsM ();
        }
    }
    /// <summary>
    /// Routes to the type's looped-sound method; ElDuro and types without a case get no
    /// looped-sound handling here.
    /// </summary>
    void EnemyLoopedSoundsM(){
        switch (TypeOfEnemy) {
        case TypesOfEnemies.Aminowanas:
            AminowanaLoopedSoundsM ();
            break;
        case TypesOfEnemies.Mothys:
            MothyLoopedSoundsM ();
            break;
        case TypesOfEnemies.AntRovers:
            AntRoversLoopedSoundsM ();
            break;
        case TypesOfEnemies.Larvies:
            LarviesLoopedSoundsM ();
            break;
        case TypesOfEnemies.PvtSalty:
            PvtSaltyLoopedSoundsM ();
            break;
        case TypesOfEnemies.Battys:
            BattyLoopedSoundsM ();
            break;
        case TypesOfEnemies.Zompos:
            ZompoLoopedSoundsM ();
            break;
        case TypesOfEnemies.ItzySpider:
            ItzyLoopedSoundsM ();
            break;
        case TypesOfEnemies.DavidBlowie:
            BlowieLoopedSoundsM ();
            break;
        case TypesOfEnemies.PartyGhost:
            PartyGhostLoopedSounds ();
            break;
        case TypesOfEnemies.ElDuro:
            break;
        case TypesOfEnemies.PolaDroid:
            PoladroidLoopedSoundsM ();
            break;
        }
    }
    /// <summary>
    /// Stunned and Responding have no branch, so they leave whatever clip is playing.
    /// </summary>
    void ElDuroLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping ||
                CurrCombatState == CombatStates.OtherAttacking || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState != CombatStates.Stunned) {
                if (CurrCombatState == CombatStates.Tired) {
                    MakeIdleSoundPlayerM (TiredSound);
                } else if (CurrCombatState != CombatStates.Responding) {
                    StopTheSourceIfPlaying (IdleSound);
                    StopTheSourceIfPlaying (ChaseSound);
                    StopTheSourceIfPlaying (TiredSound);
                    StopTheSourceIfPlaying (StunnedSound);
                }

            }

        } else {
            NormalNonCombatSoundsM ();
        }
    }
    /// <summary>
    /// Sounds[0] plays in and out of combat alike.
    /// </summary>
    void PoladroidLoopedSoundsM(){
        if (InCombat) {
            MakeIdleSoundPlayerM (Sounds [0].Clip);
        } else {
            MakeIdleSoundPlayerM (Sounds [0].Clip);
        }
    }
    /// <summary>
    /// Handles combat only; out of combat this method changes no sound. While MovingOut, the clip
    /// follows CurrHideState: silent while Hidden or Rising, idle once Outside.
    /// </summary>
    void ZompoLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.MovingOut) {
                switch (CurrHideState) {
                case HideStates.Hidden:
                    StopTheSourceIfPlaying (IdleSound);
                    StopTheSourceIfPlaying (StunnedSound);
                    break;
                case HideStates.Rising:
                    StopTheSourceIfPlaying (IdleSound);
                    StopTheSourceIfPlaying (StunnedSound);
                    break;
                case HideStates.Outside:
                    MakeIdleSoundPlayerM (IdleSound);
                    break;
                }

                // A hide state other than those three stops all three clips.
                if (CurrHideState != HideStates.Hidden && CurrHideState != HideStates.Rising && CurrHideState != HideStates.Outside) {
                    StopTheSourceIfPlaying (IdleSound);
                    StopTheSourceIfPlaying (StunnedSound);
                    StopTheSourceIfPlaying (Sounds [3].Clip);
                }

            }  else {
                // Attacking loops Sounds[3]; OtherAttacking keeps the current clip.
                if(CurrCombatState == CombatStates.Attacking){
                    MakeIdleSoundPlayerM (Sounds[3].Clip);
                }
                else if (CurrCombatState == CombatStates.Stunned) {
                    MakeIdleSoundPlayerM (StunnedSound);
                }
                else if (CurrCombatState != CombatStates.OtherAttacking) {

                    StopTheSourceIfPlaying (IdleSound);
                    StopTheSourceIfPlaying (StunnedSound);
                    StopTheSourceIfPlaying (Sounds [3].Clip);

                }
            }
        }
    }
    /// <summary>
    /// Tired, Stunned and SecondResponding loop Sounds[1], Sounds[2] and StunnedSound directly on
    /// the AudioSource through Trackington. Attacking and any state without a branch leave the clip
    /// unchanged.
    /// </summary>
    void BlowieLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Responding || CurrCombatState == CombatStates.Prepping) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState != CombatStates.Attacking) {
                if (CurrCombatState == CombatStates.Tired) {
                    Trackington.PlayLoopedOnSpecific (GetComponent<AudioSource> (), Sounds [1].Clip);
                } else if (CurrCombatState == CombatStates.Stunned) {
                    Trackington.PlayLoopedOnSpecific (GetComponent<AudioSource> (), Sounds [2].Clip);
                } else if (CurrCombatState == CombatStates.SecondResponding) {
                    Trackington.PlayLoopedOnSpecific (GetComponent<AudioSource> (), StunnedSound);
                }
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    /// <summary>
    /// Hinting leaves the current clip, and any state not named stops all five clips.
    /// </summary>
    void PartyGhostLoopedSounds(){
        if (InCombat) {

            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (Sounds [4].Clip);
            } else if (CurrCombatState != CombatStates.Hinting) {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
                StopTheSourceIfPlaying (Sounds [4].Clip);
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    public void SoundTheHatHit(){
    }
    /// <summary>
    /// Responding reuses TiredSound.
    /// </summary>
    void ItzyLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping
                || CurrCombatState == CombatStates.OtherAttacking || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (TiredSound);
            } else if (CurrCombatState == CombatStates.Responding) {
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    /// <summary>
    /// Instead of looping, the idle sound fires once each time the animation reaches frame 2.
    /// CalledSingleSound latches after playing and resets once the frame moves off 2, so a looping
    /// idle animation sounds once per cycle. RandomGen holds one clip, so the random pick is always
    /// IdleSound.
    /// </summary>
    void BattyLoopedSoundsM(){
        AudioClip[] RandomGen = new AudioClip[1]{IdleSound};
        if (InCombat) {
            
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping) {
                if (EnemyAnimator.CurrentFrame == 2) {
                    if (!CalledSingleSound) {
                        PlaySingleRandomSoundAt (2, RandomGen);
                        CalledSingleSound = true;
                    }
                } else if (CalledSingleSound) {
                    CalledSingleSound = false;
                }
                
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                // Tired uses StunnedSound, just like Stunned.
                MakeIdleSoundPlayerM (StunnedSound);
            } else {
                // The movement, Attacking and OtherAttacking states each loop their own Sounds
                // entry. Any other state stops every looped clip except IdleSound.
                if (CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut) {
                    MakeIdleSoundPlayerM (Sounds [1].Clip);
                } else if(CurrCombatState == CombatStates.Attacking){
                    MakeIdleSoundPlayerM (Sounds [3].Clip);
                }
                else if(CurrCombatState == CombatStates.OtherAttacking){
                    MakeIdleSoundPlayerM (Sounds [4].Clip);
                } else {
                    StopTheSourceIfPlaying (ChaseSound);
                    StopTheSourceIfPlaying (TiredSound);
                    StopTheSourceIfPlaying (StunnedSound);
                    StopTheSourceIfPlaying (Sounds [1].Clip);
                    StopTheSourceIfPlaying (Sounds [3].Clip);
                    StopTheSourceIfPlaying (Sounds [4].Clip);
                }
            }
        } else {
            // Out of combat, the same frame-2 latch applies.
            if (EnemyAnimator.CurrentFrame == 2) {
                if (!CalledSingleSound) {
                    PlaySingleRandomSoundAt (2, RandomGen);
                    CalledSingleSound = true;
                }
            } else if (CalledSingleSound) {
                CalledSingleSound = false;
            }
        }
    }
    void LarviesLoopedSoundsM(){
        if (InCombat) {
            // Movement and OtherAttacking states keep the idle clip; any state not listed stops
            // all four clips.
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping
                || CurrCombatState == CombatStates.OtherAttacking || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    void PvtSaltyLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                // MovingIn and MovingOut keep whatever clip is playing.
                if(CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.MovingOut){
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    void AntRoversLoopedSoundsM(){
        if (InCombat) {
            // Hinting and the movement states also use the idle clip.
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting
                || CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }
    void MothyLoopedSoundsM(){
        if (InCombat) {
            // Responding keeps the idle clip.
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping|| CurrCombatState == CombatStates.Responding) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {

                
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
        } else {
            NormalNonCombatSoundsM ();

        }
    }
    /// <summary>
    /// Idle plays for Friendly and Prepping, and the stunned and tired clips for their states. Any
    /// other combat state is silenced, and out of combat the shared non-combat handler takes over.
    /// </summary>
    void AminowanaLoopedSoundsM(){
        if (InCombat) {
            if (CurrCombatState == CombatStates.Friendly || CurrCombatState == CombatStates.Prepping) {
                MakeIdleSoundPlayerM (IdleSound);
            } else if (CurrCombatState == CombatStates.Stunned) {
                MakeIdleSoundPlayerM (StunnedSound);
            } else if (CurrCombatState == CombatStates.Tired) {
                MakeIdleSoundPlayerM (TiredSound);
            } else {
                StopTheSourceIfPlaying (IdleSound);
                StopTheSourceIfPlaying (ChaseSound);
                StopTheSourceIfPlaying (TiredSound);
                StopTheSourceIfPlaying (StunnedSound);
            }
        } else {
            NormalNonCombatSoundsM ();
        }
    }

}
