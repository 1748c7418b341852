/*
 * Every frame, copies the main camera's x position onto this object while keeping its own y and z,
 * so it slides sideways with the camera.
 */
using UnityEngine;

public class CameraXFollowScript : MonoBehaviour
{
    GameObject CameraMan;

    void Start()
    {
        CameraMan = GameObject.Find("Main Camera");
    }

    void Update()
    {
        transform.position = new Vector3(CameraMan.transform.position.x, transform.position.y , transform.position.z);
   
    }
}
