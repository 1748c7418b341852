/*
 * Watches the elevator's height each frame. At TopY it disables its movement scripts, re-enables
 * its collider, freezes and zeroes its Rigidbody, and stops its sound. It then deactivates itself
 * so this runs only once.
 */
using UnityEngine;

public class TreeBigElevatorStopperScr : MonoBehaviour
{
    public GameObject BigElevatorObjt;
    public float TopY;


    void Update()
    {
        // Using >= means a frame that overshoots TopY still stops the lift.
        if (BigElevatorObjt.transform.position.y >= TopY)
        {
            BigElevatorObjt.GetComponent<PlatformScript>().enabled = false;
            BigElevatorObjt.GetComponent<MovingPlatformScript>().Active = false;
            BigElevatorObjt.GetComponent<Collider>().enabled = true;//otherwise the platform will push you after it stops moving upwards
            BigElevatorObjt.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            BigElevatorObjt.GetComponent<Rigidbody>().velocity = Vector3.zero;
            BigElevatorObjt.GetComponent<AudioSource>().Stop();

            gameObject.SetActive(false);
        }
    }
}
