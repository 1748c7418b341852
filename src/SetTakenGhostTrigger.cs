/*
 * When a collider tagged Player enters this trigger, sets the TakenByGhost pref to 1; nothing here
 * clears it.
 */
using UnityEngine;

public class SetTakenGhostTrigger : MonoBehaviour {



	private void OnTriggerEnter(Collider Detektor)
	{

		if (Detektor.gameObject.tag == "Player") {

			PlayerPrefs.SetInt ("TakenByGhost", 1);



		}

	}

}
