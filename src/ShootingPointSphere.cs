/*
 * Drives an orb sprite placed under a boss hand. Each frame it picks a target scale from the
 * hand's facing and eases toward it, turns the orb toward the main camera while spinning it about
 * z, and sorts it against the hand sprite. The states run Growing, then Idling, where a curve
 * pulses the target, then Shrinking, which pulls the target to zero and deactivates the object
 * once it is nearly gone. OnEnable resets scale, state and spin direction, so the object can be
 * reused by disabling and re-enabling it.
 */
using UnityEngine;

public class ShootingPointSphere : MonoBehaviour
{
    private PuzzleHandFightScr HandScr;
    private tk2dSprite HandSprite, Spritter;

    public Vector3 FrontSizer, SideSizer;
    public float GrowSpeed, ShrinkSpeed, RottingSpeed, IdleResizer, CurveTime;
    /// <summary>
    /// RottHolder is the accumulated spin in degrees; StartTimeHolder and MaxTimeHolder bound the
    /// current pulse window in Time.time seconds.
    /// </summary>
    private float RottHolder, StartTimeHolder, MaxTimeHolder;
    public AnimationCurve IdleWoomCurve;
    public AudioClip IdleSound;
    public Staters CurrState;
    public Rotters Rotter;
    public enum Rotters
    {
        ToLeft,
        ToRight
    }
    public enum Staters
    {
        Growing,
        Idling,
        Shrinking
    }

    private Transform CameraMan, Former;
    private Vector3 Syzter;

    // Use this for initialization
    void OnEnable()
    {
        if (HandScr == null)
        {
            // The hand script may be on this object or any parent, and these references are looked
            // up only on the first enable and then kept.
            HandScr = GetComponentInParent<PuzzleHandFightScr>();
            HandSprite = HandScr.gameObject.GetComponent<tk2dSprite>();
            Spritter = GetComponent<tk2dSprite>();
        }
        if (CameraMan == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").transform;
        }
        transform.localScale = Vector3.zero;
        GetComponent<tk2dSpriteAnimator>().Play();
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        CurrState = Staters.Growing;
        // Range(0, 1000) returns 0 to 999, so 501 of the 1000 values (0 to 500) pick ToLeft.
        if (UnityEngine.Random.Range(0, 1000) <= 500)
        {
            Rotter = Rotters.ToLeft;
        }
        else
        {
            Rotter = Rotters.ToRight;
        }
    }

    // Update is called once per frame
    void Update()
    {
        SizerM();
        RottingM();
        SetRenderQueueM();
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;

            case Staters.Idling:
                IdlingM();
                break;

            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }
    void SetRenderQueueM()
    {
        switch (HandScr.FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                // When the hand faces away from the camera, the orb gets a sorting order one below
                // the hand. Every other facing uses the hand's own order.
                Spritter.SortingOrder = HandSprite.SortingOrder - 1;
                break;

            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                Spritter.SortingOrder = HandSprite.SortingOrder;
                break;

            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                Spritter.SortingOrder = HandSprite.SortingOrder;
                break;

            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                Spritter.SortingOrder = HandSprite.SortingOrder;
                break;
        }
    }
    void ShrinkingM()
    {

        // In Shrinking the target is zero, so this fires once x reaches 0.05 or less; it stops the
        // looping idle sound before deactivating.
        if (transform.localScale.x <= Syzter.x + 0.05f)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            gameObject.SetActive(false);
        }
    }
    void IdlingM()
    {
        float TimeHolder = Time.time;
        if (TimeHolder > MaxTimeHolder)
        {

            // When a window ends, a new one of CurveTime seconds starts now, so the pulse curve
            // repeats.
            StartTimeHolder = TimeHolder;
            MaxTimeHolder = StartTimeHolder + CurveTime;
        }
    }
    void GrowingM()
    {

        // Idling starts within 0.25 of the target width: with FrontSizer.x = 1 the switch comes at
        // 0.75, and the remaining growth then eases at ShrinkSpeed.
        if (transform.localScale.x >= Syzter.x - 0.25f)
        {
            CurrState = Staters.Idling;
        }
    }
    void RottingM()
    {

        // Former is this same transform, so LookAt turns the orb itself and the next line reads
        // the fresh look angles.
        Former = transform;
        Former.LookAt(CameraMan);

        // The z angle becomes the look roll plus RottHolder, so the spin sits on top of the
        // camera-facing pose; RottHolder advances afterwards and takes effect next frame.
        transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + RottHolder);
        switch (Rotter)
        {
            case Rotters.ToLeft:
                RottHolder -= RottingSpeed * Time.deltaTime;
                break;

            case Rotters.ToRight:
                RottHolder += RottingSpeed * Time.deltaTime;
                break;
        }
    }
    void SizerM()
    {
        if (CurrState != Staters.Shrinking)
        {
            switch (HandScr.FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                    Syzter = FrontSizer;
                    break;

                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                    Syzter = FrontSizer;
                    break;

                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    Syzter = SideSizer;
                    break;

                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    Syzter = SideSizer;
                    break;
            }
            if (CurrState == Staters.Idling)
            {
                float TimeHolder = Time.time;
                if (TimeHolder >= StartTimeHolder)
                {
                    // InverseLerp clamps to 0..1. With FrontSizer (1,1,1), IdleResizer 0.2 and a
                    // curve value of 0.5 at mid-window, the target is (1.1,1.1,1.1).
                    float PercentageTime = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, TimeHolder);
                    Syzter += new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(PercentageTime);
                }
            }
        }
        else
        {
            Syzter = Vector3.zero;
        }
        SizeLerperM(Syzter);
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 input = transform.localScale;
        // Each frame moves a fixed fraction of the remaining distance. With GrowSpeed 0.1 going
        // from 0 toward 1, x becomes 0.1, then 0.19, then 0.271.
        if (input != FeedVect)
        {
            switch (CurrState)
            {
                case Staters.Growing:
                    input = Vector3.Lerp(input, FeedVect, GrowSpeed);
                    break;

                default:
                    input = Vector3.Lerp(input, FeedVect, ShrinkSpeed);
                    break;
            }
            transform.localScale = input;
        }
    }

}
