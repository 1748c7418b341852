/*
 * A pooled bomb that, on enable, picks one of five sets of active laser points at random, plays a
 * start animation, falls, rolls toward the player's x position and stops there. It then waits a
 * random time, fires its active lasers and explodes once every laser has finished. Update
 * dispatches on CurrState, and FailSafeM runs after it every frame to cut the sequence short when
 * the player is not fighting or is bursting. Timers share the Values list: [0] holds a deadline,
 * [1] a start time and [2] the current time. The player is damaged at most once per use, and a
 * bomb that never damaged a fighting player restores stamina when it explodes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidBombFabScr : MonoBehaviour
{
    #region variables
    //Scripts
    EnemyHealthPointsScript EnemScr;
    tk2dSpriteAnimator Minator;
    /// <summary>
    /// Index 0 is the start animation, 1 to 5 are the per-type bomb animations, and the last entry
    /// is the explosion animation.
    /// </summary>
    public List<StringsBuilder> BaseAnims = new List<StringsBuilder>();
    /// <summary>
    /// Indices used here: 3 start delay, 4 half-width of the stopping window, 5 roll speed, 6 spin
    /// rate, 7/8 wait range after arriving, 9/10 sword rotation range, 11/12 other-attack rotation
    /// range, 13 falling timeout, 14 falling deadline.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Indices used: 0 landing, 1 rolling loop, 2 beep, 3 shooting start, 4 receding, 5 explosion.
    /// </summary>
    public List<AudioClipsBuilder> Sound = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS; Explore_Movement Explorer;
    //Shooter Points variables 
    public GameObject[] ShootingPoints;
    /// <summary>
    /// Parallel to ShootingPoints and ActivePoints; WhichShootersM writes indices 0 to 3, so at
    /// least four shooting points are needed.
    /// </summary>
    PoladroidBombLaserPointScr[] LaserPoints;
    //General variables
    private string BombAnim;
    public int Damage;
    public int StaminaRestore;
    /// <summary>
    /// Set once the player is damaged in this use; it blocks further damage and the stamina reward
    /// in ExplodeMeM.
    /// </summary>
    private bool DamagedItter;
    //Colliders
    public GameObject HitMeObjt;
    public Vector3 HitMeOffset;
    //RandomShootingsLogics
    private bool[] ActivePoints;
    public enum BombTypes { Top, TopRight, TopBottom, AlmostFull, Full }
    public BombTypes TypeOfBomb;
    //Movements
    public enum Staters { Starting, Falling, Rolling, Arrived, Shooting, Exploding }
    public Staters CurrState;
    public enum Directions { GoingLeft, GoingRight }
    public Directions Going;


    /// <summary>
    /// Lets only the first laser that finishes holding play the receding sound; it is reset when
    /// shooting starts.
    /// </summary>
    bool ReduxSounded;
    /// <summary>
    /// Armed while the player is Selecting and consumed by one rotation, so each attack turns the
    /// bomb only once.
    /// </summary>
    bool CanRott;

    #endregion
    #region Enter of colision
    void OnCollisionEnter(Collision Detektor)
    {
        // The bomb's collider is off from OnEnable until StartingM and again from ExplodeMeM, so
        // floor contact can only land the bomb in between.
        if (Detektor.gameObject.tag == "Floor")
        {
            LandItM();
            
        }
    }
    /// <summary>
    /// Zeroes the fall velocity and starts the rolling loop; RollingM then drives the horizontal
    /// motion.
    /// </summary>
    void LandItM()
    {
        Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sound[1].Clip);
        CurrState = Staters.Rolling;
   }

    #endregion
    #region OnEnable
    void OnEnable()
    {
        // Explorer being null marks a first use, so components are cached once and pooled reuse
        // skips the lookups.
        if (Explorer == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
            //LaserPoints
            ActivePoints = new bool[ShootingPoints.Length];
            LaserPoints = new PoladroidBombLaserPointScr[ShootingPoints.Length];
            for (int i = 0; i < ShootingPoints.Length; i++)
            { LaserPoints[i] = ShootingPoints[i].GetComponent<PoladroidBombLaserPointScr>(); }
            //Player stuff
            PlayerS = GameObject.FindWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // Clears the explosion callback left from a previous use so the bomb is not recycled when
        // its start animation completes.
        Minator.AnimationCompleted = null;
        //Collisions & Colliders
        Trackingtong.ObjectCheckDisabler(HitMeObjt);
        DamagedItter = false;
        //Movements
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
        // Read on every enable from whatever the player currently has as TouchedEnemy; later uses
        // null-check it.
        EnemScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().useGravity = true;

        // A bomb at or to the right of the player rolls left; for example bomb x 5 and player x 2
        // gives GoingLeft.
        if (transform.position.x >= PlayerS.transform.position.x)
        { Going = Directions.GoingLeft; }
        else { Going = Directions.GoingRight; }
        transform.rotation = Quaternion.Euler(0f,0f,Random.Range(0f,360f));

        // The result selects one of the five cases below and also the animation at itter + 1.
        int itter = Trackingtong.RandomizerMethod(5, 0, 25000,0);
        switch (itter)
        {
            case 0: WhichShootersM(true, false, false, false); TypeOfBomb = BombTypes.Top; break;
            case 1: WhichShootersM(true, true, false, false); TypeOfBomb = BombTypes.TopRight; break;
            case 2: WhichShootersM(true, false, true, false); TypeOfBomb = BombTypes.TopBottom; break;
            case 3: WhichShootersM(true, true, true, false); TypeOfBomb = BombTypes.AlmostFull; break;
            case 4: WhichShootersM(true, true, true, true); TypeOfBomb = BombTypes.Full; break;
        }
        // Offset by one because BaseAnims[0] is the start animation.
        BombAnim = BaseAnims[itter + 1].Text;
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        // Starting deadline is now plus the start delay; at time 10 with Values[3] = 1.5,
        // StartingM moves on at 11.5.
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        // If the floor is not reached by this time, FallingFailsafeM explodes the bomb.
        Values[14].ParamValue = Time.time + Values[13].ParamValue;

        Trackingtong.MakeAnimPlay(Minator, BaseAnims[0].Text);
        CurrState = Staters.Starting;
    }
    void WhichShootersM(bool Oner, bool Twor, bool Theer, bool Fourer)
    {
        // Top uses point 0 only, TopRight adds 1, TopBottom adds 2, AlmostFull uses 0 to 2 and
        // Full uses all four.
        ActivePoints[0] = Oner; ActivePoints[1] = Twor; ActivePoints[2] = Theer; ActivePoints[3] = Fourer;
    }
    #endregion
    #region Shenanigans
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Starting: StartingM(); break;
            case Staters.Falling: FallingFailsafeM(); break;
            case Staters.Rolling: RollingM(); break;
            case Staters.Arrived: ArrivedM(); break;
            case Staters.Shooting: ShootingM(); break;
            case Staters.Exploding: ExplodingM(); break;
        }
        // Runs after the state step, so in Starting, StartingM can run twice in one frame.
        FailSafeM();
    }
    void FallingFailsafeM()
    {
        if (Time.time > Values[14].ParamValue) { ExplodeMeM(); return; }
    }
    void FailSafeM()
    {
        // Triggers when the player is not fighting, or is fighting but bursting.
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting || (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting))
        {
            switch (CurrState)
            {
                // Starting is only advanced, not aborted; later states explode at once.
                case Staters.Starting: StartingM(); return;
                case Staters.Falling: ExplodeMeM(); return;
                case Staters.Rolling: ExplodeMeM(); return;
                case Staters.Arrived: ExplodeMeM(); return;
                case Staters.Shooting:
                    // Active lasers are only told to shrink; the state stays Shooting so ShootingM
                    // explodes once they report Done.
                    for (int i = 0; i < LaserPoints.Length; i++)
                    { if (ActivePoints[i]) { LaserPoints[i].DeactivateMeM(); } }
                    return;
            }
        }
    }
    #endregion
    #region Exploding
    void ExplodingM()
    {
        // Reassigned each frame while Exploding; plain assignment keeps a single callback, which
        // fires when the explosion animation completes.
        Minator.AnimationCompleted = ExplodingDelgator;  
    }
    void ExplodingDelgator(tk2dSpriteAnimator Anminator, tk2dSpriteAnimationClip Clipper)
    {
        // Only a PolaDroid enemy is set to Charging before the bomb returns to the pool.
        if (EnemScr != null && EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
        { EnemScr.Charging = true; }
        ObjectPool.Recycle(transform);
    }
    public void PlayRecedingSoundM()
    { if (!ReduxSounded) { Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[4].Clip); ReduxSounded = true; } }
    #endregion
    #region Shooting & Exploding
    void ShootingM()
    {
        bool AllDone = true;
        bool OnException = false;
        for (int i = 0; i < LaserPoints.Length; i++)
        {
            // Inactive points count as finished, so points left off by the chosen bomb type never
            // hold up the explosion.
            if (LaserPoints[i].CurrState != PoladroidBombLaserPointScr.Staters.Done && LaserPoints[i].CurrState != PoladroidBombLaserPointScr.Staters.Inactive)
            { if (LaserPoints[i].PlayerInRange) { OnException = true; } AllDone = false; }
        }
        if (AllDone) { ExplodeMeM(); return; }
        if (OnException) 
        {
            PlayerHeatlhScript PSCR = PlayerS.GetComponent<PlayerHeatlhScript>();
            // Health drops once per use, but the hurt state is forced again on every frame the
            // player is in a beam and not already Damaged.
            if (!DamagedItter)
            {
                Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
                PSCR.CurrentHealth -= Damage;
                DamagedItter = true;
            }
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
            { Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting; Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged; }
        }
    }
    void ExplodeMeM()
    {
        Trackingtong.ObjectCheckDisabler(HitMeObjt);
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        // The stamina reward needs both no damage dealt and the player still fighting.
        if (!DamagedItter && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRestore);
        }

        // Freezes the body and turns off gravity and the collider so the explosion animation plays
        // in place and upright.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().enabled = false;
        Trackingtong.MakeAnimPlay(Minator, BaseAnims[BaseAnims.Count-1].Text);
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[5].Clip);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrState = Staters.Exploding;
    }
    #endregion
    #region Arrived
    void ArrivedM()
    {
        Values[2].ParamValue = Time.time;
        // Values[0] here is the random wait deadline set by RollingM.
        if (Values[2].ParamValue >= Values[0].ParamValue) 
        {
            Trackingtong.ObjectCheckDisabler(HitMeObjt);
            for (int i = 0; i < LaserPoints.Length; i++)
            {
                // Only points chosen by WhichShootersM are activated.
                if (ActivePoints[i]) { LaserPoints[i].ActivateMeM(); }
            }
            ReduxSounded = false;
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[3].Clip);
            CurrState = Staters.Shooting; 
        }
        else
        {
            // Until the wait ends, player attacks can turn the bomb and so change where its lasers
            // will point, since each laser casts along its own transform.up.
            RottMeIfAttackM();
        }
    } public void PlayBeepSoundsM() { Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[2].Clip); }
    void RottMeIfAttackM()
    {
        // Selecting arms the next rotation and returns, so no rotation happens during selection.
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting) { CanRott = true;return; }
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None && Explorer.IsAttacking)
        {
            if (Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword)
            {
                if (CanRott)
                {
                    Vector3 CurrRott = transform.rotation.eulerAngles;
                    // The random angle is signed by travel direction; going left with a roll of 20
                    // lowers z by 20 degrees.
                    CurrRott = new Vector3(CurrRott.x, CurrRott.y, CurrRott.z + Random.Range(Values[9].ParamValue, Values[10].ParamValue) * ((Going == Directions.GoingLeft) ? -1f : 1f));
                    transform.rotation = Quaternion.Euler(CurrRott);
                    Explorer.SparksHitsMethod(this.gameObject, Explorer.CharacterSounds[6].Clip);
                    CanRott = false;
                }
                
            }
            else if (CanRott)
            {
                Vector3 CurrRott = transform.rotation.eulerAngles;
                // Any attack other than the sword uses the 11/12 range instead of 9/10.
                CurrRott = new Vector3(CurrRott.x, CurrRott.y, CurrRott.z + Random.Range(Values[11].ParamValue, Values[12].ParamValue) * ((Going == Directions.GoingLeft) ? -1f : 1f));
                transform.rotation = Quaternion.Euler(CurrRott);
                Explorer.SparksHitsMethod(this.gameObject, Explorer.CharacterSounds[6].Clip);
                CanRott = false;
            }
        }
        
    }
    #endregion
    #region Rolling
    void RollingM()
    {
        float MyX = transform.position.x, PlayerX = PlayerS.transform.position.x;
        // Stops inside a window of Values[4] around the player; with 0.5 and player x 3 the bomb
        // halts anywhere between x 2.5 and 3.5.
        if ((MyX >= PlayerX - Values[4].ParamValue) && (MyX <= PlayerX + Values[4].ParamValue))
        {
            // Places HitMeObjt at a fixed offset from the stopped bomb, kept upright however the
            // bomb has spun.
            HitMeObjt.transform.position = transform.position + HitMeOffset;
            HitMeObjt.transform.rotation = Quaternion.Euler(Vector3.zero);
            Trackingtong.ObjectCheckEnabler(HitMeObjt);

            // Freezing and zeroing both velocities keeps the bomb still while it waits and shoots.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // Arrived deadline is now plus a random wait between Values[7] and Values[8].
            float WaitDuration = Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[0].ParamValue = Values[1].ParamValue + WaitDuration;
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.Arrived;
        }
        else
        {
            // Sets horizontal speed by direction, keeps the current vertical speed and clears z.
            GetComponent<Rigidbody>().velocity = new Vector3(Values[5].ParamValue * ((Going == Directions.GoingLeft) ? -1f : 1f), GetComponent<Rigidbody>().velocity.y, 0f);
            // Spins about its own forward axis at Values[6] degrees per second, signed opposite to
            // the travel direction.
            transform.Rotate(Values[6].ParamValue * ((Going == Directions.GoingLeft) ? 1f : -1f) * transform.forward * Time.deltaTime, Space.World);
        }
    }
    #endregion
    #region Starting
    void StartingM()
    {
        Values[2].ParamValue = Time.time;
        // Values[0] here is the start deadline set in OnEnable.
        if (Values[2].ParamValue >= Values[0].ParamValue) 
        {
            if (EnemScr != null && EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
            { EnemScr.MakePoladroidAwaitBombM(); }
            // Enabling the collider here lets the floor collision in OnCollisionEnter land the
            // bomb.
            GetComponent<Collider>().enabled = true;
            Trackingtong.MakeAnimPlay(Minator, BombAnim);
            CurrState = Staters.Falling;
        }
    }
    #endregion
}
