/*
 * Scatters pooled explosion effects around the boss for as long as this component's coroutine
 * runs. Start creates the pool and launches TimeforShots. Each run spawns one explosion at a
 * random point within DiffToCenter of the boss in x and y and within one unit in z, waits
 * WaitTimer seconds, then starts a fresh run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossExplosionsManager : MonoBehaviour
{
    public float WaitTimer = 0f;

    public int ExplosionAtOnce;
    public float DiffToCenter;

    public GameObject Boss;

    public Component Explosion;

    // Start is called before the first frame update
    void Start()
    {
        // The pool has to exist before TimeforShots makes its first Spawn in the same frame.
        ObjectPool.CreatePool(Explosion);

        StartCoroutine(TimeforShots());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator TimeforShots()
    {
        ObjectPool.Spawn(Explosion, new Vector3
        (
            Boss.transform.position.x + Random.Range(-DiffToCenter, DiffToCenter), 
            Boss.transform.position.y + Random.Range(-DiffToCenter, DiffToCenter), 
            Random.Range(Boss.transform.position.z - 1, Boss.transform.position.z + 1)
        ));

        yield return new WaitForSeconds(WaitTimer);

        // Each run starts the next one, so explosions keep coming until the object is deactivated
        // or destroyed, which stops its coroutines.
        StartCoroutine(TimeforShots());
    }
        
    IEnumerator SpawnTimer()
    {
        yield return new WaitForSeconds(WaitTimer);

        ObjectPool.Spawn(Explosion, new Vector3
        (
            Boss.transform.position.x + Random.Range(-DiffToCenter, DiffToCenter), 
            Boss.transform.position.y + Random.Range(-DiffToCenter, DiffToCenter), 
            Random.Range(Boss.transform.position.z - 1, Boss.transform.position.z + 1)
        ));
    }
}
