/*
 * Sets the saved TakenByGhost flag to 1 when the player enters.
 */
using UnityEngine;

public class AppearOnFloorTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			PlayerPrefs.SetInt ("TakenByGhost", 1);
		}
	}
}
