/*
 * Collects pickups that touch the player by tag and adds them to PlayerInventory, then shows the
 * item on an overhead sprite and plays a sound. Potions (id 0) are capped at MaxPotions; past the
 * cap, OverPotionUseM decides whether the potion is consumed or turned into MoneyForPotions.
 * Run-away items (id 2) are capped at MaxRunners. Silver keys (id 1) and key items carrying an
 * ItemIdHolderScript id are added only while the inventory is below MaxItemsPosible. Every handler
 * deactivates the picked object.
 */
using UnityEngine;

public class PotionHandlerScript : MonoBehaviour
{
    public PlayerInventory PInventory;
    ItemDatabase ItemsDatabase;
    private int Counter;
    public int MaxPotions, MaxRunners, MoneyForPotions;
    bool CanAdd;

    public GameObject OverheadSprite;
    public AudioClip PickUpSound;

    public AudioClip PotionToMoneySound;

    public AudioSource SecondaryAudio;


    #region Triggers
    /// <summary>
    /// Enter, stay and exit all dispatch to the same handlers.
    /// </summary>
    void OnCollisionEnter(Collision Picker)
    {
        if (Picker.gameObject.tag == "Potion")
        {
            PotionPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Run Away")
        {
            RanAwayPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Silver Key")
        {
            SilverKeyPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Key Item")
        {
            KeyItemPickUpM(Picker.gameObject);
        }
    }
    void OnCollisionStay(Collision Picker)
    {
        if (Picker.gameObject.tag == "Potion")
        {
            PotionPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Run Away")
        {
            RanAwayPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Silver Key")
        {
            SilverKeyPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Key Item")
        {
            KeyItemPickUpM(Picker.gameObject);
        }
    }
    void OnCollisionExit(Collision Picker)
    {
        if (Picker.gameObject.tag == "Potion")
        {
            PotionPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Run Away")
        {
            RanAwayPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Silver Key")
        {
            SilverKeyPickUpM(Picker.gameObject);
        }
        if (Picker.gameObject.tag == "Key Item")
        {
            KeyItemPickUpM(Picker.gameObject);
        }
    }

    /// <summary>
    /// Every branch calls LongPotionAddingM, so the outcome is the same whatever state the player
    /// is in.
    /// </summary>
    public void PotionPickUpM(GameObject Picker)
    {
        Explore_Movement GetScript = GetComponent<Explore_Movement>();
        if (GetScript.Over_State == Explore_Movement.Player_States.Fighting)
        {
            LongPotionAddingM(Picker);
        }
        else if (GetScript.Over_State == Explore_Movement.Player_States.Interacting
            || GetScript.Over_State == Explore_Movement.Player_States.Other)
        {
            LongPotionAddingM(Picker);
        }
        else
        {
            LongPotionAddingM(Picker);
        }

    }

    private void LongPotionAddingM(GameObject Picker)
    {
        if (CheckIfPotionsFullM() == false)
        {
            // Id 0 is added directly rather than through TestAddItemMethod, so the MaxItemsPosible
            // check is not applied here.
            PInventory.InventoryAdderMethod(0);
            CanAdd = false;
            SetOverheadSprite(0);
            SecondaryAudio.PlayOneShot(PickUpSound);
            Picker.gameObject.SetActive(false);

        }
        else
        {
            FullOfPotionsM(Picker.gameObject);
        }
    }

    /// <summary>
    /// Runs when the potion count is at the cap. If OverPotionUseM returns true, the potion just
    /// disappears with the pickup sound. Otherwise its value goes to the purse as MoneyForPotions,
    /// a gold number is shown, and two sounds play.
    /// </summary>
    private void FullOfPotionsM(GameObject Picker)
    {
        PInventory.CallFullPotions();
        if (PInventory.OverPotionUseM())
        {
            SecondaryAudio.PlayOneShot(PickUpSound);
            Picker.SetActive(false);
        }
        else
        {
            GetComponent<PlayerPurseScript>().PlayerMoney += MoneyForPotions;
            this.GetComponent<Explore_Movement>().Trackingtong.MakeGoldNumbers(this.gameObject, MoneyForPotions.ToString());
            SecondaryAudio.PlayOneShot(this.GetComponent<Explore_Movement>().CharacterSounds[55].Clip);
            this.GetComponent<Explore_Movement>().Trackingtong.PlayOneShotOnSecondary(PotionToMoneySound);
            Picker.SetActive(false);
        }
    }

    private void KeyItemPickUpM(GameObject Picker)
    {
        TestAddItemMethod(Picker.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
        // The overhead sprite copies the picked object's own sprite at 0.05 scale, instead of a
        // database entry at 0.2.
        OverheadSprite.GetComponent<tk2dSprite>().SetSprite(Picker.gameObject.GetComponent<tk2dSprite>().CurrentSprite.name);
        OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.05f, 0.05f, 0.05f);
        OverheadSprite.SetActive(true);

        SecondaryAudio.PlayOneShot(PickUpSound);
        Picker.gameObject.SetActive(false);
    }

    private void SilverKeyPickUpM(GameObject Picker)
    {
        TestAddItemMethod(1);

        SecondaryAudio.PlayOneShot(PickUpSound);
        Picker.gameObject.SetActive(false);
        SetOverheadSprite(1);
    }

    /// <summary>
    /// Counts id 2 entries in the inventory. CanAdd is set after the scan, or directly for an empty
    /// inventory. Example: with MaxRunners 3 and three held, Counter is 3 and nothing is added, but
    /// the sound plays and the object is still removed.
    /// </summary>
    private void RanAwayPickUpM(GameObject Picker)
    {
        Counter = 0;
        if (PInventory.Inventory.Count > 0)
        {
            for (int i = 0; i < PInventory.Inventory.Count; i++)
            {
                if (PInventory.Inventory[i].ItemID == 2)
                {
                    Counter++;
                }
                if (i == PInventory.Inventory.Count - 1)
                {
                    CanAdd = true;
                }
            }
        }
        else if (PInventory.Inventory.Count == 0)
        {
            CanAdd = true;
        }
        if (Counter < MaxRunners && CanAdd)
        {
            TestAddItemMethod(2);
            CanAdd = false;
            SetOverheadSprite(2);
        }

        SecondaryAudio.PlayOneShot(PickUpSound);
        Picker.gameObject.SetActive(false);


    }

    /// <summary>
    /// The cap is reached when the count of id 0 is at least MaxPotions; with MaxPotions 5 and five
    /// held, this returns true.
    /// </summary>
    bool CheckIfPotionsFullM()
    {
        bool Full = true;
        if (PInventory.CheckHowManyOfId(0) < MaxPotions)
        {
            Full = false;
        }
        return Full;
    }



    #endregion
    #region Beggining
    // Use this for initialization
    void Start()
    {
        // Loaded from Resources at start, replacing any clip assigned in the inspector.
        PotionToMoneySound = Resources.Load<AudioClip>("Sounds/Otros/Save Station/Booth Paying Sound");

        PInventory = GetComponent<PlayerInventory>();
        // The item database is found by tag; SetOverheadSprite reads sprite names from it.
        ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
    }
    #endregion

    /// <summary>
    /// Adds the item only when the inventory is below MaxItemsPosible; otherwise the item is
    /// silently dropped.
    /// </summary>
    void TestAddItemMethod(int Id)
    {
        if (PInventory.Inventory.Count < PInventory.MaxItemsPosible)
        {
            PInventory.InventoryAdderMethod(Id);
        }
    }
    #region Overheads
    /// <summary>
    /// The id indexes ItemsCompendium, and the sprite is looked up by that item's name.
    /// </summary>
    public void SetOverheadSprite(int Id)
    {
        OverheadSprite.GetComponent<tk2dSprite>().SetSprite(ItemsDatabase.ItemsCompendium[Id].ItemName);
        OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
        OverheadSprite.SetActive(true);
    }
    /// <summary>
    /// Shows a fixed sprite name with the same scale as the id overload.
    /// </summary>
    public void SetOverheadSprite()
    {
        OverheadSprite.GetComponent<tk2dSprite>().SetSprite("Forest Stone");
        OverheadSprite.GetComponent<tk2dSprite>().scale = new Vector3(0.2f, 0.2f, 0.05f);
        OverheadSprite.SetActive(true);
    }
    #endregion
}
