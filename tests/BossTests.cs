// The boss jobs: a boss fight's manager moving on as its boss is beaten. The fight of the gray kid:
// its manager (GrayKidFightManager) opens the talk, starts the fight, and once the boss's health
// (BossHealthPointsScript) reaches zero and has switched its fight script off, runs the closing
// talk and writes the defeated prefs; in the fight, the boss's jump (GrayKidFightScript) comes
// down and lands on the floor by the stand-in's physics. The moth queen's end: her manager
// (MoothQueenFightManager), once she is beaten, plays the victory intro once on the music box, then
// the victory loop. Von Greg's zombie (ZombGregFightScript) walking away from the player: the player
// coming up behind it touches its back, which is left open.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class BossTests : StandInTest
{
	// A conversation as a scene holds it: the builder has no empty constructor, so, as a loaded
	// scene's serializer does, it is made without one, no list or array left null.
	static DialogPrefChooserScript Talk(string Line)
	{
		DialogBuilder Said = (DialogBuilder)RuntimeHelpers.GetUninitializedObject(typeof(DialogBuilder));
		(Said.FirstLineColorChangers, Said.SecondLineColorChangers, Said.ThirdLineColorChangers) = (new(), new(), new());
		(Said.AblingObjts, Said.DisablingObjts, Said.Sounds) = (new GameObject[0], new GameObject[0], new AudioClip[0]);
		Said.Name = "Gray Kid";
		Said.Line1 = Line;
		Said.Line2 = "";
		Said.Line3 = "";
		DialogPrefChooserScript Chooser = new DialogPrefChooserScript();
		Chooser.Dialogs.Add(Said);
		return Chooser;
	}

	static List<FloatsBuilder> Floats(int Count)
	{
		List<FloatsBuilder> Values = new List<FloatsBuilder>();
		for (int i = 0; i < Count; i++)
		{
			Values.Add(new FloatsBuilder("Value " + i, 0f));
		}
		return Values;
	}

	// The scene around the fight: the camera and its follower, the Item Database the dialogs read,
	// the music box (switched on by the fight), the arena's floor and the player standing on it
	// short of the fight's trigger, whose movement, health, experience and dialog frames are held
	// off, as only their fields are read and written here.
	static GameObject Surroundings()
	{
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Character_Follow>().enabled = false;
		GameObject Data = Root("Item Database", "Item Database");
		Data.AddComponent<AudioSource>();
		Data.AddComponent<DialogCurveHolder>().BounceCurve = new AnimationCurve();
		Data.AddComponent<DialogStringsVariantsScr>();
		GameObject Box = Root("Music Box", "MusicBox");
		Box.AddComponent<AudioSource>();
		MusicBoxScript Music = Box.AddComponent<MusicBoxScript>();
		Music.enabled = false;
		Music.BattleSoul = Child(Box, "Battle Soul").AddComponent<AudioSource>();
		GameObject Beat = Child(Box, "Beat Soul");
		Music.BeatSoul = Beat.AddComponent<AudioSource>();
		Beat.AddComponent<SpectrumDetektor>();
		GameObject Floor = Root("Floor", "Floor");
		Floor.transform.position = new Vector3(0f, -0.5f, 0f);
		Floor.transform.localScale = new Vector3(40f, 1f, 4f);
		Floor.AddComponent<BoxCollider>();
		GameObject Player = Root("Main Character(Clone)", "Player");
		Player.transform.position = new Vector3(4f, 0.5f, 0f);
		Player.AddComponent<BoxCollider>();
		Player.AddComponent<Rigidbody>();
		Player.AddComponent<tk2dSpriteAnimator>();
		Player.AddComponent<Explore_Movement>().enabled = false;
		PlayerHeatlhScript Health = Player.AddComponent<PlayerHeatlhScript>();
		Health.enabled = false;
		Health.CurrentHealth = 10;
		Player.AddComponent<PlayerExperienceTracker>().enabled = false;
		Player.AddComponent<PlayerBurstEnergyManagerScr>();
		Player.AddComponent<DialogScript>().enabled = false;
		Wake(Cam, Data, Box, Floor, Player);
		return Player;
	}

	// The boss, held off until its manager brings it in, standing on the floor: 3 HP, worth 50 XP;
	// its health bar is switched on when the fight starts.
	static GameObject GrayKid()
	{
		GameObject Kid = Root("Gray Kid", "Enemy");
		Kid.transform.position = new Vector3(-2f, 1f, 0f);
		Kid.AddComponent<Rigidbody>();
		Kid.AddComponent<BoxCollider>();
		Kid.AddComponent<AudioSource>();
		Kid.AddComponent<tk2dSprite>();
		// The clips that loop in the scene's library: standing, stunned, jumping, diving and running.
		tk2dSpriteAnimation Library = new tk2dSpriteAnimation();
		Library.clips = new[] { 0, 6, 7, 9, 10 }.Select(i => new tk2dSpriteAnimationClip
		{
			name = "Gray Kid " + i, frames = new[] { new tk2dSpriteAnimationFrame() }
		}).ToArray();
		Kid.AddComponent<tk2dSpriteAnimator>().Library = Library;
		BossHealthPointsScript Life = Kid.AddComponent<BossHealthPointsScript>();
		Life.Boss = BossHealthPointsScript.TypesOfBosses.GrayKid;
		Life.MaxHp = 3;
		Life.XpAmount = 50;
		GrayKidFightScript Fighter = Kid.AddComponent<GrayKidFightScript>();
		Fighter.Values = Floats(54);
		Fighter.Values[(int)GrayKidFightScript.Floats.HealthDivider].ParamValue = 4f;
		Fighter.Values[(int)GrayKidFightScript.Floats.RandomChargeDivider].ParamValue = 5f;
		for (int i = 0; i < 23; i++)
		{
			Fighter.Anims.Add(new StringsBuilder("Anim " + i, "Gray Kid " + i));
		}
		for (int i = 0; i < 12; i++)
		{
			Fighter.AuClips.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = new AudioClip("Gray Kid Sound " + i, 0.2f) });
		}
		Fighter.CapsColl = Kid.AddComponent<CapsuleCollider>();
		Fighter.NonCaps = Kid.AddComponent<CapsuleCollider>();
		Fighter.MinX = -5f;
		Fighter.MaxX = 5f;
		Fighter.Projectiles = new Component[0];
		Fighter.DoubleJumpFab = StandIn.NewPrefab("Double Jump Fab").transform;
		Fighter.Explosion = Child(Kid, "Landing Boom");
		Fighter.Explosion.SetActive(false);
		Fighter.BlockEffects = Child(Kid, "Block Effects");
		Fighter.BlockEffects.AddComponent<Light>();
		Fighter.BlockEffects.AddComponent<ParticleSystem>();
		Fighter.AngryParticler = Child(Kid, "Angry Smoke").AddComponent<ParticleSystem>();
		Fighter.VulnerableBalloon = Child(Kid, "Vulnerable Balloon");
		Fighter.AngryBalloon = Child(Kid, "Angry Balloon");
		Fighter.TrailerRenderer = Child(Kid, "Trail");
		AlexandriaHealthGuiScr Bar = Kid.AddComponent<AlexandriaHealthGuiScr>();
		Bar.enabled = false;
		Bar.Values = Floats(11);
		Bar.Icons.Add(new IconAndRectBuild { Texturer = new Texture2D(), Recter = new Rect(0, 0, 400, 40) });
		Bar.Icons.Add(new IconAndRectBuild { Texturer = new Texture2D(), Recter = new Rect(0, 0, 400, 40) });
		return Kid;
	}

	// The manager as the arena holds it: its trigger on the floor, the talk (opening and closing),
	// the four platforms above switched off during the fight, the walls, the title and the camera targets.
	static GrayKidFightManager Manager(GameObject Kid)
	{
		GameObject Objt = Root("Gray Kid Fight Manager");
		Objt.transform.position = new Vector3(2f, 0.5f, 0f);
		Objt.AddComponent<BoxCollider>().isTrigger = true;
		Objt.AddComponent<DialogIconScript>().enabled = false;
		Objt.AddComponent<DialogBoxScript>().enabled = false;
		Objt.AddComponent<DialogScript>().enabled = false;
		GrayKidFightManager Manager = Objt.AddComponent<GrayKidFightManager>();
		Manager.GrayKid = Kid;
		Manager.GrayKneeAnim = "Gray Kid Knee";
		Manager.Dialogs.Add(Talk("Who goes there?"));
		Manager.Dialogs.Add(Talk("You win."));
		Manager.PrefOnDefeat.Add(new PrefsBuilderScript("GrayKidDefeated", 1));
		Manager.TitleObjt = Child(Objt, "Title");
		Manager.TitleObjt.SetActive(false);
		Manager.FollowingOthers = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			Manager.FollowingOthers[i] = Child(Objt, "Follow " + i);
		}
		Manager.Platforms = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			Manager.Platforms[i] = Child(Objt, "Platform " + i);
			Manager.Platforms[i].transform.position = new Vector3(-6f + 4f * i, 4f, 0f);
			Manager.Platforms[i].AddComponent<BoxCollider>();
			Manager.Platforms[i].AddComponent<PlatformScript>();
		}
		Manager.PlatformScripts = new PlatformScript[4];
		Manager.PlatformsColls = new BoxCollider[4];
		Manager.NoEscapeCubes = Child(Objt, "No Escape Cubes");
		Manager.NoEscapeCubes.SetActive(false);
		Manager.FollowDialogNumbers = new[] { 5, 6, 7 };
		Manager.EndDialogNumbers = new[] { 1, 2, 3 };
		Manager.LosTerrybles = new GameObject[0];
		Manager.NonCombatEliDialogSwitch = Child(Objt, "Eli Dialog");
		Manager.InCombatEliDialogSwitch = Child(Objt, "Eli Combat Dialog");
		return Manager;
	}

	// The arena woken, the player walked into its trigger and the opening talk over (the dialog
	// switching itself off, as its last line does): the fight is on.
	static GrayKidFightManager FightStarted(out GameObject Player, out GameObject Kid)
	{
		Player = Surroundings();
		Kid = GrayKid();
		GrayKidFightManager Fight = Manager(Kid);
		Wake(Fight.gameObject);
		Run(0.1f);
		Assert.True(Kid.activeSelf);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Waiting, Fight.CurrManage);
		Player.transform.position = Fight.transform.position;
		Run(0.05f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.FirstTalk, Fight.CurrManage);
		Fight.GetComponent<DialogScript>().enabled = false;
		Run(0.05f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, Fight.CurrManage);
		return Fight;
	}

	[Fact]
	public void TheFinishingBlowEndsTheFightAndTheClosingTalkWritesTheDefeatedPref()
	{
		GrayKidFightManager Fight = FightStarted(out GameObject Player, out GameObject Kid);
		DialogScript Dialogger = Fight.GetComponent<DialogScript>();
		Assert.True(Fight.NoEscapeCubes.activeSelf);

		// The finishing blow: the boss gives its XP, switches its fight off, and the closing talk opens.
		Kid.GetComponent<BossHealthPointsScript>().CurrentHp -= 3;
		StandIn.Step(1f / 60f);
		Assert.False(Kid.GetComponent<GrayKidFightScript>().enabled);
		Assert.Equal(50, Player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.SecondTalk, Fight.CurrManage);
		Assert.True(Dialogger.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("GrayKidDefeated"));

		// The closing talk (its own frames are not this job) reaches its last line and ends: the
		// defeated pref, the walls down; three seconds on, the boss is gone and the manager stops.
		Dialogger.CurrentDialog = 3;
		Dialogger.enabled = false;
		Run(0.05f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Done, Fight.CurrManage);
		Assert.Equal(1, PlayerPrefs.GetInt("GrayKidDefeated"));
		Assert.False(Fight.NoEscapeCubes.activeSelf);
		Run(3.1f);
		Assert.False(Kid.activeSelf);
		Assert.False(Fight.enabled);
		Assert.Equal(50, Player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TheGrayKidsJumpComesDownOnThePlayerAndLandsOnTheFloorByItselfAndTheFightGoesOn()
	{
		GrayKidFightManager Fight = FightStarted(out GameObject Player, out GameObject Kid);
		GrayKidFightScript Fighter = Kid.GetComponent<GrayKidFightScript>();
		// A run of 4 to the arena's left edge, no wait there, a jump 3 high at 8 a second, a dive
		// at 8 that tosses the player aside at 3, and half a second stuck after landing.
		Fighter.Values[1].ParamValue = 4f;
		Fighter.Values[(int)GrayKidFightScript.Floats.HighJumpMin].ParamValue = 3f;
		Fighter.Values[(int)GrayKidFightScript.Floats.HighJumpSpeed].ParamValue = 8f;
		Fighter.Values[(int)GrayKidFightScript.Floats.SkyDiveSpeed].ParamValue = 8f;
		Fighter.Values[(int)GrayKidFightScript.Floats.FixedPushForce].ParamValue = 3f;
		Fighter.Values[8].ParamValue = 0.5f;

		Assert.True(RunUntil(() => Fighter.CurrMode == GrayKidFightScript.AttackModes.HighJump, 3f));
		Assert.True(Kid.transform.position.x <= -5f);
		Assert.True(RunUntil(() => Fighter.CurrMode == GrayKidFightScript.AttackModes.SkyDive, 1f));
		Assert.True(Kid.transform.position.y >= 4f);

		// The dive, over the player, tosses it aside and comes down on the floor: stuck, at the
		// height it jumped from; one landing (one fall sound, its sound 1), and on it fights.
		Assert.True(RunUntil(() => Fighter.CurrMode == GrayKidFightScript.AttackModes.Stuck, 2f));
		Assert.Equal(3f, Player.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal(0.5f, Player.transform.position.y, 3);
		Assert.Equal(1f, Kid.transform.position.y, 3);
		Assert.True(Fighter.Explosion.activeSelf);
		Run(0.6f);
		Assert.Equal(GrayKidFightScript.AttackModes.Moving, Fighter.CurrMode);
		Assert.Equal(1f, Kid.transform.position.y, 3);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Gray Kid Sound 1");
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, Fight.CurrManage);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AHitShortOfZeroFeedsTheBurstMeterAndTheFightGoesOnUntilTheLastPoint()
	{
		GrayKidFightManager Fight = FightStarted(out GameObject Player, out GameObject Kid);
		Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();
		Explorer.MaxBurstEnergy = 30f;
		PlayerBurstEnergyManagerScr Burst = Player.GetComponent<PlayerBurstEnergyManagerScr>();
		Burst.DamageOnEnemyMult = 1f;
		Burst.BurstAddingSpeed = 1f;
		BossHealthPointsScript Life = Kid.GetComponent<BossHealthPointsScript>();

		// One point of three: a third of the meter; the boss fights on and gives no XP yet.
		Life.CurrentHp -= 1;
		Run(0.25f);
		Assert.Equal(10f, Explorer.CurrBurstEnergy, 3);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, Fight.CurrManage);
		Assert.True(Kid.GetComponent<GrayKidFightScript>().enabled);
		Assert.Equal(0, Player.GetComponent<PlayerExperienceTracker>().TotalEXP);

		// One point left standing still fights; the last one ends it.
		Life.CurrentHp -= 1;
		StandIn.Step(1f / 60f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, Fight.CurrManage);
		Life.CurrentHp -= 1;
		StandIn.Step(1f / 60f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.SecondTalk, Fight.CurrManage);
		Assert.Equal(50, Player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Empty(StandIn.Errors);
	}

	// The moth queen's arena as the scene holds it: the surroundings with the music box on (music
	// volume 7) and the player fighting, and her manager with its bodies, shadows, dust, explosions
	// and larvae pools; she has landed from a stomp at her final place and lies there, tired.
	static MoothQueenFightManager MothQueenArena()
	{
		PlayerPrefs.SetFloat("MusicVolume", 7f);
		GameObject Player = Surroundings();
		Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();
		Explorer.Over_State = Explore_Movement.Player_States.Fighting;
		Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
		MusicBoxScript Music = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		Music.PitchLerper = 0.1f;
		Music.enabled = true;

		GameObject Objt = Root("Moth Queen Fight Manager");
		MoothQueenFightManager Fight = Objt.AddComponent<MoothQueenFightManager>();
		Fight.FinalVector = new Vector3(0f, 1f, 0f);
		Fight.SpeedToCenter = 2f;
		Fight.BattleTrack = new AudioClip("Moth Queen Battle", 6f);
		Fight.BattleMetron = new AudioClip("Moth Queen Metronome", 6f);
		Fight.StartVictoryLoop = new AudioClip("Victory Intro", 4f);
		Fight.VictoryLoop = new AudioClip("Victory Loop", 4f);
		Fight.MissileLarvies = StandIn.NewPrefab("Missile Larvie").transform;
		Fight.LarviesLifeDropFab = StandIn.NewPrefab("Life Drop").transform;
		Fight.LandingFab = StandIn.NewPrefab("Landing Dust").transform;
		Fight.FlyingQueen = Child(Objt, "Flying Queen");
		Fight.FlyingQueen.transform.position = Fight.FinalVector;
		Fight.FlyingQueen.AddComponent<BoxCollider>();
		Fight.FlyingQueen.AddComponent<Rigidbody>().useGravity = false;
		Fight.FlyingQueen.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation();
		BossHealthPointsScript Life = Fight.FlyingQueen.AddComponent<BossHealthPointsScript>();
		Life.Boss = BossHealthPointsScript.TypesOfBosses.MothQueen;
		Life.MaxHp = 40;
		Life.Values = Floats(7);
		Fight.KillableQueen = Child(Objt, "Killable Queen");
		Fight.KillableQueen.SetActive(false);
		Fight.KillableQueen.AddComponent<BoxCollider>().enabled = false;
		Fight.KillableQueen.AddComponent<tk2dSprite>();
		Fight.FlyingQueenShadow = Child(Objt, "Flying Shadow");
		Fight.IniShadow = Child(Objt, "Initial Shadow");
		Fight.FloorShadow = Child(Objt, "Floor Shadow");
		Fight.TiredBallon = Child(Objt, "Tired Balloon");
		Fight.LeftDust = Child(Objt, "Left Dust").AddComponent<tk2dSpriteAnimator>();
		Fight.RightDust = Child(Objt, "Right Dust").AddComponent<tk2dSpriteAnimator>();
		Fight.Shadow = Child(Objt, "Shadow");
		Fight.Shadow.AddComponent<MothQueenShadowFollow>().Queen = Fight.FlyingQueen;
		Fight.ExplosionsManager = Child(Objt, "Explosions Manager");
		Fight.ExplosionsManager.SetActive(false);
		BossExplosionsManager Booms = Fight.ExplosionsManager.AddComponent<BossExplosionsManager>();
		Booms.Boss = Fight.FlyingQueen;
		Booms.Explosion = StandIn.NewPrefab("Explosion").transform;
		Booms.WaitTimer = 0.5f;
		Booms.ExplosionAtOnce = 1;
		Fight.CurrentState = MoothQueenFightManager.MothQueenFightState.Grounded;
		Wake(Objt);
		return Fight;
	}

	[Fact]
	public void TheBeatenMothQueenPlaysTheVictoryIntroOnceThenItsLoopAndHerManagerStops()
	{
		MoothQueenFightManager Fight = MothQueenArena();
		AudioSource Main = GameObject.FindWithTag("MusicBox").GetComponent<AudioSource>();
		Run(0.5f);
		Assert.Equal("Moth Queen Battle", Main.clip.name);

		// The last point: she is beaten; the box fades out and the intro plays, and 2.5 s on she lies
		// there as the killable body.
		Fight.FlyingQueen.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Assert.True(RunUntil(() => Main.clip.name == "Victory Intro", 5f));
		Assert.Equal(MoothQueenFightManager.MothQueenFightState.Defeated, Fight.CurrentState);
		float IntroStart = Time.time;
		Assert.True(RunUntil(() => !Fight.enabled, 10f));

		// The intro sounded once and was waited out; the loop plays on, the pref for the next scene
		// is written and the killable body can be hit.
		Assert.Single(StandIn.SoundsStarted.FindAll(Sound => Sound.Source == Main && Sound.Clip == "Victory Intro"));
		Assert.True(Time.time - IntroStart >= 4f);
		Assert.Equal("Victory Loop", Main.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("NextSceneSpecialSong"));
		Assert.True(Fight.KillableQueen.GetComponent<BoxCollider>().enabled);
		Run(5f);
		Assert.True(Main.isPlaying);
		Assert.Equal("Victory Loop", Main.clip.name);
		Assert.Empty(StandIn.Errors);
	}

	// Von Greg's zombie as his arena holds it, standing on the floor at X, an Enemy: its capsule
	// and box, its health (a Zombie Knight, 30 HP), its sprite and clips, its blade platform
	// (up out of the way: its setter, which pins it to the lance, is not part of this job), its
	// sign and dust; a walk of 1.5 a second that stops on no frame shown here, a turn 2 s after
	// the player gets behind it, and a second in combat before it answers.
	static ZombGregFightScript ZombieGreg(float X)
	{
		GameObject Zombie = Root("Zombie Greg", "Enemy");
		Zombie.transform.position = new Vector3(X, 1f, 0f);
		Zombie.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		Zombie.AddComponent<CapsuleCollider>();
		Zombie.AddComponent<BoxCollider>();
		Zombie.AddComponent<AudioSource>();
		Zombie.AddComponent<tk2dSprite>();
		Zombie.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation();
		BossHealthPointsScript Life = Zombie.AddComponent<BossHealthPointsScript>();
		Life.Boss = BossHealthPointsScript.TypesOfBosses.ZombieKnight;
		Life.MaxHp = 30;
		ZombGregFightScript Greg = Zombie.AddComponent<ZombGregFightScript>();
		Greg.Values = Floats(17);
		Greg.Values[0].ParamValue = 1.5f;
		Greg.Values[1].ParamValue = 2f;
		(Greg.Values[2].ParamValue, Greg.Values[6].ParamValue) = (1f, 1f);
		for (int i = 0; i < 9; i++)
		{
			Greg.Anims.Add(new StringsBuilder("Anim " + i, "Varon Von Gregory " + i));
		}
		for (int i = 0; i < 3; i++)
		{
			Greg.AuClips.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = new AudioClip("Zombie Greg Sound " + i, 0.2f) });
		}
		Greg.StopingPrits = new[] { "Varon Von Gregory Stop" };
		Greg.PlatformObject = Child(Zombie, "Blade Platform");
		Greg.PlatformObject.tag = "Platform";
		Greg.PlatformObject.transform.position = new Vector3(X, 6f, 0f);
		Greg.PlatformObject.AddComponent<BoxCollider>();
		Greg.PlatformObject.AddComponent<PlatformScript>();
		Greg.ExclamationSign = Child(Zombie, "Exclamation Sign");
		Greg.ExclamationSign.SetActive(false);
		Greg.DustObjects = new[] { Child(Zombie, "Left Dust"), Child(Zombie, "Right Dust") };
		foreach (GameObject Dust in Greg.DustObjects)
		{
			Dust.AddComponent<tk2dSpriteAnimator>();
		}
		return Greg;
	}

	// The fight on (walking, as its manager sets it) with the zombie turned left, away from the
	// player behind it, still on its guard from a block of its front; the player comes up a hair
	// (0.03) into its back, as a step of its walk after it leaves it. Its touch, in the next step,
	// leaves the back open: not defending, in combat, the player behind it in the fight with it.
	// (The player's body, made first, moves first in a step: it is put out flush against the back,
	// which then walks on, 0.03 away.)
	[Fact]
	public void APlayerComingUpBehindVonGregsZombieAsItWalksAwayFindsItsBackOpen()
	{
		FightTests.FightLevel();
		Explore_Movement Explorer = FightTests.Hero(2.5f);
		ZombGregFightScript Greg = ZombieGreg(0f);
		BossHealthPointsScript Life = Greg.GetComponent<BossHealthPointsScript>();
		Wake(Greg.gameObject);
		Run(0.2f);
		Greg.CurrGregState = ZombGregFightScript.ZombieGregStates.Walking;
		Greg.GetComponent<tk2dSprite>().FlipX = false;
		Life.Defending = true;
		Run(0.2f);
		Assert.True(Greg.transform.position.x < -0.2f);

		Explorer.transform.position = new Vector3(Greg.transform.position.x + 0.97f, 1f, 0f);
		Assert.True(RunUntil(() => Greg.CurrGregState != ZombGregFightScript.ZombieGregStates.Walking, 0.05f));
		Assert.Equal(ZombGregFightScript.ZombieGregStates.InCombat, Greg.CurrGregState);
		Assert.False(Life.Defending);
		Assert.False(Greg.GetComponent<tk2dSprite>().FlipX);
		Assert.True(Explorer.transform.position.x > Greg.transform.position.x);
		Assert.Same(Greg.gameObject, Explorer.TouchedEnemy);
		Assert.Empty(StandIn.Errors);
	}

	// Mr Shadow's stalk (MrShadowManagerScr) in the Stitches fight, its fight manager and Cereza held
	// off: a pillar's scare, called once a first scare is over and while the player stands still in
	// the lingering band, runs to its end and hands the player back to exploring. (Back at the back
	// for 100 s; a scare 0.5 s after its pillar, 1 s long; the player, lingering within 2 of x 4,
	// summons a single apparition every 0.2 s.)
	[Fact]
	public void APillarScareWhileThePlayerStandsStillAfterAFirstScareStillEndsAndLetsThePlayerGo()
	{
		Explore_Movement Explorer = Surroundings().GetComponent<Explore_Movement>();
		GameObject Stitches = Root("Mr Stitches Fight Manager");
		MrStitchesFightManagerScr Fight = Stitches.AddComponent<MrStitchesFightManagerScr>();
		Fight.enabled = false;
		Fight.Phase2Cereza = Child(Stitches, "Phase 2 Cereza");
		Fight.Phase2Cereza.AddComponent<StitchesSecondPhaseCerezaScr>().enabled = false;
		GameObject Shadow = Root("Mr Shadow");
		GameObject Back = Child(Shadow, "Mr Back");
		Back.AddComponent<tk2dSprite>();
		MrShadowBackPatrolScr Patrol = Back.AddComponent<MrShadowBackPatrolScr>();
		Patrol.Values = Floats(22);
		Patrol.enabled = false;
		MrShadowManagerScr Manager = Shadow.AddComponent<MrShadowManagerScr>();
		Manager.Manager = Fight;
		Manager.MrBack = Back;
		Manager.ColumPartsAnchor = Child(Shadow, "Column Particles");
		Manager.MiddlePartsAnchor = Child(Shadow, "Middle Particles");
		Manager.Values = Floats(28);
		(Manager.Values[2].ParamValue, Manager.Values[3].ParamValue) = (100f, 100f);
		(Manager.Values[26].ParamValue, Manager.Values[27].ParamValue) = (1f, 1f);
		(Manager.Values[17].ParamValue, Manager.Values[15].ParamValue, Manager.Values[16].ParamValue) = (0.5f, 1f, 0.1f);
		(Manager.Values[4].ParamValue, Manager.Values[21].ParamValue, Manager.Values[22].ParamValue) = (1f, 4f, 2f);
		(Manager.Values[23].ParamValue, Manager.Values[24].ParamValue) = (0.2f, 0.2f);
		Manager.JumpScares.Add(new JumpScareBuilder { ScareImages = new[] { new Texture2D() } });
		Manager.Sounds.Add(new AudioClipsBuilder { ClipName = "Count", Clip = new AudioClip("Count", 0.2f) });
		Manager.Sounds.Add(new AudioClipsBuilder { ClipName = "Scare Loop", Clip = new AudioClip("Scare Loop", 0.2f) });
		Wake(Stitches, Shadow);
		Run(0.1f);

		foreach (int Scare in new[] { 1, 2 })
		{
			Manager.MakeJumpScareM();
			Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
			Run(2f);
			Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		}
		Assert.Empty(StandIn.Errors);
	}

	// The same jump, with the player held in the air just under its top (2.6, out of gravity's
	// way): the dive meets it while still following its x, in its top quarter, and tosses it; a
	// moment (0.35 s) later the player is back to exploring, not left tossed for good.
	[Fact]
	public void APlayerTossedByTheGrayKidsDiveNearItsTopIsBackToExploringAMomentLater()
	{
		GrayKidFightManager Fight = FightStarted(out GameObject Player, out GameObject Kid);
		GrayKidFightScript Fighter = Kid.GetComponent<GrayKidFightScript>();
		Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();
		Fighter.Values[1].ParamValue = 4f;
		Fighter.Values[(int)GrayKidFightScript.Floats.HighJumpMin].ParamValue = 3f;
		Fighter.Values[(int)GrayKidFightScript.Floats.HighJumpSpeed].ParamValue = 8f;
		Fighter.Values[(int)GrayKidFightScript.Floats.SkyDiveSpeed].ParamValue = 8f;
		Fighter.Values[(int)GrayKidFightScript.Floats.FixedPushForce].ParamValue = 3f;
		Player.GetComponent<Rigidbody>().useGravity = false;
		Player.transform.position = new Vector3(4f, 2.6f, 0f);

		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Tossed, 5f));
		Assert.Equal(GrayKidFightScript.AttackModes.SkyDive, Fighter.CurrMode);
		Assert.True(Kid.transform.position.y > 3.25f);
		Run(0.5f);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, Fight.CurrManage);
		Assert.Empty(StandIn.Errors);
	}

	// The camera's lower clamp (the follower's MinY, 0 as the scene holds it) is let go for the
	// opening close-up; once the closing talk is over it is back, so the camera does not go below
	// the arena's floor for the rest of play.
	[Fact]
	public void TheCamerasLowerClampLetGoForTheFightIsBackOnceTheClosingTalkIsOver()
	{
		GrayKidFightManager Fight = FightStarted(out GameObject Player, out GameObject Kid);
		Character_Follow Follower = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Assert.True(Follower.MinY < -1000f);

		Kid.GetComponent<BossHealthPointsScript>().CurrentHp -= 3;
		StandIn.Step(1f / 60f);
		DialogScript Dialogger = Fight.GetComponent<DialogScript>();
		Dialogger.CurrentDialog = 3;
		Dialogger.enabled = false;
		Run(0.05f);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Done, Fight.CurrManage);
		Assert.Equal(0f, Follower.MinY);
		Assert.False(Follower.IgnoreClampers);
		Assert.Empty(StandIn.Errors);
	}

	// Mr Stitches's rocket arm fired at a player standing on the floor down to his right, at 45
	// degrees from the arm's anchor: the anchor turns the arm that way, so its fist meets the
	// player and hurts him, then the arm pulls back and the anchor is done.
	[Fact]
	public void MrStitchesRocketArmAimedAtAPlayerDownToHisRightHitsThePlayerAndPullsBack()
	{
		GameObject Player = Surroundings();
		PlayerHeatlhScript Health = Player.GetComponent<PlayerHeatlhScript>();
		GameObject Stitches = Root("Mr Stitches");
		Stitches.AddComponent<tk2dSprite>();
		GameObject Anchor = Child(Stitches, "Rocket Anchor");
		Anchor.SetActive(false);
		StitchesRocketAnchorScr Rocket = Anchor.AddComponent<StitchesRocketAnchorScr>();
		GameObject Arm = Child(Anchor, "Rocket Arm");
		Arm.SetActive(false);
		Arm.AddComponent<tk2dTiledSprite>();
		Arm.AddComponent<BoxCollider>().isTrigger = true;
		StitchesRocketArmScr ArmScr = Arm.AddComponent<StitchesRocketArmScr>();
		(ArmScr.StartingOffsetX, ArmScr.MinScaleX, ArmScr.SpriteCompensator) = (0.5f, 1f, 1f);
		(ArmScr.NormalGrowSpeed, ArmScr.AfterGrowSpeed, ArmScr.AfterTime) = (4f, 1f, 0.5f);
		Rocket.ArmScr = ArmScr;
		GameObject Fist = Child(Arm, "Rocket Fist");
		Fist.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Fist.AddComponent<tk2dSprite>();
		Fist.AddComponent<BoxCollider>().isTrigger = true;
		Fist.AddComponent<Rigidbody>().isKinematic = true;
		Fist.AddComponent<StitchesRocketFistScr>().Damage = 3;
		ArmScr.Fist = Fist;
		Stitches.transform.position = new Vector3(0f, 4.5f, 0f);
		Wake(Stitches);
		Run(0.1f);

		Anchor.SetActive(true);
		Assert.True(RunUntil(() => Rocket.CurrState == StitchesRocketAnchorScr.Staters.Done, 5f));
		Assert.Equal(7, Health.CurrentHealth);
		Assert.Empty(StandIn.Errors);
	}

	// A whirlpool anchor of T-Bur's water whose list of jets has an empty slot, switched on as the
	// fight's whirlpool cycle does: once its one jet has faded in, it is active, with no error
	// along the way.
	[Fact]
	public void AWhirlpoolAnchorWithAnEmptyJetSlotSwitchedOnSettlesActiveOnceItsJetHasFadedIn()
	{
		GameObject Whirl = Root("Water Whirls");
		TBurWaterWhirlsAnchorScr Anchor = Whirl.AddComponent<TBurWaterWhirlsAnchorScr>();
		Anchor.Values = Floats(11);
		GameObject Jet = Child(Whirl, "Water Jet");
		Jet.AddComponent<tk2dSprite>();
		Jet.AddComponent<AudioSource>();
		WaterJetScr JetScr = Jet.AddComponent<WaterJetScr>();
		JetScr.WhirlType = WaterJetScr.Typers.Fader;
		JetScr.Values = Floats(4);
		JetScr.Values[1].ParamValue = 5f;
		JetScr.Values[2].ParamValue = 0.05f;
		Anchor.Jets = new WaterJetScr[] { JetScr, null };
		Wake(Whirl);
		Run(0.1f);

		Anchor.MakeActiveM();
		Assert.True(RunUntil(() => Anchor.CurrState == TBurWaterWhirlsAnchorScr.Staters.Active, 3f));
		Assert.Equal(WaterJetScr.FadeStaters.Full, JetScr.FadeState);
		Assert.Empty(StandIn.Errors);
	}

	// A hit on a boss shows its damage over the boss, moved by the Item Database's offset for that
	// boss (mirrored, the player standing to its right), whatever the enemies' own offsets hold.
	[Fact]
	public void ADamageNumberOverABossTakesTheOffsetListedForThatBoss()
	{
		Surroundings();
		NumberersSpawnerScr Numbers = GameObject.FindWithTag("Item Database").AddComponent<NumberersSpawnerScr>();
		Numbers.Values = Floats(3);
		Numbers.NumberFabs = Enumerable.Range(0, 10).Select(i => (Component)StandIn.NewPrefab("Number " + i).transform).ToArray();
		Numbers.EnemOffsets.Add(new NumberersEnemyOffsetsBuilder { Offset = new Vector3(3f, 3f, 0f) });
		Numbers.EnemOffsets.Add(new NumberersEnemyOffsetsBuilder { Offset = new Vector3(3f, 3f, 0f) });
		Numbers.BossOffsets.Add(new NumberesBossesOffsetsBuilder { Offset = new Vector3(1f, 2f, 0f), Type = BossHealthPointsScript.TypesOfBosses.ZombieKnight });
		GameObject Boss = Root("Zombie Knight", "Enemy");
		Boss.AddComponent<tk2dSpriteAnimator>();
		BossHealthPointsScript Life = Boss.AddComponent<BossHealthPointsScript>();
		Life.Boss = BossHealthPointsScript.TypesOfBosses.ZombieKnight;
		Life.MaxHp = 30;
		Wake(Boss);
		Run(0.1f);

		Life.CurrentHp -= 5;
		StandIn.Step(1f / 60f);
		Assert.Equal(new Vector3(-1f, 2f, -5f), GameObject.Find("Number 5(Clone)").transform.position);
		Assert.Empty(StandIn.Errors);
	}

	// The fallen stones after the ghost took the player (the saved "TakenByGhost" flag), with all of
	// them set to land around him: once he face-plants they are dropped there, and the fixed joints
	// the stone prefab carries are gone from every stone, as from the ones of the normal spawn.
	[Fact]
	public void StonesDroppedAroundAFacePlantedPlayerKeepNoFixedJoints()
	{
		PlayerPrefs.SetInt("TakenByGhost", 1);
		Explore_Movement Explorer = Surroundings().GetComponent<Explore_Movement>();
		GameObject Stone = Root("Stone");
		Stone.AddComponent<FixedJoint>();
		GameObject Spawner = Root("Stones Spawner");
		FallenTrivialityStonesSpawnerScr Stones = Spawner.AddComponent<FallenTrivialityStonesSpawnerScr>();
		(Stones.MinStonesAmount, Stones.MaxStonesAmount) = (2, 3);
		(Stones.MinPlayerStonesFrac, Stones.MaxPlayerStonesFrac) = (1f, 1f);
		Stones.Values = Floats(10);
		Stones.StoneFabs = new Component[] { Stone.transform };
		Wake(Spawner);
		Run(0.1f);

		Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
		Assert.True(RunUntil(() => !Spawner.activeSelf, 1f));
		Run(0.05f);
		Assert.Equal(2, ((Transform[])Object.FindObjectsOfType(typeof(Transform))).Count(Found => Found.name == "Stone(Clone)"));
		Assert.Empty(Object.FindObjectsOfType(typeof(FixedJoint)));
		Assert.Empty(StandIn.Errors);
	}

	// The same stones with 0.3 of them set to land around the player: of four, two (1.2 counted up)
	// are dropped where he face-planted and the other two are spread over the level.
	[Fact]
	public void AShareOfTheFallenStonesLandsAroundTheFacePlantedPlayerAndTheRestAreSpread()
	{
		PlayerPrefs.SetInt("TakenByGhost", 1);
		Explore_Movement Explorer = Surroundings().GetComponent<Explore_Movement>();
		GameObject Spawner = Root("Stones Spawner");
		FallenTrivialityStonesSpawnerScr Stones = Spawner.AddComponent<FallenTrivialityStonesSpawnerScr>();
		(Stones.MinStonesAmount, Stones.MaxStonesAmount) = (4, 5);
		(Stones.MinPlayerStonesFrac, Stones.MaxPlayerStonesFrac) = (0.3f, 0.3f);
		Stones.Values = Floats(10);
		Stones.StoneFabs = new Component[] { Root("Stone").transform };
		Wake(Spawner);
		Run(0.1f);

		Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
		Assert.True(RunUntil(() => !Spawner.activeSelf, 1f));
		List<Transform> Dropped = ((Transform[])Object.FindObjectsOfType(typeof(Transform))).Where(Found => Found.name == "Stone(Clone)").ToList();
		Assert.Equal(2, Dropped.Count(Found => Found.position.x == Explorer.transform.position.x));
		Assert.Equal(2, Dropped.Count(Found => Found.position.x == 0f));
		Assert.Empty(StandIn.Errors);
	}
}
