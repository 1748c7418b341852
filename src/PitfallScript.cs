/*
 * Makes a pit trigger hurt the player and send them back to a stored safe spot. On contact it
 * plays the damage sound, resets every ghost platform, takes MaxHealth / Fraction health unless
 * the player is Interacting, and starts Activator. Activator switches off the player's collider,
 * waits 0.25 s and moves them. OneSided always uses LastPos, TwoSided picks LastPos or
 * SecondaryPos by which side of the pit the player is on, and PrePooser keeps refreshing LastPos
 * in Update while the player stands on ground, then nudges the target towards ground found by
 * short raycasts. The trigger paths need Update to have found the player and cached its components
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitfallScript : MonoBehaviour
{
    /// <summary>
    /// Only PrePooser overwrites this at runtime; for the other types it keeps whatever value it
    /// was given.
    /// </summary>
    public Vector3 LastPos;
    /// <summary>
    /// Target used by TwoSided when the player is to the right of the pit's x.
    /// </summary>
    public Vector3 SecondaryPos;
    /// <summary>
    /// Earliest time at which LastPos may be overwritten again.
    /// </summary>
    private float TimerTorter;
    public float TimeOffset;
    /// <summary>
    /// Horizontal distance used both for the ground raycasts and for the nudge; Start sets it to
    /// 0.1.
    /// </summary>
    public float PooserOffset;
    private GameObject PlayerOne;
    private Explore_Movement PlayerExp;
    private PlayerHeatlhScript PlayerHeal;
    /// <summary>
    /// Last non-moving platform the player touched, kept so Activator can switch it off and back on
    /// around its raycasts.
    /// </summary>
    public GameObject Platter;
    /// <summary>
    /// Divisor for the damage. With MaxHealth 154, a fall costs 14 normally, or 11 when a
    /// MachacabolaScr sits on the same object.
    /// </summary>
    public int Fraction;
    public enum TypesOfPitfalls
    {
        OneSided, TwoSided, PrePooser
    }
    public TypesOfPitfalls Type;
    /// <summary>
    /// Shared by every relocation path. The caller picks the target, and only PrePooser changes it
    /// here. StartCoroutine runs the body up to the first yield at once, so the Tossed state and
    /// the collider switch-off happen in the same frame as the trigger.
    /// </summary>
    private IEnumerator Activator (Vector3 TargetPos, Explore_Movement PlayerStater)
    {
        PlayerStater.Over_State = Explore_Movement.Player_States.Tossed;
        // Leaving water resets drag and puts both exploring states to Airborne, so the player does
        // not arrive with the water flags still set.
        if (PlayerStater.InWater)
        {
            PlayerStater.gameObject.GetComponent<Rigidbody> ().drag = 0;
            PlayerStater.WaterBottom = false;
            PlayerStater.WaterRestrict = false;
            PlayerStater.DoGroundChecks = true;
            PlayerStater.PreExpState = Explore_Movement.Exploring_States.Airborne;
            PlayerStater.Exp_State = Explore_Movement.Exploring_States.Airborne;
            PlayerStater.InWater = false;
        }
        //turn off player collisions completely
        PlayerOne.GetComponent<Collider> ().enabled = false;
        //Wait a time for fade to complete
        yield return new WaitForSeconds (0.25f);
        //Modify player's state 
        PlayerStater.Over_State = Explore_Movement.Player_States.FacePlanting;
        //Place him to the lastpos given to this instance of the script
        switch (Type)
        {
            // OneSided and TwoSided use the target exactly as passed in.
            case TypesOfPitfalls.OneSided:
                PlayerOne.transform.position = TargetPos;
                break;
            case TypesOfPitfalls.TwoSided:
                PlayerOne.transform.position = TargetPos;
                break;
            case TypesOfPitfalls.PrePooser:
                bool Before = false;
                bool After = false;
                //Turn off platforms before checking if ground exists (this is so that platforms not seen by a raycast) 
                //and later turning up the platform again
                if (Platter != null)
                {
                    if (Platter.GetComponent<PlatformScript> ()) 
                    {
                        Platter.GetComponent<PlatformScript> ().enabled = false;
                        Platter.GetComponent<Collider> ().enabled = true;
                    }
                }
                //Check for ground at the front
                After = CheckForGround(TargetPos, PooserOffset, After);
                //Check for ground at the back
                Before = CheckForGround (TargetPos, -PooserOffset, After);
                //If no ground at the back but there is ground at the front nudge it forward
                if (!Before & After)
                {
                    // Example: target x 5 with offset 0.1 and ground found only at 5.1; the target
                    // moves to 5.1. The shift is always exactly one offset.
                    TargetPos = new Vector3(TargetPos.x + PooserOffset, TargetPos.y, TargetPos.z);
                }
                //If no ground at the front but there is ground at the back nudge it backwards
                else if (Before && !After) 
                {
                    TargetPos = new Vector3(TargetPos.x - PooserOffset, TargetPos.y, TargetPos.z);
                }
                //Ground at both sides, keep the position as it is
                else if (Before & After)
                {
                    // This branch leaves the position unchanged; when neither ray finds ground, no
                    // branch runs and the target is also left as it was.
                    TargetPos = new Vector3(TargetPos.x, TargetPos.y, TargetPos.z);
                }
                //Restore the platform's functionality
                if (Platter != null)
                {
                    if (Platter.GetComponent<PlatformScript>())
                    {
                        // The remembered platform is switched back on with PlayerOnThis set to
                        // true.
                        Platter.GetComponent<PlatformScript>().PlayerOnThis = true;
                        Platter.GetComponent<PlatformScript>().enabled = true;
                    }
                }
                else
                {
                    // With no remembered platform, PlayerOnThis is cleared on every object tagged
                    // Platform, and active moving platforms release PlayerOn and PlayerLock.
                    if (GameObject.FindGameObjectsWithTag("Platform").Length > 0)
                    {
                        GameObject[] OtherPlat = GameObject.FindGameObjectsWithTag("Platform");
                        for (int i = 0; i < OtherPlat.Length; i++)
                        {
                            if (OtherPlat[i].GetComponent<PlatformScript>())
                            {
                                OtherPlat[i].GetComponent<PlatformScript>().PlayerOnThis = false;
                            }
                            if (OtherPlat[i].GetComponent<MovingPlatformScript>() && OtherPlat[i].GetComponent<MovingPlatformScript>().Active)
                            {
                                OtherPlat[i].GetComponent<MovingPlatformScript>().PlayerOn = false;
                                OtherPlat[i].GetComponent<MovingPlatformScript>().PlayerLock = false;
                            }
                        }
                    }
                }
                // The move comes after the platform states are restored, in the same frame.
                PlayerOne.transform.position = TargetPos;
                break;
        }
        //Give him back his collider so he may get direct input
        PlayerOne.GetComponent<Collider> ().enabled = true;
        //Make him jump again because he felt the pain of falling down
        PlayerOne.GetComponent<Explore_Movement> ().Jump_Enabler = true;
    }
    /// <summary>
    /// Any state other than Interacting or Other takes the damaging path; Interacting is relocated
    /// without damage; Other is ignored.
    /// </summary>
    private void OnTriggerEnter (Collider HeIsHere)
    {
        //If player touches us then fade him
        if (HeIsHere.gameObject.tag == "Player" && HeIsHere.gameObject.GetComponent<Explore_Movement>()) 
        {
            //Store player's engine for later reference
            Explore_Movement PlayingStation = HeIsHere.gameObject.GetComponent<Explore_Movement> ();
            //If he is not healing or dead in any other way proceed
            if (PlayingStation.Over_State != Explore_Movement.Player_States.Interacting && PlayingStation.Over_State != Explore_Movement.Player_States.Other) 
            {
                ProccessM ();
            }
            else if (PlayingStation.Over_State == Explore_Movement.Player_States.Interacting && PlayingStation.Over_State != Explore_Movement.Player_States.Other)
            {
                RelocatingM ();
            }
        }
    }
    /// <summary>
    /// OnTriggerStay is called on every physics step the player stays inside, so RelocatingM keeps
    /// running while the player stays Interacting.
    /// </summary>
    private void OnTriggerStay (Collider HeIsHere)
    {
        //If player touches us then fade him
        if (HeIsHere.gameObject.tag == "Player" && HeIsHere.gameObject.GetComponent<Explore_Movement>()) 
        {
            //Store player's engine for later reference
            Explore_Movement PlayingStation = HeIsHere.gameObject.GetComponent<Explore_Movement> ();
            //If he is not healing or dead in any other way proceed
            if (PlayingStation.Over_State == Explore_Movement.Player_States.Interacting && PlayingStation.Over_State != Explore_Movement.Player_States.Other) 
            {
                RelocatingM ();
            }
        }
    }
    /// <summary>
    /// Same relocation as ProccessM, but no health is taken.
    /// </summary>
    private void RelocatingM()
    {
        Trackingtong.SoundPlayerDamageM();
//Restore all existing geists
GameObject[] Canibals = GameObject.FindGameObjectsWithTag("Platform");
// Calls RestoreMeM on every object tagged Platform that has a PlatformGeistScript, which stops its
// vanish sequence and resets opacity, animation and PlatformScript.
if (Canibals.Length > 0)
{
    for (int i = 0; i < Canibals.Length; i++)
    {
        if (Canibals[i].GetComponent<PlatformGeistScript>())
        {
            Canibals[i].GetComponent<PlatformGeistScript>().RestoreMeM();
        }
    }
}
        switch (Type)
        {
            // The z value always comes from the player's current position, so only x and y are
            // taken from the stored spot.
            case TypesOfPitfalls.OneSided:
                //As distance offset is constant set proper position via abscissa of last valid pos
                StartCoroutine (Activator (new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                break;
            // A player x at or left of the pit's own x goes to LastPos; anything greater goes to
            // SecondaryPos.
            case TypesOfPitfalls.TwoSided:
                //Check if player is to the left of this script's game object or the right of it. 
                if (PlayerOne.transform.position.x <= transform.position.x)
                {
                    //If player is to the left of the abscissa send player back to the position saved to the left
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                }
                else
                {
                    //If player is to the right of the abscissa send player back to the position saved to the right
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                }
                break;
            // Passes LastPos whole, including its saved z, and Activator may nudge it.
            case TypesOfPitfalls.PrePooser:
                //Again no hard positioning, the central pos at back vector variable will be passed to shory to see
                //to offset edit it later.
                StartCoroutine(Activator(LastPos, PlayerExp));
                break;
        }
    }
    /// <summary>
    /// Damaging version of RelocatingM. Health is reduced straight away, before Activator's 0.25 s
    /// wait has passed.
    /// </summary>
    private void ProccessM() 
    {
        Trackingtong.SoundPlayerDamageM();      
        //Restore all existing geists
        GameObject[] Canibals = GameObject.FindGameObjectsWithTag("Platform");
        if (Canibals.Length > 0)
        {
            for (int i = 0; i < Canibals.Length; i++)
            {
                if (Canibals[i].GetComponent<PlatformGeistScript>())
                {
                    Canibals[i].GetComponent<PlatformGeistScript>().RestoreMeM();
                }
            }
        }
        switch (Type) 
        {
            case TypesOfPitfalls.OneSided:
                //As distance offset is constant set proper position via abscissa of last valid pos
                StartCoroutine (Activator (new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                //10% damage aprox
                PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                break;
            case TypesOfPitfalls.TwoSided:
                //Check if player is to the left of this script's game object or the right of it. 
                if (PlayerOne.transform.position.x <= transform.position.x)
                {
                    //If player is to the left of the abscissa send player back to the position saved to the left
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                    //10% damage aprox
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                }
                else
                {
                    //If player is to the right of the abscissa send player back to the position saved to the right
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                    //10% damage aprox
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                }
                break;
            case TypesOfPitfalls.PrePooser:
                //Again no hard positioning, the central pos at back vector variable will be passed to shory to see
                //to offset edit it later.
                StartCoroutine(Activator(LastPos, PlayerExp));
                //10% damage aprox
                PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                break;
        }
    }
    /// <summary>
    /// Fraction and PooserOffset are assigned here whatever values they were given beforehand.
    /// </summary>
    void Start ()
    {
        if (GetComponent<MachacabolaScr>())
        {
            Fraction = 14;
        }
        else
        {
            Fraction = 11;
        }
        PooserOffset = 0.1f;
        // Picked once per pit; at 60 frames per second, 0.08 to 0.1 s keeps LastPos saves about 5
        // to 6 frames apart.
        TimeOffset = UnityEngine.Random.Range (0.08f, 0.1f);
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    /// <summary>
    /// Setup in stages: it keeps looking for the player while PlayerOne is null, caches health and
    /// movement on a later frame, and only after that runs tracking each frame.
    /// </summary>
    void Update ()
    {
        if (PlayerOne == null)
        {
            PlayerOne = Trackingtong.PlayerFindingMethod (PlayerOne);
        }
        else if (PlayerExp == null)
        {
            PlayerHeal = PlayerOne.GetComponent<PlayerHeatlhScript> ();
            PlayerExp = PlayerOne.GetComponent<Explore_Movement> ();
        }
        else
        {
            ManagerOfTypes ();
        }
    }
    /// <summary>
    /// Assigns only when the platform differs from the stored one.
    /// </summary>
    private void MakePlatterM (GameObject ToM)
    {
        if (Platter != ToM)
        {
            Platter = ToM;
        }
    }
    /// <summary>
    /// Only PrePooser tracks anything; the other types rely on fixed positions.
    /// </summary>
    private void ManagerOfTypes ()
    {
        //No control or time offset needed for either of these methods
        switch (Type)
        {
            case TypesOfPitfalls.OneSided:
                break;
            case TypesOfPitfalls.TwoSided:
                break;
            case TypesOfPitfalls.PrePooser:
                //If physics manager is setting any sort of platform proceed
                if (PlayerExp.TouchedPlatform != null)
                {
					// On a moving platform no LastPos is saved this frame, and the call after this
					// if-chain still stores the touched platform in Platter.
					if (PlayerExp.TouchedPlatform.GetComponent<MovingPlatformScript> ())
					{
						MakePlatterM (null);
					}
					else if (Time.time > TimerTorter && PlayerExp.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerExp.GroundBelow && PlayerExp.Over_State != Explore_Movement.Player_States.FacePlanting)//Guarantee that the player is on a platform and not getting hurt
					{
						// Saves only when the timer has passed, the player is InPlat with ground
						// below, and is not FacePlanting. A save at 3.00 with TimeOffset 0.09
						// allows the next save at 3.09 at the earliest.
						LastPos = PlayerOne.transform.position; //Great there is an last position pool, now we have a platform
                        TimerTorter = Time.time + TimeOffset;
					}
					MakePlatterM(PlayerExp.TouchedPlatform); //Gosh to handle coroutine end upon platform destruction, must constantly save the last non-zero platform avaiable
				}
                else //As platform is now zero set null platform since we need player to have platform for the position to be saved
                {
					// With no platform touched, a save is also allowed while the player stands on
					// the water bottom.
					MakePlatterM (null);
					//If Physics manager is setting any sort of ground proceed...
					if (Time.time > TimerTorter) //Do the timer thingy so that the game registers one platform as a whole...one single frame is not enough!
                    {
						if ((PlayerExp.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerExp.GroundBelow)||(PlayerExp.WaterBottom && PlayerExp.InWater))
                        {
							if (PlayerExp.Over_State != Explore_Movement.Player_States.FacePlanting)
							{
								LastPos = PlayerOne.transform.position; //All right we have ground at beneath and platform doesn't exist, so assume true bottom reference
								TimerTorter = Time.time + TimeOffset; 
							}
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Casts 0.3 units straight down from a point shifted by Offset along x. The result is true
    /// only if the hit object is tagged Floor or Platform. Example: x 4 with Offset -0.1 casts from
    /// 3.9. The turner argument is a copy, so only the return value reaches the caller.
    /// </summary>
    private bool CheckForGround (Vector3 Pos, float Offset, bool turner)
    {
        RaycastHit Ris;
        bool Ret;
        if (Physics.Raycast(new Vector3(Pos.x + Offset, Pos.y, Pos.z), Vector3.down, out Ris, 0.3f))
        {
            if (Ris.collider.gameObject.tag == "Floor" || Ris.collider.gameObject.tag == "Platform")
            {
                Ret = true;
            }
            else
            {
                Ret = false;
            }
        }
        else
        {
            Ret = false;
        }
        return turner = Ret;
    }
    /// <summary>
    /// Same test, but it starts from IniX + Offset and writes the result into turner through ref.
    /// </summary>
    private void CheckForGround (Vector3 Pos, float IniX, float Offset, ref bool turner)
    {
        RaycastHit Ris;
        bool Ret;
        if (Physics.Raycast(new Vector3(IniX + Offset, Pos.y, Pos.z), Vector3.down, out Ris, 0.3f))
        {
            if (Ris.collider.gameObject.tag == "Floor" || Ris.collider.gameObject.tag == "Platform")
            {
                Ret = true;
            }
            else
            {
                Ret = false;
            }
        }
        else
        {
            Ret = false;
        }
        turner = Ret;
    }
    /// <summary>
    /// Public entry to the damaging relocation. It skips the sound and the ghost platform reset,
    /// and uses 11 when Fraction is 0, which avoids dividing by zero. PlayerOne, PlayerExp and
    /// PlayerHeal must already be set.
    /// </summary>
    public void UsePitfallScr ()
    {
        //No control or time offset needed for either of these methods
        switch (Type)
        {
            case TypesOfPitfalls.OneSided:
                //As distance offset is constant set proper position via abscissa of last valid pos
                StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                //10% damage aprox
                if (Fraction == 0)
                {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / 11;
                }
                else
                {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                }
                break;
            case TypesOfPitfalls.TwoSided:
                //Check if player is to the left of this script's game object or the right of it. 
                if (PlayerOne.transform.position.x <= transform.position.x)
                {
                    //If player is to the left of the abscissa send player back to the position saved to the left
                    StartCoroutine(Activator(new Vector3(LastPos.x, LastPos.y, PlayerOne.transform.position.z), PlayerExp));
                    //10% damage aprox
                    if (Fraction == 0)
                    {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / 11;
                    }
                    else
                    {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                    }
                }
                else
                {
                    //If player is to the right of the abscissa send player back to the position saved to the right
                    StartCoroutine(Activator(new Vector3(SecondaryPos.x, SecondaryPos.y, PlayerOne.transform.position.z), PlayerExp));
                    //10% damage aprox
                    if (Fraction == 0)
                    {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / 11;
                    }
                    else
                    {
                        PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                    }
                }
                break;
            case TypesOfPitfalls.PrePooser:
                //Again no hard positioning, the central pos at back vector variable will be passed to shory to see
                //to offset edit it later.
                StartCoroutine(Activator(LastPos, PlayerExp));
                //10% damage aprox
                if (Fraction == 0)
                {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / 11;
                }
                else
                {
                    PlayerHeal.CurrentHealth -= PlayerHeal.MaxHealth / Fraction;
                }
                break;
        }
    }
}
