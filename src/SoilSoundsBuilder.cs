/*
 * Serializable record that ties a soil type to its walk, jump and landing clips.
 */
using UnityEngine;

[System.Serializable]
public class SoilSoundsBuilder
{
	public string Soil;
	public Explore_Movement.SoilTypes TypeOfSoil;
	public AudioClip WalkingSound;
	public AudioClip JumpingSound;
	public AudioClip LandingSound;
}
