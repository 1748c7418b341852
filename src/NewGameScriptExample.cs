/*
 * Writes the starting values for a new game into PlayerPrefs: stats under Temp keys and a set of
 * per-scene 0/1 flags. It also restores the two volume settings when they read as zero. Any
 * earlier value under these keys is overwritten each time Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewGameScriptExample : MonoBehaviour
{
   void Start()
    {
        //Example Part 1//

        PlayerPrefs.SetInt("TempPlayerPower", 3);
        PlayerPrefs.SetInt("TempTotalExp", 0);
        PlayerPrefs.SetInt("TempLevelExp", 0);
        PlayerPrefs.SetInt("TempRequiredExp", 80);
        PlayerPrefs.SetInt("TempPlayerLevel", 1);
        PlayerPrefs.SetInt("TempMaxHealth", 50);
        PlayerPrefs.SetInt("TempCurrHealth", 50);
        PlayerPrefs.SetInt("TempPlayerMoney", 0);
        PlayerPrefs.SetInt("TempMaxPotions", 3);
        PlayerPrefs.SetInt("TempMaxRunners", 2);
        PlayerPrefs.SetInt("TempInventorySlots", 0);
        PlayerPrefs.SetInt("ForestScene1Dialog1", 1);
        // Where a key like this is a NeoChestScr ChestUsePref, the value 1 makes that chest boot
        // closed and openable.
        PlayerPrefs.SetInt("ForestScene1Chest1", 1);
        PlayerPrefs.SetInt("ForestScene1Chest2", 1);
        PlayerPrefs.SetInt("ForestScene1Gate", 1);
        PlayerPrefs.SetInt("ForestScene1SuperAminowana", 1);
        PlayerPrefs.SetInt("ForestScene2Chest1", 1);
        PlayerPrefs.SetInt("ForestScene3Chest1", 1);
        PlayerPrefs.SetInt("ForestTreeDungeonDoor", 1);
        PlayerPrefs.SetInt("ForestScene4Gate", 1);
        PlayerPrefs.SetInt("FloodedForestTree", 0);
        PlayerPrefs.SetInt("ForestScene4Dialog1", 1);
        PlayerPrefs.SetInt("ForestScene4Dialog2", 1);
        PlayerPrefs.SetInt("BarmanDialog1", 1);
        PlayerPrefs.SetInt("BarmanDialog2", 0);
        PlayerPrefs.SetInt("DisplayVillainOnMainMenu", 1);

        //Example Part 2//

        if (PlayerPrefs.GetFloat("SFXVolume") == 0)
        {
            //If the Sound Combination is Stupid this will Fix it//
            PlayerPrefs.SetFloat("SFXVolume", 5);
        }

        if (PlayerPrefs.GetFloat("MusicVolume") == 0)
        {
            //If the Music Combination is Stupid this will Fix it
            PlayerPrefs.SetFloat("MusicVolume", 5);
        }
    }

    void Update()
    {
    }
}
