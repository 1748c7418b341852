/*
 * When an enemy of type ItzySpider touches this trigger, its parent object snaps to this point in
 * x and y and gets a launch vector picked from PossibleVects by the tracking helper's randomizer.
 */
using UnityEngine;

public class ItzyWebJointScr : MonoBehaviour {
	public Vector3[] PossibleVects;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		void OnTriggerEnter(Collider Detektor){
			if (Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript> ()) {
				EnemyHealthPointsScript EnemCode = Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript> ();
				if (EnemCode.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
					// The z value of the parent is kept, so only its position on the play plane
					// changes.
					Detektor.gameObject.transform.parent.position = new Vector3 (this.transform.position.x,this.transform.position.y,Detektor.gameObject.transform.parent.position.z);
					int Rander = Trackingtong.RandomizerMethod (PossibleVects.Length, 0, PossibleVects.Length * 1000);
					EnemCode.MothLaunchVect = PossibleVects [Rander];
				}
			}
		}
}
