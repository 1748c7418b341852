/*
 * Runs the chilli villager who blocks the way until handed the right chilli. The trigger callbacks
 * track whether the player is near and cache their Explore_Movement. Update either waits for a
 * talk press while Idle or waits for the dialog to close while Talking, and also toggles the
 * transparent talk icon. A talk press picks one of four dialog sets from first-talk and inventory
 * checks. It may consume a chilli. On success it saves the cleared pref, opens the Blocker and
 * enables LeaveMaker. A saved cleared pref hides the villager at Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChilliNpcScr : MonoBehaviour {

	public PrefsBuilderScript ClearedPref;
	public PrefsBuilderScript FirstTalkPref;
	public int IdOfWant;
	public enum Staters { Idle, Talking, Animated}
	public Staters CurrState;
	/// <summary>
	/// Indexed by outcome: 0 first talk, 1 no chilli held, 2 wrong chilli given, 3 wanted chilli
	/// given, so at least four entries are needed.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs;
	private DialogScript Dialogger;
	public GameObject TalkIcon, TransparentTalker, OverheadHighlight;
	private tk2dSprite ChilliSprite;
	public GameObject Blocker;
	private bool PlayerHere;
	public GameObject LeaveMaker;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor) {

		if(Detektor.gameObject.tag=="Player") {

			if(Explorer==null) {
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;

		}

	}
	//----------------------------//
	void OnTriggerStay(Collider Detektor) {

		if (Detektor.gameObject.tag == "Player") {

			if (Explorer == null) {
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;

		}

	}
	//----------------------------//
	void OnTriggerExit(Collider Detektor) {

		if (Detektor.gameObject.tag == "Player") { 
			PlayerHere = false;
		}

	}
	//----------------------------//
	// Start is called before the first frame update
	void Start() {

		// Dialogger is only fetched when the villager stays active, because a cleared villager is
		// hidden at once.
		if (PlayerPrefs.GetInt(ClearedPref.PrefName) == ClearedPref.PrefValue) {
			
			gameObject.SetActive(false);

		} else {

			Dialogger = GetComponent<DialogScript>();
		
		}

	}
	//----------------------------//
	// Update is called once per frame
	void Update() {

		switch(CurrState) {

			case Staters.Idle:
				IdleM();
				break;
			case Staters.Talking:
				TalkingM();
				break;
		}
		TransTalkManagerM();

	}
	//----------------------------//
	private void TransTalkManagerM() {

		// The transparent icon shows only while Idle and the solid talk icon is hidden.
		if (CurrState!=Staters.Idle) {

			Trackingtong.ActionIconEnabler(TransparentTalker, false);

		}else if(TalkIcon.activeInHierarchy) {

			Trackingtong.ActionIconEnabler(TransparentTalker, false);

		} else {

			Trackingtong.ActionIconEnabler(TransparentTalker, true);

		}

	}
	//----------------------------//
	private void TalkingM() {

		Trackingtong.ActionIconEnabler(TalkIcon, false);

		if (Dialogger.enabled == false) {

			CurrState = Staters.Idle;

		}

	}
	//----------------------------//
	private void IdleM() {
		if (PlayerHere) {

			Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);

			if (Explorer != null) {
				// Both input types check the same button. Any other input type never starts a
				// talk.
				switch (Explorer.CurrentInput) {
					case Explore_Movement.InputType.MouseAndKey:
						if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")&&PlayerHere) {
							TalkPressM();
						}
						break;
					case Explore_Movement.InputType.PcController:
						if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && PlayerHere) {
							TalkPressM();
						}
						break;
				}
			}
		} else {
			Trackingtong.ActionIconEnabler(TalkIcon, false);
		}

	}
	//----------------------------//
	private void TalkPressM() {

		if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {

			// The first talk always plays dialog 0 and records the first-talk pref, whatever the
			// inventory holds.
			if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue) { 

				Dialogger.Dialogs = Dialogs[0].Dialogs;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;
				Dialogger.enabled = true;
				PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);
				Trackingtong.ActionIconEnabler(TalkIcon, false);
				CurrState = Staters.Talking;
				return;
			
			}

			PlayerInventory CurrtInv = Explorer.GetComponent<PlayerInventory>();

			
			if(!CurrtInv.CheckIfInvContainsType(ItemAspects.ItemType.Chilli)) {

				Dialogger.Dialogs = Dialogs[1].Dialogs;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;
				Dialogger.enabled = true;
				Trackingtong.ActionIconEnabler(TalkIcon, false);
				CurrState = Staters.Talking;
				return;

			}

			int ItemId = 0;

			// The wanted id is preferred. Otherwise the first chilli of any id is given.
			if (CurrtInv.CheckHowManyOfId(IdOfWant) > 0) {
				ItemId = IdOfWant;
			} else {

				ItemId = CurrtInv.GetIdOfFirstType(ItemAspects.ItemType.Chilli);

			}

			// The item is removed before the comparison, so a wrong chilli is consumed too.
			CurrtInv.RemoveItem(ItemId);


			if (ItemId!=IdOfWant) { 

				Dialogger.Dialogs = Dialogs[2].Dialogs;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;
				Dialogger.enabled = true;
				Trackingtong.ActionIconEnabler(TalkIcon, false);
				SetOverheadSprite(ItemId);
				CurrState = Staters.Talking;
				return;
			
			}
				

				Dialogger.Dialogs = Dialogs[3].Dialogs;
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;
				Dialogger.enabled = true;
				// The collider is disabled and PlayerHere cleared so no further talk can start
				// once the villager is satisfied.
				PlayerPrefs.SetInt(ClearedPref.PrefName, ClearedPref.PrefValue);
				Blocker.SetActive(false);
				GetComponent<Collider>().enabled = false;
				PlayerHere = false;
				LeaveMaker.SetActive(true);
				Trackingtong.ActionIconEnabler(TalkIcon, false);
				Trackingtong.ActionIconEnabler(TransparentTalker, false);
				SetOverheadSprite(ItemId);

				Trackingtong.PlayEureka();

				CurrState = Staters.Talking;

		}
	}
	//----------------------------//
	private void SetOverheadSprite(int Id) {

		// Id indexes ItemsCompendium directly, and that entry's ItemName is used as the sprite
		// name.
		OverheadHighlight.GetComponent<tk2dSprite>().SetSprite(Explorer.GetComponent<PlayerInventory>().ItemsDatabase.ItemsCompendium[Id].ItemName);
		OverheadHighlight.SetActive(true);
	}
}
