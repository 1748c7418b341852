/*
 * Sets the player's OnRamp flag while they are inside this trigger. Awake puts the ramp on layer
 * 18 and nudges it slightly up and to one side, depending on its tilt.
 */
using UnityEngine;

public class RampTriggerScript : MonoBehaviour{

    void OnTriggerEnter(Collider Detektor){
        if(Detektor.gameObject.tag == "Player"){
            Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = true;
        }
    }

    void OnTriggerStay(Collider Detektor){
        if(Detektor.gameObject.tag == "Player"){
            // Sets the flag again if it was cleared while the player is still inside.
            if(!Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp){
                Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = true;
            }
        }
    }

    void OnTriggerExit(Collider Detektor){
        if(Detektor.gameObject.tag == "Player"){
            Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = false;
        }
    }

    void Awake(){
        gameObject.layer = 18;

        Vector3 Dirrer = Vector3.zero;
        // This is the quaternion's z component, not degrees. Its sign only picks the side:
        // negative gives a nudge of (0.03, 0.03, 0).
        if(transform.rotation.z < 0){
            Dirrer = new Vector3(1f, 1f, 0f);    
        }else{
            Dirrer = new Vector3(-1f, 1f, 0f);
        }
        transform.position += Dirrer * 0.03f;
    }
}
