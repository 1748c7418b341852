/*
 * Moves a background layer against the camera. Horizontally, once the camera leaves a dead zone of
 * ±Offsetter around its last recorded x, the layer slides the opposite way at a fixed MoveSpeed,
 * and that x is re-recorded. Vertically, it offsets the layer from its starting height in
 * proportion to how far the camera is from FixedY, in a direction chosen by MoverY.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackGroundMovement : MonoBehaviour
{
    //RegularFields

    public GameObject Playerote;
    public float Offsetter;

    private float CurrPosX;
    private float PrePos;

    private bool lefter = false;
    private bool righter = false;
    public float MoveSpeed;

    public float CurrPosYs;
    public float FixedY;
    private float StartingY;

    public float CameraOffsetY;
    public float ObjectOffsetY;

    public enum TypeOfMovementY{ Fixed ,Front, Back }
    public TypeOfMovementY MoverY;

    private float DifferY = 0.002f;
    private float TemperY;

    // Start is called before the first frame update
    void Start()
    {
        StartingY = this.transform.position.y;

        CurrPosX = 0;
        PrePos = 0;

        // Overrides any Playerote set in the Inspector; if no object is named "Main Camera", Find
        // returns null and the next line throws.
        Playerote = GameObject.Find("Main Camera");     //Set main camera as player OR THE camera you want to be followed

        CurrPosX = Playerote.transform.position.x;      //Get Player X
        PrePos = CurrPosX;                              //Set/instantiate PrePos's value to currStart

    }

    // Update is called once per frame
    void Update()
    {
        ParallaxingMethodX();               //Parallaxing method coded in empty make it easier to call

        ParallaxingMethodY();
    }

    private void ParallaxingMethodX()
    {
        CurrPosX = Playerote.transform.position.x;      //Update Player's X

        // A camera x exactly on either margin matches no branch and keeps the previous frame's
        // flags.
        if (CurrPosX < PrePos - Offsetter)              //If Player's X lower than prepos marge
        {
            lefter = true;
            righter = false;
        }
        else if (CurrPosX > PrePos + Offsetter)         //If Player's X greater than PrePos Upper Marge
        {
            lefter = false;
            righter = true;
        }
        else
        {
            if (CurrPosX > PrePos - Offsetter && CurrPosX < PrePos + Offsetter)         //IF X is within the PosMarge
            {
                lefter = false;
                righter = false;
            }
        }

        if (righter)                                                            //Move Object if player is right  
        {
            // The step depends on time, not on how far the camera moved: with MoveSpeed 2 and a
            // 0.016 s frame, the layer shifts 0.032 units.
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed, Space.World);
            PrePos = CurrPosX;
        }

        if (lefter)                                                             //Move Object if player is left
        {
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed, Space.World);
            PrePos = CurrPosX;
        }
    }

    /// <summary>
    /// InverseLerp clamps to 0..1, so the offset never exceeds ObjectOffsetY. With FixedY 0,
    /// CameraOffsetY 10 and camera y 5, the fraction is 0.5. Back then sets StartingY + 0.5 ×
    /// ObjectOffsetY, and Front sets StartingY - 0.5 × ObjectOffsetY. Below FixedY the signs swap.
    /// A CameraOffsetY of 0 makes InverseLerp return 0, keeping the layer at StartingY.
    /// </summary>
    private void ParallaxingMethodY()
    {
        CurrPosYs = Playerote.transform.position.y;

        switch (MoverY)
        {
            case TypeOfMovementY.Back:
                if (CurrPosYs >= FixedY)
                {
                    TemperY = StartingY + (ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY + CameraOffsetY, CurrPosYs));
                }
                else if (CurrPosYs < FixedY)
                {
                    TemperY = StartingY - (ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY - CameraOffsetY, CurrPosYs));
                }

                this.transform.position = new Vector3(this.transform.position.x, TemperY, this.transform.position.z);

                break;
            case TypeOfMovementY.Front:
                if (CurrPosYs >= FixedY)
                {
                    TemperY = StartingY - (ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY + CameraOffsetY, CurrPosYs));
                }
                else if (CurrPosYs < FixedY)
                {
                    TemperY = StartingY + (ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY - CameraOffsetY, CurrPosYs));
                }

                this.transform.position = new Vector3(this.transform.position.x, TemperY, this.transform.position.z);

                break;
            case TypeOfMovementY.Fixed:
                break;
        }

    }
}
