/*
 * Runs a DialogScript once, when the player enters the trigger while exploring or lava boarding.
 * While the dialog is active the object follows the player in X/Y. When DialogScript disables
 * itself, the object can activate EnableObjects and then recycles itself through ObjectPool.
 * DialogPref is set to 0 on first use, and Start deactivates the object whenever that pref reads
 * 0. A pref that was never saved also reads 0, so the dialog only appears once the key holds some
 * other value.
 */
using UnityEngine;

public class FallingSceneDialogScr : MonoBehaviour
{
    public string DialogPref;

    bool Used;

    public bool Enables;
    public GameObject[] EnableObjects;
    private void OnTriggerEnter(Collider Toucher)
    {
        if(Toucher.gameObject.tag == "Player")
        {
            // Player is found in Update, so a trigger entered before the lookup finishes cannot
            // start the dialog.
            if(Player != null && (Player.Over_State == Explore_Movement.Player_States.Exploring || Player.Over_State == Explore_Movement.Player_States.LavaBoarding))
            {
                if(Used == false)
                {
                    GetComponent<DialogScript>().enabled = true;
                    Used = true;
                    PlayerPrefs.SetInt(DialogPref, 0);
                    // Reset here so Update notices the newly enabled DialogScript and starts
                    // tracking it.
                    startteddialog = false;
                }
            }
        }
    }

    bool startteddialog;

    private void Start()
    {
        Used = false;
        if(PlayerPrefs.GetInt(DialogPref) == 0)
        {
            gameObject.SetActive(false);
        }
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    GameObject PlayerS;
    Explore_Movement Player;
    private void Update()
    {
        if(startteddialog == false)
        {
            if(GetComponent<DialogScript>().enabled == true)
            {
                startteddialog = true;
            }
        }

        if(startteddialog == true)
        {
            // Keeps this object on the player's X/Y while keeping its own depth.
            transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, transform.position.z);
            // The dialog disabling itself is taken as the end of the conversation.
            if(GetComponent<DialogScript>().enabled == false)
            {
                if(Enables == true)
                {
                    if(EnableObjects.Length != 0)
                    {
                        for(int i = 0; i < EnableObjects.Length; i++)
                        {
                            EnableObjects[i].SetActive(true);
                        }
                    }
                }

                ObjectPool.Recycle(this);
            }
        }

        if(PlayerS == null)
        {
            // Retried every frame until a player is returned; Explore_Movement is cached from it
            // on a later frame.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if(Player == null)
            {
                Player = PlayerS.GetComponent<Explore_Movement>();
            }
        }
    }
}
