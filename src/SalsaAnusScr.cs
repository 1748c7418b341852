/*
 * Runs the particle cycle only while this object is visible to a camera.
 */
using UnityEngine;

public class SalsaAnusScr : MonoBehaviour 
{
	public SalsaAnusParticlesScr ParticlerScr;

	void OnBecameVisible()
	{
		ParticlerScr.StarterM();
	}

	void OnBecameInvisible()
	{
		ParticlerScr.StopperM();
	}
}
