/*
 * Plays a one-shot sound the first time the player touches this trigger, and can save a preference
 * first. Disabling the collider afterwards stops the enter and stay events from firing it again.
 */
using UnityEngine;

public class SoundTriggerScr : MonoBehaviour
{
	public bool SetsPref;
	public PrefsBuilderScript Preffer;
	public AudioClip Sound;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter( Collider Detektor )
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlaySoundM();
		}
	}

	void OnTriggerStay( Collider Detektor )
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlaySoundM();
		}
	}

	private void PlaySoundM()
	{
		if (SetsPref)
		{
			PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
		}

		Trackingtong.PlayOneShotOnSecondary(Sound);

		GetComponent<Collider>().enabled = false;
	}
}
