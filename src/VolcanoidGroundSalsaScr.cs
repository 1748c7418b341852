/*
 * Moves one of the boss's pooled lava projectiles along the ground and resolves its effect on the
 * player. OnEnable resets it on each reuse, and Update pushes it up to a speed cap while it grows
 * from StartSize to TargetSize. In the Shot state it checks whether it has passed the player. A
 * hit in Shot damages health or the shield through PlayerDamagerM, then ImpactM recycles the
 * projectile. A miss moves it to Dying, where it lingers for WaitTime before being recycled.
 */
using UnityEngine;

public class VolcanoidGroundSalsaScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSprite Spritter;
    public int Damage;
    public float StaminaRecoveryOnMiss;
    public float BurnChance;
    public float Speed;
    public float Accel;
    public Vector3 MoveVect;
    public enum Direction {GoingLeft, GoingRight}
    /// <summary>
    /// Going and the sign of MoveVect.x are read separately: ShotM uses Going to decide when the
    /// player has been passed, while AccelerM uses MoveVect to choose the speed check.
    /// </summary>
    public Direction Going;
    public Component ImpactFab;
    public Vector3 StartSize;
    public Vector3 TargetSize;
    private bool CanHit = true;
    public float WaitTime;
    public float GrowTime;
    private float StartTimeHolder;
    private float MaxTimeHolder;
    /// <summary>
    /// MaxTimeHolder marks when growth ends and MaxTimeHolder2 when a missed projectile is
    /// recycled; OnEnable resets both on each reuse.
    /// </summary>
    private float MaxTimeHolder2;
    public enum Staters { Shot, Impacted, Done, Dying }
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();




    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Shot:

                // Only the cached player object counts; other colliders, and any contact outside
                // the Shot state, are ignored.
                if (Detektor.gameObject == PlayerS)
                {
                    PlayerDamagerM();
                    ImpactM();
                }
                break;
            default:
                break;
        }
    }

    void ImpactM()
    {
        // Velocity is cleared and an impact effect spawned at the current position before the
        // object goes back to the pool.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        ObjectPool.Spawn(ImpactFab, transform.position, Quaternion.Euler(Vector3.zero));
        ObjectPool.Recycle(this.transform);
    }
    void OnEnable()
    {
        //>Finds the Player
        if (Explorer == null)
        {
            // The impact pool and player lookup happen only on the first enable; later reuses keep
            // the cached references.
            ObjectPool.CreatePool(ImpactFab);
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        //<
        CanHit = true;
        // Scale starts at zero on each reuse, and ShotM sets it from the growth curve on the next
        // Update.
        transform.localScale = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        StartTimeHolder = Time.time;
        MaxTimeHolder = StartTimeHolder + GrowTime;
        MaxTimeHolder2 = Time.time + WaitTime;
        CurrState = Staters.Shot;
    }
    void Update()
    {

        AccelerM();
        switch (CurrState)
        {
            case Staters.Shot:
                ShotM();
                break;
            
            case Staters.Dying:

                DyingM();
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// Force is added only while the x speed is below Speed in the travel direction. For example,
    /// with Speed 10 moving right, a velocity x of 4 gets another push and 10 gets none. This runs
    /// in every state, so a projectile in Dying keeps being pushed.
    /// </summary>
    void AccelerM()
    {

        //>Shooting The Boulder RIGHT
        if (MoveVect.x >= 0)
        {
            if (GetComponent<Rigidbody>().velocity.x < Speed)
            {
                GetComponent<Rigidbody>().AddForce(MoveVect * Accel, ForceMode.Acceleration);
            }
        }
        //<
        //>Shooting The Boulder LEFT
        else {
            if (GetComponent<Rigidbody>().velocity.x > -Speed)
            {
                GetComponent<Rigidbody>().AddForce(MoveVect * Accel, ForceMode.Acceleration);
            }
        }
        //<
    }

    void DyingM()
    {
        // Dying keeps the same growth curve, because StartTimeHolder and MaxTimeHolder are
        // unchanged.
        transform.localScale = Vector3.Lerp(StartSize, TargetSize, Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time));
        // The recycle time was set at the moment of the miss, so the projectile lasts WaitTime
        // after passing the player.
        if (Time.time > MaxTimeHolder2)
        {
            ObjectPool.Recycle(this.transform);
        }
    }

    void ShotM()
    {
        transform.localScale = Vector3.Lerp(StartSize, TargetSize, Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time));
        if (Going == Direction.GoingLeft)
        {
            // A leftward projectile counts as a miss once its x is less than the player's.
            if (transform.position.x < PlayerS.transform.position.x)
            {
                MaxTimeHolder2 = Time.time + WaitTime;
                // Stamina is refunded on a miss only while the player's EnemyRight flag is set;
                // the rightward case checks EnemyLeft instead.
                if (PlayerS.GetComponent<Explore_Movement>().EnemyRight)
                {
                    PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecoveryOnMiss);
                }
                CurrState = Staters.Dying;
            }
        }
        else
        {
            //>Shooting The Boulder RIGHT
            if (transform.position.x > PlayerS.transform.position.x) //Going RIGHT
            {
                MaxTimeHolder2 = Time.time + WaitTime;
                if (PlayerS.GetComponent<Explore_Movement>().EnemyLeft)
                {
                    PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecoveryOnMiss);
                }
                CurrState = Staters.Dying;
            }
            //<
        }
    }


    void PlayerDamagerM()
    {

        //If you are Countering
        if (Explorer.Countering)
        {
            // Countering does not stop this projectile: the parry helper is called and the shield
            // still loses the full Damage.
            Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
            ShieldDamagingM(Damage); 

        }
        else
        {
            if (!Explorer.Defending)
            {
                // Health drops on every hit, but the hurt state is entered only when the player is
                // not already Damaged.
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                //>Hurts just one time
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }
                //<

                if ((Random.Range(0f, 10000f)) <= (BurnChance * 100))
                {
                    // Random.Range over 0 to 10000, compared against BurnChance times 100, makes
                    // BurnChance a percentage. For example, a BurnChance of 25 gives a threshold
                    // of 2500, about a one in four chance.
                    Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
                }
            }
            //If you are Defending, reduce only its durability
            else
            {
                ShieldDamagingM(Damage);
            }
        }

    }

    void ShieldCounterPartsM()
    {
        Explorer.PlayerShield.GetComponent<PlayerShieldScr>().MakeCounterEffects();

    }



    void DeflectItM()
    {
        ShieldCounterPartsM();
        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[11].Clip);

        //Find angle to rotate salsa
        //>Finds the rotation of the angle for the boulder
        float differenceX = Explorer.TouchedEnemy.transform.position.x - transform.position.x;
        float differenceY = Explorer.TouchedEnemy.transform.position.y - transform.position.y;
        float BoulAngle = Mathf.Atan2(differenceY, differenceX);
        BoulAngle *= Mathf.Rad2Deg;
        if (BoulAngle < 0) { BoulAngle += 360f; }
        BoulAngle += 90f;
        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, BoulAngle));

        //Changes direction of movement
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = (Explorer.TouchedEnemy.transform.position - transform.position).normalized * Speed;

    }




    void ShieldDamagingM(int Damager)
    {
        // The shield is found among the player's children on each call. It plays sound 8 of the
        // player's list, so CharacterSounds needs at least nine entries.
        PlayerS.GetComponentInChildren<PlayerShieldScr>().ShieldDuability -= Damager;
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
    }
}
