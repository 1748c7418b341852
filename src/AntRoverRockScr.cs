/*
 * Thrown rock that, on enable, picks a random sprite, size and launch vector from PossibleVects,
 * aims it toward the player and spins it with an impulse. Gravity switches on after GravityTime,
 * and the rock returns to the pool after LifeTime. A trigger touch with the player is resolved by
 * the player's fight state. The rock can break, damage the player if their battle state is in
 * HitAreas, chip the shield while they defend, or be deflected back while they counter. Once
 * deflected, it hits enemies and shields. Passing the player without hitting gives them stamina
 * once.
 */
using UnityEngine;

public class AntRoverRockScr : MonoBehaviour {
	public enum Agressions{HittingPlayer, HittingEnemy};
	public int Damage;
	public float StaminaRecovery;
	public float Speed;
	public float LifeTime;
	public float GravityTime;
	public float MinTorquer;
	public float MaxTorquer;
	private float BirthTime;
	public Vector3 MoveVector;
	public Vector3[] PossibleVects;
	public Vector3 MinSizer;
	public Vector3 MaxSizer;
	public AudioClip ImpactSound;
	public AudioClip DeflectingSound;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	public Agressions Hitting;
	public Explore_Movement.PlayerBattleStates[] HitAreas;
	public Component BreakingParticler;
	public enum Directions{GoingLeft, GoingRight};
	public Directions GoingWhere;
	private bool FeededPlayer;
	private int VectChooser;

	private tk2dSprite Spritter;
	public string SpriteName1;
	public string SpriteName2;

	void OnTriggerEnter(Collider CollDetekt){
		switch (Hitting) {
		case Agressions.HittingPlayer:
			if (CollDetekt.gameObject == PlayerS) {
				PlayerDamagerM ();
			}
			break;
		case Agressions.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy") {
				if (CollDetekt.gameObject.GetComponent <EnemyHealthPointsScript> ()) {
					// Enemy damage is handed to the player's movement component, along with the
					// rock's position.
					Explorer.DeflectedProjectileDamagerM (CollDetekt.gameObject, Damage, transform.position);	
				}
				// Any Enemy-tagged object stops the deflected rock, even one without a health
				// component.
				KillTheRockM ();
			}
			if(CollDetekt.gameObject.tag == "Shield"){
				if(CollDetekt.gameObject.GetComponent<ShieldScript>()){
					CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -=  Damage;
				}
				KillTheRockM();
			}
			break;
		}
	}

	void OnCollisionEnter(Collision CollDetekt){
		// Solid contact with the player always damages them and recycles the rock, without the
		// break particle or sound that KillTheRockM adds.
		if (CollDetekt.gameObject == PlayerS) {
			PlayerS.GetComponent <PlayerHeatlhScript>().CurrentHealth -= Damage;
			Explore_Movement ExpMove = PlayerS.GetComponent <Explore_Movement>();
			if (ExpMove.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				ExpMove.Fight_States = Explore_Movement.Fighting_States.Hurting;
				ExpMove.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
			ObjectPool.Recycle<AntRoverRockScr> (this);
		}
	}

	void OnEnable(){
		Hitting = Agressions.HittingPlayer;
		// A pooled rock keeps its old motion, so velocity, spin, drag and gravity are reset before
		// the new launch forces are added.
		GetComponent <Rigidbody>().velocity =  Vector3.zero;
		GetComponent <Rigidbody>().useGravity = false;
		MoveVector = Vector3.zero;
		GetComponent <Rigidbody>().velocity = Vector3.zero;
		GetComponent <Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent <Rigidbody>().drag = 0;
		// Explorer is null only on the first enable, so the particle pool, sprite and player
		// lookups happen once.
		if (Explorer == null) {
			ObjectPool.CreatePool <Component> (BreakingParticler);
			Spritter = GetComponent <tk2dSprite> ();
			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			Explorer = PlayerS.GetComponent <Explore_Movement> ();
		}
		// The two sprite names have roughly even odds.
		if (Random.Range (0, 1000) < 500) {
			Spritter.SetSprite (SpriteName1);
		} else {
			Spritter.SetSprite (SpriteName2);
		}
		transform.localScale = new Vector3 (Random.Range (MinSizer.x, MaxSizer.x), Random.Range (MinSizer.y, MaxSizer.y), Random.Range (MinSizer.z, MaxSizer.z));
		// Integer Random.Range excludes its upper bound, so this yields 0 to PossibleVects.Length
		// - 1.
		VectChooser = Random.Range (0, PossibleVects.Length);
		HitAreas = new Explore_Movement.PlayerBattleStates[2];
		// Indices 0 and 2 hit ducking or grounded players; all other indices hit airborne or
		// grounded ones.
		if (VectChooser == 0 || VectChooser == 2) 	{
			HitAreas [0] = Explore_Movement.PlayerBattleStates.Ducking; 
			HitAreas [1] = Explore_Movement.PlayerBattleStates.Grounded;
		} else if (VectChooser == 1 || VectChooser == 4) {
			HitAreas [0] = Explore_Movement.PlayerBattleStates.Airborne; 
			HitAreas [1] = Explore_Movement.PlayerBattleStates.Grounded;
		} else {
			HitAreas [0] = Explore_Movement.PlayerBattleStates.Airborne; 	
			HitAreas [1] = Explore_Movement.PlayerBattleStates.Grounded;		
		}
		// The X component is negated when the rock starts to the right of the player, so it flies
		// toward them.
		MoveVector = new Vector3 (transform.position.x > PlayerS.transform.position.x ? -PossibleVects [VectChooser].x : PossibleVects [VectChooser].x, PossibleVects [VectChooser].y, PossibleVects [VectChooser].z);
		if (MoveVector.x > 0) {
			GoingWhere = Directions.GoingRight;
		} else {
			GoingWhere = Directions.GoingLeft;
		}
		FeededPlayer = false;
		BirthTime = Time.time;
		// The spin direction also flips with the side the rock starts on.
		GetComponent <Rigidbody> ().AddTorque (Random.Range (MinTorquer, MaxTorquer) * new Vector3 (0, 0, transform.position.x > PlayerS.transform.position.x ? 1 : -1), ForceMode.Impulse);
		GetComponent <Rigidbody> ().AddForce (Speed * MoveVector, ForceMode.Impulse);
	}

	void Update () {
		SlingStoneM ();
		StaminaFeederM ();
	}

	void StaminaFeederM(){
		// The rock counts as passing once its X crosses the player's X in its travel direction;
		// FeededPlayer limits this to one stamina gain per launch.
		if (!FeededPlayer) {
			bool Hitted = false;
			switch (GoingWhere) {
			case Directions.GoingLeft:
				if (transform.position.x < PlayerS.transform.position.x) {
					Hitted = true;
				}
				break;
			case Directions.GoingRight:
				if (transform.position.x > PlayerS.transform.position.x) {
					Hitted = true;
				}
				break;
			}
			if (Hitted) {
				AttackMissPlayerStaminaRegenM ();
				FeededPlayer = true;
			}
		}
	}

	void SlingStoneM(){		
		if (BirthTime + GravityTime < Time.time && !GetComponent <Rigidbody>().useGravity) {
			GetComponent <Rigidbody> ().useGravity = true;
		}
		if (BirthTime + LifeTime < Time.time) {
			ObjectPool.Recycle <AntRoverRockScr> (this);
		}
	}

	void PlayerDamagerM(){
		// Outside a fight the rock just breaks, and this path deals no damage.
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			KillTheRockM ();
		} else {
			// A counter reverses the rock: it now hits enemies, its launch X and spin are
			// mirrored, and BirthTime restarts so the gravity delay and lifetime count from the
			// deflection.
			if (Explorer.Countering) {
				Hitting = Agressions.HittingEnemy;
				GetComponent <Rigidbody>().velocity =  Vector3.zero;
				GetComponent <Rigidbody>().useGravity = false;
				MoveVector = Vector3.zero;
				GetComponent <Rigidbody>().velocity = Vector3.zero;
				GetComponent <Rigidbody>().angularVelocity = Vector3.zero;
				GetComponent <Rigidbody>().drag = 0;
				MoveVector = new Vector3 (transform.position.x > PlayerS.transform.position.x ? PossibleVects [VectChooser].x :-PossibleVects [VectChooser].x, PossibleVects [VectChooser].y, PossibleVects [VectChooser].z);
				BirthTime = Time.time;
				GetComponent <Rigidbody> ().AddTorque (Random.Range (MinTorquer, MaxTorquer) * new Vector3 (0, 0, transform.position.x > PlayerS.transform.position.x ? -1 : 1), ForceMode.Impulse);
				GetComponent <Rigidbody> ().AddForce (Speed * MoveVector, ForceMode.Impulse);
				Trackingtong.PlayOneShotOnSecondary (DeflectingSound);
			} else {
				if (!Explorer.Defending) {	
					// Damage lands only if the player's battle state is one of the two areas
					// chosen at launch; for example, an airborne player is missed by a rock
					// launched with index 0 or 2.
					foreach (Explore_Movement.PlayerBattleStates PBS in HitAreas) {
						if (Explorer.CurrBattleState == PBS) {
							PlayerS.GetComponent <PlayerHeatlhScript> ().CurrentHealth -= Damage;
							if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
								Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
								Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
							}
							KillTheRockM ();
						}
					}

				} else {
					ShieldDamagingM (Damage);
				}
			}
		}
	}
	void ShieldDamagingM(int Damager){
		// Blocking costs shield durability equal to the damage and plays the player's character
		// sound at index 8.
		PlayerS.GetComponentInChildren <PlayerShieldScr>().ShieldDuability -= Damager;
		Trackingtong.PlayOneShotOnSecondary (PlayerS.GetComponent <Explore_Movement> ().CharacterSounds[8].Clip);
		KillTheRockM ();
	}
	void KillTheRockM(){
		ObjectPool.Spawn <Component> (BreakingParticler, transform.position, transform.rotation);
		Trackingtong.PlayOneShotOnSecondary (ImpactSound);
		ObjectPool.Recycle<AntRoverRockScr> (this);
	}

	void AttackMissPlayerStaminaRegenM(){
		PlayerS.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingM (StaminaRecovery);
	}
}
