/*
 * Serializable pair of a light and a float kept as its maximum intensity.
 */
using UnityEngine;

[System.Serializable]
public class LightIntentBuilder
{
	public Light Lightt;
	public float MaxIntentHolder;
}
