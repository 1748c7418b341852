/*
 * Grows a single colour-flickering ray once. Start rolls a target size and a grow duration, and
 * Update scales the ray from unit size toward that target while sliding it along its own down
 * axis. This way the ray seems to extend out of one end instead of growing from its middle. After
 * the duration ends, the size and position are left where they are, and only the colour keeps
 * changing, with a new random colour from RayColors at most every 0.05 seconds.
 */
using System;
using UnityEngine;

public class PuzzleDyingRayScr: MonoBehaviour
{
	//The size range the ray grows to
	public Vector2 MinSizer;
	public Vector2 MaxSizer;
	private Vector3 Sizer;

	//How fast the ray grows its length
	public float MinGrowTime;
	public float MaxGrowTime;
	private float StartTimeHolder;
	private float MaxTimeHolder;
	private Vector3 StartPos;
	/// <summary>
	/// How far the ray slides at full growth; it equals the rolled Y size.
	/// </summary>
	private float PosOffsetter;
	private float ColorTimeHolder;
	private bool GrowDone;

	//Ray color holder
	public Color[] RayColors;

	//Local class holders
	private tk2dSprite Spritter;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//When spawned localizes variables
	private void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
		StartPos = transform.localPosition;
		Sizer = new Vector3(UnityEngine.Random.Range(MinSizer.x, MaxSizer.x), UnityEngine.Random.Range(MinSizer.y, MaxSizer.y), 1.0f);
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinGrowTime, MaxGrowTime);
		// At halfway (TimeCatcher 0.5) with Sizer.y 4, the Y scale is 2.5 and the ray has moved 2
		// units along -up from StartPos.
		PosOffsetter = Sizer.y;
	}

	//General frame loop
	private void Update()
	{
		GrowingM();
		ColorChangingM();
	}

	//The color lerping function
	private void ColorChangingM()
	{
		float NowTime = Time.time;
		if (NowTime > ColorTimeHolder)
		{
			// Picks an index into RayColors, which must not be empty; the 0.05 s wait restarts
			// only when the colour actually changes.
			int Choser = Trackingtong.RandomizerMethod(RayColors.Length, 0, RayColors.Length * 100, 0);
			if (Spritter.color != RayColors[Choser])
			{
				Spritter.color = RayColors[Choser];
				ColorTimeHolder = NowTime + .05f;
			}
		}
	}

	//The growing of the ray function, as well as orientation to keep at the heads position
	private void GrowingM()
	{
		float NowTime = Time.time;
		// Growth stops after the first frame at or past the deadline, which sets the final size.
		if(!GrowDone)
		{
			float TimeCatcher = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, NowTime);
			transform.localScale = Vector3.Lerp(new Vector3(1.0f, 1.0f, 1.0f), Sizer, TimeCatcher);
			transform.localPosition = StartPos + ((-transform.up * (PosOffsetter * TimeCatcher)));
			GrowDone = NowTime >= MaxTimeHolder;
		}
	}
}
