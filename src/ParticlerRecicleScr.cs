/*
 * On enable, plays the ParticleSystem and returns the object to ObjectPool after LifeTimer
 * seconds, even if particles remain.
 */
using UnityEngine;

public class ParticlerRecicleScr : MonoBehaviour
{
    public float LifeTimer;
    float TimeHolder;

    void OnEnable()
    {
        GetComponent<ParticleSystem>().Play();
        TimeHolder = Time.time + LifeTimer;
    }

    void Update()
    {
        if (Time.time > TimeHolder)
            ObjectPool.Recycle(transform);
    }
}
