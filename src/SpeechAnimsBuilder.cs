/*
 * Serializable entry that ties an animation to a dialog number and point.
 */
using UnityEngine;

[System.Serializable]
public class SpeechAnimsBuilder
{
	public string Anim;
	public int DialogNumber;
	public DialogPoint When;
	public bool Walks = false;
	public enum DialogPoint
	{
		AtStart,
		Middle,
		AtEnd
	}
}
