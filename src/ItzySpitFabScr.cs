/*
 * A pooled spit projectile that aims at the player each time it is enabled and flies straight
 * until LifeTime runs out. If it touches the player during a counter, it turns toward the enemy
 * the player last touched and from then on hurts enemies and shields instead. Otherwise it hurts
 * the player's health or shield, may add a status, and may web the player in place. If it passes
 * the player without a hit, the player gets stamina back once. Every ending goes through
 * KillTheProjectileM, which hides the projectile, can spawn impact particles, and returns it to
 * ObjectPool.
 */
using UnityEngine;
using System;
public class ItzySpitFabScr : MonoBehaviour {
	GameObject PlayerS;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	Explore_Movement Explorer;
	public float Speed;
	public int Damage;
	public float PoisonChance;
	public float StaminaRecovery;
	/// <summary>
	/// Makes sure the stamina refund happens only once per flight. OnEnable resets it for each
	/// reuse from the pool.
	/// </summary>
	bool FeededPlayer;
	public float LifeTime;
	public float ImpactTime;
	/// <summary>
	/// Absolute time at which the current flight ends.
	/// </summary>
	float TimeHolder;
	public Explore_Movement.PlayerBattleStates[] HitAreas;
	public enum HittingForms {HittingPlayer,HittingEnemy};
	public enum Directions {GoingLeft,GoingRight};
	public enum Typers {Poison,Web,Fire};
	public enum Staters {Starting,Shooted,Impacted};
	public Staters CurrState;
	public Directions GoingDir;
	public HittingForms Hitting;
	public bool ItzyHitted;
	public Typers FabType;
	public Component ImpactParticler;

	void OnTriggerEnter (Collider CollDetekt){
		switch (Hitting) {
		case HittingForms.HittingPlayer:
			if (CollDetekt.gameObject == PlayerS) {
				PlayerDamagerM ();
			}
			break;
		case HittingForms.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy") {
				if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript> ()) {
					Explorer.DeflectedItzyProjectileDamagerM (CollDetekt.gameObject, Damage,FabType,this.transform.position);
				}
				// Any contact tagged Enemy ends the projectile, even if the object has no health
				// component to damage.
				KillTheProjectileM (true);
			} else if (CollDetekt.gameObject.tag == "Shield") {
				if (CollDetekt.gameObject.GetComponent<ShieldScript> ()) {
					CollDetekt.gameObject.GetComponent<ShieldScript> ().Hp -= Damage;
				}
				KillTheProjectileM (true);
			}
			break;
		}
	
	}

	void OnCollisionEnter(Collision CollDetekt){
		switch (Hitting) {
		case HittingForms.HittingPlayer:
			break;
		case HittingForms.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy") {
				KillTheProjectileM (true);
			}
			break;
		}
	}

	void OnEnable(){
		// Only the first enable creates the impact pool and finds the player. Later reuses from
		// the pool keep the cached Explorer.
		if (!Explorer) {
			ObjectPool.CreatePool(ImpactParticler);		
			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		}
		FeededPlayer = false;
		CurrState = Staters.Starting;
		this.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Collider> ().enabled = true;
		GetComponent<Renderer> ().enabled = true;
		GetComponent<tk2dSpriteAnimator> ().Play ();
		// The direction is fixed at launch, and StaminaFeederM uses it to tell when the spit has
		// crossed the player.
		if (this.transform.position.x >= PlayerS.transform.position.x) {
			GoingDir = Directions.GoingLeft;
		} else {
			GoingDir = Directions.GoingRight;
		}
		float xes = PlayerS.transform.position.x - this.transform.position.x;
		// Atan2 gives degrees from -180 to 180. This is shifted into 0 to 360 and then 90 is
		// added. Example: player straight right gives 0, so the rotation is 90; player straight
		// above gives 90, so the rotation is 180.
		float RotZ = (Mathf.Atan2(PlayerS.transform.position.y - this.transform.position.y,xes) * Mathf.Rad2Deg);
		if (RotZ < 0) {
			RotZ +=360;
		}
		RotZ += 90;
		this.transform.rotation = Quaternion.Euler(new Vector3(0,0,RotZ));
		GetComponent<ParticleSystem> ().Play ();
		TimeHolder = Time.time + LifeTime;
		// Aims at where the player is at launch. The projectile does not home in afterwards.
		this.GetComponent<Rigidbody> ().velocity = (PlayerS.transform.position - this.transform.position).normalized * Speed;
		// Resets targeting, because a projectile that was deflected goes back to the pool still
		// set to HittingEnemy.
		Hitting = HittingForms.HittingPlayer;
		CurrState = Staters.Shooted;
	}
	void Update(){
		switch (CurrState) {
		case Staters.Shooted:
			if (Time.time > TimeHolder) {
				KillTheProjectileM (false);
			} else {
				switch (Hitting) {
				case HittingForms.HittingPlayer:
					StaminaFeederM ();
					break;
				}
			}
			break;
		case Staters.Impacted:
			if (Time.time > TimeHolder) {
				ObjectPool.Recycle (this.transform);
			}
			break;
		}
	}
	void StaminaFeederM(){
		if (!FeededPlayer) {
			bool Missed = false;
			switch (GoingDir) {
			case Directions.GoingLeft:
				// Missed means the spit has crossed the player's x. Example: going left with the
				// spit at x 3 and the player at x 4.
				if (this.transform.position.x < PlayerS.transform.position.x) {
					Missed = true;
				}
				break;
			case Directions.GoingRight:
				if (this.transform.position.x > PlayerS.transform.position.x) {
					Missed = true;
				}
				break;
			}
			if (Missed) {
				AttackMissPlayerStaminaRegenM ();
				FeededPlayer = true;
			}

		}
	}
	void PlayerDamagerM(){
		// After a deflection Hitting is HittingEnemy, so touching the player again does nothing.
		if (Hitting == HittingForms.HittingPlayer && CurrState == Staters.Shooted) {
			if (Explorer.Countering) {
				DeflectItM ();		
			} else {
				// Damage applies only if the player's current battle state is listed in HitAreas.
				// Otherwise the spit passes through.
				foreach (Explore_Movement.PlayerBattleStates Sates in HitAreas) {
					if (Explorer.CurrBattleState == Sates) {
						PlayerHeatlhScript Lifert = PlayerS.GetComponent<PlayerHeatlhScript> ();
						switch (FabType) {
						case Typers.Poison:
							StatusProjectileHittingM (Lifert,PlayerHeatlhScript.Statuses.Poisoned);
							break;
						case Typers.Fire:
							StatusProjectileHittingM (Lifert,PlayerHeatlhScript.Statuses.Burnt);
							break;
						case Typers.Web:
							// A web hit on a player who is already Damaged does no damage, but the
							// spit is still destroyed below.
							if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
								if (!Explorer.Defending) {
									Lifert.CurrentHealth -= Damage;
								} else {
									ShieldDamagingM (Damage);
								}
								Explorer.MakeWebStuckM ();
								Trackingtong.SoundPlayerDamageM ();
							}
							break;

						}
						if (GetComponent<Collider> ().enabled) {
							KillTheProjectileM (true);
						}
					}
				}
			}
		
		}
	}
	void StatusProjectileHittingM(PlayerHeatlhScript Lifert,PlayerHeatlhScript.Statuses ToGive){
		if (!Explorer.Defending) {
			if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				Lifert.CurrentHealth -= Damage;
				// The roll is out of 1000 against PoisonChance × 10, so PoisonChance acts as a
				// percentage. Example: 25 succeeds on rolls below 250, a 25% chance. A status the
				// player already has is not applied again.
				if (UnityEngine.Random.Range (0f, 1000f) < (PoisonChance * 10) && Lifert.CurrStatus != ToGive) {
					Trackingtong.GivePlayerStatus (ToGive);
				}
				// Puts the player into the hurt state, which also blocks further damage from
				// projectiles until that state changes.
				Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
				Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
		} else {
			ShieldDamagingM (Damage);
		}
	}
	void ShieldCounterPartsM(){
		Explorer.PlayerShield.GetComponent<PlayerShieldScr> ().MakeCounterEffects ();
	}
	void DeflectItM(){
		// Without a remembered enemy there is nothing to send the spit back to, so it is destroyed
		// with an impact.
		if (Explorer.TouchedEnemy != null) {
			ShieldCounterPartsM ();
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [11].Clip);
			float xes = Explorer.TouchedEnemy.transform.position.x - this.transform.position.x;
			float RotZ = (Mathf.Atan2 (Explorer.TouchedEnemy.transform.position.y - this.transform.position.y, xes) * Mathf.Rad2Deg);
			if (RotZ < 0) {
				RotZ += 360;
			}
			RotZ += 90;
			this.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, RotZ));
			Hitting = HittingForms.HittingEnemy;
			this.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			this.GetComponent<Rigidbody> ().velocity = (Explorer.TouchedEnemy.transform.position - this.transform.position).normalized * Speed;
			// Restarts the lifetime, so the deflected flight gets the full LifeTime again.
			TimeHolder = Time.time + LifeTime;
		} else {
			KillTheProjectileM (true);
		}
	}
	void ShieldDamagingM(int Damager){
		// Reduces the durability of the shield found among the player's children by the damage
		// amount.
		PlayerS.GetComponentInChildren<PlayerShieldScr> ().ShieldDuability -= Damager;
		Trackingtong.PlayOneShotOnSecondary (PlayerS.GetComponent<Explore_Movement> ().CharacterSounds [8].Clip);
		if (FabType == Typers.Web) {
			Explorer.MakeWebStuckM ();
		}
		KillTheProjectileM (true);
	}
	void KillTheProjectileM(bool Impacted){
		// The collider is turned off first, so no further trigger hits register while the object
		// goes back to the pool. OnEnable turns the collider, renderer and particles back on when
		// it is reused.
		GetComponent<Collider> ().enabled = false;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Renderer> ().enabled = false;
		GetComponent<ParticleSystem> ().Stop ();

		if (Impacted) {
			ObjectPool.Spawn (ImpactParticler, this.transform.position);
		}
		ObjectPool.Recycle (this.transform);

	}
	void AttackMissPlayerStaminaRegenM(){
		// The refund for a missed shot goes to the player's stamina manager as a single chunk.
		PlayerS.GetComponent<PlayerStaminaManagerScr> ().MakeChunkAddingM (StaminaRecovery);
	}
}
