/*
 * Fades the AudioSource in from silence to 10% of the SFX setting using SmoothDamp with a 0.175 s
 * smoothing time. Once the volume is within 0.01 of the target, it snaps to the target and the
 * component disables itself. For example, a setting of 1 stops the fade at 0.09 or above.
 */
using UnityEngine;

public class SfxVolumeSetter : MonoBehaviour {

	public float TargetVol;
	float SpeedHolder;
	float SmothTime = 0.175f;
	void Awake()
	{
		GetComponent<AudioSource> ().volume = 0.0f;

		TargetVol = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
		enabled = true;
	}

	void Update()
	{

		if (GetComponent<AudioSource> ().volume >= TargetVol - 0.01f && GetComponent<AudioSource> ().volume <= TargetVol + 0.01f) {
			GetComponent<AudioSource> ().volume = TargetVol;
			enabled = false;
		} else {

			GetComponent<AudioSource> ().volume = Mathf.SmoothDamp (GetComponent<AudioSource> ().volume, TargetVol, ref SpeedHolder, SmothTime);

		}

	}

}
