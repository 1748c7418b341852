/*
 * Each frame, while this object's ParticleSystem plays, passes its AudioSource and BlowSound to
 * Trackingtong's looped play, else to its stopper; particles hitting "Mr Handy" zero
 * CandleLifeTime.
 */
using UnityEngine;

public class avidBlowirParticlesScript : MonoBehaviour 
{
	public AudioClip BlowSound;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnParticleCollision(GameObject Other)
	{
		if(Other.name == "Mr Handy")
		{
			Other.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
		}

	}

	void Update () 
	{
		if(GetComponent<ParticleSystem>().isPlaying)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),BlowSound);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}
	}
}
