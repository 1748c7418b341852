// Saving and loading: a save in play (the save station, a checkpoint totem) put in its slot's lists, the
// data manager's file and the save file, and given back by Load, Continue and the game over's Continue;
// the save file read back by the file loader on a fresh start; the data manager's own file (slots,
// fall-backs, deleting a slot).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class SavingTests : StandInTest, IDisposable
{
	const string Hall = "Castle Hall";
	const string Cave = "Forest Cave 2";
	static readonly string DefaultDataPath = StandIn.PersistentDataPath;
	readonly string Data = Path.Combine(Path.GetTempPath(), "saving-test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

	string SaveFile { get { return Data + "SaveFile.dat"; } }
	string DatabaseFile { get { return Data + "UnderHeroSaveFile.dat"; } }

	public SavingTests()
	{
		Directory.CreateDirectory(Data);
		// The scripts add the file name to persistentDataPath with nothing between.
		StandIn.PersistentDataPath = Data;
	}

	public void Dispose()
	{
		StandIn.PersistentDataPath = DefaultDataPath;
		StandIn.PlayerPrefsPath = null;
		Directory.Delete(Data, true);
	}

	[Fact]
	public void AStationSaveWritesTheSaveFileAndAFreshStartReadsTheSlotBack()
	{
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetString("FileName1", "TOM");
		PlayerPrefs.SetInt("TempPlayerLevel", 4);
		EnterHall();

		Press(Key.E);
		Assert.True(RunUntil(() => File.Exists(SaveFile), 10f));
		Assert.Equal(1, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Equal(Hall, PlayerPrefs.GetString("File1SaveScene"));
		Assert.Empty(StandIn.Errors);

		StandIn.Reset();
		Assert.Equal("", PlayerPrefs.GetString("FileName1"));
		FileGameLoaderFabScr Loader = FileLoader();
		Assert.True(RunUntil(() => Loader.DoneFloats, 10f));
		Assert.Equal("TOM", PlayerPrefs.GetString("FileName1"));
		Assert.Equal(4, PlayerPrefs.GetInt("TempPlayerLevelFile1"));
		Assert.Equal(Hall, PlayerPrefs.GetString("File1SaveScene"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheStationSavesOnlyWithThePlayerInItAndNotWhileASaveRuns()
	{
		Station Hall1 = EnterHall();
		Hall1.Player.transform.position = new Vector3(3f, 0.5f, 0f);
		Run(0.1f);
		Press(Key.E);
		Run(1f);
		Assert.False(File.Exists(SaveFile));
		Assert.False(Hall1.Icon.activeSelf);

		Hall1.Player.transform.position = new Vector3(0f, 0.5f, 0f);
		Run(0.1f);
		Assert.True(Hall1.Icon.activeSelf);
		Press(Key.E);
		Press(Key.E);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(RunningListCommiterFabScr)));
		Assert.False(Hall1.Icon.activeSelf);
		Assert.True(RunUntil(() => File.Exists(SaveFile), 10f));

		// Once the save and the station's clip are over, a second save writes the file again.
		Run(1.5f);
		File.Delete(SaveFile);
		Press(Key.E);
		Assert.True(RunUntil(() => File.Exists(SaveFile), 10f));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AMissingOrShortDatabaseFileFallsBackToTheBaseListsAndIsWrittenAnew()
	{
		GamePlayerPrefList Database = DataManager();
		Assert.True(new FileInfo(DatabaseFile).Length > 124);
		BlankSlots(Database.File1Lists, Database.File2Lists, Database.File3Lists);

		StandIn.Reset();
		File.WriteAllBytes(DatabaseFile, new byte[100]);
		Database = DataManager();
		BlankSlots(Database.File1Lists, Database.File2Lists, Database.File3Lists);
		Assert.True(new FileInfo(DatabaseFile).Length > 124);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ANewGameNamesOnlyItsOwnSlot()
	{
		NewGameOnSlot1();
		PlayerPrefs.Save();

		Scenes.Register(Data);
		Scenes.LoadFirst();
		ReachMainMenu();
		GamePlayerPrefList Database = GamePlayerPrefList.Database;
		Assert.Equal("TOM", Database.File1Lists.StringsList[0].Text);
		Assert.Equal("", Database.File2Lists.StringsList[0].Text);
		Assert.Equal("", Database.File3Lists.StringsList[0].Text);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AStationSaveIsWhatLoadAndContinueGiveBackAfterARestart()
	{
		Station Hall1 = NewGameOnSlot1();
		WalkIn(Hall1);
		// Level 5, the sword, enemy 7 beaten, 120 coins and the sword in the bag.
		PlayerPrefs.SetInt("TempPlayerLevel", 5);
		PlayerPrefs.SetInt("CanUseSword", 1);
		PlayerPrefs.SetInt("WorldEnemy7", 0);
		Hall1.Player.GetComponent<PlayerPurseScript>().PlayerMoney = 120;
		Hall1.Player.GetComponent<PlayerInventory>().Inventory.Add(new ItemAspects { ItemID = 45 });
		Press(Key.E);
		// Out through the door as soon as the station lets the player go; the yard waits for the save file.
		Explore_Movement Explorer = Hall1.Player.GetComponent<Explore_Movement>();
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Exploring, 5f));
		Hall1.Player.transform.position = new Vector3(6f, 0.5f, 0f);
		Run(0.1f);
		Press(Key.E);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Castle Yard", 15f));
		Assert.True(File.Exists(SaveFile));
		Assert.Equal(Hall, GamePlayerPrefList.Database.File1Lists.StringsList[1].Text);
		BlankSlots(GamePlayerPrefList.Database.File2Lists, GamePlayerPrefList.Database.File3Lists);
		Assert.Empty(StandIn.Errors);
		// Played on after the save, then quit.
		PlayerPrefs.SetInt("TempPlayerLevel", 6);
		PlayerPrefs.SetInt("CanUseSword", 0);
		PlayerPrefs.SetInt("WorldEnemy7", 1);
		PlayerPrefs.SetInt("TempPlayerMoney", 7);
		PlayerPrefs.SetInt("TempInventorySlot0", 62);
		PlayerPrefs.Save();

		// Load, slot 1, yes; then, after another restart, Continue.
		foreach (Key[] Keys in new[] { new[] { Key.DownArrow, Key.Enter, Key.Enter, Key.Enter }, new[] { Key.Enter } })
		{
			Scenes.Register(Data);
			RegisterHall();
			Scenes.LoadFirst();
			ReachMainMenu();
			foreach (Key Pressed in Keys)
			{
				Press(Pressed);
			}
			Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == Hall, 15f));
			Assert.Equal(5, PlayerPrefs.GetInt("TempPlayerLevel"));
			Assert.Equal(1, PlayerPrefs.GetInt("CanUseSword"));
			Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy7"));
			Assert.Equal(120, PlayerPrefs.GetInt("TempPlayerMoney"));
			Assert.Equal(1, PlayerPrefs.GetInt("TempInventorySlots"));
			Assert.Equal(45, PlayerPrefs.GetInt("TempInventorySlot0"));
			BlankSlots(GamePlayerPrefList.Database.File2Lists, GamePlayerPrefList.Database.File3Lists);
			Assert.Empty(StandIn.Errors);
		}
	}

	[Fact]
	public void ACheckpointTouchedIsWhereTheGameOversContinueGoesBack()
	{
		NewGameOnSlot1();
		GameObject Totem = EnterCave();
		PlayerPrefs.SetInt("TempPlayerLevel", 3);
		PlayerPrefs.SetInt("WorldEnemy7", 0);
		// The running prefs hold 10 of 60 health, 130 coins and three items; the player has 55 coins,
		// the three items and item 1 picked up since.
		PlayerPrefs.SetInt("TempCurrHealth", 10);
		PlayerPrefs.SetInt("TempMaxHealth", 60);
		PlayerPrefs.SetInt("TempPlayerMoney", 130);
		PlayerPrefs.SetInt("TempInventorySlots", 3);
		GameObject Player = GameObject.FindWithTag("Player");
		Player.GetComponent<PlayerHeatlhScript>().MaxHealth = 60;
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = 10;
		Player.GetComponent<PlayerInventory>().Inventory.AddRange(new[] { 62, 41, 42, 1 }.Select(Id => new ItemAspects { ItemID = Id }));
		// Touched by the player walking in.
		Player.transform.position = Totem.transform.position;
		Assert.True(RunUntil(() => File.Exists(SaveFile), 15f));

		// On to another scene, level 4 and enemy 7 back; there the player dies, and the game over's
		// Continue (its WaitToCheck, called here) asks for the checkpoint.
		StandIn.RegisterScene("Forest Cave 3", () => MainCamera());
		SceneManager.LoadScene("Forest Cave 3");
		PlayerPrefs.SetInt("TempPlayerLevel", 4);
		PlayerPrefs.SetInt("WorldEnemy7", 1);
		StandIn.Step(1f / 60f);
		GamePlayerPrefList.Database.CheckpointLoadFunction();
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == Cave, 15f));
		Assert.Equal("Totem A", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(Cave, PlayerPrefs.GetString("CheckPointScene"));
		Assert.Equal(3, PlayerPrefs.GetInt("TempPlayerLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy7"));
		Assert.Equal(8, PlayerPrefs.GetInt("CheckPlayerLevel"));
		Assert.Equal(55, PlayerPrefs.GetInt("CheckPlayerMoney"));
		// The player as the checkpoint found them, at full health.
		Assert.Equal(55, PlayerPrefs.GetInt("TempPlayerMoney"));
		Assert.Equal(4, PlayerPrefs.GetInt("TempInventorySlots"));
		Assert.Equal(1, PlayerPrefs.GetInt("TempInventorySlot3"));
		Assert.Equal(60, PlayerPrefs.GetInt("TempCurrHealth"));
		// Slot 1 now goes on from the checkpoint (its ActiveCheckpoint), the others are as they were.
		GamePlayerPrefList Database = GamePlayerPrefList.Database;
		Assert.Equal(1, Database.File1Lists.GeneralList[69].PrefValue);
		BlankSlots(Database.File2Lists, Database.File3Lists);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void DeletingASlotBlanksItAloneAndTheSavedFileKeepsItBlank()
	{
		Menu();
		GamePlayerPrefList Database = DataManager();
		Database.File1Lists.StringsList[0].Text = "TOM";
		Database.File2Lists.StringsList[0].Text = "ANA";
		Database.File2Lists.GeneralList[15].PrefValue = 7;
		PlayerPrefs.SetString("FileName1", "TOM");
		PlayerPrefs.SetString("FileName2", "ANA");
		PlayerPrefs.SetString("File2SaveScene", Hall);
		PlayerPrefs.SetInt("TempPlayerLevelFile1", 4);
		PlayerPrefs.SetInt("TempPlayerLevelFile2", 7);
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		StandIn.Step(1f / 60f);

		Database.FileDeleteFunction();
		Assert.Equal("", PlayerPrefs.GetString("FileName2"));
		Assert.Equal("", PlayerPrefs.GetString("File2SaveScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("TempPlayerLevelFile2"));
		Assert.Equal("TOM", PlayerPrefs.GetString("FileName1"));
		Assert.Equal(4, PlayerPrefs.GetInt("TempPlayerLevelFile1"));

		Database.GameFileSavingM();
		StandIn.Reset();
		Database = DataManager();
		Assert.Equal("TOM", Database.File1Lists.StringsList[0].Text);
		Assert.Equal("", Database.File2Lists.StringsList[0].Text);
		Assert.Equal(1, Database.File2Lists.GeneralList[15].PrefValue);
		Assert.Empty(StandIn.Errors);
	}

	// Each slot as a new game finds it: no name, no saved scene, level 1.
	static void BlankSlots(params SaveFileBuilderClass[] Slots)
	{
		foreach (SaveFileBuilderClass Slot in Slots)
		{
			Assert.Equal("", Slot.StringsList[0].Text);
			Assert.Equal("", Slot.StringsList[1].Text);
			Assert.Equal(1, Slot.GeneralList[15].PrefValue);
		}
	}

	// An empty main menu scene, for the rules that hold there.
	static void Menu()
	{
		StandIn.RegisterScene("Main Menu", () => { });
		SceneManager.LoadScene("Main Menu");
		StandIn.Step(1f / 60f);
	}

	// From the start: New Game, slot 1, use it, "TOM", to the prologue; the hall is in the build.
	Station NewGameOnSlot1()
	{
		Scenes.Register(Data);
		Station Hall1 = RegisterHall();
		Scenes.LoadFirst();
		ReachMainMenu();
		Press(Key.Enter);
		Press(Key.Enter);
		Press(Key.Enter);
		Press(Key.T);
		Press(Key.O);
		Press(Key.M);
		Press(Key.Enter);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == Scenes.Prologue, 15f));
		return Hall1;
	}

	static MainMenuScript ReachMainMenu()
	{
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == Scenes.MainMenu, 20f));
		MainMenuScript Menu = GameObject.Find("Menu Manager").GetComponent<MainMenuScript>();
		Assert.True(RunUntil(() => Menu.CurrStarter == MainMenuScript.StarterStaters.AwaitingInput, 10f));
		Press(Key.Enter);
		Assert.True(RunUntil(() => Menu.CurrentMenuState == MainMenuScript.MenuStates.AtMain, 5f));
		return Menu;
	}

	// Scene objects --------------------------------------------------------------------------------

	class Station
	{
		public GameObject Objt;
		public GameObject Icon;
		public Collider Player;
	}

	// The data manager and the listener (kept from the menu), then the hall.
	Station EnterHall()
	{
		Listener();
		DataManager();
		return WalkIn(RegisterHall());
	}

	// The hall loaded, the player standing in the station's trigger.
	static Station WalkIn(Station Built)
	{
		SceneManager.LoadScene(Hall);
		StandIn.Step(1f / 60f);
		StandIn.Step(1f / 60f);
		StandIn.Step(1f / 60f);
		return Built;
	}

	// The hall with its floor, a save station and the player standing in its trigger, and a door out to
	// the yard; the station holds what its last load built.
	static Station RegisterHall()
	{
		Station Built = new Station();
		StandIn.RegisterScene(Hall, () =>
		{
			MainCamera();

			GameObject Floor = new GameObject("Floor");
			Floor.tag = "Floor";
			Floor.transform.position = new Vector3(0f, -0.5f, 0f);
			Floor.transform.localScale = new Vector3(20f, 1f, 1f);
			Floor.AddComponent<BoxCollider>();

			Built.Player = MainCharacter().GetComponent<Collider>();

			Built.Objt = new GameObject("Save Station");
			Built.Objt.SetActive(false);
			Built.Objt.transform.position = new Vector3(0f, 0.5f, 0f);
			Built.Objt.AddComponent<BoxCollider>().isTrigger = true;
			Built.Objt.AddComponent<AudioSource>();
			Built.Objt.AddComponent<tk2dSprite>();
			tk2dSpriteAnimator Animator = Built.Objt.AddComponent<tk2dSpriteAnimator>();
			Animator.Library = new tk2dSpriteAnimation { clips = new[] { Clip("Save Station Idle", 1), Clip("Save Station Save", 12) } };
			SaveStationScript Saver = Built.Objt.AddComponent<SaveStationScript>();
			Built.Icon = new GameObject("Action Icon");
			Saver.ActionIcon = Built.Icon;
			Saver.LettersPrefab = StandIn.NewPrefab("Letters").transform;
			Saver.Tiling = new AudioClip("Save Chime", 1f);
			Saver.BatuqueoCaja = new AudioClip("Save Box", 0.5f);
			Built.Objt.SetActive(true);

			EnterableDoorScript Door = Root("Yard Door").AddComponent<EnterableDoorScript>();
			Door.transform.position = new Vector3(6f, 0.5f, 0f);
			Door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			Door.LoadScene = "Castle Yard";
			Door.Filter = new Texture2D(4, 4);
			Wake(Door.gameObject);
		});
		return Built;
	}

	// The cave with its floor, a checkpoint totem on it beside the player (level 8, 55 coins) and the
	// helper's manager.
	static GameObject EnterCave()
	{
		GameObject Totem = null;
		StandIn.RegisterScene(Cave, () =>
		{
			MainCamera();
			GameObject Floor = new GameObject("Floor");
			Floor.tag = "Floor";
			Floor.transform.position = new Vector3(0f, -0.5f, 0f);
			Floor.transform.localScale = new Vector3(20f, 1f, 1f);
			Floor.AddComponent<BoxCollider>();

			GameObject Player = MainCharacter();
			Player.GetComponent<PlayerExperienceTracker>().PlayerLevel = 8;
			Player.GetComponent<PlayerPurseScript>().PlayerMoney = 55;

			Totem = new GameObject("Checkpoint Totem");
			Totem.SetActive(false);
			Totem.transform.position = new Vector3(4f, 0.5f, 0f);
			Totem.AddComponent<BoxCollider>().isTrigger = true;
			Totem.AddComponent<AudioSource>();
			CheckpointScript Checkpoint = Totem.AddComponent<CheckpointScript>();
			Checkpoint.TypeOf = CheckpointScript.CheckpointsTypes.MultiUse;
			Checkpoint.SpawnPointString = "Totem A";
			GameObject Anim = new GameObject("Totem Sprite");
			Anim.transform.SetParent(Totem.transform);
			Anim.AddComponent<tk2dSprite>();
			Checkpoint.Amminator = Anim.AddComponent<tk2dSpriteAnimator>();
			Checkpoint.Amminator.Library = new tk2dSpriteAnimation { clips = new[] { Clip("Totem Off", 1), Clip("Totem On", 1) } };
			Checkpoint.OffAnim = "Totem Off";
			Checkpoint.OnAnim = "Totem On";
			Checkpoint.ActivateSound = new AudioClip("Totem Activate", 1f);
			Checkpoint.WoomSound = new AudioClip("Totem Hum", 2f);
			Totem.SetActive(true);
		});
		SceneManager.LoadScene(Cave);
		StandIn.Step(1f / 60f);
		StandIn.Step(1f / 60f);
		return Totem;
	}

	// The player standing on the floor, with what a checkpoint and a door read of him, and the helper's
	// manager.
	static GameObject MainCharacter()
	{
		GameObject Player = Root("Main Character(Clone)", "Player");
		Player.transform.position = new Vector3(0f, 0.5f, 0f);
		Player.AddComponent<BoxCollider>();
		Player.AddComponent<Rigidbody>();
		Player.AddComponent<tk2dSpriteAnimator>();
		Explore_Movement Explorer = Player.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		Explorer.GroundBelow = true;
		Explorer.PlayerShield = Root("Player Shield");
		Explorer.Shielder = Explorer.PlayerShield.AddComponent<PlayerShieldScr>();
		Explorer.LightObject = new GameObject("Hit Light");
		Explorer.SparksEffect = new GameObject("Sparks");
		Player.AddComponent<PlayerExperienceTracker>().enabled = false;
		Player.AddComponent<PlayerHeatlhScript>().enabled = false;
		Player.AddComponent<PotionHandlerScript>().enabled = false;
		Player.AddComponent<PlayerPurseScript>().enabled = false;
		Bag(Player);

		GameObject Handy = Root("Mr Handy Manager");
		MrHandyManagerScript Manager = Handy.AddComponent<MrHandyManagerScript>();
		Manager.enabled = false;
		Manager.MrHandy = Root("Mr Handy");
		Manager.HandyManScript = Manager.MrHandy.AddComponent<MrHandyCharacterScript>();
		Wake(Player, Handy);
		return Player;
	}

	static void MainCamera()
	{
		GameObject Cam = new GameObject("Main Camera");
		Cam.tag = "MainCamera";
		Cam.AddComponent<Camera>();
		Cam.AddComponent<Character_Follow>().enabled = false;
	}

	// The bag, read and not run.
	static void Bag(GameObject Player)
	{
		PlayerInventory Inventory = Player.AddComponent<PlayerInventory>();
		Inventory.BounceVals.AddRange(Enumerable.Range(0, 14).Select(i => new FloatsBuilder("Bounce " + i, 0f)));
		Inventory.enabled = false;
	}

	// The save database, with the fabs its helper spawns: the save the station asks for is the saver fab,
	// a commiter set to save, which copies the running prefs to the slot, puts it in the lists and lets
	// scenes load again, then the file saver, which copies every slot's prefs into the save file.
	static GamePlayerPrefList DataManager()
	{
		GameObject Manager = new GameObject("Game Data Manager");
		Manager.SetActive(false);
		GamePlayerPrefList Database = Manager.AddComponent<GamePlayerPrefList>();
		SaveObjtsFabsScr Fabs = Manager.AddComponent<SaveObjtsFabsScr>();

		RunningListCommiterFabScr Commiter = StandIn.NewPrefab("Saver").AddComponent<RunningListCommiterFabScr>();
		Commiter.DoBlocksEveryFrames = 2;
		Commiter.PrefAmountPerFrame = 64;
		Commiter.SlowerPrefAmountPerFrame = 32;
		Commiter.FasterPrefAmountPerFrame = 128;
		Commiter.ListSplitterAmount = 4;
		Commiter.Saving = true;
		Fabs.SaverFab = Commiter;

		FileGameSaverFabScr Saver = StandIn.NewPrefab("File Saver").AddComponent<FileGameSaverFabScr>();
		Saver.DoBlocksEveryFrames = 2;
		Saver.PrefAmountPerFrame = 64;
		Saver.SlowerPrefAmountPerFrame = 32;
		Saver.FasterPrefAmountPerFrame = 128;
		Saver.ListSplitterAmount = 4;
		Fabs.FileSaverFab = Saver;

		SavingGameVisualFabScr Visual = StandIn.NewPrefab("Saving Visual").AddComponent<SavingGameVisualFabScr>();
		Visual.Textures.Add(new IconAndRectBuild { Name = "Saving Icon", Texturer = new Texture2D(64, 64), Recter = new Rect(960f, 700f, 64f, 64f) });
		Visual.CheckEveryFrames = 5;
		Visual.PerFrameTime = 0.15f;
		Visual.FadeSpeed = 2f;
		Fabs.VisualSavingFab = Visual;

		Fabs.LaggedLoaderFab = StandIn.NewPrefab("Lagged Scene Loader").transform;
		Fabs.RunningCommiterFab = StandIn.NewPrefab("Running List Commiter").transform;
		Fabs.JournalFab = StandIn.NewPrefab("Journal").transform;
		Manager.SetActive(true);
		return Database;
	}

	// The splash's file loader, which hands the save file's values to PlayerPrefs.
	static FileGameLoaderFabScr FileLoader()
	{
		GameObject Objt = new GameObject("File Loader");
		Objt.SetActive(false);
		FileGameLoaderFabScr Loader = Objt.AddComponent<FileGameLoaderFabScr>();
		Loader.FinalScene = "Controls Splash";
		Loader.NextScene = "Main Menu";
		Loader.DoBlocksEveryFrames = 1;
		Loader.PrefAmountPerFrame = 256;
		Loader.SlowerPrefAmountPerFrame = 256;
		Loader.FasterPrefAmountPerFrame = 256;
		Objt.SetActive(true);
		return Loader;
	}

	// The interact action on E, as the default bindings have it.
	static void Listener()
	{
		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr
		{
			BindingName = "joystick button 2", KeyboardDefault = "E", ControllerDefault = "ButtonWest",
			ExploreInput = "Interact", CombatInput = "Interact", KeyboardOverride = "E", ControllerOverride = "ButtonWest",
			OverBindIndex = 11, SpecificBindIndex = 0
		});
		GameObject Objt = new GameObject("New Input Listener");
		Objt.SetActive(false);
		Objt.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;
		Objt.SetActive(true);
	}

	static tk2dSpriteAnimationClip Clip(string Name, int Frames)
	{
		tk2dSpriteAnimationClip Anim = new tk2dSpriteAnimationClip { name = Name, fps = 12f, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
		Anim.frames = new tk2dSpriteAnimationFrame[Frames];
		for (int i = 0; i < Frames; i++)
		{
			Anim.frames[i] = new tk2dSpriteAnimationFrame();
		}
		return Anim;
	}

	// The save the station asks of the data manager, made with the volcano's countdown at 95.5
	// seconds: the slot keeps that time left, and beside it whether the countdown had run out, also
	// once the saving commiter has ended.
	[Fact]
	public void AStationSaveKeepsTheCountdownsTimeLeftInTheSlot()
	{
		GamePlayerPrefList Database = DataManager();
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetFloat("CameraCountdownVal", 95.5f);
		PlayerPrefs.SetInt("CameraCountdownDone", 1);

		Database.GameSaveFunction();
		Assert.Equal(95.5f, PlayerPrefs.GetFloat("File1CameraCountdownVal"));
		Assert.Equal(1, PlayerPrefs.GetInt("File1CameraCountdownDone"));
		// The saving commiter the save spawned writes the slot's countdown once more as it ends.
		Run(5f);
		Assert.Equal(95.5f, PlayerPrefs.GetFloat("File1CameraCountdownVal"));
		Assert.Equal(1, PlayerPrefs.GetInt("File1CameraCountdownDone"));
		Assert.Empty(StandIn.Errors);
	}
}
