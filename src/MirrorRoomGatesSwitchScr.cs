/*
 * Works as a pressure switch for a MirrorRoomGatesScr and mirrors that gate's state every frame.
 * While the gate is Idle, the switch shows the usable sprite with its first box collider;
 * otherwise it shows the pressed sprite with its second. A qualifying player landing on it while
 * it is usable calls MakeRiseM. The next Update then sees the gate leave Idle and switches to
 * pressed.
 */
using UnityEngine;

public class MirrorRoomGatesSwitchScr : MonoBehaviour
{
	public enum Staters {Inactive, Active}

	[SerializeField]
	private MirrorRoomGatesScr GateScr;
	private tk2dSprite Spritter;
	private BoxCollider SmallColl;
	private BoxCollider BigColl;
	public string UseableSprite;
	public string PressedSprite;
	public Staters CurrState;

	private void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
		{
			Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
			// Both the player's position and the first contact point must be at or above the
			// collider's top, so side or underside hits do nothing.
			if (Detektor.gameObject.transform.position.y > this.GetComponent<Collider>().bounds.max.y)
			{
				if (Detektor.contacts[0].point.y >= this.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					// Since && binds tighter than ||, this accepts a falling airborne player, any
					// Normal explore state, or a descending swimmer.
					if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded ||
					    Explorer.Exp_State == Explore_Movement.Exploring_States.Swinming && Explorer.WaterDescend || (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded && Explorer.WaterBottom))
					{
						GateScr.MakeRiseM();
					}
				}
			}
		}
	}

	//Start is called before the first frame update
	private void Start()
	{
		CurrState = Staters.Inactive;
		this.Spritter = this.GetComponent<tk2dSprite>();
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);
		BoxCollider[] Collis = this.GetComponents<BoxCollider>();
		// Relies on the object having at least two BoxColliders, taken in component order.
		this.BigColl = Collis[0];
		this.SmallColl = Collis[1];
	}

	//Update is called once per frame
	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		DetectionM();
		switch (CurrState)
		{
			//{Inactive, Active}
			case Staters.Inactive :
				InactiveM();
				break;
			case Staters.Active :
				ActiveM();
				break;
		}
	}

	private void DetectionM()
	{
		if (GateScr.CurrState == MirrorRoomGatesScr.Staters.Idle)
		{
			if (CurrState != Staters.Active)
			{
				CurrState = Staters.Active;
			}
		}
		else
		{
			if (CurrState != Staters.Inactive)
			{
				CurrState = Staters.Inactive;
			}
		}
	}

	private void ActiveM()
	{
		BigColl.enabled = true;
		SmallColl.enabled = false;
		if (Spritter.CurrentSprite.name != UseableSprite)
		{
			Spritter.SetSprite(UseableSprite);
		}
	}

	private void InactiveM()
	{
		BigColl.enabled = false;
		SmallColl.enabled = true;
		if (Spritter.CurrentSprite.name != PressedSprite)
		{
			Spritter.SetSprite(PressedSprite);
		}
	}
}
