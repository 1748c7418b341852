/*
 * Runs the end-of-demo sequence as a per-frame state machine driven by CurrState. After a delay,
 * Stitches is walked to StitchesPos and a dialogue plays, then the credits run. The thank-you
 * sprites and texts then fade in one group at a time, and a start or escape press fades the
 * screen-covering overlay back in and loads the main menu. The overlay is drawn in OnGUI with its
 * alpha taken from GuiColorer; it starts opaque and fades out during the first four states.
 * Restict carries a held button across states, so the press that ends the dialogue cannot also
 * skip the credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class EndDemoScr : MonoBehaviour
{
	private void Start()
	{
		// The overlay begins fully opaque, so the scene is hidden until OtherFading lowers it.
		this.GuiColorer.a = 1f;
		this.GreenSpritter = this.GreenLightObjt.GetComponent<tk2dSprite>();
		this.GreenInSpritter = this.GreenInputObjt.GetComponent<tk2dSprite>();
		this.KickerSpritter = this.KickerObjt.GetComponent<tk2dSprite>();
		this.KickerInSpritter = this.KickerInputObjt.GetComponent<tk2dSprite>();
		this.PressEndSpritter = this.PressEndObjt.GetComponent<tk2dSprite>();
		this.Dialogger = base.GetComponent<DialogScript>();
	}

	private void Update()
	{
		this.UberM();
	}

	/// <summary>
	/// Draws Filter stretched over the whole screen on each GUI pass, tinted by GuiColorer. Only
	/// its alpha is ever changed, so it acts as the fade curtain.
	/// </summary>
	private void OnGUI()
	{
		GUI.depth = 0;
		GUI.color = this.GuiColorer;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.Filter);
	}

	private void UberM()
	{
		switch (this.CurrState)
		{
		// The first four states also keep fading the overlay out, so the scene's reveal overlaps
		// the wait, the walk and the talk.
		case EndDemoScr.States.Starting:
			this.OtherFading();
			this.StartingM();
			// Starting lasts one frame: StartingM launches the coroutine and leaves the state at
			// once, so the coroutine is started a single time.
			return;
		case EndDemoScr.States.WaitingStitches:
			this.OtherFading();
			return;
		case EndDemoScr.States.MovingStitches:
			this.OtherFading();
			this.MovingStitchesM();
			return;
		case EndDemoScr.States.Talking:
			this.OtherFading();
			this.TalkingM();
			return;
		case EndDemoScr.States.WaitingCredits:
			this.WaitingCreditsM();
			return;
		case EndDemoScr.States.Displaying:
			this.DisplayingM();
			return;
		case EndDemoScr.States.Done:
			this.DoneM();
			return;
		case EndDemoScr.States.Fading:
			this.FadingM();
			return;
		default:
			return;
		}
	}

	private void OtherFading()
	{
		// The step stops once alpha reaches or passes 0, and alpha can end slightly below 0. For
		// example, 0.01 minus a step of 0.02 gives -0.01, which still ends the fade.
		if (this.GuiColorer.a > 0f)
		{
			this.GuiColorer = this.MakeAlpha0M(this.GuiColorer);
		}
	}

	private void FadingM()
	{
		if (this.GuiColorer.a < 1f)
		{
			this.GuiColorer = this.MakeAlpha1M(this.GuiColorer);
			return;
		}
		// The scene is loaded by name, so a scene called "Main Menu" must be in the build.
		Application.LoadLevel("Main Menu");
	}

	private void DoneM()
	{
		// A frame in which button 0 or 2 goes down blocks the exit, so only button 7 or Escape
		// pressed on its own starts the fade to the menu.
		if (!NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && !NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4) && !NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
		{
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7") || Keyboard.current.escapeKey.wasPressedThisFrame)
			{
				this.CurrState = EndDemoScr.States.Fading;
			}
		}
	}

	/// <summary>
	/// Fades five groups strictly in sequence. Each branch steps its items once and returns, and
	/// the next group starts only after the previous group's checked sprite reaches alpha 1. Only
	/// that sprite is checked, so texts sharing its step finish with it only if they started at the
	/// same alpha. With a step of 0.02, each group takes 50 frames.
	/// </summary>
	private void DisplayingM()
	{
		if (this.GreenSpritter.color.a < 1f)
		{
			this.ArmyText.color = this.MakeAlpha1M(this.ArmyText.color);
			this.ArmyText2.color = this.MakeAlpha1M(this.ArmyText2.color);
			this.GreenSpritter.color = this.MakeAlpha1M(this.GreenSpritter.color);
			return;
		}
		if (this.KickerSpritter.color.a < 1f)
		{
			this.MinionText.color = this.MakeAlpha1M(this.MinionText.color);
			this.MinionText2.color = this.MakeAlpha1M(this.MinionText2.color);
			this.KickerSpritter.color = this.MakeAlpha1M(this.KickerSpritter.color);
			return;
		}
		if (this.GreenInSpritter.color.a < 1f)
		{
			this.KickerInSpritter.color = this.MakeAlpha1M(this.KickerInSpritter.color);
			this.GreenInSpritter.color = this.MakeAlpha1M(this.GreenInSpritter.color);
			return;
		}
		if (this.TankYou.color.a < 1f)
		{
			this.TankYou.color = this.MakeAlpha1M(this.TankYou.color);
			return;
		}
		if (this.PressEndSpritter.color.a < 1f)
		{
			this.PressEndSpritter.color = this.MakeAlpha1M(this.PressEndSpritter.color);
			return;
		}
		this.CurrState = EndDemoScr.States.Done;
	}

	/// <summary>
	/// Adds FloatVals[2] once per call, which is once per frame here, so fade lengths are counted
	/// in frames. The result can pass 1 by less than one step: 0.99 + 0.02 = 1.01, and the callers'
	/// &lt; 1 checks still treat that as finished.
	/// </summary>
	private Color MakeAlpha1M(Color Colorer)
	{
		if (Colorer.a < 1f)
		{
			Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a + this.FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	/// <summary>
	/// Mirrors MakeAlpha1M, lowering alpha by the same step until it is at or below 0.
	/// </summary>
	private Color MakeAlpha0M(Color Colorer)
	{
		if (Colorer.a > 0f)
		{
			Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a - this.FloatVals[2].ParamValue);
		}
		return Colorer;
	}

	private void WaitingCreditsM()
	{
		// The thank-you screens start once the credits manager reports Inactive.
		if (this.DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive)
		{
			this.CurrState = EndDemoScr.States.Displaying;
			return;
		}
		// A skip needs a fresh press. While Restict is set, only the release of button 2 or 0
		// clears it, so a held button cannot kill the credits.
		if (!this.Restict)
		{
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
			{
				this.DemoCreditsScr.KillThemM();
				this.Restict = true;
				return;
			}
		}
		else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
		{
			this.Restict = false;
		}
	}

	private void TalkingM()
	{
		// Waits until the dialogue component is disabled. If button 2 went down or button 0 is
		// held on that frame, Restict is set so WaitingCredits ignores that press.
		if (!this.Dialogger.enabled)
		{
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0"))
			{
				this.Restict = true;
			}
			this.CurrState = EndDemoScr.States.WaitingCredits;
			return;
		}
	}

	/// <summary>
	/// Walks Stitches toward StitchesPos, moving only in +x and +y, so a target left of or below
	/// the start counts as reached at once. Each axis moves only while it is below its target:
	/// diagonally until one axis arrives, then straight along the other. From (0,0) to (2,5) it
	/// goes diagonally to about (2,2), then straight up. Translate uses Stitches' local axes, and
	/// the last step can overshoot by one frame's distance.
	/// </summary>
	private void MovingStitchesM()
	{
		if (this.Stitches.transform.position.x < this.StitchesPos.x && this.Stitches.transform.position.y < this.StitchesPos.y)
		{
			this.Stitches.transform.Translate(new Vector3(1f, 1f, 0f) * this.FloatVals[1].ParamValue * Time.deltaTime);
			return;
		}
		if (this.Stitches.transform.position.x >= this.StitchesPos.x && this.Stitches.transform.position.y < this.StitchesPos.y)
		{
			this.Stitches.transform.Translate(new Vector3(0f, 1f, 0f) * this.FloatVals[1].ParamValue * Time.deltaTime);
			return;
		}
		if (this.Stitches.transform.position.x < this.StitchesPos.x && this.Stitches.transform.position.y >= this.StitchesPos.y)
		{
			this.Stitches.transform.Translate(new Vector3(1f, 0f, 0f) * this.FloatVals[1].ParamValue * Time.deltaTime);
			return;
		}
		// On arrival the music is switched and the dialogue component is enabled, which is what
		// TalkingM then waits on.
		if (this.Stitches.transform.position.x >= this.StitchesPos.x && this.Stitches.transform.position.y >= this.StitchesPos.y)
		{
			this.TrackingTong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal, 0f);
			this.Dialogger.enabled = true;
			this.MaxTimer = Time.time + 10f;
			this.CurrState = EndDemoScr.States.Talking;
		}
	}

	private void StartingM()
	{
		base.StartCoroutine(this.WaiterTimer());
		this.CurrState = EndDemoScr.States.WaitingStitches;
	}

	/// <summary>
	/// Runs once, started from StartingM. After FloatVals[0] seconds it sets the object tagged
	/// MusicBox to Exploring, starts the walk and plays AuClips[0]. Until then the state sits in
	/// WaitingStitches, where only the overlay fade runs.
	/// </summary>
	private IEnumerator WaiterTimer()
	{
		yield return new WaitForSeconds(this.FloatVals[0].ParamValue);
		GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Exploring;
		this.CurrState = EndDemoScr.States.MovingStitches;
		this.TrackingTong.PlayOneShotOnSecondary(this.AuClips[0].Clip);
		yield break;
	}

	private void MakeOurNameAlpha(float TargetAlpha)
	{
		if (this.OurNames[this.OurNames.Length - 1].color.a < TargetAlpha)
		{
			foreach (TextMesh NameText in this.OurNames)
			{
				NameText.color = this.MakeAlpha1M(NameText.color);
			}
			return;
		}
		if (this.OurNames[this.OurNames.Length - 1].color.a > TargetAlpha)
		{
			foreach (TextMesh NameText in this.OurNames)
			{
				NameText.color = this.MakeAlpha0M(NameText.color);
			}
		}
	}

	public GameObject Stitches;

	public Vector3 StitchesPos;

	public GameObject GreenLightObjt;

	private tk2dSprite GreenSpritter;

	public GameObject GreenInputObjt;

	private tk2dSprite GreenInSpritter;

	public GameObject KickerObjt;

	private tk2dSprite KickerSpritter;

	public GameObject KickerInputObjt;

	private tk2dSprite KickerInSpritter;

	public GameObject PressEndObjt;

	private tk2dSprite PressEndSpritter;

	public TextMesh TankYou;

	public TextMesh ArmyText;

	public TextMesh MinionText;

	public TextMesh ArmyText2;

	public TextMesh MinionText2;

	public TextMesh[] OurNames;

	public DemoCreditsManagerScr DemoCreditsScr;

	private DialogScript Dialogger;

	public List<AudioClipsBuilder> AuClips;

	public Texture2D Filter;

	public Color GuiColorer;

	public EndDemoScr.States CurrState;

	/// <summary>
	/// Indexed by position: [0] is the start delay in seconds, [1] the walk speed and [2] the alpha
	/// step per frame, so at least three entries are needed.
	/// </summary>
	public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();

	public string GreenlightURL;

	public string GreenlightAppURL;

	public string IndiegogoURL;

	/// <summary>
	/// Set while a button press must be released before it can skip the credits; shared by TalkingM
	/// and WaitingCreditsM.
	/// </summary>
	public bool Restict;

	private float MaxTimer;

	private PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();

	public enum States
	{
		Starting,
		WaitingStitches,
		MovingStitches,
		Talking,
		WaitingCredits,
		Displaying,
		Done,
		Fading
	}
}
