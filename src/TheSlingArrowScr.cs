/*
 * Moves and turns an arrow sprite around a point next to an anchor sprite, steered each frame by
 * directional input. Each Update runs a fixed chain: it finds the center from the anchor's
 * position and facing, updates the two weights Lerper1 and Lerper2 from input, mirrors the
 * offset's x to the facing, places the arrow at a fixed distance from the center, rotates it, and
 * then makes it opaque. The input, position and rotation steps all share the weights, which are
 * clamped to 0..1 when input changes them. OnEnable hides the sprite and picks a random up or down
 * mode with a time window around the current time. Explorer is looked up lazily, and until it is
 * found the input and rotation steps only retry that lookup.
 */
using UnityEngine;

public class TheSlingArrowScr : MonoBehaviour
{
    private Explore_Movement Explorer;
    /// <summary>
    /// The arrow's own sprite, cached in Awake; its alpha is set to 0 on enable and disable and
    /// back to 1 at the end of each Update.
    /// </summary>
    private tk2dSprite Spritter;

    /// <summary>
    /// Must be assigned; its FlipX picks the mirrored branch in every step, and its GameObject
    /// becomes the range object on the first enable.
    /// </summary>
    public tk2dSprite AnchorSpritter;
    private GameObject TheRangeObjt;
    private Vector3 TheCenterPos;

    /// <summary>
    /// Rate per second at which held keys move the weights in mouse and key mode; it is multiplied
    /// by Time.deltaTime.
    /// </summary>
    public float PerPressLerper;
    public Vector3 OffsetValues;
    /// <summary>
    /// The arrow always sits exactly this far from the center, except when the weighted offset is
    /// zero: the normalized direction is then zero and the arrow lands on the center.
    /// </summary>
    public float DistanceFromCenter;
    /// <summary>
    /// Largest z rotation in degrees in mouse and key mode, reached when Lerper1 is 1.
    /// </summary>
    public float MaxRott;
    /// <summary>
    /// Lerper1 scales the horizontal offset and Lerper2 the vertical one; both start at 0.5 only on
    /// the first enable, and later enables keep the previous values.
    /// </summary>
    public float Lerper1;
    public float Lerper2;

    private float Tir;

    public enum Modes { GoingUp, GoingDown };
    private float Aver;
    private bool Started;
    public float Timer;
    private float MinTime;
    private float MaxTime;
    public float RangeCenterOffsetX;
    public float RangeCenterOffsetY;
    /// <summary>
    /// Interpolant passed to Mathf.SmoothStep, which eases it: 0.15 becomes 0.15²·(3−2·0.15) ≈
    /// 0.061, so each frame closes about 6% of the gap to the stick value.
    /// </summary>
    private float StepSpeed = 0.15f;
    public Modes Stater;
    /// <summary>
    /// Compared against the squared length of the weight pair when a controller is used; below it
    /// the angle stays 0.
    /// </summary>
    public float MagnitudeThresh;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    void Awake()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    void OnEnable()
    {
        if (Started == false)
        {
            Lerper1 = 0.5f;
            Lerper2 = 0.5f;
            Started = true;
        }

        // Kept hidden until the first Update has placed the arrow and raised its alpha.
        SetSpritterAlphaAt(0f);

        if (TheRangeObjt == null)
        {
            TheRangeObjt = AnchorSpritter.gameObject;
        }

        Tir = Time.time;

        // Range(0, 10000) returns 0..9999, so half the values fall below 5000, which gives an even
        // chance of each mode.
        if (UnityEngine.Random.Range(0, 10000) < 5000)
        {
            Stater = Modes.GoingUp;
        }
        else
        {
            Stater = Modes.GoingDown;
        }

        // Builds a window around now; for example, with Timer 2 and both weights at 0.5, MinTime
        // is Tir−1 and MaxTime is Tir+1. GoingDown swaps which weight scales each side.
        switch (Stater)
        {
            case Modes.GoingUp:
                MaxTime = Tir + Timer * Lerper1;
                MinTime = Tir - Timer * Lerper2;
                break;
            case Modes.GoingDown:
                MaxTime = Tir + Timer * Lerper2;
                MinTime = Tir - Timer * Lerper1;
                break;
        }
    }

    void OnDisable()
    {
        SetSpritterAlphaAt(0f);
    }

    void Update()
    {
        UberM();
    }

    private void SetSpritterAlphaAt(float To)
    {
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, To);
    }

    /// <summary>
    /// The order matters: the center must exist before the position, and the weights before the
    /// offset, position and rotation. Alpha comes last so the arrow only shows once it has been
    /// placed.
    /// </summary>
    private void UberM()
    {
        RangeCenterFinderM();
        NewLerperSetterM();
        OffsetSetterM();
        PosSetterM();
        RottSetterM();

        AplhaCheckerM();
    }

    private void AplhaCheckerM()
    {
        if (Spritter.color.a < 1f)
        {
            SetSpritterAlphaAt(1f);
        }
    }

    /// <summary>
    /// The center is shifted by RangeCenterOffsetX toward the anchor's facing, meaning left when
    /// flipped, and always by RangeCenterOffsetY upward.
    /// </summary>
    private void RangeCenterFinderM()
    {
        Vector3 BasePos = TheRangeObjt.transform.position;

        if (AnchorSpritter.FlipX == true)
        {
            TheCenterPos = new Vector3(BasePos.x - RangeCenterOffsetX, BasePos.y + RangeCenterOffsetY, BasePos.z);
        }
        else if (AnchorSpritter.FlipX == false)
        {
            TheCenterPos = new Vector3(BasePos.x + RangeCenterOffsetX, BasePos.y + RangeCenterOffsetY, BasePos.z);
        }
    }

    /// <summary>
    /// In mouse and key mode the sign of OffsetValues.x, which OffsetSetterM has just matched to
    /// the facing, picks the tilt direction; for example, with MaxRott 60, Lerper1 0.5 and a
    /// positive x the angle is −30.
    /// </summary>
    private void RottSetterM()
    {
        if (Explorer != null)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:

                    if (OffsetValues.x > 0f)
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -MaxRott, Lerper1));
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, MaxRott, Lerper1));
                    }
                    break;
                // With a controller the weights are read as a vector (x, y). Unflipped, Atan2(−x,
                // y) gives 0° for (0, 1) and −90° for (1, 0); flipped, it uses +x to mirror that.
                // If both weights are 0, or the vector is shorter than the threshold, the angle
                // resets to 0.
                case Explore_Movement.InputType.PcController:
                    {

                        float TheX = Lerper1;
                        float TheY = Lerper2;

                        float Angle = 0f;

                        switch (AnchorSpritter.FlipX)
                        {
                            case false:

                                if (TheX > 0f || TheY > 0f)
                                {

                                    if (TheY <= 0f)
                                    {
                                        TheY = 0f;
                                    }

                                    Vector2 offCenter = new Vector2(TheX, TheY);
                                    if (offCenter.sqrMagnitude >= MagnitudeThresh)
                                    {
                                        Angle = Mathf.Atan2(-TheX, TheY) * Mathf.Rad2Deg;
                                    }
                                }
                                break;
                            case true:

                                if (TheX > 0f || TheY > 0f)
                                {
                                    if (TheY < 0f)
                                    {
                                        TheY = 0f;
                                    }

                                    Vector2 offCenter = new Vector2(TheX, TheY);
                                    if (offCenter.sqrMagnitude >= MagnitudeThresh)
                                    {
                                        Angle = Mathf.Atan2(TheX, TheY) * Mathf.Rad2Deg;
                                    }
                                }
                                break;
                        }

                        transform.rotation = Quaternion.Euler(0f, 0f, Angle);
                    }
                    break;
            }
        }
        else
        {
            // Until Explorer is found, the rotation is left as it was and the lookup is retried
            // every frame.
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
    }

    /// <summary>
    /// Example: with OffsetValues (2, 1, 0) and both weights at 0.5, the raw offset is (1, 0.5, 0),
    /// its direction is about (0.894, 0.447, 0), and a DistanceFromCenter of 3 gives about (2.68,
    /// 1.34, 0). OffsetValues.z is added unweighted and tilts the direction.
    /// </summary>
    private void PosSetterM()
    {
        Vector3 RealPos;

        RealPos = new Vector3();

        RealPos = TheCenterPos + new Vector3(OffsetValues.x * Lerper1, OffsetValues.y * Lerper2, OffsetValues.z);

        float TheDist = Vector3.Distance(TheCenterPos, RealPos);
        Vector3 NormDir = (RealPos - TheCenterPos).normalized;
        RealPos = TheCenterPos + NormDir * DistanceFromCenter;

        transform.position = RealPos;
    }

    /// <summary>
    /// Keeps the stored OffsetValues.x positive when unflipped and negative when flipped, writing
    /// the change back to the field.
    /// </summary>
    private void OffsetSetterM()
    {
        switch (AnchorSpritter.FlipX)
        {
            case false:

                if (OffsetValues.x < 0f)
                {
                    OffsetValues = new Vector3(-OffsetValues.x, OffsetValues.y, OffsetValues.z);
                }
                break;
            case true:

                if (OffsetValues.x > 0f)
                {
                    OffsetValues = new Vector3(-OffsetValues.x, OffsetValues.y, OffsetValues.z);
                }
                break;
        }
    }

    private void NewLerperSetterM()
    {
        if (Explorer != null)
        {
            float TheX = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x;
            float TheY = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;

            switch (Explorer.CurrentInput)
            {
                // Each key axis becomes −1, 0 or +1, and the horizontal axis is mirrored when
                // flipped. Horizontal input moves weight from Lerper2 to Lerper1 and vertical
                // input moves it back, so the sum stays fixed until clamping. Example:
                // PerPressLerper 1, deltaTime 0.02 and forward held takes 0.5/0.5 to 0.52/0.48.
                case Explore_Movement.InputType.MouseAndKey:

                    float ALerper1 = 0f;
                    float ALerper2 = 0f;

                    switch (AnchorSpritter.FlipX)
                    {
                        case false:

                            if (TheX > 0f)
                            {
                                ALerper1 = 1f;
                            }
                            else if (TheX < 0f)
                            {
                                ALerper1 = -1f;
                            }
                            if (TheY < 0f)
                            {
                                ALerper2 = -1f;
                            }
                            else if (TheY > 0f)
                            {
                                ALerper2 = 1f;
                            }
                            break;
                        case true:

                            if (TheX < 0f)
                            {
                                ALerper1 = 1f;
                            }
                            else if (TheX > 0f)
                            {
                                ALerper1 = -1f;
                            }
                            if (TheY < 0f)
                            {
                                ALerper2 = -1f;
                            }
                            else if (TheY > 0f)
                            {
                                ALerper2 = 1f;
                            }
                            break;
                    }

                    Lerper1 = Lerper1 + ALerper1 * PerPressLerper * Time.deltaTime;
                    Lerper2 = Lerper2 - ALerper1 * PerPressLerper * Time.deltaTime;

                    Lerper2 = Lerper2 + ALerper2 * PerPressLerper * Time.deltaTime;
                    Lerper1 = Lerper1 - ALerper2 * PerPressLerper * Time.deltaTime;

                    Lerper1 = Mathf.Clamp(Lerper1, 0f, 1f);
                    Lerper2 = Mathf.Clamp(Lerper2, 0f, 1f);
                    break;
                // Stick values ease the weights toward x and y, with x negated when flipped. They
                // update only while the stick points forward or up, and hold otherwise; negative
                // targets clamp to 0.
                case Explore_Movement.InputType.PcController:
                    {

                        switch (AnchorSpritter.FlipX)
                        {
                            case false:

                                if (TheX > 0f || TheY > 0f)
                                {
                                    Lerper1 = Mathf.Clamp(Mathf.SmoothStep(Lerper1, TheX, StepSpeed), 0f, 1f);
                                    Lerper2 = Mathf.Clamp(Mathf.SmoothStep(Lerper2, TheY, StepSpeed), 0f, 1f);
                                }
                                break;
                            case true:

                                if (TheX < 0f || TheY > 0f)
                                {
                                    Lerper1 = Mathf.Clamp(Mathf.SmoothStep(Lerper1, -TheX, StepSpeed), 0f, 1f);
                                    Lerper2 = Mathf.Clamp(Mathf.SmoothStep(Lerper2, TheY, StepSpeed), 0f, 1f);
                                }
                                break;
                        }
                    }
                    break;
            }
        }
        else
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
    }

    /// <summary>
    /// Makes the pair sum to 1 around their mean, keeping the larger side larger; for example, 0.8
    /// and 0.4 give a mean of 0.6, so the result is 0.6 and 0.4.
    /// </summary>
    private void LerpersFixerM()
    {
        Aver = (Lerper1 + Lerper2) / 2f;

        if (Lerper1 > Lerper2)
        {
            Lerper1 = Aver;
            Lerper2 = 1f - Aver;
        }
        else
        {
            Lerper2 = Aver;
            Lerper1 = 1f - Aver;
        }
    }

    /// <summary>
    /// Sets the weights from the fraction of the window that has passed at Tir; for example,
    /// MinTime 10, MaxTime 12 and Tir 11 give 0.5. GoingUp raises Lerper2 and GoingDown raises
    /// Lerper1, with the other weight as its complement.
    /// </summary>
    private void LerperSetterM()
    {
        switch (Stater)
        {
            case Modes.GoingUp:
                Lerper2 = Mathf.InverseLerp(MinTime, MaxTime, Tir);
                Lerper1 = 1f - Lerper2;
                break;
            case Modes.GoingDown:
                Lerper1 = Mathf.InverseLerp(MinTime, MaxTime, Tir);
                Lerper2 = 1f - Lerper1;
                break;
        }
    }

    /// <summary>
    /// Once the window has passed, a new one of length Timer starts now and the mode flips.
    /// </summary>
    private void TimeSetterM()
    {
        Tir = Time.time;

        if (Tir >= MaxTime)
        {
            MinTime = Tir;
            MaxTime = MinTime + Timer;


            switch (Stater)
            {
                case Modes.GoingUp:
                    Stater = Modes.GoingDown;
                    break;
                case Modes.GoingDown:
                    Stater = Modes.GoingUp;
                    break;
            }
        }
    }
}
