// Exploring: the player's own frame (Explore_Movement) on the keys read through the input listener:
// a direction key held on the ground runs the player that way, and Space held jumps higher than Space
// tapped; then the speed rules and the ground; Liza's talk on T. The level around it: a door's
// trigger met and left on the run, a prop falling onto the floor.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class ExploringTests : StandInTest
{
	[Fact]
	public void HoldingADirectionKeyRunsThePlayerThatWay()
	{
		Explore_Movement Explorer = Level("Floor");
		Rigidbody Body = Explorer.GetComponent<Rigidbody>();
		Run(0.1f);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, Explorer.Exp_State);
		Assert.Equal(0f, Body.velocity.x);

		StandIn.Keys.Hold(Key.D);
		Run(0.25f);
		Assert.True(Body.velocity.x > 0f);
		Assert.True(Explorer.Animatrix.IsPlaying("Run Right"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void RunningIsCappedTheWalkButtonWalksAtItsShareAndLettingGoBrakesToAStop()
	{
		Explore_Movement Explorer = Level("Floor");
		Rigidbody Body = Explorer.GetComponent<Rigidbody>();
		StandIn.Keys.Hold(Key.A);
		Run(1.5f);
		// The cap comes before the frame's gain, so the run stays one frame's gain past it.
		Assert.Equal(-8f - 8f / 60f, Body.velocity.x, 3);

		// A stop first, then a walk: the walk's own clip, at half the run.
		StandIn.Keys.Release(Key.A);
		Run(1f);
		Assert.Equal(0f, Body.velocity.x);
		StandIn.Keys.Hold(Key.LeftShift);
		StandIn.Keys.Hold(Key.D);
		Run(1.5f);
		Assert.Equal(4f + 4f / 60f, Body.velocity.x, 3);
		Assert.True(Explorer.Animatrix.IsPlaying("Walk Right"));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void SpaceHeldJumpsHigherThanSpaceTappedAndBothLeaveTheFloor()
	{
		Explore_Movement Explorer = Level("Floor");
		Run(0.1f);
		float Held = JumpPeak(Explorer, 2f);
		float Tapped = JumpPeak(Explorer, 0.1f);
		Assert.True(Tapped > 1.5f);
		Assert.True(Held > Tapped + 1f);
		Assert.Empty(StandIn.Errors);
	}

	// Space pressed and let go after the given time; the top of the jump, the player back on the floor.
	static float JumpPeak(Explore_Movement Explorer, float HeldFor)
	{
		float Peak = 0f;
		StandIn.Keys.Press(Key.Space);
		for (float t = 0f; t < 2f; t += 1f / 60f)
		{
			if (t >= HeldFor && Keyboard.current[Key.Space].isPressed)
			{
				StandIn.Keys.Release(Key.Space);
			}
			StandIn.Step(1f / 60f);
			Peak = Mathf.Max(Peak, Explorer.transform.position.y);
		}
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, Explorer.Exp_State);
		return Peak;
	}

	[Fact]
	public void OnlyFloorTaggedGroundIsGroundAndThePlayerLandsOnItWithASound()
	{
		// Dropped from high above a floor that is not tagged Floor.
		Explore_Movement Explorer = Level("Untagged");
		Explorer.transform.position = new Vector3(0f, 30f, 0f);
		Run(2.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, Explorer.Exp_State);
		// Its frame gives the body the terminal speed: gravity times AvityMult, itself gravity's size
		// times Values[60].
		Assert.Equal(-9.81f * 9.81f * 0.1f, Explorer.MovementVector.y, 3);

		// Standing on it, the player is still airborne to its own frame: no landing.
		Run(3f);
		Assert.Equal(0.5f, Explorer.transform.position.y, 3);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, Explorer.Exp_State);
		Assert.DoesNotContain(StandIn.SoundsStarted, Sound => Sound.Clip == "Landing");

		GameObject.Find("Floor").tag = "Floor";
		Run(0.1f);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, Explorer.Exp_State);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Landing");
		Assert.Equal(-9.81f, Explorer.MovementVector.y, 3);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void WalkingPastADoorShowsItsActionIconOnceWhileInsideAndHidesItOnLeaving()
	{
		Explore_Movement Explorer = Level("Floor");
		EnterableDoorScript Door = Root("Locked Door").AddComponent<EnterableDoorScript>();
		Door.transform.position = new Vector3(3f, 0.5f, 0f);
		Door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Door.TypeOfDoor = EnterableDoorScript.DoorTypes.PlotLocked;
		GameObject Icon = Child(Door.gameObject, "Action Icon");
		PlaySoundOnEnableScr Pop = Icon.AddComponent<PlaySoundOnEnableScr>();
		Pop.Sounder = new AudioClip("Icon Pop", 0.2f);
		Pop.Type = PlaySoundOnEnableScr.Typers.PlayOnSecondary;
		Icon.SetActive(false);
		Door.ActionIcon = Icon;
		Wake(Door.gameObject);
		Run(0.1f);
		Assert.False(Icon.activeSelf);

		// In by its own run, and out the other side: one entry, one leaving.
		StandIn.Keys.Hold(Key.D);
		Assert.True(RunUntil(() => Icon.activeSelf, 2f));
		Assert.True(RunUntil(() => !Icon.activeSelf, 2f));
		Assert.True(Explorer.transform.position.x > 4f);
		Run(0.5f);
		Assert.False(Icon.activeSelf);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Icon Pop");
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AFallingPropComesToRestOnTheFloorWithOneImpact()
	{
		Level("Floor");
		GameObject Vase = Root("Vase");
		Vase.transform.position = new Vector3(2f, 5f, 0f);
		Vase.AddComponent<BoxCollider>();
		Vase.AddComponent<Rigidbody>();
		Vase.AddComponent<AudioSource>();
		Vase.AddComponent<PropSoundOnFloor>().ImpactSound = new AudioClip("Impact", 0.2f);
		Wake(Vase);
		Run(2f);
		Assert.Equal(0.5f, Vase.transform.position.y, 3);
		Assert.Equal(Vector3.zero, Vase.GetComponent<Rigidbody>().velocity);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Impact");
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void TPressedStandingStillOnTheGroundStartsLizasTalkAndInTheAirDoesNot()
	{
		// Over a floor not tagged Floor the player is airborne to its own frame.
		Explore_Movement Explorer = Level("Untagged");
		DialogScript Dialog = Explorer.GetComponent<DialogScript>();
		Run(0.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, Explorer.Exp_State);
		Press(Key.T);
		Assert.False(Dialog.enabled);

		GameObject.Find("Floor").tag = "Floor";
		Run(0.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, Explorer.Exp_State);
		Press(Key.T);
		Assert.True(Dialog.enabled);
		Run(2f);
		Assert.Contains(StandIn.Gui.Drawn, d => d.Kind == StandIn.GuiKind.Label && d.Text == "Are we there yet?");
		Assert.Empty(StandIn.Errors);
	}

	// Scene objects --------------------------------------------------------------------------------

	// A level with the input listener, the camera, the Item Database's sound source, a floor (of the
	// given tag) and the player standing on it.
	static Explore_Movement Level(string FloorTag)
	{
		GameObject Listener = InputListener();
		GameObject Cam = Root("Main Camera", "MainCamera");
		Cam.AddComponent<Camera>();
		Cam.AddComponent<Character_Follow>().enabled = false;
		GameObject Data = Root("Item Database", "Item Database");
		Data.AddComponent<AudioSource>();
		Data.AddComponent<DialogCurveHolder>().BounceTime = 0.4f;
		GameObject Floor = Root("Floor", FloorTag);
		Floor.transform.position = new Vector3(0f, -0.5f, 0f);
		Floor.transform.localScale = new Vector3(40f, 1f, 4f);
		Floor.AddComponent<BoxCollider>();
		Explore_Movement Explorer = Player(out GameObject PlayerObjt);
		Wake(Listener, Cam, Data, Floor, PlayerObjt);
		return Explorer;
	}

	// The listener with the primary movement axis on W S A D, the walk button on Left Shift and the jump
	// on Space or Up Arrow.
	static GameObject InputListener()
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
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "Walk", KeyboardDefault = "LeftShift", OverBindIndex = 21 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 0", KeyboardDefault = "Space", OverBindIndex = 13, SpecificBindIndex = 1 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 0", KeyboardDefault = "UpArrow", OverBindIndex = 17, SpecificBindIndex = 3 });
		Bindings.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "LT axis", KeyboardDefault = "T", OverBindIndex = 9 });
		GameObject Listener = Root("New Input Listener");
		Listener.AddComponent<NewInputListenerTaltezoScr>().InputsBase = Bindings;
		return Listener;
	}

	// The player standing half a unit above the floor, with what its frame reads.
	static Explore_Movement Player(out GameObject PlayerObjt)
	{
		PlayerObjt = Root("Main Character(Clone)", "Player");
		PlayerObjt.transform.position = new Vector3(0f, 0.5f, 0f);
		PlayerObjt.AddComponent<CapsuleCollider>().height = 1f;
		PlayerObjt.AddComponent<Rigidbody>();
		PlayerObjt.AddComponent<tk2dSprite>();
		// The takeoff clips (Anims 24 and 25) loop through the rise; the other clips are one-frame blanks.
		PlayerObjt.AddComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation
		{
			clips = new[] { 24, 25 }.Select(i => new tk2dSpriteAnimationClip { name = "Clip " + i, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } }).ToArray()
		};
		PlayerObjt.AddComponent<AudioSource>();
		PlayerObjt.AddComponent<AudioSource>();
		PlayerObjt.AddComponent<MeshRenderer>();
		// The inventory and the health are read, not run: both closed and at full health.
		PlayerInventory Inventory = PlayerObjt.AddComponent<PlayerInventory>();
		for (int i = 0; i <= 13; i++)
		{
			Inventory.BounceVals.Add(new FloatsBuilder("Bounce " + i, 0f));
		}
		Inventory.enabled = false;
		Explore_Movement Explorer = PlayerObjt.AddComponent<Explore_Movement>();
		PlayerHeatlhScript Health = PlayerObjt.AddComponent<PlayerHeatlhScript>();
		Health.CurrentHealth = Health.MaxHealth;
		Health.enabled = false;
		for (int i = 0; i <= 107; i++)
		{
			Explorer.Values.Add(new FloatsBuilder("Value " + i, 0f));
		}
		// The stick's dead zone, the walk's share of the run, the fall's gravity and terminal speed.
		Explorer.Values[74].ParamValue = 0.5f;
		Explorer.Values[76].ParamValue = 0.5f;
		Explorer.Values[55].ParamValue = 1f;
		Explorer.Values[60].ParamValue = 0.1f;
		// A jump at 8 a second, kept at half on an early release, and slowed at gravity once over.
		Explorer.Values[54].ParamValue = 8f;
		Explorer.Values[57].ParamValue = 0.5f;
		Explorer.Values[59].ParamValue = 1f;
		// A run of 8 a second, gained at 8 a second (a quarter of it at once) and lost at 20.
		Explorer.MoveFracAddMult = 1f;
		Explorer.GroundBrakes = 20f;
		Explorer.GroundZeroBrakeOffset = 0.5f;
		for (int i = 0; i <= 137; i++)
		{
			Explorer.Anims.Add(new StringsBuilder("Anim " + i, "Clip " + i));
		}
		Explorer.Anims[19].Text = "Run Right";
		Explorer.Anims[107].Text = "Walk Right";
		for (int i = 0; i <= 60; i++)
		{
			Explorer.CharacterSounds.Add(new MainCharacterSounds { ClipName = "Sound " + i, Clip = new AudioClip("Sound " + i, 0.2f) });
		}
		Explorer.CharacterSounds[2].Clip = new AudioClip("Landing", 0.2f);
		Explorer.GroundMask = ~0;
		Explorer.GroundDiff = 0.6f;
		Explorer.LeftDust = Child(PlayerObjt, "Left Dust");
		Explorer.LeftDust.AddComponent<tk2dSpriteAnimator>();
		Explorer.RightDust = Child(PlayerObjt, "Right Dust");
		Explorer.RightDust.AddComponent<tk2dSpriteAnimator>();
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
		Explorer.Poisontier = Child(PlayerObjt, "Potions Getter");
		Explorer.Poisontier.AddComponent<AmountOfPotionsGetter>();
		Explorer.Battle_HUD = Child(PlayerObjt, "Battle HUD");
		Explorer.Battle_Attack_HUD = Child(PlayerObjt, "Battle Attack HUD");
		Explorer.SlingObjts = Child(PlayerObjt, "Sling");
		Explorer.BeatMultNumbers = new GameObject[0];
		// Liza's talk: her lines, handed to the player's own dialog, off until she talks.
		DialogPrefChooserScript Lines = new DialogPrefChooserScript(DialogTests.Entries(("Liza", "Are we there yet?")));
		PlayerObjt.AddComponent<PlayerDialogHolder>().Dialogs.Add(Lines);
		PlayerObjt.AddComponent<DialogIconScript>();
		PlayerObjt.AddComponent<DialogBoxScript>();
		DialogScript Dialog = PlayerObjt.AddComponent<DialogScript>();
		Dialog.Dialogs = Lines.Dialogs;
		Dialog.enabled = false;
		return Explorer;
	}

	[Fact]
	public void APlayerTossedByAFoeThatIsGoneBeforeItCouldResetItComesBackToExploringAfterTheFailsafeTime()
	{
		Explore_Movement Explorer = Level("Floor");
		Explorer.FailSafeTime = 1f;
		Run(0.1f);
		// Tossed as a foe's hit tosses the player, the foe gone before its own reset.
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;
		Run(0.5f);
		Assert.Equal(Explore_Movement.Player_States.Tossed, Explorer.Over_State);
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Exploring, 1f));
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void APlayerWhoArrivedThroughAPortalRunsAwayFromItAndIsNotPulledBackWhenHisNextClipEnds()
	{
		Explore_Movement Explorer = Level("Floor");
		// The portal was used: the arrival plays once, at the portal three units left, once the
		// spawner's fade (at no alpha) is over.
		PlayerPrefs.SetInt("Portal Used", 1);
		PortalArrivingManagerScr Portal = Root("Portal Arriving Manager").AddComponent<PortalArrivingManagerScr>();
		Portal.PortalUsedPref = new PrefsBuilderScript("Portal Used", 1);
		Portal.SpawnerScr = Root("Scene Player Spawner").AddComponent<ScenePlayerSpawner>();
		Portal.CameraAnchorObjt = Child(Portal.gameObject, "Camera Anchor");
		Portal.FlashFab = StandIn.NewPrefab("Portal Flash").transform;
		for (int i = 0; i <= 6; i++)
		{
			Portal.Values.Add(new FloatsBuilder("Value " + i, 0f));
		}
		Portal.Values[(int)PortalArrivingManagerScr.Valuers.WaitForAppear].ParamValue = 0.2f;
		Portal.Values[(int)PortalArrivingManagerScr.Valuers.FloatTime].ParamValue = 0.5f;
		Portal.BaseAppearingPos = new Vector3(-3f, 0.5f, 0f);
		Portal.AppearingAnim = "Appearing";
		Portal.FloatingAnim = "Floating";
		// The floating clip loops; the arrival ends on its own timer.
		Explorer.Animatrix.Library.clips = Explorer.Animatrix.Library.clips.Append(new tk2dSpriteAnimationClip { name = "Floating", frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } }).ToArray();
		Portal.FloatCurve = new AnimationCurve();
		Portal.Sounds.Add(new AudioClipsBuilder { ClipName = "Appear", Clip = new AudioClip("Appear", 0.2f) });
		Wake(Portal.gameObject);
		Assert.True(RunUntil(() => Portal.CurrState == PortalArrivingManagerScr.Staters.Done, 3f));
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("Portal Used"));

		// Run clips come and end while the player runs off; the arrival stays over.
		StandIn.Keys.Hold(Key.D);
		Run(1f);
		Assert.Equal(PortalArrivingManagerScr.Staters.Done, Portal.CurrState);
		Assert.True(Explorer.transform.position.x > 1f);
		Assert.Empty(StandIn.Errors);
	}

	// The volcano top's elevator as its scene starts it to bring the player up: ascending from the
	// bottom (0) to the top (3) at 2 a second, the player held on it, a half second's wait on
	// arrival. It rises to the top, arrives once, and then hands the player back.
	[Fact]
	public void TheVolcanoTopElevatorBringingThePlayerUpRisesToTheTopArrivesOnceAndGivesThePlayerBackExploring()
	{
		Explore_Movement Explorer = Level("Floor");
		PlayerPrefs.SetInt("Salsero Defeated", 1);
		GameObject Station = Root("Volcano Top Elevator");
		VolcanoTopElevManager Elevator = Station.AddComponent<VolcanoTopElevManager>();
		Elevator.SalseroDefeatedPref = new PrefsBuilderScript("Salsero Defeated", 1);
		for (int i = 0; i < 6; i++)
		{
			Elevator.Values.Add(new FloatsBuilder("Value " + i, 0f));
		}
		Elevator.Values[0].ParamValue = 3f;
		Elevator.Values[2].ParamValue = 2f;
		Elevator.Values[5].ParamValue = 0.5f;
		Elevator.ActionIcon = Child(Station, "Action Icon");
		Elevator.ElevatorObj = Child(Station, "Elevator");
		Elevator.ElevatorObj.transform.position = new Vector3(10f, 0f, 0f);
		Elevator.ElevatorObj.AddComponent<AudioSource>();
		Elevator.Lighter = Child(Station, "Light").AddComponent<Light>();
		Elevator.Dusters = new[] { Child(Station, "Dust").AddComponent<tk2dSpriteAnimator>() };
		Elevator.MovingSound = new AudioClip("Elevator Moving", 1f);
		Elevator.ArrivingSound = new AudioClip("Elevator Arriving", 0.2f);
		Elevator.CurrState = VolcanoTopElevManager.Staters.Ascending;
		Run(0.1f);
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Wake(Station);

		Assert.True(RunUntil(() => Elevator.CurrState == VolcanoTopElevManager.Staters.Idling, 3f));
		Assert.True(Elevator.ElevatorObj.transform.position.y >= 3f);
		Assert.Single(StandIn.SoundsStarted, Sound => Sound.Clip == "Elevator Arriving");
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	// A volcano platform its scene sets dropped: up at 5, held to Y moves as a floating one is, its
	// colliders turned off and its body let go to gravity. It falls as a body falls, past 2 within
	// a second.
	[Fact]
	public void AVolcanoPlatformSetDroppedFallsUnderGravityInsteadOfHangingInTheAir()
	{
		GameObject Platform = Root("Volcano Platform");
		Platform.transform.position = new Vector3(0f, 5f, 0f);
		Rigidbody Body = Platform.AddComponent<Rigidbody>();
		Body.useGravity = false;
		Body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		VolcanoPlatScr Dropper = Platform.AddComponent<VolcanoPlatScr>();
		Dropper.PlatfColl = Platform.AddComponent<BoxCollider>();
		Dropper.DroppedColl = Child(Platform, "Dropped Collider").AddComponent<BoxCollider>();
		Dropper.CurrState = VolcanoPlatScr.States.Dropped;
		Wake(Platform);

		Run(1f);
		Assert.True(Body.useGravity);
		Assert.True(Platform.transform.position.y < 2f);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AProximityAblerWhoseTargetIsDestroyedInRangeGoesBackToWaitingAndTakesTheNextTargetOfThatName()
	{
		GameObject Wisp = Root("Wisp");
		Wisp.transform.position = new Vector3(1f, 0f, 0f);
		GameObject AblerObjt = Root("Lantern Abler");
		ObjtAblerOnProximityScr Abler = AblerObjt.AddComponent<ObjtAblerOnProximityScr>();
		(Abler.DetectType, Abler.SpecificName, Abler.DetectForm) = (ObjtAblerOnProximityScr.DetectTypes.SpecificOtherDetect, "Wisp", ObjtAblerOnProximityScr.DetectionForms.LoopDetect);
		// Slots 0 to 2 are the abler's own times; then a reach of 2 and a re-enter wait of 0.2 s.
		Abler.Values.AddRange(new[] { 0f, 0f, 0f, 2f, 0.2f }.Select(v => new FloatsBuilder("Value", v)));
		GameObject Lantern = Child(AblerObjt, "Lantern");
		Abler.ActivatingObjts = new[] { Lantern };
		Wake(Wisp, AblerObjt);
		Run(0.5f);
		Assert.True(Lantern.activeSelf);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.InactiveInRange, Abler.DetectionState);

		// The wisp is destroyed where it stands, and another comes later.
		Object.Destroy(Wisp);
		Run(0.5f);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.Inactive, Abler.DetectionState);
		GameObject NextWisp = Root("Wisp");
		NextWisp.transform.position = new Vector3(-1f, 0f, 0f);
		Wake(NextWisp);
		Run(0.1f);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.Active, Abler.DetectionState);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void ATrashStoneWaitsWithoutErrorsUntilThePlayerIsSpawnedAndThenTakesItsTargetLayer()
	{
		GameObject Stone = Root("Trash Stone");
		Stone.AddComponent<TrashStoneLayerScr>().TargetLayer = 9;
		Wake(Stone);
		Run(0.5f);
		Assert.Equal(0, Stone.layer);

		// The player spawns later, exploring.
		Level("Floor");
		Run(0.1f);
		Assert.Equal(9, Stone.layer);
		Assert.Empty(StandIn.Errors);
	}

	[Fact]
	public void AButtonDoorThatLeavesThePlayersStateToOtherCodeTakesThePlayerThroughAndLeavesItExploring()
	{
		// The level's keys and the interact button on E; the level's own listener then stands down for it.
		GameObject Listener = InputListener();
		Listener.GetComponent<NewInputListenerTaltezoScr>().InputsBase.InputsList.Add(new InputAndBindingBaseBuilderScr { BindingName = "joystick button 2", KeyboardDefault = "E", OverBindIndex = 11 });
		Wake(Listener);
		Explore_Movement Explorer = Level("Floor");
		SameSceneDoorScript Door = Root("Cellar Door").AddComponent<SameSceneDoorScript>();
		Door.transform.position = new Vector3(0f, 0.5f, 0f);
		Door.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Door.ActionIcon = Child(Door.gameObject, "Action Icon");
		Door.ActionIcon.SetActive(false);
		Door.BlackFilter = new Texture2D(4, 4);
		Door.FadeFraction = 10f;
		Door.WaitTimeFade = 0.2f;
		Door.TargetPosition = new Vector2(12f, 0.5f);
		Door.SpecialStater = true;
		Door.EnableOnUse = new GameObject[0];
		Door.DisableOnUse = new GameObject[0];
		Wake(Door.gameObject);
		Run(0.2f);
		Assert.True(Door.ActionIcon.activeSelf);

		Press(Key.E);
		Assert.True(RunUntil(() => Explorer.transform.position.x > 11f, 2f));
		Assert.True(RunUntil(() => Door.CurrState == SameSceneDoorScript.TeleporterStates.Idling, 2f));
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(StandIn.Errors);
	}

	// Handy wanders to the right of the player, who walks into his cutscene from the left: Handy
	// turns to face the player, to the left.
	[Fact]
	public void HandyTurnsToFaceThePlayerWhoWalksIntoHisCutsceneFromTheLeft()
	{
		Level("Floor");
		GameObject Handy = Root("Handy");
		Handy.transform.position = new Vector3(3f, 0.5f, 0f);
		Handy.AddComponent<tk2dSprite>();
		HandyWanderScr Wander = Handy.AddComponent<HandyWanderScr>();
		(Wander.Candle, Wander.Fire) = (Child(Handy, "Candle").AddComponent<tk2dSprite>(), Child(Handy, "Fire"));
		(Wander.CurveX, Wander.CurveY) = (new AnimationCurve(), new AnimationCurve());
		GameObject Cutscene = Child(Handy, "Handy Mirror Cutscene");
		Cutscene.transform.position = Handy.transform.position;
		Cutscene.AddComponent<BoxCollider>().isTrigger = true;
		Cutscene.AddComponent<DialogIconScript>();
		Cutscene.AddComponent<DialogBoxScript>();
		Cutscene.AddComponent<DialogScript>().enabled = false;
		HandyMirrorCutSceneManager Manager = Cutscene.AddComponent<HandyMirrorCutSceneManager>();
		Manager.Handy = Handy;
		Manager.Dialogs.Add(new DialogPrefChooserScript(DialogTests.Entries(("Handy", "Boo!"))));
		Wake(Handy);
		Run(0.1f);
		Assert.False(Handy.GetComponent<tk2dSprite>().FlipX);

		StandIn.Keys.Hold(Key.D);
		Assert.True(RunUntil(() => Manager.CurrState == HandyMirrorCutSceneManager.Staters.Talking1, 2f));
		Assert.True(Handy.GetComponent<tk2dSprite>().FlipX);
		Assert.True(Wander.Candle.FlipX);
		Assert.Empty(StandIn.Errors);
	}

	// The lava at the top of its two levels, its down switch four units right and its up switch four
	// left. The player lowers it, steps off the down switch, which shows pressed at the bottom,
	// raises it again from the up switch, and lands once more on the down switch, ready again: that
	// one landing lowers the lava.
	[Fact]
	public void ALavaSwitchSteppedOffWhilePressedIsPressedByTheFirstLandingOnceItIsReadyAgain()
	{
		Explore_Movement Explorer = Level("Floor");
		GameObject ManagerObjt = Root("Local Lava Manager");
		LocalLavaManager Manager = ManagerObjt.AddComponent<LocalLavaManager>();
		Manager.LavaObject = Child(ManagerObjt, "Lava");
		Manager.LavaObject.transform.position = new Vector3(0f, 1f, 0f);
		Manager.SalsaLevels.AddRange(new[] { 0f, 1f }.Select(y => new FloatsBuilder("Level", y)));
		Manager.CurrSalsaLevel = 1;
		Manager.Platforms = new GameObject[0];
		Manager.ShakeCurve = new AnimationCurve();
		// 0: the wait before the lava moves, 1: its speed.
		Manager.Vals.AddRange(new[] { 0.2f, 10f, 0f, 0f }.Select(v => new FloatsBuilder("Value", v)));
		Manager.SoundClips.AddRange(new[] { "Press", "Unused", "Lava Loop" }.Select(n => new AudioClipsBuilder { ClipName = n, Clip = new AudioClip(n, 0.2f) }));
		Manager.DownerSwitch = LavaSwitch(ManagerObjt, LocalLavaSwitchScr.Directions.Downer, 4f);
		Manager.UpperSwitch = LavaSwitch(ManagerObjt, LocalLavaSwitchScr.Directions.Upper, -4f);
		Wake(ManagerObjt);
		Run(0.2f);

		Explorer.transform.position = new Vector3(4f, 2f, 0f);
		Assert.True(RunUntil(() => Manager.CurrSalsaLevel == 0, 2f));
		Assert.True(RunUntil(() => Explorer.Over_State == Explore_Movement.Player_States.Exploring, 1f));
		Explorer.transform.position = new Vector3(0f, 0.5f, 0f);
		Run(0.5f);
		Explorer.transform.position = new Vector3(-4f, 2f, 0f);
		Assert.True(RunUntil(() => Manager.CurrSalsaLevel == 1, 2f));
		Assert.True(RunUntil(() => Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 2f));
		Assert.Equal("Local lava switch 1", Manager.DownerSwitch.GetComponent<tk2dSprite>().CurrentSprite.name);

		Explorer.transform.position = new Vector3(4f, 2f, 0f);
		Assert.True(RunUntil(() => Manager.CurrSalsaLevel == 0, 2f));
		Assert.Empty(StandIn.Errors);
	}

	// A lava switch on the floor at the given x: its big collider half a unit high, its small one,
	// for when it shows pressed, half that and off.
	static GameObject LavaSwitch(GameObject Manager, LocalLavaSwitchScr.Directions Direction, float X)
	{
		GameObject Switch = Child(Manager, Direction + " Switch");
		Switch.transform.position = new Vector3(X, 0f, 0f);
		Switch.AddComponent<tk2dSprite>().SetSprite("Local lava switch 1");
		BoxCollider Big = Switch.AddComponent<BoxCollider>();
		(Big.center, Big.size) = (new Vector3(0f, 0.25f, 0f), new Vector3(1f, 0.5f, 1f));
		BoxCollider Small = Switch.AddComponent<BoxCollider>();
		(Small.center, Small.size, Small.enabled) = (new Vector3(0f, 0.125f, 0f), new Vector3(1f, 0.25f, 1f), false);
		LocalLavaSwitchScr Scr = Switch.AddComponent<LocalLavaSwitchScr>();
		Scr.Direction = Direction;
		typeof(LocalLavaSwitchScr).GetField("Manager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Scr, Manager.GetComponent<LocalLavaManager>());
		return Switch;
	}

	// A platform set to the combined movement, rising from 0 toward its top at 2 at 1 a second: it
	// rises, turns at the top and comes back down.
	[Fact]
	public void ACombinedPlatformMovesUpToItsTopAndBackDown()
	{
		GameObject Platform = Root("Combined Platform", "Platform");
		Platform.AddComponent<BoxCollider>();
		Platform.AddComponent<Rigidbody>().isKinematic = true;
		Platform.AddComponent<AudioSource>();
		MovingPlatformScript Mover = Platform.AddComponent<MovingPlatformScript>();
		Mover.MovementType = MovingPlatformScript.TypeOfPlatform.Combined;
		(Mover.MinY, Mover.MaxY, Mover.MoveSpeed, Mover.MoveUp) = (0f, 2f, 1f, true);
		Wake(Platform);

		Run(1f);
		Assert.True(Platform.transform.position.y > 0.5f);
		Assert.True(RunUntil(() => Mover.MoveDown, 2f));
		Run(1f);
		Assert.True(Platform.transform.position.y < 1.5f);
		Assert.Empty(StandIn.Errors);
	}

	// Two bodies let go side by side under gravity, one with the inverse gravity script: it rises
	// as far as the other falls.
	[Fact]
	public void ABodyWithInverseGravityRisesAsFarAsAPlainBodyFalls()
	{
		GameObject Plain = Root("Plain Body");
		Plain.AddComponent<Rigidbody>();
		GameObject Inverse = Root("Inverse Body");
		Inverse.AddComponent<Rigidbody>();
		Inverse.AddComponent<InverseGravityScr>();
		Wake(Plain, Inverse);

		Run(1f);
		Assert.True(Plain.transform.position.y < -4f);
		Assert.Equal(-Plain.transform.position.y, Inverse.transform.position.y, 3);
		Assert.Empty(StandIn.Errors);
	}

	// A hop some seconds into the game, the chute held off for a second after it: Space pressed again
	// in the air and held does not open the chute. With no wait, the same press opens it.
	[Fact]
	public void TheChuteOpensOnlyAfterItsWaitSinceTheJumpNotSinceTheGameStarted()
	{
		Explore_Movement Explorer = Level("Floor");
		Explorer.Values[(int)Explore_Movement.FloatValVariables.ChuteTimer].ParamValue = 1f;
		Run(2f);
		Assert.False(ChuteOnASecondPress(Explorer));
		Explorer.Values[(int)Explore_Movement.FloatValVariables.ChuteTimer].ParamValue = 0f;
		Assert.True(ChuteOnASecondPress(Explorer));
		Assert.Empty(StandIn.Errors);
	}

	// Space tapped for a hop, then pressed and held in the air; whether the chute is open a moment
	// later, the player back on the floor.
	static bool ChuteOnASecondPress(Explore_Movement Explorer)
	{
		StandIn.Keys.Press(Key.Space);
		Run(0.1f);
		StandIn.Keys.Release(Key.Space);
		StandIn.Step(1f / 60f);
		StandIn.Keys.Press(Key.Space);
		Run(0.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, Explorer.Exp_State);
		bool Chute = Explorer.ChuteRelease;
		StandIn.Keys.Release(Key.Space);
		Assert.True(RunUntil(() => Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded, 3f));
		return Chute;
	}
}
