/*
 * Points an arrow sprite at a chosen object and makes it bob back and forth on the line between
 * its start point and that object. MakeShowM places the arrow at an offset along the target's
 * local right and up axes, turns it to face the target, starts a timed cycle and sets it Active.
 * Update then runs WaningM each frame until StopMeM parks the arrow at IdlePos. The Values list is
 * shared tuning and scratch storage read by fixed index, so it needs at least nine entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutArrowFabScr : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Awake, so the size multiplier in MakeShowM always applies to the prefab's
    /// own scale and never compounds over repeated calls.
    /// </summary>
    private Vector3 SizerHolder;
    public Vector3 IdlePos;
    public GameObject TargetObjt;
    private Vector3 ShowPos;
    private Vector3 StartPos;
    private Vector3 TargetPos;
    public AnimationCurve Curver;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public enum Staters
    {
        Inactive,
        Active
    }
    public Staters CurrState;

    private void Awake()
    {
        SizerHolder = transform.localScale;
    } //END OF 'Awake()'

    // Start is called before the first frame update
    void Start()
    {
        transform.position= IdlePos;
        CurrState = Staters.Inactive;
    } //END OF 'Start()'

    // Update is called once per frame
    void Update()
    {
        if (CurrState == Staters.Active)
        {
            WaningM();
        } //END OF 'if()'
    } //END OF 'Update()'

    public void StopMeM()
    {
        transform.position = IdlePos;
        CurrState = Staters.Inactive;
    } //END OF 'StopMeM()'

    private void WaningM()
    {
        // Index 2 holds the current time, 1 the cycle start and 0 the cycle end; once now passes
        // the end, a new cycle of length Values[6] starts from now.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
        }
        else
        {
            // Progress t runs from 0 to 1 over the cycle, and the curve value times Values[4]
            // pushes the arrow out from StartPos, away from the target. Example: StartPos (2,0),
            // ShowPos (0,0), factor 0.5 and curve 1 give TargetPos (3,0).
            Values[7].ParamValue = Mathf.InverseLerp(Values[1].ParamValue,
                Values[0].ParamValue, Values[2].ParamValue);

            TargetPos = StartPos - ShowPos;
            Values[5].ParamValue = Values[4].ParamValue * Curver.
                Evaluate(Values[7].ParamValue);
            TargetPos *= Values[5].ParamValue;
            TargetPos += StartPos;
            // Values[8] is a per-frame lerp fraction, so the arrow eases toward TargetPos instead
            // of snapping to it.
            transform.position = Vector3.Lerp(transform.position, TargetPos,
                Values[8].ParamValue);
        } //END OF 'if-else()'
    } //END OF 'WaningM()'

    public void MakeShowM(GameObject ToShowObjt, Vector2 Offset, float SizerMaker)
    {
        transform.localScale = SizerMaker * SizerHolder;
        TargetObjt = ToShowObjt;
        ShowPos = ToShowObjt.transform.position;
        ShowPos.z = Values[3].ParamValue;

        StartPos = ShowPos + (ToShowObjt.transform.right * Offset.x) +
            (ToShowObjt.transform.up * Offset.y);
        transform.position= StartPos;

        float Acky = ShowPos.x - StartPos.x;
        // Angle from StartPos toward the target in degrees, moved into 0..360. Offset (0,1) on an
        // unrotated target puts StartPos above it, so atan2(-1,0) gives -90, stored as 270, and
        // the arrow's +x points down at the target.
        float U = Mathf.Atan2(ShowPos.y - StartPos.y, Acky) * Mathf.Rad2Deg;
        if (U < 0)
        {
            U += 360;
        }
        transform.rotation = Quaternion.Euler(0, 0, U);

        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;

        CurrState = Staters.Active;
    } //END OF 'MakeShowM(O., V., F.)'

    public void MakeShowM(GameObject ToShowObjt, Vector2 Offset)
    {
        // Same setup as the scaled overload, but it restores the scale cached in Awake.
        transform.localScale = SizerHolder;
        TargetObjt = ToShowObjt;
        ShowPos = ToShowObjt.transform.position;
        ShowPos.z = Values[3].ParamValue;

        StartPos = ShowPos + (ToShowObjt.transform.right * Offset.x) +
            (ToShowObjt.transform.up * Offset.y);
        transform.position= StartPos;

        float Acky = ShowPos.x - StartPos.x;
        float U = Mathf.Atan2(ShowPos.y - StartPos.y, Acky) * Mathf.Rad2Deg;
        if (U < 0)
        {
            U += 360;
        }
        transform.rotation = Quaternion.Euler(0, 0, U);

        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;

        CurrState = Staters.Active;
    } //END OF 'MakeShowM(O., V.)'
} //END OF FILE
