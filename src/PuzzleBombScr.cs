/*
 * Runs one falling bomb from spawn to recycle as a five-step state machine driven from Update
 * through UberM: Falling grows the bomb while physics drops it, a floor hit in OnCollisionEnter
 * moves it to Fell, and the end of the landing animation plus a random ground time start
 * Exploding. The explosion sphere then grows, Holding keeps it for HoldTime, and Receding shrinks
 * it, rolls for a life drop and returns the object to the pool. Every frame the sprite is turned
 * to face the camera. The Exploded flag, MaxTimeHolder and BlinkerTimer carry state across these
 * steps and are reset in OnEnable, so a pooled bomb can be reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleBombScr: MonoBehaviour
{
	//Reminder variables
	//Sprite holder for localizing
	private tk2dSprite Spritter;
	//Damage holders
	public int ExplosionDamage;
	public float ExplosionPushForce;
	/// <summary>
	/// Set by DamagingM after the first hit, so each explosion damages the player at most once;
	/// cleared in OnEnable.
	/// </summary>
	private bool Exploded;
	public int FallDamage;
	public float FallPushForce;
	//Drop holders
	public int LifeDropCureAmount;
	public int LifeDropChance;
	//General Holders
	public float MinLaunchSpeed;
	public float MaxLaunchSpeed;
	public float MinGroundTime;
	public float MaxGroundTime;
	/// <summary>
	/// Absolute Time.time deadline shared by two steps: the end of the ground wait (set in
	/// FallSwitcherM) and the end of the hold (set in ExplodingM).
	/// </summary>
	private float MaxTimeHolder;
	public float GrowSpeed;
	//Size holders
	public float MinSizer;
	public float MaxSizer;
	/// <summary>
	/// Target bomb scale rolled once per spawn; GrowM eases the bomb toward it.
	/// </summary>
	private float SizeHolder;
	/// <summary>
	/// Multiplies the damage radius in DamagingM.
	/// </summary>
	public float RadiusLerper;
	//Explosion holders
	public float StartSpeed;
	public float ShrinkSpeed;
	public float ExplosionRadious;
	public float HoldTime;

	//Color lerp holders
	public float BlinkTime;

	//Controller holders for animation
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	private tk2dSpriteAnimator Minator;
	private Transform CameraObjt;
	//Sphere holders
	public Transform SphereTrans;
	public Color[] SphereColors;

	//Sounds holder
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	//Local scripts
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//State holders
	public enum Staters
	{
		Falling,
		Fell,
		Exploding,
		Holding,
		Receding
	}
	public Staters CurrState;
	/// <summary>
	/// Time.time before which ColorChangingM will not pick a new sphere colour.
	/// </summary>
	private float BlinkerTimer;

	//While falling, contact damages the player or lands the bomb on the floor
	private void OnCollisionEnter(Collision Detektor)
	{
		// Collisions count only while Falling; once landed the bomb ignores contact, and explosion
		// damage goes through DamagingM.
		if(CurrState == Staters.Falling)
		{
			if(Detektor.gameObject.tag == "Player")
			{
				// Push direction is the unit vector from the bomb to the player, so the player is
				// tossed away from the bomb.
				Trackingtong.PlayerDamageAndToss(Detektor.gameObject, FallDamage, (Detektor.gameObject.transform.position - transform.position).normalized, FallPushForce);
			}
			if(Detektor.gameObject.tag == "Floor")
			{
				FallSwitcherM();
			}
		}
	}

	//When spawned
	private void OnEnable()
	{
		//When the spawn a sprite localizer is called
		if(Spritter == null)
		{
			// Cached on the first enable only; later spawns of the pooled object reuse the same
			// components.
			Spritter = GetComponent<tk2dSprite>();
		}
		//Back to full alpha
		Color Resetter = Color.white;
		Resetter.a = 1.0f;
		Spritter.color = Resetter;
		// Restores a solid collider and an invisible explosion sphere, because a previous run may
		// have left the sphere at any scale.
		GetComponent<Collider>().isTrigger = false;
		SphereTrans.localScale = Vector3.zero;
		//Animator holdster
		if(Minator == null)
		{
			Minator = GetComponent<tk2dSpriteAnimator>();
		}
		//Start and clear
		Minator.Play(Anims[0].Text);
		Exploded = false;
		//Rolls for size and flips renderer
		GetComponent<Renderer>().enabled = true;
		SizeHolder = UnityEngine.Random.Range(MinSizer, MaxSizer);
		// Every spawn starts tiny; GrowM then eases it up to SizeHolder while it falls.
		transform.localScale = new Vector3(.05f, .05f, .05f);
		//Begin the state
		CurrState = Staters.Falling;
		//Rolls for angle, and resets all velocities
		transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(0.0f, 360.0f), UnityEngine.Random.Range(0.0f, 360.0f), UnityEngine.Random.Range(0.0f, 360.0f));
		// Clears momentum left over from a previous run before the downward impulse, so every fall
		// starts from the same state.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		GetComponent<Rigidbody>().AddForce((Vector3.down * UnityEngine.Random.Range(MinLaunchSpeed, MaxLaunchSpeed)), ForceMode.Impulse);
	}

	//Gravity booster
	private void FixedUpdate()
	{
		// Adds one extra gravity step every physics tick on top of the Rigidbody's own gravity, so
		// the bomb falls faster than normal.
		GetComponent<Rigidbody>().velocity += (Physics.gravity * .02f);
	}

	//General state and administration
	private void Update()
	{
		UberM();
	}

	//Administration and calling for stable function calling
	private void UberM()
	{
		// Runs in every state, before the state's own step.
		LookAtCameraM();
		switch (CurrState)
		{
			case Staters.Falling:
				GrowM();
				break;
			case Staters.Fell:
				FellM();
				break;
			case Staters.Exploding:
				ExplodingM();
				break;
			case Staters.Holding:
				HoldingM();
				break;
			case Staters.Receding:
				RecedingM();
				break;
		}
	}

	//Recedes the explosion
	private void RecedingM()
	{
		// Damage and blinking keep running while the sphere shrinks, so a player who walks in late
		// can still be hit if not hit already.
		DamagingM();
		ColorChangingM();
		Vector3 CurrSizer = SphereTrans.localScale;
		//Decrease
		if(CurrSizer.x > 0)
		{
			// Shrinks by a fixed amount per frame, not scaled by deltaTime; once x reaches 0 or
			// less the next frame takes the recycle branch.
			CurrSizer -= new Vector3(ShrinkSpeed, ShrinkSpeed, ShrinkSpeed);
			SphereTrans.localScale = CurrSizer;
		}
		else//Destroy
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			Trackingtong.PuzzleLifeDropSpawnCheckM(transform.position, LifeDropChance, LifeDropCureAmount);
			// The life-drop roll happens once, just before the object goes back to the pool.
			ObjectPool.Recycle(transform);
		}
	}

	//Waits at the set explosion radius for Hold time
	private void HoldingM()
	{
		DamagingM();
		ColorChangingM();
		if(Time.time > MaxTimeHolder)
		{
			CurrState = Staters.Receding;
		}
	}

	//Slowly grows the explosion, does damage to the player
	private void ExplodingM()
	{
		DamagingM();
		ColorChangingM();
		Vector3 CurrSizer = SphereTrans.localScale;
        Color Fader = Spritter.color;
        // Bomb alpha falls as the sphere grows. With ExplosionRadious 4 and sphere x 1,
        // InverseLerp gives 0.25 and alpha 0.75; at x 4 the bomb is fully transparent.
        Fader.a = Mathf.Lerp(1.0f, 0.0f, Mathf.InverseLerp(0.0f, ExplosionRadious, CurrSizer.x));
        Spritter.color = Fader;
        //Explode
        if (CurrSizer.x < ExplosionRadious)
		{
			CurrSizer += new Vector3(GrowSpeed, GrowSpeed, GrowSpeed);
			SphereTrans.localScale = CurrSizer;
		}
		else//Goto retract
		{
			//Remove renderer
			GetComponent<Renderer>().enabled = false;
			// Starts the hold timer at the moment the sphere reaches full radius.
			MaxTimeHolder = Time.time + HoldTime;
			CurrState = Staters.Holding;
		}
	}

	//Handles the oscillation of color on spawn and explosion
	private void ColorChangingM()
	{
		float NowTime = Time.time;
		// The timer is pushed forward only when the chosen colour differs from the current one; if
		// the same colour comes up, a new pick is made on the next frame.
		if(NowTime > BlinkerTimer)
		{
			// Picks an index into SphereColors; the array must not be empty.
			int Choser = Trackingtong.RandomizerMethod(SphereColors.Length, 0, SphereColors.Length * 100, 0);
			if(SphereTrans.GetComponent<Renderer>().material.color != SphereColors[Choser])
			{
				SphereTrans.GetComponent<Renderer>().material.color = SphereColors[Choser];
				BlinkerTimer = NowTime + BlinkTime;
			}
		}
	}

	//Scans for player in damage radius
	private void DamagingM()
	{
		if(!Exploded)
		{
			// The damage radius is the full ExplosionRadious plus the bomb's own scale, from the
			// first frame of the explosion, not the sphere's current size. With radius 4, bomb
			// scale 1 and RadiusLerper 0.5 the check uses 2.5.
			float AbsSize = ExplosionRadious + transform.localScale.x;
			AbsSize *= RadiusLerper;
			Collider[] Detektors = Physics.OverlapSphere(transform.position, AbsSize);
			for (int i = 0; i < Detektors.Length; i++)
			{
				if(Detektors[i].tag == "Player")
				{
					Trackingtong.PlayerDamageAndToss(Detektors[i].gameObject, ExplosionDamage, (Detektors[i].gameObject.transform.position - transform.position).normalized, ExplosionPushForce);
					Exploded = true;
					// Stops after the first Player collider, so several colliders on the player
					// cannot stack damage in one frame.
					break;
				}
			}
		}
	}

	//The landed i.e."will explode soon" state
	private void FellM()
	{
		// Re-assigned each frame in Fell; the landing clip started by FallSwitcherM fires it when
		// it ends.
		Minator.AnimationCompleted = LandingAnimDelgator;
		// The explosion needs both the post-landing animation and an expired ground timer, so a
		// ground time shorter than the landing clip is stretched to the clip's length.
		if(Minator.IsPlaying(Anims[2].Text))
		{
			if(Time.time > MaxTimeHolder)
			{
				//Start explosion timer and state
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				// Replaces the landing loop with the explosion loop.
				Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
				CurrState = Staters.Exploding;
			}
		}
	}

	//Renders sounds and resets animations
	private void LandingAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Starts the waiting loop sound and the waiting animation that FellM checks for.
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
		Minator.Play(Anims[2].Text);
	}
	
	//Face object at camera
	private void LookAtCameraM()
	{
		if(CameraObjt == null)
		{
			// The first call only finds and caches the camera, so turning starts on the following
			// frame.
			CameraObjt = GameObject.FindGameObjectWithTag("MainCamera").transform;
		}
		else
		{
			transform.LookAt(CameraObjt.position);
			// Keeps only yaw, so the sprite turns toward the camera but stays upright.
			transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
		}
	}

	//Turns off all momentums, and makes collider weightless (on impact) as well as changes animation
	private void FallSwitcherM()
	{
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
		Minator.Play(Anims[1].Text);
		// Clears the physic material so a landed bomb does not bounce or slide.
		GetComponent<Collider>().material = null;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// The constraints end as FreezeAll, which overrides the partial freeze set above, so the
		// bomb stays put until it is recycled.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		// The random ground time is counted from the landing frame.
		MaxTimeHolder = Time.time + UnityEngine.Random.Range(MinGroundTime, MaxGroundTime);
		CurrState = Staters.Fell;
	}

	//Grows the bomb over time
	private void GrowM()
	{
		Vector3 OldSizer = new Vector3(SizeHolder, SizeHolder, SizeHolder);
		//Reminder, this .01 variance is due to floating point errors
		if (transform.localScale.x < OldSizer.x - .01f)
		{
			// Eases by the fixed fraction StartSpeed each frame, so it slows as it nears the
			// target. With target 1, scale 0.05 and StartSpeed 0.1, the next frame gives 0.145.
			transform.localScale = Vector3.Lerp(transform.localScale, OldSizer, StartSpeed);
		}
		else
		{
			// Snaps to the exact size once within 0.01, because the repeated Lerp never quite
			// reaches the target.
			transform.localScale = OldSizer;
		}
	}
}
