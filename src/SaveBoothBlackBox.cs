/*
 * Draws a box texture with the immediate-mode GUI on a 1024 by 768 layout, looping through
 * NewBoxes when it has frames and otherwise drawing BlackBox.
 */
using UnityEngine;

public class SaveBoothBlackBox : MonoBehaviour {

	public int GuiDepth;
	public Texture2D BlackBox;
	public Texture2D[] NewBoxes;

	private int CurrBox = 0;
	private float TimeHolder = 0f;
	private float PeroBoxTime = 0.3f;

	public int BoxX;
	public int BoxY;
	public int BoxSizeX;
	public int BoxSizeY;

	private int ScrWid;
	private int ScreHei;

	public Matrix4x4 matrix;

	void Start () {
	
	}

	void Update () {
		ScrWid = Screen.width;
		ScreHei = Screen.height;

		var preferredWidth = 768f;
		var preferredHeight = 1024f;
		// At 2048 by 1536 both scales are 2, so position and size double.
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/preferredHeight, Screen.height/preferredWidth, 1f));

		if (NewBoxes.Length > 0 && Time.time > TimeHolder) {
			// Advances one frame every 0.3 seconds, wrapping from the last index back to 0.
			if (CurrBox >= NewBoxes.Length -1) {
				CurrBox = 0;
			}
			else {
				CurrBox += 1;
			}
			TimeHolder = Time.time + PeroBoxTime;
		}
	}

	void OnGUI () {
		GUI.depth = GuiDepth;

		if (matrix != null) {
			GUI.matrix = matrix;
		}

		if (NewBoxes.Length > 0) {
			GUI.DrawTexture( new Rect (BoxX, BoxY, BoxSizeX, BoxSizeY), NewBoxes[CurrBox]);
		}
		else {
			if (BlackBox != null) {
				GUI.DrawTexture( new Rect (BoxX, BoxY, BoxSizeX, BoxSizeY), BlackBox);
			}
		}
	}
}
