/*
 * A pooled fireball that is either launched upward with a random sideways spread or dropped
 * straight down, depending on FireMode. When it hits the floor, a per-spawn roll decides whether
 * it stays as a lit ground fire or bursts. A burst plays particles and may spawn a health pickup
 * through the fight manager. While flying, it damages the player with a cooldown; while lit, it
 * draws Mr Handy over to relight his candle. MaxTime sets when it recycles, and the Bom flag keeps
 * the burst to a single run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregFireBallScript : MonoBehaviour{
	PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
	public float [] Speeds;
	public int Damage;
	public float [] VectorXs;
	public float DispTime;
	public float GroundTime;
	public float DamageTime;
	/// <summary>
	/// DamageTimeHolder holds the absolute time after which the next hit is allowed.
	/// </summary>
	private float DamageTimeHolder;
	/// <summary>
	/// MaxTime is the absolute time at which the fireball recycles. It is extended by GroundTime
	/// when the ball lights, and replaced by the particle lifetime when it bursts.
	/// </summary>
	private float MaxTime;
	public enum Modes {
		Upping,
		Falling,
		Litting
	}
	public float FireChance;
	public float LifeChance;
	private float Chancer;
	public SphereCollider FireColl;
	public SphereCollider HandyColl;
	private GameObject MrHandyMan;
	private bool Litting;
	public ParticleSystem SecParts;
	public AudioClip ImpactSound;
	public AudioClip StaySound;
	public Modes FireMode;
	private void OnTriggerEnter (Collider Detektor){
		// Platforms burst the ball only while it is in flight, but Enemy contact bursts it in any
		// mode.
		if (Detektor.tag == "Platform" && FireMode != Modes.Litting){
			MakePartsBoom ();
		}
		if (Detektor.tag == "Enemy"){
			MakePartsBoom ();
		}
		if (Detektor.tag == "Floor" && FireMode != Modes.Litting){
			// Chancer is rolled from 0 to 100, so FireChance works as a percentage. For example,
			// with FireChance 30, a roll of 25 stays lit and a roll of 60 bursts.
			if (Chancer <= FireChance){
				// All position and rotation are frozen so the ground fire stays in place.
				GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
				GetComponent <Rigidbody> ().velocity = Vector3.zero;
				FireMode = Modes.Litting;
				// GroundTime is added on top of the display time that is still left.
				MaxTime += GroundTime;
				Trackingong.Testtem (GetComponent <AudioSource> (), StaySound);
			} else {
				MakePartsBoom ();
			}
		}
		if (Detektor.tag == "Player"){
			// A lit fire does no trigger damage; touching it calls for Mr Handy instead. In
			// flight, a hit needs both the cooldown to have expired and the player to be
			// Exploring.
			if (FireMode == Modes.Litting){
				HandyTurner ();
			} else {
				if (Time.time > DamageTimeHolder && Detektor.gameObject.GetComponent <Explore_Movement> ().Over_State == Explore_Movement.Player_States.Exploring){
					Trackingong.PlayerDamageNoToss (Damage);
					// For example, with DamageTime 0.5, a hit at t=3 blocks further hits until t
					// is past 3.5.
					DamageTimeHolder = Time.time + DamageTime;
				}
			}
		}
	}
	private void OnTriggerStay (Collider Detektor){
		if (Detektor.tag == "Enemy"){
			MakePartsBoom ();
		}
		if (Detektor.tag == "Player" && FireMode != Modes.Litting){
			if (Time.time > DamageTimeHolder && Detektor.gameObject.GetComponent <Explore_Movement> ().Over_State == Explore_Movement.Player_States.Exploring){
				Trackingong.PlayerDamageNoToss (Damage);
				DamageTimeHolder = Time.time + DamageTime;
			}
		}
	}
	private void OnCollisionEnter (Collision Detektor){
		// Once lit, FireColl stops being a trigger, so contact arrives here instead. Every
		// collision deals damage, with no cooldown.
		if (Detektor.gameObject.tag == "Player" && FireMode == Modes.Litting && Detektor.gameObject.GetComponent <Explore_Movement> ().Over_State == Explore_Movement.Player_States.Exploring){
			Trackingong.PlayerDamageNoToss (Damage);
		}
	}
	private void OnEnable (){
		// Every field is reset here because pooled instances are reused. FireMode must already be
		// set before the object is enabled.
		Bom = false;
		FireColl.isTrigger = true;
		FireColl.enabled = true;
		HandyColl.enabled = false;
		GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX;
		Vector3 Vector;
		float Spd = Random.Range (Speeds [0], Speeds [1]);
		switch (FireMode){
				case Modes.Upping:
				Vector = new Vector3 (Random.Range (VectorXs [0], VectorXs [1]), 1, 0);
				GetComponent <Rigidbody> ().velocity = new Vector3 (Vector.x * Spd, Vector.y * Spd, 0);
				break;
				case Modes.Falling:
				// A Falling ball is placed just in front of the player's depth, so a Player-tagged
				// object must exist.
				transform.position = new Vector3 (transform.position.x, transform.position.y, GameObject.FindWithTag ("Player").transform.position.z - 0.0001f);
				Vector = Vector3.down;
				GetComponent <Rigidbody> ().velocity = new Vector3 (Vector.x * Spd, Vector.y * Spd, 0);
				break;
		}
		MaxTime = Time.time + DispTime;
		Litting = false;
		Chancer = Random.Range (0f, 100f);
	}
	// Update is called once per frame
	void Update () {
		MaxTimerMethod ();
		CollsManagerMethod ();
		if (Litting){
			BeingLitMethod ();
		}
	}
	private void CollsManagerMethod (){
		// On the first lit frame before any burst, FireColl becomes solid and HandyColl is
		// enabled. After a burst, both colliders are kept disabled.
		if (FireMode == Modes.Litting && !Bom){
			if (!HandyColl.enabled){
				FireColl.isTrigger = false;
				FireColl.enabled = true;
				HandyColl.enabled = true;
			}
		} else if (FireMode == Modes.Litting && Bom){
			FireColl.enabled = false;
			HandyColl.enabled = false;
		}
	}
	private void MaxTimerMethod (){
		if (Time.time > MaxTime){
			// If Mr Handy was sent to this fire, he is released back to Following before the ball
			// recycles, so he does not head for a fire that is gone.
			if (Litting){
				MrHandyMan.GetComponent <MrHandyCharacterScript> ().LittinVector = Vector3.zero;
				MrHandyMan.GetComponent <MrHandyCharacterScript> ().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
				Litting = false;
			}
			ObjectPool.Recycle <GregFireBallScript> (this);
		}
	}
	private void PlayerDamageAndToss (GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce){
		// Sets the player's constraints and velocity, subtracts the damage from health, marks the
		// player Tossed, applies an impulse, and starts PlayerResetter to restore Exploring after
		// 0.35 seconds.
		Player.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ;
		Player.GetComponent <Rigidbody> ().velocity = Vector3.zero;
		Health.CurrentHealth -= Damage;
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;
		Player.GetComponent <Rigidbody> ().AddForce (PushVector * PushForce, ForceMode.Impulse);
		StartCoroutine (PlayerResetter (Explorer));
	}
	private IEnumerator PlayerResetter (Explore_Movement PlayerStater){
		yield return new WaitForSeconds (0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}
	private void HandyTurner (){
		// Mr Handy is looked up by name on each call. He is sent only when he is Following and his
		// candle life is at or below zero. The target keeps the fire's x and y at his own depth.
		MrHandyMan = GameObject.Find ("Mr Handy");
		if (MrHandyMan != null){
			if (MrHandyMan.GetComponent <MrHandyCharacterScript> ().CurrHandyState == MrHandyCharacterScript.MrHandyStates.Following && MrHandyMan.GetComponent <MrHandyCharacterScript> ().CandleLifeTime <= 0 && MrHandyMan.GetComponent <MrHandyCharacterScript> ().CandleLifeTime <= 0){
				MrHandyMan.GetComponent <MrHandyCharacterScript> ().LittinVector = new Vector3 (transform.position.x, transform.position.y, MrHandyMan.transform.position.z);
				MrHandyMan.GetComponent <MrHandyCharacterScript> ().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
				Litting = true;
			}
		}
	}
	private void BeingLitMethod (){
		// Arrival means within 0.05 units in x and y. His candle is then refilled to MaxCandleLife
		// and he returns to Following.
		if (Vector3.Magnitude (MrHandyMan.transform.position - new Vector3 (transform.position.x, transform.position.y, MrHandyMan.transform.position.z)) <= 0.05f){
			MrHandyMan.GetComponent <MrHandyCharacterScript> ().LittinVector = Vector3.zero;
			MrHandyMan.GetComponent <MrHandyCharacterScript> ().CandleLifeTime = MrHandyMan.GetComponent <MrHandyCharacterScript> ().MaxCandleLife;
			MrHandyMan.GetComponent <MrHandyCharacterScript> ().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
			Litting = false;
		}
	}
	private bool Bom;
	private void MakePartsBoom (){
		if (!Bom){
			// Spawning a pickup requires a GameObject named "Baron Fight Manager" in the scene.
			if (Trackingong.RandomizerMethod (100, 0, 10000, 0) <= LifeChance){
				GameObject.Find ("Baron Fight Manager").GetComponent <VonGregFightManager> ().SpawnLifeFabM (transform.position);
			}
			GetComponent <Rigidbody> ().velocity = Vector3.zero;
			GetComponent <ParticleSystem> ().Stop ();
			Trackingong.Testtem (GetComponent <AudioSource> (), ImpactSound);
			FireColl.enabled = false;
			HandyColl.enabled = false;
			SecParts.Play ();
			// The lifetime is cut to the particle lifetime, so the ball recycles after the burst
			// effect has played.
			MaxTime = Time.time + SecParts.startLifetime;
			GetComponent <LightBackPositionerScript> ().LightObject.GetComponent <AttackLightKiller2> ().enabled = true;
			Bom = true;
		}
	}
}
