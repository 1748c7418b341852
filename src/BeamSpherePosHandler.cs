/*
 * Drives an orb that sits between two hands, faces the camera while spinning, and sizes itself by
 * which way the hand faces. OnEnable resets its scale to zero, starts the looping sound and the
 * animation, picks a random spin direction and begins Growing. Each Update places, resizes and
 * rotates it, then advances the state. Once it has grown close to its target it activates the beam
 * and idles with a pulse driven by a curve. In Shrinking the target size is zero and the object
 * deactivates itself once it is small enough. Nothing here assigns Shrinking, so that state is
 * reached only when CurrState is set from outside.
 */
using UnityEngine;

public class BeamSpherePosHandler : MonoBehaviour {

    public enum Staters {
        Growing,
        Idling,
        Shrinking
    }

    public enum Rotters {
        ToLeft,
        ToRight
    }

    public Staters CurrState;
    public Rotters Rotter;

    public GameObject Beam;
    public Transform LeftHand, RightHand;
    Transform CameraMan;
    public PuzzleHandFightScr HandScr;

    public Vector3 FrontSizer, SideSizer;
    public float GrowSpeed, ShrinkSpeed, RottingSpeed;
    /// <summary>
    /// Total spin added to the z angle, accumulated each frame in the chosen direction.
    /// </summary>
    float RottHolder;
    public float IdleResizer, CurveTime;
    /// <summary>
    /// Start and end time of the current idle pulse cycle.
    /// </summary>
    float StartTimeHolder, MaxTimeHolder;
    public AnimationCurve IdleWoomCurve;

    public float SideOffset;

    public AudioClip IdleSound;

    Transform Former;

    Vector3 Syzter;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    private void OnEnable() {
        if (HandScr == null) {
            HandScr = GetComponentInParent<PuzzleHandFightScr>();
        }
        if (CameraMan == null) {
            // Needs an object tagged MainCamera to exist when the orb is first enabled.
            CameraMan = GameObject.FindWithTag("MainCamera").transform;
        }
        transform.localScale = Vector3.zero;
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        GetComponent<tk2dSpriteAnimator>().Play();
        CurrState = Staters.Growing;
        // Random.Range with ints returns 0 to 999, so 501 of the 1000 values choose ToLeft.
        if (Random.Range (0, 1000) <= 500) {
            Rotter = Rotters.ToLeft;
        } else {
            Rotter = Rotters.ToRight;
        }
    }

    private void Update() {
        PoosingM();
        SizerM();
        RottingM();

        switch (CurrState) {

            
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

    void PoosingM() {
        if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera 
            || HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera) {
            // Facing toward or away from the camera puts the orb exactly at the midpoint of the
            // hands.
            transform.position = (LeftHand.position + RightHand.position) * 0.5f;

        } else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.LeftSideToCamera) {
            Vector3 Posixter = (LeftHand.position + RightHand.position) * 0.5f;
            // Side views shift the midpoint along the hand object's right axis, with the sign
            // flipped for the opposite side.
            Posixter += HandScr.transform.right * SideOffset;
            transform.position = Posixter;
        } else if (HandScr.FacingDirection == PuzzleFightManagerScr.FacingDirections.RightSideToCamera) {
            Vector3 Posixter = (LeftHand.position + RightHand.position) * 0.5f;
            Posixter += HandScr.transform.right * -SideOffset;
            transform.position = Posixter;
        }
    }

    void ShrinkingM() {
        // The target is zero while shrinking, so the orb deactivates once its x scale is at or
        // below 0.05.
        if (transform.localScale.x <= Syzter.x + 0.05f) {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            gameObject.SetActive(false);
        }
    }

    void IdlingM() {
        float CurrTime = Time.time;
        // Starts a new pulse cycle of CurveTime seconds whenever the previous one has ended.
        if (CurrTime > MaxTimeHolder) {
            StartTimeHolder = CurrTime;
            MaxTimeHolder = StartTimeHolder + CurveTime;
        }
    }

    void GrowingM() {
        // Growing counts as done within 0.25 of the target x scale, since the Lerp only nears its
        // target and never lands on it exactly.
        if (transform.localScale.x >= Syzter.x - 0.25f) {
            Beam.SetActive(true);
            CurrState = Staters.Idling;
        }
    }

    void RottingM() {
        // Former is this same transform, so LookAt turns the orb itself, and the z read on the
        // next line already includes the LookAt result.
        Former = transform;

        Former.LookAt(CameraMan);

        transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y,
            transform.localRotation.eulerAngles.z + RottHolder);

        switch (Rotter) {
            case Rotters.ToLeft:
                RottHolder -= (RottingSpeed * Time.deltaTime);
                break;
            case Rotters.ToRight:
                RottHolder += (RottingSpeed * Time.deltaTime);
                break;
        }
    }

    void SizerM() {
        if (CurrState != Staters.Shrinking) {
            switch (HandScr.FacingDirection) {
                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                    Syzter = FrontSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    Syzter = SideSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    Syzter = SideSizer;
                    break;
                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                    Syzter = FrontSizer;
                    break;
                default:
                    break;
            }
            if (CurrState == Staters.Idling) {
                float CurrTime = Time.time;

                if (CurrTime >= StartTimeHolder) {
                    // Example: a cycle from 10 to 12 gives 0.5 at time 11, and IdleResizer times
                    // the curve value at 0.5 is added to all three axes.
                    float Lerpster = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);

                    Syzter += new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(Lerpster);
                }
            }
        } else {
            Syzter = Vector3.zero;
        }
        SizeLerperM(Syzter);
    }

    void SizeLerperM(Vector3 FeedVect) {
        Vector3 CurrSize = transform.localScale;
        if (CurrSize != FeedVect) {
            // GrowSpeed applies only while Growing; both Idling and Shrinking lerp by ShrinkSpeed,
            // a fraction per frame.
            if (CurrState == Staters.Growing) {
                CurrSize = Vector3.Lerp(CurrSize, FeedVect, GrowSpeed);
            } else {
                CurrSize = Vector3.Lerp(CurrSize, FeedVect, ShrinkSpeed);
            }
            transform.localScale = CurrSize;
        }
    }
}
