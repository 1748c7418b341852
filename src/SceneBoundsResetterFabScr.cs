/*
 * Points the sibling BoxSceneSwitcher at the currently loaded scene, then disables itself.
 */
using UnityEngine;

public class SceneBoundsResetterFabScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<BoxSceneSwitcher>().NextScene = Application.loadedLevelName;
        this.enabled = false;
	}
	
}
