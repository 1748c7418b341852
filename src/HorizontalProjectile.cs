/*
 * A pooled projectile that travels in a straight line along one axis, damages the player once on
 * contact, and returns itself to the pool after LifeTime seconds. Update turns Directon and Speed
 * into MoveVector, and FixedUpdate writes that vector to the Rigidbody's velocity on each physics
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorizontalProjectile : MonoBehaviour {
	public enum Directions {Right,Left,Up,Down}
	public bool Hitted;
	public float LifeTime;
	public int Damage;
	public float Speed;
	private Vector3 MoveVector;
	public Vector3 PushVector;
	public float PushForce;
	public Directions Directon;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Started from OnEnable, so each spawn from the pool gets a fresh lifetime before being
    /// recycled.
    /// </summary>
    IEnumerator RecicleTime() {
		yield return new WaitForSeconds (LifeTime);
		ObjectPool.Recycle<HorizontalProjectile>(this);
	}

	IEnumerator PlayerResetter(Explore_Movement PlayerStater) {
		yield return new WaitForSeconds(0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}

    void OnTriggerEnter(Collider Detektor) {
        // Hitted blocks any second hit and is cleared only in OnEnable, so a projectile deals
        // damage at most once per spawn.
        if (Detektor.gameObject.tag == "Player" && Hitted == false) {
            PlayerHeatlhScript DummObj = Detektor.gameObject.GetComponent<PlayerHeatlhScript>();
            Explore_Movement Stater = Detektor.gameObject.GetComponent<Explore_Movement>();
            if (DummObj != null) {
                // Damage is applied only when the player object has a PlayerHeatlhScript. Without
                // one, the projectile keeps flying and can still hit later.
                DummObj.CurrentHealth -= Damage;
                Trackingtong.SoundPlayerDamageM();
                GetComponent<Collider>().enabled = false;
                Hitted = true;
            }
        }
    }

    void OnEnable() {
		Hitted = false;
		GetComponent<Collider>().enabled = true;
		StartCoroutine (RecicleTime());
	}
	
	void FixedUpdate() {
		GetComponent<Rigidbody>().velocity = MoveVector;
	}

	void Update() {
		switch (Directon) {
		case Directions.Right:
			MoveVector = new Vector3 (Speed, 0, 0);
			break;
		case Directions.Left:
			MoveVector = new Vector3 (-Speed, 0,0);
			break;
		case Directions.Up:
			MoveVector = new Vector3 (0, Speed, 0);
			break;
		case Directions.Down:
			MoveVector = new Vector3 (0, -Speed, 0);
			break;
		}
	}
}
