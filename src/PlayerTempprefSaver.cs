/*
 * Copies the player's runtime state into PlayerPrefs under mostly "Temp"-prefixed keys, and later
 * writes it back onto a newly spawned player. PrefSaver reads stamina, burst energy, experience,
 * health, status, money, potion limits, shield durability, the Mr Handy state, inventory item IDs
 * and the current music position. PrefSetter reads the same keys onto the game object of the
 * component it is given. The two methods share only key names and the status-to-integer mapping,
 * so PrefSaver must have run before PrefSetter for the loaded values to mean anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTempprefSaver: MonoBehaviour
{

    /// <summary>
    /// Scratch value for the status code, used only inside PrefSaver and reset to 0 before each
    /// switch.
    /// </summary>
    static int TemperValuest;
    //To save what was the last thing that the player had before leaving
    public static void PrefSaver() {
        // Looks the player up by the default name Unity gives an instantiated copy. If no such
        // object exists, nothing at all is saved, including the music position.
        GameObject PlayerObj = GameObject.Find("Main Character(Clone)");
        if (PlayerObj != null)
        {
            Explore_Movement PlayerCheck = PlayerObj.GetComponent<Explore_Movement>();

            PlayerPrefs.SetInt("TempPlayerPower", PlayerCheck.PlayerPower);

            // Max stamina is stored as a rounded int, so 97.6 is saved as 98, and PrefSetter reads
            // it back with GetInt.
            PlayerPrefs.SetInt("TempMaxStamina", Mathf.RoundToInt(PlayerCheck.MaxStamina));
            PlayerPrefs.SetFloat("TempCurrStamina", PlayerCheck.CurrStamina);

            PlayerPrefs.SetFloat("TempMaxBurstEnergy", PlayerCheck.MaxBurstEnergy);
            PlayerPrefs.SetFloat("TempCurrBurstEnergy", PlayerCheck.CurrBurstEnergy);

            //Important values to save for player
            PlayerPrefs.SetInt("TempTotalExp", PlayerObj.GetComponent<PlayerExperienceTracker>().TotalEXP);
            PlayerPrefs.SetInt("TempLevelExp", PlayerObj.GetComponent<PlayerExperienceTracker>().LevelEXP);
            PlayerPrefs.SetInt("TempRequiredExp", PlayerObj.GetComponent<PlayerExperienceTracker>().RequiredEXP);
            PlayerPrefs.SetInt("TempPlayerLevel", PlayerObj.GetComponent<PlayerExperienceTracker>().PlayerLevel);

            PlayerPrefs.SetInt("TempMaxHealth", PlayerObj.GetComponent<PlayerHeatlhScript>().MaxHealth);
            PlayerPrefs.SetInt("TempCurrHealth", PlayerObj.GetComponent<PlayerHeatlhScript>().CurrentHealth);

            // Status mapping is Normal 0, Poisoned 1, Burnt 2. Any other status keeps the 0, so it
            // reloads as Normal. PrefSetter's switch must use the same numbers.
            TemperValuest = 0;
            switch (PlayerObj.GetComponent<PlayerHeatlhScript>().CurrStatus)
            {
                case PlayerHeatlhScript.Statuses.Normal:
                    {
                        TemperValuest = 0;
                        break;
                    }
                case PlayerHeatlhScript.Statuses.Poisoned:
                    {
                        TemperValuest = 1;
                        break;
                    }
                case PlayerHeatlhScript.Statuses.Burnt:
                    {
                        TemperValuest = 2;
                        break;
                    }
            }
            PlayerPrefs.SetInt("TempPlayerStatus", TemperValuest);

            PlayerPrefs.SetInt("TempPlayerMoney", PlayerObj.GetComponent<PlayerPurseScript>().PlayerMoney);

            PlayerPrefs.SetInt("TempMaxPotions", PlayerObj.GetComponent<PotionHandlerScript>().MaxPotions);
            PlayerPrefs.SetInt("TempMaxRunners", PlayerObj.GetComponent<PotionHandlerScript>().MaxRunners);

            // Durability is read here through Shielder but written back in PrefSetter through
            // PlayerShield's PlayerShieldScr component.
            PlayerPrefs.SetInt("TempShieldDurability", PlayerCheck.Shielder.ShieldDuability);


            //Track whether the player has Mr Handy out
            int ActiveHandy;
            // Stores 1 if any object named "Mr Handy" exists in the scene, otherwise 0.
            if (GameObject.Find("Mr Handy") != null)
            {
                ActiveHandy = 1;
            }
            else
            {
                ActiveHandy = 0;
            }
            PlayerPrefs.SetInt("ActiveMrHandy", ActiveHandy);
            PlayerPrefs.SetInt("MrHandyLife", GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);

            GameObject NewPlayerObj;
            // Inventory is saved as a count plus one key per slot holding the ItemID. Three items
            // write TempInventorySlot0 to TempInventorySlot2 and a count of 3. Keys for higher
            // slots from earlier saves stay, but the count keeps them from being read.
            if (PlayerObj.GetComponent<PlayerInventory>().Inventory.Count > 0)
            {
                PlayerPrefs.SetInt("TempInventorySlots", PlayerObj.GetComponent<PlayerInventory>().Inventory.Count);
                for (int i = 0; i < PlayerObj.GetComponent<PlayerInventory>().Inventory.Count; i++)
                {
                    PlayerPrefs.SetInt("TempInventorySlot"+i, PlayerObj.GetComponent<PlayerInventory>().Inventory[i].ItemID);
                }
            }
            else {
                 PlayerPrefs.SetInt("TempInventorySlots", 0);
            }

            // Only when a MusicBox-tagged object has a clip are its name and position in samples
            // saved. Otherwise the earlier PastSong values remain.
            NewPlayerObj = GameObject.FindGameObjectWithTag("MusicBox");
            if (NewPlayerObj != null)
            {
                AudioSource PregameSong = NewPlayerObj.GetComponent<AudioSource>();
                if (PregameSong.clip != null)
                {
                    PlayerPrefs.SetString("PastSong", PregameSong.clip.name);
                    PlayerPrefs.SetInt("PastSongTime", PregameSong.timeSamples);
                }
            }
        }
    }

    //To load the previous data into an empty instantiate on new map
    public static Component PrefSetter(Component Player)
    {
        // Resets facing and gravity on the new player before any saved values are applied. The
        // same component is returned, so calls can be chained.
        Player.GetComponent<tk2dSprite>().FlipX = false;
        Player.GetComponent<Rigidbody>().useGravity = true;


        Player.GetComponent<Explore_Movement>().PlayerPower = PlayerPrefs.GetInt("TempPlayerPower");

        Player.GetComponent<Explore_Movement>().MaxStamina = PlayerPrefs.GetInt("TempMaxStamina");
        // Coming from the main menu, current stamina is refilled to the saved maximum instead of
        // using the saved current value.
        if (PlayerPrefs.GetString("PastScene")=="Main Menu")
        {
            Player.GetComponent<Explore_Movement>().CurrStamina = PlayerPrefs.GetInt("TempMaxStamina");
        }
        else {
            Player.GetComponent<Explore_Movement>().CurrStamina = PlayerPrefs.GetFloat("TempCurrStamina");
        }

        Player.GetComponent<Explore_Movement>().MaxBurstEnergy = PlayerPrefs.GetFloat("TempMaxBurstEnergy");
        Player.GetComponent<Explore_Movement>().CurrBurstEnergy = PlayerPrefs.GetFloat("TempCurrBurstEnergy");

        //Important values to load for player
        Player.GetComponent<PlayerExperienceTracker>().TotalEXP = PlayerPrefs.GetInt("TempTotalExp");
        Player.GetComponent<PlayerExperienceTracker>().LevelEXP = PlayerPrefs.GetInt("TempLevelExp");
        Player.GetComponent<PlayerExperienceTracker>().RequiredEXP = PlayerPrefs.GetInt("TempRequiredExp");
        Player.GetComponent<PlayerExperienceTracker>().PlayerLevel = PlayerPrefs.GetInt("TempPlayerLevel");

        Player.GetComponent <PlayerHeatlhScript>().MaxHealth = PlayerPrefs.GetInt("TempMaxHealth");
        Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = PlayerPrefs.GetInt("TempCurrHealth");
        // Reverses the status mapping from PrefSaver. A code outside 0 to 2 leaves CurrStatus as
        // it was.
        switch (PlayerPrefs.GetInt("TempPlayerStatus"))
        {
            case 0:
                {
                    Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Normal;
                    break;
                }
            case 1:
                {
                    Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
                    break;
                }
            case 2:
                {
                    Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
                    break;
                }
        }
        Player.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability = PlayerPrefs.GetInt("TempShieldDurability");

        Player.GetComponent<PlayerPurseScript>().PlayerMoney = PlayerPrefs.GetInt("TempPlayerMoney");

        Player.GetComponent<PotionHandlerScript>().MaxPotions = PlayerPrefs.GetInt("TempMaxPotions");
        Player.GetComponent<PotionHandlerScript>().MaxRunners = PlayerPrefs.GetInt("TempMaxRunners");

        // Starts from an empty list, so any items the new player already had are discarded.
        Player.GetComponent<PlayerInventory>().Inventory = new List<ItemAspects>();
        if (PlayerPrefs.GetInt("TempInventorySlots") > 0)
        {
            ItemDatabase WeaponScr = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
            for (int i = 0; i < PlayerPrefs.GetInt("TempInventorySlots"); i++)
                //reference item database
            {
                // Builds the item database on demand if it has not been filled yet. The check
                // repeats for each slot but only triggers while the compendium is empty.
                if (WeaponScr.ItemsCompendium.Count == 0) {
                    WeaponScr.CreateDatabaseM();
                }
                // The saved ItemID is used directly as an index into ItemsCompendium, so an item
                // is restored correctly only if its ID equals its position there. For example, a
                // saved ID of 4 adds ItemsCompendium[4].
                Player.GetComponent<PlayerInventory>().Inventory.Add(WeaponScr.ItemsCompendium[PlayerPrefs.GetInt("TempInventorySlot" + i)]);
            }
        }

        return Player;
    }

    /// <summary>
    /// Start and Update do nothing; all of the work goes through the two static methods.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }
}
