/*
 * Sets this audio source to one tenth of the saved music volume, unless a music box is present.
 */
using UnityEngine;

public class MusicVolumeSetter : MonoBehaviour{
	void Awake(){
		if(!GetComponent<MusicBoxScript>()){
			GetComponent<AudioSource>().volume = (0.1f * PlayerPrefs.GetFloat("MusicVolume"));
		}

		this.enabled = false;
	}
}
