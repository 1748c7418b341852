/*
 * Keeps a weak spot attached to an enemy. Each frame it follows the enemy at Offset, mirrored by
 * the player's side, and it turns its collider on only in the combat states where the spot may be
 * struck. It hides itself once the enemy is destroyed, inactive, dead or in conversation, and
 * MakeElDuroFallM forwards to the enemy's ElDuroMakeFallM.
 */
using UnityEngine;

public class ElDuroEyeBallScr : MonoBehaviour {
    [SerializeField] EnemyHealthPointsScript EnemScr;
    GameObject Enemt;

    public Vector3 Offset;

	void Start () {
        Enemt = EnemScr.gameObject;
        // Unparented so it keeps its own world position instead of inheriting the enemy's
        // transform.
        transform.parent = null;
    }

    public void MakeElDuroFallM() {
        EnemScr.ElDuroMakeFallM();
    }

	void Update () {
	    if(Enemt != null) {
            if (!Enemt.GetComponent<DeadEnemyScript>().enabled && !Enemt.GetComponent<NpcConversationScript>().enabled) {
	            if (Enemt.activeInHierarchy) {
	                if (EnemScr.InCombat) {
	                    // With Offset.x at 1.5, the spot sits 1.5 to the right of the enemy when
	                    // PlayerLeft is set and 1.5 to the left otherwise.
	                    transform.position = Enemt.transform.position + new Vector3(Offset.x * (EnemScr.PlayerLeft ? 1 : -1), Offset.y, Offset.z);

	                    // The collider is on during Prepping only while AttackingAll is set, is
	                    // always on in AuxStateN1, and is off in every other state.
	                    if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping) {
	                        if (EnemScr.AttackingAll && !GetComponent<Collider>().enabled) {
	                            GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
	                        }
	                    } else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.AuxStateN1) {
	                       if (!GetComponent<Collider>().enabled) {
	                            GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
	                        }
	                    } else {
	                        if (GetComponent<Collider>().enabled) {
	                            GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
	                        }
	                    }
	                }
	            } else {
	                gameObject.SetActive(false);
	            }
	        } else {
                gameObject.SetActive(false);
            }
	                	     
	    } else {
            gameObject.SetActive(false);
        }
	}
}
