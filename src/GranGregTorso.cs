/*
 * Drives one piece of a boss fight through a per-frame state machine: it drifts while idle, starts
 * an attack when MakeSlammingMethod is called, counts down, launches at the player, lands, then
 * stays vulnerable before going back to idle. Update waits until the player object and its
 * movement and health components are found; then OverMethod branches on CurrState and, while
 * attacking, on CurrAttaState. Trigger callbacks move a launch into Landing when the piece touches
 * floor or leaves-tagged objects, and they toss the player on a hit. Collision callbacks set
 * InCombat. Values[11] is a shared absolute-time deadline: the countdown, the landing and the
 * vulnerable phase each overwrite it before the next phase reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GranGregTorso;

public class GranGregTorso : MonoBehaviour
{
    public GameObject Ballon;
    public Component LandingSparks;
    /// <summary>
    /// Makes the landing sparks and landing sound happen once per slam; MakeSlammingMethod clears
    /// it again.
    /// </summary>
    private bool Sparked = false;
    public bool FlipX;
    /// <summary>
    /// InCombat is set by physical contact with the player and gates the vulnerable-phase hit
    /// reaction. Landed is set by the landing animation's completion callback. All three are reset
    /// at the start of each slam.
    /// </summary>
    private bool InCombat, Landed, Vulner;
    /// <summary>
    /// TargetPos is the point followed while idle or prepping, and becomes the aim point at launch;
    /// PrePos is the start point passed to the follower and used as the origin for the launch
    /// curve.
    /// </summary>
    public Vector3 TargetPos, PrePos;
    /// <summary>
    /// Holds a unit direction toward the player at launch, which LaunchMethod and LandingMethod
    /// multiply by Values[3] to get velocity; contacts zero its parts and landing bleeds x toward
    /// zero.
    /// </summary>
    Vector3 LaunchVector;
    public GrandGregFightScript.PieceStates CurrState;
    public CapsuleCollider SlamCaps, TiredCaps;
    public BoxCollider TiredBox;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GrandGregFightScript GrandGreg;
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    PlayerHeatlhScript PlayerLife;
    public GameObject TrailerRenderer;
    public AttackStates CurrAttaState;
    /// <summary>
    /// Selects which side's check LaunchVectorCorrecter applies.
    /// </summary>
    public StandingPosters StandPos;

    /// <summary>
    /// These lists are read by fixed index, so they need at least Anims[4], Values[18] and
    /// AuClips[6] to exist, or the reads throw.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Armed true at slam start; each one is cleared after its countdown number fires, so each
    /// number shows at most once per slam.
    /// </summary>
    private bool Counted3, Counted2, Counted1;

    private void OnTriggerEnter(Collider Detektor)
    {
        // Only the Attacking state reacts to triggers; idle and vulnerable pieces pass through.
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Launching:
                    if (Detektor.gameObject == PlayerS)
                    {
                        // A hit on the player tosses it to the right when the sprite is flipped
                        // and to the left otherwise. FlippingMethod flips the sprite when moving
                        // right, so the toss follows the travel direction. Values[6] is rounded to
                        // an int; for example 2.6 becomes 3.
                        MakeRendererM(false);
                        if (Spritter.FlipX)
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(1f, 0.4f, 0f), 1.8f);
                        }
                        else
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(-1f, 0.4f, 0f), 1.8f);
                        }
                        Vulner = false;
                    }
                    // Leaves stop horizontal travel and turn on gravity. LandingMethod then sets
                    // vertical velocity to -Values[17] times Values[3].
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        MakeRendererM(false);
                        LaunchVector.x = 0f;
                        LaunchVector.y = -Values[17].ParamValue;
                        GetComponent<Rigidbody>().useGravity = true;
                        CurrAttaState = AttackStates.Landing;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                    }
                    // The floor zeroes only the vertical part, so the remaining x makes the piece
                    // slide during Landing.
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        MakeRendererM(false);
                        LaunchVector.y = 0f;
                        CurrAttaState = AttackStates.Landing;
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                    }
                    break;
                // Later contacts while landing keep clearing the matching component; the floor
                // also turns gravity off so the piece stops falling after the leaves path switched
                // it on.
                case AttackStates.Landing:
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        LaunchVector.x = 0f;
                    }
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        LaunchVector.y = 0f;
                        GetComponent<Rigidbody>().useGravity = false;
                    }
                    if (Detektor.gameObject.tag == "ForestLeaves" || Detektor.gameObject.tag == "Floor")
                    {
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Repeats the landing-side zeroing for every physics step of an ongoing contact, so the
    /// components stay zero while the piece is touching.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Landing:
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        LaunchVector.x = 0f;
                    }
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        LaunchVector.y = 0f;
                        GetComponent<Rigidbody>().useGravity = false;
                    }
                    break;
            }
        }
    }

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            InCombat = true;
        }
    }
    /// <summary>
    /// Also covers contact that began before MakeSlammingMethod reset InCombat to false, which
    /// OnCollisionEnter would not report again.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS && !InCombat)
        {
            InCombat = true;
        }
    }
    void Start()
    {
        // Looks up the manager by exact object name; if no such object exists, GetComponent is
        // called on null and throws.
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;
        // Picks the first follow parameter between Values[1] and Values[2]; GotoIdleMethod picks a
        // new one whenever the follower returns true.
        Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        // The pool must exist before LandingMethod spawns sparks from it.
        ObjectPool.CreatePool(LandingSparks);
    }

    void Update()
    {
        // Resolving the player and then its components takes separate frames, and no state logic
        // runs until both are done.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            return;
        }
        if (Explorer == null)
        {
            PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            return;
        }
        OverMethod();
    }

    private void OverMethod()
    {
        // Clears any spin each frame so physics contacts cannot rotate the piece.
        if (GetComponent<Rigidbody>().angularVelocity != Vector3.zero)
        {
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
        BallonerM();
        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:
                GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
                GotoIdleMethod();
                break;
            case GrandGregFightScript.PieceStates.Attacking:
                switch (CurrAttaState)
                {
                    case AttackStates.Prepping:
                        HintingFollowing();
                        break; 
                    case AttackStates.Holding:
                        HintingFollowing();
                        break;
                    case AttackStates.Launching:
                        LaunchMethod();
                        break;
                    case AttackStates.Landing:
                        LandingMethod();
                        break;
                }
                break;
            case GrandGregFightScript.PieceStates.Vulnerable:
                VulnerableMethod();
                break;
        }
        // Runs after the state logic, so a snap-back overrides whatever this frame's state set.
        FarAwayFailsafeM();
    }

    private void FarAwayFailsafeM()
    {
        if (GrandGreg != null)
        {
            if (GrandGreg.Pieces.GregHeadObj != null)
            {
                // More than 20 units from the head sends the piece 0.3 below the head, stops all
                // motion, returns it to Idle and puts the player back into Exploring.
                if (Vector3.Distance(transform.position, GrandGreg.Pieces.GregHeadObj.transform.position) > 20f)
                {
                    transform.position = GrandGreg.Pieces.GregHeadObj.transform.position + Vector3.down * 0.3f;
                    MakeRendererM(false);
                    LaunchVector.x = 0f;
                    LaunchVector.y = 0f;
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    PrePos = transform.position;
                    CurrState = GrandGregFightScript.PieceStates.Idle;
                    if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                }
            }
        }
    }
    private void FailsafeYM()
    {
        // Example: with Values[18] = -2, this fires at y <= -2.1. Launching or landing pieces are
        // clamped back to y = -2 and forced into Landing, other attack substates go idle, and a
        // vulnerable piece waits until 7 seconds past its deadline.
        if (transform.position.y <= Values[18].ParamValue - 0.1f)
        {
            if (CurrState == GrandGregFightScript.PieceStates.Attacking)
            {
                if (CurrAttaState == AttackStates.Launching || CurrAttaState == AttackStates.Landing)
                {
                    transform.position = new Vector3(transform.position.x, Values[18].ParamValue, transform.position.z);
                    MakeRendererM(false);
                    LaunchVector.y = 0f;
                    CurrAttaState = AttackStates.Landing;
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                }
                else if (CurrState != GrandGregFightScript.PieceStates.Idle)
                {
                    PrePos = transform.position;
                    CurrAttaState = AttackStates.Prepping;
                    CurrState = GrandGregFightScript.PieceStates.Idle;
                }
            }
            else if (CurrState == GrandGregFightScript.PieceStates.Vulnerable)
            {
                if (Time.time > Values[11].ParamValue + 7f)
                {
                    PrePos = transform.position;
                    CurrAttaState = AttackStates.Prepping;
                    CurrState = GrandGregFightScript.PieceStates.Idle;
                }
            }
            else if (CurrState != GrandGregFightScript.PieceStates.Idle)
            {
                PrePos = transform.position;
                CurrAttaState = AttackStates.Prepping;
                CurrState = GrandGregFightScript.PieceStates.Idle;
            }
        }
    }

    /// <summary>
    /// Keeps following the target during the countdown; once the Values[11] deadline passes, it
    /// aims at the player's current position and switches to Launching.
    /// </summary>
    private void HintingFollowing()
    {
        GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false);

        if (Time.time > Values[11].ParamValue)
        {
            MakeRendererM(true);
            LaunchVector = (PlayerS.transform.position - transform.position).normalized;
            PrePos = transform.position;
            TargetPos = PlayerS.transform.position;
            CurrAttaState = AttackStates.Launching;
            return;
        }
        // Shows 3, 2 and 1 as the remaining time falls under each threshold. If one frame jumps
        // past several thresholds, all of them fire in the order 1, 2, 3.
        if (CheckIfMainderTimeM(ref Counted1, 1f))
        {
            Trackingtong.MakeNullNumbers(gameObject, "1");
            Trackingtong.PlayOneShotOnSecondary(AuClips[6].Clip);
        }
        if (CheckIfMainderTimeM(ref Counted2, 2f))
        {
            Trackingtong.MakeNullNumbers(gameObject, "2");
            Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
        }
        if (CheckIfMainderTimeM(ref Counted3, 3f))
        {
            Trackingtong.MakeNullNumbers(gameObject, "3");
            Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
        }
    }

    /// <summary>
    /// Returns true once, when the time left before Values[11] is at or below ThreshTime, and
    /// clears the ref flag. Example: with the deadline at 10.0 and the time at 8.5, 1.5 &lt;= 2
    /// returns true and the flag is cleared.
    /// </summary>
    private bool CheckIfMainderTimeM(ref bool CanCheck, float ThreshTime)
    {
        bool IsDone = false;
        if (CanCheck)
        {
            if ((Values[11].ParamValue - Time.time) <= ThreshTime)
            {
                IsDone = true;
                CanCheck = false;
            }
        }
        return IsDone;
    }

    private void BallonerM()
    {
        // Called every frame with the current state, so the balloon's handling depends on this
        // piece's state and position.
        GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[9].ParamValue, Values[10].ParamValue);
    }

    /// <summary>
    /// Holds the piece still until the Values[11] deadline set on landing passes, then returns to
    /// Idle and frees the player. Before that, contact with the player switches the colliders and
    /// lets a player attack play the hit animation.
    /// </summary>
    private void VulnerableMethod()
    {
        if (AuClips[2].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[2].Clip);
        }
        if (CurrAttaState != AttackStates.Bypass)
        {
            CurrAttaState = AttackStates.Bypass;
        }
        GrandGreg.CollsManagerMethod(SlamCaps, true, false);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().freezeRotation = true;
        if (Time.time > Values[11].ParamValue)
        {
            PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
        else
        {
            if (InCombat)
            {
                GrandGreg.CollsManagerMethod(TiredCaps, false, true);
                GrandGreg.CollsManagerMethod(TiredBox, false, false);
                if (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                {
                    MakeDamageM();
                }
                // Assigning rather than adding the handler replaces any earlier callback, such as
                // LandingDelgator, so finishing the hit animation goes back to the tired
                // animation.
                Amminator.AnimationCompleted = DamageDelgator;
            }
            else
            {
                GrandGreg.MakeAnimPlay(Amminator, Anims[3].Text);
                GrandGreg.CollsManagerMethod(TiredCaps, false, true);
                GrandGreg.CollsManagerMethod(TiredBox, false, true);
            }
        }
    }

    public void MakeDamageM()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[4].Text);
    }

    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Amminator.Play(Anims[3].Text);
    }

    /// <summary>
    /// Velocity follows LaunchVector. A sliding x loses Values[7] per frame until it is within
    /// ±0.05 and is then snapped to 0; for example, 0.5 with a step of 0.1 goes 0.4, 0.3, 0.2, 0.1
    /// and then about 0, which is snapped to 0. The piece turns vulnerable once both parts are zero
    /// and the landing animation has finished.
    /// </summary>
    void LandingMethod()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);
        GetComponent<Rigidbody>().velocity = new Vector3(LaunchVector.x * Values[3].ParamValue, LaunchVector.y * Values[3].ParamValue, 0f);
        if (LaunchVector.x > 0.05f || LaunchVector.x < -0.05f)
        {
            if (LaunchVector.x < 0)
            {
                LaunchVector.x += Values[7].ParamValue;
                if (!Sparked)
                {
                    // Sparks spawn on the side the piece slides away from, just below it and
                    // slightly toward the camera.
                    ObjectPool.Spawn(LandingSparks, new Vector3(transform.position.x + 0.03f, transform.position.y - 0.038f, transform.position.z - 0.1329f), Quaternion.Euler(-90f, 0f, 0f));
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                    Values[11].ParamValue = Time.time + Values[12].ParamValue;
                    Sparked = true;
                }
            }
            else
            {
                LaunchVector.x -= Values[7].ParamValue;
                if (!Sparked)
                {
                    ObjectPool.Spawn(LandingSparks, new Vector3(transform.position.x - 0.03f, transform.position.y - 0.038f, transform.position.z - 0.1329f), Quaternion.Euler(-90f, 0f, 0f));
                    Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);
                    Values[11].ParamValue = Time.time + Values[12].ParamValue;
                    Sparked = true;
                }
            }
        }
        else
        {
            LaunchVector.x = 0f;
        }
        if (LaunchVector.x == 0f && LaunchVector.y == 0f && Landed)
        {
            // Starts the vulnerable period of Values[8] seconds, which VulnerableMethod checks.
            Values[11].ParamValue = Time.time + Values[8].ParamValue;
            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
        }
        // Sets Landed when the landing animation completes.
        Amminator.AnimationCompleted = LandingDelgator;
    }

    void LandingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Landed = true;
    }

    /// <summary>
    /// Coroutine that waits Values[8] seconds, then returns the piece to Idle and the player to
    /// Exploring; AllStopper cancels it.
    /// </summary>
    IEnumerator VulnerableTimer()
    {
        yield return new WaitForSeconds(Values[8].ParamValue);
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Idle;
        if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }

    /// <summary>
    /// Runs every launching frame: it faces the travel direction, enables the slam collider, bends
    /// the aim downward, then applies speed Values[3].
    /// </summary>
    private void LaunchMethod()
    {
        FlippingMethod();
        GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
        if (AuClips[1].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
        GrandGreg.CollsManagerMethod(SlamCaps, true, true);
        LaunchVectorCorrecter();
        GetComponent<Rigidbody>().velocity = new Vector3(LaunchVector.x * Values[3].ParamValue, LaunchVector.y * Values[3].ParamValue, 0f);
    }

    /// <summary>
    /// Zero or leftward x velocity leaves FlipX false.
    /// </summary>
    private void FlippingMethod()
    {
        if (GetComponent<Rigidbody>().velocity.x > 0f)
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
    /// Until the piece reaches Values[5] short of the target's x, the aim's y is lowered each frame
    /// by Values[4] scaled by progress from PrePos.x. Because the change adds up frame by frame and
    /// is not re-normalized, the path curves downward.
    /// </summary>
    private void LaunchVectorCorrecter()
    {
        switch (StandPos)
        {
            case StandingPosters.AtLeft:
                if (transform.position.x < TargetPos.x - Values[5].ParamValue)
                {
                    if (PlayerS.transform.position.y <= transform.position.y)
                    {
                        // Example: with PrePos.x 0, target x 10, Values[5] 2 and Values[4] 0.01,
                        // at x = 4 the progress is 0.5 and y drops by 0.005.
                        LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x - Values[5].ParamValue, transform.position.x);
                    }
                    else
                    {
                        LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x - Values[5].ParamValue, transform.position.x);
                    }
                }
                break;
            case StandingPosters.AtRight:
                if (transform.position.x > TargetPos.x + Values[5].ParamValue)
                {
                    if (PlayerS.transform.position.y <= transform.position.y)
                    {
                        LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x + Values[5].ParamValue, transform.position.x);
                    }
                    else
                    {
                        LaunchVector.y -= Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, TargetPos.x + Values[5].ParamValue, transform.position.x);
                    }
                }
                break;
        }
    }

    public enum AttackStates
    {
        Launching,
        Landing,
        Bypass,
        Prepping,
        Holding
    }
    public enum StandingPosters
    {
        AtLeft,
        AtRight
    }

    /// <summary>
    /// Starts an attack by resetting the per-slam flags and arming the countdown. Near the target
    /// (within Values[13]) it shifts the target and preps; otherwise it holds in place. The
    /// countdown deadline falls between Values[15] and Values[16] seconds from now.
    /// </summary>
    public void MakeSlammingMethod()
    {
        InCombat = false;
        Landed = false;
        Vulner = true;
        Sparked = false;
        Counted1 = true;
        Counted2 = true;
        Counted3 = true;
        AttackStates AttansPas = AttackStates.Launching;
        if (Vector3.Distance(transform.position, TargetPos) <= Values[13].ParamValue)
        {
            PrePos = transform.position;
            // The shift is Values[14] in the direction from the manager's x to the head's x; for
            // example, head x 5 and manager x 3 shift the target by +Values[14].
            TargetPos += new Vector3(Values[14].ParamValue * (GrandGreg.Pieces.GregHeadObj.transform.position.x >= GrandGreg.transform.position.x ? 1f : -1f), 0f, 0f);
            AttansPas = AttackStates.Prepping;
        }
        else
        {
            PrePos = transform.position;
            TargetPos = transform.position;
            AttansPas = AttackStates.Holding;
        }
        Values[11].ParamValue = Time.time + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        CurrAttaState = AttansPas;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
    }

    /// <summary>
    /// Plays the idle loop, or stops audio if there is no clip, and sets all three colliders with
    /// the same flags. When the follower returns true, the current position becomes the new start
    /// and the follow parameter is re-rolled.
    /// </summary>
    private void GotoIdleMethod()
    {
        if (AuClips[0].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        }
        GrandGreg.CollsManagerMethod(SlamCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredBox, true, false);
        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false))
        {
            PrePos = transform.position;
            Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        }
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
    }

    /// <summary>
    /// Stops every coroutine on this component, including VulnerableTimer.
    /// </summary>
    public void AllStopper()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Toggles the trail object only when its active state differs, and does nothing if no trail is
    /// assigned.
    /// </summary>
    private void MakeRendererM(bool ToMakeRenderer)
    {
        if (TrailerRenderer != null)
        {
            if (TrailerRenderer.activeInHierarchy != ToMakeRenderer)
            {
                TrailerRenderer.SetActive(ToMakeRenderer);
            }
        }
    }
}
