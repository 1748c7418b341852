using UnityEngine;
//Small script used for adding proper Titles per scene loaded.
//used for specific levels mainly.
public class SceneTitleManagerScr : MonoBehaviour 
{
	//Reference to the Title gui object to be edited with the proper information.
	public GeneralBossTitleGuiScr TitleScr;
	/// <summary>
	/// Active means the title was turned on; AwaitingInactive waits for the title script to disable
	/// itself before another entry can show it again.
	/// </summary>
	public enum Staters
	{
		Inactive,
		Active,
		AwaitingInactive
	}
	//Current State of the object.
	public Staters CurrState;
	//Used when touching the object, and marking it for enabling the proper TitleScr Active status.
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (CurrState == Staters.Inactive)
			{
				if (TitleScr.enabled == false)
				{
					TitleScr.enabled = true;
					CurrState = Staters.Active;
				}
			}
		}
	}
	//Same as the above, added for guarantee.
	void OnTriggerStay(Collider Detektor)
	{
		// Covers a player already inside the trigger, where Enter would not fire again.
		if (Detektor.gameObject.tag == "Player")
		{
			if (CurrState == Staters.Inactive)
			{
				if (TitleScr.enabled == false)
				{
					TitleScr.enabled = true;
					CurrState = Staters.Active;
				}
			}
		}
	}
	//When the player stops touching the object, this toggles the proper state to disable the title
	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (CurrState == Staters.Active)
			{
		      CurrState = Staters.AwaitingInactive;
			}
		}
	}
	void Start () 
	{
		CurrState = Staters.Inactive;
	}
	void Update () 
	{
		//Awaiting Inactivation is used for GUI Timers whenever leaving, but only in this game.
		//I cant force these timers to complete.
		if (CurrState == Staters.AwaitingInactive)
		{
			// Returns to Inactive only after the title disables itself, so leaving and re-entering
			// quickly does not restart the title.
			if (TitleScr.enabled == false)
			{
				CurrState = Staters.Inactive;
			}
		}
	}
}
