/*
 * Sequences what follows a MovingPlatSwitchScr lever. It waits for the switch to report Using,
 * then for it to return to Idle with the player exploring. It then locks the player, points the
 * camera at the first controlled platform for a set time and saves the done preference. A second
 * state machine runs every frame alongside the first and switches off the MachacabolaScr
 * components once disabling starts. Values is read by index: 0 end time, 1 start time, 2 current
 * time, 3 duration. If the preference is already saved, Start restarts the platforms and goes
 * straight to disabling.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nameles5AfterLeverScr : MonoBehaviour{
	public enum Staters{AwaitingLever, AwaitingExplore, LookingAtCamera, Done};
	public enum MachacaStaters{Awaiting, Disabling, Done};

	public PrefsBuilderScript DonePref;

	private GameObject PlayerS;
	private Explore_Movement Explorer;

	private Character_Follow CameraMan;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public MovingPlatSwitchScr LeverScr;
	public MachacabolaScr[] MachacaScrs;

	public Staters CurrState;
	public MachacaStaters MachacaState;

	bool Sounded;

	void Start(){
		CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();

		if(PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue){
			LeverScr.StartPlatsM ();
			CurrState = Staters.Done;
			MachacaState = MachacaStaters.Disabling;
		}
		else{
			CurrState = Staters.AwaitingLever;
			MachacaState = MachacaStaters.Awaiting;
		}
	}

	void Update () {
		UberM();
		UberMachacaM();
	}

	void UberM(){
		switch (CurrState){
			case Staters.AwaitingLever:{
				AwaitingLeverM();
				break;
			}
			case Staters.AwaitingExplore:{
				AwaitingExploreM();
				break;
			}
			case Staters.LookingAtCamera:{
				CameraLookAtM();
				break;
			}
			case Staters.Done:{
				break;
			}
		}
	}

	void CameraLookAtM(){
		Values[2].ParamValue = Time.time;
		// Past the end time, control goes back to the player and camera, and only now is the
		// preference saved.
		if(Values[2].ParamValue > Values[0].ParamValue){
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			PlayerPrefs.SetInt(DonePref.PrefName, DonePref.PrefValue);
			
			CurrState = Staters.Done;
		} 
		else{
			// Sounded keeps the eureka sound to a single play, halfway through the view.
			if(Sounded == false && Values[2].ParamValue > (Values[1].ParamValue + (Values[3].ParamValue * 0.5f))){
				Trackingtong.PlayEureka();
				Sounded = true;
			}
		}
	}

	void AwaitingExploreM(){
		// Takes over only after the switch has gone from Using back to Idle and the player is
		// exploring again; disabling starts at the same moment.
		if(LeverScr.CurrState == MovingPlatSwitchScr.Staters.Idle){
			if(Explorer.Over_State == Explore_Movement.Player_States.Exploring){
				MachacaState = MachacaStaters.Disabling;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				CameraMan.OtherToFollow = LeverScr.ControlledPlats[0];
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

				// The start is stamped and the end is the start plus Values[3]; for example, start
				// 10 and duration 4 give end 14, with the sound after 12.
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

				CurrState = Staters.LookingAtCamera;
			}
		}
	}

	void AwaitingLeverM(){
		// The player is found one step per frame: first the object, then its Explore_Movement on a
		// later frame. The lever is checked only after both exist, since later states use
		// Explorer.
		if(Explorer == null){
			if(PlayerS == null){
				PlayerS = Trackingtong.PlayerFindingMethod3();
			}
			else{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else{
			if(LeverScr.CurrState == MovingPlatSwitchScr.Staters.Using){
				CurrState = Staters.AwaitingExplore;
			}
		}
	}

	void UberMachacaM(){
		switch (MachacaState){
			case MachacaStaters.Awaiting:{
				break;
			}
			case MachacaStaters.Disabling:{
				MachacaDisablingM();
				break;
			}
			case MachacaStaters.Done:{
				break;
			}
		}
	}

	/// <summary>
	/// Each pass disables any enabled script in the Moving state, after clearing WaterException and
	/// stopping its coroutines. Scripts still enabled in another state keep Done false, so the pass
	/// repeats each frame until every non-null entry is disabled. Null entries are skipped, and an
	/// empty array finishes at once.
	/// </summary>
	void MachacaDisablingM(){
		bool Done = true;
		if(MachacaScrs.Length > 0){
			for(int i = 0; i < MachacaScrs.Length; i++){
				if(MachacaScrs[i] != null){
					if(MachacaScrs[i].CurrState == MachacabolaScr.Staters.Waiting && MachacaScrs[i].enabled){
						MachacaScrs[i].WaterException = false;
						MachacaScrs[i].StopAllCoroutines();
						MachacaScrs[i].enabled = false;
					}
					if(MachacaScrs[i].enabled == true){
						Done = false;
					}
				}
			}
		}
		
		if(Done){
			MachacaState = MachacaStaters.Done;
		}
		
	}

}
