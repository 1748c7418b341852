/*
 * Plays a wind animation and sound. Each time a play finishes, it waits TimeTillNext seconds,
 * moves to a random stored position and plays again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WindRandomScript : MonoBehaviour {
	public Vector3[] Vectors;
	public float TimeTillNext;
	public AudioClip WindSound;

	tk2dSpriteAnimator Animatoria;

	IEnumerator WaitTillNext(){
	
		yield return new WaitForSeconds(TimeTillNext);
		int Indexxi = Random.Range(0,Vectors.Length);
		transform.position=Vectors[Indexxi];
		Animatoria.Play("Wind");
		GetComponent<AudioSource>().PlayOneShot(WindSound);
	}

	void CompletedPlay(tk2dSpriteAnimator Spriterra,tk2dSpriteAnimationClip clip){
		StartCoroutine(WaitTillNext());
	}
	void Start () {
		Animatoria=GetComponent<tk2dSpriteAnimator>();
		Animatoria.Play("Wind");
		GetComponent<AudioSource>().PlayOneShot(WindSound);
	}
	void Update () {
		// Every completed clip starts the next wait, which keeps the cycle running.
		Animatoria.AnimationCompleted = CompletedPlay;
	}
}
