/*
 * Runs the closing cutscene as a per-frame state machine: Update calls UberM, which dispatches on
 * CurrState, and each state method moves CurrState on when its condition is met. From
 * FindingPlayer the scene holds a full white screen and fades it out while the player face-plants,
 * then waits for the player to jump and land. After that it drives the camera framing, a chain of
 * dialogs and black fades, and the saved progress prefs, and finally unlocks a trophy and returns
 * control. OnGUI draws Filter tinted by GuiColor during the fade, white and finding states, so
 * GuiColor.a is the fade amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class SalseroFinalSceneManager : MonoBehaviour {

	public enum Staters {AwaitingPlayer, Talking, Leaving1, Leaving2, Done, FadingIn1, FadingOut1, Talking2, 
	FadingIn2, FadingOut2, Talking3, FadingIn3, FadingOut3, HoldingWhite, FadingWhite, FindingPlayer};
	public Staters CurrState;
	public GameObject Salserissimo;
	public float NormalPosY;
	public float MiniPosY;
	public float ShrinkSpeed;

	GameObject PlayerS;
	Explore_Movement Explorer;
    DialogScript Dialogger;
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public Character_Follow CameraMan;
    public float CutSceneHeigh;
    public float CutSceneSizer;
    /// <summary>
    /// The holder fields store the camera's own height and distance, captured when the cutscene
    /// takes over the camera, so later states can put them back.
    /// </summary>
    public float CutSceneHeighHolder;
    public float CutSceneSizerHolder;
    public GameObject CutSceneAnchor;
    public GameObject VillagersObjt;

    public Color GuiColor;
    public Texture2D Filter;
    public float FadeSpeed;
    public float WhiteTime;
    /// <summary>
    /// Time.time at which the white hold ends; it is set when the player is found.
    /// </summary>
    private float MaxTimeHolder;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Set on the first airborne frame, so AwaitingM needs a jump followed by a landing rather than
    /// just a grounded player.
    /// </summary>
    private bool Jumped;

	/// <summary>
	/// Unless pref TakenByGhost equals 1 the object deactivates itself; the fade colour starts as
	/// opaque white so the screen is fully covered from the first FindingPlayer frame.
	/// </summary>
	void Start () {
	Dialogger = GetComponent<DialogScript>();
	CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
	if(PlayerPrefs.GetInt("TakenByGhost") != 1){
	gameObject.SetActive(false);
	}
	GuiColor = Color.white;
    GuiColor.a = 1;
    CurrState = Staters.FindingPlayer;
	}
	
	void Update () {
		UberM();
	}
	/// <summary>
	/// Filter is stretched over the whole screen; in the talking, awaiting, leaving and Done states
	/// nothing is drawn, so GuiColor has no visible effect there.
	/// </summary>
	void OnGUI() {
        if (CurrState == Staters.FadingIn1 || CurrState == Staters.FadingOut1 ||
        CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut2 ||
        CurrState == Staters.FadingIn3 || CurrState == Staters.FadingOut3 || CurrState == Staters.FindingPlayer ||
        CurrState == Staters.HoldingWhite || CurrState == Staters.FadingWhite) {
            GUI.color = GuiColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

	void UberM() {
		switch(CurrState){
			    case Staters.FindingPlayer:
                FindingPlayerM();
                break;

                case Staters.HoldingWhite:
                HoldingWhiteM();
                break;

                case Staters.FadingWhite:
                FadingWhiteM();
                break;

			    case Staters.AwaitingPlayer:
                AwaitingM();
                break;

			    case Staters.Talking:
                TalkingM();
                break;

			    case Staters.Leaving1:
				LeaveDetectM();
                ShrinkerM();
                break;

                case Staters.Leaving2:
                ShrinkerM();
                break;

			    case Staters.FadingIn1:
                FadingInM();
                break;

			    case Staters.FadingOut1:
                FadingOutM();
                break;

			    case Staters.Talking2:
                Talking2M();
                break;

			    case Staters.FadingIn2:
                FadingIn2M();
                break;

			    case Staters.FadingOut2:
                FadingOut2M();
                break;

			    case Staters.Talking3:
                Talking3M();
                break;

			    case Staters.FadingIn3:
                FadingIn3M();
                break;

			    case Staters.FadingOut3:
                FadingOut3M();
                break;

			    case Staters.Done:
				break;
		}
	}

 /// <summary>
 /// Fades the white overlay out while the player is kept face-planting. At zero alpha the colour
 /// becomes transparent black, so every later fade-in goes to black, and the player is moved to the
 /// face-plant talking states before AwaitingPlayer starts.
 /// </summary>
 void FadingWhiteM() {
    KeepPlayerPlatingM();
        if (GuiColor.a > 0) {
            GuiColor.a -= FadeSpeed * Time.deltaTime;
        } else {
            GuiColor = Color.black;
            GuiColor.a = 0;
            Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
            Explorer.InteractState = Explore_Movement.InteractingStates.TalkingToLiza;
            CurrState = Staters.AwaitingPlayer;
        }
 }

 void HoldingWhiteM() {
    KeepPlayerPlatingM();
            if (Time.time > MaxTimeHolder) {
            CurrState = Staters.FadingWhite;
            }
 }

 /// <summary>
 /// Advances one step per frame: find the player, then its Explore_Movement, then start the timed
 /// white hold, since each step needs the result of the one before it.
 /// </summary>
 void FindingPlayerM() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        } else if (Explorer == null) {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        } else {
            KeepPlayerPlatingM();
            MaxTimeHolder = Time.time + WhiteTime;
            CurrState = Staters.HoldingWhite;
        }
 }

 /// <summary>
 /// Changes at most one field per call, first Over_State and on a later frame InteractState, which
 /// is why it is called every frame during the white states.
 /// </summary>
 void KeepPlayerPlatingM() {
     if (Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
     }else if(Explorer.InteractState != Explore_Movement.InteractingStates.FacePlanting){
            Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
     }
 }
	/// <summary>
	/// Last fade back from black; once clear it unlocks trophy 31, returns control to the player,
	/// lets the camera follow the player again and ends at Done.
	/// </summary>
	void FadingOut3M() {
		if(GuiColor.a > 0){
			   GuiColor.a -= FadeSpeed * Time.deltaTime;
			   } else {
			   Trackingtong.UnlockTrophyM(31);
			   Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				CurrState = Staters.Done;
		}
	}

	/// <summary>
	/// At full black the villagers and the lava stone clone are hidden, the camera target is reset
	/// to the player, and the player is turned to face left.
	/// </summary>
	void FadingIn3M() {
		if(GuiColor.a < 1){
				GuiColor.a += FadeSpeed * Time.deltaTime;
				} else {
					VillagersObjt.SetActive(false);
					// GameObject.Find matches this exact name among active objects, so the clone
					// must exist and be active when this fade completes.
					GameObject.Find("Lava Stone Throw(Clone)").SetActive(false);
					CameraMan.OtherToFollow = PlayerS;
					Explorer.left = true;
					Explorer.right = false;
					CurrState = Staters.FadingOut3;
					}
	}
	/// <summary>
	/// DialogScript being disabled marks the end of a dialog; every talking state polls
	/// Dialogger.enabled to detect it and then locks the player before fading to black.
	/// </summary>
	void Talking3M() {
	if(Dialogger.enabled == false){
	Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	CurrState = Staters.FadingIn3;
	}
	}
		/// <summary>
		/// Fades the black out over the villager framing, then starts the third dialog, so Dialogs
		/// needs at least three entries.
		/// </summary>
		void FadingOut2M() {
		if(GuiColor.a > 0){
			   GuiColor.a -= FadeSpeed * Time.deltaTime;
			   } else {
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					Dialogger.Dialogs = Dialogs[2].Dialogs;
					Dialogger.enabled = true;
					CurrState = Staters.Talking3;
					}
	}

	/// <summary>
	/// At full black the villagers are shown, the camera is framed between them and the player, and
	/// the player is turned left before the fade back out.
	/// </summary>
	void FadingIn2M() {
		if(GuiColor.a < 1){
				GuiColor.a += FadeSpeed * Time.deltaTime;
				} else {
					VillagersObjt.SetActive(true);
					CutSceneAnchor.transform.position = Vector3.Lerp(PlayerS.transform.position, VillagersObjt.transform.position, 0.5f);
					CameraMan.OtherToFollow = CutSceneAnchor;
					Explorer.left = true;
					Explorer.right = false;
					CurrState = Staters.FadingOut2;
					}
	}
	void Talking2M() {
	if(Dialogger.enabled == false){
	Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	CurrState = Staters.FadingIn2;
	}
	}
	/// <summary>
	/// Fades the black out with the camera following the player, then opens the dialog from
	/// Dialogs[1].
	/// </summary>
	void FadingOutM() {
		if(GuiColor.a > 0){
			   GuiColor.a -= FadeSpeed * Time.deltaTime;
			   } else {
				CameraMan.OtherToFollow = PlayerS;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					Dialogger.Dialogs = Dialogs[1].Dialogs;
					Dialogger.enabled = true;
					CurrState = Staters.Talking2;
				}
	}

	/// <summary>
	/// At full black, while the screen is hidden, this removes the boss object and item 47 if the
	/// player holds it, saves the night-time, defeat and music album prefs, resets the castle NPC
	/// dialogs, restores the saved camera distance and frames the villagers. It then goes straight
	/// to FadingOut2.
	/// </summary>
	void FadingInM() {
		if(GuiColor.a < 1){
				GuiColor.a += FadeSpeed * Time.deltaTime;
				} else {
					Salserissimo.SetActive(false);
					PlayerInventory PlayerInv = PlayerS.GetComponent<PlayerInventory>();
					if(PlayerInv.CheckIfInventoryContains(47)){
					PlayerInv.RemoveItem(47);
					}
					PlayerPrefs.SetInt("CastleNightTimeOn", 1);
                    PlayerPrefs.SetInt("NightTimeCutSceneOn", 1);
                    PlayerPrefs.SetInt("SalseroLeftDefeated", 1);
                    PlayerPrefs.SetInt("MusicAlbumUnlockedSong23", 1);
                     Trackingtong.ResetAllCastleNpcsDialogsM();
                    CameraMan.OtherDistance = CutSceneSizerHolder;
                    VillagersObjt.SetActive(true);
					// The anchor sits midway between the player and the villagers, so a player at
					// x 0 and villagers at x 10 put it at x 5 and the camera frames both.
					CutSceneAnchor.transform.position = Vector3.Lerp(PlayerS.transform.position, VillagersObjt.transform.position, 0.5f);
					CameraMan.OtherToFollow = CutSceneAnchor;
					Explorer.left = false;
					Explorer.right = true;
					CurrState = Staters.FadingOut2;
					}
	}

	/// <summary>
	/// While the boss's x scale is 0.6 or more the player is held in Interacting. Once it drops
	/// below 0.6, the same progress prefs are saved, the camera's height and distance are restored
	/// from the holders, control returns to the player, and Leaving2 continues only the shrinking.
	/// </summary>
	void LeaveDetectM() {
		if(Salserissimo.transform.localScale.x < 0.6f){
        PlayerPrefs.SetInt("CastleNightTimeOn", 1);
        PlayerPrefs.SetInt("NightTimeCutSceneOn", 1);
        PlayerPrefs.SetInt("SalseroLeftDefeated", 1);
            CameraMan.OtherDistance = CutSceneSizerHolder;
            CameraMan.MakeHeighHolder2(CutSceneHeighHolder);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.Leaving2;
		}else{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	/// <summary>
	/// Shrinks every axis by ShrinkSpeed per frame while the x scale is above 0.05, moving local y
	/// from NormalPosY toward MiniPosY in step. InverseLerp(1, 0.05, s) is 0 at scale 1 and 1 at
	/// 0.05, so at scale 0.525 the object sits halfway. Below 0.05 it sinks one unit per second
	/// until its world y reaches -15, and then the scene is Done.
	/// </summary>
	void ShrinkerM() {
		if(Salserissimo.transform.localScale.x > 0.05f){
			Salserissimo.transform.localScale = new Vector3(Salserissimo.transform.localScale.x - ShrinkSpeed,Salserissimo.transform.localScale.y - ShrinkSpeed,Salserissimo.transform.localScale.z - ShrinkSpeed);
			Salserissimo.transform.localPosition = new Vector3(Salserissimo.transform.localPosition.x, Mathf.Lerp(NormalPosY, MiniPosY, Mathf.InverseLerp(1,0.05f, Salserissimo.transform.localScale.x)), Salserissimo.transform.localPosition.z);
		}else{
		Salserissimo.transform.Translate(Vector3.down * 1 * Time.deltaTime);
		if(Salserissimo.transform.position.y <= -15){
		CurrState = Staters.Done;
		}
		}
	}

	void TalkingM() {
		if(Dialogger.enabled == false){
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        
        CurrState = Staters.FadingIn1;
        Salserissimo.GetComponent<tk2dSpriteAnimator>().Play("Back Back");
		}
	}

	/// <summary>
	/// Finds the player and its Explore_Movement over successive frames, then waits for a jump and
	/// a landing. On the landing frame it saves the camera's current height and distance into the
	/// holders before applying the cutscene framing around CutSceneAnchor, and starts the dialog
	/// from Dialogs[0].
	/// </summary>
	void AwaitingM() {
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else if(Explorer == null){
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else if(Jumped == false && Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
        Jumped = true;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}else if(Jumped && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		// Saving before overwriting is what lets LeaveDetectM and FadingInM restore the camera
		// afterwards.
		CutSceneHeighHolder = CameraMan.HeighForOther;
		CutSceneSizerHolder = CameraMan.OtherDistance;
		CameraMan.OtherDistance = CutSceneSizer;
		CameraMan.MakeHeighHolder2(CutSceneHeigh);
		CameraMan.OtherToFollow = CutSceneAnchor;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		Dialogger.Dialogs = Dialogs[0].Dialogs;
		Dialogger.enabled = true;
		CurrState = Staters.Talking;
		}
	}
}
