/*
 * Throws a stone from the player once a conversation reaches a set line. Update first finds the
 * player, then moves to WaitingThrow when Dialogger is enabled. When CurrentDialog reaches
 * ThrowDialog it places and enables the stone, removes IdToRemove from the inventory, applies
 * impulse and spin mirrored by facing, and plays the sound. Done has no exit, so the throw happens
 * once.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class StoneThrowDialogScr : MonoBehaviour
{
	public enum States
	{
		Idle,
		WaitingThrow,
		Done
	}

	private GameObject PlayerS;

	public GameObject Stone;

	public int IdToRemove;

	public DialogScript Dialogger;

	public int ThrowDialog;

	public Vector2 ThrowVect;

	public float ThrowForce;

	public AudioClip ThrowSound;

	public States CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private void Start()
	{
	}

	private void Update()
	{
		if (!(PlayerS == null))
		{
			if (Dialogger != null)
			{
				switch (CurrState)
				{
				case States.Idle:
					if (Dialogger.enabled)
					{
						CurrState = States.WaitingThrow;
					}
					break;
				case States.WaitingThrow:
					if (Dialogger.CurrentDialog < ThrowDialog)
					{
						break;
					}
					Stone.transform.position = PlayerS.transform.position;
					Stone.transform.position += new Vector3(0f, 0f, 0.01f);
					PlayerS.GetComponent<PlayerInventory>().RemoveItem(IdToRemove);
					Stone.SetActive(true);
					// Facing sets the sign of the x component and the torque takes the opposite
					// sign, times 5. For example, ThrowVect (2,3) with ThrowForce 4 facing left
					// gives an impulse of (-8,12,0) and a z torque of 40.
					Stone.GetComponent<Rigidbody>().AddForce(ThrowForce * new Vector3(ThrowVect.x * (PlayerS.GetComponent<Explore_Movement>().right ? 1f : (-1f)), ThrowVect.y, 0f), ForceMode.Impulse);
					Stone.GetComponent<Rigidbody>().AddTorque(ThrowForce * new Vector3(0f, 0f, ThrowVect.x * (PlayerS.GetComponent<Explore_Movement>().right ? (-1f) : 1f)) * 5f, ForceMode.Impulse);
					Trackingtong.PlayOneShotOnSecondary(ThrowSound);
					CurrState = States.Done;
					break;
				case States.Done:
					break;
				}
			}
		}
		else
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
	}
}
