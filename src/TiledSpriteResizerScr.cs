/*
 * Makes a tk2dTiledSprite pulse. During each cycle of ResizingTime seconds, it adds SizeOffset
 * times ResizingCurve, sampled from 0 to 1 across the cycle, to both x and y of the scale captured
 * on enable. The z scale is kept.
 */
using UnityEngine;

public class TiledSpriteResizerScr : MonoBehaviour {

	tk2dTiledSprite Spritter;
	float BaseSizeX;
	float BaseSizeY;
	public float SizeOffset;
	public float ResizingTime;
	float StartTime;
	float EndTime;
	public AnimationCurve ResizingCurve;

	// Use this for initialization
	void OnEnable () {
		Spritter = GetComponent<tk2dTiledSprite>();
		BaseSizeX = Spritter.scale.x;
		BaseSizeY = Spritter.scale.y;
		StartTime = Time.time;
		EndTime = StartTime + ResizingTime;
	}
	
	// Update is called once per frame
	void Update () {
		ResizerM();
	}

	void ResizerM(){
		if(Time.time <= EndTime){
			float CurrOffseter = SizeOffset * ResizingCurve.Evaluate(Mathf.InverseLerp(StartTime, EndTime, Time.time));
			Spritter.scale = new Vector3(
				BaseSizeX + CurrOffseter,
				BaseSizeY + CurrOffseter,
				Spritter.scale.z
			);
		}else{
			// Past the end, a new cycle starts from now and scale is not set on this frame. A
			// curve that ends at its start value therefore loops without a visible jump.
			StartTime = Time.time;
			EndTime = StartTime + ResizingTime;
		}
	}
}
