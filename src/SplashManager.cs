/*
 * Drives a per-frame state machine: UberM, called from Update, dispatches on CurrState to fade
 * full-screen black overlays, play the FrontCastle tk2d animation and ramp this object's volume.
 * Coroutines and the animation-complete callback advance CurrState, and most paths reach Ended,
 * which fades to black and loads NextScene. Start applies first-run settings.
 */
using UnityEngine;
using System.Collections;
using System;

public class SplashManager : MonoBehaviour {

public string NextScene;
public float SoundDelay;

private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
/// <summary>
/// Index 0 and 1 bound a random wait in seconds; index 2 is CountToFade's delay.
/// </summary>
public float[] WaitTimes;
/// <summary>
/// Only the alpha of these black tints changes, so OnGUI draws them as full-screen black overlays.
/// </summary>
private Color FlashColor = Color.black;
private Color FadeColor = Color.black;

public float FadeSpeed;
public Texture2D Filter;

private ParticleSystem[] PartSystems;

public GameObject BackSprite;
public GameObject FrontCastle;
public GameObject BackCastle;

public float TargetVol;
public float VolSpeed;
public AudioSource SingleSource;
public AudioClip GlitchSound;
public AudioSource AmbianceSource;
//save time for logo
public float PreLogoTime;
public float LogoTimeHolder;

public Modes Mode;
public enum Modes
{
	CastleAtFront,
	CastleAtBack,
	FadeFront,
	FadeBack,

}

/// <summary>
/// Public, so the serialized value chooses which sequence UberM starts with.
/// </summary>
public Staters CurrState;

public enum Staters
{
	Playing,
	Ended,
	Stopped,
	FadingIn,
	FadingOut,
	IniFadingIn,
	HoldingM,
	PreLogoHolding,
}

private System.Collections.IEnumerator Startertor;
private System.Collections.IEnumerator Countertor;
private System.Collections.IEnumerator TorterStart;

private bool LogoPlayed;
private bool StartedCount;


void Awake()
{
	// Fades step per frame, so this rate sets how long they take.
	Application.targetFrameRate = 60;
	Time.timeScale = 1;
}
// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;
		Camera.main.gameObject.transform.position = new Vector3(0,0,-10);
		Resolution[] Resolutionories = Screen.resolutions;
		if(Screen.fullScreen == true)
		{
			Screen.SetResolution(Resolutionories[Resolutionories.Length-1].width,Resolutionories[Resolutionories.Length-1].height,true,Resolutionories[Resolutionories.Length-1].refreshRate);
		}
		Cursor.visible = false;
		GameObject[] Explosionies = GameObject.FindGameObjectsWithTag("Explosion");
		// GetInt yields 0 for a missing key and MadeFullScreen is then written as 1, so case 0
		// runs only on the first launch.
		switch (PlayerPrefs.GetInt("MadeFullScreen"))
		{
			case  0:
				// A missing or zero volume both read 0 and become 5.
				if(PlayerPrefs.GetFloat("SFXVolume") == 0)
				{
					PlayerPrefs.SetFloat("SFXVolume",5);
				}
				if(PlayerPrefs.GetFloat("MusicVolume") == 0)
				{
					PlayerPrefs.SetFloat("MusicVolume",5);
				}

				Screen.fullScreen = true;
				PlayerPrefs.SetInt("DialogsLetterSpeed",1);
			break;
			case 1:

			break;
		}

		PlayerPrefs.SetInt("MadeFullScreen",1);
		FlashColor.a = 1;
		FadeColor.a = 0;
		PartSystems = new ParticleSystem[Explosionies.Length];
		for(int I = 0; I < Explosionies.Length; I++)
		{
			PartSystems[I] = Explosionies[I].GetComponent<ParticleSystem>();
		}
		Startertor = WaitToStop();
		TorterStart = StartCounter();
		Countertor = CountToFade();

		GetComponent<AudioSource>().volume = 0.5f;
		LogoPlayed = false;

	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void OnGUI()
	{
		GUI.depth = 0;
		GUI.color = FlashColor;
		// Flash first, end fade over it; alpha 0 leaves the scene visible.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Filter);
		GUI.color = FadeColor;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Filter);
	}

	void UberM()
	{
		switch (CurrState)
		{

		   	case Staters.PreLogoHolding:
					PreLogoHoldingM();
			break;
			case Staters.HoldingM:	
				HoldingM();
			break;
			case Staters.Playing:
			MakeVol(TargetVol);
			break;
			case Staters.FadingIn:
			FadingInM();
			break;
			case Staters.FadingOut:
			FadingOutM();
			break;
			case Staters.IniFadingIn:
			IniM();
			break;
			case Staters.Ended:
			// Ramps this source to silence while FadeColor rises until EndingFadeM loads
			// NextScene.
			MakeVol(0);
			EndingFadeM();
			Trackingtong.LerpSpecificVolToZeroM(FadeColor.a, AmbianceSource);
			break;
			case Staters.Stopped:
			break;
		}
	}

	void PreLogoHoldingM()
	{
		if(Time.time > LogoTimeHolder)
    	{
    		SingleSource.PlayDelayed(SoundDelay);
			FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
			CurrState = Staters.HoldingM;
    	}
	}

	void HoldingM()
	{
		if(LogoPlayed == false)
		{
			// Calls Play until the animator reports Playing, then sets LogoPlayed.
			if(FrontCastle.GetComponent<tk2dSpriteAnimator>().Playing == false)
		    {
			   FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
		    }
		    else
		    {
			   LogoPlayed = true;
		    }
	    }
		else
		{
			// Reassigned each frame; when the clip completes the handler sets Ended, which starts
			// the end fade.
			FrontCastle.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Delgatoria;
		}
	    
	}

	private void Delgatoria(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = Staters.Ended;
	}

	void IniM()
	{
		// Double speed: with FadeSpeed 0.02 the opening black clears in about 25 frames, then the
		// logo wait is scheduled.
		if(FlashColor.a > 0)
		{
			FlashColor.a -= FadeSpeed * 2;
		}
		else
		{
			LogoTimeHolder = Time.time + PreLogoTime;
			CurrState = Staters.PreLogoHolding;
		}
	}



	IEnumerator StartCounter()
	{
		// Random wait between WaitTimes[0] and WaitTimes[1] seconds before the flash begins.
		yield return new WaitForSeconds(UnityEngine.Random.Range(WaitTimes[0],WaitTimes[1]));
		FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
		CurrState = Staters.FadingIn;
	}

	void FadingInM()
	{
		if(FlashColor.a < 1)
		{
			FlashColor.a += FadeSpeed;
		}
		else
		{
			CurrState = Staters.FadingOut;
		}
	}

	void FadingOutM()
	{
		
		if(FlashColor.a > 0)
		{
			BackCastle.GetComponent<tk2dSprite>().color = new Color(255,255,255,BackCastle.GetComponent<tk2dSprite>().color.a+FadeSpeed);
			FrontCastle.GetComponent<tk2dSprite>().color = new Color(255,255,255,FrontCastle.GetComponent<tk2dSprite>().color.a+FadeSpeed);
			FlashColor.a -= FadeSpeed;
		}
		else
		{
			// After the flash clears, starts the WaitTimes[2] countdown to Ended only once.
			if(StartedCount == false)
			{
				StartCoroutine(Countertor);
				StartedCount = true;
			}
			
			
		}
	}

	void EndingFadeM()
	{
		// With FadeSpeed 0.02 this takes 50 frames, under a second at 60 frames per second.
		if(FadeColor.a < 1)
		{
			FadeColor.a += FadeSpeed;
		}
		else
		{
			Application.LoadLevel(NextScene);
			
		}
	}

	IEnumerator CountToFade()
	{
		yield return new WaitForSeconds(WaitTimes[2]);
		CurrState = Staters.Ended;
	}

	IEnumerator WaitToStop()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(WaitTimes[0],WaitTimes[1]));
		FlashColor.a = 1;
		// Shows the chosen castle under a 0.1 second flash; FadeFront and FadeBack change nothing.
		switch (Mode)
		{

	    	case Modes.CastleAtFront:
				FrontCastle.SetActive(true);
				BackSprite.SetActive(true);
			break;
			case Modes.CastleAtBack:
				BackCastle.SetActive(true);
				BackSprite.SetActive(true);
				foreach(ParticleSystem Pur in PartSystems)
				{
					if(Pur.isPlaying)
					{
						Pur.Pause();
					}
				}
			break;
			
		}
		yield return new WaitForSeconds(0.1F);
		FlashColor.a = 0;
		yield return new WaitForSeconds(2);
		CurrState = Staters.Ended;
	}

	void MakeVol(float target)
	{
		// One VolSpeed step per frame toward target: 0.5 to 1 with VolSpeed 0.1 takes five frames.
		if(GetComponent<AudioSource>().volume < target)
		{
			GetComponent<AudioSource>().volume += VolSpeed;
		}
		else
		{
			if(GetComponent<AudioSource>().volume > target)
			{
				GetComponent<AudioSource>().volume -= VolSpeed;
			}
		}
	}
}
