/*
 * Runs a staged quiz show as a per-frame state machine. Update first sets the screen texture
 * state, then dispatches on CurrState; each handler polls one condition (the shared DialogScript
 * turning disabled, a timer in Values passing, or BaseRect sliding into place) and then sets the
 * next state. Play runs from stall activation through the host's entrance and intro dialog, then
 * lowers the screen and loops per question through dialog, wait, selection, blink, reveal and
 * answer dialog, then pays out coins, raises the screen, plays the end dialog, fades and loads
 * ToLoadScene. OnGUI draws the panels and the question, or only the fade filter while Fading. The
 * lists are read at fixed indices, so the inspector lists must be long enough.
 */
using System; // for Action delegate
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;

public class QuizzManagerScr : MonoBehaviour
{
	/// <summary>
	/// Each entry is written to PlayerPrefs as an int in FadingM, just before the next scene loads.
	/// </summary>
	public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<DialogBuilder> IntroDialog = new List<DialogBuilder>();
	public List<QuizzQuestionsBuilder> Questions = new List<QuizzQuestionsBuilder>();
	public List<DialogBuilder> EndDialog = new List<DialogBuilder>();
	public List<DialogBuilder> WonCoinsDialog = new List<DialogBuilder>();
	public List<DialogBuilder> NoCoinsDialog = new List<DialogBuilder>();
	/// <summary>
	/// Entries 0 to 2 are screen panels offset from BaseRect, and entry 2's texture is swapped by
	/// screen state. Entry 3 gives the cursor's size and texture, and entry 4 gives the countdown
	/// label's rect.
	/// </summary>
	public List<IconAndRectBuild> Recters = new List<IconAndRectBuild>();
	/// <summary>
	/// Index 0 is the off screen and index 1 the on screen. Indices 2 and 3 alternate while
	/// highlighting.
	/// </summary>
	public List<Texture2D> Screens = new List<Texture2D>();
	/// <summary>
	/// Tuning numbers read by position. Entries 0 and 1 are overwritten at runtime as a deadline
	/// and a secondary timer, and entry 9 as the next highlight flip time. By use, 2 is the lowered
	/// screen y, 3 the slide step per frame, 4 the wait before answering, 5 the answer time limit,
	/// 6 the blink interval, 7 the blink length, 8 the reveal pause, 10 the flip period, 11 the
	/// fade step, 12 goes to TimeMakerM, 13 the coin interval base and 14 the coin spawn height.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public string ToLoadScene;
	public QuizzStallScr PlayerStall;
	public GameObject PuzzleManStand;
	tk2dSprite PuzzleSpritter;
	tk2dSpriteAnimator PuzzleMinator;
	public GameObject Dusters;
	public GameObject DialogObjt;
	DialogScript Dialogger;
	public GameObject AnchorObjt;
	Character_Follow CameraMan;
	/// <summary>
	/// Index into Questions. Only PostDialoggingM advances it, and it never passes Questions.Count
	/// - 1.
	/// </summary>
	int QuestionCounter;
	/// <summary>
	/// Sum of CorrectAnswerCash over correctly answered questions.
	/// </summary>
	int NumberOfCoins;
	/// <summary>
	/// Coins still to spawn during FeedingCoins. It counts down from NumberOfCoins.
	/// </summary>
	int CoinsCounter;
	/// <summary>
	/// Origin that every screen panel is offset from. Its y slides down to Values[2] in
	/// DawningScreen and back up to -200 in UppingScreen.
	/// </summary>
	public Rect BaseRect;
	Matrix4x4 Matrixt;
	public GUIStyle QuestionsStyle;
	public GUIStyle AnswersStyle;
	public Color GuiColor;
	public Texture2D Filter;
	public Component CoinsFab;
	public ParticleSystem ConfettiParts;
	/// <summary>
	/// The declared order is not the play order: FeedingCoins and PosCoinsSuccessTalk run between
	/// QuestionPostDialogging and UppingScreen.
	/// </summary>
	public enum Staters
	{
		Inactive, AppearingMan, IntroDialog, DawningScreen, QuestionDialogging,
			AwatingQuestion, Questioning, QuestionPostDialogging, UppingScreen,
			EndingDialogging, Fading, Chasquing, FeedingCoins, PosCoinsSuccessTalk
	}
	public enum QuestionStates
	{
		Selecting, Blinking, Answering
	}
	public enum ScreenStates
	{
		Off, On, Highlight
	}

	public Staters CurrState;
	public QuestionStates QuestionState;
	/// <summary>
	/// Answer under the cursor. It is reset to AnswerA at the start of each question.
	/// </summary>
	public QuizzQuestionsBuilder.Answers CurrSelection;
	public ScreenStates ScreenStater;
	/// <summary>
	/// Flipped every blink interval. While it is true, the selected answer is not drawn, which
	/// makes it flash.
	/// </summary>
	bool Blinker;
	/// <summary>
	/// Result of the most recent answer. It drives the highlighted screen and whether that
	/// question's cash is added.
	/// </summary>
	bool Success;
	/// <summary>
	/// Set after a stick move and cleared only when both axes return within ±0.5, so one push moves
	/// the cursor only one step.
	/// </summary>
	bool LimitedStick;
	bool LimitedPress;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// The coin pool is created here so that FeedingCoinsM can spawn coins from it later.
	/// </summary>
	void Start()
	{
		GuiColor.a = 1;
		CurrState = Staters.Inactive;
		CurrSelection = QuizzQuestionsBuilder.Answers.AnswerA;
		PuzzleSpritter = PuzzleManStand.GetComponent<tk2dSprite>();
		PuzzleMinator = PuzzleManStand.GetComponent<tk2dSpriteAnimator>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		ObjectPool.CreatePool(CoinsFab);
		QuestionCounter = 0;
		NumberOfCoins = 0;
	}

	void Update()
	{
		UberM();
	}
	void OnGUI()
	{
		UberGUIM();
	}
	void UberGUIM()
	{
		GUI.color = GuiColor;

		// While fading, the adjusted matrix is replaced by identity, so the filter covers the real
		// screen size. Its alpha comes from GuiColor, which FadingM raises.
		if (CurrState != Staters.Fading)
		{
			Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
			GUI.matrix = Matrixt;

			GUI.depth = 11;
			ScreenDrawM();
			QuestionDrawerM();
		}
		else
		{
			GUI.matrix = Matrix4x4.identity;
			GUI.depth = 11;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}
	/// <summary>
	/// Draws the three screen panels at BaseRect plus each panel's offset, so moving BaseRect.y
	/// slides all of them together.
	/// </summary>
	void ScreenDrawM()
	{
		GUI.DrawTexture(RectMaker(Recters[0].Recter), Recters[0].Texturer);
		GUI.DrawTexture(RectMaker(Recters[1].Recter), Recters[1].Texturer);
		GUI.DrawTexture(RectMaker(Recters[2].Recter), Recters[2].Texturer);
	}
	/// <summary>
	/// Runs every frame before the state dispatch. The screen is off while the host appears or the
	/// screen is lowering, highlighted after a correct answer, off after a wrong one, and on
	/// otherwise.
	/// </summary>
	void ScreensStateSetterM()
	{
		if (CurrState == Staters.AppearingMan || CurrState == Staters.DawningScreen)
		{
			ScreenStater = ScreenStates.Off;
		}
		else if (CurrState == Staters.QuestionPostDialogging)
		{
			if (Success)
			{
				ScreenStater = ScreenStates.Highlight;
			}
			else
			{
				ScreenStater = ScreenStates.Off;
			}
		}
		else
		{
			ScreenStater = ScreenStates.On;
		}

		ScreenTextSetterM();
	}
	void ScreenTextSetterM()
	{
		switch (ScreenStater)
		{
			case ScreenStates.Off:
				Recters[2].Texturer = Screens[0];
				break;
			case ScreenStates.On:
				Recters[2].Texturer = Screens[1];
				break;
			case ScreenStates.Highlight:
				// Values[9] holds the next flip time. When the screen first enters Highlight it
				// shows Screens[0] or [1], so it switches to Screens[2] and then alternates with
				// [3]. For example, with Values[10] at 0.5 it flips twice a second.
				if (Time.time > Values[9].ParamValue)
				{
					if (Recters[2].Texturer != Screens[2] && Recters[2].Texturer != Screens[3])
					{
						Recters[2].Texturer = Screens[2];
					}
					else if (Recters[2].Texturer == Screens[2])
					{
						Recters[2].Texturer = Screens[3];
					}
					else if (Recters[2].Texturer == Screens[3])
					{
						Recters[2].Texturer = Screens[2];
					}

					Values[9].ParamValue = Time.time + Values[10].ParamValue;
				}
				break;
		}
	}

	/// <summary>
	/// The question lines show only while Questioning. The answers stay visible during the answer
	/// dialog. The countdown is the deadline minus now, rounded: a deadline of 27.6 at time 20
	/// shows 8.
	/// </summary>
	void QuestionDrawerM()
	{
		if (CurrState == Staters.Questioning)
		{
			GUI.Label(Questions[QuestionCounter].Line1Rect, Questions[QuestionCounter].QuestionLine1, QuestionsStyle);
			GUI.Label(Questions[QuestionCounter].Line2Rect, Questions[QuestionCounter].QuestionLine2, QuestionsStyle);
			DrawAnswerM(Questions[QuestionCounter].AnswerA, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerC, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerB, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerD, CurrSelection);

			if (QuestionState == QuestionStates.Selecting)
			{
				GUI.Label(Recters[4].Recter, Mathf.RoundToInt(Values[0].ParamValue - Time.time).ToString(), AnswersStyle);
			}
		}
		else if (CurrState == Staters.QuestionPostDialogging)
		{
			DrawAnswerM(Questions[QuestionCounter].AnswerA, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerC, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerB, CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerD, CurrSelection);

			if (QuestionState == QuestionStates.Selecting)
			{
				GUI.Label(Recters[4].Recter, Mathf.RoundToInt(Values[0].ParamValue - Time.time).ToString(), AnswersStyle);
			}
		}
	}
	/// <summary>
	/// Selecting draws every answer plus the cursor on the chosen one. Blinking hides the chosen
	/// one while Blinker is true. Answering colours each answer green if it is in CorrectAnswers
	/// and red otherwise, so an empty CorrectAnswers makes all four red. GUI.color is reset to
	/// white afterwards.
	/// </summary>
	void DrawAnswerM(QuizzAnswersBuilder Answer, QuizzQuestionsBuilder.Answers CurrSelect)
	{
		switch (QuestionState)
		{
			case QuestionStates.Selecting:
				GUI.color = Color.white;
				GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				if (Answer.Answer == CurrSelect)
				{
					GUI.DrawTexture(new Rect(Answer.Pos4Cursor.x, Answer.Pos4Cursor.y, Recters[3].Recter.width, Recters[3].Recter.height), Recters[3].Texturer);
				}
				break;
			case QuestionStates.Blinking:
				if (Blinker == false)
				{
					GUI.color = Color.white;
					GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				}
				else
				{
					if (Answer.Answer != CurrSelect)
					{
						GUI.color = Color.white;
						GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
					}
				}
				break;
			case QuestionStates.Answering:
				if (Questions[QuestionCounter].CorrectAnswers.Length != 0)
				{
					bool IsAmongCorrects = false;
					for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; i++)
					{
						if (Answer.Answer == Questions[QuestionCounter].CorrectAnswers[i])
						{
							IsAmongCorrects = true;
							break;
						}
					}
					if (IsAmongCorrects)
					{
						GUI.color = Color.green;
						GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
					}
					else
					{
						GUI.color = Color.red;
						GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
					}
				}
				else
				{
					GUI.color = Color.red;
					GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				}
				GUI.color = Color.white;
				break;
		}
	}

	/// <summary>
	/// Adds every component, including width and height. For example, a BaseRect of
	/// (100,-200,300,200) plus (10,20,0,0) gives (110,-180,300,200).
	/// </summary>
	Rect RectMaker(Rect ModRect)
	{
		Rect WidthEnLargedRect = new Rect(BaseRect.x + ModRect.x, BaseRect.y + ModRect.y, BaseRect.width + ModRect.width,
											  BaseRect.height + ModRect.height);
		return WidthEnLargedRect;
	}
	void UberM()
	{
		ScreensStateSetterM();
		switch (CurrState)
		{
			case Staters.Inactive:
				InactiveM();
				break;
			case Staters.AppearingMan:
				AppearingM();
				break;
			case Staters.IntroDialog:
				IntroDialogM();
				break;
			case Staters.DawningScreen:
				DawnningM();
				break;
			case Staters.QuestionDialogging:
				QuestionTalkM();
				break;
			case Staters.AwatingQuestion:
				AwaitingQuestionM();
				break;
			case Staters.Questioning:
				QuestioningM();
				break;
			case Staters.QuestionPostDialogging:
				PostDialoggingM();
				break;
			case Staters.FeedingCoins:
				FeedingCoinsM();
				break;
			case Staters.PosCoinsSuccessTalk:
				CoinsTalkingM();
				break;
			case Staters.UppingScreen:
				UppingM();
				break;
			case Staters.EndingDialogging:
				EndDialoggingM();
				break;
			case Staters.Chasquing:
				ChasquingM();
				break;
			case Staters.Fading:
				FadingM();
				break;
		}
	}
	/// <summary>
	/// Alpha grows by Values[11] per frame, not per second. A step of 0.02 from 0 takes 50 frames.
	/// Once alpha reaches 1, the prefs are written, the player is reparented under this object, the
	/// temp prefs are saved, the flag is set and the scene loads.
	/// </summary>
	void FadingM()
	{
		Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
		if (GuiColor.a < 1)
		{
			GuiColor.a += Values[11].ParamValue;
		}
		else
		{
			if (PrefOnDone.Count > 0)
			{
				for (int i = 0; i < PrefOnDone.Count; i++)
				{
					PlayerPrefs.SetInt(PrefOnDone[i].PrefName, PrefOnDone[i].PrefValue);
				}
			}
			PlayerStall.PlayerS.transform.parent = gameObject.transform;
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetInt("TakenByGhost", 1);
			Application.LoadLevel(ToLoadScene);
		}
	}
	/// <summary>
	/// Waits for the deadline that EndDialoggingM set through TimeMakerM, then starts the fade.
	/// </summary>
	void ChasquingM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			CurrState = Staters.Fading;
		}
	}
	/// <summary>
	/// Runs once the end dialog has closed. It returns the player to Interacting, sets the closing
	/// timer, disables the host's own script so the closing animation Anims[1] is not overridden,
	/// and plays its sound.
	/// </summary>
	void EndDialoggingM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.TimeMakerM(ref Values[1].ParamValue, ref Values[0].ParamValue, Values[12].ParamValue);
			PuzzleManStand.GetComponent<StagePuzzleManScr>().enabled = false;
			PuzzleMinator.Play(Anims[1].Text);
			if (Sounds.Count > 0)
			{
				Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
			}
			CurrState = Staters.Chasquing;
		}
	}
	/// <summary>
	/// Raises the screen by Values[3] per frame until y reaches -200. It then calls GrabMeM on
	/// every object carrying CoinMoneyChestScript, restores normal music, hides the GUI with alpha
	/// 0 and starts the end dialog.
	/// </summary>
	void UppingM()
	{
		if (BaseRect.y > -200)
		{
			BaseRect.y -= Values[3].ParamValue;
		}
		else
		{
			List<GameObject> TempObtList = Trackingtong.AllObtsListTurnerM();
			if (TempObtList.Count > 0)
			{
				for (int i = 0; i < TempObtList.Count; i++)
				{
					if (TempObtList[i].GetComponent<CoinMoneyChestScript>())
					{
						TempObtList[i].GetComponent<CoinMoneyChestScript>().GrabMeM();
					}
				}
			}
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);//GOOT
			Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);//GOOT GOOT
			Trackingtong.AuSourceStopper(PlayerStall.PlayerS.GetComponent<AudioSource>());
			GuiColor.a = 0;
			Dialogger.Dialogs = EndDialog;
			Dialogger.enabled = true;
			CurrState = Staters.EndingDialogging;
		}
	}
	/// <summary>
	/// After the coin dialog closes, plays a fanfare and starts raising the screen.
	/// </summary>
	void CoinsTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);//TADA!
			CurrState = Staters.UppingScreen;
		}
	}
	/// <summary>
	/// Spawns one coin above the player each time the deadline passes, then sets the next deadline
	/// Values[13]*1.25 later. With 3 coins and Values[13] at 0.4, coins come every 0.5 s. The first
	/// one waits on whatever deadline was left in Values[0]. When no coins remain, the won or
	/// no-coins dialog starts.
	/// </summary>
	void FeedingCoinsM()
	{
		float TimeNow = Time.time;
		if (TimeNow > Values[0].ParamValue)
		{
			if (CoinsCounter > 0)
			{
				CoinsCounter--;
				Vector3 PlayerPos = Trackingtong.PlayerFindingMethod3().transform.position;
				ObjectPool.Spawn(CoinsFab, new Vector3(PlayerPos.x, PlayerPos.y + Values[14].ParamValue, PlayerPos.z));
				Values[1].ParamValue = TimeNow;
				Values[0].ParamValue = Values[1].ParamValue + (Values[13].ParamValue * 1.25f);
			}
			else
			{
				if (NumberOfCoins > 0)
				{
					Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);//GOOT
					Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);//GOOT GOOT
					Dialogger.Dialogs = WonCoinsDialog;
				}
				else
				{
					Dialogger.Dialogs = NoCoinsDialog;
				}
				Dialogger.enabled = true;
				CurrState = Staters.PosCoinsSuccessTalk;
			}
		}
	}
	/// <summary>
	/// Waits for the answer dialog to close and adds the question's cash if it was answered
	/// correctly. It then either moves to the next question's intro dialog or, after the last one,
	/// starts the looping confetti and the coin payout.
	/// </summary>
	void PostDialoggingM()
	{

		if (Dialogger.enabled == false)
		{
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			if (Success)
			{
				NumberOfCoins += Questions[QuestionCounter].CorrectAnswerCash;
			}

			if (QuestionCounter < Questions.Count - 1)
			{
				QuestionCounter++;
				Dialogger.Dialogs = Questions[QuestionCounter].IntroDialog;
				Dialogger.enabled = true;
				CurrState = Staters.QuestionDialogging;
			}
			else
			{
				CoinsCounter = NumberOfCoins;
				ConfettiParts.loop = true;
				ConfettiParts.Play();
				if (NumberOfCoins <= 0)
				{
					Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);//SAD!
				}
				CurrState = Staters.FeedingCoins;
			}
		}
	}
	/// <summary>
	/// Selecting maps input on a 2x2 grid with A and B on top and C and D below. Vertical input
	/// swaps rows and horizontal input swaps columns, so from A, up or down goes to C and left or
	/// right goes to B.
	/// </summary>
	void QuestioningM()
	{
		float TimeNow = Time.time;
		switch (QuestionState)
		{
			case QuestionStates.Selecting:
				switch (CurrSelection)
				{
					case QuizzQuestionsBuilder.Answers.AnswerA:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerC, QuizzQuestionsBuilder.Answers.AnswerC,
										 QuizzQuestionsBuilder.Answers.AnswerB, QuizzQuestionsBuilder.Answers.AnswerB);
						break;
					case QuizzQuestionsBuilder.Answers.AnswerB:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerD, QuizzQuestionsBuilder.Answers.AnswerD,
										 QuizzQuestionsBuilder.Answers.AnswerA, QuizzQuestionsBuilder.Answers.AnswerA);
						break;
					case QuizzQuestionsBuilder.Answers.AnswerC:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerA, QuizzQuestionsBuilder.Answers.AnswerA,
										 QuizzQuestionsBuilder.Answers.AnswerD, QuizzQuestionsBuilder.Answers.AnswerD);
						break;
					case QuizzQuestionsBuilder.Answers.AnswerD:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerB, QuizzQuestionsBuilder.Answers.AnswerB,
										 QuizzQuestionsBuilder.Answers.AnswerC, QuizzQuestionsBuilder.Answers.AnswerC);
						break;
				}
				SelectM();
				break;
			case QuestionStates.Blinking:
				// Values[0] is the blink end set by SelectPressM. At that point Values[1] is
				// reused as the reveal pause. Because the new value is in the future, the toggle
				// below does not fire on this frame, and the state leaves Blinking.
				if (TimeNow > Values[0].ParamValue)
				{
					Values[1].ParamValue = TimeNow + Values[8].ParamValue;
					bool IsCorrect = false;
					for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; i++)
					{
						if (CurrSelection == Questions[QuestionCounter].CorrectAnswers[i])
						{
							IsCorrect = true;
							break;
						}
					}
					if (IsCorrect)
					{
						Trackingtong.PlayOneShotOnSecondary(Sounds[10].Clip);//POSITIVE
					}
					else
					{
						Trackingtong.PlayOneShotOnSecondary(Sounds[11].Clip);//NEGATIVE
					}
					QuestionState = QuestionStates.Answering;
				}
				// Toggles the blink and ticks every Values[6] seconds until the blink ends.
				if (TimeNow > Values[1].ParamValue)
				{
					Blinker = !Blinker;
					Trackingtong.PlayOneShotOnSecondary(Sounds[7].Clip);//TICK
					Values[1].ParamValue = TimeNow + Values[6].ParamValue;
				}
				break;
			case QuestionStates.Answering:
				// After the reveal pause, this branch judges the selection against CorrectAnswers,
				// sets Success, and opens the dialog that belongs to the chosen letter. Only the
				// dialog's end moves play on.
				if (TimeNow > Values[1].ParamValue)
				{
					//emiting corrent answer
					if (Questions[QuestionCounter].CorrectAnswers.Length != 0)
					{
						bool IsAmongCorrects = false;
						for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; i++)
						{
							if (CurrSelection == Questions[QuestionCounter].CorrectAnswers[i])
							{
								IsAmongCorrects = true;
								break;
							}
						}
						if (IsAmongCorrects)
						{
							ConfettiParts.Play();
							Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);//GOOT
							Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);//GOOT GOOT
							Success = true;
						}
						else
						{
							Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);//SAD!
							Success = false;
						}
					}
					else
					{
						Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);//SAD!
						Success = false;
					}
					switch (CurrSelection)
					{
						case QuizzQuestionsBuilder.Answers.AnswerA:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogA;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerB:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogB;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerC:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogC;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerD:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogD;
							break;
					}
					Dialogger.enabled = true;
					CurrState = Staters.QuestionPostDialogging;
				}
				break;
		}


	}
	/// <summary>
	/// Both handled input types accept the same two buttons. Any other input type can only time
	/// out. Once the answer deadline in Values[0] passes, the current selection is submitted as if
	/// pressed.
	/// </summary>
	void SelectM()
	{
		switch (PlayerStall.Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
				{
					SelectPressM();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
				{
					SelectPressM();
				}
				break;
		}
		if (Time.time > Values[0].ParamValue)
		{
			SelectPressM();
		}
	}
	/// <summary>
	/// Values[0] now becomes the blink end, Values[7] ahead. Values[1] becomes the first blink
	/// toggle, Values[6] ahead.
	/// </summary>
	void SelectPressM()
	{
		float TimeNow = Time.time;
		Values[0].ParamValue = TimeNow + Values[7].ParamValue;
		Values[1].ParamValue = TimeNow + Values[6].ParamValue;
		Trackingtong.PlayOneShotOnSecondary(Sounds[6].Clip);//SELECT
		QuestionState = QuestionStates.Blinking;
	}
	/// <summary>
	/// The direction is read twice, once per axis. Beyond the ±0.5 dead zone, vertical input is
	/// checked before horizontal, so a diagonal such as (0.8, 0.8) counts as Up.
	/// </summary>
	void SelectSwitchingM(QuizzQuestionsBuilder.Answers Up, QuizzQuestionsBuilder.Answers Down, QuizzQuestionsBuilder.Answers Left, QuizzQuestionsBuilder.Answers Right)
	{
		float xer = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x;
		float yer = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;

		switch (PlayerStall.Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (xer >= -.5f && xer <= .5f && yer >= -.5f && yer <= .5f)
				{
					if (LimitedStick)
					{
						LimitedStick = false;
					}
				}
				else
				{
					if (yer > .5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Up;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (yer < -.5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Down;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (xer < -.5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Left;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (xer > .5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Right;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (xer >= -.5f && xer <= .5f && yer >= -.5f && yer <= .5f)
				{
					if (LimitedStick)
					{
						LimitedStick = false;
					}
				}
				else
				{
					if (yer > .5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Up;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (yer < -.5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Down;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (xer < -.5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Left;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
					else if (xer > .5f)
					{
						if (LimitedStick == false)
						{
							CurrSelection = Right;
							Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);//SWITCH
							LimitedStick = true;
						}
					}
				}
				break;
		}

	}
	/// <summary>
	/// Waits out the pre-question pause, then starts the answer deadline Values[5] ahead. With
	/// Values[5] at 10 at time 20, the deadline is 30 and the countdown starts at 10.
	/// </summary>
	void AwaitingQuestionM()
	{
		float TimeNow = Time.time;
		if (TimeNow > Values[0].ParamValue)
		{
			Values[1].ParamValue = TimeNow;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
			QuestionState = QuestionStates.Selecting;
			CurrState = Staters.Questioning;
		}
	}
	/// <summary>
	/// Once the question's intro dialog closes, this resets the cursor and stick latch and starts
	/// the pause of Values[4] seconds before answering.
	/// </summary>
	void QuestionTalkM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrSelection = QuizzQuestionsBuilder.Answers.AnswerA;
			LimitedStick = false;
			LimitedPress = false;
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.AwatingQuestion;
		}
	}
	void DawnningM()
	{
		// The step is per frame, so y can overshoot by up to one step. From -200 with a target of
		// 50 and a step of 30, eight steps reach 40, and the ninth ends at 70.
		if (BaseRect.y < Values[2].ParamValue)
		{
			BaseRect.y += Values[3].ParamValue;
		}
		else
		{
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
			Trackingtong.AuSourceStopper(PlayerStall.PlayerS.GetComponent<AudioSource>());
			Dialogger.Dialogs = Questions[QuestionCounter].IntroDialog;
			Dialogger.enabled = true;
			CurrState = Staters.QuestionDialogging;
		}
	}
	/// <summary>
	/// After the intro dialog closes, plays the jingles and starts lowering the screen.
	/// </summary>
	void IntroDialogM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);//GOOT
			Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);//GOOT GOOT
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);//TADA!
			CurrState = Staters.DawningScreen;
		}
	}
	/// <summary>
	/// The callback is assigned every frame with '=', not added, so it is never registered twice.
	/// </summary>
	void AppearingM()
	{
		PuzzleMinator.AnimationCompleted = AppearingDelgator;
	}
	/// <summary>
	/// Fires on any completed clip, but acts only while AppearingMan. It sets the host to Talking,
	/// plays Anims[0], moves the dialog to the player and starts the intro dialog.
	/// </summary>
	void AppearingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if (CurrState == Staters.AppearingMan)
		{
			PuzzleManStand.GetComponent<StagePuzzleManScr>().CurrentState = StagePuzzleManScr.ImpromptuStates.Talking;
			PuzzleMinator.Play(Anims[0].Text);
			DialogObjt.transform.position = PlayerStall.PlayerS.transform.position;
			Dialogger.Dialogs = IntroDialog;
			Dialogger.enabled = true;
			CurrState = Staters.IntroDialog;
		}
	}
	/// <summary>
	/// Polls the stall each frame. Once the stall is active, the camera follows an anchor placed
	/// halfway between the host and the stall, and the host and dust effects are shown.
	/// </summary>
	void InactiveM()
	{
		if (PlayerStall.CurrState != QuizzStallScr.Staters.Inactive)
		{
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			AnchorObjt.transform.position = Vector3.Lerp(PuzzleManStand.transform.position, PlayerStall.transform.position, .5f);
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Dusters.SetActive(true);
			PuzzleManStand.SetActive(true);
			if (Sounds.Count > 0)
			{
				Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			}
			PlayerStall.PlayerS.GetComponent<HudAlphaManager>().MakeDispM();
			CurrState = Staters.AppearingMan;
		}
	}
}
