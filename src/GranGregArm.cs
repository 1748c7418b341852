/*
 * Runs one arm of a boss fight as a small state machine. Each frame Update first waits for the
 * player object and its movement and health components, then OverMethod updates the balloon and
 * picks a per-frame method from CurrState (Idle, Attacking, Vulnerable) and, while attacking, from
 * CurrAttaMode. The public MakeTackle1, MakeTackle2 and MakePunchMethod start an attack by setting
 * CurrAttaMode, StandByMode and CurrState; arriving at the target or the punch countdown later
 * swaps StandByMode in. Animation-completed callbacks and coroutines move the arm on to Vulnerable
 * or back to Idle. Values, Anims and AuClips are read by fixed index, so their inspector order
 * must match the indexes used here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GranGregArm : MonoBehaviour
{
    public GameObject Ballon;
    /// <summary>
    /// Set by TrackWhileStalking (true when holding the left side) and read by the punch hit, where
    /// true tosses the player toward +x.
    /// </summary>
    public bool Flip;
    /// <summary>
    /// True once the player touches the arm's solid collider. MakePunchMethod clears it, and
    /// VulnerableMethod uses it to choose between the idle-tired and can-be-hit branches.
    /// </summary>
    public bool Incombat;
    public bool Vulner;
    /// <summary>
    /// Lets a tackle damage the player only once. MakeTackle1 and MakeTackle2 clear it, and the
    /// first trigger hit during Tackle1 or Tackle2 sets it.
    /// </summary>
    public bool DamagedIt;
    /// <summary>
    /// Point the follower moves toward. Stalking rewrites it every frame; the pre-tackle steps only
    /// move its y to the player's height.
    /// </summary>
    public Vector3 TargetPos;
    /// <summary>
    /// Start point handed to the follower. It is reset to the current position whenever a follow
    /// leg completes or the state changes, so the next leg starts from where the arm really is.
    /// </summary>
    public Vector3 PrePos;
    /// <summary>
    /// Sprite names that, while showing, call balloon 0 (Opt1) or balloon 1 (Opt2) through the
    /// manager.
    /// </summary>
    public String[] BallonCallSpritesOpt1;
    public String[] BallonCallSpritesOpt2;

    public enum BallonCaller { None, One, Two }

    public CapsuleCollider TackleCaps;
    public CapsuleCollider TiredCaps;
    public BoxCollider TiredBox;

    /// <summary>
    /// Top-level state read by OverMethod each frame. Callbacks and coroutines also write it, not
    /// only the Make methods.
    /// </summary>
    public GrandGregFightScript.PieceStates CurrState;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GrandGregFightScript GrandGreg;
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    PlayerHeatlhScript PlayerLife;

    public GameObject TrailerRenderer;

    /// <summary>
    /// Animation names passed by index: 0 for idle, moving and stalking; 2 and 4 for the two
    /// pre-tackles; 6 for tackling; 8 for the punch; 10 for tired; 12 for damage. DamageDelgator
    /// plays 10 and 11 by Text directly.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Tuning values by index: 0 follow value for idle and pre-moves; 1 and 2 its random range; 3
    /// tackle speed; 4 tackle time; 5 tackle damage; 6 rise distance; 7 tilt angle; 8 stalk offset;
    /// 9 countdown length; 10 punch damage; 11 idle delay; 12 and 13 balloon arguments; 14 MovingTo
    /// follow value; 15 vulnerable end time, written at runtime; 16 vulnerable length.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Clips by index: 0 tackle launch, 1 tackle loop, 2 and 6 balloon calls, 3 punch start, 4
    /// tired loop, 5 punch hit, 7 and 8 countdown beeps.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// CurrAttaMode picks the per-frame attack method. StandByMode holds the mode to switch to once
    /// MovingTo arrives or the punch countdown ends.
    /// </summary>
    public TypeOfAttacks CurrAttaMode;
    public TypeOfAttacks StandByMode;

    public enum TypeOfAttacks { MovingTo, Tackle1, Tackle2, Punch, Stalking, PreTackle1, PreTackle2}

    /// <summary>
    /// Side of the player the arm works from. AtLeft tackles toward +x and stalks at player x minus
    /// Values[8]; AtRight mirrors both.
    /// </summary>
    public StandingPos HoldPos;

    public enum StandingPos { AtLeft, AtRight}

    /// <summary>
    /// Each flag lets its countdown number show and beep only once per punch. MakePunchMethod
    /// clears all three.
    /// </summary>
    public bool Beep1;
    public bool Beep2;
    public bool Beep3;
    /// <summary>
    /// Stops the balloon-call sound from replaying while the same call stays active. It is cleared
    /// once the manager call returns false.
    /// </summary>
    bool SignSounder;

    /// <summary>
    /// Applies a hit when the player enters a trigger. For a tackle, the toss direction is the
    /// arm's normalized velocity and the last argument is half its x velocity. For a punch, the
    /// direction is (1, .4, 0) when Flip is set, otherwise (-1, .4, 0); the hit clip plays and
    /// Vulner is cleared.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        bool TrueListener = true;
        if (Detektor.gameObject == PlayerS)
        {
            if (CurrAttaMode == TypeOfAttacks.Tackle1 || CurrAttaMode == TypeOfAttacks.Tackle2)
            {
                if (DamagedIt == false)
                {
                    GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[5].ParamValue), GetComponent<Rigidbody>().velocity.normalized, GetComponent<Rigidbody>().velocity.x * .5f);
                    DamagedIt = true;
                }

            }

            if (CurrAttaMode == TypeOfAttacks.Punch)
            {
                bool FlippedOrNot = Flip;

                if (FlippedOrNot == true)
                {
                    if (FlippedOrNot == TrueListener)
                    {
                        GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(1f, .4f, 0f), 1f);
                        Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
                    }
                }
                else
                {
                    GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(-1f, .4f, 0f), 1f);
                    Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
                }
                Vulner = false;

            }
        }

    } // OnTrigger Bracket

    /// <summary>
    /// Same hits as OnTriggerEnter, but only while the player is Exploring. The tackle is still
    /// limited by DamagedIt. The punch branch has no such flag, plays no clip and leaves Vulner
    /// set, so it calls the manager on every stay step while the player is Exploring.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        bool TrueListener = true;
        if (Detektor.gameObject == PlayerS)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (CurrAttaMode == TypeOfAttacks.Tackle1 || CurrAttaMode == TypeOfAttacks.Tackle2)
                {
                    if (DamagedIt == false)
                    {
                        GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[5].ParamValue), GetComponent<Rigidbody>().velocity.normalized, GetComponent<Rigidbody>().velocity.x * .5f);
                        DamagedIt = true;
                    }

                }

                if (CurrAttaMode == TypeOfAttacks.Punch)
                {
                    bool FlippedOrNot = Flip;

                    if (FlippedOrNot == true)
                    {
                        if (FlippedOrNot == TrueListener)
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(1f, .4f, 0f), 1f);
                        }
                    }
                    else
                    {
                        GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(-1f, .4f, 0f), 1f);

                    }                                  

                }
            }
            
        }
    }

    /// <summary>
    /// Solid contact starts combat only if the player is Exploring at that moment. OnCollisionStay
    /// below sets Incombat whatever the player state.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                Incombat = true;
            }
        }
    }

    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if(Incombat == false)
            {
                Incombat = true;
            }
        }
    }

    /// <summary>
    /// The manager is found by object name, so an object with that exact name must exist when Start
    /// runs. The first idle follow value is drawn between Values[1] and Values[2].
    /// </summary>
    void Start()
    {
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;
        Values[0].ParamValue = UnityEngine.Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        Incombat = false;
    }

    /// <summary>
    /// Lookups happen lazily, one per frame: first the player, then both components. OverMethod
    /// first runs on the frame after both are found. Only Explorer is checked, so PlayerLife is
    /// fetched together with it.
    /// </summary>
    void Update()
    {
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

    /// <summary>
    /// Angular velocity is zeroed each frame so collisions cannot spin the piece. The balloon
    /// update runs in every state before the dispatch.
    /// </summary>
    void OverMethod()
    {
        bool TrueListener = true;

        if (GetComponent<Rigidbody>().angularVelocity != Vector3.zero)
        {
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        BallonerM();

        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:
                // In Idle all three colliders get the same manager flags every frame.
                GrandGreg.CollsManagerMethod(TackleCaps, TrueListener, false);
                GrandGreg.CollsManagerMethod(TiredCaps, TrueListener, false);
                GrandGreg.CollsManagerMethod(TiredBox, TrueListener, false);
                GotoIdleMethod();
                break;
            case GrandGregFightScript.PieceStates.Attacking:
                switch (CurrAttaMode)
                {
                    case TypeOfAttacks.PreTackle1:
                        PreTackle1Method();
                        break;
                    case TypeOfAttacks.PreTackle2:
                        PreTackle2Method();
                        break;
                    case TypeOfAttacks.MovingTo:
                        MovingToMethod();
                        break;
                    case TypeOfAttacks.Tackle1:
                        FullTacle1Method();
                        break;
                    case TypeOfAttacks.Tackle2:
                        FullTacle2Method();
                        break;
                    case TypeOfAttacks.Stalking:
                        PunchStalkingMethod();
                        break;
                    case TypeOfAttacks.Punch:
                        PunchMethod();
                        break;
                }
                
                break;
            case GrandGregFightScript.PieceStates.Vulnerable:
                VulnerableMethod();
                break;
            default:
                break;
        }

    } // OverMethod Bracket

    void BallonerM()
    {
        // Gives the manager this arm's position, the player's position and the current state each
        // frame, along with the two balloon values.
        GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[12].ParamValue, Values[13].ParamValue);
    }

    /// <summary>
    /// Holds the arm still until Time.time passes Values[15]. PunchDelegatorMethod sets that to the
    /// punch end time plus Values[16]; for example, a punch ending at 10 s with Values[16] = 3
    /// returns to Idle on the first frame after 13 s. On exit the player is put back to Exploring.
    /// </summary>
    void VulnerableMethod()
    {
        bool TrueListener = true;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().freezeRotation = TrueListener;
        
        if (Time.time > Values[15].ParamValue)
        {
            PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            } // Explorer changing Damage Bracket
        } // Timer for going from Vulnerable to Idle Bracket
        else
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[4].Clip);
            
            switch (Incombat)
            {
                case false:
                    GrandGreg.CollsManagerMethod(TackleCaps, TrueListener, false);
                    // Without contact, the tired colliders get the opposite flags to the tackle
                    // capsule and the tired animation (10) plays.
                    GrandGreg.CollsManagerMethod(TiredCaps, false, TrueListener);
                    GrandGreg.CollsManagerMethod(TiredBox, false, TrueListener);
                    GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 10, Anims);
                    break;
                case true:
                    GrandGreg.CollsManagerMethod(TackleCaps, TrueListener, false);
                    GrandGreg.CollsManagerMethod(TiredCaps, false, TrueListener);
                    // With contact, the tired box gets both flags false, unlike the no-contact
                    // branch.
                    GrandGreg.CollsManagerMethod(TiredBox, false, false);
                    // A hit needs all three: the player is attacking, its fight state is Attacking
                    // and a weapon is selected. The hammer always damages; the sword only in
                    // reach.
                    if (Explorer.IsAttacking == TrueListener)
                    {
                        if(Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
                        {
                            if (Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                            {
                                if (Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer)
                                {
                                    MakeDamageM();
                                }
                                else if (Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword)
                                {
                                    // The sword reaches when the box bottom is at most 0.025 above
                                    // the player's collider top. With the player top at 1.0, a
                                    // bottom at 1.02 is hit, but one at 1.03 is not.
                                    if (GetComponent<BoxCollider>().bounds.min.y <= PlayerS.GetComponent<Collider>().bounds.max.y + .025f)
                                    {
                                        MakeDamageM();
                                    }
                                }
                            }
                        }

                    } // Damager method touching from player Bracket

                    // Registered every frame here. After any clip completes, including the damage
                    // animation from MakeDamageM, DamageDelgator restarts the tired animation.
                    Amminator.AnimationCompleted = DamageDelgator;

                    break;
                default:
                    break;
            } // Incombat Bracket
        } // Timer not done Bracket
    } // VulnerableMethod Bracket

    /// <summary>
    /// Plays the damage animation (12). The tired animation returns when it completes, through the
    /// callback set in VulnerableMethod.
    /// </summary>
    public void MakeDamageM()
    {
        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 12, Anims);
    }

    /// <summary>
    /// Idle drifting: stops the audio, levels the arm and hides the trail. It then follows from
    /// PrePos to TargetPos using the manager's IdleFlip. When a leg completes, the next one starts
    /// from the current position with a new random Values[0]. It also undoes the rotation freeze
    /// set while Vulnerable.
    /// </summary>
    void GotoIdleMethod()
    {
        bool ToHoldOrNot = false;

        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());


        if (transform.rotation != Quaternion.Euler(0, 0, 0))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        MakeRendererM(false);

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,
                                 Spritter, GrandGreg.IdleFlip, .0002f, GetComponent<Rigidbody>(), ToHoldOrNot) == true)
        {
            PrePos = transform.position;
            Values[0].ParamValue = UnityEngine.Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);
        GetComponent<Rigidbody>().freezeRotation = false;
    } // GotoIdle Bracket

    /// <summary>
    /// Runs every frame in Punch mode: levels the arm, plays the punch animation and turns on the
    /// tackle capsule. When the animation completes, PunchDelegatorMethod moves to Vulnerable.
    /// </summary>
    void PunchMethod()
    {
        if (transform.rotation != Quaternion.Euler(0, 0, 0))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 8, Anims);
        GrandGreg.CollsManagerMethod(TackleCaps, true, true);

        Amminator.AnimationCompleted = PunchDelegatorMethod;
    }

    void PunchDelegatorMethod(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Sets the time VulnerableMethod waits for before returning to Idle.
        Values[15].ParamValue = Time.time + Values[16].ParamValue;
        CurrState = GrandGregFightScript.PieceStates.Vulnerable;
    }

    /// <summary>
    /// After Values[11] seconds, returns to Idle from the current position. If the player was in
    /// contact, it gives control back to the player.
    /// </summary>
    IEnumerator WaitToIdleTimer()
    {
        bool TrueListener = true;

        yield return new WaitForSeconds(Values[11].ParamValue);
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Idle;
        if (Incombat == TrueListener)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    } // WaitToIdleTimer Bracket

    /// <summary>
    /// Follows a target beside the player while the countdown runs. The follower is called twice
    /// per frame; if the first call completes a leg, the second starts from the just-updated
    /// PrePos. A player left in Fighting is released to Exploring.
    /// </summary>
    void PunchStalkingMethod()
    {
        if (transform.rotation != Quaternion.Euler(0, 0, 0))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }


        TrackWhileStalking();

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,
                                 Spritter, Flip, .0002f, GetComponent<Rigidbody>(), false) == true)
        {
            PrePos = transform.position;
           
        }

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,
                                 Spritter, Flip, .0002f, GetComponent<Rigidbody>(), false) == true)
        {
            PrePos = transform.position;          

        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);

        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }

    }

    /// <summary>
    /// The target is Values[8] to the player's side at the player's height, keeping the arm's own
    /// z. For example, with the player at x = 5, Values[8] = 2 and AtLeft, the target x is 3 and
    /// Flip is true.
    /// </summary>
    void TrackWhileStalking()
    {
        switch(HoldPos)
        {
            case StandingPos.AtLeft:
                TargetPos = new Vector3(PlayerS.transform.position.x - Values[8].ParamValue, PlayerS.transform.position.y, transform.position.z);
                Flip = true;
                break;
            case StandingPos.AtRight:
                TargetPos = new Vector3(PlayerS.transform.position.x + Values[8].ParamValue, PlayerS.transform.position.y, transform.position.z);
                Flip = false;
                break;
        }

    }

    /// <summary>
    /// Starts the punch: stalks now, with Punch on standby until PunchStalkTimer ends. Values[0] is
    /// fixed to the top of its range instead of random. Incombat and the beep flags are cleared.
    /// </summary>
    public void MakePunchMethod()
    {
        Beep1 = false;
        Beep2 = false;
        Beep3 = false;
        PrePos = transform.position;
        Incombat = false;
        Vulner = true;
        CurrAttaMode = TypeOfAttacks.Stalking;
        StandByMode = TypeOfAttacks.Punch;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        StartCoroutine(PunchStalkTimer());
        Values[0].ParamValue = Values[2].ParamValue;
    }

    IEnumerator PunchStalkTimer()
    {
        // The countdown always totals Values[9] seconds: a first wait of Values[9] - 4, then waits of
        // one, one and two seconds. With Values[9] = 6, "3" shows at 2 s, "2" at 3 s, "1" at 4 s, and the
        // punch starts at 6 s. A Values[9] below 4 makes the first wait end right away.
        yield return new WaitForSeconds(Values[9].ParamValue - 4f);
        if (Beep1 != true)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, AuClips[7].Clip);
            Trackingtong.MakeNullNumbers(gameObject, "3");
            Beep1 = true;
        }

        yield return new WaitForSeconds(1f);
        if (Beep2 != true)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, AuClips[7].Clip);
            Trackingtong.MakeNullNumbers(gameObject, "2");
            Beep2 = true;
        }

        yield return new WaitForSeconds(1f);
        if (Beep3 != true)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, AuClips[8].Clip);
            Trackingtong.MakeNullNumbers(gameObject, "1");
            Beep3 = true;
        }

        // After the last two seconds the audio stops, the punch-start clip plays and the mode
        // becomes Punch.
        yield return new WaitForSeconds(2f);
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
        CurrAttaMode = StandByMode;
    }

    /// <summary>
    /// Used by both pre-tackles: updates the balloon from the current sprite, then moves only the
    /// target's y to the player's height.
    /// </summary>
    void TrackWhileSigning()
    {
        BallonSpriteDetectionM();

        TargetPos = new Vector3(TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
    }   

    /// <summary>
    /// Started at tackle launch. After Values[4] seconds it hides the trail, returns to Idle from
    /// where the arm stopped and levels it.
    /// </summary>
    IEnumerator TackleEnderTimer()
    {
        yield return new WaitForSeconds(Values[4].ParamValue);
        MakeRendererM(false);
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Idle;

        if (transform.rotation.eulerAngles != Vector3.zero)
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    /// <summary>
    /// Re-applied every frame. Once the arm passes the point Values[6] short of the player on its
    /// travel side, it tilts by Values[7] and rises at half the tackle speed. For example, with
    /// AtLeft, the player at x = 10 and Values[6] = 3, it rises once its x is past 7.
    /// </summary>
    void FullTacle2Method()
    {
        MakeRendererM(true);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        GrandGreg.CollsManagerMethod(TackleCaps, true, true);

        switch (HoldPos)
        {
            case StandingPos.AtLeft:
                Spritter.FlipX = true;
                if (transform.position.x > PlayerS.transform.position.x - Values[6].ParamValue)
                {
                    MomentRotterMethod(Values[7].ParamValue);
                    GetComponent<Rigidbody>().velocity = new Vector3(1 * Values[3].ParamValue, .5f * Values[3].ParamValue, 0f);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(1 * Values[3].ParamValue, 0, 0);
                }

                break;
            case StandingPos.AtRight:
                Spritter.FlipX = false;
                if (transform.position.x < PlayerS.transform.position.x + Values[6].ParamValue)
                {
                    MomentRotterMethod(-Values[7].ParamValue);
                    GetComponent<Rigidbody>().velocity = new Vector3(1 * -Values[3].ParamValue, .5f * Values[3].ParamValue, 0f);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(1 * -Values[3].ParamValue, 0, 0);
                }


                break;
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 6, Anims);

    }

    /// <summary>
    /// Sets the z tilt only when it differs. eulerAngles reports 0 to 360, so a negative offset
    /// never compares equal and is set again on each call.
    /// </summary>
    void MomentRotterMethod(float RottOffset)
    {
        if (transform.rotation.eulerAngles != new Vector3(0, 0, 0f + RottOffset))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0 + RottOffset);
        }
    }


    /// <summary>
    /// Follows the target while the pre-tackle animation (4) plays. When that animation completes,
    /// Tackle2Gator launches the tackle.
    /// </summary>
    void PreTackle2Method()
    {
        bool ToHoldOrNot = false;

        TrackWhileSigning();

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,
                                 Spritter, Flip, .0002f, GetComponent<Rigidbody>(), ToHoldOrNot) == true)
        {
            PrePos = transform.position;
            TargetPos = new Vector3(TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 4, Anims);

        Amminator.AnimationCompleted = Tackle2Gator;
    }

    /// <summary>
    /// Launches the tackle: sets the velocity toward the far side, starts TackleEnderTimer, hides
    /// the balloons and plays the launch clip. Switching to Tackle2 makes FullTacle2Method drive
    /// the rest each frame.
    /// </summary>
    void Tackle2Gator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeRendererM(true);

        switch (HoldPos)
        {
            case StandingPos.AtLeft:
                Spritter.FlipX = true;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * Values[3].ParamValue, 0, 0);
                break;
            case StandingPos.AtRight:
                Spritter.FlipX = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * -Values[3].ParamValue, 0, 0);

                break;
        }

        StartCoroutine(TackleEnderTimer());
        GrandGreg.DeactivateBallonsM();
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[0].Clip);
        CurrAttaMode = TypeOfAttacks.Tackle2;
    }

    /// <summary>
    /// Clears the one-hit flag and starts by moving into place, with PreTackle2 waiting in
    /// StandByMode.
    /// </summary>
    public void MakeTackle2()
    {
        DamagedIt = false;
        PrePos = transform.position;
        CurrAttaMode = TypeOfAttacks.MovingTo;
        StandByMode = TypeOfAttacks.PreTackle2;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        Values[0].ParamValue = Values[2].ParamValue;
    }

    /// <summary>
    /// Level charge with the velocity set every frame, so its speed and direction stay fixed until
    /// TackleEnderTimer ends it.
    /// </summary>
    void FullTacle1Method()
    {
        MakeRendererM(true);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        GrandGreg.CollsManagerMethod(TackleCaps, true, true);
         
        switch (HoldPos)
        {
            case StandingPos.AtLeft:
                Spritter.FlipX = true;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * Values[3].ParamValue, 0, 0);
                break;
            case StandingPos.AtRight:
                Spritter.FlipX = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * -Values[3].ParamValue, 0, 0);

                break;
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 6, Anims);
    }

    /// <summary>
    /// Same as PreTackle2Method but with animation 2, and it launches through Tackle1Gator.
    /// </summary>
    void PreTackle1Method()
    {
        bool ToHoldOrNot = false;

        TrackWhileSigning();

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,
                                 Spritter, Flip, .0002f, GetComponent<Rigidbody>(), ToHoldOrNot) == true)
        {
            PrePos = transform.position;
            TargetPos = new Vector3(TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 2, Anims);

        Amminator.AnimationCompleted = Tackle1Gator;
    }

    /// <summary>
    /// List 1 is checked first, so a sprite named in both lists calls balloon 0. When no name
    /// matches, the manager hides the balloons.
    /// </summary>
    void BallonSpriteDetectionM()
    {
        BallonCaller BallonHorn = BallonCaller.None;

        if (CheckSPriteList(BallonCallSpritesOpt1) == true)
        {
            BallonHorn = BallonCaller.One;
        }
        else if (CheckSPriteList(BallonCallSpritesOpt2) == true)
        {
            BallonHorn = BallonCaller.Two;
        }

        float HoldPosX = transform.position.x;
        float HolderPosX = PlayerS.transform.position.x;

        switch (BallonHorn)
        {
            case BallonCaller.None:
                GrandGreg.DeactivateBallonsM();
                break;
            case BallonCaller.One:
                // The call sound plays only while the audio source is silent and not yet played
                // for this call.
                if (GrandGreg.ArmsBallongCallingM(transform.position, 0, false))
                {
                    if (GetComponent<AudioSource>().isPlaying == false)
                    {
                        if (SignSounder == false)
                        {
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[2].Clip);
                            SignSounder = true;
                        }

                    }
                }
                else
                {
                    SignSounder = false;
                }

                break;
            case BallonCaller.Two:
                if (GrandGreg.ArmsBallongCallingM(transform.position, 1, false))
                {
                    if (GetComponent<AudioSource>().isPlaying == false)
                    {
                        if (SignSounder == false)
                        {
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[6].Clip);
                            SignSounder = true;
                        }

                    }

                } else
                {
                    SignSounder = false;
                }

                break;
        }
    }

    /// <summary>
    /// Exact match of the current sprite name against each entry. An empty array returns false.
    /// </summary>
    bool CheckSPriteList(String[] Checks)
    {
        bool FakeOut = false;

        if(Checks.Length != 0)
        {
            for (int i = 0; i < Checks.Length; i++)
            {
                if (Spritter.CurrentSprite.name == Checks[i])
                {
                    FakeOut = true;
                    break;
                }
            }
        }
        

        return FakeOut;
    }

    /// <summary>
    /// Same launch as Tackle2Gator, but switches to Tackle1 for the level charge.
    /// </summary>
    void Tackle1Gator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeRendererM(true);

        switch (HoldPos)
        {
            case StandingPos.AtLeft:
                Spritter.FlipX = true;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * Values[3].ParamValue, 0, 0);
                break;
            case StandingPos.AtRight:
                Spritter.FlipX = false;
                GetComponent<Rigidbody>().velocity = new Vector3(1 * -Values[3].ParamValue, 0, 0);

                break;
        }

        StartCoroutine(TackleEnderTimer());
        GrandGreg.DeactivateBallonsM();
        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[0].Clip);
        CurrAttaMode = TypeOfAttacks.Tackle1;
    }

    /// <summary>
    /// Clears the one-hit flag and starts by moving into place, with PreTackle1 waiting in
    /// StandByMode.
    /// </summary>
    public void MakeTackle1()
    {
        DamagedIt = false;
        PrePos = transform.position;
        CurrAttaMode = TypeOfAttacks.MovingTo;
        StandByMode = TypeOfAttacks.PreTackle1;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        Values[0].ParamValue = Values[2].ParamValue;
    }

    /// <summary>
    /// Moves to TargetPos using Values[14] and the looser .02 value. Its facing is the reverse of
    /// the tackle's. On arrival it stops, sets both points to the target x at the player's current
    /// height, and switches to StandByMode.
    /// </summary>
    void MovingToMethod()
    {
        bool ToHoldOrNot = false;

        switch (HoldPos)
        {
            case StandingPos.AtLeft:
                Spritter.FlipX = false;
                break;
            case StandingPos.AtRight:
                Spritter.FlipX = true;
                break;
        }

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[14].ParamValue,
                                 Spritter, Flip, .02f, GetComponent<Rigidbody>(), ToHoldOrNot) == true)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            PrePos = new Vector3(TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
            TargetPos = new Vector3(TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
            CurrAttaMode = StandByMode;
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);
    }

    /// <summary>
    /// Restarts the tired animation by facing: Anims[10] when unflipped, Anims[11] when flipped.
    /// </summary>
    void DamageDelgator(tk2dSpriteAnimator Minatorm, tk2dSpriteAnimationClip Clipper)
    {

        bool FlippedOrNot = Spritter.FlipX;

        if (FlippedOrNot == false)
        {
            Amminator.Play(Anims[10].Text);
            return;
        }
        else
        {
            Amminator.Play(Anims[11].Text);
        }
    }




    /// <summary>
    /// Stops this arm's coroutines, such as the countdown and tackle timer, so a pending mode or
    /// state change never happens.
    /// </summary>
    public void AllStopper()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Changes the trail object's active state only when it differs; with no trail assigned it does
    /// nothing.
    /// </summary>
    void MakeRendererM(bool ToMakeRenderer)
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
