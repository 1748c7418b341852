/*
 * World coin that pays out on a collision or a trigger touch from a player with Explore_Movement.
 * Both handlers credit the purse, hide the coin, play MoneySound and show gold numbers. They then
 * recycle the coin after two seconds. When Disappears is set, collection writes Pref so the coin
 * is hidden in later sessions by the check in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinMoneyYieldScript : MonoBehaviour {

	public int CashAmount;
	public AudioClip MoneySound;
	public TextMesh Texter;
	public bool Disappears;
	public PrefsBuilderScript Pref;
	private float Timert;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	IEnumerator DispTimer() {

		yield return new WaitForSeconds(2f);
		ObjectPool.Recycle(this);

	}
	//----------------------------//
	void OnCollisionEnter(Collision Yielder) {

		// The Explore_Movement check keeps other Player-tagged objects from collecting the coin.
		if(Yielder.gameObject.tag=="Player"&&Yielder.gameObject.GetComponent<Explore_Movement>()) {
			// The collider goes off first so the same touch cannot pay twice.
			GetComponent<Collider>().enabled = false;
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<MeshRenderer>().enabled = false;
			Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney = Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney + CashAmount;
			if (MoneySound != null) {
				GetComponent<AudioSource>().PlayOneShot(MoneySound);
			}
			Trackingtong.MakeGoldNumbers(Yielder.gameObject, CashAmount.ToString());
			if(Disappears==true) {

				PlayerPrefs.SetInt(Pref.PrefName, Pref.PrefValue);

			}
			StartCoroutine(DispTimer());


		}
	}
	//----------------------------//
	void OnTriggerEnter(Collider Yielder) {

		// Same steps as the collision path, for coins switched to triggers.
		if (Yielder.gameObject.tag == "Player" && Yielder.gameObject.GetComponent<Explore_Movement>()) {
			GetComponent<Collider>().enabled = false;
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<MeshRenderer>().enabled = false;
			Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney = Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney + CashAmount;
			if (MoneySound != null) {
				GetComponent<AudioSource>().PlayOneShot(MoneySound);
			}
			Trackingtong.MakeGoldNumbers(Yielder.gameObject, CashAmount.ToString());
			if (Disappears == true) {

				PlayerPrefs.SetInt(Pref.PrefName, Pref.PrefValue);

			}
			StartCoroutine(DispTimer());


		}

	}
	//----------------------------//
	private void Start() {
		// Persistent coins skip the fall detector and deactivate if their pref already shows them
		// collected.
		if(Disappears) {
			if (GetComponent<ItemPlatFallDetectScr>()) {
				GetComponent<ItemPlatFallDetectScr>().enabled = false;
			}
			if (PlayerPrefs.GetInt(Pref.PrefName) == Pref.PrefValue) {

				gameObject.SetActive(false);

			}
		}
		// The animation is chosen from the coin's value.
		GetComponent<tk2dSpriteAnimator>().Play(Trackingtong.GetCoinColorM(CashAmount));
	}
	//----------------------------//
	private IEnumerator WaitTocheckerM() {
		// Repeats the collected check half a second after being started.
		yield return new WaitForSeconds(0.5f);
		if(PlayerPrefs.GetInt(Pref.PrefName)==Pref.PrefValue) {
			this.gameObject.SetActive(false);
		}
	}
}
