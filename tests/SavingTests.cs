// Saving and loading: the save station's save written to the save file by the saver fab and read back
// by the file loader on a fresh start; the data manager's own file (slots, fall-backs, deleting a slot).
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
		PlayerPrefs.SetInt("TempPlayerLevelFile1", 4);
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
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(FileGameSaverFabScr)));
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
		BlankSlots(Database);

		StandIn.Reset();
		File.WriteAllBytes(DatabaseFile, new byte[100]);
		Database = DataManager();
		BlankSlots(Database);
		Assert.True(new FileInfo(DatabaseFile).Length > 124);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ANewGameNamesOnlyItsOwnSlot()
	{
		Scenes.Register(Data);
		Scenes.LoadFirst();
		ReachMainMenu();
		// New Game, slot 1, use it, "TOM".
		Press(Key.Enter);
		Press(Key.Enter);
		Press(Key.Enter);
		Press(Key.T);
		Press(Key.O);
		Press(Key.M);
		Press(Key.Enter);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == Scenes.Prologue, 15f));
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

	// Every slot as a new game finds it: no name, no saved scene, level 1.
	static void BlankSlots(GamePlayerPrefList Database)
	{
		foreach (SaveFileBuilderClass Slot in new[] { Database.File1Lists, Database.File2Lists, Database.File3Lists })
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

	// The data manager and the listener (kept from the menu), then the hall with its floor, a save
	// station and the player standing in its trigger.
	Station EnterHall()
	{
		Listener();
		DataManager();
		Station Built = new Station();
		StandIn.RegisterScene(Hall, () =>
		{
			GameObject Cam = new GameObject("Main Camera");
			Cam.tag = "MainCamera";
			Cam.AddComponent<Camera>();
			Cam.AddComponent<Character_Follow>().enabled = false;

			GameObject Floor = new GameObject("Floor");
			Floor.tag = "Floor";
			Floor.transform.position = new Vector3(0f, -0.5f, 0f);
			Floor.transform.localScale = new Vector3(20f, 1f, 1f);
			Floor.AddComponent<BoxCollider>();

			GameObject Player = new GameObject("Main Character(Clone)");
			Player.SetActive(false);
			Player.tag = "Player";
			Player.transform.position = new Vector3(0f, 0.5f, 0f);
			Built.Player = Player.AddComponent<BoxCollider>();
			Player.AddComponent<Rigidbody>();
			Explore_Movement Explorer = Player.AddComponent<Explore_Movement>();
			Explorer.enabled = false;
			Explorer.GroundBelow = true;
			Player.AddComponent<PlayerHeatlhScript>().enabled = false;
			Player.AddComponent<PlayerPurseScript>().enabled = false;
			Player.SetActive(true);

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
		});
		SceneManager.LoadScene(Hall);
		StandIn.Step(1f / 60f);
		StandIn.Step(1f / 60f);
		StandIn.Step(1f / 60f);
		return Built;
	}

	// The save database, with the fabs its helper spawns: the save the station asks for is the saver fab,
	// which copies every slot's prefs into the save file and lets scenes load again.
	static GamePlayerPrefList DataManager()
	{
		GameObject Manager = new GameObject("Game Data Manager");
		Manager.SetActive(false);
		GamePlayerPrefList Database = Manager.AddComponent<GamePlayerPrefList>();
		SaveObjtsFabsScr Fabs = Manager.AddComponent<SaveObjtsFabsScr>();

		FileGameSaverFabScr Saver = StandIn.NewPrefab("File Saver").AddComponent<FileGameSaverFabScr>();
		Saver.DoBlocksEveryFrames = 2;
		Saver.PrefAmountPerFrame = 64;
		Saver.SlowerPrefAmountPerFrame = 32;
		Saver.FasterPrefAmountPerFrame = 128;
		Saver.ListSplitterAmount = 4;
		Fabs.SaverFab = Saver;

		SavingGameVisualFabScr Visual = StandIn.NewPrefab("Saving Visual").AddComponent<SavingGameVisualFabScr>();
		Visual.Textures.Add(new IconAndRectBuild { Name = "Saving Icon", Texturer = new Texture2D(64, 64), Recter = new Rect(960f, 700f, 64f, 64f) });
		Visual.CheckEveryFrames = 5;
		Visual.PerFrameTime = 0.15f;
		Visual.FadeSpeed = 2f;
		Fabs.VisualSavingFab = Visual;

		Fabs.LaggedLoaderFab = StandIn.NewPrefab("Lagged Scene Loader").transform;
		Fabs.RunningCommiterFab = StandIn.NewPrefab("Running List Commiter").transform;
		Fabs.JournalFab = StandIn.NewPrefab("Journal").transform;
		Fabs.FileSaverFab = StandIn.NewPrefab("Other File Saver").transform;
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
}
