/*
 * Spawns Fabber from ObjectPool at random intervals between MinWaitTime and MaxWaitTime. Start
 * creates the pool first and stores TimeHolder as an absolute time for Update.
 */
using UnityEngine;

public class RandomTimePrefabSpawnerScr : MonoBehaviour{
    public Component Fabber;
    public float TimeHolder;
    public float MinWaitTime;
    public float MaxWaitTime;

    void Start(){
        ObjectPool.CreatePool(Fabber);
        TimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
    }

    void Update(){
        if(Time.time > TimeHolder){
            ObjectPool.Spawn(Fabber);
            TimeHolder = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
        }
    }
}
