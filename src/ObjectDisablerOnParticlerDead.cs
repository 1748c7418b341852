/*
 * Deactivates its own GameObject once the attached ParticleSystem has no live particles left.
 */
using UnityEngine;

public class ObjectDisablerOnParticlerDead : MonoBehaviour
{
    void Update()
    {
        if (GetComponent<ParticleSystem>().IsAlive() == false)
            gameObject.SetActive(false);
    }
}
