/*
 * Serializable record holding a track clip with its beat timing values.
 */
using UnityEngine;

[System.Serializable]
public class SongAllegadores
{
	public string Name;
	public AudioClip Track;
	public int BeatsPerTrick;
	public float Bands;
	public float BeatDuration;
}
