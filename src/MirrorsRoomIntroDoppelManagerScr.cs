/*
 * Runs a coloured, semi-transparent double of the player across a stretch of the mirrors room. It
 * waits until the player's x reaches the start mark, appears at the player, fades in while
 * trailing behind, and follows until the end mark. It then fades away and deactivates itself and
 * the double. Backing out before the end fades the double out and returns it to waiting. Meanwhile
 * it copies the player's sprite at random intervals and drifts between palette colours.
 */
using System.Collections.Generic;
using UnityEngine;

public class MirrorsRoomIntroDoppelManagerScr : MonoBehaviour
{
	public enum Staters {Booting, FadingIn, Following, Done, AwaitingX, FadingOut}

	public MirrorsRoomManagerScr OverManagerScr;
	private tk2dSprite PlayerSpritter;
	public GameObject DoppelKid;
	private tk2dSprite DoppelSpritter;
	/// <summary>
	/// Several entries hold runtime state rewritten during play: 0 and 1 are next-change times, 2
	/// and 10 are SmoothDamp velocities, 5 is the current colour smooth time, and 17 is progress
	/// from start to end.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	//0=>ColoursRange
	//1=>NoPoseRange
	//2=>ZeroHold
	//3=>MinAlphaSmoot
	//4=>MaxAlphaSmoot
	//5=>SmoothTime
	//6=>MinSmooColorValue
	//7=>MaxSmooColorValue
	//8=>TargetAlpha
	//9=>AlphaSmoot
	//10=>Alphahold~REVERSE
	//11=>InitOffset
	//12=>FinalOffset
	//13=>HeightOffset
	//14=>DepthOffset
	//15=>StartX
	//16=>EndX
	//17=>HorDiff
	//18=>PositionSmoodh
	//19=>MinPoseTiming
	//20=>MaxPoseTiming
	public Color[] DoppelColors;
	private Color CurrColor;
	private Color TargetColor;
	private Vector3 PoosReffer = Vector3.zero;
	private float GreenReffer;
	private float BlueReffer;
	public Staters CurrState;

	//handles doppel boy in intro to mirrors room

	//Start is called before the first frame update
	private void Start()
	{
		CurrState = Staters.Booting;
		DoppelSpritter = DoppelKid.GetComponent<tk2dSprite>();
		DoppelKid.SetActive(false);
		CurrColor = DoppelColors[Random.Range(0, DoppelColors.Length)];
		TargetColor = CurrColor;
		Color AlphSetter = CurrColor;
		AlphSetter.a = 0;
		// The double starts fully transparent, so FadingIn begins from alpha 0.
		DoppelSpritter.color = AlphSetter;
		DoppelKid.SetActive(true);
		CurrState = Staters.AwaitingX;
	}

	//Update is called once per frame
	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		switch (this.CurrState)
		{
			//{Booting, FadingIn, Following, Done, AwaitingX, FadingOut}
			case Staters.AwaitingX :
				AwaitingXM();
				break;
			case Staters.FadingIn :
				FadingInM();
				break;
			case Staters.Following :
				FollowingM();
				break;
			case Staters.FadingOut :
				FadingOutM();
				break;
			case Staters.Done :
				DoneM();
				break;
		}
	}

	private void DoneM()
	{
		// Done keeps following and fading out until alpha reaches zero, then deactivates both the
		// double and this manager.
		if (DoppelSpritter.color.a <= 0)
		{
			DoppelKid.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			this.SpritteCopyingM();
			this.ColorNonAlphaChangerM();
			this.ColorSettingM();
			this.PositonSettingM();
		}
	}

	private void FadingOutM()
	{
		if (DoppelSpritter.color.a <= 0f)
		{
			CurrState = Staters.AwaitingX;
		}
		else
		{
			// FadingOut updates only colour, so the double stays where it was while it fades;
			// walking back past the start mark resumes fading in.
			if (this.OverManagerScr.PlayerS.transform.position.x >= Values[15].ParamValue)
			{
				CurrState = Staters.FadingIn;
			}
			else
			{
				this.ColorNonAlphaChangerM();
				this.ColorSettingM();
			}
		}
	}

	private void FollowingM()
	{
		if (this.OverManagerScr.PlayerS.transform.position.x < Values[15].ParamValue)
		{
			CurrState = Staters.FadingOut;
		}
		else
		{
			if (this.OverManagerScr.PlayerS.transform.position.x >= Values[16].ParamValue)
			{
				CurrState = Staters.Done;
			}
			else
			{
				this.SpritteCopyingM();
				this.ColorNonAlphaChangerM();
				this.ColorSettingM();
				this.PositonSettingM();
			}
		}
	}

	private void FadingInM()
	{
		if (DoppelSpritter.color.a >= Values[8].ParamValue)
		{
			CurrState = Staters.Following;
		}
		else
		{
			if (this.OverManagerScr.PlayerS.transform.position.x < Values[15].ParamValue)
			{
				CurrState = Staters.FadingOut;
			}
			else
			{
				this.SpritteCopyingM();
				this.ColorNonAlphaChangerM();
				this.ColorSettingM();
				this.PositonSettingM();
			}
		}
	}

	private void AwaitingXM()
	{
		if (this.OverManagerScr.PlayerS.transform.position.x >= Values[15].ParamValue)
		{
			// Snapping to the player first keeps SmoothDamp from sliding the double in from its
			// old spot.
			DoppelKid.transform.position = this.OverManagerScr.PlayerS.transform.position;
			CurrState = Staters.FadingIn;
		}
	}

	private void PositonSettingM()
	{
		Vector3 Offset = Vector3.zero;
		// Example: start 10, end 30 and player x 15 give 0.25; with offsets 2 and 6 the x offset
		// is -3, so the double trails 3 units left. InverseLerp clamps, so past either mark the
		// end values apply.
		Values[17].ParamValue = Mathf.InverseLerp(Values[15].ParamValue, Values[16].ParamValue, this.OverManagerScr.PlayerS.transform.position.x);
		if (this.OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y != 0)
		{
			// Rising moves the double down and falling moves it up. Each is scaled by the speed's
			// clamped 0..1 fraction of a reference speed, times the height offset.
			if (this.OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y > 0)
			{
				Offset.y = -Mathf.InverseLerp(0, this.OverManagerScr.Explorer.Values[54].ParamValue, this.OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y) * Values[13].ParamValue;
			}
			else
			{
				Offset.y = Mathf.InverseLerp(0, this.OverManagerScr.Explorer.AvityMult * Physics.gravity.y, this.OverManagerScr.PlayerS.GetComponent<Rigidbody>().velocity.y) * Values[13].ParamValue;
			}
		}
		Offset.x = -Mathf.Lerp(Values[11].ParamValue, Values[12].ParamValue, Values[17].ParamValue);
		Offset.z = Values[14].ParamValue;
		DoppelKid.transform.position = Vector3.SmoothDamp(DoppelKid.transform.position, this.OverManagerScr.PlayerS.transform.position + Offset, ref PoosReffer, Values[18].ParamValue);
	}

	private void ColorSettingM()
	{
		// The alpha target sits 0.05 past the goal because SmoothDamp only approaches its target;
		// the margin lets the >= check in FadingInM pass. Fading out aims at -0.05 for the same
		// reason.
		if (CurrState == Staters.FadingIn)
		{
			CurrColor = new Color(Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),
				Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref GreenReffer, Values[5].ParamValue),
				Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref BlueReffer, Values[5].ParamValue),
				Mathf.SmoothDamp(DoppelSpritter.color.a, Values[8].ParamValue + 0.05f, ref Values[10].ParamValue, Values[9].ParamValue));
		}
		else
		{
			if (CurrState == Staters.FadingOut || CurrState == Staters.Done)
			{
				CurrColor = new Color(Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),
					Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref GreenReffer, Values[5].ParamValue),
					Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref BlueReffer, Values[5].ParamValue),
					Mathf.SmoothDamp(DoppelSpritter.color.a, -0.05f, ref Values[10].ParamValue, Values[9].ParamValue));
			}
			else
			{
				CurrColor = new Color(Mathf.SmoothDamp(CurrColor.r, TargetColor.r, ref Values[2].ParamValue, Values[5].ParamValue),
					Mathf.SmoothDamp(CurrColor.g, TargetColor.g, ref GreenReffer, Values[5].ParamValue),
					Mathf.SmoothDamp(CurrColor.b, TargetColor.b, ref BlueReffer, Values[5].ParamValue), Values[8].ParamValue);
			}
		}
		DoppelSpritter.color = CurrColor;
	}

	private void ColorNonAlphaChangerM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			// Each change starts from the colour actually shown, picks a new target and smooth
			// time, and schedules the next change after a random delay between entries 3 and 4.
			CurrColor = DoppelSpritter.color;
			TargetColor = DoppelColors[Random.Range(0, DoppelColors.Length)];
			Values[5].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
			Values[0].ParamValue = Time.time + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		}
	}

	private void SpritteCopyingM()
	{
		if (PlayerSpritter == null)
		{
			PlayerSpritter = this.OverManagerScr.PlayerS.GetComponent<tk2dSprite>();
		}
		else if (DoppelSpritter.Collection != PlayerSpritter.Collection)
		{
			DoppelSpritter.Collection = PlayerSpritter.Collection;
		}
		else
		{
			// Copying only at random intervals between entries 19 and 20 makes the double's pose
			// lag and hold.
			if (Time.time > Values[1].ParamValue)
			{
				DoppelSpritter.SetSprite(PlayerSpritter.CurrentSprite.name);
				Values[1].ParamValue = Time.time + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
			}
		}
	}
}
