/*
 * A pooled projectile fired at the player from the boss's position. On each enable it picks a low,
 * flat velocity or a high, tilted one from the attack animation of the enemy the player touched,
 * mirrors that velocity toward the player and spawns a companion effect. While it flies, passing
 * the player's x without a hit gives the player stamina and starts a timed countdown to recycling.
 * A trigger hit on the player checks ducking, then applies health loss, shield wear or a burn, and
 * every hit ends in an impact effect and recycling.
 */
using UnityEngine;

public class VolcanoidShotFabScr : MonoBehaviour
{
    /// <summary>
    /// Health script of the enemy the player last touched. Playing either side of its first attack
    /// decides whether the shot is low or high.
    /// </summary>
    private EnemyHealthPointsScript CurrVolkyScr;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSprite Spritter;

    public int Damage;
    public float StaminaRecoveryOnMiss;
    public float BurnChance;
    
    public float DiagonalRott;

    public float Speed;
    public Vector3 LowShotVect;
    public Vector3 HighShotVect;

    public Component ImpactFab;
    public Component ShotFab;

    public float WaitTime;
    /// <summary>
    /// Time.time after which a missed shot in Dying is recycled. ShotM sets it when the shot
    /// crosses the player.
    /// </summary>
    private float MaxTimeHolder;

    public enum Staters
    {
        Shot,
        Impacted,
        Done,
        Dying
    }
    public Staters CurrState;

    public enum Direction
    {
        GoingLeft,
        GoingRight
    }
    public Direction Going;

    /// <summary>
    /// Only Shot and Dying react to contacts. During Shot, colliders other than the player are
    /// passed through, while in Dying any of them ends the shot with an impact.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Shot:
                if (Detektor.gameObject == PlayerS)
                {
                    PlayerDamagerM();
                }
                break;
            case Staters.Dying:
                if (Detektor.gameObject == PlayerS)
                {
                    PlayerDamagerM();
                }
                else
                {
                    ImpactM();
                }
                break;
        }
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Stops the body, leaves an impact effect where the shot is, then returns it to the pool. This
    /// ends the current firing.
    /// </summary>
    void ImpactM()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        ObjectPool.Spawn(ImpactFab, transform.position, Quaternion.Euler(Vector3.zero));
        ObjectPool.Recycle(transform);
    }
    void OnEnable()
    {
        // Explorer is null only on the first enable of a pooled instance, so the pools and the
        // player lookup are set up once per instance and reused on later firings.
        if (Explorer == null)
        {
            Spritter = GetComponent<tk2dSprite>();
            ObjectPool.CreatePool(ImpactFab);
            ObjectPool.CreatePool(ShotFab);
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // When the player touches no enemy, the enemy found on an earlier firing is kept.
        if (Explorer.TouchedEnemy != null)
        {
            CurrVolkyScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
        }
        
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Vector3 Adder = new Vector3();

        // Attack 0 on either side gives the flat shot. Any other animation gives the high vector,
        // tilted DiagonalRott degrees, or DiagonalRott - 60 when the player is to the left. With
        // DiagonalRott 30 that is 30 toward the right and -30 toward the left.
        if (CurrVolkyScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(CurrVolkyScr.Attacks[0].AttackAnimLeft)
            || CurrVolkyScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(CurrVolkyScr.Attacks[0].AttackAnimRight))
        {
            // Zero rotation is also how PlayerDamagerM later tells a low shot from a high one.
            transform.rotation = Quaternion.Euler(Vector3.zero);
            Adder = LowShotVect;
        }
        else
        {
            Adder = HighShotVect;
            if (transform.position.x > PlayerS.transform.position.x)
            {
                transform.rotation = Quaternion.Euler(0, 0, DiagonalRott - 60);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, DiagonalRott);
            }
        }

        // Both vectors point right. A player left of the shot negates x, and Going records the
        // side so ShotM knows which crossing counts as a miss.
        if (transform.position.x > PlayerS.transform.position.x)
        {
            Adder.x *= -1;
            Going = Direction.GoingLeft;
            Spritter.FlipX = true;
        }
        else
        {
            Going = Direction.GoingRight;
            Spritter.FlipX = false;
        }

        ObjectPool.Spawn(ShotFab, transform.position, Quaternion.Euler(180 + Mathf.Atan2(Adder.y, Adder.x) * Mathf.Rad2Deg, 90, 0));
        GetComponent<Rigidbody>().velocity = Adder;
        // Entering Shot arms the miss check in Update and the hit check in OnTriggerEnter.
        CurrState = Staters.Shot;
    }
    
    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Shot:
                ShotM();
                break;
            case Staters.Dying:
                DyingM();
                break;
        }
    }
    void DyingM()
    {
        if (Time.time > MaxTimeHolder)
        {
            ObjectPool.Recycle(transform);
        }
    }
    /// <summary>
    /// A miss is the shot's x moving past the player's x in its travel direction. Stamina is
    /// granted once, because the state leaves Shot on the same frame.
    /// </summary>
    void ShotM()
    {
        switch (Going)
        {
            case Direction.GoingLeft:
                if (transform.position.x < PlayerS.transform.position.x)
                {
                    MaxTimeHolder = Time.time + WaitTime;
                    PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecoveryOnMiss);
                    CurrState = Staters.Dying;
                }
                break;
            case Direction.GoingRight:
                if (transform.position.x > PlayerS.transform.position.x)
                {
                    MaxTimeHolder = Time.time + WaitTime;
                    PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecoveryOnMiss);
                    CurrState = Staters.Dying;
                }
                break;

        }
    }
    /// <summary>
    /// Low shots hurt only a ducking or object-interacting player. High shots hurt any player who
    /// is not ducking.
    /// </summary>
    void PlayerDamagerM()
    {
        if (transform.rotation == Quaternion.Euler(Vector3.zero))
        {
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
            {
                DamageItM();
            }
        }
        else
        {
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking)
            {
                DamageItM();
            }
        }
    }
    /// <summary>
    /// A countering player gets the parry check and shield wear. An undefended player loses health,
    /// is put in Damaged unless already there, and rolls for a burn. A defending player takes
    /// shield wear. Every branch then ends the shot.
    /// </summary>
    void DamageItM()
    {
        if (Explorer.Countering)
        {
            Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
            ShieldDamagingM(Damage);
        }
        else
        {
            if (!Explorer.Defending)
            {
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }

                // BurnChance is read as a percent: 25 gives a threshold of 2500 out of 10000,
                // about a 25% chance.
                if (Random.Range(0f, 10000f) <= (BurnChance * 100))
                {
                    Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
                }
            }
            else
            {
                ShieldDamagingM(Damage);
            }
        }
        ImpactM();
    }
    void ShieldCounterPartsM()
    {
        Explorer.PlayerShield.GetComponent<PlayerShieldScr>().MakeCounterEffects();
    }
    /// <summary>
    /// Turns the shot toward the touched enemy and sends it there at Speed. The angle from shot to
    /// enemy is moved from the -180..180 range into 0..360 and then offset by 90. An enemy straight
    /// below gives -90, then 270, then 360.
    /// </summary>
    void DeflectItM()
    {
        ShieldCounterPartsM();

        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[11].Clip);
        Vector3 direction = Explorer.TouchedEnemy.transform.position - transform.position;
        float rotZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        if (rotZ < 0)
            rotZ += 360;
        rotZ += 90;
        transform.rotation = Quaternion.Euler(0, 0, rotZ);

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = (Explorer.TouchedEnemy.transform.position - transform.position).normalized * Speed;
    }
    /// <summary>
    /// Looks up the shield among the player's children on each call and subtracts the damage
    /// directly.
    /// </summary>
    void ShieldDamagingM(int Damager)
    {
        PlayerShieldScr CurrentShield = PlayerS.GetComponentInChildren<PlayerShieldScr>();
        CurrentShield.ShieldDuability -= Damager;
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
    }
}
