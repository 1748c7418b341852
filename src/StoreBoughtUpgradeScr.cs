/*
 * Runs a full-screen upgrade announcement. It fades in a backdrop, an animated icon, header and
 * body text and a number line, then shows the stat as it was before the upgrade. It then swaps in
 * the current value with a sound, holds, and fades everything out. OnEnable picks the sprite list,
 * texts and starting value for CurrentUpgrade; Update drives the Staters machine through UberM;
 * OnGUI draws whatever alphas the machine has reached. Timing lives in the Values list, read by
 * position. With a store it starts at once and hands control back to StoreScr; without one it
 * waits for the player to land, returns them to exploring and recycles itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreBoughtUpgradeScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public string LeftJoyAnim;
    public string RightJoyAnim;

    public EvilStoreManagerScript StoreScr;
    /// <summary>
    /// Timers and rates read by position: 0 is the time of the next icon frame, 1 a hold deadline,
    /// 2 the current time snapshot, 3 the icon frame interval, 4 the fade speed in alpha per
    /// second, 5 the delay before the new value appears, 6 how long the new value stays, and 7 the
    /// alpha the backdrop fades to.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Stat value read in OnEnable for the numeric upgrades; the stamina, sword, sling and hammer
    /// cases leave it as it was.
    /// </summary>
    private int IniValHolder;

    //this controls all the color changing happen
    public enum Staters
    {
        BlackFadingIn,
        SPriteFadingIn,
        TextFadingIn,
        NumbersFadingIn,
        PreUpgradeHolding,
        UpgradeHolding,
        FadingOut1,
        FadingOut2,
        AwaitingLanding
    };

    //the matrix used to determine where everything is drawn
    Matrix4x4 Matrixt;
    public Texture2D BlackFilter;
    public Color BackColor;


    public enum TypesOfUpgrades //here are all the types of upgrades that can be applied to a the character, as well as the ones that can be peeked at
    {
        LifeUpgrade,
        AttackUpgrade,
        StaminaUpgrade,
        ShieldUpgrade,
        PotionUpGrade,
        SwordUpgrade,
        SlingUpgrade,
        HammerUpgrade
    };

    //here are all the sprites that the upgrade shows
    public List<IconAndRectBuild> LifeSprites;
    public List<IconAndRectBuild> AttackSprites;
    public List<IconAndRectBuild> StaminaSprites;
    public List<IconAndRectBuild> ShieldSprites;
    public List<IconAndRectBuild> PotionSprites;
    public List<IconAndRectBuild> SwordSprites;
    public List<IconAndRectBuild> SlingSprites;
    public List<IconAndRectBuild> HammerSprites = new List<IconAndRectBuild>();
    /// <summary>
    /// Points at one of the per-type lists chosen in OnEnable; OnGUI draws SpritesHolder[CurrText],
    /// so the chosen list needs at least one entry.
    /// </summary>
    List<IconAndRectBuild> SpritesHolder = new List<IconAndRectBuild>();
    /// <summary>
    /// Index of the icon frame currently drawn, advanced and wrapped by SpriteChangerM.
    /// </summary>
    private int CurrText;

    public Color SpriteColor;//alpha for sprites

    //here are all the writings the upgrade shows
    //with the headers holding the header text, and the bottoms holding the information
    public TextAndRectBuilder LifeHeader;
    public TextAndRectBuilder AttackHeader;
    public TextAndRectBuilder StaminaHeader;
    public TextAndRectBuilder ShieldHeader;
    public TextAndRectBuilder PotionHeader;
    public TextAndRectBuilder SwordHeader;
    public TextAndRectBuilder SlingHeader;
    public TextAndRectBuilder HammerHeader;

    public TextAndRectBuilder LifeBottom;
    public TextAndRectBuilder AttackBottom;
    public TextAndRectBuilder StaminaBottom;
    public TextAndRectBuilder ShieldBottom;
    public TextAndRectBuilder PotionBottom;
    public TextAndRectBuilder SwordBottom;
    public TextAndRectBuilder SlingBottom;
    public TextAndRectBuilder HammerBottom;
	
	//the sounds the upgrade obtain event plays
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Header and body chosen for the current upgrade; only their ParamText is drawn, placed with
    /// the Life rects and styles.
    /// </summary>
    public TextAndRectBuilder HeaderHolder;
	public TextAndRectBuilder BottomHolder;
	public Color TextColor;//alpha for text
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //here are the numerical values of the upgrades obtained
	public string Numberer;
    public TextAndRectBuilder LifeNumberer;
	public Color NumberersColor;//alpha for numbers
	
	/// <summary>
	/// Passed to GUI.depth so this overlay can be layered against other OnGUI drawers.
	/// </summary>
	public int GuiDepther;
	
	public TypesOfUpgrades CurrentUpgrade;
	public Staters CurrState;
	

	// Use this for initialization
	void Awake ()
		{
			//all the writings here share the same text style
			AttackHeader.TextStyle = LifeHeader.TextStyle;
			StaminaHeader.TextStyle = LifeHeader.TextStyle;
			ShieldHeader.TextStyle = LifeHeader.TextStyle;
			PotionHeader.TextStyle = LifeHeader.TextStyle;

            AttackBottom.TextStyle = LifeBottom.TextStyle;
			StaminaBottom.TextStyle = LifeBottom.TextStyle;
			ShieldBottom.TextStyle = LifeBottom.TextStyle;
			PotionBottom.TextStyle = LifeBottom.TextStyle;
        }
	
	void OnEnable ()
		{
			// Builds the GUI scaling matrix before anything is drawn; UberM refreshes it every
			// frame afterwards.
			Trackingtong.ScreenMatrixAdjuster (ref Matrixt);

           
            // The player lookup runs only while Explorer is unset, so later enables of a pooled
            // instance reuse the cached PlayerS and Explorer.
            if (Explorer == null)
                {
                    PlayerS = Trackingtong.PlayerFindingMethod3();
                    Explorer = PlayerS.GetComponent<Explore_Movement>();
                }
			
            // All four layers restart invisible, so the fade-in states begin from zero each time
            // the object is reused.
            BackColor.a = 0;
			SpriteColor.a = 0;
			TextColor.a = 0;
			NumberersColor.a = 0;

            // Without a store the upgrade type is fetched here. With a store, the CurrentUpgrade
            // already on the object is used, and the player is frozen at once in a joy pose chosen
            // by facing.
            if(StoreScr == null)
                {
                    CurrentUpgrade = Trackingtong.UpgradeFinderM();
                }
            else
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Other;
                    if (Explorer.left)
                        {
                            PlayerS.GetComponent<tk2dSpriteAnimator>().Play(LeftJoyAnim);
                        }
                    else
                        {
                            PlayerS.GetComponent<tk2dSpriteAnimator>().Play(RightJoyAnim);
                        }
                }

            //the switch statement below gives proper values to the sprites, texts and numbers of the object, depending on the type of upgrade
            switch (CurrentUpgrade)
			{
				case TypesOfUpgrades.LifeUpgrade:
					SpritesHolder = LifeSprites;

                    HeaderHolder = LifeHeader;
					BottomHolder = LifeBottom;
					// The before value is the current maximum minus the upgrade step: a MaxHealth
					// of 20 shows 15 here and 20 once PreUpgradeHolding ends.
					IniValHolder = PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth;
					Numberer = (IniValHolder - 5).ToString();
					break;
				case TypesOfUpgrades.AttackUpgrade:
					SpritesHolder = AttackSprites;

					HeaderHolder = AttackHeader;
					BottomHolder = AttackBottom;
					IniValHolder = Explorer.PlayerPower;
					// Attack steps by one, so a PlayerPower of 3 shows 2 first.
					Numberer = (Explorer.PlayerPower - 1).ToString();
					break;
				case TypesOfUpgrades.StaminaUpgrade:
					SpritesHolder = StaminaSprites;

					HeaderHolder = StaminaHeader;
					BottomHolder = StaminaBottom;
					// Tiered upgrades are checked as a chain: each later pref is read only when
					// the previous one equals 1, and the deepest match wins. If the first pref is
					// not 1, Numberer keeps whatever text it already held.
					if(PlayerPrefs.GetInt("StaminaRegenUpgrade1") == 1)
						{
							Numberer = "None";
							if(PlayerPrefs.GetInt("StaminaRegenUpgrade2") == 1)
								{
									Numberer = "Stamina Upgrade +1";
									if(PlayerPrefs.GetInt("StaminaRegenUpgrade3") == 1)
										{
											Numberer = "Stamina Upgrade +2";
										}
								}
						}
					break;
				case TypesOfUpgrades.ShieldUpgrade:
					SpritesHolder = ShieldSprites;

					HeaderHolder = ShieldHeader;
					BottomHolder = ShieldBottom;
					IniValHolder = Explorer.Shielder.ShieldMaxDura;
					// Shield durability steps by 30: a ShieldMaxDura of 90 shows 60 first.
					Numberer = (IniValHolder - 30).ToString();
					break;
				case TypesOfUpgrades.PotionUpGrade:
					SpritesHolder = PotionSprites;

					HeaderHolder = PotionHeader;
					BottomHolder = PotionBottom;
					IniValHolder = PlayerS.GetComponent<PotionHandlerScript>().MaxPotions;
					Numberer = (IniValHolder - 1).ToString();
					break;
				case TypesOfUpgrades.SwordUpgrade:
					SpritesHolder = SwordSprites;

					HeaderHolder = SwordHeader;
					BottomHolder = SwordBottom;
					if(PlayerPrefs.GetInt("SwordChargeUpgrade1") == 1)
						{
							Numberer = "None";
							if(PlayerPrefs.GetInt("SwordChargeUpgrade2") == 1)
								{
									Numberer = "Sword +1: Charge Attack 1";
									if(PlayerPrefs.GetInt("SwordStaminaUpgrade1") == 1)
										{
											Numberer = "Sword +2: Charge Attack 2";
										}
								}
						}
					break;
				case TypesOfUpgrades.SlingUpgrade:
					SpritesHolder = SlingSprites;

					HeaderHolder = SlingHeader;
					BottomHolder = SlingBottom;
					if(PlayerPrefs.GetInt("SlingshotSizeUpgrade1") == 1)
						{
							Numberer = "None";
							if(PlayerPrefs.GetInt("SlingshotSizeUpgrade2") == 1)
								{
									Numberer = "Slingshot +1: Bigger Pellet";
									if(PlayerPrefs.GetInt("SlingshotReticuleUpgrade") == 1)
										{
											Numberer = "Slingshot +2: Even Bigger Pellet";
											if(PlayerPrefs.GetInt("SlingshotSizeUpgrade3") == 1)
												{
													Numberer = "Slingshot +3: Improved Aiming";
												}
										}
								}
						}

					break;
				case TypesOfUpgrades.HammerUpgrade:
					SpritesHolder = HammerSprites;

					HeaderHolder = HammerHeader;
					BottomHolder = HammerBottom;
					if(PlayerPrefs.GetInt("HammerStaminaUpgrade1") == 1)
						{
							Numberer = "None";
							if(PlayerPrefs.GetInt("HammerStaminaUpgrade2") == 1)
								{
									Numberer = "Hammer +1: -1 Stamina Cost";
									if(PlayerPrefs.GetInt("HammerStunUpgrade") == 1)
										{
											Numberer = "Hammer +2: -2 Stamina Cost";
										}
								}
						}
						break;
			}
            // The icon animation restarts from its first frame on every enable.
            CurrText = 0;
            
			//this canvas is there to prevent old elements from getting popped up and making the scene look cluttered
			//this might result in a (harmless) error for the first upgrade you get, as all the other upgrades are yet to be instantiated (and therefore cannot be recycled)
			List<GameObject> Canvases = Trackingtong.AllGameobjectsTurnerM ();
			
			if(Canvases.Count > 0)
				{
					for (int i = 0; i < Canvases.Count; i++)
						{
							// When another object from the lookup carries this script with the
							// same CurrentUpgrade, it is this object, not the matching one, that
							// goes back to the pool.
							if(Canvases != null && Canvases[i] != gameObject && Canvases[i].GetComponent<StoreBoughtUpgradeScr>() && Canvases[i].GetComponent <StoreBoughtUpgradeScr> ().CurrentUpgrade == CurrentUpgrade)
								{
									ObjectPool.Recycle(transform);
								}
						}
				}
			
			
			//basically, if the object's from the ice area, it has to wait till the player lands before the upgrade sequence begins			
			if(StoreScr == null)
				{
					CurrState = Staters.AwaitingLanding;
				}
			//otherwise, it starts right away
			else
				{
					// Snapshots the current time, so the hold deadline starts out already due and
					// the icon frame timer counts from this moment.
					Values[2].ParamValue = Time.time;
					Values[1].ParamValue = Values[2].ParamValue;
					// Next frame time is one frame interval after the current time, so the icon
					// animates from the start of the sequence.
					Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
					CurrState = Staters.BlackFadingIn;
				}
		}
	
	// Update is called once per frame
	void Update () 
		{
        
			UberM ();
		}
	
	void OnGUI ()
		{
			// The backdrop is drawn with the identity matrix so it covers the real screen size;
			// everything after it uses Matrixt.
			GUI.matrix = Matrix4x4.identity;
			
			GUI.depth = GuiDepther;
			
			GUI.color = BackColor;					
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), BlackFilter);

			GUI.matrix = Matrixt;
			
			GUI.color = SpriteColor;
			// Every upgrade type is placed with the first Life sprite's rect; only the texture
			// changes with the upgrade and the frame.
			GUI.DrawTexture (Trackingtong.CenteredRectTurnerM(LifeSprites[0].Recter), SpritesHolder[CurrText].Texturer);
			
			GUI.color = TextColor;
			GUI.Label(LifeHeader.DrawRect, HeaderHolder.ParamText, LifeHeader.TextStyle);
			GUI.Label(LifeBottom.DrawRect, BottomHolder.ParamText, LifeBottom.TextStyle);
			
			GUI.color = NumberersColor;
			GUI.Label(LifeNumberer.DrawRect, Numberer, LifeNumberer.TextStyle);
		}

    /// <summary>
    /// Zeroes both the scripted movement vector and the rigidbody velocity, and is called every
    /// frame of the first three fade states so the player cannot drift.
    /// </summary>
    void KeepPlayerSteadyM ()
        {
            Explorer.MovementVector = Vector3.zero;
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
	
	void UberM ()
		{
			// Values[2] is refreshed before SpriteChangerM and the state checks, so every timer
			// comparison in this frame uses the same time.
			Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
			Values [2].ParamValue = Time.time;
            SpriteChangerM();
			
			switch (CurrState)
				{
					case Staters.AwaitingLanding:
						AwaitingLandingM();
						break;
					case Staters.BlackFadingIn:
                            KeepPlayerSteadyM();
                        // The backdrop stops at Values[7] rather than full opacity, leaving the
                        // scene partly visible; the other layers fade to 1.
                        if (MakeColorFullM(ref BackColor, Values[7].ParamValue))
							{
							CurrState = Staters.SPriteFadingIn;
							}
						break;
					case Staters.SPriteFadingIn:
                            KeepPlayerSteadyM();
                        if (MakeColorFullM(ref SpriteColor))
							{
							CurrState = Staters.TextFadingIn;
							}
						break;
					case Staters.TextFadingIn:
                            KeepPlayerSteadyM();
                        if (MakeColorFullM(ref TextColor))
							{
							CurrState = Staters.NumbersFadingIn;
							}
						break;
					case Staters.NumbersFadingIn:
						// From this state on the player is no longer held still. Once the numbers
						// are fully visible, the old value stays for Values[5] seconds.
						if(MakeColorFullM(ref NumberersColor))
							{
								Values[1].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
								CurrState = Staters.PreUpgradeHolding;
							}
						break;
					case Staters.PreUpgradeHolding:
						// When the delay passes, Numberer is rebuilt from the player's current
						// stats and prefs, so the number line jumps from the old value to the new
						// one.
						if (Values[2].ParamValue > Values[1].ParamValue)
							{
                            switch (CurrentUpgrade)
								{
									case TypesOfUpgrades.LifeUpgrade:
										Numberer = PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth.ToString();
										break;
									case TypesOfUpgrades.AttackUpgrade:
										Numberer = Explorer.PlayerPower.ToString();
										break;
									case TypesOfUpgrades.StaminaUpgrade:
										// Here the chain sits one level higher than in OnEnable:
										// the same prefs that showed None or +1 there now show +1
										// or +2.
										if(PlayerPrefs.GetInt("StaminaRegenUpgrade1") == 1)
											{
												Numberer = "Stamina Upgrade +1";
												if(PlayerPrefs.GetInt("StaminaRegenUpgrade2") == 1)
													{
														Numberer = "Stamina Upgrade +2";
														if(PlayerPrefs.GetInt("StaminaRegenUpgrade3") == 1)
															{
																Numberer = "Stamina Upgrade +3";
															}
													}
											}
										break;
									case TypesOfUpgrades.ShieldUpgrade:
										Numberer = Explorer.Shielder.ShieldMaxDura.ToString();
										break;
									case TypesOfUpgrades.PotionUpGrade:
										Numberer = PlayerS.GetComponent<PotionHandlerScript>().MaxPotions.ToString();
										break;
									case TypesOfUpgrades.SwordUpgrade:
										if(PlayerPrefs.GetInt("SwordChargeUpgrade1") == 1)
											{
												Numberer = "Sword +1: Charge Attack 1";
												if(PlayerPrefs.GetInt("SwordChargeUpgrade2") == 1)
													{
														Numberer = "Sword +2: Charge Attack 2";
														if(PlayerPrefs.GetInt("SwordStaminaUpgrade1") == 1)
															{
																Numberer = "Sword +3: -1 Stamina Cost";
															}
													}
											}
										break;
									case TypesOfUpgrades.SlingUpgrade:
										if(PlayerPrefs.GetInt("SlingshotSizeUpgrade1") == 1)
											{
												Numberer = "Slingshot +1: Bigger Pellet";
												if(PlayerPrefs.GetInt("SlingshotSizeUpgrade2") == 1)
													{
														Numberer = "Slingshot +2: Even Bigger Pellet";
														if(PlayerPrefs.GetInt("SlingshotReticuleUpgrade") == 1)
															{
																Numberer = "Slingshot +3: Improved Aiming";
																if(PlayerPrefs.GetInt("SlingshotSizeUpgrade3") == 1)
																	{
																		Numberer = "Slingshot +4: Super-Sized Pellet";
																	}
															}
													}
											}
										break;
									case TypesOfUpgrades.HammerUpgrade:
										if(PlayerPrefs.GetInt("HammerStaminaUpgrade1") == 1)
											{
												Numberer = "Hammer +1: -1 Stamina Cost";
												if(PlayerPrefs.GetInt("HammerStaminaUpgrade2") == 1)
													{
														Numberer = "Hammer +2: -2 Stamina Cost";
														if(PlayerPrefs.GetInt("HammerStunUpgrade") == 1)
															{
																Numberer = "Hammer +3: Stun Attack";
															}
													}
											}
										break;
								}
							//sets the amount of seconds the upgrade diplays info for (time to hold / time in which the upgraded parameters are peeked at)	
							Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
							// The new value stays on screen until Values[6] seconds from now.
							Values[1].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
							CurrState = Staters.UpgradeHolding;
							}
						break;
					case Staters.UpgradeHolding:
						if (Values[2].ParamValue > Values[1].ParamValue)
							{
							CurrState = Staters.FadingOut1;
							}
						break;
					case Staters.FadingOut1:
						// The nesting makes the fade sequential. Text starts only once the numbers
						// reach zero, and the sprite only once the text does, because layers
						// already at zero return true at once on later frames.
						if(MakeColorZeroM(ref NumberersColor))
							{
                            if(MakeColorZeroM(ref TextColor))
                                {
                                    if(MakeColorZeroM(ref SpriteColor))
									{
										CurrState = Staters.FadingOut2;
									}
								}
							}
						break;
					case Staters.FadingOut2:
						if(MakeColorZeroM(ref BackColor))
							{
								//for the objects that peek at the trophy unlocking menu, I have to make sure they unlock all previously unlockable trophies
								//(So if the player takes won't take the upgrade, they can still unlock them by peeking)
								Trackingtong.UnlockTrophyM(0);
								Trackingtong.UnlockTrophyM (1);
								Trackingtong.UnlockTrophyM (2);
								Trackingtong.UnlockTrophyM (3);
								Trackingtong.UnlockTrophyM (4);
								Trackingtong.UnlockTrophyM (5);
								Trackingtong.UnlockTrophyM (9);
								Trackingtong.UnlockTrophyM (10);
								Trackingtong.UnlockTrophyM (10);
								
								// Store purchases hand control back to the store and only
								// deactivate this object; other announcements return the player to
								// exploring and go back to the pool.
								if(StoreScr != null)
									{
										Explorer.Over_State = Explore_Movement.Player_States.Interacting;
										StoreScr.LimitedAccept = false;
										StoreScr.CurrState = EvilStoreManagerScript.Staters.Active;
										gameObject.SetActive(false);
									}
								else
									{
										Explorer.Over_State = Explore_Movement.Player_States.Exploring;
										ObjectPool.Recycle(transform);
									}
							}
						break;
				}
		}
	
	/// <summary>
	/// Polled every frame until the player is both exploring and on the ground, so an announcement
	/// picked up mid-air starts only after landing.
	/// </summary>
	void AwaitingLandingM ()
		{
			if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if(Explorer.GroundBelow)
						{
                            Explorer.Over_State = Explore_Movement.Player_States.Other;
                            Explorer.MovementVector = Vector3.zero;
                            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                            if (Explorer.left)
								{
									PlayerS.GetComponent<tk2dSpriteAnimator>().Play(LeftJoyAnim);
								}
							else
								{
									PlayerS.GetComponent<tk2dSpriteAnimator>().Play(RightJoyAnim);
								}
							// Both of the player's audio sources are stopped before the sequence
							// starts.
							Trackingtong.AuSourceStopper(Explorer.AuSource1);
							Trackingtong.AuSourceStopper (Explorer.AuSource2);
							
							// Same timer start as the store path in OnEnable.
							Values[2].ParamValue = Time.time;
							Values[1].ParamValue = Values[2].ParamValue;
							Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
							CurrState = Staters.BlackFadingIn;
						}
				}
		}
	
    //this makes the sprites of the peekable item change, simulating animation
    void SpriteChangerM ()
        {
            // Advances one frame each time the current time passes the scheduled frame time,
            // wrapping to 0 after the last: with three sprites CurrText goes 0, 1, 2, 0. The next
            // frame is scheduled Values[3] seconds after now, not after the old schedule.
            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                if(CurrText >= SpritesHolder.Count - 1)
                    {
                        CurrText = 0;
                    }
                else
                    {
                        CurrText ++;
                    }
            Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
            }

        }

    //these color changers obey math like "the x of change stored in the first float has to be changed per second in the second float.
    bool MakeColorZeroM (ref Color ModColor)
		{
			bool ReturnValue = false;
			if (ModColor.a <= 0)
				{
				ModColor.a = 0;
				ReturnValue = true;
				}
			else
				{
				ModColor.a -= Values[4].ParamValue * Time.deltaTime;
				}
			return ReturnValue;
		}
	
	/// <summary>
	/// Raises alpha at the same rate until it reaches Target, clamping any overshoot; a Target of
	/// 0.8 stops the backdrop at 80 percent.
	/// </summary>
	bool MakeColorFullM (ref Color ModColor, float Target)
		{
			bool ReturnValue = false;
			if (ModColor.a >= Target)
				{
				ModColor.a = Target;
				ReturnValue = true;
				}
			else
				{
				ModColor.a += Values[4].ParamValue * Time.deltaTime;
				}
			return ReturnValue;
		}
	
	/// <summary>
	/// Same as the Target overload with Target fixed at 1.
	/// </summary>
	bool MakeColorFullM (ref Color ModColor)
		{
			bool ReturnValue = false;
			if (ModColor.a >= 1)
				{
				ModColor.a = 1;
				ReturnValue = true;
				}
			else
				{
				ModColor.a += Values[4].ParamValue * Time.deltaTime;
				}
			return ReturnValue;
		}
}
