/*
 * Fades every AudioSource on the object from 0 up to 10% of the SFX setting. Each source has its own
 * SmoothDamp velocity. The component disables itself only on a frame where every volume equals the
 * target exactly.
 */
using UnityEngine;

public class SfxVolumesSetter : MonoBehaviour {

	public float TargetVol;
	float[] SpeedHolders;
	private AudioSource[] Sources;

	float SmothTime = 0.2f;
	void Start()
	{

		Sources = GetComponents<AudioSource> ();
		SpeedHolders = new float[Sources.Length];

		foreach (AudioSource Sourceito in Sources) {

			Sourceito.volume = 0.0f;

		}

		TargetVol = 0.1f * PlayerPrefs.GetFloat ("SFXVolume");
		enabled = true;
	}

	void Update()
	{

		bool Stop = true;
		int i = 0;
		foreach (AudioSource Sourceito in Sources) {

			if (Sourceito.volume != TargetVol ) {
				Sourceito.volume = Mathf.SmoothDamp (Sourceito.volume, TargetVol, ref SpeedHolders[i], SmothTime);

				Stop = false;
			}
			i++;

		}

		if (Stop) {
			
			enabled = false;

		}

	}

}
