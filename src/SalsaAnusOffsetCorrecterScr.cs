/*
 * Shifts a particle object's local position toward the camera once the camera comes within
 * DetectDister, scaling the shift by distance and clamping it on each axis. It runs only while the
 * particle system is playing, and disables itself if SalsaObjt is missing.
 */
using UnityEngine;

public class SalsaAnusOffsetCorrecterScr : MonoBehaviour{

	Vector3 CompPooser;

	Vector2 Offsitter;

	Transform CamerObjt;

	public GameObject SalsaObjt;

	float Dister;

	float Lerper;

	public float DetectDister;

	public float SalsaOffset;

	public float ClampX;
	public float ClampY;

	public Vector3 SalsaLocalPos;

	void Start(){

		if(SalsaObjt == null){

			enabled = false;

			return;

		}

		SalsaLocalPos = SalsaObjt.transform.localPosition;

		CamerObjt = GameObject.FindWithTag("MainCamera").transform;

		// The reference point is fixed at start with z set to -10, so later movement of this
		// object is not followed.
		CompPooser = new Vector3(transform.position.x,transform.position.y,-10);

	}

	void Update(){

		if(SalsaObjt == null){

			enabled = false;

			return;

		}

		if(SalsaObjt.GetComponent<ParticleSystem>().isPlaying){

			Dister = Vector3.Distance(CompPooser,CamerObjt.position);

			if(Dister <= DetectDister){

				// Lerper is 0 at the camera and 1 at DetectDister. For example, at distance 5 of
				// 10 with the camera 4 units to the right, the x shift is 4 × 0.5 × SalsaOffset
				// before clamping. Outside DetectDister the last shift is kept.
				Lerper = Mathf.InverseLerp(0,DetectDister,Dister);

				Offsitter = new Vector2(-(CompPooser.x - CamerObjt.position.x),-(CompPooser.y - CamerObjt.position.y)) * (Lerper * SalsaOffset);

				Offsitter = new Vector2(Mathf.Clamp(Offsitter.x,-ClampX,ClampX),Mathf.Clamp(Offsitter.y,-ClampY,ClampY));

				SalsaObjt.transform.localPosition = new Vector3(SalsaLocalPos.x + Offsitter.x,SalsaLocalPos.y + Offsitter.y,SalsaLocalPos.z);
			}
			
		}

	}

}
