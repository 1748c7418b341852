/*
 * Runs the cutscene that recruits the wandering companion. When the Player enters the trigger
 * while the state is Idling, the script freezes the player, disables the trigger, stops Handy's
 * wandering, turns Handy to a side and starts the first dialog. UberM then advances by state.
 * After dialog one closes, GoingToM eases Handy onto the player and swaps it for the manager's
 * MrHandy with a full candle. It also saves CanUseMrHandy and starts dialog two. When that dialog
 * closes, the whole object deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandyMirrorCutSceneManager : MonoBehaviour 
{
	public enum Staters{ Idling, Talking1, GoingTo, Talking2}; public Staters CurrState;

	void OnTriggerEnter(Collider Detektor)
	{   
		if(Detektor.gameObject.tag == "Player" && CurrState == Staters.Idling)
		{
			// The player references are cached only on the first entry.
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}

			MrHandyManager = GameObject.Find("Mr Handy Manager");

			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			GetComponent<Collider>().enabled = false;
			transform.position = PlayerS.transform.position;

			WanderScr.Wander = false;
			if(PlayerS.transform.position.x < Handy.transform.position.x)
			{
				WanderScr.FlipLeft();
			}
			else
			{
				WanderScr.FlipRight();
			}
			Dialogger.enabled = true;
			CurrState = Staters.Talking1;   
		}   
	}   
 
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
			PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public GameObject Handy;
			HandyWanderScr WanderScr;
			DialogScript Dialogger;
			GameObject PlayerS;
			Explore_Movement Explorer;
			GameObject MrHandyManager;

	void Start () 
	{
		WanderScr = Handy.GetComponent<HandyWanderScr>();
		Dialogger = GetComponent<DialogScript>();

	}

	void Update () 
	{
		UberM();
	}

	void UberM()
	{
		switch(CurrState)
		{
			case Staters.Talking1:
				FirstTalkM();
				break;

			case Staters.GoingTo:
				GoingToM();
				break;

			case Staters.Talking2:
				SecondTalkM();
				break;

			case Staters.Idling:
				break;
		}
	}

	void SecondTalkM()
	{
		if(Dialogger.enabled == false)
		{
			gameObject.SetActive(false);
		}
	}

	void GoingToM()
	{
		Vector3 idk = Handy.transform.position;
		Vector3 Pos = PlayerS.transform.position;

		// Arrival needs both x and y within 0.02 of the player; z is ignored.
		if(idk.x >= Pos.x - 0.02f && idk.x <= Pos.x + 0.02f && idk.y >= Pos.y - 0.02f && idk.y <= Pos.y + 0.02f)
		{
			transform.parent = null;
			Handy.SetActive(false);

			// Relies on MrHandyManager, which was found by name when the trigger fired.
			GameObject HandyDaddy = MrHandyManager.GetComponent<MrHandyManagerScript>().MrHandy;
			PlayerPrefs.SetInt("CanUseMrHandy", 1);
			HandyDaddy.SetActive(true);
			MrHandyCharacterScript HandyScr = HandyDaddy.GetComponent<MrHandyCharacterScript>();
			HandyScr.CandleLifeTime = HandyScr.MaxCandleLife;

			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.Talking2;
		}
		else
		{
			// Covers 10% of the remaining gap each frame, so the approach slows down and depends
			// on frame rate. Example: a 1 unit gap becomes 0.9, then 0.81.
			idk = Vector3.Lerp(idk, Pos, 0.1f);
			Handy.transform.position = idk;
		}
	}

	void FirstTalkM()
	{
		if(Dialogger.enabled == false)
		{
			// Sets Interacting again so the player stays frozen while Handy approaches.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrState = Staters.GoingTo;
		}
	}
}
