/*
 * Pushes the player sideways while they stand on this belt and the parent platform reports them on
 * it. Trigger callbacks keep the PlayerHere flag current. Update finds the player once through the
 * parent PlatformScript's Checker, then translates them each frame. PlaySoundM and StopSoundM
 * start or stop the looping belt sound on every AudioSource in this object and its children.
 */
using UnityEngine;

public class ConveyorBeltMoverScr : MonoBehaviour {
	GameObject PlayerS;
	PlatformScript Platter;
	public float MoveSpeed;
	public AudioClip BeltSound;
	public bool PlayerHere;

	/// <summary>
	/// Enter and Stay both set the flag, so a player already inside when the object is re-enabled
	/// is picked up on the next Stay.
	/// </summary>
	void OnTriggerEnter(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player" && !PlayerHere) {
			PlayerHere = true;
		}
	}

	void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player" && !PlayerHere) {
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player" && PlayerHere) {
			PlayerHere = false;
		}
	}

	void Start() {
		if (GetComponentInParent<PlatformScript>()) {
			Platter = GetComponentInParent<PlatformScript>();
		}
	}

	/// <summary>
	/// Clears the flag on re-enable, because an exit that happened while disabled would not have
	/// been reported.
	/// </summary>
	void OnEnable() {
		PlayerHere = false;
	}

	void Update () {
		MovePlayerM();
	}

	public void PlaySoundM() {
		AudioSource[] Auz;
		PlayerTrackingFunctions abc;
		// GetComponentsInChildren includes this object's own AudioSource. When there are none,
		// nothing plays.
		Auz = GetComponentsInChildren<AudioSource>();
		if (Auz.Length != 0) {
			abc = new PlayerTrackingFunctions();
			for (int h = 0; h < Auz.Length; h++) {
				abc.PlayLoopedOnSpecific(Auz[h], BeltSound);
			}
		}
	}

	public void StopSoundM() {
		AudioSource[] Auz;
		PlayerTrackingFunctions abc;
		Auz = GetComponentsInChildren<AudioSource>();
		if (Auz.Length != 0) {
			abc = new PlayerTrackingFunctions();
			for (int h = 0; h < Auz.Length; h++) {
				abc.AuSourceStopper(Auz[h]);
			}
		}
	}

	/// <summary>
	/// The frame that finds PlayerS does not move it, because the move is in the else branch.
	/// Translate uses the player's own axes, so MoveSpeed 2 at deltaTime 0.02 moves 0.04 units
	/// along its right. A negative speed pushes left.
	/// </summary>
	void MovePlayerM() {
		if (PlayerS == null && Platter != null) {
			if (Platter.Checker != null) {
				PlayerS = Platter.Checker.gameObject;
			}
		}
		else if (PlayerHere && Platter != null && Platter.PlayerOnThis) {
			PlayerS.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
		}
	}
}
