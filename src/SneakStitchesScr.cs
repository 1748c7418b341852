/*
 * Moves the helper out and back in local space. MakeUnHideM starts the sequence, and each state
 * then eases toward its target with Lerp until it is inside the Values[3] tolerance box. Values[2]
 * is the Lerp fraction for each frame, Values[4] is how long the helper stays out, and Values[0]
 * and Values[1] hold that deadline and the current time. Done is final because Update has no case
 * for it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SneakStitchesScr : MonoBehaviour {
	
	public Vector3 HiddenPos;
	public Vector3 OutsidePos;

	public AudioClip UnHideSound;
	public AudioClip HideSound;

	public List <FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public Staters CurrState;
	public enum Staters{
		Hidden, Unhidding, Holding, Hidding, Done
	}
	
	void Start(){
		transform.localPosition = HiddenPos;
		CurrState = Staters.Hidden;
	}
	
	void Update () {
		switch (CurrState){
		case Staters.Unhidding: UnhiddingM(); break;
		case Staters.Holding: HoldingM(); break;
		case Staters.Hidding: HiddingM(); break;
		}
	}

	public void MakeUnHideM(){
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UnHideSound);
		CurrState = Staters.Unhidding;
	}
	
	private void HiddingM(){
		Vector3 Owt = transform.localPosition;
		// Lerp only closes a fraction of the gap each frame, so the position never lands exactly
		// on the target. With a fraction of 0.1 a gap of 10 shrinks to 9, then 8.1, and so on,
		// which is why the state changes once it is inside the tolerance box.
		if (Owt.x >= HiddenPos.x - Values[3].ParamValue && Owt.x <= HiddenPos.x + Values[3].ParamValue
		    && Owt.y >= HiddenPos.y - Values[3].ParamValue && Owt.y <= HiddenPos.y + Values[3].ParamValue) {
				CurrState = Staters.Done;
			} else {
				Owt = Vector3.Lerp (Owt, HiddenPos, Values[2].ParamValue);
				transform.localPosition = Owt;
			}
	}

	private void HoldingM(){
		Values [1].ParamValue = Time.time;
		if (Values [1].ParamValue > Values [0].ParamValue) {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, HideSound);
            CurrState = Staters.Hidding;
		}
	}
		
	private void UnhiddingM(){
		Vector3 Owt = transform.localPosition;
		if (Owt.x >= OutsidePos.x - Values[3].ParamValue && Owt.x <= OutsidePos.x + Values[3].ParamValue
		    && Owt.y >= OutsidePos.y - Values[3].ParamValue && Owt.y <= OutsidePos.y + Values[3].ParamValue) {
				Values [1].ParamValue = Time.time;
				// Starts the hold. For example, arriving at time 4 with Values[4] at 2 means
				// HoldingM starts hiding once Time.time passes 6.
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				CurrState = Staters.Holding;
			} else {
				Owt = Vector3.Lerp (Owt, OutsidePos, Values[2].ParamValue);
				transform.localPosition = Owt;
			}
	}



	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
