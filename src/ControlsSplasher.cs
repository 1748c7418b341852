/*
 * Plays the opening splash before the main menu. A black overlay fades out while the tk2d sprites
 * fade in, the SeizerText image holds for SeizureTime and then fades, and a WaitTime pause
 * follows. After that the overlay turns transparent white and fades to opaque while the sprites
 * fade out, then "Main Menu" loads. The SeizHolding and Waiting states have no case in UberM, so
 * during them only the coroutines move the sequence on. All fades step by FadeSpeed per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControlsSplasher : MonoBehaviour 
{
	public enum Staters{UNfading, Waiting, Fading, Done, SeizHolding, SeizFading}
	public Staters CurrState;
	Color Colorer = Color.white;
	public Texture2D Filter;
	public float FadeSpeed;
	public float SeizureTime;

	public Image SeizerText;
	public tk2dSprite[] Spritters;

	public float WaitTime;

	// Use this for initialization
	void Start ()
	{
		Colorer = Color.black;
		Colorer.a = 1f;

		CurrState = Staters.UNfading;

		foreach(tk2dSprite Spitrt in Spritters)
		{
			Spitrt.color = new Color(255f, 255f, 255f, 0f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM();
	}

	void OnGUI()
	{
		// Depth 0 draws the overlay above GUI elements with a higher depth.
		GUI.depth = 0;
		GUI.color = Colorer;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter );
	}

	void UberM()
	{
		switch(CurrState)
		{
		case Staters.UNfading:

			if(Colorer.a > 0f)
			{
				FaderM(0f);
			}
			else
			{
				// The state changes in the same frame, so the timer coroutine is started only
				// once.
				StartCoroutine(FirstWaiterTimer());
				CurrState = Staters.SeizHolding;
			}
			break;
		case Staters.SeizFading:

			float AlphaHolder = SeizerText.color.a;
			// FadeSpeed is taken off once per frame with no time scaling.
			AlphaHolder -= FadeSpeed;
			SeizerText.color = new Color(Color.white.r, Color.white.g, Color.white.b, AlphaHolder);

			if(SeizerText.color.a <= 0f)
			{
				StartCoroutine(WaiterTimer());
				CurrState = Staters.Waiting;
			}





			break;
		case Staters.Fading:

			if(Colorer.a < 1f)
			{
				FaderM(1f);
			}
			else
			{
				// Loads the scene by name, and Done has no case, so nothing runs after this.
				Application.LoadLevel("Main Menu");

				CurrState = Staters.Done;
			}
			break;
		}
	}

	IEnumerator WaiterTimer()
	{
		yield return new WaitForSeconds(WaitTime);

		// Resetting to transparent white makes the last fade go to white instead of back to black.
		Colorer = Color.white;
		Colorer.a = 0f;

		CurrState = Staters.Fading;

	}

	IEnumerator FirstWaiterTimer()
	{
		yield return new WaitForSeconds(SeizureTime);

		CurrState = Staters.SeizFading;
	}

	void FaderM(float TargetM)
	{
		// The overlay and the sprites move in opposite directions: when the overlay clears, the
		// sprites appear, and the reverse. Example: a FadeSpeed of 0.02 from alpha 1 takes about
		// 50 frames.
		if(Colorer.a > TargetM)
		{
			Colorer.a -= FadeSpeed;



			foreach(tk2dSprite Spitrt in Spritters)
			{
				Spitrt.color = new Color(255f, 255f, 255f, Spitrt.color.a + FadeSpeed);
			}
		}
		else if(Colorer.a < TargetM)
		{
			Colorer.a += FadeSpeed;



			foreach(tk2dSprite Spitrt in Spritters)
			{
				Spitrt.color = new Color(255f, 255f, 255f, Spitrt.color.a - FadeSpeed);
			}

		}
	}
}
