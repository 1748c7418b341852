/*
 * Drives a pooled bouncing projectile that switches between a normal and a burning state, bounces
 * off surfaces and finally explodes. OnEnable resets every per-use field and picks a random state
 * and bounce budget. The collision callbacks spend that budget through BounceM or AllBounceM. When
 * the budget is spent, when it touches a Player, or when it stays in contact past StuckTime,
 * ExplodeMeM stops the body, deals area damage once and sets OverState to Exploding. Update then
 * only waits for the explosion animation to finish, and the object goes back to ObjectPool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//TAGS ARE QUITE NOT WELL USED HERE 
public class PicaMeatBallScr : MonoBehaviour
{
    public string NormalAnim;
    public string BurningAnim;
    public string ExplosionAnim;

    public int NormalDamage;
    public int BurningDamage;
    public int StatusChance;


    public float PushForce;

    public int ExplosionDamage;
    public float ExplosionRadius;
    public float ExplosionForce;
    public float ExplosionUpForce;


    public bool DamagePloded;
    public int MinBounces;
    public int MaxBounces;
    /// <summary>
    /// Counts down on each bounce. A bounce is still allowed while it is zero, so the ball bounces
    /// BouncesLeft + 1 times before exploding: a value of 2 gives three bounces and the explosion
    /// on the fourth hit.
    /// </summary>
    int BouncesLeft;
    public float StuckTime;
    /// <summary>
    /// Time.time deadline after which a ball still touching a surface explodes; every bounce sets
    /// it StuckTime ahead.
    /// </summary>
    float MaxTimeHolder;

    public AudioClip BounceSound;
    public AudioClip ExplosionSound;

    /// <summary>
    /// Time.time at which StateSwitcherM next toggles between Normal and Burning.
    /// </summary>
    float TargetSwitchTime;
    public float MinWaitTime;
    public float MaxWaitTime;

    public bool UsesUpForce;
    public float AdditUpForce;
    public float MinSpeedX;
    public ParticleSystem Particler;

    public Directions Direction = Directions.Null;
    public OverStaters OverState;
    public Staters CurrState;
    public MoveTyper MoveType;
    public CollStates CurrCollState;

    tk2dSpriteAnimator Minator;
    [SerializeField]
    Collider BallColl;

    /// <summary>
    /// Helper instance used for player damage, knockback, one-shot sounds and splash spawning.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Minus @Rigidbody.velocity happens to trip the circular movement the other direction  
    //Start @preferably use proper collider and not the detector collider, otherwise u wont be able to check for the direction of the collision

    //Rigidbody.Addforce ALSO ADDS BUMP UP THING THAT AINT NICE FOR SIDE ONES


    private void OnCollisionEnter(Collision Detektor)
    {
        // Nothing reacts once the ball is exploding, so a ball playing its explosion animation
        // cannot bounce or explode again.
        if (BallColl != null && OverState != OverStaters.Exploding)
        {
            // The all-bouncer type bounces off any collider. The other types bounce only off the
            // four surface tags below and ignore everything else except Player.
            if (MoveType == MoveTyper.RigidbodyAndAllBouncer)
            {
                if (BouncesLeft >= 0)
                {
                    BouncesLeft--;
                    AllBounceM(Detektor.gameObject, Detektor);
                }
                else
                {
                    ExplodeMeM();
                }
                // A Player hit explodes the ball even after a bounce was taken. If ExplodeMeM
                // already ran just above, calling it again deals no further damage because
                // DamagePloded is already set.
                if (Detektor.collider.tag == "Player")
                {
                    ExplodeMeM();
                }
            }
            else
            {
                if (Detektor.collider.tag == "Floor" || Detektor.collider.tag == "Platform" || Detektor.collider.tag == "BackPlane" || Detektor.collider.tag == "BackPlatform")
                {
                    if (BouncesLeft >= 0)
                    {
                        BouncesLeft--;
                        BounceM(Detektor.gameObject, Detektor);
                    }
                    else
                    {
                        ExplodeMeM();
                    }
                }
                else if (Detektor.collider.tag == "Player")
                {
                    ExplodeMeM();
                }
            }
        }
    }
    /// <summary>
    /// Marks the ball as in contact and starts the StuckTime countdown that StuckDetectM checks;
    /// each real bounce calls this first.
    /// </summary>
    void BounceCollDetectM()
    {
        MaxTimeHolder = Time.time + StuckTime;
        CurrCollState = CollStates.Touching;
    }
    /// <summary>
    /// Clears contact so StuckDetectM stops counting. For the types other than all-bouncer, only
    /// leaving one of the surface tags counts, matching the tags that started the contact.
    /// </summary>
    private void OnCollisionExit(Collision Detektor)
    {
        if (BallColl != null)
        {
            if (MoveType == MoveTyper.RigidbodyAndAllBouncer)
            {
                CurrCollState = CollStates.Free;
            }
            else
            {
                if (Detektor.collider.tag == "Floor" || Detektor.collider.tag == "Platform" || Detektor.collider.tag == "BackPlane" || Detektor.collider.tag == "BackPlatform")
                {
                    CurrCollState = CollStates.Free;
                }
            }
        }
    }
    /// <summary>
    /// Freezing all constraints and zeroing velocity pins the ball in place for the explosion
    /// animation. Rotation is reset so the explosion is not drawn at the angle RotterM left it at.
    /// </summary>
    void ExplodeMeM()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrState = Staters.Normal;
        Minator.Play(ExplosionAnim);
        Particler.Stop();
        // Area damage is applied at most once per use. OnTriggerEnter sets DamagePloded beforehand
        // when it has already dealt contact damage, so the player is not hit twice.
        if (!DamagePloded)
        {
            Collider[] Detektos = Physics.OverlapSphere(transform.position, ExplosionRadius);
            if (Detektos.Length != 0)
            {
                for (int t = 0; t < Detektos.Length; t++)
                {
                    if (Detektos[t].gameObject.tag == "Player")
                    {
                        Trackingtong.PlayerDamageAndExplosionToss(transform.position, Detektos[t].gameObject, ExplosionDamage, ExplosionForce, ExplosionRadius);
                        // Only the first Player collider found in the sphere is damaged, so a
                        // player with several colliders takes the hit once.
                        break;
                    }
                }
            }
            DamagePloded = true;
        }

        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), ExplosionSound);
        // Switching OverState makes Update call ExplodingM and blocks further collision and
        // trigger handling.
        OverState = OverStaters.Exploding;
    }

    /// <summary>
    /// Bounce for the all-bouncer type. It reflects the velocity about the first contact normal, so
    /// (2, -5, 0) against a floor normal (0, 1, 0) becomes (2, 5, 0), then applies the optional
    /// adjustments below.
    /// </summary>
    void AllBounceM(GameObject Detektor, Collision Sektor)
    {
        BounceCollDetectM();
        GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
        // The ball with this clone name never leaves a bounce moving downward: a negative y after
        // reflection is mirrored to positive. Each velocity rewrite here also sets z to 0.
        if (name == "Pica Meat Ball 4(Clone)" && GetComponent<Rigidbody>().velocity.y < 0)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0);
        }
        if (UsesUpForce)
        {
            // AdditUpForce is added straight to the y velocity rather than through AddForce.
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0);
        }
        switch (Direction)
        {
            case Directions.GoToLeft:
                break;
            case Directions.GoToRight:
                break;
            case Directions.Null:
                break;
            // Right2 and Left2 keep a steady sideways drift. A 0.4-unit linecast ahead detects a
            // wall and reverses the direction at MinSpeedX. Otherwise the x speed is raised to at
            // least MinSpeedX, so MinSpeedX 3 with x 1 gives x 3.
            case Directions.Right2:
                
                if (Physics.Linecast(transform.position, transform.position + (Vector3.right * 0.4f)))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                    Direction = Directions.Left2;
                }
                else if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                }
                break;
            case Directions.Left2: 
                // Mirror of Right2: a wall to the left sends the ball right, and otherwise x is
                // kept at or below -MinSpeedX.
                if (Physics.Linecast(transform.position, transform.position + (Vector3.left * 0.4f)))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                    Direction = Directions.Right2;
                }
                else if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                }
                break;
            default:
                break;
        }
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), BounceSound);
    }
    /// <summary>
    /// Bounce for the surface-only types. JustRigidbody and RigidbodyAndAllBouncer change nothing
    /// here and only get the bounce sound, which plays for every MoveType.
    /// </summary>
    void BounceM(GameObject Detektor, Collision Sektor)
    {
        switch (MoveType)
        {
            case MoveTyper.JustRigidbody:
                break;
            // Same reflect and adjustment steps as AllBounceM, except that Right2 and Left2 only
            // enforce the minimum x speed and do no wall linecast.
            case MoveTyper.RigidbodyAndBounce:
                BounceCollDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
                if (name == "Pica Meat Ball 4(Clone)" && GetComponent<Rigidbody>().velocity.y < 0)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0);
                }
                if (UsesUpForce)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0);
                }
                switch (Direction)
                {
                    case Directions.Right2:
                        
                        if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                        }
                        break;
                    case Directions.Left2:
                        
                        if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                        {
                                GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                        }
                        break;
                    default:
                        break;
                }
                // Bouncing on an object that has a LocalLavaSingleSwitchScr presses that switch.
                if (Detektor.GetComponent<LocalLavaSingleSwitchScr>())
                {
                    Detektor.GetComponent<LocalLavaSingleSwitchScr>().PressM();
                }
                break;
            // Takes the same steps as RigidbodyAndBounce in this method.
            case MoveTyper.RigidbodyAndBounceNoUp:
                BounceCollDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
                if (name == "Pica Meat Ball 4(Clone)" && GetComponent<Rigidbody>().velocity.y < 0)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0);
                }
                if (UsesUpForce)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0);
                }
                switch (Direction)
                {
                    case Directions.Right2:

                        if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                        }
                        break;
                    case Directions.Left2:

                        if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0);
                        }
                        break;
                    default:
                        break;
                }
                if (Detektor.GetComponent<LocalLavaSingleSwitchScr>())
                {
                    Detektor.GetComponent<LocalLavaSingleSwitchScr>().PressM();
                }
                break;
            case MoveTyper.RigidbodyAndAllBouncer:
                break;
            default:
                break;
        }
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), BounceSound);
    }


    /// <summary>
    /// Water recycles the ball at once, whatever its OverState, after spawning a splash at the
    /// bottom of its collider.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Water")
        {
            //DO HEAVY WATER DROPBOX EFFECT OR WHATEVER THEN DISABLE SELF
            Trackingtong.SpawnSalsaSplashFab(new Vector3(transform.position.x, GetComponent<Collider>().bounds.min.y, transform.position.z));
            ObjectPool.Recycle(transform);
        }
        else if (Detektor.gameObject.tag == "Player" && OverState != OverStaters.Exploding)
        {
            // Contact damage is dealt only while the player's Over_State is Exploring; otherwise
            // touching the player trigger does nothing.
            if (Detektor.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
            {
                // Set before ExplodeMeM so the area damage there is skipped and the player takes
                // only this contact damage.
                DamagePloded = true;
                switch (CurrState)
                {
                    case Staters.Normal:
                        //Normal Damage and Toss Player
                        Trackingtong.PlayerDamageAndToss(Detektor.gameObject, NormalDamage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
                        break;
                    // The burning state uses BurningDamage and passes the Burnt status with
                    // StatusChance. Both cases push the player away from the ball's centre with
                    // PushForce.
                    case Staters.Burning:
                        //Custom Damage and Toss Player and status
                        Trackingtong.PlayerDamageAndToss(Detektor.gameObject, BurningDamage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce, PlayerHeatlhScript.Statuses.Burnt, StatusChance);
                        break;
                    default:
                        break;
                }
                ExplodeMeM();
            }        
        }
    }

    /// <summary>
    /// Resets every field a reuse depends on, since the object comes back from ObjectPool still
    /// holding values from its last use.
    /// </summary>
    private void OnEnable()
    {
        // Pushes the stuck deadline 100 seconds ahead until the first bounce sets the real
        // StuckTime window.
        MaxTimeHolder = Time.time + 100;
        DamagePloded = false;

        // The animator is looked up once and kept across pool reuses.
        if (Minator == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
        }
        // Z position and x/y rotation are frozen so the ball moves in the 2D plane and spins only
        // around z. This also undoes the FreezeAll left by the last explosion.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
        IncreaseTargetTime();

        // Even chance of starting Burning or Normal, since integer Random.Range here returns 0 to
        // 99.
        if (UnityEngine.Random.Range(0 , 100) < 50)
        {
            CurrState = Staters.Burning;
            Minator.Play(BurningAnim);
            Particler.Play();
        }
        else
        {
            CurrState = Staters.Normal;
            Minator.Play(NormalAnim);
            Particler.Stop();
        }
        // Integer Random.Range excludes MaxBounces, so bounds of 1 and 4 give a BouncesLeft of 1,
        // 2 or 3.
        BouncesLeft = UnityEngine.Random.Range(MinBounces, MaxBounces);
        OverState = OverStaters.Bouncing;
    }

    // Update is called once per frame
    void Update()
    {
        // Stuck detection, spinning and state switching run only while bouncing; an exploding ball
        // only waits for its animation.
        switch (OverState)
        {
            case OverStaters.Bouncing:
                StuckDetectM();
                RotterM();
                StateSwitcherM();
                break;
            case OverStaters.Exploding:
                ExplodingM();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Explodes a ball that has stayed in contact past MaxTimeHolder. With StuckTime 2, a bounce at
    /// time 10 and no exit, it explodes after time 12.
    /// </summary>
    void StuckDetectM()
    {
        switch (CurrCollState)
        {
            case CollStates.Touching:
                if (Time.time > MaxTimeHolder)
                {
                    ExplodeMeM();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Assigns the completion callback every frame while exploding, replacing any earlier handler,
    /// so the animator holds this handler when the explosion clip ends.
    /// </summary>
    void ExplodingM()
    {
        Minator.AnimationCompleted = ExplodingDelgator;
    }
    /// <summary>
    /// Returns the ball to the pool when the current clip completes; OnEnable resets it on its next
    /// use.
    /// </summary>
    void ExplodingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Recycle(transform);
    }

    /// <summary>
    /// Toggles between Normal and Burning, switching animation and particles together, then
    /// schedules the next toggle.
    /// </summary>
    void StateSwitcherM()
    {
        if (Time.time >= TargetSwitchTime)
        {
            switch (CurrState)
            {
                case Staters.Normal:
                    CurrState = Staters.Burning;
                    Minator.Play(BurningAnim);
                    Particler.Play();
                    break;
                case Staters.Burning:
                    CurrState = Staters.Normal;
                    Minator.Play(NormalAnim);
                    Particler.Stop();
                    break;
                default:
                    break;
            }
            IncreaseTargetTime();
        }
    }

    void RotterM()
    {
        // Spins around z at -130 degrees per second for each unit of x speed, so x speed 2 gives
        // -260 degrees per second. The spin direction therefore follows the direction of travel.
        transform.RotateAround(transform.position, Vector3.forward, GetComponent<Rigidbody>().velocity.x * -130 * Time.deltaTime);
    }

    void IncreaseTargetTime()
    {
        // Float Random.Range, so the wait is any value from MinWaitTime to MaxWaitTime.
        TargetSwitchTime = Time.time + UnityEngine.Random.Range(MinWaitTime, MaxWaitTime);
    }


    public enum OverStaters
    {
        Bouncing,
        Exploding
    }
    public enum Staters
    {
        Normal,
        Burning
    }
    public enum MoveTyper
    {
        JustRigidbody,
        RigidbodyAndBounce,
        RigidbodyAndAllBouncer,
        RigidbodyAndBounceNoUp
    }
    /// <summary>
    /// Only Right2 and Left2 change bounce behaviour; the other values leave the velocity alone.
    /// </summary>
    public enum Directions
    {
        GoToLeft,
        GoToRight,
        Null,
        Right2,
        Left2
    }
    public enum CollStates
    {
        Free,
        Touching
    }
}
