/*
 * Serializable entry pairing a number and flag with a sound detection type.
 */
using UnityEngine;

[System.Serializable]
public class SpeechBoolBuilderScr
{
	public int NumberHolder;
	public bool Booler;
	public DialogScript.SoundDetectTypes DetectType;
}
