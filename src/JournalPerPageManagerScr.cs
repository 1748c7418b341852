/*
 * In Awake, collects the journal item managers under this page, their game objects and starting
 * local positions, and marks none of them as missing. LinesInTextTurner adds to LineCounter once
 * for each newline in a string.
 */
using UnityEngine;
using UnityEngine.UI;
public class JournalPerPageManagerScr : MonoBehaviour {
	public GameObject[] Items;
	JournalPerItemManagerScr[] ItemsScr;
	Vector3[] OriginalPoosers;
	Vector3[] TempPoosers;
	bool[] MissingPos;
	int LineCounter;
	void Awake(){
		ItemsScr = GetComponentsInChildren<JournalPerItemManagerScr> ();
		Items = new GameObject[ItemsScr.Length];
		OriginalPoosers = new Vector3[Items.Length];
		TempPoosers = new Vector3[OriginalPoosers.Length];
		MissingPos = new bool[Items.Length];
		for (int a = 0; a < Items.Length; a++) {
			Items [a] = ItemsScr [a].gameObject;
			OriginalPoosers [a] = Items [a].transform.localPosition;
				MissingPos[a] = false;
		}
	}
	void OnEnable(){
	}
	void LinesInTextTurner(string Textt){
		if (Textt.Contains ("\n")) {
			string TextHolder = Textt;
			int  Counter = 0;
			while (TextHolder.Length > 0 && TextHolder.Contains ("\n")) {
				LineCounter += 1;
				// Drops everything up to and including the first newline. Example: "a\nb\nc" adds
				// 2 to LineCounter.
				TextHolder = TextHolder.Substring ((TextHolder.IndexOf ("\n")) + 1);
				Counter += 1;
			}
		}
	}
}
