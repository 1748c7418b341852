/*
 * On Awake, reads the saved previous scene name and, for the first matching entry in Setters,
 * gives the music box on this object that scene and target type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicSceneStterOnPast : MonoBehaviour{
	public List<PastSceneMusicTypesBuilder> Setters = new List<PastSceneMusicTypesBuilder>();

	void Awake () {
		MusicBoxScript MusicBoxer = GetComponent<MusicBoxScript>();

		if(Setters.Count > 0){
			string PastSceneFinder = PlayerPrefs.GetString("PastScene");
			for(int i = 0; i < Setters.Count; i++){
				if(Setters[i].PastSceneOption == PastSceneFinder){
					MusicBoxer.SceneType = Setters[i].Typer;
					MusicBoxer.TargetType = Setters[i].Typer;
					// Returning stops at the first match, so earlier entries win over duplicates.
					return;
				}
			}
		}
	}
}
