/*
 * Component with empty Start and Update; attaching it changes no behavior.
 */
using UnityEngine;

public class ParticleWanerScr : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
