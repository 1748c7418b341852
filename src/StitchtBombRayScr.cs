/*
 * Animates a ray sprite. On start it picks a random spin, a random target scale and a random grow
 * duration. It then scales from its initial scale toward the target while sliding along its own
 * down axis, and it switches among RayColors every few frames.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class StitchtBombRayScr : MonoBehaviour
{
	public Vector2 MinSizer;

	public Vector2 MaxSizer;

	private Vector3 Sizer;

	private Vector3 StartSizer;

	public float MinGrowTime;

	public float MaxGrowTime;

	private float StartTimeHolder;

	private float MaxTimeHolder;

	private Vector3 StartPos;

	private float PosOffsetter;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private float ColorTimeHolder;

	public Color[] RayColors;

	private tk2dSprite Spritter;

	private void Start()
	{
		transform.localRotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
		Spritter = GetComponent<tk2dSprite>();
		StartPos = transform.localPosition;
		StartSizer = transform.localScale;
		Sizer = new Vector3(Random.Range(MinSizer.x, MaxSizer.x), Random.Range(MinSizer.y, MaxSizer.y), 1f);
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + Random.Range(MinGrowTime, MaxGrowTime);
		// This is the total slide at full growth; for example, Sizer.y of 2 moves the ray 2.39
		// units along -up.
		PosOffsetter = Sizer.y * 1.195f;
	}

	private void Update()
	{
		GrowingM();
		ColorChangingM();
	}

	private void ColorChangingM()
	{
		float CurrTime = Time.time;
		if (CurrTime > ColorTimeHolder)
		{
			int ColorPick = Trackingtong.RandomizerMethod(RayColors.Length, 0, RayColors.Length * 100, 0);
			// If the pick equals the current colour, the timer is not moved, so another pick is
			// made next frame; otherwise the colour holds for 0.05 s.
			if (Spritter.color != RayColors[ColorPick])
			{
				Spritter.color = RayColors[ColorPick];
				ColorTimeHolder = CurrTime + 0.05f;
			}
		}
	}

	private void GrowingM()
	{
		float CurrTime = Time.time;
		if (CurrTime <= MaxTimeHolder)
		{
			// GrowFrac runs from 0 to 1 over the grow time, driving both scale and slide; after
			// MaxTimeHolder, updates stop.
			float GrowFrac = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);
			transform.localScale = Vector3.Lerp(StartSizer, Sizer, GrowFrac);
			transform.localPosition = StartPos + -transform.up * (PosOffsetter * GrowFrac);
		}
	}
}
