using UnityEngine;
 
 
//THIS SCRIPT SHOULD'VE BEEN IN THE 3D CAMERA PARENT BUT I HAD TO WRITE ON A NEW OBJECT BECAUSE PROBLEMS
public class PerspectiveCameraScr : MonoBehaviour
{
    [SerializeField]
    Camera PrimaryCam;
    Camera CanCam;
    public float RatioToOrthoSize;

    // Start is called before the first frame update
    void Start()
    {

        CanCam = GetComponent<Camera>();
       
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the field of view keeps following the main camera while it zooms;
        // the result is in degrees, e.g. size 5 with ratio 12 gives 60.
        CanCam.fieldOfView = PrimaryCam.orthographicSize * RatioToOrthoSize;
    }
}
