/*
 * Tells the side boss script when this object's particles hit the manager's MrStitches object,
 * then disables this script.
 */
using UnityEngine;

public class SalseroFinalSpewSCr : MonoBehaviour {

	public FinalSideSalseroScr SideSalseroScr;
	private ParticleSystem Particler;
	void OnParticleCollision(GameObject TouchedObjt) {
		if(TouchedObjt == SideSalseroScr.Manager.MrStitches){
			SideSalseroScr.MrStitchesHitM();
			enabled = false;
		}
	}
}
