/*
 * Turns on a set of objects when a target comes within a 2D radius of this object. It runs a
 * three-state machine each frame. Inactive waits for the target to come in range and then enables
 * the objects. Active waits for a re-enter delay. InactiveInRange waits until the target leaves
 * the radius before arming again, so a target that stays close does not retrigger. SingleDetect
 * disables the component after the first hit, while LoopDetect cycles through the states. The
 * target is found by player search or by name, or it is set in the Inspector. Only Start turns the
 * objects off; nothing here switches them off again after detection.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjtAblerOnProximityScr : MonoBehaviour
{
    /// <summary>
    /// Needs at least five entries, indexed as listed below, because they are read without bounds
    /// checks.
    /// </summary>
    public List<FloatsBuilder> Values = new();
    //0: LastTime
    //1: PreviousTime
    //2: CurrentTime
    //3: Distance
    //4: WaitForReEnterTimer
    public string SpecificName;
    public GameObject DetectableObjt;
    public GameObject[] ActivatingObjts; //things we are controling
    public DetectTypes DetectType;
    public DetectionForms DetectForm;
    public DetectionStates DetectionState;
    readonly PlayerTrackingFunctions Trackingtong = new();

    public enum DetectTypes
    {
        PlayerDetect,
        SpecificOtherDetect,
        SettedDetect
    }

    public enum DetectionForms
    {
        SingleDetect,
        LoopDetect
    }

    public enum DetectionStates
    {
        Inactive,
        Active,
        InactiveInRange
    }

    /// <summary>
    /// Starts with every controlled object off, so the objects appear only after detection.
    /// </summary>
    void Start()
    {
        Trackingtong.ObjectCheckDisabler(ActivatingObjts);
        DetectionState = DetectionStates.Inactive;
    }

    void Update()
    {
        // Fills the target before the state logic runs, so detection can begin on the frame the
        // target first exists.
        DetectObjtFillerM();

        switch (DetectionState)
        {
            case DetectionStates.Inactive:
                {
                    DetectionM();
                }
                break;
            case DetectionStates.Active:
                {
                    ActiveM();
                }
                break;
            case DetectionStates.InactiveInRange:
                {
                    InactiveInRangeM();
                }
                break;
        }
    }

    void InactiveInRangeM()
    {
        if (DetectableObjt == null)
        {
            DetectionState = DetectionStates.Inactive;
            return;
        }

        Vector2 Obstacle = new(transform.position.x, transform.position.y);
        Vector2 PlayerPoint = new(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);

        // Leaving the radius is judged on x and y only, with the same Distance value as entry, so
        // the object re-arms as soon as the target is strictly farther than Values[3].
        if (Vector2.Distance(Obstacle, PlayerPoint) > Values[3].ParamValue)
            DetectionState = DetectionStates.Inactive;
    }

    void ActiveM()
    {
        Values[2].ParamValue = Time.time;

        // Only LoopDetect reaches this, because SingleDetect disables the component in the same
        // frame it turns Active.
        if (Values[2].ParamValue > Values[0].ParamValue)
            DetectionState = DetectionStates.InactiveInRange;
    }

    void DetectionM()
    {
        if (DetectableObjt != null)
        {
            Vector2 Obstacle = new(transform.position.x, transform.position.y);
            Vector2 PlayerPoint = new(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);

            // The range is inclusive and ignores z. For example, with Values[3] at 5, a target 5
            // units away on the plane triggers.
            if (Vector2.Distance(Obstacle, PlayerPoint) <= Values[3].ParamValue)
            {
                Trackingtong.ObjectCheckEnabler(ActivatingObjts);
                switch (DetectForm)
                {
                    case DetectionForms.SingleDetect:
                        {
                            DetectionState = DetectionStates.Active;
                            // Disabling stops Update, so the state machine freezes in Active and
                            // the objects stay on.
                            this.enabled = false;
                        }
                        break;
                    case DetectionForms.LoopDetect:
                        {
                            Values[2].ParamValue = Time.time;
                            Values[1].ParamValue = Values[2].ParamValue;
                            // Sets the deadline. For example, Time.time 10 and Values[4] 3 give
                            // Values[0] 13, so ActiveM moves to InactiveInRange on the first frame
                            // after 13 seconds.
                            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
                            DetectionState = DetectionStates.Active;
                        }
                        break;
                }
            }
        }
    }

    void DetectObjtFillerM()
    {
        switch (DetectType)
        {
            case DetectTypes.PlayerDetect:
                {
                    // The lookup repeats only while the reference is null; once a target is found
                    // it is kept until it is destroyed.
                    if (DetectableObjt == null)
                    {
                        Trackingtong.PlayerFindingMethod2(ref DetectableObjt);
                    }
                }
                break;
            case DetectTypes.SpecificOtherDetect:
                {
                    if (DetectableObjt == null)
                    {
                        DetectableObjt = GameObject.Find(SpecificName);
                    }
                }
                break;
            // SettedDetect relies on the Inspector reference; while it is null, DetectionM does
            // nothing.
            case DetectTypes.SettedDetect:
                break;
        }
        
    }
}
