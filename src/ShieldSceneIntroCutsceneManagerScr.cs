/*
 * Plays an intro cutscene in which the camera pans to a group of ants, they speak, walk off to the
 * left, and the camera returns to the player for a final dialog. UberM runs one handler per frame
 * for CurrState, and each handler moves to the next state on camera arrival, on the dialog
 * component being disabled, or on a deadline held in Values. When the cutscene finishes or is
 * skipped by the PlayerPrefs gate, the optional AminoMan component is enabled and this object
 * deactivates. Finishing writes 0 under the gate key, so later Start calls deactivate it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ShieldSceneIntroCutsceneManagerScr : MonoBehaviour 
{
	/// <summary>
	/// Scene plays only when this PlayerPrefs int is 1; a missing key reads as 0 and skips straight
	/// to the after-cutscene setup.
	/// </summary>
	public string AblingPref;
	/// <summary>
	/// Optional; enabled both when the scene is skipped and when it ends, and ignored if
	/// unassigned.
	/// </summary>
	public EnemyHealthPointsScript AminoMan;

	public GameObject[] AntObjts;
	public string AntsIdleAnim;
	public string AntsMovingAnim;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	/// <summary>
	/// [0] deadline, [1] start time, [2] current time, [3] camera arrival tolerance, [4] pause
	/// after the ants' dialog, [5] walk-off duration, and [6] to [9] the settings for MoveBossesM.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public enum Staters
	{
		AwaitingPlayer,
		AwaitingLanding,
		MovingToAnts,
		EnemiesTalking,
		AwaitingLeave,
		AntsLeaving,
		MovingToPlayer,
		ElizabethTalking
	}
	public Staters CurrState;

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
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();

		CurrState = Staters.AwaitingPlayer;

		// Skipping hides the ants as well, because they otherwise stay active and visible in the
		// scene.
		if (PlayerPrefs.GetInt(AblingPref)!=1)
		{
			if (AminoMan != null)
			{
				AminoMan.enabled = true;
			}

			AntsAblerM(false);
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		UberM();
	}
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
			switch (CurrState)
			{
				case Staters.AwaitingPlayer:

				break;
				// Unlike most states, this one also keeps the player forced into Interacting while
				// airborne.
				case Staters.AwaitingLanding:
					KeepPlayerInteractingM();
					AwaitingLandingM();
				break;
				case Staters.MovingToAnts:
					KeepPlayerInteractingM();
					MovingToAntsM();
				break;
				case Staters.EnemiesTalking:
					KeepPlayerInteractingM();
					EnemiesTalkingM();
				break;
				case Staters.AwaitingLeave:
					KeepPlayerInteractingM();
					AwaitingLeaveM();
				break;
				case Staters.AntsLeaving:
					KeepPlayerInteractingM();
					EnemiesLeavingM();
				break;
				case Staters.MovingToPlayer:
					KeepPlayerInteractingM();
					MovingToPlayerM();
				break;
				case Staters.ElizabethTalking:
					ElizabethTalkingM();
				break;
				default:

				break;
			}
		}
	}
	/// <summary>
	/// When the final dialog is disabled, the camera returns to following the player and the gate
	/// key is set to 0 before this object turns itself off.
	/// </summary>
	void ElizabethTalkingM()
	{
		if (!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			PlayerPrefs.SetInt(AblingPref, 0);

			if (AminoMan != null)
			{
				AminoMan.enabled = true;
			}

			gameObject.SetActive(false);
		}
	}
	#region ChaseCameraMethods
	/// <summary>
	/// Ants keep walking until the camera is back on the player. Then they are hidden and dialog
	/// set 1 opens at the player's position.
	/// </summary>
	void MovingToPlayerM()
	{	
		if (CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			AntsAblerM(false);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking;
		}
		else
		{
			MoveBossesM();
		}	
	}
	/// <summary>
	/// Waits for the Values[5] walk-off time while the ants keep moving, then sends the camera back
	/// to the player.
	/// </summary>
	void EnemiesLeavingM()
	{
		Values[2].ParamValue = Time.time;
		
		if (Values[2].ParamValue > Values[0].ParamValue)
		{	
			CameraMan.OtherToFollow = PlayerS;

			CurrState = Staters.MovingToPlayer;
		}
		
		MoveBossesM();
	}
	/// <summary>
	/// AntObjts[0] leads and always steps left by Values[6] per second, with a vertical part of
	/// Values[9] only at or left of x Values[8].
	/// </summary>
	void MoveBossesM()
	{
		for (int a = 0; a < AntObjts.Length; a++)
		{
			float Dispositioner = AntObjts[a].transform.position.x;
			
			if (a == 0)
			{
				AntObjts[a].transform.Translate(Values[6].ParamValue * 
				Time.deltaTime * new Vector3(-1,Values[9].ParamValue * ((Dispositioner <= Values[8].ParamValue) ? 1 : 0), 0));
			}
			else
			{	
				// Follower a waits until the leader is Values[7] times a units ahead. For example,
				// with spacing 1 and the leader at x 3, follower 2 moves only while its x is at
				// least 5.
				if (Dispositioner >= AntObjts[0].transform.position.x + Values[7].ParamValue * a)
				{
					AntObjts[a].transform.Translate(Values[6].ParamValue * 
					Time.deltaTime * new Vector3(-1,Values[9].ParamValue * ((Dispositioner <= Values[8].ParamValue) ? 1 : 0), 0));
				}
			}
		}
	}
	/// <summary>
	/// After the Values[4] pause, the walk animation starts and a new deadline of now plus
	/// Values[5] is set for the leaving phase.
	/// </summary>
	void AwaitingLeaveM()
	{
		Values[2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

			AntsPlayerM(AntsMovingAnim);

			CurrState = Staters.AntsLeaving;
		}
	}
	/// <summary>
	/// Once the ants' dialog is disabled, a pause of Values[4] seconds starts before they leave.
	/// </summary>
	void EnemiesTalkingM()
	{
		if (!Dialogger.enabled)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

			CurrState = Staters.AwaitingLeave;
		}
	}
	/// <summary>
	/// Uses the first ant both as the camera target and as the dialog position, so AntObjts must
	/// not be empty.
	/// </summary>
	void MovingToAntsM()
	{
		if (CheckIfCameraArrivedM(AntObjts[0].transform.position))
		{
			DialogObjt.transform.position = AntObjts[0].transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.EnemiesTalking;
		}
	}
	/// <summary>
	/// Same test as the gang scene: the target is raised by HeighForOther, and only x and y must be
	/// within plus or minus Values[3].
	/// </summary>
	bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool CheckIfArrived = false;
		TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther,TargetPos.z);
		
		Vector3 Currposer = CameraMan.transform.position;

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
	void AntsPlayerM(string ToPlay)
	{
		for (int a = 0; a < AntObjts.Length; a++)
		{
			AntObjts[a].GetComponent<tk2dSpriteAnimator>().Play(ToPlay);
		}
	}
	void AntsAblerM(bool ToMake)
	{
		for (int a = 0; a < AntObjts.Length; a++)
		{
			AntObjts[a].SetActive(ToMake);
		}
	}
	#endregion
	#endregion
	#region SimpleMOventMethods
	/// <summary>
	/// After landing, the hidden ants are shown with the idle animation and the camera is sent to
	/// the first one.
	/// </summary>
	void AwaitingLandingM()
	{
		if ( Explorer.GroundBelow == true)
		{
			Explorer.left = true;
			Explorer.right = false;

			// Shown before any animation is played, since Play is called on each ant's animator
			// right after.
			AntsAblerM(true);
			AntsPlayerM(AntsIdleAnim);

			CameraMan.OtherToFollow = AntObjts[0];
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			CurrState = Staters.MovingToAnts;
		}
	}
	void KeepPlayerInteractingM()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	#endregion
}
