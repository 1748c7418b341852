/*
 * Healing coffee table. Update finds the player lazily and shows the action icon while they are in
 * the trigger. On interaction it plays the drinking sound and a facing-dependent animation, locks
 * player movement and starts a timer. The timer later heals and frees the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoffeTableScript : MonoBehaviour {

	private GameObject Player;
	private bool PlayerHere, UsingTable;
	public GameObject ActionIcon;
	public AudioClip DrinkingSound;
	private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Detector) {

		if(Detector.gameObject.tag=="Player") {

			PlayerHere = true;

		}

	}
	//----------------------------//

	void OnTriggerExit(Collider Detector) {

		if (Detector.gameObject.tag == "Player") {

			PlayerHere = false;

		}

	}
	//----------------------------//

	IEnumerator CoffeTimer(GameObject Playerote) {

		// After 1.76 seconds the player gets healing particles and a Normal status, is restored to
		// MaxHealth and regains control.
		yield return new WaitForSeconds(1.76f);

		Playerote.GetComponent<Explore_Movement>().SpawnHealingPaticlesM();
		Playerote.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		Trackington.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
		Playerote.GetComponent<PlayerHeatlhScript>().CurrentHealth = Playerote.GetComponent<PlayerHeatlhScript>().MaxHealth;
		UsingTable = false;
	}
	//----------------------------//

	// Start is called before the first frame update
	void Start() {

		Player = null;
		PlayerHere = false;
		UsingTable = false;

	}
	//----------------------------//

	// Update is called once per frame
	void Update() {

		if (Player == null) {

			Player = Trackington.PlayerFindingMethod(Player);

		} else {
			Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
			// Interaction also needs the player inside the trigger. The interact check itself
			// comes from the helper.
			if (Trackington.CheckIfCanInteract(Player.GetComponent<Explore_Movement>())&&PlayerHere) {


				GetComponent<AudioSource>().PlayOneShot(DrinkingSound);
				UsingTable = true;
				Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;

				// The animation side follows the player's `right` facing flag.
				if (Player.GetComponent<Explore_Movement>().right) {

					Player.GetComponent<tk2dSpriteAnimator>().Play("Coffe Break R");

				} else {

					Player.GetComponent<tk2dSpriteAnimator>().Play("Coffe Break L");

				}

				StartCoroutine(CoffeTimer(Player));
			}
			// Velocity is zeroed every frame until the timer clears UsingTable, so physics cannot
			// slide the player mid-drink.
			if(UsingTable) {
				Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
		}
	}
}
