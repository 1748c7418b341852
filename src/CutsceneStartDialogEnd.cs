/*
 * Waits for the sibling DialogScript to become enabled and then disabled again. Once that happens,
 * it sets the main character to Interacting and the main camera to FollowingOther each frame.
 * After the camera has reported FollowingOther on two frames, the component disables itself.
 */
using UnityEngine;

public class CutsceneStartDialogEnd : MonoBehaviour {
	public bool StartedDialog;
	bool FollowedOther;

    void Start() {
	    StartedDialog = false;
    }

    void Update () {
        if (!StartedDialog && GetComponent<DialogScript>().enabled) {
            StartedDialog = true;
        }

        // This takes at least three frames after the dialog ends: set the camera, note
        // FollowedOther, then disable. The player state is forced on each of them. GameObject.Find
        // throws here if either named object is missing.
        if (StartedDialog && !GetComponent<DialogScript>().enabled) {
            GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
	        if (GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates != Character_Follow.CameraStates.FollowingOther) {
		        GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
	        }
	        else {
                if (!FollowedOther) {
	                FollowedOther = true;
                }
                else {
	                enabled = false;
                }
	        }
        }
	}
}
