using UnityEngine;
using System.Collections.Generic;

public class ShieldRaceManagerScr : MonoBehaviour {

	//GUI-ONLY init stuff
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public	PrefsBuilderScript	Preffer;//cutscene-appropriate values are here

	/// <summary>
	/// Each name after an explicit value counts up from it, so CountingDown is 3, Racing 4, and so
	/// on up to Done at 22, and AfterRacing is 24 with AwaitingAntsDialog at 25. Every number is
	/// used once. The inspector stores CurrState as a number, so renumbering or reordering the
	/// names changes what saved scenes start in.
	/// </summary>
	public	enum Staters {FadingIn1, FadeHolding1, FadingOut1, //Fading-related Stuff -> does not delegate control
						  AwaitingStart = 23, CountingDown = 3, Racing, AwaitingPlayerToEnd, AwaitingEndLanding, //Racing Stuff -> does not delegate control
						  PlayerVictoryPlaying, HoldingVictory, VictoryTalking, //Player is Stupidly Victorious -> delegates control
						  PlayerTiredPlaying, TiredHolding, DefeatedTalking, //Player is Futile & Spineless -> delegates control
						  FadingIn2, FadeHolding2, FadingOut2, //Fading-related Stuff -> does not delegate control
						  AntsTalking, AwaitingCombat, InCombat, AfterFightTalking, //Ant stuff
						  AwaitingKeyPickUp, GateRising, Done, //Keu stuff
						  AfterRacing = 24, AwaitingAntsDialog}
	public	Staters 			CurrState;
	private	Staters 			PreState;

	private	GameObject			PlayerS;
	private	Explore_Movement	Explorer;
	public	string				PlayerVictoryAnim, PlayerDefeatedAnim, PlayerDefeatedAnim2;

	public	Vector3				RaceStartPos, RaceEndPos;

	public	EnemyHealthPointsScript	BossAnt;
	public	GameObject			RaceAntObjt;
	private	AntRacerScr			RacerAntScr;
	public	GameObject			PitchShifter;

	public	GameObject			CombatAntObt;
	private	EnemyHealthPointsScript	CombatAntScr;

	/// <summary>
	/// Dialogs by index: 0 is the defeat, 1 the victory, 2 the ants after a loss, 3 the ants after
	/// a win and 4 the key award.
	/// </summary>
	public	List<DialogPrefChooserScript>	Dialogs = new List<DialogPrefChooserScript>();
	public	GameObject			SilverKey;
	public	StoryGateManagerScr	BlockGate;

	public	GameObject			DialogObjt;
	private	DialogScript		Dialogger;

	public	GameObject			LosTerryblesCorredores, LosTerryblesPeleadores, SlidersObjt;
	private	RaceSlidersDrawerScr	SlidersScr;

	private	Character_Follow	CameraMan;
	public	Texture2D			Filter;
	public	Color				GuiColor;
	public	int					GuiDepther;

	public	bool				Won;

	public	AudioClip			TreeSong, TreeBattle, TreeMetro, RaceSong, RaceBattle, RaceMetro;

	/// <summary>
	/// Sounds by index: 0 is the "3" beep, 1 the "2" beep, 2 the "1" beep, 3 the start, 4 the
	/// finish and 5 the victory.
	/// </summary>
	public	List<AudioClipsBuilder>		Sounds = new List<AudioClipsBuilder>();

	private	bool				Beeped1, Beeped2, Beeped3;

	private	PlayerTrackingFunctions		Trackingtong = new PlayerTrackingFunctions();

	public	GameObject[]		AblingDisablingObjts;

	/// <summary>
	/// This only acts after a player win in the AfterRacing state. A player entering the trigger
	/// then skips the run-out distance check.
	/// </summary>
	void OnTriggerEnter (Collider Detektor)
	{
		if (CurrState == Staters.AfterRacing)
		{
			if (Won == true)
			{
				if (Detektor.gameObject == PlayerS)
				{
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					CurrState = Staters.AwaitingEndLanding;
				}//Collider relates to Player
			}//Player won -> awaiting landing from dangerous, unexpected and unwanted fall
		}//Race is over -> if player won, we should observe his tiredness and, perhaps, provide him with some new info... ynow, story and stuff, since people are not all-the-same, neither machines, nor robots!
	}//Validate race's end!


	void	Start ()
	{
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		CombatAntScr = CombatAntObt.GetComponent<EnemyHealthPointsScript>();
		RacerAntScr = RaceAntObjt.GetComponent<AntRacerScr>();
		SlidersScr = SlidersObjt.GetComponent<RaceSlidersDrawerScr>();
		if (PlayerS != null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.OtherToFollow = PlayerS;
		}//Player found
		// The gate is lowered at the start, so it blocks the way until the key sequence raises it.
		BlockGate.MakeFallM();
		CurrState = Staters.FadingIn1;
	}//Initiate


	void	Update ()
	{
		UberM();
	}//Call


	void	OnGUI ()
	{
		// The overlay is drawn only in the six fade states. GuiColor.a carries the fade itself.
		if (CurrState == Staters.FadingIn1 || CurrState == Staters.FadeHolding1 || CurrState == Staters.FadingOut1 ||  CurrState == Staters.FadingIn2 || CurrState == Staters.FadeHolding2 || CurrState == Staters.FadingOut2)
		{
			GUI.color = GuiColor;
			GUI.depth = GuiDepther;
			GUI.DrawTexture(new Rect(0F, 0F, Screen.width, Screen.height),Filter);
		}//Checks
	}//GUI


	private
	void	UberM ()
	{
		// Until the player and its Explore_Movement are found, no state runs. The search repeats
		// every frame, and each frame returns before the switch.
		if (Explorer == null)
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);
				return;
			}//No player yet -> find it
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
				if (Explorer != null)
				{
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					CameraMan.OtherToFollow = PlayerS;
				}//Same setup as in Start
				return;
			}//Player exists
		else
			switch(CurrState)
			{
				case Staters.FadingIn1: FadingIn1M (); return;
				case Staters.FadeHolding1: FadeHolding1M (); return;
				case Staters.FadingOut1: FadingOut1M (); return;
				case Staters.AwaitingStart: AwaitingStartM (); return;
				case Staters.CountingDown: CountingDownM (); return;
				case Staters.Racing: RacingM (); return;
				case Staters.AfterRacing: AfterRacingM (); return;
				case Staters.AwaitingPlayerToEnd: AwaitingPlayerToEndM (); return;
				case Staters.AwaitingEndLanding: AwaitingEndLandingM (); return;
				case Staters.PlayerVictoryPlaying: MakePlayerPlayM (PlayerVictoryAnim,Staters.HoldingVictory); return;
				case Staters.HoldingVictory: VictoryPlayerM (); return;
				case Staters.VictoryTalking: VictoryTalkingM (); return;
				case Staters.PlayerTiredPlaying: MakePlayerPlayM (PlayerDefeatedAnim,Staters.TiredHolding); return;
				case Staters.TiredHolding: TiredPlayerM (); return;
				case Staters.DefeatedTalking: DefeatedTalkingM (); return;
				case Staters.FadingIn2: FadingIn2M (); return;
				// This restarts the defeat animation whenever it stops, for as long as the hold
				// lasts. The ToState argument is ignored by MakePlayerPlay2M.
				case Staters.FadeHolding2: MakePlayerPlay2M(PlayerDefeatedAnim2, Staters.TiredHolding); FadeHolding2M (); return;
				case Staters.FadingOut2: FadingOut2M (); return;
				case Staters.AwaitingAntsDialog: AwaitingAntsDialogM (); return;
				case Staters.AntsTalking: AntsTalkingM (); return;
				case Staters.AwaitingCombat: AwaitingCombatM (); return;
				case Staters.InCombat: InCombatM (); return;
				case Staters.AfterFightTalking: AfterFightTalkingM (); return;
				case Staters.AwaitingKeyPickUp: AwaitingKeyPickUpM (); return;
				case Staters.GateRising: GateRisingM (); return;
				case Staters.Done: return;
			}//Apparent States
	}//Manager


	void		GateRisingM ()
	{
		// Completion is saved only once the gate reports Open. Done then stops all further work.
		if (BlockGate.CurrState == StoryGateManagerScr.Staters.Open)
		{
			PlayerPrefs.SetInt (Preffer.PrefName, Preffer.PrefValue);
			CurrState = Staters.Done;
		}//Over
	}//Give info & thank player


	void		AwaitingKeyPickUpM ()
	{
		// A null key means there is nothing to wait for, so the gate rises at once. Otherwise a
		// key disabled in the hierarchy counts as picked up.
		if (SilverKey != null)
		{
			if (SilverKey.activeInHierarchy == false)
			{
				BlockGate.MakeRiseM();
				CurrState = Staters.GateRising;
			}//Key was picked
		}//Check for key's presence
		else
		{
			BlockGate.MakeRiseM();
			CurrState = Staters.GateRising;
		}//Unnecessary with current setup
	}//Track key until picked


	void	AfterFightTalkingM ()
	{
		if (!Dialogger.enabled)
		{
			// The key is placed Values[8] units along the player's up axis before it is enabled.
			SilverKey.transform.position = PlayerS.transform.position + (PlayerS.transform.up * Values[8].ParamValue);
			SilverKey.SetActive(true);
			CurrState = Staters.AwaitingKeyPickUp;
		}//Since dialog's over -> spawn key around the player
	}//Die out & spawn key


	void	InCombatM ()
	{
		// Unity reports a destroyed object as null, so this branch runs once the combat ant is
		// gone.
		if (CombatAntObt == null)
		{
			if (LosTerryblesPeleadores != null)
			{
				LosTerryblesPeleadores.SetActive(false);
			}//Not null -> disable

			// The award dialogue also needs the player tracker to report Won. Until it does, the
			// state stays InCombat and this check repeats every frame.
			if (PlayerS.GetComponent<PlayerExperienceTracker>().CurrState == PlayerExperienceTracker.Staters.Idle)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				DialogObjt.transform.position = PlayerS.transform.position;
				Dialogger.Dialogs = Dialogs[4].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.AfterFightTalking;
			}//Checks for fighter's death -> starting dialog for awarding key

		}//Dead -> change states
	}//Finish fighting


	void	AwaitingCombatM ()
	{
		if (CombatAntScr.InCombat == true)
		{
			if (LosTerryblesPeleadores != null)
			{
				LosTerryblesPeleadores.SetActive(true);
			}//Not null -> enable
			CurrState = Staters.InCombat;
		}//Since we're finally in combat -> BATTLE! BATTLE!
	}//Await combat


	void	AntsTalkingM ()
	{
		if (!Dialogger.enabled)
		{
			CurrState = Staters.AwaitingCombat;
		}//Checks for dialog's end -> moving onwards
	}//Await end of exposition


	void	AwaitingAntsDialogM ()
	{
		// The dialogue starts once the player is within Values[10] on the x axis of the boss ant,
		// approaching from the left, whichever way the race went.
		if (PlayerS.transform.position.x >= BossAnt.transform.position.x - Values[10].ParamValue)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			DialogObjt.transform.position = PlayerS.transform.position;

			if (Won == false)
			{
				Dialogger.Dialogs = Dialogs[2].Dialogs;
			}//Defeated -> show this
			else
			{
				Dialogger.Dialogs = Dialogs[3].Dialogs;
			}//Awarded
			Dialogger.enabled = true;
			CurrState = Staters.AntsTalking;
		}//Checks for player's approach
	}//Show Ant Exposition


	void	FadingOut2M ()
	{
		if (GuiColor.a > 0)
		{
			GuiColor.a -= Values[3].ParamValue;
		}//Still visiable
		else
		{
			Trackingtong.MakeTotalMusicBoxPlay(TreeSong, TreeBattle, TreeMetro, true, true, true);
			Trackingtong.MakeSceneType3M (MusicBoxScript.SceneTypes.Normal, 0f);
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;

			CurrState = Staters.AwaitingAntsDialog;
		}//Done
	}//FadingOut2


	void		FadeHolding2M ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			CurrState = Staters.FadingOut2;
		}//Over
	}//FadeHolding2


	void		FadingIn2M ()
	{
		if (GuiColor.a < 1)
		{
			GuiColor.a += Values[3].ParamValue;
		}//Not seen
		else
		{
			Trackingtong.ObjectCheckEnabler(AblingDisablingObjts);
			SlidersScr.enabled = false;
			PitchShifter.SetActive(false);

			Values[2].ParamValue = Time.time; //Current Time
			Values[1].ParamValue = Values[2].ParamValue; //Starting Time
			// This reuses the Values[4] hold from the first fade.
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			Explorer.right = true;
			Explorer.left = false;

			// The player is placed at the finish while the screen is covered, facing right.
			PlayerS.transform.position = RaceEndPos;
			CurrState = Staters.FadeHolding2;
		}//Seen -> do stuff -> Fade in Stage 2
	}//Fading In 2 doings


	void	VictoryTalkingM ()
	{
		if (!Dialogger.enabled)
		{
			CurrState = Staters.PlayerTiredPlaying;
		}//Checks for Exposition's end
	}//Wait for end of Player's Victory Exposition


	void	VictoryPlayerM ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			Trackingtong.UnlockTrophyM(18);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.VictoryTalking;
		}//UnPause over
	}//Holding when player's awarded


	void	DefeatedTalkingM ()
	{
		if (Dialogger.enabled == false)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.FadingIn2;
		}//Checks for end of lame exposition
	}//Wait for Exposition -> Fade in Stage 2 follows


	void		TiredPlayerM ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			// After a win the player also passes through this hold, coming from VictoryTalking. A
			// win skips the defeat dialogue and goes straight to the second fade.
			if (Won == true)
			{
				CurrState = Staters.FadingIn2;
			}//Won
			else
			{
				DialogObjt.transform.position = PlayerS.transform.position;
				Dialogger.Dialogs = Dialogs[0].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.DefeatedTalking;
			}//Lost
		}//UnPause over
	}//Holding when player's defeated


	void		MakePlayerPlayM (string Anim, Staters ToState)
	{
		tk2dSpriteAnimator	zTempAnim = PlayerS.GetComponent<tk2dSpriteAnimator>();

		Explorer.Over_State = Explore_Movement.Player_States.Other;
		// The animation starts on the first frame. The timer starts on a later frame, once
		// IsPlaying reports it, so the hold of Values[7] is measured from a frame after the
		// animation began.
		if (zTempAnim.IsPlaying(Anim) == false)
		{
			zTempAnim.Play (Anim);
		}//Play!
		else
		{
			Values[2].ParamValue = Time.time; //Current Time
			Values[1].ParamValue = Values[2].ParamValue; //Starting Time
			Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
			CurrState = ToState;
		}//End Over!
	}//Landing Animations - Victory or Defeat


	void		MakePlayerPlay2M (string Anim, Staters ToState)
	{
		tk2dSpriteAnimator	zTempAnim = PlayerS.GetComponent<tk2dSpriteAnimator>();

		Explorer.Over_State = Explore_Movement.Player_States.Other;
		if (zTempAnim.IsPlaying(Anim) == false)
		{
			zTempAnim.Play (Anim);
		}//Play! Non-looping!
	}//Lame Animations - Defeated only


	void	AwaitingEndLandingM ()
	{
		// The finish sequence waits for the player to land, so that the landing animation is not
		// cut off by a fall.
		if (Explorer.GroundBelow == true)
		{
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Finish);

			if (Won == true)
			{
				CurrState = Staters.PlayerVictoryPlaying;
				Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
			}//Victory
			else
			{
				CurrState = Staters.PlayerTiredPlaying;
			}//Defeat
		}//Since player's done, last anim may play without having him exiting the collider
	}//Player's ready to get awarded -> Engage final sequences


	void	AwaitingPlayerToEndM ()
	{
		if (PlayerS.transform.position.x <= Values[6].ParamValue - Values[9].ParamValue)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			CurrState = Staters.AwaitingEndLanding;
		}//Player is out of the finish line & it's finished -> Stop giving him control
	}//Player done but ant not -> wait for ending -> Flag 2


	void	AfterRacingM ()
	{
		if (Won == true)
		{
			// The player must run Values[9] past the finish before control is taken away. With a
			// finish at 100 and a run-out of 5, that happens at x <= 95.
			if (PlayerS.transform.position.x <= Values[6].ParamValue - Values[9].ParamValue)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = true;
				Explorer.right = false;
				CurrState = Staters.AwaitingEndLanding;
			}//Player is out of the finish line & it's finished -> Stop giving him control
		}//Player done no matter the ant
		else
		{
			// After a loss, the player's input is kept until the ant reports Done.
			if (RacerAntScr.CurrState == AntRacerScr.Staters.Done)
			{
				CurrState = Staters.AwaitingPlayerToEnd;
			}//Player done but not ant -> wait for ending -> Flag 1
		}//Player lost -> it's all about the ant
	}//Race ends


	void	RacingM ()
	{
		// The race runs toward smaller x, so reaching the finish x at or below Values[6] means the
		// player won. This check comes before the ant's, so the player takes a tie within the same
		// frame.
		if (PlayerS.transform.position.x <= Values[6].ParamValue)
		{
			Won = true;

			if (LosTerryblesCorredores != null)
			{
				LosTerryblesCorredores.SetActive(false);
			}//Not null -> disable

			Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
			CurrState = Staters.AfterRacing;
		}//Player won - holdper
		else
		{
			if (RacerAntScr.CurrState == AntRacerScr.Staters.AfterMove)
			{
				Won = false;

				if (LosTerryblesCorredores != null)
				{
					LosTerryblesCorredores.SetActive(false);
				}//Not null -> disable

				CurrState = Staters.AfterRacing;
			}//Player lost - holder
		}//Hold own your shit!
	}//Race


	void		CountingDownM ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			// The flag makes the start cue play once. The rest of this branch runs in the same
			// frame and leaves the state.
			if (Beeped3 == false)
			{
				Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Start);
				Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
				Beeped3 = true;
			}//Make particles

			if (LosTerryblesCorredores != null)
			{
				LosTerryblesCorredores.SetActive(true);
			}//Not null -> enable

			Trackingtong.MakeTotalMusicBoxPlay(RaceSong, RaceBattle, RaceMetro, true, true, true);
			Trackingtong.MakeSceneType3M (MusicBoxScript.SceneTypes.Normal);
			RacerAntScr.CurrState = AntRacerScr.Staters.Racing;
			CameraMan.OtherDistance = Values[13].ParamValue;
			CameraMan.MakeHeighHolder2 (Values[14].ParamValue);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			SlidersScr.CurrState = RaceSlidersDrawerScr.Staters.FadingIn;
			CurrState = Staters.Racing;
		}//Over!
		else
		{
			float TempDiff = Values[0].ParamValue - Values[2].ParamValue;

			// The two checks are nested with else. The "1" check therefore runs only on a frame
			// after "2" has already fired. Even if one frame covers both marks, "1" still shows
			// one frame later.
			if (TempDiff <= 2)
			{
				if (Beeped1 == false)
				{
					Trackingtong.MakeNullNumbers(PlayerS, "2");
					Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
					Beeped1 = true;
				}//Beep 2
				else
					if (TempDiff <= 1)
					{
						if (Beeped2 == false)
						{
							Trackingtong.MakeNullNumbers(PlayerS, "1");
							Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
							Beeped2 = true;
						}//Beep 1
					}//Playz1sec?
			}//Playz2sec?
		}//UnPause
	}//Counts down 3 secs, numbers appear at 2 & 1


	void		AwaitingStartM ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[2].ParamValue = Time.time; //Current Time
			Values[1].ParamValue = Values[2].ParamValue; //Starting Time
			// The countdown is fixed at 3 seconds, and the "3" cue is shown right away. With an
			// end time of 10.0, "2" shows at 8.0 and "1" at 9.0.
			Values[0].ParamValue = Values[1].ParamValue + 3.0f;
			Trackingtong.MakeNullNumbers(PlayerS,"3");
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			CurrState = Staters.CountingDown;
		}//Over
	}//Make Fade delayer


	void		FadingOut1M ()
	{
		if (GuiColor.a > 0)
		{
			GuiColor.a -= Values[3].ParamValue;
		}//Still visiable
		else
		{
			Values[2].ParamValue = Time.time; //Current Time
			Values[1].ParamValue = Values[2].ParamValue; //Starting Time
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			
			CurrState = Staters.AwaitingStart;
		}//Done
	}//FadingOut1


	void		FadeHolding1M ()
	{
		Values[2].ParamValue = Time.time; //Current Time
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			CurrState = Staters.FadingOut1;
		}//Over
	}//FadeHolding1


	private
	void		FadingIn1M ()
	{
		// The alpha moves by a fixed step per frame, not per second, so the fade length depends on
		// frame rate. A step of 0.02 takes 50 frames. The alpha can overshoot past 1, and the
		// strict comparison still ends the loop.
		if (GuiColor.a < 1)
		{
			GuiColor.a += Values[3].ParamValue;
		}//Not seen
		else
		{
			Trackingtong.ObjectCheckDisabler(AblingDisablingObjts);
			SlidersScr.PlayerS = PlayerS;
			SlidersScr.OtherRacer = RacerAntScr.gameObject;
			SlidersScr.enabled = true;

			if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
			{
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}//Make him follow teh ant

			// The timestamps are taken when the screen becomes fully covered. The hold of
			// Values[4] seconds is counted from that moment.
			Values[2].ParamValue = Time.time; //Current Time
			Values[1].ParamValue = Values[2].ParamValue; //Starting Time
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			// The current camera distance and height are stored in 13 and 14 before the intro
			// values overwrite them. CountingDownM restores them when the race starts.
			Values[13].ParamValue = CameraMan.OtherDistance;
			Values[14].ParamValue = CameraMan.HeighForOther;
			CameraMan.OtherDistance = Values[11].ParamValue;
			CameraMan.MakeHeighHolder2 (Values[12].ParamValue);

			// The player is moved while the screen is opaque, so the jump is never seen.
			PlayerS.transform.position = RaceStartPos;
			CurrState = Staters.FadeHolding1;
		}//Seen -> do stuff -> Fade in Stage 1
	}//Fading 1 doings

}//EoF
