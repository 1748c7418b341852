// Dialogs and the store as the game joins them: a talking NPC (NpcConversationScript) hands its lines to
// the DialogScript beside it, which OnGUI types entry by entry, advances on accept and closes, giving the
// player back; the merchant (BachaqueroManagerScr) greets through its dialog object, opens its store
// (BachaqueroStoreScr), where buying takes the money and gives the item, and thanks the buyer.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// Tests that build small dialog and store scenes by hand and drive them frame by frame. Each test
/// first calls Level, which builds the camera, input bindings, item database, floor and player. It
/// then adds the object under test and usually reaches it through TalkTo, which looks up the
/// "Player"-tagged object that Level made. Run advances time and Press sends keys. Labels reads
/// back the text drawn as GUI labels, and every test ends by requiring StandIn.Errors to be empty.
/// Prefs that a test depends on are set before Level is called.
/// </summary>
public class DialogTests : StandInTest
{
	[Fact]
	public void TalkingToAnNpcTypesEachEntryAdvancesOnAcceptAndGivesThePlayerBack()
	{
		// Over_State on the returned movement component shows who holds the player: Interacting
		// while a dialog runs, Exploring once it has given the player back.
		Explore_Movement Explorer = Level(out _);
		// A single set of two entries by the same speaker, so there is no flag choice to make.
		GameObject Npc = Talker(new DialogPrefChooserScript(Entries(("Tito", "Hello there."), ("Tito", "Bye now."))));
		TalkTo(Npc);
		DialogScript Dialog = Npc.GetComponent<DialogScript>();
		// DialogBox built the dialog disabled, so enabled here shows that the interact press
		// started it.
		Assert.True(Dialog.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);

		// Two seconds covers the slide-in and the typing of the short first line; the speaker name
		// is drawn as a label of its own.
		Run(2f);
		Assert.Contains("Hello there.", Labels());
		Assert.Contains("Tito", Labels());
		// Accept on a fully typed entry moves on, and the next entry replaces the first one rather
		// than adding to it.
		Press(Key.Enter);
		Run(1.5f);
		Assert.Contains("Bye now.", Labels());
		Assert.DoesNotContain("Hello there.", Labels());
		// Accept on the last entry closes the dialog; the second of running lets it finish before
		// the checks.
		Press(Key.Enter);
		Run(1f);
		Assert.False(Dialog.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void BuyingAtTheStoreTakesThePriceGivesTheItemAndEndsWithTheThanks()
	{
		// The Player out value is needed here to reach the purse and inventory that Level
		// attached.
		Explore_Movement Explorer = Level(out GameObject Player);
		PlayerPurseScript Purse = Player.GetComponent<PlayerPurseScript>();
		PlayerInventory Inventory = Player.GetComponent<PlayerInventory>();
		// 100 lies between the two prices set in Merchant, 30 and 500, so one offer is affordable
		// and the other is not.
		Purse.PlayerMoney = 100;
		BachaqueroManagerScr Manager = Merchant();
		TalkTo(Manager.gameObject);
		// Read right after the interact press, before any frame has run.
		Assert.Equal(BachaqueroManagerScr.Staters.PreStoreTalking, Manager.CurrState);
		Run(2f);
		Assert.Contains("Psst, want to buy?", Labels());
		Press(Key.Enter);
		Run(1.5f);
		// Accepting the greeting opens the store in its Selecting state.
		Assert.Equal(BachaqueroStoreScr.Staters.Selecting, Manager.StoreScr.CurrState);
		Assert.Contains("Lucky Key", Labels());
		// Labels holds whole strings, so this needs a label that is exactly "30", the first
		// offer's price.
		Assert.Contains("30", Labels());

		// The second offer is more than the purse holds: the press takes and gives nothing.
		Press(Key.RightArrow);
		// From the first offer, one right press selects the second, id 2 at 500.
		Press(Key.Enter);
		Assert.Equal(100, Purse.PlayerMoney);
		Assert.Equal(0, Inventory.CheckHowManyOfId(2));
		// With only two options, a further right press lands back on the first offer, id 1 at 30.
		Press(Key.RightArrow);
		Press(Key.Enter);
		// 100 − 30 = 70, and one item of id 1 is added.
		Assert.Equal(70, Purse.PlayerMoney);
		Assert.Equal(1, Inventory.CheckHowManyOfId(1));
		// "Cha-ching" is the fourth clip in Store.Sounds; only the most recently started sound is
		// checked.
		Assert.Equal("Cha-ching", StandIn.SoundsStarted.Last().Clip);
		Assert.Contains("70", Labels());

		// Backspace leaves the store, and the manager then shows its third dialog, the thanks.
		Press(Key.Backspace);
		Run(2f);
		Assert.False(Manager.StoreScr.enabled);
		Assert.Contains("Come back soon.", Labels());
		Press(Key.Enter);
		Run(1f);
		// The manager returns to Idle only after the thanks is accepted and closed.
		Assert.Equal(BachaqueroManagerScr.Staters.Idle, Manager.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheHighestSetFlagPicksTheLinesAPressFinishesTypingOnlyAndAtEndObjectsWaitForTheClose()
	{
		// The speaker "Yo" is the player, shown by the name of the save file in use.
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		// The 2 in "FileName2" matches CurrentFilePref, so "Rosa" is the name expected on screen
		// for the "Yo" speaker.
		PlayerPrefs.SetString("FileName2", "Rosa");
		// "MetTito" and "HelpedTito" are set; "Nobody" is left unset.
		PlayerPrefs.SetInt("MetTito", 1);
		PlayerPrefs.SetInt("HelpedTito", 1);
		Level(out _);
		// Reward is expected inactive while the line shows and active only after the close.
		GameObject Reward = Root("Reward");
		DialogPrefChooserScript Thanks = new DialogPrefChooserScript(Entries(("Yo", "You are welcome, Tito.")));
		Thanks.EnableObjts = new[] { Reward };
		// AtEnd makes the enabling wait for the dialog to close; the checks show Reward still off
		// after the line was fully shown.
		Thanks.EnableDetect = DialogScript.SoundDetectTypes.AtEnd;
		GameObject Npc = Talker(new DialogPrefChooserScript(Entries(("Tito", "Who are you?"))),
			new DialogPrefChooserScript(Entries(("Tito", "Hello again."))), Thanks);
		// The flags map to the sets by index: MetTito to "Who are you?", Nobody to "Hello again.",
		// HelpedTito to Thanks. Both the first and the third are set, and the highest index, 2,
		// wins, so the Thanks set is the one played.
		Npc.GetComponent<NpcConversationScript>().PrefListToCheck = new[] { "MetTito", "Nobody", "HelpedTito" };
		TalkTo(Npc);

		// Past the slide-in, one press shows the whole line at once, and that same press does not advance.
		Run(0.5f);
		// At half a second the line is still partly typed, so the full string is not yet a label.
		Assert.DoesNotContain("You are welcome, Tito.", Labels());
		Press(Key.Enter);
		Assert.Contains("You are welcome, Tito.", Labels());
		Assert.Contains("Rosa", Labels());
		Run(0.5f);
		// Still enabled after the completing press, which shows that press did not advance.
		Assert.True(Npc.GetComponent<DialogScript>().enabled);
		Assert.False(Reward.activeSelf);

		// This press advances past the only entry and closes the dialog, which enables Reward.
		Press(Key.Enter);
		Run(1f);
		Assert.False(Npc.GetComponent<DialogScript>().enabled);
		Assert.True(Reward.activeSelf);
		Assert.Empty(StandIn.Errors);
	}

	// Setup ----------------------------------------------------------------------------------------

	// The level's camera, the input listener (accept Enter, back Backspace, interact E, right arrow),
	// the "Item Database" object, the floor and the spawned player standing on it, its movement's own
	// frame not run; awake.
	static Explore_Movement Level(out GameObject Player)
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		// The follow script is attached but switched off.
		Cam.AddComponent<Character_Follow>().enabled = false;
		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		// Each tuple gives BindingName, KeyboardDefault, OverBindIndex and SpecificBindIndex in
		// that order.
		Bindings.InputsList.AddRange(new[] { ("joystick button 0", "Enter", 2, 0), ("joystick button 1", "Backspace", 5, 0),
			("joystick button 2", "E", 11, 0), ("Secondary Axis", "RightArrow", 1, 4) }.Select(b => new InputAndBindingBaseBuilderScr
			{ BindingName = b.Item1, KeyboardDefault = b.Item2, OverBindIndex = b.Item3, SpecificBindIndex = b.Item4 }));
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;

		GameObject Databases = Root("Databases");
		GameObject Database = Child(Databases, "Item Database");
		// The tag lets scene code find this object with FindWithTag, as the item-throw test does.
		Database.tag = "Item Database";
		// These four components are attached by type with no settings; only the curve holder gets
		// a value, a BounceTime of 0.4.
		foreach (System.Type Part in new[] { typeof(ItemDatabase), typeof(PickUpLinersHolderScr), typeof(AudioSource), typeof(DialogStringsVariantsScr) })
		{
			Database.AddComponent(Part);
		}
		Database.AddComponent<DialogCurveHolder>().BounceTime = 0.4f;

		GameObject Floor = Root("Floor", "Floor");
		// The floor's centre is at y −0.5 with a height of 1, so its top is at y 0. The player's
		// unit box centred at 0.5 therefore rests exactly on it.
		Floor.transform.position = new Vector3(0f, -0.5f, 0f);
		Floor.transform.localScale = new Vector3(20f, 1f, 1f);
		Floor.AddComponent<BoxCollider>();

		Player = Root("Main Character(Clone)", "Player");
		Player.transform.position = new Vector3(0f, 0.5f, 0f);
		Player.AddComponent<BoxCollider>();
		Player.AddComponent<Rigidbody>();
		Player.AddComponent<PlayerPurseScript>();
		Player.AddComponent<PauseMenuScript>().enabled = false;
		PlayerInventory Inventory = Player.AddComponent<PlayerInventory>();
		Inventory.WhiteScreen = Player.AddComponent<MenuBlackScreenScript>();
		Inventory.WhiteScreen.enabled = false;
		// Fourteen entries, "Bounce 0" to "Bounce 13", all 0.
		Inventory.BounceVals.AddRange(Enumerable.Range(0, 14).Select(i => new FloatsBuilder("Bounce " + i, 0f)));
		Explore_Movement Explorer = Player.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		// Set directly, because the disabled component runs no frame of its own that could set it.
		Explorer.GroundBelow = true;
		// Wake runs only after every component is attached.
		Wake(Cam, Listener, Databases, Floor, Player);
		return Explorer;
	}

	// A talking NPC a few steps from the player: trigger, talk icon, its conversation picking one of
	// the sets, and the dialog beside it.
	static GameObject Talker(params DialogPrefChooserScript[] Sets)
	{
		GameObject Npc = Root("Tito");
		// Three units to the right of the player; TalkTo moves the player onto it anyway.
		Npc.transform.position = new Vector3(3f, 0.5f, 0f);
		Npc.AddComponent<BoxCollider>().isTrigger = true;
		GameObject Icon = Child(Npc, "Talk Icon");
		Icon.AddComponent<tk2dSprite>();
		// The icon starts in the Simple state.
		Icon.AddComponent<ActionIconChangerOnInput>().CurrState = ActionIconChangerOnInput.Staters.Simple;
		DialogBox(Npc);
		NpcConversationScript Conversation = Npc.AddComponent<NpcConversationScript>();
		Conversation.TalkIcon = Icon;
		// The order of the sets matters: it is matched by index against PrefListToCheck.
		Conversation.DialogsArray.AddRange(Sets);
		return Npc;
	}

	// The dialog with its box and portrait, switched off until someone starts it.
	static void DialogBox(GameObject Objt)
	{
		Objt.AddComponent<DialogIconScript>();
		Objt.AddComponent<DialogBoxScript>();
		// Disabled so that the dialog runs only once something starts it.
		Objt.AddComponent<DialogScript>().enabled = false;
	}

	// Entries as a scene holds them: the fields at their inspector values, no list or array left null.
	internal static List<DialogBuilder> Entries(params (string Name, string Line)[] Lines)
	{
		return Lines.Select(l =>
		{
			// GetUninitializedObject skips constructors and field initializers, leaving every
			// field at its default, null for references. The lines that follow give each list and
			// array an empty value so that none stays null.
			DialogBuilder Entry = (DialogBuilder)RuntimeHelpers.GetUninitializedObject(typeof(DialogBuilder));
			(Entry.FirstLineColorChangers, Entry.SecondLineColorChangers, Entry.ThirdLineColorChangers) = (new(), new(), new());
			(Entry.AblingObjts, Entry.DisablingObjts, Entry.Sounds) = (new GameObject[0], new GameObject[0], new AudioClip[0]);
			(Entry.Name, Entry.Line1, Entry.Line2, Entry.Line3) = (l.Name, l.Line, "", "");
			// Line2 and Line3 are empty strings, so only Line1 carries text unless a test
			// overrides it.
			return Entry;
		}).ToList();
	}

	// The merchant a few steps from the player, with its greeting dialog object and its store of two
	// offers: a key for 30, a run-away for 500.
	static BachaqueroManagerScr Merchant()
	{
		// The greeting dialog sits on its own object, which the manager reaches through
		// DialogObjt.
		GameObject DialogObjt = Root("Merchant Dialog");
		DialogBox(DialogObjt);
		GameObject Merchant = Root("Bachaquero");
		Merchant.transform.position = new Vector3(3f, 0.5f, 0f);
		Merchant.AddComponent<BoxCollider>().isTrigger = true;
		Merchant.AddComponent<tk2dSprite>();
		BachaqueroManagerScr Manager = Merchant.AddComponent<BachaqueroManagerScr>();
		(Manager.Bachaco, Manager.DialogObjt) = (Merchant, DialogObjt);
		(Manager.TalkIcon, Manager.TransTalkIcon) = (Child(Merchant, "Talk Icon"), Child(Merchant, "Faded Talk Icon"));
		Manager.FirstTalkPref = new PrefsBuilderScript("MetBachaquero", 1);
		// Index 0 is the first-visit greeting seen here, and index 2, "Come back soon.", is shown
		// after the store closes.
		Manager.Dialogs.AddRange(new[] { "Psst, want to buy?", "You again?", "Come back soon." }
			.Select(Line => new DialogPrefChooserScript(Entries(("Bachaquero", Line)))));

		BachaqueroStoreScr Store = Merchant.AddComponent<BachaqueroStoreScr>();
		(Store.ManagerScr, Manager.StoreScr) = (Manager, Store);
		// Ten values become "Value 0" to "Value 9".
		float[] Values = { 0f, -10f, 0f, 0f, 0f, 0.2f, 0.6f, 4f, 0f, 0.4f };
		Store.Values.AddRange(Values.Select((v, i) => new FloatsBuilder("Value " + i, v)));
		// Nine drawn icons, "Store 0" to "Store 8".
		Store.DrawObjts.AddRange(Enumerable.Range(0, 9).Select(i => Icon("Store " + i)));
		// The first two texts are the offer names drawn in the store.
		Store.Texters.AddRange(new[] { "Lucky Key", "Run Away", "", "Opens", "doors", "Takes", "you back", "", "" }.Select(Text));
		Store.CoinIcons.Add(Icon("Coin"));
		Store.CoinStyles.AddRange(new[] { Text(""), Text("") });
		Store.Sounds.AddRange(new[] { "Move", "Unused", "Close", "Cha-ching" }.Select(n => new AudioClipsBuilder { ClipName = n, Clip = new AudioClip(n, 0.3f) }));
		(Store.MaskIcon, Store.PlayerMoneyStyle, Store.BgFilter) = (Icon("Mask"), Text(""), new Texture2D(8, 8) { name = "Filter" });
		Store.OptionsAmount = BachaqueroStoreScr.AvailableOptions.Two;
		Store.FirstSelectionAction = Store.SecondSelectionAction = BachaqueroStoreScr.SelectionActions.ItemPurchase;
		(Store.FirstSelectionId, Store.FirstSelectionPrice, Store.SecondSelectionId, Store.SecondSelectionPrice) = (1, 30, 2, 500);
		// The store stays off until the greeting is accepted.
		Store.enabled = false;
		// Only the dialog object is woken here; the merchant itself is woken by TalkTo.
		Wake(DialogObjt);
		return Manager;
	}

	static IconAndRectBuild Icon(string Name) =>
		new IconAndRectBuild { Name = Name, Texturer = new Texture2D(8, 8) { name = Name }, Recter = new Rect(500, 300, 80, 80) };

	static TextAndRectBuilder Text(string Line) =>
		new TextAndRectBuilder { ParamText = Line, TextStyle = new GUIStyle(), DrawRect = new Rect(500, 500, 200, 40) };

	// Wakes the one to talk to, walks the player into its trigger and presses interact.
	static void TalkTo(GameObject Objt)
	{
		// The steps run in order: wake, run a frame, move the player into the trigger, run again,
		// then press interact. The second run lets the trigger see the player before E is pressed.
		Wake(Objt);
		Run(0.1f);
		GameObject.FindWithTag("Player").transform.position = Objt.transform.position;
		Run(0.1f);
		Press(Key.E);
	}

	/// <summary>
	/// Only Label draws are kept, as their text; the tests match whole strings against this list.
	/// </summary>
	internal static List<string> Labels() => StandIn.Gui.Drawn.Where(d => d.Kind == StandIn.GuiKind.Label).Select(d => d.Text).ToList();

	[Fact]
	public void APatronMadeDrunkBeforeItWasEverTalkedToStillAnswersATalkWithItsDrunkLinesAndGivesThePlayerBack()
	{
		// Both prefs are set before the level is built. "MetBlowie" is never set, so the patron is
		// drunk without ever having been talked to.
		PlayerPrefs.SetInt("BlowieHere", 1);
		PlayerPrefs.SetInt("BlowieDrunk", 1);
		Explore_Movement Explorer = Level(out _);
		GameObject Patron = Root("David Blowie");
		Patron.transform.position = new Vector3(3f, 0.5f, 0f);
		Patron.AddComponent<BoxCollider>().isTrigger = true;
		Patron.AddComponent<AudioSource>();
		Patron.AddComponent<tk2dSprite>();
		Patron.AddComponent<tk2dSpriteAnimator>().Play("Blowie Idle");
		DialogBox(Patron);
		DrinksBlowieScript Blowie = Patron.AddComponent<DrinksBlowieScript>();
		Blowie.EnablePref = "BlowieHere";
		Blowie.PrefOnTalk.Add(new PrefsBuilderScript("MetBlowie", 1));
		Blowie.PrefOnDrunk.Add(new PrefsBuilderScript("BlowieDrunk", 1));
		// Dialogs holds the three sober sets, while Dialogs2 holds the single drunk line the test
		// expects to see.
		Blowie.Dialogs.AddRange(new[] { "Who are you?", "Hello again.", "Hic!" }
			.Select(Line => new DialogPrefChooserScript(Entries(("Blowie", Line)))));
		Blowie.Dialogs2.Add(new DialogPrefChooserScript(Entries(("Blowie", "Hic... you again?"))));
		Blowie.AuClips.AddRange(new[] { "Bar", "Gulp", "Cheers", "Hiccups", "Yuck" }.Select(n => new AudioClipsBuilder { ClipName = n, Clip = new AudioClip(n, 0.3f) }));
		(Blowie.TalkIcon, Blowie.TransparenTalk) = (Child(Patron, "Talk Icon"), Child(Patron, "Faded Talk Icon"));
		TalkTo(Patron);

		Run(2f);
		Assert.Contains("Hic... you again?", Labels());
		Press(Key.Enter);
		Run(1f);
		// After the drunk line closes, the patron is back in Waiting and the player is exploring.
		Assert.Equal(DrinksBlowieScript.NpcStates.Waiting, Blowie.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AnEntryThatHandsAnItemAtItsEndThrowsItOnceItsTypedThirdLineIsDone()
	{
		Level(out _);
		// The spawner is added to the tagged database object, which Level built without one.
		GameObject.FindWithTag("Item Database").AddComponent<NumberersSpawnerScr>();
		GameObject Gift = Root("Gift");
		List<DialogBuilder> Lines = Entries(("Tito", "Here, take this."));
		(Lines[0].Line3, Lines[0].ItemThrowPoint, Lines[0].ToSpawnItem) = ("Catch!", DialogScript.SoundDetectTypes.AtEnd, Gift.transform);
		GameObject Npc = Talker(new DialogPrefChooserScript(Lines));
		TalkTo(Npc);

		// Three seconds is enough for all three lines to be typed.
		Run(3f);
		Assert.Contains("Catch!", Labels());
		Assert.NotNull(GameObject.Find("Gift(Clone)"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void LittleTimsHitSoundPlaysOnceAfterHisTalkEndsAndThePlayerIsGivenBack()
	{
		Explore_Movement Explorer = Level(out GameObject Player);
		// Health is attached but disabled, next to the three GUI element components.
		Player.AddComponent<PlayerHeatlhScript>().enabled = false;
		Player.AddComponent<GuiCharacterElements>();
		Player.AddComponent<GuiCharacterElements2>();
		Player.AddComponent<GuiCharacterElements3>();
		GameObject Tim = Root("Little Tim");
		Tim.transform.position = new Vector3(3f, 0.5f, 0f);
		DialogBox(Tim);
		// Tim's entries go straight onto his DialogScript with no conversation script or TalkTo.
		// The test expects the dialog to be running just after Wake.
		Tim.GetComponent<DialogScript>().Dialogs = Entries(("Tim", "Ouch!"));
		Tim.AddComponent<tk2dSpriteAnimator>();
		Tim.AddComponent<AudioSource>();
		LittleTimDialogsAnim Anim = Tim.AddComponent<LittleTimDialogsAnim>();
		(Anim.HitsSound, Anim.FinalAnimation, Anim.TargetPosition) = (new AudioClip("Hit", 0.2f), "Tim Sit", Tim.transform.position);
		Wake(Tim);
		Run(2f);
		Assert.True(Tim.GetComponent<DialogScript>().enabled);
		Assert.Contains("Ouch!", Labels());

		Press(Key.Enter);
		Run(1f);
		Assert.False(Tim.GetComponent<DialogScript>().enabled);
		// Four seconds after the close, exactly one "Hit" sound has started.
		Run(4f);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Hit");
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AnIconHelperOnATalkersDialogKeepsRunningWithoutErrorsWhileTheDialogSlidesOutAfterItsLastEntry()
	{
		Explore_Movement Explorer = Level(out _);
		GameObject Npc = Talker(new DialogPrefChooserScript(Entries(("Tito", "Hello there."))));
		SpecialDiagsHelper Helper = Npc.AddComponent<SpecialDiagsHelper>();
		// ChangesRects is the only helping action, matched to the speaker through TargetName
		// "Tito".
		Helper.Helpers = new[] { SpecialDiagsHelper.HelpingActions.ChangesRects };
		Helper.HelperList.Add(new DiagsHelpBuilder { TargetName = "Tito", HelpIconRect = new Rect(40, 300, 80, 80) });
		TalkTo(Npc);
		DialogScript Dialog = Npc.GetComponent<DialogScript>();

		Run(2f);
		// IconPosX takes the x of HelpIconRect, 40.
		Assert.Equal(40f, Npc.GetComponent<DialogIconScript>().IconPosX);
		Press(Key.Enter);
		Run(1f);
		Assert.False(Dialog.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ABlackBoxSaveBoothPaidOnAnEarlierVisitOpensItsStationOnTheNextLoadAndGossipsInsteadOfAskingTheTaxAgain()
	{
		// Paying at this booth on an earlier visit left its tax pref at 1; the scene is loaded anew.
		PlayerPrefs.SetInt("Booth Tax Paid", 1);
		Explore_Movement Explorer = Level(out GameObject Player);
		Player.AddComponent<PlayerHeatlhScript>().enabled = false;
		Player.AddComponent<GuiCharacterElements>();
		Player.AddComponent<GuiCharacterElements2>();
		Player.AddComponent<GuiCharacterElements3>();
		GameObject Station = Root("Save Station");
		// The station's collider starts disabled; it is expected to be enabled right after the
		// talk because the tax pref is already paid.
		Station.AddComponent<BoxCollider>().enabled = false;
		// The black box stands in for the portrait; the dialog's icon and box sit on an object of their own.
		GameObject DialogObjt = Root("Booth Dialog");
		DialogBox(DialogObjt);
		GameObject Booth = Root("Save Booth");
		Booth.transform.position = new Vector3(3f, 0.5f, 0f);
		Booth.AddComponent<BoxCollider>().isTrigger = true;
		Booth.AddComponent<AudioSource>();
		// The black box is disabled.
		Booth.AddComponent<SaveBoothBlackBox>().enabled = false;
		DialogScript Dialog = Booth.AddComponent<DialogScript>();
		Dialog.enabled = false;
		(Dialog.Iconner, Dialog.Boxer) = (DialogObjt.GetComponent<DialogIconScript>(), DialogObjt.GetComponent<DialogBoxScript>());
		// Whichever of its three gossips it picks opens with the same line.
		RandomGossipScript Gossip = Booth.AddComponent<RandomGossipScript>();
		(Gossip.Opt1Line1, Gossip.Opt2Line1, Gossip.Opt3Line1) = ("Heard the news?", "Heard the news?", "Heard the news?");
		SaveBoothDialogManager Manager = Booth.AddComponent<SaveBoothDialogManager>();
		(Manager.BoothTaxPref, Manager.TaxAmount) = ("Booth Tax Paid", 50);
		// The talk icon is a child of the booth.
		Manager.TalkIcon = Child(Booth, "Talk Icon");
		Manager.LettersStyle = new GUIStyle();
		// The station and the dialog object are woken here, and the booth by TalkTo.
		Wake(Station, DialogObjt);
		TalkTo(Booth);

		// Checked straight after the interact press, before any further frame runs.
		Assert.True(Station.GetComponent<BoxCollider>().enabled);
		Assert.Equal(SaveBoothDialogManager.BoothStates.Talking, Manager.BoothCurState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Run(2f);
		// After two seconds the gossip's opening line is on screen instead of a tax request.
		Assert.Contains("Heard the news?", Labels());
		Assert.Empty(StandIn.Errors);
	}
}
