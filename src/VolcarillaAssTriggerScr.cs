/*
 * A weak-spot hitbox that tracks the boss in world space. Start detaches it from its parent. Each
 * frame it places itself at the boss plus an offset, mirrored by the player's side, and enables
 * its collider only while the boss is in an opening state. It turns itself off when the boss is
 * destroyed, inactive, dead or in conversation.
 */
using UnityEngine;

public class VolcarillaAssTriggerScr : MonoBehaviour
{
    [SerializeField]
    private EnemyHealthPointsScript EnemScr;

    private GameObject Enemt;

    public Vector3 Offset;

    void Start()
    {
        Enemt = EnemScr.gameObject;
        // With no parent, localPosition is the world position, which Update relies on when it
        // writes world coordinates into it.
        transform.parent = null;
    }
    /// <summary>
    /// Forwards a hit on this spot to the boss's health script.
    /// </summary>
    public void MakeVolcarillaTurnM()
    {
        EnemScr.MakeVolcarillaAssHurtM();
    }

    // Update is called once per frame
    void Update()
    {
        if (Enemt == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // An enabled death script or conversation script takes the hitbox out of play. Both
            // components are read without a null check, so the boss needs both.
            if (!Enemt.GetComponent<DeadEnemyScript>().enabled && !Enemt.GetComponent<NpcConversationScript>().enabled)
            {
                if (Enemt.activeInHierarchy)
                {
                    if (EnemScr.InCombat)
                    {
                        // When PlayerLeft is true the authored offset is used as is. Otherwise x
                        // is mirrored, so an offset of (2,1,0) becomes (-2,1,0).
                        if (EnemScr.PlayerLeft)
                        {
                            transform.localPosition = Enemt.transform.position + Offset;
                        }
                        else
                        {
                            transform.localPosition = Enemt.transform.position + new Vector3(-Offset.x, Offset.y, Offset.z); ;
                        }
                        // The collider is on in Prepping, Hinting or Tired and off in every other
                        // combat state. Outside combat, position and collider stay as they were
                        // last set.
                        if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping
                        || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting
                        || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired
                        || (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting && EnemScr.AttackNumber <= 1))
                        {
                            if (!GetComponent<Collider>().enabled)
                            {
                                GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
                            }
                        }
                        else
                        {
                            if (GetComponent<Collider>().enabled)
                            {
                                GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
                            }
                        }
                    }
                    
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
