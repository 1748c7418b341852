/*
 * While this camera is enabled, it copies the main camera's orthographic size each frame. It
 * switches itself off once the main camera's depth check reports Undeep, and nothing here turns it
 * back on.
 */
using UnityEngine;

public class SecondaryCameraScr : MonoBehaviour {

	public Camera MainCam;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (GetComponent<Camera>().enabled) {

			GetComponent<Camera>().orthographicSize = MainCam.orthographicSize;

			if (MainCam.GetComponent<Character_Follow> ().Deeper.Over_State == Explore_Movement.Player_States.Exploring) {

				GetComponent<Camera>().enabled = false;

			}

		}
	}
}
