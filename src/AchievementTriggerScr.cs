/*
 * Trigger volume for a secret achievement, optionally limited to times when the player is in the
 * Exploring state. When UnlockTrophyM(AchievementNumber) returns true, it passes its pref list to
 * PrefListSetterM and deactivates its own GameObject, so it stops firing.
 */
using System.Collections.Generic;
using UnityEngine;

///Class for handling secret achievements, specailly crappy, but better than nothing, thankfully has mostly the same code as the ones for hidden paths and doors
public class AchievementTriggerScr : MonoBehaviour
{
    ///Store the Achievement Number from the method that holds all of them in Tracking Functions
    public int AchievementNumber;
    ///Array that stores stuff like "has to be exploring", normally will remain empty except for special cases like the Hidden Jump one on the right of the Mirror Castle
    public AdditReqs[] Requirements;
    ///Enum of the special additional requirements 
    public enum AdditReqs
    {
        None, MustBeExploring
    }
    private void OnTriggerStay(Collider Detektor)
    {
        // The && chain short-circuits, so UnlockTrophyM runs only for the Player tag with the
        // extra rules met. OnTriggerStay repeats while the player stays inside, so a player who
        // starts exploring later still unlocks it.
        if (Detektor.gameObject.tag == "Player" && CheckOtherReqsM() && Trackingtong.UnlockTrophyM(AchievementNumber))
        {
            Trackingtong.PrefListSetterM(Prefs);
            gameObject.SetActive(false);
        }
    }
    ///Checks if there is extra reqs, and validates them
    private bool CheckOtherReqsM()
    {
        bool RetVal = true;
        // An empty array means no extra rules, and true is returned. None entries are skipped, and
        // any MustBeExploring entry fails the check whenever the player is not Exploring.
        if(Requirements.Length != 0)
        {
            for(int i = 0; i < Requirements.Length; i++)
            {
                if(Requirements[i] == AdditReqs.MustBeExploring)
                {
                    if(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring)
                    {
                        RetVal = false;
                    }
                }
            }
        }
        return RetVal;
    }
    ///Same as other classes, stores on prefs the value that someone has found this achievement
    public List<PrefsBuilderScript> Prefs = new List<PrefsBuilderScript>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
