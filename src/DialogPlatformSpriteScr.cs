/*
 * Turns a sprite toward the main camera while the parent platform reports AtSide, and otherwise
 * zeroes its local rotation.
 */
using UnityEngine;

public class DialogPlatformSpriteScr : MonoBehaviour {
	
	DialogPlatformScr PlatScr;
	GameObject CameraMan;
	
	void Start () {
		
		PlatScr = GetComponentInParent<DialogPlatformScr>();
		
	}
	
	void Update () {
		if(CameraMan == null)
		{
			// The camera is found lazily, and the first frame that finds it returns without
			// turning.
			CameraMan = GameObject.FindWithTag("MainCamera");
			
			return;
		}
		
		if(PlatScr.AtSide == true)
		{
			transform.LookAt(CameraMan.transform);
		}
		else
		{
			transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
	}
}
