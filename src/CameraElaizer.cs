/*
 * Every frame copies ToCopy's orthographic size onto this object's camera, so both keep the same
 * zoom; ToCopy has to be assigned.
 */
using UnityEngine;

// public script is used for putting a camera on two different objects at the same time, 
// One for gameplay stuff, the other for post processing mostly.
public class CameraElaizer: MonoBehaviour {
    public Camera ToCopy;
    private Camera ToPaste;

    private void Start() {
        ToPaste = this.GetComponent<Camera>();
    }
    private void Update() {
        ToPaste.orthographicSize = ToCopy.orthographicSize;
    }
}
