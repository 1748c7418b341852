using UnityEngine;
//This script is used to change the Purpose or result of touching a certain Box collider.
//When the Player Clicks an interact button while inside the box collider.
public class SceneSelectorOnPref : MonoBehaviour 
{
    //The Preference key name to be Checked when the player Iteracts with the Box Collider.
    public string PrefToCheck;
    //The scene to go to when the check returns True.
    public string PrefOnScene;
    //The scene to change to else.
    public string PrefOffScene;
	
	void Start () 
    {
        // Values other than 0 or 1 leave the BoxSceneSwitcher target as it was set in the scene.
        if (PlayerPrefs.GetInt(PrefToCheck) == 1)
        {
            GetComponent<BoxSceneSwitcher>().NextScene = PrefOnScene;
        }
        if (PlayerPrefs.GetInt(PrefToCheck) == 0)
        {
            GetComponent<BoxSceneSwitcher>().NextScene = PrefOffScene;
        }
	}
	
	void Update () 
    {
		
	}
}
