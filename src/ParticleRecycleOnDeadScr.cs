/*
 * Recycles this object to ObjectPool once its ParticleSystem has no live particles. It can replay
 * the system on each enable. Awake makes every burst fire for certain, once per cycle.
 */
using UnityEngine;

public class ParticleRecycleOnDeadScr : MonoBehaviour
{
    public bool PlayParticlerOnEnable;

    void Awake()
    {
        if (GetComponent<ParticleSystem>())
        {
            ParticleSystem.Burst SelectedBurst = new();

            // Burst is a struct, so each one is copied, changed, and written back with SetBurst.
            // Probability 1 means the burst always fires, and cycleCount 1 means it fires once.
            if (GetComponent<ParticleSystem>().emission.burstCount > 0)
                for (int i = 0; i < GetComponent<ParticleSystem>().emission.burstCount; i++)
                {
                    SelectedBurst = GetComponent<ParticleSystem>().emission.GetBurst(i);
                    SelectedBurst.probability = 1;
                    SelectedBurst.cycleCount = 1;
                    GetComponent<ParticleSystem>().emission.SetBurst(i, SelectedBurst);
                }
        }
    }

    void OnEnable()
    {
        // A ParticleSystem is needed on this object, because Play is called without a check.
        if (PlayParticlerOnEnable == true)
        {
            GetComponent<ParticleSystem>().Play();
        }
    }

    void Update()
    {
        // IsAlive also counts particles that are still emitting, so recycling waits until emission
        // and all particles have finished.
        if (GetComponent<ParticleSystem>().IsAlive() == false)
            ObjectPool.Recycle(transform);
    }
}
