/*
 * Switches this platform's BoxCollider on or off every frame from the player's Explore_Movement
 * state, so the player can pass up through it and land on it from above, while the colliders in
 * SideColls follow player contact instead. Update finds Checker and PlayerMator lazily, then
 * branches on Over_State and, inside that, on Exp_State. It compares the player's CurAir or
 * CurWater height with the platform's y plus PlatformOffset. The collision callbacks keep
 * PlayerOnThis, which the grounded and fallback branches read. During Fighting the platform
 * latches a one-off decision in CombatPlat and ThisIsThePlat, and that latch clears once the
 * player leaves Fighting.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour
{
    /// <summary>
    /// The player movement component whose states drive all the logic below. When left empty,
    /// Update fills it once the player is active.
    /// </summary>
    public Explore_Movement Checker;
    /// <summary>
    /// Set when the player collides with this platform and cleared on exit, but only in the Normal
    /// state. Update also clears it when the player is grounded on a different TouchedPlatform.
    /// </summary>
    public bool PlayerOnThis;
    /// <summary>
    /// True once the combat decision has been made for the current Fighting period. It resets
    /// whenever Over_State is anything other than Fighting.
    /// </summary>
    bool CombatPlat;
    /// <summary>
    /// Records whether the player was grounded on this platform when the combat decision was taken.
    /// Only that platform keeps running CombatPlattingM for the rest of the fight.
    /// </summary>
    bool ThisIsThePlat;
    /// <summary>
    /// Height above the platform's y that the player's CurAir or CurWater must reach before the
    /// collider switches on; Start sets the defaults.
    /// </summary>
    public float PlatformOffset;
    public bool PreOffset;
    tk2dSpriteAnimator PlayerMator;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    float BorderOffsets;
    bool PlayerOnSides;
    /// <summary>
    /// Extra colliders toggled together by CollsDoerM; null entries are skipped.
    /// </summary>
    public Collider[] SideColls;

    /// <summary>
    /// Any collision with a Player-tagged object turns the side colliders on and marks the player
    /// as standing on this platform.
    /// </summary>
    private void OnCollisionEnter(Collision IsOn)
    {
        if (IsOn.gameObject.tag == "Player")
        {
            CollsDoerM(true);
            PlayerOnThis = true;
        }
    }
    /// <summary>
    /// Leaving only clears contact while Checker exists and is in the Normal state. In other states
    /// the side colliders stay on and PlayerOnThis stays set.
    /// </summary>
    private void OnCollisionExit(Collision IsOn)
    {
        if (IsOn.gameObject.tag == "Player")
        {
            if (Checker != null)
            {
                if(Checker.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    CollsDoerM(false);
                    PlayerOnThis = false;
                }
            }
            
        }
    }
    // Use this for initialization
    void Start ()
    {
        CombatPlat = false;
        ThisIsThePlat = false;
        // PreOffset forces 0.13. Otherwise any zero or negative inspector value falls back to
        // 0.065, so the threshold always sits above the platform's y.
        if(PreOffset)
        {
            PlatformOffset = 0.13f;
        }
        if(PlatformOffset <= 0)
        {
            PlatformOffset = 0.065f;
        }

        BorderOffsets = 0.0005f;
        // Side colliders start off and are only switched on by player contact.
        CollsDoerM(false);
    }
	
	// Update is called once per frame
	void Update () {

        // PlayerMator is retried every frame while it is null, so the player can appear after this
        // platform starts.
        if (PlayerMator == null)
        {
            PlayerMator = Trackingtong.PlayerFindingMethod3().GetComponent<tk2dSpriteAnimator>();
        }
        if (Checker == null)
        {
            // Checker is only taken from an active player. Until then, all the state logic in the
            // else branch is skipped.
            if (Trackingtong.PlayerFindingMethod3().activeInHierarchy)
            {
                Checker = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            }
            
        }
        else
        {
            //Implements a change from the combat side platts to the standard side platts
            if (Checker.Over_State != Explore_Movement.Player_States.Fighting)
            {
                // Leaving Fighting clears the latch, so the next fight makes a fresh decision.
                if (CombatPlat)
                {
                    CombatPlat = false;
                }
            }

            //Disables all platforms when the player ends up in a climbing state
            if (Checker.Over_State == Explore_Movement.Player_States.Climbing)
            {

                // Climbing turns the main collider off regardless of height, so climbing moves
                // through platforms.
                GetComponent<BoxCollider>().enabled = false;

            }
            //Disables all platforms if they arent being walked on and are the player is airborne
            else if (Checker.Over_State == Explore_Movement.Player_States.Exploring ||
            Checker.Over_State == Explore_Movement.Player_States.Interacting ||
            Checker.Over_State == Explore_Movement.Player_States.Other ||
            Checker.Over_State == Explore_Movement.Player_States.Paused)
            {
                //Water mecahnics
                if (Checker.Exp_State == Explore_Movement.Exploring_States.Swinming)
                {
                    // Rising water at or below the threshold lets the player pass up through;
                    // sinking while above it turns the collider back on. Example: a platform at y
                    // 1 with offset 0.065 gives a threshold of 1.065. CurWater 1.0 while ascending
                    // disables the collider, and 1.1 while descending enables it.
                    if (Checker.WaterAscend && Checker.CurWater <= transform.position.y + PlatformOffset)
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }
                    if (Checker.WaterDescend && Checker.CurWater > transform.position.y + PlatformOffset)
                    {
                        GetComponent<BoxCollider>().enabled = true;
                    }
                }

                //Exploring information
                if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    //Potential fix 1, to adjust engene if object placed under platform
                    if (Checker.TouchedPlatform != this.gameObject || Checker.TouchedPlatform == null)
                    {
                        PlayerOnThis = false;
                    }
                    if (!PlayerOnThis)
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne)
                {
                    // Example: a platform at y 2 with offset 0.065 gives a threshold of 2.065.
                    // CurAir 2.1 enables the collider and CurAir 2.0 disables it. Enabling is held
                    // back while a hand grab, let-go or pull animation plays, so those moves pass
                    // through.
                    if (Checker.CurAir >= transform.position.y + PlatformOffset)
                    {
                        if (!PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandGrab)].Text) &&
               !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandLetGo)].Text) &&
               !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandPullUp)].Text) &&
               !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandPullDown)].Text)
               )
                        {
                            GetComponent<BoxCollider>().enabled = true;
                        }

                    }
                    else if (Checker.CurAir < transform.position.y + PlatformOffset)
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            //Prevents the enabling of the platforms during the face animations
            //and checks the position of the player to make sure they arent inside of it
            //if they are the platform disables
            else if (Checker.Over_State == Explore_Movement.Player_States.FacePlanting)
            {

                // Face-planting compares the player's actual transform height with the platform's
                // y, without PlatformOffset, so the collider is only on while the player is at or
                // above it.
                if ((Checker).transform.position.y >= this.transform.position.y)
                {
                    GetComponent<BoxCollider>().enabled = true;
                }
                else if ((Checker).transform.position.y < this.transform.position.y)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }

            }
            //Prevents the enabling of the platforms during the face animations
            //and checks the position of the player to make sure they arent inside of it
            //if they are the platform disables
            else if (Checker.Over_State == Explore_Movement.Player_States.Tossed)
            {
                // Tossed uses the same height rule as face-planting.
                if ((Checker).transform.position.y >= this.transform.position.y)
                {
                    GetComponent<BoxCollider>().enabled = true;
                }
                else if ((Checker).transform.position.y < this.transform.position.y)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
            //Fighting Logic
            else if (Checker.Over_State == Explore_Movement.Player_States.Fighting)
            {
                //First runs a check to see if the current state of the platform has been done or not
                if (!CombatPlat)
                {
                    //When the current Engine doesnt have the combat logic this module runs
                    //to check initial settings
                    CombatPlattingM();

                    //Double checks to see if the player has grounded contact
                    //and if the plat that the player is currently on is the packet
                    //this engine is attached to
                    if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        // The decision is only latched on a grounded frame. While the player is
                        // airborne or swimming, CombatPlattingM runs again every frame until they
                        // land.
                        if (PlayerOnThis == false)
                        {
                            ThisIsThePlat = false;
                        }
                        else
                        {
                            ThisIsThePlat = true;
                        }
                        CombatPlat = true;
                    }
                }
                else if (CombatPlat)
                {
                    //Once the platform state is instantiated this module only runs 
                    //if its still grounded to avoid renablement issues
                    if (ThisIsThePlat)
                    {
                        // Only the platform the player stood on when the fight began keeps live
                        // collision logic; every other platform stays off for the whole fight.
                        CombatPlattingM();
                    }
                    //Disables if the above mentioned situation isnt present
                    else
                    {
                        GetComponent<BoxCollider>().enabled = false;
                    }

                }
            }
            //Sends any other run to another subModule handler that checks to see if the 
            //platform is being touched by a player or not and disables it
            //all together if otherwise
            else
            {
                // Any other state simply mirrors whether the player is in contact.
                if (PlayerOnThis)
                {
                    GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    GetComponent<BoxCollider>().enabled = false;
                }


            }
        }

    }

    /// <summary>
    /// Drops the cached player references so Update finds them again, and keeps the collider off in
    /// the meantime.
    /// </summary>
    public void CleanPlayerScrs()
    {
        PlayerMator = null;
        Checker = null;
        GetComponent<BoxCollider>().enabled = false;
    }
    //Subsidiary subModule that handles the combat platform logic from
    //StandardSide Platt
    void CombatPlattingM()
    {
        // Uses the same height rules as the exploring branch, with two differences: the water
        // check uses the platform's y without PlatformOffset, and a grounded player on this
        // platform leaves the collider untouched.
        if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            if (PlayerOnThis == false)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (Checker.Exp_State == Explore_Movement.Exploring_States.Swinming)
        {
            if (Checker.WaterAscend && Checker.CurWater <= transform.position.y)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
            if (Checker.WaterDescend && Checker.CurWater > transform.position.y)
            {
                GetComponent<BoxCollider>().enabled = true;
            }
        }
        else if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne)
        {
            if (Checker.CurAir >= transform.position.y + PlatformOffset)
            {
                if (!PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandGrab)].Text) &&
            !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandLetGo)].Text) &&
            !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandPullUp)].Text) &&
            !PlayerMator.IsPlaying(Checker.Anims[(int)(Explore_Animations.Anims.HandPullDown)].Text)
            )
                {
                    GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    //Subsidiary subModule that handles the side colliders enables
    void CollsDoerM(bool ToMake)
    {
        // A null or empty array leaves nothing to toggle.
        if (SideColls != null && SideColls.Length >= 1)
        {
            for (int b = 0; b < SideColls.Length; b++)
            {
                if (SideColls[b] != null)
                {
                    SideColls[b].enabled = ToMake;
                }
            }
           
        }

    }
}
