/*
 * Spawns pooled explosion prefabs one at a time at random x/y offsets around the object and at
 * random intervals, then returns its own transform to the pool after a random count; each enable
 * restarts the count and depth.
 */
using UnityEngine;

public class ExplosionsDoerFab : MonoBehaviour
{
    bool NotFirst;
    public Component ExplosionFab;

    public int MinExplosions;

    public int MaxExplosions;

    private int ExplosionsLimitHolder;

    private int CurrExplosionsHolder;

    public float OffsetX;

    public float OffsetY;

    public float AdditerZ;

    private Vector3 SpawnVect;

    public float MinPerBoomTime;

    public float MaxPerBoomTime;

    private float BoomTimeHolder;

    void OnEnable()
    {
        if (!NotFirst)
        {
            ObjectPool.CreatePool(ExplosionFab);

            NotFirst = true;
        }

        SpawnVect.z = -0.0025f;
        CurrExplosionsHolder = 0;
        // Integer Random.Range excludes the max: Min 2 and Max 5 yield 2, 3 or 4 explosions.
        ExplosionsLimitHolder = Random.Range(MinExplosions, MaxExplosions);
        
    }

    void Update()
    {
        if (Time.time > BoomTimeHolder)
        {
            // z grows by AdditerZ with each spawn from -0.0025, so with AdditerZ 0.001 the first
            // three sit at -0.0015, -0.0005 and 0.0005.
            SpawnVect = new Vector3(Random.Range(-OffsetX, OffsetX), Random.Range(-OffsetY, OffsetY),
    SpawnVect.z + AdditerZ);

            ObjectPool.Spawn(ExplosionFab, transform.position + SpawnVect,
         Quaternion.Euler(Vector3.zero));

            CurrExplosionsHolder++;

            if (CurrExplosionsHolder >= ExplosionsLimitHolder)
            {
                ObjectPool.Recycle(transform);
                return;
            }
            BoomTimeHolder = Time.time + Random.Range(MinPerBoomTime, MaxPerBoomTime);
        }
    }

}
