/*
 * Runs one piece of a fight as a small state machine on its Rigidbody, with the shared work handed
 * to a GrandGregFightScript found in Start. Update first finds the player, then caches the
 * player's health and movement components, and only after that dispatches on CurrState each frame.
 * In Idle the piece follows toward TargetPos, in Attacking it is pushed along a launch vector, and
 * in Vulnerable its slide and spin are slowed. LauncherMehtor starts an attack. Trigger contacts
 * with the player, with Floor-tagged objects or with ForestLeaves-tagged objects then move
 * Launched to Landing, and Landing to Vulnerable.
 */
using System.Collections.Generic;
using UnityEngine;

public class GranGregHead : MonoBehaviour
{
    /// <summary>
    /// Clip names by index: 0 plays at rest and after a hit animation ends, 1 is played by
    /// MakeDamageM, and 2 plays while Launched.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning by index: 0 is the current drive strength and is rewritten at runtime, 1 and 2 bound
    /// the random idle strength, 2 also scales the launch strength, 3 is contact damage, and 4 is
    /// the per-frame slowing step; all five entries must exist.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Index 0 loops in Idle and index 1 loops while Launched, and both are null-checked before
    /// use; index 2 is the contact sound and is used without a check.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Set only by a solid collision with the player and cleared on each launch; while false,
    /// Vulnerable ignores player attacks.
    /// </summary>
    private bool InCombat;
    /// <summary>
    /// Sub-state that is only read while CurrState is Attacking.
    /// </summary>
    public enum AttackStates
    {
        Launched
        ,
        Landing
    }
    // Scene Variabkles// Position :
    public Vector3 TargetPos, PrePos;
    // Movement :
    private Vector3 LaunchVector;
    public GrandGregFightScript.PieceStates CurrState;
    public AttackStates CurrAttaState;
    // Scene References :
    public SphereCollider SphePher;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GrandGregFightScript GrandGreg;
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    PlayerHeatlhScript PlayerLife;
    /// <summary>
    /// Contacts are ignored unless Attacking, so Idle and Vulnerable pieces pass through triggers
    /// here without effect.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        // Damage Detection :
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Launched:

                    // Player Collision
                    if (Detektor.gameObject == PlayerS)
                    {
                        // Damaging Manager :
                        if (Spritter.FlipX == true)
                        {
                            // FlipX is true when LaunchedMethod saw positive x velocity, so the
                            // player is tossed along the direction of travel; for example,
                            // Values[3] = 2.6 deals 3 damage.
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.4f, 0), 1.8f);
                        }
                        else
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.4f, 0), 1.8f);
                        }
                    }

                    // Floor Colisions
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        // Velocity Stopper
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, 0);
                        // The assignment replaces all earlier constraints, pinning the height so
                        // the piece slides along the floor while leaving Z rotation free for the
                        // torque below.
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

                        // Bounce Assist
                        if (Spritter.FlipX == true)
                        {
                            // The impulse is twice the current strength; after a launch with
                            // Values[2] = 4, Values[0] is 7.2, so the torque is 14.4 about
                            // negative z when moving right.
                            GetComponent<Rigidbody>().AddTorque((new Vector3(0, 0, -1)) * Values[0].ParamValue * 2, ForceMode.Impulse);
                        }
                        else
                        {
                            GetComponent<Rigidbody>().AddTorque((new Vector3(0, 0, 1)) * Values[0].ParamValue * 2, ForceMode.Impulse);
                        }
                        // Sound Activator :
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);

                        // Ready To land
                        CurrAttaState = AttackStates.Landing;
                    }
                    // Touching Trees
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        // Velocity Stopper
                        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
                        // Horizontal motion is cut and gravity is switched on, so the piece drops
                        // out of the leaves while keeping its vertical speed.
                        GetComponent<Rigidbody>().useGravity = true;

                        // Sound Activator :
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);

                        // Ready To land
                        CurrAttaState = AttackStates.Landing;
                    }
                    // Once Landing is set, OverMethod stops calling LaunchedMethod, so the
                    // per-frame launch force ends here.
                    break;
                // Landing only ends on a Floor trigger. Leaves keep it in Landing with zero
                // velocity while gravity pulls it down.
                case AttackStates.Landing:

                    // Ground Colisions
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        // Return to Vulnerable State :
                        GetComponent<Rigidbody>().useGravity = false;
                        // Sound Activator :
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                        // This is the only place where Landing leads on to Vulnerable; gravity is
                        // switched off just before, so the piece rests where it touched.
                        CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                    }
                    // Touching Trees
                    if (Detektor.gameObject.tag == "ForestLeaves")
                    {
                        // Velocity Stopper
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

                        // Gravity Adder
                        GetComponent<Rigidbody>().useGravity = true;
                        // Sound Activator :
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                        // Ready To land
                        CurrAttaState = AttackStates.Landing;
                    }

                    break;
            }
        }
    }
    /// <summary>
    /// Only a solid contact with the player counts; trigger contacts are handled above.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            InCombat = true;
        }
    }
    /// <summary>
    /// GameObject.Find matches the exact object name and returns null when nothing matches, and
    /// then this line throws.
    /// </summary>
    void Start()
    {
        // Scene References :
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;
        // Picks the first idle strength; for example, bounds 2 and 4 give any float from 2 to 4.
        Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
    }
    /// <summary>
    /// Setup takes at least two frames after the player appears, one to find it and one to cache
    /// its components. If the player has no Explore_Movement, the components are fetched again
    /// every frame and OverMethod never runs.
    /// </summary>
    void Update()
    {
        // Max Update Length :
        if (PlayerS == null)
        {
            // Multi way PlayerFindingMethod
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            if (Explorer == null)
            {
                // Scene References :
                PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                // Method Callers :
                OverMethod();
            }
        }
    }
    // Different Over Methods :
    void OverMethod()
    {
        // Landing has no per-frame work and only waits for a Floor trigger.
        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:
                GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
                GotoIdleMethod();
                break;
            // Only the Launched sub-state has per-frame work under Attacking.
            case GrandGregFightScript.PieceStates.Attacking:
                switch (CurrAttaState)
                {
                    case AttackStates.Launched:
                        LaunchedMethod();
                        break;
                }
                break;
            case GrandGregFightScript.PieceStates.Vulnerable:
                VulnerableMethod();
                break;
        }

    }
    /// <summary>
    /// The collider is switched with different flags from Idle and Launched. The hit animation is
    /// played only when a solid player contact has happened since the last launch and the player is
    /// attacking with an attack selected.
    /// </summary>
    void VulnerableMethod()
    {
        // Collider Manager :
        GrandGreg.CollsManagerMethod(SphePher, false, true);
        // Animation Manager :
        if (InCombat == false)
        {
            GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        }
        else
        {
            // Player Damaging Manager :
            if (Explorer.IsAttacking == true)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                {
                    if (Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                    {
                        MakeDamageM();
                    }
                }
            }
            // The handler is assigned again every frame, and the assignment replaces any other
            // handler on the animator.
            Amminator.AnimationCompleted = DamageDelgator;
        }
        // Falling Manager
        LandingMethod();
    }

    public void MakeDamageM()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
    }
    /// <summary>
    /// Both parameters are ignored, and the handler goes back to the rest clip whichever clip
    /// finished.
    /// </summary>
    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
    }
    /// <summary>
    /// A horizontal speed of 0.005 splits the two branches: above it the piece is still sliding and
    /// is slowed, and below it x velocity is zeroed and only the spin is slowed.
    /// </summary>
    void LandingMethod()
    {
        // Animation Manager :
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);

        // Falling State
        if (GetComponent<Rigidbody>().velocity.x > 0.005f || GetComponent<Rigidbody>().velocity.x < -0.005f)
        {
            // Slower Spining
            if (GetComponent<Rigidbody>().angularVelocity.z < -0.01f)
            {
                // The spin is moved toward zero by 1.4 steps; with z = -1 and Values[4] = 0.1, it
                // becomes -0.86.
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z + (Values[4].ParamValue * 1.4f));
            }
            else if (GetComponent<Rigidbody>().angularVelocity.z > 0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - (Values[4].ParamValue * 1.4f));
            }
            else
            {
                // Once the spin is inside ±0.01, rotation is frozen.
                GetComponent<Rigidbody>().freezeRotation = true;
            }
            // Slower Acceleration
            if (GetComponent<Rigidbody>().velocity.x < 0)
            {
                // Mathf.Min keeps the step from crossing zero; with vx = -0.05 and a step of 0.1,
                // the result is 0, not +0.05.
                GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Min(GetComponent<Rigidbody>().velocity.x + Values[4].ParamValue, 0), GetComponent<Rigidbody>().velocity.y, 0);
            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Max(GetComponent<Rigidbody>().velocity.x - Values[4].ParamValue, 0), GetComponent<Rigidbody>().velocity.y, 0);
                // On the positive-x side, z spin is reduced by a further half step each frame.
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - (Values[4].ParamValue / 2));
            }
        }
        // Landing State
        else
        {
            // Leftover small x velocity is removed so the piece stops sliding.
            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
            if (GetComponent<Rigidbody>().velocity.x <= 0.005f || GetComponent<Rigidbody>().velocity.x >= -0.005f)
            {
                if (GetComponent<Rigidbody>().velocity.y <= 0.005f || GetComponent<Rigidbody>().velocity.y >= -0.005f)
                {
                    if (GetComponent<Rigidbody>().velocity.z <= 0.005f || GetComponent<Rigidbody>().velocity.z >= -0.005f)
                    {
                        CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                    }
                }

            }
            // Slower Spining
            if (GetComponent<Rigidbody>().angularVelocity.z < -0.01f)
            {
                // The spin is slowed harder here than in the sliding branch, 2.2 steps against
                // 1.4.
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z + (Values[4].ParamValue * 2.2f));
            }
            else if (GetComponent<Rigidbody>().angularVelocity.z > 0.01f)
            {
                GetComponent<Rigidbody>().angularVelocity = new Vector3(GetComponent<Rigidbody>().angularVelocity.x, GetComponent<Rigidbody>().angularVelocity.y, GetComponent<Rigidbody>().angularVelocity.z - (Values[4].ParamValue * 2.2f));
            }
            else
            {
                GetComponent<Rigidbody>().freezeRotation = true;
            }
        }

    }
    /// <summary>
    /// Runs every frame while Launched, so the launch force keeps being added until a trigger moves
    /// the piece on to Landing.
    /// </summary>
    void LaunchedMethod()
    {
        // Sprite Manager
        if (GetComponent<Rigidbody>().velocity.x > 0)
        {
            if (Spritter.FlipX == false)
            {
                // OnTriggerEnter reads this flag to choose the toss and torque directions.
                Spritter.FlipX = true;
            }
        }
        else
        {
            if (Spritter.FlipX == true)
            {
                Spritter.FlipX = false;
            }
        }
        // Animation Manager :
        GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);

        // Sound Activator :
        if (AuClips[1].Clip != null)
        {
            // Loops the flight sound only when a clip has been assigned.
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
        // Trigger Colider ON
        GrandGreg.CollsManagerMethod(SphePher, true, true);
        // Adds the "Invisible Trampoline" Attacking Force
        GetComponent<Rigidbody>().AddForce(LaunchVector * Values[0].ParamValue, ForceMode.Force);

    }
    // Delegated Methods :
    public void LauncherMehtor()
    {
        // Clearing the flag means a player contact from before this launch cannot make the next
        // Vulnerable phase react to attacks.
        InCombat = false;
        // Idenfitification of use direction :
        LaunchVector = (PlayerS.transform.position - transform.position).normalized;
        // The direction is taken once, from the player's position at the moment of launch, and
        // normalized so that Values[0] alone sets the push strength.
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        // The launch strength is 1.8 times the idle upper bound; for example, 4 gives 7.2.
        Values[0].ParamValue = Values[2].ParamValue * 1.8f;
        CurrAttaState = AttackStates.Launched;
    }
    void GotoIdleMethod()
    {
        // Sound Activator :
        if (AuClips[0].Clip != null)
        {
            // Loops the idle sound only when a clip has been assigned.
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }
        GrandGreg.CollsManagerMethod(SphePher, true, false);
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        // When the follower reports true, a new leg starts from the current position with a fresh
        // random strength between Values[1] and Values[2].
        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false) == true)
        {
            PrePos = transform.position;
            Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);

        }
    }
}
