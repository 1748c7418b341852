// The input listener and the key bindings as the game joins them: the main menu builds the listener, the
// binding manager and its canvas, which stay for the level after it, where the player's pause menu reads
// the keys through the listener; a key set on the canvas is the one the scripts answer to, after a restart too.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class InputTests : StandInTest, IDisposable
{
	const string Level = "Input Test Hall";

	readonly string Data = Path.Combine(Path.GetTempPath(), "input-test-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		StandIn.PlayerPrefsPath = null;
		if (Directory.Exists(Data))
		{
			Directory.Delete(Data, true);
		}
	}

	static NewInputListenerTaltezoScr Listener => NewInputListenerTaltezoScr.Instance;

	[Fact]
	public void ThePauseMenuMovesAndClosesOnKeysReadThroughTheListener()
	{
		PauseMenuScript Pause = OpenPause();

		Press(Key.S);
		Press(Key.DownArrow);
		Assert.Equal(PauseMenuScript.StartMenuOptions.Options, Pause.MenuSelection);
		Press(Key.Enter);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.AtOptions, Pause.PauseState);
		Press(Key.Backspace);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.Selecting, Pause.PauseState);
		Assert.True(Pause.enabled);

		// With a pad connected the menu reads no key itself: Escape closes it only as the listener's start button.
		StandIn.Keys.ConnectGamepad();
		Press(Key.Escape);
		Assert.False(Pause.enabled);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ABackKeySetOnTheCanvasIsTheOneTheMenusAnswerToAfterARestartToo()
	{
		PauseMenuScript Pause = OpenPause();
		GameObject Canvas = KeyBindingCanvasManagerScr.Instance.gameObject;
		Press(Key.DownArrow);
		Press(Key.Enter);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.AtControls, Pause.PauseState);
		Assert.True(Canvas.activeInHierarchy);

		// Entry 11 of the asset is action 5, the back button.
		for (int i = 0; i < 11; i++)
		{
			Press(Key.DownArrow);
		}
		Assert.Equal(11, KeyBindingCanvasManagerScr.Instance.Selected);
		Press(Key.Enter);
		Assert.True(KeyBindingCanvasManagerScr.Instance.Listening);
		Press(Key.X);
		Assert.False(KeyBindingCanvasManagerScr.Instance.Listening);

		Press(Key.Backspace);
		Assert.True(Canvas.activeInHierarchy);
		Press(Key.X);
		Assert.False(Canvas.activeInHierarchy);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.Selecting, Pause.PauseState);
		Assert.Empty(StandIn.Errors);
		// The game saves PlayerPrefs as it closes.
		PlayerPrefs.Save();

		Pause = OpenPause();
		ToOptions(Pause);
		Press(Key.Backspace);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.AtOptions, Pause.PauseState);
		Press(Key.X);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.Selecting, Pause.PauseState);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheCanvasOpenedFromTheMainMenuClosesOnBackAndLeavesTheMenuAtItsOptions()
	{
		Scenes.Register(Data);
		SceneManager.LoadScene(Scenes.MainMenu);
		StandIn.Step(1f / 60f);
		MainMenuScript Menu = GameObject.Find("Menu Manager").GetComponent<MainMenuScript>();
		Assert.True(RunUntil(() => Menu.CurrStarter == MainMenuScript.StarterStaters.AwaitingInput, 10f));
		Press(Key.Enter);
		Assert.True(RunUntil(() => Menu.CurrentMenuState == MainMenuScript.MenuStates.AtMain, 5f));
		Press(Key.DownArrow);
		Press(Key.DownArrow);
		Press(Key.DownArrow);
		Press(Key.Enter);
		Assert.Equal(MainMenuScript.MenuStates.AtOptions, Menu.CurrentMenuState);
		Press(Key.UpArrow);
		Assert.Equal(MainMenuScript.OptionsState.AtControls, Menu.SelectedOption);
		Press(Key.Enter);
		Assert.True(KeyBindingCanvasManagerScr.Instance.gameObject.activeInHierarchy);

		// The back press closes the canvas only; the next one leaves the options.
		Press(Key.Backspace);
		Assert.False(KeyBindingCanvasManagerScr.Instance.gameObject.activeInHierarchy);
		Assert.Equal(MainMenuScript.MenuStates.AtOptions, Menu.CurrentMenuState);
		Press(Key.Backspace);
		Assert.Equal(MainMenuScript.MenuStates.AtMain, Menu.CurrentMenuState);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AnActionNumberAndItsButtonNameAnswerTheSameKeyAndNoOther()
	{
		Boot();
		StandIn.Keys.Press(Key.Escape);
		Assert.True(Listener.CheckIfButtonDownM(20) && Listener.CheckIfButtonDownM("joystick button 7") && Listener.CheckIfButtonDownM("joystick button 7", 1));
		Assert.False(Listener.CheckIfButtonDownM("joystick button 0") || Listener.CheckIfButtonDownM("joystick button 9") || Listener.CheckIfButtonDownM(99));
		StandIn.Step(1f / 60f);
		Assert.False(Listener.CheckIfButtonDownM(20));
		Assert.True(Listener.CheckIfButtonPressedM(20) && Listener.CheckIfButtonPressedM("joystick button 7"));
		StandIn.Keys.Release(Key.Escape);
		Assert.True(Listener.CheckIfButtonUpM(20) && Listener.CheckIfButtonUnpressedM("joystick button 7"));
		StandIn.Step(1f / 60f);

		// One name, told apart by its variant: Enter accepts, Space jumps (and accepts as the alternate).
		StandIn.Keys.Press(Key.Enter);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 0") && Listener.CheckIfButtonDownM(2));
		Assert.False(Listener.CheckIfButtonDownM("joystick button 0", 1) || Listener.CheckIfButtonDownM("joystick button 0", 4));
		Assert.Equal(NewInputListenerTaltezoScr.ButtonStates.NotPressed, Listener.JumpState);
		StandIn.Step(1f / 60f);
		StandIn.Keys.Press(Key.Space);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 0", 1) && Listener.CheckIfButtonDownM("joystick button 0", 4) && Listener.CheckIfButtonDownM(13));
		Assert.Equal(NewInputListenerTaltezoScr.ButtonStates.FramePressed, Listener.JumpState);
		StandIn.Step(1f / 60f);
		Assert.Equal(NewInputListenerTaltezoScr.ButtonStates.Pressed, Listener.JumpState);
		StandIn.Keys.Release(Key.Space);
		Assert.Equal(NewInputListenerTaltezoScr.ButtonStates.FrameReleased, Listener.JumpState);

		// The numbers with no name: walk and the potion in combat.
		StandIn.Keys.Press(Key.LeftShift);
		StandIn.Keys.Press(Key.R);
		Assert.True(Listener.CheckIfButtonDownM(21) && Listener.CheckIfButtonDownM(22));
	}

	[Fact]
	public void EachLimiterIsClearedOnlyOnceAllItsButtonsAreUp()
	{
		Boot();
		StandIn.Keys.Press(Key.Enter);
		StandIn.Keys.Press(Key.Space);
		SetLimiters(true);
		StandIn.Step(1f / 60f);
		Assert.True(Listener.UniversalAcceptLimiter && Listener.UniversalJumpLimiter);
		Assert.False(Listener.UniversalBackLimiter || Listener.UniversalInteractLimiter || Listener.UniversalHudLimiter);

		// Space is accept's alternate: the accept limiter waits for it too.
		StandIn.Keys.Release(Key.Enter);
		StandIn.Step(1f / 60f);
		Assert.True(Listener.UniversalAcceptLimiter && Listener.UniversalJumpLimiter);
		StandIn.Keys.Release(Key.Space);
		StandIn.Step(1f / 60f);
		Assert.False(Listener.UniversalAcceptLimiter || Listener.UniversalJumpLimiter);

		StandIn.Keys.Hold(Key.Backspace);
		StandIn.Keys.Hold(Key.E);
		StandIn.Keys.Hold(Key.Q);
		SetLimiters(true);
		StandIn.Step(1f / 60f);
		Assert.True(Listener.UniversalBackLimiter && Listener.UniversalInteractLimiter && Listener.UniversalHudLimiter);
		Assert.False(Listener.UniversalAcceptLimiter || Listener.UniversalJumpLimiter);
	}

	[Fact]
	public void AGamepadButtonAnswersTheSameNamesAsItsKey()
	{
		Boot();
		Gamepad Pad = StandIn.Keys.ConnectGamepad();
		StandIn.Keys.Press(Pad.buttonSouth);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 0") && Listener.CheckIfButtonDownM("joystick button 0", 1));
		Assert.False(Listener.CheckIfButtonDownM("joystick button 1") || Listener.CheckIfButtonDownM("joystick button 7"));
		StandIn.Step(1f / 60f);
		StandIn.Keys.Press(Pad.startButton);
		Assert.True(Listener.CheckIfButtonDownM(20) && Listener.CheckIfButtonDownM("joystick button 7", 1) && Listener.CheckIfButtonDownM("joystick button 0", 4));
		StandIn.Keys.Press(Pad.rightTrigger);
		StandIn.Keys.Press(Pad.leftTrigger);
		Assert.True(Listener.CheckIfButtonDownM("RT axis") && Listener.CheckIfButtonDownM(10) && Listener.CheckIfButtonDownM("LT axis"));
		StandIn.Keys.Press(Pad.dpad.up);
		Assert.Equal(NewInputListenerTaltezoScr.ButtonStates.FramePressed, Listener.JumpState);
		StandIn.Step(1f / 60f);

		// Unplugged, its buttons answer nothing and the keys still do.
		StandIn.Keys.DisconnectGamepad();
		StandIn.Keys.Press(Key.Backspace);
		Assert.False(Listener.CheckIfButtonPressedM("joystick button 0"));
		Assert.True(Listener.CheckIfButtonDownM("joystick button 1"));
	}

	[Fact]
	public void TheDirectionTakesTheStrongerOfKeyAndStickAndStaysWithinOne()
	{
		Boot();
		Gamepad Pad = StandIn.Keys.ConnectGamepad();
		// A small tilt reads small, so the player can walk on the stick.
		StandIn.Keys.Tilt(Pad.leftStick, new Vector2(0.3f, 0f));
		AssertVector(0.3f, 0f, Listener.PrimaryInputVector);
		StandIn.Keys.Hold(Key.A);
		AssertVector(-0.7f, 0f, Listener.PrimaryInputVector);
		StandIn.Keys.Release(Key.A);
		StandIn.Keys.Hold(Key.W);
		StandIn.Keys.Hold(Key.D);
		AssertVector(0.7071f, 0.7071f, Listener.PrimaryInputVector);
		StandIn.Keys.Hold(Key.RightArrow);
		AssertVector(1f, 0f, Listener.SecondaryInputVector);
		AssertVector(1f, 0.7071f, Listener.RetrieveDirectionalInputFromBothM());
		StandIn.Keys.Tilt(Pad.rightStick, new Vector2(0f, -1f));
		AssertVector(0.7071f, -0.7071f, Listener.SecondaryInputVector);
		AssertVector(1f, 0f, Listener.RetrieveDirectionalInputFromBothM());
	}

	[Fact]
	public void TheCanvasGivesUpOnEscapeMirrorsAStickDirectionAndF11RestoresTheDefaults()
	{
		Boot();
		Gamepad Pad = StandIn.Keys.ConnectGamepad();
		KeyBindingCanvasManagerScr Canvas = KeyBindingCanvasManagerScr.Instance;
		Press(Key.F12);
		Assert.True(Canvas.gameObject.activeInHierarchy);
		Assert.Equal(KeyBindingCanvasManagerScr.ControlModes.Controller, Canvas.CurrentMode);

		Press(Key.Enter);
		Press(Key.Escape);
		Assert.False(Canvas.Listening);
		Assert.Equal("LeftStick/Up", Bindings().InputsList[0].ControllerOverride);

		// Entry 0 is the primary axis up; the right stick's up takes it, and its down takes the part below.
		Press(Key.Enter);
		StandIn.Keys.Tilt(Pad.rightStick, new Vector2(0f, 1f));
		StandIn.Step(1f / 60f);
		StandIn.Keys.Tilt(Pad.rightStick, Vector2.zero);
		StandIn.Step(1f / 60f);
		Assert.Equal("RightStick/Down", Bindings().InputsList[1].ControllerOverride);
		StandIn.Keys.Tilt(Pad.rightStick, new Vector2(0f, -1f));
		Assert.Equal(-1f, Listener.PrimaryInputVector.y);
		StandIn.Keys.Tilt(Pad.rightStick, Vector2.zero);
		StandIn.Keys.Tilt(Pad.leftStick, new Vector2(0f, 1f));
		Assert.Equal(0f, Listener.PrimaryInputVector.y);
		StandIn.Keys.Tilt(Pad.leftStick, Vector2.zero);
		StandIn.Step(1f / 60f);

		Press(Key.F11);
		StandIn.Keys.Tilt(Pad.leftStick, new Vector2(0f, 1f));
		Assert.Equal(1f, Listener.PrimaryInputVector.y);
		Assert.Equal("LeftStick/Up", PlayerPrefs.GetString("InputOverrideController_0_1"));
		Assert.Empty(StandIn.Errors);
	}

		[Fact]
	public void AKeyTakenFromAnotherCombatActionHandsThatActionTheOldKey()
	{
		Boot();
		// Entry 10 is the jump in combat (Space), entry 12 the hammer (K); the canvas hands over part 0.
		KeyBindingManagerScr.Instance.CallInputBindM(10, KeyBindingCanvasManagerScr.ControlModes.Keyboard, 0, "K");
		StandIn.Keys.Press(Key.K);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 0", 2) && Listener.CheckIfButtonDownM(4));
		Assert.False(Listener.CheckIfButtonDownM("joystick button 1", 1));
		StandIn.Step(1f / 60f);
		StandIn.Keys.Press(Key.Space);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 1", 1) && Listener.CheckIfButtonDownM(6));
		Assert.False(Listener.CheckIfButtonDownM("joystick button 0", 2));
		Assert.Equal("Space", PlayerPrefs.GetString("InputOverrideKeyboard_6_0"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheListenerAndItsBindingsOutliveAReturnToTheMainMenu()
	{
		Boot();
		NewInputListenerTaltezoScr First = Listener;
		KeyBindingManagerScr.Instance.CallInputBindM(11, KeyBindingCanvasManagerScr.ControlModes.Keyboard, 0, "X");
		SceneManager.LoadScene(Scenes.MainMenu);
		Run(0.5f);
		SceneManager.LoadScene(Level);
		Run(0.2f);

		Assert.Same(First, Listener);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(NewInputListenerTaltezoScr)));
		StandIn.Keys.Press(Key.X);
		Assert.True(Listener.CheckIfButtonDownM("joystick button 1"));
		// The copy of the binding manager the menu builds again removes itself and goes no further
		// (KeyBindingManagerScr.OnEnablingM): it starts no boot coroutine, so no error.
		Assert.Empty(StandIn.Errors);
	}

		// Setup ----------------------------------------------------------------------------------------

	// A start from the data folder: the main menu builds the listener and the bindings, then the level loads.
	void Boot()
	{
		Scenes.Register(Data);
		StandIn.RegisterScene(Level, BuildLevel);
		SceneManager.LoadScene(Scenes.MainMenu);
		Run(0.5f);
		SceneManager.LoadScene(Level);
		Run(0.2f);
	}

	// Boots and opens the player's pause menu, as the player's movement does on its start button.
	PauseMenuScript OpenPause()
	{
		Boot();
		PauseMenuScript Pause = GameObject.FindWithTag("Player").GetComponent<PauseMenuScript>();
		Pause.enabled = true;
		// The menu lets 20 frames pass before the start button closes it.
		Run(0.5f);
		return Pause;
	}

	static void ToOptions(PauseMenuScript Pause)
	{
		Press(Key.UpArrow);
		Press(Key.UpArrow);
		Press(Key.Enter);
		Assert.Equal(PauseMenuScript.OverPauseMenuStates.AtOptions, Pause.PauseState);
	}

	// A level's camera and player: the movement switched off, its pause menu closed until opened.
	static void BuildLevel()
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Camera>().orthographic = true;

		// The menus' drawing, here with no text or image prefabs: it draws nothing.
		GameObject Drawing = Root("Draw Manager");
		Drawing.AddComponent<Canvas>();
		DrawManagerScr Drawer = Drawing.AddComponent<DrawManagerScr>();
		Drawer.ScalerScr = Drawing.AddComponent<UnityEngine.UI.CanvasScaler>();
		Drawer.DrawCanv = Drawing.GetComponent<Canvas>();

		GameObject Player = Root("Main Character", "Player");
		Player.AddComponent<tk2dSprite>();
		Player.AddComponent<tk2dSpriteAnimator>();
		Player.AddComponent<AudioSource>();
		Player.AddComponent<AudioSource>();
		Player.AddComponent<Explore_Movement>().enabled = false;
		MenuBlackScreenScript Black = Player.AddComponent<MenuBlackScreenScript>();
		Black.BlackScreen = new Texture2D(4, 4) { name = "Pause Backdrop" };
		Black.enabled = false;
		PauseMenuScript Pause = Player.AddComponent<PauseMenuScript>();
		Pause.LettersStyle = new GUIStyle();
		Pause.MaskCursor = new Texture2D(4, 4) { name = "Cursor" };
		Pause.Pause = new AudioClip("Pause", 0.5f);
		Pause.Back = new AudioClip("Menu Back", 0.3f);
		Pause.Accept = new AudioClip("Menu Accept", 0.3f);
		Pause.Selectioner = new AudioClip("Menu Select", 0.2f);
		Pause.enabled = false;
		// The camera first: the player's movement looks for it as it wakes.
		Wake(Cam, Drawing, Player);
	}

	static KeyBindingListBuilder Bindings()
	{
		return (KeyBindingListBuilder)KeyBindingManagerScr.Instance.OverInputScriptable;
	}

	static void SetLimiters(bool On)
	{
		Listener.UniversalAcceptLimiter = Listener.UniversalBackLimiter = Listener.UniversalInteractLimiter = On;
		Listener.UniversalJumpLimiter = Listener.UniversalHudLimiter = On;
	}

	static void AssertVector(float X, float Y, Vector2 Actual)
	{
		Assert.Equal(X, Actual.x, 3);
		Assert.Equal(Y, Actual.y, 3);
	}
}
