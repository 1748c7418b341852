/*
 * Swaps the main camera's explore distance and height while the player is inside this trigger, and
 * puts back the earlier values when the player leaves. Enter and Stay both apply the zone's values
 * whenever the camera's distance differs from ExpSize. The camera's previous values are captured
 * only on the first application, and exit restores those values. The camera component is found by
 * the MainCamera tag the first time it is needed and reused after that.
 */
using UnityEngine;

public class AreaCameraModderScr : MonoBehaviour
{
    bool Setted;
    public float ExpSize;
    public float ExpHeigh;
    public float Xoffset;
    private float ExpSizeHolder;
    private float ExpHeighHolder;
    private float XoffsetHolder;
    private Character_Follow CameraMan;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (CameraMan == null)
            {
                CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            }

            if (CameraMan.Explore_Distance != ExpSize)
            {
                // The values are captured only once, so a later entry cannot overwrite them with
                // this zone's own ExpSize and ExpHeigh.
                if (!Setted)
                {
                    ExpSizeHolder = CameraMan.Explore_Distance;
                    ExpHeighHolder = CameraMan.Heigh_for_Explore;
                    Setted = true;
                }

                CameraMan.MakeHeighHolder1(ExpHeigh);
                CameraMan.Explore_Distance = ExpSize;
            }
        }
    }

    /// <summary>
    /// Runs the same steps as on enter every physics step, so if another zone changes the camera
    /// while the player is still here, this zone's values are applied again.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (CameraMan == null)
            {
                CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            }

            if (CameraMan.Explore_Distance != ExpSize)
            {
                if (!Setted)
                {
                    ExpSizeHolder = CameraMan.Explore_Distance;
                    ExpHeighHolder = CameraMan.Heigh_for_Explore;
                    Setted = true;
                }

                CameraMan.MakeHeighHolder1(ExpHeigh);
                CameraMan.Explore_Distance = ExpSize;
            }
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (CameraMan == null)
            {
                CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            }

            // Restores what was captured at the first application, so with nested zones the camera
            // returns to the values it had before this zone ever acted.
            if (Setted && CameraMan.Explore_Distance != ExpSizeHolder)
            {
                CameraMan.MakeHeighHolder1(ExpHeighHolder);
                CameraMan.Explore_Distance = ExpSizeHolder;
            }
        }
    }
}
