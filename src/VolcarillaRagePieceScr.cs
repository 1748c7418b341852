/*
 * A pooled rage piece that carries an amount from its spawn point to a target object. It grows
 * from zero scale while already moving, then flies by lerping toward the target. Once it is close,
 * or as soon as the helper leaves Sucking, it shrinks, queues its amount on the helper and returns
 * to the pool. Values 0 to 3 are the flight rate, arrival distance, growth rate and shrink rate.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolcarillaRagePieceScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private tk2dSprite Spritter;

    public float MinSizer;
    public float MaxSizer;
    private Vector3 TargetSizer;

    public VolcarillaRageHelperScr SuckManager;

    public GameObject TargetObjt;

    private Vector3 StartPos;
    public enum Staters
    {
        Flying,
        Eaten,
        Dead,
        Growing
    }
    public Staters CurrState;

    private void OnEnable()
    {
        // Copies the helper's Holder at enable; SpawnChunkM sets that value just before spawning.
        Values[4].ParamValue = SuckManager.Holder;

        StartPos = transform.position;
        float Spritt = Random.Range(MinSizer, MaxSizer);
        TargetSizer = new Vector3(Spritt, Spritt, Spritt);
        // Zero scale lets GrowingM interpolate up to a random uniform size between MinSizer and
        // MaxSizer.
        transform.localScale = Vector3.zero;

        CurrState = Staters.Growing;
    }
    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                FlyingM();
                break;
            case Staters.Flying:
                FlyingM();
                break;
            case Staters.Eaten:
                DispingM();
                break;
            case Staters.Dead:
                break;
        }
    }

    void DispingM()
    {
        Vector3 Disper = transform.localScale;
        // Values[1] is also the shrink cutoff. A lerp toward zero never reaches zero, so shrinking
        // stops once x scale is at or below it.
        if (Disper.x > 0 + Values[1].ParamValue)
        {
            Disper = Vector3.Lerp(Disper, Vector3.zero, Values[3].ParamValue);
            transform.localScale = Disper;
        }
        else
        {
            SuckManager.StamChunks.Add(new PlayerStaminaChinksBuilder(Values[4].ParamValue));
            ObjectPool.Recycle(transform);
        }
    }
    void GrowingM()
    {
        Vector3 Sizer = transform.localScale;
        if (Sizer.x < TargetSizer.x)
        {
            Sizer = Vector3.Lerp(Sizer, TargetSizer, Values[2].ParamValue);
            transform.localScale = Sizer;
        }
        else
        {
            CurrState = Staters.Flying;
        }
    }
    void FlyingM()
    {
        Vector3 Flyer = transform.position;
        Vector3 Target = TargetObjt.transform.position;

        Flyer = Vector3.Lerp(Flyer, Target, Values[0].ParamValue); ;
        // Arrival is a square of half-width Values[1] around the target in x and y, and z is
        // ignored. On the arriving frame the new position is not applied.
        if (Flyer.x >= Target.x - Values[1].ParamValue && Flyer.x <= Target.x + Values[1].ParamValue
            && Flyer.y >= Target.y - Values[1].ParamValue && Flyer.y <= Target.y + Values[1].ParamValue)
        {
            CurrState = Staters.Eaten;
        }
        else
        {
            transform.position = Flyer;
        }
        // Checked after the move, so if the helper leaves Sucking, every piece still in flight
        // starts shrinking and queues its amount.
        if (SuckManager.CurrState != VolcarillaRageHelperScr.Staters.Sucking)
        {
            CurrState = Staters.Eaten;
        }
    }
}
