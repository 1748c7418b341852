/*
 * Plays the default sprite animation and the attached audio once at start, then returns this
 * object to the pool after WaitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimationCompleteDisabler : MonoBehaviour {
	private tk2dSpriteAnimator Minator;
	public float WaitTime;
	// Use this for initialization
	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator> ();
		Minator.Play ();
		GetComponent <AudioSource> ().Play ();
		StartCoroutine (Destroyer ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator Destroyer(){
		yield return new WaitForSeconds (WaitTime);
		ObjectPool.Recycle <AnimationCompleteDisabler> (this);
	}
}
