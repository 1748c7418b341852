/*
 * Runs the credits scene flow under a full-screen tinted overlay drawn in OnGUI. In Starting, the
 * overlay fades out while a one-shot coroutine waits FloatVals[0] seconds. The coroutine then
 * switches the tagged MusicBox to Exploring and moves on to WaitingCredits. When DemoCreditsScr
 * reports Inactive, the overlay becomes transparent white and the state is Done. In Fading, the
 * overlay fades back in and then TheEndScene is loaded by name.
 */
using UnityEngine;
using System.Collections;

public class CreditsSceneScr : MonoBehaviour {
	public Object TheEndScene;
	public TextMesh[] OurNames;
	public DemoCreditsManagerScr DemoCreditsScr;

	DialogScript Dialogger;
	public System.Collections.Generic.List<FloatsBuilder> FloatVals = new System.Collections.Generic.List<FloatsBuilder>();
	public System.Collections.Generic.List<AudioClipsBuilder> AuClips;
	PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();
	public Texture2D Filter;
	public Color GuiColorer;
	public States CurrState;
	public enum States {Starting, WaitingStitches, MovingStitches, Talking, WaitingCredits, Displaying, Done, Fading}
	public bool Restict;
	float MaxTimer;
	bool Started;

	void Start () {
		// Starts fully opaque, so the scene opens covered and fades in.
		GuiColorer.a = 1f;
		Dialogger = GetComponent<DialogScript>();
	}

	void Update () {
		UberM();
	}
	
	void OnGUI() {
		// Depth 0 with a full-screen rectangle covers everything drawn by OnGUI at a higher depth.
		GUI.depth = 0;
		GUI.color = GuiColorer;
		GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), Filter);
	}
	
	void UberM () {
		switch (CurrState) {
		case (States.Starting):
			OtherFading();
			StartingM();
			break;
		case (States.WaitingCredits):
			WaitingCreditsM();
			break;
		case (States.Fading):
			FadingM();
			break;
		}
	}

	void OtherFading() {
		if (GuiColorer.a > 0f) {
			GuiColorer = MakeAlpha0M(GuiColorer);
		}
	}

	/// <summary>
	/// The alpha can step past 1, for example 0.95 + 0.1 = 1.05. The load then happens on the next
	/// frame, when the else branch is reached.
	/// </summary>
	void FadingM() {
		if (GuiColorer.a < 1f) {
			GuiColorer = MakeAlpha1M(GuiColorer);
		}
		else {
			Application.LoadLevel(TheEndScene.name);
		}
	}

	void DoneM() {
		if ((!NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") 
		    && !NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
		    || UnityEngine.InputSystem.Mouse.current.leftButton.isPressed) {
			if (!NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")
			    && !NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7")) {
				bool EscapePressed = UnityEngine.InputSystem.Keyboard.current.escapeKey.wasPressedThisFrame;
			}
		}
	}

	/// <summary>
	/// Steps the alpha once per call by FloatVals[2], not scaled by time, so fade length depends on
	/// frame rate.
	/// </summary>
	Color MakeAlpha1M(Color Colorer) {
		if (Colorer.a < 1f) {
			Colorer = new Color (Colorer.r, Colorer.g, Colorer.b, 
			                     Colorer.a + FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	Color MakeAlpha0M(Color Colorer) {
		if (Colorer.a > 0f) {
			Colorer = new Color (Colorer.r, Colorer.g, Colorer.b, 
			                     Colorer.a - FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	void WaitingCreditsM () {
		if (DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive) {
			GuiColorer = Color.white;
			GuiColorer.a = 0f;
			CurrState = States.Done;
		}
	}

	void TalkingM() {
		if (!Dialogger.enabled) {
			CurrState = States.WaitingCredits;
		}
	}
	
	/// <summary>
	/// The Started flag keeps the coroutine from being launched again on every Starting frame.
	/// </summary>
	void StartingM() {
		if (!Started) {
			StartCoroutine (WaiterTimer());
			Started = true;
		}
	}

	IEnumerator WaiterTimer() {
		yield return new WaitForSeconds(
			FloatVals[0].ParamValue);
		GameObject.FindGameObjectWithTag ("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Exploring;
		CurrState = States.WaitingCredits;
	}

	void MakeOurNameAlpha(float TargetAlpha) {
		if (OurNames[OurNames.Length - 1].color.a < TargetAlpha) {
			foreach (TextMesh Namerr in OurNames) {
				Namerr.color = MakeAlpha1M(Namerr.color);
			}
		}
		else if (OurNames[OurNames.Length - 1].color.a > TargetAlpha) {
			foreach (TextMesh Namerr in OurNames) {
				Namerr.color = MakeAlpha0M(Namerr.color);
			}
		}
	}
}
