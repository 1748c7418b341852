/*
 * Fades the player's HUD in and out by driving a single alpha value, which AlphaMakingM copies
 * each frame into the three GuiCharacterElements colours. Every frame, MakingFadeM stamps the
 * current time into Values[4] and picks a mode from the player's Over_State: solid, hidden, timed
 * fade or immediate fade. Values[0] holds the time until which the HUD stays fully visible.
 * Values[1] is the hold length, and Values[2] and Values[3] are the per-frame alpha drops of the
 * two fades. PreState makes most modes act only on the first frame of a new state, and the public
 * methods let other code move Values[0] to show the HUD again.
 */
using System.Collections.Generic;
using UnityEngine;

public class HudAlphaManager : MonoBehaviour {
	private Explore_Movement Explorer;
	private Explore_Movement.Player_States CurrState;
	private Explore_Movement.Player_States PreState;
	private PlayerHeatlhScript PlayHealth;
	private GuiCharacterElements Color1;
	private GuiCharacterElements2 Color2;
	private GuiCharacterElements3 Color3;
	public Color AlphaColor;
	/// <summary>
	/// Read by index, so the list needs at least five entries in this order.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private bool Dying;
    /// <summary>
    /// Set once a damage flash has restarted the hold, so SolidHudM2 restarts it only once until a
    /// fading frame clears the flag.
    /// </summary>
    private bool ExpDamTim;

    // Use this for initialization
    void Start () {
		Explorer = GetComponent<Explore_Movement> ();
		PlayHealth = GetComponent<PlayerHeatlhScript>();
		CurrState = Explorer.Over_State;
		PreState = CurrState;
		Color1 = GetComponent<GuiCharacterElements>();
		Color2 = GetComponent<GuiCharacterElements2>();
		Color3 = GetComponent<GuiCharacterElements3>();
		// The HUD starts fully visible and, through Values[0], stays that way for Values[1]
		// seconds after Start.
		AlphaColor.a = 1;

		Values [0].ParamValue = Time.time + Values [1].ParamValue;
	}
	
	// Update is called once per frame
	void Update () {
		MakingFadeM ();
		AlphaMakingM ();
	}

	void MakingFadeM() {
        CurrState = Explorer.Over_State;
        // Values[4] is this frame's time, read by every mode and by the public calls below.
        Values[4].ParamValue = Time.time;
        switch (CurrState) {
            case Explore_Movement.Player_States.Exploring:
                ExploringHudM();
				break;
		    case Explore_Movement.Player_States.Fighting:
			    SolidhudM();
			    break;
		    case Explore_Movement.Player_States.Climbing:
                ExploringHudM();
                break;
            case Explore_Movement.Player_States.FacePlanting:
                GuiFades2M();
                break;
            case Explore_Movement.Player_States.Interacting:
                GuiFades2M();
                break;
		    case Explore_Movement.Player_States.LooseLess:
                NoGuiM();
			    break;
            case Explore_Movement.Player_States.Other:
			    // Application.loadedLevelName gives the active scene's name. In Castle Intro
			    // Hallway these states hide the HUD instead of fading it.
			    if (Application.loadedLevelName == "Castle Intro Hallway") {
				    NoGuiM();
			    } else {
                    GuiFades2M();
                }
			    break;
            case Explore_Movement.Player_States.Paused:
                SolidhudM();
                break;
            case Explore_Movement.Player_States.Tossed:
                SolidhudM();
                break;
            case Explore_Movement.Player_States.Spawning:
			    if (Application.loadedLevelName == "Castle Intro Hallway") {
				    NoGuiM();
			    } else {
				    GuiFadesM();
			    }
                break;
		    case Explore_Movement.Player_States.LavaBoarding:
				GuiFadesM();
			    break;
		    case Explore_Movement.Player_States.LavaBoardingDamage:
				SolidhudM();
			    break;
		    // Dying, Dead and Teleporting touch neither alpha nor PreState, so the HUD keeps
		    // whatever alpha it had.
		    case Explore_Movement.Player_States.Dying:
		    case Explore_Movement.Player_States.Dead:
		    case Explore_Movement.Player_States.Teleporting:
			    break;
	    }
    }

	/// <summary>
	/// Exploring and climbing show a solid HUD in Forest Scene Throne Room or at low health, flash
	/// it on damage, and otherwise let it fade.
	/// </summary>
	void ExploringHudM() {
		if (Application.loadedLevelName == "Forest Scene Throne Room") {
			SolidhudM();
		}
		else if ((Dying = DangerEnabler2(Dying))) {
			SolidhudM();
		}
		else if (PlayHealth.Damaged) {
			SolidHudM2();
			// Damaged is cleared right after being read, so each damage event triggers one flash.
			PlayHealth.Damaged = false;
		} else {
			GuiFadesM();
			if (ExpDamTim) {
				ExpDamTim = false;
			}
		}
	}

    /// <summary>
    /// Returns true only while health is above zero and below MaxHealth / FractionDanger. For
    /// example, MaxHealth 12 and FractionDanger 4 give a threshold of 3, so health 1 or 2 counts as
    /// danger. When health is at or above the threshold and Temper is true, the hold restarts, so
    /// the HUD lingers before fading.
    /// </summary>
    bool DangerEnabler2(bool Temper) {
        if (PlayHealth.CurrentHealth >= (PlayHealth.MaxHealth / PlayHealth.FractionDanger)) {
            if (Temper) {
                Temper = false;
                Values[0].ParamValue = Values[4].ParamValue + Values[1].ParamValue;
            }
        } else if (PlayHealth.CurrentHealth < (PlayHealth.MaxHealth / PlayHealth.FractionDanger) && PlayHealth.CurrentHealth > 0) {
            if (!Temper) {
                Temper = true;
            }
        } else if (PlayHealth.CurrentHealth <= 0) {
            Temper = false;
        }
        return Temper;
    }

	/// <summary>
	/// Hides the HUD at once, only on the first frame of a new state. Because no mode ever sets
	/// PreState to Climbing, going from Exploring to Climbing and back is not treated as a state
	/// change.
	/// </summary>
	void NoGuiM() {
		if (PreState != CurrState && CurrState != Explore_Movement.Player_States.Climbing) {
			AlphaColor.a = 0;
			PreState = CurrState;
		}
	}

	/// <summary>
	/// Called on damage. Shows the HUD and restarts the hold for Values[1] seconds, only once until
	/// ExpDamTim is cleared.
	/// </summary>
	void SolidHudM2() {
		if (ExpDamTim == false) {
			AlphaColor.a = 1;
			Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
			ExpDamTim = true;
		}
	}

	/// <summary>
	/// Sets full alpha on the first frame of a new state. Later frames leave alpha alone, so a fade
	/// already under way is not undone.
	/// </summary>
	void SolidhudM() {
		if (PreState != CurrState && CurrState != Explore_Movement.Player_States.Climbing) {
			AlphaColor.a = 1;
			PreState = CurrState;
		}

	}

	/// <summary>
	/// Only alpha changes; each element keeps its own RGB.
	/// </summary>
	void AlphaMakingM() {
		Color1.ActColor = new Color (Color1.ActColor.r, Color1.ActColor.g, Color1.ActColor.b, AlphaColor.a);
		Color2.ActColor = new Color (Color2.ActColor.r, Color2.ActColor.g, Color2.ActColor.b, AlphaColor.a);
		Color3.ActColor = new Color (Color3.ActColor.r, Color3.ActColor.g, Color3.ActColor.b, AlphaColor.a);
	}

	/// <summary>
	/// Timed fade. When the state is entered, the hold ends Values[1] seconds later; after that,
	/// alpha drops by Values[2] per frame. For example, a hold of 3 entered at time 10 keeps alpha
	/// at 1 until 13, and a drop of 0.02 then reaches zero about 50 frames later.
	/// </summary>
	void GuiFadesM() {
		if (PreState != CurrState && CurrState != Explore_Movement.Player_States.Climbing) {
			Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
			PreState = CurrState;
		}

		// Alpha is forced back to 1 while the hold lasts, so moving Values[0] into the future
		// re-shows a faded HUD.
		if (Time.time <= Values [0].ParamValue) {
			AlphaColor.a = 1;
		} else if (AlphaColor.a > 0) {
			AlphaColor.a -= Values [2].ParamValue;
		}
        PressToCallHudM();
	}

	/// <summary>
	/// Immediate fade. The hold is set to end now, and alpha falls by Values[3] per frame with no
	/// wait. This mode does not read the show-HUD button.
	/// </summary>
	void GuiFades2M() {
		if (PreState != CurrState && CurrState != Explore_Movement.Player_States.Climbing) {
            Values[0].ParamValue = Values[4].ParamValue;
			PreState = CurrState;
		}

		if (AlphaColor.a > 0) {
			AlphaColor.a -= Values [3].ParamValue;
		}

	}

	/// <summary>
	/// Ends the hold at once, so a timed fade starts on the next frame.
	/// </summary>
	public void MakeDispM() {
		Values [0].ParamValue = Values[4].ParamValue;
	}

	/// <summary>
	/// Toggle: if the hold has ended, it restarts for Values[1] seconds; if the HUD is still being
	/// held, the hold ends and the fade begins.
	/// </summary>
	public void CallHudM() {
		if (Values [4].ParamValue > Values [0].ParamValue) {
			Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
		} else {
			Values [0].ParamValue = Values[4].ParamValue;
		}
	}

	/// <summary>
	/// Runs the same toggle on button index 7 of NewInputListenerTaltezoScr, but only while the
	/// jump button is not being held. A first press shows a faded HUD, and a second press during
	/// the hold lets it fade.
	/// </summary>
	public void PressToCallHudM() {
		
        Explore_Movement.InputType CheckInput = Explorer.CurrentInput;
        switch (CheckInput) {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(7))
                {
                    if (NewInputListenerTaltezoScr.Instance.JumpState == NewInputListenerTaltezoScr.ButtonStates.NotPressed || NewInputListenerTaltezoScr.Instance.JumpState == NewInputListenerTaltezoScr.ButtonStates.FrameReleased)
                    {
                        if (Values[4].ParamValue > Values[0].ParamValue)
                        {
                            Values[0].ParamValue = Values[4].ParamValue + Values[1].ParamValue;
                        }
                        else
                        {
                            Values[0].ParamValue = Values[4].ParamValue;
                        }
                    }
                }
                break;

		// Controller input applies the same test as a single condition.
		case Explore_Movement.InputType.PcController:
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(7) && (NewInputListenerTaltezoScr.Instance.JumpState == NewInputListenerTaltezoScr.ButtonStates.NotPressed || NewInputListenerTaltezoScr.Instance.JumpState == NewInputListenerTaltezoScr.ButtonStates.FrameReleased)) {
				if (Values [4].ParamValue > Values [0].ParamValue) {
					Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
				} else {
					Values [0].ParamValue = Values [4].ParamValue;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Same toggle as CallHudM.
	/// </summary>
	public void PublixHudCallM() { 
		if (Values [4].ParamValue > Values [0].ParamValue) {
			Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
		} else {
			Values [0].ParamValue = Values[4].ParamValue;
		}
	}
}
