/*
 * Chooses which dialogue the companion's DialogScript plays. Update watches the player's state. On
 * entering Fighting it may consume the touched enemy's first-encounter pref. On leaving Fighting
 * it deactivates the reminder once if that happened. It also stops horizontal motion when a
 * non-auto dialogue runs outside combat. MakeElizabethTalkM is the entry point: in combat it picks
 * an enemy or boss dialogue set, otherwise a set chosen by DialogPref, then enables DialogScript.
 */
using System.Collections.Generic;
using UnityEngine;


#pragma warning disable IDE0007

public class PlayerDialogHolder : MonoBehaviour {
	/// <summary>
	/// Pref names parallel to Dialogs: the last one whose pref equals 1 picks the same index in
	/// Dialogs.
	/// </summary>
	public List<StringsBuilder> DialogPref = new();
	public DialogScript.DialogProgressTypes Progesser;
	public List<DialogPrefChooserScript> Dialogs = new();
	public List<EnemCombatDialogBuilder> EnemDialogs = new();
	public List<BossCombatDialogBuilder> BossDialogs = new();
	
	/// <summary>
	/// Shared index into EnemDialogs, BossDialogs or Dialogs, written by whichever chooser ran
	/// last.
	/// </summary>
	private int Counter;
	
	private Explore_Movement Explorer;
	/// <summary>
	/// Last seen state, stored only as Fighting or Exploring, used to catch the frames when combat
	/// starts and ends.
	/// </summary>
	private Explore_Movement.Player_States PreOverState;
	
	private DialogScript Dialogger;
	private tk2dSpriteAnimator Amminator;
	
	private PlayerTrackingFunctions Trackingtong = new();
	
	/// <summary>
	/// Set when a first-encounter pref was consumed at combat start, so the reminder is deactivated
	/// when that combat ends.
	/// </summary>
	private bool ConbatedFirst;

	private void Awake() {
		ConbatedFirst = false;
		Explorer = GetComponent<Explore_Movement>();
		Dialogger = GetComponent<DialogScript>();
		Amminator = GetComponent<tk2dSpriteAnimator>();
	}

	private void Update() {
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
			// Runs once per combat, because PreOverState becomes Fighting only here and later
			// frames of the same fight skip it.
			if (PreOverState != Explore_Movement.Player_States.Fighting) {
				CheckFirstCombatM();
				PreOverState = Explore_Movement.Player_States.Fighting;
			}
		} else if (PreOverState == Explore_Movement.Player_States.Fighting) {
			if (ConbatedFirst) {
				Trackingtong.DeactivateLizaReminder();
				ConbatedFirst = false;
			}
			PreOverState = Explore_Movement.Player_States.Exploring;
		}
		
		// Applies to player-driven dialogue outside combat. Horizontal velocity is zeroed while
		// vertical velocity is kept, and the state becomes Interacting. Once Interacting, this
		// branch no longer fires.
		if (Dialogger.enabled &&
		    Progesser != DialogScript.DialogProgressTypes.AutoDialog &&
		    Explorer.Over_State != Explore_Movement.Player_States.Interacting &&
		    Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, 0.0f);
			Explorer.MovementVector = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, 0.0f);
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	
	/// <summary>
	/// The first EnemDialogs entry whose type matches the touched enemy decides. For six types a
	/// name test replaces the loop index with a fixed slot. For example, a Mothys whose name
	/// contains "Boss" uses index 18 even if its type matched at index 3, so the list must reach
	/// those slots.
	/// </summary>
	private void CheckFirstCombatM() {
		var Enemyer = false;
		if (EnemDialogs.Count > 0 &&
		    Explorer.TouchedEnemy != null &&
		    Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
			for (var a = 0; a < EnemDialogs.Count; a++) {
				if (EnemDialogs[a].EnemType == Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy) {
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Aminowanas) {
						if (Explorer.TouchedEnemy.name.Contains("Neo")) {
							Counter = 17;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Mothys) {
						if (Explorer.TouchedEnemy.name.Contains("Boss")) {
							Counter = 18;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.AntRovers) {
						if (Explorer.TouchedEnemy.name.Contains("Boss")) {
							Counter = 19;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.PvtSalty) {
						if (Explorer.TouchedEnemy.name.Contains("Boss")) {
							Counter = 20;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
						if (Explorer.TouchedEnemy.name.Contains("Fire")) {
							Counter = 21;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Battys) {
						if (Explorer.TouchedEnemy.name.Contains("Fire")) {
							Counter = 22;
						} else {
							Counter = a;
						}
						Enemyer = true;
						break;
					}
					Counter = a;
					Enemyer = true;
					break;
				}
			}
		}
		// The pref is consumed only when it equals 1. Aminowanas also needs CanBribeUse and Mothys
		// needs CanSlingUse. Otherwise the pref stays 1 and is tested again at the next combat.
		if (Enemyer &&
		    PlayerPrefs.GetInt(EnemDialogs[Counter].FirstTimePref.PrefName) == 1) {
			var Holder = true;
			switch (EnemDialogs[Counter].EnemType) {
				case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas when !Explorer.CanBribeUse:
					Holder = false;
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.Mothys when !Explorer.CanSlingUse:
					Holder = false;
					break;
			}
			if (Holder) {
				ConbatedFirst = true;
				PlayerPrefs.SetInt(EnemDialogs[Counter].FirstTimePref.PrefName, 0);
			}
		}
	}

	/// <summary>
	/// The reminder is deactivated first, whichever branch follows.
	/// </summary>
	public void MakeElizabethTalkM() {
		Trackingtong.DeactivateLizaReminder();
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
			CombatMakeTalkerM();
		} else {
			NonCombatMakeTalkerM();
		}
	}

	/// <summary>
	/// Combat dialogue always plays automatically. Counter resets to 0 and ordinary enemies are
	/// matched as in CheckFirstCombatM. A touched object without EnemyHealthPointsScript falls
	/// through to the boss lookup.
	/// </summary>
	private void CombatMakeTalkerM() {
		var Enemyer = false;
		Counter = 0;
		
		Dialogger.ProgressType = DialogScript.DialogProgressTypes.AutoDialog;
		if (EnemDialogs.Count > 0 && Explorer.TouchedEnemy != null) {
			if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				for (var a = 0; a < EnemDialogs.Count; a++) {
					if (EnemDialogs[a].EnemType == Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy) {
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Aminowanas) {
							if (Explorer.TouchedEnemy.name.Contains("Neo")) {
								Counter = 17;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Mothys) {
							if (Explorer.TouchedEnemy.name.Contains("Boss")) {
								Counter = 18;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.AntRovers) {
							if (Explorer.TouchedEnemy.name.Contains("Boss")) {
								Counter = 19;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.PvtSalty) {
							if (Explorer.TouchedEnemy.name.Contains("Boss")) {
								Counter = 20;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
							if (Explorer.TouchedEnemy.name.Contains("Fire")) {
								Counter = 21;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						if (EnemDialogs[a].EnemType == EnemyHealthPointsScript.TypesOfEnemies.Battys) {
							if (Explorer.TouchedEnemy.name.Contains("Fire")) {
								Counter = 22;
							} else {
								Counter = a;
							}
							Enemyer = true;
							break;
						}
						Counter = a;
						Enemyer = true;
						break;
					}
				}
			} else if (Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>() && 
			           BossDialogs.Count > 0) {
				// Unlike the enemy loop, this one does not break, so the last matching entry wins.
				// For TheBoss the index is 0 in the Awakening phase and 1 otherwise, whatever b
				// is, and the touched object must carry MrStitchesSackFigthScr.
				for (var b = 0; b < BossDialogs.Count; b++) {
					if (BossDialogs[b].BossType == Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss) {
						if (Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == 
						    BossHealthPointsScript.TypesOfBosses.TheBoss) {
							if (Explorer.TouchedEnemy.GetComponent<MrStitchesSackFigthScr>().Phase == 
							    MrStitchesSackFigthScr.Phases.FirstPhase) {
								Counter = 0;
							} else {
								Counter = 1;
							}
							Enemyer = true;
						} else {
							Counter = b;
							Enemyer = true;
						}
					}
				}
			}
		}
		// With no match, nothing is assigned and no dialogue starts.
		if (Enemyer) {
			if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				// Here the first-encounter pref is cleared whenever it is 1, without the item
				// checks of CheckFirstCombatM.
				if (PlayerPrefs.GetInt(EnemDialogs[Counter].FirstTimePref.PrefName) == 1) {
					PlayerPrefs.SetInt(EnemDialogs[Counter].FirstTimePref.PrefName, 0);
				}
				Dialogger.Dialogs = EnemDialogs[Counter].Dialogs;
				if (EnemDialogs[Counter].SetsPref) {
					PlayerPrefs.SetInt(EnemDialogs[Counter].PrefToSet, EnemDialogs[Counter].PrefValue);
				}
			} else if (Explorer.TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				Dialogger.Dialogs = BossDialogs[Counter].Dialogs;
				if (BossDialogs[Counter].SetsPref) {
					PlayerPrefs.SetInt(BossDialogs[Counter].PrefToSet, BossDialogs[Counter].PrefValue);
				}
			}
			Dialogger.CombatDialog = true;
			Dialogger.enabled = true;
		}
	}
	
	/// <summary>
	/// Does nothing when DialogScript holds no dialogs. Otherwise index 0 is the default, and each
	/// DialogPref whose pref is 1 overrides it, with the last such winning. For example, prefs A=1,
	/// B=0, C=1 give index 2.
	/// </summary>
	private void NonCombatMakeTalkerM() {
		var Berlen = true;
		if (Dialogger.Dialogs.Count <= 0) {
			Berlen = false;
		}
		if (Berlen) {
			Counter = 0;
			
			// Auto dialogue leaves the player free to move. Any other progress type stops
			// horizontal motion and sets the state to Other.
			if (Progesser != DialogScript.DialogProgressTypes.AutoDialog) {
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				GetComponent<Rigidbody>().velocity = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, 0.0f);
				Explorer.MovementVector = new Vector3(0.0f, GetComponent<Rigidbody>().velocity.y, 0.0f);
			}
			
			Dialogger.ProgressType = Progesser;
			for (var a = 0; a < DialogPref.Count; a++) {
				if (PlayerPrefs.GetInt(DialogPref[a].Text) == 1) {
					Counter = a;
				}
			}
			Dialogger.Dialogs = Dialogs[Counter].Dialogs;
			if (Dialogs[Counter].SetsPref) {
				PlayerPrefs.SetInt(Dialogs[Counter].PrefToSet, Dialogs[Counter].PrefValue);
			}
			Dialogger.CombatDialog = false;
			Dialogger.enabled = true;
		}
	}
}
