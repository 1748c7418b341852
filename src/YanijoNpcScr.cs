/*
 * Runs an NPC who shows a talk icon and opens a dialog when the player interacts. After the second
 * finished conversation, the NPC is hidden and control passes to a carry manager. Progress
 * persists in PlayerPrefs: FirstTalkPref marks that the first talk happened and PickedUpPref that
 * the NPC was taken, and Start restores the matching state from them. Update does nothing else
 * until both the player and its movement script have been found.
 */
using UnityEngine;
using System.Collections.Generic;
public class YanijoNpcScr : MonoBehaviour {
	public enum Staters{Idle,Talking,Inactive};

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	GameObject PlayerS;
	Explore_Movement Explorer;

	public GameObject YaniObjt;
	tk2dSprite YanijoSprite;

	bool PlayerHere;
	public GameObject TransTalkIcon;
	public GameObject SolidTalkIcon;

	public PrefsBuilderScript PickedUpPref;
	public VolcanoCarryNpcManagerScr CarryScr;
	public PrefsBuilderScript FirstTalkPref;
	public PrefsBuilderScript RePIckUpPref;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	DialogScript Dialogger;

	public Staters CurrState;

	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject==PlayerS){
			PlayerHere=true;
		}
	}
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject==PlayerS){
			PlayerHere=false;
		}
	}
	void Start(){
		PlayerHere=false;
		TransTalkIcon.SetActive(false);
		SolidTalkIcon.SetActive(false);
		YanijoSprite=YaniObjt.GetComponent<tk2dSprite>();
		Dialogger=GetComponent<DialogScript>();

		// Once the picked-up value has been stored, the NPC stays hidden with its trigger off on
		// every load.
		if(PlayerPrefs.GetInt(PickedUpPref.PrefName)!=PickedUpPref.PrefValue){
			YaniObjt.SetActive(true);
			CurrState=Staters.Idle;
		}else{
			YaniObjt.SetActive(false);
			GetComponent<Collider>().enabled=false;
			CurrState=Staters.Inactive;
		}
	}
	
	void Update(){
		UberM();
	}
	void UberM(){
		// Finding the player takes two frames: one to find the object and one to fetch its
		// Explore_Movement.
		if(Explorer==null){
			if(PlayerS==null){
				PlayerS=Trackingtong.PlayerFindingMethod3();
			}else{
				Explorer=PlayerS.GetComponent<Explore_Movement>();
			}
		}else{
			switch(CurrState){
			case Staters.Idle:
				IdleM();
			break;
			case Staters.Talking:
				TalkingM();
			break;
			}		
		}
	}
	void TalkingM(){
		// A disabled dialog is taken to mean the conversation has ended.
		if(!Dialogger.enabled){
			if(PlayerPrefs.GetInt(FirstTalkPref.PrefName)==FirstTalkPref.PrefValue){
				PlayerHere=false;

				PlayerPrefs.SetInt(PickedUpPref.PrefName,PickedUpPref.PrefValue);
				YaniObjt.SetActive(false);
				GetComponent<Collider>().enabled=false;
				CarryScr.CurrState=VolcanoCarryNpcManagerScr.Staters.Setting;
				CarryScr.enabled=true;
				CurrState=Staters.Inactive;

			}else{
				PlayerPrefs.SetInt(FirstTalkPref.PrefName,FirstTalkPref.PrefValue);
				CurrState=Staters.Idle;
			}
		}
	}
	void IdleM(){
		if(PlayerHere){
			Trackingtong.ObjectCheckEnabler(SolidTalkIcon);
			Trackingtong.ObjectCheckDisabler(TransTalkIcon);
		}else{
			Trackingtong.ObjectCheckEnabler(TransTalkIcon);
			Trackingtong.ObjectCheckDisabler(SolidTalkIcon);
		}

		if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer)){
			// The sprite is flipped according to which side of the NPC the player stands on.
			if(PlayerS.transform.position.x>=YaniObjt.transform.position.x){
				YanijoSprite.FlipX=true;
			}else{
				YanijoSprite.FlipX=false;
			}

			Explorer.Over_State=Explore_Movement.Player_States.Interacting;
			// The first conversation uses Dialogs[0], and later ones use Dialogs[1].
			if(PlayerPrefs.GetInt(FirstTalkPref.PrefName)!=FirstTalkPref.PrefValue){
				Dialogger.Dialogs=Dialogs[0].Dialogs;
			}else{
				Trackingtong.DeactivateHandyM();
				Dialogger.Dialogs=Dialogs[1].Dialogs;
			}
			Trackingtong.ObjectCheckDisabler(TransTalkIcon);
			Trackingtong.ObjectCheckDisabler(SolidTalkIcon);
			

			Dialogger.enabled=true;
			CurrState=Staters.Talking;
		}
	}
}
