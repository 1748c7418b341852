/*
 * Each time the object is enabled, it plays the animator's default clip and deactivates itself
 * Timer seconds later. Deactivation stops the coroutine, so every re-enable starts a fresh
 * countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class LevelUpSpriteDisabler : MonoBehaviour
{
	public float Timer;
	IEnumerator DispTimer ()
	{
		yield return new WaitForSeconds(Timer);
		this.gameObject.SetActive(false);
	}

	void OnEnable ()
	{
		StartCoroutine(DispTimer());
		GetComponent<tk2dSpriteAnimator>().Play();
	}

	void Update ()
	{
		
	}
}
