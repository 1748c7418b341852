/*
 * Opens a dialog once after every listed pickup pref holds its expected value. OnEnable checks all
 * the prefs and disables the component if any is missing; otherwise it caches the dialog and the
 * player. Update then waits until the player is exploring and on the ground, plays a sound, locks
 * the player, moves the dialog to them and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrodosAfterPickUpDialogScr : MonoBehaviour
{
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<PrefsBuilderScript> PickUpPreffs = new List<PrefsBuilderScript>();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public GameObject DialogObjt;
    private DialogScript Dialogger; 
    public AudioClip EurekaSound;

    private void OnEnable()
    {
        bool Checker = true;
        // An empty list leaves Checker true, so the dialog still runs.
        for (int i = 0; i < PickUpPreffs.Count; i++)
        {
            if (PlayerPrefs.GetInt(PickUpPreffs[i].PrefName) != PickUpPreffs[i].PrefValue)
            {
                Checker = false;
            }
        }

        if (Checker == false)
        {
            enabled = false;
            return;
        }

        Dialogger = DialogObjt.GetComponent<DialogScript>();
        PlayerS = Trackingtong.PlayerFindingMethod3();
        Explorer = PlayerS.GetComponent<Explore_Movement>();
    }
    // Update is called once per frame
    void Update()
    {

        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.GroundBelow == true)
        {
            Trackingtong.PlayOneShotOnSecondary(EurekaSound);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.enabled = true;
            enabled = false;
            

        }
    }
}
