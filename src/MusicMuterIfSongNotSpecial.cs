/*
 * Mutes the tagged music box for this scene unless a special-song flag was saved, then deactivates
 * its own object.
 */
using UnityEngine;

public class MusicMuterIfSongNotSpecial : MonoBehaviour {
	void Start () {
		MusicBoxScript MusicBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

		if(PlayerPrefs.GetInt("NextSceneSpecialSong") == 0){
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
		}
		else{
			// Clearing the flag means only one scene load keeps its song.
			PlayerPrefs.SetInt("NextSceneSpecialSong", 0);
		}

		this.gameObject.SetActive(false);
	}
	
	void Update () {
	}
}
