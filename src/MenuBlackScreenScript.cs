/*
 * Draws a full-screen black texture at GuiDepth in every immediate-mode GUI pass. Each frame it
 * also rebuilds a scale matrix from the current screen size against a 1024 by 768 reference.
 */
using UnityEngine;

public class MenuBlackScreenScript : MonoBehaviour
{
	private int ScrWid;
	private int ScreHei;
	private Matrix4x4 matrix;
	public int GuiDepth;
	public Texture2D BlackScreen;

	//Start is called before the first frame update
	private void Start()
	{}

	//Update is called once per frame
	private void Update()
	{
		this.ScrWid = (int)Screen.width;
		this.ScreHei = (int)Screen.height;
		float normalHei = 768f;
		float normalWid = 1024f;
		// Example: a 2048 by 1536 screen gives a scale of (2, 2, 1).
		this.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / normalWid, Screen.height / normalHei, 1));
	}

	private void OnGUI()
	{
		GUI.depth = this.GuiDepth;
		if (GetComponent<Explore_Movement>())
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		}
		GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, Screen.width, Screen.height), this.BlackScreen);
	}
}
