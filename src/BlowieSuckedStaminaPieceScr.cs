/*
 * A pooled stamina piece that flies from the player to the enemy draining them. OnEnable recycles
 * the piece at once unless the player is fighting; otherwise it targets the touched enemy and that
 * enemy's BlowieSuckingHelperScr and starts at zero scale with a random target size. Update grows
 * the piece while it flies. On reaching the enemy, it queues a stamina chunk on the helper, then
 * shrinks and recycles itself. Values holds the flying lerp factor (0), the arrival and shrink
 * threshold (1), the growing lerp factor (2) and the shrinking lerp factor (3).
 */
using System.Collections.Generic;
using UnityEngine;

public class BlowieSuckedStaminaPieceScr : MonoBehaviour
{
   public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    Explore_Movement Explorer;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    tk2dSprite Spritter;

    public float MinSizer;
    public float MaxSizer;

    Vector3 TargetSizer;

    public BlowieSuckingHelperScr SuckManager;

    public GameObject TargetObjt;

    Vector3 StartPos;

    public Staters CurrState;

    public enum Staters
    {
        Flying, Eaten, Dead, Growing
    }

    void OnEnable()
    {
        if(Explorer == null)
        {
            Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        }

        if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            ObjectPool.Recycle(transform);

            return;
        }

        TargetObjt = Explorer.TouchedEnemy;

        // If the touched enemy has no helper, SuckManager keeps whatever it already held.
        if (TargetObjt.GetComponent<BlowieSuckingHelperScr>())
        {
            SuckManager = TargetObjt.GetComponent<BlowieSuckingHelperScr>();
        }

        StartPos = transform.position;

        // All three axes get the same random size, so the piece scales uniformly.
        float NewSizers = UnityEngine.Random.Range(MinSizer, MaxSizer);

        TargetSizer = new Vector3(NewSizers, NewSizers, NewSizers);

        transform.localScale = Vector3.zero;

        CurrState = Staters.Growing;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.Growing:

                // Flying also runs during Growing, so the piece moves while it grows.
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

        Vector3 ScaleChanger = transform.localScale;

        // Shrinks until the x scale is at or below Values[1], the same threshold used for arrival
        // distance.
        if (ScaleChanger.x > 0f + Values[1].ParamValue)
        {
            ScaleChanger = Vector3.Lerp(ScaleChanger, Vector3.zero, Values[3].ParamValue);

            transform.localScale = ScaleChanger; 
        }
        else
        {
            ObjectPool.Recycle(transform);
        }
    }

    void GrowingM()
    {
        Vector3 ScaleChanger = transform.localScale;

        if (ScaleChanger.x < TargetSizer.x)
        {
            ScaleChanger = Vector3.Lerp(ScaleChanger, this.TargetSizer, Values[2].ParamValue);

            transform.localScale = ScaleChanger; 
        }
        else
        {
            CurrState = Staters.Flying;
        }
    }

    void FlyingM()
    {
        Vector3 Mover = transform.position;
        Vector3 EnemPoss = TargetObjt.transform.position;

        Mover = Vector3.Lerp(Mover, EnemPoss, Values[0].ParamValue);

        // Counts as arrived within ±Values[1] on both axes; with a threshold of 0.1 and the enemy
        // at (5,2), x from 4.9 to 5.1 and y from 1.9 to 2.1 pass. The position is not moved on the
        // arriving frame.
        if (Mover.x >= EnemPoss.x - Values[1].ParamValue && Mover.x <= EnemPoss.x + Values[1].ParamValue)
        {
            if (Mover.y >= EnemPoss.y - Values[1].ParamValue && Mover.y <= EnemPoss.y + Values[1].ParamValue)
            {
                // The chunk yields the enemy's stamina-modder value, the same amount the helper
                // took from the player when it spawned this piece.
                SuckManager.StamChunks.Add(new PlayerStaminaChinksBuilder(SuckManager.EnemScr.Values[SuckManager.StaminaModderIndex].ParamValue));

                CurrState = Staters.Eaten;
            }
            else
            {
                transform.position = Mover;
            }
        }
        else
        {
            transform.position = Mover;
        }

        // If the helper stops sucking, the piece shrinks away without delivering anything.
        if(SuckManager.CurrState != BlowieSuckingHelperScr.Staters.Sucking)
        {
            CurrState = Staters.Eaten;
        }
    }

  

}
