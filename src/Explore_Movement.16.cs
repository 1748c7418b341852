using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Facing options for the player, named by rotation angle in degrees.
    /// </summary>
    public enum PlayerRotts
    {
        Normal0,
        Left90,
        Back180,
        Right270,
    }

    /// <summary>
    /// Sub-states used while the player is in the Fighting over-state.
    /// </summary>
    public enum Fighting_States
    {Selecting, Attacking, PreppingSling, HoldingSling,
    PreppingHammer, HoldingHammer, PreppingSword, HoldingSword, Hurting,
    OtherFigthing, Healing, Starting, Bribing }
    public enum InteractingStates
    { Normal,Scared, Shocked, Nodding, TalkingToLiza,FacePlanting,InmeaditeLiza,Yay, Greeting, Laughing, NullHolding};
    public enum LefterRighterter {Left, Right }
   
    
    public enum InputType
    { 
        MouseAndKey,
        PcController,
        PsController
    }

    public enum SkatingDirections
    { GoingRight, GoingLeft }

    public enum SoilTypes{Carpet, Grass, Wood, Snow, Ice, Sand, Rock}

    /// <summary>
    /// Conditions from enemy attacks that hold or hinder the player during combat.
    /// </summary>
    public enum OtherCombatStates { SpitStuck, SpitReleasing, BloodSucked, BloodSuckRelease, WebStuck, WebReleasing, Fallen, CoveredInShit,
    HoldBlocked, HoldHurting, HoldBurnt}
    /// <summary>
    /// Top-level player state; cutscenes set Interacting to take control and Exploring to give it
    /// back.
    /// </summary>
    public enum Player_States
    {Exploring, Fighting, Dying, Dead, Interacting, Paused, Tossed, Other, Spawning, LooseLess, FacePlanting, Climbing, Teleporting
    ,LavaBoarding,LavaBoardingDamage}
    public enum PlayerBattleStates { Grounded, Airborne, Ducking, Damaged, Bursting, ManualControl }
}
