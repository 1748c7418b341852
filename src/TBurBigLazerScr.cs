/*
 * A pooled laser projectile. OnEnable resets it to zero scale with its lights off and launches it
 * along MoveVect at Speed. While in Moving, Update grows the beam, fades the lights up and
 * linecasts ahead to record the impact point. A trigger impact goes to ImpactM, which either
 * ignores it, sends the laser to Hitted (shrink while sliding to the impact point), or, for the
 * boss in Grounded or Sliding, to Crashing (freeze and shake, then Hitted). After Hitted the laser
 * waits in Faded and is recycled through ObjectPool.
 */
using UnityEngine;

public class TBurBigLazerScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Component ImpactParticles;
    public float RottVal, ReSizerSpeed, MinSizeY, ShrinkerMult;
    public Vector3 MoveVect;
    public float Speed;
    public float MaxWidth;
    public float ImpactDrag;
    public float TburTime;
    private float ImpactTimer;
    public float ShakeSpeed, ShakeTime;
    private float ShakeTimer;
    public int Damage;
    public float PushForce;
    /// <summary>
    /// WaitToFade is the number of seconds the fully shrunk laser waits in Faded before it is
    /// recycled.
    /// </summary>
    private float WaitToFade = 2f;
    private float MaxTime;
    public float DieTime;
    private float LightsIntent;
    public Light[]  Lights;
    /// <summary>
    /// Each false entry absorbs one impact that is neither the player nor the boss, turning true.
    /// With three false entries, the fourth such impact counts. The flags are not cleared in
    /// OnEnable, so once all are true a reused laser stops at its first impact.
    /// </summary>
    public bool[] IgnoredCollisions;
    private bool HittedPlayer;
    private bool HittedTbur;
    public float DetectDiff;
    private Vector3 LinePos;
    public float HittedBrakeLerp;
    public AudioClip AliveLoopedSound;
    public AudioClip ImpactSound;
    private Vector3 EndPos;
    private Vector3 StartPos, StartSizer;
    public enum LaserStates
    {
        Moving, Hitted, Faded, Crashing
    }
    public LaserStates CurrState = LaserStates.Moving;

    private bool CreatedPool;

    private RaycastHit Hitter;

    private bool Growed;

    /// <summary>
    /// Impacts count only while the laser is in Moving; later trigger contacts are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if(CurrState == LaserStates.Moving)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                // The push direction is the laser's own direction of travel.
                Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);

                HittedPlayer = true;
                ImpactM();
            }
            else if (Detektor.gameObject.tag == "Explosion")
            {
                //buszco grande tbur
                if(Detektor.gameObject.GetComponent<TburFightScr>())
                {
                    TburFightScr TFightScra = Detektor.gameObject.GetComponent<TburFightScr>();
                    // The boss counts only in Grounded or Sliding. In any other state, or for an
                    // Explosion-tagged object without TburFightScr, nothing happens and the laser
                    // keeps moving.
                    if (TFightScra.CurrState == TburFightScr.Staters.Grounded || TFightScra.CurrState == TburFightScr.Staters.Sliding)
                    {
                        //picada do chao
                        TFightScra.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        TFightScra.MakeHurtingM();

                        //falinha de dor
                        TFightScra.MakeDamageScreech();


                        HittedTbur = true;
                        ImpactM();
                    }
                }
            }
            else
            {
                ImpactM();
            }
        }
    }

    private void OnEnable()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AliveLoopedSound);

        if(!CreatedPool)
        {
            // The impact-particle pool is created once per laser instance, on its first enable.
            ObjectPool.CreatePool(ImpactParticles);
            CreatedPool = true;        
        }

        Growed = false;
        HittedPlayer = false;
        HittedTbur = false;

        //rottating
        transform.rotation = Quaternion.Euler(0f, 0f, RottVal);

        //lights stuff
        if (LightsIntent == 0)
        {
            // The first light's starting intensity is stored as the brightness target once, while
            // LightsIntent is still 0. Lights then start dark and are faded up in Moving.
            LightsIntent = Lights[0].intensity;
        }
        InstantLightsMakerM(0f);


        //fading cleaner
        transform.localScale = Vector3.zero;
        // Drag is cleared because HitsM raises it. MoveVect must hold a direction here, because
        // FadedM zeroes it before recycling.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().drag = 0f;
        GetComponent<Rigidbody>().velocity = new Vector3(MoveVect.x * Speed, MoveVect.y * Speed , 0f);
        CurrState = LaserStates.Moving;
    }

    private void Update()
    {
        UberM();
    }


    private void UberM()
    {
        switch (CurrState)
        {
            case LaserStates.Moving:
                DetectingM();
                MovingM();


                break;
            case LaserStates.Crashing:
                CrashingM();


                break;
            case LaserStates.Hitted:
                HittedM();


                break;
            case LaserStates.Faded:
                FadedM();


                break;
        }
    }

    private void DetectingM()
    {
        //impact position
        if(Physics.Linecast(transform.position, transform.position + (GetComponent<Rigidbody>().velocity.normalized * DetectDiff), out Hitter))
        {
            if(Growed)
            {
                LinePos = Hitter.point;
            }
            
        }
        
    }

    private void CrashingM()
    {
        float TimeCheck = Time.time;
        // When ImpactTimer passes, the laser stops its loop sound, frees x and y movement,
        // relaunches at MoveVect * Speed and switches to Hitted.
        if(ImpactTimer < TimeCheck)//go sumer
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            GetComponent<Rigidbody>().velocity = new Vector3(MoveVect.x * Speed, MoveVect.y * Speed, 0f);
            CurrState = LaserStates.Hitted;
        }
        else
        {
            //shaking
            if(TimeCheck > ShakeTimer)
            {
                // Once ShakeTime has passed, this condition stays true, so the sign flips every
                // frame and the laser jitters in place. Before that it drifts one way along its
                // right axis. ShakeSpeed itself is changed, so its sign carries into the next
                // crash.
                ShakeSpeed *= -1;
            }

            transform.Translate(transform.right * ShakeSpeed * Time.deltaTime, Space.World);
        }
    }

    private void FadedM()
    {
        // MaxTime is set by HittedM when shrinking ends.
        if (Time.time >= MaxTime)
        {
            MoveVect = Vector3.zero;
            ObjectPool.Recycle(this);
        }
    }

    private void HittedM()
    {
        // Lights fade toward zero while the beam shrinks each frame.
        LightsMakerM(0f);
        if(ReSizerShrinkM(0f))
        {
            //fully shrunk. must die
            transform.localScale = Vector3.zero;
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            MaxTime = Time.time + WaitToFade;
            CurrState = LaserStates.Faded;
        }
        else
        {
            // The position is driven by how far y has shrunk. For example, with StartSizer.y 4 and
            // current y 1, InverseLerp gives 0.75, placing the laser 75% of the way from StartPos
            // to EndPos.
            transform.position = Vector3.Lerp(StartPos, EndPos, Mathf.InverseLerp(StartSizer.y, 0, transform.localScale.y));
        }
    }
    private void ImpactM()
    {
        // StartSizer and EndPos are captured on every impact, including ignored ones.
        StartSizer = transform.localScale;
        //if hitted someone and didnt hit tbur
        if (!HittedPlayer && !HittedTbur)
        {
            //checkin special collisions
            if (IgnoredCollisions.Length != 0)
            {
                for (int i = 0; i < IgnoredCollisions.Length; i++)
                {
                    if (!IgnoredCollisions[i])
                    {
                        IgnoredCollisions[i] = true; //att it       
                        break;
                    }
                    else if (i == IgnoredCollisions.Length - 1)
                    {
                        //if reached finish, hit
                        HitsM();
                    }
                }
            }
            else
            {
                //if sem ignoringakes. collided with something
                HitsM();
            }
        }
        else if (HittedPlayer && !HittedTbur)
        {
            HitsM();
        }
        else if (!HittedPlayer && HittedTbur)
        {
            //hitted N tbur      
            HitsM2();
        }


        //spawn partixles at impact point
        if (Growed)
        {
            // The impact point keeps the laser's own z. Particles spawn only when the beam has
            // Growed; otherwise EndPos is the current spot and the laser shrinks in place.
            Vector3 ExPos = new Vector3(LinePos.x, LinePos.y, transform.position.z);

            EndPos = ExPos;

            ObjectPool.Spawn(ImpactParticles, ExPos);
        }
        else
        {
            EndPos = transform.position;
        }
    }

    private void HitsM()
    {//commom set-off
        // StartPos is taken here, at the moment of impact, as the start of the shrink slide in
        // HittedM.
        StartPos = transform.position;
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, ImpactSound);
        // Extra drag slows the laser while HittedM shrinks it.
        GetComponent<Rigidbody>().drag = ImpactDrag;




        CurrState = LaserStates.Hitted;
    }

    private void HitsM2()
    {//hitting tbur
        StartPos = transform.position;
        Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, ImpactSound);


        // All movement and rotation are frozen for the crash; CrashingM frees x and y again when
        // it ends.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        float TimeRef = Time.time;
        // Both timers share one time reference: jitter starts after ShakeTime and the crash ends
        // after TburTime.
        ImpactTimer = TimeRef + TburTime;
        ShakeTimer = TimeRef + ShakeTime;
        CurrState = LaserStates.Crashing;
    }

    private void MovingM()
    {
        // Growth is a fixed step per frame, so its speed depends on frame rate.
        ReSizerGrow2M(MaxWidth);

        //fade lights
        LightsMakerM(LightsIntent);
    }

    #region Tools

    private bool ReSizerShrinkM(float TargetSize)
    {
        bool Returner = false;
        // First only y shrinks by ShrinkerMult per frame down to MinSizeY, then all axes shrink
        // until y reaches TargetSize. With MinSizeY 1, step 0.5 and y 3, y goes 2.5, 2, 1.5, 1,
        // then 0.5 and 0 on all axes, and true is returned on the next call.
        if (transform.localScale.y > MinSizeY)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - ShrinkerMult, transform.localScale.z);
        }
        else
        {
            if (transform.localScale.y > TargetSize)
            {
                transform.localScale = new Vector3(transform.localScale.x - ShrinkerMult, transform.localScale.y - ShrinkerMult, transform.localScale.z - ShrinkerMult);
            }
            else
            {
                Returner = true;
            }
        }
        return Returner;
    }

    private void ReSizerGrow2M(float WideSize)
    {
        // All axes grow until x reaches WideSize, then only y keeps growing. With MaxWidth 1 and
        // step 0.5, scale goes 0.5, then 1, then y goes 1.5, 2, 2.5, 3, and Growed is set at y 3.
        if (transform.localScale.x < WideSize)
        {
            transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y + ReSizerSpeed, transform.localScale.z);

            // Growed becomes true only once y passes 2.5 and it is never cleared while moving; y
            // has no upper limit in this method.
            if (transform.localScale.y > 2.5f)
            {
                Growed = true;
            }
        }
    }

    private bool ReSizerGrowM(float TargetSize)
    {
        bool Returner = false;
        // This grows all axes by ReSizerSpeed and returns true once z has reached TargetSize.
        if (transform.localScale.z < TargetSize)
        {
            transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
        }
        else
        {
            Returner = true;
        }
        return Returner;
    }
    #endregion

    /// <summary>
    /// Sets every light to the given intensity at once, with no fading.
    /// </summary>
    private void InstantLightsMakerM(float Intent)
    {
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].intensity = Intent;
        }
      
    }

    private void LightsMakerM(float Intent)
    {
        // The last light is used as the check for all of them. Speed serves as the per-frame lerp
        // factor, the same value that sets movement speed.
        if (Lights[Lights.Length - 1].intensity != Intent)
        {
            for (int i = 0; i < Lights.Length; i++)
            {
                Lights[i].intensity = Mathf.Lerp(Lights[i].intensity, Intent, Speed);
            }
        }
    }
}
