/*
 * Runs a scripted camera-and-dialog cutscene as a per-frame state machine, stepping from the
 * moment the player touches this trigger until control passes to the race manager. UberM first
 * finds the player and its movement script, then runs the handler for CurrState; each handler
 * waits for a condition and then sets up the next state. The three conditions are the camera
 * arriving, the dialog component being disabled, or a timer running out. The background ants are
 * turned toward the boss or the player along the way. Timers, the camera arrival tolerance and
 * other tuning numbers all come from the shared Values list, so its indices must stay consistent
 * across handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ShieldSceneGangCutsceneManagerScr : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs key that gates the scene: Start deactivates this object unless the stored int is
	/// exactly 1, and a missing key reads as 0.
	/// </summary>
	public string AblingPref;

	public GameObject RaceManager;

	/// <summary>
	/// Camera target that BossTalking1M moves to the midpoint between the boss and the player, so
	/// the camera can frame both.
	/// </summary>
	public GameObject AnchorObjt;
	public GameObject TheBossAnt;
	public GameObject[] BgAntObjts;

	/// <summary>
	/// Filled in Start from BgAntObjts in the same order, so index a here matches BgAntObjts[a].
	/// </summary>
	private List<BgAntRoverScr> BgAntsScrs = new List<BgAntRoverScr>();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	/// <summary>
	/// Shared tuning and timer slots: [0] is a deadline, [1] a start time and [2] the current time.
	/// [3] is both a wait length and the camera arrival tolerance, and [4] is the wait after the
	/// second boss dialog. [6] to [9] are the movement settings used by MoveBossesM.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Dialog sets used in order: index 0 through 5 go to successive conversations, so the list
	/// needs at least six entries.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public AudioClip HeilSound;

	/// <summary>
	/// Values are used in the order the cutscene plays them; each handler advances only to the next
	/// state in the sequence.
	/// </summary>
	public enum Staters
	{
		AwaitingPlayer,
		AwaitingLanding,
		MovingToBoss1,
		BossTalking1,
		MovingToMid1,
		AntsTurning1,
		ElizabethTalking1,
		MovingToBoss2,
		BossTalking2,
		HeilWaiting,
		BossTalking3,
		MovingToMid2,
		ElizabethTalking2,
		AntsTurning2,
		ElizabethTalking3
	}
	public Staters CurrState;

	/// <summary>
	/// Starts the cutscene only once, on the player's first contact while still AwaitingPlayer. It
	/// locks the player into Interacting and points the camera at the player until landing.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if (CurrState == Staters.AwaitingPlayer)
		{
			if (Detektor.gameObject == PlayerS)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;

				CameraMan.OtherToFollow = PlayerS;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

				CurrState = Staters.AwaitingLanding;
			}

		}
	}
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	#region MainStuff
	void Start()
	{	
		// Requires a MainCamera-tagged object with a Character_Follow component; without one,
		// Start throws.
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();

		CurrState = Staters.AwaitingPlayer;

		for (int a = 0; a < BgAntObjts.Length; a++)
		{
			BgAntsScrs.Add(BgAntObjts[a].GetComponent<BgAntRoverScr>());
		}

		if (PlayerPrefs.GetInt(AblingPref)!=1)
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		UberM();
	}
	/// <summary>
	/// Nothing runs until both the player and its Explore_Movement are found. This can take several
	/// frames, because the player search and the component lookup happen on separate frames.
	/// </summary>
	void UberM()
	{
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
		}
		else
		{
			// Most states call KeepPlayerInteractingM first so that any outside change to the
			// player's state is undone every frame while the cutscene holds control.
			switch (CurrState)
			{
				case Staters.AwaitingPlayer:

				break;
				case Staters.AwaitingLanding:
					AwaitingLandingM();
				break;
				case Staters.MovingToBoss1:
					KeepPlayerInteractingM();
					MovingToBoss1M();
				break;
				case Staters.BossTalking1:
					KeepPlayerInteractingM();
					BossTalking1M();
				break;
				case Staters.MovingToMid1:
					KeepPlayerInteractingM();
					MovingToMid1M();
				break;
				case Staters.AntsTurning1:
					KeepPlayerInteractingM();
					AntsTurning1M();
				break;
				case Staters.ElizabethTalking1:
					KeepPlayerInteractingM();
					ElizabethTalking1M();
				break;
				case Staters.MovingToBoss2:
					KeepPlayerInteractingM();
					MovingToBoss2M();
				break;
				case Staters.BossTalking2:
					KeepPlayerInteractingM();
					BossTalking2M();
				break;
				case Staters.HeilWaiting:
					KeepPlayerInteractingM();
					HeilWaitingM();
				break;
				case Staters.BossTalking3:
					KeepPlayerInteractingM();
					BossTalking3M();
				break;
				case Staters.MovingToMid2:
					KeepPlayerInteractingM();
					MovingToMid2M();
				break;
				case Staters.ElizabethTalking2:
					KeepPlayerInteractingM();
					ElizabethTalking2M();
				break;
				case Staters.AntsTurning2:
					KeepPlayerInteractingM();
					AntsTurning2M();
				break;
				// The last state skips KeepPlayerInteractingM, leaving the player state unforced
				// while the final dialog plays.
				case Staters.ElizabethTalking3:
					ElizabethTalking3M();
				break;
				default:

				break;
			}
		}
	}
	/// <summary>
	/// Ends the cutscene once the final dialog is disabled: the race manager is switched on and
	/// this object switches itself off, which stops Update.
	/// </summary>
	void ElizabethTalking3M()
	{
		if (!Dialogger.enabled)
		{
			RaceManager.SetActive(true);
			gameObject.SetActive(false);

		}
	}
	/// <summary>
	/// Waits for the deadline set in ElizabethTalking2M, then opens dialog set 5 at the player's
	/// position.
	/// </summary>
	void AntsTurning2M()
	{
		Values[2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[5].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking3;
		}
	}
	void ElizabethTalking2M()
	{
		if (!Dialogger.enabled)
		{
			MakeAntsIdleTurnToM(PlayerS);
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// Deadline is now plus Values[3]; for example, at Time.time 10 with Values[3] of 2,
			// the next state waits until Time.time exceeds 12.
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

			CurrState = Staters.AntsTurning2;
		}
	}
	void MovingToMid2M()
	{
		if (CheckIfCameraArrivedM(AnchorObjt.transform.position))
		{
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking2;
		}
	}
	/// <summary>
	/// Reuses the anchor placed earlier in BossTalking1M; its position is not recomputed here.
	/// </summary>
	void BossTalking3M()
	{
		if (!Dialogger.enabled)
		{
			CameraMan.OtherToFollow = AnchorObjt;

			CurrState = Staters.MovingToMid2;
		}
	}
	/// <summary>
	/// Holds for the delay set in BossTalking2M before the third boss dialog opens.
	/// </summary>
	void HeilWaitingM()
	{
		Values[2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.BossTalking3;
		}
	}
	/// <summary>
	/// Once the second boss dialog ends, the ants repeat the special turn toward the boss, and a
	/// timer of Values[4] seconds starts.
	/// </summary>
	void BossTalking2M()
	{
		if (!Dialogger.enabled)
		{
			MakeAntsSpecialTurnToM(TheBossAnt);
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

			CurrState = Staters.HeilWaiting;
		}
	}
	/// <summary>
	/// On reaching the boss a second time, the ants do the special turn and dialog set 2 opens. The
	/// heil sound plays once through the tracking helper's secondary source.
	/// </summary>
	void MovingToBoss2M()
	{
		if (CheckIfCameraArrivedM(TheBossAnt.transform.position))
		{
			MakeAntsSpecialTurnToM(TheBossAnt);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;

			Trackingtong.PlayOneShotOnSecondary(HeilSound);
			CurrState = Staters.BossTalking2;
		}
	}
	void ElizabethTalking1M()
	{
		if (!Dialogger.enabled)
		{
			CameraMan.OtherToFollow = TheBossAnt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			CurrState = Staters.MovingToBoss2;
		}
	}
	void AntsTurning1M()
	{
		Values[2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking1;
		}
	}
	/// <summary>
	/// On reaching the midpoint, the ants idle-turn toward the player and a Values[3]-second wait
	/// starts before dialog set 1.
	/// </summary>
	void MovingToMid1M()
	{
		if (CheckIfCameraArrivedM(AnchorObjt.transform.position))
		{
			MakeAntsIdleTurnToM(PlayerS);
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

			CurrState = Staters.AntsTurning1;
		}
	}
	/// <summary>
	/// Sets every ant's look target and then triggers its special action, so the target is in place
	/// before the action runs.
	/// </summary>
	void MakeAntsSpecialTurnToM(GameObject LookAtter)
	{
		for (int a = 0; a < BgAntsScrs.Count; a++)
		{
			BgAntsScrs[a].LookAtObjt = LookAtter;
			BgAntsScrs[a].MakeSpecificSpecialM();
		}
	}
	/// <summary>
	/// Same order as MakeAntsSpecialTurnToM, but triggers the idle action instead.
	/// </summary>
	void MakeAntsIdleTurnToM(GameObject LookAtter)
	{
		for (int a = 0; a < BgAntsScrs.Count; a++)
		{
			BgAntsScrs[a].LookAtObjt = LookAtter;
			BgAntsScrs[a].MakeSpecificIdleM();
		}
	}
	void BossTalking1M()
	{
		if (!Dialogger.enabled)
		{
			// Lerp with 0.5 gives the midpoint; for example, a boss at x 10 and a player at x 2
			// put the anchor at x 6.
			AnchorObjt.transform.position = Vector3.Lerp(TheBossAnt.transform.position, PlayerS.transform.position, 0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			CurrState = Staters.MovingToMid1;
		}
	}
	/// <summary>
	/// Ants first turn toward the boss, then dialog set 0 opens at the player's position.
	/// </summary>
	void MovingToBoss1M()
	{
		if (CheckIfCameraArrivedM(TheBossAnt.transform.position))
		{
			MakeAntsIdleTurnToM(TheBossAnt);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.BossTalking1;
		}
	}
	#endregion
	/// <summary>
	/// The target is raised by the camera's HeighForOther offset to match where the camera sits
	/// when following another object. The camera's x and y must each be within plus or minus
	/// Values[3] of it, and z is ignored.
	/// </summary>
	bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool CheckIfArrived = false;
		TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther,TargetPos.z);
		
		Vector3 Currposer = CameraMan.transform.position;

		// Example: target (5, 1), HeighForOther 2 and tolerance 0.5 count as arrived for camera x
		// from 4.5 to 5.5 and y from 2.5 to 3.5.
		if (Currposer.x >= TargetPos.x - Values[3].ParamValue &&
			Currposer.x <= TargetPos.x + Values[3].ParamValue)
		{
			if (Currposer.y >= TargetPos.y - Values[3].ParamValue &&
				Currposer.y <= TargetPos.y + Values[3].ParamValue)
			{
					CheckIfArrived = true;
			}
		}

		return CheckIfArrived;
	}
	/// <summary>
	/// Each object in BgAntObjts must carry a tk2dSpriteAnimator, or the Play call throws.
	/// </summary>
	void AntsPlayerM(string ToPlay)
	{
		for (int a = 0; a < BgAntObjts.Length; a++)
		{
			BgAntObjts[a].GetComponent<tk2dSpriteAnimator>().Play(ToPlay);
		}
	}
	void AntsAblerM(bool ToMake)
	{
		for (int a = 0; a < BgAntObjts.Length; a++)
		{
			BgAntObjts[a].SetActive(ToMake);
		}
	}
	#region SimpleMOventMethods
	/// <summary>
	/// Waits for the player to touch ground before the camera leaves for the boss. It sets the
	/// player's left flag and clears right before handing the camera to the boss.
	/// </summary>
	void AwaitingLandingM()
	{
		if ( Explorer.GroundBelow == true)
		{
			Explorer.left = true;
			Explorer.right = false;

			CameraMan.OtherToFollow = TheBossAnt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			CurrState = Staters.MovingToBoss1;
		}
	}
	/// <summary>
	/// Writes the state only when it differs, so a steady Interacting state is left untouched.
	/// </summary>
	void KeepPlayerInteractingM()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	/// <summary>
	/// Moves the background ants each frame until the camera reaches the player. Then it hides
	/// them, opens dialog set 1 and jumps to MovingToBoss2.
	/// </summary>
	void MovingToPlayerM()
	{	
		if (CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			AntsAblerM(false);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.MovingToBoss2;
		}
		else
		{
			MoveBossesM();
		}	
	}
	/// <summary>
	/// Keeps moving the ants every frame, including the frame the deadline passes and the camera is
	/// sent back to the player.
	/// </summary>
	void EnemiesLeavingM()
	{
		Values[2].ParamValue = Time.time;
		
		if (Values[2].ParamValue > Values[0].ParamValue)
		{	
			CameraMan.OtherToFollow = PlayerS;

			CurrState = Staters.ElizabethTalking1;
		}
		
		MoveBossesM();
	}
	/// <summary>
	/// Index 0 leads and always moves. Translate works in local space by default, so the -1 on x is
	/// leftward only while the object is unrotated.
	/// </summary>
	void MoveBossesM()
	{
		for (int a = 0; a < BgAntObjts.Length; a++)
		{
			float Dispositioner = BgAntObjts[a].transform.position.x;
			
			if (a == 0)
			{
				// Step is Values[6] times deltaTime. The vertical part is Values[9] only while x
				// is at or below Values[8], and 0 otherwise.
				BgAntObjts[a].transform.Translate(Values[6].ParamValue * 
				Time.deltaTime * new Vector3(-1,Values[9].ParamValue * ((Dispositioner <= Values[8].ParamValue) ? 1 : 0), 0));
			}
			else
			{	
				// Follower a moves only while its x plus Values[7] times a is at or below the
				// leader's x.
				if (Dispositioner + Values[7].ParamValue * a <= BgAntObjts[0].transform.position.x)
				{
					BgAntObjts[a].transform.Translate(Values[6].ParamValue * 
					Time.deltaTime * new Vector3(-1,Values[9].ParamValue * ((Dispositioner <= Values[8].ParamValue) ? 1 : 0), 0));
				}
			}
		}
	}
	#endregion
}
