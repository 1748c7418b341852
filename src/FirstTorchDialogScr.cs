/*
 * Waits for the torch fire to become active and for the player to be on the ground. It then stops
 * the player's own dialog, locks the player into interacting, and starts the dialog on DialogObjt
 * at the player's position.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;

public class FirstTorchDialogScr : MonoBehaviour
{
    public GameObject TorchFire;

    public GameObject DialogObjt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(TorchFire.activeInHierarchy)
        {
            GameObject PlayerObjt = Trackingtong.PlayerFindingMethod3();
            Explore_Movement Explorer = PlayerObjt.GetComponent<Explore_Movement>();
            if(Explorer.GroundBelow)
            {
                if(PlayerObjt.GetComponent<DialogScript>().enabled)
                {
                    PlayerObjt.GetComponent<DialogScript>().enabled = false;
                }
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                DialogObjt.transform.position = PlayerObjt.transform.position;
                DialogObjt.GetComponent<DialogScript>().enabled = true;
                // Disabling this script makes the hand-off happen only once. While the player is
                // in the air, the check repeats each frame.
                this.enabled = false;
            }
        }
    }
}
