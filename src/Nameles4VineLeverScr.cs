/*
 * Drives a one-use lever that lowers the vine. Start shows the used sprite and shuts the lever off
 * if its saved preference already matches. Otherwise trigger callbacks track whether the player is
 * in range, and Update shows the use icon. Once the player can interact, Update saves the
 * preference, sets the vine to Downing and retires the lever.
 */
using UnityEngine;

public class Nameles4VineLeverScr : MonoBehaviour {
	public enum Staters{Idle, Inactive};

	private GameObject PlayerS;
	private Explore_Movement Explorer;

	public PrefsBuilderScript UsedPref;
	
	public Nameless4VineScr VineScr;
	
	/// <summary>
	/// Set by the trigger callbacks; Stay sets it again on every physics step, so it remains true
	/// while the player stays inside.
	/// </summary>
	bool PlayerHere;
	public GameObject UseIcon;
	tk2dSprite Spritter;
	
	public string IdleSprite, UsedSprite;

	public AudioClip UseSound;

	public Staters CurrState;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}
	
	void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}
	
	void Start () {
		Spritter = GetComponent<tk2dSprite>();
		
		if (PlayerPrefs.GetInt(UsedPref.PrefName) == UsedPref.PrefValue) {
			Spritter.SetSprite (UsedSprite);
			Trackingtong.ActionIconEnabler(UseIcon, false);
			GetComponent<Collider>().enabled = false;
			CurrState = Staters.Inactive;
			this.enabled = false;
		} 
		else {
			Spritter.SetSprite (IdleSprite);  
			Trackingtong.ActionIconEnabler(UseIcon, false);
			CurrState = Staters.Idle;
		}
	}
	
	void Update () {
		// Player Who Interacts
		Trackingtong.ActionIconEnabler(UseIcon, PlayerHere);

		// PlayerS and Explorer are filled by reference through the helper, and nothing below runs
		// until it returns true.
		if(Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer)){
			if (PlayerHere == true) {	
				if (Trackingtong.CheckIfCanInteract(Explorer) == true) {
					// Saved first, so on the next load Start finds the lever already used.
					PlayerPrefs.SetInt(UsedPref.PrefName, UsedPref.PrefValue);

					VineScr.CurrState = Nameless4VineScr.Staters.Downing;

					Trackingtong.PlayOneShotOnSecondary(UseSound);

					Spritter.SetSprite (UsedSprite);
					Trackingtong.ActionIconEnabler(UseIcon, false);
					// With the collider off, no further trigger callbacks can set PlayerHere
					// again.
					GetComponent<Collider>().enabled = false;

					CurrState = Staters.Inactive;

					PlayerHere = false;
					this.enabled = false;
				}
			}
		}
	}
}
