/*
 * The scenes the game starts with, built in code as the scene files would hold them: the splash, the
 * controls splash, the main menu and the prologue, each object with the real scripts and the values the
 * scene gives them. Art and sounds are blank placeholders named after what they stand for; timings are
 * chosen to keep the splashes to a few seconds. A scene with no builder here loads empty but for its
 * main camera, which every scene of the game has.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public const string Splash = "Splash";
	public const string ControlsSplash = "Controls Splash";
	public const string MainMenu = "Main Menu";
	public const string Prologue = "Prologue Scene";

	// Where the slides lead; no builder, so it loads empty but for its camera.
	public const string AfterPrologue = "Castle Intro Hallway";

	/// <summary>
	/// A fresh engine that keeps PlayerPrefs and the save file in dataFolder, with the scenes and the
	/// prefabs the scripts load by path; LoadFirst then starts the game.
	/// </summary>
	public static void Register(string dataFolder)
	{
		Directory.CreateDirectory(dataFolder);
		StandIn.PlayerPrefsPath = Path.Combine(dataFolder, "PlayerPrefs.txt");
		// GamePlayerPrefList saves to persistentDataPath + "UnderHeroSaveFile.dat", with nothing between.
		StandIn.PersistentDataPath = Path.GetFullPath(dataFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		StandIn.Reset();
		StandIn.RegisterScene(Splash, BuildSplash);
		StandIn.RegisterScene(ControlsSplash, BuildControlsSplash);
		StandIn.RegisterScene(MainMenu, BuildMainMenu);
		StandIn.RegisterScene(Prologue, BuildPrologue);
		StandIn.RegisterEmptyScene(() => Wake(CameraObjt()));
		StandIn.RegisterResource("Prefabs/Misc Prefabs/Screen Overlayer Fab", ScreenOverlayerFab());
	}

	// The first scene of the build, loaded on the next frame.
	public static void LoadFirst()
	{
		SceneManager.LoadScene(Splash);
	}

	// Scenes -------------------------------------------------------------------------------------

	static void BuildSplash()
	{
		GameObject Cam = CameraObjt();

		GameObject Front = Root("Front Castle");
		Front.AddComponent<tk2dSprite>();
		tk2dSpriteAnimator Logo = Front.AddComponent<tk2dSpriteAnimator>();
		Logo.Library = Library(Clip("Castle Logo", 48, 24f, tk2dSpriteAnimationClip.WrapMode.Once));
		GameObject Back = Root("Back Castle");
		Back.AddComponent<tk2dSprite>();
		GameObject BackSprite = Root("Back Sprite");
		BackSprite.AddComponent<tk2dSprite>();

		GameObject Manager = Root("Splash Manager");
		Source(Manager, Sound("Splash Hum", 30f), true);
		SplashManager Splasher = Manager.AddComponent<SplashManager>();
		Splasher.NextScene = ControlsSplash;
		Splasher.SoundDelay = 0.2f;
		Splasher.WaitTimes = new float[] { 1f, 2f, 2f };
		Splasher.FadeSpeed = 0.02f;
		Splasher.Filter = Texture("Black Filter");
		Splasher.BackSprite = BackSprite;
		Splasher.FrontCastle = Front;
		Splasher.BackCastle = Back;
		Splasher.TargetVol = 1f;
		Splasher.VolSpeed = 0.1f;
		Splasher.GlitchSound = Sound("Logo Glitch", 1f);
		Splasher.SingleSource = Source(Child(Manager, "Glitch Source"), Splasher.GlitchSound, false);
		Splasher.AmbianceSource = Source(Child(Manager, "Ambiance Source"), Sound("Splash Ambiance", 30f), true);
		Splasher.PreLogoTime = 0.5f;
		Splasher.Mode = SplashManager.Modes.CastleAtFront;
		Splasher.CurrState = SplashManager.Staters.IniFadingIn;

		Wake(Cam, Front, Back, BackSprite, Manager);
	}

	static void BuildControlsSplash()
	{
		GameObject Cam = CameraObjt();

		GameObject Keys = Root("Keyboard Controls");
		GameObject Pad = Root("Pad Controls");
		GameObject Canvas = Root("Canvas");
		Canvas.AddComponent<Canvas>();
		Image Warning = Child(Canvas, "Seizure Warning").AddComponent<Image>();

		GameObject Manager = Root("Controls Splash Manager");
		ControlsSplasher Splasher = Manager.AddComponent<ControlsSplasher>();
		Splasher.Filter = Texture("Black Filter");
		Splasher.FadeSpeed = 0.02f;
		Splasher.SeizureTime = 1.5f;
		Splasher.SeizerText = Warning;
		Splasher.Spritters = new tk2dSprite[] { Keys.AddComponent<tk2dSprite>(), Pad.AddComponent<tk2dSprite>() };
		Splasher.WaitTime = 0.5f;

		Wake(Cam, Keys, Pad, Canvas, Manager);
	}

	static void BuildMainMenu()
	{
		// The input listener, the key bindings and the data manager are kept across loads; the copies
		// a later load of this scene makes remove themselves.
		GameObject Listener = Root("New Input Listener");
		KeyBindingListBuilder Bindings = DefaultBindings();
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;

		GameObject Binder = Root("Key Binding Manager");
		KeyBindingManagerScr BindManager = Binder.AddComponent<KeyBindingManagerScr>();
		BindManager.OverInputScriptable = Bindings;
		GameObject BindCanvas = Child(Binder, "Key Binding Canvas");
		BindCanvas.AddComponent<Canvas>();
		KeyBindingCanvasManagerScr BindScreen = BindCanvas.AddComponent<KeyBindingCanvasManagerScr>();
		BindScreen.DefaultSound = Sound("Defaults Restored", 0.5f);
		BindScreen.ModeRow = BindingRow(BindCanvas, "Mode Row");
		for (int i = 0; i < Bindings.InputsList.Count; i++)
		{
			BindScreen.Rows.Add(BindingRow(BindCanvas, "Binding Row " + (i + 1)));
		}
		BindManager.CanvasObjt = BindCanvas;

		GameObject Data = DataManager();

		GameObject Cam = CameraObjt();
		Character_Follow Follow = Cam.AddComponent<Character_Follow>();
		Follow.OtherDistance = 5f;
		Follow.ZoomSpeed = 0.1f;

		// The menu's music: the source the menu fades, on the music box whose volume the options set.
		GameObject Box = MusicBox("Main Menu Theme");

		GameObject LogoAnchor = Root("Logo Anchor");
		LogoAnchor.transform.position = new Vector3(0f, 1f, 0f);
		GameObject MenuAnchor = Root("Menu Anchor");
		MenuAnchor.transform.position = new Vector3(0f, 3f, 0f);

		GameObject LogoObjt = Root("Main Menu Logo");
		LogoObjt.AddComponent<tk2dSprite>();
		MainMenuLogoScr Logo = LogoObjt.AddComponent<MainMenuLogoScr>();
		Logo.Values = Floats(("reachTime", 0f), ("logoAnimStime", 0f), ("logoAnimTime", 0f), ("logoAnimDuration", 1.5f),
			("bounciness", 3f), ("precision", 0.05f), ("smoothness", 0.1f));
		Logo.LogoPos = new Vector3(0f, 1f, 0f);
		Logo.MenuPos = new Vector3(0f, 3f, 0f);
		Logo.LogoSizer = Vector3.one;
		Logo.MenuSizer = new Vector3(0.6f, 0.6f, 1f);
		Logo.BounceCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 0f), new Keyframe(0.75f, 0.25f), new Keyframe(1f, 0f));

		GameObject Globe = Root("Earth Ball");
		Globe.AddComponent<tk2dSprite>();
		EarthBallMenuScr Earth = Globe.AddComponent<EarthBallMenuScr>();
		Earth.RottSpeed = 20f;

		GameObject PlayerObjt = Root("Menu Character", "Player");
		PlayerObjt.AddComponent<tk2dSprite>();
		tk2dSpriteAnimator PlayerMator = PlayerObjt.AddComponent<tk2dSpriteAnimator>();
		PlayerMator.Library = Library(Clip("Hero Idle", 8, 8f, tk2dSpriteAnimationClip.WrapMode.Loop), Clip("Hero Run", 8, 12f, tk2dSpriteAnimationClip.WrapMode.Loop),
			Clip("Player Idle", 8, 8f, tk2dSpriteAnimationClip.WrapMode.Loop), Clip("Player Run", 8, 12f, tk2dSpriteAnimationClip.WrapMode.Loop),
			Clip("Player Death", 12, 12f, tk2dSpriteAnimationClip.WrapMode.Once));
		MainMenuCharacterScript Character = PlayerObjt.AddComponent<MainMenuCharacterScript>();
		Character.HeroIdle = "Hero Idle";
		Character.HeroRun = "Hero Run";
		Character.PlayerIdle = "Player Idle";
		Character.PlayerRun = "Player Run";
		Character.PlayerDeath = "Player Death";
		AudioSource DeathSource = Source(PlayerObjt, Sound("Player Death", 1.5f), false);

		GameObject StartPress = Root("Press Start");
		StartPress.AddComponent<tk2dSprite>();
		GameObject Gamejolt = Root("Gamejolt Logging");

		GameObject Menu = Root("Menu Manager");
		AudioSource MenuSource = Source(Menu, null, false);
		MenuBlackScreenScript Black = Menu.AddComponent<MenuBlackScreenScript>();
		Black.BlackScreen = Texture("Menu Backdrop");
		Black.GuiDepth = 2;
		MainMenuScript Main = Menu.AddComponent<MainMenuScript>();
		Main.GameVersionString = "Version 1.0";
		Main.Player = PlayerObjt;
		Main.LogoAnchorObjt = LogoAnchor;
		Main.MenuAnchorObjt = MenuAnchor;
		Main.StartPressObjt = StartPress;
		Main.GamejoltLogging = Gamejolt;
		Main.LogoScr = Logo;
		Main.EarthBallScr = Earth;
		Main.NewGameOn = Texture("New Game (on)");
		Main.NewGameOff = Texture("New Game");
		Main.ContinueOn = Texture("Continue (on)");
		Main.ContinueOff = Texture("Continue");
		Main.LoadOn = Texture("Load (on)");
		Main.LoadOff = Texture("Load");
		Main.OptionsOn = Texture("Options (on)");
		Main.OptionsOff = Texture("Options");
		Main.ExitOn = Texture("Exit (on)");
		Main.ExitOff = Texture("Exit");
		Main.Card = Texture("File Card");
		Main.Box = Texture("File Box");
		Main.IconsX = 412;
		Main.IconsY = 300;
		Main.IconsSizeX = 200;
		Main.IconsSizeY = 50;
		Main.LettersStyle = new GUIStyle { fontSize = 24, alignment = TextAnchor.MiddleCenter };
		Main.VersionStyle = new GUIStyle { fontSize = 14 };
		Main.MaskCursor = Texture("Cursor");
		Main.MaskCursor2 = Texture("Cursor (right)");
		Main.EnterButton = Texture("Enter Button");
		Main.BackButton = Texture("Back Button");
		Main.CheckBox = Texture("Check Box (checked)");
		Main.UnCheckBox = Texture("Check Box");
		Main.SfxSources = new AudioSource[] { MenuSource, DeathSource };
		Main.MusicSource = Box.GetComponent<AudioSource>();
		Main.ControlOpsColor = Color.white;
		Main.Filter = Texture("Black Filter");
		Main.WhiteFilter = Texture("White Filter");
		Main.Select = Sound("Menu Select", 0.2f);
		Main.Accept = Sound("Menu Accept", 0.3f);
		Main.Back = Sound("Menu Back", 0.3f);
		Main.StartSound = Sound("Menu Start", 1f);
		Main.VerRect = new Rect(900f, 740f, 120f, 24f);
		Main.BorderColor = Color.black;
		Main.FillerColor = Color.white;
		Main.FadeColorSpeed = 0.05f;
		Main.NewKeys = Texture("New Game Keys Guide");
		Main.LoadKeys = Texture("Load Keys Guide");
		Main.OptionsKeys = Texture("Options Keys Guide");
		Main.OptionsKeysV = Texture("Options Keys Guide (V-Sync)");
		Main.NewButtons = Texture("New Game Buttons Guide");
		Main.LoadButtons = Texture("Load Buttons Guide");
		Main.OptionsButtons = Texture("Options Buttons Guide");
		Main.OptionsButtonsV = Texture("Options Buttons Guide (V-Sync)");
		Main.ButtonsRect = new Rect(312f, 700f, 400f, 50f);
		Main.ButtonsRectV = new Rect(312f, 650f, 400f, 50f);
		Main.Offsets = MenuLayout();

		// Activated in the order their Awakes need one another: the listener and the camera before the menu.
		Wake(Listener, Binder, Data, Cam, Box, LogoAnchor, MenuAnchor, LogoObjt, Globe, PlayerObjt, StartPress, Menu);
	}

	static void BuildPrologue()
	{
		GameObject Cam = CameraObjt();
		GameObject Box = MusicBox("Prologue Theme");

		// The player (named as the spawned main character) stands in the cutscene with its movement switched
		// off; the slides only read its input type.
		GameObject PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.AddComponent<tk2dSprite>();
		PlayerObjt.AddComponent<tk2dSpriteAnimator>();
		Explore_Movement Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		Explorer.enabled = false;

		GameObject Manager = Root("Prologue Manager");
		DemoProgScr Prolog = Manager.AddComponent<DemoProgScr>();
		Prolog.SelectPressSound = Sound("Slide Accept", 0.3f);
		Source(Manager, null, false);
		Prolog.Explorer = Explorer;
		Prolog.Testing = false;
		Prolog.NextScene = AfterPrologue;
		Prolog.SkipScene = "Downstairs Save Scene";
		Prolog.Filter = Texture("Black Filter");
		Prolog.TextStyler = new GUIStyle { fontSize = 28, alignment = TextAnchor.MiddleCenter };
		Prolog.Vals = Floats(("nextTick", 0f), ("lastTick", 0f), ("now", 0f), ("blackFadeStep", 0.02f), ("pause", 0.5f),
			("textX", 512f), ("textY", 384f), ("lineSpacing", 50f), ("bgFadeStep", 0.02f), ("letterDelay", 0.03f),
			("textFadeStep", 0.05f), ("filterInterval", 0.5f));
		// Placeholder slides: the scene's own pictures and lines are not part of the scripts.
		Prolog.Sliders = new List<PrologueSlidersBuilder>
		{
			Slide("Prologue Slide 1", new[] { "(prologue, slide 1)", "(first line of text)" }, new[] { "(second group of text)" }),
			Slide("Prologue Slide 2", new[] { "(prologue, slide 2)" })
		};
		Prolog.Recters = new List<IconAndRectBuild>();
		string[] Prompts = { "Tester Backdrop", "Tester Keys Accept", "Tester Keys Skip", "Tester Buttons Accept", "Tester Buttons Skip", "Press Enter", "Press A" };
		foreach (string Prompt in Prompts)
		{
			Prolog.Recters.Add(new IconAndRectBuild { Name = Prompt, Texturer = Texture(Prompt), Recter = new Rect(900f, 700f, 64f, 32f) });
		}
		Prolog.BgFilters = new List<Texture2D> { Texture("Tester Filter") };

		Wake(Cam, Box, PlayerObjt, Manager);
	}

	// Objects ------------------------------------------------------------------------------------

	static GameObject CameraObjt()
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.transform.position = new Vector3(0f, 0f, -10f);
		Cam.AddComponent<Camera>().orthographic = true;
		return Cam;
	}

	// The save database, and beside it the prefabs the saving and the lagged loads spawn.
	static GameObject DataManager()
	{
		GameObject Data = Root("Game Data Manager");
		Data.AddComponent<GamePlayerPrefList>();
		SaveObjtsFabsScr Fabs = Data.AddComponent<SaveObjtsFabsScr>();

		LaggedSceneLoaderScr Loader = StandIn.NewPrefab("Lagged Scene Loader").AddComponent<LaggedSceneLoaderScr>();
		Loader.Textures = Icons("Loading Icon", 4);
		Loader.CheckEveryFrames = 5;
		Loader.PerFrameTime = 0.15f;
		Loader.Colort = Color.white;
		Loader.FadeSpeed = 2f;
		Loader.BorderOffset = 2f;
		Loader.GuiDepther = -10;
		Loader.Filter = Texture("Black Filter");
		Loader.OppacityFrac = 1f;
		Loader.LoadingText = "Loading";
		Loader.TextRect = new Rect(900f, 740f, 120f, 30f);
		Loader.LettersFormat = new GUIStyle { fontSize = 20 };
		Fabs.LaggedLoaderFab = Loader;

		RunningListCommiterFabScr Commiter = StandIn.NewPrefab("Running List Commiter").AddComponent<RunningListCommiterFabScr>();
		Commiter.DoBlocksEveryFrames = 2;
		Commiter.PrefAmountPerFrame = 64;
		Commiter.SlowerPrefAmountPerFrame = 32;
		Commiter.FasterPrefAmountPerFrame = 128;
		Commiter.FramesLimitHolder = 64;
		Commiter.ListSplitterAmount = 4;
		Fabs.RunningCommiterFab = Commiter;

		SavingGameVisualFabScr Visual = StandIn.NewPrefab("Saving Visual").AddComponent<SavingGameVisualFabScr>();
		Visual.Textures = Icons("Saving Icon", 4);
		Visual.GuiDepth = -10;
		Visual.CheckEveryFrames = 5;
		Visual.PerFrameTime = 0.15f;
		Visual.Colort = Color.white;
		Visual.FadeSpeed = 2f;
		Visual.BorderOffsetX = 2f;
		Visual.BorderOffsetY = 2f;
		Fabs.VisualSavingFab = Visual;

		// A save in play (a station, a checkpoint) spawns the saver, a commiter set to save: it copies the
		// running prefs to the slot, puts the slot in the lists and the database's file, and spawns the
		// file saver, which writes the prefs' save file.
		RunningListCommiterFabScr Saver = StandIn.NewPrefab("Saver").AddComponent<RunningListCommiterFabScr>();
		Saver.DoBlocksEveryFrames = 2;
		Saver.PrefAmountPerFrame = 64;
		Saver.SlowerPrefAmountPerFrame = 32;
		Saver.FasterPrefAmountPerFrame = 128;
		Saver.ListSplitterAmount = 4;
		Saver.Saving = true;
		Fabs.SaverFab = Saver;
		FileGameSaverFabScr FileSaver = StandIn.NewPrefab("File Saver").AddComponent<FileGameSaverFabScr>();
		FileSaver.DoBlocksEveryFrames = 2;
		FileSaver.PrefAmountPerFrame = 64;
		FileSaver.SlowerPrefAmountPerFrame = 32;
		FileSaver.FasterPrefAmountPerFrame = 128;
		FileSaver.ListSplitterAmount = 4;
		Fabs.FileSaverFab = FileSaver;

		// Not spawned on the way from the menu to the prologue.
		Fabs.JournalFab = StandIn.NewPrefab("Journal").transform;
		return Data;
	}

	static GameObject MusicBox(string Theme)
	{
		GameObject Box = Root("Music Box", "MusicBox");
		Source(Box, Sound(Theme, 120f), true).loop = true;
		MusicBoxScript Music = Box.AddComponent<MusicBoxScript>();
		Music.SceneType = MusicBoxScript.SceneTypes.Normal;
		Music.BattleSoul = Source(Child(Box, "Battle Soul"), Sound(Theme + " (battle)", 120f), false);
		GameObject Beat = Child(Box, "Beat Soul");
		Music.BeatSoul = Source(Beat, Sound(Theme + " (beat)", 120f), false);
		Beat.AddComponent<SpectrumDetektor>();
		return Box;
	}

	// A row of the binding screen: its text between a left and a right arrow, white when active, grey when not.
	static KeyBindingArrowsAndTextScr BindingRow(GameObject Canvas, string Name)
	{
		GameObject Row = Child(Canvas, Name);
		KeyBindingArrowsAndTextScr Texter = Row.AddComponent<KeyBindingArrowsAndTextScr>();
		Texter.TextActiveColor = Texter.ArrowActiveColor = Color.white;
		Texter.TextInactiveColor = Texter.ArrowInactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		Texter.CentralText = Child(Row, "Text").AddComponent<Text>();
		Texter.LeftArrow = Child(Row, "Left Arrow").AddComponent<Image>();
		Texter.RightArrow = Child(Row, "Right Arrow").AddComponent<Image>();
		return Texter;
	}

	// The overlay GamePlayerPrefList spawns from Resources: the brightness filter the options set.
	static GameObject ScreenOverlayerFab()
	{
		GameObject Fab = StandIn.NewPrefab("Screen Overlayer Fab");
		Fab.AddComponent<tk2dSprite>();
		ScreenBlackOvlFab Overlay = Fab.AddComponent<ScreenBlackOvlFab>();
		Overlay.CameraOffset = 1f;
		Overlay.MinOpp = 0f;
		Overlay.MaxOpp = 0.5f;
		Overlay.ModSpeed = 0.5f;
		Overlay.SecondModSpeed = 0.5f;
		return Fab;
	}

	// The "Input List Base" asset, with the default bindings of src/InputListBase.json (copied beside the program).
	static KeyBindingListBuilder DefaultBindings()
	{
		KeyBindingListBuilder Asset = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		Asset.name = "Input List Base";
		JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
		using (JsonDocument Doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "InputListBase.json"))))
		{
			foreach (JsonElement Entry in Doc.RootElement.GetProperty("InputsList").EnumerateArray())
			{
				Asset.InputsList.Add(Entry.Deserialize<InputAndBindingBaseBuilderScr>(Options));
			}
		}
		return Asset;
	}

	// The 144 layout offsets the menu reads by index: the five entries stacked 60 apart, the text outline 2.
	static List<MenuOffsets> MenuLayout()
	{
		List<MenuOffsets> Offsets = new List<MenuOffsets>();
		for (int i = 0; i < 144; i++)
		{
			Offsets.Add(new MenuOffsets { Offset = "Offset " + i, Value = 0 });
		}
		for (int Entry = 0; Entry < 5; Entry++)
		{
			Offsets[Entry * 4 + 1].Value = Entry * 60;
		}
		Offsets[109].Value = 2;
		return Offsets;
	}

	// Helpers ------------------------------------------------------------------------------------

	// A scene root, kept inactive until Wake, so that its scripts wake with their fields set as a loaded scene's do.
	static GameObject Root(string Name, string Tag = "Untagged")
	{
		GameObject Objt = new GameObject(Name);
		Objt.SetActive(false);
		Objt.tag = Tag;
		return Objt;
	}

	static GameObject Child(GameObject Parent, string Name)
	{
		GameObject Objt = new GameObject(Name);
		Objt.transform.SetParent(Parent.transform);
		return Objt;
	}

	static void Wake(params GameObject[] Roots)
	{
		foreach (GameObject Objt in Roots)
		{
			Objt.SetActive(true);
		}
	}

	static AudioSource Source(GameObject Objt, AudioClip Clip, bool PlayOnAwake)
	{
		AudioSource Audio = Objt.AddComponent<AudioSource>();
		Audio.clip = Clip;
		Audio.playOnAwake = PlayOnAwake;
		return Audio;
	}

	static AudioClip Sound(string Name, float Length)
	{
		return new AudioClip(Name, Length);
	}

	static Texture2D Texture(string Name)
	{
		Texture2D Tex = new Texture2D(64, 64);
		Tex.name = Name;
		return Tex;
	}

	static tk2dSpriteAnimationClip Clip(string Name, int Frames, float Fps, tk2dSpriteAnimationClip.WrapMode Wrap)
	{
		tk2dSpriteAnimationClip Anim = new tk2dSpriteAnimationClip { name = Name, fps = Fps, wrapMode = Wrap };
		Anim.frames = new tk2dSpriteAnimationFrame[Frames];
		for (int i = 0; i < Frames; i++)
		{
			Anim.frames[i] = new tk2dSpriteAnimationFrame();
		}
		return Anim;
	}

	static tk2dSpriteAnimation Library(params tk2dSpriteAnimationClip[] Clips)
	{
		tk2dSpriteAnimation Lib = new tk2dSpriteAnimation();
		Lib.clips = Clips;
		return Lib;
	}

	static List<FloatsBuilder> Floats(params (string Name, float Value)[] Values)
	{
		List<FloatsBuilder> List = new List<FloatsBuilder>();
		foreach ((string Name, float Value) in Values)
		{
			List.Add(new FloatsBuilder(Name, Value));
		}
		return List;
	}

	static List<IconAndRectBuild> Icons(string Name, int Count)
	{
		List<IconAndRectBuild> List = new List<IconAndRectBuild>();
		for (int i = 1; i <= Count; i++)
		{
			List.Add(new IconAndRectBuild { Name = Name + " " + i, Texturer = Texture(Name + " " + i), Recter = new Rect(960f, 700f, 64f, 64f) });
		}
		return List;
	}

	static PrologueSlidersBuilder Slide(string Picture, params string[][] Groups)
	{
		PrologueSlidersBuilder Slider = new PrologueSlidersBuilder { BgTexture = Texture(Picture) };
		foreach (string[] Lines in Groups)
		{
			Slider.Texters.Add(new PrologueSliderTextBuilder { TextLines = Lines });
		}
		return Slider;
	}
}
