/*
 * Runs a one-shot cutscene as a state machine stepped from Update. It finds and places the player,
 * waits for the spawner's fade to clear, then holds for a delay with the camera on an anchor. Next
 * it plays a dialog during which the stone appears and is handed over, and it waits for the stone
 * to be gone before giving control back. Values holds tuning numbers by index: timing, camera
 * settings and the dialog lines that trigger the stone. At the end, PlayerPrefs entries are
 * written and the after-scene NPC is made ready to talk.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceStoneCutsceneManagerScr : MonoBehaviour {
	/// <summary>
	/// Declaration order differs from run order. The sequence is FindingPlayer, AwaitingFade,
	/// AwaitingDialog1, StoneTalking1, AwaitingStone, FinalFading.
	/// </summary>
	public enum Staters {FindingPlayer,AwaitingFade,StoneTalking1,AwaitingStone,FinalFading,AwaitingDialog1}
	public Staters CurrState;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public List<PrefsBuilderScript> PrefToSetList = new List<PrefsBuilderScript>();

	public ScenePlayerSpawner SpawnerScr;
	public StitchesRoomManagerScr ManagerScr;
	public NpcConversationScript BaseTBurNpc;
	public GameObject CameraAnchorObjt;
	public GameObject TheStoneObjt;
	/// <summary>
	/// ActivatedStone and GaveStone make the stone's appearance and hand-over each happen once, in
	/// that order. Tolker does the same for the FinalFading step.
	/// </summary>
	private bool ActivatedStone;
	private bool GaveStone;
	private bool Tolker;

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public GameObject AfterStitches;
	public GameObject AfterTBur;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public Vector3 PlayerStartPos;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public Texture2D Filter;
	public int GuiDepther;
	public Color GuiColorer;

	private Character_Follow CameraMan;

	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder> ();
	public Component FlashFab;

	// Use this for initialization
	void Start () {
		// FlashFab is pooled here so that StoneTalking1M can spawn it later.
		ObjectPool.CreatePool<Component>(FlashFab);

		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();
		Dialogger = DialogObjt.GetComponent<DialogScript> ();
		GuiColorer.a = 0;

		CurrState = Staters.FindingPlayer;
	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM() {
		switch (CurrState) {
		case Staters.FindingPlayer:
			FindingPlayerM ();
			break;
		case Staters.AwaitingFade:
			AwaitingFadeM ();
			break;
		case Staters.AwaitingDialog1:
			AwaitingTalk1M ();
			break;
		case Staters.StoneTalking1:
			StoneTalking1M ();
			break;
		case Staters.AwaitingStone:
			AwaitingStoneM ();
			break;
		case Staters.FinalFading:
			// FinalFading sets PlayerHere on the after-scene NPC once. The state machine has no
			// exit from this state.
			if (Tolker == false) {
				AfterStitches.GetComponent<NpcConversationScript> ().PlayerHere = true;
				Tolker = true;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The stone counts as gone when its object is inactive or destroyed. Until then, this state is
	/// checked again every frame.
	/// </summary>
	void AwaitingStoneM() {
		bool ActLocker = false;
		if (TheStoneObjt != null) {
			 if (TheStoneObjt.activeInHierarchy == false) {
				ActLocker = true;
			}
		} else {
			ActLocker = true;
		}
		if (ActLocker) {
			Trackingtong.ResetShiamoM ();
			if (PrefToSetList.Count > 0) {
				for (int PrefCounter = 0; PrefCounter < PrefToSetList.Count; PrefCounter++) {
					// Each listed pref is written as an int; an empty list writes nothing.
					PlayerPrefs.SetInt(PrefToSetList[PrefCounter].PrefName,PrefToSetList[PrefCounter].PrefValue);
				}
			}
			AfterTBur.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
			NpcConversationScript Convision = AfterStitches.GetComponent<NpcConversationScript> ();
			Convision.CurrIconState = NpcConversationScript.IconState.TransparentIdle;
			Convision.OffMode = NpcConversationScript.OffDialogBoxMode.Normal;
			Convision.TalkIcon.SetActive (true);
			Convision.enabled = true;
			Convision.PlayerHere = true;
			// Control returns to the player only here: the camera follows the player again and the
			// player goes back to Exploring.
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			Convision.PlayerHere = true;

			CurrState = Staters.FinalFading;
		}
	}

	/// <summary>
	/// While the dialog runs, the player is held in Interacting. Once DialogScript is disabled, the
	/// cutscene moves on to waiting for the stone.
	/// </summary>
	void StoneTalking1M() {
		if (Dialogger.enabled == false) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.AwaitingStone;
		} else {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			if (ActivatedStone == false) {
				// Values[6] and Values[7] are rounded to dialog indexes. For example, 2 and 4 make
				// the stone flash in once CurrentDialog reaches 2 and start its TransformLerperScr
				// move at 4. Because the test is >=, jumping past an index still triggers it.
				if (Dialogger.CurrentDialog >= Mathf.RoundToInt (Values [6].ParamValue)) {
					ObjectPool.Spawn<Component> (FlashFab);
					Trackingtong.PlayOneShotOnSecondary (Sounds [0].Clip);
					TheStoneObjt.SetActive (true);
					ActivatedStone = true;
				}
			} else if (GaveStone == false) {
				// Checked only after the stone has appeared, so the hand-over can never come
				// first.
				if (Dialogger.CurrentDialog >= Mathf.RoundToInt (Values [7].ParamValue)) {
					TheStoneObjt.GetComponent<TransformLerperScr> ().enabled = true;
					GaveStone = true;
				}
			}
		}
	}

	void AwaitingTalk1M() {
		// Values[2] serves as scratch space for the current time.
		Values [2].ParamValue = Time.time;
		// AwaitingFadeM set Values[0] to the fade-clear time plus Values[3]. For example, a fade
		// that clears at 5 s with a delay of 1.5 s starts the dialog after 6.5 s.
		if (Values [2].ParamValue > Values [0].ParamValue) {
			// Dialog set 0 is loaded before DialogScript is enabled, so the dialog starts on that
			// set.
			Dialogger.Dialogs = Dialogs [0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.StoneTalking1;
		} else {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	void AwaitingFadeM() {
		// Waits until the spawner's fade overlay is fully transparent before taking over the
		// camera.
		if (SpawnerScr.GuiColor.a <= 0) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Values[2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CameraMan.OtherToFollow = CameraAnchorObjt;
			// Values[4] becomes the camera's OtherDistance, and Values[5] is passed to
			// MakeHeighHolder2.
			CameraMan.OtherDistance = Values [4].ParamValue;
			CameraMan.MakeHeighHolder2 (Values [5].ParamValue);
			CurrState = Staters.AwaitingDialog1;
		}
	}

	void FindingPlayerM() {
		if (PlayerS == null) {
            // PlayerFindingMethod2 fills PlayerS by ref. Until it does, this state retries every
            // frame.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else {
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			// Only x and y come from PlayerStartPos, which keeps the player's depth. The dialog
			// object is then moved onto the player.
			PlayerS.transform.position = new Vector3 (PlayerStartPos.x,PlayerStartPos.y,PlayerS.transform.position.z);
			DialogObjt.transform.position = PlayerS.transform.position;
			Explorer.InteractState = Explore_Movement.InteractingStates.Normal;
			CurrState = Staters.AwaitingFade;
		}
	}
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
