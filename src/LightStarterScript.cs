/*
 * Fades a light in or out by a fixed amount per frame. Start records the light's authored
 * intensity as the fade-in target and switches the light off. LampLitter, SlowLampKiller,
 * LampKiller and LampStopper then choose between rising, falling, an instant cut and a halt.
 */
using UnityEngine;

public class LightStarterScript : MonoBehaviour
{
	public Light LightBulb;
	public float TargetIntent;
	public float RiseIntent;
	public bool Litting;
	public bool Killing;
	void Start ()
	{
		Killing = false;
		LightBulb = GetComponent<Light>();
		TargetIntent = LightBulb.intensity;
		LightBulb.intensity = 0;
	}

	void Update ()
	{
		if(Litting)
		{
			LightFeederMethod(LightBulb, RiseIntent, TargetIntent);
		}

		if(Killing)
		{
			LightFeederMethod2(LightBulb, RiseIntent, 0);
		}
	}
	/// <summary>
	/// Returns true once intensity is at or below Target; otherwise it lowers intensity by one
	/// step.
	/// </summary>
	bool LightFeederMethod2(Light Bulb, float Speed, float Target)
	{
		bool Doness = false;
		// The check comes before the step, so the last step can carry intensity past Target by up
		// to Speed. Steps are per frame and are not scaled by time.
		if(Bulb.intensity > Target)
		{
			Bulb.intensity -= Speed;
		}

		else
		{
			Doness = true;
		}
		return Doness;
	}
	bool LightFeederMethod(Light Bulb, float Speed, float Target)
	{
		bool Doness = false;
		if(Bulb.intensity < Target)
		{
			Bulb.intensity += Speed;
		}

		else
		{
			Doness = true;
		}
		return Doness;
	}

	public void SlowLampKiller()
	{
		Litting = false;
		Killing = true;
	}
	public void LampKiller()
	{
		Litting = false;
		Killing = false;
		LightBulb.intensity = 0;
	}

	public void LampLitter()
	{
		Litting = true;
		Killing = false;
	}
	public void LampStopper()
	{
		Litting = false;
		Killing = false;
	}
}
