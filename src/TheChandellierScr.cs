/*
 * Falling object that sets Killed when it touches a Player-tagged collider. On hitting the Floor,
 * it freezes its rigidbody, sets Feel and disables its own collider, so no later trigger
 * registers.
 */
using UnityEngine;

public class TheChandellierScr : MonoBehaviour {

    public bool Killed;
    public bool Feel;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
            Killed = true;
        if (Detektor.gameObject.tag == "Floor")
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            Feel = true;
            GetComponent<Collider>().enabled = false;
        }
    }

    void Start()
    {
        Killed = false;
        Feel = false;
    }

    void Update()
    {

        if (GetComponent<Rigidbody>().useGravity)
        {
            // Adds 1.3 times gravity to the vertical speed each frame, not scaled by deltaTime,
            // and zeroes x and z. With gravity at -9.81, y velocity drops by about 12.75 every
            // frame.
            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y + (Physics.gravity.y * 1.3f), 0);
        }
    }
}
