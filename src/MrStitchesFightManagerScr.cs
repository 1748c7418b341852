/*
 * Runs a scripted two-phase boss encounter as a state machine kept in CurrFightState. Entering the
 * trigger starts it. Each Update then dispatches to one per-state method, and OnGUI draws the
 * Filter texture tinted by GuiColor over the whole screen during fade states. Most states wait
 * until Dialogger disables itself at the end of a conversation, or until Time.time passes
 * Values[0].ParamValue, which serves as one shared deadline that each timed state overwrites. The
 * public methods move the fight out of states that have no case in UberM, and the sequence ends by
 * loading the "Castle Final Fight" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MrStitchesFightManagerScr : MonoBehaviour
{

	/// <summary>
	/// Declaration order fixes each member's integer value, which the numbered comments in UberGuiM
	/// and UberM list. Unity stores the serialized CurrFightState as that integer, so inserting or
	/// reordering members changes saved values.
	/// </summary>
	public enum Staters {AwaitingPlayer, FirstTalking, StandingUpFadeIn, StandingUpFadeOut, StandingUpFadeHold, FightingPhase1, FirstPhaseDefeatDialog1, FirstPhaseDefeatCereza, FirstPhaseDefeatDialog2, FirstPhaseDefeatFade, FirstPhaseTransitioning, SecondPhaseDialogging1, LookingForCerezaPhase2, SecondPhaseDialogging2, SecondPhase, SecondPhaseCerezaWait, SecondPhaseCerezaDialogging, SecondPhaseAwaitingBlowies, SecondPhaseBlowiesDialogging, SecondPhasePickingUp, SecondPhaseLeaving, LastMrShadowAppear, FinalFading, StandingTalking, AwaitingExplosionsTime, AwaitingBombs, AwaitingFirstPhaseAttack, AfterBombsWaiting};
	
	public Object LoadScene;
	/// <summary>
	/// Its PrefName is set to its PrefValue in PlayerPrefs when the player first enters the
	/// trigger.
	/// </summary>
	public PrefsBuilderScript PrefOnStart;
	
	public GameObject EntranceDoor;
	public GameObject SatStitches;
	public GameObject MrStitches;
	MrStitchesSackFigthScr MrFightScr;
	tk2dSprite MrSpritter;
	tk2dSpriteAnimator MrMinator;
	
	public GameObject MrShadow;
	MrShadowManagerScr MrShadowManager;
	
	public GameObject DialogObjt;
	DialogScript Dialogger;
	public GameObject DialogAnchor;
	public GameObject Phase1DefeatCereza;
	FirstSackDefeatCerezaScr FirstCerezaScr;
	public Light SceneLight;
	public GameObject KnockedTorches;
	public GameObject[] Torches;
	public GameObject Phase2Cereza;
	public GameObject TheSack;
	
	public GameObject PlayerGhost;
	StitchesGhostScr PlayerGhostScr;
	public GameObject CerezaGhost;
	StitchesGhostScr CerezaGhostScr;
	
	/// <summary>
	/// Indices used by state: 0 or 7 for the opening talk, 1 after phase one, 2 once the phase-one
	/// Cereza arrives, 3 at the start of phase two, 4 when Cereza is found, 5 after she falls, 6
	/// for the ghosts, and 8 or 9 after standing up.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	
	/// <summary>
	/// Values[0] is the shared deadline and is overwritten by every timed state. The other entries
	/// are read as fade steps ([2], [3]), hold lengths ([4], [7], [8], [10], [11]), ghost offsets
	/// ([5], [6]) and a light intensity ([9]).
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Its alpha is the fade amount. It is set to 0 in Start and changed by a fixed step each
	/// Update, so a fade's length is counted in frames, not seconds.
	/// </summary>
	Color GuiColor = Color.black;
	public Vector3 LastShadowSignOffset;
	
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Texture2D Filter;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	Character_Follow CameraMan;
	
	/// <summary>
	/// PlayerPrefs keys that must all hold 1 to pick the alternate dialogs and the trophy. An empty
	/// array counts as all set.
	/// </summary>
	public string[] MinionsPrefs;
	
	public AudioClip Phase1Song;
	public AudioClip Phase1Metro;
	public AudioClip Phase2Song;
	public AudioClip Phase2Metro;
	
	public GameObject PreFightElizabethDialog;
	public GameObject Phase1ElizabethDialog;
	public GameObject Phase2ElizabethDialog;
	
	public GameObject SceneTitler;
	public GameObject TitlePhase1;
	public GameObject TitlePhase2;
	
	public GameObject CurrentProps;
	public GameObject OldProps;
	
	public Staters CurrFightState;
	
	
	bool Boomed;
	/// <summary>
	/// Set only when AwaitingPlayerM had to switch the music box to Muted, so the switch happens at
	/// most once.
	/// </summary>
	bool Muted;
	
	/// <summary>
	/// Recorded when the ghost dialog ends; GhostLeavingM uses it to choose the shadow closest to
	/// that spot.
	/// </summary>
	Vector3 PlayerPosAtLeave;
	
	/// <summary>
	/// Reacts only to the player object and only while in AwaitingPlayer, so re-entering the
	/// trigger later does nothing.
	/// </summary>
	void OnTriggerEnter (Collider Detektor)
	{
		if (CurrFightState == Staters.AwaitingPlayer && Detektor.gameObject == PlayerS)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.right = false;
			Explorer.left = true;
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			CameraMan.OtherToFollow = DialogAnchor;
			// Centres the camera midway between the seated boss and the player.
			DialogAnchor.transform.position = Vector3.Lerp(SatStitches.transform.position, PlayerS.transform.position, 0.5f);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			bool TrueAchi = true;
			// The search stops at the first key that is not 1. A missing key reads as 0 in GetInt,
			// so it also selects the normal dialog 0.
			for (int Q = 0; Q < MinionsPrefs.Length; ++Q)
				if (PlayerPrefs.GetInt(MinionsPrefs[Q]) != 1)
				{
					TrueAchi = false;
					break;
				}
			if (TrueAchi)
				Dialogger.Dialogs = Dialogs[7].Dialogs;
			else
				Dialogger.Dialogs = Dialogs[0].Dialogs;
			
			PlayerPrefs.SetInt(PrefOnStart.PrefName, PrefOnStart.PrefValue);
			
			// Enabling Dialogger starts the conversation. FirstTalkM waits for it to turn itself
			// off.
			Dialogger.enabled = true;
			CurrFightState = Staters.FirstTalking;
		}
	}
	
	
	void Start ()
	{
		PreFightElizabethDialog.SetActive(true);
		Phase1ElizabethDialog.SetActive(false);
		Phase2ElizabethDialog.SetActive(false);
		
		FillSpritterAndMinatorM(MrStitches, ref MrSpritter, ref MrMinator);
		
		MrFightScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
		MrShadowManager = MrShadow.GetComponent<MrShadowManagerScr>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		FirstCerezaScr = Phase1DefeatCereza.GetComponent<FirstSackDefeatCerezaScr>();
		// Alpha 0 keeps the Filter texture invisible until a fade raises it.
		GuiColor.a = 0;
		PlayerGhostScr = PlayerGhost.GetComponent<StitchesGhostScr>();
		CerezaGhostScr = CerezaGhost.GetComponent<StitchesGhostScr>();
	}
	
	
	void Update ()
	{
		UberM();
	}
	
	
	void OnGUI ()
	{
		UberGuiM();
	}

	
	void UberGuiM ()
	{
		// Only fade and end states draw. AwaitingExplosionsTime is included so the screen stays
		// covered after FinalFadeM finishes.
		if (CurrFightState == Staters.StandingUpFadeIn || CurrFightState == Staters.StandingUpFadeHold || CurrFightState == Staters.StandingUpFadeOut || CurrFightState == Staters.FirstPhaseDefeatFade || CurrFightState == Staters.FirstPhaseTransitioning || CurrFightState == Staters.FinalFading || CurrFightState == Staters.AwaitingExplosionsTime)
		{
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), Filter);
		}
		// 0. - AwaitingPlayer, 1. - FirstTalking, 2. - StandingUpFadeIn, 3. - StandingUpFadeOut, 4. - StandingUpFadeHold, 5. - FightingPhase1, 6. - FirstPhaseDefeatDialog1, 7. - FirstPhaseDefeatCereza, 8. - FirstPhaseDefeatDialog2, 9. - FirstPhaseDefeatFade, 10. - FirstPhaseTransitioning, 11. - SecondPhaseDialogging1, 12. - LookingForCerezaPhase2, 13. - SecondPhaseDialogging2, 14. - SecondPhase, 15. - SecondPhaseCerezaWait, 16. - SecondPhaseCerezaDialogging, 17. - SecondPhaseAwaitingBlowies, 18. - SecondPhaseBlowiesDialogging, 19. - SecondPhasePickingUp, 20. - SecondPhaseLeaving, 21. - LastMrShadowAppear, 22. - FinalFading, 23. - StandingTalking, 24. - AwaitingExplosionsTime, 25. - AwaitingBombs, 26. - AwaitingFirstPhaseAttack, 27. - AfterBombsWaiting
	}
	
	
	void UberM ()
	{
		// Nothing runs until the player is found. PlayerS is located on one frame and Explorer
		// taken from it on a later one, so the state machine starts at least two frames in.
		if (Explorer == null)
		{
			if (PlayerS == null)
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			else
				Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else
			
		switch (CurrFightState)
		{
			case Staters.AwaitingPlayer : AwaitingPlayerM(); break;
			case Staters.FirstTalking : FirstTalkM(); break;
			case Staters.StandingUpFadeIn : FirstFadeInM(); break;
			case Staters.StandingUpFadeHold : FirstFadeHoldM(); break;
			case Staters.StandingUpFadeOut : FirstFadeOutM(); break;
			case Staters.StandingTalking : StandingUpTalkingM(); break;
			case Staters.AwaitingFirstPhaseAttack : AwaitingFirstAttackM(); break;
			case Staters.FirstPhaseDefeatDialog1 : Phase1DefeatedDialog1M(); break;
			case Staters.FirstPhaseDefeatCereza : FirstCerezaWaitingM(); break;
			case Staters.FirstPhaseDefeatDialog2 : Phase1DefeatedDialog2M(); break;
			case Staters.FirstPhaseDefeatFade : Phase1DefeatFadeM(); break;
			case Staters.FirstPhaseTransitioning : Phase1TransitioningM(); break;
			case Staters.SecondPhaseDialogging1 : SecondPhaseDialogging1M(); break;
			case Staters.SecondPhaseDialogging2 : SecondPhaseDialogging2M(); break;
			case Staters.SecondPhaseCerezaDialogging : FellCerezaDialoggingM(); break;
			case Staters.SecondPhaseAwaitingBlowies : AwaitingGhostersM(); break;
			case Staters.SecondPhaseBlowiesDialogging : GhostersTalkingM(); break;
			case Staters.SecondPhasePickingUp : GhosterPickingUpM(); break;
			case Staters.SecondPhaseLeaving : GhostLeavingM(); break;
			case Staters.AwaitingBombs : AwaitingBombsM(); break;
			case Staters.LastMrShadowAppear : LastMrShadowM(); break;
			case Staters.AfterBombsWaiting : AfterBombsWaitingM(); break;
			case Staters.FinalFading : FinalFadeM(); break;
			// Values[0] here holds the end of the final sound clip, set in FinalFadeM.
			case Staters.AwaitingExplosionsTime : if (Time.time > Values[0].ParamValue) DoEndLoadM(); break;
		}
		// 0. - AwaitingPlayer, 1. - FirstTalking, 2. - StandingUpFadeIn, 3. - StandingUpFadeOut, 4. - StandingUpFadeHold, 5. - FightingPhase1, 6. - FirstPhaseDefeatDialog1, 7. - FirstPhaseDefeatCereza, 8. - FirstPhaseDefeatDialog2, 9. - FirstPhaseDefeatFade, 10. - FirstPhaseTransitioning, 11. - SecondPhaseDialogging1, 12. - LookingForCerezaPhase2, 13. - SecondPhaseDialogging2, 14. - SecondPhase, 15. - SecondPhaseCerezaWait, 16. - SecondPhaseCerezaDialogging, 17. - SecondPhaseAwaitingBlowies, 18. - SecondPhaseBlowiesDialogging, 19. - SecondPhasePickingUp, 20. - SecondPhaseLeaving, 21. - LastMrShadowAppear, 22. - FinalFading, 23. - StandingTalking, 24. - AwaitingExplosionsTime, 25. - AwaitingBombs, 26. - AwaitingFirstPhaseAttack, 27. - AfterBombsWaiting
	}
	
	
	/// <summary>
	/// Reached when the final clip's length elapses. The SoundHolder coroutine loads the same scene
	/// after 14 seconds, so whichever comes first triggers the load.
	/// </summary>
	void DoEndLoadM ()
	{
		
			PlayerS.transform.parent = transform;
			
			Application.LoadLevel("Castle Final Fight");
			Trackingtong.CheckIfCanLoadM("Castle Final Fight");
	}

	
	void AwaitingFirstAttackM ()
	{
		// Waits until the player's fight state becomes Selecting. Until then the boss animation 14
		// is kept playing.
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrFightState = Staters.FirstPhaseDefeatDialog1;
		}
		else
			MakeStitchesPlayAnimM(14);
	}
	
	
	/// <summary>
	/// Only returns the camera to the player, mutes the music and arms AwaitingFirstPhaseAttack.
	/// The dialog itself starts in AwaitingFirstAttackM.
	/// </summary>
	public void MakeFirstDefeatDialogM ()
	{
		CameraMan.IgnoreClampers = false;
		Trackingtong.MakeFollowOther(PlayerS);
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		
		CurrFightState = Staters.AwaitingFirstPhaseAttack;
	}
	
	
	void MakeStitchesPlayAnimM (int AnimID)
	{
		// The IsPlaying check lets callers invoke this every frame without restarting the clip.
		if (!MrMinator.IsPlaying(MrFightScr.Anims[AnimID].Text))
			MrMinator.Play(MrFightScr.Anims[AnimID].Text);
	}
	
	
	void AwaitingPlayerM ()
	{
		if (!Muted)
		{
			// If the music box is already Muted, Muted stays false and this check repeats each
			// frame harmlessly.
			if (Trackingtong.MusicBoxFinder().SceneType != MusicBoxScript.SceneTypes.Muted)
			{
				Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
				Muted = true;
			}
		}
	}
	
	
	void FinalFadeM ()
	{
		// Step is Values[2] times 3. For example, with 0.01 that is 0.03 per frame, so about 34
		// frames to reach 1.
		if (GuiColor.a < 1)
			GuiColor.a += Values[2].ParamValue * 3;
		else
		{
			Trackingtong.RestoreThePlayerM();
			PlayerTempprefSaver.PrefSaver();
			// Restores the player and saves prefs before raising background loading priority and
			// arming the deadline at now plus the clip length, so AwaitingExplosionsTime loads the
			// scene when the sound ends.
			Application.backgroundLoadingPriority = ThreadPriority.High;
			Values[0].ParamValue = Time.time + Sounds[3].Clip.length;
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
			StartCoroutine(SoundHolder());
			
			CurrFightState = Staters.AwaitingExplosionsTime;
		}
	}
	
	IEnumerator SoundHolder ()
	{
		// A fixed 14 seconds, independent of the clip length used by AwaitingExplosionsTime.
		yield return new WaitForSeconds(14);
		Application.LoadLevel("Castle Final Fight");
		Trackingtong.CheckIfCanLoadM("Castle Final Fight");
	}
	
	
	void AfterBombsWaitingM ()
	{
		MakeCerezaPlayLeavingAnimM();
		
		
		if (Time.time > Values[0].ParamValue)
		{
			// GuiColor was set to white in GhostLeavingM, so resetting alpha makes the final fade
			// go from clear to opaque white.
			GuiColor.a = 0;
			CurrFightState = Staters.FinalFading;
		}
	}
	
	
	void LastMrShadowM ()
	{
		MakeCerezaPlayLeavingAnimM();
		
		
		// Timed chain: SecondPhaseLeaving waits Values[7], AwaitingBombs Values[8],
		// LastMrShadowAppear Values[10] and AfterBombsWaiting Values[11], each writing the next
		// deadline into Values[0] before moving on.
		if (Time.time > Values[0].ParamValue)
		{
			Values[0].ParamValue = Time.time + Values[11].ParamValue;
			CurrFightState = Staters.AfterBombsWaiting;
		}
	}
	
	
	void MakeCerezaPlayLeavingAnimM ()
	{
		// Looks up both components on every call and is invoked every frame from the leaving and
		// ending states.
		Phase2Cereza.GetComponent<tk2dSpriteAnimator>().Play(Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().Anims[2].Text);
	}
	
	
	void AwaitingBombsM ()
	{
		if (Time.time > Values[0].ParamValue)
		{
			Application.backgroundLoadingPriority = ThreadPriority.High;
			// Raises loading priority as the explosions start, before the scene load at the end.
			Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().ExplodeThemFokas();
			Values[0].ParamValue = Time.time + Values[10].ParamValue;
			CurrFightState = Staters.LastMrShadowAppear;
		}
	}
	
	
	void GhostLeavingM ()
	{
		MakeCerezaPlayLeavingAnimM();
		
		
		if (Time.time > Values[0].ParamValue)
		{
			// Only the colour changes here. The filter stays hidden because the alpha is set to 0
			// later in AfterBombsWaitingM, and no fade state is active before then.
			GuiColor = Color.white;
			
			// Picks the shadow nearest the spot saved in PlayerPosAtLeave, then points the camera
			// and an interrogation marker at it.
			GameObject TheCloser = MrShadowManager.ActivateTheCloserOneOnCall(PlayerPosAtLeave);
			CameraMan.OtherToFollow = TheCloser;
			Trackingtong.MakeInterrogation(TheCloser, LastShadowSignOffset);
			
			Values[0].ParamValue = Time.time + Values[8].ParamValue;
			CurrFightState = Staters.AwaitingBombs;
		}
		else
			Explorer.GroundBelow = false;
	}
	
	
	void GhosterPickingUpM ()
	{
		// Waits for both ghosts to finish the movement that GhostersTalkingM started with
		// MakeOffset(1).
		if (PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done && CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		{
			// Turning off movement and the collider keeps the player from acting or colliding
			// while carried away. The camera moves to DialogObjt.
			Explorer.enabled = false;
			Explorer.GetComponent<Collider>().enabled = false;
			
			CameraMan.OtherToFollow = DialogObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			PlayerGhostScr.PickedUp = true;
			CerezaGhostScr.PickedUp = true;
			
			Explorer .Over_State = Explore_Movement.Player_States.Other;
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play(Explorer.Anims[26].Text);
			
			PlayerGhostScr.MakeOffset(2);
			CerezaGhostScr.MakeOffset(2);
				
			Values[0].ParamValue = Time.time + Values[7].ParamValue;
			CurrFightState = Staters.SecondPhaseLeaving;
		}
	}
	
	
	void GhostersTalkingM ()
	{
		// Runs once dialog 6 closes. It mutes the music and saves the player position that
		// GhostLeavingM uses later.
		if (!Dialogger.enabled)
		{
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
			PlayerPosAtLeave = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			PlayerGhostScr.MakeOffset(1);
			CerezaGhostScr.MakeOffset(1);
				
			CurrFightState = Staters.SecondPhasePickingUp;
		}
	}
	
	
	void AwaitingGhostersM ()
	{
		// Both ghosts must reach Done; either one alone is not enough.
		if (PlayerGhostScr.CurrState == StitchesGhostScr.Staters.Done && CerezaGhostScr.CurrState == StitchesGhostScr.Staters.Done)
		{
			Dialogger.Dialogs = Dialogs[6].Dialogs;
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrFightState = Staters.SecondPhaseBlowiesDialogging;
		}
	}
	
	
	void FellCerezaDialoggingM ()
	{
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Vector3 SecondPos = PlayerS.transform.position;
			// The ghosts are mirrored around their owners. For example, with Values[5]=1,
			// Values[6]=2 and the player at (10,0,0), the player ghost appears at (9,2,0), while
			// Cereza's appears 1 to the right of and 2 above her.
			PlayerGhost.transform.position = new Vector3(SecondPos.x - Values[5].ParamValue, SecondPos.y + Values[6].ParamValue, SecondPos.z);
			SecondPos = Phase2Cereza.transform.position;
			CerezaGhost.transform.position = new Vector3(SecondPos.x + Values[5].ParamValue, SecondPos.y + Values[6].ParamValue, SecondPos.z);
			PlayerGhost.SetActive(true);
			CerezaGhost.SetActive(true);
			CurrFightState = Staters.SecondPhaseAwaitingBlowies;
		}
	}
	
	
	/// <summary>
	/// Public entry that starts dialog 5 from any state, with no check of CurrFightState.
	/// </summary>
	public void MakeCerezaFellDialog ()
	{
		Dialogger.Dialogs = Dialogs[5].Dialogs;
		DialogObjt.transform.position = PlayerS.transform.position;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		CurrFightState = Staters.SecondPhaseCerezaDialogging;
	}


	/// <summary>
	/// Ends the shadow's stalking and freezes the player, with no check of the current state.
	/// </summary>
	public void MakeSecondPhaseCerezaWait ()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		MrShadowManager.EndTheStalkM();
		CurrFightState = Staters.SecondPhaseCerezaWait;
	}
	
	
	void SecondPhaseDialogging2M ()
	{
		if (!Dialogger.enabled)
			CurrFightState = Staters.SecondPhase;
		else
		{
			// While dialog 4 runs, this keeps the player's own DialogScript off and re-forces
			// Interacting every frame.
			if (PlayerS.GetComponent<DialogScript>().enabled)
				PlayerS.GetComponent<DialogScript>().enabled = false;
			if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	
	
	public void Phase2CerezaFinderMaker ()
	{
		// The state guard makes repeated calls act only once, and only after
		// SecondPhaseDialogging1M has finished.
		if (CurrFightState == Staters.LookingForCerezaPhase2)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.SecondPhaseDialogging2;
		}
	}


	void SecondPhaseDialogging1M ()
	{
		if (!Dialogger.enabled)
		{
			// Shows the phase-two title and swaps the active Elizabeth dialog object to the
			// phase-two one.
			TitlePhase2.SetActive(true);
			
			PreFightElizabethDialog.SetActive(false);
			Phase1ElizabethDialog.SetActive(false);
			Phase2ElizabethDialog.SetActive(true);
			
			MrShadow.SetActive(true);
			CurrFightState = Staters.LookingForCerezaPhase2;
		}
	}
	
	
	void Phase1TransitioningM ()
	{
		// The deadline is Values[4] seconds after the phase-one scene swap in Phase1DefeatFadeM.
		if (Time.time > Values[0].ParamValue)
		{
			Trackingtong.MakeTotalMusicBoxPlay2(Phase2Song, Phase2Metro, true, true, true);
			Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.SecondPhaseDialogging1;
		}
	}

	
	void Phase1DefeatFadeM ()
	{
		
		if (GuiColor.a < 1)
		{
			// A slow step, a quarter of Values[2], with a camera shake every frame. For example,
			// with 0.01 the alpha passes 0.5 after about 200 frames and reaches 1 after about 400.
			GuiColor.a += Values[2].ParamValue * 0.25f;
			Trackingtong.ShakeTheCamM2();
			
			// Checking the boss state makes the sound and the ThrowingUpEnd switch happen once, on
			// the first frame past half opacity.
			if (GuiColor.a > 0.5f && MrFightScr.CurrState != MrStitchesSackFigthScr.Staters.ThrowingUpEnd)
			{
				Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
				MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.ThrowingUpEnd;
			}
		}
		else
		{
			// At full black the scene is rebuilt unseen: props, light, torches, fog and ambient
			// colour are swapped, and the boss is replaced by the sack and the phase-two Cereza.
			CurrentProps.SetActive(false);
			OldProps.SetActive(true);
			Trackingtong.MakeFollowPlayer();
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
			SceneLight.intensity = Values[9].ParamValue;
			
			for (int T = 0; T < Torches.Length; ++T)
			{
				Torches[T].SetActive(false);
			}
			// Disables the grandparent of the first torch. This needs Torches to be non-empty and
			// that torch to sit two levels deep.
			Torches[0].transform.parent.transform.parent.gameObject.SetActive(false);
			
			KnockedTorches.SetActive(true);
			
			Color Curre = Color.black;
			Curre.a = 1;
			RenderSettings.fogColor = Curre;
			RenderSettings.ambientLight = Curre;
			
			// Arms the wait for Phase1TransitioningM.
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(false);
			MakeTheSackAppearM();
			
			Phase1DefeatCereza.SetActive(false);
			Phase2Cereza.SetActive(true);
			CurrFightState = Staters.FirstPhaseTransitioning;
		}
	}
	
	
	void MakeTheSackAppearM ()
	{
		tk2dSprite Sackam = TheSack.GetComponent<tk2dSprite>();
		// Copies the boss's scale, sprite scale, flip and position so the sack takes its exact
		// place. It is called after the boss is deactivated, but its transform and sprite are
		// still readable.
		TheSack.transform.localScale = MrStitches.transform.localScale;
		Sackam.scale = MrSpritter.scale;
		Sackam.FlipX = MrSpritter.FlipX;
		TheSack.transform.position = MrStitches.transform.position;
		TheSack.SetActive(true);
	}
	
	
	void Phase1DefeatedDialog2M ()
	{
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.InteractState = Explore_Movement.InteractingStates.Scared;
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.ThrowingUp;
			
			Explorer.TurnLightsM(true);
			CurrFightState = Staters.FirstPhaseDefeatFade;
		}
		else
		{
			CameraMan.IgnoreClampers = false;
			if (Dialogger.CurrentDialog >= 6)
				MakeStitchesPlayAnimM(14);
			else if (Dialogger.CurrentDialog >= 2)
				MakeStitchesPlayAnimM(19);
		}
	}
	
	
	void FirstCerezaWaitingM ()
	{
		// Waits for the phase-one Cereza, activated in Phase1DefeatedDialog1M, to report Arrived.
		if (FirstCerezaScr.CurrState == FirstSackDefeatCerezaScr.Staters.Arrived)
		{
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrFightState = Staters.FirstPhaseDefeatDialog2;
		}
	}


	void Phase1DefeatedDialog1M ()
	{
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Phase1DefeatCereza.SetActive(true);
			CurrFightState = Staters.FirstPhaseDefeatCereza;
		}
		else
			MakeStitchesPlayAnimM(14);
	}
	
	
	void StandingUpTalkingM ()
	{
		if (!Dialogger.enabled)
		{
			// Starts the fight: shows the title, switches the Elizabeth dialog objects, sets the
			// boss to Retreating and returns camera and control to the player.
			TitlePhase1.SetActive(true);
			
			PreFightElizabethDialog.SetActive(false);
			Phase1ElizabethDialog.SetActive(true);
			Phase2ElizabethDialog.SetActive(false);
			
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
			MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.Retreating;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrFightState = Staters.FightingPhase1;
		}
	}
	
	
	void FirstFadeOutM ()
	{
		// Fades out by Values[3] per frame; the boss was already swapped in while the screen was
		// covered.
		if (GuiColor.a > 0)
			GuiColor.a -= Values[3].ParamValue;
		else
		{
			Trackingtong.MakeTotalMusicBoxPlay2(Phase1Song, Phase1Metro, true, true, true);
			Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.LowerNormal);
			
			bool TrueAchi = true;
			for (int Q = 0; Q < MinionsPrefs.Length; ++Q)
				if (PlayerPrefs.GetInt(MinionsPrefs[Q]) != 1)
				{
					TrueAchi = false;
					break;
				}
			// Uses the same all-minions check as OnTriggerEnter. When it passes, trophy 38 is
			// unlocked and dialog 9 is used instead of 8.
			if (TrueAchi)
			{
				Trackingtong.UnlockTrophyM(38);
				Dialogger.Dialogs = Dialogs[9].Dialogs;
			}
			else
			{
				Dialogger.Dialogs = Dialogs[8].Dialogs;
			}
			
			Dialogger.enabled = true;
			CurrFightState = Staters.StandingTalking;
		}
	}
	
	
	void FirstFadeHoldM()
	{
		// Values[0] was set to now plus Values[4] when the fade-in finished.
		if (Time.time > Values[0].ParamValue)
		{
			Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
			CurrFightState = Staters.StandingUpFadeOut;
		}
	}
	
	
	void FirstFadeInM ()
	{
		// At full black, FirstFadeInM swaps the seated figure for the standing boss and re-centres
		// the camera anchor between boss and player.
		if (GuiColor.a < 1)
			GuiColor.a += Values[2].ParamValue * 2.25f;
		else
		{
			Values[0].ParamValue = Time.time + Values[4].ParamValue;
			SatStitches.SetActive(false);
			EntranceDoor.SetActive(false);
			MrStitches.SetActive(true);
			DialogAnchor.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
			CurrFightState = Staters.StandingUpFadeHold;
		}
	}
	
	
	void FirstTalkM ()
	{
		if (!Dialogger.enabled)
		{
			// Runs once the opening dialog ends: hides the scene title, plays Sounds[0] and starts
			// the StandingUpFadeIn, FadeHold, FadeOut and StandingTalking sequence.
			SceneTitler.SetActive(false);
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrFightState = Staters.StandingUpFadeIn;
		}
	}
	
	
	void FillSpritterAndMinatorM (GameObject Objt, ref tk2dSprite Spritte, ref tk2dSpriteAnimator Aminator)
	{
		// A null object leaves both ref arguments unchanged.
		if (Objt != null)
		{
			Spritte = Objt.GetComponent<tk2dSprite>();
			Aminator = Objt.GetComponent<tk2dSpriteAnimator>();
		}
	}
}
