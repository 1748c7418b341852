/*
 * Spawns a random number of pooled wave objects at its own position, one after each random delay,
 * and returns itself to the pool once all of them are out.
 */
using UnityEngine;

public class WallWavesSpawnerScr : MonoBehaviour {
	public Component WavesFab;
	bool MadeFabs=false;
	public int MinWaves,MaxWaves;
	int WavesAmount;
	int Counter;
	public float MinWaitTime,MaxWaitTime;
	float TimeHolder;
	float Tir;
	void OnEnable(){
		if(!MadeFabs){
			ObjectPool.CreatePool(WavesFab);
		}
		Counter=0;
		// Integer Random.Range excludes MaxWaves.
		WavesAmount=Random.Range(MinWaves,MaxWaves);
		TimeHolder=Time.time+Random.Range(MinWaitTime,MaxWaitTime);
	}
	void Update(){
		Tir=Time.time;
		if(Tir>TimeHolder){
			if(Counter<WavesAmount){
				ObjectPool.Spawn(WavesFab, transform.position, transform.rotation);
				Counter+=1;
				TimeHolder=Tir+Random.Range(MinWaitTime,MaxWaitTime);							
			}
			else{
				ObjectPool.Recycle(transform);
			}

		}
	}

}
