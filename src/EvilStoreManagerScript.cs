/*
 * Runs an in-world shop of nine items laid out on a three-by-three grid that wraps around in both
 * directions. Walking into the trigger marks the player as present, and an interact press then
 * moves the camera onto ObjectToCamera, hides the HUD and switches CurrState to Active. While the
 * shop is Active, Update highlights CurrSelection every frame and asks that item's pricing method
 * for a price; the same method also carries out the purchase when an accept button is pressed.
 * Update then fills the text panel from that price and reads the stick to move the selection.
 * Purchases and sold-out status persist in PlayerPrefs keys, and money lives on
 * PlayerPurseScript.PlayerMoney. The shared latches LimitedAccept and LimitedStick stop a held
 * button or stick from acting again on later frames.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nothing below Update's lookup runs until the player's Explore_Movement has been found. Start
/// reads a component from every inspector-assigned item and panel GameObject, so each of them must
/// be set.
/// </summary>
public class EvilStoreManagerScript : MonoBehaviour
{
    /// <summary>
    /// Clips are picked by index. 0 plays on entering the shop, 1 on leaving, 2 on moving the
    /// selection, 3 on a successful purchase and 4 on a refused purchase. The list therefore needs
    /// at least five entries.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Update acts only on Idle and Active. PlayerMoneyDispM is the only method that also reads
    /// StandBy.
    /// </summary>
    public enum Staters
    {
        Idle,
        Active,
        StandBy
    }

    /// <summary>
    /// Each value pairs with one GameObject, one cached sprite and one StoreItemsBuilderScript
    /// setting below. ActiveStoreItemsDisplayerMethod maps every value to its own pricing method
    /// and its four grid neighbours.
    /// </summary>
    public enum ObjectSelections
    {
        PotionReplenish,
        PotionUpgrade,
        HealthUpgrade,
        ShieldRepair,
        ShieldUpgrade,
        MagicAnvil,
        SwordUpgrade,
        SlingUpgrade,
        HammerUpgrade
    }

    /// <summary>
    /// This stays null until Trackington.ExploreFiller returns a value. Update returns early on
    /// every frame while it is still null.
    /// </summary>
    private Explore_Movement Inputter;

    /// <summary>
    /// This is set when the player enters the trigger and cleared on exit. Update fetches it again
    /// from Inputter whenever it is null, so it is normally filled while the shop is open.
    /// </summary>
    private PlayerPurseScript PlayPurse;
    /// <summary>
    /// This is cached on trigger entry and, unlike PlayPurse, is not cleared on exit. StoreEnterM,
    /// AnvilBuyingM and PotionRefillMethod read it.
    /// </summary>
    private PlayerInventory Pinventory;

    public GameObject UpgradeObjt;

    /// <summary>
    /// Shield, potion and combat purchases write the bought upgrade type into its CurrentUpgrade.
    /// </summary>
    private StoreBoughtUpgradeScr UpgradeSCr;

    private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    /// <summary>
    /// While the shop is open, the main camera's Character_Follow follows this object instead of
    /// the player.
    /// </summary>
    public GameObject ObjectToCamera;

    public GameObject TalkIcon;
    /// <summary>
    /// This is true only between OnTriggerEnter and OnTriggerExit for an object tagged Player. It
    /// gates both the talk icon and opening the shop.
    /// </summary>
    public bool PlayerHere;

    /// <summary>
    /// This is the price of the current selection, recomputed every Active frame, so it follows
    /// changes in the player's money. StoreStringsFillerMethod reads the field directly. The values
    /// 10000 and 15000 are used as markers that show "Full" and "Unavailable" instead of a number.
    /// </summary>
    private int Price;
    /// <summary>
    /// Both counts are filled by AmountOfRefillablesGetter when the shop opens. They are not
    /// updated by later purchases made in the same visit.
    /// </summary>
    private int PotionsInInventory;
    private int EscapesInInventory;

    /// <summary>
    /// Passed to Trackington.SpawnPickUpLiners after a successful potion refill or shield repair.
    /// </summary>
    public string PotionReplenishText;
    public string ShieldRepairText;

    public GameObject PotionReplenish;
    /// <summary>
    /// Each tk2dSprite is cached in Start. These sprites get dimmed, tinted white when selected, or
    /// swapped to the sold-out sprite.
    /// </summary>
    private tk2dSprite PotionReplenishSprite;

    public GameObject PotionUpgrade;
    private tk2dSprite PotionUpgradeSprite;

    public GameObject HealthUpgrade;
    private tk2dSprite HealthUpgradeSprite;

    public GameObject ShieldRepair;
    private tk2dSprite ShieldRepairSprite;

    public GameObject ShieldUpgrade;
    private tk2dSprite ShieldUpgradeSprite;

    public GameObject MagicAnvil;
    private tk2dSprite MagicAnvilSprite;

    public GameObject SwordUpgrade;
    private tk2dSprite SwordUpgradeSprite;

    public GameObject SlingUpgrade;
    private tk2dSprite SlingUpgradeSprite;

    public GameObject HammerUpgrade;
    private tk2dSprite HammerUpgradeSprite;

    /// <summary>
    /// The price coin, player coin, price string and the item name and description lines are
    /// enabled each Active frame and disabled each Idle frame.
    /// </summary>
    public GameObject PriceCoin;

    public GameObject PriceString;
    private TextMesh PriceStringText;

    public GameObject ItemName;
    private TextMesh ItemNameText;

    public GameObject ItemLine1;
    private TextMesh ItemLine1Text;

    public GameObject ItemLine2;
    private TextMesh ItemLine2Text;

    public GameObject ItemLine3;
    private TextMesh ItemLine3Text;

    public GameObject ItemLine4;
    private TextMesh ItemLine4Text;

    public GameObject PlayerCoin;
    private tk2dSpriteAnimator PCoinAminator;

    /// <summary>
    /// This is blanked in Idle. While Active it shows the player's money, with any amount above
    /// 9999 replaced by text.
    /// </summary>
    public TextMesh PlayerMoneyN;

    /// <summary>
    /// Each setting supplies BasePrice plus ItemName and four description lines for the panel.
    /// </summary>
    public StoreItemsBuilderScript PotionsReplenishSetting;
    public StoreItemsBuilderScript PotionsUpgradeSetting;
    public StoreItemsBuilderScript HealthUpgradeSetting;
    public StoreItemsBuilderScript ShieldRepairSetting;
    public StoreItemsBuilderScript ShieldUpgradeSetting;
    public StoreItemsBuilderScript MagicAnvilSetting;
    public StoreItemsBuilderScript SwordUpgradeSetting;
    public StoreItemsBuilderScript SlingUpgradeSetting;
    public StoreItemsBuilderScript HammerUpgradeSetting;

    /// <summary>
    /// Each entry is a PlayerPrefs key for one upgrade tier. A purchase sets the first key still at
    /// 0 to 1, and the item counts as sold out once every key reads 1. ItemUpgradeMethod tells this
    /// array from HealthPref by reference, so both must be distinct array instances.
    /// </summary>
    public string[] PotionsPref;
    /// <summary>
    /// The same tier scheme as PotionsPref. CheckForSoldOutsMethod also reads its last entry, so
    /// the array must not be empty.
    /// </summary>
    public string[] HealthPref;
    public string SwordUpgradePref;
    public string HammerUpgradePref;
    public string SlingUpgradePref;

    /// <summary>
    /// Name of the tk2d sprite definition that replaces an item's sprite once it is sold out or
    /// locked. Nothing is swapped while this is empty.
    /// </summary>
    public string SoldOutSpriteName;
    /// <summary>
    /// Tint given to every item sprite that is not selected. The selected one is tinted
    /// Color.white.
    /// </summary>
    public Color OffSpriteColor;

    /// <summary>
    /// Index 0 is the price text's normal material. Index 1 is used when the displayed price is
    /// more than the player has.
    /// </summary>
    public Material[] LettersMats;

    public Staters CurrState;
    /// <summary>
    /// SelectionSwitcherMethod changes this from stick input. It keeps its value between visits, so
    /// the shop reopens on the last item selected.
    /// </summary>
    public ObjectSelections CurrSelection;
    /// <summary>
    /// The number of units the refill methods decided to sell, computed and consumed within the
    /// same call.
    /// </summary>
    private int ItemCanBuy;

    /// <summary>
    /// Set on an accepted press and on opening the shop, so the press that opened it is not treated
    /// as a purchase. It is cleared when an accept button is released, when the selection moves, or
    /// after some purchases. Every pricing method ignores accept presses while it is set.
    /// </summary>
    public bool LimitedAccept;
    /// <summary>
    /// Set when the stick leaves the ±0.5 dead zone and moves the selection. It is cleared only
    /// once both axes return inside it, so one push moves the selection by one slot.
    /// </summary>
    private bool LimitedStick;

    /// <summary>
    /// Only objects tagged Player count. Their purse and inventory are cached here for the pricing
    /// methods.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            PlayPurse = Detektor.gameObject.GetComponent<PlayerPurseScript>();
            Pinventory = Detektor.gameObject.GetComponent<PlayerInventory>();
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Pinventory is deliberately left set here. Update refills PlayPurse from Inputter on
            // the next frame.
            PlayPurse = null;
            PlayerHere = false;
        }
    }

    void Start()
    {
        PlayerHere = false;
        // Every cached component comes from an inspector field; an unassigned field fails here
        // before the shop can work.
        PotionReplenishSprite = PotionReplenish.GetComponent<tk2dSprite>();
        PotionUpgradeSprite = PotionUpgrade.GetComponent<tk2dSprite>();
        HealthUpgradeSprite = HealthUpgrade.GetComponent<tk2dSprite>();
        ShieldRepairSprite = ShieldRepair.GetComponent<tk2dSprite>();
        ShieldUpgradeSprite = ShieldUpgrade.GetComponent<tk2dSprite>();
        MagicAnvilSprite = MagicAnvil.GetComponent<tk2dSprite>();
        SwordUpgradeSprite = SwordUpgrade.GetComponent<tk2dSprite>();
        SlingUpgradeSprite = SlingUpgrade.GetComponent<tk2dSprite>();
        HammerUpgradeSprite = HammerUpgrade.GetComponent<tk2dSprite>();
        PriceStringText = PriceString.GetComponent<TextMesh>();
        ItemNameText = ItemName.GetComponent<TextMesh>();
        ItemLine1Text = ItemLine1.GetComponent<TextMesh>();
        ItemLine2Text = ItemLine2.GetComponent<TextMesh>();
        ItemLine3Text = ItemLine3.GetComponent<TextMesh>();
        ItemLine4Text = ItemLine4.GetComponent<TextMesh>();

        UpgradeSCr = UpgradeObjt.GetComponent<StoreBoughtUpgradeScr>();

        // Applies the sold-out sprites recorded in PlayerPrefs before the first frame, so items
        // bought in earlier sessions already look sold out.
        CheckForSoldOutsMethod();

        CurrState = Staters.Idle;
    }

    // Update is called once per frame
    void Update()
    {
        // ExploreFiller is retried every frame until it returns the player's Explore_Movement.
        // Returning early keeps every later call, which dereferences Inputter, from running
        // without it.
        if(Inputter == null)
        {
            Inputter = Trackington.ExploreFiller(Inputter);
            return;
        }
        else
        {
            if(PlayPurse == null)
            {
                PlayPurse = Inputter.gameObject.GetComponent<PlayerPurseScript>();
            }
        }
        // Entering or leaving runs before drawing. On the frame StoreEnterM switches to Active,
        // the money text and item panel are already drawn in the same frame.
        StoreEnterAndQuitterMethod();
        PlayerMoneyDispM();
        switch (CurrState)
        {
            case Staters.Idle:
                // In Idle the talk icon follows PlayerHere, and the item panel is hidden and
                // dimmed every frame.
                Trackington.ActionIconEnabler(TalkIcon, PlayerHere);
                InactiveStoreItemsDisablerMethod();
                break;
            case Staters.Active:
                // Displaying the active items also handles the purchase and navigation input for
                // the current selection.
                Trackington.ActionIconEnabler(TalkIcon, false);
                ActiveStoreItemsDisplayerMethod(CurrSelection);
                break;
        }
    }

    /// <summary>
    /// Writes the money text only when it differs from the wanted value, and blanks it in Idle. In
    /// Active and StandBy, amounts up to 9999 show as digits, and anything larger shows the text
    /// "Way too much".
    /// </summary>
    private void PlayerMoneyDispM()
    {
        switch(CurrState)
        {
            case Staters.Idle:
                if(PlayerMoneyN.text != "")
                {
                    PlayerMoneyN.text = "";
                }
                break;
            case Staters.Active:
                if(PlayPurse.PlayerMoney > 9999)
                {
                    if(PlayerMoneyN.text != "Way too much (" + PlayPurse.PlayerMoney.ToString() + ")")
                    {
                        PlayerMoneyN.text = "Way too much";
                    }
                }
                else
                {
                    if(PlayerMoneyN.text != PlayPurse.PlayerMoney.ToString())
                    {
                        PlayerMoneyN.text = PlayPurse.PlayerMoney.ToString();
                    }
                }
                break;
            case Staters.StandBy:
                if (PlayPurse.PlayerMoney > 9999)
                {
                    if (PlayerMoneyN.text != "Way too much")
                    {
                        PlayerMoneyN.text = "Way too much";
                    }
                }
                else
                {
                    if (PlayerMoneyN.text != PlayPurse.PlayerMoney.ToString())
                    {
                        PlayerMoneyN.text = PlayPurse.PlayerMoney.ToString();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the whole panel every frame. It enables the panel objects, dims and unscales all
    /// nine items, then enlarges and whitens the selected one, prices it and fills the text. The
    /// neighbour table forms a wrapping grid: row one is PotionReplenish, PotionUpgrade,
    /// HealthUpgrade; row two is ShieldRepair, ShieldUpgrade, MagicAnvil; row three is
    /// SwordUpgrade, SlingUpgrade, HammerUpgrade. For example, Left from PotionReplenish wraps to
    /// HealthUpgrade, and Up wraps to SwordUpgrade.
    /// </summary>
    private void ActiveStoreItemsDisplayerMethod(ObjectSelections WhiteObject)
    {
        Trackington.ObjectCheckEnabler(PriceCoin);
        Trackington.ObjectCheckEnabler(PlayerCoin);
        Trackington.ObjectCheckEnabler(PriceString);
        Trackington.ObjectCheckEnabler(ItemName);
        Trackington.ObjectCheckEnabler(ItemLine1);
        Trackington.ObjectCheckEnabler(ItemLine2);
        Trackington.ObjectCheckEnabler(ItemLine3);
        Trackington.ObjectCheckEnabler(ItemLine4);
        PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
        PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
        HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
        ShieldRepairSprite.color = OffColorMethod(ShieldRepairSprite.color);
        ShieldUpgradeSprite.color = OffColorMethod(ShieldUpgradeSprite.color);
        MagicAnvilSprite.color = OffColorMethod(MagicAnvilSprite.color);
        SwordUpgradeSprite.color = OffColorMethod(SwordUpgradeSprite.color);
        SlingUpgradeSprite.color = OffColorMethod(SlingUpgradeSprite.color);
        HammerUpgradeSprite.color = OffColorMethod(HammerUpgradeSprite.color);
        AllNormalReSizer();
        // Each case has the same order: highlight, compute Price, write the strings, then read the
        // stick. A selection change therefore shows from the next frame.
        switch (WhiteObject)
        {
            case ObjectSelections.PotionReplenish:
                SelectedObjectUpScaler(PotionReplenish);
                PotionReplenishSprite.color = Color.white;
                // The refill price starts from 0 rather than the previous Price, so a refill
                // blocked by CanUsePotion shows as 0 and reads "Unavailable".
                Price = PotionRefillMethod(PotionsReplenishSetting.BasePrice, 0);
                StoreStringsFillerMethod(PotionsReplenishSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.SwordUpgrade, ObjectSelections.ShieldRepair, ObjectSelections.HealthUpgrade, ObjectSelections.PotionUpgrade);
                break;
            case ObjectSelections.PotionUpgrade:
                SelectedObjectUpScaler(PotionUpgrade);
                PotionUpgradeSprite.color = Color.white;
                Price = ItemUpgradeMethod(PotionsUpgradeSetting.BasePrice, 0, PotionsPref);
                StoreStringsFillerMethod(PotionsUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.SlingUpgrade, ObjectSelections.ShieldUpgrade, ObjectSelections.PotionReplenish, ObjectSelections.HealthUpgrade);
                break;
            case ObjectSelections.HealthUpgrade:
                SelectedObjectUpScaler(HealthUpgrade);
                HealthUpgradeSprite.color = Color.white;
                Price = ItemUpgradeMethod(HealthUpgradeSetting.BasePrice, 0, HealthPref);
                StoreStringsFillerMethod(HealthUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.HammerUpgrade, ObjectSelections.MagicAnvil, ObjectSelections.PotionUpgrade, ObjectSelections.PotionReplenish);
                break;
            case ObjectSelections.ShieldRepair:
                SelectedObjectUpScaler(ShieldRepair);
                ShieldRepairSprite.color = Color.white;
                // The shield and anvil methods receive the previous Price as their starting value,
                // but every branch in them overwrites it before it is returned.
                Price = ShieldFixingM(ShieldRepairSetting.BasePrice, Price);
                StoreStringsFillerMethod(ShieldRepairSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.PotionReplenish, ObjectSelections.SwordUpgrade, ObjectSelections.MagicAnvil, ObjectSelections.ShieldUpgrade);
                break;
            case ObjectSelections.ShieldUpgrade:
                SelectedObjectUpScaler(ShieldUpgrade);
                ShieldUpgradeSprite.color = Color.white;
                Price = ShieldUpgradeM(ShieldUpgradeSetting.BasePrice, Price);
                StoreStringsFillerMethod(ShieldUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.PotionUpgrade, ObjectSelections.SlingUpgrade, ObjectSelections.ShieldRepair, ObjectSelections.MagicAnvil);
                break;
            case ObjectSelections.MagicAnvil:
                SelectedObjectUpScaler(MagicAnvil);
                MagicAnvilSprite.color = Color.white;
                Price = AnvilBuyingM(MagicAnvilSetting.BasePrice, Price);
                StoreStringsFillerMethod(MagicAnvilSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.HealthUpgrade, ObjectSelections.HammerUpgrade, ObjectSelections.ShieldUpgrade, ObjectSelections.ShieldRepair);
                break;
            case ObjectSelections.SwordUpgrade:
                SelectedObjectUpScaler(SwordUpgrade);
                SwordUpgradeSprite.color = Color.white;
                Price = CombatUpgradeBuyingM(ObjectSelections.SwordUpgrade, SwordUpgradeSetting.BasePrice);
                StoreStringsFillerMethod(SwordUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.ShieldRepair, ObjectSelections.PotionReplenish, ObjectSelections.HammerUpgrade, ObjectSelections.SlingUpgrade);
                break;
            case ObjectSelections.SlingUpgrade:
                SelectedObjectUpScaler(SlingUpgrade);
                SlingUpgradeSprite.color = Color.white;
                Price = CombatUpgradeBuyingM(ObjectSelections.SlingUpgrade, SlingUpgradeSetting.BasePrice);
                StoreStringsFillerMethod(SlingUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.ShieldUpgrade, ObjectSelections.PotionUpgrade, ObjectSelections.SwordUpgrade, ObjectSelections.HammerUpgrade);
                break;
            case ObjectSelections.HammerUpgrade:
                SelectedObjectUpScaler(HammerUpgrade);
                HammerUpgradeSprite.color = Color.white;
                Price = CombatUpgradeBuyingM(ObjectSelections.HammerUpgrade, HammerUpgradeSetting.BasePrice);
                StoreStringsFillerMethod(HammerUpgradeSetting, Price);
                SelectionSwitcherMethod(ObjectSelections.MagicAnvil, ObjectSelections.HealthUpgrade, ObjectSelections.SlingUpgrade, ObjectSelections.SwordUpgrade);
                break;
        }
    }

    /// <summary>
    /// Prices one of the three weapon upgrades and buys it on an accepted press. Before
    /// "DefeatedMothQueen" is set, the price is 0 and nothing can be bought. After that, the price
    /// is the item's own setting's BasePrice until its "Sold…Upgrade" key reads 1, and then it
    /// drops back to 0. The BasePricer argument is not read; the price comes from the settings
    /// fields.
    /// </summary>
    private int CombatUpgradeBuyingM(ObjectSelections SelectionSelect, int BasePricer)
    {
        bool Istrue = true;
        int Returner = 0;
        bool CanBuy = false;
        bool WouldBuy = false;
        if (PlayerPrefs.GetInt("DefeatedMothQueen") == 0)
        {
            Returner = 0;
            CanBuy = false;
        }
        else
        {
            switch (SelectionSelect)
            {
                case ObjectSelections.SwordUpgrade:
                    if (PlayerPrefs.GetInt("SoldSwordUpgrade") != 1)
                    {
                        Returner = SwordUpgradeSetting.BasePrice;
                        CanBuy = true;
                    }
                    else
                    {
                        Returner = 0;
                        CanBuy = false;
                    }
                    break;
                case ObjectSelections.SlingUpgrade:
                    if (PlayerPrefs.GetInt("SoldSlingUpgrade") != 1)
                    {
                        Returner = SlingUpgradeSetting.BasePrice;
                        CanBuy = true;
                    }
                    else
                    {
                        Returner = 0;
                        CanBuy = false;
                    }
                    break;
                case ObjectSelections.HammerUpgrade:
                    if (PlayerPrefs.GetInt("SoldHammerUpgrade") != 1)
                    {
                        Returner = HammerUpgradeSetting.BasePrice;
                        CanBuy = true;
                    }
                    else
                    {
                        Returner = 0;
                        CanBuy = false;
                    }
                    break;
            }
        }
        // This accept-button set is shared by every pricing method. The ", 4" overload is the one
        // SelectionSwitcherMethod's comments mark as the mouse left button.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            // A press counts only when this shop's latch and the input listener's accept and
            // interact limiters are all clear. The shop latch is then set at once, so the same
            // press cannot buy twice.
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (CanBuy == true && CanBuy == Istrue)
                {
                    // At price 0 with CanBuy false (locked or already sold), the press is
                    // swallowed silently; no refusal sound plays.
                    if (PlayPurse.PlayerMoney >= Returner)
                    {
                        Trackington.PlayerFindingMethod3().GetComponent<Explore_Movement>();
                        switch (SelectionSelect)
                        {
                            case ObjectSelections.SwordUpgrade:
                                // The "Sold…" key is written before the upgrade is applied.
                                // CheckForSoldOutsMethod reads that key at the end of this branch
                                // to swap the sprite.
                                PlayerPrefs.SetInt("SoldSwordUpgrade", 1);
                                Trackington.UpgradeTheSwordM();
                                UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.SwordUpgrade;
                                break;
                            case ObjectSelections.SlingUpgrade:
                                PlayerPrefs.SetInt("SoldSlingUpgrade", 1);
                                Trackington.UpgradeTheSlingM();
                                UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.SlingUpgrade;
                                break;
                            case ObjectSelections.HammerUpgrade:
                                PlayerPrefs.SetInt("SoldHammerUpgrade", 1);
                                Trackington.UpgradeTheHammerM();
                                UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.HammerUpgrade;
                                break;
                        }
                        WouldBuy = true;
                        // Money is deducted only in this branch. A player with too little money
                        // hears clip 4 and keeps everything.
                        PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                        CheckForSoldOutsMethod();
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
            }
        }
        // After a purchase, the player is put back into Interacting, the shop stays Active and the
        // accept latch is cleared. The shop therefore keeps running after the upgrade effects.
        if (WouldBuy)
        {
            Inputter.Over_State = Explore_Movement.Player_States.Interacting;
            LimitedAccept = false;
            CurrState = Staters.Active;
        }
        return Returner;
    }

    private int ColorBuyingMethod(int BasePrice, int Returner, int NumberOfColor)
    {
        bool Istrue = true;
        bool CanBuy = false;

        if (PlayerPrefs.GetInt("SoldColor" + NumberOfColor) == 1)
        {
            Returner = 0;
            CanBuy = true;
        }
        else if (CanBuy != true)
        {
            Returner = BasePrice;
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (CanBuy == false)
                {
                    if (PlayPurse.PlayerMoney > Returner)
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
                else if (CanBuy == Istrue)
                {
                }
            }
        }

        return Returner;
    }

    /// <summary>
    /// Sells the item with ID 44 once. Ownership is checked in the trigger-cached Pinventory, and
    /// the purchase adds to the inventory on Inputter's object. When the item is already owned, the
    /// price becomes the 15000 marker and CanBuy is set true; here that flag means already owned,
    /// so it blocks the purchase branch.
    /// </summary>
    private int AnvilBuyingM(int BasePrice, int Returner)
    {
        bool Istrue = true;
        bool CanBuy = false;
        PlayerInventory PInventory = Inputter.gameObject.GetComponent<PlayerInventory>();
        if (Pinventory.CheckIfInventoryContains(44) == true)
        {
            Returner = 15000;
            CanBuy = true;
        }
        else if (CanBuy != true)
        {
            Returner = BasePrice;
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (CanBuy == false)
                {
                    // A price equal to the player's money is enough. Without a following state
                    // reset, the shop simply stays on this item.
                    if (PlayPurse.PlayerMoney >= Returner)
                    {
                        PInventory.InventoryAdderMethod(44);
                        PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
                else if (CanBuy == Istrue)
                {
                }
            }
        }

        return Returner;
    }

    /// <summary>
    /// ShieldLevelCount starts at 1 and gains one for each of "CanUseShield1" to "CanUseShield4"
    /// that reads 1. For example, with levels 1 and 2 owned, the count is 3, so the purchase
    /// unlocks "CanUseShield3" and reads durability entry 2. With all four owned, the count becomes
    /// 5, the price is 0 and WouldBuy blocks any further purchase. Before "DefeatedMothQueen" is
    /// set, the price is 0 and an accepted press plays the refusal clip.
    /// </summary>
    private int ShieldUpgradeM(int BasePrice, int Returner)
    {
        bool Istrue = true;
        bool CanBuy = true;
        bool WouldBuy = false;
        int ShieldLevelCount = 1;
        if (PlayerPrefs.GetInt("DefeatedMothQueen") == 0)
        {
            Returner = 0;
            CanBuy = false;
        }
        else
        {
            for (int t = 1; t <= 4; t++)
            {
                if (PlayerPrefs.GetInt("CanUseShield" + t) == 1)
                {
                    ShieldLevelCount++;
                }
            }
            if (ShieldLevelCount > 4)
            {
                Returner = 0;
                WouldBuy = true;
            }
            else
            {
                Returner = BasePrice;
            }
        }
        bool RealBuy = false;
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (WouldBuy == false)
                {
                    if (CanBuy == true)
                    {
                        if (PlayPurse.PlayerMoney >= Returner)
                        {
                            PlayerPrefs.SetInt("CanUseShield" + ShieldLevelCount, 1);
                            // The new maximum comes from the level table at index ShieldLevelCount
                            // - 1, rounded to an int. The shield is then refilled to that maximum
                            // and made usable.
                            Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura = Mathf.RoundToInt(Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldLevelsDarability[ShieldLevelCount - 1].ParamValue);
                            Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
                            Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState = PlayerShieldScr.OverStates.Useable;
                            // Persists an unbroken shield and the full durability, so the upgrade
                            // survives a reload.
                            PlayerPrefs.SetInt("UnbrokenShield", 1);
                            PlayerPrefs.SetInt("TempShieldDurability", Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
                            PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                            Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                            RealBuy = true;
                            // Triggers the bought-upgrade visuals and refreshes the sold-out
                            // sprites. The upgrade that reaches level 4 swaps the shield upgrade
                            // sprite straight away.
                            UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.ShieldUpgrade;
                            Trackington.VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades.ShieldUpgrade);
                            CheckForSoldOutsMethod();
                        }
                        else
                        {
                            Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                        }
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
            }
        }
        if (RealBuy)
        {
            Inputter.Over_State = Explore_Movement.Player_States.Interacting;
            LimitedAccept = false;
            CurrState = Staters.Active;
        }
        return Returner;
    }

    /// <summary>
    /// Prices and sells the next tier of a PotionsPref or HealthPref list. Every tier costs the
    /// same BasePrice. Counting the keys that read 1 decides the state: with 3 keys and 1 set, the
    /// price is BasePrice and a purchase sets the second key. Once all keys are set, the price is 0
    /// and WouldBuy blocks buying. An empty array also counts as sold out, because 0 &gt;= 0.
    /// </summary>
    private int ItemUpgradeMethod(int BasePrice, int Returner, string[] ItemToCheck)
    {
        bool Istrue = true;
        int ItemsBought = 0;
        bool CanBuy = false;
        bool WouldBuy = false;

        for (int i = 0; i < ItemToCheck.Length; i++)
        {
            if (PlayerPrefs.GetInt(ItemToCheck[i]) == 1)
            {
                ItemsBought++;
            }
        }

        // On the sold-out path, a "SoldAll…" flag is recorded for the list, and the sold-out
        // sprites of the shield and weapon items are re-applied from PlayerPrefs on this same
        // frame.
        if (ItemsBought >= ItemToCheck.Length)
        {
            Returner = 0;
            WouldBuy = true;

            // Reference comparison with the fields is what decides whether potion or health rules
            // apply.
            if (ItemToCheck == PotionsPref)
            {
                if(PlayerPrefs.GetInt("SoldAllPotions") != 1)
                {
                    PlayerPrefs.SetInt("SoldAllPotions", 1);
                }
                SoldOutSpriteSetter(PotionUpgradeSprite);
            }
            else if(ItemToCheck == HealthPref)
            {
                if (PlayerPrefs.GetInt("SoldAllHealth") != 1)
                {
                    PlayerPrefs.SetInt("SoldAllHealth", 1);
                }
                SoldOutSpriteSetter(HealthUpgradeSprite);
            }

            if(PlayerPrefs.GetInt("CanUseShield4") == 1)
            {
                SoldOutSpriteSetter(ShieldUpgradeSprite);
            }

            if (PlayerPrefs.GetInt("DefeatedMothQueen") == 0)
            {
                SoldOutSpriteSetter(SwordUpgradeSprite);
                SoldOutSpriteSetter(HammerUpgradeSprite);
                SoldOutSpriteSetter(SlingUpgradeSprite);
            }
            else
            {
                if(PlayerPrefs.GetInt("SoldSwordUpgrade") == 1)
                {
                    SoldOutSpriteSetter(SwordUpgradeSprite);
                }
                if (PlayerPrefs.GetInt("SoldHammerUpgrade") == 1)
                {
                    SoldOutSpriteSetter(HammerUpgradeSprite);
                }
                if (PlayerPrefs.GetInt("SoldSlingUpgrade") == 1)
                {
                    SoldOutSpriteSetter(SlingUpgradeSprite);
                }
            }
        }
        if (ItemsBought < ItemToCheck.Length && WouldBuy != true)
        {
            Returner = BasePrice;
        }
        bool RealBuy = false;
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (WouldBuy == false)
                {
                    if (PlayPurse.PlayerMoney >= Returner)
                    {
                        // Only the first key still at 0 is bought; the break stops after one tier,
                        // so one press buys one tier.
                        for (int t = 0; t < ItemToCheck.Length; t++)
                        {
                            if (PlayerPrefs.GetInt(ItemToCheck[t]) == 0)
                            {
                                PlayerPrefs.SetInt(ItemToCheck[t], 1);
                                int CountM;
                                GameObject Player = Trackington.PlayerFindingMethod3();
                                if (ItemToCheck == HealthPref)
                                {
                                    Trackington.UpgradePlayerHpM();
                                }
                                else if (ItemToCheck == PotionsPref)
                                {
                                    // The potion upgrade raises MaxPotions on the found player and
                                    // stores the new maximum under "TempMaxPotions". With
                                    // MaxPotions at 3, for instance, the stored value becomes 4.
                                    Player.GetComponent<PotionHandlerScript>().MaxPotions++;
                                    CountM = Player.GetComponent<PotionHandlerScript>().MaxPotions;
                                    PlayerPrefs.SetInt("TempMaxPotions", CountM);
                                    RealBuy = true;
                                    UpgradeSCr.CurrentUpgrade = StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade;
                                    Trackington.VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades.PotionUpGrade);
                                }
                                // Money is deducted once, inside the loop. The success clip after
                                // the loop plays whenever the price was affordable.
                                PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                                break;
                            }
                        }
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
            }
        }
        if (RealBuy)
        {
            Inputter.Over_State = Explore_Movement.Player_States.Interacting;
            LimitedAccept = false;
            CurrState = Staters.Active;

        }
        return Returner;
    }

    /// <summary>
    /// Applies the sold-out sprite only when SoldOutSpriteName is set and differs from the
    /// component's name. SetSprite switches the tk2d sprite definition by name.
    /// </summary>
    private void SoldOutSpriteSetter(tk2dSprite TargetSprite)
    {
        if (SoldOutSpriteName != "" && TargetSprite.name != SoldOutSpriteName)
        {
            TargetSprite.SetSprite(SoldOutSpriteName);
        }
    }

    /// <summary>
    /// Prices and performs a shield repair. Before "DefeatedMothQueen" is set, the price is 0 and
    /// an accepted press is refused. A shield already at or above maximum durability gets the 15000
    /// marker, shown as "Full", and buying is blocked. Otherwise the price is BasePrice times the
    /// number of "CanUseShield" levels owned; with BasePrice 50 and two levels, the price is 100.
    /// With no level owned, the price stays 0 and buying is refused.
    /// </summary>
    private int ShieldFixingM(int BasePrice, int Returner)
    {
        bool Istrue = true;
        bool CanBuy = true;
        bool WouldBuy = false;
        int CurDurability = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability;
        int MaxDurability = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
        if (PlayerPrefs.GetInt("DefeatedMothQueen") == 0)
        {
            Returner = 0;
            CanBuy = false;
        }
        else
        {
            if (CurDurability >= MaxDurability)
            {
                Returner = 15000;
                WouldBuy = true;
            }
            else
            {
                Returner = 0;
                for (int t = 1; t <= 4; t++)
                {
                    if (PlayerPrefs.GetInt("CanUseShield" + t) == 1)
                    {
                        Returner += BasePrice;
                    }
                }
                if (Returner == 0)
                {
                    CanBuy = false;
                }
            }
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (WouldBuy == false)
                {
                    if (CanBuy == true)
                    {
                        if (PlayPurse.PlayerMoney >= Returner)
                        {
                            // Restores durability to the current maximum, marks the shield usable
                            // and persists both, as the upgrade path does.
                            Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability = Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura;
                            Inputter.PlayerShield.GetComponent<PlayerShieldScr>().OverState = PlayerShieldScr.OverStates.Useable;
                            PlayerPrefs.SetInt("UnbrokenShield", 1);
                            PlayerPrefs.SetInt("TempShieldDurability", Inputter.PlayerShield.GetComponent<PlayerShieldScr>().ShieldMaxDura);
                            PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                            // Unlike the upgrade methods, a repair leaves CurrState and the accept
                            // latch alone. The latch clears once the button is released.
                            Trackington.SpawnPickUpLiners(ShieldRepairText);
                            Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                        }
                        else
                        {
                            Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                        }
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
            }
        }
        return Returner;
    }

    private int EscapeRefillMethod(int BasePrice, int Returner)
    {
        bool Istrue = true;
        bool CanBuy = false;
        ItemCanBuy = 0;
        int WouldBeBuy = PlayerPrefs.GetInt("TempMaxRunners") - EscapesInInventory;
        if (WouldBeBuy <= 0)
        {
            Returner = 0;
            CanBuy = true;
            ItemCanBuy = 0;
        }
        if (WouldBeBuy > 0 && CanBuy != true)
        {
            if (PlayPurse.PlayerMoney >= (BasePrice * WouldBeBuy))
            {
                Returner = BasePrice * WouldBeBuy;
                ItemCanBuy = WouldBeBuy;
            }
            else if (PlayPurse.PlayerMoney >= BasePrice && PlayPurse.PlayerMoney < (BasePrice * WouldBeBuy))
            {
                for (int i = 1; i <= WouldBeBuy; i++)
                {
                    if (PlayPurse.PlayerMoney < BasePrice * i)
                    {
                        break;
                    }
                    ItemCanBuy = i;
                    Returner = BasePrice * i;
                }
            }
            else if (PlayPurse.PlayerMoney < BasePrice)
            {
                Returner = BasePrice;
            }
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (CanBuy == false)
                {
                    if (PlayPurse.PlayerMoney >= Returner)
                    {
                        for (int i = 0; i < ItemCanBuy; i++)
                        {
                            Pinventory.InventoryAdderMethod(2);
                        }
                        PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
                else if (CanBuy == Istrue)
                {
                }
            }
        }
        return Returner;
    }

    /// <summary>
    /// Sells as many potions (item ID 0) as fit the gap between MaxPotions and the potions held on
    /// Inputter's inventory. A full stock gives the 10000 marker, which shows "Full". When
    /// "CanUsePotion" reads 0, buying is blocked whatever the gap is.
    /// </summary>
    private int PotionRefillMethod(int BasePrice, int Returner)
    {
        bool Istrue = true;
        bool CanBuy = false;
        ItemCanBuy = 0;
        int WouldBeBuy = Inputter.gameObject.GetComponent<PotionHandlerScript>().MaxPotions - Inputter.gameObject.GetComponent<PlayerInventory>().CheckHowManyOfId(0);
        if (WouldBeBuy <= 0)
        {
            Returner = 10000;
            CanBuy = true;
            ItemCanBuy = 0;
        }
        if (PlayerPrefs.GetInt("CanUsePotion") == 0)
        {
            CanBuy = true;
        }
        else if (WouldBeBuy > 0 && CanBuy != true)
        {
            // If the whole gap is affordable, all of it is sold. If only part is, the loop keeps
            // the largest i with money >= BasePrice × i. With BasePrice 30, a gap of 4 and 100
            // money: i = 1, 2 and 3 pass at 30, 60 and 90, and 4 fails at 120, so 3 potions sell
            // for 90.
            if (PlayPurse.PlayerMoney >= (BasePrice * WouldBeBuy))
            {
                Returner = BasePrice * WouldBeBuy;
                ItemCanBuy = WouldBeBuy;
            }
            else if (PlayPurse.PlayerMoney >= BasePrice && PlayPurse.PlayerMoney < (BasePrice * WouldBeBuy))
            {
                for (int i = 1; i <= WouldBeBuy; i++)
                {
                    if (PlayPurse.PlayerMoney < BasePrice * i)
                    {
                        break;
                    }
                    ItemCanBuy = i;
                    Returner = BasePrice * i;
                }
            }
            else if (PlayPurse.PlayerMoney < BasePrice)
            {
                // When even one potion is unaffordable, the shown price is one unit and ItemCanBuy
                // stays 0. The money check below then fails and plays the refusal clip.
                Returner = BasePrice;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (LimitedAccept == false && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
            {
                LimitedAccept = true;
                if (CanBuy == false)
                {
                    if (PlayPurse.PlayerMoney >= Returner)
                    {
                        // Potions are added to the trigger-cached Pinventory, one call per unit.
                        // The pickup text is shown once for the whole batch.
                        for (int i = 0; i < ItemCanBuy; i++)
                        {
                            Pinventory.InventoryAdderNoLetterMethod(0);
                        }
                        Trackington.SpawnPickUpLiners(PotionReplenishText);
                        PlayPurse.PlayerMoney = PlayPurse.PlayerMoney - Returner;
                        Trackington.PlayOneShotOnSecondary(AuClips[3].Clip);
                    }
                    else
                    {
                        Trackington.PlayOneShotOnSecondary(AuClips[4].Clip);
                    }
                }
                else if (CanBuy == Istrue)
                {
                }
            }
        }

        return Returner;
    }

    /// <summary>
    /// Chooses the panel text from the Price field, which every caller has just set to PriceDisp.
    /// The markers 10000 and 15000 show "Full" and "Unavailable" with blank lines, so any real
    /// price equal to either would show the same way. A price of 0 keeps the "0" but names the item
    /// "Unavailable". Any other price shows the item's own texts, with material 1 when it is above
    /// the player's money.
    /// </summary>
    private void StoreStringsFillerMethod(StoreItemsBuilderScript Item, int PriceDisp)
    {
        if (Price == 10000)
        {
            PriceStringText.text = "Full";
            PriceStringText.GetComponent<Renderer>().material = LettersMats[0];
            ItemNameText.text = "Unavailable";
            ItemLine1Text.text = "";
            ItemLine2Text.text = "";
            ItemLine3Text.text = "";
            ItemLine4Text.text = "";
        }
        else if (Price == 15000)
        {
            PriceStringText.text = "Full";
            PriceStringText.GetComponent<Renderer>().material = LettersMats[0];
            ItemNameText.text = "Unavailable";
            ItemLine1Text.text = "";
            ItemLine2Text.text = "";
            ItemLine3Text.text = "";
            ItemLine4Text.text = "";
        }
        else
        {
            PriceStringText.text = PriceDisp.ToString();
            if (Price > PlayPurse.PlayerMoney)
            {
                PriceStringText.GetComponent<Renderer>().material = LettersMats[1];
            }
            else
            {
                PriceStringText.GetComponent<Renderer>().material = LettersMats[0];
            }
            if (Price != 0)
            {
                ItemNameText.text = Item.ItemName;
                ItemLine1Text.text = Item.ItemLine1;
                ItemLine2Text.text = Item.ItemLine2;
                ItemLine3Text.text = Item.ItemLine3;
                ItemLine4Text.text = Item.ItemLine4;
            }
            else
            {
                ItemNameText.text = "Unavailable";
                ItemLine1Text.text = "";
                ItemLine2Text.text = "";
                ItemLine3Text.text = "";
                ItemLine4Text.text = "";
            }
        }
    }

    /// <summary>
    /// Moves CurrSelection to one of the four given neighbours. Mouse-and-keyboard and PC
    /// controller run the same checks, and any other input type leaves the selection unchanged.
    /// </summary>
    private void SelectionSwitcherMethod(ObjectSelections Up, ObjectSelections Down, ObjectSelections Left, ObjectSelections Right)
    {
        switch (Inputter.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") ||
                    NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") ||// X
                    NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4))// Mouse left button
                {
                    // Releasing an accept button re-arms purchasing after a press, so holding the
                    // button does not buy again.
                    LimitedAccept = false;
                }
                // Inside the ±0.5 square on both axes, the stick latch is released, ready for the
                // next push.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f)
                {
                    LimitedStick = false;
                }
                // The checks run left, right, down, up, and the first one that passes sets the
                // latch. A diagonal such as x = -0.8, y = 0.8 therefore selects only Left. Moving
                // also clears the accept latch so the new item can be bought with a fresh press.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Left;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Right;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Down;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Up;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") ||
                    NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4) ||
                    NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2"))
                {
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f)
                {
                    LimitedStick = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Left;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Right;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Down;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrSelection = Up;
                    Trackington.PlayOneShotOnSecondary(AuClips[2].Clip);
                    LimitedAccept = false;
                }
                break;
        }
    }

    /// <summary>
    /// Runs every Idle frame: dims all nine item sprites and hides the price and description
    /// objects. Item scales are reset separately, by StoreExitM.
    /// </summary>
    private void InactiveStoreItemsDisablerMethod()
    {
        PotionReplenishSprite.color = OffColorMethod(PotionReplenishSprite.color);
        PotionUpgradeSprite.color = OffColorMethod(PotionUpgradeSprite.color);
        HealthUpgradeSprite.color = OffColorMethod(HealthUpgradeSprite.color);
        ShieldRepairSprite.color = OffColorMethod(ShieldRepairSprite.color);
        ShieldUpgradeSprite.color = OffColorMethod(ShieldUpgradeSprite.color);
        MagicAnvilSprite.color = OffColorMethod(MagicAnvilSprite.color);
        SwordUpgradeSprite.color = OffColorMethod(SwordUpgradeSprite.color);
        SlingUpgradeSprite.color = OffColorMethod(SlingUpgradeSprite.color);
        HammerUpgradeSprite.color = OffColorMethod(HammerUpgradeSprite.color);
        Trackington.ObjectCheckDisabler(PriceCoin);
        Trackington.ObjectCheckDisabler(PlayerCoin);
        Trackington.ObjectCheckDisabler(PriceString);
        Trackington.ObjectCheckDisabler(ItemName);
        Trackington.ObjectCheckDisabler(ItemLine1);
        Trackington.ObjectCheckDisabler(ItemLine2);
        Trackington.ObjectCheckDisabler(ItemLine3);
        Trackington.ObjectCheckDisabler(ItemLine4);
    }

    /// <summary>
    /// Always returns OffSpriteColor. The comparison only skips reassigning the local copy.
    /// </summary>
    private Color OffColorMethod(Color SpriteColor)
    {
        if (SpriteColor != OffSpriteColor)
        {
            SpriteColor = OffSpriteColor;
        }
        return SpriteColor;
    }

    /// <summary>
    /// Resetting every item to scale one each frame leaves only the current selection enlarged.
    /// </summary>
    private void AllNormalReSizer()
    {
        PotionReplenish.transform.localScale = Vector3.one;
        PotionUpgrade.transform.localScale = Vector3.one;
        HealthUpgrade.transform.localScale = Vector3.one;
        ShieldRepair.transform.localScale = Vector3.one;
        ShieldUpgrade.transform.localScale = Vector3.one;
        MagicAnvil.transform.localScale = Vector3.one;
        SwordUpgrade.transform.localScale = Vector3.one;
        SlingUpgrade.transform.localScale = Vector3.one;
        HammerUpgrade.transform.localScale = Vector3.one;
    }

    private void SelectedObjectUpScaler(GameObject ToScale)
    {
        ToScale.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
    }

    /// <summary>
    /// Opening needs the player inside the trigger and Trackington.CheckIfCanInteract to pass for
    /// the current input type. Closing takes joystick button 1 or the Escape key from the new Input
    /// System, read through Keyboard.current.
    /// </summary>
    private void StoreEnterAndQuitterMethod()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                if (PlayerHere == true)
                {
                    switch (Inputter.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            if (Trackington.CheckIfCanInteract(Inputter))
                            {
                                StoreEnterM();
                            }
                            break;
                        case Explore_Movement.InputType.PcController:
                            if (Trackington.CheckIfCanInteract(Inputter))
                            {
                                StoreEnterM();
                            }
                            break;
                    }
                }
                break;
            case Staters.Active:
                switch (Inputter.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") ||
                            UnityEngine.InputSystem.Keyboard.current.escapeKey.wasPressedThisFrame)
                        {
                            StoreExitM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") ||
                            UnityEngine.InputSystem.Keyboard.current.escapeKey.wasPressedThisFrame)
                        {
                            StoreExitM();
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Hands the camera back to the player, returns the player to Exploring, restores the HUD and
    /// stops the player's rigidbody. The shop returns to Idle, and the next Idle frame hides the
    /// panel. The camera is looked up by the object name "Main Camera" on each call.
    /// </summary>
    private void StoreExitM()
    {
        Character_Follow CamFol = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        CamFol.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        CamFol.OtherToFollow = null;
        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
        HudAbler(true);
        Inputter.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Trackington.PlayOneShotOnSecondary(AuClips[1].Clip);
        AllNormalReSizer();
        CurrState = Staters.Idle;
    }
    private void StoreEnterM()
    {
        // Setting the latch first keeps the interact press that opened the shop from also buying
        // the first selection.
        LimitedAccept = true;
        AmountOfRefillablesGetter(Pinventory);
        Character_Follow CamFol = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        CamFol.OtherToFollow = ObjectToCamera;
        CamFol.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Inputter.InteractState = Explore_Movement.InteractingStates.Normal;
        Inputter.Over_State = Explore_Movement.Player_States.Interacting;
        // Forces the player to face right on entry.
        Inputter.right = true;
        Inputter.left = false;
        HudAbler(false);
        Inputter.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Trackington.PlayOneShotOnSecondary(AuClips[0].Clip);
        CurrState = Staters.Active;
    }

    /// <summary>
    /// Counts inventory entries with ItemID 0 into PotionsInInventory and with ItemID 2 into
    /// EscapesInInventory, starting both counts from zero on each call.
    /// </summary>
    private void AmountOfRefillablesGetter(PlayerInventory Inventory)
    {
        PotionsInInventory = 0;
        EscapesInInventory = 0;
        for (int i = 0; i < Inventory.Inventory.Count; i++)
        {
            if (Inventory.Inventory[i].ItemID == 0)
            {
                PotionsInInventory++;
            }
        }
        for (int i = 0; i < Inventory.Inventory.Count; i++)
        {
            if (Inventory.Inventory[i].ItemID == 2)
            {
                EscapesInInventory++;
            }
        }
    }

    /// <summary>
    /// Swaps sprites to sold-out from PlayerPrefs alone. Potion upgrades count as sold out from
    /// "SoldAllPotions". Health counts as sold out from "SoldAllHealth" or from HealthPref's last
    /// key. Before "DefeatedMothQueen" is set, all shield and weapon items show as sold out. After
    /// it, the shield upgrade shows as sold out at level 4, and each weapon once either its "Sold…"
    /// key or its related upgrade key reads 1.
    /// </summary>
    private void CheckForSoldOutsMethod()
    {
        if (PlayerPrefs.GetInt("SoldAllPotions") == 1)
        {
            SoldOutSpriteSetter(PotionUpgradeSprite);
        }

        if (PlayerPrefs.GetInt("SoldAllHealth") == 1 || PlayerPrefs.GetInt(HealthPref[HealthPref.Length - 1]) == 1)
        {
            SoldOutSpriteSetter(HealthUpgradeSprite);
        }

        if (PlayerPrefs.GetInt("DefeatedMothQueen") == 0)
        {
            SoldOutSpriteSetter(ShieldRepairSprite);
            SoldOutSpriteSetter(ShieldUpgradeSprite);
            SoldOutSpriteSetter(SwordUpgradeSprite);
            SoldOutSpriteSetter(HammerUpgradeSprite);
            SoldOutSpriteSetter(SlingUpgradeSprite);
        }
        else
        {
            if (PlayerPrefs.GetInt("CanUseShield4") == 1)
            {
                SoldOutSpriteSetter(ShieldUpgradeSprite);
            }
            if (PlayerPrefs.GetInt("SoldSwordUpgrade") == 1 || PlayerPrefs.GetInt("SwordStaminaUpgrade1") == 1)
            {
                SoldOutSpriteSetter(SwordUpgradeSprite);
            }
            if (PlayerPrefs.GetInt("SoldHammerUpgrade") == 1 || PlayerPrefs.GetInt("HammerStunUpgrade") == 1)
            {
                SoldOutSpriteSetter(HammerUpgradeSprite);
            }
            if (PlayerPrefs.GetInt("SoldSlingUpgrade") == 1 || PlayerPrefs.GetInt("SlingshotReticuleUpgrade") == 1)
            {
                SoldOutSpriteSetter(SlingUpgradeSprite);
            }
        }
    }

    /// <summary>
    /// Turns the player's three GUI components on or off together. StoreEnterM passes false and
    /// StoreExitM passes true.
    /// </summary>
    private void HudAbler(bool ToMake)
    {
        GameObject it = Inputter.gameObject;
        it.GetComponent<GuiCharacterElements>().enabled = ToMake;
        it.GetComponent<GuiCharacterElements2>().enabled = ToMake;
        it.GetComponent<GuiCharacterElements3>().enabled = ToMake;
    }
}
