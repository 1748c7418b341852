/*
 * Keeps a platform tied to the lava surface through three states. In Floating, motion is handed to
 * MovingPlatformScript. In Grounded, the platform stays parked with its colliders off until rising
 * lava comes within its stored offset. It then enters Moving, where it is held at lava height plus
 * that offset until a downward cast meets fixed ground, and WaitToGroundR parks it again.
 */
using System.Collections;
using UnityEngine;

public class LavaPlatBeahaviour : MonoBehaviour
{
	/// <summary>
	/// After 0.3 seconds the platform is switched off and dropped to MarkPos minus GroundDist.
	/// Example: with GroundDist 0.125 and the platform at y 2 when hit, MarkPos is 1.96875 and the
	/// platform rests at 1.84375.
	/// </summary>
	private IEnumerator WaitToGroundR()
	{
		yield return new WaitForSeconds(0.3f);
		base.GetComponent<PlatformScript>().enabled = false;
		base.GetComponent<MovingPlatformScript>().enabled = false;
		base.GetComponent<Collider>().enabled = false;
		base.transform.position = new Vector3(base.transform.position.x, this.MarkPos - this.GroundDist, base.transform.position.z);
		this.CurrState = LavaPlatBeahaviour.LavaPlatStates.Grounded;
		yield break;
	}

	/// <summary>
	/// A state already set to Grounded is kept and no offset is measured; otherwise the current gap
	/// to the lava becomes the offset.
	/// </summary>
	private void Awake()
	{
		if (this.CurrState != LavaPlatBeahaviour.LavaPlatStates.Grounded)
		{
			this.OffsetFromSalsa = base.transform.position.y - this.SalsaObj.transform.position.y;
			this.CurrState = LavaPlatBeahaviour.LavaPlatStates.Floating;
		}
		this.MoverScr = base.GetComponent<MovingPlatformScript>();
	}

	private void Update()
	{
		this.UberM();
	}

	private void UberM()
	{
		switch (this.CurrState)
		{
		case LavaPlatBeahaviour.LavaPlatStates.Floating:
			this.FloatingM();
			return;
		case LavaPlatBeahaviour.LavaPlatStates.Grounded:
			this.GroundedM();
			return;
		case LavaPlatBeahaviour.LavaPlatStates.Moving:
			this.MovingM();
			return;
		default:
			return;
		}
	}

	private void GroundedM()
	{
		// An offset of zero is read as unset and is copied from DependantPlat, which must then be
		// assigned.
		if (this.OffsetFromSalsa == 0f)
		{
			this.OffsetFromSalsa = this.DependantPlat.OffsetFromSalsa;
		}
		// Fires once the lava has risen far enough that the gap is smaller than the offset.
		if (base.transform.position.y - this.SalsaObj.transform.position.y < this.OffsetFromSalsa)
		{
			this.StarterWaiter = false;
			base.GetComponent<PlatformScript>().enabled = true;
			base.GetComponent<MovingPlatformScript>().enabled = true;
			base.GetComponent<Collider>().enabled = false;
			this.CurrState = LavaPlatBeahaviour.LavaPlatStates.Moving;
		}
		if (base.GetComponent<BoxCollider>().enabled)
		{
			base.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// The mover is switched off once and the body frozen, so the position comes only from the lava
	/// each frame.
	/// </summary>
	private void MovingM()
	{
		if (this.MoverScr.enabled)
		{
			this.MoverScr.enabled = false;
			base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		if (!base.GetComponent<Collider>().enabled)
		{
			base.GetComponent<Collider>().enabled = true;
		}
		base.transform.position = new Vector3(base.transform.position.x, this.SalsaObj.transform.position.y + this.OffsetFromSalsa, base.transform.position.z);
		// Ground means a Floor, Platform, BackPlane or BackPlatform collider without
		// MovingPlatformScript, within GroundDist below. StarterWaiter lets only one grounding
		// coroutine start; GroundedM clears it on the next rise.
		if (Physics.Linecast(base.transform.position, base.transform.position + -base.transform.up * this.GroundDist, out this.Hitts) && (this.Hitts.collider.tag == "Floor" || this.Hitts.collider.tag == "Platform" || this.Hitts.collider.tag == "BackPlane" || this.Hitts.collider.tag == "BackPlatform") && !this.StarterWaiter && !this.Hitts.collider.GetComponent<MovingPlatformScript>())
		{
			this.MarkPos = base.transform.position.y - this.GroundDist * 0.25f;
			base.StartCoroutine(this.WaitToGroundR());
			this.StarterWaiter = true;
		}
	}

	/// <summary>
	/// Re-enables and restarts the mover only when it is off. The constraints leave the body free
	/// to move on y only.
	/// </summary>
	private void FloatingM()
	{
		if (!this.MoverScr.enabled)
		{
			base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			this.MoverScr.RestartM();
			this.MoverScr.enabled = true;
		}
	}

	public GameObject SalsaObj;

	public LavaPlatBeahaviour DependantPlat;

	public float OffsetFromSalsa;

	private float MarkPos;

	public float GroundDist = 0.125f;

	public LavaPlatBeahaviour.LavaPlatStates CurrState;

	private MovingPlatformScript MoverScr;

	private bool StarterWaiter;

	private RaycastHit Hitts;

	public enum LavaPlatStates
	{
		Floating,
		Grounded,
		Moving,
		WaitingFor
	}
}
