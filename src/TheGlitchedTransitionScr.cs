/*
 * Runs a scripted cutscene as a state machine. Update calls UberM, which sends each frame to the
 * handler for CurrState, and OnGUI draws the overlay for that state: a white fade, a glitch
 * collage or a pulsing screenshot. Timing runs through the Values list. Slot 2 is refreshed with
 * Time.time every frame, and slots 1 and 0 hold the start and end of the current wait, so most
 * handlers advance once slot 2 passes slot 0. Glitch frames come from capturing a screenshot,
 * reloading it a few frames later into ScreenImager, and letting GlitchPrepM scatter tinted
 * pieces, lines and 8-digit binary labels over it. NextState records where to go after each
 * screenshot round.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TheGlitchedTransitionScr : MonoBehaviour {
	/// <summary>
	/// CatchingPlayer is the entry state set in Start; Done has no case in UberM or OnGUI, so
	/// reaching it stops all cutscene logic and drawing.
	/// </summary>
	public enum Staters{StartFadeHolding,BigWorldHolding,NormalSceneHolding,FirstGlitching,FrozenWorld,
		HeartBeatWorld,FinalHeartBeat,FrontalPerspectiveHold,PlayerSpinningInplace,TheWorldTurning,
		WorldTurnedHolding,FrameState,GlitchState,PlayerSpinHolding,PlayerUnRotting,PuzzlemanTalking,
		PuzzleManLeaving,EveryOneTalking,Done, CatchingPlayer};
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Read by fixed index up to 52, so the list needs at least 53 entries or indexing throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Index 2 is the spin loop, index 1 the heartbeat one-shot, and indices 0 and 3 to 7 form the
	/// random glitch pool, so at least eight entries are needed.
	/// </summary>
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	/// <summary>
	/// Entry 0 feeds the conversation after the world turns and entry 1 the final conversation.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public GameObject BackUpSpawner;

	public PrefsBuilderScript HandyPref; 
	public int HandyItemID;
	public GameObject PlayerS; 
	public GameObject PlayerS2;
	/// <summary>
	/// Assigned in CatchingPlayerM; every later handler dereferences it, so those states must not
	/// run before the player is found.
	/// </summary>
	Explore_Movement Explorer; 
	public GameObject HandyHandy;

	public int PlayerGlitchingAnim; 
	public Explore_Movement.InteractingStates PlayerGlitchInterState;

	public GameObject PuzzleMan;
	tk2dSpriteAnimator PuzzleMinator;
	public GameObject MrStitches;

	public GameObject MainCamera; 
	Camera CameraMan; 
	GlitchCutsceneCameraScr CameraScr; 
	Character_Follow OrtoMan;

	public GameObject SecondCamera; 
	public GameObject ThirdCamera; 

	public GameObject AnchorObjt;

	public GameObject DialogObjt; 
	DialogScript Dialogger;

	public GameObject SpinSource;

	public int GuiDepth;
	public Color GuiColor; 
	public Texture2D WhiteFilter; 
	public Texture2D ScreenImager;
	/// <summary>
	/// Frame number compared against Time.frameCount to hold a state for a count of frames rather
	/// than seconds.
	/// </summary>
	int ScreenFrame;

	/// <summary>
	/// Counts glitch rounds during FirstGlitching and then heartbeat rounds; FirstGlitchM resets it
	/// to 0 between the two uses.
	/// </summary>
	int GlitchCounter;
	/// <summary>
	/// Rebuilt by GlitchPrepM in three parallel groups: GlitchColorHolder with RectsHolders,
	/// LinesColorHolder with LinesRects, and the three Binaries arrays. The arrays in each group
	/// share one length.
	/// </summary>
	Color[] GlitchColorHolder;
	Texture2D[] GlitchScreens;
	Rect[] RectsHolders;
	Color[] LinesColorHolder;
	Rect[] LinesRects;
	string[] BinariesStrings;
	Rect[] BinariesRects;
	Color[] BinariesColors;
	public GUIStyle LettersStyle;
	Rect HeartbeatRect;

	/// <summary>
	/// Palette sampled with Random.Range(0, Length), so it must hold at least one color.
	/// </summary>
	public Color[] GlitchScreenColors;
	public Color[] GlitchPixelColors;

	public Vector3 CameraPooser;
	public Camera CameraCopier;

	public bool NewM;

	public Staters CurrState;
	/// <summary>
	/// Chosen before a screenshot is taken and applied by GlitchStateM once the capture has been
	/// reloaded.
	/// </summary>
	Staters NextState;

	/// <summary>
	/// Keeps a flash glitch to one sound; it is cleared when the flash ends so the next flash can
	/// play again.
	/// </summary>
	bool Sounded;

	public Vector3 PuzzleLeaveVect; 

	/// <summary>
	/// Set by MakeGlitchM and cleared by FastGlitchManagerM, so it marks the frames in which a
	/// flash collage is on screen.
	/// </summary>
	bool Glitching;

	void Start(){
		GlitchCounter = 0;
		CameraMan = MainCamera.GetComponent<Camera> ();
		CameraScr = MainCamera.GetComponent<GlitchCutsceneCameraScr> ();
		OrtoMan = MainCamera.GetComponent<Character_Follow> ();
		Dialogger = DialogObjt.GetComponent<DialogScript> ();
		PuzzleMinator = PuzzleMan.GetComponent<tk2dSpriteAnimator> ();
		GuiColor.a = 1.0f;
		// The remaining Start lines copy Effects/GlitchShot.png to a "New" file. File.Replace then
		// moves that copy over Resources/GlitchShot.png and keeps the previous file as "GlitchShot
		// Original.png". File.Replace throws if the destination file does not exist.
		CurrState = Staters.CatchingPlayer;

		File.Copy (Application.dataPath + "/Resources/Effects/GlitchShot.png", Application.dataPath + "/Resources/Effects/GlitchShot New.png");
		File.Replace (Application.dataPath + "/Resources/Effects/GlitchShot New.png", Application.dataPath + "/Resources/GlitchShot.png", Application.dataPath + "/Resources/GlitchShot Original.png");
		FileAttributes TheAtributes = File.GetAttributes (Application.dataPath + "/Resources/Effects/GlitchShot.png");
		// Copies the source file's attributes onto the replaced file.
		File.SetAttributes (Application.dataPath + "/Resources/GlitchShot.png", TheAtributes);
	}
	void Update(){
		UberM ();
	}
	void OnGUI(){
		// GUI.color is taken from GuiColor before the switch, so handlers fade overlays by
		// changing GuiColor.a in Update.
		GUI.depth = GuiDepth;
		GUI.color = GuiColor;

		// TakeScreenshotM switches to FrameState during Update, before OnGUI runs, so nothing is
		// drawn in the frame being captured.
		switch (CurrState) {
		case Staters.CatchingPlayer:
		case Staters.StartFadeHolding:
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), WhiteFilter); 
			break; 

		case Staters.GlitchState:
			// GlitchState draws only on the early glitch path; on the heartbeat path it draws
			// nothing for its single frame.
			if (NextState == Staters.FirstGlitching) {
				GlitchedDrawM ();
			}
			break; 

		case Staters.FirstGlitching:
			GlitchedDrawM (); 
			break; 

		case Staters.HeartBeatWorld:
			HeartbeatDrawM (); 
			break; 

		case Staters.FinalHeartBeat:
			HeartbeatDrawM (); 
			break; 

		case Staters.PlayerSpinningInplace:
		case Staters.PlayerSpinHolding:
		case Staters.TheWorldTurning:
		case Staters.PlayerUnRotting:
			FlashGlitchDrawM (); 
			break; 
		}
	}
	void FlashGlitchDrawM(){
		// Sounded ensures the random glitch sound plays on the first drawn frame of each flash,
		// not on every frame.
		if (Glitching) {
			if (!Sounded) {
				PlayRandomGlitchSound ();
				Sounded = true;
			}
			GlitchedDrawM (); 
		} else {
			if (Sounded) {
				Sounded = false;
			}
		}
	}
	void HeartbeatDrawM(){
		// Tints with the first binary label color, with alpha tied to the fade. This relies on the
		// last GlitchPrepM having produced at least one binary label.
		BinariesColors [0].a = GuiColor.a;
		GUI.color = BinariesColors [0];
		GUI.DrawTexture (HeartbeatRect, ScreenImager); 
	}
	void GlitchedDrawM(){
		// Setting GuiColor to white also resets its alpha to 1, which later handlers read.
		GuiColor = Color.white;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), ScreenImager);

		if (RectsHolders != null) {
			if (RectsHolders.Length > 0) {
				// Each piece draws the whole screenshot scaled and cropped into its rect. Rect
				// sizes come from a symmetric random factor and may be negative.
				for (int i = 0; i < RectsHolders.Length; i++) {
					GUI.color = GlitchColorHolder [i];
					ScreenRandomPieceDrawerM (ScreenImager, RectsHolders [i]);
				}
			}
		}
		if (BinariesStrings != null) {
			if (BinariesStrings.Length > 0) {
				// Binary labels sit above the pieces and below the lines, because later draws
				// cover earlier ones.
				for (int i = 0; i < BinariesStrings.Length; i++) {
					GUI.color = BinariesColors [i];
					ScreenRandomStringDrawerM (BinariesStrings [i], BinariesRects [i]);
				}
			}
		}
		if (LinesColorHolder != null) {
			if (LinesColorHolder.Length > 0) {
				for (int i = 0; i < LinesColorHolder.Length; i++) {
					GUI.color = LinesColorHolder [i];
					ScreenRandomPieceDrawerM (WhiteFilter, LinesRects [i]);
				}
			}
		}
	}
	void ScreenRandomPieceDrawerM(Texture2D ToDraw, Rect Recter){
		GUI.DrawTexture (Recter, ToDraw, ScaleMode.ScaleAndCrop);
	}
	void ScreenRandomStringDrawerM(string Liner, Rect Recter){
		GUI.Label(Recter, Liner, LettersStyle);
	}
	void UberM(){ 
		// Refreshed before any handler runs so every comparison in this frame uses the same time.
		Values [2].ParamValue = Time.time; 
		CameramanNullCheckerM (); 

		switch (CurrState) {
		case Staters.FrameState:
			FrameStateM (); 
			break; 

		case Staters.GlitchState:
			GlitchStateM (); 
			break; 

		case Staters.CatchingPlayer:
			CatchingPlayerM ();
			break; 

		case Staters.StartFadeHolding:
			StartHoldingM ();
			break;

		case Staters.NormalSceneHolding:
			NormalWorldHoldingM ();
			break; 

		case Staters.BigWorldHolding:
			BigWorldHolding ();
			break; 

		case Staters.FirstGlitching:
			FirstGlitchM ();
			break; 

		case Staters.FrozenWorld:
			FrozenWorldM ();
			break; 

		case Staters.HeartBeatWorld:
			HeartBeatM ();
			break; 

		case Staters.FinalHeartBeat:
			FinalHeartBeatM ();
			break; 

		case Staters.FrontalPerspectiveHold:
			FrontalPerspectiveHoldM (); 
			break; 

		case Staters.PlayerSpinningInplace:
			// In the four spin states the flash timer is checked before the state handler, so a
			// flash can start in the same frame as a state change.
			FastGlitchManagerM ();
			PlayerSpinningInPlaceM (); 
			break; 

		case Staters.PlayerSpinHolding:
			FastGlitchManagerM ();
			PlayerSpinHoldingM (); 
			break; 

		case Staters.TheWorldTurning:
			FastGlitchManagerM ();
			TheWorldTurningTimeM (); 
			break; 

		case Staters.PlayerUnRotting:
			FastGlitchManagerM (); 
			PlayerUnSpinningInPlaceM (); 
			break; 

		case Staters.WorldTurnedHolding:
			WorldTurnerHoldingM (); 
			break; 

		case Staters.PuzzlemanTalking:
			PuzzlemanTalkingM (); 
			break; 

		case Staters.PuzzleManLeaving:
			PuzzleManLeavingM (); 
			break; 

		case Staters.EveryOneTalking:
			EveryoneTalkingM (); 
			break; 
		}
	}
	void CatchingPlayerM(){
		// PlayerFindingMethod3 is called again to fetch the result. If no player exists,
		// BackUpSpawner is activated and the state stays put, so the search repeats next frame.
		if (Trackingtong.PlayerFindingMethod3 () != null) {
			PlayerS = Trackingtong.PlayerFindingMethod3 ();
			if (PlayerS.GetComponent<GamePausewrScr> ()) {
				PlayerS.GetComponent<GamePausewrScr> ().Acting = false;
			}
			// Moves the player to PlayerS2, locks it into the glitch interaction pose and
			// animation, and faces it right.
			PlayerS.transform.position = PlayerS2.transform.position; 
			Explorer = PlayerS.GetComponent<Explore_Movement> (); 
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.enabled = false;
			Explorer.InteractState = PlayerGlitchInterState;
			PlayerS.GetComponent<tk2dSpriteAnimator> ().Play (Explorer.Anims [PlayerGlitchingAnim].Text); 
			HandyHandy.SetActive (true);

			Explorer.left = false;
			Explorer.right = true;

			Color ActColor = Color.white; 
			ActColor.a = 0.0f; 

			// Disables HUD fading and forces every HUD element's alpha to 0 so the HUD stays
			// hidden during the cutscene.
			PlayerS.GetComponent<HudAlphaManager> ().enabled = false;
			PlayerS.GetComponent<HudAlphaManager> ().AlphaColor = ActColor;
			PlayerS.GetComponent<GuiCharacterElements> ().ActColor = ActColor;
			PlayerS.GetComponent<GuiCharacterElements2> ().ActColor = ActColor;
			PlayerS.GetComponent<GuiCharacterElements3> ().ActColor = ActColor;

			CameraScr.PlayerObjt = PlayerS;
			OrtoMan.PlayerObject = PlayerS;
			OrtoMan.Deeper = Explorer;

			Values [1].ParamValue = Time.time; 
			// Starts the first wait. If Time.time is 10 and Values[3] is 2, the end time is 12,
			// and StartFadeHolding waits for slot 2 to pass 12.
			Values [0].ParamValue = Values [1].ParamValue + Values [3].ParamValue; 
			CurrState = Staters.StartFadeHolding;
		} else {
			BackUpSpawner.SetActive (true);
		}
	}
	void EveryoneTalkingM(){
		// The dialog component disables itself when the final conversation ends; that is the
		// signal to hand control back.
		if (!Dialogger.enabled) {
			if (PlayerS.GetComponent<GamePausewrScr> ()) {
				PlayerS.GetComponent<GamePausewrScr> ().Acting = true;
			}

			PuzzleMan.SetActive (false);

			// Stores the pref and removes the item in one step, so both happen in the same frame
			// the cutscene ends.
			PlayerPrefs.SetInt (HandyPref.PrefName, HandyPref.PrefValue); 
			PlayerS.GetComponent<PlayerInventory> ().RemoveItem (HandyItemID); 

			CameraScr.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			CameraScr.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			CameraScr.LookMode = GlitchCutsceneCameraScr.LookAtModes.Slow;

			CurrState = Staters.Done;
		}
	}
	void PuzzleManLeavingM(){
		// Once PuzzleMan is farther than Values[48] from the player, the player turns left and the
		// final conversation opens.
		if (Vector3.Distance (PlayerS.transform.position, PuzzleMan.transform.position) > Values [48].ParamValue) {
			Explorer.Moving3D = true;
			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90; 
			Explorer.left = true;
			Explorer.right = false; 

			// The anchor goes halfway between the player and a point at the player's x and
			// MrStitches' y and z.
			AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, 
				new Vector3 (PlayerS.transform.position.x, MrStitches.transform.position.y, MrStitches.transform.position.z), 0.5f);  

			PlayerS.GetComponent<tk2dSprite> ().FlipX = false;

			Dialogger.Dialogs = Dialogs [1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.EveryOneTalking;
		}
		// Runs after the check, so PuzzleMan also moves on the frame the state switches.
		MakePuzzleLeaveM ();
	}
	void MakePuzzleLeaveM(){
		// Moves in world space at Values[47] times PuzzleLeaveVect per second of scaled time.
		PuzzleMan.transform.Translate (PuzzleLeaveVect * Values [47].ParamValue * Time.deltaTime, Space.World);
	}
	void PuzzlemanTalkingM(){
		// Keeps the player in the Interacting state on every frame until the first conversation
		// closes.
		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.PuzzleManLeaving; 
		} else {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	void WorldTurnerHoldingM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {

			// Sets the camera script's own Values slot 0 from Values[52] before switching it to
			// slow look-at.
			MainCamera.GetComponent<GlitchCutsceneCameraScr> ().Values [0].ParamValue = Values [52].ParamValue; 
			CameraScr.LookMode = GlitchCutsceneCameraScr.LookAtModes.Slow;

			// Restores the time scale that BigWorldHolding stored in Values[7].
			Time.timeScale = Values [7].ParamValue;

			// Lines PuzzleMan up with the player's x so the anchor midpoint and the camera frame
			// both characters.
			PuzzleMan.transform.position = new Vector3 (PlayerS.transform.position.x, 
				PuzzleMan.transform.position.y, PuzzleMan.transform.position.z); 

			AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, 
				PuzzleMan.transform.position, 0.5f); 
			CameraScr.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingOther;


			Dialogger.Dialogs = Dialogs [0].Dialogs;
			Dialogger.enabled = true;

			Explorer.enabled = true;
			Explorer.right = false;
			Explorer.left = true;
			PlayerS.GetComponent<tk2dSprite> ().FlipX = true;
			Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
			// The sprite is flipped and the rotation is set to 90 degrees of yaw so the player
			// faces PuzzleMan for the conversation.
			PlayerS.transform.rotation = Quaternion.Euler (0.0f, 90.0f, 0.0f);

			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.PuzzlemanTalking;
		}
	}
	void PlayerUnSpinningInPlaceM(){
		SpinThePlayerM (); 
		// The speed first drops by Values[37] per second until it reaches Values[43]. The player
		// keeps turning at that speed until its yaw falls inside the window around 90 degrees.
		if (Values [35].ParamValue <= Values [43].ParamValue) {
			Vector3 TheRoting = PlayerS.transform.rotation.eulerAngles; 
			// With Values[44] at 5, any yaw strictly between 85 and 95 is accepted and snapped to
			// exactly 90.
			if (TheRoting.y > 90.0f - Values [44].ParamValue && TheRoting.y < 90.0f + Values [44].ParamValue) {

				PlayerS.transform.rotation = Quaternion.Euler (0.0f, 90.0f, 0.0f);

				Values [1].ParamValue = Values [2].ParamValue; 
				// Stops the spin sound and starts a hold of Values[45] before the conversation.
				Values [0].ParamValue = Values [1].ParamValue + Values [45].ParamValue; 

				Trackingtong.AuSourceStopper (SpinSource.GetComponent<AudioSource> ());
				CurrState = Staters.WorldTurnedHolding;
			}
		} else {
			Values [35].ParamValue -= Values [37].ParamValue * Time.deltaTime; 
		}
	}
	void TheWorldTurningTimeM(){
		// Progress from 0 to 1 across the turning window of length Values[42] that
		// PlayerSpinHoldingM set. InverseLerp clamps it, so it stays at 1 after the window ends.
		float TheLerping = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Values [2].ParamValue);
		// The look vector moves from (0,0,-1) through (-1,0,-1) to (-1,0,0). With a start of 20
		// and Values[42] of 4, time 21 gives (-0.5,0,-1) and time 23 gives (-1,0,-0.5).
		if (TheLerping > 0.5f) { 
			CameraScr.CustomLookAtVect = new Vector3 (-1.0f, 0.0f, -1.0f + Mathf.InverseLerp (Values [1].ParamValue + 
				Values [42].ParamValue * 0.5f, Values [0].ParamValue, Values [2].ParamValue));
		} else {
			CameraScr.CustomLookAtVect = new Vector3 (-Mathf.InverseLerp (Values [1].ParamValue, 
				Values [1].ParamValue + Values [42].ParamValue * 0.5f, Values [2].ParamValue), 0.0f, -1.0f); 
		}
		// Once the window ends, the camera is handed to the anchor looking right, and the player
		// slows its spin.
		if (TheLerping >= 1.0f) {
			CameraScr.OtherObjt = AnchorObjt;
			CameraScr.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.Controlled;
			CameraScr.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Right;
			CurrState = Staters.PlayerUnRotting;
		} 
	    SpinThePlayerM ();
	}
	void PlayerSpinHoldingM(){
		// Holds full spin speed until the Values[38] wait ends, then opens the turning window so
		// slots 1 and 0 bound it exactly.
		if (Values [2].ParamValue > Values [0].ParamValue) {
			Values [1].ParamValue = Values [2].ParamValue; 
			Values [0].ParamValue = Values [1].ParamValue + Values [42].ParamValue; 

			CurrState = Staters.TheWorldTurning; 
		}
		SpinThePlayerM (); 
	}
	void PlayerSpinningInPlaceM(){
		// Accelerates by Values[37] per scaled second up to Values[36]. With 360 and 1080 this
		// takes about three seconds, then the hold starts.
		if (Values [35].ParamValue >= Values [36].ParamValue) {
			Values [0].ParamValue = Values [2].ParamValue + Values [38].ParamValue; 
			CurrState = Staters.PlayerSpinHolding;
		} else {
			Values [35].ParamValue += Values [37].ParamValue * Time.deltaTime; 
		}
		SpinThePlayerM (); 
	}
	void SpinThePlayerM(){
		Explorer.right = true; Explorer.left = false; 
		// Maps the speed range 0 to Values[36] onto pitch Values[50] to Values[49], so the sound
		// rises as the spin speeds up.
		SpinSource.GetComponent<AudioSource> ().pitch = Mathf.Lerp (Values [50].ParamValue, 
			Values [49].ParamValue, Mathf.InverseLerp (0.0f, Values [36].ParamValue, Values [35].ParamValue));
		// Values[35] is a rate in degrees per second about the player's up axis.
		PlayerS.transform.Rotate (Vector3.up * Time.deltaTime * Values [35].ParamValue);
		// Restarts the loop if it stopped, which keeps sound playing across state changes.
		if (!SpinSource.GetComponent<AudioSource> ().isPlaying) {
			Trackingtong.PlayLoopedOnSpecific (SpinSource.GetComponent<AudioSource> (), Sounds [2].Clip);
		}
	}
	void FastGlitchManagerM(){
		if (!Glitching) {
			// Values[41] holds the time of the next flash. Its first value comes from the
			// serialized list.
			if (Values [2].ParamValue > Values [41].ParamValue) {
				MakeGlitchM (); 
			}
		} else {
			if (Time.frameCount > ScreenFrame) {
				// The next flash is scheduled Values[39] to Values[40] seconds after the current
				// one ends.
				Values [41].ParamValue = Values [2].ParamValue + Random.Range (Values [39].ParamValue, 
					Values [40].ParamValue);
				Glitching = false; 
			}
		}
	}
	void MakeGlitchM(){
		// Reuses the current ScreenImager without a new screenshot and keeps the flash for
		// Values[22] to Values[23] frames.
		GlitchPrepM (); 
		ScreenFrame = Time.frameCount + Mathf.RoundToInt (Random.Range (Values [22].ParamValue, Values [23].ParamValue));
		Glitching = true; 
	}
	void FrontalPerspectiveHoldM(){
		// After the Values[34] hold, Mr Handy is frozen and the camera looks straight back at the
		// player.
		if (Values [2].ParamValue > Values [0].ParamValue) {
			HandyHandy.GetComponent<MrHandyCharacterScript> ().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;

			CameraScr.CustomLookAtVect = Vector3.back; 
			CameraScr.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.Controlled;
			CameraScr.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Custom;

			// Speed and pitch start at 0 so the spin-up in PlayerSpinningInPlaceM begins from
			// rest.
			Values [35].ParamValue = 0.0f; 
			SpinSource.GetComponent<AudioSource> ().pitch = 0.0f;
			SpinSource.transform.position = PlayerS.transform.position;
			Trackingtong.PlayLoopedOnSpecific (SpinSource.GetComponent<AudioSource> (), Sounds [2].Clip); 

			CurrState = Staters.PlayerSpinningInplace;
		}
	}
	void FinalHeartBeatM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {

			CameraScr.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			CameraScr.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			CameraScr.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Forward;

			Values [1].ParamValue = Values [2].ParamValue; 
			Values [0].ParamValue = Values [1].ParamValue + Values [34].ParamValue; 

			CurrState = Staters.FrontalPerspectiveHold;
		} else {
			// Runs while alpha is still at least 1, as FrozenWorldM left it on entry; the fade
			// below lowers alpha afterwards.
			if (GuiColor.a >= 1.0f) {
				GameObject TheHandyMan = Trackingtong.FindHandyManager ().GetComponent<MrHandyManagerScript> ().MrHandy;
				// Mr Handy is placed 0.01 units lower on z than MrStitches.
				TheHandyMan.transform.position = new Vector3 (TheHandyMan.transform.position.x, 
					TheHandyMan.transform.position.y, MrStitches.transform.position.z - 0.01f); 

				ThirdCamera.SetActive (false); 
				SecondCamera.SetActive (false);

				MainCamera.GetComponent<Character_Follow> ().enabled = false;
				CameraMan.clearFlags = CameraClearFlags.Skybox; 
				CameraMan.backgroundColor = Color.black;  
				CameraMan.orthographic = false;
				MainCamera.transform.position = CameraPooser;
				// CameraMan now refers to CameraCopier, which is destroyed. Once that reference
				// reads as null, CameramanNullCheckerM falls back to the object tagged MainCamera.
				CameraMan = CameraCopier;
				Destroy (CameraCopier);  
				if (CameraMan != null) {
					CameraMan.enabled = true; 
				}
			}

			float TheeLerp = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Values [2].ParamValue);
			// The rect grows by Values[32]×t in width and Values[33]×t in height and stays
			// centered. With a 1920-wide screen, Values[32] at 200 and t at 0.5, the width is 2020
			// and x is -50.
			HeartbeatRect = new Rect (Screen.width / 2 - (Screen.width + Values [32].ParamValue * 
				TheeLerp) / 2.0f, Screen.height / 2 - (Screen.height + Values [33].ParamValue * TheeLerp) / 2.0f, 
				Screen.width + Values [32].ParamValue * TheeLerp, Screen.height + Values [33].ParamValue * TheeLerp);
			GuiColor.a = 1.0f - TheeLerp;
		}
	}
	void CameramanNullCheckerM(){
		// Looks up the tagged camera only when the cached one is missing, so the search does not
		// run every frame.
		if (CameraMan == null) {
			if (GameObject.FindWithTag ("MainCamera")) {
				CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ();
			}
		}
	}
	void HeartBeatM(){
		// After the beat, the counter goes up and the next frozen wait lasts Values[27] to
		// Values[28] seconds.
		if (Values [2].ParamValue > Values [0].ParamValue) {

			GlitchCounter++; 
			Values[1].ParamValue = Values[2].ParamValue; 
			Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [27].ParamValue, Values [28].ParamValue); 

			CurrState = Staters.FrozenWorld; 
		} else {
			float TheeLerp = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Values [2].ParamValue);
			HeartbeatRect = new Rect (Screen.width / 2 - (Screen.width + Values [32].ParamValue * 
				TheeLerp) / 2.0f, Screen.height / 2 - (Screen.height + Values [33].ParamValue * TheeLerp) / 2.0f, 
				Screen.width + Values [32].ParamValue * TheeLerp, Screen.height + Values [33].ParamValue * TheeLerp);
			GuiColor.a = 1.0f - TheeLerp;
		}
	}
	void FrozenWorldM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {
			GuiColor.a = 1.0f;
			HeartbeatRect = new Rect (Screen.width / 2 - (Screen.width) / 2, Screen.height / 2 - (Screen.height) / 2, 
				Screen.width, Screen.height);

			// Because the counter starts at 0 and HeartBeatM adds one per beat, a Values[31] of 3
			// gives three regular beats before the final one.
			if (GlitchCounter < Mathf.RoundToInt(Values [31].ParamValue)) {
				Trackingtong.PlayOneShotOnSecondary (Sounds [1].Clip); 
				NextState = Staters.HeartBeatWorld;
			} else {
				Trackingtong.PlayOneShotOnSecondary (Sounds [1].Clip); 
				NextState = Staters.FinalHeartBeat;
			}
			// Both branches take a fresh screenshot, so each beat pulses the current frame.
			TakeScreenshotM (); 
		}
	}
	void FirstGlitchM(){
		if (Time.frameCount > ScreenFrame) {
			// The counter starts each round at 0, and an extra collage follows until it passes the
			// rounded Values[24]. With Values[24] at 2, four collages show before the world
			// freezes.
			if (GlitchCounter > Mathf.RoundToInt(Values [24].ParamValue)) { 
				GlitchCounter = 0; 
				Values[1].ParamValue = Values[2].ParamValue; 
				Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [27].ParamValue, Values [28].ParamValue); 

				CurrState = Staters.FrozenWorld; 
			} else {
				GlitchCounter++; 
				CurrState = Staters.GlitchState;
			}
		}
	}
	void GlitchStateM(){
		// ScreenFrame holds the end of the previous round, so after a reload this runs on the next
		// frame.
		if (Time.frameCount > ScreenFrame) {
			GlitchPrepM ();
			ScreenFrame = Time.frameCount + Mathf.RoundToInt(Random.Range (Values [22].ParamValue, Values [23].ParamValue));
			// The heartbeat paths set the beat length, Values[29] to Values[30] seconds. The
			// collage built here also supplies the tint that HeartbeatDrawM uses.
			if (NextState == Staters.HeartBeatWorld) {
				Values [1].ParamValue = Values [2].ParamValue; 
				Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [29].ParamValue, Values [30].ParamValue);
			} else {
				if (NextState == Staters.FinalHeartBeat) {
					Values [1].ParamValue = Values [2].ParamValue; 
					Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [29].ParamValue, Values [30].ParamValue); 
				}
			}
			CurrState = NextState;
		}
	}
	void GlitchPrepM(){
		// Piece count is a rounded random value between Values[9] and Values[10]. A count of 0
		// leaves empty arrays, which the draw loops skip.
		GlitchColorHolder = new Color[Mathf.RoundToInt(Random.Range(Values [9].ParamValue, Values [10].ParamValue))];
		for (int i = 0; i < GlitchColorHolder.Length; i++) {
			GlitchColorHolder [i] = GlitchScreenColors [Random.Range (0, GlitchScreenColors.Length)]; 
		}
		RectsHolders = new Rect[GlitchColorHolder.Length];
		for (int i = 0; i < RectsHolders.Length; i++) {
			// Piece sizes are the screenshot's size times a factor between -Values[15] and
			// Values[15].
			int TheXWidthDivisor = Mathf.RoundToInt(ScreenImager.width * Random.Range(-Values [15].ParamValue, Values [15].ParamValue)); 
			int TheYHeightDivisor = Mathf.RoundToInt(ScreenImager.height * Random.Range(-Values [15].ParamValue, Values [15].ParamValue));
			// Integer halving puts piece centers between -Values[13]/2 and (width+Values[13])/2.
			// For a 1920-wide screen and Values[13] of 100, that is -50 to 1010.
			RectsHolders [i] = new Rect (Mathf.RoundToInt(Random.Range(-Values [13].ParamValue, Screen.width + Values [13].ParamValue)) / 2 - TheXWidthDivisor / 2, 
				Mathf.RoundToInt(Random.Range(-Values [14].ParamValue, Screen.height + Values [14].ParamValue)) / 2 - TheYHeightDivisor / 2, 
				TheXWidthDivisor, TheYHeightDivisor); 
		}
		LinesColorHolder = new Color[Mathf.RoundToInt(Random.Range(Values [17].ParamValue, Values [18].ParamValue))];
		LinesRects = new Rect[LinesColorHolder.Length];
		for (int i = 0; i < LinesColorHolder.Length; i++) {
			LinesColorHolder [i] = GlitchScreenColors [Random.Range (0, GlitchScreenColors.Length)]; 
			// A coin flip picks a horizontal line (length from Values[19], thickness from
			// Values[20] to Values[21]) or a vertical line with the same ranges swapped.
			if (Random.Range (0, 10000) <= 5000) {
				LinesRects [i] = new Rect (Random.Range(0, Screen.width), Random.Range(0, Screen.height), 
					Mathf.RoundToInt(Random.Range(Values[19].ParamValue, Screen.width + Values[13].ParamValue)), 
					Mathf.RoundToInt(Random.Range(Values[20].ParamValue, Values[21].ParamValue)));
			} else {
				LinesRects [i] = new Rect (Random.Range(0, Screen.width), Random.Range(0, Screen.height), 
					Mathf.RoundToInt(Random.Range(Values[20].ParamValue, Values[21].ParamValue)), 
					Mathf.RoundToInt(Random.Range(Values[19].ParamValue, Screen.height + Values[14].ParamValue)));
			}
		}
		BinariesStrings = new string[Mathf.RoundToInt(Random.Range(Values [25].ParamValue, Values [26].ParamValue))]; 
		BinariesRects = new Rect[BinariesStrings.Length];  
		BinariesColors = new Color[BinariesStrings.Length]; 
		for (int i = 0; i < BinariesStrings.Length; i++) {
			BinariesColors [i] = GlitchScreenColors [Random.Range (0, GlitchScreenColors.Length)]; 
			BinariesRects[i] = new Rect(Random.Range(0, Screen.width), Random.Range(0, Screen.height), 0, 0);
			BinariesStrings [i] = ""; 
			// Each label is an 8-character string of random 0s and 1s placed at a random point.
			for(int j = 0; j < 8; j++) {
				if (Random.Range (0, 10000) <= 5000) {
					BinariesStrings [i] += "0"; 
				} else {
					BinariesStrings [i] += "1"; 
				}
			}
		}
	}
	void FrameStateM(){
		// Waits more than three frames after the capture so the PNG exists on disk before it is
		// read.
		if (Time.frameCount > ScreenFrame + 3) {
			if (ScreenImager == null) {
				ScreenImager = new Texture2D (Screen.width, Screen.height); 
			}
			// LoadImage replaces the texture contents and resizes it to the PNG's dimensions.
			ScreenImager.LoadImage (File.ReadAllBytes ("Assets/Resources/GlitchShot.png"));
			ScreenFrame = Time.frameCount; 
			CurrState = Staters.GlitchState;
		}
	}
	void BigWorldHolding(){
		if (Values [2].ParamValue > Values [0].ParamValue) { 
			// Saves the current time scale in Values[7] so WorldTurnerHoldingM can restore it
			// after the slowed section.
			Values [7].ParamValue = Time.timeScale; 
			Time.timeScale = Values [8].ParamValue; 
			PlayRandomGlitchSound (); 
			NextState = Staters.FirstGlitching; 
			TakeScreenshotM (); 
		}
	}
	void PlayRandomGlitchSound(){
		// Results 0 through 5 map to Sounds 0 and 3 to 7; any other result plays nothing.
		switch (Trackingtong.RandomizerMethod (6)) {
		case 0:
			Trackingtong.PlayOneShotOnSecondary (Sounds [0].Clip); 
			break; 

		case 1:
			Trackingtong.PlayOneShotOnSecondary (Sounds [3].Clip); 
			break; 

		case 2:
			Trackingtong.PlayOneShotOnSecondary (Sounds [4].Clip); 
			break; 

		case 3:
			Trackingtong.PlayOneShotOnSecondary (Sounds [5].Clip); 
			break; 

		case 4:
			Trackingtong.PlayOneShotOnSecondary (Sounds [6].Clip); 
			break; 

		case 5:
			Trackingtong.PlayOneShotOnSecondary (Sounds [7].Clip); 
			break; 
		}
	}
	void TakeScreenshotM(){
		// The capture is written at the end of the frame. ScreenFrame marks this frame so
		// FrameStateM knows when the file can be read.
		ScreenCapture.CaptureScreenshot ("Assets/Resources/GlitchShot.png");
		ScreenFrame = Time.frameCount; 
		CurrState = Staters.FrameState;
	}
	void NormalWorldHoldingM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {
			// After the Values[4] hold, the camera follow distance becomes Values[5], and a
			// further Values[6] hold precedes the first glitch.
			OrtoMan.OtherDistance = Values [5].ParamValue;
			GuiColor.a = 0.0f;
			Values [1].ParamValue = Time.time; 
			Values [0].ParamValue = Values [1].ParamValue + Values [6].ParamValue; 

			CurrState = Staters.BigWorldHolding; 
		}
	}
	void StartHoldingM(){
		// If the player object disappears during the fade, the search starts over.
		if (PlayerS == null) {
			CurrState = Staters.CatchingPlayer; 
		} else {
			if (Values [2].ParamValue > Values [0].ParamValue) {
				if (!Explorer.enabled) {
					Explorer.enabled = true; 
				}
				// Re-enables movement but keeps the player interacting, so the player still cannot
				// move freely.
				Explorer.InteractState = Explore_Movement.InteractingStates.InmeaditeLiza;

				GuiColor.a = 0.0f;
				Values [1].ParamValue = Time.time; 
				Values [0].ParamValue = Values [1].ParamValue + Values [4].ParamValue; 

				CurrState = Staters.NormalSceneHolding;
			} else {
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
	}
}
