/*
 * Item pickup whose state persists through two PlayerPrefs keys. In Start, a PickUpPref value of 0
 * removes the pickup, and ObjectPref decides whether the scene object is shown. Update finds the
 * player, shows the action icon while the player is near, and on the interact button either picks
 * the item up at once or first enables a DialogScript and waits for it to switch itself off.
 * PickUpMethod writes the prefs, gives ItemID to the player's inventory and overhead sprite, plays
 * the sound, toggles the listed objects and deactivates the pickup.
 */
using UnityEngine;

public class SceneItemPickUp : MonoBehaviour {

    public GameObject SceneObject;
    public string PickUpPref;
    public string ObjectPref;
    public bool Disappears;
    public bool Enables;
    public bool Disables;
    public int ItemID;
    public GameObject ActionIcon;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement ExplorerP;
    bool PlayerHere;
    public GameObject[] ObjectsToEnable;
    public GameObject[] ObjectsToDisable;
    public AudioClip PickUpSound;
    public enum TypesAndStates { PressAndPick, PressAndTalk,Talking }
    public TypesAndStates TypeStater;
    void OnTriggerEnter(Collider Detektor) {
        // The triggers compare against the PlayerS found in Update, so contacts are ignored until
        // then; OnTriggerStay covers a player who was already inside when PlayerS was found.
        if (Detektor.gameObject == PlayerS && PlayerHere == false) { 
            PlayerHere = true;
        }
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS && PlayerHere == true)
        {
            PlayerHere = false;
        }
    }
	// Use this for initialization
	void Start () {
        // GetInt returns 0 for missing keys, so a missing PickUpPref removes the pickup and a
        // missing ObjectPref hides SceneObject.
        int PickUpPrefVal = PlayerPrefs.GetInt(PickUpPref);
        if (PlayerPrefs.GetInt(ObjectPref) == 1) {
            if (!SceneObject.activeInHierarchy) {
                SceneObject.SetActive(true);
            }
        }
        else{
            if (SceneObject.activeInHierarchy) {
                SceneObject.SetActive(false);
            }
        }
        // PickUpMethod writes 0 here, so a taken item stays gone on later scene loads.
        if (PickUpPrefVal == 0)
        {
            this.gameObject.SetActive(false);
        }
	}

    void Update() {
        if (PlayerS == null) { 
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        if (ExplorerP == null) {
            ExplorerP = Trackingtong.ExploreFiller(ExplorerP);
        }
        // The icon appears only in the two press states; during Talking it is hidden.
        switch (TypeStater)
        {
            case TypesAndStates.PressAndPick:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                break;
            case TypesAndStates.PressAndTalk:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                break;
            default:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
        }
        if (ExplorerP != null && PlayerS != null)
        {
            switch (TypeStater)
            {
                case TypesAndStates.PressAndTalk:
                    // The press counts only while the player is Exploring and Walking, so it
                    // cannot trigger during another interaction.
                    if (PlayerHere && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        ExplorerP.Over_State = Explore_Movement.Player_States.Interacting;
                        // The DialogScript must be on this same object; Talking waits until that
                        // script is disabled.
                        GetComponent<DialogScript>().enabled = true;
                        TypeStater = TypesAndStates.Talking;
                    }
                    break;
                case TypesAndStates.Talking:
                    if (GetComponent<DialogScript>().enabled == false) { 
                        // PickUpMethod deactivates this object, so Talking does not run again; the
                        // next line still runs because the method returns normally.
                        PickUpMethod();
                        ExplorerP.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                    break;
                case TypesAndStates.PressAndPick:
                    if (PlayerHere && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && ExplorerP.Over_State == Explore_Movement.Player_States.Exploring && ExplorerP.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        PickUpMethod();
                    }
                    break;
            }
        }
    }
    void PickUpMethod() { 
        PlayerPrefs.SetInt(PickUpPref,0);
        if (Disappears) { 
            // Only a disappearing pickup writes ObjectPref; otherwise the scene object and its
            // pref are left as they are.
            PlayerPrefs.SetInt(ObjectPref,0);
            SceneObject.SetActive(false);
        }
        // The player object must carry PlayerInventory and PotionHandlerScript.
        PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(ItemID);
        PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(ItemID);
        Trackingtong.PlayOneShotOnSecondary(PickUpSound);
        if (Enables) { 
            for (int i = 0; i < ObjectsToEnable.Length;i++ )
            {
                // Null entries in the array are skipped.
                if (ObjectsToEnable[i]!=null)
                ObjectsToEnable[i].SetActive(true);
            }
        }
        if (Disables) {
            Trackingtong.ObjectCheckDisabler(ObjectsToDisable);
        }
        this.gameObject.SetActive(false);
    }
}
