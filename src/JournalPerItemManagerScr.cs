/*
 * Shows one journal entry according to saved PlayerPrefs values. Awake finds the parts of the
 * entry and hides them all. Each OnEnable hides everything again and then checks two lists, done
 * and start, each under its own check mode. If both hold, the entry shows as Done, with every
 * decor sprite, its checkmark and its text faded to the journal's DoneTextAlpha. If only start
 * holds, the entry shows as Active, with OnFromStart decor and a checkmark only in
 * CheckmarkWhileActive mode. Otherwise the entry stays hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class JournalPerItemManagerScr : MonoBehaviour {
	public enum PrefCheckModes {JustOneEnough,AllMustBeSame,AllMustBeDiff};
	public List<PrefsBuilderScript> StartPrefs = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> DonePrefs = new List<PrefsBuilderScript>();
	public PrefCheckModes StartPrefsCheckMode;
	public PrefCheckModes DonePrefsCheckMode;
	public Text ObjectText;
	public GameObject TextObjt;
	public GameObject CheckmarkObjt;
	public GameObject SpriteObjtsAnchor;
	public enum CheckmarkModes{CheckmarkWhileActive,CheckmarkOnDone};
	public CheckmarkModes CheckmarkMode;
	GameObject[] DecorSprites;
	JournalDecorSpriteScr[] DecorScrs;
	public enum DecorSpriteModes{OnFromStart,OnWhenDone};
	public enum TextStates{Inactive,Active,Done};
	public TextStates CurrTextState;
	public enum DecorStates{Inactive,Active};
	public DecorStates CurrDecorState;
	void Awake(){
		if (CheckmarkObjt == null) {
			Transform[] Objts = GetComponentsInChildren<Transform> ();
			if (Objts.Length > 0) {
				for (int a = 0; a < Objts.Length ;a++) {
					// The search includes this object itself. If several objects are named "Item
					// Check", the last one in the search order wins.
					if (Objts [a].name == "Item Check") {
						CheckmarkObjt = Objts [a].gameObject;
					}
				}
			}
		}

		ObjectText = TextObjt.GetComponent<Text> ();
		// DecorScrs and DecorSprites share indices, which the OnEnable loops depend on.
		DecorScrs = SpriteObjtsAnchor.GetComponentsInChildren<JournalDecorSpriteScr> ();
		DecorSprites = new GameObject[DecorScrs.Length];
		for (int a = 0; a < DecorSprites.Length; a++) {
			DecorSprites [a] = DecorScrs [a].gameObject;
		}
			TextObjt.SetActive (false);
		if (CheckmarkObjt != null) {
			CheckmarkObjt.SetActive (false);
		}
		for (int a = 0; a < DecorSprites.Length; a++) {
			DecorSprites [a].SetActive (false);
		}
	}
	void OnEnable(){
		TextObjt.SetActive (false);
		Color ColorA = ObjectText.color;
		ColorA.a = 1;
		if (CheckmarkObjt != null) {
			CheckmarkObjt.SetActive (false);
		}
		for (int a = 0; a < DecorSprites.Length; a++) {
			DecorSprites [a].SetActive (false);
		}


		// The done list is checked first, but Done also needs the start list to hold. A done entry
		// that has not started stays hidden.
		if (PrefListChecker (DonePrefs,DonePrefsCheckMode)) {
			if (PrefListChecker (StartPrefs,StartPrefsCheckMode)) {
				TextObjt.SetActive (true);
				CurrTextState = TextStates.Done;
				// Both modes qualify here, so a Done entry always shows its checkmark if it has
				// one.
				if (CheckmarkMode ==CheckmarkModes.CheckmarkOnDone || CheckmarkMode == CheckmarkModes.CheckmarkWhileActive) {
					if (CheckmarkObjt != null) {
						CheckmarkObjt.SetActive (true);
					}
				}
				for (int a = 0; a < DecorSprites.Length; a++) {
					// Every decor mode qualifies, so a Done entry shows all of its decor sprites.
					if (DecorScrs [a].DecorMode == DecorSpriteModes.OnFromStart || DecorScrs [a].DecorMode == DecorSpriteModes.OnWhenDone) {
						DecorSprites [a].SetActive (true);
						if (CurrDecorState != DecorStates.Active) {
							CurrDecorState = DecorStates.Active;
						}
					}
				}


			} else {
				CurrTextState = TextStates.Inactive;
				CurrDecorState = DecorStates.Inactive;
			}
		} else {
			if (PrefListChecker (StartPrefs,StartPrefsCheckMode)) {
				TextObjt.SetActive (true);
				CurrTextState = TextStates.Active;
				if (CheckmarkMode == CheckmarkModes.CheckmarkWhileActive) {
					if (CheckmarkObjt != null) {
						CheckmarkObjt.SetActive (true);
					}
				}
				for (int a = 0; a < DecorSprites.Length; a++) {
					if (DecorScrs [a].DecorMode == DecorSpriteModes.OnFromStart) {
						DecorSprites [a].SetActive (true);
						if (CurrDecorState != DecorStates.Active) {
							CurrDecorState = DecorStates.Active;
						}
					}
				}
			} else {
				CurrTextState = TextStates.Inactive;
				CurrDecorState = DecorStates.Inactive;
			}
		}
		if (CurrTextState == TextStates.Done) {
			// Needs a PlayerJournalManagerScr on a parent object. Entries that are not Done keep
			// alpha 1.
			ColorA.a = GetComponentInParent<PlayerJournalManagerScr> ().DoneTextAlpha;
		}
		ObjectText.color = ColorA;
	}
	/// <summary>
	/// Lets other code ask whether the entry has started, without going through OnEnable.
	/// </summary>
	public bool PrefCheckerForEnable(){
		return PrefListChecker (StartPrefs, StartPrefsCheckMode);
	}
	/// <summary>
	/// An empty list returns false in every mode. A missing PlayerPrefs key reads as 0, so an
	/// expected value of 0 matches a key that was never saved.
	/// </summary>
	bool PrefListChecker(List<PrefsBuilderScript> Lister,PrefCheckModes Modert){
		bool Reacha = false;
		switch (Modert) {
		case PrefCheckModes.JustOneEnough:
			if (Lister.Count > 0) {
				for (int a = 0; a < Lister.Count; a++) {
					if (PlayerPrefs.GetInt (Lister [a].PrefName) == Lister [a].PrefValue) {
						Reacha = true;
						break;
					}
				}
			}
			break;
		case PrefCheckModes.AllMustBeDiff:
			if (Lister.Count > 0) {
				for (int a = 0; a < Lister.Count; a++) {
					if (PlayerPrefs.GetInt (Lister [a].PrefName) == Lister [a].PrefValue) {
						break;
					}
					// Reaching the last index without a break means no entry matched.
					if (a == Lister.Count - 1) {
						Reacha = true;
					}
				}
			}
			break;
		case	PrefCheckModes.AllMustBeSame:
			if (Lister.Count > 0) {
				for (int a = 0; a < Lister.Count; a++) {
					if (PlayerPrefs.GetInt (Lister [a].PrefName) != Lister [a].PrefValue) {
						break;
					}
					// Example: expected A=1 and B=2 with A saved as 1 and B as 2 gives true. If B
					// is unset, the loop breaks at index 1 and returns false.
					if (a == Lister.Count - 1) {
						Reacha = true;
					}
				}
			}
			break;

		}
		return Reacha;
	}
}
