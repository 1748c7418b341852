/*
 * Pooled light burst. Each enable resets the light to LughtIntent, replays the particles and
 * restarts AttackLightKiller2, which is switched off during the reset. Once the light is out and
 * the particles have died, the object recycles itself into the pool.
 */
using UnityEngine;

public class HandyRoomChangeFabScr : MonoBehaviour 
{
	public float LughtIntent;

	void OnEnable()
	{
		GetComponent<AttackLightKiller2>().enabled = false;
		GetComponent<Light>().enabled = false;
		GetComponent<Light>().intensity = LughtIntent;
		GetComponent<Light>().enabled = true;
		GetComponent<ParticleSystem>().Play();
		GetComponent<AttackLightKiller2>().enabled = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(GetComponent<Light>().intensity <= 0 && GetComponent<ParticleSystem>().IsAlive() == false)
		{
			ObjectPool.Recycle(transform);
		}
	}
}
