/*
 * Runs a boss fight whose head, hat and two hands are driven by one per-frame state machine, in
 * either a scripted showcase mode or a real mode chosen from a PlayerPrefs value at start. Each
 * frame Update finds the player, lays out and moves the head between positions at the arena edges,
 * keeps eye animations and sprite sorting in step with the parts' states, and then runs the
 * handler for the current state. Memory is drained through ReduceMomory and refilled here; at zero
 * in real mode the parts glitch until memory is full again. At zero health the chain runs death
 * scream, white fade, final dialog, explosion, fade and scene load. Values[0] is one shared
 * deadline used by the start delay, head moves and the final hold, and the parts call back into
 * MakeFacingM, ShootingMakeFacingM and MoveManM.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PuzzleFightManagerScr : MonoBehaviour {
	public UnityEngine.Object FinalTalkScene;

	public TheEndsFightManagerScr SceneManager;

	public BossHealthPointsScript HeadHealthScr;

	/// <summary>
	/// Pref name and value compared with PlayerPrefs to decide on the real fight; the same
	/// comparison is repeated in Start, InactiveM and MakeGlitchedM.
	/// </summary>
	public PrefsBuilderScript RealFightPref;
	public GameObject SceneSwitchingObjt;

	public GameObject PlatformsObjt;
	public DialogPlatsSpawnerScr PlatsSpawnerScr;

	public GameObject FinalBoomer;

	public GameObject DialogObjt;
	/// <summary>
	/// Dialog component on DialogObjt; its enabled flag is polled as the sign that a dialog has
	/// closed.
	/// </summary>
	private DialogScript Dialogger;

	public PlayerTriPosHandler PosHandler;
	/// <summary>
	/// Memory gauge: filled in Start, lowered by ReduceMomory and raised by MemoryReplenishingM,
	/// which adds a fixed amount per call with no deltaTime, so the regen speeds are per-frame
	/// amounts.
	/// </summary>
	public float MaxMemory;
	public float CurrMemory;
	public float NormalRegenSpeed;
	public float GlitchRegenSpeed;

	/// <summary>
	/// Edge points of the arena, built once by PosBuilderM from PosHandler bounds with y 0; the
	/// head's height comes from HeadHeights instead.
	/// </summary>
	private Vector3 BackPos0;
	private Vector3 BackPos90;
	private Vector3 BackPos180;
	private Vector3 BackPos270;

	/// <summary>
	/// Start and end of the head's current lerp; the holder is rewritten every frame while at rest,
	/// so a move starts from the last resting spot.
	/// </summary>
	private Vector3 HeadPosHolder;
	private Vector3 HeadPosTarget;
	public GameObject HeadObj;
	/// <summary>
	/// Sprites cached in Start so SortingLayersHandlingM can set their sorting order each frame.
	/// </summary>
	private tk2dSprite HeadSpritter;
	private PuzzleHeadFightScr HeadScr;

	public GameObject HatObjt;
	private tk2dSprite HatSpritter;
	private PuzzleHatFightScr HatScr;

	public GameObject LeftHandObjt;
	private tk2dSprite LeftHandSpritter;
	private PuzzleHandFightScr LeftHandScr;

	public GameObject RightHandObjt;
	private tk2dSprite RightHandSpritter;
	private PuzzleHandFightScr RightHandScr;

	public Component BigCrashFab;

	/// <summary>
	/// Index into HeadHeights: 0 when the head faces or backs the camera, 1 when sideways, set
	/// every frame by PosMoverDetectM.
	/// </summary>
	private int CurrHeigh;

	/// <summary>
	/// Eye animator groups; during attacks the front sets follow their hand and the side sets
	/// follow the hat.
	/// </summary>
	public tk2dSpriteAnimator[] FrontLeftEyes;
	public tk2dSpriteAnimator[] FrontRightEyes;
	public tk2dSpriteAnimator[] SideLeftEyes;
	public tk2dSpriteAnimator[] SideRightEyes;

	public Component ScreenGlitchFab;

	public enum FacingDirections {FaceToCamera, RightSideToCamera, LeftSideToCamera, BackToCamera}
	public enum MovingStaters {AtPos, Moving}
	/// <summary>
	/// Head positions at the arena edges; MakeFacingM turns a position plus the player's rotation
	/// into a facing.
	/// </summary>
	public enum PuzzlePositions {Back0, Back90, Back180, Back270}
	/// <summary>
	/// Position the head is at; TargetPos is where a move is heading, and the two are equal
	/// whenever no move is running.
	/// </summary>
	public PuzzlePositions OverPos;

	private PuzzlePositions TargetPos;

	/// <summary>
	/// The ending runs DeathScreaming, FinalTalkPrep, FinalTalk, ExplodePrepping, Exploding,
	/// Fading, FinalFadeHolding, which is not the declaration order.
	/// </summary>
	public enum Staters {Idle, Choosing, Attacking, Moving, Glitched, Vulnerable, AttackPrepping, Inactive, Starting, DeathScreaming, ExplodePrepping, Exploding, Fading, FinalTalk, FinalTalkPrep, FinalFadeHolding}
	public Staters CurrState;

	/// <summary>
	/// Whether a head move is running; only AtPos lets MoveManM start a new one.
	/// </summary>
	private MovingStaters UberMover;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	/// <summary>
	/// Tuning numbers by index. Index 0 is a time deadline and index 1 a move start time, both
	/// written at run time; the rest are read as delays, speeds and offsets, and index 14 is read,
	/// so the list needs at least 15 entries.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Read through CurrHeigh, so at least two entries are needed.
	/// </summary>
	public List<FloatsBuilder> HeadHeights = new List<FloatsBuilder>();

	/// <summary>
	/// Showcase progress: one flag per demonstrated attack, set in order by ShowAttacksM; once the
	/// last flag is set the mock fight ends.
	/// </summary>
	public List<BoolsBuilder> AttackBoolers = new List<BoolsBuilder>();

	/// <summary>
	/// Eye clip names by index, 0 being the resting clip; indices up to 6 are read.
	/// </summary>
	public List<StringsBuilder> EyesAnims = new List<StringsBuilder>();

	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	/// <summary>
	/// Tint of the full-screen white overlay; only its alpha changes, stepped by GuiColorMakerM and
	/// set to 0 in Start.
	/// </summary>
	private Color GuiColor = Color.white;

	public Texture2D WhiteFilter;

	/// <summary>
	/// Helper used for the player lookup, random picks, sounds, music and trophies.
	/// </summary>
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	/// <summary>
	/// Player movement component; null until found, and every state handler reads it.
	/// </summary>
	private Explore_Movement Explorer;

	private bool CanFinalMove;
	private bool FirstHitted;
	/// <summary>
	/// Zero health only counts in FailSafesM and DeathDetectM while this is true; while it is
	/// false, Vulnerable refills memory twice as fast.
	/// </summary>
	public bool LeftFirstCombat;
	private bool FirstTalk;
	/// <summary>
	/// Cached in Start; AttackChoosingM reads it to pick showcase or random attacks.
	/// </summary>
	private bool RealFight;

	/// <summary>
	/// Everything set here is ready on the first frame, but the state handlers wait in UberM until
	/// the player is found.
	/// </summary>
	private void Start () {
		// Pools must exist before MemoryReplenishingM or SpawnCrashFabsAtM spawn from them.
		ObjectPool.CreatePool<Component>(ScreenGlitchFab);
		ObjectPool.CreatePool<Component>(BigCrashFab);

		Dialogger = DialogObjt.GetComponent<DialogScript>();

		CurrMemory = MaxMemory;

		DialogObjt.transform.position = new Vector3(0, .5f, 0);

		// Real fight: arm the start delay from Values[6] and go straight to Starting; otherwise
		// wait in Inactive for the opening dialog.
		if (PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue) {
			RealFight = true;
			Values[0].ParamValue = Time.time + Values[6].ParamValue;
			CurrState = Staters.Starting;
		} else {
			RealFight = false;
			CurrState = Staters.Inactive;
		}

		CurrHeigh = 0;

		OverPos = PuzzlePositions.Back0;
		TargetPos = OverPos;

		HeadSpritter = HeadObj.GetComponent<tk2dSprite>();
		HatSpritter = HatObjt.GetComponent<tk2dSprite>();
		LeftHandSpritter = LeftHandObjt.GetComponent<tk2dSprite>();
		RightHandSpritter = RightHandObjt.GetComponent<tk2dSprite>();

		HeadScr = HeadObj.GetComponent<PuzzleHeadFightScr>();
		HatScr = HatObjt.GetComponent<PuzzleHatFightScr>();
		LeftHandScr = LeftHandObjt.GetComponent<PuzzleHandFightScr>();
		RightHandScr = RightHandObjt.GetComponent<PuzzleHandFightScr>();

		// The overlay starts clear and is drawn only in ending states.
		GuiColor.a = 0;
	}

	private void Update () {
		UberM();
	}

	/// <summary>
	/// During the ending states, covers the whole screen with WhiteFilter tinted by GuiColor, so
	/// alpha 0 shows nothing and alpha 1 hides the scene.
	/// </summary>
	private void OnGUI() {
		if (CurrState == Staters.DeathScreaming || CurrState == Staters.ExplodePrepping || CurrState == Staters.Exploding || CurrState == Staters.Fading || CurrState == Staters.FinalTalkPrep || CurrState == Staters.FinalTalk || CurrState == Staters.FinalFadeHolding) {
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
		}
	}

	/// <summary>
	/// Until an Explore_Movement is found this only searches: first the player object, then on a
	/// later frame its component. Every handler below reads Explorer, so this guard keeps them from
	/// running early.
	/// </summary>
	private void UberM() {
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		} else {
			// Position, eyes and sorting run in every state, before the state handler can change
			// CurrState this frame.
			PosHandlerM();
			EyesAnimsManager();
			SortingLayersHandlingM();

			// Combat states refill memory at the normal rate and stay where they are; Glitched and
			// Vulnerable refill from zero and return to Idle when full. Ending states skip both
			// memory and fail-safes.
			switch (CurrState) {
				case Staters.Inactive:
					InactiveM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Starting:
					StartingM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Idle:
					FailSafesM();
					IdleM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Choosing:
					FailSafesM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Attacking:
					FailSafesM();
					AttackingM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Moving:
					FailSafesM();
					MemoryReplenishingM(NormalRegenSpeed, false);
					break;
				case Staters.Glitched:
					FailSafesM();
					DeathDetectM();
					MemoryReplenishingM(GlitchRegenSpeed, true);
					break;
				case Staters.Vulnerable:
					FailSafesM();
					DeathDetectM();
					// Before LeftFirstCombat is set, Vulnerable recovers at twice the glitch rate.
					if (!LeftFirstCombat) {
						MemoryReplenishingM(GlitchRegenSpeed*2, true);
					} else {
						MemoryReplenishingM(GlitchRegenSpeed, true);
					}
					break;
				case Staters.DeathScreaming:
					DeathScreamingM();
					break;
				case Staters.FinalTalkPrep:
					FinalTalkPrepM();
					break;
				case Staters.FinalTalk:
					FinalTalkM();
					break;
				case Staters.ExplodePrepping:
					ExplodePreppingM();
					break;
				case Staters.Exploding:
					ExplodingM();
					break;
				case Staters.Fading:
					FinalFadeM();
					break;
				case Staters.FinalFadeHolding:
					FinalFadeHoldingM();
					break;
			}
		}
	}

	/// <summary>
	/// Keeps the parts in line with the manager each frame. At zero health with LeftFirstCombat it
	/// forces Vulnerable; otherwise combat states pull the parts out of glitch and glitch states
	/// push them in, undoing any part that has drifted.
	/// </summary>
	private void FailSafesM() {
		if (HeadHealthScr.CurrentHp <= 0) {
			if (LeftFirstCombat) {
				if (CurrState != Staters.Vulnerable) {
					CurrState = Staters.Vulnerable;
				}
			}
		} else {
			switch (CurrState) {
				case Staters.Idle:
					MakeIdleIfGlitchingM();
					break;
				case Staters.Choosing:
					MakeIdleIfGlitchingM();
					break;
				case Staters.Attacking:
					MakeIdleIfGlitchingM();
					break;
				case Staters.Moving:
					MakeIdleIfGlitchingM();
					break;
				case Staters.Glitched:
					MakeGlitchedIfElseM();
					break;
				case Staters.Vulnerable:
					MakeGlitchedIfElseM();
					break;
			}
		}
	}

	/// <summary>
	/// The head is left alone if it is already in one of its three down states; otherwise it
	/// becomes InCombatIdle while the player is Fighting, else Glitched. The hat and hands only
	/// have Glitched.
	/// </summary>
	private void MakeGlitchedIfElseM() {
		if (HeadScr.CurrState != PuzzleHeadFightScr.Staters.Glitched && HeadScr.CurrState != PuzzleHeadFightScr.Staters.Hurting && HeadScr.CurrState != PuzzleHeadFightScr.Staters.InCombatIdle) {
			if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
				HeadScr.CurrState = PuzzleHeadFightScr.Staters.InCombatIdle;
			} else {
				HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
			}
		}
		if (HatScr.CurrState != PuzzleHatFightScr.Staters.Glitched) {
			HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
		}
		if (LeftHandScr.CurrState != PuzzleHandFightScr.Staters.Glitched) {
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
		}
		if (RightHandScr.CurrState != PuzzleHandFightScr.Staters.Glitched) {
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
		}
	}

	/// <summary>
	/// Reverse of MakeGlitchedIfElseM: only parts in a down state are reset to Idle, so an attack
	/// in progress is not cut short.
	/// </summary>
	private void MakeIdleIfGlitchingM() {
		if (HeadScr.CurrState == PuzzleHeadFightScr.Staters.Glitched || HeadScr.CurrState == PuzzleHeadFightScr.Staters.Hurting || HeadScr.CurrState == PuzzleHeadFightScr.Staters.InCombatIdle) {
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Idle;
		}
		if (HatScr.CurrState == PuzzleHatFightScr.Staters.Glitched) {
			HatScr.CurrState = PuzzleHatFightScr.Staters.Idle;
		}
		if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched) {
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Idle;
		}
		if (RightHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched) {
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Idle;
		}
	}

	/// <summary>
	/// Waits for the deadline armed in FinalFadeM from Values[14], then loads the final scene by
	/// name.
	/// </summary>
	private void FinalFadeHoldingM() {
		if (Time.time > Values[0].ParamValue) {
			Application.LoadLevel("The Final Talk Scene");
		}
	}

	/// <summary>
	/// During the final talk, explosion and fade every part sits at -1. Otherwise the head's facing
	/// decides: facing the camera puts the head at -1 under the others at 0, its back puts all at
	/// +1, and a side view puts the hat at -2 and lifts one hand to +1 while pushing the other to
	/// -2 when that hand is in a state accepted by CheckPuzzleHandForModdM.
	/// </summary>
	private void SortingLayersHandlingM() {
		if (CurrState == Staters.FinalTalk || CurrState == Staters.ExplodePrepping || CurrState == Staters.Exploding || CurrState == Staters.Fading) {
			MakeSpritterSortingLayerM(ref HeadSpritter, -1);
			MakeSpritterSortingLayerM(ref HatSpritter, -1);
			MakeSpritterSortingLayerM(ref LeftHandSpritter, -1);
			MakeSpritterSortingLayerM(ref RightHandSpritter, -1);
		} else {
			switch (HeadScr.FacingDirection) {
				case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1);
					MakeSpritterSortingLayerM(ref HatSpritter, +0);
					MakeSpritterSortingLayerM(ref LeftHandSpritter, +0);
					MakeSpritterSortingLayerM(ref RightHandSpritter, +0);
					break;
				case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1);
					MakeSpritterSortingLayerM(ref HatSpritter, -2);
					if (CheckPuzzleHandForModdM(LeftHandScr)) {
						MakeSpritterSortingLayerM(ref LeftHandSpritter, +1);
					} else {
						MakeSpritterSortingLayerM(ref LeftHandSpritter, -1);
					}
					if (CheckPuzzleHandForModdM(RightHandScr)) {
						MakeSpritterSortingLayerM(ref RightHandSpritter, -2);
					} else {
						MakeSpritterSortingLayerM(ref RightHandSpritter, -1);
					}
					break;
				case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1);
					MakeSpritterSortingLayerM(ref HatSpritter, -2);
					if (CheckPuzzleHandForModdM(LeftHandScr)) {
						MakeSpritterSortingLayerM(ref LeftHandSpritter, -2);
					} else {
						MakeSpritterSortingLayerM(ref LeftHandSpritter, -1);
					}
					if (CheckPuzzleHandForModdM(RightHandScr)) {
						MakeSpritterSortingLayerM(ref RightHandSpritter, +1);
					} else {
						MakeSpritterSortingLayerM(ref RightHandSpritter, -1);
					}
					break;
				case PuzzleFightManagerScr.FacingDirections.BackToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, +1);
					MakeSpritterSortingLayerM(ref HatSpritter, +1);
					MakeSpritterSortingLayerM(ref LeftHandSpritter, +1);
					MakeSpritterSortingLayerM(ref RightHandSpritter, +1);
					break;
			}
		}
	}

	/// <summary>
	/// True for the seven listed hand states, Idle and Glitched among them; any other state leaves
	/// that hand at -1 in side views.
	/// </summary>
	private bool CheckPuzzleHandForModdM(PuzzleHandFightScr Hander) {
		var a = false;
		if (Hander.CurrState == PuzzleHandFightScr.Staters.AfterShoot || Hander.CurrState == PuzzleHandFightScr.Staters.Beaming || Hander.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || Hander.CurrState == PuzzleHandFightScr.Staters.Ending || Hander.CurrState == PuzzleHandFightScr.Staters.Glitched || Hander.CurrState == PuzzleHandFightScr.Staters.Idle || Hander.CurrState == PuzzleHandFightScr.Staters.MovingToBeam) {
			a = true;
		}

		return a;
	}

	/// <summary>
	/// Assigns only when the order differs, so an unchanged value causes no write.
	/// </summary>
	private void MakeSpritterSortingLayerM(ref tk2dSprite Spritter, int MakeLayer) {
		if (Spritter.SortingOrder != MakeLayer) {
			Spritter.SortingOrder = MakeLayer;
		}
	}

	/// <summary>
	/// Runs after the explosion: music volume follows the overlay alpha while the overlay rises.
	/// Once it is fully white, the music box and its two extra sources are muted, the sphere stops
	/// growing, the player is parented to this object, a trophy is unlocked and the hold deadline
	/// is armed.
	/// </summary>
	private void FinalFadeM() {
		Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
		if (GuiColorMakerM(true, Values[13].ParamValue*Time.deltaTime)) {
			var a = Trackingtong.MusicBoxFinder();
			a.GetComponent<AudioSource>().mute = true;
            a.BattleSoul.mute = true;
            a.BeatSoul.mute = true;
			FinalBoomer.GetComponent<FinalPuzzleSphereScr>().SlowGrowSpeed = 0;
			PlayerS.transform.parent = transform;
			Trackingtong.UnlockTrophyM(41);
			Values[0].ParamValue = Time.time + Values[14].ParamValue;
			CurrState = Staters.FinalFadeHolding;
		}
	}

	/// <summary>
	/// The first frame switches the player to Interacting and shows the sphere; later frames wait
	/// until its x scale passes FastBoomSize, then start Fading.
	/// </summary>
	private void ExplodingM() {
		if (!FinalBoomer.activeInHierarchy) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			FinalBoomer.SetActive(true);
		} else {
			if (FinalBoomer.transform.localScale.x > FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastBoomSize) {
				CurrState = Staters.Fading;
			}
		}
	}

	/// <summary>
	/// Holds every part in Ending each frame until the head reports Died.
	/// </summary>
	private void ExplodePreppingM() {
		if (HeadScr.Died) {
			CurrState = Staters.Exploding;
		} else {
			HatScr.CurrState = PuzzleHatFightScr.Staters.Ending;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Ending;
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Ending;
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Ending;
		}
	}

	/// <summary>
	/// The dialog disabling itself marks the end of the talk.
	/// </summary>
	private void FinalTalkM() {
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.ExplodePrepping;
		}
	}

	/// <summary>
	/// Fades the overlay back to clear at Values[10], then opens the final dialog loaded in
	/// DeathScreamingM.
	/// </summary>
	private void FinalTalkPrepM() {
		if (GuiColorMakerM(false, Values[10].ParamValue)) {
			Dialogger.enabled = true;
			CurrState = Staters.FinalTalk;
		}
	}

	/// <summary>
	/// The Interacting check lets the scream play only once, because the same step sets the player
	/// to Interacting. Each frame the parts are held in hurt and glitch states while the overlay
	/// rises at Values[9]; once it is white, the player is turned to Normal0 and centred in the
	/// arena, the dialog is moved to them and Dialogs[2] is loaded.
	/// </summary>
	private void DeathScreamingM() {
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
		
		HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
		HeadScr.CurrState = PuzzleHeadFightScr.Staters.Hurting;
		LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
		RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;

		if (GuiColorMakerM(true, Values[9].ParamValue)) {
			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
			PlayerS.transform.position = new Vector3(PosHandler.MiddleX, PlayerS.transform.position.y, PosHandler.MiddleZ);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			CurrState = Staters.FinalTalkPrep;
		}
	}

	/// <summary>
	/// Steps alpha by Speed times deltaTime and returns true only on a call where the limit was
	/// already reached, one frame after the last step. Example: rising at speed 2 and 60 frames per
	/// second adds about 0.033 per call, reaches 1 after about 30 calls and returns true on the
	/// next. At full white it also clears the dialog platforms and hides their GUI on each call.
	/// </summary>
	private bool GuiColorMakerM(bool Rise, float Speed) {
		bool a = false;
		if (Rise) {
			if (GuiColor.a >= 1) {
				PlatsSpawnerScr.ClearPlatsM();
				if (PlatsSpawnerScr.gameObject.GetComponent<DialogPlatsVisualGuiScr>()) {
					PlatsSpawnerScr.gameObject.GetComponent<DialogPlatsVisualGuiScr>().enabled = false;
				}
				a = true;
			} else {
				GuiColor.a += Speed*Time.deltaTime;
			}
		} else {
			if (GuiColor.a <= 0) {
				a = true;
			} else {
				GuiColor.a -= Speed*Time.deltaTime;
			}
		}
		return a;
	}

	/// <summary>
	/// Starts the ending only when health is gone, LeftFirstCombat is set and the player is
	/// Fighting; resetting alpha gives the white fade a clean start from clear.
	/// </summary>
	private void DeathDetectM() {
		if (HeadHealthScr.CurrentHp <= 0) {
			if (LeftFirstCombat) {
				if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
					if (CurrState != Staters.DeathScreaming && CurrState != Staters.ExplodePrepping && CurrState != Staters.Exploding && CurrState != Staters.Fading && CurrState != Staters.FinalTalkPrep && CurrState != Staters.FinalTalk) {
						GuiColor.a = 0;
						CurrState = Staters.DeathScreaming;
					}
				}
			}
		}
	}

	/// <summary>
	/// While the opening dialog runs, real mode holds memory at zero and mock mode keeps the player
	/// Interacting. When the dialog closes, mock mode arms the Values[6] start delay and real mode
	/// drops to Glitched, where memory refills from zero.
	/// </summary>
	private void InactiveM() {
		if (!Dialogger.enabled) {
			if (PlayerPrefs.GetInt(RealFightPref.PrefName) != RealFightPref.PrefValue) {
				Values[0].ParamValue = Time.time + Values[6].ParamValue;
				CurrState = Staters.Starting;
			} else {
				CurrState = Staters.Glitched;
			}
		} else {
			if (PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue) {
				CurrMemory = 0;
			} else {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
	}

	/// <summary>
	/// A round ends only when all four parts are back to Idle; a Values[7] pause in Starting then
	/// comes before Idle chooses again.
	/// </summary>
	private void AttackingM() {
		var a = true;
		if (HatScr.CurrState != PuzzleHatFightScr.Staters.Idle) {
			a = false;
		}
		if (HeadScr.CurrState != PuzzleHeadFightScr.Staters.Idle) {
			a = false;
		}
		if (LeftHandScr.CurrState != PuzzleHandFightScr.Staters.Idle) {
			a = false;
		}
		if (RightHandScr.CurrState != PuzzleHandFightScr.Staters.Idle) {
			a = false;
		}

		if (a) {
			Values[0].ParamValue = Time.time + Values[7].ParamValue;
			CurrState = Staters.Starting;
		}
	}

	/// <summary>
	/// Empty memory glitches the boss in real mode; otherwise a move check and a new attack happen
	/// in the same frame, and the attack choice leaves Idle.
	/// </summary>
	private void IdleM() {
		if (CurrMemory <= 0) {
			MakeGlitchedM();
		} else {
			CheckIfHaveToMoveM();
			AttackChoosingM();
		}
	}

	/// <summary>
	/// In mock mode empty memory has no effect and the fight carries on.
	/// </summary>
	private void MakeGlitchedM() {
		if (PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue) {
			HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
			HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			CurrState = Staters.Glitched;
		} else {
			CheckIfHaveToMoveM();
			AttackChoosingM();
		}
	}

	/// <summary>
	/// Random.Range with int arguments returns 0 to 2999, so the test passes 1001 times in 3000,
	/// about a third of the frames on which the case holds. Both branches set current and target to
	/// Back0 and mark a move running, which PosMoverDetectM ends once the head reports AtPos.
	/// </summary>
	private void CheckIfHaveToMoveM() {
		if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0) {
			if (OverPos == PuzzlePositions.Back180) {
				if (Random.Range(0, 3000) <= 1000) {
					OverPos = PuzzlePositions.Back0;
					TargetPos = PuzzlePositions.Back0;
					UberMover = MovingStaters.Moving;
				}
			}
		} else {
			if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180) {
				if (OverPos == PuzzlePositions.Back0) {
					if (Random.Range(0, 3000) <= 1000) {
						OverPos = PuzzlePositions.Back0;
						TargetPos = PuzzlePositions.Back0;
						UberMover = MovingStaters.Moving;
					}
				}
			}
		}
	}

	/// <summary>
	/// Leaves for Idle once the Values[0] deadline passes; head moves write the same value, so a
	/// move started meanwhile shifts this deadline too.
	/// </summary>
	private void StartingM() {
		if (Time.time > Values[0].ParamValue) {
			CurrState = Staters.Idle;
		}
	}

	/// <summary>
	/// In the normal mode memory grows only while strictly between 0 and MaxMemory, so once drained
	/// to 0 it stays there until Idle glitches the boss, and overshoot is clamped next call. In the
	/// from-zero mode growth starts at 0, and reaching MaxMemory ends the glitch: a screen glitch
	/// spawns, state returns to Idle, a Fighting player goes back to Exploring and platforms are
	/// cleared. Example: MaxMemory 100 at rate 0.5 takes 200 calls from empty.
	/// </summary>
	private void MemoryReplenishingM(float MemoryRegenSpeed, bool FromZero) {
		if (false == FromZero) {
			if (CurrMemory > 0 && CurrMemory < MaxMemory) {
				CurrMemory += MemoryRegenSpeed;
			} else {
				if (CurrMemory <= 0) {
					CurrMemory = 0;
				} else {
					if (CurrMemory >= MaxMemory) {
						CurrMemory = MaxMemory;
					}
				}
			}
		} else {
			if (CurrMemory >= 0 && CurrMemory < MaxMemory) {
				CurrMemory += MemoryRegenSpeed;
			} else {
				if (CurrMemory < 0) {
					CurrMemory = 0;
				} else {
					if (CurrMemory >= MaxMemory) {
						ObjectPool.Spawn<Component>(ScreenGlitchFab);
						CurrMemory = MaxMemory;
						CurrState = Staters.Idle;
						if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
							Explorer.Over_State = Explore_Movement.Player_States.Exploring;
						}
						PlatsSpawnerScr.ClearPlatsM();
					}
				}
			}
		}
	}

	private void TestingM() {
	}

	/// <summary>
	/// Mock mode steps through the showcase until the last AttackBoolers flag is set, then sets the
	/// parts to Glitched, leaves the manager Inactive and calls EndTheMockFightM. Real mode picks
	/// random attacks.
	/// </summary>
	private void AttackChoosingM() {
		if (!RealFight) {
			if (AttackBoolers[AttackBoolers.Count-1].Booler) {
				HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;
				HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
				LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
				RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
				CurrState = Staters.Glitched;
				CurrState = Staters.Inactive;
				SceneManager.EndTheMockFightM();
			} else {
				ShowAttacksM();
			}
		} else {
			StandardAttackChoosingM();
		}
	}

	/// <summary>
	/// b is MaxHp divided by 3, and the random index 0 to 3 picks a group size per health band.
	/// Example with MaxHp 300 and b 100: above 200 always single; above 100 up to 200, indices 0
	/// and 1 give double and 2 and 3 single; 100 or less gives double except index 2, which gives
	/// triple. The state becomes Attacking whatever index comes back.
	/// </summary>
	private void StandardAttackChoosingM() {
		var a = 0;
		var b = HeadHealthScr.MaxHp/3;
		a = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
		if (HeadHealthScr.CurrentHp > b*2) {
			switch (a) {
				case 0:
					SingleAttackChooser();
					break;
				case 1:
					SingleAttackChooser();
					break;
				case 2:
					SingleAttackChooser();
					break;
				case 3:
					SingleAttackChooser();
					break;
			}
		} else {
			if (HeadHealthScr.CurrentHp > b && HeadHealthScr.CurrentHp <= b*2) {
				switch (a) {
					case 0:
						DoubleAttackChooser();
						break;
					case 1:
						DoubleAttackChooser();
						break;
					case 2:
						SingleAttackChooser();
						break;
					case 3:
						SingleAttackChooser();
						break;
				}
			} else {
				switch (a) {
					case 0:
						DoubleAttackChooser();
						break;
					case 1:
						DoubleAttackChooser();
						break;
					case 2:
						TripleAttackChooser();
						break;
					case 3:
						DoubleAttackChooser();
						break;
				}
			}
		}
		CurrState = Staters.Attacking;
	}

	// ReSharper disable once InconsistentNaming
	private void KillerAttacksChooser() {
		// Index 0 to 15 picks a combination that always includes the head's shockwave; cases 10
		// and 13 call only the left hand's shooters move in place of two hand moves.
		var a = Trackingtong.RandomizerMethod(16, 0, 32000, 0);
		switch (a) {
			case 0:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 1:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 2:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 3:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 4:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 5:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 6:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 7:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 8:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 9:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 10:
				LeftHandScr.MakeShootersM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 11:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 12:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 13:
				LeftHandScr.MakeShootersM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 14:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 15:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
		}
	}

	private void TripleAttackChooser() {
		// Index 0 to 35 picks three moves from different parts; an index outside the cases starts
		// nothing while the caller still enters Attacking.
		var a = Trackingtong.RandomizerMethod(36, 0, 72000, 0);
		switch (a) {
			case 0:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				break;
			case 1:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				break;
			case 2:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				break;
			case 3:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				break;
			case 4:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				break;
			case 5:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				break;
			case 6:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				break;
			case 7:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				break;
			case 8:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				break;
			case 9:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				break;
			case 10:
				LeftHandScr.MakeShootersM();
				HatScr.MakeBombingM();
				break;
			case 11:
				LeftHandScr.MakeShootersM();
				HatScr.MakeDiceM();
				break;
			case 12:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				break;
			case 13:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				break;
			case 14:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				HeadScr.MakeShockwavingM();
				break;
			case 15:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				HeadScr.MakeShockwavingM();
				break;
			case 16:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				HeadScr.MakeShockwavingM();
				break;
			case 17:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				HeadScr.MakeShockwavingM();
				break;
			case 18:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				HeadScr.MakeShockwavingM();
				break;
			case 19:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				HeadScr.MakeShockwavingM();
				break;
			case 20:
				LeftHandScr.MakeShootersM();
				HeadScr.MakeShockwavingM();
				break;
			case 21:
				LeftHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 22:
				LeftHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 23:
				LeftHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 24:
				LeftHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 25:
				LeftHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 26:
				LeftHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 27:
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 28:
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 29:
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 30:
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 31:
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
			case 32:
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 33:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				HatScr.MakeBombingM();
				break;
			case 34:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				HatScr.MakeDiceM();
				break;
			case 35:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				HeadScr.MakeShockwavingM();
				break;
		}
	}

	private void DoubleAttackChooser() {
		// Index 0 to 23 picks two moves, each from a different part.
		var a = Trackingtong.RandomizerMethod(24, 0, 48000, 0);
		switch (a) {
			case 0:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSingleShooterM();
				break;
			case 1:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeSmashingM();
				break;
			case 2:
				LeftHandScr.MakeSingleShooterM();
				RightHandScr.MakeRocketM();
				break;
			case 3:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeRocketM();
				break;
			case 4:
				LeftHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				break;
			case 5:
				LeftHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				break;
			case 6:
				LeftHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				break;
			case 7:
				RightHandScr.MakeRocketM();
				HatScr.MakeDiceM();
				break;
			case 8:
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeDiceM();
				break;
			case 9:
				RightHandScr.MakeSmashingM();
				HatScr.MakeDiceM();
				break;
			case 10:
				LeftHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				break;
			case 11:
				LeftHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				break;
			case 12:
				LeftHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				break;
			case 13:
				RightHandScr.MakeRocketM();
				HatScr.MakeBombingM();
				break;
			case 14:
				RightHandScr.MakeSingleShooterM();
				HatScr.MakeBombingM();
				break;
			case 15:
				RightHandScr.MakeSmashingM();
				HatScr.MakeBombingM();
				break;
			case 16:
				LeftHandScr.MakeRocketM();
				HeadScr.MakeShockwavingM();
				break;
			case 17:
				LeftHandScr.MakeSingleShooterM();
				HeadScr.MakeShockwavingM();
				break;
			case 18:
				LeftHandScr.MakeSmashingM();
				HeadScr.MakeShockwavingM();
				break;
			case 19:
				RightHandScr.MakeRocketM();
				HeadScr.MakeShockwavingM();
				break;
			case 20:
				RightHandScr.MakeSingleShooterM();
				HeadScr.MakeShockwavingM();
				break;
			case 21:
				RightHandScr.MakeSmashingM();
				HeadScr.MakeShockwavingM();
				break;
			case 22:
				HatScr.MakeDiceM();
				HeadScr.MakeShockwavingM();
				break;
			case 23:
				HatScr.MakeBombingM();
				HeadScr.MakeShockwavingM();
				break;
		}
	}

	private void SingleAttackChooser() {
		// Index 0 to 6 picks one move; the paired hand cases give both hands the same move.
		// ShowAttacksM uses the same order.
		var a = Trackingtong.RandomizerMethod(7, 0, 14000, 0);
		switch (a) {
			case 0:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				break;
			case 1:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				break;
			case 2:
				LeftHandScr.MakeShootersM();
				break;
			case 3:
				HatScr.MakeDiceM();
				break;
			case 4:
				HatScr.MakeBombingM();
				break;
			case 5:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				break;
			case 6:
				HeadScr.MakeShockwavingM();
				break;
		}
	}

	/// <summary>
	/// Finds the first unset flag, sets it and runs the attack at that index, so each Idle round
	/// shows the next attack. With more than seven flags, an index past 6 starts nothing but still
	/// enters Attacking, which then waits only for the parts to be Idle.
	/// </summary>
	private void ShowAttacksM() {
		var a = 0;
		for (var i = 0; i < AttackBoolers.Count; i++) {
			if (!AttackBoolers[i].Booler) {
				a = i;
				AttackBoolers[i].Booler = true;
				break;
			}
		}
		switch (a) {
			case 0:
				LeftHandScr.MakeRocketM();
				RightHandScr.MakeRocketM();
				break;
			case 1:
				LeftHandScr.MakeSmashingM();
				RightHandScr.MakeSmashingM();
				break;
			case 2:
				LeftHandScr.MakeShootersM();
				break;
			case 3:
				HatScr.MakeDiceM();
				break;
			case 4:
				HatScr.MakeBombingM();
				break;
			case 5:
				LeftHandScr.MakeBeamingM();
				RightHandScr.MakeBeamingM();
				break;
			case 6:
				HeadScr.MakeShockwavingM();
				break;
		}
		CurrState = Staters.Attacking;
	}

	/// <summary>
	/// During attacks each front set follows its hand and the side sets follow the hat; in all
	/// other states every set plays the resting clip.
	/// </summary>
	private void EyesAnimsManager() {
		if (CurrState == Staters.Attacking) {
			HandEyesStateCheckerM(LeftHandScr, FrontLeftEyes);
			HandEyesStateCheckerM(RightHandScr, FrontRightEyes);
			HatEyesStateChecker(SideLeftEyes);
			HatEyesStateChecker(SideRightEyes);
		} else {
			MakeEyesAnim(FrontLeftEyes, EyesAnims[0].Text);
			MakeEyesAnim(FrontRightEyes, EyesAnims[0].Text);
			MakeEyesAnim(SideLeftEyes, EyesAnims[0].Text);
			MakeEyesAnim(SideRightEyes, EyesAnims[0].Text);
		}
	}

	/// <summary>
	/// Clip 1 for rockets, 2 for smashes, 3 for shots and 6 for beams; any other hand state falls
	/// back to the hat's clip.
	/// </summary>
	private void HandEyesStateCheckerM(PuzzleHandFightScr Hand, tk2dSpriteAnimator[] Minatores) {
		if (Hand.CurrState == PuzzleHandFightScr.Staters.RocketPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Rocketting) {
			MakeEyesAnim(Minatores, EyesAnims[1].Text);
		} else {
			if (Hand.CurrState == PuzzleHandFightScr.Staters.SmashPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Smashing || Hand.CurrState == PuzzleHandFightScr.Staters.SmashRising) {
				MakeEyesAnim(Minatores, EyesAnims[2].Text);
			} else {
				if (Hand.CurrState == PuzzleHandFightScr.Staters.ShootPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Shooting || Hand.CurrState == PuzzleHandFightScr.Staters.AfterShoot) {
					MakeEyesAnim(Minatores, EyesAnims[3].Text);
				} else {
					if (Hand.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Beaming) {
						MakeEyesAnim(Minatores, EyesAnims[6].Text);
					} else {
						HatEyesStateChecker(Minatores);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clip 5 while the hat tracks a bomb, 4 while it tracks a die, else the resting clip.
	/// </summary>
	private void HatEyesStateChecker(tk2dSpriteAnimator[] Aminatores) {
		if (HatScr.CurrState == PuzzleHatFightScr.Staters.BombTracking) {
			MakeEyesAnim(Aminatores, EyesAnims[5].Text);
		} else {
			if (HatScr.CurrState == PuzzleHatFightScr.Staters.DieTracking) {
				MakeEyesAnim(Aminatores, EyesAnims[4].Text);
			} else {
				MakeEyesAnim(Aminatores, EyesAnims[0].Text);
			}
		}
	}

	/// <summary>
	/// Starts the clip only on animators not already playing it, so calling this every frame does
	/// not restart the animation.
	/// </summary>
	private void MakeEyesAnim(IEnumerable<tk2dSpriteAnimator> Amminators, string Anim) {
		foreach (var a in Amminators) {
			if (!a.IsPlaying(Anim)) {
				a.Play(Anim);
			}
		}
	}

	/// <summary>
	/// Called by the parts with their position to get a facing. It repeats the player lookup of
	/// UberM, so until the player is found Dir is left unchanged. The four arguments to MakeIfDirM
	/// are the facings for player rotations 0, 90, 180 and 270; example: at Back90 with the player
	/// at Left90 the result is FaceToCamera. Back0 and Back180 share one table here.
	/// </summary>
	public void MakeFacingM(ref FacingDirections Dir, PuzzlePositions Pooser) {
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		} else { 
			switch (Pooser) {
				case PuzzlePositions.Back0:
					Dir = MakeIfDirM(FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera);
					break;
				case PuzzlePositions.Back90:
					Dir = MakeIfDirM(FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera);
					break;
				case PuzzlePositions.Back180:
					Dir = MakeIfDirM(FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera);
					break;
				case PuzzlePositions.Back270:
					Dir = MakeIfDirM(FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera);
					break;
			}
		}
	}

	/// <summary>
	/// Same as MakeFacingM except at Back180, where the table is turned by two steps: with the
	/// player at Normal0 the result is BackToCamera instead of FaceToCamera.
	/// </summary>
	public void ShootingMakeFacingM(ref FacingDirections Dir, PuzzlePositions Pooser, PuzzleHandFightScr.Hands Handy) {
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		} else {
			switch (Pooser) {
				case PuzzlePositions.Back0:
					Dir = MakeIfDirM(FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera);
					break;
				case PuzzlePositions.Back90:
					Dir = MakeIfDirM(FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera);
					break;
				case PuzzlePositions.Back180:
					Dir = MakeIfDirM(FacingDirections.BackToCamera, FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera, FacingDirections.LeftSideToCamera);
					break;
				case PuzzlePositions.Back270:
					Dir = MakeIfDirM(FacingDirections.LeftSideToCamera, FacingDirections.BackToCamera, FacingDirections.RightSideToCamera, FacingDirections.FaceToCamera);
					break;
			}
		}
	}

	/// <summary>
	/// Maps the player's rotation to one of the four given facings; any other rotation value yields
	/// FaceToCamera.
	/// </summary>
	private FacingDirections MakeIfDirM(FacingDirections If0, FacingDirections If90, FacingDirections If180, FacingDirections If270) {
		var a = FacingDirections.FaceToCamera;

		switch (Explorer.CurrRott) {
			case Explore_Movement.PlayerRotts.Normal0:
				a = If0;
				break;
			case Explore_Movement.PlayerRotts.Left90:
				a = If90;
				break;
			case Explore_Movement.PlayerRotts.Back180:
				a = If180;
				break;
			case Explore_Movement.PlayerRotts.Right270:
				a = If270;
				break;
		}

		return a;
	}

	/// <summary>
	/// The edge points are built before any movement logic runs.
	/// </summary>
	private void PosHandlerM() {
		if (BuildedPoosers == false) {
			PosBuilderM();
		} else {
			PosMoverDetectM();
		}
	}

	/// <summary>
	/// Public entry for starting a head move, ignored while one is running. The random index picks
	/// an edge and a target 1.4 units beyond it at the current height; two of the four indices pick
	/// Back0 and none picks Back180. If the target equals the current position nothing starts;
	/// otherwise the move runs from now to now plus Values[4] and both the head and this manager
	/// are marked Moving.
	/// </summary>
	public void MoveManM() {
		if (UberMover == MovingStaters.AtPos) {
			var a = Trackingtong.RandomizerMethod(4, 0, 4000, 0);
			switch (a) {
				case 0:
					TargetPos = PuzzlePositions.Back0;
					HeadScr.MovingPos = new Vector3(PosHandler.MiddleX, HeadHeights[CurrHeigh].ParamValue, PosHandler.MaxZ + 1.4f);
					break;
				case 1:
					TargetPos = PuzzlePositions.Back90;
					HeadScr.MovingPos = new Vector3(PosHandler.MaxX + 1.4f, HeadHeights[CurrHeigh].ParamValue, PosHandler.MiddleZ);
					break;
				case 2:
					TargetPos = PuzzlePositions.Back0;
					HeadScr.MovingPos = new Vector3(PosHandler.MiddleX, HeadHeights[CurrHeigh].ParamValue, PosHandler.MaxZ + 1.4f);
					break;
				case 3:
					TargetPos = PuzzlePositions.Back270;
					HeadScr.MovingPos = new Vector3(PosHandler.MinX - 1.4f, HeadHeights[CurrHeigh].ParamValue, PosHandler.MiddleZ);
					break;
			}
			if (TargetPos != OverPos) {
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				HeadPosTarget = HeadScr.MovingPos;
				HeadScr.MoveState = MovingStaters.Moving;
				UberMover = MovingStaters.Moving;
			}
		}
	}

	/// <summary>
	/// The height index follows the facing before either branch reads HeadHeights. At rest the head
	/// is placed each frame; while moving, arrival is checked before the lerp step.
	/// </summary>
	private void PosMoverDetectM() {
		if (HeadScr.FacingDirection == FacingDirections.FaceToCamera || HeadScr.FacingDirection == FacingDirections.BackToCamera) {
			CurrHeigh = 0;
		} else {
			CurrHeigh = 1;
		}
		switch (UberMover) {
			case MovingStaters.AtPos:
				MakeHeadPosM();
				break;
			case MovingStaters.Moving:
				CheckIfAllArrivedM();
				HeadMoverM();
				break;
		}
	}

	/// <summary>
	/// InverseLerp clamps progress to 0..1 between the move's start and end times. Example: start
	/// 10 s, end 12 s, now 11 s gives 0.5, so the head's position state switches to the target and
	/// the head sits halfway. After 12 s progress stays at 1 until the head reports arrival.
	/// </summary>
	private void HeadMoverM() {
		var a = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
		if (a >= 0.5f) {
			HeadScr.PooserState = TargetPos;
		}
		HeadScr.CurrPos = Vector3.Lerp(HeadPosHolder, HeadPosTarget, a);
	}

	/// <summary>
	/// The rest spot is the head's edge point pushed out by Values[2] when facing or backing the
	/// camera, or by Values[3] when sideways, plus Values[5] while the left hand beams or minus
	/// Values[8] while it is glitched; both side facings check only the left hand. The head is
	/// snapped there in idle, glitch, hurt and ending states; while shockwaving only x and z are
	/// set, keeping its own height.
	/// </summary>
	private void MakeHeadPosM() {
		switch (HeadScr.FacingDirection) {
			case FacingDirections.FaceToCamera:
				HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[2].ParamValue);
				break;
			case FacingDirections.LeftSideToCamera:
				if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming) {
					HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue + Values[5].ParamValue);
				} else {
					if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched) {
						HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue - Values[8].ParamValue);
					} else {
						HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue);
					}
				}
				break;
			case FacingDirections.RightSideToCamera:
				if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming) {
					HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue + Values[5].ParamValue);
				} else {
					if (LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched) {
						HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue - Values[8].ParamValue);
					} else {
						HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue);
					}
				}
				break;
			case FacingDirections.BackToCamera:
				HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[2].ParamValue);
				break;
		}

		switch (HeadScr.CurrState) {
			case PuzzleHeadFightScr.Staters.Idle:
				HeadScr.CurrPos = HeadPosHolder;
				break;
			case PuzzleHeadFightScr.Staters.Glitched:
				HeadScr.CurrPos = HeadPosHolder;
				break;
			case PuzzleHeadFightScr.Staters.Hurting:
				HeadScr.CurrPos = HeadPosHolder;
				break;
			case PuzzleHeadFightScr.Staters.InCombatIdle:
				HeadScr.CurrPos = HeadPosHolder;
				break;
			case PuzzleHeadFightScr.Staters.Shockwaving:
				HeadScr.CurrPos = new Vector3(HeadPosHolder.x, HeadScr.CurrPos.y, HeadPosHolder.z);
				break;
			case PuzzleHeadFightScr.Staters.Ending:
				HeadScr.CurrPos = HeadPosHolder;
				break;
		}
	}

	/// <summary>
	/// Builds a point at the given edge with height HeadHeights[CurrHeigh]; the offset is added to
	/// z at Back0, to x at Back90 and taken from x at Back270, and Back180 uses BackPos0. Example:
	/// BackPos90.x 5 with offset 2 gives x 7.
	/// </summary>
	private Vector3 PosMakerM(PuzzlePositions Poster, float Offset) {
		Vector3 a;
		a = new Vector3();

		switch (Poster) {
			case PuzzlePositions.Back0:
				a = new Vector3(BackPos0.x, HeadHeights[CurrHeigh].ParamValue, BackPos0.z + Offset);
				break;
			case PuzzlePositions.Back90:
				a = new Vector3(BackPos90.x + Offset, HeadHeights[CurrHeigh].ParamValue, BackPos90.z);
				break;
			case PuzzlePositions.Back180:
				a = new Vector3(BackPos0.x, HeadHeights[CurrHeigh].ParamValue, BackPos0.z + Offset);
				break;
			case PuzzlePositions.Back270:
				a = new Vector3(BackPos270.x - Offset, HeadHeights[CurrHeigh].ParamValue, BackPos270.z);
				break;
		}
		return a;
	}

	/// <summary>
	/// Arrival is signalled by the head setting its MoveState back to AtPos; the head is then
	/// pinned to the target and the move ends.
	/// </summary>
	private void CheckIfAllArrivedM() {
		if (HeadScr.MoveState == MovingStaters.AtPos) {
			HeadScr.CurrPos = HeadPosTarget;
			OverPos = TargetPos;
			UberMover = MovingStaters.AtPos;
		}
	}

	/// <summary>
	/// A MaxZ of exactly zero is read as bounds not yet set, so the build is retried each frame
	/// until it changes.
	/// </summary>
	private void PosBuilderM() {
		if (!PosHandler.MaxZ.Equals(0) && BuildedPoosers == false) {
				BackPos0 = new Vector3(PosHandler.MiddleX, 0, PosHandler.MaxZ);
				BackPos90 = new Vector3(PosHandler.MaxX, 0, PosHandler.MiddleZ);
				BackPos180 = new Vector3(PosHandler.MiddleX, 0, PosHandler.MinZ);
				BackPos270 = new Vector3(PosHandler.MinX, 0, PosHandler.MiddleZ);
				BuildedPoosers = true;
			}
	}

	/// <summary>
	/// Set once the edge points exist; until then PosHandlerM keeps calling PosBuilderM.
	/// </summary>
	private bool BuildedPoosers;

	/// <summary>
	/// Called when parts spend memory; nothing clamps here, so a negative value is reset to 0 by
	/// the next MemoryReplenishingM call.
	/// </summary>
	public void ReduceMomory(float Consumer) {
		CurrMemory -= Consumer;
	}

	public void MakeFloatVals(PuzzleFloatScr Floatsy, float MinToMake, float MaxToMake) {
	}

	/// <summary>
	/// Spawns four pooled crash effects at one point, turned 0, 90, 180 and 270 degrees about the
	/// vertical axis.
	/// </summary>
	public void SpawnCrashFabsAtM(Vector3 Pooser) {
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0f, 0f, 0f));
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0f, 90f, 0f));
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0f, 180f, 0f));
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0f, 270f, 0f));
	}
}
