/*
 * Every frame, shows the one dialogue object that matches VonGregFightManager's current fight
 * state and hides the other four. It also swaps the pre-fight portrait object for the post-fight
 * one once the portrait manager starts fading. The switch is done by reading state only; nothing
 * here changes the fight or the portrait.
 */
using UnityEngine;

public class GregDialogSwitchersManager : MonoBehaviour{
	public PortraitManagerScript PortraitScr;
	public GameObject PrePortrait;
	public GameObject PostPortrait;
	public VonGregFightManager GregManagerScr;
	public GameObject PreFight;
	public GameObject ZombiePhase;
	public GameObject GhostPhase;
	public GameObject GrandPhase;
	public GameObject PostFight;
	// Start is called before the first frame update
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		PortraitDiagsManager ();
		FightDiagsManager ();
	}
	/// <summary>
	/// The chain covers five states; for any other state nothing is toggled, so whichever dialogue
	/// object was last shown stays active. Objects are set again every frame, so another script
	/// turning one of them off is overridden on the next frame.
	/// </summary>
	private void FightDiagsManager (){
		if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.Waiting){
			PreFight.SetActive (true);
			ZombiePhase.SetActive (false);
			GhostPhase.SetActive (false);
			GrandPhase.SetActive (false);
			PostFight.SetActive (false);
		} else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.ZombFighting){
			PreFight.SetActive (false);
			ZombiePhase.SetActive (true);
			GhostPhase.SetActive (false);
			GrandPhase.SetActive (false);
			PostFight.SetActive (false);
		} else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.GhostFighting){
			PreFight.SetActive (false);
			ZombiePhase.SetActive (false);
			GhostPhase.SetActive (true);
			GrandPhase.SetActive (false);
			PostFight.SetActive (false);
		} else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.GrandFighting){
			PreFight.SetActive (false);
			ZombiePhase.SetActive (false);
			GhostPhase.SetActive (false);
			GrandPhase.SetActive (true);
			PostFight.SetActive (false);
		} else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.Over){
			PreFight.SetActive (false);
			ZombiePhase.SetActive (false);
			GhostPhase.SetActive (false);
			GrandPhase.SetActive (false);
			PostFight.SetActive (true);
		}
	}
	private void PortraitDiagsManager (){
		// This switch only goes one way: nothing turns PrePortrait back on or PostPortrait off.
		// Once the portrait has begun fading, the post-fight portrait stays shown even if the mode
		// later changes.
		if (PortraitScr.CurrMode == PortraitManagerScript.Modes.Faded || PortraitScr.CurrMode == PortraitManagerScript.Modes.Fading){
			PrePortrait.SetActive (false);
			PostPortrait.SetActive (true);
		}
	}
}
