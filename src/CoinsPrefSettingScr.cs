/*
 * In Awake, numbers child coins' prefs from StartNumber (4 gives WorldPickUpCoin4, 5…), making
 * them persistent triggers.
 */
using UnityEngine;

public class CoinsPrefSettingScr : MonoBehaviour {

	public int StartNumber;

	void Awake() {

		CoinMoneyYieldScript[] Coinos = GetComponentsInChildren<CoinMoneyYieldScript>();

		for(int k =0;k<Coinos.Length;k++) {
			Coinos[k].GetComponent<Collider>().isTrigger = true;
			Coinos[k].Pref.PrefName = "WorldPickUpCoin" + (StartNumber + k);
			Coinos[k].Disappears = true;
		}

	}
}
