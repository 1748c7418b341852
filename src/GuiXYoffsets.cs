/*
 * Serializable record pairing a named object with X and Y offsets, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class GuiXYoffsets
{
	public string Objecto;
	public float OffsetX;
	public float OffsetY;
}
