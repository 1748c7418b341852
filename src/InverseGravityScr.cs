/*
 * Turns gravity upside down for the attached Rigidbody: on every physics step it is pushed up by
 * twice gravity, which cancels the pull down and pulls it up as hard.
 */
using UnityEngine;

public class InverseGravityScr : MonoBehaviour
{
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().AddForce(-2f * Physics.gravity, ForceMode.Acceleration);
    }
}
