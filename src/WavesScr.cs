/*
 * Scales a pooled wave from flat up to full height, then back down a little faster, at 1.1 × Speed
 * per frame. Once flat again, it returns to the pool.
 */
using UnityEngine;

public class WavesScr : MonoBehaviour {
	public enum Staters{Rising,Falling};
	public float Speed;

	public Staters CurrState;

	void OnEnable(){
		transform.localScale=new Vector3(1,0,1);
		CurrState=Staters.Rising;
	}
	

	void Update(){
		switch(CurrState){
		case Staters.Rising:
			if(transform.localScale.y<1){
				transform.localScale=new Vector3(1,transform.localScale.y+Speed,1);				
			}else{
				CurrState=Staters.Falling;
			}
		break;
		case Staters.Falling:
			if(transform.localScale.y>0){
				transform.localScale=new Vector3(1,transform.localScale.y-(Speed*1.1f),1);				
			}else{
				ObjectPool.Recycle(transform);
			}
		break;
		}
	}
}
