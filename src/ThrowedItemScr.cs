/*
 * Gives a pooled thrown item its launch impulse and spin each time it is enabled, throwing left or
 * right from the player's movement flags. On its first floor contact it plays a landing sound and
 * can spawn an impact effect. While it rests on the floor its linear and angular velocity are
 * damped on every contact call. Depending on ItemTyper it returns itself to ObjectPool after
 * LifeTime seconds, on landing, or stays. Setup is in OnEnable, so every respawn from the pool
 * resets the landing flag and the expiry time.
 */
using UnityEngine;

public class ThrowedItemScr : MonoBehaviour {

	bool TouchedDown;
	public AudioClip SpawnSound;
	public AudioClip LandSound;
	public AudioClip DisableSound;
	public float LerpSpeed;
	public float ThrowSpeed;
	public float TorqueModder;
	public Vector2 ThrowVect;
	public float LifeTime;
	float MaxTimeHolder;

	public Component GroundImpactFab;

	public enum Directions{
		Left,
		Right
	}
	public Directions ThrowDirr;

	public enum Typers{
		DisappearsOnTime,
		DisappearsOnLand,
		Remains
	}
	public Typers ItemTyper;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor){
		// TouchedDown limits the land sound and impact effect to the first floor hit per spawn,
		// and OnEnable clears it.
		if(Detektor.gameObject.tag == "Floor" && !TouchedDown){
			Trackingtong.PlayOneShotOnSecondary(LandSound);
			TouchedDown = true;
		
			if(GroundImpactFab != null){
				ObjectPool.Spawn(GroundImpactFab, Detektor.contacts[0].point);
			}
		
			if(ItemTyper == Typers.DisappearsOnLand){
				RecycleMeM();
			}
		}
	}

	void OnCollisionStay(Collision Detektor){
		if(Detektor.gameObject.tag == "Floor"){
			// Each contact call moves velocity a fixed fraction LerpSpeed toward zero. With 0.1, a
			// speed of 10 becomes 9, then 8.1. A value of 1 stops it at once and 0 leaves it
			// unchanged.
			GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero, LerpSpeed);
			GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity, Vector3.zero, LerpSpeed);
		}
	}

	// Use this for initialization
	void OnEnable(){
		if(GroundImpactFab != null){
			ObjectPool.CreatePool(GroundImpactFab);
		}
		Explore_Movement Player = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		// Left is chosen only when left is held without right; both or neither give Right.
		if(Player.left && !Player.right){
			ThrowDirr = Directions.Left;
		}else{
			ThrowDirr = Directions.Right;
		}
		Trackingtong.PlayOneShotOnSecondary(SpawnSound);
		TouchedDown = false;
		MaxTimeHolder = Time.time + LifeTime;
		// Left mirrors ThrowVect.x and flips the torque sign, so the item flies and spins toward
		// the facing side. ThrowSpeed scales the impulse, and ThrowSpeed times TorqueModder scales
		// the spin.
		GetComponent<Rigidbody>().AddForce(new Vector3(ThrowVect.x * (ThrowDirr == Directions.Left ? -1.0F : 1.0F), ThrowVect.y, 0) * ThrowSpeed, ForceMode.Impulse);
		GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, (ThrowDirr == Directions.Left ? 1 : -1) * (ThrowSpeed * TorqueModder)), ForceMode.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
		if(ItemTyper == Typers.DisappearsOnTime && Time.time > MaxTimeHolder){
			RecycleMeM();
		}
	}

	void RecycleMeM(){
		Trackingtong.PlayOneShotOnSecondary(DisableSound);
		ObjectPool.Recycle(transform);
	}
}
