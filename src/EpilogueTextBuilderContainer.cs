/*
 * Serializable containers that hold the epilogue's text: titled items, each with groups of lines
 * and a pause.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class EpilogueTextBuilderInsideScr {
	/// <summary>
	/// The seconds the manager waits after this group is written before advancing.
	/// </summary>
	public float AfterDialogTime = 1.0f;
	public List<string> Liners = new List<string>();
	public List<bool> Doners = new List<bool>();
}



[Serializable]
public class EpilogueTextBuilderScr {
	public string Titler;
	public bool DoneWritting;
	public List<EpilogueTextBuilderInsideScr> Liners = new List<EpilogueTextBuilderInsideScr>();
}
