/*
 * Slides this object along x, in world space, toward a point X_Offset past the camera on the side
 * opposite where it started. It stops on the first frame it reaches or passes that point, so it
 * can overshoot by one step. If it starts at exactly the camera's x, neither flag is set and it
 * never moves.
 */
using UnityEngine;

public class FaderFadeIn : MonoBehaviour
{
    public Vector3 TargetPosition;
    public float X_Offset;
    public float FadeInSpeed;

    public bool right;
    public bool left;

    GameObject CameraMan;

    void Start()
    {
        CameraMan = GameObject.Find("Main Camera");

        // An object right of the camera aims for camera x minus X_Offset and moves left; the
        // second check handles the mirror case.
        if (CameraMan.transform.position.x < transform.position.x)
        {
            TargetPosition = new Vector3(CameraMan.transform.position.x - X_Offset, transform.position.y, transform.position.z);
            left = true;
        }
        if (CameraMan.transform.position.x > transform.position.x)
        {
            TargetPosition = new Vector3(CameraMan.transform.position.x + X_Offset, transform.position.y, transform.position.z);
            right = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (right)
        {
            if (transform.position.x < TargetPosition.x)
            {
                transform.Translate(Vector3.right * Time.deltaTime * FadeInSpeed, Space.World);
            }
        }

        if (left)
        {
            if (transform.position.x > TargetPosition.x)
            {
                transform.Translate(Vector3.left * Time.deltaTime * FadeInSpeed, Space.World);
            }
        }
    }
}
