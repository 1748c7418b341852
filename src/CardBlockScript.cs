/*
 * When the player first collides with this blocker, it switches the player into the interacting
 * state, records the dialog in PlayerPrefs and enables the dialog component. Update keeps
 * searching for the player until it is found.
 */
using UnityEngine;

public class CardBlockScript : MonoBehaviour
{
    bool Talker;
    public DialogScript Dialogger;
    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnCollisionEnter(Collision Detektor)
    {
        // Collisions are ignored until PlayerS is found, and Talker limits the dialog to the first
        // matching hit.
        if(Detektor.gameObject == PlayerS && Talker == true)
        {
            PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
            PlayerPrefs.SetInt("BlockedAccessDialog", 1);
            Dialogger.enabled = true;
            Talker = false;
            
        }
       

    }
    private void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS && Talker == true)
        {
            Talker = true;
        }
    }
    void Start()
    {
        Talker = true;
    }

    void Update()
    {
        if (PlayerS == null)
        {
            // Returning early means Explorer is fetched no sooner than the frame after the player
            // is found.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }

        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();


        }

       
    }
}
