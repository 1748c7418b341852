/*
 * Moves a pooled projectile group sideways across the arena. On enable it chooses a cruise height,
 * a direction toward the player and an optional spin, then each frame eases toward a point that
 * slides away from where it was enabled. It grows from zero to TargetSize, travels until it
 * crosses an x limit from Values, then shrinks and returns itself to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StitchesShootingAnchorScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public int Damage;
    float ActCenterHeigh;
    public float CenterHeigh;
    public float OtherCenterHeigh;
    public Vector3 TargetSize;
    Vector3 StartPos;

    /// <summary>
    /// Distance the target has slid from StartPos; reset to zero on every enable.
    /// </summary>
    float OffsetDister;

    public bool Rotts;
    public float MinRottSpeed;
    public float MaxRottSpeed;
    float RottSpeed;
    Vector3 RottVect;
    public enum Staters
    {
        Growing,
        Moving,
        Shrinking
    }
    public Staters CurrState;

    public enum Directions
    {
        GoingLeft,
        GoingRight
    }
    public Directions Direction;

    public GameObject[] Projectiles;
    bool SettedPhase;
    void OnEnable()
    {
        // OtherCenterHeigh is used only when an object named Mr Stitches exists, has
        // MrStitchesSackFigthScr and is in ThirdPhase; every other case uses CenterHeigh.
        if (GameObject.Find("Mr Stitches"))
        {
            if (GameObject.Find("Mr Stitches").GetComponent<MrStitchesSackFigthScr>())
            {
                if (GameObject.Find("Mr Stitches").GetComponent<MrStitchesSackFigthScr>().Phase == MrStitchesSackFigthScr.Phases.ThirdPhase)
                {
                    ActCenterHeigh = OtherCenterHeigh;
                }
                else
                {
                    ActCenterHeigh = CenterHeigh;
                }
            }
            else
            {
                ActCenterHeigh = CenterHeigh;
            }
        }
        else
        {
            ActCenterHeigh = CenterHeigh;
        }

        MrProjectileScr[] Prrojj = GetComponentsInChildren<MrProjectileScr>();

        if (Prrojj.Length != 0)
        {
            for (int i = 0; i < Prrojj.Length; i++)
            {
                if (Prrojj[i] != null)
                {
                    // Copies this anchor's Damage into each child projectile script on every
                    // enable.
                    Prrojj[i].Damage = Damage;
                }
            }
        }


        // Direction is recomputed here from the player's side, replacing any value set before
        // spawning; a player at exactly the same x sends it right.
        if (transform.position.x <= Trackingtong.PlayerFindingMethod3().transform.position.x)
        {
            Direction = Directions.GoingRight;
        }
        else
        {
            Direction = Directions.GoingLeft;
        }
        StartPos = transform.position;

        for (int i = 0; i < Projectiles.Length; i++)
        {
            // Turns back on any inactive projectile object, so a reused pooled anchor starts with
            // its full set.
            if (Projectiles[i].activeInHierarchy == false)
            {
                Projectiles[i].SetActive(true);
            }
        }

        OffsetDister = 0;

        if (Rotts == true)
        {
            RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);

            switch (Direction)
            {
                case Directions.GoingLeft:
                    // Spin sense follows travel: +z going left, -z going right.
                    RottVect = new Vector3(0, 0, 1);
                    break;
                case Directions.GoingRight:
                    RottVect = new Vector3(0, 0, -1);
                    break;
            }
        }
        transform.localScale = Vector3.zero;


        CurrState = Staters.Growing;
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        // Position and spin update in every state, so the anchor keeps drifting while it grows and
        // shrinks.
        PosHandlingM();
        RottingM();

        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.Moving:
                MovingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }
    void RottingM()
    {
        if (Rotts == true)
        {
            transform.Rotate(RottVect * RottSpeed * Time.deltaTime);
        }
    }
    void MovingM()
    {
        switch (Direction)
        {
            case Directions.GoingLeft:
                // Values[1] and Values[2] are the left and right x limits; crossing the one ahead
                // starts shrinking.
                if (transform.position.x <= Values[1].ParamValue)
                {
                    CurrState = Staters.Shrinking;
                }
                break;
            case Directions.GoingRight:
                if (transform.position.x >= Values[2].ParamValue)
                {
                    CurrState = Staters.Shrinking;
                }
                break;
        }
    }
    void ShrinkingM()
    {
        Vector3 VectStorer = transform.localScale;

        // A lerp toward zero never reaches it exactly, so once the scale is at or below 0.025 the
        // object goes back to the pool.
        if (VectStorer.x <= 0.025f)
        {
            ObjectPool.Recycle(transform);
        }
        else
        {
            VectStorer = Vector3.Lerp(VectStorer, Vector3.zero, Values[4].ParamValue * Time.deltaTime);
            transform.localScale = VectStorer;
        }
    }
    void GrowingM()
    {
        Vector3 VectStorer = transform.localScale;

        // Counts as grown within 0.025 of TargetSize.x; the scale keeps its last lerped value and
        // is not snapped.
        if (VectStorer.x >= TargetSize.x - 0.025f)
        {
            CurrState = Staters.Moving;
        }
        else
        {
            VectStorer = Vector3.Lerp(VectStorer, TargetSize, Values[3].ParamValue * Time.deltaTime);
            transform.localScale = VectStorer;
        }
    }
    void PosHandlingM()
    {
        // Offset grows by Values[0] per 60th of a second, the game's target frame rate, so drift
        // speed does not depend on frame rate.
        OffsetDister += Values[0].ParamValue * 60f * Time.deltaTime;
        Vector3 ActPos = transform.position;
        Vector3 TargetPos = new Vector3();
        switch (Direction)
        {
            case Directions.GoingLeft:
                TargetPos = StartPos + Vector3.left * OffsetDister;
                break;
            case Directions.GoingRight:
                TargetPos = StartPos + Vector3.right * OffsetDister;
                break;
        }
        TargetPos = new Vector3(TargetPos.x, ActCenterHeigh, TargetPos.z);

        // Eases a 0.425 × deltaTime fraction of the gap each frame, so the anchor trails the
        // target; e.g. with Values[0] at 0.01, the target slides 0.6 units per second.
        ActPos = Vector3.Lerp(ActPos, TargetPos, 0.425f * Time.deltaTime);
        transform.position = ActPos;

    }
}
