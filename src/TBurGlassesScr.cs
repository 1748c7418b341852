/*
 * Launches a glass with a one-time impulse and spin at Start and hides it when it hits the floor.
 */
using UnityEngine;

public class TBurGlassesScr : MonoBehaviour
{
    public float BaseTorque;
    public float BaseSpeed;
    public Vector3 BaseVect;

    private void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject.tag == "Floor")
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        GetComponent<Rigidbody>().AddForce(BaseVect * BaseSpeed, ForceMode.Impulse);
        GetComponent<Rigidbody>().AddTorque(Vector3.forward * BaseTorque, ForceMode.Impulse);
        // Disabling stops per-frame updates only; Unity still delivers collision messages to
        // disabled scripts, so the floor check keeps working.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
