/*
 * Handles one floor switch of the puzzle. When a falling or idle player is on its top, the switch
 * marks itself used and appends its Switch value to the manager's CurrInput. It also swaps to the
 * used sprite and enables SmallColl in place of BigColl. The manager resets the switch through
 * MakeRestoreM and locks or unlocks it through PressableSwitch.
 */
using UnityEngine;

public class TreeSwitchesEventSwitchScr : MonoBehaviour
{
	public enum Staters
	{
		IdleUnUsed,
		IdleUsed,
		NonUseable
	}

	public TreeSwitchesEventManagerScr Manager;

	public bool PressableSwitch;

	private tk2dSprite Spritter;

	public string UnUsedSprite;

	public string UsedSprite;

	public BoxCollider BigColl;

	public BoxCollider SmallColl;

	/// <summary>
	/// True while the player stands on the switch after pressing it; MakeRestoreM reads it.
	/// </summary>
	private bool PlayerHere;

	public AudioClip PressSound;

	public AudioClip RestoreSound;
	public TreeSwitchesEventManagerScr.Switches Switch;

	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private void OnCollisionEnter(Collision Detektor)
	{
		if (CurrState == Staters.IdleUnUsed && Detektor.gameObject.tag == "Player")
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			// Requires three things. The player's collider bottom plus a ninth of its capsule
			// height must be above the switch top, and the first contact must be at or above that
			// top. The player must also be exploring while falling or idle. With a height of 1.8,
			// the allowed overlap is 0.2.
			if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > base.GetComponent<Collider>().bounds.max.y && Detektor.contacts[0].point.y >= base.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring && ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded))
			{
				UsingM();
			}
		}
	}

	private void OnCollisionStay(Collision Detektor)
	{
		if (CurrState == Staters.IdleUnUsed && Detektor.gameObject.tag == "Player")
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			// Repeated on stay, so a player who lands and then becomes idle still presses the
			// switch.
			if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > base.GetComponent<Collider>().bounds.max.y && Detektor.contacts[0].point.y >= base.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring && ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded))
			{
				UsingM();
			}
		}
	}

	private void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			switch (CurrState)
			{
			case Staters.IdleUnUsed:
				PlayerHere = false;
				break;
			case Staters.IdleUsed:
				PlayerHere = false;
				break;
			case Staters.NonUseable:
				// A switch restored under the player becomes usable again only after they step
				// off.
				CurrState = Staters.IdleUnUsed;
				PlayerHere = false;
				break;
			}
		}
	}

	private void UsingM()
	{
		// When locked, the contact is ignored and the switch stays IdleUnUsed.
		if (PressableSwitch)
		{
			PlayerHere = true;
			Manager.CurrInput.Add(Switch);
			Spritter.SetSprite(UsedSprite);
			BigColl.enabled = false;
			SmallColl.enabled = true;
			Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, PressSound);
			CurrState = Staters.IdleUsed;
		}
	}

	private void Start()
	{
		PressableSwitch = true;
		Spritter = GetComponent<tk2dSprite>();
		Spritter.SetSprite(UnUsedSprite);
		BigColl.enabled = true;
		SmallColl.enabled = false;
		CurrState = Staters.IdleUnUsed;
	}

	public void MakeRestoreM()
	{
		// Fetches the sprite itself, so the call does not rely on Start having run first.
		Spritter = GetComponent<tk2dSprite>();
		Spritter.SetSprite(UnUsedSprite);
		BigColl.enabled = true;
		SmallColl.enabled = false;
		Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, RestoreSound);
		// Restoring with the player still on the switch sets NonUseable, so it is not pressed
		// again immediately.
		if (PlayerHere)
		{
			CurrState = Staters.NonUseable;
		}
		else
		{
			CurrState = Staters.IdleUnUsed;
		}
	}
}
