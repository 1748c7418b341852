/*
 * Draws one texture with immediate-mode GUI. Its rectangle is laid out for a 1024 by 768 reference
 * screen and scaled to the real screen through a GUI matrix that is rebuilt every frame.
 */
using UnityEngine;

public class DialogIconScript : MonoBehaviour {

	public int GuiDepth;
	public Texture2D Icon;
	public float IconSizeX;
	public float IconSizeY;
	public float IconPosX;
	public float IconPosY;
	
	int ScrWid;
	int ScreHei;
	
	public Matrix4x4 matrix;
	
	void Awake ()
	{
		float ourBaseGUIScreenHeight = 768.0f; // The GUI will be designed for this aspect ratio resolution.
		float ourBaseGUIScreenWidth = 1024.0f;
				
		// Awake builds the matrix so it already exists before the first Update.
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, 
		                        new Vector3 (Screen.width / ourBaseGUIScreenWidth, Screen.height / ourBaseGUIScreenHeight, 1.0f));
	}
	
	void Update ()
	{
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		
		float ourBaseGUIScreenHeight = 768.0f; // The GUI will be designed for this aspect ratio resolution.
		float ourBaseGUIScreenWidth = 1024.0f;
				
		// On a 1920 by 1080 screen the scale is 1.875 by 1.40625, so IconPosY 50 draws at y 70.3.
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, 
		                        new Vector3 (Screen.width / ourBaseGUIScreenWidth, Screen.height / ourBaseGUIScreenHeight, 1.0f));
	}
	
	void OnGUI ()
	{	
		// Lower depth values draw over higher ones.
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		
		GUI.DrawTexture(new Rect(IconPosX, IconPosY, IconSizeX, IconSizeY), Icon);
	}
}
