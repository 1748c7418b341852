/*
 * Runs one pooled homing shot that grows, pulses, spins to face the camera and then shrinks away.
 * OnEnable resets it for reuse and launches it at the player. Each frame, SizerM picks a target
 * scale from the current state and eases toward it. The state methods then compare the actual
 * scale with that target (Syzter) to move through Growing, Idling, Shrinking and Invisible. Any
 * trigger contact, or flying out of a ±14 cube while idling, starts the shrink. The shot then
 * hands itself back to ObjectPool, after a four-second explosion if it crashed or at once if it
 * flew out of bounds.
 */
using UnityEngine;

public class PuzzleShotFabScr : MonoBehaviour
{
    public enum Rotters { ToLeft, ToRight }
    public enum Staters { Growing, Idling, Shrinking, Invisible }

    PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
    GameObject PlayerS;

    public int Damage;
    public float PushForce;

    public Vector3 Sizer;
    public float MinSpeed;
    public float MaxSpeed;
    public float GrowSpeed;
    public float ShrinkSpeed;
    public float RottingSpeed;
    float RottHolder;

    public float IdleResizer;
    public float CurveTime;
    float StartTimeHolder;
    float MaxTimeHolder;

    public float FailsafeTime;
        float FailsafeTimeHolder;

    public float CollisionIgnoreTime;
        float TimeOfBeingBorn;
        
    public AnimationCurve IdleWoomCurve;
    public AudioClip IdleSound;
    public AudioClip ImpactSound;
    public AudioClip ExplodingSound;

    public Staters CurrState;
    public Rotters Rotter;

     Transform CameraMan;
     bool SafeGuard;

     bool Damaged;

    void OnTriggerEnter(Collider Detektor)
    {
        // Damaged limits the shot to one hit per life. CollisionIgnoreTime is a grace period after
        // spawning when touching the player does no damage.
        if (Detektor.gameObject.tag == "Player" && Damaged == false)
        {
            if (Time.time >= TimeOfBeingBorn + CollisionIgnoreTime)
            {
                // Pushes the player along the line from the shot's centre to the player's
                // position.
                Trackintong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
                Trackintong.PlayOneShotOnSecondary(ImpactSound);
                Damaged = true;
            }            
        }
        
        // This runs for any trigger, not just the player, so touching anything ends the flight.
        CrashingM();
    }
     void OnEnable()
    {
        // Every field that one life changes is reset here, because pooled objects come back with
        // whatever values their previous use left behind.
        GetComponent<Collider>().enabled = true;
        Damaged = false;
        SafeGuard = false;
        GetComponent<ParticleSystem>().Stop();
        GetComponent<ParticleSystem>().Clear();

        if (CameraMan == null) { CameraMan = GameObject.FindWithTag("MainCamera").transform; }
        transform.localScale = Vector3.zero;
        Trackintong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), IdleSound);
        GetComponent<tk2dSpriteAnimator>().Play();
        CurrState = Staters.Growing;

        // The integer Random.Range excludes 1000, so 501 of the 1000 values pick ToLeft.
        if (Random.Range(0, 1000) <= 500)
        { Rotter = Rotters.ToLeft; }
        else { Rotter = Rotters.ToRight; }
        if (PlayerS == null) { PlayerS = GameObject.FindWithTag("Player"); }
        GetComponent<Rigidbody>().drag = 0;
        // The shot flies straight at where the player is at spawn time, at a random speed between
        // MinSpeed and MaxSpeed. Drag is cleared first because CrashingM sets it to 8.
        GetComponent<Rigidbody>().velocity = (PlayerS.transform.position - transform.position).normalized * Random.Range(MinSpeed, MaxSpeed);

        FailsafeTimeHolder = Time.time + FailsafeTime;
        TimeOfBeingBorn = Time.time;
    }
    void Update()
    {
        // SizerM must run before the state step, because GrowingM and ShrinkingM read the Syzter
        // target it has just set.
        SizerM();
        RottingM();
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
            case Staters.Invisible:
                InvisibleM();
                break;
        }
    }


    //###########################Concrete Methods

    void CrashingM()
    {        
        // Turning off the collider stops further trigger calls while the shot shrinks. Drag 8
        // makes it slow to a stop.
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().drag = 8;
        CurrState = Staters.Shrinking;
    }
    /// <summary>
    /// In this state, MaxTimeHolder holds the recycle deadline set by ShrinkingM.
    /// </summary>
    void InvisibleM() { if (Time.time > MaxTimeHolder) { Trackintong.AuSourceStopper(GetComponent<AudioSource>()); ObjectPool.Recycle(transform); } }
    void ShrinkingM()
    {
        // While shrinking, the target scale is zero. The 0.05 margin is needed because the lerp
        // only approaches zero and would never reach it exactly.
        if (transform.localScale.x <= Syzter.x + .05f)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // A crash explodes with sound and particles and stays around for four seconds. A
            // SafeGuard exit is recycled silently.
            if (SafeGuard == false)
            {
                MaxTimeHolder = Time.time + 4f;
                Trackintong.AuSourceStopper(GetComponent<AudioSource>());
                Trackintong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), ExplodingSound);
                GetComponent<ParticleSystem>().Play();
                CurrState = Staters.Invisible;
            }
            else
            {
                Trackintong.AuSourceStopper(GetComponent<AudioSource>());
                ObjectPool.Recycle(transform);
            }

        }
    }
    void IdlingM()
        {
        float CurrTime = Time.time;
        if (CurrTime > MaxTimeHolder)
            {
                // Restarts the pulse cycle every CurveTime seconds. SizerM maps the time within
                // the cycle to IdleWoomCurve.
                StartTimeHolder = CurrTime; MaxTimeHolder = StartTimeHolder + CurveTime;
            }
        SafeGuardM();
        }
    void SafeGuardM()
    {
        Vector3 GetPosV = transform.position;
        // Only checked while idling. The shot must be past the spawn grace time before it can be
        // removed this way.
        if (GetPosV.x >= 14 || GetPosV.x <= -14 || GetPosV.y >= 14 || GetPosV.y <= -14 || GetPosV.z >= 14 || GetPosV.z <= -14)
        {
            if (Time.time >= TimeOfBeingBorn + CollisionIgnoreTime) 
            { 
                SafeGuard = true;
                CurrState = Staters.Shrinking;
            }
        }
    }
    void GrowingM() {
        // The shot counts as grown at 0.25 below the target. For example, with Sizer.x = 1 and
        // GrowSpeed = 0.1, the remaining gap shrinks by a factor of 0.9 each frame and falls under
        // 0.25 after 14 frames.
        if (transform.localScale.x >= Syzter.x - .25f) 
        { 
            CurrState = Staters.Idling;

            
        }
    }
    Transform Former;
    void RottingM()
    {
        // Former refers to the same Transform, so after LookAt both reads give the rotation that
        // faces the camera. The spin that RottHolder accumulates is then added to its z angle.
        Former = transform;
        Former.LookAt(CameraMan);
        transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x, Former.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z + RottHolder);
        switch (Rotter)
        {
            case Rotters.ToLeft:
                RottHolder -= (RottingSpeed * Time.deltaTime);
                break;
            case Rotters.ToRight:
                RottHolder += (RottingSpeed * Time.deltaTime);
                break;
        }
    }
    Vector3 Syzter;
    void SizerM()
    {
        if (CurrState != Staters.Shrinking && CurrState != Staters.Invisible)
        {
            Syzter = Sizer;
            if (CurrState == Staters.Idling)
            {
                float CurrTime = Time.time;
                if (CurrTime >= StartTimeHolder)
                {
                    // InverseLerp clamps the result to 0–1. For example, with IdleResizer = 0.2
                    // and a curve value of 0.5, each axis of the target becomes Sizer + 0.1.
                    var PercentValue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);
                    Syzter += new Vector3(IdleResizer, IdleResizer, IdleResizer) * IdleWoomCurve.Evaluate(PercentValue);
                }
            }
        }
        else { Syzter = Vector3.zero; }
        SizeLerperM(Syzter);
    }
    void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 CurrScale = transform.localScale;
        if (CurrScale != FeedVect)
        {
            switch (CurrState)
            {
                case Staters.Growing:
                    // Only Growing uses GrowSpeed; Idling and the shrink states use ShrinkSpeed.
                    // The factor is applied once per frame with no deltaTime, so the easing speed
                    // depends on the frame rate.
                    CurrScale = Vector3.Lerp(CurrScale, FeedVect, GrowSpeed);
                    break;               
                default:
                    CurrScale = Vector3.Lerp(CurrScale, FeedVect, ShrinkSpeed);
                    break;
            }
            transform.localScale = CurrScale;
        }
    }
}
