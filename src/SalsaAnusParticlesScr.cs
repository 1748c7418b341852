/*
 * Runs a spewing hazard as a per-frame state machine, once the player has been found. Idle waits
 * for the player to come within ActivatingDistance on x. Off counts down a random wait. TurningOn
 * and TurningOff pass the next step to tk2d animation-completed callbacks. On keeps particles and
 * looped audio running for a random spew time. SafeGuardDeactivatorM runs in every active state
 * and forces Off, with particles cleared, whenever the player leaves range. Separately, StarterM
 * and StopperM drive a coroutine that toggles the particles on random timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SalsaAnusParticlesScr : MonoBehaviour 
{
	/// <summary>
	/// Clip names by index: 0 is played on returning to Off, 1 when leaving Off, 2 when spewing
	/// starts and 3 when it ends, so at least four entries are needed.
	/// </summary>
	public List<StringsBuilder> AnusAnims = new List<StringsBuilder>();
	public tk2dSpriteAnimator Minator;

	public float ActivatingDistance;
	bool Activer;
	GameObject PlayerS;
	float SpewTimeHolder;
	public float MinWaitTime, MaxWaitTime, MinSpewTime, MaxSpewTime;
	float DamageTimeHolder;
	public float DamageSafeTime;
	public int DamagePerParticle;
	public float PushForce;
	public AudioClip SpewSound;

	public enum Staters{Off,TurningOn,On,TurningOff,Idle};
	public Staters CurrState;

	ParticleSystem Particler;

	IEnumerator Numerator;


	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();


	private void OnParticleCollision(GameObject Player)
	{
		// DamageTimeHolder is the earliest time the next hit may land; collisions before it are
		// ignored.
		if(Time.time>DamageTimeHolder){
			// The push goes toward the side the hit object is on; an equal x counts as left.
			if(Player.transform.position.x>transform.position.x){
				Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(1.0f,0.2f,0.0f), PushForce);
            }
			else{
				Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(-1.0f,0.2f,0.0f), PushForce);
            }
            DamageTimeHolder = Time.time + DamageSafeTime;
        }
    }

    void Start () 
	{
		// Overrides any inspector value for the damage.
		DamagePerParticle = 2;
		Activer = false;
		Particler=GetComponent<ParticleSystem>();
        SafeGuardDeactivatorM();
	}
	
	void Update () 
	{
		CheckForActive();
	}
	
	void CheckForActive()
	{
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            switch (CurrState)
            {
                default:
                    break;

                case Staters.Idle:
                    IdleM();
                    break;

                case Staters.Off:
                    OffM();
                    break;

                case Staters.TurningOn:
                    TurningOnM();
                    break;

                case Staters.On:
                    OnM();
                    break;

                case Staters.TurningOff:
                    TurningOffM();
                    break;
            }
        }
	}



	void TurningOffM()
	{
		// Reassigned every frame; it fires when the clip started in OnM finishes, and
		// TurnOffDelgator then starts a new wait and returns to Off.
		Minator.AnimationCompleted=TurnOffDelgator;
		SafeGuardDeactivatorM();
	}

	void TurnOffDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		SpewTimeHolder=Time.time+Random.Range(MinWaitTime,MaxWaitTime);

		Minator.Play(AnusAnims[0].Text);
		CurrState=Staters.Off;
	}



	void OnM()
	{
		if(Time.time>SpewTimeHolder){
			Minator.Play(AnusAnims[3].Text);
			Particler.Stop();
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

			CurrState=Staters.TurningOff;
        }
        SafeGuardDeactivatorM();
    }
	


	void TurningOnM()//different in that it has to wait for current anim to end snd then play another
	{
		// The callback fires when the clip started in OffM finishes, so spewing begins only after
		// that clip.
		Minator.AnimationCompleted=TurnOnDelgator;
        SafeGuardDeactivatorM();
	}

	void TurnOnDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		SpewTimeHolder=Time.time+Random.Range(MinSpewTime,MaxSpewTime);

		Minator.Play(AnusAnims[2].Text);
		Particler.Play();
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), SpewSound);

		CurrState=Staters.On;
	}



	void OffM()
	{
		if(Time.time>SpewTimeHolder){
			Minator.Play(AnusAnims[1].Text);
			CurrState=Staters.TurningOn;
        }
        SafeGuardDeactivatorM();
    }




	void SafeGuardDeactivatorM()
	{
		if(PlayerS!=null){
			// The range test uses x only; with ActivatingDistance 5 at x 10, the player must stay
			// within 5 to 15.
			if(PlayerS.transform.position.x>transform.position.x+ActivatingDistance || PlayerS.transform.position.x<transform.position.x-ActivatingDistance){
				Minator.Play(AnusAnims[0].Text);
				Particler.Stop();
				Particler.Clear();
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

				CurrState=Staters.Off;
            }
        }
    }




	void IdleM()
	{
		if(PlayerS.transform.position.x<=transform.position.x+ActivatingDistance && PlayerS.transform.position.x>=transform.position.x-ActivatingDistance){
			SpewTimeHolder=Time.time+Random.Range(MinWaitTime,MaxWaitTime);

			CurrState=Staters.Off;
        }
    }



	public void StarterM()
	{
		Particler.Stop();
		StopCoroutine(Numerator);
		Numerator=WaiterWaiter(Random.Range(MinWaitTime,MaxWaitTime));
		StartCoroutine(Numerator);
	}

	public void StopperM()
	{
		Particler.Stop();
		StopCoroutine(Numerator);
	}

	/// <summary>
	/// Each pass flips the particles and queues itself again. After stopping, it waits MinWaitTime
	/// to MaxWaitTime; after starting, MinSpewTime to MaxSpewTime. Numerator holds the running
	/// instance so StarterM and StopperM can stop it.
	/// </summary>
	IEnumerator WaiterWaiter(float Timertort)
	{
		yield return new WaitForSeconds(Timertort);
		StopCoroutine(Numerator);
		if(Particler.isPlaying){
			Particler.Stop();
			Numerator=WaiterWaiter(Random.Range(MinWaitTime,MaxWaitTime));
		}
		else{
			Particler.Play();
			Numerator=WaiterWaiter(Random.Range(MinSpewTime,MaxSpewTime));
		}

		StartCoroutine(Numerator);
	}

}
