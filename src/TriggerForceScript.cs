/*
 * When the player enters this trigger, pushes this rigidbody away from the player with an impulse
 * that grows with the square of the player's speed, and plays a touch sound. With Normalizer set,
 * FixedUpdate keeps pushing the body back toward the pose recorded in Start and keeps the chain
 * sound looping; otherwise it stops the AudioSource.
 */
using UnityEngine;

public class TriggerForceScript : MonoBehaviour
{
    PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
    public float ForceDampener;
    public bool Normalizer;
    private Vector3 ReturnVector;
    private Vector3 ReturnRotter;
    public float ReturnForce;
    public AudioClip TouchSound;
    public AudioClip ChainSound;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player needs a Rigidbody. Example: player speed 4 gives sqrMagnitude 16, and
            // with ForceDampener 0.5 the impulse is 8, pointing from the player to this object.
            GetComponent<Rigidbody>().AddForce((gameObject.transform.position - Detektor.gameObject.transform.position).normalized * (Detektor.gameObject.GetComponent<Rigidbody>().velocity.sqrMagnitude * ForceDampener), ForceMode.Impulse);
            Trackintong.TrySinglePlayOnObjtOrSecond(gameObject, TouchSound);
        }
    }

    private void Start()
    {
        if (Normalizer)
        {
            ReturnVector = transform.position;
            ReturnRotter = transform.rotation.eulerAngles;
        }
    }

    private void FixedUpdate()
    {
        if (Normalizer)
        {
            // Both x branches apply the same pull toward the start point, so no pull happens only
            // when x exactly equals the start x.
            if (transform.position.x < ReturnVector.x)
            {
                GetComponent<Rigidbody>().AddForce((ReturnVector - transform.position).normalized * ReturnForce, ForceMode.Force);
            }
            else if (transform.position.x > ReturnVector.x)
            {
                GetComponent<Rigidbody>().AddForce((ReturnVector - transform.position).normalized * ReturnForce, ForceMode.Force);
            }
            // The z angle is read in 0–360. Angles in (0,180) push along the normalised Euler
            // difference; angles in [180,360) push along the normalised sum.
            if (transform.rotation.eulerAngles.z > 0 && transform.rotation.eulerAngles.z < 180)
            {
                GetComponent<Rigidbody>().AddTorque((ReturnRotter - transform.rotation.eulerAngles).normalized * ReturnForce, ForceMode.Force);
            }
            else if (transform.rotation.eulerAngles.z < 360 && transform.rotation.eulerAngles.z >= 180)
            {
                GetComponent<Rigidbody>().AddTorque((ReturnRotter + transform.rotation.eulerAngles).normalized * ReturnForce, ForceMode.Force);
            }
            // Only pushes down when above the start height; no extra upward push is added here.
            if (transform.position.y > ReturnVector.y)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.down * ReturnForce, ForceMode.Force);
            }
            // The loop is started only while nothing is playing, so it is not restarted every
            // physics step.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                Trackintong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), ChainSound);
            }
        }
        else
        {
            Trackintong.AuSourceStopper(GetComponent<AudioSource>());
        }
    }
}
