/*
 * Makes this light, a second light and some particle systems pulse along a curve, with an overall
 * fade in and out. Start saves the lights' base intensities, zeroes them and the particle
 * emission, and stays Inactive. CurrState is public and nothing in this class leaves Inactive, so
 * the effect runs only when it is set from outside. WaneM repeats cycles of WaneTime seconds,
 * multiplying everything by OverLerper, which FadingIn and FadingOut move between 0 and 1 at
 * OverLerpSpeed per second.
 */
using UnityEngine;

public class ComplexLightWanerScr : MonoBehaviour 
{
	//Variables
	public float OverLerpSpeed;
	public float Offset;
	float Tir;
	float BaseIntent;
	float BaseIntent2;
	public float ModOffset;
	public float WaneTime;
	float StartTime;
	float MaxTime;
	float OverLerper;
	float Lerper;


	public ParticleSystem[] WaneParticles;
	float[] ParticleBasers;
	float[] ParticlesOffsits;

	public AnimationCurve WaneCurve;

	public Light OtherLight;

	public enum Staters{Inactive, FadingIn, Waning, FadingOut}
	public Staters CurrState;

	// Use this for initialization
	void Start () 
	{
		Tir = Time.time;

		BaseIntent = GetComponent<Light>().intensity;
		GetComponent<Light>().intensity = 0f;

		BaseIntent2 = OtherLight.intensity;
		OtherLight.intensity = 0f;

		if(WaneParticles.Length != 0)
		{
			ParticleBasers = new float[WaneParticles.Length];
			ParticlesOffsits = new float[WaneParticles.Length];

			for(int i = 0; i < WaneParticles.Length; i++)
			{
				ParticleBasers[i] = WaneParticles[i].emissionRate;
				WaneParticles[i].emissionRate = 0f;

				// Each particle system's pulse size is its original rate scaled by one minus
				// ModOffset's share of the base intensity. Example: a rate of 20, base 2 and
				// ModOffset 0.5 gives 20 × 0.75 = 15. Its base is then zeroed, so emission only
				// follows the curve.
				ParticlesOffsits[i] = ParticleBasers[i] * (1f - ( Mathf.InverseLerp(0f, BaseIntent, ModOffset) ) );
				ParticleBasers[i] = 0f;
			}
		}

		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void UberM()
	{
		switch(CurrState)
		{
		case Staters.FadingIn:
			WaneM();
			FadingInM();
			break;
		case Staters.Waning:
			WaneM();
			break;
		case Staters.FadingOut:
			WaneM();
			FadingOutM();

			break;

		}
	}

	void FadingOutM()
	{
		if(OverLerper > 0f)
		{
			OverLerper -= OverLerpSpeed * Time.deltaTime;
		}
		else
		{
			OverLerper = 0f;
			CurrState = Staters.Inactive;
		}
	}

	void FadingInM()
	{
		if(OverLerper < 1f)
		{
			OverLerper += OverLerpSpeed *  Time.deltaTime;
			
		}
		else
		{
			OverLerper = 1f;

			CurrState = Staters.Waning;
		}
	}

	void WaneM()
	{
		// Offset shifts this light's place in the cycle, so lights with different offsets do not
		// pulse together.
		Tir = Time.time + Offset;
		// MaxTime starts at 0, so the first call only opens a cycle. Each time a cycle ends, that
		// frame starts the next one without changing the output.
		if(Tir <= MaxTime)
		{
			Lerper = Mathf.InverseLerp(StartTime, MaxTime, Tir);

			Lerper = WaneCurve.Evaluate(Lerper);

			// Both lights share ModOffset as their swing but keep their own base. Example: base 2,
			// ModOffset 0.5, curve 1 and OverLerper 1 give an intensity of 2.5.
			GetComponent<Light>().intensity = (BaseIntent + (ModOffset * Lerper)) * OverLerper;
			OtherLight.intensity = (BaseIntent2 + (ModOffset * Lerper)) * OverLerper;



			if(WaneParticles.Length != 0)
			{
				for(int i = 0; i < WaneParticles.Length; i++)
				{
					WaneParticles[i].emissionRate = (ParticleBasers[i] + (ParticlesOffsits[i] *Lerper)) * OverLerper;
				}
			}


		}
		else
		{
			StartTime = Tir;
			MaxTime = StartTime + WaneTime;
		}
	}


}
