/*
 * Runs a one-time cutscene as a state machine that Update steps through once per frame. Its path
 * runs from the player entering the trigger, through landing, the camera panning to the moth, a
 * first dialog, a timed wait, the moth rising, and the camera returning to the player, to a second
 * dialog. Values holds shared timing and tuning numbers: [0] a deadline, [1] a start time, [2] the
 * current time, [3] the camera arrival tolerance, [4] the wait after the first dialog, [5] how
 * long the rise lasts and [6] the moth's speed. The AblingPref player pref gates the scene, and
 * the scene clears that pref when it finishes so it never plays again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlingSceneCutsceneManagerScr : MonoBehaviour {

	/// <summary>
	/// The scene runs only while this PlayerPrefs int equals 1, and it is set to 0 at the end.
	/// </summary>
	public string AblingPref;

	public GameObject MothObjt;

	private GameObject PlayerS;
	private Explore_Movement Explorer;

	private Character_Follow CameraMan;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public Staters CurrState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	/// <summary>
	/// Starts the cutscene only from AwaitingPlayer and only for the cached player, so later
	/// entries do nothing. PlayerS is found in Update, so until then no collider matches.
	/// </summary>
	void OnTriggerEnter(Collider Detektor){
		if (CurrState == Staters.AwaitingPlayer) {
			if (Detektor.gameObject == PlayerS) {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				CameraMan.OtherToFollow = PlayerS;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

				CurrState = Staters.AwaitingLanding;
			}
		}
	}

	void Start () {
		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow>();

		Dialogger = DialogObjt.GetComponent<DialogScript> ();

		CurrState = Staters.AwaitingPlayer;

		// Missing or unset prefs read as 0, so the object turns itself off unless the pref was
		// explicitly set to 1.
		if (PlayerPrefs.GetInt (AblingPref) != 1){
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
		UberM ();
	}

	/// <summary>
	/// Over the first frames this only finds the player and then its Explore_Movement. No cutscene
	/// state runs until Explorer is set. The movement states also re-lock the player every frame.
	/// </summary>
	private void UberM(){
		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
		} else {
			switch (CurrState){
			case Staters.AwaitingLanding : AwaitingLandingM(); break;
			case Staters.MovingToMoth : KeepPlayerInteractingM(); MovingToMothM(); break;
			case Staters.ElizabethTalking1 : ElizabethTalking1M(); break;
			case Staters.AwaitingRise : KeepPlayerInteractingM(); AwaitingRiseM(); break;
			case Staters.BossRising : KeepPlayerInteractingM(); BossRisingM(); break;
			case Staters.MovingToPlayer : KeepPlayerInteractingM(); MovingToPlayerM(); break;
			case Staters.ElizabethTalking2 : ElizabethTalking2M(); break;
			}
		}
	}

	public enum Staters{
		AwaitingPlayer, AwaitingLanding, MovingToMoth, ElizabethTalking1, AwaitingRise, BossRising, MovingToPlayer, ElizabethTalking2
	}

	private void ElizabethTalking2M(){
		if (Dialogger.enabled == false) {
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			PlayerPrefs.SetInt (AblingPref, 0);
			gameObject.SetActive(false);
		}
	}

	private void MovingToPlayerM(){
		// Arrival is judged on the camera, not the moth, so the moth keeps rising until the camera
		// has panned back to the player.
		if (CheckIfCameraArrivedM (PlayerS.transform.position)) {
			MothObjt.SetActive(false);

			DialogObjt.transform.position = PlayerS.transform.position;

			// Dialogs[1] holds the closing conversation and Dialogs[0] the opening one. The dialog
			// is shown at the player's position.
			Dialogger.Dialogs = Dialogs[1].Dialogs;

			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking2;
		} else {
			MoveBossM(MothObjt, Values[6].ParamValue);
		}
	}

	private void BossRisingM(){
		// The rise lasts until the deadline that AwaitingRiseM set, which is Values[5] seconds
		// after it began. Then the camera is sent back to the player, but the moth keeps moving
		// during MovingToPlayer.
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue){
			CameraMan.OtherToFollow = PlayerS;

			CurrState = Staters.MovingToPlayer;
		}
		MoveBossM (MothObjt, Values[6].ParamValue);
	}

	private void MoveBossM(GameObject BossObjt, float Speed){
		// The moth moves Values[6] units per second. Multiplying by deltaTime keeps that speed
		// independent of frame rate.
		BossObjt.transform.Translate (BossObjt.transform.up * Speed * Time.deltaTime);
	}

	private void AwaitingRiseM(){
		Values [2].ParamValue = Time.time;
		if (Values [2].ParamValue > Values [0].ParamValue) {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// Sets a new deadline for the rise. For example, with a current time of 12 and
			// Values[5] at 3, BossRisingM switches states once Time.time passes 15.
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);

			CurrState = Staters.BossRising;
		}
	}

	private void ElizabethTalking1M(){
		// The dialog script disables itself when it finishes, so its enabled flag is the signal
		// that the talk is over.
		if (Dialogger.enabled == false) {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

			CurrState = Staters.AwaitingRise;
		}
	}

	private void MovingToMothM(){
		if (CheckIfCameraArrivedM (MothObjt.transform.position)) {
			DialogObjt.transform.position = PlayerS.transform.position;

			Dialogger.Dialogs = Dialogs[0].Dialogs;

			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking1;
		}
	}
	
	/// <summary>
	/// Tests whether the camera is inside a square box around the target, which is first raised by
	/// HeighForOther. For example, a target at (5,2) with a height of 3 and a tolerance of 0.5
	/// needs the camera at x 4.5–5.5 and y 4.5–5.5. z is ignored.
	/// </summary>
	private bool CheckIfCameraArrivedM(Vector3 TargetPos){
		bool ToBeReturned = false;
		
        TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther, TargetPos.z);

		Vector3 CameraPos = CameraMan.transform.position;
		if (CameraPos.x >= TargetPos.x - Values[3].ParamValue && CameraPos.x <= TargetPos.x + Values[3].ParamValue
		    && CameraPos.y >= TargetPos.y - Values[3].ParamValue && CameraPos.y <= TargetPos.y + Values[3].ParamValue) {
			ToBeReturned = true;
		}
		
		return ToBeReturned;
	}

	private void AwaitingLandingM(){
		// Waits for the player to touch ground before the moth appears, so the camera pan does not
		// start mid-air.
		if (Explorer.GroundBelow) {
			Explorer.left = true;
			Explorer.right = false;

			MothObjt.SetActive(true);
			CameraMan.OtherToFollow = MothObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			CurrState = Staters.MovingToMoth;
		}
	}

	private void KeepPlayerInteractingM(){
		// Puts Over_State back to Interacting whenever it has changed, so the player stays locked
		// during the movement and rise states.
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
