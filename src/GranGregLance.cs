/*
 * Runs one piece of a boss fight. While idle it moves toward its last target, and on request it
 * performs either a chain of diving stings or a corner-to-corner spinning sweep. After the stings
 * it sits in a timed vulnerable state. Update waits until the player object and its movement and
 * health components are found, then OverMethod dispatches each frame on the piece state shared
 * with the fight manager and, while attacking, on the attack sub-state. The trigger and collision
 * callbacks hurt the player, end dives on the floor and mark player contact. Methods share tuning,
 * timestamps and random picks through fixed slots of Values, such as the dive window in 21–24 and
 * the vulnerable end time in 34.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GranGregLance : MonoBehaviour
{

    /// <summary>
    /// Animation names by slot: 0 plays while idle; 1 during dive tracking, moving to the spin and
    /// the tired state; 2 while holding and spinning; 3 when the player hits the piece.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Holds both tuning numbers and runtime state: slots 0, 17, 21–24, 31 and 34 are overwritten
    /// while the fight runs, so their inspector values only matter before first use.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject Ballon;

    /// <summary>
    /// Set once a spin or dive-trail hit lands so the player is not hit again every frame; it is
    /// cleared past the sweep midpoint and whenever a new attack or dive begins.
    /// </summary>
    bool Lancing;
    public bool InCombat;
    bool Vulner;
    /// <summary>
    /// PrePos is the start point handed to the follower and is reset whenever a new movement leg
    /// begins, so each leg measures from where the piece actually is.
    /// </summary>
    public Vector3 TargetPos, PrePos;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Component Sparks;
    /// <summary>
    /// Counter counts floor impacts that led to another dive; Maxer is the number of extra dives
    /// rolled for this sting attack.
    /// </summary>
    int Counter, Maxer;
    /// <summary>
    /// Absolute times for the start, midpoint and end of the current spin sweep, set together when
    /// holding ends.
    /// </summary>
    float StartSpinT, HalfSpinT, EndSpinT;
    public GrandGregFightScript.PieceStates CurrState;

    public SphereCollider SpinPhere;
    public CapsuleCollider StingCaps;
    public CapsuleCollider TiredCaps;
    public BoxCollider TiredBox;

    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;
    GrandGregFightScript GrandGreg;

    public GameObject PlayerS;
    public Explore_Movement Explorer;
    PlayerHeatlhScript PlayerLife;

    public GameObject TrailerRenderer;

    public AttackStates CurrAttaState;
    public enum AttackStates { Null, DiveTracking, Diving, Spining, MovingTo, HoldingSaw }

    /// <summary>
    /// Corner the spin starts from; it fixes both the first sweep direction and whether the
    /// vertical switch goes up or down. It is read on the frame after MakeSpinMethod, so it must
    /// already be set.
    /// </summary>
    public StandingPosters StandPos;
    public enum StandingPosters { AtTopLeft, AtTopRight, AtBottomLeft, AtBottomRight}

    /// <summary>
    /// DiveDamaged limits each dive to one hit; AddedTouch makes TouchesCounter count dives that
    /// hit, not contacts.
    /// </summary>
    bool DiveDamaged, AddedTouch;
    int TouchesCounter;
    /// <summary>
    /// Clip slots: 0 loops while tracking and idle, 1 while diving, 2 while vulnerable, 3 while
    /// holding and spinning; 4 plays once on floor impact.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Trigger entry matters only while attacking, and only in the Diving and Spining sub-states.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrState == GrandGregFightScript.PieceStates.Attacking)
        {
            switch (CurrAttaState)
            {
                case AttackStates.Diving:

                    // Toss direction depends on which side the player is on: player at x=3 and
                    // piece at x=1 gives (1, 0.4, 0); a player exactly level in x is also tossed
                    // right.
                    if (Detektor.gameObject == PlayerS && !DiveDamaged)
                    {
                        MakeRendererM(false);
                        if(PlayerS.transform.position.x >= transform.position.x)
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue),
                        new Vector3(1, 0.4f, 0), 1.8f);
                        }
                        else
                        {
                            GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue),
                        new Vector3(-1, 0.4f, 0), 1.8f);
                        }
                        
                        if (!AddedTouch)
                        {
                            TouchesCounter++;
                            AddedTouch = true;
                        }
                        DiveDamaged = true;
                    }

                    // Hitting the floor ends the dive. Velocity is zeroed, sparks spawn at the
                    // bottom of the sting capsule, and the impact clip replaces the loop.
                    if (Detektor.gameObject.tag == "Floor")
                    {
                        MakeRendererM(false);
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        ObjectPool.Spawn(Sparks, new Vector3(transform.position.x, StingCaps.bounds.min.y, transform.position.z - 0.021f));
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[4].Clip);

                        // Counter starts at 0, so with Maxer=2 the floor is hit three times: 0→1
                        // and 1→2 start new dives, and the third impact falls to the vulnerable
                        // branch.
                        if (Counter < Maxer)
                        {
                            Counter++;
                            PrePos = transform.position;
                            ResetStingTrackingVals();
                            CurrAttaState = AttackStates.DiveTracking;
                        }
                        else
                        {
                            // Slot 34 becomes the absolute time the vulnerable state ends,
                            // Values[8] seconds from impact; VulnerableMethod compares against it.
                            Values[34].ParamValue = Time.time + Values[8].ParamValue;
                            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                        }
                    }

                    break;

                case AttackStates.Spining:

                    // Spin hits push the player straight away from the piece centre; a player
                    // directly above gets (0, 1, 0).
                    if (Detektor.gameObject == PlayerS && !Lancing)
                    {
                        GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[14].ParamValue), 
                            new Vector3(PlayerS.transform.position.x - transform.position.x, 
                            PlayerS.transform.position.y - transform.position.y, 0).normalized, 2f);
                        Lancing = true;
                    }

                    break;
            }

        }
    }

    /// <summary>
    /// Catches a player who is already inside the spin sphere when Lancing is cleared. It skips
    /// while the player is mid-toss so one hit is not stacked on another.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (CurrAttaState == AttackStates.Spining)
        {
            if (Detektor.gameObject == PlayerS && Explorer.Over_State != Explore_Movement.Player_States.Tossed && !Lancing)
            {
                GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[14].ParamValue),
                            new Vector3(PlayerS.transform.position.x - transform.position.x,
                            PlayerS.transform.position.y - transform.position.y, 0).normalized, 2f);
                Lancing = true;
            }
        }
    }

    /// <summary>
    /// Contact in the vulnerable state marks the player as engaged; within this class only
    /// MakeStingerMeth clears it again.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        if (CurrState == GrandGregFightScript.PieceStates.Vulnerable)
        {
            if (Detektor.gameObject == PlayerS)
            {
                InCombat = true;
            }
        }
    }
    private void OnCollisionStay(Collision Detektor)
    {
        if(CurrState == GrandGregFightScript.PieceStates.Vulnerable)
        {
            if (Detektor.gameObject == PlayerS && !InCombat)
            {
                InCombat = true;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Relies on a scene object with exactly this name; without it GrandGreg stays null and
        // later calls fail.
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;

        PrePos = transform.position;
        // Slot 0 is rolled between slots 1 and 2 and passed to the follower for idle and
        // move-to-spin travel; it is re-rolled on each idle arrival.
        Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);

        // The pool must exist before the floor impact spawns Sparks from it.
        ObjectPool.CreatePool(Sparks);
    }

    // Update is called once per frame
    void Update()
    {
        // Setup spans frames: first the player is found, on a later frame its components are
        // fetched, and only after that does OverMethod run.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            if (Explorer == null)
            {
                PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                OverMethod();
            }
        }
    }

    void OverMethod()
    {
        // Physics-induced spin is cancelled so rotation is set only by the state methods.
        if (GetComponent<Rigidbody>().angularVelocity != Vector3.zero)
        {
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        // The tired balloon is updated every frame whatever the state; the manager receives the
        // current state to decide what to show.
        BallonerM();

        switch (CurrState)
        {
            case GrandGregFightScript.PieceStates.Idle:

                GotoIdleMethod();

                break;

            case GrandGregFightScript.PieceStates.Attacking:

                switch(CurrAttaState)
                {
                    case AttackStates.DiveTracking:

                        DiveTrackingMethod();

                            break;

                    case AttackStates.Diving:

                        DivingMethod();

                        break;

                    case AttackStates.MovingTo:

                        MovingToSpinMethod();

                        break;

                    case AttackStates.HoldingSaw:

                        SpinHoldingMehtod();

                        break;

                    case AttackStates.Spining:
                        SpinningAttackMethod();

                        break;
                }

                break;

            case GrandGregFightScript.PieceStates.Vulnerable:

                VulnerableMethod();

                break;
        }
    }

    void BallonerM()
    {
        GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[15].ParamValue, 
            Values[16].ParamValue);
    }
    
    /// <summary>
    /// Each frame the piece is placed directly at the computed sweep point with zero velocity, so
    /// physics never moves it during the spin. After EndSpinT it returns to idle.
    /// </summary>
    void SpinningAttackMethod()
    {
        if (transform.rotation != Quaternion.Euler(0,0,0))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);
        if (AuClips[3].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[3].Clip);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        }

        GrandGreg.CollsManagerMethod(SpinPhere, true, true);

       SpinTargetPosM();
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().transform.position = TargetPos;

        if(Time.time > EndSpinT)
        {
            MakeRendererM(false);
            CurrState = GrandGregFightScript.PieceStates.Idle;
            CurrAttaState = AttackStates.Null;
            
        }
    }

    /// <summary>
    /// Lerpword is the horizontal sweep width, Plessword the vertical gap, and Twolness half the
    /// width of the window around the midpoint, equal to Values[13]/20. Example: edges -5 and 5,
    /// duration 4, start 10 gives half 12 and end 14; from AtTopLeft, t=11 gives x=-5+10×0.5=0 and
    /// t=13 gives x=5-10×0.5=0 on the way back.
    /// </summary>
    void SpinTargetPosM()
    {
        float Lerpword = Values[10].ParamValue - Values[9].ParamValue;
        float Plessword = Values[12].ParamValue - Values[11].ParamValue;
        float Twolness = Values[13].ParamValue / 2 / 10;

        switch (StandPos)
        {
            case StandingPosters.AtTopLeft:

                // Left corners sweep right in the first half and back left in the second; right
                // corners do the reverse. Y is carried over from the previous target outside the
                // midpoint window.
                if (Time.time <= HalfSpinT)
                {
                    TargetPos = new Vector3(Values[9].ParamValue + Lerpword * Mathf.InverseLerp(StartSpinT, HalfSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }
                else if(Time.time > HalfSpinT)
                {
                    TargetPos = new Vector3(Values[10].ParamValue - Lerpword * Mathf.InverseLerp(HalfSpinT, EndSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }

                break;

            case StandingPosters.AtTopRight:

                if (Time.time <= HalfSpinT)
                {
                    TargetPos = new Vector3(Values[10].ParamValue - Lerpword * Mathf.InverseLerp(StartSpinT, HalfSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }
                else if (Time.time > HalfSpinT)
                {
                    TargetPos = new Vector3(Values[9].ParamValue + Lerpword * Mathf.InverseLerp(HalfSpinT, EndSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }

                break;

            case StandingPosters.AtBottomLeft:

                if (Time.time <= HalfSpinT)
                {
                    TargetPos = new Vector3(Values[9].ParamValue + Lerpword * Mathf.InverseLerp(StartSpinT, HalfSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }
                else if (Time.time > HalfSpinT)
                {
                    TargetPos = new Vector3(Values[10].ParamValue - Lerpword * Mathf.InverseLerp(HalfSpinT, EndSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }

                break;

            case StandingPosters.AtBottomRight:

                if (Time.time <= HalfSpinT)
                {
                    TargetPos = new Vector3(Values[10].ParamValue - Lerpword * Mathf.InverseLerp(StartSpinT, HalfSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }
                else if (Time.time > HalfSpinT)
                {
                    TargetPos = new Vector3(Values[9].ParamValue + Lerpword * Mathf.InverseLerp(HalfSpinT, EndSpinT, Time.time), TargetPos.y, PlayerS.transform.position.z);
                }

                break;
        }

        // With the numbers above, Twolness is 0.2, so y moves only between 11.8 and 12.2. Bottom
        // corners rise from slot 11 toward slot 12 and top corners drop from 12 toward 11; at t=12
        // the move is half of Plessword.
        if(Time.time >= HalfSpinT - Twolness && Time.time <= HalfSpinT + Twolness)
        {
            float CurreDist = Plessword * Mathf.InverseLerp(HalfSpinT - Twolness, HalfSpinT + Twolness, Time.time);

            if(StandPos == StandingPosters.AtBottomLeft || StandPos == StandingPosters.AtBottomRight)
            {
                TargetPos = new Vector3(TargetPos.x, Values[11].ParamValue + CurreDist, TargetPos.z);
            }else if(StandPos == StandingPosters.AtTopLeft || StandPos == StandingPosters.AtTopRight)
            {
                TargetPos = new Vector3(TargetPos.x, Values[12].ParamValue - CurreDist, TargetPos.z);
            }

            // Clearing Lancing a little past the midpoint allows one more hit on the return pass,
            // so the player can be hit at most once per half.
            if (Time.time > HalfSpinT + Twolness/2 && Lancing)
            {
                Lancing = false;
            }

        }

    }

    /// <summary>
    /// Keeps the piece still and the spin sphere armed until the hold time in slot 17 passes, then
    /// stamps the sweep timing and starts spinning.
    /// </summary>
    void SpinHoldingMehtod()
    {
        if(Time.time > Values[17].ParamValue)
        {
            MakeRendererM(true);
            PrePos = transform.position;
            StartSpinT = Time.time;
            // Halfway and end times come from the spin duration in slot 13: a duration of 4 at
            // time 10 gives 12 and 14.
            HalfSpinT = StartSpinT + Values[13].ParamValue / 2;
            EndSpinT = StartSpinT + Values[13].ParamValue;
            
            CurrAttaState = AttackStates.Spining;
        }
        else
        {
            if (transform.rotation != Quaternion.Euler(0, 0, 0))
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }

            GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);
            if (AuClips[3].Clip != null)
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[3].Clip);
            }
            else
            {
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            }

            GrandGreg.CollsManagerMethod(SpinPhere, true, true);

            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Travels on its side to the chosen corner. Once the follower returns true, a hold time
    /// between slots 18 and 19 is stored as an absolute time in slot 17.
    /// </summary>
    void MovingToSpinMethod()
    {
        if (transform.rotation != Quaternion.Euler(0, 0, 90))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }

        GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);

        TargetPosMaker();

        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip,
                0.04f, GetComponent<Rigidbody>(), false))
        {
            Values[17].ParamValue = Time.time + Random.Range(Values[18].ParamValue, Values[19].ParamValue);
            CurrAttaState = AttackStates.HoldingSaw;
        }
    }

    /// <summary>
    /// Corner x comes from slots 9 (left) and 10 (right), and y from slots 12 (top) and 11
    /// (bottom). Z copies the player's so the piece stays in the player's plane.
    /// </summary>
    void TargetPosMaker()
    {
        switch (StandPos)
        {
            case StandingPosters.AtTopLeft:

                TargetPos = new Vector3(Values[9].ParamValue, Values[12].ParamValue, PlayerS.transform.position.z);

                break;
            case StandingPosters.AtTopRight:

                TargetPos = new Vector3(Values[10].ParamValue, Values[12].ParamValue, PlayerS.transform.position.z);

                break;
            case StandingPosters.AtBottomLeft:

                TargetPos = new Vector3(Values[9].ParamValue, Values[11].ParamValue, PlayerS.transform.position.z);

                break;
            case StandingPosters.AtBottomRight:

                TargetPos = new Vector3(Values[10].ParamValue, Values[11].ParamValue, PlayerS.transform.position.z);

                break;
        }
    }

    /// <summary>
    /// Entry point for the spin attack; the next frame starts moving toward the StandPos corner.
    /// </summary>
    public void MakeSpinMethod()
    {
        Lancing = false;
        CurrAttaState = AttackStates.MovingTo;
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
        Spritter.FlipX = false;
    }

    /// <summary>
    /// Runs every frame until the slot 34 time passes. It passes false for the spin and sting
    /// colliders, which the attack states pass true for, and holds the piece still and unrotating
    /// on its side.
    /// </summary>
    void VulnerableMethod()
    {

        if (AuClips[2].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[2].Clip);
        }

        if (transform.rotation != Quaternion.Euler(0,0,90))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
        if (CurrAttaState != AttackStates.Null)
        {
            CurrAttaState = AttackStates.Null;
        }

        GrandGreg.CollsManagerMethod(SpinPhere, true, false);
        GrandGreg.CollsManagerMethod(StingCaps, true, false);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().freezeRotation = true;

        // When the window ends the piece returns to idle from where it lies, and the player is put
        // back to Exploring whatever it was doing.
        if (Time.time > Values[34].ParamValue)
        {
            PrePos = transform.position;
            CurrState = GrandGregFightScript.PieceStates.Idle;
            GetComponent<Rigidbody>().freezeRotation = false;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            if(Explorer.Over_State != Explore_Movement.Player_States.Exploring)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
        else
        {
            // Without contact, the tired animation plays. With contact, a hit animation plays
            // while the player is in an active attack with a selected attack.
            if (!InCombat)
            {
                GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
                GrandGreg.CollsManagerMethod(TiredCaps, false, true);
                GrandGreg.CollsManagerMethod(TiredBox, false, true);
            }
            else
            {
                if (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && 
                    Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None)
                {
                    MakeDamageM();
                }

                GrandGreg.CollsManagerMethod(TiredCaps, false, false);
                GrandGreg.CollsManagerMethod(TiredBox, false, true);

                // Reassigned each frame with plain assignment, so only one handler is ever
                // attached; it returns to the tired animation after any clip completes.
                Amminator.AnimationCompleted = DamageDelgator;
            }
        }
    }

    public void MakeDamageM()
    {
        GrandGreg.MakeAnimPlay(Amminator, Anims[3].Text);
    }

    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
       GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
    }

    /// <summary>
    /// Coroutine variant of the vulnerable exit: after Values[8] seconds it returns the piece to
    /// idle, resetting the player only if contact was made. AllStopper cancels it.
    /// </summary>
    IEnumerator WaitToIdleTimer()
    {
        yield return new WaitForSeconds(Values[8].ParamValue);
        PrePos = transform.position;
        CurrState = GrandGregFightScript.PieceStates.Idle;
        GetComponent<Rigidbody>().freezeRotation = false;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        
        if (InCombat)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }

    /// <summary>
    /// Falls at a constant speed from slot 3 until the floor trigger stops it. Velocity is
    /// rewritten only when something has changed it.
    /// </summary>
    void DivingMethod()
    {
        

        if (AuClips[1].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
        if (transform.rotation != Quaternion.Euler(0, 0, 90))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
        GrandGreg.CollsManagerMethod(StingCaps, true, true);

        // Rewriting velocity each frame keeps collisions or gravity from bending the dive off
        // vertical.
        if (GetComponent<Rigidbody>().velocity != new Vector3(0, (-1) * Values[3].ParamValue, 0))
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, (-1) * Values[3].ParamValue, 0);
        }
    }

    /// <summary>
    /// Slot 23 is the current time, checked against the window end in slot 22. Until then the piece
    /// follows a point above the player, then switches on the trail and clears the per-dive hit
    /// flags.
    /// </summary>
    void DiveTrackingMethod()
    {
        Values[23].ParamValue = Time.time;

        if (transform.rotation != Quaternion.Euler(0, 0, 90))
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }

        GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);

        if (AuClips[0].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }

        GrandGreg.CollsManagerMethod(StingCaps, true, false);

        NewTargetPosUpdater();

        GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[2].ParamValue, Spritter, Spritter.FlipX, 0.1f, GetComponent<Rigidbody>(), false);

        if(Values[23].ParamValue > Values[22].ParamValue)
        {
            MakeRendererM(true);
            Lancing = false;
            AddedTouch = false;
            DiveDamaged = false;
            CurrAttaState = AttackStates.Diving;
        }
    }

    void NewTargetPosUpdater()
    {
        // CurreLerp is how far through the tracking window the current time is, from 0 at the
        // start to 1 at the end.
        float CurreLerp = Mathf.InverseLerp(Values[21].ParamValue, Values[22].ParamValue, Values[23].ParamValue);

        // Example: window 10 to 12, threshold 0.5, amplitude 2. At t=10.5, CurreLerp is 0.25, so
        // the offset is 0. At t=11.5 the ramp from 11 to 12 gives 0.5, so the target rises by 1.
        float TrackingAmp = 0;

        if (CurreLerp < Values[24].ParamValue)
        {
            TrackingAmp = 0;
        }
        else
        {
            // This lower bound is the window point that CurreLerp is tested against, so the
            // ramp runs from 0 at the threshold to 1 at the window end.
            TrackingAmp = Mathf.InverseLerp(Mathf.Lerp(Values[21].ParamValue, Values[22].ParamValue, Values[24].ParamValue), Values[22].ParamValue, Values[23].ParamValue);
        }

        // Slot 31 is the maximum extra height, rolled per dive, reached at the end of the window.
        TrackingAmp *= Values[31].ParamValue;

        // Aims straight above the player at a base height from slot 6 plus the ramped offset, so
        // the piece climbs just before it drops.
        TargetPos = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[6].ParamValue + TrackingAmp, PlayerS.transform.position.z);
    }

    /// <summary>
    /// Fixed-height version of the above target, without the late climb.
    /// </summary>
    void TargetPosUpdater()
    {
        TargetPos = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[6].ParamValue, PlayerS.transform.position.z);
    }

    /// <summary>
    /// Entry point for the sting attack. It resets the dive counters and contact flag, rolls the
    /// extra-dive count from slots 4–5 rounded to an int, and starts the first tracking window now.
    /// </summary>
    public void MakeStingerMeth()
    {
        Counter = 0;
        TouchesCounter = 0;
        Vulner = true;
        Maxer = Mathf.RoundToInt(Random.Range(Values[4].ParamValue, Values[5].ParamValue));
        InCombat = false;
        Lancing = false;
        transform.rotation = Quaternion.Euler(0, 0, 90);
        ResetStingTrackingVals();
        CurrAttaState = AttackStates.DiveTracking;
        PrePos = transform.position;
        Spritter.FlipX = false;
        CurrState = GrandGregFightScript.PieceStates.Attacking;
    }

    /// <summary>
    /// Opens a new tracking window starting now and lasting a random time from slots 27–28.
    /// Threshold and climb amplitude are re-rolled so each dive differs.
    /// </summary>
    void ResetStingTrackingVals()
    {
        Values[24].ParamValue = Random.Range(Values[25].ParamValue, Values[26].ParamValue);
        Values[31].ParamValue = Random.Range(Values[29].ParamValue, Values[30].ParamValue);
        Values[23].ParamValue = Time.time;
        Values[21].ParamValue = Values[23].ParamValue;
        Values[22].ParamValue = Values[23].ParamValue + Random.Range(Values[27].ParamValue, Values[28].ParamValue);
    }

    /// <summary>
    /// Arms no collider and drifts toward whatever TargetPos the last state left.
    /// </summary>
    void GotoIdleMethod()
    {
        if(AuClips[0].Clip != null)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }
        else
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        }

        if (transform.rotation != Quaternion.Euler(0, 0, 0))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        GrandGreg.CollsManagerMethod(SpinPhere, true, false);
        GrandGreg.CollsManagerMethod(StingCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredCaps, true, false);
        GrandGreg.CollsManagerMethod(TiredBox, true, false);

        if (transform.rotation != Quaternion.Euler(Vector3.zero))
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        // On arrival PrePos and the slot 0 follower value are renewed, so the next call starts a
        // fresh leg from the current spot.
        if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip,
                0.0002f, GetComponent<Rigidbody>(), false))
        {
            PrePos = transform.position;
            Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
        }
    }

    /// <summary>
    /// Stops coroutines started on this behaviour, such as WaitToIdleTimer.
    /// </summary>
    public void AllStopper()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Shows or hides the trail object, touching it only when its active state differs; a missing
    /// trail is ignored.
    /// </summary>
    void MakeRendererM(bool ToMakeRenderer)
    {
        if(TrailerRenderer != null)
        {
            if (TrailerRenderer.activeInHierarchy != ToMakeRenderer)
            {
                TrailerRenderer.SetActive(ToMakeRenderer);
            }
        }
    }

}
