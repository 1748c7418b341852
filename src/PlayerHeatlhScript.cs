/*
 * Tracks the player's health, shows each change as floating damage or healing numbers, runs the
 * death sequence and applies timed status effects. Update compares CurrentHealth with
 * CompareHealth every frame, so any code that changes CurrentHealth, including the status damage
 * coroutine here, is reported on the following Update. Other code writes CurrStatus.
 * StatusesManagerMethod notices the difference from PrevState, and StatusSetterMethod applies
 * particles, tint and a damage coroutine. A random timer then returns the status to Normal. At
 * zero health the player is disabled, a death sound plays once and a game-over component is
 * enabled after a delay.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PlayerHeatlhScript : MonoBehaviour
{
    public int MaxHealth = 50;
    public int CurrentHealth = 0;
    /// <summary>
    /// Health seen last frame; its difference to CurrentHealth drives the damage and healing
    /// numbers.
    /// </summary>
    public int CompareHealth = 0;

    public bool HealthStarter = false;

    /// <summary>
    /// Makes the death sound play only once.
    /// </summary>
    bool OneSound = false;

    public GameStarterScript Starter;

    public bool Damaged = false;

    public int MinLifeForTired;


    public AudioClip DeathSound;

    public AudioSource AuSource1, AuSource2;

    /// <summary>
    /// Divisor of MaxHealth for the low-health threshold; it must be nonzero, since integer
    /// division by zero throws.
    /// </summary>
    public int FractionDanger;

    float TempTime = 0;
    int TempDamage = 0;
    /// <summary>
    /// Time.time at which the current status effect expires.
    /// </summary>
    float MaxTimeHolder = 0f;

    public List<StatusesBuilder> StatusBuilders = new List<StatusesBuilder>();

    public float MinFrightenedTime, MaxFrightenedTime;

    public float MinPoisonedTime, MaxPoisonedTime;

    public float MinBurnedTime, MaxBurnedTime;

    /// <summary>
    /// True once the expiry timer for the current status has been armed; used for all three
    /// non-Normal statuses.
    /// </summary>
    bool Scared = false;

    bool CanVibrate = false;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Statuses { Normal, Poisoned, Burnt, Frightened };
    public Statuses CurrStatus = new Statuses();

    /// <summary>
    /// Status last applied by StatusSetterMethod; it differs from CurrStatus only until the next
    /// StatusesManagerMethod call.
    /// </summary>
    Statuses PrevState = new Statuses();

    public MonoBehaviour[] SecondaryScripts;

    Explore_Movement Explorer;

    /// <summary>
    /// Guards against starting WaitForOverMenu more than once.
    /// </summary>
    bool GameEnder = false;

    /// <summary>
    /// Handle to the latest damage coroutine; each run replaces it, so stopping the stored one ends
    /// the chain.
    /// </summary>
    Coroutine StatusDamageRoutine;

    void Awake()
    {
        GameEnder = false;

        Explorer = GetComponent<Explore_Movement>();

        if (GameObject.Find("Gamestarter") != null) { Starter = GameObject.Find("Gamestarter").GetComponent<GameStarterScript>(); }

        // Health is filled only when a Starter exists, either assigned in the inspector or found
        // by the name Gamestarter; otherwise the serialized CurrentHealth is kept.
        if (Starter != null) { CurrentHealth = MaxHealth; }

        CanVibrate = Explorer.VibrationOn;

        CompareHealth = CurrentHealth;

        OneSound = false;

        PrevState = Statuses.Normal;
    }

    // Update is called once per frame
    void Update()
    {   
        DangerEnabler();

        // Example: CompareHealth 50 and CurrentHealth 42 show 8 and pass 8 to the burst energy
        // manager; several hits in one frame appear as one number.
        if (CompareHealth > CurrentHealth)
        {
            Trackingtong.MakeDamageNumbers(gameObject, (CompareHealth - CurrentHealth).ToString());

            GetComponent<PlayerBurstEnergyManagerScr>().Val = CompareHealth - CurrentHealth;

            CompareHealth = CurrentHealth;

            Explorer.NoteSoundsResetter();

            Explorer.RumbleController(CanVibrate, 0.1f);

            // During a fight, a hit also clears the touched enemy's acceleration flags when it has
            // an EnemyHealthPointsScript.
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Explorer.TouchedEnemy != null)
                {
                    if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                    {
                        Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().ClearAccelBoolsM();
                    }
                }
            }
        }
        

        if (CompareHealth < CurrentHealth)
        {
            Trackingtong.MakeHealingNumbers(gameObject, (CurrentHealth - CompareHealth).ToString());

            CompareHealth = CurrentHealth;        
        }

        // Runs every frame while health is zero or below.
        if (CurrentHealth <= 0)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            if (GetComponent<Rigidbody>().useGravity)
            {
                GetComponent<Rigidbody>().useGravity = !GetComponent<Rigidbody>().useGravity;
            }

            // Explore_Movement is disabled at the end of this block, so the block runs on the
            // first dead frame only.
            if (GetComponent<Explore_Movement>().enabled)
            {
                GetComponent<Collider>().enabled = false;

                Explorer.Over_State = Explore_Movement.Player_States.Exploring;

                CurrStatus = Statuses.Normal;

                for (int i = 0; i < SecondaryScripts.Length; i++)
                {
                    SecondaryScripts[i].enabled = false;
                }


                Explorer.Over_State = Explore_Movement.Player_States.Dead;

                GetComponent<tk2dSpriteAnimator>().Play("Death Boom");

                Explorer.enabled = false;

                Trackingtong.DeactivateLizaReminder();
            }

            if (!OneSound)
            {
                AuSource1.PlayOneShot(DeathSound);

                OneSound = true;

                AuSource2.enabled = false;
            }

            // Schedules the game-over component once, unless it is already enabled or marked
            // UsedDone.
            if (!GameEnder && !GetComponent<GameOverPlayerScript>().enabled && !GetComponent<GameOverPlayerScript>().UsedDone)
            {
                StartCoroutine(WaitForOverMenu());

                GameEnder = true;
                
            }

            // Assigning with = replaces any other completion handler; when the current clip, such
            // as Death Boom, ends, BoomDelegate disables the animator.
            GetComponent<tk2dSpriteAnimator>().AnimationCompleted = BoomDelegate;
        }

        StatusesManagerMethod();
    }

    /// <summary>
    /// Disables the animator when a clip finishes; used as the completion handler while dead.
    /// </summary>
    void BoomDelegate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) { GetComponent<tk2dSpriteAnimator>().enabled = false; }

    /// <summary>
    /// First applies a newly set CurrStatus, then runs the expiry timer for the status just
    /// applied.
    /// </summary>
    void StatusesManagerMethod()
    {
        switch (CurrStatus)
        {
            case Statuses.Normal:
                if (PrevState != Statuses.Normal) { StatusSetterMethod(Statuses.Normal); }
                break;

            case Statuses.Poisoned:
                if (PrevState != Statuses.Poisoned)
                {
                    // Each entry into a status spawns its floating label once.
                    Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.Poisoned);
                    StatusSetterMethod(Statuses.Poisoned);                    
                }
                break;

            case Statuses.Burnt:
                if (PrevState != Statuses.Burnt)
                {
                    Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.Burnt);
                    StatusSetterMethod(Statuses.Burnt);
                }
                break;

            case Statuses.Frightened:
                if (PrevState != Statuses.Frightened)
                {
                    Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.Frightened);
                    StatusSetterMethod(Statuses.Frightened);                    
                }
                break;
        }

        // After the switch, PrevState equals CurrStatus. On a status's first frame its timer is
        // armed with a random duration, and when it runs out the status returns to Normal.
        // Example: MinFrightenedTime 2 and MaxFrightenedTime 4 at Time.time 10 expire between 12
        // and 14.
        if (PrevState == Statuses.Frightened)
        {
            if (!Scared)
            {
                // Only Frightened forces the player to walk for its duration.
                Explorer.ForcedWalk = true;

                MaxTimeHolder = Time.time + Random.Range(MinFrightenedTime, MaxFrightenedTime);

                Scared = true;

                
            }

            else
            {
                if (CurrStatus == Statuses.Frightened)
                {
                    if (Time.time >= MaxTimeHolder)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;

                        // Returning to Normal here lets the next frame's switch clear particles,
                        // tint and coroutines.
                        CurrStatus = Statuses.Normal;
                    }
                }

                else
                {
                    if (Scared)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;
                    }
                }
            }
        }

        else if (PrevState == Statuses.Poisoned)
        {
            if (!Scared)
            {
                MaxTimeHolder = Time.time + Random.Range(MinPoisonedTime, MaxPoisonedTime);

                Scared = true;


            }

            else
            {
                if (CurrStatus == Statuses.Poisoned)
                {
                    if (Time.time >= MaxTimeHolder)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;

                        CurrStatus = Statuses.Normal;
                    }
                }

                else
                {
                    if (Scared)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;
                    }
                }
            }
        }

        else if (PrevState == Statuses.Burnt)
        {
            if (!Scared)
            {
                MaxTimeHolder = Time.time + Random.Range(MinBurnedTime, MaxBurnedTime);

                Scared = true;


            }

            else
            {
                if (CurrStatus == Statuses.Burnt)
                {
                    if (Time.time >= MaxTimeHolder)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;

                        CurrStatus = Statuses.Normal;
                    }
                }

                else
                {
                    if (Scared)
                    {
                        Explorer.ForcedWalk = false;

                        Scared = false;
                    }
                }
            }
        }

        else
        {
            if (CurrStatus == Statuses.Frightened)
            {
                if (Time.time >= MaxTimeHolder)
                {
                    Explorer.ForcedWalk = false;

                    Scared = false;

                    CurrStatus = Statuses.Normal;
                }
            }

            else
            {
                // With Normal applied, clears any leftover forced walk and timer flag.
                if (Scared)
                {
                    Explorer.ForcedWalk = false;

                    Scared = false;
                }
            }
            
        }
    }

    /// <summary>
    /// Normal clears particles, damage values and tint and stops every coroutine. Any other status
    /// resets the timer flag so it arms a fresh expiry, stops the previous damage loop and enables
    /// the first StatusBuilders entry whose Status matches.
    /// </summary>
    void StatusSetterMethod(Statuses ToSet)
    {
        if (ToSet == Statuses.Normal)
        {
            for (int i = 0; i < StatusBuilders.Count; i++) { StatusBuilders[i].StatusParticles.SetActive(false); }

            TempTime = 0;
            TempDamage = 0;

            GetComponent<tk2dSprite>().color = Color.white;

            // This also cancels a pending WaitForOverMenu; clearing GameEnder lets Update schedule
            // it again on a later frame. That happens when the player dies under a status, because
            // the death block sets CurrStatus to Normal.
            StopAllCoroutines();

            GameEnder = false;
        }

        else
        {
            Scared = false;
            Explorer.ForcedWalk = false;

            if (StatusDamageRoutine != null) { StopCoroutine(StatusDamageRoutine); }

            for (int i = 0; i < StatusBuilders.Count; i++)
            {
                StatusBuilders[i].StatusParticles.SetActive(false);
            }

            for (int i = 0; i < StatusBuilders.Count; i++)
            {
                if (ToSet == StatusBuilders[i].Status)
                {
                    if (!StatusBuilders[i].StatusParticles.activeInHierarchy) { StatusBuilders[i].StatusParticles.SetActive(true); }

                    // Only entries with a wait above 0.5 seconds deal periodic damage; the others
                    // show just particles and tint.
                    if (StatusBuilders[i].StatusWaitTime > 0.5f)
                    {
                        TempTime = StatusBuilders[i].StatusWaitTime;
                        TempDamage = StatusBuilders[i].StatusDamage;
                    }

                    tk2dSprite SpriteComponent = GetComponent<tk2dSprite>();

                    if (SpriteComponent.color != StatusBuilders[i].StatusColor) { SpriteComponent.color = StatusBuilders[i].StatusColor; }

                    if (StatusBuilders[i].StatusWaitTime > 0.5f) { StatusDamageRoutine = StartCoroutine(StatusDamageMethod()); }

                    // Stops at the first match; with no match, no particles show and the tint is
                    // left unchanged.
                    break;
                }
            }
        }

        PrevState = ToSet;
    }

    /// <summary>
    /// Deals TempDamage every TempTime seconds and restarts itself; it ends on return to Normal or
    /// on a change to another status.
    /// </summary>
    IEnumerator StatusDamageMethod()
    {
        yield return new WaitForSeconds(TempTime);

        // No damage is dealt while the player is Interacting, in Other or Paused, but the loop
        // keeps running.
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting
            && Explorer.Over_State != Explore_Movement.Player_States.Other
            && Explorer.Over_State != Explore_Movement.Player_States.Paused)
        {
            // Update reports the loss as damage numbers on the following frame.
            CurrentHealth -= TempDamage;

            // The result selects one of two character sounds; any other value plays none.
            int RandRanger = Trackingtong.RandomizerMethod(2, 0, 2000, 0);

            switch (RandRanger)
            {
                case 0:
                    Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[10].Clip);
                    break;

                case 1:
                    Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[29].Clip);
                    break;
            }

            GetComponent<HudAlphaManager>().CallHudM();
        }

        // Starts a fresh instance and stores its handle so StatusSetterMethod can stop the current
        // one. Example: TempTime 2 and TempDamage 3 remove 3 health every 2 seconds.
        StatusDamageRoutine = StartCoroutine(StatusDamageMethod());
    }

    void DangerEnabler()
    {
        // The threshold uses integer division. Example: MaxHealth 50 and FractionDanger 4 give 12,
        // so health from 1 to 11 enables LowHealthScript, while 12 or more, and 0 or less, ask it
        // to stop.
        if (CurrentHealth >= MaxHealth / FractionDanger)
        {
            if (GetComponent<LowHealthScript>().enabled) { GetComponent<LowHealthScript>().Stopping = true; }
        }

        else
        {
            if (CurrentHealth < MaxHealth / FractionDanger && CurrentHealth > 0)
            {
                if (!GetComponent<LowHealthScript>().enabled) { GetComponent<LowHealthScript>().enabled = true; }
            }

            else
            {
                if (CurrentHealth <= 0)
                {
                    if (GetComponent<LowHealthScript>().enabled) { GetComponent<LowHealthScript>().Stopping = true; }
                }
            }
        }
    }

    /// <summary>
    /// Delays enabling the game-over component by 1.9 seconds of scaled time.
    /// </summary>
    IEnumerator WaitForOverMenu()
    {
        yield return new WaitForSeconds(1.9f);

        GetComponent<GameOverPlayerScript>().enabled = true;
    }
}
