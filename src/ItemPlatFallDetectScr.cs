/*
 * Stops a falling item on the nearest floor or platform below it. On enable, BooterM gathers every
 * active object tagged Floor, Platform, BackPlane or BackPlatform and keeps only the surfaces
 * whose collider spans the item's whole horizontal extent. From those it picks the one whose top
 * lies closest below the item's bottom as TargetObjt, and sets the state to Falling, or to Stopped
 * if none qualifies. The fall itself comes from the item's Rigidbody, because this script never
 * moves the item. Each frame while Falling, FallCheckM reruns the search if the item has slid off
 * its target sideways. Once the item's bottom reaches the target's top, it turns gravity off and
 * zeroes the velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPlatFallDetectScr : MonoBehaviour
{
    /// <summary>
    /// Distance from the collider's centre to its bottom, which is half its height: bounds centre y
    /// 2.5 and min y 2 give 0.5. It is set only when a Collider exists, and only the ref overload
    /// of RemoveRedundantCollsM reads it.
    /// </summary>
    public float CollDister;
    /// <summary>
    /// Surface the item is falling towards; null after a search means nothing qualified below.
    /// </summary>
    public GameObject TargetObjt;
    Collider Coller;
    public Staters CurrState;


    void OnEnable()
    {
        BooterM();
    }

    /// <summary>
    /// Public, so it can restart the search from outside as well as from OnEnable and FallCheckM.
    /// The target is cleared first because the filter only assigns on a match, so a failed search
    /// must leave it null to reach the Stopped branch.
    /// </summary>
    public void BooterM()
    {
        TargetObjt = null;
        if (GetComponent<Collider>())
        {
            CollDister = GetComponent<Collider>().bounds.center.y - GetComponent<Collider>().bounds.min.y;
        }
        // Objts persists between searches, so without this clear each restart would append every
        // tagged object again.
        Objts.Clear();
        FindAndAddByTagM("Floor", ref Objts);
        FindAndAddByTagM("Platform", ref Objts);
        FindAndAddByTagM("BackPlane", ref Objts);
        FindAndAddByTagM("BackPlatform", ref Objts);

        // The horizontal filter runs before the vertical pick, and Objts is replaced by the
        // filtered list. An item spanning x 1 to 2 keeps a platform spanning 0 to 3 but drops one
        // spanning 1.5 to 3.
        Objts = RemoveRedundantColls2M(Objts);
        // Sets TargetObjt as a side effect instead of returning it.
        FilterToCloserCollM(Objts);
        if (TargetObjt == null)
        {
            CurrState = Staters.Stopped;
        }
        else
        {
            CurrState = Staters.Falling;
        }
    }

    /// <summary>
    /// Same closest-below search as FilterToCloserCollM, with an extra horizontal test on each
    /// candidate before it is accepted.
    /// </summary>
    void FilterToCloserCollWideM(List<GameObject> Objts)
    {
        // Starting bound, so a surface more than 1000 units below the item is never chosen.
        float Disster = 1000;
        float Disser = 0;
        float Heighter = GetComponent<Collider>().bounds.min.y;
        if (Objts.Count > 0)
        {
            for (int i = 0; i < Objts.Count; i++)
            {
                Disser = Heighter - Objts[i].GetComponent<Collider>().bounds.max.y;
                if (Disser > 0 && Disser < Disster)
                {
                    if (GetComponent<Collider>().bounds.min.x >= Objts[i].GetComponent<Collider>().bounds.max.x && GetComponent<Collider>().bounds.max.x <= Objts[i].GetComponent<Collider>().bounds.min.x)
                    {
                        continue;
                    }
                    Disster = Disser;
                    TargetObjt = Objts[i];
                }
            }
        }
    }

    /// <summary>
    /// Picks the surface with the smallest positive gap between the item's bottom and the surface's
    /// top. With the item's bottom at y 5 and tops at 4, 1 and 6, the gaps are 1, 4 and -1, so the
    /// surface at 4 wins.
    /// </summary>
    void FilterToCloserCollM(List<GameObject> Objts)
    {
        float Disster = 1000;
        float Disser = 0;
        float Heighter = GetComponent<Collider>().bounds.min.y;
        if (Objts.Count > 0)
        {
            for (int i = 0; i < Objts.Count; i++)
            {
                // A gap of zero or less means the surface top is level with or above the item's
                // bottom, so it is ignored.
                bool TurnedOner = !Objts[i].GetComponent<Collider>().enabled;
                Objts[i].GetComponent<Collider>().enabled = true;
                Disser = Heighter - Objts[i].GetComponent<Collider>().bounds.max.y;
                if (TurnedOner)
                {
                    Objts[i].GetComponent<Collider>().enabled = false;
                }
                if (Disser > 0 && Disser < Disster)
                {
                    Disster = Disser;
                    TargetObjt = Objts[i];
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list of the surfaces whose x range strictly contains the item's x range. Null
    /// entries and objects without a Collider are dropped, and the input list is left unchanged.
    /// </summary>
    List<GameObject> RemoveRedundantColls2M(List<GameObject> Filler)
    {
        bool TurnedOner = false;
        List<GameObject> Objter = new List<GameObject>();
        float LeftX = GetComponent<Collider>().bounds.min.x;
        float RightX = GetComponent<Collider>().bounds.max.x;
        float LeftXer = 0;
        float RightXer = 0;
        if (Filler.Count > 0)
        {
            for (int i = 0; i < Filler.Count; i++)
            {
                if (Filler[i] != null)
                {
                    TurnedOner = false;
                    if (Filler[i].GetComponent<Collider>())
                    {
                        // Unity reports empty bounds for a disabled collider, so it is switched on
                        // just long enough to read its extent and is then switched back off.
                        if (Filler[i].GetComponent<Collider>().enabled == false)
                        {
                            TurnedOner = true;
                            Filler[i].GetComponent<Collider>().enabled = true;
                        }
                        LeftXer = Filler[i].GetComponent<Collider>().bounds.min.x;
                        RightXer = Filler[i].GetComponent<Collider>().bounds.max.x;
                        // The comparisons are strict, so a surface whose edge exactly meets the
                        // item's edge is rejected.
                        if (LeftX > LeftXer && RightX < RightXer)
                        {
                            Objter.Add(Filler[i]);
                        }
                        if (TurnedOner == true)
                        {
                            Filler[i].GetComponent<Collider>().enabled = false;
                        }
                    }
                }
            }
        }
        return Objter;
    }

    /// <summary>
    /// Variant that tests only the item's pivot x: a surface is kept if transform.position.x lies
    /// strictly inside its x range.
    /// </summary>
    List<GameObject> RemoveRedundantCollsM(List<GameObject> Filler)
    {
        bool TurnedOner = false;
        List<GameObject> Objter = new List<GameObject>();
        float MiddleX = transform.position.x;
        Vector3 Finder = transform.position;
        float LeftXer = 0;
        float RightXer = 0;
        if (Filler.Count > 0)
        {
            for (int i = 0; i < Filler.Count; i++)
            {
                if (Filler[i] != null)
                {
                    TurnedOner = false;
                    if (Filler[i].GetComponent<Collider>())
                    {
                        if (Filler[i].GetComponent<Collider>().enabled == false)
                        {
                            TurnedOner = true;
                            Filler[i].GetComponent<Collider>().enabled = true;
                        }
                        LeftXer = Filler[i].GetComponent<Collider>().bounds.min.x;
                        RightXer = Filler[i].GetComponent<Collider>().bounds.max.x;
                        if (MiddleX > LeftXer && MiddleX < RightXer)
                        {
                            Objter.Add(Filler[i]);
                        }
                        if (TurnedOner == true)
                        {
                            Filler[i].GetComponent<Collider>().enabled = false;
                        }
                    }
                }
            }
        }
        return Objter;
    }

    /// <summary>
    /// In-place variant that removes entries from Filler instead of building a new list. Entries
    /// are removed when null, when they have no Collider, or when their x range does not contain
    /// the pivot.
    /// </summary>
    void RemoveRedundantCollsM(ref List<GameObject> Filler)
    {
        float MiddleX = transform.position.x;
        float LeftXer = 0;
        float RightXer = 0;
        if (Filler.Count > 0)
        {
            for (int i = 0; i < Filler.Count; i++)
            {
                if (Filler[i] != null)
                {
                    if (Filler[i].GetComponent<Collider>())
                    {
                        LeftXer = Filler[i].GetComponent<Collider>().bounds.min.x;
                        RightXer = Filler[i].GetComponent<Collider>().bounds.max.x;
                        if (MiddleX > LeftXer && MiddleX < RightXer)
                        {
                            if (GetComponent<Collider>().bounds.max.x > LeftXer
                                || GetComponent<Collider>().bounds.min.x < RightXer)
                            {
                                // The target point shares the item's y and z, so this is the
                                // horizontal distance between the two pivots, compared against
                                // half the item's height.
                                if (Vector3.Distance(transform.position, new Vector3(Filler[i].transform.position.x, transform.position.y, transform.position.z)) <= CollDister)
                                {
                                    Filler.RemoveAt(i);
                                }
                            }
                            else
                            {
                                Filler.RemoveAt(i);
                            }
                        }
                        else
                        {
                            Filler.RemoveAt(i);
                        }
                    }
                    else
                    {
                        Filler.RemoveAt(i);
                    }
                }
                else
                {
                    Filler.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Candidate list shared by BooterM and the filters; after a search it holds only the surfaces
    /// that span the item.
    /// </summary>
    public List<GameObject> Objts = new List<GameObject>();
    /// <summary>
    /// FindGameObjectsWithTag returns active objects only, so a disabled platform is never a
    /// candidate.
    /// </summary>
    void FindAndAddByTagM(string Tagg, ref List<GameObject> Filler)
    {
        GameObject[] FoundGos = GameObject.FindGameObjectsWithTag(Tagg);
        if (FoundGos.Length > 0)
        {
            for (int i = 0; i < FoundGos.Length; i++)
            {
                if (FoundGos[i] != null)
                {
                    Filler.Add(FoundGos[i]);
                }
            }
        }
    }

    /// <summary>
    /// Only Falling does work, so a Stopped item stays put until BooterM runs again, for example on
    /// re-enable.
    /// </summary>
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Falling:
                FallCheckM();
                break;
        }
    }

    void FallCheckM()
    {
        float Heighter = GetComponent<Collider>().bounds.min.y;
        // If the item's x range no longer overlaps the target's, the whole search reruns. That may
        // pick a lower surface or switch to Stopped.
        if (GetComponent<Collider>().bounds.min.x > TargetObjt.GetComponent<Collider>().bounds.max.x
            || GetComponent<Collider>().bounds.max.x < TargetObjt.GetComponent<Collider>().bounds.min.x)
        {
            BooterM();
        }

        if (TargetObjt != null)
        {
            if (TargetObjt.tag != "Player")
            {
                // The check runs once per frame, so the item can sink into the surface by up to
                // one frame of fall before it freezes. Gravity then stays off.
                if (Heighter <= TargetObjt.GetComponent<Collider>().bounds.max.y)
                {
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    CurrState = Staters.Stopped;
                }
            }
        }
    }


    public enum Staters
    {
        Falling,
        Stopped,
    }
}
