/*
 * Runs one falling die from spawn to recycle through three states driven from Update through
 * UberM. While Falling it grows to a rolled size, bounces under extra gravity and random spin, and
 * can hurt the player only while moving fast enough. When both its linear and angular speed drop
 * under set thresholds it locks in place, swaps its renderers from the "bad" materials to the
 * "good" ones and waits a random ground time. It then shrinks back to spawn size, rolls for a life
 * drop and returns to the pool. OnEnable resets materials, physics and scale so pooled dice start
 * fresh.
 */
using System;
using UnityEngine;

public class PuzzleDieScr: MonoBehaviour
{
	//Damage holders
	public int Damage;
	public float PushForce;
	/// <summary>
	/// The speed needed for contact damage: linear speed must reach half of it, angular speed all
	/// of it.
	/// </summary>
	public float DamageThresh;
	/// <summary>
	/// The bouncy physic material used while falling; it is cleared on settling and put back on
	/// each spawn.
	/// </summary>
	public PhysicMaterial StartMat;

	//Controller holders that provide variance
	public float MinLaunchSpeed;
	public float MaxLaunchSpeed;
	public float GrowSpeed;
	//Size holders
	public float MinSizer;
	public float MaxSizer;
	private float SizeHolder;
	public float MinGroundTime;
	public float MaxGroundTime;
	private float MaxTimeHolder;
	public float MinFadeSpeed;
	public float MaxFadeSpeed;
	/// <summary>
	/// Shrink step per frame for DisperM, rolled once per spawn.
	/// </summary>
	private float FadeSpeed;
	public float MinTorqueSpeed;
	public float MaxTorqueSpeed;
	/// <summary>
	/// Both must be met in the same frame for the die to count as settled.
	/// </summary>
	public float VelocityThresh;
	public float AngularVelocityThresh;
	private bool HasStepped;

	//Drop holders
	public int LifeDropCureAmount;
	public int LifeDropChance;

	//Renderers holders
	public Renderer BaseMat;
	/// <summary>
	/// These hold the renderers the bad and good material pairs are applied to; null entries are
	/// skipped.
	/// </summary>
	public Renderer[] DotsMat;
	public Renderer[] DetailsMat;
	public Material BadBaseMat;
	public Material GoodBaseMat;
	public Material BadDotsMat;
	public Material GoodDotsMat;
	public Material BadDetailsMat;
	public Material GoodDetailsMat;

	//Sounds holder
	public AudioClip BounceSound;
	public AudioClip FixateSound;

	//Local scripts
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//State holders
	public enum Staters
	{
		Falling,
		Fell,
		Disappearing
	}
	public Staters CurrState;

	//Does damage only when rolling
	private void OnCollisionEnter(Collision Detektor)
	{
		if(CurrState == Staters.Falling)
		{
			if(Detektor.gameObject.tag == "Player")
			{
				//Only do damage dependant on move velocity
				if (GetComponent<Rigidbody>().velocity.magnitude >= DamageThresh / 2.0f ||
					GetComponent<Rigidbody>().angularVelocity.magnitude >= DamageThresh)
				{
					Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
				}
			}
			// Each floor contact while falling plays one bounce sound.
			if(Detektor.gameObject.tag == "Floor")//Make bounce sounds
			{
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), BounceSound);
			}
		}
	}

	//When spawned
	private void OnEnable()
	{
		//Reset material brightness
		MakeRendersMatM(BadBaseMat, BaseMat);
		MakeRendersMatM(BadDotsMat, DotsMat);
		MakeRendersMatM(BadDetailsMat, DetailsMat);
		// Put back on every spawn because settling sets the collider material to null.
		GetComponent<Collider>().material = StartMat;
		//Roll for fade and begin state
		FadeSpeed = UnityEngine.Random.Range(MinFadeSpeed, MaxFadeSpeed);
		CurrState = Staters.Falling;
		HasStepped = false;
		//Rolls a size
		SizeHolder = UnityEngine.Random.Range(MinSizer, MaxSizer);
		//Rolls for spin speed
		float SpinCatcher = UnityEngine.Random.Range(MinTorqueSpeed, MaxTorqueSpeed);
		//Rolls for spin direction, and resets scale
		Vector3 XYZHolder = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
		transform.localScale = new Vector3(.05f, .05f, .05f);
		//Rolls for spawn rotation and clears velocities
		transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(0.0f, 360.0f), UnityEngine.Random.Range(0.0f, 360.0f), UnityEngine.Random.Range(0.0f, 360.0f));
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		// X and Z positions are locked, so the die only moves vertically while it is free to
		// tumble in any direction.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		GetComponent<Rigidbody>().AddTorque(XYZHolder * SpinCatcher, ForceMode.Impulse);
		GetComponent<Rigidbody>().AddForce((Vector3.down * UnityEngine.Random.Range(MinLaunchSpeed, MaxLaunchSpeed)), ForceMode.Impulse);
	}

	//Switches elements of renderers based on array input
	private void MakeRendersMatM(Material ToMakeMat, Renderer[] Rendert)
	{
		// The Length check means an empty array does nothing; a null array would throw on Length.
		if(Rendert.Length != 0)
		{
			for (int i = 0; i < Rendert.Length; i++)
			{
				if(Rendert[i] != null && Rendert[i].sharedMaterial != ToMakeMat)
				{
					Rendert[i].sharedMaterial = ToMakeMat;
				}
			}
		}
	}
	//^Same thing as the above, but with the base renderer which is not an array
	private void MakeRendersMatM(Material ToMakeMat, Renderer Rendert)
	{
		if(Rendert != null)
		{
			if(Rendert.sharedMaterial != ToMakeMat)
			{
				Rendert.sharedMaterial = ToMakeMat;
			}
		}
	}

	//Gravity adder
	private void FixedUpdate()
	{
		// Adds one extra gravity step every physics tick on top of the Rigidbody's own gravity.
		GetComponent<Rigidbody>().velocity += (Physics.gravity * .02f);
		HasStepped = true;
	}

	//General state function
	private void Update()
	{
		UberM();
	}

	//General administrative function
	private void UberM()
	{
		switch (CurrState)
		{
			case Staters.Falling:
				GrowM();
				// The settle check runs every frame while falling, alongside growth.
				FallSwitcherM();
				break;
			case Staters.Fell:
				GroundM();
				break;
			case Staters.Disappearing:
				DisperM();
				break;
		}
	}

	//Shrinks the dice away after a set ground time
	private void DisperM()
	{
		Vector3 CurrSizer = transform.localScale;
		//Decrease
		if(CurrSizer.x > .05f)
		{
			CurrSizer -= new Vector3(FadeSpeed, FadeSpeed, FadeSpeed);
			transform.localScale = CurrSizer;
		}
		else//Destroy
		{
			// The life-drop roll happens once per die, just before it goes back to the pool.
			Trackingtong.PuzzleLifeDropSpawnCheckM(transform.position, LifeDropChance, LifeDropCureAmount);
			ObjectPool.Recycle(transform);
		}
	}

	//Stays in ground state for specified time
	private void GroundM()
	{
		if(Time.time > MaxTimeHolder)
		{
			//Begins timer for disappearance
			CurrState = Staters.Disappearing;
		}
	}

	//If the velocities are low enough, then switch properties
	private void FallSwitcherM()
	{
		//These both need to be zero realistically, the zero velocity we need is x,y and z, and the zero angular velocity we need is only x and z		
		if (HasStepped && GetComponent<Rigidbody>().velocity.magnitude <= VelocityThresh)
		{
			if (GetComponent<Rigidbody>().angularVelocity.magnitude <= AngularVelocityThresh)
			{
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), FixateSound);
				//Brightens up the dice renderers to make clear into which say
				MakeRendersMatM(GoodBaseMat, BaseMat);
				MakeRendersMatM(GoodDotsMat, DotsMat);
				MakeRendersMatM(GoodDetailsMat, DetailsMat);
				// Clears the bouncy material so the landed die stops bouncing or sliding.
				GetComponent<Collider>().material = null;
				//These are just to make sure nothing keeps moving when it hits the ground, since on hit this function glides them
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				//Start timer and state
				MaxTimeHolder = Time.time + UnityEngine.Random.Range(MinGroundTime, MaxGroundTime);
				CurrState = Staters.Fell;
			}
		}
	}

	//Grows the dice over time, since we stop the momentum its simply us changing the size basically
	private void GrowM()
	{
		Vector3 OldSizer = new Vector3(SizeHolder, SizeHolder, SizeHolder);
		//Reminder, this .01 variance is due to floating point errors
		if(transform.localScale.x < OldSizer.x - .01f)
		{
			// Eases by the fixed fraction GrowSpeed each frame and snaps to the exact size once
			// within 0.01, as the Lerp never quite arrives.
			transform.localScale = Vector3.Lerp(transform.localScale, OldSizer, GrowSpeed);
		}
		else
		{
			transform.localScale = OldSizer;
		}
	}
}
