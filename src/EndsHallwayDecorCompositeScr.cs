/*
 * Fades a group of decor in and out depending on which way the player faces; the group is an
 * optional TextMesh plus every tk2dSprite under SpritesAnchor. Each frame, StateChangerM picks
 * FadingIn when the player's CurrRott equals AppearRott and FadingOut otherwise, switching this
 * object's collider to match. The state handler then moves the shared alpha OverAlphaHolder and
 * writes it to every part. While Solid, the alpha follows FadeCurve over random-length windows
 * instead of staying fixed.
 */
using System;
using UnityEngine;
public class EndsHallwayDecorCompositeScr : MonoBehaviour
{
	private void Start()
	{
		// Children are gathered only once here, so sprites added under SpritesAnchor later are
		// never faded.
		this.Spritters = this.SpritesAnchor.GetComponentsInChildren<tk2dSprite>();
		this.OverAlphaHolder = 0f;
		this.MakeTexterColorAlphaM(this.OverAlphaHolder);
		this.MakeSpritterColorAlphaM(this.OverAlphaHolder);
		this.CurrState = EndsHallwayDecorCompositeScr.Staters.Transparent;
	}

	private void Update()
	{
		this.UberM();
	}

	private void UberM()
	{
		// Nothing else runs until the player's Explore_Movement is found, and the lookup is
		// retried every frame.
		if (this.Explorer == null)
		{
			this.Explorer = this.Trackingtong.ExploreFiller(this.Explorer);
			return;
		}
		this.StateChangerM();
		switch (this.CurrState)
		{
		case EndsHallwayDecorCompositeScr.Staters.Transparent:
			return;
		case EndsHallwayDecorCompositeScr.Staters.FadingIn:
			this.StateAndColorMakerM(EndsHallwayDecorCompositeScr.Staters.Solid, this.SolidAlpha);
			return;
		case EndsHallwayDecorCompositeScr.Staters.Solid:
			this.SolidM();
			return;
		case EndsHallwayDecorCompositeScr.Staters.FadingOut:
			this.StateAndColorMakerM(EndsHallwayDecorCompositeScr.Staters.Transparent, 0f);
			return;
		default:
			return;
		}
	}

	private void SolidM()
	{
		// When a window ends, a new one lasting between MinCurveTime and MaxCurveTime starts, and
		// that frame keeps the previous alpha.
		if (Time.time > this.MaxTimeHolder)
		{
			this.StartTimeHolder = Time.time;
			this.MaxTimeHolder = this.StartTimeHolder + UnityEngine.Random.Range(this.MinCurveTime, this.MaxCurveTime);
			return;
		}
		// Alpha is SolidAlpha scaled by the curve at the window's progress. With SolidAlpha 0.8
		// and a 3 s window, 1.5 s in gives progress 0.5, and a curve value of 0.5 there yields
		// 0.4.
		this.OverAlphaHolder = this.SolidAlpha * this.FadeCurve.Evaluate(Mathf.InverseLerp(this.StartTimeHolder, this.MaxTimeHolder, Time.time));
		this.MakeTexterColorAlphaM(this.OverAlphaHolder);
		this.MakeSpritterColorAlphaM(this.OverAlphaHolder);
	}

	private void StateAndColorMakerM(EndsHallwayDecorCompositeScr.Staters ToMake, float ColorAlphaMaker)
	{
		// Within FadeOffset of the target, alpha snaps to the target, the curve window is seeded
		// and the state advances; for a target of 0.8 that band is 0.7875 to 0.8125. SmoothDamp on
		// its own only closes in gradually.
		if (this.OverAlphaHolder > ColorAlphaMaker - this.FadeOffset && this.OverAlphaHolder < ColorAlphaMaker + this.FadeOffset)
		{
			this.OverAlphaHolder = ColorAlphaMaker;
			this.MakeTexterColorAlphaM(this.OverAlphaHolder);
			this.MakeSpritterColorAlphaM(this.OverAlphaHolder);
			this.StartTimeHolder = Time.time;
			this.MaxTimeHolder = this.StartTimeHolder + UnityEngine.Random.Range(this.MinCurveTime, this.MaxCurveTime);
			this.CurrState = ToMake;
			return;
		}
		// Reffer is SmoothDamp's velocity and is shared by fading in and fading out, so a reversal
		// mid-fade starts from the current speed.
		this.OverAlphaHolder = Mathf.SmoothDamp(this.OverAlphaHolder, ColorAlphaMaker, ref this.Reffer, this.FadeSpeed);
		this.MakeTexterColorAlphaM(this.OverAlphaHolder);
		this.MakeSpritterColorAlphaM(this.OverAlphaHolder);
	}

	private void StateChangerM()
	{
		if (this.SideDetectM())
		{
			// Only a change of facing restarts a fade; further frames facing the same way leave
			// the current fade or Solid state alone.
			if (this.CurrState != EndsHallwayDecorCompositeScr.Staters.FadingIn && this.CurrState != EndsHallwayDecorCompositeScr.Staters.Solid)
			{
				if (base.GetComponent<Collider>())
				{
					base.GetComponent<Collider>().enabled = true;
				}
				this.CurrState = EndsHallwayDecorCompositeScr.Staters.FadingIn;
				return;
			}
		}
		else if (this.CurrState != EndsHallwayDecorCompositeScr.Staters.FadingOut && this.CurrState != EndsHallwayDecorCompositeScr.Staters.Transparent)
		{
			if (base.GetComponent<Collider>())
			{
				base.GetComponent<Collider>().enabled = false;
			}
			this.CurrState = EndsHallwayDecorCompositeScr.Staters.FadingOut;
		}
	}

	private bool SideDetectM()
	{
		bool Returner = false;
		if (this.Explorer.CurrRott == this.AppearRott)
		{
			Returner = true;
		}
		return Returner;
	}

	private void MakeTexterColorAlphaM(float ToMakeAlpha)
	{
		if (this.TextObjt != null)
		{
			Color TextColor = this.TextObjt.color;
			TextColor.a = ToMakeAlpha;
			this.TextObjt.color = TextColor;
		}
	}

	private void MakeSpritterColorAlphaM(float ToMakeAlpha)
	{
		if (this.Spritters.Length != 0)
		{
			Color SpriteColor = Color.white;
			for (int i = 0; i < this.Spritters.Length; i++)
			{
				// Null entries are skipped, so destroyed children do not stop the loop.
				if (this.Spritters[i] != null)
				{
					SpriteColor = this.Spritters[i].color;
					SpriteColor.a = ToMakeAlpha;
					this.Spritters[i].color = SpriteColor;
				}
			}
		}
	}

	[Range(0f, 1f)]
	public float OverAlphaHolder;

	public TextMesh TextObjt;

	public GameObject SpritesAnchor;

	private tk2dSprite[] Spritters;

	private float FadeOffset = 0.0125f;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private Explore_Movement Explorer;

	public Explore_Movement.PlayerRotts AppearRott;

	public float FadeSpeed;

	[Range(0f, 1f)]
	public float SolidAlpha;

	public float MinCurveTime;

	public float MaxCurveTime;

	private float StartTimeHolder;

	private float MaxTimeHolder;

	public AnimationCurve FadeCurve;

	public EndsHallwayDecorCompositeScr.Staters CurrState;

	private int FrameHolder;

	private int FrameWaiter = 6;

	private float Reffer;

	public enum Staters
	{
		Transparent,
		FadingIn,
		Solid,
		FadingOut
	}
}
