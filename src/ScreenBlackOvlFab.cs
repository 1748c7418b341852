using UnityEngine;
//used for black filter in the background when using a black overscreen in the game.
//script meant to be spawned with "gameplayprefs" class.
public class ScreenBlackOvlFab : MonoBehaviour 
{
	//static mainer for singleton.
	public static ScreenBlackOvlFab Mainer;
	//camera transform used for making it appear off camera in the black backdrop.
	private GameObject CamerObjt;
	//The Sprite component of the tk2d sprite object this script is attached to.
	public tk2dSprite Spritter;
	//Value offset used for making the object appear behind the camera in a scene.
	public float CameraOffset;
	//Color range Minimum
	public float MinOpp;
	//color range Maximum
	public float MaxOpp;
	//Speed of Switching Toggle
	public float ModSpeed;
	//Speed When Switchong to "Something when one option is selected."
	public float SecondModSpeed;
	// Use this for initialization
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();
		// Alpha comes from the saved "ScreenFilterGamma"; an unset key returns 0, which makes the
		// backdrop invisible.
		Spritter.color = new Color(Color.black.r, Color.black.g, Color.black.b, PlayerPrefs.GetFloat("ScreenFilterGamma"));
		// Only the first instance persists across scenes; later copies destroy themselves.
		if (Mainer == null)
		{
			Mainer = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	public void RefreshFilterM()
	{
		// Call after changing the saved gamma so the overlay picks up the new alpha.
		Spritter.color = new Color(Color.black.r, Color.black.g, Color.black.b, PlayerPrefs.GetFloat("ScreenFilterGamma"));
	}
	// Update is called once per frame
	void Update () 
	{
		if (CamerObjt == null)
	   {
		    // Reacquires the main camera after a scene load destroys the old one; positioning
		    // waits one frame.
		    CamerObjt = Camera.main.gameObject;
	   }
		else
		{
		//making the object appear in the background of the camera.
		transform.position = CamerObjt.transform.position + (CamerObjt.transform.forward * CameraOffset);
		transform.rotation = CamerObjt.transform.rotation;
		}
	}
}
