/*
 * Treasure chest that sprays pooled coins when opened. Start reads PrefGetter: 1 means closed and
 * usable, and 0 means already opened, shown with the open sprite. Opening saves 0, changes the
 * sprite and plays OpenSounds. It then drops coins every 3 / AmountOfCoins seconds until a
 * three-second coroutine ends the dropping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsChestScript : MonoBehaviour {

	public bool PlayerOn, Useable;
	private bool Dropping;
	public string PrefGetter;
	private float difftime, measuretime;

	public int CoinsValue, AmountOfCoins;
	private int droppedcoins;
	public Component CoinDrop;
	public GameObject PlayerP;
	public AudioClip OpenSounds, ShootingSound;
	public GameObject ActionIcon;
	void OnTriggerEnter(Collider HeIsHere) {

		if(HeIsHere.gameObject.tag=="Player") {

			PlayerOn = true;

		}

	}
	//----------------------------//
	void OnTriggerExit(Collider HeIsHere) {

		if (HeIsHere.gameObject.tag == "Player") {

			PlayerOn = false;

		}

	}
	//----------------------------//
	// Start is called before the first frame update
	void Start() {

		PlayerP = GameObject.Find("Main Character(Clone)");

		// PlayerPrefs.GetInt returns 0 for a missing key, so a chest counts as opened unless its
		// pref was set to 1.
		if(PlayerPrefs.GetInt(PrefGetter)== 1) {

			Useable = true;
			Dropping = false;
			// The coin pool is created only for usable chests.
			ObjectPool.CreatePool(CoinDrop);

		}
		if(PlayerPrefs.GetInt(PrefGetter) ==0) {

			Useable = false;

			GetComponent<tk2dSprite>().SetSprite("Gold Chest 2");

		}

		// This writes to the CoinDrop source object itself, so spawned coins carry CoinsValue.
		CoinDrop.GetComponent<CoinMoneyChestScript>().CashAmount = CoinsValue;
	}

	// Update is called once per frame
	void Update() {

		if (PlayerP == null) {
			PlayerP = GameObject.Find("Main Character(Clone)");
		}

		if (PlayerOn == true&&Useable==true) {

			if (ActionIcon.activeInHierarchy == false) {
				ActionIcon.SetActive(true);
			}

		}else {

			if (ActionIcon.activeInHierarchy == true) {
				ActionIcon.SetActive(false);
			}

		}

		if (PlayerOn==true&&NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")==true&&Useable==true) {

			GetComponent<tk2dSprite>().SetSprite("Gold Chest 2");
			GetComponent<AudioSource>().PlayOneShot(OpenSounds);
			PlayerPrefs.SetInt(PrefGetter, 0);
			Useable = false;
			Dropping = true;
			droppedcoins = 0;
			// Example: 10 coins give 0.3 seconds between drops within the three-second window.
			difftime = 3f / AmountOfCoins;
			measuretime = Time.time;
			StartCoroutine(CoinDroppingScript());

		} 

		if(Dropping==true) {

			CoinDroppingMethod();

		}

		// Disabling the collider stops the trigger callbacks once the chest is spent.
		if(Useable==false) {

			GetComponent<Collider>().enabled = false;
		}
	}
	//----------------------------//
	void CoinDroppingMethod() {

		if (droppedcoins < AmountOfCoins && Time.time >= (measuretime + difftime)) { 

		// The coin takes the chest's x and y but the player's z, so it lands on the player's
		// plane.
		ObjectPool.Spawn(CoinDrop, new Vector3(transform.position.x, transform.position.y, PlayerP.transform.position.z));
			GetComponent<AudioSource>().PlayOneShot(ShootingSound);
		measuretime = Time.time;
		droppedcoins++;

		}
	}
	//----------------------------//
	IEnumerator CoinDroppingScript() {

		yield return new WaitForSeconds(3f);

		Dropping = false;

	}

}
