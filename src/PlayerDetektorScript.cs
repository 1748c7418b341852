/*
 * Tracks whether an object tagged Player is inside this trigger. It shows the talk icon while one
 * is, and the other icon while none is. Both are hidden whenever this object's DialogScript is
 * enabled.
 */
using UnityEngine;


#pragma warning disable IDE0007

public class PlayerDetektorScript : MonoBehaviour {
	public GameObject TalkIcon;
	public GameObject TransIcon;
	
	public bool HeIsHere;
	
	private PlayerTrackingFunctions Trackingtong = new();

	private void OnTriggerEnter(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			HeIsHere = true;
		}
	}
	
	private void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			HeIsHere = true;
		}
	}
	
	private void OnTriggerExit(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			HeIsHere = false;
		}
	}

	private void Start() {
	}

	/// <summary>
	/// DialogScript is fetched every frame, so this object must carry one.
	/// </summary>
	private void Update() {
		if (GetComponent<DialogScript>().enabled == false) {
			Trackingtong.ActionIconEnabler(TalkIcon, HeIsHere);
			Trackingtong.ActionIconEnabler(TransIcon, !HeIsHere);
		} else {
			Trackingtong.ActionIconEnabler(TalkIcon, false);
			Trackingtong.ActionIconEnabler(TransIcon, false);
		}
	}
}
