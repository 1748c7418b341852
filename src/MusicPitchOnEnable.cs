/*
 * Applies a specific music pitch once, in the first LateUpdate, then disables itself so it does
 * not repeat.
 */
using UnityEngine;

public class MusicPitchOnEnable : MonoBehaviour {
	public float MakePitch;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void LateUpdate(){
		Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, MakePitch);
		this.enabled = false;
	}
}
