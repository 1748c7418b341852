/*
 * Runs a short slow-motion effect. StartCombatSpasm sets Time.timeScale to Values[4] and records
 * an end time Values[3] seconds after the time Update last stored. Update then restores the scale
 * saved at Start once that time has passed. Values needs at least five entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeManagerObjtScr : MonoBehaviour {

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	//[0] = NormalTimeScale. Don't change it via Inspector. This is just here so you can easyly find the timescale value that's in use. 
	//[1] = CurreTime.
	//[2] = SpasmStopTime.
	//[3] = SpasmDuration.
	//[4] = SpasmedTimeScale.

	public enum Staters{
		Idle,
		CombatSpasming
	}
	public Staters CurrState;
	
	// Use this for initialization
	void Start () {
		Values[0].ParamValue = Time.timeScale;
	}
	
	// Update is called once per frame
	void Update () {
		Values[1].ParamValue = Time.time;
		switch(CurrState){
		case Staters.CombatSpasming:
			// Time.time runs on scaled time, so the slowdown lasts longer in real time: 0.5
			// seconds at a scale of 0.25 take 2 real seconds.
			if(Values[1].ParamValue > Values[2].ParamValue){
				Time.timeScale = Values[0].ParamValue;
				CurrState = Staters.Idle;
			}
			break;
		}
	}

	public void StartCombatSpasm(){
		// Calling this again during the effect pushes the end time out rather than stacking.
		Values[2].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		Time.timeScale = Values[4].ParamValue;
		CurrState = Staters.CombatSpasming;
	}
}
