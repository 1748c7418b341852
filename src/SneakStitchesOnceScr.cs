/*
 * Starts the hidden helper's pop-out once, when the player walks into this trigger, and then waits
 * for SneakStitchesScr to report Done. It then switches the ToEnable and ToDisable objects and
 * sets ActivePref to 0, so Start turns the object off on any later load.
 */
using UnityEngine;

public class SneakStitchesOnceScr : MonoBehaviour {

	public string ActivePref;

	public SneakStitchesScr Sneaker;

	public GameObject [] ToEnable;
	public GameObject [] ToDisable;
	
	public Staters CurrState;
	public enum Staters{
		Idle, Stitching
	}
	
	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			if (CurrState == Staters.Idle) {
				// The collider is turned off and the state moves out of Idle so the pop-out can
				// start only once.
				GetComponent <Collider>().enabled = false;
				
				Sneaker.MakeUnHideM ();

				CurrState = Staters.Stitching;
			}
		}
	}

	void Start(){
		if (PlayerPrefs.GetInt (ActivePref) != 1) {
			gameObject.SetActive(false);
		} else {
			CurrState = Staters.Idle;
		}
	}

	void Update () {
		if (CurrState == Staters.Stitching){
			if (Sneaker.CurrState == SneakStitchesScr.Staters.Done){

				Trackingtong.ObjectCheckEnabler (ToEnable);
				Trackingtong.ObjectCheckDisabler (ToDisable);

				PlayerPrefs.SetInt (ActivePref, 0);
				gameObject.SetActive (false);
			}
		}
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
