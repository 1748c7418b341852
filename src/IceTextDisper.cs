/*
 * Pooled floating text that rises at Speed units per second and returns itself to the pool Timert
 * seconds after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceTextDisper : MonoBehaviour {
	public float Speed;
	public float Timert;
	
	void OnEnable () {
		StartCoroutine (DispTimer ());
	}
	
	void Update () {
		transform.Translate (Vector3.up * Speed * Time.deltaTime);
	}

	IEnumerator DispTimer() {
		yield return new WaitForSeconds (Timert);
		ObjectPool.Recycle<IceTextDisper> (this);
	}
}
