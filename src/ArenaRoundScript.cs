/*
 * Controls one arena round's enemy group, which ArenaFirstScript activates and carries on its
 * platform. Start disables the child enemies' health scripts and colliders and hides the extra
 * foes. Once the arena sets AtPos, it turns them back on, sets the arena's Passer flag and
 * switches to Fighting. Each frame while fighting it checks which enemies are left: each destroyed
 * enemy triggers one cheer sound. When none are alive, it moves the arena to the next round and
 * deactivates itself.
 */
using UnityEngine;

public class ArenaRoundScript : MonoBehaviour
{
    public bool AtPos;
    public bool ExtraEnems;
    public GameObject[] ExtraFoes;
    EnemyHealthPointsScript[] Enemies;
    public ArenaFirstScript ArenaScr;
    bool[] SoundedYays;


    public enum States
    {
        Starting,
        Fighting
    }
    public States CurrState;
    void Start ()
    {
        // Start runs when the group is first activated, so this clears the previous round's Passer
        // before this round's platform arrives.
        ArenaScr.Passer = false;
        AtPos = false;
        Enemies = GetComponentsInChildren<EnemyHealthPointsScript>();
        Colliders = GetComponentsInChildren<Collider>();

        foreach (GameObject G in ExtraFoes)
        {
            G.SetActive(false);
        }
        // Holds one flag per enemy, indexed like Enemies, so each destroyed enemy plays the cheer
        // only once.
        SoundedYays = new bool[Enemies.Length];
        for (int u = 0; u < SoundedYays.Length; ++u)
        {
            SoundedYays[u] = false;
        }
        MakeHealths(false);
        MakeCollersM(false, false);
    }

    Collider[] Colliders;
    bool Found;
    void Update ()
    {

        switch (CurrState)
        {
            case States.Starting:
                {
                    if (AtPos)
                    {
                        MakeHealths(true);
                        // Colliders become solid (not triggers) and enabled only once the group is
                        // in position.
                        MakeCollersM(false, true);
                        ArenaScr.Passer = true;
                        CurrState = States.Fighting;
                    }

                break;
                }

            case States.Fighting:
                {
                    PassAfterKills();
                    break;
                }
        }
    }

    void PassAfterKills()
    {
        Found = false;

        for (int b = 0; b < Enemies.Length; ++b)
        {
            if (Enemies[b] != null)
            {
                // An enemy whose DeadEnemyScript is still disabled counts as alive. Once it is
                // enabled, the enemy is unparented, so deactivating this group no longer
                // deactivates it.
                if (Enemies[b].GetComponent<DeadEnemyScript>().enabled == false)
                {
                    Found = true;
                }
                else
                {
                    Enemies[b].transform.parent = null;
                }
            }

            else
            {
                if (SoundedYays[b] == false)
                {
                    ArenaScr.SoundYayM();
                    SoundedYays[b] = true;
                }
            }
        }

        // This also happens straight away if Enemies is empty.
        if (!Found)
        {
            ArenaScr.RoundCounter++;
            ArenaScr.MakeTimeHold();
            ArenaScr.CurrState = ArenaFirstScript.ArenaStates.AfterFight;
            gameObject.SetActive(false);
        }
    }

    void MakeHealths(bool Activer)
    {
        foreach (EnemyHealthPointsScript EnemHeallers in Enemies)
        {
            EnemHeallers.enabled = Activer;
        }
    }

    void MakeCollersM(bool Triggert, bool Activer)
    {
        foreach (Collider Collers in Colliders)
        {
            Collers.isTrigger = Triggert;
            Collers.enabled = Activer;
        }
    }

}
