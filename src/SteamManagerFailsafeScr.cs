/*
 * While the scene loaded at Start stays loaded, each frame forces timeScale to 1 and fills a null
 * Comper with a new SteamManager.
 */
using UnityEngine;

public class SteamManagerFailsafeScr : MonoBehaviour 
{
	private string HoldScene;
	public Component Comper;
	// Use this for initialization
	void Start () 
	{
		HoldScene = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(HoldScene != Application.loadedLevelName)
		{
			enabled = false;
			return;
		}
		Time.timeScale = 1;
		if(Comper == null)
		{
			Comper = gameObject.AddComponent<SteamManager>();
		}
	
	}


}
