/*
 * Walks the villager off screen once its conversation is over. In the Talking state it waits until
 * the dialog component is disabled or reaches LeavingDialogNumber. It then plays the leaving
 * animation, stamps start, end and hide times into Values, plays LeavingSound and switches to
 * Leaving. In the Leaving state it turns the elapsed time into a 0–1 progress value each frame,
 * samples CuverX and CuverY for a direction and moves by it. Once the hide time has passed and no
 * dialog is open, it deactivates ChilliMonkan.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChilliNpcLeaverScr : MonoBehaviour {

	public string MonkanAnim;
	public GameObject ChilliMonkan;
	public enum Staters { Talking, Leaving}
	public Staters CurrState;
	/// <summary>
	/// Needs at least seven entries, used by index: 0 is the curve end time, 1 the start time, 2
	/// scratch (current time, then progress), 3 the curve duration, 4 the speed, 5 the hide time
	/// and 6 the delay before hiding.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public DialogScript Dialogger;
	public int LeavingDialogNumber;
	public AnimationCurve CuverX, CuverY;
	private Vector3 Vocter;
	public AudioClip LeavingSound;
	// Start is called before the first frame update
	void Start() {
		CurrState = Staters.Talking;
	}

	// Update is called once per frame
	void Update() {

		switch (CurrState) {

			case Staters.Talking:
				if (!Dialogger.enabled) {
					ChilliMonkan.GetComponent<tk2dSpriteAnimator>().Play(MonkanAnim);
					// Start is now, the curve ends Values[3] seconds later and hiding is allowed
					// Values[6] seconds later.
					Values[2].ParamValue = Time.time;
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
					Values[5].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
					Vocter = Vector3.zero;
					PlayerTrackingFunctions SoundierChilliN = new PlayerTrackingFunctions();
					SoundierChilliN.PlayOneShotOnSecondary(LeavingSound);
					CurrState = Staters.Leaving;
					break;
				} else if (Dialogger.CurrentDialog >= LeavingDialogNumber) {
					ChilliMonkan.GetComponent<tk2dSpriteAnimator>().Play(MonkanAnim);
					Values[2].ParamValue = Time.time;
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
					Values[5].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
					Vocter = Vector3.zero;
					PlayerTrackingFunctions SoundierLater = new PlayerTrackingFunctions();
					SoundierLater.PlayOneShotOnSecondary(LeavingSound);
					CurrState = Staters.Leaving;
				}
				break;
			case Staters.Leaving:
				// Values[2] holds the raw time only until the progress value overwrites it below.
				Values[2].ParamValue = Time.time;
				if (Values[2].ParamValue>Values[5].ParamValue&&!Dialogger.enabled) {
					ChilliMonkan.SetActive(false);
				}
				// InverseLerp clamps to 0–1, so after the end time the curves stay at their last
				// value. Example: start 10 and duration 2 give progress 0.5 at time 11.
				Values[2].ParamValue = Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
				Vocter = new Vector3(CuverX.Evaluate(Values[2].ParamValue), CuverY.Evaluate(Values[2].ParamValue), 0f);
				ChilliMonkan.transform.Translate(Vocter * Values[4].ParamValue * Time.deltaTime);
				break;
		}

	}
}
