/*
 * Lets the player talk to an NPC that opens the manager's minigame. Update shows the talk icons
 * based on trigger presence and manager state. A button press while exploring picks a dialog from
 * saved prefs and hands it to DialogScript. When that dialog closes, a flag set during selection
 * decides whether the minigame starts. Optional talk actions flip the sprite toward the player or
 * halt its movement, and they are undone once DialogScript is disabled. The manager calls
 * JustTalkerMethod2 for the closing dialog after the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class SalsaMinigameDialogScr : MonoBehaviour 
{
	public SalsaMinigameManagerScr Manager;
	public GameObject TalkIcon;
	public GameObject TransTalk;
	bool PlayerHere;
	Explore_Movement Player;
	public List<DialogPrefChooserScript> DialogsArray = new List<DialogPrefChooserScript>();
	GameObject PlayerS;
	public string[] PrefListToCheck;
	public GameObject[] EnablesOnPref;
	int DialogToSet;
	public List<PrefsBuilderScript> PrefOnTalk = new List<PrefsBuilderScript>();

	public enum AdditionalTalkActions{FlipsOnTalk, PowerStopsOnWalk, RoamingStopsOnWalk};
	public enum SpriteLookingTo{Left,Right};
	public SpriteLookingTo LookingTo;
	public AdditionalTalkActions[] AdditActions;
	bool Istalking;
	bool StartMinigame;
	bool FlippedToTalk;
	bool StoppedPower;
	public bool ReturnsToNormal;

	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Boxer)
	{
		if(Boxer.gameObject.tag=="Player"){
			PlayerHere=true;
		}
	}

	void OnTriggerExit(Collider Boxer)
	{
		if(Boxer.gameObject.tag=="Player"){
			PlayerHere=false;
		}
	}

	void Start () 
	{
		PlayerHere=false;
	}
	
	void Update () 
	{
		// Explore_Movement is found first and the frame ends there; the player object is searched
		// for on later frames.
		if(Player==null){
			Player=Trackingtong.ExploreFiller(Player);
			return;
		}
		else{
			if(PlayerS==null){
				PlayerS=Trackingtong.PlayerFindingMethod(PlayerS);
			}

			// Icons show only while no dialog is open and the minigame is not in Playing: TalkIcon
			// when the player is inside the trigger, TransTalk otherwise.
			if(!GetComponent<DialogScript>().enabled){
				if(Manager.CurrState==SalsaMinigameManagerScr.MinigameStates.Playing){
					Trackingtong.ActionIconEnabler(TalkIcon, false);
					Trackingtong.ActionIconEnabler(TransTalk, false);
				}
				else{
					Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
					Trackingtong.ActionIconEnabler(TransTalk, !PlayerHere);
				}
			}
			else{
				Trackingtong.ActionIconEnabler(TalkIcon, false);
				Trackingtong.ActionIconEnabler(TransTalk, false);
			}

		
			UnflipperAfterTalkMethod();

			if(PlayerHere){
				if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")){
					if(Player.Over_State==Explore_Movement.Player_States.Exploring){
						JustTalkerMethod();
					}
				}
			}
		}

		// Istalking turns the closing of DialogScript into a one-time event, so the minigame
		// starts once per talk.
		if(Istalking){
			if(!GetComponent<DialogScript>().enabled){
				Istalking=false;
				
				if(StartMinigame){
					StartMinigameM();
                }
            }
        }
    }


	void StartMinigameM()
	{
		// The collider stays off until the manager's Done state re-enables it. PlayerHere is
		// cleared by hand so the prompt and button check stop at once.
		GetComponent<Collider>().enabled=false;
		PlayerHere=false;
		Manager.StartTheMinigameM();
	}

	public void JustTalkerMethod2()
	{
		StartMinigame=false;
		// Index 4 is the dialog the manager plays after the fade back in.
		DialogToSet=4;
		GetComponent<DialogScript>().Dialogs=DialogsArray[DialogToSet].Dialogs;
		GetComponent<DialogScript>().CombatDialog=false;
		if(DialogsArray[DialogToSet].SetsPref){
			PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
		}
		Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Interacting;
		Istalking=true;
		GetComponent<DialogScript>().enabled=true;
		AdditionalActionsMethod();
    }

	void JustTalkerMethod()
	{
		bool PrefFinder=false;

		// Every entry whose pref equals 1 overwrites DialogToSet, so the last such index wins.
		// With prefs 0 and 2 set, dialog 2 plays; with none set, dialog 0 plays.
		if(PrefListToCheck.Length!=0){
			for(int i=0;i<PrefListToCheck.Length;i++){
				if(PlayerPrefs.GetInt(PrefListToCheck[i])==1){
					DialogToSet=i;
					PrefFinder=true;
				}
			}
		}

		if(!PrefFinder){
			DialogToSet=0;
		}

		if(PrefListToCheck.Length==0){
			DialogToSet=0;
        }


		// Index 3 is special. If the player already holds a Salsa-type item, dialog 5 plays and no
		// game starts. Otherwise dialog 3 plays and the game starts once it closes.
		if(DialogToSet!=3){
			StartMinigame=false;
			GetComponent<DialogScript>().Dialogs=DialogsArray[DialogToSet].Dialogs;
			GetComponent<DialogScript>().CombatDialog=false;
			if(DialogsArray[DialogToSet].SetsPref){
				PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
			}
			// Leaving Exploring also blocks re-entry through the button check in Update until the
			// player returns to Exploring.
			Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Interacting;
			Istalking=true;
			GetComponent<DialogScript>().enabled=true;
			AdditionalActionsMethod();
			return;
        }
        else
        {
			if(Player.GetComponent<PlayerInventory>().CheckIfInvContainsType(ItemAspects.ItemType.Salsa)){
				StartMinigame=false;
				DialogToSet=5;
				GetComponent<DialogScript>().Dialogs=DialogsArray[DialogToSet].Dialogs;
				GetComponent<DialogScript>().CombatDialog=false;
				if(DialogsArray[DialogToSet].SetsPref){
					PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
				}
				Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Interacting;
				Istalking=true;
				GetComponent<DialogScript>().enabled=true;
				AdditionalActionsMethod();
			}
			else{
				StartMinigame=true;
				GetComponent<DialogScript>().Dialogs=DialogsArray[DialogToSet].Dialogs;
				GetComponent<DialogScript>().CombatDialog=false;
				if(DialogsArray[DialogToSet].SetsPref){
					PlayerPrefs.SetInt(DialogsArray[DialogToSet].PrefToSet, DialogsArray[DialogToSet].PrefValue);
				}
				Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Interacting;
				Istalking=true;
				GetComponent<DialogScript>().enabled=true;
				AdditionalActionsMethod();
			}
        }
    }
	
	void AdditionalActionsMethod()
	{
		if(AdditActions.Length!=0){
			for(int i=0;i<AdditActions.Length;i++){
                ActionsProcesorMethod(AdditActions[i]);
            }
		}
	}

	void UnflipperAfterTalkMethod()
	{
		// Undoes the talk flip once the dialog closes, but only when ReturnsToNormal is set;
		// otherwise the new facing stays and LookingTo already matches it.
		if(FlippedToTalk){
			if(!GetComponent<DialogScript>().enabled){
				if(ReturnsToNormal){
					GetComponent<tk2dSprite>().FlipX=!GetComponent<tk2dSprite>().FlipX;
				}
				FlippedToTalk=false;
			}
		}

		// Both stop actions hand movement back by enabling NpcMoverScript once the dialog is
		// closed.
		if(StoppedPower){
			if(!GetComponent<DialogScript>().enabled){
				for(int i=0;i<AdditActions.Length;i++){
                    if(AdditActions[i]==AdditionalTalkActions.PowerStopsOnWalk || AdditActions[i]==AdditionalTalkActions.RoamingStopsOnWalk){
                        GetComponent<NpcMoverScript>().enabled=true;
                        break;
                    }
                }
            }
        }
    }

	void ActionsProcesorMethod(AdditionalTalkActions Action)
	{
		switch(Action)
		{
			default:
			break;

			case AdditionalTalkActions.FlipsOnTalk:
				// Flips only when the player stands on the side the sprite is not facing; a player
				// at equal x never causes a flip.
				switch(LookingTo)
				{
					case SpriteLookingTo.Left:
						if(Player.transform.position.x<=transform.position.x){
							FlippedToTalk=false;
						}
						else{
							GetComponent<tk2dSprite>().FlipX=!GetComponent<tk2dSprite>().FlipX;

							if(!ReturnsToNormal){
								LookingTo=SpriteLookingTo.Right;
							}

							FlippedToTalk=true;
						}
					break;

					case SpriteLookingTo.Right:
						if(Player.transform.position.x>=transform.position.x){
							FlippedToTalk=false;
						}
						else{
							GetComponent<tk2dSprite>().FlipX=!GetComponent<tk2dSprite>().FlipX;

							if(!ReturnsToNormal){
								LookingTo=SpriteLookingTo.Left;
							}

							FlippedToTalk=true;
						}
					break;
				}
			break;

			case AdditionalTalkActions.PowerStopsOnWalk:
				GetComponent<Rigidbody>().velocity=Vector3.zero;
				GetComponent<tk2dSpriteAnimator>().Play(GetComponent<NpcMoverScript>().IdleAnim);
				StoppedPower=true;
			break;

			case AdditionalTalkActions.RoamingStopsOnWalk:
				// Beyond the velocity and idle reset shared with PowerStopsOnWalk, this also calls
				// StopAll and sets Resume on the mover.
				GetComponent<NpcMoverScript>().StopAll();
				GetComponent<NpcMoverScript>().Resume=true;
				GetComponent<Rigidbody>().velocity=Vector3.zero;
				GetComponent<tk2dSpriteAnimator>().Play(GetComponent<NpcMoverScript>().IdleAnim);
			StoppedPower=true;
            break;
		}
    }

}
