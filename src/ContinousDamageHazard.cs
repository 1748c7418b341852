/*
 * Hurts a Player-tagged object over and over while it touches this hazard. A collision stores the
 * player's health script and starts a coroutine that deals Damage, either pushing the player away
 * or subtracting health and playing a sound. After WaitTime it starts itself again as long as a
 * target is still stored. Leaving the collider, or moving more than 0.3 units outside the box
 * bounds, clears the target, so the loop ends after its current wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ContinousDamageHazard : MonoBehaviour 
{
	//Scripts
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public bool Running;
	public int Damage;
	public float WaitTime;
	PlayerHeatlhScript HealthToHit;

	//PUSH STUFF ------------------
	public bool Pushes;
	public Vector2 PushVect;
	public float PushForce;
	//-------------------------

	IEnumerator DamagePoints()
	{
		if(Pushes)
		{
			Vector3 PlayerPos = HealthToHit.gameObject.transform.position;
			Vector3 ObjtPos = this.transform.position;

			// Each push axis is flipped to point away from the hazard. Example: a player to the
			// left of and below the hazard is pushed by (-PushVect.x, -PushVect.y); an equal
			// coordinate also counts as negative.
			Trackingtong.PlayerDamageAndToss(HealthToHit.gameObject, Damage, 
				new Vector3(PushVect.x * (PlayerPos.x > ObjtPos.x ? 1f : -1f) , PushVect.y * (PlayerPos.y > ObjtPos.y ? 1f : -1f), 0f)    , PushForce);						
		}
		else
		{
			HealthToHit.CurrentHealth -= Damage;

			Trackingtong.SoundPlayerDamageM();
		}

		yield return new WaitForSeconds(WaitTime);
		// Running stays true for the whole chain; the coroutine starts the next hit itself and
		// clears Running once no target is stored.
		if(HealthToHit != null)
		{
			StartCoroutine(DamagePoints());
		}
		else
		{
			Running = false;
		}
	}

	void OnCollisionEnter(Collision Tracker)
	{
		if(Tracker.gameObject.tag == "Player")
		{
			// The Running check stops a second damage chain from starting when contact happens
			// again while a chain is still running.
			HealthToHit = Tracker.gameObject.GetComponent<PlayerHeatlhScript>();

			if(!Running)
			{
				StartCoroutine(DamagePoints());

				Running = true;
			}
		}
	}

	void OnCollisionExit(Collision Tracker)
	{
		if(Tracker.gameObject.tag == "Player")
		{
			HealthToHit = null;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Running = false;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(HealthToHit != null)
		{
			// This bounds check, with a 0.3 margin on each side, clears the target even when no
			// exit event arrives.
			if(!Trackingtong.IfObjectInBounds(HealthToHit.gameObject,  GetComponent<BoxCollider>().bounds.min.x - 0.3f, GetComponent<BoxCollider>().bounds.max.x + 0.3f, GetComponent<BoxCollider>().bounds.min.y - 0.3f, GetComponent<BoxCollider>().bounds.max.y + 0.3f) )
			{
				HealthToHit = null;
			}
		}

	}
}
