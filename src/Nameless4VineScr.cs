/*
 * Moves this object out of reach a short delay after Start and turns off the climb script and box
 * collider on VineObjt. It lowers the object back when another script sets its state to Downing.
 * Values is read by index: 0 resting height, 1 hidden height, 2 lowering speed, 3 hide deadline, 4
 * hide delay. A saved preference skips all of this and leaves the object where it was placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nameless4VineScr : MonoBehaviour {
	public enum Staters{Away, Downing, AtPos, Waiting};
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public PrefsBuilderScript UsedPref;
	
	public GameObject VineObjt;
	VineToClimbScript VineScr;
	BoxCollider Boxer;

	public Staters CurrState;

	void Start(){
		Boxer = VineObjt.GetComponent<BoxCollider>();
		VineScr = VineObjt.GetComponent<VineToClimbScript>();

		if (PlayerPrefs.GetInt (UsedPref.PrefName) == UsedPref.PrefValue) {
			CurrState = Staters.AtPos;
			this.enabled = false;
		} 
		else {
			// The deadline is Values[4] seconds after Start, for example 5 + 2 = 7.
			Values[3].ParamValue = (Time.time + Values[4].ParamValue);
			CurrState = Staters.Waiting;
		}
	}

	void Update () {
		switch (CurrState){
			case Staters.Waiting:{
				if(Time.time > Values[3].ParamValue){
					VineScr.enabled = false;
					Boxer.enabled = false;
					transform.position = new Vector3 (transform.position.x, Values[1].ParamValue, transform.position.z);
					CurrState = Staters.Away;
				}
				
				break;
			}
			case Staters.Downing:{	
				// The object moves down at Values[2] units per second; for example, 3 with 0.02 s
				// frames gives 0.06 per frame. The last frame can overshoot, so the height snaps
				// to Values[0] before climbing is turned back on.
				if(transform.position.y <= Values[0].ParamValue) {
					PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
					Trackingtong.PlayEureka();

					Boxer.enabled = true;
					VineScr.enabled = true;
					transform.position = new Vector3 (transform.position.x, Values[0].ParamValue, transform.position.z);

					CurrState = Staters.AtPos;
					this.enabled = false;
				} 
				else {
					transform.Translate (Vector3.down * Values[2].ParamValue * Time.deltaTime, Space.World);
				}
				
				break;
			}
			case Staters.Away:{
				break;
			}
			case Staters.AtPos:{
				break;
			}
		}

	}
}
