/*
 * Drives a sprite-animated boss enemy through a per-frame state machine. Update calls
 * OverControlMethod, which waits until the player object and its Explore_Movement are found, then
 * checks for defeat, toggles the linked platform object and the colliders, and dispatches on
 * CurrGregState, with a nested CurrWalkState machine while walking. Collisions with a grounded
 * player switch to InCombat, where a deadline in Values[16] decides whether the boss slashes
 * forward or turns round and slashes. Each slash hits at most once per swing, on a named sprite
 * frame, and the animation-completed callback returns the boss to walking. Horizontal motion goes
 * through MovingVector, which FixedUpdate copies into the Rigidbody each physics step, and Anims,
 * Values and AuClips are read by fixed index, so their inspector order must match the indices used
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombGregFightScript : MonoBehaviour
{
    /// <summary>
    /// Top-level states dispatched by OverControlMethod; Idle has no per-frame work, and Tired is
    /// entered only from MakeEnder.
    /// </summary>
    public enum ZombieGregStates { Waiting, Walking, Slashing, InCombat, Idle, Tired, HoldingSlash}
    public ZombieGregStates CurrGregState;
    /// <summary>
    /// Sub-states consulted only while CurrGregState is Walking, by OverWalkerM for behaviour and
    /// WalkCOnstraintsM for Rigidbody constraints.
    /// </summary>
    public enum WalkStates {Walking, Stopped, Angry}
    public WalkStates CurrWalkState;


    /// <summary>
    /// Sprite names during which WalkExceptFor and WalkBackExceptFor zero the horizontal speed, so
    /// the boss moves only on the frames not listed here.
    /// </summary>
    public string[] StopingPrits;
    /// <summary>
    /// Clip that combat hit reactions return to; contact sets it to Anims[0] when the player is in
    /// front and Anims[6] when the player is behind, and CombatMethod only lets the player's
    /// attacks land while it is Anims[6].
    /// </summary>
    string TempCAnim;
    public GameObject PlatformObject;
    GregBladePlatSetter LancePlat;
    PlatformScript PlatScr;
    public GameObject ExclamationSign;

    /// <summary>
    /// Latch so the reaction to the player standing on the platform fires once per stay; it is
    /// cleared when the player steps off.
    /// </summary>
    bool AngryLance;

    /// <summary>
    /// Both lists are read by position; Values entries 13, 14 and 16 are overwritten at runtime
    /// with absolute Time.time deadlines, while the other entries are read as durations, speeds,
    /// reaches, offsets and forces.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public GameObject[] DustObjects;
    /// <summary>
    /// One animator per DustObjects entry, filled in Start in the same order; DustPlayerMethod uses
    /// entries 0 and 1, so at least two dust objects must be assigned.
    /// </summary>
    tk2dSpriteAnimator[] DustAmminators;


    BossHealthPointsScript BossHealth;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GameObject PlayerS;
    Explore_Movement Explorer;

    CapsuleCollider CapCaps;
    BoxCollider BoxerBox;

    /// <summary>
    /// Ensures a swing damages at most once: set on the first frame the hit sprite shows and reset
    /// whenever a new attack state begins.
    /// </summary>
    bool Attacked;

    /// <summary>
    /// Only the x component is used; FixedUpdate applies it as the horizontal velocity each physics
    /// step.
    /// </summary>
    Vector3 MovingVector;
    /// <summary>
    /// Set by CheckPlayerWalls when the player is pinned against a "ForestLeaves" wall; walking
    /// then reverses until the Values[14] deadline passes.
    /// </summary>
    bool BackingUp;
    /// <summary>
    /// Deadline for the delayed turn in SlowSpriteFlipMethod; only meaningful while StartedFlip is
    /// true.
    /// </summary>
    float MaxTimer;
    bool StartedFlip;

    /// <summary>
    /// Handle to the FrontCombatWait coroutine started by AngryLanceMethod, kept so that method can
    /// stop it if the player steps off before it fires.
    /// </summary>
    IEnumerator Temper;

    /// <summary>
    /// Contact with a grounded player who is not on a platform stops pending coroutines and starts
    /// combat. FlipX true means facing +x (see InstantSpriteFlip), so the player is in front when
    /// FlipX matches the player being to the right. A front contact sets Defending and a deadline
    /// of now + Values[2]; a contact from behind clears Defending and uses Values[6]. Example: at
    /// Time.time 10 with Values[2] = 1.5, CombatMethod waits until 11.5 before acting.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS && Explorer.TouchedPlatform == null)
        {
            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                StopAllCoroutines();
                if (Spritter.FlipX)
                {
                    // Player is on the +x side while the boss faces +x, so this is a front
                    // contact.
                    if (PlayerS.transform.position.x > this.transform.position.x)
                    {
                        BossHealth.Defending = true;
                        Values[16].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                        return;
                    }
                    else
                    {
                        BossHealth.Defending = false;
                        Values[16].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                        return;
                    }
                }
                else
                {
                    if (PlayerS.transform.position.x < this.transform.position.x)
                    {
                        BossHealth.Defending = true;
                        Values[16].ParamValue = Time.time + Values[2].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[0].Text;
                        return;
                    }
                    else
                    {
                        BossHealth.Defending = false;
                        Values[16].ParamValue = Time.time + Values[6].ParamValue;
                        CurrGregState = ZombieGregStates.InCombat;
                        Attacked = false;
                        MakeAnimPlay(Anims[0].Text);
                        TempCAnim = Anims[6].Text;
                        return;
                    }
                }
            }
            else if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                if (Spritter.FlipX)
                {
                    if (PlayerS.transform.position.x > this.transform.position.x)
                    {
                        Explorer.ChuteRelease = false;
                        return;
                    }
                }
                else if (PlayerS.transform.position.x < this.transform.position.x)
                {
                    Explorer.ChuteRelease = false;
                    return;
                }
            }
        }
        else if (Detektor.gameObject.tag == "ForestLeaves")
        {
            StopAllCoroutines();
            if (Spritter.FlipX)
            {
                if (Detektor.contacts[0].point.x > this.transform.position.x)
                {
                    Spritter.FlipX = false;
                    return;
                }
            }
            else if (Detektor.contacts[0].point.x < this.transform.position.x)
            {
                Spritter.FlipX = true;
                return;
            }
        }
        else
        {
            // Any other contact freezes the boss in place until WalkCOnstraintsM or SlashDelegator
            // frees the x axis again.
            this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        }
    }
    /// <summary>
    /// Repeats the combat entry of OnCollisionEnter, but only while Walking, so a player still
    /// touching the boss after a slash ends starts a new combat round. Every other stay, including
    /// the player touching in a non-walking state, freezes the body.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS && CurrGregState == ZombieGregStates.Walking)
        {
            if (Explorer.TouchedPlatform == null)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    StopAllCoroutines();
                    if (Spritter.FlipX)
                    {
                        if (PlayerS.transform.position.x > this.transform.position.x)
                        {
                            BossHealth.Defending = true;
                            Values[16].ParamValue = Time.time + Values[2].ParamValue;
                            CurrGregState = ZombieGregStates.InCombat;
                            Attacked = false;
                            MakeAnimPlay(Anims[0].Text);
                            TempCAnim = Anims[0].Text;
                            return;
                        }
                        else
                        {
                            BossHealth.Defending = false;
                            Values[16].ParamValue = Time.time + Values[6].ParamValue;
                            CurrGregState = ZombieGregStates.InCombat;
                            Attacked = false;
                            MakeAnimPlay(Anims[0].Text);
                            TempCAnim = Anims[6].Text;
                            return;
                        }
                    }
                    else
                    {
                        if (PlayerS.transform.position.x < this.transform.position.x)
                        {
                            BossHealth.Defending = true;
                            Values[16].ParamValue = Time.time + Values[2].ParamValue;
                            CurrGregState = ZombieGregStates.InCombat;
                            Attacked = false;
                            MakeAnimPlay(Anims[0].Text);
                            TempCAnim = Anims[0].Text;
                            return;
                        }
                        else
                        {
                            BossHealth.Defending = false;
                            Values[16].ParamValue = Time.time + Values[6].ParamValue;
                            CurrGregState = ZombieGregStates.InCombat;
                            Attacked = false;
                            MakeAnimPlay(Anims[0].Text);
                            TempCAnim = Anims[6].Text;
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Caches components; PlatformObject and DustObjects must be assigned in the inspector, or
        // the lookups below throw.
        BossHealth = this.GetComponent<BossHealthPointsScript>();
        Spritter = this.GetComponent<tk2dSprite>();
        Amminator = this.GetComponent<tk2dSpriteAnimator>();
        CurrGregState = ZombieGregStates.Waiting;
        MovingVector.x = 0;
        StartedFlip = false;
        AngryLance = false;
        LancePlat = PlatformObject.GetComponent<GregBladePlatSetter>();
        PlatScr = PlatformObject.GetComponent<PlatformScript>();
        CapCaps = this.GetComponent<CapsuleCollider>();
        BoxerBox = this.GetComponent<BoxCollider>();
        DustAmminators = new tk2dSpriteAnimator[DustObjects.Length];
        for (int rooter = 0; rooter < DustObjects.Length; rooter++)
        {
            DustAmminators[rooter] = DustObjects[rooter].GetComponent<tk2dSpriteAnimator>();
        }
    }

    void FixedUpdate()
    {
        // Keeps the current vertical velocity so gravity still acts, overwrites x with
        // MovingVector.x, and zeroes z.
        this.GetComponent<Rigidbody>().velocity = new Vector3(MovingVector.x, this.GetComponent<Rigidbody>().velocity.y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        OverControlMethod();
    }

    /// <summary>
    /// Each of the first frames only looks up the player and then its Explore_Movement, returning
    /// early, so no boss logic runs until both exist. MakeEnder runs before the dispatch so a
    /// defeat can switch to Tired within the same frame.
    /// </summary>
    void OverControlMethod()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }
        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            return;
        }
        MakeEnder();
        PlatformObjectAblerMethod();
        CollsManagerMethod();

        switch (CurrGregState)
        {
            case ZombieGregStates.Waiting:
                // While Waiting the boss turns at once to face the player, unlike the delayed turn
                // used while walking.
                InstantSpriteFlip();
                MakeAnimPlay(Anims[0].Text);
                break;
            case ZombieGregStates.Walking:
                SlowSpriteFlipMethod();
                OverWalkerM();
                break;
            case ZombieGregStates.InCombat:
                CombatMethod();
                break;
            case ZombieGregStates.Slashing:
                SlashingMethod();
                break;
            case ZombieGregStates.HoldingSlash:
                SlashingMethod2();
                break;
            case ZombieGregStates.Tired:
                TiredMethod();
                break;
            case ZombieGregStates.Idle:
                break;
        }
    }

    void OverWalkerM()
    {
        WalkCOnstraintsM();
        switch (CurrWalkState)
        {
            case WalkStates.Walking:
                NewWalkingMethod();
                break;
            case WalkStates.Stopped:
                WalkStopM();
                break;
            case WalkStates.Angry:
                AngrySlashingM();
                break;
        }
    }

    /// <summary>
    /// Sets Rigidbody constraints for the walk sub-state. While walking with the player airborne,
    /// each corner of the player's collider bounds is passed to IfObjectInBounds with the boss's
    /// bounds; if any check returns true the boss is frozen completely, otherwise only y, z and
    /// rotation are frozen, so it can still move along x. Stopped and Angry always freeze position.
    /// </summary>
    void WalkCOnstraintsM()
    {
        switch (CurrWalkState)
        {
            case WalkStates.Walking:
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
                {
                    if (Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.max.x,
                        PlayerS.GetComponent<Collider>().bounds.max.y, PlayerS.transform.position.z),
                        this.GetComponent<Collider>().bounds.min.x, this.GetComponent<Collider>().bounds.max.x,
                        this.GetComponent<Collider>().bounds.min.y, this.GetComponent<Collider>().bounds.max.y) ||

                       Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x,
                        PlayerS.GetComponent<Collider>().bounds.max.y, PlayerS.transform.position.z),
                        this.GetComponent<Collider>().bounds.min.x, this.GetComponent<Collider>().bounds.max.x,
                        this.GetComponent<Collider>().bounds.min.y, this.GetComponent<Collider>().bounds.max.y) ||

                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.min.x,
                        PlayerS.GetComponent<Collider>().bounds.min.y, PlayerS.transform.position.z),
                        this.GetComponent<Collider>().bounds.min.x, this.GetComponent<Collider>().bounds.max.x,
                        this.GetComponent<Collider>().bounds.min.y, this.GetComponent<Collider>().bounds.max.y) ||

                        Trackingtong.IfObjectInBounds(false, new Vector3(PlayerS.GetComponent<Collider>().bounds.max.x,
                        PlayerS.GetComponent<Collider>().bounds.min.y, PlayerS.transform.position.z),
                        this.GetComponent<Collider>().bounds.min.x, this.GetComponent<Collider>().bounds.max.x,
                        this.GetComponent<Collider>().bounds.min.y, this.GetComponent<Collider>().bounds.max.y))
                    {
                        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                    }
                    else
                    {
                        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                    }
                }
                else
                {
                    this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                }
                break;
            case WalkStates.Stopped:
                this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                break;
            case WalkStates.Angry:
                this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                break;
        }
    }

    /// <summary>
    /// Angry sub-state: plays Anims[5] and clears PlatScr.PlayerOnThis. On the first frame showing
    /// the "Varon Von Gregory Swing 2" sprite it plays AuClips[1] and hits the player if the
    /// player's x is within Values[7] on the facing side. Example: facing +x at x 5 with Values[7]
    /// = 2, a player at 6.5 is hit and one at 7.5 is not. A player pinned against a wall is pushed
    /// up and slightly back with Values[5]; otherwise they are knocked away with Values[4].
    /// </summary>
    void AngrySlashingM()
    {
        MakeAnimPlay(Anims[5].Text);
        if (PlatScr.PlayerOnThis)
        {
            PlatScr.PlayerOnThis = false;
        }
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && !Attacked)
        {
            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX)
            {
                if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                {
                    // Each CheckPlayerWalls call also sets BackingUp and, when the player is
                    // blocked, renews the Values[14] deadline, so this test changes walking
                    // behaviour as well as the push.
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
            else
            {
                if (PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                {
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        // Reassigned every frame, replacing any earlier callback; when the swing clip finishes,
        // SlashDelegator returns the boss to walking.
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Shows the alert sign; WalkFlipMeM hides it when the boss turns and resumes walking.
    /// </summary>
    void ExclamateM()
    {
        ExclamationSign.SetActive(true);
    }

    /// <summary>
    /// Stopped sub-state: the boss stands still on Anims[0] until the Values[13] deadline passes.
    /// If the player is still on the platform at that point it attacks (Angry, with Attacked
    /// reset); if not, it resumes walking only once the player is past the platform's far edge in
    /// the facing direction.
    /// </summary>
    void WalkStopM()
    {
        MakeAnimPlay(Anims[0].Text);

        if(MovingVector.x != 0)
        {
            MovingVector.x = 0;
        }
        if (PlatScr.PlayerOnThis)
        {
            if (Time.time > Values[13].ParamValue)
            {
                Attacked = false;
                CurrWalkState = WalkStates.Angry;
            }
            AngryLance = false;
        }
        else
        {
            if (Time.time > Values[13].ParamValue)
            {
                bool SecondCheck = false;
                if (Spritter.FlipX)
                {
                    // Facing +x, walking resumes only when the player's x exceeds the platform
                    // collider's max x; facing -x, it must be below the min x.
                    if (PlayerS.transform.position.x > PlatformObject.GetComponent<Collider>().bounds.max.x)
                    {
                        SecondCheck = true;
                    }
                }
                else if (PlayerS.transform.position.x < PlatformObject.GetComponent<Collider>().bounds.min.x)
                {
                    SecondCheck = true;
                }
                if (SecondCheck)
                {
                    CurrWalkState = WalkStates.Walking;
                    AngryLance = false;
                }
            }
        }
    }

    /// <summary>
    /// Walking sub-state: plays dust and step sounds on the two step sprites, checks the platform,
    /// then walks forward on Anims[1] or backward on Anims[7]. Switching between those clips
    /// resumes from the current frame so the step cycle stays aligned. Facing +x gives +Values[0],
    /// and backing up flips the sign until Values[14] passes.
    /// </summary>
    void NewWalkingMethod()
    {
        DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
        NewAngryLanceMethod();
        if (!BackingUp)
        {
            if (Amminator.CurrentClip.name == Anims[7].Text)
            {
                MakeAnimPlay(Anims[1].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[1].Text);
            }
            if (Spritter.FlipX)
            {
                WalkExceptFor(Values[0].ParamValue, StopingPrits);
            }
            else
            {
                WalkExceptFor(-Values[0].ParamValue, StopingPrits);
            }
        }
        else
        {
            if (Amminator.CurrentClip.name == Anims[1].Text)
            {
                MakeAnimPlay(Anims[7].Text, Amminator.CurrentFrame);
            }
            else
            {
                MakeAnimPlay(Anims[7].Text);
            }
            if (Spritter.FlipX)
            {
                WalkBackExceptFor(-Values[0].ParamValue, StopingPrits);
            }
            else
            {
                WalkBackExceptFor(Values[0].ParamValue, StopingPrits);
            }
            if (Time.time > Values[14].ParamValue)
            {
                BackingUp = false;
            }
        }
    }

    /// <summary>
    /// On the first frame the player stands on the platform it sets Values[13] = now + Values[12],
    /// shows the alert, cancels any pending turn and stops. Example: at Time.time 20 with
    /// Values[12] = 0.8, WalkStopM acts after 20.8.
    /// </summary>
    void NewAngryLanceMethod()
    {
        if (PlatScr.PlayerOnThis)
        {
            if (!AngryLance)
            {
                Values[13].ParamValue = Time.time + Values[12].ParamValue;
                ExclamateM();
                StartedFlip = false;
                CurrWalkState = WalkStates.Stopped;
                AngryLance = true;
            }
        }
        else if (AngryLance)
        {
            AngryLance = false;
        }
    }

    /// <summary>
    /// Defeated state: reapplied each frame, it keeps the boss frozen with both colliders and the
    /// platform off, and plays Anims[4] while the player is attacking. Nothing in this method
    /// leaves Tired.
    /// </summary>
    void TiredMethod()
    {
        if(Explorer.IsAttacking)
        {
            MakeAnimPlay(Anims[4].Text);
        }
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        CapCaps.enabled = false;
        BoxerBox.enabled = false;
        PlatformObject.SetActive(false);
    }

    /// <summary>
    /// Before the Values[16] deadline, the boss stands still and plays hit reactions to the
    /// player's attacks. After it, a front contact (Defending) leads to Slashing when the player is
    /// Fighting or Exploring and to a full halt otherwise. A contact from behind makes the boss
    /// turn, freeze, force the player back to Exploring and enter HoldingSlash.
    /// </summary>
    void CombatMethod()
    {
        if (Time.time > Values[16].ParamValue)
        {
            if (BossHealth.Defending)
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting || Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    CurrGregState = ZombieGregStates.Slashing;
                }
                else if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if(Spritter.FlipX)
                    {
                        if(PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                        {
                            CurrGregState = ZombieGregStates.Slashing;
                        }
                        else
                        {
                            CurrGregState = ZombieGregStates.Walking;
                        }
                    }
                    else
                    {
                        if(PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                        {
                            CurrGregState = ZombieGregStates.Slashing;
                        }
                        else
                        {
                            CurrGregState = ZombieGregStates.Walking;
                        }
                    }
                }
                else
                {
                    // For any other player state, both the stored speed and the current Rigidbody
                    // velocity are zeroed, so the boss halts immediately rather than at the next
                    // physics step.
                    MovingVector.x = 0;
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            else
            {
                Spritter.FlipX = !Spritter.FlipX;
                this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrGregState = ZombieGregStates.HoldingSlash;
            }
        }
        else
        {
            MovingVector.x = 0;
            // While the player is Bursting, attack frames play Anims[3]; otherwise Anims[8]
            // replaces the idle or TempCAnim clip, and each completed clip replays Anims[8].
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                {
                    DamageMaker();
                }
                else if (Amminator.IsPlaying(TempCAnim) || Amminator.IsPlaying(Anims[0].Text))
                {
                    Trackingtong.MakeAnimPlay(Amminator, Anims[8].Text);
                }
                Amminator.AnimationCompleted = DamageAnimDeleg2;
            }
            else
            {
                // Outside a burst, attacks land only after a contact from behind (TempCAnim is
                // Anims[6]) while the player is attacking with an attack HUD selection. Anims[8]
                // reverts to TempCAnim, and each completed clip returns to TempCAnim.
                if (Explorer.IsAttacking && TempCAnim == Anims[6].Text
                    && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking
                    && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                {
                    DamageMaker();
                }
                else if (Amminator.IsPlaying(Anims[8].Text))
                {
                    Trackingtong.MakeAnimPlay(Amminator, TempCAnim);
                }
                Amminator.AnimationCompleted = DamageAnimDeleg;
            }
        }
    }

    /// <summary>
    /// Plays the hit animation Anims[3]; MakeAnimPlay keeps repeated calls from restarting it.
    /// </summary>
    public void DamageMaker()
    {
        MakeAnimPlay(Anims[3].Text);
    }

    /// <summary>
    /// Completion callback used outside a burst: returns to the stored combat clip.
    /// </summary>
    void DamageAnimDeleg(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(TempCAnim);
    }

    /// <summary>
    /// Completion callback used during a burst: keeps looping the burst reaction clip.
    /// </summary>
    void DamageAnimDeleg2(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeAnimPlay(Anims[8].Text);
    }

    /// <summary>
    /// Slash after turning round from a contact from behind. Unlike the other two slash methods,
    /// the player must be strictly between the boss's x and the Values[7] reach on the facing side.
    /// The damage, push and completion callback are the same as in AngrySlashingM.
    /// </summary>
    void SlashingMethod2()
    {
        MakeAnimPlay(Anims[5].Text);
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && !Attacked)
        {
            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[1].Clip);
            Attacked = true;
            if (Spritter.FlipX)
            {
                if (PlayerS.transform.position.x > this.transform.position.x && PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                {
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
            else
            {
                if (PlayerS.transform.position.x < this.transform.position.x && PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                {
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Front slash entered from CombatMethod or FrontCombatWait. On the hit frame it also disables
    /// any active MovingPlatformScript on the platform before checking the reach.
    /// </summary>
    void SlashingMethod()
    {
        MakeAnimPlay(Anims[2].Text);
        if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && !Attacked)
        {
            Trackingtong.Testtem(this.GetComponent<AudioSource>(), AuClips[1].Clip);
            DeactivateMoverScriptOnPlat();
            Attacked = true;
            if (Spritter.FlipX)
            {
                if (PlayerS.transform.position.x < this.transform.position.x + Values[7].ParamValue)
                {
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1,0.5f,0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f,2,0), Values[5].ParamValue);
                    }
                }
            }
            else
            {
                if(PlayerS.transform.position.x > this.transform.position.x - Values[7].ParamValue)
                {
                    if (!CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
                    }
                    else if (CheckPlayerWalls())
                    {
                        PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
                    }
                }
            }
        }
        Amminator.AnimationCompleted = SlashDelegator;
    }

    /// <summary>
    /// Ignores its parameters: it frees the x axis and resets both the top-level state and the walk
    /// sub-state to Walking, so every slash ends in normal walking.
    /// </summary>
    void SlashDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        CurrWalkState = WalkStates.Walking;
        CurrGregState = ZombieGregStates.Walking;
    }

    /// <summary>
    /// Casts 0.3 units from the player's position in the boss's facing direction, which is the
    /// direction the push would send the player; hitting a "ForestLeaves" collider means the player
    /// is pinned. Example: at Time.time 30 with Values[15] = 1, the boss backs up until 31.
    /// </summary>
    bool CheckPlayerWalls()
    {
        bool ThisBool = false;
        RaycastHit Hitter;
        if (Spritter.FlipX)
        {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.right, out Hitter, 0.3f))
            {
                if (Hitter.collider.tag == "ForestLeaves")
                {
                    ThisBool = true;
                }
            }
        }
        else
        {
            if (Physics.Raycast(PlayerS.transform.position, Vector3.left, out Hitter, 0.3f))
            {
                if (Hitter.collider.tag == "ForestLeaves")
                {
                    ThisBool = true;
                }
            }
        }
        BackingUp = ThisBool;
        if (BackingUp)
        {
            Values[14].ParamValue = Time.time + Values[15].ParamValue;
        }
        return ThisBool;
    }

    /// <summary>
    /// Same movement as NewWalkingMethod but without choosing walk animations, and with the
    /// platform reaction going through AngryLanceMethod, which starts a delayed slash coroutine.
    /// </summary>
    void WalkingMethod()
    {
        DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
        AngryLanceMethod();
        if (!BackingUp)
        {
            if (Spritter.FlipX)
            {
                WalkExceptFor(Values[0].ParamValue, StopingPrits);
            }
            else
            {
                WalkExceptFor(-Values[0].ParamValue, StopingPrits);
            }
        }
        else
        {
            if (Spritter.FlipX)
            {
                WalkBackExceptFor(-Values[0].ParamValue, StopingPrits);
            }
            else
            {
                WalkBackExceptFor(Values[0].ParamValue, StopingPrits);
            }
        }
    }

    /// <summary>
    /// Scans StopSprites: a match zeroes the speed and ends the scan, and each non-matching entry
    /// sets the speed to Xpeed. With an empty array the loop body never runs and MovingVector keeps
    /// its previous value.
    /// </summary>
    void WalkExceptFor(float Xpeed, string[] StopSprites)
    {
        for(int rooter = 0; rooter < StopSprites.Length; rooter++)
        {
            if (Spritter.CurrentSprite.name == StopSprites[rooter])
            {
                if (MovingVector.x != 0)
                {
                    MovingVector.x = 0;
                }
                break;
            }
            else
            {
                if(MovingVector.x != Xpeed)
                {
                    MovingVector.x = Xpeed;
                }
            }
        }
    }

    /// <summary>
    /// Same logic as WalkExceptFor; the callers pass the opposite sign to move backwards.
    /// </summary>
    void WalkBackExceptFor(float Xpeed, string[] StopSprites)
    {
        for (int rooter = 0; rooter < StopSprites.Length; rooter++)
        {
            if (Spritter.CurrentSprite.name == StopSprites[rooter])
            {
                if (MovingVector.x != 0)
                {
                    MovingVector.x = 0;
                }
                break;
            }
            else
            {
                if (MovingVector.x != Xpeed)
                {
                    MovingVector.x = Xpeed;
                }
            }
        }
    }

    /// <summary>
    /// Starts the clip only if it is not already playing, so it can be called every frame without
    /// restarting the animation.
    /// </summary>
    void MakeAnimPlay(string Anim)
    {
        if (!Amminator.IsPlaying(Anim))
        {
            Amminator.Play(Anim);
        }
    }

    /// <summary>
    /// As above, but starts from a given frame; used to switch clips while keeping the walk cycle
    /// in step.
    /// </summary>
    void MakeAnimPlay(string Anim, int Framer)
    {
        if (!Amminator.IsPlaying(Anim))
        {
            Amminator.PlayFromFrame(Anim, Framer);
        }
    }

    /// <summary>
    /// Player to the right sets FlipX true (face +x); player to the left or at exactly the same x
    /// leaves FlipX false.
    /// </summary>
    void InstantSpriteFlip()
    {
        if (PlayerS.transform.position.x > this.transform.position.x)
        {
            if (!Spritter.FlipX)
            {
                Spritter.FlipX = true;
            }
        }
        else if (Spritter.FlipX)
        {
            Spritter.FlipX = false;
        }
    }

    /// <summary>
    /// The boss turns only after the player has stayed behind it for Values[1] seconds: the first
    /// frame sets the deadline and later frames check it. If the player comes back in front first,
    /// StartedFlip is cleared and the next time starts a fresh deadline.
    /// </summary>
    void SlowSpriteFlipMethod()
    {
        if (!Spritter.FlipX)
        {
            if (PlayerS.transform.position.x > this.transform.position.x)
            {
                if (!StartedFlip)
                {
                    MaxTimer = Time.time + Values[1].ParamValue;
                    StartedFlip = true;
                }
                else
                {
                    WalkFlipMeM();
                }
            }
            else
            {
                StartedFlip = false;
            }
        }
        else
        {
            if (PlayerS.transform.position.x < this.transform.position.x)
            {
                if (!StartedFlip)
                {
                    MaxTimer = Time.time + Values[1].ParamValue;
                    StartedFlip = true;
                }
                else
                {
                    WalkFlipMeM();
                }
            }
            else
            {
                StartedFlip = false;
            }
        }
    }

    /// <summary>
    /// Once MaxTimer has passed, the boss turns, stops backing up, and leaves Stopped or Angry for
    /// Walking, hiding the alert sign. StartedFlip is reset so the next turn starts a fresh delay.
    /// </summary>
    void WalkFlipMeM()
    {
        if (MaxTimer < Time.time)
        {
            BackingUp = false;
            Spritter.FlipX = !Spritter.FlipX;
            if (CurrWalkState != WalkStates.Walking)
            {
                if (ExclamationSign.activeInHierarchy)
                {
                    ExclamationSign.SetActive(false);
                }
                CurrWalkState = WalkStates.Walking;
            }
            if (StartedFlip)
            {
                StartedFlip = false;
            }
        }
    }

    /// <summary>
    /// Coroutine form of a delayed turn: flips after WaitTime seconds and clears StartedFlip.
    /// </summary>
    IEnumerator WaitToTurn(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Spritter.FlipX = !Spritter.FlipX;
        if (StartedFlip)
        {
            StartedFlip = false;
        }
    }

    /// <summary>
    /// The platform is shown while Idle or Waiting only if the player is Exploring, shown while
    /// Walking except in Angry, and hidden in every other state. ThePlatABlingM is called only when
    /// the current active state differs from the wanted one.
    /// </summary>
    void PlatformObjectAblerMethod()
    {
        if(CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (!PlatformObject.activeInHierarchy)
                {
                    ThePlatABlingM(true);
                }
            }
            else
            {
                if (PlatformObject.activeInHierarchy)
                {
                    ThePlatABlingM(false);
                }
            }
        }
        else if(CurrGregState == ZombieGregStates.Walking)
        {
            if (CurrWalkState == WalkStates.Angry)
            {
                if (PlatformObject.activeInHierarchy)
                {
                    ThePlatABlingM(false);
                }
            }
            else
            {
                if (!PlatformObject.activeInHierarchy)
                {
                    ThePlatABlingM(true);
                }
            }
        }
        else
        {
            if (PlatformObject.activeInHierarchy)
            {
                ThePlatABlingM(false);
            }
        }
    }

    /// <summary>
    /// Disabling also clears PlayerOnThis, so the flag does not stay set while the platform is gone
    /// and cannot trigger the platform reaction when it comes back.
    /// </summary>
    void ThePlatABlingM(bool ToMake)
    {
        var PlatScript = PlatformObject.GetComponent<PlatformScript>();
        PlatScript.enabled = ToMake;
        if(!ToMake)
        {
            PlatScript.PlayerOnThis = false;
        }
        PlatformObject.SetActive(ToMake);
    }

    /// <summary>
    /// The box collider is off during InCombat, HoldingSlash and Slashing, both colliders are off
    /// in Tired, and the box is turned back on in every other state. The capsule is never
    /// re-enabled here.
    /// </summary>
    void CollsManagerMethod()
    {
        if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash || CurrGregState == ZombieGregStates.Slashing)
        {
            if (BoxerBox.enabled)
            {
                BoxerBox.enabled = false;
            }
        }
        else if (CurrGregState == ZombieGregStates.Tired)
        {
            BoxerBox.enabled = false;
            CapCaps.enabled = false;
        }
        else if(!BoxerBox.enabled)
        {
            BoxerBox.enabled = true;
        }
    }

    /// <summary>
    /// Started by AngryLanceMethod: after Timer seconds the boss switches to the front slash.
    /// </summary>
    IEnumerator FrontCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        CurrGregState = ZombieGregStates.Slashing;
    }

    /// <summary>
    /// Performs the same steps as CombatMethod's contact-from-behind branch, but after a delay of
    /// Timer seconds.
    /// </summary>
    IEnumerator BackCombatWait(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        Spritter.FlipX = !Spritter.FlipX;
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrGregState = ZombieGregStates.HoldingSlash;
    }

    /// <summary>
    /// Frees the player's x and y, zeroes their velocity so the impulse alone sets the knockback,
    /// subtracts the damage and marks them Tossed. Example: PushVector (1, 0.5, 0) with force 4
    /// gives an impulse of (4, 2, 0). A coroutine restores Exploring after 0.35 s; a
    /// StopAllCoroutines call on this component before then cancels that reset.
    /// </summary>
    void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        StartCoroutine(PlayerResetter(Explorer));
    }

    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// Triggers only when CurrentHp is below zero, so exactly 0 does not count. It stops coroutines
    /// and halts the boss, but switches to Tired and sets the player to Interacting only once the
    /// player's fight state is Selecting; until then this runs again each frame.
    /// </summary>
    void MakeEnder()
    {
        if(BossHealth.CurrentHp < 0 && CurrGregState != ZombieGregStates.Tired)
        {
            StopAllCoroutines();
            MovingVector.x = 0;
            if (Explorer.IsAttacking)
            {
                MakeAnimPlay(Anims[3].Text);
            }
            if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrGregState = ZombieGregStates.Tired;
            }
        }
    }

    /// <summary>
    /// On either step sprite, places the two dust objects around a foot point. The foot is
    /// Values[9] or Values[10] from the centre toward the facing side, and the dust is spread
    /// ±Values[8]. Example: x 5 facing +x, Values[9] = 1, Values[8] = 0.25 puts the dust at 5.75
    /// and 6.25. It then plays both dust animations and a step sound.
    /// </summary>
    void DustPlayerMethod(string Sprite1, string Sprite2)
    {
        if(Spritter.CurrentSprite.name == Sprite1)
        {
            if(Spritter.FlipX)
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x + Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x + Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x - Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x - Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[2].Clip);
        }
        else if(Spritter.CurrentSprite.name == Sprite2)
        {
            if (Spritter.FlipX)
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x + Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x + Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            else
            {
                DustObjects[0].transform.position = new Vector3(this.transform.position.x - Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
                DustObjects[1].transform.position = new Vector3(this.transform.position.x - Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
            }
            DustAmminators[0].Play();
            DustAmminators[1].Play();
            PlayRandomStepSoundM(AuClips[0].Clip, AuClips[2].Clip);
        }
    }

    /// <summary>
    /// RandomizerMethod's result picks Step1 for 0 and Step2 for 1; any other result plays nothing.
    /// </summary>
    void PlayRandomStepSoundM(AudioClip Step1, AudioClip Step2)
    {
        switch (Trackingtong.RandomizerMethod(2, 0, 10000, 0))
        {
            case 0:
                Trackingtong.Testtem(this.GetComponent<AudioSource>(), Step1);
                break;
            case 1:
                Trackingtong.Testtem(this.GetComponent<AudioSource>(), Step2);
                break;
        }
    }

    /// <summary>
    /// On the first frame the player stands on the platform it starts FrontCombatWait with
    /// Values[11] and resets Attacked; if the player steps off before it fires, the stored handle
    /// is used to cancel it.
    /// </summary>
    void AngryLanceMethod()
    {
        if (PlatScr.PlayerOnThis)
        {
            if (!AngryLance)
            {
                Temper = FrontCombatWait(Values[11].ParamValue);
                Attacked = false;
                StartCoroutine(Temper);
                AngryLance = true;
            }
        }
        else if (AngryLance)
        {
            StopCoroutine(Temper);
            AngryLance = false;
        }
    }

    /// <summary>
    /// Only acts if the platform has a MovingPlatformScript that is enabled: it clears PlayerOnThis
    /// and disables that script. It is called on the front slash's hit frame.
    /// </summary>
    void DeactivateMoverScriptOnPlat()
    {
        if (PlatformObject.GetComponent<MovingPlatformScript>())
        {
            if (PlatformObject.GetComponent<MovingPlatformScript>().enabled)
            {
                PlatScr.PlayerOnThis = false;
                PlatformObject.GetComponent<MovingPlatformScript>().enabled = false;
            }
        }
    }
}
