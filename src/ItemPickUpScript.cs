/*
 * Hands this item to whatever object tagged Player touches it, through either a trigger or a
 * physical collision, then deactivates the pick-up so it fires once. Both handlers follow the same
 * steps: deliver the item, set the player's overhead sprite, play pick-up sounds, optionally write
 * PlayerPrefs values, and unlock trophies 6 to 8 for item 64.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPickUpScript : MonoBehaviour
{
    public int ItemID;
    /// <summary>
    /// When true, Preffer must be set, since both handlers read its name and value without a null
    /// check.
    /// </summary>
    public bool SetsPref;
    public PrefsBuilderScript Preffer;
    public List<PrefsBuilderScript> OtherPreffers = new List<PrefsBuilderScript>();
    /// <summary>
    /// True picks the overhead-sprite call that takes no item ID, instead of passing ItemID.
    /// </summary>
    public bool NoSetter;
    public bool SoundEureka;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Only the trigger path routes item 0 through PotionPickUpM, passing this pick-up
            // object; the collision path always adds the ID to PlayerInventory.
            if (ItemID == 0) { Detektor.gameObject.GetComponent<PotionHandlerScript>().PotionPickUpM(this.gameObject); }
            else { Detektor.gameObject.GetComponent<PlayerInventory>().InventoryAdderMethod(ItemID); }

            if (NoSetter == false) { Detektor.gameObject.GetComponent<PotionHandlerScript>().SetOverheadSprite(ItemID); }
            else { Detektor.gameObject.GetComponent<PotionHandlerScript>().SetOverheadSprite(); }
            
            Trackingtong.PlayPickUpSecondary();

            if (SoundEureka) { Trackingtong.PlayEureka(); }

            if(SetsPref == true)
            {
                PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
                Trackingtong.PrefListSetterM(OtherPreffers);
            }

            if(ItemID == 64)
            {
                Trackingtong.UnlockTrophyM(6);
                Trackingtong.UnlockTrophyM(7);
                Trackingtong.UnlockTrophyM(8);
            }

            // Deactivating stops further trigger and collision callbacks on this object, so a
            // second touch cannot give the item again.
            this.gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Detektor.gameObject.GetComponent<PlayerInventory>().InventoryAdderMethod(ItemID);

            if(NoSetter == false) { Detektor.gameObject.GetComponent<PotionHandlerScript>().SetOverheadSprite(ItemID); }
            else { Detektor.gameObject.GetComponent<PotionHandlerScript>().SetOverheadSprite(); }

            Trackingtong.PlayPickUpSecondary();
            if (SoundEureka) { Trackingtong.PlayEureka(); }

            if (SetsPref == true)
            {
                PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
                Trackingtong.PrefListSetterM(OtherPreffers);
            }

            if (ItemID == 64)
            {
                Trackingtong.UnlockTrophyM(6);
                Trackingtong.UnlockTrophyM(7);
                Trackingtong.UnlockTrophyM(8);
            }

            this.gameObject.SetActive(false);
        }
    }
}
