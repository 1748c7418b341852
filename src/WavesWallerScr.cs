/*
 * When the player collides with it, spawns a pooled wave spawner at the first contact point,
 * turned to match the player's yaw, at most once every WaitTime seconds.
 */
using UnityEngine;
public class WavesWallerScr : MonoBehaviour {
	public Component WavesSpawner;
	public float WaitTime;
	float TimeHolder;

	bool PlayerHere;

	void OnCollisionEnter(Collision Detektor){
		if(Detektor.gameObject.tag=="Player"){
			// SpawnM runs before PlayerHere is set, so a fresh contact passes its PlayerHere
			// check.
			SpawnM(Detektor.contacts[0].point,Detektor.gameObject.transform.rotation.eulerAngles.y);
			PlayerHere=true;	
		}
	} 
	void OnCollisionExit(Collision Detektor){
		if(Detektor.gameObject.tag=="Player"){
			PlayerHere=false;	
		}
	}
	void SpawnM(Vector3 Pooser,float Rott){
		if(Time.time>TimeHolder && PlayerHere==false){
			ObjectPool.Spawn(WavesSpawner,Pooser,Quaternion.Euler(90,Rott+90,0));
			TimeHolder=Time.time+WaitTime;
		}
	}
	void Start(){
		ObjectPool.CreatePool(WavesSpawner);
	}
}
