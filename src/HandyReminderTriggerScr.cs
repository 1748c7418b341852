/*
 * Shows a reminder while the player stands in this zone, but only if CanUseMrHandy was saved as 1
 * when the scene started. Update finds and caches the player's transform, then tests its position
 * against the collider's bounds. It calls ActivateHandyReminder on entering and
 * DeactivateHandyReminder on leaving, so each call happens once per crossing.
 */
using UnityEngine;

public class HandyReminderTriggerScr : MonoBehaviour 
{
	public enum Staters{ Inactive, AwaitingBounds, InBounds}; public Staters CurrState;
			PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
			Transform Former;

	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("CanUseMrHandy") == 1)
		{
			CurrState = Staters.AwaitingBounds;
		}
		else
		{
			CurrState = Staters.Inactive;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
			case Staters.AwaitingBounds:
			{
				// The first frame only looks up the player; the bounds test starts on the next
				// frame.
				if(Former == null)
				{
					Former = Trackingtong.PlayerFindingMethod3().transform;
				}
				else
				{
					if(Trackingtong.IfObjectInBounds(false, Former.position, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y))
					{
						Trackingtong.ActivateHandyReminder();
						CurrState = Staters.InBounds;
					}
				}
			}
			break;

			case Staters.InBounds:
			{
				if(Trackingtong.IfObjectInBounds(false, Former.position, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y) == false)
				{
					Trackingtong.DeactivateHandyReminder();
					CurrState = Staters.AwaitingBounds;
				}
			}
			break;
		}
	}
}
