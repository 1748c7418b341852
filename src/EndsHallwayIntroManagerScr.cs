/*
 * Plays the one-time hallway intro cutscene as a per-frame state machine, and goes straight to
 * Done when the CutScenePref preference already holds its value. The player is found and parked,
 * and the puzzle man leaves after a delay. The player is then walked right until level with the
 * camera, the first dialogue runs and the glitch wall is raised. After the second dialogue the
 * preference is saved. Values holds timing and position numbers by index, and each stage waits on
 * another component's state or on the dialogue component being disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EndsHallwayIntroManagerScr : MonoBehaviour
{
	private void Start()
	{
		this.PuzzleManScr = this.Puzzleman.GetComponent<HallwayPuzzleManScr>();
		this.CameraMan = this.MainCamer.GetComponent<GlitchCutsceneCameraScr>();
		this.Dialogger = this.DialogObjt.GetComponent<DialogScript>();
		if (PlayerPrefs.GetInt(this.CutScenePref.PrefName) == this.CutScenePref.PrefValue)
		{
			// Skipped path: the hallway is set straight to its post-cutscene layout, with both
			// walls on, the puzzle man gone and the camera following the player.
			this.Puzzleman.SetActive(false);
			this.ContactWall.SetActive(true);
			this.GlitchWall.SetActive(true);
			this.CameraMan.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			this.CameraMan.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			this.CameraMan.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Free;
			this.CurrState = EndsHallwayIntroManagerScr.Staters.Done;
			return;
		}
		this.CurrState = EndsHallwayIntroManagerScr.Staters.CatchingPlayer;
	}

	private void Update()
	{
		this.UberM();
	}

	private void UberM()
	{
		switch (this.CurrState)
		{
		case EndsHallwayIntroManagerScr.Staters.CatchingPlayer:
			this.CatchingPlayerM();
			break;
		case EndsHallwayIntroManagerScr.Staters.AwaitingLeave:
			this.AwaitingStartM();
			break;
		case EndsHallwayIntroManagerScr.Staters.PuzzleManLeaving:
			this.PuzzleManLeavingM();
			break;
		case EndsHallwayIntroManagerScr.Staters.PlayerArriving:
			this.PlayerArrivingM();
			break;
		case EndsHallwayIntroManagerScr.Staters.AfterHimTalk:
			this.AfterHImTalk();
			break;
		case EndsHallwayIntroManagerScr.Staters.BlockerActivating:
			this.AwaitingWallM();
			break;
		case EndsHallwayIntroManagerScr.Staters.NoWayBackNowTalk:
			this.NoWayBackTalkM();
			break;
		}
		// Runs in every state, including Done, after the state step.
		this.Trackingtong.ObjectCheckDisabler(this.Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy);
	}

	private void NoWayBackTalkM()
	{
		if (!this.Dialogger.enabled)
		{
			// The preference is saved only after the last dialogue closes, so a scene load before
			// this point replays the whole cutscene.
			PlayerPrefs.SetInt(this.CutScenePref.PrefName, this.CutScenePref.PrefValue);
			this.CurrState = EndsHallwayIntroManagerScr.Staters.Done;
		}
	}

	private void AwaitingWallM()
	{
		if (this.GlitchWall.GetComponent<FinalGlitchWallScr>().CurrState == FinalGlitchWallScr.Staters.Done)
		{
			// Sets left and clears right on the player before Dialogs[1] is loaded and the
			// dialogue is enabled.
			this.Explorer.left = true;
			this.Explorer.right = false;
			this.Dialogger.Dialogs = this.Dialogs[1].Dialogs;
			this.Dialogger.enabled = true;
			this.CurrState = EndsHallwayIntroManagerScr.Staters.NoWayBackNowTalk;
		}
	}

	private void AfterHImTalk()
	{
		if (!this.Dialogger.enabled)
		{
			this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			this.GlitchWall.SetActive(true);
			this.CurrState = EndsHallwayIntroManagerScr.Staters.BlockerActivating;
		}
	}

	private void PlayerArrivingM()
	{
		// Arrival is when the player's x reaches the camera's x. Until then the player is moved
		// right every frame at its own Movement_Speed, with GroundMovementMethodRight called each
		// frame.
		if (this.PlayerS.transform.position.x >= this.MainCamer.transform.position.x)
		{
			PlayerInventory PlayerInv = this.PlayerS.GetComponent<PlayerInventory>();
			// Item 5 is removed only if it is held, so arriving without it skips the removal.
			if (PlayerInv.CheckIfInventoryContains(5))
			{
				PlayerInv.RemoveItem(5);
			}
			this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			this.ContactWall.SetActive(true);
			// The movement vector and rigidbody velocity are zeroed and the player's AudioSource
			// stopped, so the player stands still through the dialogue.
			this.Explorer.MovementVector = Vector3.zero;
			this.Explorer.GetComponent<AudioSource>().Stop();
			this.PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
			this.CameraMan.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			this.CameraMan.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			this.CameraMan.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Free;
			// The dialogue object is moved to the player before Dialogs[0] is loaded and the
			// component enabled.
			this.DialogObjt.transform.position = this.PlayerS.transform.position;
			this.Dialogger.Dialogs = this.Dialogs[0].Dialogs;
			this.Dialogger.enabled = true;
			this.CurrState = EndsHallwayIntroManagerScr.Staters.AfterHimTalk;
			return;
		}
		this.Explorer.GroundMovementMethodRight();
		this.PlayerS.transform.Translate(this.PlayerS.transform.right * Time.deltaTime * this.Explorer.Movement_Speed);
	}

	private void PuzzleManLeavingM()
	{
		// Values[4] is the x the puzzle man must reach before the player is set to Spawning and
		// walked in.
		if (this.Puzzleman.transform.position.x >= this.Values[4].ParamValue)
		{
			this.Explorer.Over_State = Explore_Movement.Player_States.Spawning;
			this.CurrState = EndsHallwayIntroManagerScr.Staters.PlayerArriving;
		}
	}

	private void AwaitingStartM()
	{
		// Values[2] is overwritten with the current time each frame and compared with the deadline
		// in Values[0].
		this.Values[2].ParamValue = Time.time;
		if (this.Values[2].ParamValue > this.Values[0].ParamValue)
		{
			this.PuzzleManScr.OverStates = HallwayPuzzleManScr.OverStaters.Leaving;
			this.CurrState = EndsHallwayIntroManagerScr.Staters.PuzzleManLeaving;
		}
	}

	private void CatchingPlayerM()
	{
		// The lookup is retried every frame until the player exists. The rest of this step runs
		// once, on the first frame the player is found.
		if (this.PlayerS == null)
		{
			this.PlayerS = this.Trackingtong.PlayerFindingMethod3();
			return;
		}
		this.Trackingtong.RestoreThePlayerM();
		this.Explorer = this.PlayerS.GetComponent<Explore_Movement>();
		this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		// The player is placed at a fixed start point regardless of where it was.
		this.PlayerS.transform.position = new Vector3(-34.8f, 0.1f, 0f);
		// Values[1] and Values[2] record the start time, and Values[0] becomes the leave deadline.
		// With Values[3] = 2 and a start at 10 s, the puzzle man leaves once time passes 12 s.
		this.Values[2].ParamValue = Time.time;
		this.Values[1].ParamValue = this.Values[2].ParamValue;
		this.Values[0].ParamValue = this.Values[1].ParamValue + this.Values[3].ParamValue;
		this.CurrState = EndsHallwayIntroManagerScr.Staters.AwaitingLeave;
	}

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public PrefsBuilderScript CutScenePref;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private GameObject PlayerS;

	private Explore_Movement Explorer;

	public GameObject Puzzleman;

	private HallwayPuzzleManScr PuzzleManScr;

	public GameObject MainCamer;

	private GlitchCutsceneCameraScr CameraMan;

	public GameObject CameraAnchorObjt;

	public GameObject DialogObjt;

	private DialogScript Dialogger;

	public GameObject ContactWall;

	public GameObject GlitchWall;

	public EndsHallwayIntroManagerScr.Staters CurrState;

	public enum Staters
	{
		CatchingPlayer,
		AwaitingLeave,
		PuzzleManLeaving,
		PlayerArriving,
		AfterHimTalk,
		BlockerActivating,
		NoWayBackNowTalk,
		Done
	}
}
/// <summary>
/// Serializable data for an enemy's combat dialogue: a first-time preference, a dialogue string and
/// line list, the enemy type, and an optional preference to set along with its value.
/// </summary>
[Serializable]
public class EnemCombatDialogBuilder
{
	public PrefsBuilderScript FirstTimePref;

	public string Dialog;

	public EnemyHealthPointsScript.TypesOfEnemies EnemType;

	public bool SetsPref;

	public string PrefToSet;

	public int PrefValue;

	public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
}
