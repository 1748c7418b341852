/*
 * Records the camera's bound limits at start. It widens the X limits while the camera follows
 * another object and restores all four when it follows the player again.
 */
using UnityEngine;

public class FinalFightCameraOtherHelper : MonoBehaviour
{
    private Character_Follow Cameraman;
    private float BaseMinX;
    private float BaseMaxX;
    private float BaseMinY;
    private float BaseMaxY;

    public float MinX_Adder;
    public float MaxX_Adder;
    // Use this for initialization
    void Start()
    {
        Cameraman = GetComponent<Character_Follow>();
        BaseMinX = Cameraman.MinX;
        BaseMaxX = Cameraman.MaxX;
        BaseMinY = Cameraman.MinY;
        BaseMaxY = Cameraman.MaxY;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        OffsetterHelperM();
    }

    private void OffsetterHelperM()
    {
        if(Cameraman.CurrentStates == Character_Follow.CameraStates.FollowingPlayer)
        {
            // MinX and MaxX serve as the marker that the bounds are already set, so they are rewritten
            // only when the mode changes.
            if(Cameraman.MaxX != BaseMaxX || Cameraman.MinX != BaseMinX)
            {
                Cameraman.MinX = BaseMinX;
                Cameraman.MinY = BaseMinY;
                Cameraman.MaxY = BaseMaxY;
                Cameraman.MaxX = BaseMaxX;
            }
        }
        else if(Cameraman.CurrentStates == Character_Follow.CameraStates.FollowingOther)
        {
            if(Cameraman.MaxX != BaseMaxX + MaxX_Adder || Cameraman.MinX != BaseMinX - MinX_Adder)
            {
                // Base limits of -10 to 10 with adders of 3 and 5 give -13 to 15.
                Cameraman.MinX = BaseMinX - MinX_Adder;
                Cameraman.MinY = BaseMinY;
                Cameraman.MaxY = BaseMaxY;
                Cameraman.MaxX = BaseMaxX + MaxX_Adder;
            }
        }

    }
}
