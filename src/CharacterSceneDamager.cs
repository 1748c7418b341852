/*
 * Drains the player's health by Damage every WaitTime seconds, but only while the player is
 * Exploring or Fighting.
 */
using UnityEngine;
using System.Collections;

public class CharacterSceneDamager : MonoBehaviour 
{
	private PlayerHeatlhScript PlayerLife;
	public int Damage;
	public float WaitTime;
	private bool Started;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	private void Start()
	{
		// Start overwrites the inspector values, so the drain is always 1 health every 9 seconds.
		Damage = 1;
		WaitTime = 9;
	}
	
	private void Update()
	{
		if (PlayerLife == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
				PlayerLife = player.GetComponent<PlayerHeatlhScript>();
		}
		else if (!Started)
		{
			Started = true;
			StartCoroutine(PlayerDamagerTimer());
		}
	}

	private IEnumerator PlayerDamagerTimer ()
	{
		yield return new WaitForSeconds (WaitTime);

		if (PlayerLife.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring || 
		    PlayerLife.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
        {
			PlayerLife.CurrentHealth -= Damage;
            Trackingtong.SoundPlayerDamageM();
        }

		// A new coroutine is started after each wait, so the drain repeats for as long as the
		// component runs; the state check is made each time, even when no damage is dealt.
		StartCoroutine(PlayerDamagerTimer());
	}
}
