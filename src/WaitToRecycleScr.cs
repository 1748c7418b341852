/*
 * Returns a pooled object to the pool a fixed time after each enable, and restarts its particle
 * system, if it has one, whenever the object is reused.
 */
using UnityEngine;
using System.Collections;

public class WaitToRecycleScr : MonoBehaviour {

	public float RecycleTime;
	float MaxTimer;
	void OnEnable(){
		if(GetComponent<ParticleSystem>()){
			GetComponent<ParticleSystem>().Play();
		}
		MaxTimer=Time.time+RecycleTime;
	}
	void Update(){
		if(Time.time>MaxTimer){
			ObjectPool.Recycle(transform);	
		}
	}
	IEnumerator WaiterToRecyclerR(){
		yield return new WaitForSeconds(RecycleTime);
		ObjectPool.Recycle(this);
	}
}
