/*
 * Sets this AudioSource's volume from the saved volume settings in one of three modes: following
 * the music box volume, easing toward a fixed level, or moving opposite to the music.
 */
using UnityEngine;

public class RelativeSfxVolScr : MonoBehaviour{
	public enum Typers{MusicMaker, NormalMaker, MusicInverser}

	private MusicBoxScript MuscBoxer;
	public float MaxMuscVol;
	public float MaxSfxVol;

	public bool UsesMult;
	[Range(0f, 1f)]	public float Multer;

	public Typers TyperOf;

	void Start(){
		MuscBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		MaxMuscVol = (0.1f * PlayerPrefs.GetFloat("MusicVolume"));
		// Settings are scaled by 0.1: a saved SFX value of 5 with Multer 0.6 gives 0.3.
		MaxSfxVol = (0.1f * PlayerPrefs.GetFloat("SFXVolume")) * (UsesMult ? Multer : 1f);
	}

	void Update(){
		switch(TyperOf){default: return;
			case(Typers.MusicMaker):
				if(MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting){
					// Example: MaxMuscVol 0.8, MaxSfxVol 0.5 and music at 0.2 give 0.25 of the
					// range. That is 0.125 here, and 0.375 in MusicInverser.
					GetComponent<AudioSource>().volume = Mathf.Lerp(0f, MaxSfxVol, Mathf.InverseLerp(0f, MaxMuscVol, MuscBoxer.GetComponent<AudioSource>().volume  ));
				}
				return;
			case(Typers.NormalMaker):
				// Each frame closes 1% of the gap to MaxSfxVol.
				GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, MaxSfxVol, 0.01f);
				return;
			case(Typers.MusicInverser):
				if(MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting){
					GetComponent<AudioSource>().volume = Mathf.Lerp(0f, MaxSfxVol, Mathf.InverseLerp(MaxMuscVol, 0f, MuscBoxer.GetComponent<AudioSource>().volume  ));
				}else{
					GetComponent<AudioSource>().volume = 0f;
				}
				return;
		}
	}
}
