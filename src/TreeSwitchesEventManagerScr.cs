/*
 * Runs a four-switch memory puzzle as a state machine: Update calls one handler per frame, chosen
 * by CurrState. Entering the trigger starts a dialog. Once every switch in SwitchesArr reports
 * IdleUsed, the order in which they appended to CurrInput is copied into CorrectCombo, the
 * switches are restored, the companion walks off, and a screen fade moves the player. The player
 * must then press the switches again in that order: a match raises EndGate, and a mismatch waits
 * and restores them. Timers share the Values list, with index 2 holding the current time, 1 the
 * start and 0 the deadline.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeSwitchesEventManagerScr : MonoBehaviour
{
	public enum Staters
	{
		AwaitingPlayer,
		IntroductoryDialog,
		ReIntroductoryDialog,
		AwaitingPatternInput,
		AfterPatternTalking,
		SwitchesResetting,
		MothyLastTalk,
		MothyLeaving,
		AwaitingReInput,
		GateRising,
		Done,
		FarTalking,
		AwaitingReset,
		ReResetting,
		FadingIn,
		FadeHolding,
		FadingOut
	}

	public enum Switches
	{
		Number1,
		Number2,
		Number3,
		Number4
	}

	/// <summary>
	/// PlayerPrefs key. A value of 1 makes Start arm the puzzle; any other value leaves it Done and
	/// inactive. It is set to 0 when the combination is solved.
	/// </summary>
	public string AblingPref;

	/// <summary>
	/// PlayerPrefs key set to 1 after the first intro dialog closes, so later visits open with
	/// dialog 1 instead of dialog 0.
	/// </summary>
	public string UsedOncePref;

	/// <summary>
	/// Indexed by MakeTalkM calls: 0 first intro, 1 repeat intro, 2 after the first pattern, 3 the
	/// companion's last talk.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	private GameObject PlayerS;

	private Explore_Movement Explorer;

	public GameObject DialogObjt;

	private DialogScript Dialogger;

	public GameObject StartingColl;

	public GameObject MothyObjt;

	public GameObject TalkIconObjt;

	private tk2dSpriteAnimator MothMinator;

	public string MothyLeftAnim;

	public string MothyRightAnim;

	public Vector3 MothyEndPos;

	public Vector3 PlayerEndPos;

	public AudioClip DrillSounds;

	public AudioClip EurekaSound;

	public AudioClip WrongSound;

	public StoryGateManagerScr EndGate;
	public Texture2D Filter;
	public Color GuiColor;
	public int GuiDepth;

	private Character_Follow CameraMan;

	/// <summary>
	/// Switches in the order pressed; each switch appends itself in its UsingM, and the handlers
	/// clear the list between attempts.
	/// </summary>
	public List<Switches> CurrInput = new List<Switches>();

	/// <summary>
	/// Must already hold at least four entries, because AfterPatternTalkingM overwrites indices 0
	/// to 3 rather than adding to the list.
	/// </summary>
	public List<Switches> CorrectCombo = new List<Switches>();

	public List<TreeSwitchesEventSwitchScr> SwitchesArr = new List<TreeSwitchesEventSwitchScr>();

	/// <summary>
	/// Floats used by index: 0 deadline, 1 start, 2 now, 3 and 4 wait lengths, 5 the x limit of the
	/// companion's walk, 6 its speed, 7 the fade alpha step per frame, 8 the fade hold length.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Reacts only while AwaitingPlayer and only to the player object. It freezes player movement,
	/// turns the companion, hides the talk icon and picks the intro dialog by UsedOncePref.
	/// </summary>
	private void OnTriggerEnter(Collider Detektor)
	{
		if (CurrState == Staters.AwaitingPlayer && Detektor.gameObject == PlayerS)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MothMinator.Play(MothyLeftAnim);
			TalkIconObjt.SetActive(value: false);
			if (PlayerPrefs.GetInt(UsedOncePref) == 1)
			{
				MakeTalkM(1, Staters.ReIntroductoryDialog);
			}
			else
			{
				MakeTalkM(0, Staters.IntroductoryDialog);
			}
		}
	}

	private void Start()
	{
		// Starts the overlay fully transparent so the first fade-in ramps up from 0.
		GuiColor.a = 0f;
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		MothMinator = MothyObjt.GetComponent<tk2dSpriteAnimator>();
		MothMinator.Play(MothyRightAnim);
		StartingColl.SetActive(value: true);
		// A solved puzzle has AblingPref 0, so it stays disabled on later loads.
		if (PlayerPrefs.GetInt(AblingPref) == 1)
		{
			CurrState = Staters.AwaitingPlayer;
			return;
		}
		CurrState = Staters.Done;
		base.gameObject.SetActive(value: false);
	}

	private void Update()
	{
		// Nothing runs until both PlayerS and its Explore_Movement have been found, since every
		// handler below dereferences them.
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			return;
		}
		// Each handler decides its own exit. States with no case here, such as Done, do nothing.
		switch (CurrState)
		{
		case Staters.AwaitingPlayer:
			if (!TalkIconObjt.activeInHierarchy)
			{
				TalkIconObjt.SetActive(value: true);
			}
			break;
		case Staters.IntroductoryDialog:
			IntroTalkingM();
			break;
		case Staters.ReIntroductoryDialog:
			IntroTalkingM();
			break;
		case Staters.AwaitingPatternInput:
			AwaitingPatternInputM();
			break;
		case Staters.AfterPatternTalking:
			AfterPatternTalkingM();
			break;
		case Staters.AwaitingReset:
			AwaitingResetM();
			break;
		case Staters.SwitchesResetting:
			SwitchesResettingM();
			break;
		case Staters.MothyLastTalk:
			MothyLastTalkingM();
			break;
		case Staters.MothyLeaving:
			MothyLeavingM();
			break;
		case Staters.AwaitingReInput:
			AwaitingReInputM();
			break;
		case Staters.ReResetting:
			ReResettingM();
			break;
		case Staters.GateRising:
			GateRisingM();
			break;
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.FadeHolding:
			FadeHoldingM();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		}
	}

	private void OnGUI()
	{
		// Draws Filter over the whole screen tinted by GuiColor, whose alpha the fade handlers
		// raise and lower.
		if (CurrState == Staters.FadingIn || CurrState == Staters.FadeHolding || CurrState == Staters.FadingOut)
		{
			GUI.depth = GuiDepth;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
		}
	}

	/// <summary>
	/// Ends the event once the gate reports Open, disabling this object.
	/// </summary>
	private void GateRisingM()
	{
		if (EndGate.CurrState == StoryGateManagerScr.Staters.Open)
		{
			CurrState = Staters.Done;
			base.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// After a wrong attempt, waits out the Values[4] delay, then empties CurrInput, restores every
	/// switch and gives movement back for another try.
	/// </summary>
	private void ReResettingM()
	{
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			CurrInput.Clear();
			for (int i = 0; i < SwitchesArr.Count; i++)
			{
				SwitchesArr[i].MakeRestoreM();
			}
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.AwaitingReInput;
		}
	}

	private void AwaitingReInputM()
	{
		// Nothing is judged until every switch has been pressed once.
		bool AllPressed = true;
		for (int i = 0; i < SwitchesArr.Count; i++)
		{
			if (SwitchesArr[i].CurrState != TreeSwitchesEventSwitchScr.Staters.IdleUsed)
			{
				AllPressed = false;
				break;
			}
		}
		if (!AllPressed)
		{
			return;
		}
		bool Matching = true;
		// Compares position by position, so the same switches pressed in another order fail.
		for (int j = 0; j < CorrectCombo.Count; j++)
		{
			if (CurrInput[j] != CorrectCombo[j])
			{
				Matching = false;
				break;
			}
		}
		if (Matching)
		{
			EndGate.MakeRiseM();
			// Writing 0 to AblingPref makes Start disable the puzzle on later loads;
			// EndGate.GatePref is also set to 0.
			PlayerPrefs.SetInt(AblingPref, 0);
			PlayerPrefs.SetInt(EndGate.GatePref, 0);
			Trackingtong.PlayOneShotOnSecondary(EurekaSound);
			CurrState = Staters.GateRising;
			return;
		}
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		// Starts the retry timer. For example, at time 40 with Values[4] of 1.5, ReResettingM
		// restores the switches once time passes 41.5.
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
		Trackingtong.PlayOneShotOnSecondary(WrongSound);
		CurrState = Staters.ReResetting;
	}

	private void FadingOutM()
	{
		if (GuiColor.a > 0f)
		{
			// Alpha drops by a fixed step each frame, so the fade length depends on frame rate; a
			// step of 0.05 takes 20 frames.
			GuiColor.a -= Values[7].ParamValue;
			return;
		}
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.AwaitingReInput;
	}

	private void FadeHoldingM()
	{
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			for (int i = 0; i < SwitchesArr.Count; i++)
			{
				// The switches were locked in SwitchesResettingM. Unlocking them here lets the
				// repeat attempt begin once the fade clears.
				SwitchesArr[i].PressableSwitch = true;
			}
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.FadingOut;
		}
	}

	private void FadingInM()
	{
		if (GuiColor.a < 1f)
		{
			GuiColor.a += Values[7].ParamValue;
			return;
		}
		// Once fully opaque, moves the player to PlayerEndPos while keeping its z, faces it right,
		// points the camera at it, then holds for Values[8] seconds.
		PlayerS.transform.position = new Vector3(PlayerEndPos.x, PlayerEndPos.y, PlayerS.transform.position.z);
		Explorer.left = false;
		Explorer.right = true;
		CameraMan.OtherToFollow = PlayerS;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;
		CurrState = Staters.FadeHolding;
	}

	private void MothyLeavingM()
	{
		// The companion moves along its negative right axis at Values[6] units per second until
		// its x reaches Values[5]. It then snaps to MothyEndPos and the fade begins.
		if (MothyObjt.transform.position.x <= Values[5].ParamValue)
		{
			MothyObjt.transform.position = MothyEndPos;
			CameraMan.OtherToFollow = PlayerS;
			CurrState = Staters.FadingIn;
		}
		else
		{
			MothyObjt.transform.Translate(-MothyObjt.transform.right * Values[6].ParamValue * Time.deltaTime);
		}
	}

	private void MothyLastTalkingM()
	{
		// DialogScript disabling itself is taken as the end of the dialog, here and in the other
		// talking handlers.
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MothMinator.Play(MothyLeftAnim);
			// Flips the sprite horizontally and plays MothyRightAnim before the walk starts.
			MothyObjt.GetComponent<tk2dSprite>().FlipX = true;
			MothyObjt.GetComponent<tk2dSpriteAnimator>().Play(MothyRightAnim);
			CurrState = Staters.MothyLeaving;
		}
	}

	private void SwitchesResettingM()
	{
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			for (int i = 0; i < SwitchesArr.Count; i++)
			{
				// Switches stay unpressable through the last talk and the walk-off, until
				// FadeHoldingM unlocks them.
				SwitchesArr[i].PressableSwitch = false;
				SwitchesArr[i].MakeRestoreM();
			}
			CameraMan.OtherToFollow = MothyObjt;
			Trackingtong.AuSourceStopper(PlayerS.GetComponent<AudioSource>());
			MakeTalkM(3, Staters.MothyLastTalk);
		}
	}

	private void AwaitingResetM()
	{
		// Waits out the Values[3] delay set after the pattern dialog, then starts a Values[4]
		// timer for SwitchesResettingM.
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.SwitchesResetting;
		}
	}

	private void AfterPatternTalkingM()
	{
		if (!Dialogger.enabled)
		{
			CameraMan.OtherToFollow = PlayerS;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			// Copies the first four presses as the combination. By now CurrInput holds one entry
			// per pressed switch.
			CorrectCombo[0] = CurrInput[0];
			CorrectCombo[1] = CurrInput[1];
			CorrectCombo[2] = CurrInput[2];
			CorrectCombo[3] = CurrInput[3];
			// Clearing here means later presses count toward the repeat attempt.
			CurrInput.Clear();
			Trackingtong.PlayOneShotOnSecondary(DrillSounds);
			CurrState = Staters.AwaitingReset;
		}
	}

	private void AwaitingPatternInputM()
	{
		bool AllPressed = true;
		for (int i = 0; i < SwitchesArr.Count; i++)
		{
			if (SwitchesArr[i].CurrState != TreeSwitchesEventSwitchScr.Staters.IdleUsed)
			{
				AllPressed = false;
				break;
			}
		}
		if (AllPressed)
		{
			// Stops the player facing left and moves the camera to the companion for dialog 2.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = MothyObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			MothyObjt.GetComponent<tk2dSpriteAnimator>().Play(MothyRightAnim);
			MakeTalkM(2, Staters.AfterPatternTalking);
		}
	}

	private void IntroTalkingM()
	{
		if (!Dialogger.enabled)
		{
			// Marks the intro as seen only once the dialog has closed.
			PlayerPrefs.SetInt(UsedOncePref, 1);
			CurrState = Staters.AwaitingPatternInput;
		}
	}

	/// <summary>
	/// Places the dialog object at the player, loads set DialogNumber and enables DialogScript. The
	/// ToState handler then waits for the script to disable itself.
	/// </summary>
	public void MakeTalkM(int DialogNumber, Staters ToState)
	{
		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[DialogNumber].Dialogs;
		Dialogger.enabled = true;
		CurrState = ToState;
	}
}
