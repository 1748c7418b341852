/*
 * Runs an NPC race as a state machine that UberM steps once per frame. The player talks to the
 * racer, a countdown starts, and the racer follows curved legs between waypoints while the
 * player's x is checked against the finish. Afterwards the screen fades to a filter texture, the
 * actors are repositioned and post-race dialog plays. A win is stored in PlayerPrefs, and later
 * idle talks can reload a scene. Timing shares the Values list as slots: [0] phase end time, [1]
 * phase start or next tick, [2] current time, [3]–[9] leg durations, [10] fade speed, [11]–[12]
 * player offset, [13] hold time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraveyardRaceManagerScr : MonoBehaviour {

	public PrefsBuilderScript RacedOncePref, RaceWonPref;
	/// <summary>
	/// Index 0 is the first talk and 1 a repeat talk before racing. Index 2 follows a loss and 3 a
	/// win. Index 4 is the first idle talk without a stored win, 5 an idle talk with the win
	/// stored, and 6 a later idle talk that leads to the reset.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Index 0 is the racer's start and 1 the finish, also used as the win line. Indexes 2–7 are
	/// the waypoints between them, and the last entry is where the racer stands after the race.
	/// </summary>
	public List<OffsetVectorOnSpriteBuilder> Positions = new List<OffsetVectorOnSpriteBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Clips 0 and 1 are countdown ticks, 2 plays at the start, 3 on a win and 4 on a loss.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	public GameObject PlayerS;
	Explore_Movement Explorer;
	public GameObject RacerBlowie, TalkIcon, TransTalkObjt;
	bool PlayerHere;

	public GameObject DiagAnchorObjt, DialogObjt;
	DialogScript Dialogger;
	bool TalkedOnce;
	int PooserCounter;

	bool WonRace;

	/// <summary>
	/// One curve pair per leg, 0 to 6. OffsetsX and OffsetsY scale each leg's curve.
	/// </summary>
	public AnimationCurve[] CurversX, CurversY;

	public List<float> OffsetsX, OffsetsY;

	float OffsetHolderX, OffsetHolderY;

	public RaceSlidersDrawerScr SlidersScr;
	public GameObject GoalObjt;

	// Fade in and fade out stuff
	public Texture Filter;
	public Color GuiColort;

	// Switching song things
	public AudioClip RaceSong;
	AudioClip NormalSong, BattleSong, BeatSong;
	MusicBoxScript.SceneTypes SceneHolder;

	public Component RewardFab;

	public MusicBoxScript.SceneTypes RaceSceneType;

	MusicBoxScript.SceneTypes SceneTypeHolder;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public enum Staters
	{
		AwaitingPlayerTalk,
		StartTalking,
		Running,
		AfterRaceWaiting,
		AfterRaceTalking,
		DoneIdle,
		DoneTalking,
		CountingDown,
		AwaitingToStopPlayer,
		FadingIn,
		FadeHolding,
		FadingOut,
		ResetTalking,
		ResetFade
	}

	/// <summary>
	/// Start chooses between AwaitingPlayerTalk and DoneIdle based on the stored win.
	/// </summary>
	public Staters CurrState;

	public string SceneToLoadOnReset;

	bool OnceDefeatedTalk;

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// Start clears PlayerHere, so this sets it again for a player who stays inside.
			if (!PlayerHere)
			{
				PlayerHere = true;
			}
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}


	// Use this for initialization
	void Start () {
		
		PlayerHere = false;
		TalkedOnce = false;
		// The reward is later spawned from this pool on a win.
		ObjectPool.CreatePool(RewardFab);


		Dialogger = DialogObjt.GetComponent<DialogScript> ();


		// A stored win skips the race flow and parks the racer at the finish.
		if (PlayerPrefs.GetInt (RaceWonPref.PrefName) == RaceWonPref.PrefValue)
		{
			RacerBlowie.transform.position = Positions [1].OffsetForSprite;
			CurrState = Staters.DoneIdle;
		}
		else
		{
			RacerBlowie.transform.position = Positions [0].OffsetForSprite;
			CurrState = Staters.AwaitingPlayerTalk;
		}
	}

	void Update()
	{
		UberM ();
	}

	void OnGUI()
	{
		if (CurrState == Staters.FadingIn || CurrState == Staters.FadeHolding
			|| CurrState == Staters.FadingOut || CurrState == Staters.ResetFade) {
			GUI.color = GuiColort;
			// GuiColort.a is moved by the fade states, so the full-screen texture's opacity
			// follows the fade.
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
		}
	}

	void UberM()
	{
		// No state runs until both the player object and its Explore_Movement are found. Each
		// frame does one step of that lookup.
		if (Explorer == null) {
			if (PlayerS == null) {
				PlayerS = Trackingtong.PlayerFindingMethod3 ();
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
		}
		else
		{
			switch (CurrState)
			{
			case Staters.AwaitingPlayerTalk:
				AwaitingFirstTalkM ();
				break;

			case Staters.StartTalking:
				FirstTalkingM ();
				break;

			case Staters.CountingDown:
				CountingDownM ();
				break;

			case Staters.Running:
				RunningM ();
				break;

			case Staters.AwaitingToStopPlayer:
				StoppingPlayerM ();
				break;

			case Staters.FadingIn:
				FadingInM ();
				break;

			case Staters.FadeHolding:
				FadeHoldingM ();
				break;

			case Staters.FadingOut:
				FadingOutM ();
				break;

			case Staters.AfterRaceWaiting:
				AfterRaceWaitingM ();
				break;

			case Staters.AfterRaceTalking:
				AfterRaceTalkingM ();
				break;

			case Staters.DoneIdle:
				DoneWaitingM ();
				break;

			case Staters.DoneTalking:
				DoneTalkingM ();
				break;

			case Staters.ResetTalking:
				ResetTalkingM ();
				break;

			case Staters.ResetFade:
				ResetFadingM ();
				break;
			}
		}
	}

	void ResetFadingM()
	{
		if (GuiColort.a < 1) {
			GuiColort.a += Values [10].ParamValue * Time.deltaTime;
		} else {

			PlayerPrefs.SetString ("PastScene", SceneToLoadOnReset);
			// The component disables itself only when CheckIfCanLoadM returns false.
			if (!Trackingtong.CheckIfCanLoadM (SceneToLoadOnReset, LaggedSceneLoaderScr.FiltertModes.Black)) {
				this.enabled = false;
			}
		}
	}



	void ResetTalkingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, false);

		// A dialog counts as finished once the DialogScript has disabled itself. All the *Talking
		// states poll it this way.
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.ResetFade;
		}
	}

	void DoneTalkingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, false);

		if (!Dialogger.enabled) {
			Trackingtong.MakeFollowPlayer ();

			CurrState = Staters.DoneIdle;
		}
	}

	void DoneWaitingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, PlayerHere);
		Trackingtong.ActionIconEnabler (TransTalkObjt, !PlayerHere);

		if (PlayerHere) {
			if (Trackingtong.CheckIfCanInteract (Explorer)) {

				// After the win is stored, idle talks use dialog 5. Otherwise the first idle talk
				// uses 4, and later ones use 6, which leads to the reset.
				if (PlayerPrefs.GetInt (RaceWonPref.PrefName) == RaceWonPref.PrefValue) {

					DiagAnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
					Trackingtong.MakeFollowOther (DiagAnchorObjt);

					FixSpritesForTalkM (5, Staters.DoneTalking);
				} else {

					if (!OnceDefeatedTalk) {
						
						DiagAnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
						Trackingtong.MakeFollowOther (DiagAnchorObjt);
						
						OnceDefeatedTalk = true;
						FixSpritesForTalkM (4, Staters.DoneTalking);
					} 

					else {

						DiagAnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
						Trackingtong.MakeFollowOther (DiagAnchorObjt);

						FixSpritesForTalkM (6, Staters.ResetTalking);
					}
				}
			}
		}
	}

	void AfterRaceTalkingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, false);

		if (!Dialogger.enabled) {
			
			Trackingtong.MakeFollowPlayer ();

			// Clearing this makes the next idle talk after a loss use dialog 4 again before dialog
			// 6.
			OnceDefeatedTalk = false;

			CurrState = Staters.DoneIdle;
		}
	}

	void AfterRaceWaitingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, PlayerHere);
		Trackingtong.ActionIconEnabler (TransTalkObjt, !PlayerHere);

		if (PlayerHere) {
			if (Trackingtong.CheckIfCanInteract (Explorer)) {

				if (!WonRace) {
					FixSpritesForTalkM (2, Staters.AfterRaceTalking);
				} else {
					FixSpritesForTalkM (3, Staters.AfterRaceTalking);
				}
			}
		}
	}

	void StoppingPlayerM ()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting) 
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}

		// The player is held in Interacting and the fade only starts once they are on the ground.
		if (Explorer.GroundBelow) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.FadingIn;
		}
	}

	void FadingOutM()
	{
		if (GuiColort.a > 0) {
			GuiColort.a -= Values [10].ParamValue * Time.deltaTime;
		} else {
			// This runs once the filter is fully transparent again. A win spawns the reward and
			// stores the win pref before the win dialog.
			if (!WonRace) {

				FixSpritesForTalkM (2, Staters.AfterRaceTalking);
			} 
			else {

				ObjectPool.Spawn (RewardFab, PlayerS.transform.position);

				PlayerPrefs.SetInt (RaceWonPref.PrefName, RaceWonPref.PrefValue);

				FixSpritesForTalkM (3, Staters.AfterRaceTalking);
			}
		}
	}

	void FadeHoldingM()
	{
		// FadingInM set Values[0] to the time when the fully opaque hold ends.
		if (Time.time > Values [0].ParamValue) {
			CurrState = Staters.FadingOut;
		}
	}

	void FadingInM()
	{
		if (GuiColort.a < 1) {
			// The fade rate is alpha per second. For example, Values[10] = 2 takes about 0.5 s
			// from 0 to 1.
			GuiColort.a += Values [10].ParamValue * Time.deltaTime;
		} else {
			
			// While the screen is covered, the race UI is hidden and both actors are moved into
			// place for the dialog.
			SlidersScr.enabled = false;

			GoalObjt.SetActive (false);

			RacerBlowie.transform.position = Positions [Positions.Count - 1].OffsetForSprite;

			PlayerS.transform.position =new Vector3 (RacerBlowie.transform.position.x+Values[11].ParamValue,
													RacerBlowie.transform.position.y+Values[12].ParamValue,
													PlayerS.transform.position.z);

			DiagAnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
			Trackingtong.MakeFollowOther (DiagAnchorObjt);

			Explorer.right = true;
			Explorer.left = false;

			Values [0].ParamValue =Time.time+Values[13].ParamValue;

			CurrState = Staters.FadeHolding;
		}
	}

	void PlayerWinDetectingM()
	{
		// Reaching or passing the finish x from the right counts as a win. The WonRace check keeps
		// EndTheRaceM to a single call from here.
		if (PlayerS.transform.position.x <= Positions [1].OffsetForSprite.x) {
			if (!WonRace) {
				WonRace = true;

				EndTheRaceM ();
			}
		}
	}

	void EndTheRaceM()
	{
		if (WonRace) {
			Trackingtong.PlayOneShotOnSecondary (AuClips [3].Clip);
		} else {
			Trackingtong.PlayOneShotOnSecondary (AuClips [4].Clip);
			
		}

		Trackingtong.MakeLetters (PlayerS, NumberersSpawnerScr.AdditActs.Finish);
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;

		// These are the songs CountingDownM saved before it switched to RaceSong.
		Trackingtong.MakeTotalMusicBoxPlay (NormalSong, BattleSong, BeatSong,
			true, true, true);

		CurrState = Staters.AwaitingToStopPlayer;
	}

	void RunningM()
	{
		// This moves the slider display out of Booting on the first running frame.
		if (SlidersScr.CurrState == RaceSlidersDrawerScr.Staters.Booting) {
			SlidersScr.CurrState = RaceSlidersDrawerScr.Staters.FadingIn;
		}

		PlayerWinDetectingM ();

		// A leg runs from Values[1] to Values[0], and leg n lasts Values[n+3]. For example, if leg
		// 0 starts at t=10 with Values[3]=4, it ends at 14. The first frame after that moves to
		// leg 1, starting now and lasting Values[4].
		Values [2].ParamValue = Time.time;

		if (Values [2].ParamValue > Values [0].ParamValue) {
			// Once the last leg's time (leg 6, Values[9]) has run out the race ends as a loss, unless
			// the player already won this frame.
			if (PooserCounter >= 6)
			{
				EndTheRaceM ();
			} else {
				PooserCounter++;

				Values [1].ParamValue = Values [2].ParamValue;

				Values [0].ParamValue = Values [1].ParamValue + Values [PooserCounter + 3].ParamValue;
			}
		}

		// The racer's path visits waypoints 0, 2, 3, 4, 5, 6, 7 and then 1, the finish.
		switch (PooserCounter) {
		case 0: 
			RacerMovingM (Positions [0].OffsetForSprite, Positions [2].OffsetForSprite, 0);
			break;

		case 1:
			RacerMovingM (Positions [2].OffsetForSprite, Positions [3].OffsetForSprite, 1);
			break;

		case 2:
			RacerMovingM (Positions [3].OffsetForSprite, Positions [4].OffsetForSprite, 2);
			break;


		case 3:
			RacerMovingM (Positions [4].OffsetForSprite, Positions [5].OffsetForSprite, 3);
			break;

		case 4:
			RacerMovingM (Positions [5].OffsetForSprite, Positions [6].OffsetForSprite, 4);
			break;


		case 5:
			RacerMovingM (Positions [6].OffsetForSprite, Positions [7].OffsetForSprite, 5);
			break;


		case 6:
			RacerMovingM (Positions [7].OffsetForSprite, Positions [1].OffsetForSprite, 6);
			break;
		}
	}
		

	void RacerMovingM(Vector3 StartPos, Vector3 EndPos, int CurvesNumber)
	{
		// InverseLerp clamps the leg progress to 0 to 1. For example, start 10, end 14 and now 12
		// give 0.5.
		float Timeofa = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Values [2].ParamValue);

		Vector3 BlowieNewPos = Vector3.zero;

		// The curve's sideways offset is added to the straight line between the two waypoints. For
		// example, a curve value of 0.3 with an offset of 2 adds 0.6.
		float TotalXR = CurversX [CurvesNumber].Evaluate (Timeofa);

		TotalXR *= OffsetsX [CurvesNumber];

		TotalXR += Mathf.Lerp (StartPos.x, EndPos.x, Timeofa);

		float TotalYR = CurversY [CurvesNumber].Evaluate (Timeofa);

		TotalYR *= OffsetsY [CurvesNumber];

		TotalYR += Mathf.Lerp (StartPos.y, EndPos.y, Timeofa);

		// The racer keeps the start waypoint's z.
		BlowieNewPos = new Vector3 (TotalXR, TotalYR, StartPos.z);

		RacerBlowie.transform.position = BlowieNewPos;
	}

	void CountingDownM()
	{
		// FirstTalkingM set the end time 4 s ahead and the first tick 1 s ahead. Each tick shows
		// the rounded seconds left and schedules the next tick. For example, a talk ending at 100
		// gives ticks near 101 (3 left, clip 0), 102 (2, clip 0) and 103 (1, clip 1), and the
		// start at 104.
		if (Time.time >= Values [0].ParamValue) {

			Trackingtong.MakeFollowPlayer ();
			GoalObjt.SetActive (true);

			Explorer.Over_State = Explore_Movement.Player_States.Exploring;


			PooserCounter = 0;

			RacerBlowie.GetComponent<tk2dSprite> ().FlipX = true;

			SlidersScr.PlayerS = PlayerS;
			SlidersScr.OtherRacer = RacerBlowie;
			SlidersScr.enabled = true;

			// This sets the timeline for leg 0, which RunningM then advances.
			Values [1].ParamValue = Time.time;

			Values [0].ParamValue = Values [1].ParamValue + Values [PooserCounter + 3].ParamValue;



			Trackingtong.PlayOneShotOnSecondary (AuClips [2].Clip);

			// The current songs are saved so that EndTheRaceM can restore them.
			MusicBoxScript MossProt = Trackingtong.MusicBoxFinder ();

			NormalSong = MossProt.gameObject.GetComponent<AudioSource> ().clip;
			BattleSong = MossProt.BattleSoul.clip;
			BeatSong = MossProt.BeatSoul.clip;

			Trackingtong.MakeTotalMusicBoxPlay (RaceSong, RaceSong, RaceSong,
				true,true,true);

			Trackingtong.MakeLetters (PlayerS, NumberersSpawnerScr.AdditActs.Start);

			CurrState = Staters.Running;
		} else {
			if (Time.time > Values [1].ParamValue) {

				if (Values [0].ParamValue - Time.time > 0.5f) {
					if (Values [0].ParamValue - Time.time > 1.5f) {
						Trackingtong.PlayOneShotOnSecondary (AuClips [0].Clip);
					} else {
						Trackingtong.PlayOneShotOnSecondary (AuClips [1].Clip);
					}
				}



				Trackingtong.MakeNullNumbers (PlayerS, Mathf.RoundToInt(Values [0].ParamValue - Time.time).ToString());


				Values [1].ParamValue = Time.time + 1;

			}
		}
	}

	void FirstTalkingM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, false);

		if (!Dialogger.enabled) {

			// The first finished dialog only marks TalkedOnce and returns to waiting. The next
			// talk then leads to the countdown.
			if (TalkedOnce) {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;

				Values [0].ParamValue = Time.time + 2 + 2;

				Values [1].ParamValue = Time.time + 1;

				CurrState = Staters.CountingDown;
			} else {
				TalkedOnce = true;
				RacerBlowie.transform.position = Positions [0].OffsetForSprite;
				CurrState = Staters.AwaitingPlayerTalk;
			}
		} else {
			if (TalkedOnce) {
				// During a repeat talk the dialog anchor is kept at the midpoint between the
				// player and the racer every frame.
				DiagAnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, RacerBlowie.transform.position, 0.5f);
				Trackingtong.MakeFollowOther (DiagAnchorObjt);
			}
		}
	}

	void AwaitingFirstTalkM()
	{
		Trackingtong.ActionIconEnabler (TalkIcon, PlayerHere);
		Trackingtong.ActionIconEnabler (TransTalkObjt, !PlayerHere);

		if (PlayerHere) {
			if (Trackingtong.CheckIfCanInteract (Explorer)) {
				if (TalkedOnce) {
					FixSpritesForTalkM (1, Staters.StartTalking);
				} else {
					// Stores that the player has spoken to the racer at least once.
					PlayerPrefs.SetInt (RacedOncePref.PrefName, RacedOncePref.PrefValue);
					FixSpritesForTalkM (0, Staters.StartTalking);
				}
			}
		}
	}

		

	/// <summary>
	/// Shared entry to every dialog. It freezes the player, turns the player and racer to face each
	/// other, loads the chosen dialog list and enables the DialogScript, whose disabling ends the
	/// talking state.
	/// </summary>
	void FixSpritesForTalkM (int DialoggerNumber, Staters ToState)
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;

		if (PlayerS.transform.position.x > RacerBlowie.transform.position.x) {
			Explorer.left = true;
			Explorer.right = false;
			RacerBlowie.GetComponent<tk2dSprite> ().FlipX = false;
		} else {
			Explorer.left = false;
			Explorer.right = true;
			RacerBlowie.GetComponent<tk2dSprite> ().FlipX = true;
		}

		DialogObjt.transform.position = PlayerS.transform.position;

		Dialogger.Dialogs = Dialogs [DialoggerNumber].Dialogs;

		Dialogger.enabled = true;

		CurrState = ToState;
	}
}
