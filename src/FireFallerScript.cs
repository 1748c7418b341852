/*
 * Rains a fixed number of pooled fire drops, one per frame, at random points inside strips laid
 * across a horizontal span, leaving some strips empty as gaps. Each enable rebuilds the strips and
 * resets the count. After the last drop and WaitTime seconds, it tells the ghost fight to fade and
 * move, then turns itself off, so the next enable starts a fresh volley.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FireFallerScript : MonoBehaviour {
	
	
	PlayerTrackingFunctions
	Trackingtong = new PlayerTrackingFunctions();
	
	
	public Component FireFab;
	
	public int Drops;
	
	int Counter;
	
	
	
	public List < List <float> > AppearXs = new List< List<float> >();
	public float[] SpawnXs;
	public float[] SpawnYs;
	
	
	public int MinWindows;
	public int MaxWindows;
	public float[] WindowsWidth;
	public int WindowChance;
	
	
	
	GameObject LastDrop;
	
	public GhostGregFightScript Greg;
	
	
	bool Ended;
	public float WaitTime;
	
	void Awake () {
		// The drop prefab's volume is set from the saved SFX level before its pool is created.
		float MzVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
		
		
		FireFab.GetComponent<AudioSource>().volume = MzVol;
		
		ObjectPool.CreatePool(FireFab);
	}
	
	void OnEnable () {
		bool s = true;
		
		
		Counter = 0;
		
		int AppearsListCounter = 0;
		int Winds = 0;
		
		// The int overload excludes the maximum, so there are at most MaxWindows - 1 gaps.
		int HowManyWindows = Random.Range(MinWindows, MaxWindows);
		
		
		float Xtret = SpawnXs[0];
		
		
		float HowLong = Random.Range(WindowsWidth[0], WindowsWidth[1]);
		
		bool Windown = false;
		
		AppearXs.Clear();
		
		// The strip count is the span divided by the width, rounded: a span of 10 and a width of 2
		// give five strips.
		for (int i = 0; i < Mathf.RoundToInt((SpawnXs[1]- SpawnXs[0]) / HowLong); i ++) {
			if (Windown) {
				if (Windown == s) {
					
					AppearXs.Add(new List<float>());
					AppearXs[AppearsListCounter].Add(Xtret);
					AppearXs[AppearsListCounter].Add(Xtret + HowLong);
					AppearsListCounter ++;
					
					Windown = false;
				}
			}
			
			else {
				// A gap uses up one strip and forces the next strip to be kept, so two gaps never
				// touch.
				if (Winds < HowManyWindows) {
					if (Trackingtong.CheckIfPercentTrueM(WindowChance)) {
						Winds ++;
						
						Windown = s;
					}
			
					else {
						AppearXs.Add(new List<float>());
						AppearXs[AppearsListCounter].Add(Xtret);
						AppearXs[AppearsListCounter].Add(Xtret + HowLong);
						AppearsListCounter ++;
					}
				}
				
				else {
					
					AppearXs.Add(new List<float>());
					AppearXs[AppearsListCounter].Add(Xtret);
					AppearXs[AppearsListCounter].Add(Xtret + HowLong);
					AppearsListCounter ++;
				}
			}
			
			Xtret = Xtret + HowLong;
		}
		
		
		Ended = false;
	}
	
	void Update () {
		RainMethod();
	}
	
	
	void RainMethod() {
		int WhichPoint = 0;
		
		if (Counter < Drops) {
			WhichPoint = Trackingtong.RandomizerMethod((AppearXs.Count), 0, AppearXs.Count * 1000);
			
			// Each drop gets a random x inside one kept strip and a random y between SpawnYs[0]
			// and SpawnYs[1].
			ObjectPool.Spawn(FireFab, new Vector3(Random.Range(AppearXs[WhichPoint][0], AppearXs[WhichPoint][1]), Random.Range(SpawnYs[0], SpawnYs[1]), transform.position.z));
			
			
			if (Counter == (Drops - 1)) {
				LastDrop = GameObject.Find(FireFab.name + "(Clone)");
			}
			
			Counter ++;
		}
		
		else {
			// Ended keeps the wait coroutine from starting again on later frames.
			if (Ended == false) {
				StartCoroutine(WaitToMove());
				
				Ended = true;
			}
		}
	}
	
	
	IEnumerator WaitToMove () {
		// Greg's states change only after this delay, once the last drop has been spawned.
		yield return new WaitForSeconds (WaitTime);
		
		Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
		Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
		
		gameObject.SetActive(false);
	}
}
