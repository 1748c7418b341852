/*
 * Runs the inside face of a dungeon door. When the player stands in its trigger and presses
 * joystick button 2, it plays the opening clip here and on a paired animator. A second press, once
 * movement returns, starts a full-screen fade that ends by loading NextScene. Update drives the
 * prompt icons, dust and sound, input, and the fade alpha that OnGUI draws.
 */
using UnityEngine;
using System.Collections;

public class DungeonDoorInsideCommands : MonoBehaviour {
	
	public string NextScene;
	private bool Open;
	
	private GameObject Character;
	public bool PlayerOn;
	
	private tk2dSpriteAnimator Minator;
	public tk2dSpriteAnimator OtherMinator;
	private string SpriterName;
	
	//---------------------
	public GameObject Dust1;
	public GameObject Dust2;
	public AudioClip DoorSound;
	
	// Player Prompt
	public GameObject ActionIcon;
	
	// Player Entering Prompt
	public GameObject EnterIcon;
	
	//Filtering----
	public Texture2D Filter;
	public float SpeedFraction;
	private bool Fading;
		Color GuiColor = Color.white;
	
	public float WaitTimer;
	
	//Other Shit----
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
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
		Open = false;
		Fading = false;
		GuiColor.a = 0;
		
		Minator = GetComponent<tk2dSpriteAnimator>();
		SpriterName = GetComponent<tk2dSprite>().CurrentSprite.name;
		
		// PastScene equal to NextScene means the player just came back through this door, so the
		// paired animator plays "Close Sesame 2".
		if(PlayerPrefs.GetString("PastScene") == NextScene){
			Minator.Play();
			OtherMinator.Play("Close Sesame 2");
		}
	}
	
	
	/// <summary>
	/// Assigned to Minator every frame in Update. Once the door has opened, it returns the player
	/// to Exploring, which both the enter prompt and the second press need.
	/// </summary>
	void OpeningComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		if(Open){
			Character.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Character == null){
		 	Character = Trackingtong.PlayerFindingMethod(Character);
		}
		//----------------------------------------------------ICONS---------------------------------
		if(Open == false){
			if(PlayerOn){
				if(ActionIcon.activeInHierarchy == false && Minator.IsPlaying("Close Sesame 2") == false){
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
		
		//--------------
		
		if(Open){
			if(PlayerOn){
				if(EnterIcon.activeInHierarchy == false && Minator.IsPlaying("Open Sesame 2") == false && Fading == false){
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
		
		//------------------------------------------------------SOUNDING
		
		Minator.AnimationCompleted = OpeningComplete;
		
		// Each change of the shown sprite frame plays the door sound, if one is set, and both dust
		// clips once.
		if(gameObject.GetComponent<tk2dSprite>().CurrentSprite.name != SpriterName){
			SpriterName = gameObject.GetComponent<tk2dSprite>().CurrentSprite.name;
			if(DoorSound != null){
				Trackingtong.PlayOneShotOnSecondary(DoorSound);
			}
			Dust1.GetComponent<tk2dSpriteAnimator>().Play();
			Dust2.GetComponent<tk2dSpriteAnimator>().Play();
		}
		
		// First press. Setting Interacting here keeps the entering branch below from firing in the
		// same frame, so one press cannot both open and enter.
		if(PlayerOn && Open == false && Minator.IsPlaying("Close Sesame 2") == false && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && Character.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring){
			Character.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			Minator.Play("Open Sesame 2");
			OtherMinator.Play("Open Sesame 2");
			Open = true;
		}
		
		// Second press: stores this scene as PastScene for the next area, saves, and starts the
		// fade.
		if(PlayerOn && Open && Character.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			PlayerTempprefSaver.PrefSaver();
			Fading = true;
		}
		
		if(Fading){			
			if(GuiColor.a < 1){
				// Alpha rises by 1/SpeedFraction per frame, so a SpeedFraction of 30 covers the
				// screen in about 30 frames, however long those frames take.
				GuiColor.a += 1f/SpeedFraction;
			}
			if(GuiColor.a >= 1){
				StartCoroutine(WaitTimerRoutine());
			}
		}
	}
	
	void OnGUI(){
		GUI.color = GuiColor;
		if(Fading){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
		}
	}
	
	IEnumerator WaitTimerRoutine(){
		yield return new WaitForSeconds(WaitTimer);
		//Load
		Application.LoadLevel(NextScene);
	}
}
