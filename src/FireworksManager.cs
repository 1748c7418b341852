/*
 * Fires firework particle systems one at a time at random positions and colours, each with a
 * sound, and pulls the light colour halfway toward the firework colour. A chain of coroutines
 * waits a random time between bursts, while Update steps the light back toward its starting colour
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireworksManager : MonoBehaviour {
	
	
	PlayerTrackingFunctions
	Trackingtong = new PlayerTrackingFunctions();
	
	
	public GameObject[] Fireworks;
	public ParticleSystem[] Particles;
	
	int ParticleUser;
	
	public Color[] FireWorksColors;
	
	public float[] SpawnXs;
	public float[] SpawnYs;
	public float SpawnZ;
	
	
	public float NormalizeSpeed;
	
	Color NormalColor;
	public Light OverLight;
	
	public float[] WaitTimes;
	
	
	public AudioClip FireworksSound;
	
	
	
	// Use this for initialization
	void Start () {
		// The starting colour is the target that ColorNormalizer returns to.
		NormalColor = OverLight.color;

		
		for (int i = 0; i < Fireworks.Length; i ++) {
			// Particles must be at least as long as Fireworks, since it is filled by the same
			// index.
			Particles[i] = Fireworks[i].GetComponent<ParticleSystem>();
		}
		
		ParticleUser = 0;
		
		StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
	}
	
	// Update is called once per frame
	void Update () {
		ColorNormalizer();
	}
	
	
	
	IEnumerator FireWorksShooter (float Timer) {
		Fireworks[ParticleUser].transform.position = new Vector3(Random.Range(SpawnXs[0], SpawnXs[1]), Random.Range(SpawnYs[0], SpawnYs[1]), SpawnZ);
		
		// The int overload excludes the length, so the index is always valid.
		int BushWhack = Random.Range(0, FireWorksColors.Length);
		
		Particles[ParticleUser].startColor = FireWorksColors[BushWhack];
		
		Particles[ParticleUser].Play();
		
		Trackingtong.PlayOneShotOnSecondary(FireworksSound);
		
		// Example: a white light with a red firework becomes (1, 0.5, 0.5).
		OverLight.color = ColorCombiner(OverLight.color, FireWorksColors[BushWhack]);
		
		
		yield return new WaitForSeconds (Timer);
		
		ParticleUser ++;
		
		// The index wraps after 3, so bursts cycle through slots 0 to 3.
		if (ParticleUser == 4) {
			ParticleUser = 0;
		}
		
		// Each coroutine starts the next one and then ends, so only one is waiting at a time.
		StartCoroutine(FireWorksShooter(Random.Range(WaitTimes[0], WaitTimes[1])));
	}
	
	
	/// <summary>
	/// Each channel moves by NormalizeSpeed per frame, not scaled by frame time, so the speed of
	/// return depends on frame rate; each new Color also sets alpha to 1.
	/// </summary>
	void ColorNormalizer () {
		if (OverLight.color.r > NormalColor.r) {
			OverLight.color = new Color (Mathf.Max(OverLight.color.r - NormalizeSpeed, NormalColor.r), OverLight.color.g, OverLight.color.b);
		}
		
		else if (OverLight.color.r < NormalColor.r) {
			OverLight.color = new Color (Mathf.Min(OverLight.color.r + NormalizeSpeed, NormalColor.r), OverLight.color.g, OverLight.color.b);
		}
		
		
		if (OverLight.color.g > NormalColor.g) {
			OverLight.color = new Color (OverLight.color.r, Mathf.Max(OverLight.color.g - NormalizeSpeed, NormalColor.g), OverLight.color.b);
		}
		
		else if (OverLight.color.g < NormalColor.g) {
			OverLight.color = new Color (OverLight.color.r, Mathf.Min(OverLight.color.g + NormalizeSpeed, NormalColor.g), OverLight.color.b);
		}
		
		
		if (OverLight.color.b > NormalColor.b) {
			OverLight.color = new Color (OverLight.color.r, OverLight.color.g, Mathf.Max(OverLight.color.b - NormalizeSpeed, NormalColor.b));
		}
		
		else if (OverLight.color.b < NormalColor.b) {
			OverLight.color = new Color (OverLight.color.r, OverLight.color.g, Mathf.Min(OverLight.color.b + NormalizeSpeed, NormalColor.b));
		}
	}
	
	Color ColorCombiner(Color ColorA, Color ColorB) {
		// Averages each RGB channel and forces alpha to 1.
		return new Color((ColorA.r + ColorB.r) * 0.5f, (ColorA.g + ColorB.g) * 0.5f, (ColorA.b + ColorB.b) * 0.5f, 1);
	}
}
