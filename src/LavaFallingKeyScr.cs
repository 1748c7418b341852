/*
 * Drives a pooled key that falls onto "Platform"-tagged objects and then rides them. Every frame
 * and every physics step, SpeedCopyM casts downward. While no platform is held, it snaps the key
 * onto a platform found below and stores it in Falter; once one is held, it copies that platform's
 * horizontal speed. FalterEraserM lets go when the key sinks below the platform, and PlatCheckerM
 * in LateUpdate catches a key that has already dropped past one. A "ForestLeaves" trigger or a
 * call to RecycleMeM splashes the key and returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class LavaFallingKeyScr : MonoBehaviour
{
	/// <summary>
	/// A physics landing only counts while no platform is held, so the landing sound plays once per
	/// landing.
	/// </summary>
	private void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Platform" && this.Falter == null)
		{
			this.Falter = Detektor.gameObject;
			this.Trackingtong.PlayOneShotOnSecondary(this.LandingSound);
		}
	}

	private void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Platform" && this.Falter != null && Detektor.gameObject == this.Falter)
		{
			this.Falter = null;
		}
	}

	private void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "ForestLeaves")
		{
			this.Trackingtong.SpawnSalsaSplashFab(base.transform.position);
			this.Trackingtong.PlayOneShotOnSecondary(this.SplashingSound);
			this.Trackingtong.PlayOneShotOnSecondary(this.WrongSound);
			ObjectPool.Recycle<Transform>(base.transform);
		}
	}

	/// <summary>
	/// Gives the same splash, sounds and recycle as the leaves trigger, for callers outside physics
	/// events.
	/// </summary>
	public void RecycleMeM()
	{
		this.Trackingtong.SpawnSalsaSplashFab(base.transform.position);
		this.Trackingtong.PlayOneShotOnSecondary(this.SplashingSound);
		this.Trackingtong.PlayOneShotOnSecondary(this.WrongSound);
		ObjectPool.Recycle<Transform>(base.transform);
	}

	/// <summary>
	/// Runs on every reuse from the pool, so the previous life's landing state and velocity are
	/// cleared here. The solver iteration count is a global physics setting: it is raised to 7
	/// while a key is enabled and set back to 6 in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		if (Physics.defaultSolverIterations != 7)
		{
			Physics.defaultSolverIterations = 7;
		}
		this.CastedHit = false;
		this.Trackingtong.PlayOneShotOnSecondary(this.SpawnSound);
		base.GetComponent<Rigidbody>().velocity = Vector3.zero;
		this.Falter = null;
		this.FallPlat = null;
	}

	private void OnDisable()
	{
		if (Physics.defaultSolverIterations != 6)
		{
			Physics.defaultSolverIterations = 6;
		}
	}

	private void Update()
	{
		this.SpeedCopyM();
		this.FalterEraserM();
	}

	/// <summary>
	/// Update and FixedUpdate both run these checks, so the velocity is overwritten once per frame
	/// and once per physics step.
	/// </summary>
	private void FixedUpdate()
	{
		this.SpeedCopyM();
		this.FalterEraserM();
	}

	private void LateUpdate()
	{
		if (this.Falter == null)
		{
			this.PlatCheckerM();
		}
	}

	/// <summary>
	/// Compares against the platform's pivot: once the key's y is below it, the key has slipped off
	/// and falls freely again.
	/// </summary>
	private void FalterEraserM()
	{
		if (this.Falter != null && base.transform.position.y < this.Falter.transform.position.y)
		{
			this.Falter = null;
		}
	}

	/// <summary>
	/// While a platform is held, a 3-unit line downward decides the motion. Hitting the held
	/// platform gives the key that platform's x velocity and no vertical speed. Hitting anything
	/// else keeps the vertical speed but stops sideways drift. Hitting nothing leaves the velocity
	/// as it is.
	/// </summary>
	private void SpeedCopyM()
	{
		if (this.Falter != null)
		{
			if (Physics.Linecast(base.transform.position, base.transform.position + Vector3.down * 3f, out this.Hitters))
			{
				this.FallPlat = null;
				if (this.Hitters.collider.gameObject == this.Falter)
				{
					base.GetComponent<Rigidbody>().velocity = new Vector3(this.Falter.GetComponent<Rigidbody>().velocity.x, 0f, 0f);
					return;
				}
				base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
				return;
			}
		}
		else
		{
			// The line cast and the ray below test the same distance. Either one landing on a
			// "Platform" stops the key, puts it FallingDetectPlatformDistance above the platform's
			// pivot and holds that platform. Falter and CastedHit then keep the ray from landing
			// it a second time in the same call.
			if (Physics.Linecast(base.transform.position, base.transform.position + Vector3.down * this.FallingDetectRayDistance, out this.Hitters) && this.Hitters.collider.gameObject.tag == "Platform" && this.Falter == null)
			{
				this.FallPlat = null;
				base.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
				base.transform.position = new Vector3(base.transform.position.x, this.Hitters.collider.gameObject.transform.position.y + this.FallingDetectPlatformDistance, base.transform.position.z);
				this.Falter = this.Hitters.collider.gameObject;
				this.Trackingtong.PlayOneShotOnSecondary(this.LandingSound);
				this.CastedHit = true;
			}
			if (Physics.Raycast(base.transform.position, Vector3.down, out this.Hitters, this.FallingDetectRayDistance) && !this.CastedHit && this.Hitters.collider.gameObject.tag == "Platform" && this.Falter == null)
			{
				this.FallPlat = null;
				base.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
				base.transform.position = new Vector3(base.transform.position.x, this.Hitters.collider.gameObject.transform.position.y + this.FallingDetectPlatformDistance, base.transform.position.z);
				this.Falter = this.Hitters.collider.gameObject;
				this.Trackingtong.PlayOneShotOnSecondary(this.LandingSound);
				this.CastedHit = true;
			}
			// Before any landing the key may only fall, so its sideways velocity is zeroed on each
			// call.
			if (!this.CastedHit)
			{
				base.GetComponent<Rigidbody>().velocity = new Vector3(0f, base.GetComponent<Rigidbody>().velocity.y, 0f);
				return;
			}
			if (!Physics.Raycast(base.transform.position, Vector3.down, out this.Hitters, this.FallingDetectRayDistance))
			{
				this.CastedHit = true;
			}
		}
	}

	/// <summary>
	/// Candidates are platforms whose pivot is within 0.2 on x and below the key, and the nearest
	/// one becomes FallPlat. Example: a key at (5, 3) with platforms at (5.1, 1) and (6, 2) keeps
	/// only the first. If the key later drops to y 0.9, no candidate is left, FallPlat stays (5.1,
	/// 1), and the key is put back at 1 plus FallingDetectPlatformDistance. A lower platform inside
	/// the window would take over as FallPlat instead.
	/// </summary>
	private void PlatCheckerM()
	{
		GameObject[] Platforms = GameObject.FindGameObjectsWithTag("Platform");
		if (Platforms.Length != 0)
		{
			List<GameObject> Candidates = new List<GameObject>();
			for (int i = 0; i < Platforms.Length; i++)
			{
				if (Platforms[i].transform.position.x >= base.transform.position.x - 0.2f && Platforms[i].transform.position.x <= base.transform.position.x + 0.2f && Platforms[i].transform.position.y < base.transform.position.y)
				{
					Candidates.Add(Platforms[i]);
				}
			}
			if (Candidates.Count > 0)
			{
				float NearestDist = 1000f;
				for (int j = 0; j < Candidates.Count; j++)
				{
					if (Vector3.Distance(base.transform.position, Candidates[j].transform.position) < NearestDist)
					{
						this.FallPlat = Candidates[j];
						NearestDist = Vector3.Distance(base.transform.position, Candidates[j].transform.position);
					}
				}
			}
		}
		// FallPlat keeps its last value when nothing qualifies, which is what lets a key that has
		// just passed below it be snapped back on top.
		if (this.FallPlat != null && base.transform.position.y < this.FallPlat.transform.position.y)
		{
			base.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			base.transform.position = new Vector3(base.transform.position.x, this.FallPlat.transform.position.y + this.FallingDetectPlatformDistance, base.transform.position.z);
			this.Falter = this.FallPlat;
			this.Trackingtong.PlayOneShotOnSecondary(this.LandingSound);
			this.CastedHit = true;
		}
	}

	/// <summary>
	/// The platform the key currently rests on; null while falling.
	/// </summary>
	public GameObject Falter;

	public GameObject FallPlat;

	/// <summary>
	/// Length of the downward casts used to spot a platform while falling.
	/// </summary>
	public float FallingDetectRayDistance;

	/// <summary>
	/// Height above a platform's pivot at which a landed key is placed.
	/// </summary>
	public float FallingDetectPlatformDistance;

	public AudioClip SpawnSound;

	public AudioClip LandingSound;

	public AudioClip SplashingSound;

	public AudioClip WrongSound;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Set once the key has landed since it was enabled; until then its sideways velocity is
	/// cancelled.
	/// </summary>
	private bool CastedHit;

	private RaycastHit Hitters;
}
