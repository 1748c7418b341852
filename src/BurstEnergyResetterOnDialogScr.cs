/*
 * Sets the player's burst energy to zero on the first frame the assigned dialog is enabled, then
 * disables itself.
 */
using UnityEngine;

public class BurstEnergyResetterOnDialogScr : MonoBehaviour
{
    public DialogScript Dialogger;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    // Update is called once per frame
    void Update()
    {
        if (Dialogger.enabled == true)
        {
            Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CurrBurstEnergy = 0f;
            enabled = false;
        }
    }
}
