/*
 * Moves each ghost around a closed loop of anchor points in LateUpdate. Each leg goes from one
 * anchor to the next over that leg's PerRouteTime, with X and Y offsets bent by that leg's curves.
 * Lists named PerGhost are indexed by ghost and must have Ghosts.Count entries; lists named
 * PerRoute are indexed by leg and need one entry per anchor. Ghosts of type Interacting are not
 * moved, and each ghost keeps its own Z.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyGhostShapePatrolsScr : MonoBehaviour
{
    public List<GameObject> Ghosts = new List<GameObject>();
    List<EnemyHealthPointsScript> GhostScrs = new List<EnemyHealthPointsScript>();
    public List<IntsBuilder> PerGhostStates = new List<IntsBuilder>();
    /// <summary>
    /// Per-ghost flag that is set on the frame a leg advances. If the new leg has already expired,
    /// the next frame only clears the flag, so advances are at least one frame apart.
    /// </summary>
    List<bool> SwitchBools = new List<bool>();
    public List<FloatsBuilder> PerGhostProgress = new List<FloatsBuilder>();
    public List<GameObject> AnchorPoints = new List<GameObject>();
    public List<FloatsBuilder> PerGhostTimeHolder = new List<FloatsBuilder>(), PerGhostStartTimeHolder = new List<FloatsBuilder>(),
       PerGhostMaxTimeHolder = new List<FloatsBuilder>();
    public List<FloatsBuilder> PerRouteTime = new List<FloatsBuilder>(), PerRouteOffsetX = new List<FloatsBuilder>();
    public List<AnimationCurve> PerRouteCurverX = new List<AnimationCurve>();
    public List<FloatsBuilder> PerRouteOffsetY = new List<FloatsBuilder>();
    public List<AnimationCurve> PerRouteCurverY = new List<AnimationCurve>();
  public  float Tir;

    void Start ()
    {
        // Builds the two private per-ghost lists, one entry per ghost, in the same order as
        // Ghosts.
        for(int I = 0; I < Ghosts.Count; I++)
        {
            SwitchBools.Add(false);
            GhostScrs.Add(Ghosts[I].GetComponent<EnemyHealthPointsScript>());
        }
	}

    void LateUpdate()
    {
        // One time snapshot is shared by every ghost this frame.
        Tir = Time.time;
        for(int I = 0; I < Ghosts.Count; I++)
        {
            // PerGhostStates[I].Value is the index of the ghost's current leg.
            PerGhostMoverM(Ghosts[I], I, PerGhostStates[I].Value, GhostScrs[I]);
        }
    }

    void PerGhostMoverM(GameObject ToMoveObjt,int GhostIndexer, int CurrProgessStage, EnemyHealthPointsScript EnemScr)
    {
        if (EnemScr.TypeOfEnemy != EnemyHealthPointsScript.TypesOfEnemies.Interacting)
        {
            if (Tir > PerGhostMaxTimeHolder[GhostIndexer].ParamValue)
            {
                if (!SwitchBools[GhostIndexer])
                {
                    // After the last anchor the route wraps to leg 0. For example, with 4 anchors,
                    // leg 3 is followed by leg 0.
                    if (CurrProgessStage >= AnchorPoints.Count - 1)
                        PerGhostStates[GhostIndexer].Value = 0;
                    else
                        PerGhostStates[GhostIndexer].Value++;
                    CurrProgessStage = PerGhostStates[GhostIndexer].Value;
                    PerGhostTimeHolder[GhostIndexer].ParamValue = Time.time;
                    PerGhostStartTimeHolder[GhostIndexer].ParamValue = Time.time;
                    // The new leg ends PerRouteTime seconds from now. The ghost does not move on
                    // the frame the leg changes.
                    PerGhostMaxTimeHolder[GhostIndexer].ParamValue =
                        PerGhostStartTimeHolder[GhostIndexer].ParamValue + PerRouteTime[CurrProgessStage].ParamValue;
                    SwitchBools[GhostIndexer] = !SwitchBools[GhostIndexer];
                }
                else
                    SwitchBools[GhostIndexer] = false;
            }
            else
            {
                if (SwitchBools[GhostIndexer])
                    SwitchBools[GhostIndexer] = !SwitchBools[GhostIndexer];
                // The elapsed time is accumulated with deltaTime, and InverseLerp turns it into
                // progress clamped to 0–1. For example, start 10, end 12 and holder 11 give 0.5.
                PerGhostTimeHolder[GhostIndexer].ParamValue += Time.deltaTime;
                PerGhostProgress[GhostIndexer].ParamValue = Mathf.InverseLerp(PerGhostStartTimeHolder[GhostIndexer].ParamValue,
                    PerGhostMaxTimeHolder[GhostIndexer].ParamValue, PerGhostTimeHolder[GhostIndexer].ParamValue);
                Vector3 NewPos = Vector3.zero;
                Vector3 PosAnchorStart = new Vector3(AnchorPoints[CurrProgessStage].transform.position.x,
                    AnchorPoints[CurrProgessStage].transform.position.y, ToMoveObjt.transform.position.z);
                Vector3 PosAnchorEnd = Vector3.zero;
                // The last leg runs from the last anchor back to anchor 0, which closes the loop.
                if (CurrProgessStage >= AnchorPoints.Count - 1)
                    PosAnchorEnd = new Vector3(AnchorPoints[0].transform.position.x,
                    AnchorPoints[0].transform.position.y, ToMoveObjt.transform.position.z);
                else
                    PosAnchorEnd = new Vector3(AnchorPoints[CurrProgessStage + 1].transform.position.x,
                    AnchorPoints[CurrProgessStage + 1].transform.position.y, ToMoveObjt.transform.position.z);

                // Each offset is scaled by its curve's value at the current progress. For example,
                // a Y offset of 2 with the curve at 0.5 puts the ghost 1 unit above the straight
                // line between anchors.
                NewPos = Vector3.Lerp(PosAnchorStart, PosAnchorEnd, PerGhostProgress[GhostIndexer].ParamValue) +
                    Vector3.right * (PerRouteOffsetX[CurrProgessStage].ParamValue * PerRouteCurverX[CurrProgessStage].Evaluate(PerGhostProgress[GhostIndexer].ParamValue)) +
                    Vector3.up * (PerRouteOffsetY[CurrProgessStage].ParamValue * PerRouteCurverY[CurrProgessStage].Evaluate(PerGhostProgress[GhostIndexer].ParamValue));
                ToMoveObjt.transform.position = NewPos;

            }
        }
    }
}
