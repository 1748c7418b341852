/*
 * Drives a locked dungeon door as a state machine. In Idle, pressing interact checks the inventory
 * for the key with ID IdDeLlave. With the key, the door consumes it, saves the door as open under
 * DoorPref, and tells the golden lock to open. LockOpening waits for the lock object to
 * deactivate, then plays the door clip. Its completion callback moves the door to Open. From Open,
 * interacting starts the black fade and load, or triggers the cutscene objects. Dust and sound
 * follow the door's sprite frames throughout.
 */
using UnityEngine;
using System.Collections;

public class DungeonDoorManager : MonoBehaviour {
	
	public string NextScene;
	public bool PlayerOn;
	
	//Key Stuff--
	public bool PlayerHasKey;
	
	/// <summary>
	/// PlayerPrefs key for this door: 1 means shut and 0 means open. Because a missing key reads as
	/// 0, a door with no saved value starts open.
	/// </summary>
	public string DoorPref;
	
	public string ClosedDoor;
	public string OpenDoor;
	public string DoorAnimation;
	public int IdDeLlave;
	
	public bool Open;
	
	//Assigns---
	public GameObject Door;
	
	public GameObject PlayerP;
	private Explore_Movement Explorer;
	
	public enum OverEnders{
		Normal,
		Cutscene
	}
	public OverEnders EnderType;
	
	//Dusting---
	public AudioClip OpeningSound;
	public AudioClip keyUsingSound;
	private bool Play1;
	private bool Play2;
	private bool Play3;
	private bool Play4;
	
	// Player Prompt
	public GameObject ActionIcon;
	
	// Player Entering Prompt
	public GameObject EnterIcon;
	
	//Dusting
	public GameObject LeftDust;
	public GameObject RightDust;
	
	//Filtering----
	private bool Fading;
	public Texture2D BlackFilter;
	public Color GuiColor;
	public float FadeFraction;
	
	public float WaitTimer;
	
	public GameObject GoldenLock;
	
	public GameObject[] OtherObjtEnabler;
	
	//Other Shit----
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	//Liquid---------------
	MusicBoxScript.SceneTypes HolderScenert;
	
	//---------
	public enum Staters{
		Idle,
		LockOpening,
		Opening,
		Open,
		Fading,
		Holding
	}
	public Staters CurrState;
	//---------------------------------
		
		
		
	//----------------------------------------PLAYER TRACK
	void OnTriggerEnter(Collider HeIsHere){
		if(HeIsHere.gameObject.tag == "Player"){
			PlayerOn = true;
		}
	}
	
	
	void OnTriggerExit(Collider HeIsHere){
		if(HeIsHere.gameObject.tag == "Player"){
			PlayerOn = false;
		}
	}
	
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt(DoorPref) == 1){
			Door.GetComponent<tk2dSprite>().SetSprite(ClosedDoor);
			Play1 = false;
			Play2 = false;
			Play3 = false;
			Play4 = false;
			
			Open = false;
		}
		// An already opened door skips to Open. Its Play flags start true so the opening dust and
		// sound do not replay.
		if(PlayerPrefs.GetInt(DoorPref) == 0){
			GoldenLock.SetActive(false);
			Door.GetComponent<tk2dSprite>().SetSprite(OpenDoor);
			Play1 = true;
			Play2 = true;
			Play3 = true;
			Play4 = true;
			
			Open = true;
			CurrState = Staters.Open;
		}
		
		
		GuiColor.a = 0;
		Fading = false;
	}
	
	/// <summary>
	/// Completion callback set by OpeningM. It restores the scene type stored in OpenPressM, frees
	/// the player and enables entering.
	/// </summary>
	void OpenedSesame(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		Trackingtong.MakeSceneTypeM(HolderScenert);
		PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Open;
	}
	// Update is called once per frame
	void Update () {
		// The player and its Explore_Movement are looked up one per frame, and nothing else runs
		// until both are found.
		if(Explorer == null){
			if(PlayerP == null){
				PlayerP = GameObject.Find("Main Character(Clone)");
				return;
			}
			Explorer = PlayerP.GetComponent<Explore_Movement>();
			return;
		}
		
		//----------------------------------------------------ICONS-------------
		SoundingM();
		//----------------------------------------------ICONDISABLER-------------
		IconsDisablerM();
		//-----------------------------------------------------STATES------------------------
		switch(CurrState){
			case Staters.Idle:{
				IdleM();
				break;
			}
			case Staters.LockOpening:{
				LockOpeningM();
				break;
			}
			case Staters.Opening:{
				OpeningM();
				break;
			}
			case Staters.Open:{
				OpenM();
				break;
			}
			case Staters.Fading:{
				FadingM();
				break;
			}
		}
		//----------------------------
	}
	
	//--------------------------
	void IconsDisablerM(){
		// Idle hides only the enter prompt and Open hides only the action prompt. Each of these
		// states shows its own prompt, and every other state hides both.
		if(CurrState == Staters.Idle){
			if(EnterIcon.activeInHierarchy == true){
				EnterIcon.SetActive(false);
			}
		}else{
			if(CurrState == Staters.Open){
				if(ActionIcon.activeInHierarchy){
					ActionIcon.SetActive(false);
				}
			}else{
				
				if(EnterIcon.activeInHierarchy == true){
					EnterIcon.SetActive(false);
				}
				if(ActionIcon.activeInHierarchy){
					ActionIcon.SetActive(false);
				}
			}
		}
	}
	
	//--------------------------------
	void FadingM(){
		if(Fading){			
			if(GuiColor.a < 1){
				// Alpha grows by 1/FadeFraction each frame. With FadeFraction 20, full black takes
				// about 20 frames.
				GuiColor.a += 1f/FadeFraction;
			}
			if(GuiColor.a >= 1){
				StartCoroutine(LoadWaitTime());
			}
		}
	}
	
	//------------------------
	void SoundingM(){
		// Each of the four opening frames plays the sound and both dust clips once, guarded by its
		// own Play flag.
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 2" && Play1 == false){
			Play1 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 3" && Play2 == false){
			Play2 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 4" && Play3 == false){
			Play3 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
		if(Door.GetComponent<tk2dSprite>().CurrentSprite.name == "Tree Door 5" && Play4 == false){
			Play4 = true;
			Trackingtong.PlayOneShotOnSecondary(OpeningSound);
			LeftDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
			RightDust.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
		}
	}
	
	//--------------------
	void OpenM(){
		if(Open){
			if(PlayerOn){
				if(EnterIcon.activeInHierarchy == false){
					EnterIcon.SetActive(true);
				}
			}else{
				if(EnterIcon.activeInHierarchy){
					EnterIcon.SetActive(false);
				}
			}
		}else{
			if(EnterIcon.activeInHierarchy){
					EnterIcon.SetActive(false);
				}
		}
		
		//--------
		if(PlayerOn){
			// Entering: records this scene as PastScene, locks the player into Interacting and
			// saves.
			if(Trackingtong.CheckIfCanInteract(Explorer)){
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
				PlayerTempprefSaver.PrefSaver();
				Fading = true;
				switch(EnderType){
					case OverEnders.Normal:{
						CurrState = Staters.Fading;
						break;
					}
					// The cutscene ending enables OtherObjtEnabler and parks in Holding, which
					// Update's switch does not handle.
					case OverEnders.Cutscene:{
						Trackingtong.ObjectCheckEnabler(OtherObjtEnabler);
						CurrState = Staters.Holding;
						break;
					}
				}
			}
		}
	}
	
	//---------------
	void OpeningM(){
		// Reassigned each frame while Opening, so the callback is in place when the door clip
		// ends.
		Door.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = OpenedSesame;
	}
	
	//-------
	void IdleM(){
		if(Open == false){
			if(PlayerOn){
				if(ActionIcon.activeInHierarchy == false){
					ActionIcon.SetActive(true);
				}
			}else{
				if(ActionIcon.activeInHierarchy){
					ActionIcon.SetActive(false);
				}
			}
		}else{
			if(ActionIcon.activeInHierarchy){
					ActionIcon.SetActive(false);
				}
		}
		
		if(PlayerOn){
			if(Trackingtong.CheckIfCanInteract(Explorer)){
				// The press is ignored while the player's DialogScript is active.
				if(Explorer.GetComponent<DialogScript>().enabled == false){
					OpenPressM();
				}
			}
		}
	}
	
	//---------
	void LockOpeningM(){
		// Waits until the golden lock object deactivates itself before the door animates.
		if(GoldenLock.activeInHierarchy == false){
			Door.GetComponent<tk2dSpriteAnimator>().Play(DoorAnimation);
			Open = true;
			CurrState = Staters.Opening;
		}
	}
	
	//------
	void OpenPressM(){
		// Any inventory entry with ID IdDeLlave sets PlayerHasKey.
		for(int i = 0; i < PlayerP.GetComponent<PlayerInventory>().Inventory.Count; i++){
			if(PlayerP.GetComponent<PlayerInventory>().Inventory[i].ItemID == IdDeLlave){
				PlayerHasKey = true;
			}
		}
		
		if(PlayerHasKey){
			// The scene type returned here is held until OpenedSesame passes it back.
			HolderScenert = Trackingtong.MakeSceneType2M(MusicBoxScript.SceneTypes.LowerNormal);
			PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.PlayOneShotOnSecondary(keyUsingSound);
			// Saving 0 now means the door loads open on later visits, even before the animation
			// ends.
			PlayerPrefs.SetInt(DoorPref, 0);

			for(int i = 0; i < PlayerP.GetComponent<PlayerInventory>().Inventory.Count; i++){
				if(PlayerP.GetComponent<PlayerInventory>().Inventory[i].ItemID == IdDeLlave){
					PlayerP.GetComponent<PlayerInventory>().Inventory.Remove(PlayerP.GetComponent<PlayerInventory>().Inventory[i]);
					break;
				}
			}
			// The lock's own script carries on from Opening. This door only polls whether the lock
			// is still active.
			GoldenLock.GetComponent<GoldenLockScr>().CurrState = GoldenLockScr.Staters.Opening;
			CurrState = Staters.LockOpening;
		}
		
		// Without the key, the player is held in Interacting while this door's DialogScript is
		// enabled.
		if(PlayerHasKey == false){
			PlayerP.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			GetComponent<DialogScript>().enabled = true;
		}
	}
	
	//------
	IEnumerator LoadWaitTime(){
		yield return new WaitForSeconds(WaitTimer);
		// After WaitTimer seconds the load is requested. If CheckIfCanLoadM returns false, this
		// component disables itself, which stops Update.
		if(Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black) == false){
			this.enabled = false;
		}
	}
	
	//---------------------------------
	void OnGUI(){
		GUI.color = GuiColor;
		if(Fading){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), BlackFilter);
		}
	}
}
