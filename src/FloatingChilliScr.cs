/*
 * Moves a rigidbody at a steady speed in a random direction on the XY plane, mirroring that
 * direction off whatever it hits and adding a spin at each bounce. In Start, Values is replaced
 * with the list from the BoomFishScript on the same object: index 0 sets the speed and index 1
 * scales the torque. A water trigger the body stays inside is remembered in WaterPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class FloatingChilliScr : MonoBehaviour {

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    private Vector3 MoveVector;

    private GameObject WaterPool;

    public enum TypeOfBounces
    {
        Normal,
        Aleatorio
    }
    public TypeOfBounces Bounces;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void OnCollisionEnter(Collision Detektor)
    {
        ContactPoint Felt = Detektor.contacts[0];
        Vector3 BumpPos = Felt.point;

        switch (Bounces)
        {
            case TypeOfBounces.Normal:
                // Reflect mirrors the direction across the contact normal; for example, (1, -1)
                // hitting a floor with normal (0, 1) becomes (1, 1). Aleatorio bounces change
                // nothing.
                MoveVector = Vector3.Reflect(MoveVector, Felt.normal);

                // The sign and size of the torque come from the sine of the new direction's angle
                // plus the current z spin, so the kick ranges from -1 to 1 before scaling.
                var Delp = Mathf.Sin(Mathf.Atan2(MoveVector.x, MoveVector.y) + GetComponent<Rigidbody>().angularVelocity.z);
                GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, Delp)* Values[1].ParamValue);

                break;
            case TypeOfBounces.Aleatorio:
                break;
            default:
                break;
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Water")
        {
            if (WaterPool != Detektor.gameObject) {WaterPool = Detektor.gameObject;} 
        }
    }

    private void Start()
    {
        Values = GetComponent<BoomFishScript>().Values;

        // The vector is not normalized, so both its speed and its direction vary with the random
        // draw; each component lies in -1 to 1.
        MoveVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
    }
    private void FixedUpdate()
    {
        // The velocity is overwritten every physics step and z is forced to 0, so only MoveVector
        // decides the motion, and the physics engine's own rebound is discarded.
        GetComponent<Rigidbody>().velocity = new Vector3(MoveVector.x * Values[0].ParamValue, MoveVector.y * Values[0].ParamValue, 0);
    }
    private void Update()
    {
        UberM();
    }
    private void UberM()
    {
        WaterEdgeBouncer();
    }
    private void WaterEdgeBouncer()
    {
        if (gameObject.GetComponent<Collider>())
        {
            if (WaterPool != null)
            {

            }
        }
    }
}
