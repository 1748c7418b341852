/*
 * Fades every AudioSource on the object from 0 up to 10% of the SFX setting. All sources share one
 * SmoothDamp velocity. The component disables itself only on a frame where every volume equals the
 * target exactly.
 */
using UnityEngine;

public class SfxVolumesSetter : MonoBehaviour {

	public float TargetVol;
	float SpeedHolder;
	private AudioSource[] Sources;

	float SmothTime = 0.2f;
	void Start()
	{

		Sources = GetComponents<AudioSource> ();

		foreach (AudioSource Sourceito in Sources) {

			Sourceito.volume = 0.0f;

		}

		TargetVol = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
		enabled = true;
	}

	void Update()
	{

		bool Stop = true;
		foreach (AudioSource Sourceito in Sources) {

			if (Sourceito.volume != TargetVol ) {
				Sourceito.volume = Mathf.SmoothDamp (Sourceito.volume, TargetVol, ref SpeedHolder, SmothTime);

				Stop = false;
			}

		}

		if (Stop) {
			
			enabled = false;

		}

	}

}
