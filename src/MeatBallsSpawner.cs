/*
 * Spawns pooled meat balls in a repeating loop. OnEnable creates the pool and starts
 * SpawnerWaiter, which spawns one ball at once, waits a random time between MinWaitTime and
 * MaxWaitTime, then starts itself again with a new random wait. Deactivating the object stops the
 * coroutine, and the next OnEnable starts the loop over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MeatBallsSpawner : MonoBehaviour
{

    public enum SpawnerTypes
    {
        Normal,
        LefterRighter
    }

    public Component MeatBaulls;

    public float MinWaitTime;
    public float MaxWaitTime;
    public float OffsetX;
    bool Dicter;
    public float SpecialZ;

    bool Created;

    public SpawnerTypes SpawnType;

    void OnEnable()
    {
        if(Created == false)
        {
            ObjectPool.CreatePool(MeatBaulls);
        }
        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }

	IEnumerator SpawnerWaiter(float Waiter)
    {
        bool Reseter = true;

        switch (SpawnType)
        {
            case SpawnerTypes.Normal:
                {
                    // A SpecialZ of 0 means the default z is used.
                    if (SpecialZ == 0)
                    {
                        ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, -0.093F));
                    }
                    else
                    {
                        ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, SpecialZ));
                    }
                    break;
                }
            case SpawnerTypes.LefterRighter:
                {
                    // Dicter alternates the side: with OffsetX 2 and the spawner at x 10, balls
                    // appear at 12, then 8, then 12 again.
                    if (Dicter == false)
                    {
                        ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x + OffsetX, transform.position.y, -0.093F));
                        Dicter = true;
                    }
                    else
                    {
                        if (Dicter == Reseter)
                        {
                            ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x - OffsetX, transform.position.y, -0.093F));
                            Dicter = false;
                        }
                    }
                    break;
                }
        }

        

        yield return new WaitForSeconds(Waiter);

        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }

}
