/*
 * A one-shot trigger: when a Player-tagged collider is inside it, it mutes the music through the
 * scene type, puts out Mr Handy's candle if he is active and it is still burning, and then
 * deactivates itself so it runs only once.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregFightTriggerBellaScr : MonoBehaviour{
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private void OnTriggerStay (Collider Detektor){
		if (Detektor.gameObject.tag == "Player"){
			Trackingtong.MakeSceneTypeM (MusicBoxScript.SceneTypes.Muted);
			GameObject MrHandy = Trackingtong.FindHandyManager ().GetComponent <MrHandyManagerScript> ().MrHandy;
			if (MrHandy.activeInHierarchy && MrHandy.GetComponent <MrHandyCharacterScript> ().CandleLifeTime > 0){
				MrHandy.GetComponent <MrHandyCharacterScript> ().CandleLifeTime = 0;
			}
			gameObject.SetActive (false);
		}
	}
}
