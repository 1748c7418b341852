/*
 * Keeps the player's Explore_Movement OnIce flag true while a Player-tagged collider is inside
 * this trigger, and clears it on exit.
 */
using UnityEngine;

public class PlayerOnIceTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            // Sets the flag again on each stay in case it was cleared while the player is still
            // inside.
            if(Detektor.gameObject.GetComponent<Explore_Movement>().OnIce == false)
            {
                Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
            }
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = false;
        }        
    }
}
