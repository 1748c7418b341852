using UnityEngine;

public class TestPastSceneSetter : MonoBehaviour {

    public string ToSet;

	// Use this for initialization
	void Start () {
        // Overwrites the remembered previous scene with ToSet on every start.
        PlayerPrefs.SetString("PastScene", ToSet);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
