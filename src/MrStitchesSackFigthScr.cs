/*
 * Runs a boss enemy as a per-frame state machine. Update calls UberM, which first does shared
 * housekeeping (player-death failsafe, collider facing and enabling, trail, retreat fade) and then
 * dispatches on CurrState. In the ranged loop, Stancing picks shooting, rockets or zig-zag anchors
 * and returns to Stancing when they finish. Player contact, or the player entering Fighting,
 * switches to close combat. There, timers held in Values[0] and Values[1] start either an attack
 * series, walked by CurrAttackNumber through AttackStaters, or a tackle that carries the player,
 * deals damage and ends in a faded Retreating. Most transitions happen in tk2d AnimationCompleted
 * callbacks that each state reassigns every frame, and the index-addressed Values, Anims and
 * Sounds lists are shared by all states, with several Values slots reused as different timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrStitchesSackFigthScr : MonoBehaviour
{
    /// <summary>
    /// Top-level behaviour states. UberM dispatches on these every frame and CollsManagerM maps
    /// them to collider enables. Idle and Expulsing fall through UberM's default, so for them only
    /// the shared housekeeping runs each frame.
    /// </summary>
    public enum Staters
    {
        Idle, Retreating, Stancing, Shooting, CombatIdle, Retaliating, Attacking, TacklePrepping, Tackling, ZigZagging,
        Rocketing, CombatPrepping, Expulsing, DefeatedTalk1, AwaitingCereza, DefeatedTalk2, ThrowingUp, BeingPushed,
        PushStanding, FinalDefeated, CombatBackingUp, CombatWalkingIn, RushKicking, CombatStunned, ThrowingUpEnd,
        RockettingHolding, TackleHolding
    }

    //StatesStuff

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Index-addressed numbers. Some are inspector tuning and some are written at runtime:
    /// Values[0] and Values[1] serve as end times for whichever state is active, Values[3] and
    /// Values[4] are the left and right x bounds used for movement, and Values[11], [12] and [13]
    /// feed the health threshold that triggers a tackle.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Supplies Sounds[0] for the retreat fade and the first-defeat dialog. MakeDyingM is the only
    /// place that checks it for null.
    /// </summary>
    public MrStitchesFightManagerScr Manager;

    /// <summary>
    /// Fetched from this object in Start. CurrentHp and MaxHp are read for thresholds, and
    /// Defending is toggled when combat idles begin and when a fall starts and ends.
    /// </summary>
    private BossHealthPointsScript HealthScr;
    public SpriteDamageColorChangerScr DamageColorScr;

    public Component LeftDust;
    public Component RightDust;
    public GameObject ShotsAnchor;
    /// <summary>
    /// Cached from ShotsAnchor in Start, so ShotsAnchor must be assigned before the first frame.
    /// </summary>
    private StitchesShootingSphereSCr ShooterSphereScr;
    public GameObject RocketAnchor;
    public GameObject LeftZigZagAnchor;
    public GameObject RightZigZagAnchor;


    public GameObject TrailerRenderer;
    public GameObject TackleBoomObjt;
    public GameObject TackleLightObjt;
    /// <summary>
    /// Every non-null entry must carry a ParticleSystem, because ActivateTackleObjtsM calls
    /// GetComponent on it and then Play without checking the result.
    /// </summary>
    public GameObject[] TackleParticlerbjts;
    public Component PunchRockFabs;
    /// <summary>
    /// Added unchanged when the sprite is not flipped; when flipped, only its x is negated before
    /// spawning.
    /// </summary>
    public Vector3 RockFabsOffset;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerHeatlhScript PlayerHealth;
    private Character_Follow CameraMan;

    public StitchesAttacksBuilder LowKick;
    public StitchesAttacksBuilder HighKick;
    public StitchesAttacksBuilder Hook;
    public StitchesAttacksBuilder HighPunch;
    public StitchesAttacksBuilder GrabHook;
    public StitchesAttacksBuilder LeftPunchCombo;
    public StitchesAttacksBuilder RightPunchCombo;
    /// <summary>
    /// Rebuilt from scratch by TheGrabsMakerM, PunchComboMakerM or MultiAttacksMakerM each time an
    /// attack starts. CurrAttackNumber indexes into it, and the Attacking sub-states advance that
    /// index.
    /// </summary>
    public List<StitchesAttacksBuilder> AttackSeries = new List<StitchesAttacksBuilder>();
    public int CurrAttackNumber;

    /// <summary>
    /// Sub-state used only while CurrState is Attacking. OverAttacking dispatches on it, and
    /// Stunned has no case there, so nothing runs for that value.
    /// </summary>
    public enum AttackStaters
    {
        AttackPrepping, Attacking, Succesfull, Failed, Recovering, Vulnerable, Falling, StandingUp, Damaged, Holding,
        Stunned, ComboHolding
    }

    /// <summary>
    /// Index-addressed clips. Attack sounds come in five-clip groups: [2],[10],[15],[19],[23] for
    /// prep; [3],[11],[16],[20],[24] for swing; [4],[12],[17],[21],[25] for a hit;
    /// [5],[13],[18],[22],[26] for a miss. PlaySingleAttackSoundM picks one clip from a group.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    //FadePart
    public bool Drawing;
    /// <summary>
    /// Drawn over the whole screen in OnGUI while Drawing is set, tinted by Colort.
    /// </summary>
    public Texture2D Filtert;
    /// <summary>
    /// Its alpha is the fade level. RetreatFadeManagerM animates it between 0 and 1, and OnGUI
    /// applies it as GUI.color.
    /// </summary>
    private Color Colort = Color.black;

    public Component JumpScareFab;

    /// <summary>
    /// Only these two values exist. Code throughout branches on Phase to pick first-phase or
    /// third-phase behaviour.
    /// </summary>
    public enum Phases
    {
        FirstPhase, ThirdPhase
    }

    public Phases Phase;

    public Staters CurrState;
    public AttackStaters CurrAttackState;

    /// <summary>
    /// Helper instance that wraps animation playing, sound playing, random picks and object
    /// enabling for every state.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// SmoothDamp velocity shared by the fade-in and the fade-out, so the fade-out starts with
    /// whatever velocity the fade-in ended with.
    /// </summary>
    private float RefFader;

    //BattleVariables

    private bool RushKicked;
    /// <summary>
    /// Makes FinalDefeatM start its clip only once per stay in FinalDefeated.
    /// </summary>
    public bool MadeFinalDefeat;
    /// <summary>
    /// Makes DefeatedBarfAnimMakerM play its sound only once.
    /// </summary>
    private bool BarfSOunded;
    /// <summary>
    /// A null value means the colliders have not been fetched yet. CollsManagerM fetches both on
    /// its first call and does nothing else that frame.
    /// </summary>
    private CapsuleCollider CapserColl;
    private BoxCollider BoxerColl;
    /// <summary>
    /// Becomes true on the frame the capsule reaches the player. After that, TacklingM carries the
    /// player instead of testing for contact.
    /// </summary>
    private bool TackleContacted;
    /// <summary>
    /// Decided at the moment of contact. It selects the carried animation and decides whether
    /// TackleEndDetectM deals health damage.
    /// </summary>
    private bool DefendedTackle;
    /// <summary>
    /// Makes HoldingAttackM start the grab success clip only once; nothing in this class sets it
    /// back to false.
    /// </summary>
    private bool MadeSceneGrab;
    /// <summary>
    /// Cleared when the swing sound plays and set after the third-phase high kick's frame-8 sound,
    /// so the second sound plays once per swing.
    /// </summary>
    private bool SecondKicked;
    /// <summary>
    /// Records whether the latest damage check hit the player. MainAttackingDelgator reads it in
    /// the first phase to choose Succesfull or Failed.
    /// </summary>
    private bool ProcessedDamage;
    /// <summary>
    /// Lets the third-phase high kick's frame-11 hit check run once. It is cleared while the frame
    /// is below 11.
    /// </summary>
    private bool SecondKickedProcess;
    /// <summary>
    /// While false, third-phase attacks are all grab series. HoldingAttackM sets it, which switches
    /// MakeAttackingM to random series.
    /// </summary>
    public bool FirstFightGrab;
    /// <summary>
    /// Set after a punch combo so that the next roll of 2 in MakeAttackingM makes a mixed series
    /// instead; this way combos never come twice in a row.
    /// </summary>
    private bool LastComoEd;
    /// <summary>
    /// Position recorded when close combat starts with a timer restart. CombatPosCorrecterM pins
    /// the boss to it, or to a fixed offset from it, every frame.
    /// </summary>
    public Vector3 CombatStartPooser;

    /// <summary>
    /// Gates the one-time MakeRecedeM calls in CombatPreppingM. The zig-zag and rocket branches
    /// share this one flag.
    /// </summary>
    private bool StartedDisablingToCombat;
    /// <summary>
    /// Toggles inside each loop of the hop clip: it is set when the frame-1 dust spawns and cleared
    /// when the frame-8 dust spawns, so each dust spawns once per loop.
    /// </summary>
    private bool RetreatDust;

    /// <summary>
    /// Touching the player in a ranged state switches to close combat. Each branch first records
    /// the health threshold for a later tackle: Values[11] becomes the current hp and Values[12]
    /// becomes that minus MaxHp / Values[13]. For example, with MaxHp 100, Values[13] = 4 and
    /// current hp 80, the threshold is 55, and CombatDamageDetectM tackles once hp is 55 or less.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // From Stancing no anchor is active, so the boss goes straight to combat idle and
            // restarts both timers. The ranged attack states go through CombatPrepping so their
            // anchors can recede first.
            if (CurrState == Staters.Stancing)
            {
                Values[11].ParamValue = HealthScr.CurrentHp;
                Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;
                MakeCombatIdleM(true);
            }
            else if (CurrState == Staters.Rocketing || CurrState == Staters.Shooting ||
                     CurrState == Staters.ZigZagging || CurrState == Staters.RockettingHolding)
            {
                Values[11].ParamValue = HealthScr.CurrentHp;
                Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;
                CurrState = Staters.CombatPrepping;
            }
            else if (CurrState == Staters.FinalDefeated)
            {
                Values[11].ParamValue = HealthScr.CurrentHp;
                Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;
                MakeCombatFallenIdleM(true);
            }
        }
    }
    /// <summary>
    /// Caches the player, camera and own components and creates the object pools. The pools must
    /// exist before any dust, rock or scare spawn.
    /// </summary>
    void Start()
    {
        Drawing = false;

        Colort.a = 0.00f;

        CurrState = Staters.Idle;

        PlayerS = GameObject.FindWithTag("Player");
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        HealthScr = GetComponent<BossHealthPointsScript>();

        // Only the first phase starts the idle clip here; in the third phase the clip is first set
        // by whichever state runs.
        if (Phase == Phases.FirstPhase)
        {
            Minator.Play(Anims[0].Text);
        }

        ObjectPool.CreatePool(LeftDust);
        ObjectPool.CreatePool(RightDust);

        // Optional prefabs get a pool only when assigned. SpawnScareM and HighPunchRockSpawningM
        // check for null in the same way before spawning.
        if (JumpScareFab != null)
        {
            ObjectPool.CreatePool(JumpScareFab);
        }

        if (PunchRockFabs != null)
        {
            ObjectPool.CreatePool(PunchRockFabs);
        }

        ShooterSphereScr = ShotsAnchor.GetComponent<StitchesShootingSphereSCr>();
    }

    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Housekeeping runs before the state handler every frame. If EndFailsafeM disables the
    /// component, the rest of this call still runs for the current frame; only later Updates stop.
    /// </summary>
    void UberM()
    {
        EndFailsafeM();
        CollsManagerM();
        TrailerAblerM();
        RetreatFadeManagerM();

        switch (CurrState)
        {
            case Staters.Retreating:
                RetreatingM();
                break;
            // LongFailSafeM runs after the ranged handlers, so a Fighting player pulls the boss
            // into combat even while an anchor attack is still in progress.
            case Staters.Stancing:
                StancePreppingM();
                LongFailSafeM();
                break;
            case Staters.Shooting:
                ShootingM();
                LongFailSafeM();
                break;
            case Staters.RockettingHolding:
                RockettingHoldingM();
                LongFailSafeM();
                break;
            case Staters.Rocketing:
                RocketingM();
                LongFailSafeM();
                break;
            case Staters.ZigZagging:
                ZigZaggingM();
                LongFailSafeM();
                break;
            // DeathDetectM comes first in the combat states, but the handler after it still runs
            // in the same frame even if MakeDyingM has already changed CurrState.
            case Staters.CombatPrepping:
                DeathDetectM();
                CombatPreppingM();
                break;
            case Staters.CombatIdle:
                DeathDetectM();
                IdleCombatM();
                CombatPosCorrecterM();
                break;
            case Staters.Retaliating:
                DeathDetectM();
                RetaliatingM();
                CombatPosCorrecterM();
                break;
            case Staters.Attacking:
                DeathDetectM();
                OverAttacking();
                CombatPosCorrecterM();
                break;
            // Only the position correction runs for these two states here; there is no handler
            // that moves them on.
            case Staters.CombatBackingUp:
                CombatPosCorrecterM();
                break;
            case Staters.CombatWalkingIn:
                CombatPosCorrecterM();
                break;
            case Staters.CombatStunned:
                DeathDetectM();
                CombatStunnedM();
                CombatPosCorrecterM();
                break;
            case Staters.RushKicking:
                DeathDetectM();
                RushKickingM();
                CombatPosCorrecterM();
                break;
            case Staters.TacklePrepping:
                TacklePreppingM();
                break;
            case Staters.TackleHolding:
                TackleHoldingM();
                break;
            case Staters.Tackling:
                TacklingM();
                break;
            // DefeatedTalkAnimMakerM has an empty body, so the three talk states only hold the
            // combat position, and nothing in this per-frame path leaves them.
            case Staters.DefeatedTalk1:
                DefeatedTalkAnimMakerM();
                CombatPosCorrecterM();
                break;
            case Staters.AwaitingCereza:
                DefeatedTalkAnimMakerM();
                CombatPosCorrecterM();
                break;
            case Staters.DefeatedTalk2:
                DefeatedTalkAnimMakerM();
                CombatPosCorrecterM();
                break;
            case Staters.ThrowingUp:
                DefeatedBarfAnimMakerM();
                CombatPosCorrecterM();
                break;
            case Staters.ThrowingUpEnd:
                DefeatedBarfEndAnimMakerM();
                CombatPosCorrecterM();
                break;
            case Staters.BeingPushed:
                BeingPushedM();
                break;
            case Staters.PushStanding:
                PushStandingM();
                break;
            case Staters.FinalDefeated:
                FinalDefeatM();
                break;
            default:
                break;
            
        }
    }

    /// <summary>
    /// Once the player's health is 0 or less, returns the boss to the idle clip and disables this
    /// component, which stops all later Updates. The null check covers a player without the health
    /// component.
    /// </summary>
    void EndFailsafeM()
    {
        if (PlayerHealth != null)
        {
            if (PlayerHealth.CurrentHealth <= 0)
            {
                Minator.Play(Anims[0].Text);
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Performs the same ranged-to-combat transitions as the collision handler, but triggers on the
    /// player's Over_State being Fighting instead of on contact, so it runs every frame of those
    /// states.
    /// </summary>
    void LongFailSafeM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (CurrState == Staters.Stancing)
            {
                Values[11].ParamValue = HealthScr.CurrentHp;
                Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;
                MakeCombatIdleM(true);
            }
            else if (CurrState == Staters.Rocketing || CurrState == Staters.Shooting ||
                     CurrState == Staters.ZigZagging || CurrState == Staters.RockettingHolding)
            {
                Values[11].ParamValue = HealthScr.CurrentHp;
                Values[12].ParamValue = Values[11].ParamValue - HealthScr.MaxHp / Values[13].ParamValue;
                CurrState = Staters.CombatPrepping;
            }
        }
    }
        /// <summary>
        /// Runs on every GUI event while Drawing is set. GUI.color carries Colort's alpha, so the
        /// full-screen texture shows at the current fade level.
        /// </summary>
        void OnGUI()
    {
        if (Drawing)
        {
            GUI.color = Colort;
            GUI.DrawTexture
                (new Rect(0, 0, Screen.width, Screen.height), Filtert);
        }

    }

    /// <summary>
    /// First phase only. While Retreating, it starts a fade-in when an end condition is met, and
    /// once the fade is nearly opaque it teleports the boss and resets it to Stancing. After
    /// leaving Retreating, it fades back out and stops drawing.
    /// </summary>
    void RetreatFadeManagerM()
    {
        if (Phase == Phases.FirstPhase)
        {
            if (CurrState == Staters.Retreating)
            {
                if (Drawing == false)
                {
                    // The player is at or left of the boss's x, so the fade starts at once without
                    // any distance test.
                    if (PlayerS.transform.position.x <= transform.position.x)
                    {
                        Drawing = true;
                        Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);
                    }
                    else
                    {
                        if (HealthScr != null)
                        {
                            // For example, with MaxHp 100, this branch applies at hp 94 or lower
                            // (94 < 95). Above that, the fade distance is measured from the player
                            // instead of from a target point.
                            if (HealthScr.CurrentHp < HealthScr.MaxHp - 5)
                            {
                                Vector3 Middler = new Vector3();
                                float MidlagXer = 0;
                                // The target point lies beyond the side the tackle ends on:
                                // Values[4] + Values[22] when not flipped, or Values[3] -
                                // Values[22] when flipped, at the boss's own y and z.
                                if (Spritter.FlipX == false)
                                {
                                    MidlagXer = Values[4].ParamValue + Values[22].ParamValue;
                                }
                                else
                                {
                                    MidlagXer = Values[3].ParamValue - Values[22].ParamValue;
                                }

                                Middler = new Vector3(MidlagXer, transform.position.y, transform.position.z);

                                // Middler shares the boss's y and z, so this is just the x gap.
                                // With Values[29] = 2, the fade starts once the boss is 2 or more
                                // units from the target point.
                                if (Vector3.Distance(transform.position, Middler) >= Values[29].ParamValue)
                                {
                                    Drawing = true;
                                    Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);
                                }
                                else if (Vector3.Distance(transform.position, Middler) <= Values[29].ParamValue * 0.85f && Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
                                {
                                    Explorer.ButtonPresses = 0;
                                }
                            }
                            else
                            {
                                if (Vector3.Distance(transform.position, PlayerS.transform.position) >=
                                    Values[29].ParamValue)
                                {
                                    Drawing = true;
                                    Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[0].Clip);
                                }
                                else if (Vector3.Distance(transform.position, PlayerS.transform.position) <= Values[29].ParamValue*0.85f && Explorer.Over_State == Explore_Movement.Player_States.FacePlanting)
                                {
                                    Explorer.ButtonPresses = 0;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // SmoothDamp only approaches 1, so the fade is cut off at 0.95 and snapped to
                    // fully opaque on the next frame.
                    if (Colort.a < 0.95f)
                    {
                        Colort.a = Mathf.SmoothDamp(Colort.a, 1, ref RefFader, Values[30].ParamValue);
                    }
                    else
                    {
                        Colort.a = 1f;
                        // Under full cover the boss jumps to the left bound Values[3] whichever
                        // way it faces, and then resumes the ranged loop from Stancing.
                        transform.position = new Vector3(Values[3].ParamValue, transform.position.y,
                            transform.position.z);
                        Minator.Play(Anims[0].Text);
                        CurrState = Staters.Stancing;
                    }
                }
            }
            else
            {
                // After Retreating has ended, the same smoothing runs toward 0, and drawing stops
                // once alpha is 0.05 or below.
                if (Drawing)
                {
                    if (Colort.a > 0.05f)
                    {
                        Colort.a = Mathf.SmoothDamp(Colort.a, 0, ref RefFader, Values[30].ParamValue);
                    }
                    else
                    {
                        Colort.a = 0.00f;
                        Drawing = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays only in the third phase; in the first phase a call does nothing.
    /// </summary>
    public void PlayDamageDroppingSoundM()
    {
        if (Phase == Phases.ThirdPhase)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[37].Clip);
        }
    }

    /// <summary>
    /// Plays only in the third phase, like the dropping sound above.
    /// </summary>
    public void PlayDamageSoundM()
    {
        if (Phase == Phases.ThirdPhase)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[36].Clip);
        }
    }

    /// <summary>
    /// Called once at the end of a tackle. It enables the optional boom and light objects and
    /// restarts the particle system on every assigned particle object.
    /// </summary>
    void ActivateTackleObjtsM()
    {
        if (TackleBoomObjt != null)
        {
            Trackingtong.ObjectCheckEnabler(TackleBoomObjt);
        }

        if (TackleLightObjt != null)
        {
            Trackingtong.ObjectCheckEnabler(TackleLightObjt);
        }

        if (TackleParticlerbjts.Length > 0)
        {
            for (int i = 0; i < TackleParticlerbjts.Length; i++)
            {
                if (TackleParticlerbjts[i] != null)
                {
                    TackleParticlerbjts[i].GetComponent<ParticleSystem>().Play();
                }
            }
        }
    }

    /// <summary>
    /// Only the first phase manages the trail. It is shown while Retreating or Tackling and hidden
    /// in every other state; a missing trail object is skipped.
    /// </summary>
    void TrailerAblerM()
    {
        switch (Phase)
        {
            case Phases.FirstPhase:
                if (TrailerRenderer != null)
                {
                    if (CurrState == Staters.Retreating || CurrState == Staters.Tackling)
                    {
                        Trackingtong.ObjectCheckEnabler(TrailerRenderer);
                    }
                    else
                    {
                        Trackingtong.ObjectCheckDisabler(TrailerRenderer);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// On the high kick's damage frame, the kick lands if the player's battle state matches any
    /// AreasOfHit entry, and RushKicked keeps the damage to once per kick. When the clip completes,
    /// the handler starts a tackle.
    /// </summary>
    void RushKickingM()
    {
        if (Minator.CurrentFrame == HighKick.AnimDamageFrame)
        {
            for (int i = 0; i < HighKick.AreasOfHit.Length; i++)
            {
                if (Explorer.CurrBattleState == HighKick.AreasOfHit[i])
                {
                    if (RushKicked == false)
                    {
                        PlayerDamagingInCombatM(HighKick.Damage);
                    }

                    RushKicked = true;
                    break;
                }
            }
        }


        // Assigning with = replaces any earlier handler, so only the callback of the state that
        // ran most recently fires when a clip completes. Every animated state here repeats this
        // assignment each frame.
        Minator.AnimationCompleted = RushKickingDelgator;
    }

    void RushKickingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MakeTacklingM();
    }

    /// <summary>
    /// The stun lasts until Time.time passes Values[0]. After that, the first phase goes into a
    /// rush kick and the third phase returns to combat idle without restarting the tackle timer.
    /// </summary>
    void CombatStunnedM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            switch (Phase)
            {
                case Phases.FirstPhase:
                    RushKicked = false;
                    Trackingtong.MakeAnimPlay(Minator, HighKick.AttackAnim);
                    CurrState = Staters.RushKicking;
                    break;
                case Phases.ThirdPhase:
                    MakeCombatIdleM(false);
                    break;
            }


        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[16].Text);

            // If hits during the stun bring hp to the rounded Values[12] threshold (for example,
            // 54.6 rounds to 55), the player's burst mode ends and the stun timer is zeroed, so
            // the next frame ends the stun.
            if (HealthScr.CurrentHp <= Mathf.RoundToInt(Values[12].ParamValue))
            {
                Explorer.EndBurstModeM();
                Values[0].ParamValue = 0;
            }
        }
    }

    /// <summary>
    /// Starts the defeated clip once; later frames do nothing until a player collision switches to
    /// fallen combat.
    /// </summary>
    void FinalDefeatM()
    {
        if (MadeFinalDefeat == false)
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[14].Text);
            MadeFinalDefeat = true;
        }
    }

    /// <summary>
    /// Completion of the push-stand clip started by MakePushEndM returns the boss to Idle.
    /// </summary>
    void PushStandingM()
    {
        Minator.AnimationCompleted = PushStandingDelgator;
    }

    void PushStandingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrState = Staters.Idle;
    }

    /// <summary>
    /// Flipping FlipX also makes CollsManagerM mirror the collider centres on the next frame.
    /// Anims[17] is the same clip that DefeatedBarfEndAnimMakerM plays.
    /// </summary>
    public void MakePushEndM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[17].Text);
        Spritter.FlipX = !Spritter.FlipX;
        CurrState = Staters.PushStanding;
    }

    void BeingPushedM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[19].Text);
    }

    /// <summary>
    /// On calls where MakeAnimPlay2 returns false, the boss's own AudioSource is stopped and
    /// Sounds[35] plays. When the clip completes, the animator pauses and this component disables
    /// itself.
    /// </summary>
    void DefeatedBarfEndAnimMakerM()
    {
        bool AnimEd = Trackingtong.MakeAnimPlay2(Minator, Anims[17].Text);
        if (AnimEd == false)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.PlayOneShotOnSecondary(Sounds[35].Clip);
        }

        Minator.AnimationCompleted = BarfEndDelgatorM;
    }

    /// <summary>
    /// Pausing holds the final frame on screen, and disabling the component stops every later
    /// Update, ending the fight logic for this object.
    /// </summary>
    void BarfEndDelgatorM(tk2dSpriteAnimator AMminator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Pause();
        enabled = false;
    }


    /// <summary>
    /// The clip is restarted only when it is not already playing, so the per-frame call does not
    /// reset it. The sound plays once for the whole stay.
    /// </summary>
    void DefeatedBarfAnimMakerM()
    {
        if (Minator.IsPlaying(Anims[15].Text) == false)
        {
            Minator.Play(Anims[15].Text);
        }

        if (BarfSOunded == false)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[34].Clip);
            BarfSOunded = true;
        }
    }

    void DefeatedTalkAnimMakerM()
    {
    }

    void DeathDetectM()
    {
        if (HealthScr.CurrentHp <= 0)
        {
            MakeDyingM();
        }
    }

    /// <summary>
    /// Has an effect only in the first phase: it ends the player's burst mode, asks the manager for
    /// the first defeat dialog and moves to DefeatedTalk1. In the third phase, hp at 0 leaves the
    /// state unchanged here.
    /// </summary>
    void MakeDyingM()
    {
        if (Phase == Phases.FirstPhase)
        {
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                Explorer.EndBurstModeM();
            }
            if (Manager != null)
            {
                Manager.MakeFirstDefeatDialogM();
            }

            CurrState = Staters.DefeatedTalk1;
            DustSpawningM(Explore_Movement.Dusters.Both);
        }
    }

    /// <summary>
    /// Keeps both collider centres on the side that matches the facing, then enables colliders for
    /// the current state. Only the box centre's sign is tested and both centres are negated
    /// together, so the two must start on the same side. For example, with FlipX false and a box
    /// centre x of 0.1, both centres become -0.1.
    /// </summary>
    void CollsManagerM()
    {
        if (CapserColl == null)
        {
            BoxerColl = GetComponent<BoxCollider>();
            CapserColl = GetComponent<CapsuleCollider>();
        }
        else
        {
            if (Spritter.FlipX == false)
            {
                if (BoxerColl.center.x > 0)
                {
                    CapserColl.center =
                        new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
                    BoxerColl.center = new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
                }
            }
            else
            {
                if (BoxerColl.center.x < 0)
                {
                    CapserColl.center =
                        new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
                    BoxerColl.center = new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
                }
            }

            // The ranged states and PushStanding enable both colliders. The close-combat and
            // tackle states enable only the capsule. Idle, Retreating, CombatBackingUp and
            // BeingPushed disable both. States not listed, such as TackleHolding, keep whatever
            // was last set.
            switch (CurrState)
            {
                case Staters.Idle:
                    CollsAblerM(false, false);
                    break;
                case Staters.Retreating:
                    CollsAblerM(false, false);
                    break;
                case Staters.Stancing:
                    CollsAblerM(true, true);
                    break;
                case Staters.Shooting:
                    CollsAblerM(true, true);
                    break;
                case Staters.RockettingHolding:
                    CollsAblerM(true, true);
                    break;
                case Staters.Rocketing:
                    CollsAblerM(true, true);
                    break;
                case Staters.ZigZagging:
                    CollsAblerM(true, true);
                    break;
                case Staters.CombatPrepping:
                    CollsAblerM(true, false);
                    break;
                case Staters.CombatIdle:
                    CollsAblerM(true, false);
                    break;
                case Staters.Attacking:
                    CollsAblerM(true, false);
                    break;
                case Staters.CombatBackingUp:
                    CollsAblerM(false, false);
                    break;
                case Staters.CombatWalkingIn:
                    CollsAblerM(true, false);
                    break;
                case Staters.CombatStunned:
                    CollsAblerM(true, false);
                    break;
                case Staters.RushKicking:
                    CollsAblerM(true, false);
                    break;
                case Staters.Expulsing:
                    CollsAblerM(true, false);
                    break;
                case Staters.TacklePrepping:
                    CollsAblerM(true, false);
                    break;
                case Staters.Tackling:
                    CollsAblerM(true, false);
                    break;
                case Staters.BeingPushed:
                    CollsAblerM(false, false);
                    break;
                case Staters.PushStanding:
                    CollsAblerM(true, true);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Pins the boss to CombatStartPooser every frame. While the idle clip is not playing, it
    /// shifts the boss Values[25] along -transform.right when not flipped and along
    /// +transform.right when flipped. For example, with start x 2, Values[25] = 0.3, no rotation
    /// and FlipX false, x becomes 1.7.
    /// </summary>
    void CombatPosCorrecterM()
    {
        

        bool BackTrue = true;
        if (Minator.IsPlaying(Anims[0].Text))
        {
            transform.position = CombatStartPooser;
        }
        else
        {
            if (Spritter.FlipX == false)
            {
                transform.position = CombatStartPooser + (-transform.right) * Values[25].ParamValue;
            }
            else if(Spritter.FlipX == BackTrue)
            {
                transform.position = CombatStartPooser + (transform.right) * Values[25].ParamValue;
            }
        }
    }

    /// <summary>
    /// Writes a collider's enabled flag only when the value differs from the current one.
    /// </summary>
    void CollsAblerM(bool Caps, bool Boxer)
    {
        if (CapserColl.enabled != Caps)
        {
            CapserColl.enabled = Caps;
        }

        if (BoxerColl.enabled != Boxer)
        {
            BoxerColl.enabled = Boxer;
        }
    }
    /// <summary>
    /// Per frame: play the carried or uncarried clip, spawn dust on a timer, test for contact,
    /// move, then test for the end of the charge. The move must precede the end test, so the frame
    /// that crosses the bound ends the tackle at once.
    /// </summary>
    void TacklingM()
    {
        if (TackleContacted == false)
        {
            NonContactedTackleM();
        }
        else
        {
            ContactedTackleM();
        }


        // Values[0] still holds the end of the hold set by TacklePrepDelgator, so this fires on
        // the first tackling frame and then repeats every Values[27] seconds. TackleMoveM reuses
        // the same slot with Values[24].
        if (Time.time > Values[0].ParamValue)
        {
            DustSpawningM(Explore_Movement.Dusters.LeftDust);
            Values[0].ParamValue = Time.time + Values[27].ParamValue;
        }

        if (TackleContacted == false)
        {
            // Contact is detected when the capsule's leading edge reaches the player's near edge.
            // After that the player is carried along and the check stops.
            if (Spritter.FlipX == false
                    ? CapserColl.bounds.max.x >= PlayerS.GetComponent<Collider>().bounds.min.x
                    : CapserColl.bounds.min.x <= PlayerS.GetComponent<Collider>().bounds.max.x)
            {
                // The player's Defending flag at the moment of contact decides the whole tackle. A
                // defended tackle plays a contact sound and a looped sound, which TackleEndDetectM
                // later stops.
                if (Explorer.Defending)
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[29].Clip);
                    Trackingtong.PlayLoopedInSecondary(Sounds[30].Clip);
                    DefendedTackle = true;
                }
                else
                {
                    Trackingtong.SoundPlayerDamageM();
                    DefendedTackle = false;
                }

                TackleContacted = true;
            }
        }

        TackleMoveM();
        TackleEndDetectM();
    }

    /// <summary>
    /// On the first contacted frame, the camera switches to following the boss, the player is
    /// hidden and the player's state is set to Interacting, without moving the player. On later
    /// frames, the player is pinned 0.025 beyond the boss collider's leading edge at the boss's y.
    /// </summary>
    void ContactedTackleM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            CameraMan.OtherToFollow = gameObject;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            PlayerS.GetComponent<Renderer>().enabled = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        else
        {
            Vector3 PlayerPos = PlayerS.transform.position;
            if (Spritter.FlipX == false)
            {
                PlayerPos = new Vector3(GetComponent<Collider>().bounds.max.x + 0.025f,
                    transform.position.y, PlayerPos.z);
            }
            else
            {
                PlayerPos = new Vector3(GetComponent<Collider>().bounds.min.x - 0.025f,
                    transform.position.y, PlayerPos.z);
            }

            PlayerS.transform.position = PlayerPos;
        }

        if (DefendedTackle)
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[9].Text);
        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[8].Text);
        }
    }

    /// <summary>
    /// The charge ends once x passes the far bound plus the margin. For example, with Values[4] = 5
    /// and Values[22] = 1, a boss that is not flipped stops after x exceeds 6. Then damage, sounds
    /// and effects play, camera control returns to the player, the player face-plants and the boss
    /// retreats.
    /// </summary>
    void TackleEndDetectM()
    {
        bool EmdTackle = false;

        if (Spritter.FlipX == false)
        {
            if (transform.position.x > Values[4].ParamValue + Values[22].ParamValue)
            {
                EmdTackle = true;
            }
        }
        else
        {
            if (transform.position.x < Values[3].ParamValue - Values[22].ParamValue)
            {
                EmdTackle = true;
            }
        }

        if (EmdTackle)
        {
            if (DefendedTackle == false)
            {
                // Takes Values[28] rounded straight off the player's health, without the shield
                // and counter handling of PlayerDamagingInCombatM.
                PlayerHealth.CurrentHealth -= Mathf.RoundToInt(Values[28].ParamValue);
                Trackingtong.SoundPlayerDamageM();
            }
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.StopLoopedInSecondary();
            Trackingtong.PlayOneShotOnSecondary(Sounds[31].Clip);

            ActivateTackleObjtsM();

            Trackingtong.ShakeTheCamM();

            CameraMan.OtherToFollow = gameObject;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            PlayerS.GetComponent<Renderer>().enabled = true;

            Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
            CurrState = Staters.Retreating;
        }
    }

    /// <summary>
    /// Moves in local space at Values[23] units per second, right when not flipped and left when
    /// flipped. Dust spawns on the trailing side every Values[24] seconds, sharing the Values[0]
    /// timer with TacklingM.
    /// </summary>
    void TackleMoveM()
    {
        float CurrTimer = Time.time;
        if (Spritter.FlipX == false)
        {
            transform.Translate(Vector3.right * Values[23].ParamValue * Time.deltaTime);
            if (CurrTimer > Values[0].ParamValue)
            {
                DustSpawningM(Explore_Movement.Dusters.LeftDust);
                Values[0].ParamValue = CurrTimer + Values[24].ParamValue;
            }
        }
        else
        {
            transform.Translate(Vector3.left * Values[23].ParamValue * Time.deltaTime);
            if (CurrTimer > Values[0].ParamValue)
            {
                DustSpawningM(Explore_Movement.Dusters.RightDust);
                Values[0].ParamValue = CurrTimer + Values[24].ParamValue;
            }
        }
    }

    void NonContactedTackleM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[7].Text);
    }

    /// <summary>
    /// Plays the same hop clip as RetreatingM, with a sound each time it starts. On frame 1 dust
    /// spawns once; on frames 2–7 the boss backs away at Values[2] * Values[21] until it reaches
    /// its own bound minus the margin; on frame 8 a landing sound and both dusts play once.
    /// </summary>
    void TacklePreppingM()
    {
        if (Minator.IsPlaying(Anims[11].Text) == false)
        {
            Minator.Play(Anims[11].Text);
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);


        }

        if (Spritter.FlipX == false)
        {
            if (Minator.CurrentFrame == 1)
            {
                if (RetreatDust == false)
                {
                    DustSpawningM(Explore_Movement.Dusters.RightDust);
                    RetreatDust = true;
                }
            }
            else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
            {
                // When not flipped, the boss backs left and stops once x is at or below Values[3]
                // - Values[22]; the flipped branch mirrors this against Values[4] + Values[22].
                if (transform.position.x > Values[3].ParamValue - Values[22].ParamValue)
                {
                    transform.Translate(-Vector3.right * ((Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime));
                }
            }
            else if (Minator.CurrentFrame == 8)
            {
                if (RetreatDust)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[27].Clip);
                    DustSpawningM(Explore_Movement.Dusters.Both);
                    RetreatDust = false;
                }
            }
        }
        else
        {
            if (Minator.CurrentFrame == 1)
            {
                if (RetreatDust == false)
                {
                    DustSpawningM(Explore_Movement.Dusters.LeftDust);
                    RetreatDust = true;
                }
            }
            else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
            {
                if (transform.position.x < Values[4].ParamValue + Values[22].ParamValue)
                {
                    transform.Translate(Vector3.right * ((Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime));
                }
            }
            else if (Minator.CurrentFrame == 8)
            {
                if (RetreatDust)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[27].Clip);
                    DustSpawningM(Explore_Movement.Dusters.Both);
                    RetreatDust = false;
                }
            }

        }
        Minator.AnimationCompleted = TacklePrepDelgator;
    }

    /// <summary>
    /// Ends the wind-up. Only the capsule is enabled, contact is cleared, and Values[0] becomes the
    /// hold's end time, Values[31] seconds from now.
    /// </summary>
    void TacklePrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        DustSpawningM(Explore_Movement.Dusters.RightDust);
        CollsAblerM(true, false);

        TackleContacted = false;


        Values[0].ParamValue = Time.time + Values[31].ParamValue;
        CurrState = Staters.TackleHolding;
    }

    /// <summary>
    /// After the hold, a looped charge sound starts on the boss's own AudioSource, which
    /// TackleEndDetectM stops, and the charge begins.
    /// </summary>
    void TackleHoldingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[28].Clip);

            CurrState = Staters.Tackling;
        }
    }

    void OverAttacking()
    {
        switch (CurrAttackState)
        {
            case AttackStaters.AttackPrepping:
                AttackPreppingM();
                break;
            case AttackStaters.Attacking:
                MainAttackingM();
                break;
            case AttackStaters.Succesfull:
                SuccessfulAttackM();
                break;
            case AttackStaters.Failed:
                FailedAttackM();
                break;
            case AttackStaters.Recovering:
                AttackRecoveringM();
                break;
            case AttackStaters.Falling:
                AttackFallingM();
                break;
            case AttackStaters.Vulnerable:
                FallenVulnerabilityM();
                break;
            case AttackStaters.Damaged:
                FallenDamagedM();
                break;
            case AttackStaters.StandingUp:
                StandingUpM();
                break;
            case AttackStaters.Holding:
                HoldingAttackM();
                break;
            case AttackStaters.ComboHolding:
                HoldingComboM();
                break;
        }
    }

    /// <summary>
    /// Waits for the pause time that MainAttackingDelgator stored in Values[31], then moves
    /// straight to the next combo entry without a prep step.
    /// </summary>
    void HoldingComboM()
    {
        if (Time.time > Values[31].ParamValue)
        {
            CurrAttackNumber++;
            CurrAttackState = AttackStaters.Attacking;
        }
    }

    /// <summary>
    /// Starts the grab success clip once and sets FirstFightGrab. No completion handler is assigned
    /// here, so MainAttackingDelgator, assigned during Attacking, stays in place.
    /// </summary>
    void HoldingAttackM()
    {
        if (MadeSceneGrab == false)
        {
            Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);
            FirstFightGrab = true;
            MadeSceneGrab = true;
        }
    }

    /// <summary>
    /// The clip, sound and dust start only when the stand-up clip is not already playing. When it
    /// completes, the boss returns to combat idle without restarting the tackle timer.
    /// </summary>
    void StandingUpM()
    {
        if (Minator.IsPlaying(Anims[13].Text) == false)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
            Minator.Play(Anims[13].Text);
            DustSpawningM(Explore_Movement.Dusters.RightDust);

        }

        Minator.AnimationCompleted = StandingUpDelgator;
    }

    void StandingUpDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MakeCombatIdleM(false);
    }

    /// <summary>
    /// Plays the hurt-while-down clip, and on completion returns to the vulnerable sub-state with
    /// the existing Values[0] end time.
    /// </summary>
    void FallenDamagedM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[20].Text);

        Minator.AnimationCompleted = FallenDamageDelgator;
    }

    void FallenDamageDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrAttackState = AttackStaters.Vulnerable;
    }

    /// <summary>
    /// Stays down and open until Values[0], showing the fallen clip in the first phase only, then
    /// restores Defending and stands up.
    /// </summary>
    void FallenVulnerabilityM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            HealthScr.Defending = true;
            CurrAttackState = AttackStaters.StandingUp;
        }
        else
        {
            if (Phase != Phases.ThirdPhase)
            {
                Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
            }
        }
    }

    /// <summary>
    /// Uses a literal clip name instead of an Anims entry. The fall sound plays on calls where
    /// MakeAnimPlay2 returns false and again when the clip completes.
    /// </summary>
    void AttackFallingM()
    {
        bool AnimEd = Trackingtong.MakeAnimPlay2(Minator, "High Kick Fall");
        if (AnimEd == false)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
        }
        Minator.AnimationCompleted = AttackFallingDelgator;
    }

    /// <summary>
    /// Like MakeCombatIdleM, but the boss starts lying down with Defending off, and its vulnerable
    /// window is Random.Range(Values[19], Values[20]) seconds. It enters Attacking directly in the
    /// Vulnerable sub-state.
    /// </summary>
    void MakeCombatFallenIdleM(bool RestartTimer)
    {
        if (RestartTimer)
        {
            CombatStartPooser = transform.position;
            HealthScr.Defending = false;
            Values[1].ParamValue = Time.time + Random.Range(Values[9].ParamValue, Values[10].ParamValue);
        }

            Values[0].ParamValue = Time.time +
                                   Random.Range(Values[19].ParamValue, Values[20].ParamValue);


        DustSpawningM(Explore_Movement.Dusters.Both);
        CurrAttackState = AttackStaters.Vulnerable;
        CurrState = Staters.Attacking;

    }
    /// <summary>
    /// When the fall completes, the boss stops defending for a random Values[19]–Values[20]
    /// seconds, which FallenVulnerabilityM then waits out.
    /// </summary>
    void AttackFallingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) 
        {

        HealthScr.Defending = false;

        Values[0].ParamValue = Time.time +
                               Random.Range(Values[19].ParamValue, Values[20].ParamValue);


        DustSpawningM(Explore_Movement.Dusters.Both);
        Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
        CurrAttackState = AttackStaters.Vulnerable;
        
    }

    /// <summary>
    /// Plays the current entry's recovery clip; the completion handler decides what follows.
    /// </summary>
    void AttackRecoveringM()
    {
        Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackRecoveryAnim);

        Minator.AnimationCompleted = AttackRecoveryDelgator;
    }

    /// <summary>
    /// Only vulnerability attacks move on from recovery: the last entry ends in combat idle, and
    /// any other entry advances to the next prep. For example, with Count 3 and index 2, the boss
    /// idles.
    /// </summary>
    void AttackRecoveryDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
        {
            case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
                if (CurrAttackNumber >= AttackSeries.Count - 1)
                {
                    MakeCombatIdleM(false);
                }
                else
                {
                    CurrAttackNumber++;
                    CurrAttackState = AttackStaters.AttackPrepping;
                }
                break;
            case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
                break;
        }
    }

    /// <summary>
    /// If a vulnerability attack misses while the player is attacking, the boss stops its own audio
    /// and switches to Falling right away, so this clip's completion handler is replaced on the
    /// next frame.
    /// </summary>
    void FailedAttackM()
    {
        Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackFailAnims);

        if (AttackSeries[CurrAttackNumber].TypeOfAttack == StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack && Explorer.IsAttacking)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrAttackState = AttackStaters.Falling;
        }

        Minator.AnimationCompleted = FailedAttackDelgator;
    }

    /// <summary>
    /// A failed vulnerability attack whose current clip is the high punch's fail clip also spawns a
    /// rock, a sound and dust before recovery. A failed expulsion skips to the next entry's prep.
    /// </summary>
    void FailedAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
        {
            case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
                if (Minator.CurrentClip.name == HighPunch.AttackFailAnims)
                {
                    HighPunchRockSpawningM();
                    Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
                    DustSpawningM(Explore_Movement.Dusters.RightDust);
                }
                CurrAttackState = AttackStaters.Recovering;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
                CurrAttackNumber++;
                CurrAttackState = AttackStaters.AttackPrepping;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
                break;
        }
    }

    /// <summary>
    /// Plays the current entry's success clip; its completion decides whether the series continues
    /// or ends.
    /// </summary>
    void SuccessfulAttackM()
    {
        Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);
        Minator.AnimationCompleted = SuccessfulAttackDelgator;
    }

    /// <summary>
    /// A vulnerability attack either ends the series or advances it. An expulsion enters Expulsing.
    /// A combo success, which MainAttackingDelgator gives only to the last entry, ends in combat
    /// idle.
    /// </summary>
    void SuccessfulAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
        {
            case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
                if (CurrAttackNumber >= AttackSeries.Count - 1)
                {
                    MakeCombatIdleM(false);
                }
                else
                {
                    CurrAttackNumber++;
                    CurrAttackState = AttackStaters.AttackPrepping;
                }

                break;
            case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
                MakeExpulsionM();
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
                MakeCombatIdleM(false);
                break;
        }
    }

    void MakeExpulsionM()
    {
        CurrState = Staters.Expulsing;
    }

    /// <summary>
    /// Plays the current attack clip and resolves it. The swing sound plays on calls where
    /// MakeAnimPlay2 returns false; on the damage frame the hit or miss is resolved once per entry;
    /// the third-phase high kick gets a second sound at frame 8 and a second hit check at frame 11.
    /// </summary>
    void MainAttackingM()
    {
        bool AnimEd = Trackingtong.MakeAnimPlay2(Minator, AttackSeries[CurrAttackNumber].AttackAnim);

        if (AnimEd == false)
        {
            SecondKicked = false;
            // The five clips are passed in the order high punch, high kick, low kick, hook, combo,
            // and PlaySingleAttackSoundM picks one by the current clip.
            PlaySingleAttackSoundM(Sounds[3].Clip, Sounds[11].Clip, Sounds[16].Clip, Sounds[20].Clip, Sounds[24].Clip);
        }
        else
        {
            if (SecondKicked == false)
            {
                if (AttackSeries[CurrAttackNumber].AttackAnim == HighKick.AttackAnim && Phase == Phases.ThirdPhase)
                {
                    if (Minator.CurrentFrame == 8)
                    {
                        PlaySingleAttackSoundM(Sounds[3].Clip, Sounds[11].Clip, Sounds[16].Clip, Sounds[20].Clip, Sounds[24].Clip);
                        SecondKicked = true;
                    }
                }
            }
        }
        


        // Hitted makes the damage frame count once per entry, even when that frame stays current
        // for several Updates.
        if (Minator.CurrentFrame == AttackSeries[CurrAttackNumber].AnimDamageFrame &&
            AttackSeries[CurrAttackNumber].Hitted == false)
        {
            bool ProcessorD = false;
            for (int i = 0; i < AttackSeries[CurrAttackNumber].AreasOfHit.Length; i++)
            {
                // The attack lands only if the player's battle state equals one of the entry's
                // AreasOfHit values; any other state counts as a miss.
                if (Explorer.CurrBattleState == AttackSeries[CurrAttackNumber].AreasOfHit[i])
                {
                    ProcessorD = true;
                    break;
                }
            }

            if (ProcessorD)
            {
                ProcessedDamage = true;
                PlayerDamagingInCombatM(AttackSeries[CurrAttackNumber].Damage);
                PlaySingleAttackSoundM(Sounds[4].Clip, Sounds[12].Clip, Sounds[17].Clip, Sounds[21].Clip, Sounds[25].Clip);
                
            }
            else
            {
                ProcessedDamage = false;
                PlaySingleAttackSoundM(Sounds[5].Clip, Sounds[13].Clip, Sounds[18].Clip, Sounds[22].Clip, Sounds[26].Clip);

                if (Phase == Phases.FirstPhase)
                {
                    // In the first phase a miss adds an extra sound for high punch and high kick.
                    // The other three slots receive null.
                    PlaySingleAttackSoundM(Sounds[6].Clip, Sounds[14].Clip, null, null, null);
                }
                

                // A miss refunds player stamina, 2 in the first phase and 1 in the third, except
                // for the grab hook.
                if (AttackSeries[CurrAttackNumber].AttackAnim != GrabHook.AttackAnim)
                {
                    float StaminaRegenAmount = 0f;
                    switch (Phase)
                    {
                        case Phases.FirstPhase:
                            StaminaRegenAmount = 2f;
                            break;
                        case Phases.ThirdPhase:
                            StaminaRegenAmount = 1f;
                            break;
                    }

                    AttackMissPlayerStaminaRegenM(StaminaRegenAmount);
                }
            }

            // The high punch spawns its rock on the damage frame whether it hit or missed.
            if (Minator.CurrentClip.name == HighPunch.AttackAnim)
            {
                HighPunchRockSpawningM();
            }

            AttackSeries[CurrAttackNumber].Hitted = true;
        }

        if (AttackSeries[CurrAttackNumber].AttackAnim == HighKick.AttackAnim && Phase == Phases.ThirdPhase)
        {
            // Below frame 11 the flag is cleared, so the frame-11 check runs once for each pass of
            // the clip.
            if (Minator.CurrentFrame < 11)
            {
                SecondKickedProcess = false;
            }
            else
            {
                if (Minator.CurrentFrame == 11)
                {
                    if (SecondKickedProcess == false)
                    {
                        bool ProcessorD = false;
                        for (int i = 0; i < AttackSeries[CurrAttackNumber].AreasOfHit.Length; i++)
                        {
                            if (Explorer.CurrBattleState == AttackSeries[CurrAttackNumber].AreasOfHit[i])
                            {
                                ProcessorD = true;
                                break;
                            }
                        }

                        if (ProcessorD)
                        {
                            ProcessedDamage = true;
                            PlayerDamagingInCombatM(AttackSeries[CurrAttackNumber].Damage);
                            PlaySingleAttackSoundM(Sounds[4].Clip, Sounds[12].Clip, Sounds[17].Clip, Sounds[21].Clip, Sounds[25].Clip);
                        }
                        else
                        {
                            ProcessedDamage = false;
                            PlaySingleAttackSoundM(Sounds[5].Clip, Sounds[13].Clip, Sounds[18].Clip, Sounds[22].Clip, Sounds[26].Clip);

                            if (Phase == Phases.FirstPhase)
                            {
                                PlaySingleAttackSoundM(Sounds[6].Clip, Sounds[14].Clip, null, null, null);

                            }

                            if (AttackSeries[CurrAttackNumber].AttackAnim != GrabHook.AttackAnim)
                            {
                                float StaminaRegenAmount = 0f;
                                switch (Phase)
                                {
                                    case Phases.FirstPhase:
                                        StaminaRegenAmount = 2f;
                                        break;
                                    case Phases.ThirdPhase:
                                        StaminaRegenAmount = 1f;
                                        break;
                                }

                                AttackMissPlayerStaminaRegenM(StaminaRegenAmount);
                            }
                        }
                        SecondKickedProcess = true;
                    }
                }
            }
        }

        Minator.AnimationCompleted = MainAttackingDelgator;
    }

    /// <summary>
    /// Spawns the rock at the boss position plus RockFabsOffset, with the offset's x mirrored when
    /// flipped. Nothing spawns when no prefab is set, matching Start, which only pools an assigned
    /// prefab.
    /// </summary>
    void HighPunchRockSpawningM()
    {
        bool BackTrue = true;
        Vector3 SpawnPos = transform.position;

        if (Spritter.FlipX == false)
        {
            SpawnPos = SpawnPos + RockFabsOffset;
        }
        else if(Spritter.FlipX == BackTrue)
        {
            SpawnPos = SpawnPos + new Vector3(-RockFabsOffset.x, RockFabsOffset.y, RockFabsOffset.z);
        }

        if (PunchRockFabs != null)
        {
            ObjectPool.Spawn(PunchRockFabs, SpawnPos);
        }
        
    }

    /// <summary>
    /// A countering player gets a cannot-parry marker and the damage goes to the shield. A
    /// defending player loses shield durability. Otherwise health drops, and the player is put into
    /// the hurt state unless already Damaged.
    /// </summary>
    void PlayerDamagingInCombatM(int Damager)
    {
        if (Explorer.Countering)
        {
            Trackingtong.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.CantParry);
            Explorer.Shielder.ShieldDuability -= Damager;
        }
        else
        {
            if (Explorer.Defending)
            {
                Explorer.Shielder.ShieldDuability -= Damager;
            }
            else
            {
                PlayerHealth.CurrentHealth -= Damager;

                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }

            }
        }
    }

    /// <summary>
    /// Routes the end of each attack clip by the entry's type: plain attacks advance to the next
    /// prep, vulnerability attacks succeed or fail, combo entries chain or finish, and expulsions
    /// grab or fail.
    /// </summary>
    void MainAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
        {
            case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
                CurrAttackNumber++;

                CurrAttackState = AttackStaters.AttackPrepping;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
                switch (Phase)
                {
                    case Phases.FirstPhase:
                        // In the first phase the outcome follows the last damage check; in the
                        // third phase a vulnerability attack always counts as successful.
                        if (ProcessedDamage == false)
                        {
                            CurrAttackState = AttackStaters.Failed;
                        }
                        else
                        {
                            CurrAttackState = AttackStaters.Succesfull;
                        }

                        break;
                    case Phases.ThirdPhase:
                        CurrAttackState = AttackStaters.Succesfull;
                        break;
                }
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
                if (CurrAttackNumber == AttackSeries.Count - 1)
                {
                    CurrAttackState = AttackStaters.Succesfull;
                }
                else
                {
                    // In the third phase, a combo pauses before its next punch with a Values[30]
                    // percent chance, for Random.Range(Values[28], Values[29]) seconds. The same
                    // indices are read by the first-phase tackle and fade code, so those inspector
                    // values mean different things depending on Phase.
                    if (Phase == Phases.ThirdPhase)
                    {
                        if (Trackingtong.CheckIfPercentTrueM(
                            Mathf.RoundToInt(Values[30].ParamValue)))
                        {
                            Values[31].ParamValue = Time.time + Random.Range(Values[28].ParamValue,
                                Values[29].ParamValue);
                            CurrAttackState = AttackStaters.ComboHolding;
                        }
                        else
                        {
                            CurrAttackNumber++;
                            CurrAttackState = AttackStaters.Attacking;
                        }
                    }
                    else
                    {
                        CurrAttackNumber++;
                        CurrAttackState = AttackStaters.Attacking;
                    }
                }
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
                switch (Phase)
                {
                    case Phases.FirstPhase:
                        // A first-phase expulsion that hit hands the camera to the boss, hides the
                        // player, disables the player's dialog components and sets the player to
                        // Interacting before the success clip.
                        if (AttackSeries[CurrAttackNumber].Hitted)
                        {
                            Trackingtong.SoundPlayerDamageM();
                            CameraMan.OtherToFollow = gameObject;
                            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                            PlayerS.GetComponent<Renderer>().enabled = false;
                            PlayerS.GetComponent<DialogScript>().enabled = false;
                            PlayerS.GetComponent<DialogIconScript>().enabled = false;
                            PlayerS.GetComponent<DialogBoxScript>().enabled = false;

                            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                            CurrAttackState = AttackStaters.Succesfull;
                        }
                        else
                        {
                            CurrAttackState = AttackStaters.Failed;
                        }
                        break;
                    case Phases.ThirdPhase:
                        // Until the first grab has happened, a third-phase expulsion always goes
                        // to Holding, without checking whether it hit.
                        if (FirstFightGrab == false)
                        {
                            CameraMan.OtherToFollow = gameObject;
                            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                            PlayerS.GetComponent<Renderer>().enabled = false;
                            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                            CurrAttackState = AttackStaters.Holding;
                        }
                       else
                       {
                           if (AttackSeries[CurrAttackNumber].Hitted)
                           {
                               CameraMan.OtherToFollow = gameObject;
                               CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                               PlayerS.GetComponent<Renderer>().enabled = false;
                               Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                               CurrAttackState = AttackStaters.Succesfull;
                           }
                           else
                           {
                               CurrAttackState = AttackStaters.Failed;
                           }
                       }
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fetches the stamina component on every call and adds the given chunk.
    /// </summary>
    void AttackMissPlayerStaminaRegenM(float RegenAmount)
    {
        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(RegenAmount);
    }

    /// <summary>
    /// The prep sound plays on calls where MakeAnimPlay2 returns false. Whatever the entry's type,
    /// completion of the prep clip moves to Attacking.
    /// </summary>
    void AttackPreppingM()
    {
        bool AnimEd = Trackingtong.MakeAnimPlay2(Minator, AttackSeries[CurrAttackNumber].AttackPrepAnim);
        if (AnimEd == false)
        {
            PlaySingleAttackSoundM(Sounds[2].Clip, Sounds[10].Clip, Sounds[15].Clip, Sounds[19].Clip, Sounds[23].Clip);
        }

        Minator.AnimationCompleted = AttackPreppingDelgator;
    }

    /// <summary>
    /// Picks one of the five clips by matching the current clip name against each base attack's
    /// clips, in order: high punch or grab hook, high kick, low kick, hook, then either combo. The
    /// two facing branches are identical, and if nothing matches, no sound plays.
    /// </summary>
    void PlaySingleAttackSoundM(AudioClip HighPunchSound, AudioClip HighKickSound, AudioClip LowKickSound,
        AudioClip HookSound, AudioClip ComboSound)
    {
        bool BackTrue = true;
        if (Spritter.FlipX == false)
        {
            if (CheckAttackBuilderAnimsM(HighPunch) || CheckAttackBuilderAnimsM(GrabHook))
            {
                Trackingtong.PlayOneShotOnSecondary(HighPunchSound);
            }
            else if (CheckAttackBuilderAnimsM(HighKick))
            {
                Trackingtong.PlayOneShotOnSecondary(HighKickSound);
            }
            else if (CheckAttackBuilderAnimsM(LowKick))
            {
                Trackingtong.PlayOneShotOnSecondary(LowKickSound);
            }
            else if (CheckAttackBuilderAnimsM(Hook))
            {
                Trackingtong.PlayOneShotOnSecondary(HookSound);
            }
            else if (CheckAttackBuilderAnimsM(LeftPunchCombo) || CheckAttackBuilderAnimsM(RightPunchCombo))
            {
                Trackingtong.PlayOneShotOnSecondary(ComboSound);
            }
        }
        else if(Spritter.FlipX == BackTrue)
        {
            if (CheckAttackBuilderAnimsM(HighPunch) || CheckAttackBuilderAnimsM(GrabHook))
            {
                Trackingtong.PlayOneShotOnSecondary(HighPunchSound);
            }
            else if (CheckAttackBuilderAnimsM(HighKick))
            {
                Trackingtong.PlayOneShotOnSecondary(HighKickSound);
            }
            else if (CheckAttackBuilderAnimsM(LowKick))
            {
                Trackingtong.PlayOneShotOnSecondary(LowKickSound);
            }
            else if (CheckAttackBuilderAnimsM(Hook))
            {
                Trackingtong.PlayOneShotOnSecondary(HookSound);
            }
            else if (CheckAttackBuilderAnimsM(LeftPunchCombo) || CheckAttackBuilderAnimsM(RightPunchCombo))
            {
                Trackingtong.PlayOneShotOnSecondary(ComboSound);
            }
        }
    }

   
    /// <summary>
    /// Returns true when the animator's current clip name equals any of the five clip names of the
    /// given attack: prep, attack, success, fail or recovery.
    /// </summary>
    bool CheckAttackBuilderAnimsM(StitchesAttacksBuilder Att)
    {
        bool TheRuler = false;
        string CurrCliper = Minator.CurrentClip.name;
        if (CurrCliper == Att.AttackPrepAnim )
        {
            TheRuler = true;
        }
        else if (CurrCliper == Att.AttackAnim)
        {
            TheRuler = true;
        }
        else if (CurrCliper == Att.AttackSuccessAnim)
        {
            TheRuler = true;
        }
        else if (CurrCliper == Att.AttackFailAnims)
        {
            TheRuler = true;
        }
        else if (CurrCliper == Att.AttackRecoveryAnim)
        {
            TheRuler = true;
        }

        return TheRuler;
    }

    void AttackPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
        {
            case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
                CurrAttackState = AttackStaters.Attacking;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
                CurrAttackState = AttackStaters.Attacking;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
                CurrAttackState = AttackStaters.Attacking;
                break;
            case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
                CurrAttackState = AttackStaters.Attacking;
                break;
        }
    }

    /// <summary>
    /// Waits for the current clip to complete, then returns to combat idle without restarting the
    /// tackle timer.
    /// </summary>
    void RetaliatingM()
    {
        Minator.AnimationCompleted = RetaliatingDelgator;
    }


    void RetaliatingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MakeCombatIdleM(false);
    }

    /// <summary>
    /// In the first phase, the tackle timer Values[1] is tested before the attack timer Values[0],
    /// so a tackle wins when both have expired; otherwise the boss idles and checks for the damage
    /// threshold. In the third phase only the attack timer applies.
    /// </summary>
    void IdleCombatM()
    {
        float CurrTimer = Time.time;

        switch (Phase)
        {
            case Phases.FirstPhase:
                if (CurrTimer > Values[1].ParamValue)
                {
                    MakeTacklingM();
                }
                else if (CurrTimer > Values[0].ParamValue)
                {
                    MakeAttackingM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                    CombatDamageDetectM();
                }
                break;
            case Phases.ThirdPhase:
                if (CurrTimer > Values[0].ParamValue)
                {
                    MakeAttackingM();
                }
                else
                {
                    Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                }
                break;
        }

        // This runs after the timer branch, so a player who has left Fighting overrides any attack
        // or tackle chosen this frame and sends the boss back to Stancing.
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            Minator.Play(Anims[0].Text);
            CurrState = Staters.Stancing;
        }
    }

    /// <summary>
    /// Restarts the series at index 0 in prep. The random result is matched against 0, 1 and 2: 0
    /// and 1 build a mixed series, and 2 builds a punch combo unless the previous series was one.
    /// Until the first grab, the third phase always builds grabs.
    /// </summary>
    void MakeAttackingM()
    {
        CurrAttackNumber = 0;
        CurrAttackState = AttackStaters.AttackPrepping;
        int Randomer = Trackingtong.RandomizerMethod(3, 0,9000, 0);
        switch (Phase)
        {
            case Phases.FirstPhase:
                switch (Randomer)
                {
                    case 0:
                        CleanBaseAttackersM();
                        MultiAttacksMakerM();
                        LastComoEd = false;
                        break;
                    case 1:
                        CleanBaseAttackersM();
                        MultiAttacksMakerM();
                        LastComoEd = false;
                        break;
                    case 2:
                        CleanBaseAttackersM();
                        if (LastComoEd == false)
                        {
                            PunchComboMakerM();
                            LastComoEd = true;
                        }
                        else
                        {
                            MultiAttacksMakerM();
                            LastComoEd = false;
                        }
                        break;
                }
                break;
            case Phases.ThirdPhase:
                if (FirstFightGrab == false)
                {
                    TheGrabsMakerM();
                }
                else
                {
                    switch (Randomer)
                    {
                        case 0:
                            CleanBaseAttackersM();
                            MultiAttacksMakerM();
                            LastComoEd = false;
                            break;
                        case 1:
                            CleanBaseAttackersM();
                            MultiAttacksMakerM();
                            LastComoEd = false;
                            break;
                        case 2:
                            CleanBaseAttackersM();
                            if (LastComoEd == false)
                            {
                                PunchComboMakerM();
                                LastComoEd = true;
                            }
                            else
                            {
                                MultiAttacksMakerM();
                                LastComoEd = false;
                            }
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Clears the hit flags on the seven base attacks before a new series is built from them.
    /// </summary>
    void CleanBaseAttackersM()
    {
        LowKick.Hitted = false;
        HighKick.Hitted = false;
        Hook.Hitted = false;
        HighPunch.Hitted = false;
        GrabHook.Hitted = false;
        LeftPunchCombo.Hitted = false;
        RightPunchCombo.Hitted = false;
    }
    /// <summary>
    /// Fills the series with the GrabHook instance itself, repeated Random.Range(Values[14],
    /// Values[15]) times after rounding; for example, a range of 1 to 3 gives 1 to 3 entries.
    /// </summary>
    void TheGrabsMakerM()
    {
        int AttackQuantity =
            Mathf.RoundToInt(Random.Range(Values[14].ParamValue, Values[15].ParamValue));
        AttackSeries.Clear();
        
        for (int i = 0; i < AttackQuantity; i++)
        {

                AttackSeries.Add(GrabHook);
        }

        CurrState = Staters.Attacking;
    }

    /// <summary>
    /// Alternates left and right punches for a rounded Random.Range(Values[17], Values[18]) count.
    /// For example, with 3 punches and a roll of 0, the order is right, left, right; a roll of 1
    /// starts with left.
    /// </summary>
    void PunchComboMakerM()
    {
        int CurrAttackQuantity =
            Mathf.RoundToInt(Random.Range(Values[17].ParamValue, Values[18].ParamValue));
        AttackSeries.Clear();

        int FistPunguer = Trackingtong.RandomizerMethod(2,0, 4000, 0);
        for (int i = 1; i <= CurrAttackQuantity; i++)
        {
            switch (FistPunguer)
            {
                case 0:
                    if (i % 2 == 0)
                    {
                        AttackSeries.Add(new StitchesAttacksBuilder(LeftPunchCombo));
                    }
                    else
                    {
                        AttackSeries.Add(new StitchesAttacksBuilder(RightPunchCombo));
                    }

                    break;
                case 1:
                    if (i % 2 == 0)
                    {
                        AttackSeries.Add(new StitchesAttacksBuilder(RightPunchCombo));
                    }
                    else
                    {
                        AttackSeries.Add(new StitchesAttacksBuilder(LeftPunchCombo));
                    }

                    break;
            }
        }

        for (int i = 0; i < AttackSeries.Count; i++)
        {
            AttackSeries[i].Hitted = false;
        }
        CurrState = Staters.Attacking;
    }
    /// <summary>
    /// Builds a series of a rounded Random.Range(Values[14], Values[15]) length. The first entry is
    /// drawn from ids 0–2. Middle entries are drawn from 0 up to AttackValidQuantity - 1, which
    /// starts at 4 and can grow with lost health. The last entry, or the only one, comes from a
    /// separate two-way random pick.
    /// </summary>
    void MultiAttacksMakerM()
    {
        int CurrAttackQuantity =
            Mathf.RoundToInt(Random.Range(Values[14].ParamValue, Values[15].ParamValue));
        AttackSeries.Clear();

        for (int i = 0; i < CurrAttackQuantity; i++)
        {
            int AttackValidQuantity = 0;

            switch (Phase)
            {
                case Phases.FirstPhase:
                    AttackValidQuantity = 4;
                    break;
                case Phases.ThirdPhase:
                    AttackValidQuantity = 4;
                    break;
            }

            // TotalAttackOptions first holds Values[16] rounded for the health bands, and is then
            // reused to hold the chosen id.
            int TotalAttackOptions = Mathf.RoundToInt(Values[16].ParamValue);
            float CurrRand = HealthScr.CurrentHp;
            for (int Levelder = 1; Levelder < TotalAttackOptions; Levelder++)
            {
                // Each level L adds one option when hp lies in (Values[11] - Values[13]*(T*L+1),
                // Values[11] - Values[13]*T*L], where T is TotalAttackOptions. For example, with
                // Values[11] = 100, Values[13] = 5 and T = 3, hp 84 falls in level 1's band (80,
                // 85], giving 5 options.
                if (CurrRand <= Values[11].ParamValue - Values[13].ParamValue * (TotalAttackOptions * Levelder) &&
                    CurrRand > Values[11].ParamValue - Values[13].ParamValue *
                                  (TotalAttackOptions * Levelder + 1))
                {
                    AttackValidQuantity += 1;
                }
            }


            if (i == 0)
            {
                // Integer Random.Range excludes its maximum, so the first attack is one of ids 0,
                // 1 or 2: high punch, high kick or low kick.
                TotalAttackOptions = Random.Range(0, 3);
            }
            else
            {
                TotalAttackOptions = Random.Range(0, AttackValidQuantity);
            }


            if (i < CurrAttackQuantity - 1)
            {
                AttackSeries.Add(new StitchesAttacksBuilder(AttackAdderM(TotalAttackOptions)));
            }
            else
            {
                AttackSeries.Add(new StitchesAttacksBuilder(AttackAdderM(Trackingtong.RandomizerMethod(2,0, 4000, 0))));
            }

            AttackSeries[i].Hitted = false;
        }

        CurrState = Staters.Attacking;
    }

    /// <summary>
    /// Maps ids 0–3 to high punch, high kick, low kick and hook, and ids 4–7 to the same four
    /// again. Any other id returns a new default builder.
    /// </summary>
    StitchesAttacksBuilder AttackAdderM(int Id)
    {
        StitchesAttacksBuilder ChosenOne = new StitchesAttacksBuilder();
        switch (Id)
        {
            case 0:
                ChosenOne = HighPunch;
                break;
            case 1:
                ChosenOne = HighKick;
                break;
            case 2:
                ChosenOne = LowKick;
                break;
            case 3:
                ChosenOne = Hook;
                break;

            case 4:
                ChosenOne = HighPunch;
                break;
            case 5:
                ChosenOne = HighKick;
                break;
            case 6:
                ChosenOne = LowKick;
                break;
            case 7:
                ChosenOne = Hook;
                break;
        }

        return ChosenOne;
    }

    /// <summary>
    /// Starts a tackle once hp is above 0 but at or below Values[12] rounded to the nearest
    /// integer.
    /// </summary>
    void CombatDamageDetectM()
    {
        if (HealthScr.CurrentHp > 0)
        {
            if (HealthScr.CurrentHp <= Mathf.RoundToInt(Values[12].ParamValue))
            {
                MakeTacklingM();
            }
        }
    }

    /// <summary>
    /// Clears the contact and defence flags of the previous tackle before the wind-up starts.
    /// </summary>
    void MakeTacklingM()
    {
        TackleContacted = false;
        DefendedTackle = false;
        CurrState = Staters.TacklePrepping;
    }

    /// <summary>
    /// With RestartTimer set, the boss records its combat anchor, starts defending and schedules a
    /// tackle Values[9]–Values[10] seconds ahead. The next attack is always scheduled
    /// Values[7]–Values[8] seconds ahead; for example, at time 10 with a range of 1 to 2, it falls
    /// between 11 and 12.
    /// </summary>
    void MakeCombatIdleM(bool RestartTimer)
    {
        if (RestartTimer)
        {
            CombatStartPooser = transform.position;
            HealthScr.Defending = true;
            Values[1].ParamValue = Time.time + Random.Range(Values[9].ParamValue, Values[10].ParamValue);
        }

            Values[0].ParamValue = Time.time +
                                   Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        
        
        CurrAttackState = AttackStaters.AttackPrepping;
        CurrState = Staters.CombatIdle;
    }
    /// <summary>
    /// When no anchor is active, the boss enters combat idle with fresh timers. Otherwise each
    /// active anchor is wound down: the zig-zag pair and the rocket are told to recede and are
    /// deactivated once they report Done, and the shooting sphere is set to Shrinking on every
    /// frame while it is active.
    /// </summary>
    void CombatPreppingM()
    {
        if (ShotsAnchor.activeInHierarchy == false && RocketAnchor.activeInHierarchy == false &&
            LeftZigZagAnchor.activeInHierarchy == false && RightZigZagAnchor.activeInHierarchy == false)
        {
            MakeCombatIdleM(true);
        }

       
            if (LeftZigZagAnchor.activeInHierarchy || RightZigZagAnchor.activeInHierarchy)
            {
                Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
                if (StartedDisablingToCombat == false)
                {
                    LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();
                    RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();
                    StartedDisablingToCombat = true;
                }
                else
                {
                    if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState ==
                        StitchesZigZagAnchorScr.Staters.Done &&
                        RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState ==
                        StitchesZigZagAnchorScr.Staters.Done)
                    {
                        LeftZigZagAnchor.SetActive(false);
                        RightZigZagAnchor.SetActive(false);
                    }
                }
            }

            if (RocketAnchor.activeInHierarchy)
            {
                Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
                if (StartedDisablingToCombat == false)
                {
                    RocketAnchor.GetComponent<StitchesRocketAnchorScr>().MakeRecedeM();
                    StartedDisablingToCombat = true;
                }
                else
                {
                    if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState ==
                        StitchesRocketAnchorScr.Staters.Done)
                    {
                        RocketAnchor.SetActive(false);
                    }
                }
            }

            if (ShotsAnchor.activeInHierarchy)
            {
                Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
                ShotsAnchor.GetComponent<StitchesShootingSphereSCr>().CurrState =
                    StitchesShootingSphereSCr.Staters.Shrinking;
                StartedDisablingToCombat = true;
            }

           
        
    }

    /// <summary>
    /// Holds the zig-zag clip until both anchors report Done, then deactivates them and returns to
    /// Stancing for the next pick.
    /// </summary>
    void ZigZaggingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
        if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState ==
            StitchesZigZagAnchorScr.Staters.Done &&
            RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState ==
            StitchesZigZagAnchorScr.Staters.Done)
        {
            LeftZigZagAnchor.SetActive(false);
            RightZigZagAnchor.SetActive(false);
            CurrState = Staters.Stancing;
        }
    }

    /// <summary>
    /// Holds the rocket clip until the rocket anchor reports Done, then deactivates it and returns
    /// to Stancing.
    /// </summary>
    void RocketingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
        if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState ==
            StitchesRocketAnchorScr.Staters.Done)
        {
            RocketAnchor.SetActive(false);
            CurrState = Staters.Stancing;
        }
    }

    /// <summary>
    /// Shoots until Values[0], set by MakeShootingM. After that, the sphere is told to shrink once,
    /// and the boss returns to Stancing when ShotsAnchor is no longer active in the hierarchy.
    /// </summary>
    void ShootingM()
    {
        float CurrTimer = Time.time;
        Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
        if (CurrTimer > Values[0].ParamValue)
        {
            if (ShotsAnchor.activeInHierarchy)
            {
                if (ShooterSphereScr.CurrState != StitchesShootingSphereSCr.Staters.Shrinking)
                {
                    ShooterSphereScr.CurrState = StitchesShootingSphereSCr.Staters.Shrinking;
                }
            }
            else
            {
                CurrState = Staters.Stancing;
            }
        }
    }

    /// <summary>
    /// Plays the stance clip; its completion picks the next ranged attack.
    /// </summary>
    void StancePreppingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
        Minator.AnimationCompleted = StancingDelgator;
    }

    /// <summary>
    /// In the first phase, a roll of 0 launches rockets and 1 or 2 start shooting; the third phase
    /// always shoots. Zig-zag is started only through the public MakeZigZaggingM.
    /// </summary>
    void StancingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        int AttackSequence = Trackingtong.RandomizerMethod(3, 0,6000, 0);
        switch (Phase)
        {
            case Phases.FirstPhase:
                switch (AttackSequence)
                {
                    case 0:
                        MakeRockettingM();
                        break;
                    case 1:
                        MakeShootingM();
                        break;
                    case 2:
                        MakeShootingM();
                        break;
                }

                break;
            case Phases.ThirdPhase:
                MakeShootingM();
                break;
        }
    }

    public void MakeZigZaggingM()
    {
        // A roll of 0 or 1 chooses which anchor points up. Flipped facing adds 180 degrees. For
        // example, when not flipped with a roll of 0, the left anchor gets 30–60 degrees and the
        // right gets -60 to -30.
        int CurrPos = Trackingtong.RandomizerMethod(2, 0,2000, 0);
        if (Spritter.FlipX == false)
        {
            switch (CurrPos)
            {
                case 0:
                    LeftZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, 45 + Random.Range(-15f, 15));
                    RightZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, -45 + Random.Range(-15f, 15));
                    break;
                case 1:
                    LeftZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, -45 + Random.Range(-15f, 15));
                    RightZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, 45 + Random.Range(-15f, 15));
                    break;
            }
        }
        else
        {
            switch (CurrPos)
            {
                case 0:
                    LeftZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, 45 +180 + Random.Range(-15f, 15));
                    RightZigZagAnchor.transform.rotation = Quaternion.Euler(0, 0, -45 +180 + Random.Range(-15f, 15));
                    break;
                case 1:
                    LeftZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, -45+180 + Random.Range(-15f, 15));
                    RightZigZagAnchor.transform.rotation =
                        Quaternion.Euler(0, 0, 45+180 + Random.Range(-15f, 15));
                    break;
            }
        }


        // The rotations are set before activation, so the anchors start from their new angles.
        LeftZigZagAnchor.SetActive(true);
        RightZigZagAnchor.SetActive(true);
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[32].Clip);
        CurrState = Staters.ZigZagging;
    }

    /// <summary>
    /// Holds the stance clip until Values[1], the end of the launch cue, and only then activates
    /// the rocket anchor.
    /// </summary>
    void RockettingHoldingM()
    {
        if (Time.time > Values[1].ParamValue)
        {
            RocketAnchor.SetActive(true);
            CurrState = Staters.Rocketing;
        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
        }

    }

    /// <summary>
    /// Schedules the launch for when the cue finishes. For example, a 1.5 second clip started at
    /// time 20 gives 21.5.
    /// </summary>
    public void MakeRockettingM()
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[32].Clip);
        Values[1].ParamValue = Time.time+ Sounds[32].Clip.length;
        CurrState = Staters.RockettingHolding;
    }

    /// <summary>
    /// Values[1] records the start and Values[0] the end, Values[5]–Values[6] seconds later.
    /// Values[0] is the time ShootingM waits for. The sphere's mode is chosen before ShotsAnchor is
    /// activated, with a different pair of modes for each phase.
    /// </summary>
    public void MakeShootingM()
    {
        float CurrTimer = Time.time;
        Values[1].ParamValue = CurrTimer;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        int RandomMode = Trackingtong.RandomizerMethod(2,0, 8000, 0);
        switch (RandomMode)
        {
            case 0:
                if (Phase == Phases.FirstPhase)
                {
                    ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Wallers;
                }
                else
                {
                    ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Movers;
                }
                break;
            case 1:
                if (Phase == Phases.FirstPhase)
                {
                    ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.Rotters;
                }
                else
                {
                    ShooterSphereScr.AttackMode = StitchesShootingSphereSCr.AttackModes.MoverRotters;
                }
                break;
        }

        ShotsAnchor.SetActive(true);
        CurrState = Staters.Shooting;
    }

    /// <summary>
    /// Hops back toward the boss's own bound in loops of the hop clip: dust and a sound on frame 1,
    /// movement at Values[2] on frames 2–7, and a landing sound with both dusts on frame 8.
    /// RetreatFadeManagerM can end the retreat earlier with its fade.
    /// </summary>
    void RetreatingM()
    {
        if (Minator.IsPlaying(Anims[11].Text) == false)
        {
            Minator.Play(Anims[11].Text);
        }

        if (Spritter.FlipX == false)
        {
            if (Minator.CurrentFrame == 1)
            {
                if (RetreatDust == false)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
                    DustSpawningM(Explore_Movement.Dusters.RightDust);
                    RetreatDust = true;
                }
            }
            else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
            {
                if (transform.position.x > Values[3].ParamValue)
                {
                    transform.Translate(Vector3.left * Values[2].ParamValue * Time.deltaTime);
                }
            }
            else if (Minator.CurrentFrame == 8)
            {
                if (RetreatDust)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[27].Clip);
                    DustSpawningM(Explore_Movement.Dusters.Both);
                    RetreatDust = false;
                }
            }
        }
        else
        {
            if (Minator.CurrentFrame == 1)
            {
                if (RetreatDust == false)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
                    DustSpawningM(Explore_Movement.Dusters.LeftDust);
                    RetreatDust = true;
                }
            }
            else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
            {
                if (transform.position.x < Values[4].ParamValue)
                {
                    transform.Translate(Vector3.right * Values[2].ParamValue * Time.deltaTime);
                }
            }
            else if (Minator.CurrentFrame == 8)
            {
                if (RetreatDust)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[27].Clip);
                    DustSpawningM(Explore_Movement.Dusters.Both);
                    RetreatDust = false;
                }
            }
        }

        // Facing picks the completion handler: an unflipped boss retreats left toward Values[3],
        // and a flipped one retreats right toward Values[4].
        if (Spritter.FlipX == false)
        {
            Minator.AnimationCompleted = LeftRetreatDelgate;
        }
        else
        {
            Minator.AnimationCompleted = RightRetreatDelgate;
        }
    }

    /// <summary>
    /// If the right bound is reached, the boss returns to Stancing. Otherwise the hop clip restarts
    /// from frame 0 for another loop.
    /// </summary>
    void RightRetreatDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (transform.position.x >= Values[4].ParamValue)
        {
            Minator.Play(Anims[0].Text);
            CurrState = Staters.Stancing;
        }
        else
        {
            Minator.PlayFromFrame(0);
        }
    }

    /// <summary>
    /// If the left bound is reached, the boss returns to Stancing. Otherwise the hop clip restarts
    /// from frame 0 for another loop.
    /// </summary>
    void LeftRetreatDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (transform.position.x <= Values[3].ParamValue)
        {
            Minator.Play(Anims[0].Text);
            CurrState = Staters.Stancing;
        }
        else
        {
            Minator.PlayFromFrame(0);
        }
    }

    /// <summary>
    /// Spawns pooled dust near the boss. The two offsets are asymmetric and swap with facing: the
    /// unflipped left offset equals the flipped right offset with its x negated. Both dusts share
    /// the same vertical offset.
    /// </summary>
    public void DustSpawningM(Explore_Movement.Dusters Duster)
    {
        Vector3 DustSpawnLeftOffset = new Vector3();
        Vector3 DustSpawnRightOffset = new Vector3();
        if (Spritter.FlipX == false)
        {
            DustSpawnLeftOffset = new Vector3(-0.0923f, -0.034f, 0);
            DustSpawnRightOffset = new Vector3(0.04f, -0.034f, 0);
        }
        else
        {
            DustSpawnLeftOffset = new Vector3(-0.04f, -0.034f, 0);
            DustSpawnRightOffset = new Vector3(0.0923f, -0.034f, 0);
        }

        switch (Duster)
        {
            case Explore_Movement.Dusters.LeftDust:
                ObjectPool.Spawn(LeftDust, transform.position + DustSpawnLeftOffset);
                break;
            case Explore_Movement.Dusters.RightDust:
                ObjectPool.Spawn(RightDust, transform.position + DustSpawnRightOffset);
                break;
            case Explore_Movement.Dusters.Both:
                ObjectPool.Spawn(LeftDust, transform.position + DustSpawnLeftOffset);
                ObjectPool.Spawn(RightDust, transform.position + DustSpawnRightOffset);
                break;
        }
    }

    /// <summary>
    /// Spawns the scare only when the prefab is assigned, matching Start, which creates its pool
    /// only in that case.
    /// </summary>
    public void SpawnScareM()
    {
        if (JumpScareFab != null)
        {
            ObjectPool.Spawn(JumpScareFab);
        }
    }
}
