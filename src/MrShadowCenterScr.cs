/*
 * Swings this object about its z axis between -MaxRott and MaxRott and moves it along with the
 * angle. Awake derives the negative limits. OnEnable picks a random speed, direction, starting
 * angle and two deadlines. Each Update caches the time in Tir, then rotates, checks the direction
 * and speed deadlines, and places the object. Direction reverses when a limit is reached or when
 * its random deadline passes. The speed is re-rolled on its own deadline.
 */
using System;
using UnityEngine;

public class MrShadowCenterScr : MonoBehaviour {
    public Vector3 CenterPos;
    public Vector3 SideRightPos;

    public float MinRottSpeed;
    public float MaxRottSpeed;
    private float RottSpeed;

    public float MinSpeedTime;
    public float MaxSpeedTime;
    private float MaxTimeHolder;

    private float MinStartRott;
    public float MaxStartRott;

    public float MinRottTime;
    public float MaxRottTime;
    private float MaxRottTimeHolder;

    private float MinRott;
    public float MaxRott;

    private float Tir;
    public enum RottDirs { RottLeft, RottRight }
    private RottDirs RottDir;

    private void Awake() {
        // Negating the public maxima makes the start range and swing range symmetric around zero.
        MinStartRott = -MaxStartRott;
        MinRott = -MaxRott;
    }

    private void OnEnable() {
        StarterM();
    }

    // Update is called once per frame
    void Update() {
        Tir = Time.time;
        RotterM();
        RottTimeDetectM();
        RottSpeedTimeM();
        PosHandlerM();
    }

    private void PosHandlerM() {
        float TempLerp = 0;
        // eulerAngles.z lies in [0, 360), so the next step makes it signed: 350 becomes -10.
        float TempT = transform.localRotation.eulerAngles.z;

        if (TempT > 180)
            TempT -= 360;

        if (TempT >= 0) {
            // InverseLerp clamps to [0, 1]. With MaxRott 30 and an angle of 15, the object sits
            // halfway to SideRightPos, and any overshoot stays at SideRightPos.
            TempLerp = Mathf.InverseLerp(0, MaxRott, TempT);
            transform.localPosition = Vector3.Lerp(CenterPos, SideRightPos, TempLerp);
        } else if (TempT < 0) {
            // Negative angles move toward SideRightPos mirrored in x. With MinRott -30, an angle
            // of -15 also gives 0.5.
            TempLerp = Mathf.InverseLerp(0, MinRott, TempT);
            transform.localPosition = Vector3.Lerp(CenterPos, new Vector3(-SideRightPos.x, SideRightPos.y, SideRightPos.z), TempLerp);
        }

    }

    private void RottSpeedTimeM() {
        // This timer is independent of the direction timer, so speed can change mid-swing.
        if (Tir > MaxTimeHolder) {
            RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);
            MaxTimeHolder = Tir + UnityEngine.Random.Range(MinSpeedTime, MaxSpeedTime);
        }
    }

    private void RottTimeDetectM() {
        if (Tir > MaxRottTimeHolder) {
            SwitchRottM();
        }
    }

    private void RotterM() {
        float TempT = transform.localRotation.eulerAngles.z;

        if (TempT > 180)
            TempT -= 360;

        switch (RottDir) {
            case RottDirs.RottLeft:
            transform.Rotate(Vector3.back * RottSpeed * Time.deltaTime);
            // The angle was read before this frame's rotation, so the limit is checked one step
            // late and can be slightly overshot.
            if(TempT <= MinRott) {
                    SwitchRottM();
                }
                break;
            case RottDirs.RottRight:
            transform.Rotate(Vector3.forward * RottSpeed * Time.deltaTime);
            if (TempT >= MaxRott) {
                SwitchRottM();
            }
            break;

        }

    }

    private void SwitchRottM() {
        switch (RottDir) {
            case RottDirs.RottLeft:
            RottDir = RottDirs.RottRight;
            break;
            case RottDirs.RottRight:
            RottDir = RottDirs.RottLeft;
            break;
        }
        // Both the limit path and the timer path reset this deadline, so each reversal starts a
        // fresh random interval.
        MaxRottTimeHolder = Tir + UnityEngine.Random.Range(MinRottTime, MaxRottTime);
    }
    
    private void StarterM() {
        Tir = Time.time;
        MaxRottTimeHolder = Tir + UnityEngine.Random.Range(MinRottTime, MaxRottTime);
        MaxTimeHolder = Tir + UnityEngine.Random.Range(MinSpeedTime, MaxSpeedTime);
        RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);

        // Integer Range excludes 40000, so 0 to 19999 out of 40000 values gives each direction an
        // exact half chance.
        if (UnityEngine.Random.Range(0, 40000) < 20000) {
            RottDir = RottDirs.RottLeft;
        } else
            RottDir = RottDirs.RottRight;

        transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(MinStartRott, MaxStartRott));
    }


}
