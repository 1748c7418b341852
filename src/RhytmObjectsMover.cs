/*
 * Moves this object sideways against the beat direction read from Guider each frame, keeping it
 * within OffsetX of its starting x. When Guider is idle, it eases the object back toward
 * BaseObjt's starting x.
 */
using UnityEngine;

public class RhytmObjectsMover : MonoBehaviour{

	public ButtonsSequenceManager Guider;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public float OffsetX;

	float InitialPos;

	float MinX;

	float MaxX;

	public float MoveSpeed;

	public GameObject BaseObjt;

	float CheckOffset = 0.1f;

	void Start(){

		InitialPos = BaseObjt.transform.position.x;

		// The range shrinks to 60% when the camera aspect is within CheckOffset (0.1) of 1.3333.
		// For example, an aspect of 1.35 passes and 1.5 does not.
		OffsetX *= CheckIfCameraAspectRationIsCloseToM(1.3333f)? 0.6f : 1f;

		MinX = transform.position.x - OffsetX;
		MaxX = transform.position.x + OffsetX;

	}

	void Update(){

		MoverMethod1();

	}

	void MoverMethod1(){

		switch(Guider.Going){

		case ButtonsSequenceManager.Directions.GoingRight:

			// The bound is tested before the step, so the object can pass MinX or MaxX by up to
			// one frame's step.
			if(transform.position.x > MinX)
				transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);

			break;

		case ButtonsSequenceManager.Directions.GoingLeft:

			if(transform.position.x < MaxX)
				transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);

			break;

		case ButtonsSequenceManager.Directions.Idle:

			// The 0.02 band on either side of InitialPos stops the object jittering back and forth
			// around it.
			if(transform.position.x < InitialPos - 0.02f){
				transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
			}else if(transform.position.x > InitialPos + 0.02f){
				transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
			}
			
			break;

		}

	}

	bool CheckIfCameraAspectRationIsCloseToM(float CheckValue){

		bool BoolReturn = false;

		if(Camera.main.aspect >= CheckValue-CheckOffset && Camera.main.aspect <= CheckValue+CheckOffset)
			BoolReturn = true;

		return BoolReturn;

	}

}
