// The fight and scene-start jobs: the beats of the music box's beat track (SpectrumDetektor) and
// the beat bonus of a sword hit, the Gamestarter's full health, the tutorial skip icon, the escape
// countdown's killer salsa, the boss title card and the burst's filter. Then fights run by the
// player's and the enemy's own frames: a won fight ending (the arena's next round, the level-up), a
// struck Aminowana attacking back, a Masked Kid walking along the floor to the player, and the
// burst tutorial.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class FightTests : StandInTest
{
	const int EnemyLayer = 9;

	static Texture2D Texture(string Name)
	{
		return new Texture2D(64, 64) { name = Name };
	}

	// The player's Awake looks for the "Main Camera" and its follower; the follower's own frame is
	// not part of these jobs.
	static GameObject CameraObjt()
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Character_Follow>().enabled = false;
		return Cam;
	}

	// The ground, and the player's body standing on it half a unit up at the given X.
	static GameObject Floor(GameObject PlayerObjt, float X)
	{
		GameObject Ground = Root("Floor", "Floor");
		Ground.transform.position = new Vector3(0f, -0.5f, 0f);
		Ground.transform.localScale = new Vector3(20f, 1f, 1f);
		Ground.AddComponent<BoxCollider>();
		PlayerObjt.transform.position = new Vector3(X, 0.5f, 0f);
		PlayerObjt.AddComponent<Rigidbody>();
		return Ground;
	}

	// The player with its movement script; its frame (input, ground checks, HUD) is not run.
	static Explore_Movement Player(out GameObject PlayerObjt)
	{
		PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.AddComponent<BoxCollider>();
		Explore_Movement Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		Explorer.enabled = false;
		return Explorer;
	}

	// A one-second clip made in code: ClicksPerSecond short clicks (10 ms of a fading tone) evenly
	// over silence; none, a silent clip.
	static AudioClip Clicks(string Name, int ClicksPerSecond)
	{
		AudioClip Clip = AudioClip.Create(Name, 44100, 1, 44100, false);
		float[] Samples = new float[44100];
		for (int Click = 0; Click < ClicksPerSecond; Click++)
		{
			for (int i = 0; i < 441; i++)
			{
				Samples[Click * 44100 / ClicksPerSecond + i] = Mathf.Sin(i * 0.15f) * (1f - i / 441f);
			}
		}
		Clip.SetData(Samples, 0);
		return Clip;
	}

	// The beat source: a looping clip of four clicks a second, read in the music box's 32 bands.
	static SpectrumDetektor BeatBox(out GameObject Box)
	{
		Box = Root("Beat Soul", "BeatBox");
		AudioSource Soul = Box.AddComponent<AudioSource>();
		Soul.clip = Clicks("Clicks 240", 4);
		Soul.loop = true;
		SpectrumDetektor Beat = Box.AddComponent<SpectrumDetektor>();
		Beat.NumberOfBands = 32;
		Beat.BeatDuration = 0.1f;
		return Beat;
	}

	// A fighter with what the sword hit reads: power, the ray's reach (Values[41]) and layer, the
	// note multiplier (Values[80]), the note sound and colour, and the hit light and particles.
	static Explore_Movement Fighter(SpectrumDetektor Beat, out GameObject PlayerObjt)
	{
		Explore_Movement Explorer = Player(out PlayerObjt);
		PlayerObjt.AddComponent<AudioSource>().playOnAwake = false;
		PlayerObjt.AddComponent<AudioSource>().playOnAwake = false;
		Explorer.PlayerPower = 4;
		// As the player's exploring frames leave it when a fight starts.
		Explorer.BeatMult = 1f;
		for (int i = 0; i <= 80; i++)
		{
			Explorer.Values.Add(new FloatsBuilder("Value " + i, 0f));
		}
		Explorer.Values[41].ParamValue = 3f;
		Explorer.Values[80].ParamValue = 0.5f;
		Explorer.EnemMask = 1 << EnemyLayer;
		for (int i = 0; i <= 5; i++)
		{
			Explorer.CharacterSounds.Add(new MainCharacterSounds { ClipName = "Sound " + i, Clip = new AudioClip("Sound " + i, 0.2f) });
		}
		Explorer.NoteSounds = new[] { new AudioClip("Note 1", 0.2f) };
		Explorer.NoteColors = new[] { Color.cyan };
		Explorer.PlayerShield = Child(PlayerObjt, "Player Shield");
		Explorer.LightObject = Child(PlayerObjt, "Hit Light");
		Explorer.LightObject.AddComponent<Light>();
		Explorer.SparksEffect = Child(PlayerObjt, "Sparks");
		Explorer.SparksEffect.AddComponent<ParticleSystem>();
		Explorer.SparksEffect.AddComponent<Light>();
		Explorer.Notes1Objt = Child(PlayerObjt, "Notes 1");
		Explorer.Notes1Objt.AddComponent<ParticleSystem>();
		Explorer.Notes2Objt = Child(PlayerObjt, "Notes 2");
		Explorer.Notes2Objt.AddComponent<ParticleSystem>();
		Explorer.SwordParticleObjt = Child(PlayerObjt, "Sword Particles");
		Explorer.SwordParticleObjt.AddComponent<ParticleSystem>();
		// What the player's frame finds by the BeatBox tag.
		Explorer.BeatBox = Beat;
		return Explorer;
	}

	// A grounded enemy on the enemy layer, a unit to the player's right; its own frame is off.
	static EnemyHealthPointsScript Enemy(out GameObject EnemyObjt)
	{
		EnemyObjt = Root("Aminowana", "Enemy");
		EnemyObjt.layer = EnemyLayer;
		EnemyObjt.transform.position = new Vector3(1f, 0f, 0f);
		EnemyObjt.AddComponent<BoxCollider>();
		EnemyHealthPointsScript Enemy = EnemyObjt.AddComponent<EnemyHealthPointsScript>();
		Enemy.enabled = false;
		Enemy.HP = 30;
		return Enemy;
	}

	// A sword hit as the tutorials command it: the ray towards the enemy, then the hit; the damage.
	static int Swing(Explore_Movement Explorer, EnemyHealthPointsScript Enemy)
	{
		int Before = Enemy.HP;
		Explorer.CastHitM(Vector3.right);
		Explorer.NewEnemyHittingMethod(Enemy, Explorer.CharacterSounds[5].Clip, Explorer.PlayerPower);
		return Before - Enemy.HP;
	}

	// The music box as a scene holds it, its Beat Soul playing the beat track that the detector reads;
	// the box starts its tracks once it finds the player.
	[Theory]
	[InlineData(4, 8)]
	[InlineData(0, 0)]
	public void TheMusicBoxBeatTrackBeatsOnEachClickAndASilentOneNever(int ClicksPerSecond, int Beats)
	{
		GameObject Box = Root("Music Box", "MusicBox");
		Box.AddComponent<AudioSource>().clip = new AudioClip("Theme", 120f);
		MusicBoxScript Music = Box.AddComponent<MusicBoxScript>();
		Music.BattleSoul = Child(Box, "Battle Soul").AddComponent<AudioSource>();
		Music.BattleSoul.playOnAwake = false;
		GameObject Soul = Child(Box, "Beat Soul");
		Soul.tag = "BeatBox";
		Music.BeatSoul = Soul.AddComponent<AudioSource>();
		Music.BeatSoul.playOnAwake = false;
		Music.BeatSoul.clip = Clicks("Theme (beat)", ClicksPerSecond);
		SpectrumDetektor Beat = Soul.AddComponent<SpectrumDetektor>();
		Player(out GameObject PlayerObjt);
		Wake(CameraObjt(), Box, PlayerObjt);

		// Two seconds: each beat turns Beated on, and it is off again before the next.
		int Rises = 0;
		bool Was = false;
		for (int Frame = 0; Frame < 120; Frame++)
		{
			StandIn.Step(1f / 60f);
			if (Beat.Beated && !Was)
			{
				Rises++;
			}
			Was = Beat.Beated;
		}
		Assert.Equal(Beats, Rises);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ASwordHitOnTheBeatDoesMoreDamageThanOneOffIt()
	{
		SpectrumDetektor Beat = BeatBox(out GameObject Box);
		EnemyHealthPointsScript Aminowana = Enemy(out GameObject EnemyObjt);
		Explore_Movement Explorer = Fighter(Beat, out GameObject PlayerObjt);
		Wake(CameraObjt(), Box, EnemyObjt, PlayerObjt);

		StandIn.Step(1f / 60f);
		Assert.True(Beat.Beated);
		Assert.Equal(5, Swing(Explorer, Aminowana));

		Run(0.2f);
		Assert.False(Beat.Beated);
		Assert.Equal(4, Swing(Explorer, Aminowana));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheNextClickBeatsAgainAndAKilledBeatServesOneNote()
	{
		SpectrumDetektor Beat = BeatBox(out GameObject Box);
		Beat.KillBeat = true;
		EnemyHealthPointsScript Aminowana = Enemy(out GameObject EnemyObjt);
		Explore_Movement Explorer = Fighter(Beat, out GameObject PlayerObjt);
		Wake(CameraObjt(), Box, EnemyObjt, PlayerObjt);

		StandIn.Step(1f / 60f);
		Assert.Equal(5, Swing(Explorer, Aminowana));
		Assert.False(Beat.Beated);
		Assert.Equal(4, Swing(Explorer, Aminowana));

		// No beat between the clicks; the next click, a quarter second on, beats again.
		Run(0.2f);
		Assert.False(Beat.Beated);
		Run(0.05f);
		Assert.True(Beat.Beated);
		Assert.Equal(5, Swing(Explorer, Aminowana));

		// A song stopped on a beat ends that beat and clicks no more.
		Run(0.25f);
		Assert.True(Beat.Beated);
		Box.GetComponent<AudioSource>().Stop();
		Run(0.2f);
		Assert.False(Beat.Beated);
		Run(0.5f);
		Assert.False(Beat.Beated);
		Assert.Empty(StandIn.Errors);
	}

	// The player set up mid-fight and hurt in the inspector, woken with a Gamestarter or without.
	static PlayerHeatlhScript HurtFighter(out Explore_Movement Explorer, out GameObject PlayerObjt)
	{
		Explorer = Player(out PlayerObjt);
		Explorer.Battle_HUD = Child(PlayerObjt, "Battle HUD");
		Explorer.Battle_Attack_HUD = Child(PlayerObjt, "Battle Attack HUD");
		Explorer.Fight_States = Explore_Movement.Fighting_States.Attacking;
		Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
		PlayerHeatlhScript Lifer = PlayerObjt.AddComponent<PlayerHeatlhScript>();
		Lifer.MaxHealth = 50;
		Lifer.CurrentHealth = 20;
		return Lifer;
	}

	[Fact]
	public void ThePlayerStartsASceneWithAGamestarterAtFullHealthAndOutOfTheFight()
	{
		GameObject Starter = Root("Gamestarter");
		Starter.AddComponent<GameStarterScript>();
		PlayerHeatlhScript Lifer = HurtFighter(out Explore_Movement Explorer, out GameObject PlayerObjt);
		Wake(CameraObjt(), Starter, PlayerObjt);

		Assert.Equal(50, Lifer.CurrentHealth);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, Explorer.Fight_States);
		Assert.Equal(Explore_Movement.Attack_HUD_Objects.Sword, Explorer.Attack_HUD_Select);
		Assert.False(Explorer.Battle_HUD.activeSelf);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void WithoutAGamestarterThePlayerKeepsItsInspectorHealthAndFight()
	{
		PlayerHeatlhScript Lifer = HurtFighter(out Explore_Movement Explorer, out GameObject PlayerObjt);
		Wake(CameraObjt(), PlayerObjt);

		Assert.Equal(20, Lifer.CurrentHealth);
		Assert.Equal(Explore_Movement.Fighting_States.Attacking, Explorer.Fight_States);
		Assert.True(Explorer.Battle_HUD.activeSelf);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheBurstFilterFadesInAsABurstBegins()
	{
		Explore_Movement Explorer = Player(out GameObject PlayerObjt);
		Explorer.Over_State = Explore_Movement.Player_States.Fighting;
		GameObject SecondCam = Root("Secondary Camera", "SecondaryCamera");
		SecondCam.AddComponent<Camera>().enabled = false;
		GameObject Manager = Root("Burst Filter Manager");
		BurstFilterManagerScr Burst = Manager.AddComponent<BurstFilterManagerScr>();
		Burst.Filter = Child(Manager, "Burst Filter").AddComponent<tk2dSprite>();
		Burst.Filter.gameObject.SetActive(false);
		(Burst.TargetOppacity, Burst.LerpSpeed, Burst.ThreshDetect) = (0.6f, 0.2f, 0.01f);
		// Idle as the scene holds it: its OnStart is no message Unity sends.
		Burst.CurrState = BurstFilterManagerScr.Staters.Idle;
		Wake(CameraObjt(), PlayerObjt, SecondCam, Manager);
		Run(0.2f);
		Assert.Equal(BurstFilterManagerScr.Staters.Idle, Burst.CurrState);

		// As a successful burst press leaves the player: bursting, the burst's sword prepping.
		Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Bursting;
		Explorer.Fight_States = Explore_Movement.Fighting_States.PreppingSword;
		Run(0.5f);
		Assert.Equal(BurstFilterManagerScr.Staters.Holding, Burst.CurrState);
		Assert.True(Burst.Filter.gameObject.activeSelf);
		Assert.Equal(0.6f, Burst.Filter.color.a, 1);
		Assert.True(SecondCam.GetComponent<Camera>().enabled);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheTutorialSkipIconWaitsUntilTheTutorialTalks()
	{
		Player(out GameObject PlayerObjt);
		GameObject Tutorial = Root("First Tutorial Manager");
		FirstTutorialManagerScr Tut = Tutorial.AddComponent<FirstTutorialManagerScr>();
		Tut.enabled = false;
		GameObject IconObjt = Root("Tutorial Skip Icon");
		TutSkipGuiScr Icon = IconObjt.AddComponent<TutSkipGuiScr>();
		Icon.TutObjt = Tutorial;
		Icon.KeyboardIcon = Texture("Skip Key");
		Icon.ControllerIcon = Texture("Skip Button");
		Icon.DrawRect = new Rect(900f, 700f, 64f, 64f);
		Icon.UnpressedColor = Color.white;
		Icon.UnpressedAlpha = 0.5f;
		Icon.FadeSpeed = 2f;
		Wake(CameraObjt(), PlayerObjt, Tutorial, IconObjt);

		FirstTutorialManagerScr.Staters[] Waiting =
		{
			FirstTutorialManagerScr.Staters.FindingPlayer,
			FirstTutorialManagerScr.Staters.AwaitingCombat,
			FirstTutorialManagerScr.Staters.AwaitingInCombat
		};
		foreach (FirstTutorialManagerScr.Staters State in Waiting)
		{
			Tut.CurrState = State;
			Run(0.2f);
			Assert.Equal(TutSkipGuiScr.Staters.Inactive, Icon.CurrState);
			Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Texture == Icon.KeyboardIcon);
		}

		Tut.CurrState = FirstTutorialManagerScr.Staters.IntroductionDialog;
		Run(0.2f);
		Assert.Equal(TutSkipGuiScr.Staters.FadingIn, Icon.CurrState);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Texture == Icon.KeyboardIcon);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheKillerSalsaRisesWhenTheCountdownEndsAndKillsThePlayerItTouches()
	{
		PlayerPrefs.SetInt("SalserissimoDefeatedSequence", 1);
		PlayerPrefs.SetFloat("CameraCountdownVal", 0.25f);
		Player(out GameObject PlayerObjt);
		PlayerHeatlhScript Lifer = PlayerObjt.AddComponent<PlayerHeatlhScript>();
		Lifer.enabled = false;
		Lifer.CurrentHealth = 30;
		PlayerObjt.AddComponent<PlayerExperienceTracker>().enabled = false;
		GameObject Ground = Floor(PlayerObjt, 0f);
		// The salsa's pool, the player standing in it.
		GameObject Salsa = Root("Killer Salsa");
		Salsa.transform.position = new Vector3(0f, 0.5f, 0f);
		Salsa.transform.localScale = new Vector3(4f, 1f, 1f);
		Salsa.AddComponent<BoxCollider>().isTrigger = true;
		KillerSalsaScr Killer = Salsa.AddComponent<KillerSalsaScr>();
		Killer.RiseSpeed = 1f;
		GameObject Clock = Root("Volcano Countdown");
		CameraCountDownScr Countdown = Clock.AddComponent<CameraCountDownScr>();
		Countdown.Styler = new GUIStyle();
		Wake(CameraObjt(), Ground, PlayerObjt, Salsa, Clock);

		// Idle while time is left: it stays put and touches harmlessly.
		Run(0.1f);
		Assert.Equal(KillerSalsaScr.Staters.Idle, Killer.CurrState);
		Assert.Equal(0.5f, Salsa.transform.position.y);
		Assert.Equal(30, Lifer.CurrentHealth);

		Run(0.3f);
		Assert.Equal(KillerSalsaScr.Staters.Rising, Killer.CurrState);
		Assert.False(Countdown.enabled);
		float Risen = Salsa.transform.position.y;
		Run(0.5f);
		Assert.True(Salsa.transform.position.y > Risen);
		Assert.Equal(0, Lifer.CurrentHealth);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheSceneTitleShowsOnEnteringEndsByItselfAndShowsAgainOnTheNextEntry()
	{
		GameObject TitleObjt = Root("Scene Title Gui");
		GeneralBossTitleGuiScr Title = TitleObjt.AddComponent<GeneralBossTitleGuiScr>();
		Title.enabled = false;
		Title.TitleTexture = Texture("Volcano Title");
		Title.DrawRect = new Rect(312f, 100f, 400f, 100f);
		Title.FadeTime = 0.2f;
		Title.HoldTime = 0.3f;
		GameObject Trigger = Root("Scene Title Trigger");
		Trigger.AddComponent<BoxCollider>().isTrigger = true;
		SceneTitleManagerScr Manager = Trigger.AddComponent<SceneTitleManagerScr>();
		Manager.TitleScr = Title;
		GameObject PlayerObjt = Root("Main Character", "Player");
		PlayerObjt.AddComponent<BoxCollider>();
		GameObject Ground = Floor(PlayerObjt, -3f);
		Trigger.transform.position = new Vector3(0f, 0.5f, 0f);
		Wake(TitleObjt, Trigger, Ground, PlayerObjt);

		StandIn.Step(1f / 60f);
		Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);

		PlayerObjt.transform.position = new Vector3(0f, 0.5f, 0f);
		Run(0.3f);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture && d.Color.a == 1f);
		Run(0.5f);
		Assert.False(Title.enabled);
		Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);

		// Staying inside shows it no more; leaving and coming back does.
		Run(0.5f);
		Assert.False(Title.enabled);
		PlayerObjt.transform.position = new Vector3(-3f, 0.5f, 0f);
		Run(0.1f);
		PlayerObjt.transform.position = new Vector3(0f, 0.5f, 0f);
		Run(0.1f);
		Assert.True(Title.enabled);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);
		Assert.Empty(StandIn.Errors);
	}

	// Fights run by the player's and the enemy's own frames ---------------------------------------

	// The listener: W S A D move, J is the sword (button 2), Z and C the burst's two buttons (4, 5).
	static GameObject FightListener()
	{
		KeyBindingListBuilder Bindings = ScriptableObject.CreateInstance<KeyBindingListBuilder>();
		string[] Keys = { "W", "S", "A", "D" };
		for (int Part = 1; Part <= 4; Part++)
		{
			Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr
			{
				BindingName = "Primary Movement Axis", KeyboardDefault = Keys[Part - 1], OverBindIndex = 0, SpecificBindIndex = Part
			});
		}
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 2", KeyboardDefault = "J", OverBindIndex = 11, SpecificBindIndex = 1 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 4", KeyboardDefault = "Z", OverBindIndex = 12, SpecificBindIndex = 1 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 5", KeyboardDefault = "C", OverBindIndex = 13 });
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;
		return Listener;
	}

	// A level to fight in, the sword unlocked, awake: the listener, the camera (its follower, its
	// end-of-fight banner of one word and no slide, its burst filter, whose fades are not part of
	// these jobs), the Item Database, the music and beat boxes and a long floor.
	internal static void FightLevel()
	{
		PlayerPrefs.SetInt("CanUseSword", 1);
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Camera>();
		Cam.AddComponent<Character_Follow>();
		Cam.AddComponent<BurstFilterManagerScr>().enabled = false;
		CombatEnderEffectScr Banner = Cam.AddComponent<CombatEnderEffectScr>();
		Banner.enabled = false;
		Banner.Values.AddRange(Enumerable.Range(0, 13).Select(i => new FloatsBuilder("Value " + i, 0f)));
		Banner.WordsArray.Add(new Textures2DListBuilder
		{
			Words = "Win", UpperTextures = new[] { Texture("Win Top") }, LowerTextures = new[] { Texture("Win Bottom") }, WordSizeRect = new Rect(0f, 0f, 200f, 50f)
		});
		GameObject Data = Root("Item Database", "Item Database");
		Data.AddComponent<AudioSource>();
		Data.AddComponent<DialogCurveHolder>().BounceCurve = new AnimationCurve();
		GameObject Music = Root("Music Box", "MusicBox");
		Music.AddComponent<MusicBoxScript>().enabled = false;
		BeatBox(out GameObject Beat);
		GameObject Floor = Root("Floor", "Floor");
		Floor.transform.position = new Vector3(0f, -0.5f, 0f);
		Floor.transform.localScale = new Vector3(40f, 1f, 4f);
		Floor.AddComponent<BoxCollider>();
		Wake(FightListener(), Cam, Data, Music, Beat, Floor);
	}

	// The player as the level spawns it, standing on the floor at X, its own frame running, with a
	// sword of 5, 50 health and 20 XP to its next level; awake.
	internal static Explore_Movement Hero(float X)
	{
		GameObject PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.transform.position = new Vector3(X, 1f, 0f);
		PlayerObjt.AddComponent<CapsuleCollider>();
		PlayerObjt.AddComponent<Rigidbody>();
		PlayerObjt.AddComponent<tk2dSprite>();
		// The stances (Anims 0 and 1, and 85 in a burst) loop, as in the game's library; the other
		// clips are one-frame blanks.
		PlayerObjt.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation
		{
			clips = new[] { 0, 1, 85 }.Select(i => new tk2dSpriteAnimationClip { name = "Clip " + i, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } }).ToArray()
		};
		PlayerObjt.AddComponent<AudioSource>();
		PlayerObjt.AddComponent<AudioSource>();
		PlayerObjt.AddComponent<MeshRenderer>();
		PlayerInventory Inventory = PlayerObjt.AddComponent<PlayerInventory>();
		Inventory.BounceVals.AddRange(Enumerable.Range(0, 14).Select(i => new FloatsBuilder("Bounce " + i, 0f)));
		Inventory.enabled = false;
		DialogBox(PlayerObjt);
		PlayerObjt.AddComponent<PlayerDialogHolder>();
		HudAlphaManager Hud = PlayerObjt.AddComponent<HudAlphaManager>();
		Hud.enabled = false;
		Hud.Values.AddRange(Enumerable.Range(0, 5).Select(i => new FloatsBuilder("Hud " + i, 0f)));
		PlayerObjt.AddComponent<MultiVolumeSetter>();
		PlayerExperienceTracker Tracker = PlayerObjt.AddComponent<PlayerExperienceTracker>();
		Tracker.RequiredEXP = 20;
		Tracker.LevelUpPrefab = StandIn.NewPrefab("Level Up Fab").transform;
		Tracker.Sourcer = PlayerObjt.AddComponent<AudioSource>();
		Tracker.VictorySound = new AudioClip("Victory", 0.5f);
		Tracker.LevelUpLoopStartSound = new AudioClip("Level Up", 0.5f);
		PlayerHeatlhScript Health = PlayerObjt.AddComponent<PlayerHeatlhScript>();
		Health.MaxHealth = 50;
		Health.CurrentHealth = 50;
		Health.enabled = false;
		PlayerObjt.AddComponent<PlayerBurstEnergyManagerScr>().MeterObjt = Child(PlayerObjt, "Burst Meter");
		Explore_Movement Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		Explorer.Values.AddRange(Enumerable.Range(0, 108).Select(i => new FloatsBuilder("Value " + i, 0f)));
		// The stick's dead zone, the fall's gravity and terminal speed, the sword's reach, the
		// approach's end (3 from the enemy) and leash, and the probe ahead on the way.
		Explorer.Values[74].ParamValue = 0.5f;
		Explorer.Values[55].ParamValue = 1f;
		Explorer.Values[60].ParamValue = 0.1f;
		Explorer.Values[41].ParamValue = 4f;
		Explorer.Values[40].ParamValue = 3f;
		Explorer.Values[81].ParamValue = 6f;
		Explorer.Values[72].ParamValue = 0.5f;
		Explorer.BattleEndDistance = 4f;
		Explorer.PlayerPower = 5;
		Explorer.MaxBurstEnergy = 100f;
		Explorer.GroundMask = ~0;
		Explorer.GroundDiff = 1.1f;
		Explorer.EnemMask = 1 << EnemyLayer;
		Explorer.Anims.AddRange(Enumerable.Range(0, 138).Select(i => new StringsBuilder("Anim " + i, "Clip " + i)));
		Explorer.CharacterSounds.AddRange(Enumerable.Range(0, 61).Select(i => new MainCharacterSounds { ClipName = "Sound " + i, Clip = new AudioClip("Sound " + i, 0.2f) }));
		Explorer.NoteSounds = new[] { new AudioClip("Note 1", 0.2f) };
		Explorer.NoteColors = new[] { Color.cyan };
		foreach (string Part in new[] { "Left Dust", "Right Dust" })
		{
			Child(PlayerObjt, Part).AddComponent<tk2dSpriteAnimator>();
		}
		Explorer.LeftDust = PlayerObjt.transform.Find("Left Dust").gameObject;
		Explorer.RightDust = PlayerObjt.transform.Find("Right Dust").gameObject;
		Explorer.LeftDuster = StandIn.NewPrefab("Left Dust Fab").transform;
		Explorer.RightDuster = StandIn.NewPrefab("Right Dust Fab").transform;
		Explorer.PlayerShield = Child(PlayerObjt, "Player Shield");
		Explorer.PlayerShield.AddComponent<PlayerShieldScr>().enabled = false;
		Explorer.PlayerShield.SetActive(false);
		Explorer.LightObject = Child(PlayerObjt, "Hit Light");
		Explorer.LightObject.AddComponent<Light>();
		Explorer.SparksEffect = Child(PlayerObjt, "Sparks");
		Explorer.SparksEffect.AddComponent<ParticleSystem>();
		Explorer.SparksEffect.AddComponent<Light>();
		Explorer.Notes1Objt = Child(PlayerObjt, "Notes 1");
		Explorer.Notes1Objt.AddComponent<ParticleSystem>();
		Explorer.Notes2Objt = Child(PlayerObjt, "Notes 2");
		Explorer.Notes2Objt.AddComponent<ParticleSystem>();
		Explorer.SwordParticleObjt = Child(PlayerObjt, "Sword Particles");
		Explorer.SwordParticleObjt.AddComponent<ParticleSystem>();
		Explorer.Poisontier = Child(PlayerObjt, "Potions Getter");
		Explorer.Poisontier.AddComponent<TextMesh>();
		Explorer.Poisontier.AddComponent<AmountOfPotionsGetter>();
		Explorer.RunnersText = Child(PlayerObjt, "Runners").AddComponent<TextMesh>();
		// The battle HUD with its pieces: the talk icon, the tap prompt and the burst prompt, which
		// slides in from below.
		Explorer.Battle_HUD = Child(PlayerObjt, "Battle HUD");
		Explorer.Battle_HUD.AddComponent<FixInY>();
		Explorer.Battle_Attack_HUD = Child(PlayerObjt, "Battle Attack HUD");
		Explorer.SlingObjts = Child(PlayerObjt, "Sling");
		Explorer.Dialog = Child(Explorer.Battle_HUD, "Combat Talk Icon");
		Explorer.Dialog.AddComponent<tk2dSpriteAnimator>();
		Explorer.Dialog.AddComponent<CombatTalkIconScr>();
		Explorer.StickedTapPresser = Child(Explorer.Battle_HUD, "Tap Presser");
		Explorer.BurstInputObjt = Child(Explorer.Battle_HUD, "Burst Input");
		Explorer.BurstInputObjt.AddComponent<tk2dSprite>();
		Explorer.BurstInputObjt.AddComponent<BurstInputOppacityScr>();
		CombatHudPieceMoverScr Mover = Explorer.BurstInputObjt.AddComponent<CombatHudPieceMoverScr>();
		(Mover.Explorer, Mover.StartPos, Mover.EndPos, Mover.Speed) = (Explorer, new Vector3(0.5f, -3f, 0f), new Vector3(0.5f, -2f, 0f), 0.2f);
		Explorer.BeatMultNumbers = new GameObject[0];
		Explorer.BurstStartFab = StandIn.NewPrefab("Burst Start Fab").transform;
		Explorer.BurstParticlesFab = StandIn.NewPrefab("Burst Particles Fab").transform;
		Explorer.RushSlashFab = StandIn.NewPrefab("Rush Slash Fab").transform;
		Wake(PlayerObjt);
		return Explorer;
	}

	// An Aminowana standing on the floor at X, 30 HP, worth 10 XP; one attack of 5 every 0.2 to 0.3
	// s when Armed. Its box is what the player bumps into, its capsule what the sword hits.
	static EnemyHealthPointsScript Aminowana(GameObject EnemyObjt, float X, bool Armed = false)
	{
		EnemyObjt.tag = "Enemy";
		EnemyObjt.layer = EnemyLayer;
		EnemyObjt.transform.position = new Vector3(X, 0.5f, 0f);
		EnemyObjt.AddComponent<CapsuleCollider>().height = 1f;
		EnemyObjt.AddComponent<BoxCollider>();
		EnemyObjt.AddComponent<Rigidbody>();
		EnemyObjt.AddComponent<AudioSource>();
		EnemyObjt.AddComponent<tk2dSprite>();
		EnemyObjt.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation();
		EnemyObjt.AddComponent<DialogScript>().enabled = false;
		EnemyObjt.AddComponent<BonusValues>();
		EnemyHealthPointsScript Enemy = EnemyObjt.AddComponent<EnemyHealthPointsScript>();
		Enemy.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;
		Enemy.HP = 30;
		Enemy.AttackPower = 5;
		Enemy.ShieldPrefab = StandIn.NewPrefab("Shield Fab").transform;
		Enemy.Anims.AddRange(Enumerable.Range(0, 16).Select(i => new StringsBuilder("Anim " + i, "Aminowana " + i)));
		Enemy.Values.AddRange(Enumerable.Range(0, 5).Select(i => new FloatsBuilder("Value " + i, 0f)));
		Enemy.AttackTimes = new[] { 0.2f, 0.3f };
		if (Armed)
		{
			Enemy.MaxStamina = 10;
			Enemy.Attacks.Add(new EnemyAttacksBuilder
			{
				AttackName = "Bite", PreAttackAnimLeft = "Bite Hint L", PreAttackAnimRight = "Bite Hint R", AttackAnimLeft = "Bite L", AttackAnimRight = "Bite R",
				HintSound = new AudioClip("Bite Hint", 0.2f), AttackSound = new AudioClip("Bite", 0.2f), Damage = 5,
				AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded },
				CancellingAttacks = new Explore_Movement.Attack_HUD_Objects[0], NegatingAttacks = new Explore_Movement.Attack_HUD_Objects[0]
			});
		}
		DeadEnemyScript Dead = EnemyObjt.AddComponent<DeadEnemyScript>();
		Dead.enabled = false;
		Dead.GivenEXP = 10;
		return Enemy;
	}

	static void DialogBox(GameObject Objt)
	{
		Objt.AddComponent<DialogIconScript>().enabled = false;
		Objt.AddComponent<DialogBoxScript>().enabled = false;
		Objt.AddComponent<DialogScript>().enabled = false;
	}

	// Talks of one line each, as the inspector holds them: no list or array left null.
	static List<DialogPrefChooserScript> Talks(params string[] Lines)
	{
		return Lines.Select(Line =>
		{
			DialogBuilder Said = (DialogBuilder)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(DialogBuilder));
			(Said.FirstLineColorChangers, Said.SecondLineColorChangers, Said.ThirdLineColorChangers) = (new(), new(), new());
			(Said.AblingObjts, Said.DisablingObjts, Said.Sounds) = (new GameObject[0], new GameObject[0], new AudioClip[0]);
			(Said.Name, Said.Line1, Said.Line2, Said.Line3) = ("Host", Line, "", "");
			return new DialogPrefChooserScript(new List<DialogBuilder> { Said });
		}).ToList();
	}

	// Runs until the talk opens, reads it for Reading seconds, then closes it as a press would.
	static void NextTalk(DialogScript Talk, float Reading = 0f)
	{
		Assert.True(RunUntil(() => Talk.enabled, 3f));
		Run(Reading);
		Talk.EndItM();
	}

	// The player walked up to the enemy, its body meeting the enemy's box; both start the fight.
	static void Touch(Explore_Movement Explorer, EnemyHealthPointsScript Enemy)
	{
		Explorer.transform.position = new Vector3(Enemy.transform.position.x - 0.95f, Explorer.transform.position.y, 0f);
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Fighting, 0.1f));
	}

	// A touch, the approach to the fighting distance and a killing swing of the sword (J); then
	// up to 2 s for the fight to end, and a moment more.
	static void Win(Explore_Movement Explorer, EnemyHealthPointsScript Enemy)
	{
		Touch(Explorer, Enemy);
		Assert.True(RunUntil(() => Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting, 2f));
		Press(Key.J);
		Assert.True(RunUntil(() => Enemy.HP <= 0, 1f));
		RunUntil(() => Explorer.Over_State != Explore_Movement.Player_States.Fighting, 2f);
		Run(0.1f);
	}

	// The arena as a level holds it, round its centre (x 0, 3 each way): its trigger and talks, the
	// lift, the castle and three rounds, an Aminowana at x 2 in the first and at x -2 in the second.
	static ArenaFirstScript ArenaScene(out EnemyHealthPointsScript First, out EnemyHealthPointsScript Second)
	{
		GameObject Objt = Root("Arena");
		Objt.transform.localScale = new Vector3(6f, 4f, 4f);
		Objt.AddComponent<BoxCollider>().isTrigger = true;
		DialogBox(Objt);
		ArenaFirstScript Arena = Objt.AddComponent<ArenaFirstScript>();
		Arena.Dialogs = Talks("Round one!", "Round two!", "Round three!", "You won!");
		// 0 and 1: the lift's top and bottom, 2 its speed, 3 the arena's half-width.
		float[] Values = { 0f, -0.5f, 5f, 3f, 0f, 0f, 0f };
		Arena.Values.AddRange(Values.Select(v => new FloatsBuilder("Value", v)));
		Arena.AuClips.AddRange(Enumerable.Range(0, 4).Select(i => new AudioClipsBuilder { ClipName = "Arena " + i, Clip = new AudioClip("Arena " + i, 0.2f) }));
		Arena.Platform = Root("Lift");
		Arena.PlatAuSource = Arena.Platform.AddComponent<AudioSource>();
		Arena.LeavingCastle = Root("Leaving Castle");
		Arena.LeavingCastle.AddComponent<tk2dSprite>();
		Arena.YanoPapiTalker = Root("Yano Papi");
		Arena.FinalDialogCameraMover = Root("Final Talk Camera");
		Arena.Enemies = new GameObject[3];
		EnemyHealthPointsScript[] Foes = new EnemyHealthPointsScript[2];
		for (int Round = 0; Round < 3; Round++)
		{
			// Each group waits in the pit below the lift until its round.
			Arena.Enemies[Round] = Root("Round " + (Round + 1));
			Arena.Enemies[Round].transform.position = new Vector3(0f, -0.5f, 0f);
			Arena.Enemies[Round].AddComponent<ArenaRoundScript>().ArenaScr = Arena;
			if (Round < 2)
			{
				Foes[Round] = Aminowana(Child(Arena.Enemies[Round], "Aminowana"), Round == 0 ? 2f : -2f);
				Foes[Round].transform.localPosition = new Vector3(Foes[Round].transform.localPosition.x, 0.5f, 0f);
				Foes[Round].HP = 5;
			}
		}
		(First, Second) = (Foes[0], Foes[1]);
		Wake(Objt, Arena.Platform, Arena.LeavingCastle, Arena.YanoPapiTalker);
		return Arena;
	}

	// Closes the arena's talk for the next round, then waits until the round's foes stand ready.
	static void NextRound(ArenaFirstScript Arena)
	{
		NextTalk(Arena.GetComponent<DialogScript>());
		Assert.True(RunUntil(() => Arena.CurrState == ArenaFirstScript.ArenaStates.Fighting, 2f));
	}

	[Fact]
	public void AWonFightEndsTheArenaCallsItsNextRoundAndTheWinThatFillsTheLevelStartsTheLevelUp()
	{
		FightLevel();
		ArenaFirstScript Arena = ArenaScene(out EnemyHealthPointsScript First, out EnemyHealthPointsScript Second);
		Explore_Movement Explorer = Hero(-4f);
		PlayerExperienceTracker Tracker = Explorer.GetComponent<PlayerExperienceTracker>();
		Run(0.1f);
		// The player walks into the arena.
		Explorer.transform.position = new Vector3(0f, 1f, 0f);
		NextRound(Arena);

		// The first win (10 of the 20 XP the level needs) ends the fight.
		Win(Explorer, First);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.False(Explorer.Battle_HUD.activeSelf);
		Assert.Equal(10, Tracker.LevelEXP);
		Assert.Equal(ArenaFirstScript.ArenaStates.AfterFight, Arena.CurrState);

		// The player out of the arena (walked off to the left) calls round 2; its win fills the
		// level, and the level-up starts.
		Explorer.transform.position = new Vector3(-4f, 1f, 0f);
		NextRound(Arena);
		Assert.Equal(1, Arena.RoundCounter);
		Win(Explorer, Second);
		Assert.True(RunUntil(() => Tracker.CurrState == PlayerExperienceTracker.Staters.IntroMaking, 2f));
		Assert.Equal(Explore_Movement.Player_States.Other, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AStruckAminowanaAnswersAndThenGoesBackToItsOwnAttacks()
	{
		FightLevel();
		GameObject EnemyObjt = Root("Aminowana");
		EnemyHealthPointsScript Amino = Aminowana(EnemyObjt, 2f, true);
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);
		PlayerHeatlhScript Health = Explorer.GetComponent<PlayerHeatlhScript>();
		Touch(Explorer, Amino);
		Assert.True(RunUntil(() => Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting, 2f));

		// Struck once while friendly, it answers in kind at once.
		Press(Key.J);
		Assert.True(RunUntil(() => Amino.CurrCombatState == EnemyHealthPointsScript.CombatStates.Responding, 1f));
		Assert.Equal(45, Health.CurrentHealth);

		// Then it takes up its own cycle again, up to a bite that lands.
		List<EnemyHealthPointsScript.CombatStates> Seen = new List<EnemyHealthPointsScript.CombatStates> { Amino.CurrCombatState };
		for (float t = 0f; t < 3f && Health.CurrentHealth == 45; t += 1f / 60f)
		{
			StandIn.Step(1f / 60f);
			if (Seen.Last() != Amino.CurrCombatState)
			{
				Seen.Add(Amino.CurrCombatState);
			}
		}
		Assert.Equal(new[] { EnemyHealthPointsScript.CombatStates.Responding, EnemyHealthPointsScript.CombatStates.Prepping,
			EnemyHealthPointsScript.CombatStates.Hinting, EnemyHealthPointsScript.CombatStates.Attacking }, Seen);
		Assert.True(Health.CurrentHealth < 45);
		Assert.Empty(StandIn.Errors);
	}

	// A Masked Kid chasing within 4 of its spot on the floor, 3 to the player's right: its walk clip
	// (Anims 5) freezes its Y and Z, and it walks by its own velocity along the floor until its box
	// meets the player, which starts the fight.
	[Fact]
	public void AWalkingMaskedKidWalksAlongTheFloorToThePlayerAndItsTouchStartsTheFight()
	{
		FightLevel();
		GameObject EnemyObjt = Root("Masked Kid");
		EnemyHealthPointsScript Kid = Aminowana(EnemyObjt, 3f);
		Kid.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.MaskedKid;
		(Kid.CanChase, Kid.DistanceDiff, Kid.HeighDiff, Kid.ChaseSpeed) = (true, 4f, 2f, 2f);
		Kid.Values.AddRange(Enumerable.Range(5, 12).Select(i => new FloatsBuilder("Value " + i, 0f)));
		EnemyObjt.GetComponent<tk2dSpriteAnimator>().Library.clips = new[] { new tk2dSpriteAnimationClip { name = Kid.Anims[5].Text, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } } };
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);

		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Fighting, 2f));
		Assert.Same(EnemyObjt, Explorer.TouchedEnemy);
		Assert.True(Kid.InCombat);
		Assert.Equal(1f, EnemyObjt.transform.position.x, 2);
		Assert.Equal(0.5f, EnemyObjt.transform.position.y, 3);
		Assert.Empty(StandIn.Errors);
	}

	// The burst tutorial as its level holds it, for the fight with Enemy: its six talks, its
	// tunings (the prompt's arrival margin 0.05, the meter shown 0.2 s later, 0.3 s to press the
	// two burst buttons together, two burst swings, 0.2 s before the last talk), the camera anchor,
	// the talk box and the sword target; awake.
	static SixthTutorialManagerScr BurstTutorial(EnemyHealthPointsScript Enemy)
	{
		GameObject Objt = Root("Sixth Tutorial Manager");
		SixthTutorialManagerScr Tut = Objt.AddComponent<SixthTutorialManagerScr>();
		Tut.EnablingPref = "SixthTutorial";
		Tut.Dialogs = Talks("Watch this!", "Your burst!", "Your meter!", "Now strike!", "Well done!", "Off you go!");
		float[] Values = { 0f, 0f, 0f, 0.05f, 0.2f, 0f, 0f, 0.3f, 0f, 1f, 0.2f };
		Tut.Values.AddRange(Values.Select(v => new FloatsBuilder("Value", v)));
		Tut.ArrowPosOffsets = new Vector2[3];
		Tut.TutorialEnemy = Enemy.gameObject;
		Tut.AnchorObjt = Child(Objt, "Camera Anchor");
		Tut.DialogObjt = Root("Tutorial Dialog");
		DialogBox(Tut.DialogObjt);
		GameObject Limiters = Root("Combat Limiters");
		Tut.LimitersManager = Limiters.AddComponent<CombatLimitersManagerScr>();
		Tut.LimitersManager.enabled = false;
		Tut.LimitersManager.SwordAbler = Child(Limiters, "Sword Abler").AddComponent<CombatObjtAblerScr>();
		Tut.LimitersManager.SwordAbler.enabled = false;
		Tut.LimitersManager.SwordAbler.TargetObjt = Child(Limiters, "Sword Target");
		Wake(Objt, Tut.DialogObjt, Limiters);
		return Tut;
	}

	[Fact]
	public void TheBurstTutorialRunsFromTheFightToItsEndWithAnEmptyMeterAtTheStart()
	{
		PlayerPrefs.SetInt("SixthTutorial", 1);
		FightLevel();
		GameObject EnemyObjt = Root("Aminowana");
		EnemyHealthPointsScript Amino = Aminowana(EnemyObjt, 2f);
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);
		SixthTutorialManagerScr Tut = BurstTutorial(Amino);
		DialogScript Talk = Tut.DialogObjt.GetComponent<DialogScript>();
		Run(0.1f);
		Assert.Equal(0f, Explorer.CurrBurstEnergy);

		// D held walks the player into the enemy and the fight starts; once the approach is done
		// the tutorial takes the fight over and talks, each talk read for 6 s.
		StandIn.Keys.Hold(Key.D);
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Fighting, 2f));
		StandIn.Keys.Release(Key.D);
		Assert.True(RunUntil(() => Tut.CurrState == SixthTutorialManagerScr.Staters.IntroductionDialog, 2f));
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, Explorer.Fight_States);
		float Start = Time.time;
		NextTalk(Talk, 6f);
		// The burst prompt slides in and the meter is shown, each with its talk; then the meter fills.
		NextTalk(Talk, 6f);
		NextTalk(Talk, 6f);
		Assert.True(RunUntil(() => Tut.CurrState == SixthTutorialManagerScr.Staters.AwaitingBurstInput, 1f));
		Assert.Equal(Explorer.MaxBurstEnergy, Explorer.CurrBurstEnergy);

		// Z and C together enter the burst; each J is a rush slash that hits the enemy, then the last
		// two talks.
		StandIn.Keys.Press(Key.Z);
		StandIn.Keys.Press(Key.C);
		StandIn.Step(1f / 60f);
		StandIn.Keys.Release(Key.Z);
		StandIn.Keys.Release(Key.C);
		NextTalk(Talk, 6f);
		for (int Slash = 0; Slash < 2; Slash++)
		{
			int HP = Amino.HP;
			Assert.True(RunUntil(() => Tut.CurrState == SixthTutorialManagerScr.Staters.InBurstInput, 1f));
			Press(Key.J);
			Assert.True(Amino.HP < HP);
		}
		NextTalk(Talk, 6f);
		NextTalk(Talk, 6f);
		Assert.True(RunUntil(() => !Tut.gameObject.activeSelf, 1f));
		Assert.True(Time.time - Start >= 30f);
		Assert.Equal(1f, Explorer.transform.position.y, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("SixthTutorial"));
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, Explorer.Fight_States);
		Assert.Equal(Explore_Movement.PlayerBattleStates.Grounded, Explorer.CurrBattleState);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, Amino.CurrCombatState);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheEscapeCountdownShowsTheWholeMinuteWhenTheSecondsRoundUpToSixty()
	{
		PlayerPrefs.SetInt("SalserissimoDefeatedSequence", 1);
		PlayerPrefs.SetFloat("CameraCountdownVal", 120.1f);
		Player(out GameObject PlayerObjt);
		PlayerObjt.AddComponent<PlayerExperienceTracker>().enabled = false;
		GameObject Clock = Root("Volcano Countdown");
		Clock.AddComponent<CameraCountDownScr>().Styler = new GUIStyle();
		Wake(CameraObjt(), PlayerObjt, Clock);

		// About 119.8 seconds left: two whole minutes once rounded.
		Run(0.3f);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Text == "02:00");
		Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Text == "01:60");
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheEscapeCountdownsCameraWobbleKeepsSwingingAroundTheCamerasOwnHeight()
	{
		PlayerPrefs.SetInt("SalserissimoDefeatedSequence", 1);
		PlayerPrefs.SetFloat("CameraCountdownVal", 60f);
		Player(out GameObject PlayerObjt);
		PlayerObjt.AddComponent<PlayerExperienceTracker>().enabled = false;
		GameObject Cam = CameraObjt();
		Character_Follow Follower = Cam.GetComponent<Character_Follow>();
		Follower.Heigh_for_Explore = 0.8f;
		// Base, step, two steps a wobble, 0.05 s a step, 0.1 up and down.
		float[] Values = { 0f, 0f, 2f, 0.05f, 0.1f };
		Cam.AddComponent<CameraShakerScript>().Values.AddRange(Values.Select((v, i) => new FloatsBuilder("Value " + i, v)));
		GameObject Clock = Root("Volcano Countdown");
		Clock.AddComponent<CameraCountDownScr>().Styler = new GUIStyle();
		Wake(Cam, PlayerObjt, Clock);

		for (int i = 0; i < 12; i++)
		{
			Run(0.1f);
			Assert.InRange(Follower.Heigh_for_Explore, 0.69f, 0.91f);
		}
		Assert.Empty(StandIn.Errors);
	}

	// The level's camera follower runs before the level spawns the player: it waits for the player
	// without an error, and takes it up once it is there.
	[Fact]
	public void TheCameraFollowerWaitsForALateSpawnedPlayerWithoutAnErrorAndThenTakesItUp()
	{
		FightLevel();
		Character_Follow Follow = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		Run(0.5f);
		Assert.Null(Follow.Deeper);
		Explore_Movement Explorer = Hero(0f);
		Assert.True(RunUntil(() => Follow.Character_Pos != null, 1f));
		Assert.Same(Explorer, Follow.Deeper);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void HoldingTheSkipKeyForThreeSecondsSkipsTheFirstTutorialWhileItsJumpPromptFreezesTimeAndGivesTheTimeBack()
	{
		PlayerPrefs.SetInt("FirstTutorial", 1);
		FightLevel();
		GameObject EnemyObjt = Root("Aminowana");
		EnemyHealthPointsScript Amino = Aminowana(EnemyObjt, 2f, true);
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);
		// The first tutorial: its first talk, the slow-down of its prompts (0.2), the camera anchor,
		// the talk box and the three ablers it grants.
		GameObject Objt = Root("First Tutorial Manager");
		FirstTutorialManagerScr Tut = Objt.AddComponent<FirstTutorialManagerScr>();
		Tut.EnablingPref = "FirstTutorial";
		Tut.Dialogs = Talks("Hi!");
		Tut.Values.AddRange(new[] { 1f, 0.2f }.Select(v => new FloatsBuilder("Value", v)));
		Tut.TutorialEnemy = EnemyObjt;
		Tut.AnchorObjt = Child(Objt, "Camera Anchor");
		Tut.DialogObjt = Root("Tutorial Dialog");
		DialogBox(Tut.DialogObjt);
		GameObject Limiters = Root("Combat Limiters");
		Tut.LimitersManager = Limiters.AddComponent<CombatLimitersManagerScr>();
		Tut.LimitersManager.enabled = false;
		CombatObjtAblerScr[] Ablers = new[] { "Sword", "Jump", "Duck" }.Select(Name =>
		{
			GameObject Abler = Child(Limiters, Name + " Abler");
			Abler.AddComponent<tk2dSprite>();
			CombatObjtAblerScr Scr = Abler.AddComponent<CombatObjtAblerScr>();
			Scr.TargetObjt = Child(Limiters, Name + " Target");
			Scr.TargetObjt.AddComponent<tk2dSprite>();
			// Its prompt's fade in, flash and fade out.
			Scr.Values.AddRange(new[] { 0f, 0f, 0f, 0.1f, 0.2f, 0.1f }.Select(v => new FloatsBuilder("Value", v)));
			return Scr;
		}).ToArray();
		(Tut.LimitersManager.SwordAbler, Tut.LimitersManager.JumpAbler, Tut.LimitersManager.DuckAbler) = (Ablers[0], Ablers[1], Ablers[2]);
		Wake(Objt, Tut.DialogObjt, Limiters);
		StandIn.Keys.Hold(Key.D);
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Fighting, 2f));
		StandIn.Keys.Release(Key.D);
		Assert.True(RunUntil(() => Tut.CurrState == FirstTutorialManagerScr.Staters.IntroductionDialog, 2f));

		// The jump step's hint clip ends: the bite starts slowed, and time stops at its damage frame.
		Tut.CurrState = FirstTutorialManagerScr.Staters.AminowanaHinting1;
		EnemyObjt.GetComponent<tk2dSpriteAnimator>().Play(Amino.Attacks[0].PreAttackAnimLeft);
		Assert.True(RunUntil(() => Tut.CurrState == FirstTutorialManagerScr.Staters.JumpDodgingInputting && Time.timeScale == 0f, 1f));

		// Enter held for 3 s skips the tutorial, and time runs again.
		StandIn.Keys.Hold(Key.Enter);
		Assert.True(RunUntil(() => !Objt.activeSelf, 4f));
		StandIn.Keys.Release(Key.Enter);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTutorial"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void APoisonedPlayerWhoIsBurntTakesOnlyTheBurnsTicksNotThePoisonsToo()
	{
		FightLevel();
		Explore_Movement Explorer = Hero(0f);
		GameObject PlayerObjt = Explorer.gameObject;
		// The low-health warning, off; added to the awake player, its beat has started, so it gets its sound.
		LowHealthScript Warning = PlayerObjt.AddComponent<LowHealthScript>();
		(Warning.Source, Warning.DangerSound, Warning.TilingTime) = (PlayerObjt.GetComponent<AudioSource>(), new AudioClip("Danger", 0.2f), 1f);
		Warning.enabled = false;
		PlayerHeatlhScript Health = PlayerObjt.GetComponent<PlayerHeatlhScript>();
		Health.FractionDanger = 4;
		// Poison takes 2 and a burn 3, each once a second, and both last far longer than the test.
		Health.StatusBuilders.Add(new StatusesBuilder { Status = PlayerHeatlhScript.Statuses.Poisoned, StatusParticles = Child(PlayerObjt, "Poison"), StatusWaitTime = 1f, StatusDamage = 2, StatusColor = Color.green });
		Health.StatusBuilders.Add(new StatusesBuilder { Status = PlayerHeatlhScript.Statuses.Burnt, StatusParticles = Child(PlayerObjt, "Burn"), StatusWaitTime = 1f, StatusDamage = 3, StatusColor = Color.red });
		(Health.MinPoisonedTime, Health.MaxPoisonedTime, Health.MinBurnedTime, Health.MaxBurnedTime) = (10f, 10f, 10f, 10f);
		Health.enabled = true;
		Run(0.1f);

		Health.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
		Run(0.5f);
		Assert.Equal(50, Health.CurrentHealth);

		// Burnt straight from poisoned: in 2.2 s the burn ticks twice, and the poison no more.
		Health.CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
		Run(2.2f);
		Assert.Equal(PlayerHeatlhScript.Statuses.Burnt, Health.CurrStatus);
		Assert.Equal(44, Health.CurrentHealth);
		Assert.Empty(StandIn.Errors);
	}

	// The enemy's HUD piece, shown for the first time once the fight has started with the player on
	// the enemy's left: it starts at its start place, mirrored to the player's side, and slides
	// from there toward its end.
	[Fact]
	public void AnEnemysHudPieceShownForTheFirstTimeStartsAtItsStartPlaceOnThePlayersSide()
	{
		FightLevel();
		GameObject EnemyObjt = Root("Aminowana");
		EnemyHealthPointsScript Amino = Aminowana(EnemyObjt, 2f, true);
		GameObject Piece = Child(EnemyObjt, "Enemy HUD Piece");
		Piece.SetActive(false);
		CombatHudPieceMoverScr Mover = Piece.AddComponent<CombatHudPieceMoverScr>();
		(Mover.CurrUser, Mover.StartPos, Mover.EndPos, Mover.Speed) = (CombatHudPieceMoverScr.Users.EnemyUsing, new Vector3(1f, -3f, 0f), new Vector3(1f, -2f, 0f), 0.2f);
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);
		Touch(Explorer, Amino);
		Assert.True(Amino.PlayerLeft);

		Piece.SetActive(true);
		Assert.Equal(new Vector3(-1f, -3f, 0f), Piece.transform.localPosition);
		Run(0.1f);
		Assert.InRange(Piece.transform.localPosition.y, -3f, -2f);
		Assert.Empty(StandIn.Errors);
	}

	// An Aminowana with no attacks of its own, struck again while it waits to strike: the strike
	// starts its wait (a second here) over, so half a second later it still waits and has not
	// struck back.
	[Fact]
	public void AnAminowanaStruckWhileItWaitsToStrikeStartsItsWaitOver()
	{
		FightLevel();
		GameObject EnemyObjt = Root("Aminowana");
		EnemyHealthPointsScript Amino = Aminowana(EnemyObjt, 2f);
		Amino.AttackTimes = new[] { 1f, 1f };
		// Its stances (Anims 0 and 1) loop, as in the game's library.
		EnemyObjt.GetComponent<tk2dSpriteAnimator>().Library.clips = new[] { 0, 1 }.Select(i => new tk2dSpriteAnimationClip { name = Amino.Anims[i].Text, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } }).ToArray();
		Wake(EnemyObjt);
		Explore_Movement Explorer = Hero(0f);
		PlayerHeatlhScript Health = Explorer.GetComponent<PlayerHeatlhScript>();
		Touch(Explorer, Amino);
		Assert.True(RunUntil(() => Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting, 2f));
		Press(Key.J);
		Assert.True(RunUntil(() => Amino.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping, 1f));
		Assert.Equal(45, Health.CurrentHealth);
		Assert.True(RunUntil(() => Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting, 0.5f));

		Press(Key.J);
		Run(0.5f);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, Amino.CurrCombatState);
		Assert.Equal(45, Health.CurrentHealth);
		Assert.Empty(StandIn.Errors);
	}
}
