// The start through the host's own scene builders: the splashes pass by themselves, the main menu
// answers keys, New Game on slot 1 with a typed name reaches the prologue with the slot written, and a
// second start from the same data folder shows the saved slot; in the options, the music volume reaches
// the menu's music box, and the controls screen shows (as the host prints it) and rebinds the keys.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

public class HostTests : StandInTest, IDisposable
{
	readonly string Data = Path.Combine(Path.GetTempPath(), "host-test-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		StandIn.PlayerPrefsPath = null;
		if (Directory.Exists(Data))
		{
			Directory.Delete(Data, true);
		}
	}

	[Fact]
	public void NewGameReachesThePrologueAndASecondStartShowsTheSlot()
	{
		Scenes.Register(Data);
		Scenes.LoadFirst();
		Assert.True(RunUntil(() => Scene() == Scenes.ControlsSplash, 10f));
		MainMenuScript Menu = ReachMainMenu();

		Press(Key.DownArrow);
		Assert.Equal(MainMenuScript.OverSelect.Continue, Menu.OverSelecting);
		Assert.True(Shows("Continue (on)"));
		Press(Key.UpArrow);
		Press(Key.Enter);
		Assert.True(Shows("Employee No. 1"));
		Press(Key.Enter);
		Assert.True(Shows("Use this file?"));
		Press(Key.Enter);
		Assert.Equal(MainMenuScript.NewGameStates.NameInput, Menu.NewGameCurState);
		Press(Key.T);
		Press(Key.O);
		Press(Key.M);
		Assert.Equal("TOM", Menu.NameInput);
		Press(Key.Enter);

		Assert.True(RunUntil(() => Scene() == Scenes.Prologue, 15f));
		Assert.Equal("TOM", PlayerPrefs.GetString("FileName1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentFilePref"));
		Assert.Equal(1, PlayerPrefs.GetInt("DisplayVillainOnMainMenu"));
		Assert.True(File.Exists(Path.Combine(Data, "UnderHeroSaveFile.dat")));
		Assert.True(RunUntil(() => Shows("(prologue, slide 1)"), 5f));
		Assert.Empty(StandIn.Errors);
		// The player saves PlayerPrefs as the game closes.
		PlayerPrefs.Save();

		Scenes.Register(Data);
		Scenes.LoadFirst();
		Menu = ReachMainMenu();
		Press(Key.DownArrow);
		Press(Key.DownArrow);
		Press(Key.Enter);
		Assert.Equal(MainMenuScript.MenuStates.AtLoad, Menu.CurrentMenuState);
		Assert.True(Shows("Employee No. 1") && Shows("TOM"));
		Press(Key.Backspace);
		Press(Key.UpArrow);
		// The slot has no saved scene until the game is saved in play, so Continue answers with the back sound.
		Press(Key.Enter);
		Assert.Equal("Menu Back", StandIn.SoundsStarted.Last().Clip);
		Press(Key.UpArrow);
		Press(Key.UpArrow);
		Press(Key.Enter);
		Assert.True(RunUntil(() => StandIn.QuitRequested, 3f));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheMusicVolumeOptionSavesTheVolumeAndHandsItToTheMenusMusicBox()
	{
		Scenes.Register(Data);
		Scenes.LoadFirst();
		MainMenuScript Menu = ReachOptions();
		MusicBoxScript Music = GameObject.Find("Music Box").GetComponent<MusicBoxScript>();
		Assert.Same(Menu.MusicSource, Music.GetComponent<AudioSource>());

		Press(Key.DownArrow);
		Assert.Equal(MainMenuScript.OptionsState.Music, Menu.SelectedOption);
		Press(Key.LeftArrow);
		Assert.Equal(4f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.4f, Music.MuscVol, 3);
		Press(Key.RightArrow);
		Press(Key.RightArrow);
		Assert.Equal(6f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.6f, Music.MuscVol, 3);
		// No player in the menu: the menu character, tagged Player, is not the player the box follows.
		Run(0.5f);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheControlsScreenShowsTheBindingsAndARebindAndGoesBackToTheOptions()
	{
		Scenes.Register(Data);
		Scenes.LoadFirst();
		MainMenuScript Menu = ReachOptions();
		Press(Key.UpArrow);
		Assert.Equal(MainMenuScript.OptionsState.AtControls, Menu.SelectedOption);
		Press(Key.Enter);
		Run(0.2f);
		Assert.Contains("Keyboard", Program.Shown().Split(" | "));
		Assert.Contains("Move Down: S", Program.Shown().Split(" | "));

		Press(Key.DownArrow);
		Press(Key.Enter);
		Assert.Contains("Move Down: ...", Program.Shown().Split(" | "));
		Press(Key.P);
		Assert.Contains("Move Down: P", Program.Shown().Split(" | "));
		Assert.Equal("P", PlayerPrefs.GetString("InputOverrideKeyboard_0_2"));

		Press(Key.Backspace);
		Run(0.2f);
		Assert.Equal(MainMenuScript.MenuStates.AtOptions, Menu.CurrentMenuState);
		Assert.DoesNotContain("Move Down: P", Program.Shown().Split(" | "));
		Assert.True(Shows("Music Volume"));
		Assert.Empty(StandIn.Errors);
	}

	MainMenuScript ReachOptions()
	{
		MainMenuScript Menu = ReachMainMenu();
		Press(Key.DownArrow);
		Press(Key.DownArrow);
		Press(Key.DownArrow);
		Press(Key.Enter);
		Assert.Equal(MainMenuScript.MenuStates.AtOptions, Menu.CurrentMenuState);
		return Menu;
	}

	MainMenuScript ReachMainMenu()
	{
		Assert.True(RunUntil(() => Scene() == Scenes.MainMenu, 20f));
		MainMenuScript Menu = GameObject.Find("Menu Manager").GetComponent<MainMenuScript>();
		Assert.True(RunUntil(() => Menu.CurrStarter == MainMenuScript.StarterStaters.AwaitingInput, 10f));
		Press(Key.Enter);
		Assert.True(RunUntil(() => Menu.CurrentMenuState == MainMenuScript.MenuStates.AtMain, 5f));
		return Menu;
	}

	static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	// A text or picture the last OnGUI pass drew visibly.
	static bool Shows(string What)
	{
		return StandIn.Gui.Drawn.Any(d => d.Color.a > 0f && (d.Text == What || d.Texture != null && d.Texture.name == What));
	}
}
