/*
 * Keeps a body moving in the XY plane at a speed set by Values[0]. Each collision reflects its
 * direction and adds spin scaled by Values[1].
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcBouncingScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public Vector3 MoveVector;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;

    void OnCollisionEnter(Collision Detektor)
    {
        // Only the first contact's normal is used.
        ContactPoint CotPoit = Detektor.contacts[0];
        MoveVector = new Vector3(Vector3.Reflect(MoveVector, CotPoit.normal).x,
        Vector3.Reflect(MoveVector, CotPoit.normal).y, 0);

        // Sine of the heading angle plus current z spin, for example (0,1) with no spin gives 0
        // and no torque, (1,0) gives sin(π/2) = 1.
        float Atty = Mathf.Sin(Mathf.Atan2(MoveVector.x, MoveVector.y) + GetComponent<Rigidbody>().angularVelocity.z);
        GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, Atty) * Values[1].ParamValue);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each component is 0..1, so the start direction lies in the up-right quadrant and is not
        // normalised; reflection keeps that length.
        MoveVector = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0);
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Velocity is overwritten every physics step, so other forces change only rotation, not
        // travel.
        GetComponent<Rigidbody>().velocity = new Vector3(MoveVector.x * Values[0].ParamValue,
        MoveVector.y * Values[0].ParamValue, 0);
    }
}
