/*
 * Every HoldTime seconds, spawns a pooled wave near the player at a random x offset and random
 * height, as long as fewer than MaxWaves objects tagged ForestLeaves exist.
 */
using UnityEngine;
public class WavesSpawnerScr : MonoBehaviour {
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Component[] WavesFabs;

	public int MaxWaves;
	public float MinY,MaxY,OffsetX;
	public float HoldTime;
	float MaxTime;

	GameObject PlayerS;

	void Start(){
		for(int I = 0; I<WavesFabs.Length;I++){
			ObjectPool.CreatePool(WavesFabs[I]);
		}
		MaxTime=Time.time;
	}
	void Update(){
		if(Time.time>MaxTime){
			if(GameObject.FindGameObjectsWithTag("ForestLeaves").Length<MaxWaves){
				// A check that finds no player only searches for one, so spawning begins on a
				// later check.
				if(PlayerS==null){
					Trackingtong.PlayerFindingMethod2(ref PlayerS);
				}else{
					ObjectPool.Spawn(WavesFabs[Random.Range(0,WavesFabs.Length)],new Vector3(PlayerS.transform.position.x+Random.Range(-OffsetX,OffsetX),Random.Range(MinY,MaxY),transform.position.z));					
				}

			}
			MaxTime=Time.time+HoldTime;
		}
	}
}
