/*
 * Starts a dialog at most once, picking its lines by how many of the tracked keepsake preferences
 * are still zero. It starts either from OnEnable, or, in the other mode, once the watched object
 * goes inactive or is destroyed, which the Idle state checks. Starting locks the player into
 * Interacting, moves the dialog object to the player and enables the DialogScript. The Active
 * state then waits for that component to switch itself off before marking Done and deactivating
 * this object.
 */
using UnityEngine;

public class MementoDialogsFabScr : MonoBehaviour
{
	//adds dialog to dialog object based on elegibility and objective participation
	//works only once
	public enum ACtivatingModes {OnObjectDisable, OnEnable}
	public enum Staters {Idle, Active, Done}

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public GameObject CheckObjt;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public string HelmetPref;
	public string RingPref;
	public string HiltPref;
	public string AmuletPref;
	public DialogPrefChooserScript FirstDialog;
	public DialogPrefChooserScript SecondDialog;
	public DialogPrefChooserScript ThirdDialog;
	public DialogPrefChooserScript FourthDialog;
	public ACtivatingModes Mode;
	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//Awake is called when the script instance is being loaded.
	private void Awake()
	{
		Dialogger = this.DialogObjt.GetComponent<DialogScript>();
		this.CurrState = Staters.Idle;
	}

	//This function is called when the object becomes enabled and active.
	private void OnEnable()
	{
		if (this.Mode == ACtivatingModes.OnEnable)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			this.StartMeM();
		}
	}

	//Update is called once per frame
	private void Update()
	{
	}

	/// <summary>
	/// Finds the player, then its Explore_Movement, one step per call, before running the current
	/// state. Done has no case, so nothing happens after it.
	/// </summary>
	private void UberM()
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else
		{
			switch (CurrState)
			{
				case Staters.Idle : 
					IdleM();
					break;
				case Staters.Active : 
					ActiveM();
					break;
			}
		}
	}

	private void ActiveM()
	{
		if (!Dialogger.enabled)
		{
			CurrState =Staters.Done;
			gameObject.SetActive(false);
		}
	}

	private void IdleM()
	{
		if (Mode == ACtivatingModes.OnObjectDisable)
		{
			if (CheckObjt == null)
			{
				this.StartMeM();
			}
			else
			{
				if (!CheckObjt.activeInHierarchy)
				{
					this.StartMeM();
				}
			}
		}
	}

	private void StartMeM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		if (Explorer.GroundBelow)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			int IPlace = 0;
			this.CheckPrefM(HelmetPref, ref IPlace);
			this.CheckPrefM(RingPref, ref IPlace);
			this.CheckPrefM(HiltPref, ref IPlace);
			this.CheckPrefM(AmuletPref, ref IPlace);
			// Example: helmet pref 1 with ring, hilt and amulet at 0 gives IPlace 3 and the third
			// dialog. With nothing missing, IPlace is 0 and the dialog keeps whatever lines it
			// already had.
			switch (IPlace)
			{
				case 1 : 
					Dialogger.Dialogs = FirstDialog.Dialogs;
					break;
				case 2 : 
					Dialogger.Dialogs = SecondDialog.Dialogs;
					break;
				case 3 : 
					Dialogger.Dialogs = ThirdDialog.Dialogs;
					break;
				case 4 : 
					Dialogger.Dialogs = FourthDialog.Dialogs;
					break;
			}
			Dialogger.enabled = true;
			this.CurrState = Staters.Active;
		}
	}

	private void CheckPrefM(string CheckPref, ref int Mint)
	{
		// A key that was never saved reads as 0, so it counts as missing.
		if (PlayerPrefs.GetInt(CheckPref) == 0)
		{
			Mint = Mint + 1;
		}
	}
}
