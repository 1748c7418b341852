/*
 * Spawns a hat for each active party ghost after a start delay, then watches those hats. When a
 * hat is found Grounded, it waits a random delay and sends the pick-up ghost to bring it back. The
 * states run AwaitingStart, AllOk, AwaitingRequest, SentGhost, DroppedIt and back to AllOk.
 * SafeGuardM returns to AllOk early if the ghost being served is gone or its health script is
 * disabled. Values is read by index and needs at least six entries: 0 is the request time, 1 the
 * time a grounded hat was found, 2 and 3 the delay range, 4 the start delay and 5 the boot time.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyGhostHatsManagerScr : MonoBehaviour
{
    public GameObject PickUpGhost;
    PickUpGhostScr PickUpGhostScr;
    public Component PartyHatFab;//Should be Prefab
    public GameObject[] PartyGhosts;
    PartyGhostHatScr[] HatsScrs;
    /// <summary>
    /// Index of the ghost whose hat is being handled. SafeGuardM and AwaitingBackUpM read it.
    /// </summary>
    int Indexer;


    public enum Staters
    {
        AllOk,
        AwaitingRequest,
        SentGhost,
        DroppedIt,
        AwaitingStart
    }

    public Staters CurrState;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void Start()
    {
        // Boot time is the start time plus the delay in Values[4]. For example, a start at 0 with
        // a delay of 2 boots after 2 seconds.
        Values[5].ParamValue = Time.time + Values[4].ParamValue;
        CurrState = Staters.AwaitingStart;
    }

    /// <summary>
    /// Returns the hat tagged "Counting 1" closest to the position, within 1000 units; if none is
    /// found null is returned.
    /// </summary>
    PartyGhostHatScr GetClosestHatScr(Vector3 Pooser)
    {
        GameObject[] Spuns = GameObject.FindGameObjectsWithTag("Counting 1");
        PartyGhostHatScr ScrReady = null;
        float Distanger = 1000;
        for (int I = 0; I < Spuns.Length; I++)
        {
            // The comparison is strict, so a later object at exactly the current best distance
            // does not replace the first one found. An object with the tag but without the script
            // yields null.
            if (Vector3.Distance(Spuns[I].transform.position, Pooser) < Distanger)
            {
                ScrReady = Spuns[I].GetComponent<PartyGhostHatScr>();
                Distanger = Vector3.Distance(Spuns[I].transform.position, Pooser);
            }
        }
        return ScrReady;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.AwaitingStart:
                if (Time.time > Values[5].ParamValue)
                    BootingM();
                break;
            case Staters.AllOk:
                AllOkM();
                break;
            case Staters.AwaitingRequest:
                AwaitingBackUpM();
                // SafeGuardM runs after the state step, so its reset to AllOk wins over any change
                // made this frame.
                SafeGuardM();
                break;
            case Staters.SentGhost:
                SentGhostM();
                SafeGuardM();
                break;
            case Staters.DroppedIt:
                DropppedHatM();
                SafeGuardM();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For each non-null active ghost, a hat is spawned at the ghost's position. The hat's script
    /// is then found as the tagged hat nearest to that position. PickUpGhostScr is cached before
    /// AllOk so that later states can use it.
    /// </summary>
    void BootingM()
    {
        if(PartyGhosts.Length != 0)
        {
            HatsScrs = new PartyGhostHatScr[PartyGhosts.Length];
            for (int I = 0; I < PartyGhosts.Length; I++)
            {
                if (PartyGhosts[I] != null && PartyGhosts[I].activeInHierarchy)
                {
                    // The prefab's PartyGhost is set to this ghost right before spawning at its
                    // position.
                    PartyHatFab.GetComponent<PartyGhostHatScr>().PartyGhost = PartyGhosts[I];
                    ObjectPool.CreatePool<Component>(PartyHatFab);
                    ObjectPool.Spawn<Component>(PartyHatFab, PartyGhosts[I].transform.position);
                    HatsScrs[I] = GetClosestHatScr(PartyGhosts[I].transform.position);
                }
            }
        }
        PickUpGhostScr = PickUpGhost.GetComponent<PickUpGhostScr>();
        CurrState = Staters.AllOk;
    }

    /// <summary>
    /// Aborts the current request, makes the pick-up ghost leave and goes back to AllOk if the
    /// ghost at Indexer has been destroyed or its health script is disabled.
    /// </summary>
    void SafeGuardM()
    {
        if (PartyGhosts[Indexer] != null)
        {
            if (!PartyGhosts[Indexer].GetComponent<EnemyHealthPointsScript>().enabled)
            {
                PickUpGhostScr.MakeLeave2M();
                CurrState = Staters.AllOk;
            }
        }
        else
        {
            PickUpGhostScr.MakeLeave2M();
            CurrState = Staters.AllOk;
        }
    }

    void DropppedHatM()
    {
        if (PickUpGhostScr.CurrState == PickUpGhostScr.Staters.FarIdle)
            CurrState = Staters.AllOk;
    }

    void SentGhostM()
    {
        if (PickUpGhostScr.CurrState == PickUpGhostScr.Staters.Leaving)
            CurrState = Staters.DroppedIt;
    }

    void AwaitingBackUpM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // Hands the pick-up ghost both the hat's ghost and the hat itself.
            PickUpGhostScr.ActivatePickUpM(HatsScrs[Indexer].PartyGhost, HatsScrs[Indexer]);
            CurrState = Staters.SentGhost;
        }
    }

    /// <summary>
    /// Finds the first hat in Grounded and schedules a request at the current time plus a random
    /// delay between Values[2] and Values[3]. For example, at time 10 with a range of 1–3, the
    /// pick-up is sent between 11 and 13.
    /// </summary>
    void AllOkM()
    {
        bool Result = false;
        if(HatsScrs != null && HatsScrs.Length != 0)
        {
            for (int I = 0; I < HatsScrs.Length; I++)
            {
                if (HatsScrs[I] != null && HatsScrs[I].CurrState == PartyGhostHatScr.Staters.Grounded)
                {
                    if (PartyGhosts[I] != null)
                    {
                        Indexer = I;
                        Result = true;
                    }
                    // The scan stops at the first grounded hat, even when that hat's ghost is null
                    // and nothing is scheduled. Later grounded hats wait for another pass.
                    break;
                }
            }
        }
        if (Result)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            CurrState = Staters.AwaitingRequest;
        }
    }
}
