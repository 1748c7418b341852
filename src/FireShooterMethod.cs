/*
 * Fires one pooled shot from this position every PerShotTime seconds until Shots have been fired.
 * A sound prefab plays on the first shot and then after every SoundEvery silent shots. On the next
 * tick it activates FallingFireManager, if set, and turns itself off; OnEnable resets the counters
 * for the next volley.
 */
using UnityEngine;

public class FireShooterMethod : MonoBehaviour {
	
	PlayerTrackingFunctions
	Trackingtong = new PlayerTrackingFunctions();
	
	
	public Component FireFab;
	public Component SoundFab;
	public float PerShotTime;
	float ShotTimeHolder;
	
	public int Shots;
	int Counter;
	
	public int SoundEvery;
	int SoundHolder;
	
	
	public GameObject FallingFireManager;
	
	
	public GhostGregFightScript Greg;
	
	
	void Awake () {
		ObjectPool.CreatePool(FireFab);
		
		ObjectPool.CreatePool(SoundFab);
	}
	
	void OnEnable () {
		Counter = 0;
		// Zero lets the first shot fire on the first Update.
		ShotTimeHolder = 0;
		
		SoundHolder = 0;
	}
	
	// Update is called once per frame
	void Update () {
		ShooterMethod();
	}
	
	
	void ShooterMethod () {
		if (Time.time > ShotTimeHolder) {
			if (Counter < Shots) {
				ObjectPool.Spawn(FireFab, transform.position);
				
				// With SoundEvery at 2, sounds play on shots 1, 4 and 7.
				if (SoundHolder <= 0) {
					ObjectPool.Spawn(SoundFab, transform.position);
					
					SoundHolder = SoundEvery;
				}
				
				else {
					SoundHolder --;
				}
				
				Counter ++;
			}
			
			else {
				if (FallingFireManager != null) {
					FallingFireManager.SetActive(true);
				}
				
				gameObject.SetActive(false);
			}
			
			ShotTimeHolder = Time.time + PerShotTime;
		}
	}
}
