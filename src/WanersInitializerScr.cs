/*
 * Gives every listed waner the same random offset, drawn within the first one's WaneTime.
 */
using UnityEngine;
public class WanersInitializerScr : MonoBehaviour {
	public LightWanerScr[] SameWaners;
	void Awake(){
		float FirstOffset = Random.Range(0,SameWaners[0].WaneTime);
		for(int I = 0; I<SameWaners.Length;I++){
			SameWaners[I].Offset=FirstOffset;
		}
	}
	
}
