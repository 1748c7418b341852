/*
 * Animates one stamina particle. On enable, it grows from zero scale at its parent's origin while
 * drifting a random distance, then flies to TargetPos while shrinking, and disables itself on
 * arrival. Values[1] and Values[0] hold the start and end time of the current leg. MovingM moves
 * the particle between StartPos and EndPos over that window every frame before the state step
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlashyStaminaFabPieceScr : MonoBehaviour
{
    public bool Initialized;
    private tk2dSprite Spritter;
    private Vector2 SpawnMoveDir;
    private float Tir;
    public Vector3 MinScale;
    public Vector3 MaxScale;
    private Vector3 TargetScale;
    public Vector3 TargetPos;
    /// <summary>
    /// Indices: 0 is the leg end time, 1 the leg start time, 2–3 the pop duration range, 4–5 the
    /// drift distance range, 6–7 the travel duration range, and 8 the arrival tolerance, so at
    /// least nine entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Vector3 StartPos;
    public Vector3 EndPos;
    public enum Staters
    {
        Starting,
        GoingToTarget,
        Done,
        Transitioning
    }
    public Staters CurrState;
    void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        if(Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        transform.localScale = Vector3.zero;
        // Only the x components of MinScale and MaxScale are read, and the rolled value is applied
        // to all three axes.
        float IusedTOstoreThings = UnityEngine.Random.Range(MinScale.x, MaxScale.x);
        TargetScale = new Vector3(IusedTOstoreThings, IusedTOstoreThings, IusedTOstoreThings);
        // Each component is drawn independently in [-1,1], so the direction is not normalized and
        // the drift length varies with its angle.
        SpawnMoveDir = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        Tir = Time.time;
        Values[1].ParamValue = Tir;
        Values[0].ParamValue = Values[1].ParamValue;
        // For example, enabling at time 10 with a rolled duration of 0.5 gives a window from 10 to
        // 10.5.
        Values[0].ParamValue += UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        StartPos = transform.position;
        float IusedTOstoreThings2 = UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        EndPos = new Vector3(StartPos.x + SpawnMoveDir.x * IusedTOstoreThings2, StartPos.y + SpawnMoveDir.y * IusedTOstoreThings2, StartPos.z);
        CurrState = Staters.Starting;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    private void UberM()
    {
        Tir = Time.time;
        MovingM();
        switch(CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;

            case Staters.Transitioning:
                TransistingM();
                break;

            case Staters.GoingToTarget:
                GoingToTargetM();
                break;

        }
    }
    /// <summary>
    /// Runs for a single frame. It restarts the leg from the current position so the flight begins
    /// where the pop ended, aims at TargetPos, and opens a new time window.
    /// </summary>
    private void TransistingM()
    {
        StartPos = transform.position;
        EndPos = TargetPos;
        Values[1].ParamValue = Tir;
        Values[0].ParamValue = Values[1].ParamValue;
        Values[0].ParamValue += UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
        CurrState = Staters.GoingToTarget;
    }
    private void GoingToTargetM()
    {
        // TargetPos is overwritten with the current position here, while the destination stays in
        // EndPos.
        TargetPos = transform.position;
        // Arrival means being inside a square of half-width Values[8] around EndPos in X and Y.
        if ((TargetPos.x >= EndPos.x - Values[8].ParamValue) && (TargetPos.x <= EndPos.x + Values[8].ParamValue) && (TargetPos.y >= EndPos.y - Values[8].ParamValue) && (TargetPos.y <= EndPos.y + Values[8].ParamValue))
        {
            CurrState = Staters.Done;
            gameObject.SetActive(false);
        }
        else
        {
            float InterP = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
            // Shrinking is clamped at 75%, so the particle stays visible at a quarter of its size
            // until it arrives.
            transform.localScale = Vector3.Lerp(TargetScale, Vector3.zero, Mathf.Clamp(InterP, 0, 0.75f));
        }
    }
    private void StartingM()
    {
        if(Tir > Values[0].ParamValue)
        {
            CurrState = Staters.Transitioning;
        }
        else
        {
            float InterP = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
            transform.localScale = Vector3.Lerp(Vector3.zero, TargetScale, InterP);
        }
    }
    private void MovingM()
    {
        // InverseLerp clamps to 0..1, so past the end time the particle stays at EndPos. At time
        // 10.25 in a window from 10 to 10.5, it sits halfway.
        float InterP = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
        transform.position = Vector3.Lerp(StartPos, EndPos, InterP);
    }

    
}
