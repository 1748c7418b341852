/*
 * Hides a pickup whose ItemPickUpScript ItemID is already in the player's inventory.
 */
using UnityEngine;

public class CheckIfInInvDisabler : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        CheckM();
	}

    void CheckM()
    {
        if (GameObject.FindWithTag("Player"))
        {
            PlayerInventory Inver = GameObject.FindWithTag("Player").GetComponent<PlayerInventory>();

            int ScrID = GetComponent<ItemPickUpScript>().ItemID;

            foreach(ItemAspects Yo in Inver.Inventory)
            {
                if (Yo.ItemID == ScrID)
                {
                    gameObject.SetActive(false);
                }
            }

            // The component turns itself off after the first lookup that finds a player, so the
            // check runs once. Until then it retries every frame.
            enabled = false;
        }
    }
}
