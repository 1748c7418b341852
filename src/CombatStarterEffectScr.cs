/*
 * Plays the banner that opens a battle. Two halves of a randomly chosen word slide in from
 * opposite sides, hold at the centre, then slide out. Letterbox bars move in and out of view in
 * step with the top half's travel. OnEnable picks the word and sets the start positions and
 * timers, Update moves through SlidingIn, Holding and SlidingOut, and OnGUI draws everything
 * through a scaled GUI matrix. The whole effect is skipped when "T.BurDefeated" is 1 and the enemy
 * the player touched is a PartyGhost.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombatStarterEffectScr : MonoBehaviour 
{

	//----------------------------------
	public enum Staters {Starting, SlidingIn, Holding, SlidingOut, Done}
	public Staters CurrState;

	/// <summary>
	/// Values slots: 0 phase end time, 1 phase start time, 2 current time, 3 slide-in length, 4
	/// base step, 5 peak extra step, 6 current extra step, 7 seconds per text frame, 8 next frame
	/// time, 9 horizontal start offset, 10 vertical split offset, 11 hold length, 12 slide-out
	/// length, 14 bar depth on screen, 15 bar distance off screen, 16 bar tile count.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public int GuiDepther;
	Color GuiColor = Color.white;
	Matrix4x4 Matrixt;

	public List<Textures2DListBuilder> WordsArray = new List<Textures2DListBuilder>();
	int SelectedWord;
	int CurrTexture;

	public Rect LettersCenterRect;
	public Rect TopHalfLettersRect;
	public Rect LowerHalfLettersRect;

	//SCRIPTS-------------
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//--------------------

	//Letter Boxing ------------------
	public Texture2D LetterBox1;
	public Texture2D LetterBox2;
	public Rect UpperLetterBoxRect;
	public Rect LowerLetterBoxRect;

	/// <summary>
	/// Set once an animated word has played all its frames, so it plays only one time per showing.
	/// </summary>
	bool Doner;


	//------------

	//----------------------------------


	void OnEnable()
	{
		bool NoTalko = false;

		if(PlayerPrefs.GetInt("T.BurDefeated") == 1)
		{
			if(Trackingtong.PlayerFindingMethod3() != null)
			{
				Explore_Movement Mover = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();

				if(Mover.TouchedEnemy != null)
				{
					if(Mover.TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
					{
						if(Mover.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost)
						{
							NoTalko = true;
						}
					}

				}
			}
		}


		if(NoTalko)
		{
			// Turning the component off here skips the banner and stops Update and OnGUI.
			this.enabled = false;
		}
		else
		{
			Doner = false;
			CurrState = Staters.Starting;

			SelectedWord = Trackingtong.RandomizerMethod(WordsArray.Count, 0, WordsArray.Count * 1000, 0);
			CurrTexture = 0;

			// The top half starts left and above the centre by slots 9 and 10, and the lower half
			// starts right and below by the same amounts, so they meet at the centre x.
			TopHalfLettersRect = new Rect(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.y - Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);
			LowerHalfLettersRect = new Rect(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.y + Values[10].ParamValue, WordsArray[SelectedWord].WordSizeRect.width, WordsArray[SelectedWord].WordSizeRect.height);

			// Both bars start out of view, one above the top edge and one below y 768, which
			// serves as the bottom edge in the scaled GUI space.
			UpperLetterBoxRect = new Rect(0, 0 - Values[15].ParamValue, UpperLetterBoxRect.width, UpperLetterBoxRect.height);
			LowerLetterBoxRect = new Rect(0, 768f + Values[15].ParamValue, LowerLetterBoxRect.width, -UpperLetterBoxRect.height);

			Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// Example: slot 3 at 0.5 while enabled at time 10 gives a slide-in window from 10 to
			// 10.5.
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

			CurrState = Staters.SlidingIn;
		}



	}

	void Update()
	{
		// The current time is refreshed before any state runs, so every phase compares against
		// this frame's time.
		Values[2].ParamValue = Time.time;

		switch(CurrState)
		{
		case Staters.SlidingIn:
			SlidingInM();
			break;
		case Staters.Holding:
			CheckIfAnimatedTextM();
			HoldingM();
			break;
		case Staters.SlidingOut:
			SlidingOutM();
			break;
		}

		LetterBoxingM();

	}

	void OnGUI()
	{
		GUI.color = GuiColor;
		GUI.depth = GuiDepther;

		// The matrix is refreshed each GUI pass through the helper, so the fixed rects scale with
		// the screen.
		Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
		GUI.matrix = Matrixt;

		GUI.DrawTexture(TopHalfLettersRect, WordsArray[SelectedWord].UpperTextures[CurrTexture]);
		GUI.DrawTexture(LowerHalfLettersRect, WordsArray[SelectedWord].LowerTextures[CurrTexture]);


		LetterBoxersDrawM();

	}

	void LetterBoxersDrawM()
	{
		// The bar textures are tiled: slot 16, rounded, gives the number of copies, each placed
		// one width to the right of the last.
		for(int i = 0; i < Mathf.RoundToInt(Values[16].ParamValue); i++)
		{
			GUI.DrawTexture(new Rect(UpperLetterBoxRect.x + UpperLetterBoxRect.width * i, UpperLetterBoxRect.y, UpperLetterBoxRect.width, UpperLetterBoxRect.height ), LetterBox1);
			GUI.DrawTexture(new Rect(LowerLetterBoxRect.x + LowerLetterBoxRect.width * i, LowerLetterBoxRect.y, LowerLetterBoxRect.width, LowerLetterBoxRect.height ), LetterBox2);
		}
	}

	void LetterBoxingM()
	{
		switch(CurrState)
		{
		case Staters.SlidingIn:
			MakeLetterBoxersM(LettersCenterRect.x - Values[9].ParamValue, LettersCenterRect.x);
			break;
		case Staters.SlidingOut:
			MakeLetterBoxersM(LettersCenterRect.x + Values[9].ParamValue, LettersCenterRect.x);
			break;
		}
	}

	void MakeLetterBoxersM(float From, float To)
	{
		// InverseLerp clamps to 0..1, so the bar position follows how far the top half has moved
		// and stays in range once it passes an end point.
		float Lerper = Mathf.InverseLerp(From, To, TopHalfLettersRect.x);

		UpperLetterBoxRect = new Rect(UpperLetterBoxRect.x, Mathf.Lerp(0 - Values[15].ParamValue, 0 + Values[14].ParamValue, Lerper), UpperLetterBoxRect.width, UpperLetterBoxRect.height);
		LowerLetterBoxRect = new Rect(LowerLetterBoxRect.x, Mathf.Lerp(768f + Values[15].ParamValue, 768f - Values[14].ParamValue, Lerper ), LowerLetterBoxRect.width, LowerLetterBoxRect.height);
	}

	void SlidingOutM()
	{
		
		if(Values[2].ParamValue <= Values[0].ParamValue)
		{
			// The window runs from start to end, so the extra step grows from 0 to 1.2 times slot
			// 5 and stays there after the window ends, speeding the exit.
			float Lerpies = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);

			Values[6].ParamValue = (Values[5].ParamValue * 1.2f) * Lerpies;
		}

		RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
		RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));


		// The banner is finished when the top half has gone as far right of centre as it started
		// left of it.
		if(TopHalfLettersRect.x >= LettersCenterRect.x + Values[9].ParamValue)
		{
			CurrState = Staters.Done;
			this.enabled = false;
		}
	}


	void HoldingM()
	{
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[12].ParamValue;

			CurrState = Staters.SlidingOut;
		}
	}

	void SlidingInM()
	{

		if(Values[2].ParamValue <= Values[0].ParamValue)
		{
			// The end and start arguments are swapped, so the value falls from 1 to 0. Example:
			// with a window of 10 to 10.5 and a time of 10.25, the result is 0.5, giving half of
			// slot 5 as the extra step. The slide-in therefore slows as it nears the centre.
			float Lerpies = Mathf.InverseLerp(Values[0].ParamValue, Values[1].ParamValue, Values[2].ParamValue);

			Values[6].ParamValue = Values[5].ParamValue * Lerpies;
		}

		RectXAdderM(ref TopHalfLettersRect, Values[4].ParamValue + Values[6].ParamValue);
		RectXAdderM(ref LowerHalfLettersRect, -(Values[4].ParamValue + Values[6].ParamValue));

		if(TopHalfLettersRect.x >= LettersCenterRect.x)
		{
			// Any overshoot from the last step is removed by placing both halves exactly at the
			// centre x.
			RectXMakerM(ref TopHalfLettersRect, LettersCenterRect.x);
			RectXMakerM(ref LowerHalfLettersRect, LettersCenterRect.x);	
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[11].ParamValue;
			Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;


			CurrState = Staters.Holding;
		}
	}
		

	/// <summary>
	/// Sets x outright, where RectXAdderM below moves it by a relative amount.
	/// </summary>
	void RectXMakerM(ref Rect ToMdRect, float Adder)
	{
		ToMdRect = new Rect(Adder, ToMdRect.y, ToMdRect.width, ToMdRect.height);
	}

	void RectXAdderM(ref Rect ToMdRect, float Adder)
	{
		ToMdRect = new Rect(ToMdRect.x + Adder, ToMdRect.y, ToMdRect.width, ToMdRect.height);
	}

	void CheckIfAnimatedTextM()
	{
		// Single-frame words are skipped. Multi-frame words step one frame every slot 7 seconds
		// while Holding, and after the last frame they return to frame 0 and stop.
		if(WordsArray[SelectedWord].UpperTextures.Length > 1 && !Doner)
		{
			if(Values[2].ParamValue > Values[8].ParamValue)
			{
				if(CurrTexture >= WordsArray[SelectedWord].UpperTextures.Length - 1)
				{
					CurrTexture = 0;

					Doner = true;
				}
				else
				{
					CurrTexture++;
				}

				Values[8].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
			}
		}
	}
}
