/*
 * Stores a respawn point in PlayerPrefs when the player enters the trigger, or in Awake when the
 * "PastScene" pref equals SpawnPointString. Both paths write the spawn point, the scene name and
 * ActiveCheckpoint = 1. Both then light the totem and disable the collider and this component, so
 * each checkpoint fires once per load. Only the trigger path also saves the player's stats,
 * shields and inventory through CheckParamsSavingM. A SingleUse checkpoint writes 0 under its own
 * CheckpointPref, and Start hides it whenever that key reads 0.
 */
using UnityEngine;

public class CheckpointScript : MonoBehaviour {

    public string CheckpointPref;
    public enum CheckpointsTypes
    {
        SingleUse,
        MultiUse
    }

    public CheckpointsTypes TypeOf;
    public string SpawnPointString;

    public tk2dSpriteAnimator Amminator;
    public string OffAnim;
    public string OnAnim;

    public Light[] Lights;

    public AudioClip ActivateSound;
    public AudioClip WoomSound;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            switch(TypeOf)
            {
                case CheckpointsTypes.SingleUse:
                    PlayerPrefs.SetInt(CheckpointPref, 0);
                    break;
                default:
                    break;
            }

            // Application.loadedLevelName is the current scene's name, which is stored as the
            // scene to respawn in.
            PlayerPrefs.SetString("CheckSpawnPoint", SpawnPointString);
            PlayerPrefs.SetString("CheckPointScene", Application.loadedLevelName);
            PlayerPrefs.SetInt("ActiveCheckpoint", 1);
            
            CheckParamsSavingM();
     
            TotemStarterM();
            GetComponent<Collider>().enabled = false;
            enabled = false;
        }
    }

    /// <summary>
    /// Disabling this component in Awake keeps Unity from calling its Start. As a result, the
    /// lights that TotemStarterM has just turned on are not switched off again in Start.
    /// </summary>
    void Awake ()
    {
        if (PlayerPrefs.GetString("PastScene") == SpawnPointString)
        {
            switch (TypeOf)
            {
                case CheckpointsTypes.SingleUse:
                    PlayerPrefs.SetInt(CheckpointPref, 0);
                    break;
                default:
                    break;
            }

            PlayerPrefs.SetString("CheckSpawnPoint", SpawnPointString);
            PlayerPrefs.SetString("CheckPointScene", Application.loadedLevelName);
            PlayerPrefs.SetInt("ActiveCheckpoint", 1);
             
            TotemStarterM();
            GetComponent<Collider>().enabled = false;
            enabled = false;
        }
    }

    void Start ()
    {
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].gameObject.SetActive(false);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key. A SingleUse checkpoint therefore stays
        // hidden unless its key was set to a non-zero value beforehand.
        switch (TypeOf)
        {
            case CheckpointsTypes.SingleUse:
                if (PlayerPrefs.GetInt(CheckpointPref) == 0)
                {
                    gameObject.SetActive(false);
                }
                break;
           
        }

        if (Amminator != null)
        {
            Amminator.Play(OffAnim);
        }
    }

    /// <summary>
    /// Copies the player's state into keys prefixed with "Check" and then calls the database save.
    /// Current health is saved as MaxHealth and status as 0, so a respawn from this checkpoint
    /// starts at full health. The method needs a Player-tagged object with all the listed
    /// components and an object named "Mr Handy Manager".
    /// </summary>
    public void CheckParamsSavingM()
    {
        GameObject Protag = GameObject.FindGameObjectWithTag("Player");
        Explore_Movement Moving = Protag.GetComponent<Explore_Movement>();
        PlayerExperienceTracker EXPAsses = Protag.GetComponent<PlayerExperienceTracker>();
        PlayerHeatlhScript Healthy = Protag.GetComponent<PlayerHeatlhScript>();
        PotionHandlerScript Bottlers = Protag.GetComponent<PotionHandlerScript>();
        PlayerShieldScr Shieldos = Moving.PlayerShield.GetComponent<PlayerShieldScr>();
        PlayerInventory Madoka = Protag.GetComponent<PlayerInventory>();

        PlayerPrefs.SetInt("CheckPlayerPower", Moving.PlayerPower);
        PlayerPrefs.SetInt("CheckMaxStamina", Mathf.RoundToInt(Moving.MaxStamina));

        PlayerPrefs.SetInt("CheckTotalExp", EXPAsses.TotalEXP);
        PlayerPrefs.SetInt("CheckLevelExp", EXPAsses.LevelEXP);
        PlayerPrefs.SetInt("CheckRequiredExp", EXPAsses.RequiredEXP);
        PlayerPrefs.SetInt("CheckPlayerLevel", EXPAsses.PlayerLevel);

        PlayerPrefs.SetInt("CheckMaxHealth", Healthy.MaxHealth);
        PlayerPrefs.SetInt("CheckCurrHealth", Healthy.MaxHealth);

        PlayerPrefs.SetInt("CheckPlayerStatus", 0);

        PlayerPrefs.SetInt("CheckMaxPotions", Bottlers.MaxPotions);
        PlayerPrefs.SetInt("CheckMaxRunners", Bottlers.MaxRunners);

        PlayerPrefs.SetInt("CheckPlayerMoney", Protag.GetComponent<PlayerPurseScript>().PlayerMoney);

        PlayerPrefs.SetInt("CheckCanUseMrHandy", PlayerPrefs.GetInt("CanUseMrHandy"));
        PlayerPrefs.SetFloat("CheckCameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));

        // Saves 1 if an object named "Mr Handy" currently exists and 0 if it does not.
        if (GameObject.Find("Mr Handy") != null)
        {
            PlayerPrefs.SetInt("CheckActiveMrHandy", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CheckActiveMrHandy", 0);
        }

        PlayerPrefs.SetInt("CheckMrHandyLife", GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);

        //Shield Stuff

        if (Shieldos.ShieldDuability > 0)
        {
            PlayerPrefs.SetInt("CheckUnbrokenShield", 1);
        }
        else
        {
            PlayerPrefs.SetInt("CheckUnbrokenShield", 0);
        }

        PlayerPrefs.SetInt("CheckShieldDurability", Shieldos.ShieldDuability);

        PlayerPrefs.SetInt("CheckCanUseShield1", PlayerPrefs.GetInt("CanUseShield1"));
        PlayerPrefs.SetInt("CheckCanUseShield2", PlayerPrefs.GetInt("CanUseShield2"));
        PlayerPrefs.SetInt("CheckCanUseShield3", PlayerPrefs.GetInt("CanUseShield3"));
        PlayerPrefs.SetInt("CheckCanUseShield4", PlayerPrefs.GetInt("CanUseShield4"));

        //Inventory stuff

        PlayerPrefs.SetInt("CheckInventorySlots", Madoka.Inventory.Count);

        if(Madoka.Inventory.Count > 0)
        {
            for(int i=0; i<Madoka.Inventory.Count; i++)
            {
                PlayerPrefs.SetInt("CheckInventorySlot" + i, Madoka.Inventory[i].ItemID);
            }
        }

         PlayerPrefs.SetFloat("TempCameraCountdownVal", PlayerPrefs.GetFloat("CameraCountdownVal"));

        // Runs after every Check key above has been written.
        GamePlayerPrefList.Database.CheckpointSaveFunction();
    }

    /// <summary>
    /// Detaches the animated totem from its parent, then plays its on animation. It plays the
    /// activation sound once, loops the hum on this object's AudioSource and turns every light on.
    /// </summary>
    void TotemStarterM()
    {
        Amminator.gameObject.transform.parent = null;
        Amminator.Play(OnAnim);
        Trackingtong.PlayOneShotOnSecondary(ActivateSound);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), WoomSound);

        for(int i=0;i<Lights.Length;i++)
        {
            Lights[i].gameObject.SetActive(true);
        }
    }
}
