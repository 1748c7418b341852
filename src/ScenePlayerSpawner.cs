using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
//ScenePlayerSpawner script meant to spawn the player in proper transitions between scenes.
//handles specific spawn points for specific scenes.
public class ScenePlayerSpawner : MonoBehaviour 
{
	//The ScenePlayerSpawner has a series of variables
	//as well as local references and enumerators;
	Vector3 Bending = Vector3.up;
	/// <summary>
	/// PlayerFab is overwritten from Resources in PlayerSpawningM, so a value set here only matters
	/// when the player already exists and the look chooser runs on it.
	/// </summary>
	public Component PlayerFab;
	public Component HandyComp;
	public Component JournalMinder;
	//Used to fill out a "List" of White Filter Scenes.
	public List<string> WhitePrevs = new List<string>();
	//Used to check wether or not we're "Testing" the game for "FPS";
	bool TestingFPS = true;
	//Used to check for a few things happening in code.
	bool CanForce;
	//Used to make the list of alternatives
	int AlternativeCount;
	//Alternative Scene names and spawn to be making.
	public string Scene1Alternative;
	/// <summary>
	/// Each numbered slot is matched against the saved "PastScene" name; when several slots hold
	/// the same name, a resumed player takes the later slot because every check runs, while a
	/// first spawn uses the first matching slot.
	/// </summary>
	public bool SpawnPoint1Portal;
	public bool SpawnPoint1Right;
	public Vector3 SpawnPosition1;
	public string Scene2Alternative;
	public bool SpawnPoint2Portal;
	public bool SpawnPoint2Right;
	public Vector3 SpawnPosition2;
	public string Scene3Alternative;
	public bool SpawnPoint3Portal;
	public bool SpawnPoint3Right;
	public Vector3 SpawnPosition3;
	public string Scene4Alternative;
	public bool SpawnPoint4Portal;
	public bool SpawnPoint4Right;
	public Vector3 SpawnPosition4;
	public string Scene5Alternative;
	public bool SpawnPoint5Portal;
	public bool SpawnPoint5Right;
	public Vector3 SpawnPosition5;
	public string Scene6Alternative;
	public bool SpawnPoint6Portal;
	public bool SpawnPoint6Right;
	public Vector3 SpawnPosition6;
	//Additional spawnpoint Scenes for far more complicated projects
	public string[] AdditionalSceneAlternatives;
	/// <summary>
	/// These two arrays are indexed by the same position as AdditionalSceneAlternatives and must be
	/// at least as long, or the spawn lookup throws.
	/// </summary>
	public bool[] AdditionalScenesRight;
	public Vector3[] AdditionalScenesPositions;

	//SpawnPoint's outside of the first 6 alternatives.
	public Vector3 PlantingSpawn;
	/// <summary>
	/// Used when no slot matches the previous scene; it also marks Nomal so the fade can finish and
	/// the script can disable itself.
	/// </summary>
	public Vector3 ElseSpawn;
	//Filter UI for fading in, and the more rare white filter.
	public Texture2D Filter;
	public Texture2D WhiteFilter;
	/// <summary>
	/// Chosen in Start from Filter or WhiteFilter, depending on whether the previous scene is
	/// listed in WhitePrevs.
	/// </summary>
	Texture2D GuiFilter;
	//Color used for transitioning spawns
	public Color GuiColor;
	//Used for making a portal effect apply.
	public float UpTime;
	public float UpDistance;
	public float SideDistance;
	public float Sspeed;
	public float UpLerpMult;
	/// <summary>
	/// Portal path uses UpDistance and UpTime split 5/8 rising and 3/8 sideways; for example
	/// UpDistance 8 gives a 5 unit rise and then 3 more while moving SideDistance.
	/// </summary>
	public float SideLerpMult;
	//checks for proper spawn status
	bool Spawned;
	bool Bleached;
	//Used for Moving the player into a proper spawn location
	bool Moving;
	bool Upping;
	bool Siding;
	/// <summary>
	/// Set only on the non-portal and fallback paths; Update disables the script once the fade is
	/// done and this is true, so a portal spawn keeps it running until the coroutine recycles it.
	/// </summary>
	bool Nomal;
	bool DrawGUI = true;
	//Used to start the player in a specific place;
	public bool StartAtState;
	public Explore_Movement.Player_States MakeState;
	public bool InteractState;
	public Explore_Movement.InteractingStates InterState;
	public enum PlayerDirs
	{
		LookAtLeft,
		LookAtRight
	}
	public PlayerDirs PlayerLookAt;
	public enum BypasserModes
	{
		None,
		JustSfx,
		JustMusic,
		Everything
	}
	public BypasserModes BypassMode;
	//Time stamp for when the player moves into position.
		float TimeStamp;
		float speed = 0.8f;
	//lerp positions for making proper spawn effects occur.
		Vector3 UppingPos;
		Vector3 FinalPos;
	//used for filter fade percent
		public float FadeVal;
	//get movement forces.
		Vector3 Vectoria;
	//Player gameobject to affect.
		GameObject Player;
	//Player Tracking method class;
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//awake is used for making proper player changes.
		void Awake () 
		{
			// The overlay must draw from the first frame so the scene appears under a full-alpha
			// filter.
			DrawGUI = true;
		}
	//Start is used for regular starting methods.
		void Start () 
		{
			if (GamePlayerPrefList.Database != null)
			{
				GamePlayerPrefList.Database.CallGarbageCollector();
			}
			CanForce = false;
			AlternativeCount = 0;
			// Only raises the cap while TestingFPS stays true, which the field initializer always
			// sets.
			if (TestingFPS == true && Application.targetFrameRate != 60)
			{
				Application.targetFrameRate = 60;
			}
			GuiColor = Color.white;
			GuiColor.a = 1;
			bool WhiteFilterCheck = false;
			// Every spawn choice below keys on this saved name; an unset key returns an empty
			// string, which only matches slots left empty.
			string prevScene = PlayerPrefs.GetString("PastScene");
			if (WhitePrevs.Count > 0)
			{
				for (int j=0; j < WhitePrevs.Count; j++)
				{
					if (prevScene == WhitePrevs[j])
					{
						WhiteFilterCheck = true;
						break;
					}
				}
			}
			else
			{
				WhiteFilterCheck = false;
			}
			if (WhiteFilterCheck == true)
			{
				GuiFilter = WhiteFilter;
			}
			else
			{
				GuiFilter = Filter;
			}
			//player instantiates for the first time if this is the game's first scene
			if (Trackingtong.CheckForPlayerInScene() == false)
			{
				PlayerSpawningM(prevScene);
			}
			//player is repawned due to spawning already being found.
			else
			{
				PlayerReUsingM(prevScene);
			}
			// Start forces MaxBurstEnergy to 24 on every scene load.
			if (Trackingtong.PlayerFindingMethod3() != null)
			{
				if (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>())
				{
					if (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().MaxBurstEnergy != 24)
					{
						Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().MaxBurstEnergy = 24;
					}
				}
			}
			//The following methods checks for Onces, Shadows and shields.
			Trackingtong.KillAllTheShadowsM();
			Trackingtong.PlayerExperienceFailsafeM();
			// The && binds tighter than ||, so the second scene name triggers the ability check
			// even in the demo.
			if (Application.loadedLevelName == "Forest Scene Throne Room" && PlayerPrefs.GetInt("GameIsDemo") != 1 || Application.loadedLevelName == "Mansion Front Scene 2")
			{
				Explore_Movement MovScr = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
				if (!MovScr.CanBribeUse 
				|| !MovScr.CanBurstUse 
				|| !MovScr.CanDuckUse 
				|| !MovScr.CanHammerUse 
				|| !MovScr.CanJumpUse 
				|| !MovScr.CanSlingUse)
				{
					Trackingtong.PlayerActivateAllFailsafeM();
				}
			}
			//Bypassing methods
			Trackingtong.MakeBypassModesM(BypassMode);
		}
		//Player reuse method for simplicity.
		void PlayerReUsingM(string PasterScene)
		{
			GameObject Playerater = Trackingtong.PlayerFindingMethod3();
			// Restores time scale and pause handling that may have been left changed in the
			// previous scene.
			if (Playerater.GetComponent<GamePausewrScr>())
			{
				Playerater.GetComponent<GamePausewrScr>().RestoreTimeM();
				Playerater.GetComponent<GamePausewrScr>().Acting = true;
			}
			//shortcut to movement script
			Explore_Movement Mover = Playerater.GetComponent<Explore_Movement>();
			//make the player follow their normal rigidbody constraints.
			Playerater.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			if (Playerater.GetComponent<DialogScript>())
			{
				DialogScript DiaScr = Playerater.GetComponent<DialogScript>();
				DiaScr.CantSkip = false;
				DiaScr.ProgressType = DialogScript.DialogProgressTypes.NormalPress;
			}
			if (StartAtState == false)
			{
				Mover.InWater = false;
				Mover.ForcedWalk = false;
				Mover.DoGroundChecks = true;
				Mover.Battle_HUD.SetActive(false);
				Mover.Fight_States = Explore_Movement.Fighting_States.Selecting;
				Mover.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
				Mover.Battle_Attack_HUD.SetActive(false);
				Mover.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
				Mover.EnemyLeft = false;
				Mover.EnemyRight = false;
				Mover.TouchedEnemy = null;
				Mover.Jump_Enabler = true;
				Mover.OnRamp = false;
				Mover.WaterRestrict = true;
				Mover.CombatUseRefreshM();
				Mover.CheckIfNotIntroSceneM();
				Playerater.GetComponent<PlayerInventory>().JournalLocked = false;
				Mover.MovementVector.y = 0;
				Mover.Over_State = Explore_Movement.Player_States.Exploring;
			}
			else
			{
				Mover.Over_State = MakeState;
				if (InteractState)
				{
					Mover.InteractState = InterState;
				}
				if (PlayerLookAt == PlayerDirs.LookAtLeft)
				{
					Mover.left = true;
					Mover.right = false;
				}
				else if (PlayerLookAt == PlayerDirs.LookAtRight)
				{
					Mover.left = false;
					Mover.right = true;
				}
			}
 
			// The sprite must be unflipped because facing is handled by the left and right flags,
			// not by FlipX.
			if (Playerater.GetComponent<tk2dSprite>().FlipX)
			{
				Playerater.GetComponent<tk2dSprite>().FlipX = false;
			}
			//Make a Planting Ghost state for when the player is taken.
			ObjectPool.CreatePool<Component>(HandyComp);
			ObjectPool.CreatePool<Component>(JournalMinder);
			// The ghost flag is cleared before spawning, so a ghost-taken respawn happens only
			// once.
			if (PlayerPrefs.GetInt("TakenByGhost") == 1)
			{
				PlayerPrefs.SetInt("TakenByGhost", 0);
				Mover.Over_State = Explore_Movement.Player_States.FacePlanting;
				CharacterResumingMethod(true, PlantingSpawn, false);
			}
			else
			{
				//Resuming Spawn via specific alternative scene
				if (PasterScene == Scene1Alternative)
				{
					CharacterResumingMethod(SpawnPoint1Right, SpawnPosition1, SpawnPoint1Portal);
					AlternativeCount = 1;
				}
				if (PasterScene == Scene2Alternative)
				{
					CharacterResumingMethod(SpawnPoint2Right, SpawnPosition2, SpawnPoint2Portal);
					AlternativeCount = 2;
				}
				if (PasterScene == Scene3Alternative)
				{
					CharacterResumingMethod(SpawnPoint3Right, SpawnPosition3, SpawnPoint3Portal);
					AlternativeCount = 3;
				}
				if (PasterScene == Scene4Alternative)
				{
					CharacterResumingMethod(SpawnPoint4Right, SpawnPosition4, SpawnPoint4Portal);
					AlternativeCount = 4;
				}
				if (PasterScene == Scene5Alternative)
				{
					CharacterResumingMethod(SpawnPoint5Right, SpawnPosition5, SpawnPoint5Portal);
					AlternativeCount = 5;
				}
				// The main menu reuses slot 6, but AlternativeCount is not set, so no forced
				// facing happens for it.
				if (PasterScene == Scene6Alternative || PasterScene == "Main Menu")
				{
					CharacterResumingMethod(SpawnPoint6Right, SpawnPosition6, SpawnPoint6Portal);
				}
				//Resuming spawn with unconventional ways of making spawn points.
				if (Spawned == false && AdditionalSceneAlternatives.Length != 0)
				{
					for (int a=0; a < AdditionalSceneAlternatives.Length; a++)
					{
						if (PasterScene == AdditionalSceneAlternatives[a])
						{
							CharacterResumingMethod(AdditionalScenesRight[a], AdditionalScenesPositions[a], false);
							// Counts 6 to 9 map to extra slots 0 to 3 in ForceLookAtDirM; higher
							// indexes get no forced facing.
							AlternativeCount = 6 + a;
							break;
						}
				     }
				}
				//I still cant find the player, so i will leave them on the elses.
				if (Spawned == false)
				{
					Playerater.transform.position = ElseSpawn;
				    Spawned = true;
					Nomal = true;
				}
			}
			//shorcutting the player's position via game object rather than game object instantiations.
			GameObject gg = GameObject.FindGameObjectWithTag("Player");
			ObjectPool.Spawn<Component>(HandyComp, new Vector3(gg.transform.position.x, gg.transform.position.y + 0.2f, gg.transform.position.z));
			Trackingtong.PlayerMakeAllSfxVolsM(1f);
			Trackingtong.SpawnShieldReCheckingM();
			Trackingtong.DeactivateLizaReminder();
			Trackingtong.StopLoopedInSecondary();
			
		}
		//Check Player pos from inn rest.
		public void PlayerPosResetM()
		{
			string prevScene = PlayerPrefs.GetString("PastScene");
			Spawned = false;
			if (prevScene == Scene1Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition1;
				Spawned = true;
			}
			if (prevScene == Scene2Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition2;
				Spawned = true;
			}
			if (prevScene == Scene3Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition3;
				Spawned = true;
			}
			if (prevScene == Scene4Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition4;
				Spawned = true;
			}
			if (prevScene == Scene5Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition5;
				Spawned = true;
			}
			if (prevScene == Scene6Alternative)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = SpawnPosition6;
				Spawned = true;
			}
			if (Spawned == false && AdditionalSceneAlternatives.Length != 0)
			{
				for (int a=0; a < AdditionalSceneAlternatives.Length; a++)
				{
					if (prevScene == AdditionalSceneAlternatives[a])
					{
						Trackingtong.PlayerFindingMethod3().transform.position = AdditionalScenesPositions[a];
						Spawned = true;
						break;
					}
				}
			}
			if (Spawned == false)
			{
				Trackingtong.PlayerFindingMethod3().transform.position = ElseSpawn;
				Spawned = true;
				Nomal = true;
			}
		}
		//Player spawning method
		void PlayerSpawningM(string PasterScene)
		{
			// Time scale is reset because a fresh spawn may come after a paused or slowed scene.
			Time.timeScale = 1;
			// The data manager must exist before the player prefab is configured and spawned.
			if (GamePlayerPrefList.Database == null)
			{
				Component ComperMaker1 = Resources.Load<Component>("Prefabs/Data Manager");
				ObjectPool.CreatePool<Component>(ComperMaker1);
				ObjectPool.Spawn<Component>(ComperMaker1);
			}
			//Establishing the Actual Playerfab to spawn.
			PlayerFab = Resources.Load<Component>("Prefabs/Main Character(Clone)");
			Explore_Movement PlayExpMovScript = PlayerFab.GetComponent<Explore_Movement>();
			if (StartAtState == false)
			{
				PlayExpMovScript.Over_State = Explore_Movement.Player_States.Exploring;
			}
			else
			{
				PlayExpMovScript.Over_State = MakeState;
				if (InteractState)
				{
					PlayExpMovScript.InteractState = InterState;
				}
				if (PlayerLookAt == PlayerDirs.LookAtLeft)
				{
					PlayExpMovScript.left = true;
					PlayExpMovScript.right = false;
				}
				else if (PlayerLookAt == PlayerDirs.LookAtRight)
				{
					PlayExpMovScript.left = false;
					PlayExpMovScript.right = true;
				}
			}
			
			// Saved prefs are applied to the prefab before it is pooled and spawned.
			PlayerTempprefSaver.PrefSetter(PlayerFab);
			if (PlayerFab.GetComponent<tk2dSprite>().FlipX)
			{
			PlayerFab.GetComponent<tk2dSprite>().FlipX = false;
			}
			//Creating the pools and spawining the player in sequence.
			//Make a Planting Ghost state for when the player is taken.
			ObjectPool.CreatePool<Component>(PlayerFab);
			ObjectPool.CreatePool<Component>(HandyComp);
			ObjectPool.CreatePool<Component>(JournalMinder);
			if (PlayerPrefs.GetInt("TakenByGhost") == 1)
			{
				PlayerPrefs.SetInt("TakenByGhost", 0);
				PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.FacePlanting;
				CharacterSpawningMethod(true, PlantingSpawn, false);
			}
			else
			{
				//Spawning via specific alternative scene
				//chained specific scene alternative
				if (PasterScene == Scene1Alternative)
				{
					CharacterSpawningMethod(SpawnPoint1Right, SpawnPosition1, SpawnPoint1Portal);
					AlternativeCount = 1;
				}
				if (Spawned == false && PasterScene == Scene2Alternative)
				{
					CharacterSpawningMethod(SpawnPoint2Right, SpawnPosition2, SpawnPoint2Portal);
					AlternativeCount = 2;
				}
				if (Spawned == false && PasterScene == Scene3Alternative)
				{
					CharacterSpawningMethod(SpawnPoint3Right, SpawnPosition3, SpawnPoint3Portal);
					AlternativeCount = 3;
				}
				if (Spawned == false && PasterScene == Scene4Alternative)
				{
					CharacterSpawningMethod(SpawnPoint4Right, SpawnPosition4, SpawnPoint4Portal);
					AlternativeCount = 4;
				}
				if (Spawned == false && PasterScene == Scene5Alternative)
				{
					CharacterSpawningMethod(SpawnPoint5Right, SpawnPosition5, SpawnPoint5Portal);
					AlternativeCount = 5;
				}
				if (Spawned == false && (PasterScene == Scene6Alternative || PasterScene == "Main Menu"))
				{
					CharacterSpawningMethod(SpawnPoint6Right, SpawnPosition6, SpawnPoint6Portal);
				}
				//Spawning with unconventional ways of making spawn points.
				if (Spawned == false && AdditionalSceneAlternatives.Length != 0)
				{
					for (int a=0; a < AdditionalSceneAlternatives.Length; a++)
					{
						if (PasterScene == AdditionalSceneAlternatives[a])
						{
							CharacterSpawningMethod(AdditionalScenesRight[a], AdditionalScenesPositions[a], false);
							AlternativeCount = 6 + a;
							break;
						}
				     }
				}
				//High chance theres a Elses for just the FIRST scene in the game, not the rest of the series.
				if (Spawned == false)
				{
					ObjectPool.Spawn<Component>(PlayerFab, ElseSpawn);
				    Spawned = true;
					Nomal = true;
				}
			}
			//Make the planting ghost spawn next, shufflin away the player.
			GameObject gg = GameObject.FindGameObjectWithTag("Player");
			ObjectPool.Spawn<Component>(HandyComp, new Vector3(gg.transform.position.x, gg.transform.position.y + 0.2f, gg.transform.position.z));
			// Keeps the new player across scene loads, so later scenes take the PlayerReUsingM
			// path.
			Trackingtong.ActivatePlayerDontDestroy();
		}
		//Shows an "UI Overlay"
		void OnGUI()
		{
			if (DrawGUI)
			{
				// Depth 0 and full-screen rect put the filter over the whole view; its alpha comes
				// from GuiColor.
				GUI.depth = 0;
				GUI.color = GuiColor;
			   GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GuiFilter);
			}
		}
		//This method here is simply used to make the Player look In the right direction.
		void CharacterLookChooser(bool Right)
		{
			if (Right == true)
			{
				PlayerFab.GetComponent<Explore_Movement>().right = true;
				PlayerFab.GetComponent<Explore_Movement>().left = false;
			} 
			else
			{
				PlayerFab.GetComponent<Explore_Movement>().left = true;
				PlayerFab.GetComponent<Explore_Movement>().right = false;
			}
		}
		void FixedUpdate()
		{
			//using this to get at making the player move in a better spawn position.
			if (Moving && Player != null)
			{
				Player.GetComponent<Rigidbody>().velocity = Vectoria;
			}
		}
		//update is used for testing the fade in value, and making sure the player object stays in sync.
		void Update()
		{
			FadeVal = GuiColor.a;
			if (Bleached == false)
			{
				if (GuiColor.a > 0)
				{
					ForceLookAtDirM();
					// Alpha drops 0.025 per frame, so from 1 the fade takes 40 frames, which is
					// about 0.67 seconds at 60 fps.
					GuiColor.a -= 2.5f / 100f;
				}
				if (GuiColor.a <= 0)
				{
					Bleached = true;
				}
			}
			if (Bleached == true && Nomal == true)
			{
				// The journal and achievement checks run only after loads from "Load Scene" or
				// from the saved check-point scene.
				if (PlayerPrefs.GetString("PastScene") == "Load Scene" || PlayerPrefs.GetString("PastScene") == PlayerPrefs.GetString("CheckSpawnPoint"))
				{
					ObjectPool.Spawn<Component>(JournalMinder);
					Trackingtong.AllAchievementsCheckerM();
				}
				Trackingtong.PlayerVolumesCheckerM();
				DrawGUI = false;
				this.enabled = false;
			}
			PortalMovingSpawning();
		}
		//When entering the scene, Making the Player look at specific directions.
		void ForceLookAtDirM()
		{
			if (CanForce == true)
			{
				// Facing is forced only while alpha stays above 0.95, which is the first two
				// frames of the fade, and only if there is no horizontal input.
				if (GuiColor.a > 19f /20f)
				{
					if (AlternativeCount != 0 && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x == 0)
					{
						switch(AlternativeCount)
						{
							case 1:
							ForceLookM(SpawnPoint1Right);
							break;
							case 2:
							ForceLookM(SpawnPoint2Right);
							break;
							case 3:
							ForceLookM(SpawnPoint3Right);
							break;
							case 4:
							ForceLookM(SpawnPoint4Right);
							break;
							case 5:
							ForceLookM(SpawnPoint5Right);
							break;
							case 6:
							ForceLookM(AdditionalScenesRight[0]);
							break;
							case 7:
							ForceLookM(AdditionalScenesRight[1]);
							break;
							case 8:
							ForceLookM(AdditionalScenesRight[2]);
							break;
							case 9:
							ForceLookM(AdditionalScenesRight[3]);
							break;
						}
					}
				}
				else
				{
					// Once the window passes, forcing stops for the rest of the fade.
					CanForce = false;
				}
			}
		}
		//shortcutting the player.
		void ForceLookM(bool Rightter)
		{
			Explore_Movement MovvyScr = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
			if (MovvyScr != null)
			{
				if (Rightter == true)
				{
					MovvyScr.left = false;
					MovvyScr.right = true;
				}
				else
				{
					MovvyScr.left = true;
					MovvyScr.right = false;
				}
			}
		}
		//Similar to the above, but without Enterring the room as well.
		void CharacterResumeLookChooser(bool Right)
		{
			Explore_Movement MovvyScr = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
			if (Right == true)
			{
				MovvyScr.right = true;
				MovvyScr.left = false;
			} 
			else
			{
				MovvyScr.left = true;
				MovvyScr.right = false;
			}
		}
		//Making the Player of the main game object do the following spawn checks.
		void CharacterResumingMethod(bool Righter, Vector3 SpawnPosition, bool IsPortal)
		{
			//checks for when the player enters normally or via a portal and thus changes spawn paradigms
			bool RegPort = true;
			//makes the proper game object
			GameObject gg = Trackingtong.PlayerFindingMethod3();
			//make sure the player spawns back in with proper spawn options.via a player back in method.
			if (IsPortal == false)
			{
				CanForce = true;
				gg.GetComponent<Rigidbody>().useGravity = true;
				CharacterResumeLookChooser(Righter);
				gg.transform.position = SpawnPosition;
				Spawned = true;
				Nomal = true;
			}
			else if (IsPortal == RegPort)
			{
				gg.GetComponent<Rigidbody>().useGravity = true;
				// The rise target is 5/8 of UpDistance above the spawn, and the final target adds
				// the remaining 3/8 while moving sideways.
				UppingPos = new Vector3(SpawnPosition.x, SpawnPosition.y + (UpDistance / 8) * 5, SpawnPosition.z);
				if (Righter == true)
				{
					FinalPos = new Vector3(UppingPos.x + SideDistance, UppingPos.y + (UpDistance / 8) * 3, UppingPos.z);
				}
				else if (Righter == false)
				{
					FinalPos = new Vector3(UppingPos.x - SideDistance, UppingPos.y + (UpDistance / 8) * 3, UppingPos.z);
				}
				gg.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Spawning;
				CharacterResumeLookChooser(Righter);
				gg.transform.position = SpawnPosition;
				Spawned = true;
				// Moving leaves Nomal false, so the overlay stays until CharacterPortalSpawning
				// recycles this object.
				Moving = true;
			}
		}
		//method for spawning the Player in the main game object
		void CharacterSpawningMethod(bool Righter, Vector3 SpawnPosition, bool IsPortal)
		{
			bool RegPort = true;
			if (IsPortal == false)
			{
				CanForce = true;
				//makes sure the spawning method spawns properly due to obstacles
				if (PlayerFab.GetComponent<Rigidbody>())
				{
		        PlayerFab.GetComponent<Rigidbody>().useGravity = true;
				}
				CharacterLookChooser(Righter);
				ObjectPool.Spawn<Component>(PlayerFab, SpawnPosition);
				Spawned = true;
				Nomal = true;
			}
			else if (IsPortal == RegPort)
			{
				PlayerFab.GetComponent<Rigidbody>().useGravity = true;
				UppingPos = new Vector3(SpawnPosition.x, SpawnPosition.y + (UpDistance / 8) * 5, SpawnPosition.z);
				if (Righter == true)
				{
			      FinalPos = new Vector3(UppingPos.x + SideDistance, UppingPos.y + (UpDistance / 8) * 3, UppingPos.z);
				}
				else if (Righter == false)
				{
					FinalPos = new Vector3(UppingPos.x - SideDistance, UppingPos.y + (UpDistance / 8) * 3, UppingPos.z);
				}
				PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Spawning;
				CharacterLookChooser(Righter);
				ObjectPool.Spawn<Component>(PlayerFab, SpawnPosition);
				Spawned = true;
				Moving = true;
			}
		}
		//makes a portal lerping effect for proper spawning of the player mid game.
		IEnumerator CharacterPortalSpawning()
		{
			Upping = true;
			// Timings mirror the 5/8 and 3/8 distance split, so the sideways phase starts with
			// TimeStamp here.
			yield return new WaitForSeconds((UpTime / 8) * 5);
			Siding = true;
			TimeStamp = Time.time;
			yield return new WaitForSeconds((UpTime / 8) * 3);
			Moving = false;
			Trackingtong.PlayerVolumesCheckerM();
			Player.GetComponent<Rigidbody>().useGravity = true;
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
			// Stops the coroutine before the spawner is returned to the pool.
			StopAllCoroutines();
			ObjectPool.Recycle<ScenePlayerSpawner>(this);
		}
		//performs the following lerps.
		void PortalMovingSpawning()
		{
			if (Moving == true)
			{
				if (Player == null)
				{
					// The player is looked up by its clone name on the first moving frame, which
					// also starts the timing coroutine just once.
					Player = GameObject.Find("Main Character(Clone)");
					StartCoroutine(CharacterPortalSpawning());
				}
				if (Player != null)
				{
					if (Player.GetComponent<Explore_Movement>().right && Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("R Jump D") == false)
					{
						Player.GetComponent<tk2dSpriteAnimator>().Play("R Jump D");
					}
					if (Player.GetComponent<Explore_Movement>().left && Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("L Jump D") == false)
					{
						Player.GetComponent<tk2dSpriteAnimator>().Play("L Jump D");
					}
					if (Moving == true)
					{
						Vector3 CurvyLerp = (FinalPos - UppingPos);
						Vector3 StartThing = Vector3.Lerp(UppingPos, FinalPos, (Time.time - TimeStamp) / ((UpTime / 8) * 3));
						// The sine bump uses a clamp over UpTime/8, so it rises and falls within
						// the first eighth of the sideways phase; Bending.x is 0, so only y is
						// offset.
						StartThing.x += UpLerpMult * (Bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / ((UpTime / 8))) * Mathf.PI));
						StartThing.y += SideLerpMult * (Bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / ((UpTime / 8))) * Mathf.PI));
						if (Upping == true && Siding == false)
						{
							Player.GetComponent<Rigidbody>().transform.Translate((UppingPos - Player.transform.position) * Sspeed * Time.deltaTime);
						}
						if (Upping == true && Siding == true)
						{
							Player.GetComponent<Rigidbody>().transform.Translate((StartThing - Player.transform.position) * Sspeed * Time.deltaTime);
						}
					}
				}
			}
		}
}
