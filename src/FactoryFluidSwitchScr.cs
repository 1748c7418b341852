/*
 * Turns a player landing on top of this collider into a fluid-level request to
 * FactoryWorldWaterManager. The enter and stay callbacks run the same checks: player tag, current
 * sprite equal to UseableSprite, player above the collider's top, first contact at or above the
 * top, and player Exploring in a qualifying movement state. The Used latch must also be clear.
 * SimpleLevel calls the manager's plain down or up press, while TargetLevel calls the targeted
 * press only if the current level is still on the far side of TargetLevel. Used is cleared on
 * exit, so one landing yields at most one request.
 */
using UnityEngine;

public class FactoryFluidSwitchScr : MonoBehaviour
{
    #region Variables
    #region GameObjects
    /// <summary>
    /// Assigned in the Inspector; every press is forwarded to it.
    /// </summary>
    [SerializeField]
    FactoryWorldWaterManager Manager;
    #endregion
    #region General
    public enum PressesType
    {
        SimpleLevel
        ,TargetLevel
        
    }
    /// <summary>
    /// Level that a TargetLevel press aims for: Downer acts only while the current level is above
    /// it, and Upper only while below it.
    /// </summary>
    public int TargetLevel;
    public enum Directions
    {
        Downer
        ,Upper
    }
    
    #endregion
    #region Lists
    #endregion
    #region Times
    #endregion
    #region Sounds
    #endregion
    #region KeyCommands
    #endregion
    #region Scalars
    #endregion
    #region VectorsAndQuats
    #endregion
    #region Things
    /// <summary>
    /// The name of its current sprite decides whether the switch reacts at all; only UseableSprite
    /// does.
    /// </summary>
    tk2dSprite Spritter;
    public PressesType PressType;
    public Directions Direction;
    public string UseableSprite;
    public string PressedSprite;
    #endregion
    #region Enumatorators
    #endregion
    #region Booleaniacs
    /// <summary>
    /// Latch for one player contact: set after any press that passes all checks and cleared in
    /// OnCollisionExit.
    /// </summary>
    bool Used;
    #endregion
    #region Functions
    #endregion
    #endregion
    #region OtsideClasses
    #endregion
    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if(Spritter.CurrentSprite.name == UseableSprite)
            {

                Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                // Both height tests are needed. The player's pivot above the top rules out touches
                // from below, and the first contact point at or above the top rules out a hit on
                // the side.
                if(Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y)
                {
                    #region PositionChecker

                    if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                    {
                        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            #region PlayerStateChecker
                            // && binds tighter than ||, so this reads as falling while airborne,
                            // or grounded, or descending while swimming.
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                                Explorer.Falling ||
                                Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded
                                ||
                                Explorer.Exp_State == Explore_Movement.Exploring_States.Swinming &&
                                Explorer.WaterDescend
                                )
                            {

                                #region CheckerCurrentState
                                // Without the latch, OnCollisionStay would press again on every
                                // physics step the player stays on top.
                                if (!Used)
                                {
                                    #region AdaptativeDirections
                                    switch (PressType)
                                    {
                                        #region SimpleLevel
                                        case PressesType.SimpleLevel:
                                            switch (Direction)
                                            {
                                                case Directions.Downer:
                                                    // The player's world height is passed along with
                                                    // true.
                                                    Manager.DownSwitchPressM(Detektor.gameObject.transform.
                                                    position.y, true);
                                                    break;
                                                case Directions.Upper:
                                                    Manager.UpSwitchPressM(Detektor.gameObject.transform.
                                                    position.y, true);
                                                    break;
                                            }
                                            break;
                                        #endregion
                                        #region TargettedLevel
                                        case PressesType.TargetLevel:
                                            switch (Direction)
                                            {
                                                case Directions.Downer:
                                                    #region DownSwitchedTargeter
                                                    // Example: at level 3 with TargetLevel 1, Downer
                                                    // requests level 1. At level 1 or below nothing is
                                                    // requested, but Used is still set.
                                                    if (Manager.CurrFluidLevel > TargetLevel)
                                                    {
                                                        Manager.DownSwitchPressM3(TargetLevel, 
                                                            Detektor.gameObject.transform.
                                                        position.y, true);
                                                    }
                                                    #endregion
                                                    break;
                                                case Directions.Upper:
                                                    #region UpSwitchedTargeter
                                                    // Example: at level 0 with TargetLevel 2, Upper
                                                    // requests level 2; at level 2 or above no call is
                                                    // made.
                                                    if (Manager.CurrFluidLevel < TargetLevel)
                                                    {
                                                        Manager.UpSwitchPressM3(TargetLevel, 
                                                            Detektor.gameObject.transform.
                                                        position.y, true);
                                                    }
                                                    #endregion
                                                    break;
                                            }
                                            break;
                                            #endregion
                                    }
                                    // Set even when the targeted branch sent nothing, so the
                                    // switch stays quiet until the player leaves.
                                    Used = true;
                                    #endregion
                                }
                                #endregion
                            }
                            #endregion
                        }

                    }

                    #endregion
                }
            }
            
        }
    }
    /// <summary>
    /// Repeats the enter checks on each physics step. A player who lands without qualifying, such
    /// as while still rising, presses the switch once they settle into a qualifying state.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == UseableSprite)
            {
                Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                if(Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y)
                {
                    #region PositionChecker

                    if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                    {
                        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            #region PlayerStateChecker
                            // Same state test as in OnCollisionEnter, plus a clause for grounded
                            // with WaterBottom.
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                                Explorer.Falling ||
                                Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded
                                ||
                                Explorer.Exp_State == Explore_Movement.Exploring_States.Swinming &&
                                Explorer.WaterDescend ||
                                Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded &&
                                Explorer.WaterBottom
                                )
                            {

                                #region CheckerCurrentState
                                if (!Used)
                                {
                                    #region AdaptativeDirections
                                    switch (PressType)
                                    {
                                        #region SimpleLevel
                                        case PressesType.SimpleLevel:
                                            switch (Direction)
                                            {
                                                case Directions.Downer:
                                                    Manager.DownSwitchPressM(Detektor.gameObject.transform.
                                                    position.y, true);
                                                    break;
                                                case Directions.Upper:
                                                    Manager.UpSwitchPressM(Detektor.gameObject.transform.
                                                    position.y, true);
                                                    break;
                                            }
                                            break;
                                        #endregion
                                        #region TargettedLevel
                                        case PressesType.TargetLevel:
                                            switch (Direction)
                                            {
                                                case Directions.Downer:
                                                    #region DownSwitchedTargeter
                                                    if (Manager.CurrFluidLevel > TargetLevel)
                                                    {
                                                        Manager.DownSwitchPressM3(TargetLevel, 
                                                            Detektor.gameObject.transform.
                                                        position.y, true);
                                                    }
                                                    #endregion
                                                    break;
                                                case Directions.Upper:
                                                    #region UpSwitchedTargeter
                                                    if (Manager.CurrFluidLevel < TargetLevel)
                                                    {
                                                        Manager.UpSwitchPressM3(TargetLevel, 
                                                            Detektor.gameObject.transform.
                                                        position.y, true);
                                                    }
                                                    #endregion
                                                    break;
                                            }
                                            break;
                                            #endregion
                                    }
                                    // Each latching step here also blocks OnCollisionEnter until
                                    // the next exit.
                                    Used = true;
                                    #endregion
                                }
                                #endregion
                            }
                            #endregion
                        }

                    }

                    #endregion
                }
                
            }
        }
    }
    /// <summary>
    /// Used is cleared only if the sprite is still UseableSprite when the player leaves.
    /// </summary>
    private void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if(Spritter.CurrentSprite.name == UseableSprite)
            {
                Used = false;
            }
        }
    }
    /// <summary>
    /// Caches the sprite for the collision checks and pins the object's z to a fixed depth, keeping
    /// x and y.
    /// </summary>
    private void Start()
    {
        #region Get Components 
        Spritter = GetComponent<tk2dSprite>();
        #endregion
        #region Set Depth
        transform.position = new Vector3
            (transform.position.x, transform.position.y, -0.0928f);
        #endregion
    }
}
