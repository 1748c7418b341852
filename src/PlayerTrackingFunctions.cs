/*
 * The scripts' shared toolbox: every script keeps its own "new PlayerTrackingFunctions()" and asks
 * it to find the player and the scene's managers, to play sounds and music, to move the camera, to
 * spawn numbers, letters and effects, to hurt or upgrade the player and to save, load and unlock.
 * It holds no scene state of its own beyond a few values one instance must carry from one call to
 * the next (the speeds it raised while saving); the work goes to the objects that own it:
 * - the player is "Main Character(Clone)", the spawned character (an object merely tagged Player,
 *   such as the main menu's character, is not the player);
 * - the "Item Database" object holds the NumberersSpawnerScr, the ItemDatabase and the secondary
 *   AudioSource, the shared source for one-shots and short loops;
 * - the music is the MusicBoxScript tagged MusicBox, the camera the Character_Follow tagged
 *   MainCamera, Mr Handy the "Mr Handy Manager", the save prefabs the SaveObjtsFabsScr.
 * Volumes follow the saved SFXVolume and MusicVolume, 0.1 per step (a saved 7 gives 0.7).
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerTrackingFunctions
{
	private const string PlayerCloneName = "Main Character(Clone)";
	private const string DatabaseTag = "Item Database";
	private const string TrophyPrefix = "UnlockedTrophy";
	private const float TossResetTime = 0.35f;
	private const float CombatSpasmTime = 0.15f;
	private const int HpUpgradeAmount = 10;
	private const string EurekaSoundPath = "Sounds/Otros/Menus/Eureka";
	private const string DialogShakeSoundPath = "Sounds/Otros/Menus/Dialog Shake";

	// The localization records committed by the text ripper, one per scene object.
	private static List<TextDialogScriptableBuilder> LocalizationAssets = new List<TextDialogScriptableBuilder>();

	// What Accelerate* raised, so the matching Decelerate* of this same instance can put it back.
	private int CommitBlocksHolder;
	private int SaveBlocksHolder;

	#region Finding

	public GameObject PlayerFindingMethod3()
	{
		return GameObject.Find(PlayerCloneName);
	}

	// Keeps the given player, and only looks when there is none yet.
	public GameObject PlayerFindingMethod(GameObject Player)
	{
		if (Player == null)
		{
			Player = PlayerFindingMethod3();
		}
		return Player;
	}

	public void PlayerFindingMethod2(ref GameObject Player)
	{
		Player = PlayerFindingMethod(Player);
	}

	public bool CheckForPlayerInScene()
	{
		return PlayerFindingMethod3() != null;
	}

	public Explore_Movement ExploreFiller(Explore_Movement Explorer)
	{
		if (Explorer == null)
		{
			GameObject Player = PlayerFindingMethod3();
			if (Player != null)
			{
				Explorer = Player.GetComponent<Explore_Movement>();
			}
		}
		return Explorer;
	}

	// True once both the player and its movement are held.
	public bool PlayerAndExploreFillerM(ref GameObject Player, ref Explore_Movement Explorer)
	{
		Player = PlayerFindingMethod(Player);
		if (Player != null && Explorer == null)
		{
			Explorer = Player.GetComponent<Explore_Movement>();
		}
		return Player != null && Explorer != null;
	}

	public GamePlayerPrefList DataFinder()
	{
		return GamePlayerPrefList.Database;
	}

	public MusicBoxScript MusicBoxFinder()
	{
		GameObject Box = GameObject.FindWithTag("MusicBox");
		if (Box == null)
		{
			return null;
		}
		return Box.GetComponent<MusicBoxScript>();
	}

	public Character_Follow FindCameraManM()
	{
		GameObject Camerer = GameObject.FindWithTag("MainCamera");
		if (Camerer == null)
		{
			return null;
		}
		return Camerer.GetComponent<Character_Follow>();
	}

	public GameObject FindHandyManager()
	{
		return GameObject.Find("Mr Handy Manager");
	}

	// Copies of every speaker pitch the scene's pitch holders keep, so callers may add to the list.
	public List<DialogPitchShiftBuilder> FindListOfOverPitcherM()
	{
		List<DialogPitchShiftBuilder> Pitchers = new List<DialogPitchShiftBuilder>();
		foreach (DialogPitchHoldersScr Holder in FindAllM<DialogPitchHoldersScr>())
		{
			for (int i = 0; i < Holder.PitchHolders.Count; i++)
			{
				Pitchers.Add(new DialogPitchShiftBuilder(Holder.PitchHolders[i]));
			}
		}
		return Pitchers;
	}

	public GameObject FindRunningCommiterFab()
	{
		if (RunningListCommiterFabScr.Instance == null)
		{
			return null;
		}
		return RunningListCommiterFabScr.Instance.gameObject;
	}

	// The platform the selector kept; Gotten tells whether a selector was found at all.
	public ApiSelektorScr.Platforms FindRunningBuildM(ref bool Gotten)
	{
		List<ApiSelektorScr> Selektors = FindAllM<ApiSelektorScr>();
		Gotten = Selektors.Count > 0;
		if (!Gotten)
		{
			return ApiSelektorScr.Platforms.EditorBuild;
		}
		return Selektors[0].TargetPlatform;
	}

	public List<GameObject> GetAllObjtsInSceneM()
	{
		List<GameObject> Objts = new List<GameObject>();
		AddObjtsToListM(ref Objts, Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]);
		return Objts;
	}

	public List<GameObject> AllGameobjectsTurnerM()
	{
		return GetAllObjtsInSceneM();
	}

	public List<GameObject> AllObtsListTurnerM()
	{
		return GetAllObjtsInSceneM();
	}

	public void AddObjtsToListM(ref List<GameObject> Objts, GameObject[] Arrs)
	{
		if (Arrs != null && Arrs.Length != 0)
		{
			for (int i = 0; i < Arrs.Length; i++)
			{
				Objts.Add(Arrs[i]);
			}
		}
	}

	#endregion

	#region Interaction and state

	// The interact press of a standing, exploring player, taken once.
	public bool CheckIfCanInteract(Explore_Movement Explorer)
	{
		return CheckInteractConditions(Explorer) && TakeInteractPressM();
	}

	// Same, but the player may still be in the air.
	public bool CheckIfCanInteractNoStill(Explore_Movement Explorer)
	{
		return Explorer != null && Explorer.Over_State == Explore_Movement.Player_States.Exploring && TakeInteractPressM();
	}

	public bool CheckInteractConditions(Explore_Movement Explorer)
	{
		return Explorer != null && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.GroundBelow;
	}

	private bool TakeInteractPressM()
	{
		NewInputListenerTaltezoScr Listener = NewInputListenerTaltezoScr.Instance;
		if (Listener == null || Listener.UniversalInteractLimiter || !Listener.CheckIfButtonDownM("joystick button 2"))
		{
			return false;
		}
		// The limiter keeps the same press from acting on a second script this frame.
		Listener.UniversalInteractLimiter = true;
		return true;
	}

	public void ActionIconEnabler(GameObject Icon, bool Activest)
	{
		if (Activest)
		{
			ObjectCheckEnabler(Icon);
		}
		else
		{
			ObjectCheckDisabler(Icon);
		}
	}

	// SetActive is only called on a change, so OnEnable/OnDisable do not rerun every frame.
	public void ObjectCheckEnabler(GameObject Objt)
	{
		if (Objt != null && !Objt.activeSelf)
		{
			Objt.SetActive(true);
		}
	}

	public void ObjectCheckEnabler(GameObject[] Objts)
	{
		for (int i = 0; i < Objts.Length; i++)
		{
			ObjectCheckEnabler(Objts[i]);
		}
	}

	public void ObjectCheckEnabler(List<Transform> Objts)
	{
		for (int i = 0; i < Objts.Count; i++)
		{
			ObjectCheckEnabler(Objts[i].gameObject);
		}
	}

	public void ObjectCheckDisabler(GameObject Objt)
	{
		if (Objt != null && Objt.activeSelf)
		{
			Objt.SetActive(false);
		}
	}

	public void ObjectCheckDisabler(GameObject[] Objts)
	{
		for (int i = 0; i < Objts.Length; i++)
		{
			ObjectCheckDisabler(Objts[i]);
		}
	}

	public void ObjectCheckDisabler(List<Transform> Objts)
	{
		for (int i = 0; i < Objts.Count; i++)
		{
			ObjectCheckDisabler(Objts[i].gameObject);
		}
	}

	// The object shows while the pref is 1; ActiveOnZero turns that around.
	public void GameObjectDisablerOnPref(GameObject Objt, string Pref, bool ActiveOnZero)
	{
		bool PrefSet = PlayerPrefs.GetInt(Pref) == 1;
		ActionIconEnabler(Objt, PrefSet != ActiveOnZero);
	}

	public void KeepExplorerInState(Explore_Movement Explorer, Explore_Movement.Player_States State)
	{
		if (Explorer.Over_State != State)
		{
			Explorer.Over_State = State;
		}
	}

	public void KeepPlayerIdleAndStaticM()
	{
		Explore_Movement Explorer = ExploreFiller(null);
		KeepPlayerIdleAndStaticM(Explorer.Anims[(int)Explore_Movement.AnimsIndexex.IdleL].Text, Explorer.Anims[(int)Explore_Movement.AnimsIndexex.IdleR].Text);
	}

	// Stops the player where it stands and holds the pose for its facing.
	public void KeepPlayerIdleAndStaticM(string LeftAnim, string RightAnim)
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer == null)
		{
			return;
		}
		Explorer.MovementVector = Vector3.zero;
		Rigidbody Body = Explorer.GetComponent<Rigidbody>();
		if (Body != null)
		{
			Body.velocity = Vector3.zero;
		}
		MakeAnimPlay(Explorer.GetComponent<tk2dSpriteAnimator>(), Explorer.left ? LeftAnim : RightAnim);
	}

	// Plays the first clip when the player faces right, the second when it faces left.
	public void MakeCharacterPlayForLeftOrRight(string RightAnim, string LeftAnim)
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer != null)
		{
			MakeAnimPlay(Explorer.GetComponent<tk2dSpriteAnimator>(), Explorer.left ? LeftAnim : RightAnim);
		}
	}

	// Hands a player that a cutscene parented, froze or switched off back to itself and to the
	// scene loads.
	public void RestoreThePlayerM()
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player == null)
		{
			return;
		}
		Player.transform.parent = null;
		Object.DontDestroyOnLoad(Player);
		Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();
		if (Explorer != null)
		{
			Explorer.enabled = true;
		}
		Collider Coll = Player.GetComponent<Collider>();
		if (Coll != null)
		{
			Coll.enabled = true;
		}
		Rigidbody Body = Player.GetComponent<Rigidbody>();
		if (Body != null)
		{
			Body.isKinematic = false;
			Body.useGravity = true;
		}
	}

	// One step toward the target; true once it is within Snapper.
	public bool MoveToBoolerM(GameObject Mover, Vector3 Target, float Speed, float Snapper)
	{
		Vector3 Gap = Target - Mover.transform.position;
		float Step = Speed * Time.deltaTime;
		Mover.transform.position = Gap.magnitude <= Step ? Target : Mover.transform.position + Gap.normalized * Step;
		if (Vector3.Distance(Mover.transform.position, Target) <= Snapper)
		{
			Mover.transform.position = Target;
			return true;
		}
		return false;
	}

	// With Inclusive the edges count as inside.
	public bool IfObjectInBounds(bool Inclusive, Vector3 Pos, float MinX, float MaxX, float MinY, float MaxY)
	{
		return InRangeM(Inclusive, Pos.x, MinX, MaxX) && InRangeM(Inclusive, Pos.y, MinY, MaxY);
	}

	public bool IfObjectInBounds(bool Inclusive, Vector3 Pos, float MinX, float MaxX, float MinY, float MaxY, float MinZ, float MaxZ)
	{
		return IfObjectInBounds(Inclusive, Pos, MinX, MaxX, MinY, MaxY) && InRangeM(Inclusive, Pos.z, MinZ, MaxZ);
	}

	public bool IfObjectInBounds(bool Inclusive, Transform Objt, float MinX, float MaxX, float MinY, float MaxY)
	{
		return IfObjectInBounds(Inclusive, Objt.position, MinX, MaxX, MinY, MaxY);
	}

	public bool IfObjectInBounds(bool Inclusive, GameObject Objt, float MinX, float MaxX, float MinY, float MaxY)
	{
		return IfObjectInBounds(Inclusive, Objt.transform.position, MinX, MaxX, MinY, MaxY);
	}

	public bool IfObjectInBounds(GameObject Objt, float MinX, float MaxX, float MinY, float MaxY)
	{
		return IfObjectInBounds(false, Objt.transform.position, MinX, MaxX, MinY, MaxY);
	}

	private bool InRangeM(bool Inclusive, float Val, float Min, float Max)
	{
		if (Inclusive)
		{
			return Val >= Min && Val <= Max;
		}
		return Val > Min && Val < Max;
	}

	public bool CheckIfValueIfBetweenOffsetM(float Val, int Center, float Offset)
	{
		return Val >= Center - Offset && Val <= Center + Offset;
	}

	// Faces the sprite toward the target: flipped when the target is to the left, kept when level.
	public bool SpriteHorizontalFlip(float SelfX, float TargetX, bool Current)
	{
		if (TargetX < SelfX)
		{
			return true;
		}
		if (TargetX > SelfX)
		{
			return false;
		}
		return Current;
	}

	public Explore_Movement.InputType CheckIfControllerConnectedM()
	{
		if (CheckBoolIfControllerConnectedM())
		{
			return Explore_Movement.InputType.PcController;
		}
		return Explore_Movement.InputType.MouseAndKey;
	}

	public void CheckIfControllerConnectedM(ref Explore_Movement.InputType Inputter)
	{
		Inputter = CheckIfControllerConnectedM();
	}

	public bool CheckBoolIfControllerConnectedM()
	{
		return Gamepad.current != null;
	}

	// The guide texture for the player's input, or the current one when it has none.
	public Texture2D GuiTextureSetterOnInput(Texture2D Current, Texture2D KeyboardText, Texture2D ControllerText, Explore_Movement Explorer)
	{
		if (Explorer == null)
		{
			return Current;
		}
		switch (Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				return KeyboardText;
			case Explore_Movement.InputType.PcController:
			case Explore_Movement.InputType.PsController:
				return ControllerText;
		}
		return Current;
	}

	// The character typed this frame, or null when none was.
	public string RetrieveLastCharM()
	{
		Keyboard Keys = Keyboard.current;
		if (Keys == null || !Keys.anyKey.wasPressedThisFrame)
		{
			return null;
		}
		string Typed = Keys.anyKey.displayName;
		if (string.IsNullOrEmpty(Typed) || Typed.Length != 1)
		{
			return null;
		}
		return Typed;
	}

	// Starts a timed phase now: Starter is the time, Ender the time it ends.
	public void TimeMakerM(ref float Starter, ref float Ender, float Duration)
	{
		Starter = Time.time;
		Ender = Starter + Duration;
	}

	#endregion

	#region Player, damage and combat

	public void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce)
	{
		DamageM(Player, Damage, PushVector * PushForce);
	}

	// As above, and the hit gives the status with the given percent chance.
	public void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce, PlayerHeatlhScript.Statuses Status, int Chance)
	{
		DamageM(Player, Damage, PushVector * PushForce);
		if (CheckIfPercentTrueM(Chance))
		{
			GivePlayerStatus(Status);
		}
	}

	public void PlayerDamageAndTossUp(GameObject Player, int Damage, Vector3 PushVector, float PushForce, float UpForce)
	{
		DamageM(Player, Damage, PushVector * PushForce + Vector3.up * UpForce);
	}

	// Pushes the player away from the blast, sideways by PushForce and up by UpForce.
	public void PlayerDamageAndExplosionToss(Vector3 Center, GameObject Player, int Damage, float PushForce, float UpForce)
	{
		float Side = Player.transform.position.x >= Center.x ? 1f : -1f;
		DamageM(Player, Damage, Vector3.right * Side * PushForce + Vector3.up * UpForce);
	}

	public void PlayerDamageNoToss(int Damage)
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player != null)
		{
			DamageM(Player, Damage, Vector3.zero);
		}
	}

	// A fighting player only takes the hurt state; an exploring one is tossed by Push and given
	// back its exploring state after TossResetTime.
	private void DamageM(GameObject Player, int Damage, Vector3 Push)
	{
		PlayerHeatlhScript Health = Player.GetComponent<PlayerHeatlhScript>();
		if (Health != null)
		{
			Health.CurrentHealth -= Damage;
		}
		Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();
		if (Explorer == null)
		{
			return;
		}
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
			{
				Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
				Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
		}
		else if (Push != Vector3.zero)
		{
			Rigidbody Body = Player.GetComponent<Rigidbody>();
			Explorer.Over_State = Explore_Movement.Player_States.Tossed;
			if (Body != null)
			{
				Body.velocity = Vector3.zero;
				Body.AddForce(Push, ForceMode.Impulse);
			}
			Explorer.StartCoroutine(PlayerResetter(Explorer));
		}
	}

	private IEnumerator PlayerResetter(Explore_Movement Explorer)
	{
		yield return new WaitForSeconds(TossResetTime);
		if (Explorer.Over_State == Explore_Movement.Player_States.Tossed)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}

	public void GivePlayerStatus(PlayerHeatlhScript.Statuses Status)
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player != null && Player.GetComponent<PlayerHeatlhScript>() != null)
		{
			Player.GetComponent<PlayerHeatlhScript>().CurrStatus = Status;
		}
	}

	// A counter held against an attack that cannot be parried shows the can't-parry letters.
	public void CheckIfWasTryingToParryUnParryableM(Explore_Movement Explorer)
	{
		if (Explorer != null && Explorer.Countering)
		{
			MakeLetters(Explorer.gameObject, NumberersSpawnerScr.AdditActs.CantParry);
		}
	}

	// A short jolt of the camera on a hit.
	public void MakeCombatSpasmM()
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null && CameraMan.Deeper != null)
		{
			CameraMan.MakeShakeM(CombatSpasmTime);
		}
	}

	// True when the camera is free for the player's own hit shake.
	public bool MakeCombatSpasmPlayerM()
	{
		Character_Follow CameraMan = FindCameraManM();
		return CameraMan != null && CameraMan.MaxTime < Time.time;
	}

	// Whether the player's last hit landed on the beat.
	public bool CheckIfBeated()
	{
		Explore_Movement Explorer = ExploreFiller(null);
		return Explorer != null && Explorer.BeatBox != null && Explorer.BeatBox.Beated;
	}

	public bool CheckIfVictoryEffectDoneM()
	{
		GameObject Camerer = GameObject.FindWithTag("MainCamera");
		if (Camerer == null || Camerer.GetComponent<CombatEnderEffectScr>() == null)
		{
			return true;
		}
		return !Camerer.GetComponent<CombatEnderEffectScr>().enabled;
	}

	// A level-up left half done by the last scene goes back to Idle when no level-up is showing.
	public void PlayerExperienceFailsafeM()
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player == null || Player.GetComponent<PlayerExperienceTracker>() == null)
		{
			return;
		}
		PlayerExperienceTracker Tracker = Player.GetComponent<PlayerExperienceTracker>();
		if (Tracker.CurrState != PlayerExperienceTracker.Staters.Idle)
		{
			if (Tracker.LevelUpPrefab == null || !GameObject.Find(Tracker.LevelUpPrefab.name + "(Clone)"))
			{
				Tracker.CurrState = PlayerExperienceTracker.Staters.Idle;
			}
		}
	}

	// Past the throne room every ability is owned; gives back any a save lost.
	public void PlayerActivateAllFailsafeM()
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer == null)
		{
			return;
		}
		Explorer.CanBribeUse = true;
		Explorer.CanBurstUse = true;
		Explorer.CanDuckUse = true;
		Explorer.CanHammerUse = true;
		Explorer.CanJumpUse = true;
		Explorer.CanSlingUse = true;
	}

	public void ActivatePlayerDontDestroy()
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player != null)
		{
			Object.DontDestroyOnLoad(Player);
		}
	}

	// Player shadows whose player is gone (left over from an earlier spawn) are put away.
	public void KillAllTheShadowsM()
	{
		GameObject Player = PlayerFindingMethod3();
		foreach (Player3DShadowScr Shadow in FindAllM<Player3DShadowScr>())
		{
			if (Shadow.Shadow == Player3DShadowScr.ShadowOf.Player && Shadow.Target != Player && (Player == null || !ChildOfM(Shadow.transform, Player.transform)))
			{
				Shadow.gameObject.SetActive(false);
			}
		}
	}

	// Which sounds skip the audio effects of the scene: the player's, the music's or both.
	public void MakeBypassModesM(ScenePlayerSpawner.BypasserModes Mode)
	{
		bool Sfx = Mode == ScenePlayerSpawner.BypasserModes.JustSfx || Mode == ScenePlayerSpawner.BypasserModes.Everything;
		bool Music = Mode == ScenePlayerSpawner.BypasserModes.JustMusic || Mode == ScenePlayerSpawner.BypasserModes.Everything;
		GameObject Player = PlayerFindingMethod3();
		if (Player != null)
		{
			foreach (AudioSource Source in Player.GetComponents<AudioSource>())
			{
				Source.bypassEffects = Sfx;
			}
		}
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			foreach (AudioSource Source in Box.GetComponentsInChildren<AudioSource>())
			{
				Source.bypassEffects = Music;
			}
		}
	}

	// The player's shield reads its saved state again after a scene change.
	public void SpawnShieldReCheckingM()
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer != null && Explorer.Shielder != null)
		{
			Explorer.Shielder.StartCheckingM();
		}
	}

	public void UpgradePlayerHpM()
	{
		GameObject Player = PlayerFindingMethod3();
		PlayerHeatlhScript Health = Player.GetComponent<PlayerHeatlhScript>();
		Health.MaxHealth += HpUpgradeAmount;
		Health.CurrentHealth = Health.MaxHealth;
		PlayerPrefs.SetInt("TempMaxHealth", Health.MaxHealth);
	}

	// Each upgrade adds the next tier item (the tiers are item IDs in a row) and, where the
	// stamina manager has a pref for it, owns that tier there too.
	public void UpgradeStaminaRegenM()
	{
		PlayerStaminaManagerScr Stamina = PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>();
		int Tier = AddNextTierM(83, 85);
		if (Stamina != null)
		{
			PlayerPrefs.SetInt(Stamina.StaminaRegenUpgradePref + Tier, 1);
			Stamina.RegenUpgradesCheckerM();
		}
	}

	public void UpgradeTheSwordM()
	{
		PlayerStaminaManagerScr Stamina = PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>();
		int Tier = AddNextTierM(73, 75);
		if (Stamina != null)
		{
			PlayerPrefs.SetInt(Stamina.SwordStaminaUpgradePref + Tier, 1);
			Stamina.RegenUpgradesCheckerM();
		}
	}

	public void UpgradeTheHammerM()
	{
		PlayerStaminaManagerScr Stamina = PlayerFindingMethod3().GetComponent<PlayerStaminaManagerScr>();
		int Tier = AddNextTierM(80, 82);
		if (Stamina != null)
		{
			PlayerPrefs.SetInt(Stamina.HammerStaminaUpgradePref + Tier, 1);
			Stamina.RegenUpgradesCheckerM();
		}
	}

	public void UpgradeTheSlingM()
	{
		AddNextTierM(76, 79);
	}

	// Adds the first tier item from FirstID to LastID the player lacks; returns its tier (1 up).
	private int AddNextTierM(int FirstID, int LastID)
	{
		PlayerInventory Invent = PlayerFindingMethod3().GetComponent<PlayerInventory>();
		int ID = FirstID;
		while (ID < LastID && Invent.CheckIfInventoryContains(ID))
		{
			ID++;
		}
		if (!Invent.CheckIfInventoryContains(ID))
		{
			Invent.InventoryAdderNoLetterMethod(ID);
		}
		return ID - FirstID + 1;
	}

	// The upgrade the last shown upgrade pop-up was for.
	public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeFinderM()
	{
		return NumbersM().UpgradeTypeHolder;
	}

	public void VisualUpgradeCallerM(StoreBoughtUpgradeScr.TypesOfUpgrades Upgrade)
	{
		NumbersM().SpawnVisualUpgradeFabM(Upgrade);
	}

	#endregion

	#region Numbers, letters and effects

	private NumberersSpawnerScr NumbersM()
	{
		GameObject Database = GameObject.FindWithTag(DatabaseTag);
		if (Database == null)
		{
			return null;
		}
		return Database.GetComponent<NumberersSpawnerScr>();
	}

	public void MakeDamageNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.DamageColor);
		}
	}

	// Damage dealt on the beat.
	public void MakeOtherDamageNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.BeatDamageColor);
		}
	}

	public void MakeHealingNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.HealColor);
		}
	}

	public void MakeShieldNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.ShieldColor);
		}
	}

	public void MakeScaryNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.ScaryColor);
		}
	}

	public void MakeNullNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.NullColor);
		}
	}

	public void MakeGoldNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.GoldColor, NumberersSpawnerScr.AdditActs.Gold);
		}
	}

	public void MakeExpNumbers(GameObject Objt, string Number)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnNumberersM(Objt, Number, Numbers.ExperienceColor, NumberersSpawnerScr.AdditActs.Exp);
		}
	}

	public void MakeLetters(GameObject Objt, NumberersSpawnerScr.AdditActs Letters)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnOtherLettersM(Objt, Letters);
		}
	}

	public void MakeExclamation(GameObject Objt, Vector3 Offset)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnExclamation(Objt, Offset);
		}
	}

	public void MakeInterrogation(GameObject Objt, Vector3 Offset)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnInterrogation(Objt, Offset);
		}
	}

	public void MakeBallons(GameObject Objt)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnBallonsM(Objt);
		}
	}

	public void MakeBribeBallons(GameObject Objt)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnBribeBallonsM(Objt);
		}
	}

	public void MakeWhiteFlash()
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnWhiteFlashM();
		}
	}

	// The conversation's talk icon over the one speaking.
	public void MakeTalkIcon(GameObject Speaker, DialogScript.TalkIconOffsets Offset)
	{
		foreach (ConvTalkIconManagerScr Icon in FindAllM<ConvTalkIconManagerScr>())
		{
			Icon.ActivateIconAtM(Speaker, Offset);
		}
	}

	public void DisableConvTalIcon()
	{
		foreach (ConvTalkIconManagerScr Icon in FindAllM<ConvTalkIconManagerScr>())
		{
			Icon.TalkIconDisablerM();
		}
	}

	public void SpawnExplosionsDoerFab(GameObject Objt)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnExplosionsDoerM(Objt);
		}
	}

	public void SpawnBigImpactVfxFab(Vector3 Pos)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnBigImpactVfxM(Pos);
		}
	}

	public void SpawnSalsaSplashFab(Vector3 Pos)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnSalsaSplashM(Pos);
		}
	}

	public void SpawnWaterSplashFab(Vector3 Pos)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnWaterSplashM(Pos);
		}
	}

	public void SpawnThrowFab(Component ItemFab)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnThrowItem(ItemFab);
		}
	}

	// The four-line pick-up box, with the text as its first line.
	public void SpawnPickUpLiners(string Text)
	{
		GameObject Database = GameObject.FindWithTag(DatabaseTag);
		if (Database != null && Database.GetComponent<ItemDatabase>() != null)
		{
			Database.GetComponent<ItemDatabase>().SpawnPickIfCan(new List<string> { Text, "", "", "" });
		}
	}

	public void PotionSpawnCheckM(Vector3 Pos, int Chance)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null && CheckIfPercentTrueM(Chance))
		{
			Numbers.SpawnPotionM(Pos);
		}
	}

	public void FreePotionSpawnCheckM(Vector3 Pos, int Chance)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null && CheckIfPercentTrueM(Chance))
		{
			Numbers.SpawnFreePotionM(Pos);
		}
	}

	public void LifeDropSpawnCheckM(Vector3 Pos, int Chance, int Amount)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null && CheckIfPercentTrueM(Chance))
		{
			Numbers.SpawnLifeDropFabM(Pos, Amount);
		}
	}

	public void PuzzleLifeDropSpawnCheckM(Vector3 Pos, int Chance, int Amount)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null && CheckIfPercentTrueM(Chance))
		{
			Numbers.SpawnPuzzleLifeDropFabM(Pos, Amount);
		}
	}

	public void CoinDropSpawnCheckM(Vector3 Pos, int Chance, int Value)
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null && CheckIfPercentTrueM(Chance))
		{
			Numbers.SpawnCoinDropM(Pos, Value);
		}
	}

	public int CheckHowManyPotionsinSceneM()
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers == null)
		{
			return 0;
		}
		return Numbers.CheckHowManyPotionsInSceneM();
	}

	// The coin animation for its value: one step up the list per digit (1-9, 10-99, 100 on).
	public string GetCoinColorM(int Value)
	{
		List<StringsBuilder> Anims = NumbersM().CoinAnims;
		int Index = 0;
		for (int Step = 10; Value >= Step && Index < Anims.Count - 1; Step *= 10)
		{
			Index++;
		}
		return Anims[Index].Text;
	}

	// Possibilities equal slices of [Min, Max); the slice the draw falls in, else Returner.
	public int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
	{
		int Drawn = Random.Range(Min, Max);
		int Divider = (Max - Min) / Possibilities;
		for (int i = 0; i < Possibilities; i++)
		{
			if (Drawn >= Min + Divider * i && Drawn < Min + Divider * (i + 1))
			{
				return i;
			}
		}
		return Returner;
	}

	public int RandomizerMethod(int Possibilities, int Min, int Max)
	{
		return RandomizerMethod(Possibilities, Min, Max, 0);
	}

	public int RandomizerMethod(int Possibilities)
	{
		return Random.Range(0, Possibilities);
	}

	// A percent roll: 0 never, 100 and up always.
	public bool CheckIfPercentTrueM(int Percent)
	{
		return Random.Range(0, 100) < Percent;
	}

	#endregion

	#region Sound

	private float SfxVolM()
	{
		return 0.1f * PlayerPrefs.GetFloat("SFXVolume");
	}

	private float MusicVolM()
	{
		return 0.1f * PlayerPrefs.GetFloat("MusicVolume");
	}

	// The shared source on the Item Database, at the saved SFX volume.
	private AudioSource SecondaryM()
	{
		GameObject Database = GameObject.FindWithTag(DatabaseTag);
		if (Database == null)
		{
			return null;
		}
		AudioSource Source = Database.GetComponent<AudioSource>();
		if (Source != null)
		{
			Source.volume = SfxVolM();
		}
		return Source;
	}

	public void PlayOneShotOnSecondary(AudioClip Clip)
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Clip != null)
		{
			Source.PlayOneShot(Clip);
		}
	}

	public void PlayOneShotOnSecondary(AudioClip Clip, float VolumeScale)
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Clip != null)
		{
			Source.PlayOneShot(Clip, VolumeScale);
		}
	}

	// The clip at its own pitch; the source's pitch goes back to 1 for the next caller.
	public void PlayOneShotOnSecondaryPitch(AudioClip Clip, float Pitch)
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Clip != null)
		{
			Source.pitch = Pitch;
			Source.clip = Clip;
			Source.loop = false;
			Source.Play();
		}
	}

	public void PlayLoopedInSecondary(AudioClip Clip)
	{
		AudioSource Source = SecondaryM();
		if (Source != null)
		{
			Source.pitch = 1f;
			PlayLoopedOnSpecific(Source, Clip);
		}
	}

	public void StopLoopedInSecondary()
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Source.loop)
		{
			Source.Stop();
			Source.loop = false;
		}
	}

	// Stops what waits or plays as the secondary's own clip.
	public void StopDelayedSecondary()
	{
		AudioSource Source = SecondaryM();
		if (Source != null)
		{
			Source.Stop();
		}
	}

	public void PlayMusicSingleInSecondary(AudioClip Clip)
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Clip != null)
		{
			Source.volume = MusicVolM();
			Source.pitch = 1f;
			Source.clip = Clip;
			Source.loop = false;
			Source.Play();
		}
	}

	public void PlayOneShotMusicInSecondary(AudioClip Clip)
	{
		AudioSource Source = SecondaryM();
		if (Source != null && Clip != null)
		{
			Source.volume = MusicVolM();
			Source.PlayOneShot(Clip);
		}
	}

	public void StopMusicLoopedInSecondary()
	{
		StopLoopedInSecondary();
	}

	public void PlayOneShotOnSpecific(AudioSource Source, AudioClip Clip)
	{
		if (Source != null && Clip != null)
		{
			Source.PlayOneShot(Clip);
		}
	}

	// The clip becomes the source's own and plays once more from the start, as the source's loop
	// flag says.
	public void Testtem(AudioSource Source, AudioClip Clip)
	{
		if (Source != null && Clip != null)
		{
			Source.clip = Clip;
			Source.Play();
		}
	}

	// A loop is not restarted while the same clip already loops.
	public void PlayLoopedOnSpecific(AudioSource Source, AudioClip Clip)
	{
		if (Source == null || Clip == null || (Source.clip == Clip && Source.loop && Source.isPlaying))
		{
			return;
		}
		Source.clip = Clip;
		Source.loop = true;
		Source.Play();
	}

	// On the object's own source, else on the secondary.
	public void TrySinglePlayOnObjtOrSecond(GameObject Objt, AudioClip Clip)
	{
		if (Objt != null && Objt.GetComponent<AudioSource>() != null)
		{
			PlayOneShotOnSpecific(Objt.GetComponent<AudioSource>(), Clip);
		}
		else
		{
			PlayOneShotOnSecondary(Clip);
		}
	}

	public void AuSourceStopper(AudioSource Source)
	{
		if (Source != null && Source.isPlaying)
		{
			Source.Stop();
		}
	}

	public void PlayEureka()
	{
		PlayOneShotOnSecondary(Resources.Load<AudioClip>(EurekaSoundPath));
	}

	public void PlayPickUpSecondary()
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player != null && Player.GetComponent<PotionHandlerScript>() != null)
		{
			PlayOneShotOnSecondary(Player.GetComponent<PotionHandlerScript>().PickUpSound);
		}
	}

	// One of the player's character sounds, on the player's first source.
	public void PlayPlayerSoundM(int Sound)
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer == null)
		{
			return;
		}
		AudioClip Clip = Explorer.CharacterSounds[Sound].Clip;
		if (Explorer.AuSource1 != null)
		{
			PlayOneShotOnSpecific(Explorer.AuSource1, Clip);
		}
		else
		{
			PlayOneShotOnSecondary(Clip);
		}
	}

	public void SoundPlayerDamageM()
	{
		PlayPlayerSoundM((int)Explore_Movement.MainCharacterSoundsIndexex.TouchedByEnemySound);
	}

	// Fade is the cover's alpha: 0 leaves the music at its level, 1 silences it.
	public void LerpVolToZeroM(float Fade)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			// MuscVol 0 reads as unset to the box, so the floor is just above it.
			Box.MuscVol = Mathf.Lerp(Box.TargetVolum, 0.0001f, Fade);
			Box.GetComponent<AudioSource>().volume = Mathf.Min(Box.GetComponent<AudioSource>().volume, Box.MuscVol);
		}
	}

	// The last fade of a scene: the music and every sound with it.
	public void FinalLerpVolToZeroM(float Fade)
	{
		LerpVolToZeroM(Fade);
		MakeAllSfxVolsM(SfxVolM() * (1f - Mathf.Clamp01(Fade)));
	}

	// As FinalLerpVolToZeroM, and once covered the music box goes to its muted scene type.
	public void FinalLerpVolToZeroMuteM(float Fade)
	{
		FinalLerpVolToZeroM(Fade);
		if (Fade >= 1f)
		{
			MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		}
	}

	public void LerpSfxVolToZeroM(AudioSource Source, float Fade)
	{
		Source.volume = SfxVolM() * (1f - Mathf.Clamp01(Fade));
	}

	public void LerpSpecificVolToZeroM(float Fade, AudioSource Source)
	{
		LerpSfxVolToZeroM(Source, Fade);
	}

	// Every sound source of the scene but the music box's.
	public void MakeAllSfxVolsM(float Vol)
	{
		MusicBoxScript Box = MusicBoxFinder();
		foreach (AudioSource Source in FindAllM<AudioSource>())
		{
			if (Box == null || !ChildOfM(Source.transform, Box.transform))
			{
				Source.volume = Vol;
			}
		}
	}

	// The player's sources at the saved SFX volume times Mult.
	public void PlayerMakeAllSfxVolsM(float Mult)
	{
		GameObject Player = PlayerFindingMethod3();
		if (Player == null)
		{
			return;
		}
		foreach (AudioSource Source in Player.GetComponentsInChildren<AudioSource>())
		{
			Source.volume = SfxVolM() * Mult;
		}
	}

	// Puts the saved volumes back: the sounds' after a fade, the music's target.
	public void PlayerVolumesCheckerM()
	{
		MakeAllSfxVolsM(SfxVolM());
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.TargetVolum = MusicVolM();
			Box.MuscVol = Box.TargetVolum;
		}
	}

	// The crowds on screen cheer.
	public void CrowdExciterM()
	{
		foreach (CameraCrowdScr Crowd in FindAllM<CameraCrowdScr>())
		{
			if (Crowd.enabled)
			{
				Crowd.MakeExcitedM();
			}
		}
	}

	#endregion

	#region Music

	public void MakeSceneTypeM(MusicBoxScript.SceneTypes Type)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.SceneType = Type;
			Box.TargetType = Type;
		}
	}

	// Sets the type and gives back the one it replaced, to be restored later.
	public MusicBoxScript.SceneTypes MakeSceneType2M(MusicBoxScript.SceneTypes Type)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box == null)
		{
			return Type;
		}
		MusicBoxScript.SceneTypes Was = Box.SceneType;
		MakeSceneTypeM(Type);
		return Was;
	}

	// Restarts the box's tracks from the start, then sets the type.
	public void MakeSceneType3M(MusicBoxScript.SceneTypes Type)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.StartAtZeroM();
			MakeSceneTypeM(Type);
		}
	}

	// Restarts the box's tracks at the sample StartPoint, then sets the type.
	public void MakeSceneType3M(MusicBoxScript.SceneTypes Type, float StartPoint)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.StartAtPointM(Box.MuscVol, StartPoint);
			MakeSceneTypeM(Type);
		}
	}

	public void MakePitchTypeM(MusicBoxScript.PitchModes Mode)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.PitchMode = Mode;
		}
	}

	public void MakePitchTypeM(MusicBoxScript.PitchModes Mode, float Pitch)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.TargetPitch = Pitch;
			Box.PitchMode = Mode;
		}
	}

	// The lowered music after a won fight.
	public void MakeMusicReduxM(bool Reduxed)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null)
		{
			Box.VictoryReduxed = Reduxed;
		}
	}

	// One clip on the main, battle and beat tracks, each where its flag is set.
	public void MakeTotalMusicBoxPlay(AudioClip Clip, bool Main, bool Battle, bool Beat)
	{
		MakeTotalMusicBoxPlay(Clip, Clip, Clip, Main, Battle, Beat);
	}

	public void MakeTotalMusicBoxPlay(AudioClip Clip, bool Main, bool Battle)
	{
		MakeTotalMusicBoxPlay(Clip, Clip, Clip, Main, Battle, false, true);
	}

	// The song on the main and battle tracks and its metronome on the beat track.
	public void MakeTotalMusicBoxPlay2(AudioClip Song, AudioClip Metronome, bool Main, bool Battle, bool Beat)
	{
		MakeTotalMusicBoxPlay(Song, Song, Metronome, Main, Battle, Beat);
	}

	// A song started with its beat (metronome) track loops; one started without it plays once, as
	// an intro waited out (the moth queen's victory), unless Loop asks for a loop: the call without a
	// beat flag loops (the finale stops that loop itself).
	public void MakeTotalMusicBoxPlay(AudioClip MainClip, AudioClip BattleClip, AudioClip BeatClip, bool Main, bool Battle, bool Beat, bool Loop = false)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box == null)
		{
			return;
		}
		if (Main)
		{
			SwapTrackM(Box.GetComponent<AudioSource>(), MainClip, Beat || Loop);
		}
		if (Battle)
		{
			SwapTrackM(Box.BattleSoul, BattleClip, Beat || Loop);
		}
		if (Beat)
		{
			SwapTrackM(Box.BeatSoul, BeatClip, Beat || Loop);
		}
		Box.MusicState = MusicBoxScript.MusicPauseModes.Playing;
	}

	private void SwapTrackM(AudioSource Track, AudioClip Clip, bool Loop)
	{
		if (Track != null)
		{
			Track.Stop();
			Track.clip = Clip;
			Track.loop = Loop;
			Track.Play();
		}
	}

	public void MakeMusicBoxPausePlay()
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box == null)
		{
			return;
		}
		foreach (AudioSource Track in Box.GetComponentsInChildren<AudioSource>())
		{
			Track.Pause();
		}
		Box.MusicState = MusicBoxScript.MusicPauseModes.Paused;
	}

	// Resumes where the pause left off, or with FromStart plays the tracks again from the start.
	public void MakeMusicBoxResumePlay(bool FromStart)
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box == null)
		{
			return;
		}
		foreach (AudioSource Track in Box.GetComponentsInChildren<AudioSource>())
		{
			// Play on a paused track goes on from where it stopped.
			if (FromStart)
			{
				Track.Stop();
			}
			Track.Play();
		}
		Box.MusicState = MusicBoxScript.MusicPauseModes.Playing;
	}

	// The beat track back in step with the song.
	public void ResyncMetronomeM()
	{
		MusicBoxScript Box = MusicBoxFinder();
		if (Box != null && Box.BeatSoul != null)
		{
			Box.BeatSoul.timeSamples = Box.GetComponent<AudioSource>().timeSamples;
		}
	}

	#endregion

	#region Camera

	public void ShakeTheCamM()
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.MakeShakeM();
		}
	}

	public void ShakeTheCamM(float Offset, float ShakeTime, AnimationCurve Curver)
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.MakeShakeM(Offset, ShakeTime, Curver);
		}
	}

	// The shaker's height wobble; called every frame, it starts again only once a wobble is over.
	public void ShakeTheCamM2()
	{
		GameObject Camerer = GameObject.FindWithTag("MainCamera");
		if (Camerer == null || Camerer.GetComponent<CameraShakerScript>() == null)
		{
			return;
		}
		CameraShakerScript Shaker = Camerer.GetComponent<CameraShakerScript>();
		float Step = Shaker.Values[1].ParamValue;
		if (Step < 1 || Step > Shaker.Values[2].ParamValue)
		{
			Shaker.StartShakeM();
		}
	}

	public void DialogShakeTheCam(bool WithSound)
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.DialogShakeM();
		}
		if (WithSound)
		{
			PlayOneShotOnSecondary(Resources.Load<AudioClip>(DialogShakeSoundPath));
		}
	}

	public float CameraEvalX()
	{
		Character_Follow CameraMan = FindCameraManM();
		return CameraMan != null ? CameraMan.ReturnDialogShakeX() : 0f;
	}

	public float CameraEvalY()
	{
		Character_Follow CameraMan = FindCameraManM();
		return CameraMan != null ? CameraMan.ReturnDialogShakeY() : 0f;
	}

	public void MakeFollowPlayer()
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		}
	}

	public void MakeFollowOther(GameObject Other)
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.OtherToFollow = Other;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	// Whether the camera keeps following the player while it interacts.
	public void MakeInteractFollow(bool Follows)
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.FollowInteracting = Follows;
		}
	}

	// Clamped keeps the camera inside its room limits.
	public void MakeCamClampers(bool Clamped)
	{
		Character_Follow CameraMan = FindCameraManM();
		if (CameraMan != null)
		{
			CameraMan.IgnoreClampers = !Clamped;
		}
	}

	// One eased step of Val toward Target; true once it is within Snapper and set on it.
	public bool LerpOffsetToM(ref float Val, float Target, float Lerper, float Snapper)
	{
		if (Val - Target <= Snapper && Target - Val <= Snapper)
		{
			Val = Target;
			return true;
		}
		Val = Mathf.Lerp(Val, Target, Lerper);
		return false;
	}

	public Vector3 Vector3MultiplierM(Vector3 Vect, Vector3 Multer)
	{
		return new Vector3(Vect.x * Multer.x, Vect.y * Multer.y, Vect.z * Multer.z);
	}

	// The GUI matrix that draws the 1024x768 layout over the whole screen.
	public Matrix4x4 ScreenMatrixAdjuster(Matrix4x4 Matrixt)
	{
		return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1f));
	}

	public void ScreenMatrixAdjuster(ref Matrix4x4 Matrixt)
	{
		Matrixt = ScreenMatrixAdjuster(Matrixt);
	}

	// The rect placed by its centre instead of its corner.
	public Rect CenteredRectTurnerM(Rect Recter)
	{
		return new Rect(Recter.x - Recter.width / 2f, Recter.y - Recter.height / 2f, Recter.width, Recter.height);
	}

	public Rect RectOffsetsAdderM(Rect Recter, float OffX, float OffY)
	{
		return new Rect(Recter.x + OffX, Recter.y + OffY, Recter.width, Recter.height);
	}

	public Rect RectsAdderM(Rect First, Rect Second)
	{
		return new Rect(First.x + Second.x, First.y + Second.y, First.width + Second.width, First.height + Second.height);
	}

	// The rect halfway between the two.
	public Rect RectsHalferM(Rect First, Rect Second)
	{
		return new Rect(Mathf.Lerp(First.x, Second.x, 0.5f), Mathf.Lerp(First.y, Second.y, 0.5f), Mathf.Lerp(First.width, Second.width, 0.5f), Mathf.Lerp(First.height, Second.height, 0.5f));
	}

	// Starts the clip unless it already plays.
	public void MakeAnimPlay(tk2dSpriteAnimator Animator, string Anim)
	{
		if (!Animator.IsPlaying(Anim))
		{
			Animator.Play(Anim);
		}
	}

	// As MakeAnimPlay; true when the clip was already playing, false on the frame it starts.
	public bool MakeAnimPlay2(tk2dSpriteAnimator Animator, string Anim)
	{
		if (Animator.IsPlaying(Anim))
		{
			return true;
		}
		Animator.Play(Anim);
		return false;
	}

	public void MakeAnimPlayFromFrame(tk2dSpriteAnimator Animator, string Anim, int Frame)
	{
		if (!Animator.IsPlaying(Anim))
		{
			Animator.PlayFromFrame(Anim, Frame);
		}
	}

	#endregion

	#region Companions and tutorial

	private MrHandyManagerScript HandyManagerM()
	{
		GameObject Manager = FindHandyManager();
		if (Manager == null)
		{
			return null;
		}
		return Manager.GetComponent<MrHandyManagerScript>();
	}

	public void ActivateHandyM()
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null)
		{
			Manager.ActivateHandyM();
		}
	}

	public void DeactivateHandyM()
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null)
		{
			Manager.DeactivateHandyM();
		}
	}

	// His candle goes out.
	public void KillHandyLife()
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null)
		{
			Manager.HandyManScript.CandleLifeTime = 0;
			Manager.HandyManScript.KillTheFireMethod();
		}
	}

	// Sends him to light the candle at the spot.
	public void MakeHandyGoingLit(Vector3 Spot)
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null)
		{
			Manager.HandyManScript.LittinVector = new Vector3(Spot.x, Spot.y, Manager.MrHandy.transform.position.z);
			Manager.HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
		}
	}

	public void MakeHandyStopLit()
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null && Manager.HandyManScript.CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles)
		{
			Manager.HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
		}
	}

	public void MakeHandyCarry(GameObject ToCarry)
	{
		MrHandyManagerScript Manager = HandyManagerM();
		if (Manager != null)
		{
			Manager.ActivateHandyCarryM(ToCarry);
		}
	}

	// The reminders are ElizabethReminderScr hints; Mr Handy's is the one with "Handy" in its name.
	private List<ElizabethReminderScr> RemindersM(bool Handy)
	{
		List<ElizabethReminderScr> Reminders = new List<ElizabethReminderScr>();
		foreach (ElizabethReminderScr Reminder in FindAllM<ElizabethReminderScr>())
		{
			if (Reminder.name.Contains("Handy") == Handy)
			{
				Reminders.Add(Reminder);
			}
		}
		return Reminders;
	}

	public void ActivateHandyReminder()
	{
		foreach (ElizabethReminderScr Reminder in RemindersM(true))
		{
			Reminder.ActivateM();
		}
	}

	public void DeactivateHandyReminder()
	{
		foreach (ElizabethReminderScr Reminder in RemindersM(true))
		{
			Reminder.DeactivateM();
		}
	}

	public void ActivateLizaReminder()
	{
		foreach (ElizabethReminderScr Reminder in RemindersM(false))
		{
			Reminder.ActivateM();
		}
	}

	public void DeactivateLizaReminder()
	{
		foreach (ElizabethReminderScr Reminder in RemindersM(false))
		{
			Reminder.DeactivateM();
		}
	}

	// Near the spot the player's talk and Liza's go quiet; true when that happened.
	public bool KillPlayerDialogAndLizaIfNearbyM(Vector3 Spot, float Distance)
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer == null || Vector3.Distance(Explorer.transform.position, Spot) > Distance)
		{
			return false;
		}
		DialogScript Talk = Explorer.GetComponent<DialogScript>();
		if (Talk != null && Talk.enabled)
		{
			Talk.EndItM();
		}
		Explorer.LizaRetained = true;
		DeactivateLizaReminder();
		return true;
	}

	public void RestorePlayerDialogAndLizaM()
	{
		Explore_Movement Explorer = ExploreFiller(null);
		if (Explorer != null)
		{
			Explorer.LizaRetained = false;
		}
	}

	// The castle's talkers start their talks over: each one's talk prefs go back to 0.
	public void ResetAllCastleNpcsDialogsM()
	{
		foreach (NpcConversationScript Talker in FindAllM<NpcConversationScript>())
		{
			ResetTalkerM(Talker);
		}
	}

	public void ResetShiamoM()
	{
		foreach (NpcConversationScript Talker in FindAllM<NpcConversationScript>())
		{
			if (Talker.name.Contains("Shiamo"))
			{
				ResetTalkerM(Talker);
			}
		}
	}

	private void ResetTalkerM(NpcConversationScript Talker)
	{
		for (int i = 0; i < Talker.PrefOnTalk.Count; i++)
		{
			PlayerPrefs.SetInt(Talker.PrefOnTalk[i].PrefName, 0);
		}
	}

	private TutArrowFabScr ArrowM()
	{
		List<TutArrowFabScr> Arrows = FindAllM<TutArrowFabScr>();
		return Arrows.Count > 0 ? Arrows[0] : null;
	}

	public void TutArrowPointAtM(GameObject Target, Vector2 Offset)
	{
		TutArrowFabScr Arrow = ArrowM();
		if (Arrow != null)
		{
			Arrow.MakeShowM(Target, Offset);
		}
	}

	public void TutArrowPointAtM(GameObject Target, Vector2 Offset, float Sizer)
	{
		TutArrowFabScr Arrow = ArrowM();
		if (Arrow != null)
		{
			Arrow.MakeShowM(Target, Offset, Sizer);
		}
	}

	public void TutArrowStopperAtM()
	{
		TutArrowFabScr Arrow = ArrowM();
		if (Arrow != null)
		{
			Arrow.StopMeM();
		}
	}

	#endregion

	#region Progress, saving and scenes

	// True only the first time: the unlock is kept and the trophy pop-up shown.
	public bool UnlockTrophyM(int Trophy)
	{
		if (PlayerPrefs.GetInt(TrophyPrefix + Trophy) == 1)
		{
			return false;
		}
		PlayerPrefs.SetInt(TrophyPrefix + Trophy, 1);
		PlayerPrefs.Save();
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers != null)
		{
			Numbers.SpawnGameJoltTrophyFabM(Trophy);
		}
		return true;
	}

	// The last trophy of the pop-up's list is the one for all the others.
	public void AllAchievementsCheckerM()
	{
		NumberersSpawnerScr Numbers = NumbersM();
		if (Numbers == null || Numbers.GameJoltTrophyFab == null || Numbers.GameJoltTrophyFab.GetComponent<GameJoltTrophyUnlockFabScr>() == null)
		{
			return;
		}
		int Count = Numbers.GameJoltTrophyFab.GetComponent<GameJoltTrophyUnlockFabScr>().TrophyNames.Length;
		for (int i = 0; i < Count - 1; i++)
		{
			if (PlayerPrefs.GetInt(TrophyPrefix + i) != 1)
			{
				return;
			}
		}
		if (Count > 0)
		{
			UnlockTrophyM(Count - 1);
		}
	}

	public void PrefListSetterM(List<PrefsBuilderScript> Prefs)
	{
		for (int i = 0; i < Prefs.Count; i++)
		{
			PlayerPrefs.SetInt(Prefs[i].PrefName, Prefs[i].PrefValue);
		}
	}

	// True when every pref holds its value.
	public bool PrefListCheckerM(List<PrefsBuilderScript> Prefs)
	{
		for (int i = 0; i < Prefs.Count; i++)
		{
			if (PlayerPrefs.GetInt(Prefs[i].PrefName) != Prefs[i].PrefValue)
			{
				return false;
			}
		}
		return true;
	}

	public void SetTestPrefM(PrefTestSetterBuilder Pref)
	{
		switch (Pref.Typer)
		{
			case PrefTestSetterBuilder.Typers.Int:
				PlayerPrefs.SetInt(Pref.Pref, int.Parse(Pref.Value, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case PrefTestSetterBuilder.Typers.Float:
				PlayerPrefs.SetFloat(Pref.Pref, float.Parse(Pref.Value, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case PrefTestSetterBuilder.Typers.String:
				PlayerPrefs.SetString(Pref.Pref, Pref.Value);
				break;
		}
	}

	private SaveObjtsFabsScr SaveFabsM()
	{
		List<SaveObjtsFabsScr> Fabs = FindAllM<SaveObjtsFabsScr>();
		return Fabs.Count > 0 ? Fabs[0] : null;
	}

	// Starts the lagged loader toward the scene under the filter; false while a load runs or when
	// there is no loader to start.
	public bool CheckIfCanLoadM(string Scene, LaggedSceneLoaderScr.FiltertModes Filter)
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs == null || Fabs.LaggedLoaderFab == null || GameObject.Find(Fabs.LaggedLoaderFab.name + "(Clone)"))
		{
			return false;
		}
		PlayerPrefs.SetString("LaggedToLoadScene", Scene);
		Fabs.FiltertModd = Filter;
		Fabs.SpawnLaggedLoader();
		return true;
	}

	public bool CheckIfCanLoadM(string Scene)
	{
		return CheckIfCanLoadM(Scene, LaggedSceneLoaderScr.FiltertModes.Black);
	}

	public void SpawnLaggedLoaderFab(string Scene)
	{
		CheckIfCanLoadM(Scene);
	}

	// The filter the last lagged load asked for.
	public LaggedSceneLoaderScr.FiltertModes FilterModeGetterM()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		return Fabs != null ? Fabs.FiltertModd : LaggedSceneLoaderScr.FiltertModes.Black;
	}

	public void SpawnRunningCommiterFab()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs != null)
		{
			Fabs.SpawnRunningCommiter();
		}
	}

	public void SpawnSaveFab()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs != null)
		{
			Fabs.SpawnSaverFab();
		}
	}

	public void SpawnVisualSaveFab()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs != null)
		{
			Fabs.SpawnVisualSaveFab();
		}
	}

	public void SpawnFileSaverFab()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs != null)
		{
			Fabs.SpawnFileSaver();
		}
	}

	public void SpawnJournalFab()
	{
		SaveObjtsFabsScr Fabs = SaveFabsM();
		if (Fabs != null)
		{
			Fabs.SpawnJournal();
		}
	}

	// While a loading screen covers the game, the running list is committed every frame.
	public void AccelerateCommittingM()
	{
		RunningListCommiterFabScr Commiter = RunningListCommiterFabScr.Instance;
		if (Commiter != null && Commiter.DoBlocksEveryFrames > 1)
		{
			CommitBlocksHolder = Commiter.DoBlocksEveryFrames;
			Commiter.DoBlocksEveryFrames = 1;
		}
	}

	public void DecelerateComittingM()
	{
		RunningListCommiterFabScr Commiter = RunningListCommiterFabScr.Instance;
		if (Commiter != null && CommitBlocksHolder > 0)
		{
			Commiter.DoBlocksEveryFrames = CommitBlocksHolder;
		}
		CommitBlocksHolder = 0;
	}

	public void AccelerateSavingM()
	{
		foreach (FileGameSaverFabScr Saver in FindAllM<FileGameSaverFabScr>())
		{
			if (Saver.DoBlocksEveryFrames > 1)
			{
				SaveBlocksHolder = Saver.DoBlocksEveryFrames;
				Saver.DoBlocksEveryFrames = 1;
			}
		}
	}

	public void DecelerateSavingM()
	{
		if (SaveBlocksHolder > 0)
		{
			foreach (FileGameSaverFabScr Saver in FindAllM<FileGameSaverFabScr>())
			{
				Saver.DoBlocksEveryFrames = SaveBlocksHolder;
			}
		}
		SaveBlocksHolder = 0;
	}

	#endregion

	#region Text tools

	// Letters and digits only, as scene names are kept in file and key names.
	public string ClearSpecialCharactersFromStringM(string Texter)
	{
		StringBuilder Cleared = new StringBuilder();
		for (int i = 0; i < Texter.Length; i++)
		{
			if (char.IsLetterOrDigit(Texter[i]))
			{
				Cleared.Append(Texter[i]);
			}
		}
		return Cleared.ToString();
	}

	// How many times Needle appears in Texter; with UpToSeparator only before the first Separator.
	public int StringIncidencesCounterM(string Texter, string Separator, string Needle, bool UpToSeparator)
	{
		if (UpToSeparator && Texter.Contains(Separator))
		{
			Texter = Texter.Substring(0, Texter.IndexOf(Separator, System.StringComparison.Ordinal));
		}
		int Count = 0;
		if (Needle.Length == 0)
		{
			return Count;
		}
		for (int At = Texter.IndexOf(Needle, System.StringComparison.Ordinal); At >= 0; At = Texter.IndexOf(Needle, At + Needle.Length, System.StringComparison.Ordinal))
		{
			Count++;
		}
		return Count;
	}

	// Records one scene object's texts for the language; the last object of a scene is recorded
	// like the others.
	public void CommitAssetLocalizationAssetM(string Language, string Scene, int Instance, GameObject Objt, bool LastOfScene)
	{
		LocalizationAssets.RemoveAll(Asset => Asset.Language == Language && Asset.SceneName == Scene && Asset.SceneObjectInstance == Instance);
		LocalizationAssets.Add(new TextDialogScriptableBuilder(Language, Scene, Instance, Objt));
	}

	// Drops the scene's records that hold no text.
	public void ClearBlankMinnedTextIntancesM(string Language, string Scene)
	{
		LocalizationAssets.RemoveAll(Asset => Asset.Language == Language && Asset.SceneName == Scene && Asset.InstanceDialogs.Count == 0);
	}

	#endregion

	private bool ChildOfM(Transform Child, Transform Parent)
	{
		for (Transform At = Child; At != null; At = At.parent)
		{
			if (At == Parent)
			{
				return true;
			}
		}
		return false;
	}

	// Every active object of the scene holding a T.
	private List<T> FindAllM<T>() where T : Component
	{
		List<T> Found = new List<T>();
		Object[] Objts = Object.FindObjectsOfType(typeof(T));
		if (Objts != null)
		{
			for (int i = 0; i < Objts.Length; i++)
			{
				Found.Add((T)Objts[i]);
			}
		}
		return Found;
	}
}

/// <summary>
/// The forms a few scripts call with out, which the class cannot declare beside its ref forms.
/// </summary>
public static class PlayerTrackingFunctionsOutForms
{
	public static void PlayerFindingMethod2(this PlayerTrackingFunctions Tracker, out GameObject Player)
	{
		Player = Tracker.PlayerFindingMethod3();
	}

	public static void ScreenMatrixAdjuster(this PlayerTrackingFunctions Tracker, out Matrix4x4 Matrixt)
	{
		Matrixt = Tracker.ScreenMatrixAdjuster(Matrix4x4.identity);
	}
}
