/*
 * Lights a candle when the player touches it and saves that in CandlePref so it stays lit in later
 * sessions.
 */
using UnityEngine;

public class CinematicCandleScript : MonoBehaviour {

	public GameObject CandleFire;
	public string CandlePref;
	public enum CandleStates { OnCandle, OffCandle}
	public CandleStates CurrState;
	public AudioClip LittingSound;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Detektor) {

		// Only an unlit candle reacts, so the sound and pref write happen once.
		if(Detektor.gameObject.tag=="Player"&&CurrState==CandleStates.OffCandle) {
			PlayerPrefs.SetInt(CandlePref, 1);
			Trackingtong.Testtem(GetComponent<AudioSource>(), LittingSound);
			CandleFire.SetActive(true);
			CurrState = CandleStates.OnCandle;
		}

	}
	//----------------------------//
	void Start() {

		Trackingtong.GameObjectDisablerOnPref(CandleFire, CandlePref, false);
		// The state follows whatever visibility the pref helper left, not the Inspector value.
		if (CandleFire.activeInHierarchy) {

			CurrState = CandleStates.OnCandle;

		} else {

			CurrState = CandleStates.OffCandle;

		}

	}
}
