/*
 * Shows a talk icon while the player stands inside the trigger and the manager is still waiting
 * for combat, and on the talk button hands the player's first sauce item to the manager. The
 * trigger callbacks cache the player's Explore_Movement once and keep PlayerHere current, Update
 * polls the button every frame, and TalkPressM acts only while the player is exploring on the
 * ground.
 */
using UnityEngine;

public class SalserissimoTalkerScr : MonoBehaviour {

	public SalserissimoManagerScr Manager;
	public GameObject TalkIcon;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private bool PlayerHere;
	private GameObject PlayerS;
	private Explore_Movement Explorer;

    private void OnTriggerEnter(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player"){
			if(Explorer == null){
		    	PlayerS = Detektor.gameObject;
		    	Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		PlayerHere = true;
		}
	}
	
	/// <summary>
	/// Stay repeats the enter logic every physics step, so a player who is already inside the
	/// trigger when it becomes active is still picked up.
	/// </summary>
	private void OnTriggerStay(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player"){
			if(Explorer == null){
		    	PlayerS = Detektor.gameObject;
		    	Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		PlayerHere = true;
		}
	}
	
	private void OnTriggerExit(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player"){
		PlayerHere = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Manager.CurrNonCombatState == SalserissimoManagerScr.NonCombatStates.NonCombatIdle){
		Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);

		if(Explorer != null){
			// Both handled input types listen to the same button; any other input type never
			// starts a talk.
			switch(Explorer.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey: if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && PlayerHere){TalkPressM();}
				break;
			case Explore_Movement.InputType.PcController: if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && PlayerHere){TalkPressM();}
				break;
			}
		}
		}else{
		Trackingtong.ActionIconEnabler(TalkIcon, false);
		}
	}
	void TalkPressM() {
		if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
			PlayerInventory PlayerInv = Explorer.gameObject.GetComponent<PlayerInventory>();
			if(PlayerInv.CheckIfInvContainsType(ItemAspects.ItemType.Salsa) == false){
				// The player has no sauce, so 0 is passed to the manager.
				Manager.MakeTalkM(0);
			}else{
				// ItemPos is read before RemoveItem, so the value passed on is the inventory slot
				// the sauce occupied.
				int ItemPos = PlayerInv.GetIdOfFirstType(ItemAspects.ItemType.Salsa);
				PlayerInv.RemoveItem(ItemPos);
				Manager.MakeTalkM(ItemPos);
			}
		}
	}
}
