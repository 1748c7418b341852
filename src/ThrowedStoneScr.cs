/*
 * Plays LandSound on the first contact with an object tagged Floor. While it touches the floor,
 * linear and angular velocity are pulled toward zero by the fraction LerpSpeed on each contact
 * call. TouchedDown is never cleared, so the sound plays once per component instance, and the
 * stone never removes itself.
 */
using UnityEngine;

public class ThrowedStoneScr : MonoBehaviour {

	bool TouchedDown;
	public AudioClip LandSound;
	public float LerpSpeed;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor){
		if(Detektor.gameObject.tag == "Floor" && !TouchedDown){
			Trackingtong.PlayOneShotOnSecondary(LandSound);
			TouchedDown = true;
		}
	}

	void OnCollisionStay(Collision Detektor){
		if(Detektor.gameObject.tag == "Floor"){
			GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero, LerpSpeed);
			GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity, Vector3.zero, LerpSpeed);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
