/*
 * Declares the enums nested in Explore_Movement: facing, fighting, interaction, input, terrain and
 * player-state sets used as state values, plus three enums whose values are list indexes rather
 * than ordinals.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Members take the implicit values 0 to 3 in declaration order, so inserting a member shifts
    /// every later value.
    /// </summary>
    public enum PlayerRotts
    {
        Normal0,
        Left90,
        Back180,
        Right270,
    }

    public enum Fighting_States
    {Selecting, Attacking, PreppingSling, HoldingSling,
    PreppingHammer, HoldingHammer, PreppingSword, HoldingSword, Hurting,
    OtherFigthing, Healing, Starting, Bribing, WalkingLeft }
    public enum InteractingStates
    { Normal,Scared, Shocked, Nodding, TalkingToLiza,FacePlanting,InmeaditeLiza,Yay, Greeting, Laughing, NullHolding};
    public enum LefterRighterter {Left, Right }
   
    
    public enum InputType
    { 
        MouseAndKey,
        PcController,
        PsController,
        /// <summary>
        /// None sits before AndroidScreen, so None is 3 and AndroidScreen is 4; reordering would
        /// change any stored or cast value.
        /// </summary>
        None,
        AndroidScreen
    }

    public enum SkatingDirections
    { GoingRight, GoingLeft }

    public enum SoilTypes{Carpet, Grass, Wood, Snow, Ice, Sand, Rock}

    public enum OtherCombatStates { SpitStuck, SpitReleasing, BloodSucked, BloodSuckRelease, WebStuck, WebReleasing, Fallen, CoveredInShit,
    HoldBlocked, HoldHurting, HoldBurnt, None}
    public enum Player_States
    {Exploring, Fighting, Dying, Dead, Interacting, Paused, Tossed, Other, Spawning, LooseLess, FacePlanting, Climbing, Teleporting
    ,LavaBoarding,LavaBoardingDamage}
    public enum PlayerBattleStates { Grounded, Airborne, Ducking, Damaged, Bursting, ManualControl }

    /// <summary>
    /// Entries of Anims read by name; each value is the entry's index in the list.
    /// </summary>
    public enum AnimsIndexex
    {
        /// <summary>
        /// JumpingL and JumpingR reuse 26 and 27, making them aliases of JumpingDownL and
        /// JumpingDownR; converting 26 back to a name may yield either.
        /// </summary>
        IdleL = 0, IdleR = 1, JumpingUpL = 24, JumpingUpR = 25, JumpingDownL = 26, JumpingDownR = 27, JumpingL = 26, JumpingR = 27,
        IdleDuckingL = 36, IdleDuckingR = 37, DamagingL = 38, DamagingR = 39, SlinguingLeft = 46, SlinguingRight = 49,
        AttackingLeft = 52, AttackingRight = 55, H_2Left = 58, H_2Right = 61, BigFailSafeRestL = 96, BigFailSafeRestR = 97,
        IdleTiredL = 132, IdleTiredR = 133
    }

    /// <summary>
    /// Entries of Values read by name; each value is the entry's index in the list.
    /// </summary>
    public enum FloatValVariables
    {
        /// <summary>
        /// Members are out of numeric order; the highest, CombatSpasmL at 71, needs Values to hold
        /// at least 72 entries.
        /// </summary>
        DusterTimer = 63, StaminaInitalizer = 20, HammerDusterX = 27, HammerDusterY = 28, HammerDusterZ = 29, HammerDusterXOff = 30,
        DeathTimer = 42, DeathTimerMax = 43, ChuteTimer = 56, SwimmingJumpingReductor = 64, SwimmingJumpingExtender = 65,
        SteamBump = 66, JumpingSpeed = 68, SwimmingJumpingSpeed = 69, CombatSpasmR = 70, CombatSpasmL = 71
    }

    /// <summary>
    /// Entries of CharacterSounds read by name; each value is the entry's index in the list.
    /// </summary>
    public enum MainCharacterSoundsIndexex
    {
        /// <summary>
        /// FHSwing at 39 needs CharacterSounds to hold at least 40 entries.
        /// </summary>
        LandingSound = 2, FPSwing = 5, SSwing = 6, FSSwing = 7, ShieldHurt = 8, ShieldCounter = 11, TouchedByEnemySound = 14,
        SlingMissSound = 15, DuckingSound = 31, SHSwing = 34, FHSwing = 39
    }
}
