/*
 * Shows the prompt sprite that matches the player's current input type: KeySpritte for mouse and
 * keyboard, ControllerSprite for a controller. The reference is looked up each frame while it is
 * missing. After the sprite is set once, the next frame disables the component, so later input
 * changes are not reflected.
 */
using UnityEngine;

public class SetSpriteInputStart : MonoBehaviour {


	public string KeySpritte;
	public string ControllerSprite;

	private bool Setted = false;

	public Explore_Movement Explorert;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () {
		
		Setted = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!Setted) {
			
			if (Explorert == null) {

				Explorert = Trackingtong.ExploreFiller (Explorert);


			} else {

				switch (Explorert.CurrentInput) {

				case Explore_Movement.InputType.MouseAndKey:

					GetComponent<tk2dSprite> ().SetSprite (KeySpritte);
					break;
				case Explore_Movement.InputType.PcController:

					GetComponent<tk2dSprite> ().SetSprite (ControllerSprite);

					break;




				}




				Setted = true;
			}



		} else {

			enabled = false;

		}


	}
}
