using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Candle-carrying companion. It follows the player, burns down CandleLifeTime, flickers its two
/// lights, lights targets, flees, or carries an object. Values is read by index 0 to 11, so it
/// needs at least twelve entries.
/// </summary>
public class MrHandyCharacterScript : MonoBehaviour {

    //Holds all the settings for the items in this script
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //The companion object that is shown alongside Mr Handy
    public GameObject Bella;

    //Candle life values
    public int MaxCandleLife;
    public int CandleLifeTime;

    //The player and their movement script
    public GameObject PlayerS;
    public Explore_Movement Inputter;

    //Movement settings
    public float MoveSpeed;
    public float ChaseSpeed;
    public float PlayerOffsetY;
    public float PlayerOffsetX;
    public float PlayerOffsetZ;
    private float Differ;
    public float FloaterSpeed;
    public float FloatDiff;

    //Particles of the candle flame
    public GameObject ParticleSystemObject;
    public ParticleSystem BlowoutParticles;
    public float ParticlesXOffset;
    public float ParticlesYOffset;

    //Sprites and animator
    public tk2dSprite HandSprite;
    private tk2dSpriteAnimator HandAnimator;
    public tk2dSprite CandleSprite;

    //Light objects
    public GameObject PrimaryLightObject;
    public Flare BlueFlare;
    public GameObject SecondaryLightObject;
    public float BackgroundOffsetZ;

    //Candle consuming settings
    public bool Consuming;
    public bool Charging;
    private float MinusTimer;
    public float TimeDiff;
    public int ConsumeRate;

    //Lights and their intensity limits
    private Light PrimaryLight;
    private Light SecondaryLight;
    private float PrimaryLightMax;
    private float SecondaryLightMax;
    public float LightMinFraction;
    private float PrimaryLightMin;
    private float SecondaryLightMin;
    public int MinDampeningValue;
    private int FramesHolderVar;
    public AnimationCurve WaneCurve;

    //Sounds
    public AudioClip LittingSound;
    public AudioClip BlowingSound;
    public AudioClip ConsumingSound;

    //Carrying settings
    public GameObject CarryObjt;
    public Vector3 CarryOffset;

    //States of Mr Handy
    public enum MrHandyStates { Following, LittingCandles, Chase, Still, CarryingOther }
    public MrHandyStates CurrHandyState;
    public MrHandyStates PreHandyState;

    //Light locking values
    public bool LightsLocked;
    public Vector3 LittinVector;
    public Vector3 LightsLockingPosPrimary;
    public Vector3 LightsLockingPosSecondary;
    public LayerMask Masker;

    private bool Upping;
    private float Temp1;
    private float Temp2;
    public bool Firsted;
    private RaycastHit BackHitter;
    private int FramesHolder;
    private Vector3 Dampener;
    public bool Increasing;
    public bool RunningAway = true;
    /// <summary>
    /// Start overwrites this with 50.
    /// </summary>
    private int FramesPerCheck = 30;

	// Use this for initialization
	void Start ()
    {
        LightsLocked = false;

        //Matches the flames per check
        FramesPerCheck = 50;

        //Gets the animator for the sprite
        HandAnimator = gameObject.GetComponent<tk2dSpriteAnimator>();

        //Sets the flare for the current light
        PrimaryLightObject.GetComponent<Light>().flare = BlueFlare;

        //Gets the lights later on, makes seperate lights for each bulb so I can rotate them easier
        PrimaryLight = PrimaryLightObject.GetComponent<Light>();
        SecondaryLight = SecondaryLightObject.GetComponent<Light>();
       
        //Grabs the maximum intensity the lights can go to, defined in the editor.
        PrimaryLightMax = PrimaryLight.intensity;
        SecondaryLightMax = SecondaryLight.intensity;
        // LightMinFraction is a divisor, so a value of 4 makes the floor a quarter of the editor
        // intensity. A value of 0 gives infinity.
        PrimaryLightMin = PrimaryLightMax / LightMinFraction;
        SecondaryLightMin = SecondaryLightMax / LightMinFraction;

        //Starts the chase corountine.
        if (CurrHandyState == MrHandyStates.Chase)
        {
            // The float coroutine starts only when the scene begins in Chase; switching to Chase
            // later leaves Upping fixed.
            StartCoroutine(UppingDowning());
        }

        //Moved the fireflame bird to occur after the game starts, so I guess they can actually be counted as being concurrent with the other lights.
        //If I don't do this they land way off screen below it, making a sample diving towards the eyes of the player for 3 seconds.
        FramesHolderVar = Time.frameCount + 120;
    }

    /// <summary>
    /// Nothing else runs until both the player and its Explore_Movement are found, one lookup per
    /// physics step.
    /// </summary>
    private void FixedUpdate()
    {
        //Makes sure Mr Handy finds the player first.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else if(Inputter == null)
        {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }
        else
        {
            //Checks if the candle should be hidden or not before going to act
            PreStateSetterAndLockerM();

            //Does a switch to determine what methods are run to make the candle do what it does.
            switch (CurrHandyState)
            {
                //Normal state, Freya borrows the candle and lights up the path.
                case MrHandyStates.Following:
                    CandleKillerMethod();
                    PlayerCandleFollowingMethod();
                    CandleConsumingMethod();
                    break;

                //Candle moves to a target object.
                case MrHandyStates.LittingCandles:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    LittingCandlesMethod();
                    break;

                //Candle chases the player
                case MrHandyStates.Chase:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    ChaseMethod();
                    break;

                //Candle doesn't do anything.
                case MrHandyStates.Still:
                    BellaAblingM(true);
                    BackLightZPlacerMethod();
                    CandleKillerMethod();
                    break;

                //Mr Handy follows the player while carrying the other object.
                case MrHandyStates.CarryingOther:
                    CandleKillerMethod();
                    PlayerCarryFollowingMethod();
                    break;

                default:
                    break;
            }

            //The candle image is always faced in the direction that the platform is looking towards.
            CandleFlipperMethod();
        }

        
    }

    //Checks if the candle should be hidden or not before going to act, used so the lights don't glitch.
    private void PreStateSetterAndLockerM()
    {
        if (CurrHandyState != MrHandyStates.LittingCandles)
        {
            //Checks if this was just activated by another object or not.
            if (PreHandyState != CurrHandyState)
            {
                //Candle can be moved away from the object again
                LightsLocked = false;

                //Candle isn't visible anymore, so stop the thing from appearing in other states without this script knowing.
                PreHandyState = CurrHandyState;
            }
        }
        else if (PreHandyState != CurrHandyState)
        {
            //Holds the position of the flame
            LightsLockingPosPrimary = PrimaryLightObject.transform.position;
            LightsLockingPosSecondary = SecondaryLightObject.transform.position;

            //Locks the candle to those points so the lights animate properly
            LightsLocked = true;

            //Candle isn't visible anymore, so stop the thing from appearing in other states without this script knowing.
            PreHandyState = CurrHandyState;
        }

    }

    // Update is called once per frame
    void LateUpdate ()
    {
        // The flicker runs once per frame, apart from the FixedUpdate movement.
        CandleDampeningMethod();
    }

    #region Methods

    //The method for chasing, runs away from the player when close, otherwise floats up and down
    private void ChaseMethod()
    {
        //Intendend to kick in once the Y values are level beside the player.
        if(PlayerS.transform.position.y >= transform.position.y - 1f  && PlayerS.transform.position.y <= transform.position.y + 1f
            && PlayerS.transform.position.x >= transform.position.x -1f && PlayerS.transform.position.x <= transform.position.x + 1f)
        {
            if (RunningAway)
            {
                HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, HandSprite.FlipX);
                CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, CandleSprite.FlipX);
                CandleSideShifterMethod();

                int Flamebaby;

                if (PlayerS.transform.position.x > transform.position.x)
                {
                    Flamebaby = 1;
                }
                else
                {
                    Flamebaby = -1;
                }

                //Flames run away
                //Scales the speed by the relative distance to the player.
                transform.Translate(Vector3.Normalize(LittinVector - transform.position) * (MoveSpeed * Mathf.InverseLerp(transform.position.x + Flamebaby, transform.position.x, PlayerS.transform.position.x)) * Time.deltaTime);
            }
            else
            {
                //Flames run away and do their float thing
                if(Upping)
                {
                    transform.Translate(Vector3.up * 0.05f * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * -0.05f * Time.deltaTime);
                }
            }
        }
        else
        {
            //Flames do their float thing
            if (Upping)
            {
                transform.Translate(Vector3.up * 0.05f * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.up * -0.05f * Time.deltaTime);
            }
        }
    }

    //Toggles the floating direction every second
    private IEnumerator UppingDowning()
    {
        yield return new WaitForSeconds(1);
        Upping = true;
        yield return new WaitForSeconds(1);
        Upping = false;
        StartCoroutine(UppingDowning());
    }

    //Puts whatever the platform is looking note the candle is looking
    private void CandleFlipperMethod()
    {
        if(HandSprite.FlipX == true)
        {
            if (!HandAnimator.IsPlaying("Mr Handy L"))
            {
                HandAnimator.Play("Mr Handy L");
            }
        }
        else
        {
            if (!HandAnimator.IsPlaying("Mr Handy R"))
            {
                HandAnimator.Play("Mr Handy R");
            }
        }
    }

    
    //This is the method that dampens the target effect
    private void CandleDampeningMethod()
    {
        //Checks if the player is carrying anything. 
        //They shouldn't actually
        if (CurrHandyState != MrHandyStates.CarryingOther)
        {
            CandleNonCarryDamperM();
        }
    }

    //This is the method if the player is not carrying another object. 
    private void CandleNonCarryDamperM()
    {
        //Just handles the counter that stops the light from being dull/bright/normal
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            //Gets the new desired variables between two floats as setup in the editor
            Values[6].ParamValue = UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[9].ParamValue = UnityEngine.Random.Range(Values[10].ParamValue, Values[11].ParamValue);

            //Resets the time for the other things
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else
        {
            //Reserves the variance for the inense elements
            Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }

        //Gets the lightsoutput or the intensity of the lights. So the brightness basically.
        if (CandleLifeTime >= MaxCandleLife)
        {
            //Max light
            Temp1 = PrimaryLightMax;
            Temp2 = SecondaryLightMax;
        }
        else if (CandleLifeTime <= MinDampeningValue)
        {
            //Minimum energy the lights get until they vanish to 0.
            Temp1 = PrimaryLightMin;
            Temp2 = SecondaryLightMin;
        }
        else
        {
            //Non stagant light values.
            Temp1 = PrimaryLightMin + ((PrimaryLightMax - PrimaryLightMin) / MaxCandleLife) * (MaxCandleLife - (MaxCandleLife - CandleLifeTime));
            Temp2 = SecondaryLightMin + ((SecondaryLightMax - SecondaryLightMin) / MaxCandleLife) * (MaxCandleLife - (MaxCandleLife - CandleLifeTime));
        }

        //Sets the light intensity, made these into their own temporary variables because its very long
        //Makes it easier to read for me and everyone else.

        //Uses the editor set animation curve to determine the depth the lights fade in.
        PrimaryLight.intensity = Temp1 + (Values[6].ParamValue * WaneCurve.Evaluate(Values[5].ParamValue));
        SecondaryLight.intensity = Temp2 + (Values[9].ParamValue * WaneCurve.Evaluate(Values[5].ParamValue));
    }

    //Takes away from the max candle life time after every few seconds for certain activities.
    private void CandleConsumingMethod()
    {
        //Just does a counter to time it out.
        if (Consuming == true)
        {
            if (MinusTimer < Time.time)
            {
                if(CandleLifeTime > 0)
                {
                    if(Inputter.Over_State == Explore_Movement.Player_States.Exploring || Inputter.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        CandleLifeTime -= ConsumeRate;

                        //Resets the timer for countdown
                        MinusTimer = Time.time + TimeDiff;
                    }
                }
            }
        }
    }

    //Moves the Candle handy object to the desired location
    private void LittingCandlesMethod()
    {
        //Don't need to flip the candle, but the handy needed to be flipped more accurately
        HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, HandSprite.FlipX);
        CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, LittinVector.x, CandleSprite.FlipX);

        CandleSideShifterMethod();

        // TempVector2 is worked out but never used.
        Vector3 TempVector2 = LittinVector - transform.position;
        TempVector2 = new Vector3(TempVector2.x, TempVector2.y, 0);

        // Speed grows with distance (7.5 × MoveSpeed per unit of gap), so it slows as it nears
        // LittinVector.
        transform.Translate((LittinVector - transform.position) * (MoveSpeed * 7.5f) * Time.deltaTime);
    }

    //Activates and deactivates the particles within the candle changes depending on the candles life and shifts it 
    private void CandleKillerMethod()
    {
        if(CurrHandyState != MrHandyStates.CarryingOther)
        {
            if (CandleLifeTime <= 0f)
            {
                if (ParticleSystemObject.activeInHierarchy)
                {
                    if(Firsted)
                    {
                        BlowoutParticles.Play();
                        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BlowingSound);
                        Trackingtong.ObjectCheckDisabler(ParticleSystemObject);
                    }
                }
            }
            else
            {
                if (CandleLifeTime > 0f && ParticleSystemObject.activeInHierarchy == false)
                {
                    if(Firsted)
                    {
                        //Having the fire thing play before the game cut scene starts is stupid
                        if(Time.frameCount > FramesHolderVar)
                        {
                            Trackingtong.PlayOneShotOnSecondary(LittingSound);
                        }
                        
                        Trackingtong.ObjectCheckEnabler(ParticleSystemObject);
                    }
                }
            }

            //Marks the first pass as done
            if (!Firsted)
            {
                Firsted = !Firsted;
            }
        }
        else
        {
            if (CandleLifeTime > 0f)
            {
                Trackingtong.ObjectCheckDisabler(ParticleSystemObject);
                CandleLifeTime = 0;
            }
        }
    }

    //Locks the z position of the Secondary light so things aren't messed by floor sprites
    private void BackLightZPlacerMethod()
    {
        if(LightsLocked)
        {
            //Locks the backlight to a position
            SecondaryLightObject.transform.position = new Vector3(SecondaryLightObject.transform.position.x, SecondaryLightObject.transform.position.y, LightsLockingPosSecondary.z);
        }
        else
        {
            //Places the backlight in front of whatever background is behind Mr Handy.

            //Does a loop so it doesn't happen every frame.
            if (Time.frameCount > FramesHolder)
            {
                // Looks 12 units along +z for something on the Masker layers and places the light
                // BackgroundOffsetZ in front of what it hits.
                if(Physics.Raycast(transform.position, Vector3.forward, out BackHitter, 12f, Masker))
                {
                    SecondaryLightObject.transform.position = new Vector3(SecondaryLightObject.transform.position.x, SecondaryLightObject.transform.position.y, BackHitter.transform.position.z - BackgroundOffsetZ);
                }

                FramesHolder = Time.frameCount + FramesPerCheck;
            }
        }
    }

    //Puts the particles in the correct positions based on where Mr Handy is going towards
    private void CandleSideShifterMethod()
    {
        // The flame sits on the side the hand faces; this must run after FlipX is updated.
        if (HandSprite.FlipX == false)
        {
            ParticleSystemObject.transform.position = new Vector3(transform.position.x + ParticlesXOffset, transform.position.y + ParticlesYOffset, transform.position.z);
        }
        else
        {
            ParticleSystemObject.transform.position = new Vector3(transform.position.x - ParticlesXOffset, transform.position.y + ParticlesYOffset, transform.position.z);
        }
    }

    //Does the flying around in general state the player is in.
    private void PlayerCandleFollowingMethod()
    {
        //Keeps track of the laft or right of the Player
        
        bool IsTrue = true;
        BellaAblingM(true);

        HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, HandSprite.FlipX);
        CandleSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, CandleSprite.FlipX);
        CandleSideShifterMethod();

        //Uses smooth damping rather than translate, it works a bit better and doesn't have to have extra rigidbody compenents
        Vector3 NextPositio = Vector3.zero;

        //Simplified this check, still works
        bool TestFood = Inputter.right;

        // Stays on the side opposite the player's facing: facing right puts the target at the
        // player's x minus PlayerOffsetX.
        if (TestFood == false)
        {
            NextPositio = new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ);
        }
        else if (TestFood == IsTrue)
        {
            NextPositio = new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ);
        }

        //This checks to see if the Mr Handy is entirely at the desired position, if it is then no dampening occurs
        if (transform.position != NextPositio)
        {
            //Gets the distance between the mr handy and the target
            //Then between the player and the target
            if (Vector3.Magnitude(NextPositio - transform.position) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
            {
                //Slower ammount
                transform.position = Vector3.SmoothDamp(transform.position, NextPositio, ref Dampener, MoveSpeed);
            }
            else
            {
                //Faster ammount
                transform.position = Vector3.SmoothDamp(transform.position, NextPositio, ref Dampener, ChaseSpeed);
            }
        }
        
        BackLightZPlacerMethod();

        // The bob only moves while the companion is at or above the player's height.
        if (PlayerS.transform.position.y <= transform.position.y)
        {
            UpperDifferMethod();
        }
    }

    //Makes Mr Handy follow the player while carrying the other object.
    private void PlayerCarryFollowingMethod()
    {
        //Keeps track of the laft or right of the Player

        bool IsTrue = true;
        BellaAblingM(false);

        HandSprite.FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, HandSprite.FlipX);

        bool TestFood = Inputter.right;

        if (TestFood == false)
        {
            if (transform.position != new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ))
            {
                Vector3 TempVec = new Vector3(PlayerS.transform.position.x + PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ) - transform.position;

                if (Vector3.Magnitude(TempVec) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                {
                    GetComponent<Rigidbody>().transform.Translate((TempVec) * (MoveSpeed) * Time.deltaTime);
                }
                else
                {
                    // The InverseLerp compares the distance to the player with the target gap, so the resulting
                    // speed factor only varies from 0 to 1.
                    GetComponent<Rigidbody>().transform.Translate((TempVec) * (ChaseSpeed * Mathf.InverseLerp(Vector3.Magnitude(TempVec), Vector3.Magnitude(TempVec) * 3f, (Vector3.Magnitude(PlayerS.transform.position - transform.position)))) * Time.deltaTime);
                }
            }
        }
        else if (TestFood == IsTrue)
        {
            if (transform.position != new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ))
            {
                Vector3 TempVec = new Vector3(PlayerS.transform.position.x - PlayerOffsetX, PlayerS.transform.position.y + PlayerOffsetY + Differ, PlayerS.transform.position.z + PlayerOffsetZ) - transform.position;

                if (Vector3.Magnitude(TempVec) > Vector3.Magnitude(PlayerS.transform.position - transform.position))
                {
                    GetComponent<Rigidbody>().transform.Translate((TempVec) * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    GetComponent<Rigidbody>().transform.Translate((TempVec) * (ChaseSpeed * Mathf.InverseLerp(Vector3.Magnitude(TempVec), Vector3.Magnitude(TempVec) * 3f, (Vector3.Magnitude(PlayerS.transform.position - transform.position)))) * Time.deltaTime);
                }
            }
        }

        if (PlayerS.transform.position.y <= transform.position.y)
        {
            UpperDifferMethod();
        }

        //Moves the carried object along with Mr Handy
        if(CarryObjt != null)
        {
            OtherSpriteFlipperM();
            OtherCarryingM();
        }
    }

    //Only makes Mr handy and Bella to be seen when they should be.
    private void BellaAblingM(bool ToMake)
    {
        if(Bella.activeInHierarchy != ToMake)
        {
            Bella.SetActive(ToMake);
        }
    }

    //Puts the object in the right place if they somehow were carried.
    private void OtherCarryingM()
    {
        // The carry offset x and z are mirrored with the facing, so the object stays on the hand's
        // side and in front of or behind it.
        CarryObjt.transform.position = transform.position + new Vector3(CarryOffset.x * ((HandSprite.FlipX) ? -1f : 1f), CarryOffset.y, CarryOffset.z * ((HandSprite.FlipX) ? 1f : -1f));
    }

    //Makes the carried object left or right depending on what Mr Handy supposedly was carrying it from.
    private void OtherSpriteFlipperM()
    {
        if (CarryObjt.GetComponent<tk2dSprite>())
        {
            // Uses the candle sprite's flip as the current value while setting the carried object
            // to the opposite facing.
            CarryObjt.GetComponent<tk2dSprite>().FlipX = !(Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, CandleSprite.FlipX));
        }
    }

    //Causes the differance between the Player and Mr handy to shift when the player is higher or lower 
    //Mean to be more like a Pokemon glide, but it isn't working out.
    private void UpperDifferMethod()
    {
        bool IsTrue = true;
        if (Increasing == false)
        {
            if (Differ <= -FloatDiff)
            {
                Increasing = IsTrue;
            }
            else
            {
                Differ -= FloaterSpeed;
            }
        }
        else if (Increasing == IsTrue)
        {
            if (Differ >= FloatDiff)
            {
                Increasing = false;
            }
            else
            {
                Differ += FloaterSpeed;
            }
        }
    }

    //Puts the candle out straight away
    public void KillTheFireMethod()
    {
        CandleLifeTime = 0;
        ParticleSystemObject.SetActive(false);
        BlowoutParticles.Play();
    }
    #endregion
}
