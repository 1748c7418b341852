/*
 * Each frame, points TimScr.Dialogger2 at the first non-null, enabled DialogScript in Dialoggers,
 * in array order. If none is enabled, the earlier assignment stays.
 */
using UnityEngine;

public class TimAnimsDialogChangerScr : MonoBehaviour {

	public TheTimsAnimsScr TimScr;
	public DialogScript[] Dialoggers;
	
	void Update () {
		if(TimScr != null && Dialoggers.Length > 0){
			for(int i=0; i<Dialoggers.Length; i++){
				if(Dialoggers[i] != null && Dialoggers[i].enabled){
					if(TimScr.Dialogger2 != Dialoggers[i]){
						TimScr.Dialogger2 = Dialoggers[i];
					}
					break;
				}
			}
		}
	}
}
