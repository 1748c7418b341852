/*
 * Drives a pooled projectile through a grow, shrink and fade cycle. OnEnable resets it, aims it
 * from the nearest FactoryTurrestScr within 0.5 units and launches it; Update then dispatches on
 * CurrState. While Moving it grows toward scale 1 and brightens its lights. OnTriggerEnter damages
 * or tosses the player and, through ImpactM, either uses up one pass-through slot or switches to
 * Hitted. Hitted shrinks the shot and dims the lights, then plays particles and enters Faded,
 * which returns it to ObjectPool after WaitToFade seconds. A failsafe timer recycles shots still
 * flying after FailsafeTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryLaserScr : MonoBehaviour
{
    /// <summary>
    /// Moving, Hitted and Faded follow each other in that order; OnEnable puts the shot back to
    /// Moving.
    /// </summary>
    public enum LaserStates { Moving,Hitted,Faded}
    public LaserStates CurrState;
    /// <summary>
    /// Chooses how PlayerHittingM treats a player hit, depending on whether the player is swimming
    /// in rapid water.
    /// </summary>
    public enum CollisionModes { Normal,JettingEvades, JettingNoHinder}
    public CollisionModes CollsMode;

    /// <summary>
    /// Z rotation in degrees applied on enable; replaced by the nearest turret's RottValuert when
    /// one is found.
    /// </summary>
    public float RottVal;
    /// <summary>
    /// Scale step applied once per Update call, not scaled by deltaTime; shrinking uses 1.5 times
    /// this step.
    /// </summary>
    public float ReSizerSpeed;
    public Vector3 MoveVect;
    public float Speed;
    /// <summary>
    /// Seconds between the end of the shrink, when particles start, and recycling.
    /// </summary>
    float WaitToFade = 2;
    public float ImpactDrag;
    public int Damage;
    public float PushForce;
    float MaxTime;
    public float DieTime;
    /// <summary>
    /// Target light intensity, read from Lights[0] on an enable where it is still 0, then kept.
    /// </summary>
    float LightsIntent;
    public Light[] Lights;
    /// <summary>
    /// Pass-through slots: each non-player impact sets the first false entry to true, and the
    /// impact that finds all of them true stops the shot.
    /// </summary>
    public bool[] IgnoredCollisions;
    bool HittedPlayer;
    /// <summary>
    /// Time.time after which MovingM recycles a shot still in flight; set to enable time plus
    /// FailsafeTime.
    /// </summary>
    float FailsafeTimeHolder;
    public float FailsafeTime;
    public AudioClip ImpactSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        // Only a Moving shot reacts, so triggers during the shrink or fade are ignored. Explosions
        // and water jets pass through without using a slot.
        if(CurrState==LaserStates.Moving)
        {
            if(Detektor.gameObject.tag=="Player")
            {
                PlayerHittingM(Detektor.gameObject);
                // Set before ImpactM so a player hit ends the shot at once and skips the
                // pass-through slots.
                HittedPlayer = true;
                ImpactM();
            }
            else if(Detektor.gameObject.tag == "Explosion" || Detektor.gameObject.GetComponent<WaterJetScr>())
            {
                //do nothing
            }
            else
            {
                ImpactM();
            }
        }
    }

   
    /// <summary>
    /// The toss direction is the shot's current velocity direction. In every mode a player who is
    /// not Exploring is tossed with 0 damage.
    /// </summary>
    void PlayerHittingM(GameObject Detektor)
    {
        switch(CollsMode)
        {
            case CollisionModes.Normal:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                {
                    Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                else
                {
                    Trackingtong.PlayerDamageAndToss(Detektor, 00, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
            case CollisionModes.JettingEvades:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                {
                    // Damage applies unless the player is both swimming and in rapid water; in
                    // that case the hit has no effect at all.
                    if (Detektor.GetComponent<Explore_Movement>().Exp_State != Explore_Movement.Exploring_States.Swinming ||
     Detektor.GetComponent<Explore_Movement>().InRapidWater != true)
                    {
                        Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                    }
                }
                else
                {
                    Trackingtong.PlayerDamageAndToss(Detektor, 00, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
            case CollisionModes.JettingNoHinder:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                {
                    // Swimming in rapid water: health drops by Damage with no toss; otherwise the
                    // normal damage and toss.
                    if (Detektor.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Swinming &&
     Detektor.GetComponent<Explore_Movement>().InRapidWater == true)
                    {
                        Detektor.GetComponent<PlayerHeatlhScript>().CurrentHealth-=Damage;
                    }
                    else
                    {
                        Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                    }
                }
                else
                {
                    Trackingtong.PlayerDamageAndToss(Detektor, 00, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
        }
    }

    /// <summary>
    /// Resets a pooled shot for reuse before aiming and launching it: collider on, scale zero,
    /// velocity and drag cleared, lights off.
    /// </summary>
    private void OnEnable()
    {
        HittedPlayer = false;
        GetComponent<Collider>().enabled = true;
        transform.rotation = Quaternion.Euler(0,0,RottVal);
        if(LightsIntent==0)
        {
            LightsIntent = Lights[0].intensity;
        }
        InstantLightsMakerM(0);
        transform.localScale = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().drag = 0;

        // Among colliders within 0.5 units, the one with a FactoryTurrestScr closest to the shot
        // supplies rotation and direction. Example: turrets at 0.2 and 0.4 units give the one at
        // 0.2. With none found, RottVal and MoveVect keep their earlier values.
        Collider[] CollEntries = Physics.OverlapSphere(transform.position, .5f);

        if(CollEntries.Length!=0)
        {
            List<GameObject> TurrestObjts = new List<GameObject>();

            for(int ArrayCounter=0;ArrayCounter < CollEntries.Length;ArrayCounter++)
            {
                if(CollEntries[ArrayCounter].gameObject.GetComponent<FactoryTurrestScr>())
                {
                    TurrestObjts.Add(CollEntries[ArrayCounter].gameObject);
                }
            }
            if(TurrestObjts.Count>0)
            {
                float Dist=0;
                float BestDist=1000;

                for (int DistCounter = 0; DistCounter < TurrestObjts.Count; DistCounter++)
                {
                    Dist = Vector3.Distance(transform.position, TurrestObjts[DistCounter].transform.position);
                    if(Dist<BestDist)
                    {
                        RottVal = TurrestObjts[DistCounter].GetComponent<FactoryTurrestScr>().RottValuert;
                        transform.rotation = Quaternion.Euler(0, 0, RottVal);
                        MoveVect = TurrestObjts[DistCounter].GetComponent<FactoryTurrestScr>().ShootVect;
                        BestDist = Dist;
                    }
                }
            }
        }

        // Z velocity is forced to 0 so the shot stays in the XY plane; MoveVect (1,0) with Speed 8
        // gives (8,0,0).
        GetComponent<Rigidbody>().velocity= new Vector3(MoveVect.x*Speed, MoveVect.y * Speed,0);
        FailsafeTimeHolder = Time.time + FailsafeTime;
        CurrState = LaserStates.Moving;
    }
    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case LaserStates.Moving:
                MovingM();
                break;
            case LaserStates.Hitted:
                HittedM();
                break;
            case LaserStates.Faded:
                FadedM();
                break;
        }
    }

    void FadedM()
    {
        // MoveVect is cleared before recycling so a later enable without a nearby turret does not
        // reuse this direction.
        if(Time.time>=MaxTime)
        {
            MoveVect = Vector3.zero;
            ObjectPool.Recycle(this);
        }
    }

    void HittedM()
    {
        // Each frame dims the lights and shrinks; once scale z is at or below 0, the shot stops,
        // plays its particles and waits WaitToFade seconds in Faded.
        LightsMakerM(0);
       bool Rizer= ReSizerShrinkM(0);
        if(Rizer ==true)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<ParticleSystem>().Play();
            MaxTime = Time.time + WaitToFade;
            CurrState = LaserStates.Faded;
        }
    }

    /// <summary>
    /// The collider is turned off as soon as the shot stops, so that follow-up triggers in the
    /// same physics step are ignored.
    /// </summary>
    void ImpactM()
    {
        // The impact sound plays on every call, including hits the shot passes through.
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ImpactSound);
        // Player hits end the shot directly; other hits first use up pass-through slots. Example:
        // with two false slots, the first and second hits flip them and the third switches to
        // Hitted.
        if(HittedPlayer==false)
        {
            if (IgnoredCollisions.Length > 0)
            {
                for (int ArrayCounter = 0; ArrayCounter < IgnoredCollisions.Length; ArrayCounter++)
                {
                    if (IgnoredCollisions[ArrayCounter] == false)
                    {
                        IgnoredCollisions[ArrayCounter] = true;
                        break;
                    }

                    if (ArrayCounter == IgnoredCollisions.Length - 1)
                    {
                        GetComponent<Collider>().enabled = false;
                        GetComponent<Rigidbody>().drag = ImpactDrag;
                        CurrState = LaserStates.Hitted;
                    }
                }
            }
            else
            {
                GetComponent<Collider>().enabled = false;
                GetComponent<Rigidbody>().drag = ImpactDrag;
                CurrState = LaserStates.Hitted;
            }
        }
        else
        {
            GetComponent<Collider>().enabled = false;
            GetComponent<Rigidbody>().drag = ImpactDrag;
            CurrState = LaserStates.Hitted;
        }
    }
    void MovingM()
    {
        // Growth and light fading run every frame while flying; the failsafe check returns a shot
        // that has hit nothing in time.
        ReSizerGrowM(1);
        LightsMakerM(LightsIntent);
        if(Time.time> FailsafeTimeHolder)
        {
            ObjectPool.Recycle(transform);
        }
    }
    /// <summary>
    /// Returns true once scale z is at or below TargetSize; x and y shrink by the same amount, so
    /// only z is checked. From scale 1 with ReSizerSpeed 0.1, each call removes 0.15 and the shrink
    /// ends after seven calls.
    /// </summary>
    bool ReSizerShrinkM(float TargetSize)
    {
       bool DidItFinish=false;

        if (transform.localScale.z > TargetSize)
        {
            float Reduce = ReSizerSpeed*1.5f;
            transform.localScale = new Vector3(transform.localScale.x - Reduce, transform.localScale.y - Reduce, transform.localScale.z-Reduce);
        }
        else
        {
            DidItFinish = true;
        }
        return DidItFinish;
    }
    /// <summary>
    /// Returns true once scale z reaches TargetSize; from scale 0 with ReSizerSpeed 0.1 this takes
    /// about ten calls.
    /// </summary>
    bool ReSizerGrowM(float TargetSize)
    {
        bool DidItFinish=false;
        if(transform.localScale.z<TargetSize)
        {
            transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
        }else
        {
            DidItFinish = true;
        }

        return DidItFinish;
    }

    /// <summary>
    /// Sets every light at once, with no lerp; used on enable to start dark.
    /// </summary>
    void InstantLightsMakerM(float Intent)
    {
        for(int ArrayCounter=0;ArrayCounter<Lights.Length;ArrayCounter++)
        {
            Lights[ArrayCounter].intensity = Intent;
        }
    }

    /// <summary>
    /// Only the last light is compared with the target, so all lights are expected to share one
    /// intensity. Each call moves every light a fraction Speed of the way, clamped to 0..1 by
    /// Mathf.Lerp: with Speed 0.5, intensity 0 and target 2, it goes 1, 1.5, 1.75.
    /// </summary>
    void LightsMakerM(float Intent)
    {
        if(Lights[Lights.Length-1].intensity!=Intent)
        {
            for (int ArrayCounter = 0; ArrayCounter < Lights.Length; ArrayCounter++)
            {
                Lights[ArrayCounter].intensity = Mathf.Lerp(Lights[ArrayCounter].intensity, Intent, Speed);
            }
        }
    }
}
