/*
 * Shows one save-album tape entry as unlocked or locked, based on stored PlayerPrefs integers.
 * Awake caches the text, cassette sprite and decor objects and hides them. Each OnEnable hides
 * them again, then asks PrefListChecker whether ActivePrefs pass under ActivePrefsCheckMode. On a
 * pass it shows the active sprite, the title text at full opacity, the decor and, if NewIconPref's
 * value is not yet stored, the new icon. On a failure it shows the inactive sprite and the mystery
 * text at the parent SaveAlbumManagerSCr's DoneTextAlpha, and the TextStates fields record which
 * branch ran.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SaveAlbumPerTapeManagerScr : MonoBehaviour {

	public List<PrefsBuilderScript> ActivePrefs = new List<PrefsBuilderScript>();
	public PrefCheckModes ActivePrefsCheckMode;	
	public PrefsBuilderScript NewIconPref;		

	private Text ObjectText;					
	public GameObject TextObjt;					

	private Text MisteryObjectText;				
	public GameObject MisteryTextObjt;			

	private tk2dSprite CasetterSpritter;			
	public GameObject CasetteObjt;				
	public string InactiveSpriteName;				
	public string ActiveSpriteName;				

	public GameObject NewIconObjt;		 		

	public GameObject SpriteObjtsAnchor;			
	private GameObject[] DecorSprites;				
	public TextStates CasetteMode;				

	public TextStates CurrTextState;			

	public TextStates CurrDecorState;			

	public enum PrefCheckModes {
		JustOneEnough,
		AllMustBeSame,
		AllMustBeDiff,
	}

	public enum TextStates {
		Inactive,
		Active,
	}
	void Awake () {
		CasetterSpritter = CasetteObjt.GetComponent<tk2dSprite>();

		MisteryObjectText = MisteryTextObjt.GetComponent<Text>();
		ObjectText = TextObjt.GetComponent<Text>();
		TextObjt.SetActive (false);

		// Every tk2dSprite under the anchor becomes a decor object; they start hidden, and
		// OnEnable, which runs after Awake, relies on this array being filled.
		tk2dSprite[] sprits = SpriteObjtsAnchor.GetComponentsInChildren <tk2dSprite>();
		DecorSprites = new GameObject[sprits.Length];

		for (int i = 0; i < DecorSprites.Length; i++) {
			DecorSprites[i] = sprits[i].gameObject;
			DecorSprites[i].SetActive (false);
		}
		SpriteObjtsAnchor.SetActive (false);
	}

	void OnEnable () {
		MisteryTextObjt.SetActive (false);
		TextObjt.SetActive (false);

		for (int i = 0; i < DecorSprites.Length; i++) {
			DecorSprites[i].SetActive(false);
		}

		if (PrefListChecker(ActivePrefs, ActivePrefsCheckMode) == false) {

			CasetterSpritter.SetSprite(InactiveSpriteName);
			// Locked entries are drawn translucent with the parent album's DoneTextAlpha, looked
			// up again on each enable.
			CasetterSpritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, GetComponentInParent<SaveAlbumManagerSCr>().DoneTextAlpha);

			MisteryTextObjt.SetActive(true);
			MisteryObjectText.color = new Color(Color.black.r, Color.black.g, Color.black.b, GetComponentInParent<SaveAlbumManagerSCr>().DoneTextAlpha);
			
			NewIconObjt.SetActive(false);

			CasetteMode = TextStates.Inactive;
			CurrTextState = TextStates.Inactive;
			CurrDecorState = TextStates.Inactive;
		} 
		else {

			CasetterSpritter.SetSprite(ActiveSpriteName);
			CasetterSpritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1f);

			TextObjt.SetActive(true);
			ObjectText.color = new Color(Color.black.r, Color.black.g, Color.black.b, 1f);

			SpriteObjtsAnchor.SetActive(true);
			for (int i = 0; i < DecorSprites.Length; i++) {
				DecorSprites[i].SetActive(true);
			}

			// PlayerPrefs.GetInt returns 0 for a missing key, so the icon stays hidden once the
			// pref holds its value, or at once if that value is 0.
			if (PlayerPrefs.GetInt( NewIconPref.PrefName ) == NewIconPref.PrefValue) {
				NewIconObjt.SetActive(false);
			}
			else {
				NewIconObjt.SetActive(true);
			}

			CasetteMode = TextStates.Active;
			CurrTextState = TextStates.Active;
			CurrDecorState = TextStates.Active;
		}
	}

	public bool PrefCheckerForEnable () {
		return PrefListChecker(ActivePrefs, ActivePrefsCheckMode);
	}

	/// <summary>
	/// Returns false for an empty list in every mode; JustOneEnough passes if any entry matches,
	/// AllMustBeDiff only if none match, AllMustBeSame only if all match.
	/// </summary>
	private bool PrefListChecker (List<PrefsBuilderScript> Lister, PrefCheckModes Modert) {
		bool Check = false;

		switch (Modert) {

		case PrefCheckModes.JustOneEnough:
		if (Lister.Count > 0) {
			for (int i = 0; i < Lister.Count; i++) {
				if (PlayerPrefs.GetInt ( Lister[i].PrefName ) == Lister[i].PrefValue) {
					Check = true;
					break;
				}
			}
		}
		break;

		case PrefCheckModes.AllMustBeDiff:
		if (Lister.Count > 0) {
			for (int i = 0; i < Lister.Count; i++) {
				if (PlayerPrefs.GetInt( Lister[i].PrefName ) == Lister[i].PrefValue) {
					break;
				}
				else if (i == Lister.Count - 1) {
					Check = true;
				}
			}
		}
		break;
			
		case PrefCheckModes.AllMustBeSame:
		if (Lister.Count > 0) {
			for (int i = 0; i < Lister.Count; i++) {
				if (PlayerPrefs.GetInt(Lister[i].PrefName) != Lister[i].PrefValue) {
					break;
				}
				else if (i == Lister.Count - 1) {
					Check = true;
				}
			}
		}
		break;

		}

		return Check;
	}
}
