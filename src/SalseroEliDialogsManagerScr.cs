/*
 * Switches between three dialog objects around the fight. If the saved pref already equals
 * FightPref's value, the post-fight set shows at once and the script stops; otherwise the
 * pre-fight set shows until the manager has left its non-combat phase. After that, BackActive
 * switches to the during-fight set, and FinalTalkingM switches to the post-fight set and disables
 * the script.
 */
using UnityEngine;

public class SalseroEliDialogsManagerScr : MonoBehaviour {

    public PrefsBuilderScript FightPref;
    public SalserissimoManagerScr ManagerScr;
    public GameObject PreFight;
    public GameObject DuringFight;
    public GameObject PostFight;
	void Start () {
		if(PlayerPrefs.GetInt(FightPref.PrefName) == FightPref.PrefValue){
		PreFight.SetActive(false);
        DuringFight.SetActive(false);
        PostFight.SetActive(true);
        enabled = false;
		} else{
		PreFight.SetActive(true);
        DuringFight.SetActive(false);
        PostFight.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ManagerScr.CurrNonCombatState == SalserissimoManagerScr.NonCombatStates.Done) {
            // Any other combat state leaves whichever set is active unchanged.
            switch (ManagerScr.OverCombatState) {
                case SalserissimoManagerScr.OverCombatStates.BackActive:
                    PreFight.SetActive(false);
                    DuringFight.SetActive(true);
                    PostFight.SetActive(false);
                break;
                case SalserissimoManagerScr.OverCombatStates.FinalTalkingM:
                PreFight.SetActive(false);
                DuringFight.SetActive(false);
                PostFight.SetActive(true);
                enabled = false;
                break;

            }
		}
	
	}
}
