/*
 * A pooled projectile that, each time it is enabled, resets its flags, collider and opacity, then
 * aims itself from the player's position either straight along x (lineal) or directly at the
 * player (radial). Update runs a two-state machine: Flying pushes the rigidbody at constant speed,
 * keeps the list of player battle states it can hit, grants stamina once it passes the player
 * unhit and plays a travel sound when near; Fading ramps opacity and speed to zero over FadeTime
 * and then hands the object back to ObjectPool. Collision and trigger callbacks route to player,
 * shield or enemy damage, and every ending goes through KillTheFistM. Hitted is shared: a hit on
 * health or shield, or the stamina reward, sets it, so the reward is given at most once and never
 * after a hit.
 */
using UnityEngine;

public class NewGhostFistFabScr : MonoBehaviour
{
    /// <summary>
    /// Overwritten with the player in InitializerM, so the fist always aims at the player.
    /// </summary>
    public GameObject Shooter;
    public string FlyingAnim;
    public string ImpactAnim;
    public bool SpriteLooksRight = false;
    public bool InFrontOfPlayer = false;
    public bool SolidProjectile = false;
    public bool Pushes = false;
    public float ImpactForce = 0f;
    public bool DiesOnImpact;
    public int Damage = 0;
    public float LifeTime;
    public float FadeTime;

    /// <summary>
    /// Unit-length flight direction set at launch; both Flying and Fading scale it by StartSpeed.
    /// </summary>
    Vector3 DirectionVector;
    public float StartSpeed = 0f;

    /// <summary>
    /// StartTimeHolder and MaxTimeHolder first hold the flight window (LifeTime) and are then reset
    /// by KillTheFistM to the fade window (FadeTime).
    /// </summary>
    float StartTimeHolder;
    float MaxTimeHolder;

    public AudioClip SpawnSound;
    bool TravelSounded;
    public float TravelSoundDist;
    public AudioClip[] TravelSound;
    public AudioClip ImpactSound;
    public Staters CurrState;
    public TargetStates ProjectileTarget;
    public enum Staters { Flying, Fading}
    public enum TargetStates { LinealGhostFist, RadialGhostFist}

    public SolidTypes TypeOfSolid;
    public CollDetectors WhatHits;
    public Directions CurrDir;
    public enum CollDetectors { HitsPlayer, HitsEnemy}
    public enum Directions { GoingLeft, GoingRight}
    public enum SolidTypes { Bouncer, OnlyPlayer, Anything}

    public PlayerHeatlhScript.Statuses TypeOfHit;
    public int StatusChance = 0;

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    GameObject PlayerS;
    Explore_Movement Explorer;

    bool Hitted;
    /// <summary>
    /// Rebuilt on every launch: two slots for a lineal fist, filled each frame by AreaDetectM, or
    /// all three battle states for a radial fist.
    /// </summary>
    public Explore_Movement.PlayerBattleStates[] AreasOfHit;
    bool SettedHit;
    /// <summary>
    /// Height above the player's pivot that splits low from high lineal fists. Example: player y 2,
    /// offset 0.5: a fist at y 2.3 hits Ducking or Grounded, while one at y 3 hits Airborne or
    /// Grounded, so ducking dodges it.
    /// </summary>
    public float GroundedDetectOffset;
    public float StaminaRegen; // How much stamina does it restore to the player if it misses.


    /// <summary>
    /// Fires only while SolidProjectile is false; contacts that are not the target tag are ignored,
    /// so the fist passes through them.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    { 
        switch (WhatHits)
        {
            case CollDetectors.HitsPlayer:

                if (Detektor.gameObject.tag == "Player")
                {
                    ImpactPlayerM(Detektor.gameObject, this.transform, DiesOnImpact);
                }
                break;
            case CollDetectors.HitsEnemy:
                if (Detektor.gameObject.tag == "Enemy")
                {
                    EnemyDamageMethod(Detektor.gameObject, this.transform, DiesOnImpact);
                }
                break;
        }
    }

    /// <summary>
    /// Fires only while SolidProjectile is true; any contact other than the target tag ends the
    /// fist.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        switch (WhatHits)
        {
            case CollDetectors.HitsPlayer:
                if (Detektor.gameObject.tag == "Player")
                {
                    ImpactPlayerM(Detektor.gameObject, this.transform, DiesOnImpact);
                }
                else if (Detektor.gameObject.tag != "Player")
                {
                    OtherImpact(DiesOnImpact);
                }
                break;
            case CollDetectors.HitsEnemy:
                if (Detektor.gameObject.tag == "Enemy")
                {
                    EnemyDamageMethod(Detektor.gameObject, this.transform, DiesOnImpact);
                }

                else if (Detektor.gameObject.tag != "Enemy")
                {
                    OtherImpact(DiesOnImpact);
                }
                break;

        }
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnEnable()
    {
        // Explorer is only null on the first enable, so the component and player lookups run once
        // and later pool reuses keep the cached references. PlayerS is filled through the ref
        // call.
        if (Explorer == null)
        {
            Spritter = GetComponent<tk2dSprite>();

            Minator = GetComponent<tk2dSpriteAnimator>();

            Trackingtong.PlayerFindingMethod2(ref PlayerS);

            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }



        InitializerM();
    }

    /// <summary>
    /// Must run after the references exist, because it touches Spritter, Minator and PlayerS.
    /// </summary>
    void InitializerM()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), SpawnSound);

        Hitted = false;

        SettedHit = false;

        TravelSounded = false;

        // KillTheFistM disabled the collider in the previous life, so it has to come back on here.
        GetComponent<Collider>().enabled = true;

        CurrState = Staters.Flying;


        // Restores full opacity after the previous fade brought alpha down to 0.
        Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1);

        // Matches isTrigger to SolidProjectile, which decides whether OnTriggerEnter or
        // OnCollisionEnter receives the hits.
        if (SolidProjectile == true)
        {
            if (GetComponent<Collider>().isTrigger == true)
            {
                GetComponent<Collider>().isTrigger = false;
            }
        }
        else if (SolidProjectile == false)
        {
            if (GetComponent<Collider>().isTrigger == false)
            {
                GetComponent<Collider>().isTrigger = true;
            }
        }


        Shooter = PlayerS;

        // CurrDir is read by StaminaYieldM to know which side of the player counts as passed;
        // spawning at the player's exact x counts as GoingLeft.
        if (transform.position.x >= Shooter.transform.position.x)
        {
            CurrDir = Directions.GoingLeft;
        }
        else
        {
            CurrDir = Directions.GoingRight;
        }
        // Runs last: it needs the direction and starts the lifetime window.
        DirectionSetterM(Shooter);

    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Flying:
                FlyingM();
                break;
            case Staters.Fading:
                FadingM();
                break;
        }
    }

    void FadingM()
    {
        // Fraction of the fade window elapsed, clamped to 0..1. Example: start 10, max 10.5, time
        // 10.25 gives 0.5, so alpha is 0.5 and speed is half of StartSpeed.
        float Inversor = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time);

        Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, Mathf.Lerp(1, 0, Inversor));

        GetComponent<Rigidbody>().velocity = DirectionVector * Mathf.Lerp(StartSpeed, 0, Inversor);


        if (Time.time > MaxTimeHolder)
        {
            ObjectPool.Recycle(this.transform);

        }
    }

    /// <summary>
    /// The Hitted guard makes the stamina reward a single event per flight.
    /// </summary>
    void AttackMissPlayerStaminaRegenM()
    {
        if (Hitted == false)
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen);
            Hitted = true;
        }
    }

    void FlyingM()
    {
        AreaDetectM();
        StaminaYieldM();

        // Velocity is reassigned every frame, so physics pushes never change the flight speed.
        GetComponent<Rigidbody>().velocity = DirectionVector * StartSpeed;

        // Running out of LifeTime ends the fist the same way an impact does, but without damage.
        if (Time.time > MaxTimeHolder)
        {
            KillTheFistM();

        }

        // Sound
        if (TravelSounded == false && GetComponent<AudioSource>().isPlaying == false)
        {
            // Only the x distance is compared. Example: TravelSoundDist 4, player x 10, fist x 13
            // gives -3, which is inside the range.
            float Hypetonuse = PlayerS.transform.position.x - transform.position.x;
            if (Hypetonuse > -TravelSoundDist && Hypetonuse < TravelSoundDist)
            {
                Trackingtong.Testtem(GetComponent<AudioSource>(), TravelSound[Random.Range(0, TravelSound.Length)]);
                TravelSounded = true;
            }
            
        }

    }

    /// <summary>
    /// A miss means the fist's collider has fully passed the player's collider in its travel
    /// direction. Example going left: fist bounds.max.x 4.9 &lt; player bounds.min.x 5 gives the
    /// reward.
    /// </summary>
    void StaminaYieldM()
    {
        if (Hitted == false)
        {
            switch (CurrDir)
            {
                case Directions.GoingLeft:
                    if (GetComponent<Collider>().bounds.max.x < PlayerS.GetComponent<Collider>().bounds.min.x)
                    {
                        AttackMissPlayerStaminaRegenM();
                    }
                    break;
                case Directions.GoingRight:
                    if (GetComponent<Collider>().bounds.min.x > PlayerS.GetComponent<Collider>().bounds.max.x)
                    {
                        AttackMissPlayerStaminaRegenM();
                    }
                    break;

            }
        }
    }

    /// <summary>
    /// Only lineal fists are handled, and only while SettedHit is false, so their hit areas follow
    /// the player every frame. While the player is airborne the last values are kept.
    /// </summary>
    void AreaDetectM()
    {
        switch (ProjectileTarget)
        {
            case TargetStates.LinealGhostFist:
                if (SettedHit == false)
                {
                    if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking)
                    {
                        if (transform.position.y <= PlayerS.transform.position.y + GroundedDetectOffset)
                        {
                            AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Ducking;
                            AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
                        }

                        else if (transform.position.y > PlayerS.transform.position.y + GroundedDetectOffset)
                        {
                            AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Airborne;
                            AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
                        }
                    }
                    
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Nothing happens unless the player is Fighting, and in that case the fist keeps flying.
    /// Defending always sends the hit to the shield; countering only adds the parry check first.
    /// </summary>
    void ImpactPlayerM(GameObject PlayerObjt, Transform ObjtTrans, bool Dies)
    {
        Explore_Movement ExploRer = PlayerObjt.GetComponent<Explore_Movement>();
        if (ExploRer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (ExploRer.Defending == true)
            {
                if (ExploRer.Countering == true)
                {
                    Trackingtong.CheckIfWasTryingToParryUnParryableM(ExploRer);
                    ShieldDamageM(PlayerObjt, ObjtTrans, Dies);
                }
                else ShieldDamageM(PlayerObjt, ObjtTrans, Dies);
            }
            else PlayerDamageMethod(PlayerObjt, ObjtTrans, Dies);
        }
    }

    /// <summary>
    /// Subtracts Damage from the shield's durability through the cached Explorer, with no
    /// AreasOfHit check. Its PlayerS parameter shadows the field of the same name.
    /// </summary>
    void ShieldDamageM(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    {
        Hitted = true;
        Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability = Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability - Damage;
        KillTheFistM();
    }

    /// <summary>
    /// Damage applies only when the player's current battle state is in AreasOfHit. Otherwise the
    /// fist keeps flying, for example over a ducking player.
    /// </summary>
    void PlayerDamageMethod(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    {
        for (int i = 0; i < AreasOfHit.Length; i++)
        {
            if (Explorer.CurrBattleState == AreasOfHit[i])
            {
                Hitted = true;
                PlayerHeatlhScript Healther = PlayerS.GetComponent<PlayerHeatlhScript>();
                // The roll is 0 to 99. With StatusChance 25, rolls 0 to 24 pass, which is 25 of
                // 100.
                int LuckStatus = Random.Range(0, 100);
                if (LuckStatus < StatusChance)
                {
                    Trackingtong.GivePlayerStatus(TypeOfHit);
                }

                Healther.CurrentHealth = Healther.CurrentHealth - Damage;

                if (Pushes == true)
                {
                    // First we stop him
                    PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;

                    if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
                    }
                    else
                    Explorer.Over_State = Explore_Movement.Player_States.Tossed;


                    // The push is along the vector from the fist to the player, and that vector is
                    // not normalized, so its strength grows with distance. Example: player (5,0),
                    // fist (4,0.5) gives (1,-0.5) times ImpactForce.
                    PlayerS.GetComponent<Rigidbody>().AddForce((PlayerS.transform.position - ObjectTransform.position) * ImpactForce, ForceMode.Impulse);

                }
                else if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    // Without a push the player enters the hurt state, unless they are already
                    // Damaged.
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }


                KillTheFistM();
                // Stops after the first matching state, so the damage is applied only once.
                break;
            }
        }
    }

    /// <summary>
    /// Enemy hits skip AreasOfHit: HP drops by Damage, ImpactSound plays, and the fist ends.
    /// </summary>
    void EnemyDamageMethod(GameObject EnemyInside, Transform ObjectTransform, bool ProjectileDies)
    {
        EnemyHealthPointsScript EnemyScrioto = EnemyInside.GetComponent<EnemyHealthPointsScript>();

        int LuckStatus = Random.Range(0, 100);

        EnemyScrioto.HP = EnemyScrioto.HP - Damage;

        Trackingtong.Testtem(GetComponent<AudioSource>(), ImpactSound);

        KillTheFistM();
    }

    /// <summary>
    /// Common ending for every impact and for timeout: it disables the collider so the fading fist
    /// can't hit again and starts the FadeTime window that FadingM reads.
    /// </summary>
    void KillTheFistM()
    {
        GetComponent<Collider>().enabled = false;
        if (ImpactAnim != "")
            Minator.Play(ImpactAnim);
        StartTimeHolder = Time.time;
        MaxTimeHolder = StartTimeHolder + FadeTime;
        CurrState = Staters.Fading;
    }

    void OtherImpact(bool ProjectileDies)
    {
        KillTheFistM();
    }

    /// <summary>
    /// Puts the fist at the target's depth, offset by 0.001 toward lower z when InFrontOfPlayer and
    /// toward higher z otherwise, then aims it by type.
    /// </summary>
    void DirectionSetterM(GameObject TargetObjt)
    {
        Vector3 TargetPos = TargetObjt.transform.position;

        if (FlyingAnim != "")
            Minator.Play(FlyingAnim);

        if (InFrontOfPlayer == false)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, TargetPos.z + 0.001f);
        }

        else transform.position = new Vector3(transform.position.x, transform.position.y, TargetPos.z - 0.001f);

        switch (ProjectileTarget)
        {
            case TargetStates.LinealGhostFist:
                LinealFistStarter(TargetObjt);
                break;
            case TargetStates.RadialGhostFist:
                RadialFistStarter(TargetObjt);
                break;
        }


        // The lifetime window starts only after aiming is finished.
        StartTimeHolder = Time.time; // When did it started.
        MaxTimeHolder = StartTimeHolder + LifeTime; // When does it passes the time limit.
    }

    void LinealFistStarter(GameObject TargetObjt)
    {
        // Resetting the rotation makes transform.right world +x, so the direction is purely
        // horizontal.
        transform.rotation = Quaternion.Euler(Vector3.zero);

        AreasOfHit = new Explore_Movement.PlayerBattleStates[2];

        

        // A fist to the right of the target moves toward -x unflipped; otherwise it moves toward
        // +x with FlipX.
        if (transform.position.x > TargetObjt.transform.position.x)
        {
            Spritter.FlipX = false;
            Spritter.FlipY = false;
            DirectionVector = -transform.right;
        }

        else if (transform.position.x <= TargetObjt.transform.position.x)
        {
            Spritter.FlipX = true;
            Spritter.FlipY = false;
            DirectionVector = transform.right;
        }
    }

    /// <summary>
    /// Turns the fist on enemies and re-aims it at Shooter, which also restarts its lifetime.
    /// </summary>
    void DeflectingM()
    {
        WhatHits = CollDetectors.HitsEnemy;
        DirectionSetterM(Shooter);

    }

    void RadialFistStarter(GameObject TargetObjt)
    {
        bool BoolDebug = true;
        // A radial fist hits in every battle state, so neither jumping nor ducking avoids it.
        AreasOfHit = new Explore_Movement.PlayerBattleStates[3];
        AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Airborne;
        AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
        AreasOfHit[2] = Explore_Movement.PlayerBattleStates.Ducking;

        Vector3 TargetPos = TargetObjt.transform.position;


        // Rotation:
        float Deltax = TargetObjt.transform.position.x - transform.position.x;
        float Deltay = TargetObjt.transform.position.y - transform.position.y;
        // Atan2 returns radians from -pi to pi; Rad2Deg turns them into degrees, and negative
        // angles are then shifted into 0..360. Example: dx -3, dy 3 gives 135.
        float Agle = (Mathf.Atan2(Deltay, Deltax)) * Mathf.Rad2Deg;

        if (Agle < 0)
        {
            Agle = Agle + 360;
        }


        transform.rotation = Quaternion.Euler(new Vector3(0, 0, Agle));
        // End of rotation.

        // Lot of flips:
        
        bool SpriteLooksLeft = !SpriteLooksRight;


        // A left-facing sprite is always mirrored on x, and for angles from 90 to 270 it is also
        // mirrored on y so it is not drawn upside down. A right-facing sprite only needs the y
        // mirror in that range.
        if (SpriteLooksLeft)
        {
            if (Agle >= 0 && Agle < 90)
            {
                Spritter.FlipX = true;
            }
            else if (Agle >= 90 && Agle < 180)
            {
                Spritter.FlipX = true;
                Spritter.FlipY = true;
            }
            else if (Agle >= 180 && Agle < 270)
            {
                Spritter.FlipX = true;
                Spritter.FlipY = true;
            }
            else if (Agle >= 270 && Agle < 360)
            {
                Spritter.FlipX = true;
            }
        }

        else if (SpriteLooksRight == BoolDebug)
        {

            if (Agle >= 0 && Agle < 90)
            {
            }
            else if (Agle >= 90 && Agle < 180)
            {
                Spritter.FlipY = true;
            }
            else if (Agle >= 180 && Agle < 270)
            {
                Spritter.FlipY = true;
            }
            else if (Agle >= 270)
            {
            }
        }

        // End of the lot of flips.


        DirectionVector = new Vector3(TargetPos.x, TargetPos.y, transform.position.z) - transform.position;
        // Normalized so that StartSpeed is in units per second. Example: dx -3, dy 3 gives about
        // (-0.707, 0.707). Because z is replaced by the fist's own z, it flies in its own depth
        // plane.
        DirectionVector = DirectionVector.normalized;

        // Marks the hit areas as fixed for this flight.
        SettedHit = true;
    }
}
