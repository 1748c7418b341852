/*
 * Makes a sun-like object follow the camera along x but lag back toward the middle of a range,
 * while the player stays inside this trigger. Start caches the MainCamera-tagged object and the
 * midpoint of MinBounds and MaxBounds. The trigger callbacks set Useable, and Update only moves
 * the object while it is true. Only x changes; the object's y and z are kept.
 */
using UnityEngine;

public class SunParallaxerScr : MonoBehaviour
{
    [SerializeField] GameObject ThePraised;

    private GameObject CameraObj;

    
    public float CameraOffsetX;
    public float MinBounds, MaxBounds;

    private float Middler;
    private bool Useable;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Useable = true;
        }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Useable = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Useable = false;
        }
    }

    private void Start()
    {
        CameraObj = GameObject.FindWithTag("MainCamera");
        // This midpoint is where the offset is zero and where the sun switches sides relative to
        // the camera.
        Middler = (MinBounds + MaxBounds) / 2f;
    }

    private void Update()
    {
        if (Useable)
        {
            SunMoverM();
        }
    }

    private void SunMoverM()
    {
        //Sun goes opposite to camera
        if (CameraObj.transform.position.x >= Middler)
        {
            // Consider Min 0, Max 10 (so Middler 5) and CameraOffsetX 2. A camera at x 10 gives
            // InverseLerp 1, so the sun sits at 8. A camera at x 7.5 gives 0.5, so the sun sits at
            // 6.5. Past MaxBounds the factor clamps at 1.
            ThePraised.transform.position = new Vector3(CameraObj.transform.position.x - ( CameraOffsetX * Mathf.InverseLerp(Middler, MaxBounds, CameraObj.transform.position.x)), ThePraised.transform.position.y, ThePraised.transform.position.z);
        }
        else
        {
            // This is the mirror case. A camera at x 0 gives InverseLerp(5, 0, 0) = 1, so the sun
            // sits at 2, pulled back toward the middle.
            ThePraised.transform.position = new Vector3(CameraObj.transform.position.x + (CameraOffsetX * Mathf.InverseLerp(Middler, MinBounds, CameraObj.transform.position.x)), ThePraised.transform.position.y, ThePraised.transform.position.z);
        }
    }
}
