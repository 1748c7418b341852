/*
 * Hides the cursor and resets the camera's aspect ratio once on wake, then disables the component
 * so Update-time code never runs; a helper scans Screen.resolutions and returns the widest one.
 */
using UnityEngine;

public class CameraAspectRatioScript : MonoBehaviour {
    private float RatioFloat;
    private void Awake() {
        //Getting Rid of the Cursor for an awesome reveal of the Beautiful Screen Ratio
        Cursor.visible = false;
        GetComponent<Camera>().ResetAspect();
        this.enabled = false;
    }

    private Resolution REsor() {
        Resolution Low = new Resolution();
        Low.width = 0;
        int RasLeng = Screen.resolutions.Length;
        for (int i = 0; i < RasLeng; i++) {
            if (Screen.resolutions[i].width > Low.width) {
                Low = Screen.resolutions[i];
            }
        }
        return Low;
    }
}
