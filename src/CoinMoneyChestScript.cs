/*
 * Coin thrown out of a chest. At Start it picks an animation from CashAmount and gets a random
 * impulse within the min/max bounds. It enables its collider only after ColliderTime, so it cannot
 * be caught the instant it spawns. It is collected by touch or GrabMeM: it credits the purse,
 * hides, plays MoneySound and shows gold numbers. Two seconds later it returns to ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinMoneyChestScript : MonoBehaviour {

	public int CashAmount;
	public AudioClip MoneySound;
	public TextMesh Texter;
	public float MinX, MaxX, MinY, MaxY, ColliderTime;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	IEnumerator DispTimer() {

		yield return new WaitForSeconds(2f);
		ObjectPool.Recycle(this);

	}
	//----------------------------//
	public void GrabMeM() {

		if(Trackingtong.PlayerFindingMethod3()!=null) {
			GrabbedM(Trackingtong.PlayerFindingMethod3());
		}

	}
	//----------------------------//
	private void GrabbedM(GameObject PlayerObjt) {

		// Disabling the collider and renderer stops a second collection during the two-second wait
		// before recycling.
		GetComponent<Collider>().enabled = false;
		GetComponent<Rigidbody>().useGravity = false;

		// Assumes the player carries a PlayerPurseScript.
		PlayerObjt.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney = PlayerObjt.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney + CashAmount;
		GetComponent<MeshRenderer>().enabled = false;
		if(MoneySound!=null) {
			GetComponent<AudioSource>().PlayOneShot(MoneySound);
		}
		Trackingtong.MakeGoldNumbers(PlayerObjt, CashAmount.ToString());
		StartCoroutine(DispTimer());

	}
	//----------------------------//
	void OnCollisionEnter(Collision Yielder) {

		if (Yielder.gameObject.tag == "Player") {
			GrabbedM(Yielder.gameObject);
		}

	}
	//----------------------------//
	IEnumerator ColliderON() {
		yield return new WaitForSeconds(ColliderTime);
		GetComponent<Collider>().enabled = true;
	}
	//----------------------------//
	// Start is called before the first frame update
	void Start() {

		GetComponent<tk2dSpriteAnimator>().Play(Trackingtong.GetCoinColorM(CashAmount));
		GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(MinX,MaxX),Random.Range(MinY,MaxY) ,0f), ForceMode.Impulse);
		StartCoroutine(ColliderON());


	}
}
