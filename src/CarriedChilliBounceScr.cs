/*
 * Bobs the object's local y around its starting height by CurveOffset times the curve value,
 * replaying the curve every CurveTime seconds.
 */
using UnityEngine;

public class CarriedChilliBounceScr : MonoBehaviour
{
    private float StartTime;
    private float MaxTime;
    public float CurveTime;

    public float CurveOffset;

    public AnimationCurve Curver;

    private float Yolder;

    void Start()
    {
        Yolder = transform.localPosition.y;
        StartTime = Time.time;
        MaxTime = StartTime + CurveTime;
    }

    void Update()
    {
        // On wrap, this frame skips moving the object.
        if (Time.time > MaxTime)
        {
            StartTime = Time.time;
            MaxTime = StartTime + CurveTime;
            return;
        }
        // Curve input runs from 0 to 1 across each cycle; for example, with a CurveTime of 2, 1.5s
        // into the cycle gives 0.75.
        transform.localPosition = new Vector3(transform.localPosition.x, Yolder + CurveOffset * Curver.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time)), transform.localPosition.z);
    }
}
