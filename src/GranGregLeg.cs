/*
 * Runs one leg of a multi-piece boss. Update first finds the player and its components, and only
 * then does OverMethod act each frame, branching on CurrState and, while Attacking, on
 * CurrAttaMode. Two attacks are started from outside. MakeStompMethod trails the player from
 * above, then drops as a single stomp and leaves the leg Vulnerable for a timed window.
 * MakeWalkerMethod moves the leg to a start spot and, in step with SisterLeg, repeats dash-down
 * landings that each set a new target further along. Trigger contacts hurt the player or end a
 * drop, and the legs coordinate through each other's Tracked, Passed and CurrAttaMode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GranGregLeg : MonoBehaviour {

    /// <summary>
    /// Values and Anims are read both through the enums below and by raw index, so the inspector
    /// lists need at least 18 Values entries (Values[17] is read) and 7 Anims entries (TiredDamage
    /// is 6).
    /// </summary>
    [HideInInspector] public List<StringsBuilder> Anims = new List<StringsBuilder>(); [HideInInspector] public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Passed is public so the sister leg can read it; CheckingForDoneMethod ends the walk early
    /// only when both legs report it.
    /// </summary>
    public GameObject Ballon; PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); public bool FlipX, Passed;
    /// <summary>
    /// Vulner lets one trigger contact hurt the player. It is set by MakeStompMethod and on each
    /// entry into PowerWalk, and cleared on the first player contact. InCombat records body contact
    /// with the player while Vulnerable, and only MakeStompMethod clears it.
    /// </summary>
    bool Vulner, InCombat;
    /// <summary>
    /// TargetPos is where the follower moves the leg, and PrePos is the start of the current move.
    /// PrePos is reset whenever a move or state begins.
    /// </summary>
    [HideInInspector] public Vector3 TargetPos, PrePos;
    [HideInInspector] public GrandGregFightScript.PieceStates CurrState;
    tk2dSprite Spritter; tk2dSpriteAnimator Amminator;
    /// <summary>
    /// AuClips is indexed by LegAudios, so it needs three entries.
    /// </summary>
    GrandGregFightScript GrandGreg; public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public GameObject PlayerS; public Explore_Movement Explorer; PlayerHeatlhScript PlayerLife;

    public tk2dSpriteAnimator[] Dusters;
    public Component Duster, StompEffectFabs;
    public BoxCollider StompBox;
    public CapsuleCollider TiredCaps; public BoxCollider TiredBox;
    /// <summary>
    /// The other leg of the pair. This script reads and writes its Tracked and CurrAttaMode, and
    /// reads its Passed.
    /// </summary>
    public GranGregLeg SisterLeg;
    public GameObject TrailerRenderer;
    public TypeOfAttacks CurrAttaMode;
    public StandingPost StandPos;
    /// <summary>
    /// In the walk, Tracked marks a leg already paired with its sister and is passed to
    /// GoingToPosMethod as First. In the stomp lead-in, a set Tracked pins the leg above the
    /// player.
    /// </summary>
    bool Tracked;


    /// <summary>
    /// AtLeft walks toward +x with FlipX true and finishes past AtLeftEndLimitX; AtRight mirrors
    /// this toward -x.
    /// </summary>
    public enum StandingPost {
        AtLeft,
        AtRight
    }
    /// <summary>
    /// Only SingleStomp and PowerWalk respond to triggers. GoingToPos and StandingWalk are phases
    /// of the walk, and StompTracking is the lead-in to the stomp.
    /// </summary>
    public enum TypeOfAttacks {
        SingleStomp,
        PowerWalk,
        StompTracking,
        GoingToPos,
        StandingWalk

    }
    // Index enums of Values, Anims and AuClips. Values 0-2 follow the other pieces (current speed drawn
    // between low and high); Anims pairs sit at even indices with the flipped clip after (ChooseAnimAndPlay),
    // Anims[4] is the unflipped tired idle; the raw Values 3, 4, 6, 11 and 17 are left free.
    public static class LegFloats { public enum FloatBuilder { CurrSpeed = 0, LowSpeed = 1, HighSpeed = 2, DamageNumbah = 5, FollowerPos = 7,
        MinHeight = 8, MaxHeight = 9, AtLeftEndLimitX = 10, AtRightEndLimitX = 12, RiseToPlatRange = 13, DashSpeed = 14, MaxSpeed = 15,
        DusterHeightOffset = 16 } }
    public static class LegStrings { public enum StringBuilder { Walking = 0, DashDown = 2, TiredIdleFlip = 5, TiredDamage = 6 } }
    public static class LegAudios { public enum AudioBuilder { Stomp, WalkLoop, Vulner } }

    /// <summary>
    /// Triggers matter only while Attacking; in every other state this handler does nothing.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor) {
        switch (CurrState) {
            case GrandGregFightScript.PieceStates.Attacking:
                switch (CurrAttaMode) {
                    #region StompElseStuff
                    case TypeOfAttacks.SingleStomp:
                        if (Detektor.gameObject == PlayerS) {
                            MakeRendererM(false);
                            if (Vulner) {
                                // The toss direction follows the player's side. A player at x 3
                                // against a leg at x 3 counts as the right side and is pushed
                                // along +x.
                                if (PlayerS.transform.position.x >= transform.position.x) {
                                    GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[(int)LegFloats.FloatBuilder.DamageNumbah].ParamValue), new Vector3(1f, 0.4f, 0f), 2.2f);
                                }
                                else {
                                    GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[(int)LegFloats.FloatBuilder.DamageNumbah].ParamValue), new Vector3(-1f, 0.4f, 0f), 2.2f);
                                }
                                Vulner = false;
                            }
                        }
                        // Landing ends the drop and opens the vulnerable window. For example,
                        // Time.time 10 with Values[6] at 3 stores 13 in Values[17], which
                        // VulnerableMethod compares against.
                        if (Detektor.gameObject.tag == "Floor") {
                            MakeRendererM(false);
                            GetComponent<Rigidbody>().velocity = Vector3.zero;
                            MakeDusterPlay();
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.Stomp].Clip);

                            Values[17].ParamValue = Time.time + Values[6].ParamValue;
                            CurrState = GrandGregFightScript.PieceStates.Vulnerable;
                            MakeStompEffectPlay();
                            break;
                        }
                        break;
                    #endregion
                    #region PowerWalkingStandersou
                    case TypeOfAttacks.PowerWalk:
                        // In PowerWalk, damage applies only while the player's Over_State is
                        // Exploring.
                        if (Detektor.gameObject == PlayerS) {
                            MakeRendererM(false);
                            switch (Vulner) {
                                case true:
                                    switch (Explorer.Over_State) {
                                        case Explore_Movement.Player_States.Exploring:
                                            if (PlayerS.transform.position.x >= transform.position.x) {
                                                GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[(int)LegFloats.FloatBuilder.DamageNumbah].ParamValue), new Vector3(1f, 0.4f, 0f), 1.8f);
                                            }
                                            else {
                                                GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[(int)LegFloats.FloatBuilder.DamageNumbah].ParamValue), new Vector3(-1f, 0.4f, 0f), 1.8f);
                                            }
                                            break;
                                    }
                                    // Vulner is cleared even when no damage was dealt, so a
                                    // contact in another player state still spends this dash's
                                    // hit.
                                    Vulner = false;
                                    break;
                            }
                        }
                        // A landing during the walk picks the next step instead of going
                        // Vulnerable, then GoingToPos carries the leg there.
                        if (Detektor.gameObject.tag == "Floor") {
                            MakeRendererM(false);
                            GetComponent<Rigidbody>().velocity = Vector3.zero;
                            MakeDusterPlay();
                            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.Stomp].Clip);

                            // With the leg at x 2 and FollowerPos 4, AtLeft targets x 6 and
                            // AtRight targets x -2. Both raise y by Values[11].
                            switch (StandPos) {
                                case StandingPost.AtLeft:
                                    TargetPos = new Vector3(transform.position.x + Values[(int)LegFloats.FloatBuilder.FollowerPos].ParamValue, transform.position.y + Values[11].ParamValue, PlayerS.transform.position.z);
                                    break;
                                case StandingPost.AtRight:
                                    TargetPos = new Vector3(transform.position.x - Values[(int)LegFloats.FloatBuilder.FollowerPos].ParamValue, transform.position.y + Values[11].ParamValue, PlayerS.transform.position.z);
                                    break;
                            }
                            PrePos = transform.position;
                            CurrAttaMode = TypeOfAttacks.GoingToPos;

                            // A Tracked leg that lands while its sister is untracked pushes the
                            // sister straight into PowerWalk and marks it Tracked. From then on,
                            // both legs return to PowerWalk after every GoingToPos.
                            switch (Tracked) {
                                case true:
                                    switch (SisterLeg.Tracked) {
                                        case false:
                                            SisterLeg.CurrAttaMode = TypeOfAttacks.PowerWalk;
                                            SisterLeg.Tracked = true;
                                            break;
                                    }
                                    break;
                            }
                        }
                        break;
                    #endregion
                    // The StompTracking, GoingToPos and StandingWalk modes ignore triggers.
                    default:
                        return;
                }
                break;
        }
    }

    /// <summary>
    /// Body contact with the player while Vulnerable switches VulnerableMethod from the idle clip
    /// to the damage path.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor) {
        switch (CurrState) {
            case GrandGregFightScript.PieceStates.Vulnerable:
                switch (Detektor.gameObject == PlayerS) {
                    case true:
                        InCombat = true;
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Stay also catches contact that began before the leg became Vulnerable, because Enter would
    /// not fire again.
    /// </summary>
    private void OnCollisionStay(Collision Detektor) {
        switch (CurrState) {
            case GrandGregFightScript.PieceStates.Vulnerable:
                switch (Detektor.gameObject == PlayerS) {
                    case true:
                        switch (InCombat) {
                            case false:
                                InCombat = true;
                                break;
                        }
                        break;
                }
                break;
        }
    }

    void Start() {
        // This needs a scene object with this exact name carrying GrandGregFightScript.
        GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CurrState = GrandGregFightScript.PieceStates.Idle;
        PrePos = transform.position;

        // The first idle speed is drawn between LowSpeed and HighSpeed, like every later idle
        // move.
        Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue = Random.Range(Values[(int)LegFloats.FloatBuilder.LowSpeed].ParamValue, Values[(int)LegFloats.FloatBuilder.HighSpeed].ParamValue);

        // Duster is optional and is only pooled and spawned when assigned; StompEffectFabs must be
        // set.
        if (Duster != null) ObjectPool.CreatePool<Component>(Duster);
        ObjectPool.CreatePool<Component>(StompEffectFabs);
    }
    void Update() {

        // The player is searched for until found, and its components are fetched on the next
        // frame. OverMethod runs only once Explorer is set.
        switch (PlayerS == null) {
            case true:
                PlayerS = Trackingtong.PlayerFindingMethod3();
                break;
            case false:
                switch (Explorer == null) {
                    case true:
                        PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
                        Explorer = PlayerS.GetComponent<Explore_Movement>();
                        break;
                    case false:
                        OverMethod();
                        break;
                }
                break;
        }
    }
    void OverMethod() {
        // Angular velocity is zeroed every frame so collisions cannot spin the leg.
        switch (GetComponent<Rigidbody>().angularVelocity != Vector3.zero) {
            case true:
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                break;
        }
        BallonerM();
        switch (CurrState) {
            case GrandGregFightScript.PieceStates.Idle:
                GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.Walking, Anims);
                GotoIdleMethod();
                break;
            case GrandGregFightScript.PieceStates.Attacking:
                switch (CurrAttaMode) {
                    case TypeOfAttacks.StompTracking:
                        StompTrackingMethod();
                        break;
                    case TypeOfAttacks.SingleStomp:
                        SingleStompMethod();
                        break;
                    case TypeOfAttacks.GoingToPos:
                        GoingToPosMethod(Tracked);
                        break;
                    case TypeOfAttacks.StandingWalk:
                        StandingByMethod();
                        break;
                    // The end check runs before the dash. If it switches to Idle, the dash still
                    // applies this frame and Idle takes over on the next.
                    case TypeOfAttacks.PowerWalk:
                        CheckingForDoneMethod();
                        PowerWalkingMethod();
                        break;
                }
                break;
            case GrandGregFightScript.PieceStates.Vulnerable:
                VulnerableMethod();
                break;

        }
    }

    void BallonerM() {
        GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[(int)LegFloats.FloatBuilder.MinHeight].ParamValue,
            Values[(int)LegFloats.FloatBuilder.MaxHeight].ParamValue);
    }
    /// <summary>
    /// The walk ends when the leg passes its side's x limit, or when the player is behind both
    /// legs.
    /// </summary>
    void CheckingForDoneMethod() {
        switch (StandPos) {
            case StandingPost.AtLeft:
                switch (transform.position.x > Values[(int)LegFloats.FloatBuilder.AtLeftEndLimitX].ParamValue) {
                    case true:
                        PrePos = transform.position;
                        CurrState = GrandGregFightScript.PieceStates.Idle;
                        break;
                }
                // With the leg at x 5 and RiseToPlatRange 3, an AtLeft leg reports Passed once the
                // player is below x 2. Passed is recomputed every frame, so it can fall back to
                // false.
                switch (PlayerS.transform.position.x < transform.position.x - Values[(int)LegFloats.FloatBuilder.RiseToPlatRange].ParamValue) {
                    case true:
                        Passed = true;
                        break;
                    case false:
                        Passed = false;
                        break;
                }
                break;
            case StandingPost.AtRight:
                switch (transform.position.x < Values[(int)LegFloats.FloatBuilder.AtRightEndLimitX].ParamValue) {
                    case true:
                        PrePos = transform.position;
                        CurrState = GrandGregFightScript.PieceStates.Idle;
                        break;
                }
                switch (PlayerS.transform.position.x > transform.position.x + Values[(int)LegFloats.FloatBuilder.RiseToPlatRange].ParamValue) {
                    case true:
                        Passed = true;
                        break;
                    case false:
                        Passed = false;
                        break;
                }
                break;
        }
        // Both legs must have been passed in the same frame check; the sister's value is whatever
        // it last computed.
        switch (Passed && SisterLeg.Passed) {
            case true:
                MakeRendererM(false);
                PrePos = transform.position;
                CurrState = GrandGregFightScript.PieceStates.Idle;
                break;
        }
    }
    /// <summary>
    /// The downward dash and CurrSpeed = MaxSpeed are reapplied every frame until a Floor trigger
    /// changes the mode.
    /// </summary>
    void PowerWalkingMethod() {
        switch (AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip != null) {
            case false:
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                break;
            case true:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip);
                break;
        }

        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.DashDown, Anims);
        GrandGreg.CollsManagerMethod(StompBox, true, true);
        // The velocity is purely vertical; horizontal travel comes from the GoingToPos step that
        // follows each landing.
        GetComponent<Rigidbody>().velocity = new Vector3(0f, -1f * Values[(int)LegFloats.FloatBuilder.DashSpeed].ParamValue, 0f);
        Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue = Values[(int)LegFloats.FloatBuilder.MaxSpeed].ParamValue;
    }
    /// <summary>
    /// This is the pairing handshake. The first leg to reach StandingWalk while the sister is still
    /// moving and untracked becomes Tracked and waits. A leg whose sister is already in
    /// StandingWalk arms Vulner and starts dashing.
    /// </summary>
    void StandingByMethod() {
        switch (Tracked == false) {
            case true:
                switch (SisterLeg.CurrAttaMode != TypeOfAttacks.StandingWalk) {
                    case true:
                        switch (SisterLeg.Tracked == false) {
                            case true:
                                Tracked = true;
                                break;
                        }
                        break;
                }
                break;
        }
        // Which leg starts first depends on update order. The Tracked leg later releases the other
        // one through the landing code in OnTriggerEnter.
        switch (SisterLeg.CurrAttaMode == TypeOfAttacks.StandingWalk) {
            case true:
                Vulner = true;
                CurrAttaMode = TypeOfAttacks.PowerWalk;
                break;
        }
    }
    /// <summary>
    /// First comes from Tracked. An untracked leg waits in StandingWalk on arrival, while a tracked
    /// one arms Vulner, shows the trail and dashes again.
    /// </summary>
    void GoingToPosMethod(bool First) {
        switch (StandPos) {
            case StandingPost.AtLeft:
                switch (FlipX == false) {
                    case true:
                        FlipX = true;
                        break;
                }
                break;
            case StandingPost.AtRight:
                switch (FlipX == true) {
                    case true:
                        FlipX = false;
                        break;
                }
                break;
        }
        GrandGreg.CollsManagerMethod(StompBox, true, false);
        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.Walking, Anims);

        // A true result from the follower counts as arrival. Until then this runs every frame at
        // MaxSpeed.
        switch (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[(int)LegFloats.FloatBuilder.MaxSpeed].ParamValue, Spritter, FlipX, 0.03f, GetComponent<Rigidbody>(), false)) {
            case true:
                switch (First) {
                    case false:
                        CurrAttaMode = TypeOfAttacks.StandingWalk;
                        break;
                    case true:
                        Vulner = true;
                        MakeRendererM(true);
                        CurrAttaMode = TypeOfAttacks.PowerWalk;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// This starts the walk. Tracked and Passed are cleared so the handshake starts fresh, and the
    /// leg heads for the TargetPos already stored.
    /// </summary>
    public void MakeWalkerMethod() {
        Tracked = false;
        Passed = false;

        CurrState = GrandGregFightScript.PieceStates.Attacking;
        CurrAttaMode = TypeOfAttacks.GoingToPos;
        Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue = Values[(int)LegFloats.FloatBuilder.MaxSpeed].ParamValue;
        PrePos = transform.position;
    }

    /// <summary>
    /// This runs every frame until Values[17] passes. The leg is held still with rotation frozen.
    /// </summary>
    void VulnerableMethod() {
        switch (AuClips[(int)LegAudios.AudioBuilder.Vulner].Clip != null) {
            case true:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.Vulner].Clip);
                break;
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().freezeRotation = true;

        GrandGreg.CollsManagerMethod(TiredCaps, false, true);

        // When time runs out the leg returns to Idle, and the player's Over_State is forced back
        // to Exploring.
        switch (Time.time > Values[17].ParamValue) {
            case true:
                PrePos = transform.position;
                CurrState = GrandGregFightScript.PieceStates.Idle;
                switch (Explorer.Over_State != Explore_Movement.Player_States.Exploring) {
                    case true:
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                        break;
                }
                break;
            default:
                switch (InCombat) {
                    case false:
                        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 4, Anims);
                        GrandGreg.CollsManagerMethod(TiredBox, false, true);
                        break;
                    default:
                        GrandGreg.CollsManagerMethod(TiredBox, false, true);

                        // The damage clip plays only while all three attack flags on the player
                        // agree.
                        switch (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None) {
                            case true:
                                MakeDamageM();
                                break;
                        }
                        // The handler is assigned, not added, so it replaces any other completion
                        // handler on Amminator and stays after the window ends.
                        Amminator.AnimationCompleted = DamageDelgator;
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// This is public, so other scripts can play the damage clip too.
    /// </summary>
    public void MakeDamageM() {
        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.TiredDamage, Anims);
    }
    /// <summary>
    /// After each clip completes, this plays the tired idle clip matching FlipX directly, bypassing
    /// ChooseAnimAndPlay.
    /// </summary>
    void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        bool FlippyFlip = true;
        switch (FlipX) {
            case false:
                Amminator.Play(Anims[4].Text);
                break;
            case var boool when boool == FlippyFlip:
                Amminator.Play(Anims[(int)LegStrings.StringBuilder.TiredIdleFlip].Text);
                break;
        }
    }

    /// <summary>
    /// The drop is reapplied every frame until a Floor trigger moves the leg to Vulnerable.
    /// </summary>
    void SingleStompMethod() {
        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.DashDown, Anims);
        GrandGreg.CollsManagerMethod(StompBox, true, true);
        GetComponent<Rigidbody>().velocity = new Vector3(0f, -1f * Values[(int)LegFloats.FloatBuilder.DashSpeed].ParamValue, 0f);
    }
    /// <summary>
    /// The stomp lead-in faces the leg toward its side and chases a point above the player,
    /// rebasing PrePos whenever the first follower call reports true.
    /// </summary>
    void StompTrackingMethod() {
        switch (AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip != null) {
            case false:
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                break;
            case true:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip);
                break;
        }
        GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, (int)LegStrings.StringBuilder.Walking, Anims);

        switch (StandPos) {
            case StandingPost.AtLeft:
                switch (FlipX == false) {
                    case true:
                        FlipX = true;
                        break;
                }
                break;
            case StandingPost.AtRight:
                switch (FlipX == true) {
                    case true:
                        FlipX = false;
                        break;
                }
                break;
        }

        TrackingVectorUpdate();
        switch (Tracked == false) {
            case true:
                switch (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue, Spritter, FlipX, 0.1f, GetComponent<Rigidbody>(), false)) {
                    case true:
                        PrePos = transform.position;
                        break;
                }
                GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue, Spritter, FlipX, 0.03f, GetComponent<Rigidbody>(), false);
                break;
            // A tracked leg is pinned above the player each frame, with velocity zeroed.
            case false:
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[3].ParamValue, PlayerS.transform.position.z);
                break;
        }
    }
    void TrackingVectorUpdate() {
        // The target keeps the player's x and z, offset upward by Values[3].
        TargetPos = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[3].ParamValue, PlayerS.transform.position.z);
    }

    /// <summary>
    /// After Values[4] seconds the trail turns on and the leg starts dropping. AllStopper cancels
    /// this.
    /// </summary>
    IEnumerator StompTrackingTimer() {
        yield return new WaitForSeconds(Values[4].ParamValue);
        MakeRendererM(true);
        CurrAttaMode = TypeOfAttacks.SingleStomp;
    }
    /// <summary>
    /// This starts the stomp. CurrSpeed becomes HighSpeed times 1.3, so a HighSpeed of 4 gives 5.2
    /// while trailing.
    /// </summary>
    public void MakeStompMethod() {
        InCombat = false;
        Tracked = false;
        Vulner = true;

        CurrState = GrandGregFightScript.PieceStates.Attacking;
        CurrAttaMode = TypeOfAttacks.StompTracking;
        Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue = Values[(int)LegFloats.FloatBuilder.HighSpeed].ParamValue * 1.3f;
        PrePos = transform.position;

        StartCoroutine(StompTrackingTimer());
    }

    /// <summary>
    /// While Idle, the leg drifts toward TargetPos, which is not changed here, using the manager's
    /// IdleFlip. Each time the follower reports true, PrePos is rebased and a new speed is drawn.
    /// </summary>
    void GotoIdleMethod() {
        MakeRendererM(false);
        switch (AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip != null) {
            case false:
                Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                break;
            case true:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[(int)LegAudios.AudioBuilder.WalkLoop].Clip);
                break;
        }
        switch (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, GetComponent<Rigidbody>(), false)) {
            case true:
                PrePos = transform.position;
                Values[(int)LegFloats.FloatBuilder.CurrSpeed].ParamValue = Random.Range(Values[(int)LegFloats.FloatBuilder.LowSpeed].ParamValue, Values[(int)LegFloats.FloatBuilder.HighSpeed].ParamValue);
                break;
        }
        // All three colliders are passed to CollsManagerMethod in idle, with the same flags.
        GrandGreg.CollsManagerMethod(StompBox, true, false);
        GrandGreg.CollsManagerMethod(TiredBox, true, false);
        GrandGreg.CollsManagerMethod(TiredCaps, true, false);
    }

    void MakeDusterPlay() {
        // The dust sits at the bottom of StompBox plus DusterHeightOffset, with z nudged by
        // 0.0001.
        if (Duster != null) ObjectPool.Spawn<Component>(Duster, new Vector3(transform.position.x, StompBox.bounds.min.y + Values[(int)LegFloats.FloatBuilder.DusterHeightOffset].ParamValue, transform.position.z - 0.0001f));
    }
    void MakeStompEffectPlay() {
        // The effect takes the player's z rather than the leg's.
        ObjectPool.Spawn<Component>(StompEffectFabs, new Vector3(transform.position.x, StompBox.bounds.min.y + Values[(int)LegFloats.FloatBuilder.DusterHeightOffset].ParamValue, PlayerS.transform.position.z));
    }
    /// <summary>
    /// This stops every coroutine on the leg, including a pending StompTrackingTimer.
    /// </summary>
    public void AllStopper() {
        StopAllCoroutines();
    }

    /// <summary>
    /// The trail object is optional. SetActive is called only when the wanted state differs from
    /// activeInHierarchy.
    /// </summary>
    void MakeRendererM(bool ToMakeRenderer) {
        switch (TrailerRenderer != null) {
            case true:
                switch (TrailerRenderer.activeInHierarchy != ToMakeRenderer) {
                    case true:
                        TrailerRenderer.SetActive(ToMakeRenderer);
                        break;
                }
                break;
        }
    }
}
