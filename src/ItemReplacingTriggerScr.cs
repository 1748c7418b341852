/*
 * Swaps one inventory item for another when the player stands in this trigger and every extra
 * requirement passes. The trigger then deactivates itself whether or not the player held the item,
 * so it acts at most once per activation.
 */
using UnityEngine;

public class ItemReplacingTriggerScr : MonoBehaviour
{
    public int ToReplaceId;
    public int ReplaceWithId;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AdditReqs[] Requirements;

    /// <summary>
    /// Stay rather than Enter means a player who entered while not exploring is still handled once
    /// the requirement is met.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && CheckOtherReqsM() == true)
        {
            PlayerInventory Inventor = Detektor.gameObject.GetComponent<PlayerInventory>();
            if (Inventor.CheckIfInventoryContains(ToReplaceId))
            {
                Inventor.RemoveItem(ToReplaceId);
                Inventor.InventoryAdderNoLetterMethod(ReplaceWithId);
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every requirement must pass; an empty array or None entries pass. MustBeExploring fails
    /// unless the player's Over_State is Explore.
    /// </summary>
    bool CheckOtherReqsM()
    {
        bool Vlad = true;
        if (Requirements.Length > 0)
        {
            for (int i = 0; i < Requirements.Length; i++)
            {
                switch (Requirements[i])
                {
                    case AdditReqs.None:
                        break;
                    case AdditReqs.MustBeExploring:
                        if(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring)
                        {
                            Vlad = false;
                        }
                        break;
                }
            }
        }
        return Vlad;
    }

    public enum AdditReqs
    {
        None,
        MustBeExploring,
    }
}
