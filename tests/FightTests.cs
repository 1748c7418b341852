// The fight and scene-start jobs that cross the names issue 6 mended and the classes issue 7 wrote:
// the beats of the music box's beat track (SpectrumDetektor) and the beat bonus of a sword hit, the
// Gamestarter's full health, the tutorial skip icon, the escape countdown's killer salsa, the boss
// title card and the burst's filter.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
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
		Collider PlayerColl = PlayerObjt.GetComponent<Collider>();
		GameObject Salsa = Root("Killer Salsa");
		Salsa.AddComponent<BoxCollider>().isTrigger = true;
		KillerSalsaScr Killer = Salsa.AddComponent<KillerSalsaScr>();
		Killer.RiseSpeed = 1f;
		GameObject Clock = Root("Volcano Countdown");
		CameraCountDownScr Countdown = Clock.AddComponent<CameraCountDownScr>();
		Countdown.Styler = new GUIStyle();
		Wake(CameraObjt(), PlayerObjt, Salsa, Clock);

		// Idle while time is left: it stays put and touches harmlessly.
		Run(0.1f);
		StandIn.SendMessage(Salsa, "OnTriggerEnter", PlayerColl);
		Assert.Equal(KillerSalsaScr.Staters.Idle, Killer.CurrState);
		Assert.Equal(0f, Salsa.transform.position.y);
		Assert.Equal(30, Lifer.CurrentHealth);

		Run(0.3f);
		Assert.Equal(KillerSalsaScr.Staters.Rising, Killer.CurrState);
		Assert.False(Countdown.enabled);
		float Risen = Salsa.transform.position.y;
		Run(0.5f);
		Assert.True(Salsa.transform.position.y > Risen);

		StandIn.SendMessage(Salsa, "OnTriggerEnter", PlayerColl);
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
		Collider PlayerColl = PlayerObjt.AddComponent<BoxCollider>();
		Wake(TitleObjt, Trigger, PlayerObjt);

		StandIn.Step(1f / 60f);
		Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);

		StandIn.SendMessage(Trigger, "OnTriggerEnter", PlayerColl);
		Run(0.3f);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture && d.Color.a == 1f);
		Run(0.5f);
		Assert.False(Title.enabled);
		Assert.DoesNotContain(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);

		// Staying inside shows it no more; leaving and coming back does.
		StandIn.SendMessage(Trigger, "OnTriggerStay", PlayerColl);
		Assert.False(Title.enabled);
		StandIn.SendMessage(Trigger, "OnTriggerExit", PlayerColl);
		StandIn.Step(1f / 60f);
		StandIn.SendMessage(Trigger, "OnTriggerEnter", PlayerColl);
		Assert.True(Title.enabled);
		Run(0.1f);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Texture == Title.TitleTexture);
		Assert.Empty(StandIn.Errors);
	}
}
