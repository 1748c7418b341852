/*
 * Turns this object off on the first frame the parent's DeadEnemyScript is enabled.
 */
using UnityEngine;

public class FireBattyParticlerDisabler : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (GetComponentInParent<DeadEnemyScript>().enabled) {
			gameObject.SetActive(false);
		}
	}
}
