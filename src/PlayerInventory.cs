/*
 * Keeps the player's carried items and drives a three-tab, grid-based inventory screen drawn with
 * Unity's immediate-mode GUI. Update reads input each frame. While the slide-in animation started
 * by BounceStarterM runs, only the use press is handled; once it ends, tab switching and slot
 * navigation are handled as well. OnGUI tints the screen, then MenuDisplayMethod rebuilds Slots
 * from Inventory whenever ReSlotted has been cleared, and draws the window, key guides, money and
 * every cell. Inventory holds one entry per unit carried, while Slots holds one entry per distinct
 * ID plus padding, addressed as tab offset (0, 20 or 40) plus cell index. ItemIndex is computed
 * while drawing and is the index Update later uses for item use.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Start and the helper methods fetch Explore_Movement, PlayerPurseScript, PlayerCardScript,
/// PauseMenuScript and PlayerHeatlhScript with GetComponent on this GameObject, so those components
/// must sit beside this one.
/// </summary>
public class PlayerInventory : MonoBehaviour { //Iventory

	/// <summary>
	/// Every item carried, one entry per unit, so three units of one ID appear three times. Stack
	/// counts shown on icons are derived from this list by CheckHowManyOfId, and RemoveItem takes
	/// out one unit per call.
	/// </summary>
	public List<ItemAspects> Inventory = new List<ItemAspects>();
	/// <summary>
	/// Display list read by the drawing code: one entry per distinct ID in Inventory, in the order
	/// NewReSlotterM builds, then padding. A cell reads Slots[tab offset + cell index], so with a 5
	/// by 4 grid the third tab needs at least 60 entries.
	/// </summary>
	public List<ItemAspects> Slots = new List<ItemAspects>();
	public bool JournalLocked;

	public List<Texture2D> ShieldTextures = new List<Texture2D>();

	public enum InventorySlotTabs
	{
		InventoryTab1,
		InventoryTab2,
		InventoryTab3
    };
	/// <summary>
	/// Twenty cells navigated as five columns by four rows; see the neighbour table in Update.
	/// Twenty is set to 20 explicitly while the others count up from 0. The code does no arithmetic
	/// on these values and maps every case to a cell index by switch, so Twenty still means cell
	/// 19.
	/// </summary>
	public enum InventorySlots
	{
		One,Two,Three,Four,Five,
		Six, Seven, Eight, Nine,Ten,
		Eleven,Twelve,Thirteen,Fourteen,Fifteen,
		Sixteen,Seventeen,Eighteen,Nineteen,Twenty = 20
    };

	/// <summary>
	/// MenuDisplayMethod loops over SlotsY rows of SlotsX cells and numbers the cells row by row.
	/// The navigation and selection switches cover twenty cells, which matches a 5 by 4 grid.
	/// </summary>
	public int SlotsX,SlotsY;
	private int TabSlots,TotalSlots;
	/// <summary>
	/// MaxItemsPosible is the size Slots is filled or padded to. AmountOfItems is copied from
	/// Inventory.Count in every Update.
	/// </summary>
	public int SlotsTabs,AmountOfItems,MaxItemsPosible;
	public ItemDatabase ItemsDatabase;
	public Texture2D WhiteFilter;
	public Color FilterColor;
	public GUISkin BoxesSkin;
	/// <summary>
	/// Layout values in the 1024 by 768 space that Update's GUI matrix scales to the real screen.
	/// WindowX, BoxesAnchorX and the x of each rect listed in Awake are overwritten on every frame
	/// of the bounce animation.
	/// </summary>
	public float WindowX,WindowY,WindowSizeX,WindowSizeY,BoxesAnchorX,BoxesAnchorY,BoxSizesX,BoxSizesY,BoxOffsetX,BoxOffsetY,HighlightedIconDiff;
	public Rect ItemNameRect, ItemTypeRect, ItemDescRect, ButtonsGuideRect, TabKeysGuideRect;
	public float KeysOffsetX, KeysOffsetY;
	public Rect TabButtGuideRect;
	public float ButtOffsetX, ButtOffsetY;
	public Rect CoinRect, MoneyRect;
	public float ItemDescriptionOffsetX, ItemDescriptionOffsetY;
	/// <summary>
	/// Maximum characters per description line; ItemDataDraw splits descriptions into at most three
	/// lines of this length.
	/// </summary>
	public int  CharactersPerLine;
	public string ItemNameLine,ItemTypeLine,ItemDescLine1,ItemDescLine2,ItemDescLine3;
	private string TabDrawCaller;
	private int PotionsCounter, RunnersCounter;
	private bool CheckedPotion, CheckedRunner;
	public bool DisplayInventory;
	/// <summary>
	/// False while PauseMenuScript is enabled; Update then skips tab switching and slot navigation.
	/// </summary>
	private bool CanMove;
	public InventorySlotTabs CurrentInventoryTab;
	public InventorySlots CurrentSlot;
	public int GuiDepther;
	public GUIStyle LettersStyle;

	private int ScrWid, ScreHei;
	private Matrix4x4 matrix;
	private Explore_Movement ControlTyper;
	public MenuBlackScreenScript WhiteScreen;
	private PlayerCardScript Carder;

	/// <summary>
	/// Object through which used items take effect. It is recreated in Awake and at the end of each
	/// bounce, and CheckItemUserM creates one if the field is null.
	/// </summary>
	public UsingItemFunctions ItemsUser = new UsingItemFunctions();
	public AudioSource AuSource;
	public AudioClip[] InventorySounds;

	/// <summary>
	/// Set true by a use press. While it stays true, NewSlotsSetterM rebuilds Slots once per
	/// clearing of ReSlotted.
	/// </summary>
	public bool CanDrawInv;
	/// <summary>
	/// False while the slide-in animation runs. BounceStarterM clears it, and Update sets it once
	/// the end time has passed.
	/// </summary>
	public bool Bounced;
	public AnimationCurve BounceCurve;
	/// <summary>
	/// Slots index of the selected cell. It is left by the last ItemSelectFunction call in
	/// MenuDisplayMethod and read by Update when the use button is pressed.
	/// </summary>
	private int ItemIndex;
	private int DrawCounterDiff;
	/// <summary>
	/// Inventory.Count at the last Slots rebuild. A use press is ignored when ItemIndex is at or
	/// beyond this value.
	/// </summary>
	private int TempInvSize;
	private bool AddedItem;
	private int differ;
	/// <summary>
	/// Cleared after each use press so that the next OnGUI rebuilds Slots and shows removed items
	/// as gone.
	/// </summary>
	public bool ReSlotted;
	private int TabAdder;
	private int HighlightedIcon;
	public float AmountDiffX, AmountDiffY;
	public float HighDiffX, HighDiffY, HighSizeDiffX, HighSizeDiffY;
	public float NorDiffX, NorDiffY, NorSizeDiffX, NorSizeDiffY;
	private Color Coldert;
	/// <summary>
	/// Latch for controller tab switching. A bumper switch sets it, and it clears only once both
	/// bumpers are released, so a held bumper changes the tab only once.
	/// </summary>
	private bool switcheroo;
	private bool AcceptLimiter;
	/// <summary>
	/// Latch for stick navigation. It is set when a slot move happens and cleared once the stick is
	/// back inside the ±0.5 dead zone on both axes, which gives one move per push.
	/// </summary>
	private bool LimitedStick;
	private PlayerPurseScript Purse;
	public Texture2D Coin1, Coin2, Coin3, Coin4;
	private Texture2D DisplayCoin;
	/// <summary>
	/// Pixel shift of the four black copies drawn around a stack count to outline it.
	/// </summary>
	private int CounterBorderOffset = 2;
	/// <summary>
	/// Seconds between coin frames. WaitForSeconds resumes no earlier than a later frame, so at
	/// this value each coin image shows for about one rendered frame.
	/// </summary>
	private float CoinSpinTime = 0.001f;



	/// <summary>
	/// Stores the resting x of the window and of each animated rect in BounceVals (indices 0, 1 and
	/// 6 to 13). BounceVals must therefore already hold at least 14 entries here. These rest
	/// positions are what the animation offsets from and snaps back to.
	/// </summary>
	void Awake()
	{
		BounceVals[0].ParamValue = WindowX;
		BounceVals[1].ParamValue = BoxesAnchorX;
		BounceVals[6].ParamValue = ItemNameRect.x;
		BounceVals[7].ParamValue = ItemTypeRect.x;
		BounceVals[8].ParamValue = ItemDescRect.x;
		BounceVals[9].ParamValue = ButtonsGuideRect.x;
		BounceVals[10].ParamValue = CoinRect.x;
		BounceVals[11].ParamValue = MoneyRect.x;
		BounceVals[12].ParamValue = TabKeysGuideRect.x;
		BounceVals[13].ParamValue = TabButtGuideRect.x;

		// Replaces the ItemsUser made by the field initializer.
		ItemsUser = new UsingItemFunctions();
	}

	/// <summary>
	/// Sets the icon of the first ID-43 entry in Inventory to a texture from ShieldTextures. The
	/// last of the preference flags CanUseShield1 to CanUseShield4 that equals 1 picks the texture.
	/// For example, flags 1 and 3 set give index 2, and no flags set give index 0. ShieldTextures
	/// needs four entries when flag 4 is set.
	/// </summary>
	public void ShieldActM()
	{
		int Shieldtexture = 0;
		if(CheckHowManyOfId(43)>0)
		{
			for (int i = 0; i < Inventory.Count; i++)
			{
				if (Inventory[i].ItemID == 43)
				{
					// Later flags overwrite earlier ones, so the highest set flag wins.
					for (int y = 1; y <= 4; y++)
					{
						if (PlayerPrefs.GetInt("CanUseShield" + y) == 1)
						{
							Shieldtexture = y-1;
						}
					}
					Inventory[i].ItemIcon = ShieldTextures[Shieldtexture];
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs after every Awake, so BounceVals is already seeded. Slots is pre-filled with
	/// MaxItemsPosible default entries so the drawing code can index it before the first rebuild.
	/// </summary>
	void Start()
	{
		// Cell count of one tab.
		TabSlots = SlotsX * SlotsY;
		for (int i = 0; i < MaxItemsPosible; i++)
		{
			Slots.Add(new ItemAspects());
		}
		// Needs a GameObject tagged Item Database that carries an ItemDatabase component. If the
		// lookup throws, the rest of Start does not run, which leaves ControlTyper, Purse and
		// Carder unset.
		ItemsDatabase = GameObject.FindGameObjectWithTag("Item Database").GetComponent<ItemDatabase>();
		ControlTyper = GetComponent<Explore_Movement>();
		Purse = GetComponent<PlayerPurseScript>();
		// Starts the coin animation, which restarts itself and so keeps cycling while this
		// behaviour runs coroutines.
		StartCoroutine(CoinSpinRoutine());

		Carder = GetComponent<PlayerCardScript>();
	}

	/// <summary>
	/// Each frame, rebuilds the GUI scale matrix, tracks the pause state, advances the slide-in
	/// animation and, while the inventory is shown, handles input. The use check also runs during
	/// the animation. Tab switching and slot navigation run only after Bounced is set and while
	/// CanMove is true.
	/// </summary>
	void Update()
	{
		ScrWid = Screen.width;
		ScreHei = Screen.height;

		float x = 768;
		float y = 1024;

		// Scales the 1024 by 768 layout to the real screen; on a 1920 by 1080 screen the scale is
		// 1.875 by 1.40625. The locals are named the other way round: width is divided by y (1024)
		// and height by x (768).
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / y, (float)Screen.height / x, 1));
		// Pausing blocks inventory navigation through CanMove. The component is looked up again on
		// every frame.
		if (GetComponent<PauseMenuScript>().enabled)
		{
			if(CanMove)
            {
				CanMove = !CanMove;
            }
		}
		else
		{
			if(!CanMove)
            {
				CanMove = !CanMove;
            }
		}

		// Public mirror of the item count, refreshed every frame.
		AmountOfItems = Inventory.Count;

		if (!Bounced)
		{
			// Uses <=, so a frame landing exactly on the end time still animates, with the curve
			// evaluated at 1.
			if (Time.time <= BounceVals[3].ParamValue)
			{
				// Fraction of the animation elapsed: 0 at BounceVals[2], 1 at BounceVals[3]. Each
				// x becomes its rest value plus BounceVals[5] times the curve. For example, with
				// an amplitude of -400 and a curve going from 1 to 0, the window starts 400 units
				// left of rest and slides into place.
				float inter = Mathf.InverseLerp(BounceVals[2].ParamValue, BounceVals[3].ParamValue, Time.time);

				WindowX = BounceVals[0].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				BoxesAnchorX = BounceVals[1].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				ItemNameRect.x = BounceVals[6].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				ItemTypeRect.x = BounceVals[7].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				ItemDescRect.x = BounceVals[8].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				ButtonsGuideRect.x = BounceVals[9].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				CoinRect.x = BounceVals[10].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				MoneyRect.x = BounceVals[11].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				TabKeysGuideRect.x = BounceVals[12].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);
				TabButtGuideRect.x = BounceVals[13].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(inter);






			}
			else
			{
				// Once past the end time, every x snaps exactly to its rest value so no curve
				// offset remains, and the animation is marked done.
				WindowX = BounceVals[0].ParamValue;
				BoxesAnchorX = BounceVals[1].ParamValue;
				ItemNameRect.x = BounceVals[6].ParamValue;
				ItemTypeRect.x = BounceVals[7].ParamValue;
				ItemDescRect.x = BounceVals[8].ParamValue;
				ButtonsGuideRect.x = BounceVals[9].ParamValue;
				CoinRect.x = BounceVals[10].ParamValue;
				MoneyRect.x = BounceVals[11].ParamValue;
				TabKeysGuideRect.x = BounceVals[12].ParamValue;
				TabButtGuideRect.x = BounceVals[13].ParamValue;



				Bounced = true;
				// A fresh ItemsUser is created once per opening, when the animation ends.
				ItemsUser = new UsingItemFunctions();
			}

			// During the animation only the use press is handled, using the ItemIndex left by the
			// last draw.
			if (DisplayInventory)
			{
				UseItemFromInventoryMethod(ItemIndex);
			}
		}
		else
		{
			if (DisplayInventory)
			{
				if (CanMove)
				{
					// Item use runs before navigation, so a press acts on the slot selected at the
					// previous draw.
					UseItemFromInventoryMethod(ItemIndex);
					TabsSwitcherMethod();
					// Neighbour table for the 5 by 4 grid with wrap-around; the arguments are
					// left, right, down, up. For example, One (top-left) goes left to Five, right
					// to Two, down to Six and up to Sixteen in the bottom row. Twenty goes right
					// to Sixteen and down to Five.
					switch (CurrentSlot)
					{
						case InventorySlots.One:
							{
								SlotSelectorMethod(InventorySlots.Five, InventorySlots.Two, InventorySlots.Six, InventorySlots.Sixteen);
								break;
							}
						case InventorySlots.Two:
							{
								SlotSelectorMethod(InventorySlots.One, InventorySlots.Three, InventorySlots.Seven, InventorySlots.Seventeen);
								break;
							}
						case InventorySlots.Three:
							{
								SlotSelectorMethod(InventorySlots.Two, InventorySlots.Four, InventorySlots.Eight, InventorySlots.Eighteen);
								break;
							}
						case InventorySlots.Four:
							{
								SlotSelectorMethod(InventorySlots.Three, InventorySlots.Five, InventorySlots.Nine, InventorySlots.Nineteen);
								break;
							}
						case InventorySlots.Five:
							{
								SlotSelectorMethod(InventorySlots.Four, InventorySlots.One, InventorySlots.Ten, InventorySlots.Twenty);
								break;
							}
						case InventorySlots.Six:
							{
								SlotSelectorMethod(InventorySlots.Ten, InventorySlots.Seven, InventorySlots.Eleven, InventorySlots.One);
								break;
							}
						case InventorySlots.Seven:
							{
								SlotSelectorMethod(InventorySlots.Six, InventorySlots.Eight, InventorySlots.Twelve, InventorySlots.Two);
								break;
							}
						case InventorySlots.Eight:
							{
								SlotSelectorMethod(InventorySlots.Seven, InventorySlots.Nine, InventorySlots.Thirteen, InventorySlots.Three);
								break;
							}
						case InventorySlots.Nine:
							{
								SlotSelectorMethod(InventorySlots.Eight, InventorySlots.Ten, InventorySlots.Fourteen, InventorySlots.Four);
								break;
							}
						case InventorySlots.Ten:
							{
								SlotSelectorMethod(InventorySlots.Nine, InventorySlots.Six, InventorySlots.Fifteen, InventorySlots.Five);
								break;
							}
						case InventorySlots.Eleven:
							{
								SlotSelectorMethod(InventorySlots.Fifteen, InventorySlots.Twelve, InventorySlots.Sixteen, InventorySlots.Six);
								break;
							}
						case InventorySlots.Twelve:
							{
								SlotSelectorMethod(InventorySlots.Eleven, InventorySlots.Thirteen, InventorySlots.Seventeen, InventorySlots.Seven);
								break;
							}
						case InventorySlots.Thirteen:
							{
								SlotSelectorMethod(InventorySlots.Twelve, InventorySlots.Fourteen, InventorySlots.Eighteen, InventorySlots.Eight);
								break;
							}
						case InventorySlots.Fourteen:
							{
								SlotSelectorMethod(InventorySlots.Thirteen, InventorySlots.Fifteen, InventorySlots.Nineteen, InventorySlots.Nine);
								break;
							}
						case InventorySlots.Fifteen:
							{
								SlotSelectorMethod(InventorySlots.Fourteen, InventorySlots.Eleven, InventorySlots.Twenty, InventorySlots.Ten);
								break;
							}
						case InventorySlots.Sixteen:
							{
								SlotSelectorMethod(InventorySlots.Twenty, InventorySlots.Seventeen, InventorySlots.One, InventorySlots.Eleven);
								break;
							}
						case InventorySlots.Seventeen:
							{
								SlotSelectorMethod(InventorySlots.Sixteen, InventorySlots.Eighteen, InventorySlots.Two, InventorySlots.Twelve);
								break;
							}
						case InventorySlots.Eighteen:
							{
								SlotSelectorMethod(InventorySlots.Seventeen, InventorySlots.Nineteen, InventorySlots.Three, InventorySlots.Thirteen);
								break;
							}
						case InventorySlots.Nineteen:
							{
								SlotSelectorMethod(InventorySlots.Eighteen, InventorySlots.Twenty, InventorySlots.Four, InventorySlots.Fourteen);
								break;
							}
						case InventorySlots.Twenty:
							{
								SlotSelectorMethod(InventorySlots.Nineteen, InventorySlots.Sixteen, InventorySlots.Five, InventorySlots.Fifteen);
								break;
							}
					}
				}
			}
		}
	}

	/// <summary>
	/// Unity may call this several times per frame, once per GUI event. When the inventory is
	/// hidden, it turns WhiteScreen off unless the card display still needs it. When the inventory
	/// is shown, it draws the tinted backdrop and the whole menu.
	/// </summary>
	void OnGUI()
	{
		Matrix4x4 guiMatrix = GUI.matrix;
		// The default branch handles DisplayInventory being false; the true case does nothing
		// here.
		switch(DisplayInventory)
        {
			default:
				{
					// WhiteScreen stays on while Carder.CanDrawCard is true, so closing the
					// inventory over a card leaves it in place.
					if (WhiteScreen.enabled)
					{
						if (!Carder.CanDrawCard)
						{
							WhiteScreen.enabled = !WhiteScreen.enabled;
						}
					}
					break;
				}
			case true:
                {
					break;
                }
        }



		if(DisplayInventory)
		{
			GUI.depth = GuiDepther;
			GUI.skin = BoxesSkin;
			Color col = GUI.color;
			GUI.color = FilterColor;
			// The identity matrix makes the filter cover the real screen in pixels rather than the
			// scaled area. The scaled matrix is restored right after for the menu.
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
			// GUI.color is restored so that only the filter is tinted.
			GUI.color = col;
			GUI.matrix = matrix;
			// WhiteScreen is switched on whenever the inventory is drawn.
			if (WhiteScreen.enabled == false)
			{
				WhiteScreen.enabled = !WhiteScreen.enabled;
			}

			MenuDisplayMethod();
		}

	}

	/// <summary>
	/// Starts the opening animation. It selects cell One, stores the start time in BounceVals[2]
	/// and the end time as start plus the duration in BounceVals[4]. It then places every animated
	/// x at curve position 0 straight away, so the first drawn frame is already offset. Example:
	/// called at time 10 with a duration of 0.4, Update animates until time 10.4. The shield icon
	/// is refreshed last.
	/// </summary>
	public void BounceStarterM()
	{
		CurrentSlot = InventorySlots.One;
		Bounced = false;
		BounceVals[2].ParamValue = Time.time	;
		BounceVals[3].ParamValue = BounceVals[2].ParamValue + BounceVals[4].ParamValue;

		WindowX = BounceVals[0].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		BoxesAnchorX = BounceVals[1].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		ItemNameRect.x = BounceVals[6].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		ItemTypeRect.x = BounceVals[7].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		ItemDescRect.x = BounceVals[8].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		ButtonsGuideRect.x = BounceVals[9].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		CoinRect.x = BounceVals[10].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		MoneyRect.x = BounceVals[11].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		TabKeysGuideRect.x = BounceVals[12].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);
		TabButtGuideRect.x = BounceVals[13].ParamValue + BounceVals[5].ParamValue * BounceCurve.Evaluate(0);

		ShieldActM();
	}

	void ShieldIconActM()
	{
		CheckIfInventoryContains(43);
	}




	 /// <summary>
	 /// Adds the database entry at index IdToAdd after calling SpawnPickIfCan with the same ID.
	 /// ItemsCompendium is indexed by ID here and in NewReSlotterM, so each entry's list position
	 /// must equal its item ID.
	 /// </summary>
	 public void InventoryAdderMethod(int IdToAdd)
	{
		ItemsDatabase.SpawnPickIfCan(IdToAdd);
		Inventory.Add(ItemsDatabase.ItemsCompendium[IdToAdd]);


	}
	/// <summary>
	/// Same as InventoryAdderMethod without the SpawnPickIfCan call.
	/// </summary>
	public void InventoryAdderNoLetterMethod(int IdToAdd)
	{
		Inventory.Add(ItemsDatabase.ItemsCompendium[IdToAdd]);

	}

	/// <summary>
	/// Only calls SpawnPickIfCan with ID 2; nothing is added to Inventory here.
	/// </summary>
	public void CallFullPotions()
	{
		ItemsDatabase.SpawnPickIfCan(2);
	}

	/// <summary>
	/// Counts Inventory entries of the given type. The Counter argument is reset to 0, so only the
	/// return value carries the count.
	/// </summary>
	public int CheckHowManyOfType(ItemAspects.ItemType Type, int Counter)
	{
		Counter = 0;
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].TypeOfItem == Type)
			{
				Counter += 1;
			}
		}
		return Counter;
	}

	/// <summary>
	/// Number of units held of one ID. It feeds the stack counts drawn on icons and ShieldActM.
	/// </summary>
	public int CheckHowManyOfId(int Id)
	{
		int Counter = 0;
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].ItemID == Id)
			{
				Counter += 1;
			}
		}
		return Counter;
	}

	/// <summary>
	/// Stops at the first match and returns false for an empty Inventory.
	/// </summary>
	public bool CheckIfInventoryContains(int Id)
	{
		bool Containy = false;
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].ItemID == Id)
			{
				Containy = true;
				break;
			}

		}

		return Containy;
	}
	/// <summary>
	/// Removes only the first entry with that ID, so one unit is consumed per call. Nothing happens
	/// if the ID is not held.
	/// </summary>
	public void RemoveItem(int Id)
	{
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].ItemID == Id)
			{
				Inventory.Remove(Inventory[i]);
				break;
			}

		}
	}

	/// <summary>
	/// Same early-exit search as CheckIfInventoryContains, matched by type instead of ID.
	/// </summary>
	public bool CheckIfInvContainsType(ItemAspects.ItemType TypeToCheck)
	{
		bool Containy = false;
		Containy = false;
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].TypeOfItem == TypeToCheck)
			{
				Containy = true;
				break;
			}

		}

		return Containy;
	}

	/// <summary>
	/// ID of the first held item of the given type, in Inventory order. It returns 0 when none is
	/// held, and 0 is also an ID the use code handles, so call CheckIfInvContainsType first when
	/// the difference matters.
	/// </summary>
	public int GetIdOfFirstType(ItemAspects.ItemType TypeToCheck)
	{
		for (int i = 0; i < Inventory.Count; i++)
		{
			if (Inventory[i].TypeOfItem == TypeToCheck)
			{
				return Inventory[i].ItemID;
			}

		}
		return 0;
	}

	/// <summary>
	/// Applies the small-potion effect when health is below maximum and reports whether it did.
	/// Nothing is removed from Inventory here.
	/// </summary>
	public bool OverPotionUseM()
    {
		bool OverUse = false;
		if(GetComponent<PlayerHeatlhScript>().CurrentHealth < GetComponent<PlayerHeatlhScript>().MaxHealth)
        {
			CheckItemUserM();
			ItemsUser.SmallPotionUseFuntion();
			OverUse = true;
		}

		return OverUse;
    }

	/// <summary>
	/// Creates ItemsUser on demand so that no use call reaches a null field.
	/// </summary>
	void CheckItemUserM()
	{
		if (ItemsUser == null)
		{
			ItemsUser = new UsingItemFunctions();
		}
	}

	/// <summary>
	/// Triggered by the confirm input, 'joystick button 0', which is also queried with index 4 and
	/// is identical for both input types. It is ignored while either universal limiter is set. It
	/// acts on Slots[CurrenSlotsItem]: most item types are consumed with RemoveItem once their
	/// condition holds, IDs 4 and 62 are used without removal, and some uses close the inventory.
	/// </summary>
	private void UseItemFromInventoryMethod(int CurrenSlotsItem)
	{
		bool Usin = false;
		switch (ControlTyper.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				{


					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
					{
						if (!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
						{
							Usin = true;
						}
					}


					break;
				}
			case Explore_Movement.InputType.PcController:
				{


					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
					{
						if (!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
						{
							Usin = true;
						}
					}


					break;
				}
		}
		if (Usin)
		{
			CheckItemUserM();
			CanDrawInv = true;
			// Skips indexes at or past the item count of the last rebuild. The name check below
			// filters the remaining cells.
			if (CurrenSlotsItem < TempInvSize)
			{
				ItemAspects ItemTouched = Slots[CurrenSlotsItem];
				if (ItemTouched.ItemName != "")
				{
					switch (ItemTouched.TypeOfItem)
					{
						case ItemAspects.ItemType.Consumable:
							{
								switch (ItemTouched.ItemID)
								{
									// Heals only below maximum health, so pressing at full health
									// keeps the item.
									case 0:
										{
											if (GetComponent<PlayerHeatlhScript>().CurrentHealth < GetComponent<PlayerHeatlhScript>().MaxHealth)
											{
												ItemsUser.SmallPotionUseFuntion();
												RemoveItem(0);
											}
											break;
										}
									// Cannot be used in water. Otherwise the item is removed
									// first, its effect runs, and the inventory and WhiteScreen
									// are closed at once.
									case 2:
										{										
											if(!ControlTyper.InWater)
                                            {
												RemoveItem(2);
												ItemsUser.EscapeItemInventoryUse();
												DisplayInventory = false;
												WhiteScreen.enabled = false;
											}
											break;
										}
									// Used only when the shield from Explore_Movement.Shielder is
									// below full durability.
									case 44:
										{
											PlayerShieldScr Shieldy = GetComponent<Explore_Movement>().Shielder;
											if(Shieldy.ShieldDuability<Shieldy.ShieldMaxDura)
                                            {
												ItemsUser.MagicAnvilUseM();
												RemoveItem(44);
											}
											break;
										}
									// ID 60 is used only while Poisoned and ID 63 only while
									// Burnt; both call the same effect.
									case 60:
										{
											if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
											{
												ItemsUser.PanaceaUseFuntion();
												RemoveItem(60);
											}
											break;
										}
									case 63:
										{
											if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Burnt)
											{
												ItemsUser.PanaceaUseFuntion();
												RemoveItem(63);
											}
											break;
										}
									default:
										break;

								}

								break;
							}
						// Important items are never removed here. IDs 4 and 62 pass this
						// GameObject to their handlers, and other IDs do nothing.
						case ItemAspects.ItemType.ImportantItem:
							{
								switch (ItemTouched.ItemID)
								{
									case 4:
										{
											ItemsUser.UseEmployeeCardM(gameObject);
											break;
										}
									case 62:
										{

												ItemsUser.UseJournalCardM(gameObject);

											break;
										}
									default:
										break;

								}
								break;
							}
						// Cocktails and salsas take effect by their own ID, are removed, set the
						// player back to Exploring and close the inventory. Chillies are removed
						// but leave the inventory open.
						case ItemAspects.ItemType.Cocktail:
							{
								ItemsUser.DrinkThatDrinkM(ItemTouched.ItemID);
								RemoveItem(ItemTouched.ItemID);
								GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
								DisplayInventory = false;


								break;
							}
						case ItemAspects.ItemType.Chilli:
							{
								ItemsUser.EatThatChilliM(ItemTouched.ItemID);
								RemoveItem(ItemTouched.ItemID);

								break;
							}
						case ItemAspects.ItemType.Salsa:
							{

								ItemsUser.ThrowThatSalsaM(ItemTouched.ItemID);
								RemoveItem(ItemTouched.ItemID);
								GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
								DisplayInventory = false;

								break;
							}
						default:
							break;
					}

				}
			}
			// Cleared on every press, whether or not an item was used, so Slots is rebuilt on the
			// next draw.
			ReSlotted = false;
		}
	}

	void SlotsSetterMethod()
	{
		NewSlotsSetterM();
	}

	/// <summary>
	/// Rebuilds Slots at most once while CanDrawInv stays true; ReSlotted is the guard, and item
	/// use clears it to force another rebuild. When CanDrawInv is false the guard is reset, so the
	/// next true value triggers a rebuild.
	/// </summary>
	void NewSlotsSetterM()
    {
		if (CanDrawInv)
		{

			if (!ReSlotted)
			{



				NewReSlotterM();
				ReSlotted = true;
			}
		}
		else
		{
			ReSlotted = false;
		}
	}

	void AfterSortSetterM()
    {

    }

	/// <summary>
	/// Working lists for NewReSlotterM. IdsArray collects the distinct held IDs in display order,
	/// and IdsAmounters holds each ID's unit count at the same position.
	/// </summary>
	List<int> IDs = new List<int>();
	List<int> IdsArray = new List<int>();
	List<int> IdsAmounters = new List<int>();

	/// <summary>
	/// Rebuilds Slots from scratch. IDs 0, 62, 4, 42, 5 and 43 go first when held, then every other
	/// held ID from 1 upward, and CheckAndAddIdToSubs skips repeats so each ID gets one slot.
	/// Example: Inventory IDs 7, 2, 0, 2 give IdsArray 0, 2, 7 and IdsAmounters 1, 2, 1, so Slots
	/// gets those three entries and then padding.
	/// </summary>
	void NewReSlotterM()
	{
		Slots.Clear();
		IdsArray.Clear();
		IdsAmounters.Clear();

		CheckAndAddIdToSubs(0);
		CheckAndAddIdToSubs(62);
		CheckAndAddIdToSubs(4);
		CheckAndAddIdToSubs(42);
		CheckAndAddIdToSubs(5);
		CheckAndAddIdToSubs(43);

		// Starts at 1 because ID 0 was already offered above. Held IDs at or past the compendium's
		// Count are never listed.
		for (int i = 1; i < ItemsDatabase.ItemsCompendium.Count; i++)
        {
			CheckAndAddIdToSubs(i);
        }

		if (IdsArray.Count > 0)
		{
			for (int i = 0; i < IdsArray.Count; i++)
			{
				// A new ItemAspects is built from the database entry for each ID. The ID-43 slot
				// gets the same flag-chosen icon as in ShieldActM.
				Slots.Add(new ItemAspects(ItemsDatabase.ItemsCompendium[IdsArray[i]]));
				if(IdsArray[i] == 43)
                {
					int ChosenTexture =0;
					for (int y = 1; y <= 4; y++)
					{
						if(PlayerPrefs.GetInt("CanUseShield"+y) == 1)
                        {
							ChosenTexture = y-1;
						}
					}
					Slots[Slots.Count - 1].ItemIcon = ShieldTextures[ChosenTexture];
                }
			}

		}

		// Padding tops Slots up to MaxItemsPosible entries; for example, with 60 and three
		// distinct items, 57 default entries are added. When Slots already has MaxItemsPosible - 1
		// or more entries, nothing is added.
		if (Slots.Count < (MaxItemsPosible - 1))
		{

			for (int i = 0, PlaceHoldersDiff = MaxItemsPosible - Slots.Count; i < PlaceHoldersDiff; i++)
			{
				Slots.Add(new ItemAspects());
			}



		}

		// Stores the size that the use check compares ItemIndex against.
		TempInvSize = Inventory.Count;
	}

    /// <summary>
    /// Appends CheckId to IdsArray, together with its unit count, only if Inventory holds it and it
    /// is not already listed.
    /// </summary>
    private void CheckAndAddIdToSubs(int CheckId)
    {
		bool Sei = false;
		if (CheckIfInventoryContains(CheckId))
		{
			if (IdsArray.Count > 0)
			{
				for (int i = 0; i < IdsArray.Count; i++)
				{
					if (IdsArray[i] == CheckId)
					{
						Sei = true;
						break;
					}
				}
			}

			if(!Sei)
			{
				IdsArray.Add(CheckId);
				IdsAmounters.Add(CheckHowManyOfId(CheckId));
			

			}
		}
	}

	void OldSlotsSetterM()
    {
	}

	/// <summary>
	/// Count drawn on the icon currently being rendered.
	/// </summary>
	int TempIconCounter;

	/// <summary>
	/// These keep their values between calls. TabSlotter changes only when the loop reaches the
	/// selected cell, so calls for earlier cells return the previous value.
	/// </summary>
	int ModToTab=0,TabSlotter=0;
	/// <summary>
	/// Draws one frame of the menu. It rebuilds Slots if needed, draws the window, guides and
	/// money, then walks the grid row by row. For each cell it refreshes ItemIndex and the text of
	/// the selected item, draws the slot box (selected or normal) and then the icon. Cell position
	/// is the anchor plus offset times column or row: column 2 of row 1 sits at BoxesAnchorX +
	/// 2*BoxOffsetX, BoxesAnchorY + BoxOffsetY.
	/// </summary>
	void MenuDisplayMethod()
	{
		SlotsSetterMethod();
		
		TabDrawMethod();
		ButtonsGuideDrawMethod();
		MoneyDrawMethod();
		int SlotIndex = 0;
		for (int HowManyY = 0; HowManyY < SlotsY; HowManyY++)
		{
			for (int HowManyX = 0; HowManyX < SlotsX; HowManyX++)
			{

				// Computed for every cell, but the value depends only on the selected cell.
				// ItemDataDraw therefore redraws the selected item's text on each pass; cells
				// before the selected one use the value from the previous call. After the loop,
				// ItemIndex is the selected slot that Update reads.
				ItemIndex = ItemSelectFunction(CurrentInventoryTab, SlotIndex);
				ItemDataDraw(ItemIndex);
				Rect PosButt;
				switch (CurrentInventoryTab)
				{
					case InventorySlotTabs.InventoryTab1:
						{
							PosButt = new Rect(BoxesAnchorX + (BoxOffsetX * HowManyX), BoxesAnchorY + (BoxOffsetY * HowManyY), BoxSizesX, BoxSizesY);
							SelectedSlotChangerMethod(PosButt, SlotIndex);
							HighlightedIconDrawMethod(SlotIndex, InventorySlotTabs.InventoryTab1, PosButt);
							SlotIndex++;
							break;
						}
					case InventorySlotTabs.InventoryTab2:
						{
							PosButt = new Rect(BoxesAnchorX + (BoxOffsetX * HowManyX), BoxesAnchorY + (BoxOffsetY * HowManyY), BoxSizesX, BoxSizesY);
							SelectedSlotChangerMethod(PosButt, SlotIndex);
							HighlightedIconDrawMethod(SlotIndex, InventorySlotTabs.InventoryTab2, PosButt);
							SlotIndex++;
							break;
						}
					case InventorySlotTabs.InventoryTab3:
						{
							PosButt = new Rect(BoxesAnchorX + (BoxOffsetX * HowManyX), BoxesAnchorY + (BoxOffsetY * HowManyY), BoxSizesX, BoxSizesY);
							SelectedSlotChangerMethod(PosButt, SlotIndex);
							HighlightedIconDrawMethod(SlotIndex, InventorySlotTabs.InventoryTab3, PosButt);
							SlotIndex++;
							break;
						}



				}


			}
		}
	}

	/// <summary>
	/// Picks the window background style for the open tab from BoxesSkin.customStyles entries 2, 3
	/// and 4, so the skin needs at least five custom styles in that order.
	/// </summary>
	void TabDrawMethod()
	{



		switch (CurrentInventoryTab)
		{
			case InventorySlotTabs.InventoryTab1:
				{
					TabDrawCaller = BoxesSkin.customStyles[2].name;
					break;
				}
			case InventorySlotTabs.InventoryTab2:
				{
					TabDrawCaller = BoxesSkin.customStyles[3].name;
					break;
				}
			case InventorySlotTabs.InventoryTab3:
				{
					TabDrawCaller = BoxesSkin.customStyles[4].name;
					break;
				}
		}
		// The window uses WindowX, which the animation moves, so the background slides together
		// with the cells.
		Rect WindowPos = new Rect(WindowX, WindowY, WindowSizeX, WindowSizeY);
		GUI.Box(WindowPos, "", BoxesSkin.GetStyle(TabDrawCaller));
	}

	/// <summary>
	/// Draws the icon for one cell. HighlightedIcon becomes tab offset plus cell index when this is
	/// the selected cell. The cell matching it is drawn enlarged through the High offsets, and the
	/// others through the Nor offsets from Slots[cell + offset]; null icons are skipped. Example:
	/// on tab 2 with Three selected, HighlightedIcon is 22, so cell 2 draws Slots[22] enlarged and
	/// cell 5 draws Slots[25] normally.
	/// </summary>
	void HighlightedIconDrawMethod(int CurrentSelection, InventorySlotTabs CurrentTab, Rect PosRect)
	{
		switch (CurrentTab)
		{

			case InventorySlotTabs.InventoryTab1:
				{
					TabAdder = 0;
					break;
				}
			case InventorySlotTabs.InventoryTab2:
				{
					TabAdder = 20;
					break;
				}
			case InventorySlotTabs.InventoryTab3:
				{
					TabAdder = 40;
					break;
				}


		}
		// Only the selected cell's call changes HighlightedIcon, so calls before it in the loop
		// use the previous value.
		switch (CurrentSlot)
		{
			case InventorySlots.One:
				{
					if (CurrentSelection == 0)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Two:
				{
					if (CurrentSelection == 1)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Three:
				{
					if (CurrentSelection == 2)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Four:
				{
					if (CurrentSelection == 3)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Five:
				{
					if (CurrentSelection == 4)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Six:
				{
					if (CurrentSelection == 5)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Seven:
				{
					if (CurrentSelection == 6)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eight:
				{
					if (CurrentSelection == 7)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Nine:
				{
					if (CurrentSelection == 8)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Ten:
				{
					if (CurrentSelection == 9)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eleven:
				{
					if (CurrentSelection == 10)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Twelve:
				{
					if (CurrentSelection == 11)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Thirteen:
				{
					if (CurrentSelection == 12)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Fourteen:
				{
					if (CurrentSelection == 13)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Fifteen:
				{
					if (CurrentSelection == 14)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Sixteen:
				{
					if (CurrentSelection == 15)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Seventeen:
				{
					if (CurrentSelection == 16)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eighteen:
				{
					if (CurrentSelection == 17)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Nineteen:
				{
					if (CurrentSelection == 18)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Twenty:
				{
					if (CurrentSelection == 19)
					{
						HighlightedIcon = TabAdder + CurrentSelection;
					}
					break;
				}
		}
		// When Slots[HighlightedIcon].ItemID is 99999, every cell on the tab is drawn at normal
		// size, the selected one included.
		switch (CurrentTab)
		{
			case InventorySlotTabs.InventoryTab1:
				{
					if (Slots[HighlightedIcon].ItemID != 99999)
					{
						// On the first tab the offset is 0, so the cell index and the slot index
						// are the same.
						if (CurrentSelection == HighlightedIcon)
						{
							if (Slots[CurrentSelection].ItemIcon != null)
							{
								ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon,Slots[HighlightedIcon].ItemID);
							}

						}
						else
						{
							if (Slots[HighlightedIcon].ItemID != 99999)
							{
								if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
								{
									ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon, Slots[CurrentSelection + TabAdder].ItemID);

								}

							}
						}

					}
					else
					{
						if (Slots[HighlightedIcon].ItemID == 99999)
						{
							if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
							{
								ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon, Slots[CurrentSelection + TabAdder].ItemID);
							}

						}

					}
					break;
				}
			case InventorySlotTabs.InventoryTab2:
				{
					if (Slots[HighlightedIcon].ItemID != 99999)
					{
						if (CurrentSelection + 20 == HighlightedIcon)
						{
							if (Slots[CurrentSelection + 20].ItemIcon != null)
							{
								ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon, Slots[HighlightedIcon].ItemID);
							}

						}
						else
						{
							if (Slots[HighlightedIcon].ItemID != 99999)
							{
								if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
								{
									ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon, Slots[CurrentSelection + TabAdder].ItemID);
								}
							}
						}

					}
					else
					{
						if (Slots[HighlightedIcon].ItemID == 99999)
						{
							if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
							{
								ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon, Slots[CurrentSelection + TabAdder].ItemID);
							}
						}

					}
					break;
				}
			case InventorySlotTabs.InventoryTab3:
				{
					if (Slots[HighlightedIcon].ItemID != 99999)
					{
							if (CurrentSelection + 40 == HighlightedIcon)
							{
								if (Slots[CurrentSelection+40].ItemIcon != null)
								{
									ItemDrawSelectMethod(true, PosRect, Slots[HighlightedIcon].ItemIcon, Slots[HighlightedIcon].ItemID);
								}
							}
							else
							{
								if (Slots[HighlightedIcon].ItemID != 99999)
								{
									if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
									{
										ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon,Slots[CurrentSelection+TabAdder].ItemID);
									}
								}
							}
					}
					else
					{
						if (Slots[HighlightedIcon].ItemID == 99999)
						{
							if (Slots[CurrentSelection + TabAdder].ItemIcon != null)
							{
								ItemDrawSelectMethod(false, PosRect, Slots[CurrentSelection + TabAdder].ItemIcon, Slots[CurrentSelection + TabAdder].ItemID);
							}
						}

					}
					break;
				}
		}
	}

	/// <summary>
	/// Draws control hints for the current input type. On keyboard, three number-key icons stack
	/// downward by KeysOffsetY, and the icon for the open tab is shifted right by KeysOffsetX. On
	/// controller, two bumper icons are drawn, the right one offset by ButtOffsetX and ButtOffsetY.
	/// </summary>
	void ButtonsGuideDrawMethod()
	{
		// Fetches the movement component again if the reference is empty.
		if(ControlTyper == null)
		{
			ControlTyper = GetComponent<Explore_Movement>();
		}
		switch (ControlTyper.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				{
					GUI.Box(ButtonsGuideRect, "", BoxesSkin.GetStyle("Inv Buttons 2"));


					switch (CurrentInventoryTab)
					{
						case InventorySlotTabs.InventoryTab1:
							{
								GUI.Box(new Rect(TabKeysGuideRect.x + KeysOffsetX, TabKeysGuideRect.y, TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 1"));
								GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y + KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 2"));
								GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y + (KeysOffsetY*2), TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 3"));

								break;
							}
						case InventorySlotTabs.InventoryTab2:
							{
								GUI.Box(TabKeysGuideRect, "", BoxesSkin.GetStyle("Number 1"));
								GUI.Box(new Rect(TabKeysGuideRect.x + KeysOffsetX, TabKeysGuideRect.y + KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 2"));
								GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y + (KeysOffsetY * 2), TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 3"));
								break;
							}
						case InventorySlotTabs.InventoryTab3:
							{
								GUI.Box(TabKeysGuideRect, "", BoxesSkin.GetStyle("Number 1"));
								GUI.Box(new Rect(TabKeysGuideRect.x, TabKeysGuideRect.y+ KeysOffsetY, TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 2"));
								GUI.Box(new Rect(TabKeysGuideRect.x+ KeysOffsetX, TabKeysGuideRect.y + (KeysOffsetY*2), TabKeysGuideRect.width, TabKeysGuideRect.height), "", BoxesSkin.GetStyle("Number 3"));
								break;
							}
					}
					break;
				}
			case Explore_Movement.InputType.PcController:
				{
					GUI.Box(ButtonsGuideRect, "", BoxesSkin.GetStyle("Inv Buttons"));
					GUI.Box(TabButtGuideRect, "", BoxesSkin.GetStyle("Left Bump"));
					GUI.Box(new Rect(TabButtGuideRect.x + ButtOffsetX,TabButtGuideRect.y+ButtOffsetY,TabButtGuideRect.width,TabButtGuideRect.height),"", BoxesSkin.GetStyle("Right Bump"));
					break;
				}
		}
	}

	/// <summary>
	/// Draws an icon, enlarged through the High offsets when highlighted and through the Nor
	/// offsets otherwise. If more than one unit of Idder is held, it also draws the count with a
	/// black outline. The outline is four black copies shifted by CounterBorderOffset left, right,
	/// down and up, with the number drawn on top in the original GUI color.
	/// </summary>
	void ItemDrawSelectMethod(bool Highlighted, Rect DrawPos, Texture2D Icon,int Idder)
	{
		bool Ya = true;
		TempIconCounter = 0;
		if (Highlighted )
		{
			if (Highlighted == Ya)
			{
				GUI.DrawTexture(new Rect(DrawPos.x + HighDiffX, DrawPos.y + HighDiffY, DrawPos.width + HighSizeDiffX, DrawPos.height + HighSizeDiffY), Icon);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(DrawPos.x + NorDiffX, DrawPos.y + NorDiffY, DrawPos.width + NorSizeDiffX, DrawPos.height + NorSizeDiffY), Icon);
		}
		// Each drawn icon scans Inventory once here, and twice when a count is shown.
		if(CheckHowManyOfId(Idder)>1)
        {
			TempIconCounter = CheckHowManyOfId(Idder);
			
			Coldert = GUI.color;
			GUI.color = Color.black;
			GUI.Label(new Rect(DrawPos.x + AmountDiffX + CounterBorderOffset, DrawPos.y + AmountDiffY, 1, 1), TempIconCounter.ToString(),BoxesSkin.GetStyle("Items Counter"));
			GUI.Label(new Rect(DrawPos.x + AmountDiffX - CounterBorderOffset, DrawPos.y + AmountDiffY, 1, 1), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
			GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY + CounterBorderOffset, 1, 1), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
			GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY - CounterBorderOffset, 1, 1), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
			GUI.color = Coldert;
			GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY, 1, 1), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));
		}

	}

	void ItemDrawSelectMethod(bool Highlighted, Rect DrawPos, Texture2D Icon)
	{
		bool Ya = true;
		if (Highlighted)
		{
			if (Highlighted == Ya)
			{
				GUI.DrawTexture(new Rect(DrawPos.x + HighDiffX, DrawPos.y + HighDiffY, DrawPos.width + HighSizeDiffX, DrawPos.height + HighSizeDiffY), Icon);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(DrawPos.x + NorDiffX, DrawPos.y + NorDiffY, DrawPos.width + NorSizeDiffX, DrawPos.height + NorSizeDiffY), Icon);
		}
		if (Icon.name == "Potion" || Icon.name == "Run Away")
		{
			switch (Icon.name)
			{
				case "Potion":
					{
						TempIconCounter = PotionsCounter;
						break;
					}
				case "Run Away":
					{
						TempIconCounter = RunnersCounter;
						break;
					}
			}


			GUI.Label(new Rect(DrawPos.x + AmountDiffX, DrawPos.y + AmountDiffY, 1, 1), TempIconCounter.ToString(), BoxesSkin.GetStyle("Items Counter"));

		}
		

	}

	/// <summary>
	/// Returns the Slots index of the selected cell: the tab offset (0, 20 or 40, taken from
	/// CurrentInventoryTab) plus the selected cell's index. For example, tab 3 with Seven selected
	/// gives 46.
	/// </summary>
	int ItemSelectFunction(InventorySlotTabs CurrentTab, int CurrentSelection)
	{


		switch (CurrentInventoryTab)
		{

			case InventorySlotTabs.InventoryTab1:
				{
					ModToTab = 0;
					break;
				}
			case InventorySlotTabs.InventoryTab2:
				{
					ModToTab = 20;
					break;
				}
			case InventorySlotTabs.InventoryTab3:
				{
					ModToTab = 40;
					break;
				}


		}
		// Only the call for the selected cell changes TabSlotter.
		switch (CurrentSlot)
		{
			case InventorySlots.One:
				{
					if (CurrentSelection == 0)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Two:
				{
					if (CurrentSelection == 1)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Three:
				{
					if (CurrentSelection == 2)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Four:
				{
					if (CurrentSelection == 3)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Five:
				{
					if (CurrentSelection == 4)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Six:
				{
					if (CurrentSelection == 5)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Seven:
				{
					if (CurrentSelection == 6)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eight:
				{
					if (CurrentSelection == 7)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Nine:
				{
					if (CurrentSelection == 8)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Ten:
				{
					if (CurrentSelection == 9)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eleven:
				{
					if (CurrentSelection == 10)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Twelve:
				{
					if (CurrentSelection == 11)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Thirteen:
				{
					if (CurrentSelection == 12)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Fourteen:
				{
					if (CurrentSelection == 13)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Fifteen:
				{
					if (CurrentSelection == 14)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Sixteen:
				{
					if (CurrentSelection == 15)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Seventeen:
				{
					if (CurrentSelection == 16)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Eighteen:
				{
					if (CurrentSelection == 17)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Nineteen:
				{
					if (CurrentSelection == 18)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
			case InventorySlots.Twenty:
				{
					if (CurrentSelection == 19)
					{
						TabSlotter = ModToTab + CurrentSelection;
					}
					break;
				}
		}

		return TabSlotter;
	}

	/// <summary>
	/// Fills in and draws the name, type and description lines for Slots[CurrentItem]. When the ID
	/// is 99999, the lines are cleared and nothing is drawn. IDs 5 and 60 get fixed display names,
	/// ID 43 gets generated shield text, and every other item's own description is split into
	/// lines.
	/// </summary>
	void ItemDataDraw( int CurrentItem)
	{


		if (Slots[CurrentItem].ItemID != 99999)
		{
			switch (Slots[CurrentItem].ItemID)
			{
				case 5:
					{
						ItemNameLine = "Bella & Handy";
						break;
					}
				case 60:
					{
						ItemNameLine = "Antidote";
						break;
					}
				default:
					ItemNameLine = Slots[CurrentItem].ItemName;
					break;

			}
			// Shield text comes from the live PlayerShieldScr on ControlTyper.PlayerShield, not
			// from the item entry.
			if (Slots[CurrentItem].ItemID == 43)
			{
				ItemTypeLine = "Important Item";
				ItemDescLine1 = "";
				ItemDescLine2 = "";
				ItemDescLine3 = "";
				PlayerShieldScr Shilder = ControlTyper.PlayerShield.GetComponent<PlayerShieldScr>();
				// Thresholds are checked in rising order and each one overwrites the last, so the
				// highest threshold reached wins; a maximum of 75 gives "Sturdy Shield". Below 30
				// the first text line stays empty.
				if (Shilder.ShieldMaxDura >= 30)
				{
					ItemDescLine1 = "Basic Shield";
				}
				if (Shilder.ShieldMaxDura >= 60)
				{
					ItemDescLine1 = "Sturdy Shield";
				}
				if (Shilder.ShieldMaxDura >= 90)
				{
					ItemDescLine1 = "Super Shield";
				}
				if (Shilder.ShieldMaxDura >= 120)
				{
					ItemDescLine1 = "Legendary Shield";
				}
				// Negative durability is shown as 0.
				if(Shilder.ShieldDuability >= 0)
				{
					ItemDescLine2 = "Shield Endurance " + Shilder.ShieldDuability + " / " + Shilder.ShieldMaxDura;
				}
				else
				{
					ItemDescLine2 = "Shield Endurance " + 0 + " / " + Shilder.ShieldMaxDura;
				}
				// The condition band is set by thirds of maximum durability. With a maximum of 90:
				// above 60 is OverHalf, 30 up to below 60 is LessHalf, above 0 and below 30 is
				// Critical, and 0 or less is Breaked. Exactly 60 matches no branch and keeps the
				// OverHalf default.
				PlayerShieldScr.ShieldStates ConditionM = PlayerShieldScr.ShieldStates.OverHalf;

				if (Shilder.ShieldDuability > (Shilder.ShieldMaxDura / 3*2))
				{
					ConditionM = PlayerShieldScr.ShieldStates.OverHalf;
				}
				else if (Shilder.ShieldDuability >= (Shilder.ShieldMaxDura / 3) && Shilder.ShieldDuability < (Shilder.ShieldMaxDura / 3 * 2))
				{
					ConditionM = PlayerShieldScr.ShieldStates.LessHalf;
				}
				else if (Shilder.ShieldDuability >0 && Shilder.ShieldDuability < (Shilder.ShieldMaxDura / 3 ))
				{
					ConditionM = PlayerShieldScr.ShieldStates.Critical;
				}
				else if(Shilder.ShieldDuability <=0)
                {
					ConditionM = PlayerShieldScr.ShieldStates.Breaked;
				}
				switch (ConditionM)
				{
					case PlayerShieldScr.ShieldStates.OverHalf:
						{
							ItemDescLine3 = "Excellent Condition";
							break;
						}
					case PlayerShieldScr.ShieldStates.LessHalf:
						{

							ItemDescLine3 = "Not Looking Good";
							break;
						}
					case PlayerShieldScr.ShieldStates.Critical:
						{
							ItemDescLine3 = "Barely Holding On";
							break;
						}
					case PlayerShieldScr.ShieldStates.Breaked:
						{
							ItemDescLine3 = "Broken";
							break;
						}

				}
			}
			else
            {
				// A description of up to CharactersPerLine characters fills one line, up to twice
				// that fills two, and up to three times that fills three. Longer descriptions
				// match no branch, and the lines keep their previous text.
				if (Slots[CurrentItem].ItemDescription.Length <= CharactersPerLine)
				{
					ItemDescLine1 = Slots[CurrentItem].ItemDescription;
					ItemDescLine2 = "";
					ItemDescLine3 = "";
				}
				else if (Slots[CurrentItem].ItemDescription.Length > CharactersPerLine && Slots[CurrentItem].ItemDescription.Length <= (CharactersPerLine * 2))
				{
					TwoLinerDescription(Slots[CurrentItem].ItemDescription, Slots[CurrentItem].ItemDescription.Length);
					ItemDescLine3 = "";
				}
				else if (Slots[CurrentItem].ItemDescription.Length > (CharactersPerLine * 2) && Slots[CurrentItem].ItemDescription.Length <= (CharactersPerLine * 3))
				{
					ThreeLinerDescription(Slots[CurrentItem].ItemDescription, Slots[CurrentItem].ItemDescription.Length);
				}
			}

			// This also runs for the shield and replaces its type text when its TypeOfItem matches
			// a case. Types without a case keep the previous text.
			switch (Slots[CurrentItem].TypeOfItem)
			{
				case ItemAspects.ItemType.Consumable:
					{
						ItemTypeLine = "Consumable";
						break;
					}
				case ItemAspects.ItemType.ImportantItem:
					{
						ItemTypeLine = "Important Item";
						break;
					}
				case ItemAspects.ItemType.QuestItem:
					{
						ItemTypeLine = "Quest Item";
						break;
					}
				case ItemAspects.ItemType.Chilli:
					{
						ItemTypeLine = "Consumable Pepper";
						break;
					}
				case ItemAspects.ItemType.Cocktail:
                    {
						ItemTypeLine = "Adult Juice";
						break;
                    }
				case ItemAspects.ItemType.Salsa:
					{
						ItemTypeLine = "Spicy Salsa";
						break;
					}
			}


			GUI.Label(ItemNameRect, ItemNameLine, LettersStyle);
			GUI.Label(ItemTypeRect, ItemTypeLine, LettersStyle);
			GUI.Label(ItemDescRect, ItemDescLine1, LettersStyle);
			// The second and third description lines are drawn below the first,
			// ItemDescriptionOffsetY apart.
			GUI.Label(new Rect(ItemDescRect.x, ItemDescRect.y + ItemDescriptionOffsetY, ItemDescRect.width, ItemDescRect.height), ItemDescLine2, LettersStyle);
			GUI.Label(new Rect(ItemDescRect.x, ItemDescRect.y + (ItemDescriptionOffsetY * 2), ItemDescRect.width, ItemDescRect.height), ItemDescLine3, LettersStyle);
		}
		else
		{
			// Clears the text so nothing from the previously shown item carries over.
			ItemNameLine = "";
			ItemTypeLine = "";
			ItemDescLine1 = "";
			ItemDescLine2 = "";
			ItemDescLine3 = "";
		}

	}

	/// <summary>
	/// Remove keeps the first CharactersPerLine characters and Substring returns the rest. For
	/// example, with 20 per line and 35 characters, the first line gets 20 characters and the
	/// second gets 15.
	/// </summary>
	void TwoLinerDescription(string ItemDescription, int LineLenght)
	{
		ItemDescLine1 = ItemDescription.Remove(CharactersPerLine);
		ItemDescLine2 = ItemDescription.Substring(CharactersPerLine);

	}

	/// <summary>
	/// The same split into three parts. With 10 per line and 25 characters, the first line is
	/// characters 0 to 9, the second is 10 to 19 (cut back to CharactersPerLine), and the third is
	/// 20 to 24.
	/// </summary>
	void ThreeLinerDescription(string ItemDescription, int LineLenght)
	{
		ItemDescLine1 = ItemDescription.Remove(CharactersPerLine);
		ItemDescLine2 = ItemDescription.Substring(CharactersPerLine);
		ItemDescLine2 = ItemDescLine2.Remove(CharactersPerLine);
		ItemDescLine3 = ItemDescription.Substring(CharactersPerLine * 2);

	}

	/// <summary>
	/// Keyboard digits or numpad keys 1 to 3 jump straight to a tab. On controller, 'joystick
	/// button 5' steps forward through tabs 1, 2, 3 and back to 1, and 'joystick button 4' steps
	/// backward. switcheroo allows one change per press; if both buttons fire in the same frame,
	/// the button 5 check wins. Every change plays InventorySounds[0].
	/// </summary>
	void TabsSwitcherMethod()
	{
		switch (ControlTyper.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				{
					if (Keyboard.current.digit1Key.wasPressedThisFrame || Keyboard.current.numpad1Key.wasPressedThisFrame)
					{
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
					}
					if (Keyboard.current.digit2Key.wasPressedThisFrame || Keyboard.current.numpad2Key.wasPressedThisFrame)
					{
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
					}
					if (Keyboard.current.digit3Key.wasPressedThisFrame || Keyboard.current.numpad3Key.wasPressedThisFrame)
					{
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
					}

					break;
				}
			case Explore_Movement.InputType.PcController:
				{
					// The latch clears only when both bumpers read as released.
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 5"))
					{
						if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 4",1))
                        {
							switcheroo = false;
						}
					}


					switch (CurrentInventoryTab)
					{
						case InventorySlotTabs.InventoryTab1:
							{
								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
								}
								// Fires only if button 5 has not already switched the tab this
								// frame, since that sets switcheroo.
								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4",1) && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
								}

								break;
							}
						case InventorySlotTabs.InventoryTab2:
							{

								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab3;
								}
								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4",1) && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
								}

								break;
							}
						case InventorySlotTabs.InventoryTab3:
							{

								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab1;
								}
								if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4",1) && !switcheroo)
								{
									switcheroo = true;
									ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
									CurrentInventoryTab = InventorySlotTabs.InventoryTab2;
								}

								break;
							}
					}





					break;
				}
		}
	}

	/// <summary>
	/// Moves CurrentSlot to one of the given neighbours based on the directional input. The two
	/// input types differ only in which button toggles AcceptLimiter. Down is checked first, then
	/// up, left and right, and the first move sets LimitedStick, so a diagonal push favours the
	/// vertical: input (0.7, -0.8) moves Down. Negative y means Down.
	/// </summary>
	void SlotSelectorMethod(InventorySlots Left, InventorySlots Right, InventorySlots Down, InventorySlots Up)
	{
		switch (ControlTyper.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				{
					// Inside the dead zone on both axes the latch releases, which allows the next
					// move.
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -0.5f)
					{
						LimitedStick = false;
					}

					// AcceptLimiter follows whether this button is held.
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
					{
						AcceptLimiter = true;
					}
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2"))
					{
						AcceptLimiter = false;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Down;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= 0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Up;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Left;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Right;
					}

					break;
				}
			case Explore_Movement.InputType.PcController:
				{
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > -0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > -0.5f)
					{
						LimitedStick = false;
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
					{
						AcceptLimiter = true;
					}
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",4))
					{
						AcceptLimiter = false;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= -0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Down;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= 0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Up;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= -0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Left;
					}
					if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= 0.5f && !LimitedStick)
					{
						LimitedStick = true;
						ControlTyper.Trackingtong.PlayOneShotOnSecondary(InventorySounds[0]);
						CurrentSlot = Right;
					}
					break;
				}
		}




	}

	/// <summary>
	/// Draws the slot background: the SelectedSlot style for the selected cell and the Slot style
	/// for every other cell.
	/// </summary>
	void SelectedSlotChangerMethod(Rect DrawPosition, int CurrentSelection)
	{
		switch (CurrentSlot)
		{

			case InventorySlots.One:
				{
					if (CurrentSelection == 0)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Two:
				{
					if (CurrentSelection == 1)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Three:
				{
					if (CurrentSelection == 2)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Four:
				{
					if (CurrentSelection == 3)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Five:
				{
					if (CurrentSelection == 4)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Six:
				{
					if (CurrentSelection == 5)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Seven:
				{
					if (CurrentSelection == 6)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Eight:
				{
					if (CurrentSelection == 7)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Nine:
				{
					if (CurrentSelection == 8)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Ten:
				{
					if (CurrentSelection == 9)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Eleven:
				{
					if (CurrentSelection == 10)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Twelve:
				{
					if (CurrentSelection == 11)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Thirteen:
				{
					if (CurrentSelection == 12)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Fourteen:
				{
					if (CurrentSelection == 13)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Fifteen:
				{
					if (CurrentSelection == 14)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Sixteen:
				{
					if (CurrentSelection == 15)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Seventeen:
				{
					if (CurrentSelection == 16)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Eighteen:
				{
					if (CurrentSelection == 17)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Nineteen:
				{
					if (CurrentSelection == 18)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
			case InventorySlots.Twenty:
				{
					if (CurrentSelection == 19)
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("SelectedSlot"));
					}
					else
					{
						GUI.Box(DrawPosition, "", BoxesSkin.GetStyle("Slot"));
					}
					break;
				}
		}
	}

	/// <summary>
	/// Draws the current coin frame and the money amount. Amounts above 9999 are shown inside a
	/// fixed sentence instead of on their own.
	/// </summary>
	void MoneyDrawMethod()
	{
		GUI.DrawTexture(CoinRect, DisplayCoin);
		// 9999 itself still shows as a plain number.
		if (Purse.PlayerMoney <= 9999)
		{
			
			GUI.Label(MoneyRect, Purse.PlayerMoney.ToString(), BoxesSkin.GetStyle("Money Style"));
		}
		else if (Purse.PlayerMoney > 9999)
		{
			GUI.Label(MoneyRect, "Way too much money (" + Purse.PlayerMoney.ToString() + ")", BoxesSkin.GetStyle("Money Style"));
		}

	}
	/// <summary>
	/// Animation parameters by index: 0 and 1 are the rest x of the window and of the box anchor, 2
	/// is the start time, 3 the end time, 4 the duration, and 5 the amplitude multiplied by the
	/// curve. Indices 6 to 13 are the rest x of the name, type, description, buttons guide, coin,
	/// money, tab-keys and tab-buttons rects.
	/// </summary>
	public List<FloatsBuilder> BounceVals = new List<FloatsBuilder>();

	 /// <summary>
	 /// Shows Coin1 to Coin4 in turn, waiting CoinSpinTime after each, then starts a fresh copy of
	 /// itself and ends. The cycle therefore repeats without nesting.
	 /// </summary>
	 IEnumerator CoinSpinRoutine()
	{
		DisplayCoin = Coin1;
		yield return new WaitForSeconds(CoinSpinTime);
		DisplayCoin = Coin2;
		yield return new WaitForSeconds(CoinSpinTime);
		DisplayCoin = Coin3;
		yield return new WaitForSeconds(CoinSpinTime);
		DisplayCoin = Coin4;
		yield return new WaitForSeconds(CoinSpinTime);
		StartCoroutine(CoinSpinRoutine());
	}
}
