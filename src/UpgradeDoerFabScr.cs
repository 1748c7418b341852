/*
 * Applies a pickup upgrade when an object tagged Player touches this object, whether through a
 * trigger or a solid collision. Both entry points run the same sequence. DoTheUpgradeM runs the
 * PlayerTrackingFunctions upgrade routine chosen by the inspector-set UpgradeType, then a pickup
 * sound plays, OtherPreffers is written out when SetsPref is set, and the object deactivates. The
 * Add and Clean helpers choose and remove tiered item IDs through the inventory held in Invent.
 * DoTheUpgradeM fills Invent, so it must have run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpgradeDoerFabScr : MonoBehaviour
{
    #region VARIABLES
    public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeType;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Private Gameobjects
    private PlayerInventory Invent;


    //Public Gameobjects
    public List<PrefsBuilderScript> OtherPreffers = new List<PrefsBuilderScript>();


    //Public Bools
    public bool SetsPref;
    public bool NoSetter;
    #endregion

    //!!!!!BEGIN TRIGGER METHODS!!!!!//
    #region TRIGGERING METHODS



    void OnTriggerEnter(Collider Detektor)
    {
        // An exact tag match is required, so colliders on other objects are ignored.
        if (Detektor.gameObject.tag == "Player")
        {
            DoTheUpgradeM();
            Trackingtong.PlayPickUpSecondary();
            if (SetsPref)
            {
                Trackingtong.PrefListSetterM(OtherPreffers);
            }
            // Deactivation comes last so the upgrade, sound and prefs have all run. An inactive
            // object gets no further trigger or collision callbacks, so the pickup cannot apply
            // twice.
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors the trigger path for pickups that use a non-trigger collider.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            DoTheUpgradeM();
            Trackingtong.PlayPickUpSecondary();
            if (SetsPref)
            {
                Trackingtong.PrefListSetterM(OtherPreffers);
            }
            this.gameObject.SetActive(false);
        }
    }

    #endregion
    //!!!!!END TRIGGER METHODS!!!!!//

    //################################//
    //!!!!!BEGIN PUBLIC METHODS!!!!!//
    #region PUBLIC METHODS
    void DoTheUpgradeM()
    {
        // Invent is looked up again on every upgrade rather than cached at start.
        Invent = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerInventory>();
        switch (UpgradeType)
        {
            case StoreBoughtUpgradeScr.TypesOfUpgrades.LifeUpgrade:
                Trackingtong.UpgradePlayerHpM();
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.StaminaUpgrade:
                Trackingtong.UpgradeStaminaRegenM();
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.SwordUpgrade:
                Trackingtong.UpgradeTheSwordM();
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.HammerUpgrade:
                Trackingtong.UpgradeTheHammerM();
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.SlingUpgrade:
                Trackingtong.UpgradeTheSlingM();
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.AttackUpgrade:
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.ShieldUpgrade:
                break;
            case StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade:
                break;
        }
    }

    void RefreshPlayerValsM()
    {
        Trackingtong.PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>().RegenUpgradesCheckerM();
    }

    void AddTheStaminaM()
    {
        int StaminaNr = 0;
        // Picks the next stamina tier from what is held: 83 alone gives 84, and 83 with 84 gives
        // 85. Anything else, including an empty inventory or 84 alone, gives 83.
        if (Invent.CheckIfInventoryContains(83) && !Invent.CheckIfInventoryContains(84))
        {
            StaminaNr = 84;
        }
        else if (Invent.CheckIfInventoryContains(84) && Invent.CheckIfInventoryContains(83))
        { 
            StaminaNr = 85; 
        }
        else
        {
            StaminaNr = 83;
        }
        Invent.InventoryAdderNoLetterMethod(StaminaNr);
    }

    void AddTheHammerM()
    {
        int HammerNr = 0;
        // Same tier rule for hammers: 80 alone gives 81, 80 with 81 gives 82, and otherwise 80.
        if (Invent.CheckIfInventoryContains(80) && !Invent.CheckIfInventoryContains(81))
        {
            HammerNr = 81;
        }
        else if (Invent.CheckIfInventoryContains(81) && Invent.CheckIfInventoryContains(80))
        { 
            HammerNr = 82; 
        }
        else
        {
            HammerNr = 80;
        }
        Invent.InventoryAdderNoLetterMethod(HammerNr);
    }

    void AddTheSlingM()
    {
        int SlingNr = 0;
        // Slings have four tiers: 76 alone gives 77, 76 and 77 give 78, and all three give 79. Any
        // other mix, such as 77 without 76, falls through to 76.
        if (Invent.CheckIfInventoryContains(76) && !Invent.CheckIfInventoryContains(77) && !Invent.CheckIfInventoryContains(78))
        {
            SlingNr = 77;
        }
        else if (Invent.CheckIfInventoryContains(77) && Invent.CheckIfInventoryContains(76) && !Invent.CheckIfInventoryContains(78))
        {
            SlingNr = 78;  
        }
        else  if (Invent.CheckIfInventoryContains(78) && Invent.CheckIfInventoryContains(77) && Invent.CheckIfInventoryContains(76))
        {
            SlingNr = 79;
        }
        else 
        {
            SlingNr = 76;
        }
        Invent.InventoryAdderNoLetterMethod(SlingNr);
    }
    void AddTheSwordM()
    {
        int SwordNr = 0;
        // Same tier rule for swords: 73 alone gives 74, 73 with 74 gives 75, and otherwise 73.
        if (Invent.CheckIfInventoryContains(73) && !Invent.CheckIfInventoryContains(74))
        {
            SwordNr = 74;
        }
        else if (Invent.CheckIfInventoryContains(74) && Invent.CheckIfInventoryContains(73))
        { 
            SwordNr = 75;
        }
        else
        {
            SwordNr = 73;
        }
        Invent.InventoryAdderNoLetterMethod(SwordNr);
    }

    /// <summary>
    /// Removes every stamina tier ID, and IDs that are not held are skipped.
    /// </summary>
    void CleanTheStamina()
    {
        CleanInventaryIfM(83);
        CleanInventaryIfM(84);
        CleanInventaryIfM(85);
    }

    void CleanHammersM()
    {
        CleanInventaryIfM(80);
        CleanInventaryIfM(81);
        CleanInventaryIfM(82);
    }

    void CleanSlingsM()
    {
        CleanInventaryIfM(76);
        CleanInventaryIfM(77);
        CleanInventaryIfM(78);
        CleanInventaryIfM(79);
    }

    void CleanSwordsM()
    {
        CleanInventaryIfM(73);
        CleanInventaryIfM(74);
        CleanInventaryIfM(75);
    }

    /// <summary>
    /// Checking before removing means an ID missing from the inventory is skipped rather than
    /// passed to RemoveItem.
    /// </summary>
    void CleanInventaryIfM(int CleanID)
    {
        if (Invent.CheckIfInventoryContains(CleanID))
        {
            Invent.RemoveItem(CleanID);
        }
    }

    #endregion
    //!!!!!END PUBLIC METHODS!!!!!//
}
