/*
 * Racer that moves in stages with its X velocity set to minus Values[0]. Values holds, by index,
 * the speed, the first stop X, the offset to the second stop, and the arrival tolerance. Update
 * picks the animation and advances the state when a stop is reached. FixedUpdate sets the
 * rigidbody's horizontal velocity for the same state.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntRacerScr : MonoBehaviour {
	private tk2dSpriteAnimator Minator;
	public enum Staters{AtStart, Racing, Done, AfterMove};
	public Staters CurrState;

	public string StartingAnim;
	public string RacingAnim;
	public string VictoryAnim;
	public string DefeatedAnim;

	public List <FloatsBuilder> Values = new List <FloatsBuilder> ();
	public bool Won;

	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){
		Minator = GetComponent <tk2dSpriteAnimator> ();
		CurrState = Staters.AtStart;
	}

	// Update is called once per frame
	void Update () {
		switch (CurrState) {
		case Staters.AtStart:
			MakeAnimPlayM (StartingAnim);
			break;
		case Staters.Racing:
			MakeAnimPlayM (RacingAnim);
			CheckIfArrivedAt (Values [1].ParamValue, Staters.AfterMove);
			break;
		case Staters.AfterMove:
			MakeAnimPlayM (RacingAnim);
			CheckIfArrivedAt (Values [1].ParamValue + Values [2].ParamValue, Staters.Done);
			break;
		case Staters.Done:
			if (Won) {
				MakeAnimPlayM (VictoryAnim);
			} else {
				MakeAnimPlayM (DefeatedAnim);
			}
			break;
		}
	}

	void FixedUpdate(){
		switch (CurrState) {
		case Staters.AtStart:
			MakeRigidSpeedM (0f);
			break;
		case Staters.Racing:
			if (Explorer == null) {
				Explorer = Trackingtong.PlayerFindingMethod3 ().GetComponent <Explore_Movement> ();
			} else {
				// In the Racing stage it pauses unless the player is exploring, fighting or
				// tossed; after the first stop it keeps moving regardless.
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
					MakeRigidSpeedM (-Values [0].ParamValue);
				} else {
					MakeRigidSpeedM (0f);
				}
			}
			break;
		case Staters.AfterMove:
			MakeRigidSpeedM (-Values [0].ParamValue);
			break;
		case Staters.Done:
			MakeRigidSpeedM (0f);
			break;
		}
	}

	bool CheckIfArrivedAt (float WhereX, Staters ToState){
		bool Arrived = false;
		float CurrX = transform.position.x;

		// Arrival is a band around the target: with a stop at 10 and tolerance 0.5, any X from 9.5
		// to 10.5 counts.
		if (CurrX >= WhereX - Values [3].ParamValue && CurrX <= WhereX + Values [3].ParamValue) {
			Arrived = true;
		}

		if (Arrived) {
			CurrState = ToState;
		}

		return Arrived;
	}
	void MakeRigidSpeedM (float Speed){
		// Only X is driven. The current Y velocity is kept so gravity still acts, and Z is zeroed.
		Vector3 SetVelocity = new Vector3 (Speed, GetComponent <Rigidbody> ().velocity.y, 0);
		if (GetComponent <Rigidbody> ().velocity != SetVelocity) {
			GetComponent <Rigidbody> ().velocity = SetVelocity;
		}
	}
	void MakeAnimPlayM (string ToPlay){
		// Play is skipped while the clip is running so it isn't restarted every frame.
		if (!Minator.IsPlaying (ToPlay)) {
			Minator.Play (ToPlay);
		}
	}

}
