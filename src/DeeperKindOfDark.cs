/*
 * Trigger zone that makes the object named Mr Handy consume at this zone's rate while it is
 * inside. Consumption stops on exit or when the zone is disabled.
 */
using UnityEngine;

/// <summary>
/// Special Black Box object made within the Ancient Cave Tunnel area which depletes the max battery of Mr Handy on touch
/// </summary>
public class DeeperKindOfDark : MonoBehaviour
{
    /// <summary>
    /// Player tracking helper
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Linked via Inspector
    public int ConsumeRate;

    /// <summary>
    /// ENTER CHECKS
    /// Starts Mr Handy consuming at this object's rate
    /// </summary>
    /// <param name="Detektor"></param>
    private void OnTriggerEnter(Collider Detektor)
    {
        // Only a collider whose object is named exactly Mr Handy counts. The rate is written only
        // when Consuming is off, so a rate already in force is not overwritten.
        if (Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript FoundHandy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();

            if (FoundHandy.Consuming == false)
            {
                FoundHandy.ConsumeRate = ConsumeRate;
                FoundHandy.Consuming = true;
            }
        }
    }

    /// <summary>
    /// Repeats the enter logic every physics step, so consumption resumes if something else turned
    /// it off while Mr Handy is still inside.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)//For other types of refresh
    {
        if (Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript FoundHandy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();

            if (FoundHandy.Consuming == false)
            {
                FoundHandy.ConsumeRate = ConsumeRate;
                FoundHandy.Consuming = true;
            }
        }
    }

    /// <summary>
    /// EXIT CHECKS
    /// Stops Mr Handy consuming when leaving
    /// </summary>
    /// <param name="Detektor"></param>
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.name == "Mr Handy")
        {
            MrHandyCharacterScript FoundHandy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();

            // Exit clears Consuming but leaves ConsumeRate as it was last set.
            if (FoundHandy.Consuming == true)
            {
                FoundHandy.Consuming = false;
            }
        }
    }

    /// <summary>
    /// DISABLING CHECKS
    /// Just in case a secondary cave trigger turns this off before we've left the Tunnel
    /// Used to opt out of Mr Handy's consuming
    /// </summary>
    private void OnDisable()
    {
        // Goes through the handy manager's MrHandy reference instead of a collider, since
        // disabling brings no trigger event.
        if (Trackingtong.FindHandyManager() != null)
        {
            Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>().Consuming = false;
        }
    }
}
