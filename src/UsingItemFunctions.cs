/*
 * Carries out the effects of using items on the player: healing and status cures, the escape item,
 * shield repair, card items, drinks, salsas and chillies, plus a checkpoint snapshot. Most effect
 * methods save the player's Explore_Movement state and switch it to Other while the cure or drink
 * animation starts. They restore it before returning. Depending on the method, the player is found
 * by object name, by tag, through PlayerTrackingFunctions, or passed in, and values cross scenes
 * through PlayerPrefs keys. The escape path reads the current slot's save scene and applies forest
 * exceptions before handing the target to the player's EscapeItemScr. If the loaded scene is
 * listed as inescapable, it gives an item back instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class UsingItemFunctions : MonoBehaviour
{
    #region Variables
    //Privados
    private string CharacterObjectName = "Main Character(Clone)";
    private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
    /// <summary>
    /// Filled by FillingInescapableScene and compared against the loaded scene's name in
    /// EscapeItemInventoryUse.
    /// </summary>
    private List<string> InescapableScenes = new List<string>();
    private bool CanEscape;

    //Privados Gameobjects
    private GameObject Player;
    #endregion


    //!!!!!!!!Use Item By ItemID Methods!!!!!!!!//
    #region ITEM USING METHODS
    public void SmallPotionUseFuntion()
    {
        // Found by exact object name, so only an object named like the spawned clone is matched.
        Player = GameObject.Find(CharacterObjectName);
        // Saved so the temporary Other state set next can be undone once the animation and
        // particles have started.
        Explore_Movement.Player_States BackState = Player.GetComponent<Explore_Movement>().Over_State;
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
        if (Player.GetComponent<Explore_Movement>().left == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("L Cure");
        }
        if (Player.GetComponent<Explore_Movement>().right == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("R Cure");
        }
        Player.GetComponent<Explore_Movement>().SpawnHealingPaticlesM();
        Player.GetComponent<Explore_Movement>().Over_State = BackState;

        // Checked before GivePlayerStatus resets the status to Normal, because after the reset
        // this test could no longer see the poison.
        if (Player.GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
        {
            Player.GetComponent<Explore_Movement>().SpawnAntidotePaticlesM();
        }
        Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
        // MaxHealth is an int, so halving is integer division before the rounding: MaxHealth 7
        // gives a cure of 3.
        int PotionCure = Mathf.RoundToInt(Player.GetComponent<PlayerHeatlhScript>().MaxHealth / 2);

        // Clamps to the maximum. With MaxHealth 10 and CurrentHealth 8, the cure of 5 would reach
        // 13, so health is set to 10. At CurrentHealth 3 it becomes 8.
        if (Player.GetComponent<PlayerHeatlhScript>().CurrentHealth + PotionCure > Player.GetComponent<PlayerHeatlhScript>().MaxHealth)
        {
            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().MaxHealth;
        }
        else
        {
            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth += PotionCure;
        }
        // CharacterSounds index 3 is the clip played after this cure, the panacea and the chilli.
        Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
    }

    public void PanaceaUseFuntion()
    {
        Player = GameObject.Find(CharacterObjectName);
        Explore_Movement.Player_States BackState = Player.GetComponent<Explore_Movement>().Over_State;
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
        if (Player.GetComponent<Explore_Movement>().left == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("L Cure");
        }
        if (Player.GetComponent<Explore_Movement>().right == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("R Cure");
        }
        // The state is restored right after the animation starts, so the player is not held in
        // Other while the cure resolves.
        Player.GetComponent<Explore_Movement>().Over_State = BackState;

        // Both status checks run before the reset to Normal, so each reacts to the status the
        // player had. The panacea clears status but restores no health.
        if (Player.GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
        {
            Player.GetComponent<Explore_Movement>().SpawnAntidotePaticlesM();
        }


        if (Player.GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Burnt)
        {
            Trackintong.PlayPlayerSoundM(51);
        }

        Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
        Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
    }

    public void EscapeItemInventoryUse()
    {
        FillingInescapableScene();
        CanEscape = true;
        // Escape is allowed unless the loaded scene's name exactly matches a listed entry. The
        // loop stops at the first match.
        for (int i = 0; i < InescapableScenes.Count; i++)
        {
            if (Application.loadedLevelName == InescapableScenes[i])
            {
                CanEscape = false;
                break;
            }
        }
        if (CanEscape == true)
        {
            Player = GameObject.Find(CharacterObjectName);
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
            //Load preffers into Value Components
            PlayerTempprefSaver.PrefSaver();
            // The key embeds the current slot number, so slot 2 reads "File2SaveScene". A missing
            // key returns an empty string.
            string SaveScene = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene");
            // EscapeExceptionsM may redirect the target. It can also turn an empty string into a
            // save point, in which case the PastScene fallback below is not taken.
            SaveScene = EscapeExceptionsM(SaveScene);
            if (SaveScene != "")
            {
                Player.GetComponent<EscapeItemScr>().SceneToLoad = SaveScene;
            }
            else
            {
                // With no save scene recorded, the escape falls back to the scene stored under
                // PastScene.
                Player.GetComponent<EscapeItemScr>().SceneToLoad = PlayerPrefs.GetString("PastScene").ToString();
            }
            // Hands the escape over to the player's EscapeItemScr, whose SceneToLoad has just been
            // set.
            Player.GetComponent<EscapeItemScr>().CurrState = EscapeItemScr.Staters.Fading;
        }
        else if (CanEscape == false)
        {
            // Player is only assigned in the escape branch or by earlier calls, so it is looked up
            // here if still null. A reference kept from an earlier call is reused.
            if (Player == null)
            {
                Player = GameObject.Find(CharacterObjectName);
            }
            // Returns control to exploring and closes the inventory, then adds the item database
            // entry at index 2 back to the inventory.
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            Player.GetComponent<PlayerInventory>().DisplayInventory = false;
            Player.GetComponent<PlayerInventory>().Inventory.Add(Player.GetComponent<PlayerInventory>().ItemsDatabase.ItemsCompendium[2]);
        }
    }

    string EscapeExceptionsM(string Scener)
    {
        // A redirect can only happen when the loaded scene is one of these five names.
        if (Application.loadedLevelName=="Forest Scene 4 B" || Application.loadedLevelName=="Forest Scene 8" ||Application.loadedLevelName=="Forest Scene 9" || Application.loadedLevelName=="Forest Save Point 1" ||Application.loadedLevelName=="Forest Save Point 2")
        {
            // With FloodedForestTree at 1, any target other than the two forest save points
            // becomes Forest Save Point 1. For example, escaping from Forest Scene 8 with an empty
            // saved scene yields Forest Save Point 1.
            if (PlayerPrefs.GetInt("FloodedForestTree")==1 && Scener!="Forest Save Point 1" && Scener!="Forest Save Point 2")
            {
                Scener="Forest Save Point 1";
            }
        }

        return Scener;
    }

    public void MagicAnvilUseM()
    {
        // Unlike the potion methods, this one gets the player from PlayerFindingMethod3 instead of
        // the clone name.
        Player = Trackintong.PlayerFindingMethod3();
        Explore_Movement movementScr = Player.GetComponent<Explore_Movement>();
        Explore_Movement.Player_States BackState = movementScr.Over_State;
        movementScr.Over_State = Explore_Movement.Player_States.Other;
        if (Player.GetComponent<Explore_Movement>().left == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("L Cure");
        }
        if (Player.GetComponent<Explore_Movement>().right == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("R Cure");
        }

        // Refills both durability values to the maximum and marks the shield usable, so even a
        // fully broken shield is restored.
        movementScr.Shielder.ShieldDuability = movementScr.Shielder.ShieldMaxDura;
        movementScr.Shielder.CompareDuability = movementScr.Shielder.ShieldMaxDura;
        movementScr.Shielder.ShieldState = PlayerShieldScr.ShieldStates.OverHalf;
        movementScr.Shielder.OverState = PlayerShieldScr.OverStates.Useable;
        // Stores the repair in PlayerPrefs. The maximum durability here is read from
        // PlayerShield's PlayerShieldScr, not from Shielder.
        PlayerPrefs.SetInt("UnbrokenShield", 1);
        PlayerPrefs.SetInt("TempShieldDurability", movementScr.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);

        Player.GetComponent<Explore_Movement>().AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[12].Clip);
        Player.GetComponent<Explore_Movement>().Over_State = BackState;
    }

    /// <summary>
    /// Appends the names of scenes where the escape item cannot be used. Existing entries are kept,
    /// not replaced.
    /// </summary>
    public void FillingInescapableScene()
    {
        InescapableScenes.Add("Puzzle Zone 1");
        InescapableScenes.Add("Forest Scene Throne Room");
        InescapableScenes.Add("Castle Main HUB");
        InescapableScenes.Add("Downstairs Save Scene");
        InescapableScenes.Add("Minions Portals Scene");
        InescapableScenes.Add("Forest Scene 7A");
    }

    /// <summary>
    /// Coroutine that waits two seconds and then loads the current slot's save scene by name.
    /// Nothing loads when the key is missing or empty. Unlike EscapeItemInventoryUse, it applies no
    /// forest exceptions and no PastScene fallback.
    /// </summary>
    public IEnumerator EscapeItemTime()
    {
        yield return new WaitForSeconds(2.0f);
        // This reads the slot with GetInt, the same as EscapeItemInventoryUse.
        string ReadScene = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene");
        if (!string.IsNullOrEmpty(ReadScene))
        {
            Application.LoadLevel(ReadScene);
        }
    }

    //Class Card Items


    public void UseEmployeeCardM(GameObject Player)
    {
        // The Player parameter hides the field of the same name, so this acts on the passed object
        // and leaves the field unchanged. The Interacting state plus disabled inventory drawing
        // keeps the inventory closed while the card is drawn.
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
        Player.GetComponent<PlayerInventory>().CanDrawInv = false;
        Player.GetComponent<PlayerInventory>().DisplayInventory = false;
        Player.GetComponent<PlayerCardScript>().LimitesButt = true;
        Player.GetComponent<PlayerCardScript>().CanDrawCard = true;
    }

    public void UseJournalCardM(GameObject Player)
    {
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
        Player.GetComponent<PlayerInventory>().CanDrawInv = false;
        Player.GetComponent<PlayerInventory>().DisplayInventory = false;
        // Only the journal prefab is spawned here. The PlayerCardScript flags set by
        // UseEmployeeCardM stay untouched.
        Trackintong.SpawnJournalFab();
    }


    /// <summary>
    /// Names line up with the drink prefabs loaded in DrinkThatDrinkM, which chooses by item ID
    /// rather than by this enum.
    /// </summary>
    public enum DrinksFabbers
    {
        Abomination,
        Beer,
        BorderCrosser,
        BorderCrosserPerfect,
        Pint,
        RumAndCola,
        RumAndColaPerfect,
        RumShot,
        Screwdriver,
        SpecialBeer,
        Tequila,
        WhiteShot
    }

    #region Bebida Methods
    public void DrinkThatDrinkM(int DrinkID)
    {
        // Abomination is the default. Any DrinkID matched by neither the switch nor the if chain,
        // such as 40, loads it.
        Component DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Abomination");
        // The switch sets White Shot first. The if chain after it only overrides the IDs it lists,
        // and none of them overlap the switch cases. For example, 14 gives Rum And Cola and 22
        // gives White Shot.
        switch (DrinkID)
        {
            case 12:
            case 22:
            case 23:
            case 25:
            case 26:
            case 30:
            case 31:
            case 32:
            case 33:
                DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/White Shot");
                break;
        }
        if (DrinkID == 13 || DrinkID == 14)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum And Cola");
        }
        else if (DrinkID == 15)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum And Cola Perfect");
        }
        else if (DrinkID == 27 || DrinkID == 28 || DrinkID == 29)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Screwdriver");
        }
        else if (DrinkID == 34)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Beer");
        }
        else if (DrinkID == 35)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Pint");
        }
        else if (DrinkID == 19)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Border Crosser Perfect");
        }
        else if (DrinkID == 20 || DrinkID == 21)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Border Crosser");
        }
        else if (DrinkID == 16 || DrinkID == 17)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Rum Shot");
        }
        else if (DrinkID == 18)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Special Beer");
        }
        else if (DrinkID == 24)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Drinks/Tequila Shot");
        }

        // Resources.Load returns null when no asset of that type exists at the path. In that case
        // neither the sound nor the throw happens.
        if (DaComponente != null)
        {
            // Sound 48 plays on the player before the throw prefab spawns.
            Trackintong.TrySinglePlayOnObjtOrSecond(Trackintong.PlayerFindingMethod3(), Trackintong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[48].Clip);
            Trackintong.SpawnThrowFab(DaComponente);
        }
    }

    /// <summary>
    /// DrinkID carries a salsa item ID here. 55, 56 and 57 pick Normal, Good and Terrible, and any
    /// other value keeps Base Salsa.
    /// </summary>
    public void ThrowThatSalsaM(int DrinkID)
    {
        Component DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Base Salsa");
        if (DrinkID == 55)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Normal Salsa");
        }
        else if(DrinkID == 56)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Good Salsa");
        }
        else if(DrinkID == 57)
        {
            DaComponente = Resources.Load<Component>("Prefabs/Misc Prefabs/Item Throw Fabs/Salsas/Terrible Salsa");
        }

        if (DaComponente != null)
        {
            Trackintong.TrySinglePlayOnObjtOrSecond(Trackintong.PlayerFindingMethod3(), Trackintong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[48].Clip);
            Trackintong.SpawnThrowFab(DaComponente);
        }
    }

    public void EatThatChilliM(int DrinkID)
    {

        Player = GameObject.Find(CharacterObjectName);
        Explore_Movement movementScr = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript healthScr = Player.GetComponent<PlayerHeatlhScript>();
        Explore_Movement.Player_States BackState = movementScr.Over_State;
        movementScr.Over_State = Explore_Movement.Player_States.Other;
        if (movementScr.left == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("R Drink");
        }
        if (movementScr.right == true)
        {
            Player.GetComponent<tk2dSpriteAnimator>().Play("R Drink");
        }
        int Healing = 0;
        // Item IDs 48 to 53 heal 3 to 5 points. Any other ID heals 0 but still plays the particles
        // and sound below.
        switch (DrinkID)
        {
            case 48:
                Healing = 4;
                break;
            case 49:
                Healing = 3;
                break;
            case 50:
                Healing = 5;
                break;
            case 51:
                Healing = 4;
                break;
            case 52:
                Healing = 5;
                break;
            case 53:
                Healing = 3;
                break;
        }

        // Clamps like the small potion: MaxHealth 20, CurrentHealth 18 and Healing 5 give 20.
        if (healthScr.CurrentHealth + Healing > healthScr.MaxHealth)
        {
            healthScr.CurrentHealth = healthScr.MaxHealth;
        }
        else
        {
            healthScr.CurrentHealth += Healing;
        }

        movementScr.SpawnAntidotePaticlesM();
        movementScr.AuSource2.PlayOneShot(Player.GetComponent<Explore_Movement>().CharacterSounds[3].Clip);
        movementScr.Over_State = BackState;
    }


    /// <summary>
    /// Adds the matching item's ItemValue1 to the PlayerDrunkness total in PlayerPrefs. The first
    /// database entry with that ID wins, and no match adds 0. A missing PlayerDrunkness key reads
    /// as 0.
    /// </summary>
    private void EfectosNocivosDeBeber(GameObject Player, int DrinkID)
    {
        int Valor = 0;
        // Needs an object tagged Item Database that carries an ItemDatabase component.
        foreach (ItemAspects Aspectrix in GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium)
        {
            if (Aspectrix.ItemID == DrinkID)
            {
                Valor = Aspectrix.ItemValue1;
                break;
            }
        }
        PlayerPrefs.SetInt("PlayerDrunkness", PlayerPrefs.GetInt("PlayerDrunkness") + Valor);
        Debug.Log(PlayerPrefs.GetInt("PlayerDrunkness"));
    }
    #endregion

    /// <summary>
    /// Records a checkpoint only if the inventory holds ConsumableID. Position, scene name and the
    /// active flag are stored first, then CheckParamsSavingM snapshots the player's stats.
    /// </summary>
    private void CheckPhoneUseM(GameObject PLayerS, int ConsumableID)
    {
        if (PLayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(ConsumableID))
        {
            PlayerPrefs.SetFloat("CheckSpawnPointX", PLayerS.transform.position.x);
            PlayerPrefs.SetFloat("CheckSpawnPointY", PLayerS.transform.position.y);
            PlayerPrefs.SetString("CheckPointScene", Application.loadedLevelName);
            PlayerPrefs.SetInt("ActiveCheckpoint", 1);
            CheckParamsSavingM();
        }
    }

    /// <summary>
    /// Copies the live player's values into PlayerPrefs keys prefixed with Check, finding the
    /// player by the Player tag. An object named Mr Handy Manager must exist, since its component
    /// is used without a null check.
    /// </summary>
    public void CheckParamsSavingM()
    {
        GameObject Playerx = GameObject.FindGameObjectWithTag("Player");
        Explore_Movement movementScr = Playerx.GetComponent<Explore_Movement>();
        PlayerExperienceTracker expScr = Playerx.GetComponent<PlayerExperienceTracker>();
        PlayerHeatlhScript healthS = Playerx.GetComponent<PlayerHeatlhScript>();
        PotionHandlerScript potioScr = Playerx.GetComponent<PotionHandlerScript>();
        PlayerShieldScr ShieldS = movementScr.PlayerShield.GetComponent<PlayerShieldScr>();
        PlayerInventory Inventrix = Playerx.GetComponent<PlayerInventory>();

        PlayerPrefs.SetInt("CheckPlayerPower", movementScr.PlayerPower);
        PlayerPrefs.SetInt("CheckMaxStamina", Mathf.RoundToInt(movementScr.MaxStamina));
        PlayerPrefs.SetInt("CheckTotalExp", expScr.TotalEXP);
        PlayerPrefs.SetInt("CheckLevelExp", expScr.LevelEXP);
        PlayerPrefs.SetInt("CheckRequiredExp", expScr.RequiredEXP);
        PlayerPrefs.SetInt("CheckPlayerLevel", expScr.PlayerLevel);
        PlayerPrefs.SetInt("CheckMaxHealth", healthS.MaxHealth);
        PlayerPrefs.SetInt("CheckCurrHealth", healthS.CurrentHealth);
        // Statuses map to 0 for Normal, 1 for Poisoned and 2 for Burnt. Any other status writes
        // nothing, so the previous CheckPlayerStatus value stays.
        switch (healthS.CurrStatus)
        {
            case PlayerHeatlhScript.Statuses.Normal:
                PlayerPrefs.SetInt("CheckPlayerStatus", 0);
                break;
            case PlayerHeatlhScript.Statuses.Poisoned:
                PlayerPrefs.SetInt("CheckPlayerStatus", 1);
                break;
            case PlayerHeatlhScript.Statuses.Burnt:
                PlayerPrefs.SetInt("CheckPlayerStatus", 2);
                break;
        }
        PlayerPrefs.SetInt("CheckMaxPotions", potioScr.MaxPotions);
        PlayerPrefs.SetInt("CheckMaxRunners", potioScr.MaxRunners);
        PlayerPrefs.SetInt("CheckPlayerMoney", Playerx.GetComponent<PlayerPurseScript>().PlayerMoney);
        PlayerPrefs.SetInt("CheckCanUseMrHandy", PlayerPrefs.GetInt("CanUseMrHandy"));
        // Marked active only if an object named exactly Mr Handy exists at snapshot time.
        if (GameObject.Find("Mr Handy") != null)
        {
            PlayerPrefs.SetInt("CheckActiveMrHandy", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CheckActiveMrHandy", 0);
        }
        PlayerPrefs.SetInt("CheckMrHandyLife", GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);
        // Any durability above 0 counts as unbroken. Zero or below stores 0.
        if (ShieldS.ShieldDuability > 0)
        {
            PlayerPrefs.SetInt("CheckUnbrokenShield", 1);
        }
        else
        { 
            PlayerPrefs.SetInt("CheckUnbrokenShield", 0);  
        }
        PlayerPrefs.SetInt("CheckShieldDurability", ShieldS.ShieldDuability);
        PlayerPrefs.SetInt("CheckCanUseShield1", PlayerPrefs.GetInt("CanUseShield1"));
        PlayerPrefs.SetInt("CheckCanUseShield2", PlayerPrefs.GetInt("CanUseShield2"));
        PlayerPrefs.SetInt("CheckCanUseShield3", PlayerPrefs.GetInt("CanUseShield3"));
        PlayerPrefs.SetInt("CheckCanUseShield4", PlayerPrefs.GetInt("CanUseShield4"));
        // The count is written first, then one key per slot: three items write CheckInventorySlot0
        // to CheckInventorySlot2. Slot keys above the count from an earlier, larger snapshot are
        // not cleared, so CheckInventorySlots bounds which slot keys are current.
        PlayerPrefs.SetInt("CheckInventorySlots", Inventrix.Inventory.Count);
        if (Inventrix.Inventory.Count > 0)
        {
            for (int i = 0; i < Inventrix.Inventory.Count; i++)
            {
                PlayerPrefs.SetInt("CheckInventorySlot" + i, Inventrix.Inventory[i].ItemID);
            }
        }
        // Freezes the current CameraCountdownVal into the Temp key at snapshot time.
        PlayerPrefs.SetFloat("TempCameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));
    }
    #endregion
}
