/*
 * Negates the attached Rigidbody's velocity on every physics step.
 */
using UnityEngine;

public class InverseGravityScr : MonoBehaviour
{
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity *= -1;
    }
}
