/*
 * Runs the finale as a one-way state machine stepped every frame from Update. A full-screen filter
 * fades out while the player walks right, a timed pause leads into dialogue, and once the dialogue
 * script turns itself off a journal prefab is spawned and the player walks on. Crossing an x
 * threshold starts the song and fades the filter back in; then the end text fades up, waits for a
 * button press and fades out before the main menu loads. Values is read by index: 0 is a deadline,
 * 1 a start time, 2 the current time, 3 the pause length, 5 a fade rate per second and 6 the exit
 * x.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinaleSceneManagerScr : MonoBehaviour {
	
	public Object NextScene;
	
	public GameObject PlayerS;
	Explore_Movement Explorer;
	
	public GameObject DialogObjt;
	DialogScript Dialogger;
	
	public Component JournalMinderFab;
	
	
	PlayerTrackingFunctions
	Trackingtong = new PlayerTrackingFunctions();
	
	
	public List<PrefsBuilderScript> Preffers = new List<PrefsBuilderScript>();
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	
	public int GuiDepther;
	Matrix4x4 Matrixt;
	public Color GuiColor1;
	
	public Texture2D Filter;
	public Color GuiColor2;
	
	public TextAndRectBuilder FinText;
	
	
	public AudioClip SOng;
	public AudioClip FinalPianoSound;
	
	
	
	
	// Use this for initialization
	void Start () {
		// The pool must exist before TalkingM spawns from it.
		ObjectPool.CreatePool(JournalMinderFab);
		
		
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		
		
		// The filter starts fully opaque, so the scene opens covered and FadingOutM reveals it.
		GuiColor1.a = 1;
		
		Trackingtong.ScreenMatrixAdjuster(out Matrixt);
		
		Trackingtong.PrefListSetterM(Preffers);
		
		
		CurrState = Staters.FadingOut;
	}
	
	/// <summary>
	/// The filter is drawn in raw screen pixels under the identity matrix, then the text is drawn
	/// under the adjusted matrix so its rect scales with the screen.
	/// </summary>
	void OnGUI () {
		GUI.depth = GuiDepther;
		
		GUI.matrix = Matrix4x4.identity;
		
		GUI.color = GuiColor1;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		
		
		GUI.matrix = Matrixt;
		GUI.color = GuiColor2;
		GUI.Label(FinText.DrawRect, FinText.ParamText, FinText.TextStyle);
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	
	
	void UberM () {
		// Refreshed every frame so that the timed waits compare against the current time.
		Values[2].ParamValue = Time.time;
		
		Trackingtong.ScreenMatrixAdjuster(out Matrixt);
		
		
		// Runs in every state, so HUD parts switched back on elsewhere are turned off again on the
		// next frame, but only while DrawManagerScr.Drawer exists.
		PlayerStuffDeactivating();
		
		
		switch (CurrState) {
			case Staters.FadingOut:
				FadingOutM();
				break;
			
			case Staters.PreTalkHolding:
				PreTalkingM();
				break;
			
			case Staters.Talking:
				TalkingM();
				break;
			
			case Staters.PostTalkHolding:
				PostTalkingM();
				break;
			
				
			case Staters.PlayerLeaving:
				PlayerLeavingM();
				break;
		
			case Staters.FadingIn:
				FadingInM();
				break;
			
			case Staters.FinAppearing:
				FinAppearingM();
				break;
			
			case Staters.FinHolding:
				FinHoldingM();
				break;
			
			case Staters.FinFading:
				FinFadingM ();
				break;
		}
	}
	
	
	
	void PlayerStuffDeactivating () {
		if (Trackingtong.PlayerFindingMethod3() != null) {
			if (Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements>().enabled || Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements2>().enabled || Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements3>().enabled) {
				if (DrawManagerScr.Drawer != null) {
					Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements>().enabled = false;
					Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements2>().enabled = false;
					Trackingtong.PlayerFindingMethod3().GetComponent<GuiCharacterElements3>().enabled = false;
					Trackingtong.PlayerFindingMethod3().GetComponent<ExplorePotionManagerScr>().enabled = false;
					DrawManagerScr.Drawer.ClearThePrefabsM();
				}
			}
		}
	}
	
	
	void FinFadingM () {
		// Alpha falls at Values[5] per second; at 0.5, the text takes about two seconds to go from
		// full to gone.
		if (GuiColor2.a <= 0) {
			// The player is moved under this object just before the level is replaced.
			PlayerS.transform.parent = transform;
			Application.LoadLevel("Main Menu");
		}
		
		else {
			GuiColor2.a -= Values[5].ParamValue * Time.deltaTime;
		}
	}
	
	
	void FinHoldingM() {
		// Any of the listed buttons ends the hold, and the piano clip plays once as the text
		// starts fading.
		if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7")) { 
			Trackingtong.PlayOneShotOnSecondary(FinalPianoSound);
			CurrState = Staters.FinFading;
		}
	}
	
	
	void FinAppearingM () {
		if (GuiColor2.a >= 1) {
			// Once the text is fully shown, the music box stops updating and both of its audio
			// sources stop looping, so the current track ends on its own.
			MusicBoxScript Boxx = Trackingtong.MusicBoxFinder();
			Boxx.enabled = false;
			Boxx.GetComponent<AudioSource>().loop = false;
			Boxx.BattleSoul.GetComponent<AudioSource>().loop = false;
			
			CurrState = Staters.FinHolding;
		}
		
		else {
			GuiColor2.a += Values[5].ParamValue * Time.deltaTime;
		}
	}
	
	
	
	void FadingInM () {
		if (GuiColor1.a >= 1) {
			CurrState = Staters.FinAppearing;
		}
		
		else {
			GuiColor1.a += Values[5].ParamValue * Time.deltaTime;
		}
	}
	
	
	void PlayerLeavingM () {
		// Checked each frame until the player passes Values[6] in world x; the player is then set
		// to Interacting so it stops there while the screen covers again.
		if (PlayerS.transform.position.x > Values[6].ParamValue) {
			Trackingtong.MakeTotalMusicBoxPlay(SOng, true, true);
			Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0);
			Trackingtong.MusicBoxFinder().gameObject.GetComponent<AudioSource>().volume = Trackingtong.MusicBoxFinder().MuscVol;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			CurrState = Staters.FadingIn;
		}
	}
	
	
	void PostTalkingM () {
		if (Values[2].ParamValue > Values[0].ParamValue) {
			CurrState = Staters.PlayerLeaving;
		}
	}
	
	void TalkingM () {
		// The dialogue script turning itself off marks the end of the conversation.
		if (Dialogger.enabled == false) {
			ObjectPool.Spawn(JournalMinderFab);
			
			CurrState = Staters.PlayerLeaving;
		}
	}
	
	
	void PreTalkingM() {
		if (Values[2].ParamValue > Values[0].ParamValue) {
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}
	

	void FadingOutM() {
		// The player may not exist on the first frames, so it is looked up each frame until found.
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3();
			
		}
		
		else {
			// Explorer being null marks the first frame with a player, so the HUD components are
			// turned off only once.
			if (Explorer == null) {
				PlayerS.GetComponent<GuiCharacterElements>().enabled = false;
				PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;
				PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;
				PlayerS.GetComponent<ExplorePotionManagerScr>().enabled = false;
				PlayerS.GetComponent<HudAlphaManager>().enabled = false;
				
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			if (GuiColor1.a <= 0) {
				// Example: a fade ending at time 10 with Values[3] of 2 stores start 10 and
				// deadline 12 for PreTalkingM.
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
				
				CurrState = Staters.PreTalkHolding;
			}
			
			else {
				Trackingtong.DeactivateHandyM();
				
				GuiColor1.a -= Values[5].ParamValue * Time.deltaTime;
				
				// While the screen clears, the player is held walking right.
				Explorer.right = true;
				Explorer.left = false;
			}
		}
	}
	
	
	public enum Staters {
		FadingOut,
		PreTalkHolding,
		Talking,
		PostTalkHolding,
		PlayerLeaving,
		FadingIn,
		FinAppearing,
		FinHolding,
		FinFading
		}
	public Staters CurrState;
}
