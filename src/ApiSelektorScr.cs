/*
 * Keeps only the service objects meant for TargetPlatform. In the editor build all of them are
 * destroyed. In other builds, matching objects are reparented under this object, which persists
 * across scene loads, and the rest are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApiSelektorScr : MonoBehaviour {
	public enum Platforms{EditorBuild, SteamBuild, GamejoltBuild,GOG_Build}
	public Platforms TargetPlatform;
	public List <PlatformAndObjectBuilder> ApiObjects = new List<PlatformAndObjectBuilder>();

	void Awake (){
		UnityEngine.Analytics.Analytics.enabled = false;
		UnityEngine.Analytics.Analytics.deviceStatsEnabled = false;
		DontDestroyOnLoad (gameObject);

		if (TargetPlatform == Platforms.EditorBuild) {
			for (int i = 0; i < ApiObjects.Count; i++) {
				Destroy (ApiObjects [i].ApiObject);
			}
		} else {
			bool FoundValidPlatform = false;
			for(int i = 0; i < ApiObjects.Count; i++){
				if(ApiObjects[i].ObjectPlatform != TargetPlatform){
					Destroy (ApiObjects[i].ApiObject);
					continue;
				}else{
					ApiObjects[i].ApiObject.transform.parent = transform;
					FoundValidPlatform = true;
				}
			}
			if(!FoundValidPlatform){
				// With no match, the target falls back to the editor value.
				TargetPlatform = Platforms.EditorBuild;
			}
		}
	}
}
