/*
 * Sets each light's intensity from the camera's x position and from a random flicker cycle. Start
 * stores the base intensities. Each frame the camera's distance from CenterX toward MinX or MaxX
 * (0 to 1) removes up to ModOffset of the base. WaneCurve, run over a random-length window, adds
 * back a rolled share of the base.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalFightLightModderScr : MonoBehaviour
{
	[Range(0.0f,1.0f)] public float ModOffset;
	public float CenterX;
	public float MinX; public float MaxX;
	float Lerper; float Lerper2;
	Transform CameraObjt;
	public Light[] Lights;
	float[] LightsIntents;

	public float MinWaneTime; public float MaxWaneTime;
	float MaxTimeHolder;
	float StartTimeHolder; float Tir;
	[Range(0.0f,1.0f)] public float MinWaneOffset; [Range(0.0f,1.0f)] public float MaxWaneOffset;
	float WaneOffsetHolder;
	public AnimationCurve WaneCurve;

	void Start()
	{
		LightsIntents = new float[Lights.Length];

		for (int i = 0; i < Lights.Length; i++)
		{
			LightsIntents[i] = Lights[i].intensity;
		}
	}

	void Update()
	{
		if (CameraObjt == null)
		{
			// The camera is found by tag once; that frame only caches it.
			CameraObjt = GameObject.FindWithTag("MainCamera").transform;
			return;
		}

		Tir = Time.time;

		// When a window expires, a new length and strength are rolled, and Lerper2 keeps its old
		// value for that frame.
		if (Tir > MaxTimeHolder)
		{
			StartTimeHolder = Tir;
			MaxTimeHolder = StartTimeHolder + Random.Range(MinWaneTime, MaxWaneTime);
			WaneOffsetHolder = Random.Range(MinWaneOffset, MaxWaneOffset);
		}
		else
		{
			Lerper2 = WaneCurve.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir));
		}

		if (CameraObjt.position.x >= CenterX) Lerper = Mathf.InverseLerp(CenterX, MaxX, CameraObjt.position.x);
		else Lerper = Mathf.InverseLerp(CenterX, MinX, CameraObjt.position.x);

		for (int i = 0; i < Lights.Length; i++)
		{
			// Example: base 2, ModOffset 0.5, camera at MaxX (Lerper 1), WaneOffsetHolder 0.2 and
			// a curve value of 0.5 give 2 - 1 + 0.2 = 1.2.
			Lights[i].intensity = LightsIntents[i] -
				((LightsIntents[i] * ModOffset) * Lerper) + ((LightsIntents[i] * WaneOffsetHolder) * Lerper2);            
		}
	}
}
