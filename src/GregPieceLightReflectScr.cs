/*
 * Dims a pair of lights as TargetObjt gets closer in x and y. Intensity scales linearly from zero
 * at the target up to the starting intensity at MaxDistance or beyond. If the target is missing or
 * inactive, the lights are turned off and this object deactivates itself.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregPieceLightReflectScr : MonoBehaviour{
	public GameObject TargetObjt;
	public float MaxDistance;
	private float Lerper;
	private float Dister;
	public Light FrontLight;
	private float FrontLightIntent;
	public Light BackLight;
	private float BackLightIntent;
	private void Start (){
		// The intensities set at start are kept as the maxima the fade works toward.
		FrontLightIntent = FrontLight.intensity;
		BackLightIntent = BackLight.intensity;
	}
	private void Update (){
		if (TargetObjt == null){
			KillMeM ();
		} else if (!TargetObjt.activeInHierarchy){
			KillMeM ();
		} else {
			Dister = Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), new Vector2 (TargetObjt.transform.position.x, TargetObjt.transform.position.y));
			if (Dister > MaxDistance){
				Lerper = 1;
			} else {
				// For example, with MaxDistance 4 and a distance of 1, each light runs at a
				// quarter of its starting intensity.
				Lerper = Mathf.InverseLerp (0, MaxDistance, Dister);
			}
			FrontLight.intensity = Mathf.Lerp (0, FrontLightIntent, Lerper);
			BackLight.intensity = Mathf.Lerp (0, BackLightIntent, Lerper);
		}
	}
	private void KillMeM (){
		FrontLight.intensity = 0;
		BackLight.intensity = 0;
		gameObject.SetActive (false);
	}
}
