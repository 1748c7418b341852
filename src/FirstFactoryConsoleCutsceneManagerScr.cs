/*
 * Plays a one-time cutscene once a factory console goes inactive. The player is frozen facing left
 * and the door opens; two NPCs are swapped for walking copies that move right and fade out one
 * after another, and the door closes before control returns. Update steps a state machine, and the
 * door animation's end is handled through tk2d completion callbacks. Values is read by index: 0 is
 * the exit x, 1 the fade rate, 2 and 3 the walking speeds, and 4 Tims's trailing gap. Start skips
 * it all when the saved DonePref value already matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstFactoryConsoleCutsceneManagerScr : MonoBehaviour {
	
	PlayerTrackingFunctions
	Trackingtong = new PlayerTrackingFunctions();
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	
	public PrefsBuilderScript DonePref;
	
	
	//Factory Console and Player Freezing
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public FactoryDoorConsoleScr ConsoleScr;
	
	
	
	//Factory Cutscene Door
	public GameObject DoorObjt;
	LabDoorsScr DoorScr;
	tk2dSpriteAnimator DoorMinator;
	
	
	public GameObject NpcGK;
	public GameObject NpcTims;
	
	public GameObject LeaverGK;
	tk2dSprite SpritterGK;
	tk2dSpriteAnimator MinatorGK;
	
	public GameObject LeaverTims;
	tk2dSprite SpritterTims;
	tk2dSpriteAnimator MinatorTims;
	
	
	/// <summary>
	/// The explicit numbers give AwaitingConsole 0, FreezingPlayer 1, AwaitingGK 2, FadingGK 3,
	/// AwaitingTims 4, TimsFading 5, DoorOpening 6, DoorClosing 7 and DOne 8. Run order follows the
	/// transitions, not these numbers, and renumbering changes what saved inspector values mean.
	/// </summary>
	public enum Staters {
		AwaitingConsole,
		FreezingPlayer,
		DoorOpening = 6,
		AwaitingGK = 2,
		FadingGK,
		AwaitingTims,
		TimsFading,
		DoorClosing = 7,
		
		DOne
		}
	public Staters CurrState;
	
	
	// Use this for initialization
	void Start () {
		DoorScr = DoorObjt.GetComponent<LabDoorsScr>();
		DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
		
		
		SpritterGK = LeaverGK.GetComponent<tk2dSprite>();
		MinatorGK = LeaverGK.GetComponent<tk2dSpriteAnimator>();
		
		SpritterTims = LeaverTims.GetComponent<tk2dSprite>();
		MinatorTims = LeaverTims.GetComponent<tk2dSpriteAnimator>();
		
		
		// A match means the cutscene already ran, so the state is set to DOne and Update stops
		// running.
		if (PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue) {
			CurrState = Staters.DOne;
			enabled = false;
		}
		
		else {
			CurrState = Staters.AwaitingConsole;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch (CurrState) {
			case Staters.AwaitingConsole:
				WaitingConsoleM();
				break;
			
			case Staters.FreezingPlayer:
				FreezingPlayerM();
				break;
			
			case Staters.DoorOpening:
				DoorOpeningM();
				break;
			
			
			case Staters.AwaitingGK:
				AwatingGKM();
				break;
			
			case Staters.FadingGK:
				FadingGkM();
				break;
			
			
			case Staters.AwaitingTims:
				WaitingTimsM();
				break;
			
			case Staters.TimsFading:
				FadingTimsM();
				break;
			
			case Staters.DoorClosing:
				DoorClosingM();
				break;
		}
	}
	
	
	void DoorClosingM () {
		// The handler is assigned, not added, so doing it every frame still leaves exactly one
		// callback.
		DoorMinator.AnimationCompleted = DoorClosingDelgator;
	}
	
	/// <summary>
	/// Puts the door back in standby, re-enables it and gives control back to the player.
	/// </summary>
	void DoorClosingDelgator (tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper) {
		DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;
		
		DoorScr.enabled = true;
		
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		
		CurrState = Staters.DOne;
	}
	
	
	void FadingTimsM () {
		// Once Tims has faded, the closing sound and animation start in the same step.
		if (ObjtFaderM(SpritterTims)) {
			LeaverTims.SetActive(false);
			
			Trackingtong.PlayOneShotOnSpecific(DoorObjt.GetComponent<AudioSource>(), DoorScr.ClosingSound);
			Trackingtong.MakeAnimPlay(DoorMinator, Anims[1].Text);
			
			CurrState = Staters.DoorClosing;
		}
	}
	
	
	void WaitingTimsM () {
		if (MoveObjtToPosM(LeaverTims, Values[0].ParamValue, Values[3].ParamValue)) {
			CurrState = Staters.TimsFading;
		}
	}
	
	
	void FadingGkM () {
		// Tims walks toward a point Values[4] short of the exit, so he trails GK.
		MoveObjtToPosM(LeaverTims, Values[0].ParamValue - Values[4].ParamValue, Values[3].ParamValue);
		
		if (ObjtFaderM(SpritterGK)) {
			LeaverGK.SetActive(false);
			
			CurrState = Staters.AwaitingTims;
		}
	}
	
	
	
	bool ObjtFaderM (tk2dSprite Spritter) {
		bool RetBool = false;
		Color CurrColor = Spritter.color;
		
		
		// Anything at or below 0.005 counts as gone, because alpha falls in per-frame steps and
		// may not land exactly on zero.
		if (CurrColor.a <= 0.005f) {
			RetBool = true;
		}
		
		else {
			CurrColor.a -= Values[1].ParamValue * Time.deltaTime;
		}
		
		Spritter.color = CurrColor;
		
		return RetBool;
	}
	
	
	void AwatingGKM () {
		MoveObjtToPosM(LeaverTims, Values[0].ParamValue - Values[4].ParamValue, Values[3].ParamValue);
		
		// GK's arrival plays Anims[3] and starts his fade.
		if (MoveObjtToPosM(LeaverGK, Values[0].ParamValue, Values[2].ParamValue)) {
			Trackingtong.MakeAnimPlay(MinatorGK, Anims[3].Text);
			
			CurrState = Staters.FadingGK;
		}
	}
	
	
	
	
	void DoorOpeningM () {
		DoorMinator.AnimationCompleted = DoorOpenDelgator;
	}
	
	/// <summary>
	/// Swaps the standing NPCs for the leaving copies and starts their walk animations.
	/// </summary>
	void DoorOpenDelgator (tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper) {
		NpcGK.SetActive(false);
		NpcTims.SetActive(false);
		
		LeaverGK.SetActive(true);
		LeaverTims.SetActive(true);
		
		Trackingtong.MakeAnimPlay(MinatorGK, Anims[2].Text);
		Trackingtong.MakeAnimPlay(MinatorTims, Anims[4].Text);
		
		CurrState = Staters.AwaitingGK;
	}
	
	
	
	
	
	
	void FreezingPlayerM () {
		// The player is set up over several frames: first the object is found, then its movement
		// component, then the freeze.
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2(out PlayerS);
				
			}
			
			else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		
		
		else {
			if (Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = true;
				Explorer.right = false;
			}
		
			else {
				// The door opens only once the frozen player is on the ground.
				if (Explorer.GroundBelow == true) {
					DoorScr.enabled = false;
					
					Trackingtong.PlayOneShotOnSpecific(DoorObjt.GetComponent<AudioSource>(), DoorScr.OpeningSound);
					Trackingtong.MakeAnimPlay(DoorMinator, Anims[0].Text);
					
					CurrState = Staters.DoorOpening;
				}
			}
		}
	}
	
	
	
	void WaitingConsoleM () {
		// The cutscene starts when the console reports Inactive.
		if (ConsoleScr.CurrState == FactoryDoorConsoleScr.Staters.Inactive) {
			CurrState = Staters.FreezingPlayer;
		}
	}
	
	
	
	/// <summary>
	/// Moves only to the right, along the object's own axis, until its local x reaches the target;
	/// a frame that moves returns false. Example: going from 0 to 2 at speed 1 takes about two
	/// seconds.
	/// </summary>
	bool MoveObjtToPosM (GameObject MoveObjt, float MoveToX, float Speed) {
		bool RetBool = false;
		
		
		if (MoveObjt.transform.localPosition.x >= MoveToX) {
			RetBool = true;
		}
		
		else {
			MoveObjt.transform.Translate(Vector3.right * Speed * Time.deltaTime);
		}
		
		return RetBool;
	}
}
