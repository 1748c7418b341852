/*
 * The larva's kamikaze death. The enemy script enables it (it stays disabled on the prefab until
 * then) with Defeated set when the player killed the larva, or cleared when the larva blew itself
 * up on its attack. Start shuts the enemy script, plays the "Death Boom" clip once with the boom
 * sound and empties the larva's own looping source. A Defeated larva also closes any open dialog
 * and pays the experience and drops of its DeadEnemyScript, when it carries one. The component
 * stays enabled: the player ends the battle once it is enabled and the clip has stopped. One
 * second after the clip ends the larva goes back to the pool.
 */
using System.Collections;
using UnityEngine;

public class KamikaseDeathScript : MonoBehaviour
{
	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public bool Defeated;

	tk2dSpriteAnimator Animatoria;
	AudioClip DeadSound;
	bool Exploded;
	bool Recycling;

	void Start()
	{
		if (GetComponent<EnemyHealthPointsScript>())
		{
			GetComponent<EnemyHealthPointsScript>().enabled = false;
		}

		Animatoria = GetComponent<tk2dSpriteAnimator>();
		DeadSound = (AudioClip)Resources.Load("Sounds/Enemy Sounds/Otros/BOOM Dead");
		Exploded = false;
		Recycling = false;

		if (Defeated)
		{
			RewardsM();
		}
	}

	/// <summary>
	/// Closes an open dialog and adds the larva's experience, the same way DeadEnemyScript pays a
	/// defeated enemy; the rewards come from the DeadEnemyScript on the larva, if it has one.
	/// </summary>
	void RewardsM()
	{
		GameObject Player = GameObject.Find("Main Character(Clone)");
		if (Player == null)
		{
			return;
		}

		DialogScript dialList = Player.GetComponent<DialogScript>();
		if (dialList != null && dialList.enabled == true)
		{
			dialList.enabled = false;
			Player.GetComponent<DialogBoxScript>().enabled = false;
			Player.GetComponent<DialogIconScript>().enabled = false;
		}

		DeadEnemyScript Payer = GetComponent<DeadEnemyScript>();
		PlayerExperienceTracker EXPRecipient = Player.GetComponent<PlayerExperienceTracker>();
		if (Payer != null && EXPRecipient != null)
		{
			EXPRecipient.LevelEXP += Payer.GivenEXP;
			EXPRecipient.TotalEXP += Payer.GivenEXP;
			Payer.DoTheDropsM();
			if (Payer.GivenEXP > 0)
			{
				Trackingtong.MakeExpNumbers(Player, Payer.GivenEXP.ToString());
			}
		}
	}

	void Update()
	{
		if (Animatoria == null)
		{
			return;
		}

		// Exploded makes the boom fire once; the sound plays where the larva was and its own
		// looping source is silenced.
		if (!Exploded)
		{
			Animatoria.Play("Death Boom");
			Exploded = true;
			if (DeadSound != null)
			{
				AudioSource.PlayClipAtPoint(DeadSound, transform.position, 1f);
			}
			if (GetComponent<AudioSource>())
			{
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().clip = null;
			}
		}
		else if (!Recycling && !Animatoria.Playing)
		{
			Recycling = true;
			StartCoroutine(Recycler());
		}
	}

	IEnumerator Recycler()
	{
		// The wait leaves the player a frame or more to see the ended clip and close the battle.
		yield return new WaitForSeconds(1f);
		ObjectPool.Recycle(this);
	}
}
