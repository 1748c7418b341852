/*
 * Raises a light's intensity from its starting value by up to ModOffset along WaneCurve over
 * WaneTime seconds, then restarts the cycle. It can also raise particle emission rates in step.
 * Offset shifts the clock used in Update, so several copies can run out of phase.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LightWanerScr : MonoBehaviour
{
	public float Offset;
	float Tir;
	float BaseIntent;
	public float ModOffset;
	public float WaneTime;
	float StartTime;
	float MaxTime;
	public ParticleSystem[] WaneParticles;
	float[] ParticleBasers;
	float[] ParticlesOffsits;
	public AnimationCurve WaneCurve;
	float Lerper;
	void Start ()
	{
		Tir = Time.time;
		BaseIntent = GetComponent<Light>().intensity;
		if(WaneParticles.Length != 0)
		{
			ParticleBasers = new float[WaneParticles.Length];
			ParticlesOffsits = new float[WaneParticles.Length];
			for(int i = 0; i < WaneParticles.Length; i++)
			{
				ParticleBasers[i] = WaneParticles[i].emissionRate;
				// Extra emission shrinks as ModOffset approaches BaseIntent. With BaseIntent 2 and
				// ModOffset 1, InverseLerp gives 0.5, so a base rate of 10 rises to 15 when the
				// curve reaches 1. InverseLerp clamps, so a ModOffset at or above BaseIntent adds
				// nothing.
				ParticlesOffsits[i] = ParticleBasers[i] * (1 - Mathf.InverseLerp(0, BaseIntent, ModOffset));
			}
		}
		StartTime = Tir;
		MaxTime = StartTime + WaneTime;
	}

	void Update ()
	{
		Tir = Time.time + Offset;
		if(Tir <= MaxTime)
		{
			Lerper = Mathf.InverseLerp(StartTime, MaxTime, Tir);
			Lerper = WaneCurve.Evaluate(Lerper);
			GetComponent<Light>().intensity = BaseIntent + ModOffset * Lerper;
			if(WaneParticles.Length != 0)
			{
				for(int i = 0; i < WaneParticles.Length; i++)
				{
					WaneParticles[i].emissionRate = ParticleBasers[i] + ParticlesOffsits[i] * Lerper;
				}
			}
		}

		else
		{
			// The frame that overruns MaxTime only starts a new cycle and leaves intensity at its
			// last value.
			StartTime = Tir;
			MaxTime = StartTime + WaneTime;
		}
	}
}
