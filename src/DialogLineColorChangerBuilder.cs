/*
 * Serializable settings that restyle a character range of a dialog line.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DialogLineColorChangerBuilder  {

	public int StartChangeChar;
	public int EndChangeChar;

	public Color ChangeColor = Color.black;

	public bool Bold;
	public bool Italic;

	public bool ReSize;
	public int Sizer;
}
