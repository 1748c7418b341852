/*
 * While active, spawns up to MaxGhost pooled ghosts, one every GhostTime seconds, each from a
 * random side flying across to the opposite side. When all have been spawned, it tells Greg to
 * fade and resume moving, then deactivates itself. OnDisable sets the same Greg states, so
 * disabling the summoner early has the same end result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregGhostSummoner : MonoBehaviour{
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Component GhostsFab;
	public int MaxGhost;
	private int Counter;
	private bool Ended;
	public float OffsetX;
	public float [] SpawnYs;
	public float GhostTime;
	public GhostGregFightScript Greg;
	private void Awake (){
		ObjectPool.CreatePool <Component> (GhostsFab);
	}
	private void OnEnable (){
		Counter = 0;
		Ended = false;
		StartCoroutine (WaitToGhost ());
	}
	private void OnDisable (){
		Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
		Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
	}
	private IEnumerator WaitToGhost (){
		yield return new WaitForSeconds (GhostTime);
		if (Counter < MaxGhost){
			// A result of 0 spawns the ghost on the left flying right, and 1 spawns it on the
			// right flying left.
			int RandSide = Trackingtong.RandomizerMethod (2, 0, 200, 0);
			// TargetPos is written on the prefab's component before Spawn, because the ghost reads
			// it in OnEnable. The start y and target y are rolled separately, so the paths slant.
			GregFightGhostScript GostScr = GhostsFab.GetComponent <GregFightGhostScript> ();
			switch (RandSide){
					case 0:
					GostScr.TargetPos = new Vector3 (transform.position.x + OffsetX, Random.Range (SpawnYs [0], SpawnYs [1]), 0);
					ObjectPool.Spawn <Component> (GhostsFab, new Vector3 (transform.position.x - OffsetX, Random.Range (SpawnYs [0], SpawnYs [1]), -0.091f));
					break;
					case 1:
					GostScr.TargetPos = new Vector3 (transform.position.x - OffsetX, Random.Range (SpawnYs [0], SpawnYs [1]), 0);
					ObjectPool.Spawn <Component> (GhostsFab, new Vector3 (transform.position.x + OffsetX, Random.Range (SpawnYs [0], SpawnYs [1]), -0.091f));
					break;
			}
			Counter ++;
			// Each wait starts the next one, so the count is enforced one ghost at a time.
			StartCoroutine (WaitToGhost ());
		} else {
			Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
			Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
			gameObject.SetActive (false);
		}
	}
}
