/*
 * While the player stays in this trigger, this copies the zone's dialogue lists and progress type
 * onto the player's PlayerDialogHolder, so later non-combat talk uses them. The lists are shared
 * by reference, and the != tests compare references.
 */
using System.Collections.Generic;
using UnityEngine;


#pragma warning disable IDE0007

public class PlayerDialogSwitcher : MonoBehaviour {
	public List<StringsBuilder> DialoggersPref = new();
	public DialogScript.DialogProgressTypes Progresst;
	public List<DialogPrefChooserScript> Dialoggers = new();

	private void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			if (Detektor.gameObject.GetComponent<PlayerDialogHolder>()) {
				var Holder = Detektor.gameObject.GetComponent<PlayerDialogHolder>();
				if (Holder.Dialogs != Dialoggers) {
					Holder.Dialogs = Dialoggers;
				}
				if (Holder.DialogPref != DialoggersPref) {
					Holder.DialogPref = DialoggersPref;
				}
				if (Holder.Progesser != Progresst) {
					Holder.Progesser = Progresst;
				}
			}
		}
	}
}
