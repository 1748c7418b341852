/*
 * Drives a pooled projectile that, on each enable, picks a lifetime and bounce count and, when
 * Directed, flies toward the player, sometimes with a lead offset. Collisions either reflect it
 * off floors and platforms or blow it up. ExplodeM damages and knocks back the player inside
 * ExplosionRadio once per activation and starts the boom animation. When an animation completes,
 * DispairerTime waits DisappTime and returns the object to ObjectPool; a later OnEnable resets it
 * for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileLarvieScript : MonoBehaviour
{
    private MoothQueenFightManager MothManager;
    public float DeathTime;
    public float MinLifeTime;
    public float MaxLifeTime;
    public float ExplosionRadio;
    public float ExplosionPrower;
    public float ExplosionUpLift;
    public float ExplosionDelay;
    public float DisappTime;
    public float Speed;
    public float OffsetX;
    public float OffsetY;
    /// <summary>
    /// Set in OnEnable. Each floor or platform hit uses one, and a hit at zero explodes instead.
    /// </summary>
    public int BouncesLeft;
    public int MinBounces;
    public int MaxBounces;
    /// <summary>
    /// Bouncing is enabled once the boss has lost at least MaxHp / BounceFraction health.
    /// </summary>
    public int BounceFraction;
    public int ExplosionDamage;
    private tk2dSpriteAnimator Animals;
    public AudioClip ExplosionSound;
    public enum MissileType { Directed, RandomMiss}
    public MissileType ProjectileType;
    /// <summary>
    /// Guards ExplodeM so damage, sound and animation happen only once per activation, even though
    /// Update keeps calling it after DeathTime.
    /// </summary>
    private bool MasterExploder;
    private Vector3 ShotVector;

    /// <summary>
    /// Runs on this projectile and hands control back to the player 0.3 seconds after the toss.
    /// </summary>
    IEnumerator PlayerRestore(GameObject Player)
    {
        yield return new WaitForSeconds(0.3f);
        Player.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
    }
    private void OnCollisionEnter(Collision Triggertor)
    {
        if (Triggertor.gameObject.tag == "Player")
        {
            ExplodeM();
        }
        else if (Triggertor.gameObject.tag == "Floor" || Triggertor.gameObject.tag == "Platform")
        {
            // BouncesLeft is checked before BounceM decrements it. So N bounces allow N
            // reflections, and the next floor hit explodes.
            if (BouncesLeft<=0)
            {
                ExplodeM();
            }
            else
            {
                // Only the first contact's normal is used for the reflection.
                BounceM(Triggertor.contacts[0]);
            }
        }
        else if (Triggertor.gameObject.GetComponent<FuzzyLarvieScr>())
        {
            // Both this projectile and the larva it hit explode.
            ExplodeM();
            Triggertor.gameObject.GetComponent<FuzzyLarvieScr>().ExplodeMeM();
        }
    }
    private bool ExplodeM()
    {
        bool Return = false;
        // Movement stops on every call, including repeat calls after the first explosion.
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ShotVector = Vector3.zero;
        if (MasterExploder==false)
        {
            Collider[] Colliders = Physics.OverlapSphere(this.transform.position, ExplosionRadio);
            for (int i = 0; i < Colliders.Length; i++)
            {
                // The loop stops at the first collider tagged Player, so a player with several
                // colliders is damaged only once.
                if (Colliders[i].tag == "Player")
                {
                    GameObject Player = Colliders[i].gameObject;
                    Player.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = 
                        Player.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth - ExplosionDamage;
                    // Any open dialog components on the player are turned off before the toss.
                    if (Player.gameObject.GetComponent<DialogScript>().enabled == true)
                    {
                        Player.gameObject.GetComponent<DialogIconScript>().enabled = false;
                        Player.gameObject.GetComponent<DialogBoxScript>().enabled = false;
                        Player.gameObject.GetComponent<DialogScript>().enabled = false;
                    }
                    // Tossed is set before the impulse, and PlayerRestore sets the state back to
                    // Exploring.
                    Player.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
                    Player.GetComponent<Rigidbody>().AddExplosionForce(ExplosionPrower, this.transform.position,
                        ExplosionRadio, ExplosionUpLift, ForceMode.Impulse);
                    StartCoroutine(PlayerRestore(Player.gameObject));
                    Return = true;
                    break;
                }
            }
            this.GetComponent<AudioSource>().PlayOneShot(ExplosionSound);
            Animals.Play("Larvie Boom");
            MasterExploder = true;
        }
        return Return;
    }
    private void BounceM(ContactPoint Pointer)
    {
        BouncesLeft -= 1;
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Vector3 ClonedShot = ShotVector;
        ShotVector = Vector3.zero;
        // Reflect keeps the vector's length, so a unit ShotVector stays unit. For example,
        // (0.71,-0.71,0) off a floor normal (0,1,0) becomes (0.71,0.71,0).
        ShotVector = Vector3.Reflect(ClonedShot, Pointer.normal);
        // VelocityChange mode applies the push at once, so the speed after a bounce matches
        // the launch speed.
        this.GetComponent<Rigidbody>().AddForce(ShotVector * Speed, ForceMode.VelocityChange);
    }
    IEnumerator DispairerTime()
    {
        yield return new WaitForSeconds(DisappTime);
        ObjectPool.Recycle<ProjectileLarvieScript>(this);
    }
    /// <summary>
    /// Hooked as the animator's completion callback in Update. Its firing begins the countdown to
    /// recycling.
    /// </summary>
    void ExplosionAnimationCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        StartCoroutine(DispairerTime());
    }
    private void OnEnable()
    {
        // Reset here because pooled objects are reused. The manager lookup by name runs only while
        // no reference is cached.
        MasterExploder = false;
        if (MothManager == null)
        {
            GameObject EnvironmentM = GameObject.Find("Moth Queen Fight Manager");
            MothManager = EnvironmentM.GetComponent<MoothQueenFightManager>();
        }
        if (Animals == null)
        {
            Animals = this.GetComponent<tk2dSpriteAnimator>();
        }
        // Float Random.Range includes both ends, so the lifetime lies between MinLifeTime and
        // MaxLifeTime inclusive.
        DeathTime = Time.time + Random.Range(MinLifeTime, MaxLifeTime);
        BossHealthPointsScript MothHealth = MothManager.FlyingQueen.GetComponent<BossHealthPointsScript>();
        // Example: MaxHp 100 and BounceFraction 4 give a threshold of 75, so bounces start once
        // health is 75 or less.
        if (MothHealth.CurrentHp <= MothHealth.MaxHp - (MothHealth.MaxHp / BounceFraction))
        {
            // Integer Random.Range excludes the max, so the count runs from MinBounces to
            // MaxBounces - 1.
            BouncesLeft = Random.Range(MinBounces, MaxBounces);
        }
        else
        {
            BouncesLeft = 0;
        }
        if (ProjectileType == MissileType.Directed)
        {
            GameObject PlayerTransform = GameObject.Find("Main Character(Clone)");
            Explore_Movement PlayerMovement = PlayerTransform.GetComponent<Explore_Movement>();
            // The integer range is 0–9999, so 5001 of 10000 values take the lead branch, just over
            // half.
            if (Random.Range(0, 10000) <= 5000)
            {
                Vector3 VectorDir = PlayerTransform.transform.position - this.transform.position;
                // InverseLerp clamps to 0–1. Facing right at Movement_Speed 10 with
                // MovementVector.x 5 gives 0.5, adding 0.5 × OffsetX to x. Moving against the
                // facing direction gives 0 and no lead.
                float Vectorings1 = Mathf.InverseLerp(0f, PlayerMovement.Movement_Speed * (PlayerMovement.right ? 1 : -1f),
                    PlayerMovement.MovementVector.x) * (PlayerMovement.right ? 1 : -1f) * OffsetX;
                // On the ground both ends are 0, which InverseLerp turns into 0, so there is no
                // vertical lead. In the air the lead scales with MovementVector.y against
                // Values[54], with its sign chosen by comparing CurAir to PreAir.
                float Vectorings2 = Mathf.InverseLerp(0f, PlayerMovement.Values[54].ParamValue
                    * (PlayerMovement.GroundBelow ? 0f : PlayerMovement.CurAir >= PlayerMovement.PreAir ? 1f:-1f),
                    PlayerMovement.MovementVector.y) * (PlayerMovement.CurAir >= PlayerMovement.PreAir ? 1 : -1f) * OffsetY;
                VectorDir = new Vector3(VectorDir.x + Vectorings1, VectorDir.y + Vectorings2, VectorDir.z);
            ShotVector = VectorDir.normalized;
            }
            else
            {
                ShotVector = (PlayerTransform.transform.position - this.transform.position).normalized;
            }
        }
        // Velocity is set directly, so the launch speed is Speed regardless of mass.
        this.GetComponent<Rigidbody>().velocity = ShotVector * Speed;
    }
    private void Update()
    {
        // After DeathTime this calls ExplodeM every frame, and MasterExploder lets only the first
        // call take effect.
        if (Time.time > DeathTime)
        {
            ExplodeM();
        }
        Animals.AnimationCompleted = ExplosionAnimationCompleteDelegate;
    }
}
