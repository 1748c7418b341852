/*
 * Damages and launches the player through the manager when they touch the tail trigger, mirroring
 * LaunchVect's x so the push always points away from the tail.
 */
using UnityEngine;

public class SalseroTriggerTailScr : MonoBehaviour {

    public SalserissimoManagerScr Manager;
    public int Damage;
    public Vector3 LaunchVect;
    public float LaunchForce;

    void OnTriggerEnter(Collider Detektor) {

        if(Detektor.tag == "Player") {

            // A player at exactly the same x as the tail counts as being on the right side.
            if(Detektor.gameObject.transform.position.x >= transform.position.x) {

                Manager.PlayerDamageAndToss2(Damage, new Vector3(LaunchVect.x, LaunchVect.y, 0), LaunchForce);
            }

            else { Manager.PlayerDamageAndToss2(Damage, new Vector3(-LaunchVect.x, LaunchVect.y, 0), LaunchForce); }
        }
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
