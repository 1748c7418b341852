/*
 * Ends the companion chase and hands the companion over. While BlowingHandy, the chasing Handy
 * touching the trigger has its candle zeroed and is made Still. The state then moves to
 * WaitingPlayer, and that outcome is saved under ChaseLightOff so Start can restore it on reload.
 * In WaitingPlayer the trigger follows Handy's x and tracks whether the player is inside. A button
 * press while the player is free opens the dialog and enables the Enables objects. When the dialog
 * ends, the script gives item 5, updates two prefs, hides the chase Handy, activates the manager's
 * MrHandy and turns Off.
 */
using UnityEngine;

public class HandyStopperScript : MonoBehaviour 
{
	public enum TriggerStates{BlowingHandy, WaitingPlayer, Talking, Off}; public TriggerStates CurrTriggerState;

	public string ChaseLightOff, ChasePref, MrHandyUsePref;
	public GameObject ChaseHandyObject;
			GameObject PlayerS;
	public GameObject TalkIcon;
			PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
			/// <summary>
			/// Gates the interaction and drives the talk icon. Trigger exit clears it while
			/// BlowingHandy or WaitingPlayer.
			/// </summary>
			bool PlayerHere;
	public GameObject[] Enables;
	MrHandyCharacterScript HandyMan;


	void OnTriggerEnter(Collider Detektor)
	{
		switch(CurrTriggerState)
		{
			case TriggerStates.BlowingHandy:
				if(Detektor.gameObject == ChaseHandyObject)
				{
					HandyMan.CandleLifeTime = 0;
					HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
					Trackingtong.PlayOneShotOnSecondary(HandyMan.BlowingSound);
					PlayerPrefs.SetInt(ChaseLightOff, 1);

					CurrTriggerState = TriggerStates.WaitingPlayer;
				}
				else if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = true;
					PlayerS = Detektor.gameObject;
				}

				break;

			case TriggerStates.WaitingPlayer:

				if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = true;
					PlayerS = Detektor.gameObject;
				}
			break;
		}
	}

	/// <summary>
	/// Repeats the enter logic so that a Handy or player already overlapping is still caught.
	/// Unlike the enter handler, it plays no blowing sound.
	/// </summary>
	void OnTriggerStay(Collider Detektor)
	{
		switch(CurrTriggerState)
		{
			case TriggerStates.BlowingHandy:
				if(Detektor.gameObject == ChaseHandyObject)
				{
					HandyMan.CandleLifeTime = 0;
					HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
					PlayerPrefs.SetInt(ChaseLightOff, 1);

					CurrTriggerState = TriggerStates.WaitingPlayer;
				}
				else if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = true;
					PlayerS = Detektor.gameObject;
				}
			break;

			case TriggerStates.WaitingPlayer:

				if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = true;
					PlayerS = Detektor.gameObject;
				}
			break;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		switch(CurrTriggerState)
		{
			case TriggerStates.BlowingHandy:
				if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = false;
				}
			break;

			case TriggerStates.WaitingPlayer:

				if(Detektor.gameObject.tag == "Player")
				{
					PlayerHere = false;
				}
			break;
		}
	}

	// Use this for initialization
	void Start () 
	{
		HandyMan = ChaseHandyObject.GetComponent<MrHandyCharacterScript>();

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save starts in BlowingHandy.
		// Any other value besides 1 keeps the state set in the Inspector.
		int Std = PlayerPrefs.GetInt(ChaseLightOff);

		if(Std == 0)
		{
			CurrTriggerState = TriggerStates.BlowingHandy;
		}
		else if (Std == 1)
		{
			HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
			// On restore, snaps Handy onto the trigger's x and keeps its y and z.
			ChaseHandyObject.transform.position = new Vector3(transform.position.x, ChaseHandyObject.transform.position.y, ChaseHandyObject.transform.position.z);
			HandyMan.CandleLifeTime = 0;
			CurrTriggerState = TriggerStates.WaitingPlayer;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		ManagerMethod();
		Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
	}

	void ManagerMethod()
	{
		switch(CurrTriggerState)
		{
			case TriggerStates.WaitingPlayer:
				// Keeps the trigger centred horizontally on Handy, wherever it stopped.
				if(transform.position.x != ChaseHandyObject.transform.position.x)
				{
					transform.position = new Vector3(ChaseHandyObject.transform.position.x, transform.position.y, transform.position.z);
				}

				if(PlayerHere == true)
				{
					Explore_Movement PlayerScr = PlayerS.GetComponent<Explore_Movement>();

					// Accepted only while the player is both Active and exploring. Setting
					// Interacting below therefore blocks re-triggering.
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring && PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{
						PlayerScr.Over_State = Explore_Movement.Player_States.Interacting;

						// Turns the player toward the trigger: a player standing to the right
						// faces left.
						if(PlayerS.transform.position.x > transform.position.x)
						{
							PlayerScr.left = true;
							PlayerScr.right = false;
						}
						else if(PlayerS.transform.position.x <= transform.position.x)
						{
							PlayerScr.left = false;
							PlayerScr.right = true;
						}

						if(Enables.Length > 0)
						{
							for(int i=0; i<Enables.Length; i++)
							{
								Enables[i].SetActive(true);
							}
						}

						GetComponent<DialogScript>().enabled = true;
						CurrTriggerState = TriggerStates.Talking;
					}
				}
			break;

			case TriggerStates.Talking:
				if(GetComponent<DialogScript>().enabled == false)
				{
					PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(5);
					PlayerPrefs.SetInt(ChasePref, 0);
					PlayerPrefs.SetInt(MrHandyUsePref, 1);
					PlayerHere = false;
					ChaseHandyObject.SetActive(false);

					GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.SetActive(true);
					CurrTriggerState = TriggerStates.Off;
				}
			break;
		}
	}
}
