// The scripts' shared helper (PlayerTrackingFunctions) through the scripts that call it: a secret
// achievement unlocked once, a door that loads its scene through the lagged loader, a sound trigger
// on the secondary source at the saved volume; then the rules those rest on.
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTrackingTests : StandInTest
{
	[Fact]
	public void AnAchievementTriggerUnlocksItsTrophyOnceWhileThePlayerStays()
	{
		NumberersSpawnerScr Numbers = Database().GetComponent<NumberersSpawnerScr>();
		GameObject Popup = StandIn.NewPrefab("GameJolt Trophy Fab");
		GameJoltTrophyUnlockFabScr Trophy = Popup.AddComponent<GameJoltTrophyUnlockFabScr>();
		Trophy.TrophyNames = new[] { "Zero", "One", "Two", "Hidden Jump" };
		Trophy.TrophyIcons = new[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		Trophy.UnlockSound = new AudioClip("Trophy Unlocked", 1f);
		Trophy.HoldTime = 2f;
		Trophy.TransistSpeed = 0.2f;
		Numbers.GameJoltTrophyFab = Trophy;
		Collider Player = PlayerBody("Main Character(Clone)");
		// The player stands in the first trigger; the second is further on.
		AchievementTriggerScr First = Root("Hidden Jump Trigger").AddComponent<AchievementTriggerScr>();
		First.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		First.AchievementNumber = 3;
		First.Prefs.Add(new PrefsBuilderScript("AchievementTrigger3", 1));
		AchievementTriggerScr Again = Root("Second Hidden Jump Trigger").AddComponent<AchievementTriggerScr>();
		Again.transform.position = new Vector3(4f, 0f, 0f);
		Again.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Again.AchievementNumber = 3;
		Again.Prefs.Add(new PrefsBuilderScript("AchievementTrigger4", 1));
		Wake(Numbers.gameObject, Player.gameObject, First.gameObject, Again.gameObject);

		Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementTrigger3"));
		Assert.False(First.gameObject.activeSelf);
		Assert.True(GameObject.Find("GameJolt Trophy Fab(Clone)"));
		Assert.Contains(StandIn.Gui.Drawn, Draw => Draw.Text == "Hidden Jump");
		Assert.Contains(StandIn.SoundsStarted, Sound => Sound.Clip == "Trophy Unlocked");

		// The trophy is kept: another trigger for it neither fires nor turns off.
		int Sounds = StandIn.SoundsStarted.Count;
		Player.transform.position = new Vector3(4f, 0.5f, 0f);
		Run(0.1f);
		Assert.True(Again.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AchievementTrigger4"));
		Assert.Equal(Sounds, StandIn.SoundsStarted.Count);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ADoorLoadsItsSceneThroughTheLaggedLoader()
	{
		StandIn.RegisterScene("Kitchen", () => new GameObject("Kitchen Floor"));
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		GameObject Listener = InputListener();
		GameObject Saver = SaveFabs();
		// Not named as the spawned main character, whom the door's temp-pref saver would read whole, so
		// the door is handed the player it would otherwise find by that name.
		Collider Player = PlayerBody("Hero");
		EnterableDoorScript Door = Root("Kitchen Door").AddComponent<EnterableDoorScript>();
		Door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Door.PlayerS = Player.gameObject;
		Door.Inputter = Player.GetComponent<Explore_Movement>();
		Door.LoadScene = "Kitchen";
		Door.Filter = new Texture2D();
		Wake(Listener, Saver, Player.gameObject, Door.gameObject);

		Run(0.1f);
		StandIn.Keys.Press(Key.E);
		StandIn.Step(1f / 60f);
		Assert.Equal(EnterableDoorScript.DoorStates.Transitioning, Door.CurrDoorState);
		Run(0.5f);
		Assert.True(GameObject.Find("Lagged Loader Fab(Clone)"));
		Assert.Equal("Kitchen", PlayerPrefs.GetString("LaggedToLoadScene"));
		Run(2f);
		Assert.Equal("Kitchen", SceneManager.GetActiveScene().name);
		Assert.Equal("Kitchen", Application.loadedLevelName);
		Assert.True(GameObject.Find("Kitchen Floor"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ASoundTriggerPlaysOnTheSecondaryAtTheSavedSfxVolume()
	{
		PlayerPrefs.SetFloat("SFXVolume", 7f);
		GameObject Data = Database();
		Collider Player = PlayerBody("Main Character(Clone)");
		SoundTriggerScr Trigger = Root("Creaky Floor").AddComponent<SoundTriggerScr>();
		Trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Trigger.Sound = new AudioClip("Floor Creak", 0.5f);
		Wake(Data, Player.gameObject, Trigger.gameObject);

		Run(0.1f);
		StandIn.StartedSound Creak = Assert.Single(StandIn.SoundsStarted);
		Assert.Equal("Floor Creak", Creak.Clip);
		Assert.Same(Data.GetComponent<AudioSource>(), Creak.Source);
		Assert.Equal(0.7f, Creak.Volume, 3);
		Assert.False(Trigger.GetComponent<Collider>().enabled);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void OneLaggedLoadRunsAtATimeAndNoneWithoutTheSaveFabs()
	{
		PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
		StandIn.RegisterScene("Kitchen", () => new GameObject("Kitchen Floor"));
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		Assert.False(Tracker.CheckIfCanLoadM("Kitchen"));

		// Here the save fabs outlive the load, so that a next load can start once this one is done.
		GameObject Saver = SaveFabs();
		UnityEngine.Object.DontDestroyOnLoad(Saver);
		Wake(Saver);
		Assert.True(Tracker.CheckIfCanLoadM("Kitchen", LaggedSceneLoaderScr.FiltertModes.White));
		StandIn.Step(1f / 60f);
		Assert.Equal(LaggedSceneLoaderScr.FiltertModes.White, GameObject.Find("Lagged Loader Fab(Clone)").GetComponent<LaggedSceneLoaderScr>().FiltertMode);
		Assert.False(Tracker.CheckIfCanLoadM("Attic"));
		Assert.Equal("Kitchen", PlayerPrefs.GetString("LaggedToLoadScene"));
		Run(2f);
		Assert.Equal("Kitchen", SceneManager.GetActiveScene().name);
		Assert.True(Tracker.CheckIfCanLoadM("Attic"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ThePlayerIsTheMainCharacterCloneNotAnyObjectTaggedPlayer()
	{
		PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
		Assert.Null(Tracker.PlayerFindingMethod3());
		Assert.False(Tracker.CheckForPlayerInScene());

		GameObject MenuHero = PlayerBody("Menu Hero").gameObject;
		Wake(MenuHero);
		Assert.Null(Tracker.PlayerFindingMethod3());
		GameObject Clone = PlayerBody("Main Character(Clone)").gameObject;
		Wake(Clone);
		Assert.Same(Clone, Tracker.PlayerFindingMethod3());
		Assert.Same(Clone.GetComponent<Explore_Movement>(), Tracker.ExploreFiller(null));

		// A player already held is kept; an empty one is filled.
		Assert.Same(MenuHero, Tracker.PlayerFindingMethod(MenuHero));
		GameObject Held = null;
		Tracker.PlayerFindingMethod2(ref Held);
		Assert.Same(Clone, Held);
	}

	[Fact]
	public void SavedVolumesGiveATenthPerStepAndTheMusicBoxKeepsItsOwn()
	{
		PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
		PlayerPrefs.SetFloat("SFXVolume", 7f);
		PlayerPrefs.SetFloat("MusicVolume", 4f);
		GameObject Data = Database();
		GameObject Box = Root("Music Box", "MusicBox");
		AudioSource Song = Box.AddComponent<AudioSource>();
		Song.volume = 0.3f;
		MusicBoxScript Music = Box.AddComponent<MusicBoxScript>();
		Music.enabled = false;
		Music.TargetVolum = Music.MuscVol = 0.3f;
		Wake(Data, Box);

		// A fade halfway takes the sounds and the music to half; the checker puts the saved volumes
		// back, the sounds' at once and the music's as the box's target.
		Tracker.FinalLerpVolToZeroM(0.5f);
		Assert.Equal(0.35f, Data.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.15f, Song.volume, 3);
		Tracker.PlayerVolumesCheckerM();
		Assert.Equal(0.7f, Data.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.4f, Music.TargetVolum, 3);
		Assert.Equal(0.15f, Song.volume, 3);
	}

	// Scene objects --------------------------------------------------------------------------------

	// The Item Database: the floating numbers' spawner and the secondary sound source.
	static GameObject Database()
	{
		GameObject Data = Root("Item Database", "Item Database");
		Data.AddComponent<AudioSource>();
		Data.AddComponent<NumberersSpawnerScr>();
		return Data;
	}

	// An exploring player standing on the floor at the origin; its movement script is held switched off,
	// as only its state is read. It wakes looking for the "Main Camera" and its follower (held off too,
	// as only the player is tested).
	static Collider PlayerBody(string Name)
	{
		if (GameObject.Find("Main Camera") == null)
		{
			GameObject Cam = new GameObject("Main Camera");
			Cam.tag = "MainCamera";
			Cam.AddComponent<Camera>();
			Cam.AddComponent<Character_Follow>().enabled = false;
		}
		if (GameObject.Find("Floor") == null)
		{
			GameObject Floor = new GameObject("Floor");
			Floor.tag = "Floor";
			Floor.transform.position = new Vector3(0f, -0.5f, 0f);
			Floor.transform.localScale = new Vector3(20f, 1f, 1f);
			Floor.AddComponent<BoxCollider>();
		}
		GameObject Objt = Root(Name, "Player");
		Objt.transform.position = new Vector3(0f, 0.5f, 0f);
		Collider Body = Objt.AddComponent<BoxCollider>();
		Objt.AddComponent<Rigidbody>();
		Objt.AddComponent<tk2dSpriteAnimator>();
		Explore_Movement Explorer = Objt.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		Explorer.GroundBelow = true;
		return Body;
	}

	// The listener with the interact button (joystick button 2) on E.
	static GameObject InputListener()
	{
		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr
		{
			BindingName = "joystick button 2", KeyboardDefault = "E", ControllerDefault = "ButtonWest", OverBindIndex = 11
		});
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;
		return Listener;
	}

	// The save fabs, with the lagged loader that fades in, waits for CanLoadScenes and loads.
	static GameObject SaveFabs()
	{
		LaggedSceneLoaderScr Loader = StandIn.NewPrefab("Lagged Loader Fab").AddComponent<LaggedSceneLoaderScr>();
		Loader.Textures.Add(new IconAndRectBuild { Texturer = new Texture2D(), Recter = new Rect(512, 384, 64, 64) });
		Loader.CheckEveryFrames = 2;
		Loader.PerFrameTime = 0.1f;
		Loader.FadeSpeed = 4f;
		Loader.OppacityFrac = 1f;
		Loader.Filter = new Texture2D();
		Loader.LoadingText = "Loading";
		GameObject Saver = Root("Save Fabs");
		SaveObjtsFabsScr Fabs = Saver.AddComponent<SaveObjtsFabsScr>();
		Fabs.LaggedLoaderFab = Loader;
		Fabs.SaverFab = StandIn.NewPrefab("Saver Fab").transform;
		Fabs.VisualSavingFab = StandIn.NewPrefab("Visual Saving Fab").transform;
		Fabs.JournalFab = StandIn.NewPrefab("Journal Fab").transform;
		Fabs.FileSaverFab = StandIn.NewPrefab("File Saver Fab").transform;
		Fabs.RunningCommiterFab = StandIn.NewPrefab("Running Commiter Fab").transform;
		return Saver;
	}
}
