// The quiz mini-game as a level holds it: the player lands on the stall, the host appears and talks,
// the question comes up and is answered (or its time runs out), and the coins won are fed to the
// player. The talks' own reading is the dialog's job: each one is closed as soon as it opens.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class MiniGameTests : StandInTest
{
	const int Cash = 3;

	QuizzManagerScr Quiz;
	QuizzStallScr Stall;
	DialogScript Talk;
	Explore_Movement Explorer;
	GameObject PlayerObjt;

	static List<DialogBuilder> Lines(string Line)
	{
		// The class has only a copy constructor: made as the serializer makes it, then filled.
		DialogBuilder Said = (DialogBuilder)RuntimeHelpers.GetUninitializedObject(typeof(DialogBuilder));
		Said.Name = "Host";
		Said.Line1 = Line;
		Said.Line2 = "";
		Said.Line3 = "";
		return new List<DialogBuilder> { Said };
	}

	static QuizzAnswersBuilder Answer(QuizzQuestionsBuilder.Answers Which)
	{
		return new QuizzAnswersBuilder { Answer = Which, AnswerString = Which.ToString() };
	}

	// The scene: camera, the floor, the player falling onto the stall, the database (dialog curves,
	// shared sound source), the input listener with the interact button on E, the stall on the
	// floor, the hidden host and the quiz manager.
	void Build(QuizzQuestionsBuilder.Answers Correct)
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Character_Follow>().enabled = false;

		GameObject Floor = Root("Floor", "Floor");
		Floor.transform.position = new Vector3(0f, -1f, 0f);
		Floor.transform.localScale = new Vector3(20f, 1f, 1f);
		Floor.AddComponent<BoxCollider>();

		PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.transform.position = new Vector3(0f, 2f, 0f);
		PlayerObjt.AddComponent<BoxCollider>();
		PlayerObjt.AddComponent<Rigidbody>();
		PlayerObjt.AddComponent<AudioSource>();
		Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		HudAlphaManager Hud = PlayerObjt.AddComponent<HudAlphaManager>();
		Hud.enabled = false;
		for (int i = 0; i < 5; i++)
		{
			Hud.Values.Add(new FloatsBuilder("Hud " + i, 0f));
		}

		GameObject Database = Root("Item Database", "Item Database");
		Database.AddComponent<AudioSource>();
		DialogCurveHolder Curves = Database.AddComponent<DialogCurveHolder>();
		Curves.BounceTime = 0.5f;
		Curves.BounceCurve = new AnimationCurve();

		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr
		{
			BindingName = "joystick button 2", KeyboardDefault = "E", ControllerDefault = "ButtonWest", OverBindIndex = 11
		});
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;

		GameObject StallObjt = Root("Quizz Stall");
		Stall = StallObjt.AddComponent<QuizzStallScr>();
		typeof(QuizzStallScr).GetField("Coll", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Stall, StallObjt.AddComponent<BoxCollider>());
		Stall.OffsetY = 1f;
		Stall.StageObjt = Child(StallObjt, "Stage");
		Stall.StageObjt.AddComponent<tk2dSpriteAnimator>();
		Stall.NameObjt = Child(StallObjt, "Name");
		Stall.NameObjt.SetActive(false);

		// The host is off until the quiz calls him; he plays his appearing clip as he starts.
		GameObject Host = Root("Stage Puzzle Man");
		Host.transform.position = new Vector3(3f, 0f, 0f);
		Host.AddComponent<tk2dSprite>();
		Host.AddComponent<tk2dSpriteAnimator>();
		Host.AddComponent<StagePuzzleManScr>().AppearingAnim = "Appear";

		GameObject DialogObjt = Root("Quizz Dialog");
		DialogObjt.AddComponent<DialogIconScript>().enabled = false;
		DialogObjt.AddComponent<DialogBoxScript>().enabled = false;
		Talk = DialogObjt.AddComponent<DialogScript>();
		Talk.enabled = false;

		GameObject QuizObjt = Root("Quizz Manager");
		Quiz = QuizObjt.AddComponent<QuizzManagerScr>();
		Quiz.PlayerStall = Stall;
		Stall.Manager = Quiz;
		Quiz.PuzzleManStand = Host;
		Quiz.DialogObjt = DialogObjt;
		Quiz.Dusters = Child(QuizObjt, "Dusters");
		Quiz.Dusters.SetActive(false);
		Quiz.AnchorObjt = Child(QuizObjt, "Anchor");
		Quiz.ConfettiParts = Child(QuizObjt, "Confetti").AddComponent<ParticleSystem>();
		GameObject Coin = StandIn.NewPrefab("Quizz Coin");
		Coin.tag = "Coin";
		Quiz.CoinsFab = Coin.transform;
		Quiz.QuestionsStyle = new GUIStyle();
		Quiz.AnswersStyle = new GUIStyle();
		Quiz.Filter = new Texture2D(4, 4);
		Quiz.BaseRect = new Rect(0f, -200f, 400f, 300f);
		Quiz.Anims.Add(new StringsBuilder("Talk", "Talk"));
		Quiz.Anims.Add(new StringsBuilder("Snap", "Snap"));
		for (int i = 0; i < 5; i++)
		{
			Quiz.Recters.Add(new IconAndRectBuild { Texturer = new Texture2D(4, 4), Recter = new Rect(0f, 0f, 10f, 10f) });
		}
		for (int i = 0; i < 4; i++)
		{
			Quiz.Screens.Add(new Texture2D(4, 4) { name = "Screen " + i });
		}
		// 2: screen's rest height, 3: its speed, 4: wait before the question, 5: answer time,
		// 6: blink step, 7: blinking time, 8: wait before the verdict, 13: time between coins.
		float[] Values = { 0f, 0f, 0f, 100f, 0.5f, 10f, 0.1f, 1f, 0.5f, 0f, 0.2f, 0.05f, 1f, 0.2f, 1f };
		foreach (float Value in Values)
		{
			Quiz.Values.Add(new FloatsBuilder("Value", Value));
		}
		for (int i = 0; i < 12; i++)
		{
			Quiz.Sounds.Add(new AudioClipsBuilder { ClipName = "Quizz " + i, Clip = new AudioClip("Quizz " + i, 0.2f) });
		}
		Quiz.IntroDialog = Lines("Welcome");
		Quiz.WonCoinsDialog = Lines("Your coins");
		Quiz.NoCoinsDialog = Lines("No coins");
		Quiz.EndDialog = Lines("Bye");
		Quiz.Questions.Add(new QuizzQuestionsBuilder
		{
			QuestionLine1 = "Which one?", QuestionLine2 = "",
			IntroDialog = Lines("First question"),
			CorrectAnswers = new[] { Correct }, CorrectAnswerCash = Cash,
			AnswerA = Answer(QuizzQuestionsBuilder.Answers.AnswerA), AnswerB = Answer(QuizzQuestionsBuilder.Answers.AnswerB),
			AnswerC = Answer(QuizzQuestionsBuilder.Answers.AnswerC), AnswerD = Answer(QuizzQuestionsBuilder.Answers.AnswerD),
			AnswerDialogA = Lines("A it is"), AnswerDialogB = Lines("B it is"),
			AnswerDialogC = Lines("C it is"), AnswerDialogD = Lines("D it is")
		});

		Wake(Cam, Floor, PlayerObjt, Database, Listener, StallObjt, DialogObjt, QuizObjt);
		StandIn.Step(1f / 60f);
	}

	// Runs until the quiz opens its next talk, closes it and gives back what it said.
	string NextTalk()
	{
		for (int i = 0; i < 1200 && !Talk.enabled; i++)
		{
			StandIn.Step(1f / 60f);
		}
		Assert.True(Talk.enabled);
		string Said = Talk.Dialogs[0].Line1;
		Talk.EndItM();
		return Said;
	}

	static int Coins()
	{
		return GameObject.FindGameObjectsWithTag("Coin").Length;
	}

	// Sounds 10 and 11 are the verdict's right and wrong.
	static bool Played(int Sound)
	{
		return StandIn.SoundsStarted.Any(s => s.Clip == "Quizz " + Sound);
	}

	[Fact]
	public void ARightAnswerWinsTheQuestionsCoins()
	{
		Build(QuizzQuestionsBuilder.Answers.AnswerA);
		Assert.Equal("Welcome", NextTalk());
		Assert.Equal("First question", NextTalk());
		Run(1f);
		Assert.Equal(QuizzManagerScr.Staters.Questioning, Quiz.CurrState);

		StandIn.Keys.Press(Key.E);
		StandIn.Step(1f / 60f);
		Assert.Equal(QuizzManagerScr.QuestionStates.Blinking, Quiz.QuestionState);
		Assert.Equal("A it is", NextTalk());
		Assert.True(Played(10));
		Assert.False(Played(11));

		Assert.Equal("Your coins", NextTalk());
		Assert.Equal(Cash, Coins());
		Assert.Equal(QuizzManagerScr.Staters.PosCoinsSuccessTalk, Quiz.CurrState);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void WhenTheTimeRunsOutTheCursorsAnswerIsTakenAndAWrongOneWinsNothing()
	{
		Build(QuizzQuestionsBuilder.Answers.AnswerB);
		NextTalk();
		NextTalk();

		// No press: after the answer time (10 s from the question) the answer under the cursor (A) is taken.
		Run(9f);
		Assert.Equal(QuizzManagerScr.QuestionStates.Selecting, Quiz.QuestionState);
		Run(2f);
		Assert.NotEqual(QuizzManagerScr.QuestionStates.Selecting, Quiz.QuestionState);
		Assert.Equal("A it is", NextTalk());
		Assert.True(Played(11));
		Assert.False(Played(10));

		Assert.Equal("No coins", NextTalk());
		Assert.Equal(0, Coins());
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheStallCatchesOnlyAnExploringPlayerLandingOnItsTop()
	{
		Build(QuizzQuestionsBuilder.Answers.AnswerA);

		// A bump on the side, standing on the floor beside it: the contact is below the top.
		PlayerObjt.transform.position = new Vector3(-1f, 0f, 0f);
		Run(0.5f);
		Assert.Equal(QuizzStallScr.Staters.Inactive, Stall.CurrState);

		// A landing while the player is busy elsewhere.
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		PlayerObjt.transform.position = new Vector3(0.2f, 2f, 0f);
		Run(1f);
		Assert.Equal(1f, PlayerObjt.transform.position.y, 3);
		Assert.Equal(QuizzStallScr.Staters.Inactive, Stall.CurrState);

		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		PlayerObjt.transform.position = new Vector3(0.2f, 2f, 0f);
		Assert.True(RunUntil(() => Stall.CurrState == QuizzStallScr.Staters.SettingPlayer, 1f));
		Assert.True(Stall.NameObjt.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Assert.Equal(new Vector3(0f, 1f, 0f), PlayerObjt.transform.position);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheShieldRaceWhoseManagerStartsBeforeThePlayerIsThereStillFadesInAndSetsThePlayerAtTheStart()
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Character_Follow Follower = Cam.AddComponent<Character_Follow>();
		Follower.enabled = false;
		GameObject DialogObjt = Root("Race Dialog");
		DialogObjt.AddComponent<DialogScript>().enabled = false;
		// The ants, the sliders and the gate wait switched off, as the race wakes them.
		GameObject CombatAnt = Root("Combat Ant");
		CombatAnt.AddComponent<EnemyHealthPointsScript>();
		GameObject RaceAnt = Root("Race Ant");
		RaceAnt.AddComponent<AntRacerScr>();
		GameObject Sliders = Root("Race Sliders");
		RaceSlidersDrawerScr SlidersScr = Sliders.AddComponent<RaceSlidersDrawerScr>();
		SlidersScr.enabled = false;
		StoryGateManagerScr Gate = Root("Block Gate").AddComponent<StoryGateManagerScr>();

		GameObject RaceObjt = Root("Shield Race Manager");
		ShieldRaceManagerScr Race = RaceObjt.AddComponent<ShieldRaceManagerScr>();
		(Race.DialogObjt, Race.CombatAntObt, Race.RaceAntObjt, Race.SlidersObjt, Race.BlockGate) = (DialogObjt, CombatAnt, RaceAnt, Sliders, Gate);
		(Race.Filter, Race.AblingDisablingObjts, Race.RaceStartPos) = (new Texture2D(4, 4), new GameObject[0], new Vector3(20f, 0f, 0f));
		// 3: fade step, 4: hold while covered.
		for (int i = 0; i < 15; i++)
		{
			Race.Values.Add(new FloatsBuilder("Value " + i, i == 3 ? 0.1f : i == 4 ? 0.5f : 0f));
		}
		Wake(Cam, RaceObjt);
		StandIn.Step(1f / 60f);

		PlayerObjt = Root("Main Character(Clone)", "Player");
		Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		Wake(PlayerObjt);
		Assert.True(RunUntil(() => Race.CurrState == ShieldRaceManagerScr.Staters.FadeHolding1, 1f));
		Assert.True(SlidersScr.enabled);
		Assert.Equal(StoryGateManagerScr.Staters.Falling, Gate.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Assert.Equal(new Vector3(20f, 0f, 0f), PlayerObjt.transform.position);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ACloudWaitsQuietlyForTheSkyManagerAndThenBlendsTowardsItsOtherColour()
	{
		GameObject Cloud = Root("Quizz Cloud");
		Cloud.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
		QuizzCloudColorerScr Colorer = Cloud.AddComponent<QuizzCloudColorerScr>();
		// 2-3: time between new blend factors, 4: the factor, 5-6: its range.
		float[] Values = { 0f, 0f, 100f, 100f, 0f, 0.2f, 0.2f };
		foreach (float Value in Values)
		{
			Colorer.Values.Add(new FloatsBuilder("Value", Value));
		}
		Wake(Cloud);
		Run(0.5f);
		Assert.Empty(StandIn.Errors);

		// The sky manager comes later; the cloud finds it and takes on its other colour, keeping its alpha.
		GameObject Sky = Root("SkyBox Color Modder Scr");
		QuizzSceneSkyColorChangerScr Changer = Sky.AddComponent<QuizzSceneSkyColorChangerScr>();
		Changer.Colors = new[] { Color.red };
		Changer.OtherColors = new[] { new Color(0f, 0f, 1f) };
		Changer.MinColorTime = 100f;
		Changer.MaxColorTime = 100f;
		Wake(Sky);
		Run(1f);
		Color Tint = Cloud.GetComponent<tk2dSprite>().color;
		Assert.Equal(0f, Tint.r, 2);
		Assert.Equal(1f, Tint.b, 2);
		Assert.Equal(0.5f, Tint.a, 3);
		Assert.Empty(StandIn.Errors);
	}

	// The bar patron was already pleased once (his success flag is saved), and the player hands him the
	// drink he wants again: he drinks it, says the drink's own lines and waits again, the player free.
	[Fact]
	public void APatronAlreadyPleasedWhoIsGivenHisDrinkAgainSaysItsLinesAndWaitsAgainWithThePlayerFree()
	{
		PlayerPrefs.SetInt("BlowieHere", 1);
		PlayerPrefs.SetInt("MetBlowie", 1);
		PlayerPrefs.SetInt("BlowieServed", 1);
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Character_Follow>().enabled = false;
		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 0", KeyboardDefault = "Enter", OverBindIndex = 2 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 2", KeyboardDefault = "E", OverBindIndex = 11 });
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;
		GameObject Database = Root("Item Database", "Item Database");
		Database.AddComponent<AudioSource>();
		Database.AddComponent<DialogCurveHolder>().BounceTime = 0.4f;
		PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.AddComponent<BoxCollider>();
		PlayerObjt.AddComponent<Rigidbody>().useGravity = false;
		// The inventory is read, not run: closed, with the rum punch the patron wants.
		PlayerInventory Inventory = PlayerObjt.AddComponent<PlayerInventory>();
		Inventory.BounceVals.AddRange(Enumerable.Range(0, 14).Select(i => new FloatsBuilder("Bounce " + i, 0f)));
		Inventory.enabled = false;
		Inventory.Inventory.Add(new ItemAspects("Rum Punch", 12, "", 2, 0, 0, 0, ItemAspects.ItemType.Cocktail));
		Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		(Explorer.enabled, Explorer.GroundBelow) = (false, true);
		Wake(Cam, Listener, Database, PlayerObjt);

		GameObject Patron = Root("David Blowie");
		Patron.AddComponent<BoxCollider>().isTrigger = true;
		Patron.AddComponent<CapsuleCollider>().isTrigger = true;
		Patron.AddComponent<AudioSource>();
		Patron.AddComponent<tk2dSprite>();
		Patron.AddComponent<tk2dSpriteAnimator>().Play("Blowie Idle");
		Patron.AddComponent<DialogIconScript>();
		Patron.AddComponent<DialogBoxScript>();
		Patron.AddComponent<DialogScript>().enabled = false;
		DrinksBlowieScript Blowie = Patron.AddComponent<DrinksBlowieScript>();
		(Blowie.EnablePref, Blowie.AlcoholGradePref, Blowie.AlcoholThreshold, Blowie.IdOfWant) = ("BlowieHere", "BlowieBooze", 10, 12);
		(Blowie.DrinkingAnim, Blowie.PleasedAnim) = ("Blowie Drinking", "Blowie Pleased");
		Blowie.PrefOnTalk.Add(new PrefsBuilderScript("MetBlowie", 1));
		Blowie.PrefOnSucces.Add(new PrefsBuilderScript("BlowieServed", 1));
		Blowie.PrefOnDrunk.Add(new PrefsBuilderScript("BlowieDrunk", 1));
		Blowie.Dialogs.AddRange(new[] { "Who are you?", "Hello again.", "Hic!", "Just what I wanted!" }
			.Select(Line => new DialogPrefChooserScript(DialogTests.Entries(("Blowie", Line)))));
		Blowie.AuClips.AddRange(new[] { "Bar", "Gulp", "Cheers", "Hiccups", "Yuck" }.Select(n => new AudioClipsBuilder { ClipName = n, Clip = new AudioClip(n, 0.3f) }));
		(Blowie.TalkIcon, Blowie.TransparenTalk) = (Child(Patron, "Talk Icon"), Child(Patron, "Faded Talk Icon"));
		Wake(Patron);
		Run(0.1f);
		Press(Key.E);

		Run(2f);
		Assert.Contains("Just what I wanted!", DialogTests.Labels());
		Press(Key.Enter);
		Run(1f);
		Assert.Equal(DrinksBlowieScript.NpcStates.Waiting, Blowie.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(Inventory.Inventory);
		Assert.Empty(StandIn.Errors);
	}
}
