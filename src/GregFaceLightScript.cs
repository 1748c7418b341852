/*
 * Moves every light in Lights to an offset from Gregory chosen by the name of his current sprite
 * frame, and keeps each light's own z. The frame is matched against ParamName in OffsetsX, and
 * OffsetsY is read at the same index, so the two lists must stay aligned.
 */
using System.Collections.Generic;
using UnityEngine;


public class GregFaceLightScript : MonoBehaviour{
	public GameObject Gregory;
	private tk2dSprite GregSpritter;
	public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
	public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();
	public GameObject [] Lights;
	// Start is called before the first frame update
	void Start () {
		GregSpritter = Gregory.GetComponent <tk2dSprite> ();
	}

	// Update is called once per frame
	void Update () {
		LightPositionersMethod ();
	}
	private void LightPositionersMethod (){
		bool boolen = true;
		// Only the first matching entry is used, because of the break. If no entry matches the
		// current frame, the lights stay where they were. The X offset is added when FlipX is set
		// and subtracted otherwise.
		for (int a = 0; a < OffsetsX.Count; a++){
			if (GregSpritter.CurrentSprite.name == OffsetsX [a].ParamName){
				for (int b = 0; b < Lights.Length; b++){
					if (GregSpritter.FlipX){
						if (GregSpritter.FlipX == boolen){
							Lights[b].transform.position = new Vector3 (Gregory.transform.position.x + OffsetsX [a].ParamValue, Gregory.transform.position.y + OffsetsY [a].ParamValue, Lights[b].transform.position.z);
						}
					} else {
						Lights[b].transform.position = new Vector3 (Gregory.transform.position.x - OffsetsX [a].ParamValue, Gregory.transform.position.y + OffsetsY [a].ParamValue, Lights[b].transform.position.z);
					}
				}
				break;
			}
		}
	}
}
