/*
 * Keeps a moving platform frozen and inactive until its child lantern is lit, then restores the
 * platform's original rigidbody constraints and activates it once.
 */
using UnityEngine;

public class CandlePlatScr : MonoBehaviour
{
    private MovingPlatformScript PlatScr;
    private GhostLampScript LampScr;
    private RigidbodyConstraints Constraints;
    bool Started;
    void Awake()
    {
        PlatScr = GetComponent<MovingPlatformScript>();
        PlatScr.Active = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Saved before freezing so that LateUpdate can restore exactly these constraints once the
        // lantern lights.
        Constraints = GetComponent<Rigidbody>().constraints;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        LampScr = GetComponentInChildren<GhostLampScript>();

        Started = true;
    }

    void LateUpdate()
    {
        if(LampScr.CurrLampState == GhostLampScript.LampStates.On)
        {
            GetComponent<Rigidbody>().constraints = Constraints;
            PlatScr.Active = true;
            // Disabling the component stops LateUpdate, so the release runs only once.
            enabled = false;
        }
        else
        {
            // Until the lantern is lit, its collider is forced back to this size every frame.
            LampScr.gameObject.GetComponent<BoxCollider>().size = new Vector3(6.5f, .5f, 10);
        }

    }
}
