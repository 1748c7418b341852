/*
 * Drives one pooled laser shot. OnEnable aims the shot at the player and launches it. Update then
 * runs a three-state machine: while Moving the shot grows and lights up, after a hit it shrinks
 * and dims, and once faded it waits before returning to the pool. Trigger contacts decide whether
 * the player was hit by comparing stances with the battle state recorded at launch, and route the
 * damage to health or shield. When recycled, the shot reports back to the in-combat PolaDroid's
 * PoladroidLaserPointScr.
 */
using UnityEngine;

public class PoladroidLaserFabScr : MonoBehaviour
{
    public enum LaserStates
    {
        Moving,
        Hitted,
        Faded
    }
    public PoladroidLaserPointScr PointScr;
    /// <summary>
    /// Z rotation in degrees of the launch direction, taken from Atan2 of MoveVect; the transform
    /// gets this value plus 90.
    /// </summary>
    public float RottVal;
    public float ReSizerSpeed;
    public Vector3 MoveVect;
    public float Speed;
    public float ImpactDrag;
    public int Damage;
    public float BurnChance, StaminaRegen;
    /// <summary>
    /// Time.time at which the Faded state recycles the shot; it is set once the shrink completes.
    /// </summary>
    float MaxTime;
    public float DieTime;
    /// <summary>
    /// Full light intensity. It is read from the first light on the first enable, and kept on later
    /// reuses while it stays non-zero; MovingM lerps the lights toward it.
    /// </summary>
    float LightsIntent;
    public float TargetOffsetY;
    public AudioClip ImpactSound;
    public Light[] Lights;
    /// <summary>
    /// Seconds between the shrink finishing, when the particles start, and the recycle.
    /// </summary>
    float WaitToFade = 2.0f;
    /// <summary>
    /// Each false entry absorbs one non-player impact and is then set true; the shot stops only
    /// once every entry is true. The flags are cleared in OnEnable, so every pooled reuse starts
    /// with the full set.
    /// </summary>
    public bool[] IgnoredCollisions;
    /// <summary>
    /// True only when a player contact matched the launch battle state; reset on each enable. When
    /// true, ImpactM skips the IgnoredCollisions count and the stamina reward.
    /// </summary>
    bool HittedPlayer;
    GameObject PlayerS;
    Explore_Movement Explorer;
    public LaserStates CurrState;
    /// <summary>
    /// Player battle state captured at launch. OnTriggerEnter compares it with the current state,
    /// so the player can dodge by changing stance.
    /// </summary>
    Explore_Movement.PlayerBattleStates StartState;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void OnTriggerEnter(Collider Detektor)
    {
        // Once the shot has left Moving (hit or fading), every further contact is ignored.
        if (CurrState == LaserStates.Moving)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                // Launched at an airborne player, the shot hits only an airborne player; launched
                // at a grounded one, only a grounded one; launched at a ducking one, a grounded or
                // ducking one. Any other pairing, for example launched while grounded with the
                // player now ducking, leaves HittedPlayer false, and the shot passes through with
                // no impact.
                if(StartState == Explore_Movement.PlayerBattleStates.Airborne && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne)
                {
                    HittedPlayer = true;
                }
                else if(StartState == Explore_Movement.PlayerBattleStates.Grounded && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                {
                    HittedPlayer = true;
                }
                else if (StartState == Explore_Movement.PlayerBattleStates.Ducking)
                {
                    if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking)
                    {
                        HittedPlayer = true;
                    }
                }
                if (HittedPlayer)
                {
                    DamageItM();
                    ImpactM();
                }
            }
            else
            {
                // Every non-player contact counts as an impact, except objects tagged Explosion.
                if(Detektor.gameObject.tag != "Explosion")
                {
                    ImpactM();
                }
            }
        }
    }
    private void OnEnable()
    {
        // The player lookup runs only on the first enable of this pooled instance; later reuses
        // keep the cached references.
        if (PlayerS == null)
        {
            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        HittedPlayer = false;
        for (int x = 0; x < IgnoredCollisions.Length; x++)
        {
            IgnoredCollisions[x] = false;
        }
        StartState = Explorer.CurrBattleState;
        // Binds PointScr to the PoladroidLaserPointScr on the BlowParticles of an in-combat
        // PolaDroid. If several qualify, the last one found wins; if none does, PointScr keeps its
        // previous value.
        GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy");
        EnemyHealthPointsScript CurrScr = new EnemyHealthPointsScript();
        for(int x = 0; x < Enemys.Length; x++)
        {
            CurrScr = Enemys[x].GetComponent<EnemyHealthPointsScript>();
            if (CurrScr.InCombat)
            {
                if(CurrScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
                {
                    PointScr = CurrScr.BlowParticles.GetComponent<PoladroidLaserPointScr>();
                }
            }
        }
        // The aim point is the player's position shifted vertically by TargetOffsetY, downward
        // when the player was ducking at launch. It uses the shot's own z, so the direction stays
        // in the XY plane. For example, with the shot at (0,0) and the aim point at (3,4),
        // MoveVect becomes (0.6,0.8), RottVal about 53.13 and the Z rotation about 143.13.
        MoveVect = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + TargetOffsetY * (StartState == Explore_Movement.PlayerBattleStates.Ducking ? -1 : 1), transform.position.z);
        MoveVect -= transform.position;
        MoveVect = MoveVect.normalized;
        RottVal = Mathf.Atan2(MoveVect.y, MoveVect.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, RottVal + 90);
        // The full intensity is cached before the next line zeroes the lights; without the zero
        // check, a later reuse would read the dimmed value left by HittedM.
        if (LightsIntent == 0)
        {
            LightsIntent = Lights[0].intensity;
        }
        InstantLightsMakerM(0);
        // The shot starts invisible at zero scale, and MovingM grows it back.
        transform.localScale = Vector3.zero;
        // Drag is reset because ImpactM raised it on the previous use of this pooled object.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().drag = 0;
        GetComponent<Rigidbody>().velocity = new Vector3(MoveVect.x * Speed, MoveVect.y * Speed, 0);
        CurrState = LaserStates.Moving;
    }
    void Update()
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
            default:
                break;
        }
    }
    void FadedM()
    {
        // When the fade wait ends, the firing enemy is released through its point script before
        // the shot returns to the pool.
        if(Time.time >= MaxTime)
        {
            if(PointScr != null)
            {
                PointScr.EndItM();
            }
            MoveVect = Vector3.zero;
            ObjectPool.Recycle(this);
        }
    }
    void HittedM()
    {
        LightsMakerM(0);
        // Each frame the lights dim toward 0 and the shot shrinks; the shot stops and plays its
        // particle burst only once the scale has reached zero.
        bool TargetReached = ReSizerShrinkM(0);
        if(TargetReached)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<ParticleSystem>().Play();
            MaxTime = Time.time + WaitToFade;
            CurrState = LaserStates.Faded;
        }
    }
    void ImpactM()
    {
        // Every impact plays the sound, including the non-player contacts that the flags absorb.
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), ImpactSound);
        if (!HittedPlayer)
        {
            // With n flags, the shot stops on non-player impact n+1. For example, with two flags
            // the first and second impacts set [0] and [1]; on the third, the loop passes both set
            // flags and stops the shot at the last index.
            if (IgnoredCollisions.Length != 0)
            {
                for (int x = 0; x < IgnoredCollisions.Length; x++)
                {
                    if (!IgnoredCollisions[x])
                    {
                        IgnoredCollisions[x] = true;
                        break;
                    }
                    if (x == IgnoredCollisions.Length - 1)
                    {
                        GetComponent<Rigidbody>().drag = ImpactDrag;
                        // Stopping on scenery rewards the player with StaminaRegen through the
                        // stamina manager; a player hit gives no reward.
                        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen);
                        CurrState = LaserStates.Hitted;
                    }
                }
            }
            else
            {
                // With no flags, the first non-player impact stops the shot.
                GetComponent<Rigidbody>().drag = ImpactDrag;
                PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen);
                CurrState = LaserStates.Hitted;
            }
        }
        else
        {
            // A player hit skips the flag count and stops the shot on the first contact.
            GetComponent<Rigidbody>().drag = ImpactDrag;
            CurrState = LaserStates.Hitted;
        }
    }
    void MovingM()
    {
        // The returned flag is ignored. Growth continues each frame until the z scale reaches 1,
        // and it can overshoot by one step.
        ReSizerGrowM(1);
        LightsMakerM(LightsIntent);
    }
    /// <summary>
    /// While z exceeds the target, all axes shrink by 1.5 × ReSizerSpeed per frame, not scaled by
    /// delta time. Completion is reported on the call after that, so the last step can carry the
    /// scale below the target. For example, with ReSizerSpeed 0.1 from scale 1, seven steps reach
    /// about -0.05 and the eighth call returns true.
    /// </summary>
    bool ReSizerShrinkM(float TargetSize)
    {
        bool Complete = false;
        if (transform.localScale.z > TargetSize)
        {
            float Val = ReSizerSpeed * 1.5f;
            transform.localScale = new Vector3(transform.localScale.x - Val, transform.localScale.y - Val, transform.localScale.z - Val);
        }
        else
        {
            Complete = true;
        }
        return Complete;
    }
    /// <summary>
    /// Grows all axes by ReSizerSpeed per frame while z is below the target. For example, from
    /// scale 0 with ReSizerSpeed 0.3 the scale goes 0.3, 0.6, 0.9, 1.2, and then the call reports
    /// complete.
    /// </summary>
    bool ReSizerGrowM(float TargetSize)
    {
        bool Complete = false;
        if (transform.localScale.z < TargetSize)
        {
            transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
        }
        else
        {
            Complete = true;
        }
        return Complete;
    }
    void InstantLightsMakerM(float Intent)
    {
        for (int x = 0; x < Lights.Length; x++)
        {
            Lights[x].intensity = Intent;
        }
    }
    /// <summary>
    /// Only the last light is compared with the target, so all lights are expected to move
    /// together. Speed doubles as the lerp factor, which Mathf.Lerp clamps to 0–1; a Speed of 1 or
    /// more snaps the lights straight to the target.
    /// </summary>
    void LightsMakerM(float Intent)
    {
        if (Lights[Lights.Length - 1].intensity != Intent)
        {
            for (int x = 0; x < Lights.Length; x++)
            {
                Lights[x].intensity = Mathf.Lerp(Lights[x].intensity, Intent, Speed);
            }
        }
    }
    void DamageItM()
    {
        // Countering and defending both send the damage to the shield; only an unguarded player
        // loses health and may be burnt.
        if (Explorer.Countering)
        {
            ShieldDamagingM(Damage);
            Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
        }
        else
        {
            if (!Explorer.Defending)
            {
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                // A player who is already Damaged takes the health loss without restarting the
                // hurt state.
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }
                // The roll spans 0–10000 against BurnChance × 100, so BurnChance works as a
                // percentage: 25 gives a threshold of 2500, a 25% chance.
                if (Random.Range(0.0f, 10000.0f) <= BurnChance * 100)
                {
                    Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
                }
            }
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
    /// <summary>
    /// Turns the shot toward the player's TouchedEnemy. The angle is brought into 0–360 and gets
    /// the same +90 sprite offset as at launch; the velocity is then reset and pointed at the enemy
    /// at Speed.
    /// </summary>
    void DeflectItM()
    {
        ShieldCounterPartsM();
        Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.ShieldCounter].Clip);
        float Xdif = Explorer.TouchedEnemy.transform.position.x - transform.position.x;
        float Ydif = Explorer.TouchedEnemy.transform.position.y - transform.position.y;
        float Angler = Mathf.Atan2(Ydif, Xdif) * Mathf.Rad2Deg;
        if (Angler < 0)
        {
            Angler += 360;
        }
        Angler += 90;
        transform.rotation = Quaternion.Euler(0, 0, Angler);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = (Explorer.TouchedEnemy.transform.position - transform.position).normalized * Speed;
    }
    /// <summary>
    /// Subtracts the damage from the shield found among the player's children and plays the
    /// shield-hurt clip.
    /// </summary>
    void ShieldDamagingM(int Damager)
    {
        PlayerS.GetComponentInChildren<PlayerShieldScr>().ShieldDuability -= Damager;
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.ShieldHurt].Clip);
    }
}
