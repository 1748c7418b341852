using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switch that turns on its Platforms once it and every switch in OtherSwitches has been used,
/// saves that in PlayerPrefs under UsePref, and can pan the camera to OtherObjt. Values is read by
/// index 0 to 8, so the list needs at least nine entries.
/// </summary>
public class MovingPlatformsSwitchScr : MonoBehaviour
{
    //Holds all the settings for the items in this script
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public string UsePref;
    private tk2dSprite Spritter;

    public string UnUsedSprite;
    public string UsedSprite;

    public BoxCollider BigColl;
    public BoxCollider SmallColl;

    public MovingPlatformsSwitchScr[] OtherSwitches;
    public MovingPlatformScript[] Platforms;

    //Two states, the switch only switches one way
    public enum Staters { IdleUnUsed, IdleUsed}
    public Staters CurrState;

    //Should the camera be moved to these things.
    public bool MovesCamera = false;

    //The sound this things makes when pressed and "eureka" sound when the player is moved to it
    public AudioClip PressSound;
    public AudioClip EurekaSound;
    public GameObject OtherObjt;
    private Character_Follow CameraMan;

    //State used to show the player whats hapenning. Helps with the coding not becoming a tripping hazard
    public enum ShowStates { MovingToOther, HoldingAtOther, MovingToPlayer, Done, Inactive }
    public ShowStates CurrShowState;

    /// <summary>
    /// Fires only on the first contact frame; OnCollisionStay repeats the same checks so a player
    /// who lands and stays still can still trigger it.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        //I take it that this first check 
        //checks if it was already used.
        if (CurrState == Staters.IdleUnUsed)
        {
            //Check whether the object hitting is the the player, that they aren't necessarily trying to stay over.
            if (Detektor.gameObject.tag == "Player")
            {
                // HeroOne is read further down without a null check, so any object tagged Player
                // needs an Explore_Movement and a CapsuleCollider.
                Explore_Movement HeroOne = Detektor.gameObject.GetComponent<Explore_Movement>();
                
                //This checks if the player object is close to the height of the switch
                if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9 > this.GetComponent<Collider>().bounds.max.y)
                {
                    // Only the first contact point is tested; it has to be at or above the switch
                    // top.
                    if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y)
                    {
                        //This isn't even needed?
                        if (HeroOne.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            // Counts only as a landing or standing on it, so jumping up through or
                            // brushing the switch does nothing.
                            if ((HeroOne.Exp_State == Explore_Movement.Exploring_States.Airborne && HeroOne.Falling)
                                || HeroOne.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                UsingM();
                            }
                        }

                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Same tests as OnCollisionEnter, plus two player animations (Anims[0] and Anims[1]); Anims
    /// needs at least two entries.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        //I take it that this first check 
        //checks if it was already used.
        if (CurrState == Staters.IdleUnUsed)
        {
            //Check whether the object hitting is the the player, that they aren't necessarily trying to stay over.
            if (Detektor.gameObject.tag == "Player")
            {
                Explore_Movement HeroOne = Detektor.gameObject.GetComponent<Explore_Movement>();

                //This checks if the player object is close to the height of the switch
                if (Detektor.collider.bounds.min.y +  Detektor.collider.GetComponent<CapsuleCollider>().height / 9 > this.GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y)
                    {
                        //This isn't even needed?
                        if (HeroOne.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            // The animation checks let a press register while the player is in
                            // neither the falling nor the standing state.
                            if ((HeroOne.Exp_State == Explore_Movement.Exploring_States.Airborne && HeroOne.Falling)
                                || HeroOne.Exp_State == Explore_Movement.Exploring_States.Grounded || HeroOne.GetComponent<tk2dSpriteAnimator>().IsPlaying(HeroOne.Anims[0].Text) 
                                || HeroOne.GetComponent<tk2dSpriteAnimator>().IsPlaying(HeroOne.Anims[1].Text))
                            {
                                UsingM();
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Presses this switch. The press sound plays every time, but the platforms, the saved pref and
    /// the camera show happen only when this is the last unused switch in its group.
    /// </summary>
    private void UsingM()
    {
        //Plays a sound
        Trackingtong.PlayOneShotOnSecondary(PressSound);

        
        //If theres no other switches, then just run the code for this only
        if (OtherSwitches.Length == 0)
        {
            // Saves the used state so Start restores it the next time the scene loads.
            PlayerPrefs.SetInt(UsePref, 1);
            for (int i = 0; i < Platforms.Length; i++)
            {
                Platforms[i].Active = true;
            }

            //Changes sprite to the used one
            Spritter.SetSprite(UsedSprite);

            //Switches the colliders
            BigColl.enabled = false;
            SmallColl.enabled = true;

            //Sets the thinger to being complete
            CurrState = Staters.IdleUsed;
            StartShowM();
        }
        else
        {
            //Goes trough all the basic base
            bool IsThisSwitchComplete = true;
            // OtherSwitches should list the other switches in the group, not this one. The check
            // runs before this switch's own state is set, so the last one pressed sees every other
            // switch as used.
            for (int i = 0; i < OtherSwitches.Length; i++)
            {
                // An empty OtherSwitches array never gets here; the earlier branch handles the
                // single-switch case.
                if(OtherSwitches[i].CurrState != Staters.IdleUsed)
                {
                    IsThisSwitchComplete = false;
                    break;
                }
            }

            //If all the other switches
            if (IsThisSwitchComplete)
            {
                PlayerPrefs.SetInt(UsePref, 1);
                for (int i = 0; i < Platforms.Length; i++)
                {
                    Platforms[i].Active = true;
                }

                //Changes sprite to the used one
                Spritter.SetSprite(UsedSprite);

                //Switches the colliders
                BigColl.enabled = false;
                SmallColl.enabled = true;

                //Sets the thinger to being complete
                CurrState = Staters.IdleUsed;
                StartShowM();
            }
            else
            {
                //Changes sprite to the used one
                Spritter.SetSprite(UsedSprite);

                //Switches the colliders
                BigColl.enabled = false;
                SmallColl.enabled = true;

                //Sets the thinger to being complete
                CurrState = Staters.IdleUsed;
            }
        }
    }

    /// <summary>
    /// Plays the eureka sound, and if MovesCamera is set, hands the camera to OtherObjt and stops
    /// the player until Update hands control back.
    /// </summary>
    private void StartShowM()
    {
        //Plays the "Eureka" sound the crossword makes when completed.
        Trackingtong.PlayOneShotOnSecondary(EurekaSound);

        //Does the whole moving thing if the toggle is on.
        if (MovesCamera)
        {
            //Grabs the camera as well the player, need to set the party as over otherwise the player moves there.
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            GameObject Playie = GameObject.FindWithTag("Player");
            // The player is set to Interacting so movement is blocked while the camera is away;
            // Update sets Exploring again.
            Playie.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

            //Sets the current state of the camera, using default floats for the first thing the camera moves to.
            //The camera will return to what the player originally is
            Values[3].ParamValue = CameraMan.OtherDistance;
            Values[4].ParamValue = CameraMan.HeighForOther;
            CameraMan.OtherDistance = Values[5].ParamValue;
            CameraMan.MakeHeighHolder2(Values[6].ParamValue);
            // OtherObjt must be set when MovesCamera is on, because Update reads its position
            // every frame during MovingToOther.
            CameraMan.OtherToFollow = OtherObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            //Sets the time for when the camera moves as a signal and for how long it stays over layer
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + (Values[8].ParamValue * 1.5f);

            //Sends this switch into the show state
            CurrShowState = ShowStates.MovingToOther;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Spritter must be set before the sprite is changed below, and it is also used later by
        // UsingM.
        Spritter = gameObject.GetComponent<tk2dSprite>();
        
        CurrShowState = ShowStates.Inactive;
        

        // A missing key returns 0, so a switch whose pref has never been saved starts unused.
        if (PlayerPrefs.GetInt(UsePref) == 1)
        {
            // Start sets every linked platform's Active in both branches, so the saved state
            // overrides whatever the scene had.
            for (int i = 0; i < Platforms.Length; i++)
            {
                Platforms[i].Active = true;
            }

            //Changes sprite to the used one
            Spritter.SetSprite(UsedSprite);

            //Switches the colliders
            BigColl.enabled = false;
            SmallColl.enabled = true;

            //Sets the thinger to being complete
            CurrState = Staters.IdleUsed;
        }
        else
        {
            for (int i = 0; i < Platforms.Length; i++)
            {
                Platforms[i].Active = false;
            }

            //Changes sprite to the unused one
            Spritter.SetSprite(UnUsedSprite);

            //Switches the colliders
            BigColl.enabled = true;
            SmallColl.enabled = false;

            //Sets the thinger to being not used yet
            CurrState = Staters.IdleUnUsed;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
          
        //This runs within the switch to ensure the effect of over time is working correctly.
        switch(CurrShowState)
        {
            //Checks if the camera has arrived yet
            case ShowStates.MovingToOther:
                // On arrival the timer restarts and the camera holds for Values[8] seconds.
                if (CheckIfCameraArrivedM(OtherObjt.transform.position))
                {
                    //Sets the time for when the camera moves as a signal and for how long it stays over layer
                    Values[2].ParamValue = Time.time;
                    Values[1].ParamValue = Values[2].ParamValue;
                    Values[0].ParamValue = Values[1].ParamValue + (Values[8].ParamValue);

                    CurrShowState = ShowStates.HoldingAtOther;
                }
                else
                {
                    //If the camera takes too long to get to the player then stop checking the camera.
                    //Likely an object is obscuring the view.
                    Values[2].ParamValue = Time.time;
                    if(Values[2].ParamValue > Values[0].ParamValue)
                    {
                        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                        GameObject PlayerMico = GameObject.FindWithTag("Player");
                        PlayerMico.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                        CurrShowState = ShowStates.Done;
                    }
                }
                break;

            //Holds at the other object until the timer is over
            case ShowStates.HoldingAtOther:
                Values[2].ParamValue = Time.time;
                if (Values[2].ParamValue > Values[0].ParamValue)
                {
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                    GameObject PlayerMico = GameObject.FindWithTag("Player");
                    PlayerMico.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                    CurrShowState = ShowStates.Done;
                }
                break;

            //Found this not needed but needs it for the switch?
            case ShowStates.MovingToPlayer:
                GameObject Playie = GameObject.FindWithTag("Player");
                CheckIfCameraArrivedM(Playie.transform.position);
                break;

            default:
                break;
        }
    }

    #region Methods
    //This method just tests if the camera has got to where it's going for the "Showing"
    private bool CheckIfCameraArrivedM(Vector3 TargetPos)
    {
        bool IsCameraIn = false;

        //Makes a position of Target position but with the distance added to its y position
        //Basically fixes the issue of the target being too small vertically
        TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther, TargetPos.z);

        //Expands the position of the camera to make more values.
        Vector3 CameraPoss = CameraMan.transform.position;
        if (CameraPoss.x >= TargetPos.x - (Values[7].ParamValue * 1.25f) && CameraPoss.x <= TargetPos.x + (Values[7].ParamValue * 1.25f))
        {
            if (CameraPoss.y >= TargetPos.y - (Values[7].ParamValue * 1.25f) && CameraPoss.y <= TargetPos.y + (Values[7].ParamValue * 1.25f))
            {
                IsCameraIn = true;
            }
        }

        return IsCameraIn;
    }

    #endregion
}
