/*
 * Fades the screen to an overlay texture and then loads another scene. Once CurrState is set to
 * Fading from outside, each frame holds the player in the Interacting state, turns off the three
 * GUI character components, and raises the overlay alpha by FadeSpeed. OnGUI draws Filter over the
 * whole screen at that alpha.
 */
using UnityEngine;

public class EscapeItemScr : MonoBehaviour {
	public string SceneToLoad;
	public Texture2D Filter;
	
	private Color GuiColorer = Color.white;
	public float FadeSpeed;
	
	private Explore_Movement Explorer;
	private GuiCharacterElements Guier1;
	private GuiCharacterElements2 Guier2;
	private GuiCharacterElements3 Guier3;
	
	
	public Staters CurrState;
	public enum Staters
		{
		Idling,
		Fading
		}; 
	// Use this for initialization
	void Start () {
		CurrState = Staters.Idling;
		GuiColorer.a = 0;
		Explorer = GetComponent <Explore_Movement> ();
		Guier1 = GetComponent <GuiCharacterElements> ();
		Guier2 = GetComponent <GuiCharacterElements2> ();
		Guier3 = GetComponent <GuiCharacterElements3> ();
	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}
		void OnGUI() {
		
		
		if ( CurrState == Staters.Fading ) {
				GUI.depth = 0;
			GUI.color = GuiColorer;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Filter);
		}
	}
	//--------------------------------------------------------------------------------------
	void UberM() {
//-------------------------------		
		switch ( CurrState ) {
		case Staters.Fading:
			FadingM ();
			
			break;
		}
		
//-------------------------------		END State
	}
	void FadingM() {
		
		if ( Explorer.Over_State != Explore_Movement.Player_States.Interacting ) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
		if ( Guier3.enabled == true )
		{
			Guier1.enabled = false;
			Guier2.enabled = false;
			Guier3.enabled = false;
		}
		
		if ( GuiColorer.a < 1 )
		{
			// Alpha rises per frame, not per second: a FadeSpeed of 0.02 reaches 1 after 50
			// frames, and the next frame loads the scene.
			GuiColorer.a += FadeSpeed;
		} else {
			
			Application.LoadLevel (SceneToLoad);
		}
	}
}   
// THEND OF ------------------------------------------EscapeItemScr-----------------------
