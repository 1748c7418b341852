/*
 * Makes a group of spider enemies fight as one, and ends the group fight when every spider is dead
 * or the player moves away. Start collects the health scripts of the ItzySpider enemies and one
 * shared no-respawn pref key. Update then runs a small state machine. Idle waits until any spider
 * enters combat and pulls the rest in. InCombat, every frame, retargets the player's touched
 * enemy, drops dead spiders, restarts spiders that left combat and checks for the end. The end
 * writes 0 under the pref key, clears Retained on the player's experience tracker and deactivates
 * this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiItzyManagerScr : MonoBehaviour
{
    public enum Staters
    {
        Idle,
        InCombat,
        Done
    }

    /// <summary>
    /// Set in Start from the first spider that has EnemyNoRespawn; CombatEnderM writes 0 under this
    /// key when the group fight ends.
    /// </summary>
    public string EnemiesPref;

    public GameObject[] Spiders;

    /// <summary>
    /// Holds only spiders whose TypeOfEnemy is ItzySpider; dead ones are removed during combat, and
    /// an empty list counts as a win.
    /// </summary>
    private List<EnemyHealthPointsScript> ItzyScrs = new List<EnemyHealthPointsScript>();

    private GameObject PlayerS;

    private Explore_Movement Explorer;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;

    private bool Settert;

    private int Indexer;

    private void Start()
    {
        // Reset so the key comes from the first no-respawn spider in array order; the keys of
        // later spiders are not read.
        EnemiesPref = "";
        for (int i = 0; i < Spiders.Length; i++)
        {
            if (Spiders[i] != null)
            {
                EnemyHealthPointsScript SpiderScr = Spiders[i].GetComponent<EnemyHealthPointsScript>();
                if (SpiderScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                {
                    ItzyScrs.Add(SpiderScr);
                }
                if (Spiders[i].GetComponent<EnemyNoRespawn>())
                {
                    if (EnemiesPref == "")
                    {
                        EnemiesPref = Spiders[i].GetComponent<EnemyNoRespawn>().EnemySpawnPref;
                    }
                    // Each no-respawn spider is set to JustDeactivates, and this manager writes
                    // the shared pref itself when the fight ends.
                    Spiders[i].GetComponent<EnemyNoRespawn>().Modesting = EnemyNoRespawn.Modest.JustDeactivates;
                }
            }
        }
        CurrState = Staters.Idle;
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;
            case Staters.InCombat:
                InCombatM();
                break;
            case Staters.Done:
                break;
        }
    }

    private void InCombatM()
    {
        // The player is looked up lazily; while Explorer is null, the rest of the combat step is
        // skipped for that frame.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // Order matters: the target moves off a dead spider before dead spiders are removed,
            // and survivors rejoin combat before the end check counts them.
            ExplorerTouchedEnemySwitcherM();
            ItzyScrsReducerM();
            CheckForNonCombatItziesM();
            CombatEnderM();
        }
    }

    private void CheckForNonCombatItziesM()
    {
        for (int i = 0; i < ItzyScrs.Count; i++)
        {
            // A spider that has dropped out of combat is restarted with AttackingAll cleared, and
            // the player's Retained flag is set again.
            if (!ItzyScrs[i].InCombat && !ItzyScrs[i].InCombat)
            {
                ItzyScrs[i].AttackingAll = false;
                ItzyScrs[i].GeneralCombatStarter();
                PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
            }
        }
    }

    private void CombatEnderM()
    {
        // An empty list means every spider was defeated.
        if (ItzyScrs.Count <= 0)
        {
            PlayerPrefs.SetInt(EnemiesPref, 0);
            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = false;
            gameObject.SetActive(false);
        }
        else
        {
            // Distance is checked only while Over_State holds the enum's default value; in any
            // other player state the fight goes on.
            if (Explorer.Over_State != default(Explore_Movement.Player_States))
            {
                return;
            }
            bool AllFar = true;
            for (int i = 0; i < ItzyScrs.Count; i++)
            {
                // 4 units is the leave radius: with spiders 3.5 and 9 units away, the first keeps
                // the fight going; with all spiders beyond 4, the group is shut down.
                if (ItzyScrs[i].gameObject != null && Vector3.Distance(ItzyScrs[i].transform.position, PlayerS.transform.position) < 4f)
                {
                    AllFar = false;
                    break;
                }
            }
            if (AllFar)
            {
                for (int j = 0; j < ItzyScrs.Count; j++)
                {
                    if (ItzyScrs[j].gameObject != null)
                    {
                        // Every remaining spider is passed to ObjectCheckDisabler before the same
                        // pref write and deactivation used for a win.
                        Trackingtong.ObjectCheckDisabler(ItzyScrs[j].gameObject);
                    }
                }
                PlayerPrefs.SetInt(EnemiesPref, 0);
                PlayerS.GetComponent<PlayerExperienceTracker>().Retained = false;
                gameObject.SetActive(false);
            }
        }
    }

    private void ItzyScrsReducerM()
    {
        for (int i = ItzyScrs.Count - 1; i >= 0; i--)
        {
            if (ItzyScrs[i].HP <= 0)
            {
                ItzyScrs.RemoveAt(i);
            }
        }
    }

    private void ExplorerTouchedEnemySwitcherM()
    {
        if (Explorer.TouchedEnemy != null)
        {
            // A target is replaced only when it is dead; a living touched enemy is kept.
            if (!(Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().HP <= 0))
            {
                return;
            }
            // The loop never breaks, so the last living spider wins: with A dead and B and C
            // alive, C becomes the target.
            for (int i = 0; i < ItzyScrs.Count; i++)
            {
                if (ItzyScrs[i] != null && ItzyScrs[i].HP > 0)
                {
                    Explorer.TouchedEnemy = ItzyScrs[i].gameObject;
                }
            }
        }
        else
        {
            bool FreeToTarget = false;
            // With no touched enemy, a living spider is assigned only when the player is neither
            // Interacting nor Fighting.
            if (Explorer.Over_State != Explore_Movement.Player_States.Interacting && Explorer.Over_State != Explore_Movement.Player_States.Fighting)
            {
                FreeToTarget = true;
            }
            if (!FreeToTarget)
            {
                return;
            }
            for (int j = 0; j < ItzyScrs.Count; j++)
            {
                if (ItzyScrs[j] != null && ItzyScrs[j].HP > 0)
                {
                    Explorer.TouchedEnemy = ItzyScrs[j].gameObject;
                }
            }
        }
    }

    private void IdleM()
    {
        // Recomputed each idle frame from whether any spider is currently in combat.
        Settert = false;
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        for (int i = 0; i < ItzyScrs.Count; i++)
        {
            if (ItzyScrs[i].InCombat)
            {
                Settert = true;
                Indexer = i;
                break;
            }
        }
        if (Settert)
        {
            // Once one spider fights, every idle spider starts combat with AttackingAll false, so
            // the whole group joins at once.
            for (int j = 0; j < ItzyScrs.Count; j++)
            {
                if (!ItzyScrs[j].InCombat)
                {
                    ItzyScrs[j].AttackingAll = false;
                    ItzyScrs[j].GeneralCombatStarter();
                }
            }
            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
            CurrState = Staters.InCombat;
        }
    }
}
