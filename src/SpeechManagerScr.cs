/*
 * Runs a one-time speech cutscene as a state machine stepped in Update and drawn in OnGUI. When
 * the player stands in the trigger, it fades to black, moves the player to the scene switcher's x,
 * waits, fades back and boots the active speech object. Once every speech object is inactive, it
 * fades to black again, writes the end prefs, saves, and loads NextScene after a delay. In Values,
 * [0] is the current deadline, [1] is the alpha step per frame, and [2] and [3] are wait lengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechManagerScr : MonoBehaviour 
{
	public string NextScene;
	public List<PrefsBuilderScript> SpeechesPreffers = new List<PrefsBuilderScript>();
	public PrefsBuilderScript SpeechPref;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public GameObject SceneSwitcher;
	public GameObject MrStitches;
	public GameObject BackMrStitches;
	public GameObject MrStitchesAnchor;
	public GameObject[] SpeechObjts;
	/// <summary>
	/// Holds the index chosen in StartUpM: 0 selects the green end prefs, 1 the blue ones, and any
	/// other index writes neither.
	/// </summary>
	private int NumbererHolder;
	public List<PrefsBuilderScript> GreenEndSpeechPrefs = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> BlueEndSpeechPrefs = new List<PrefsBuilderScript>();
	/// <summary>
	/// Black overlay colour; only its alpha changes, between 0 (clear) and 1 (opaque).
	/// </summary>
	private Color Colorer = Color.black;
	private bool PlayerHere;
	public GameObject DialogObjt;
	public DialogScript Dialogger;
	public GameObject PlayerS;
	public Explore_Movement Explorer;
	public Character_Follow CameraMan;
	public CameraCrowdScr CrowdScr;
	public Texture2D Filter;
	public Staters CurrState;
	public enum Staters
	{	
		Starting,
		Idle,
		FadingIn1,
		FadingOut1,
		Speeching,
		FadingIn2,
		FadingOut2,
		Done,
		FirstWait,
		SecondWait,
		NewWait1
	}

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter( Collider Detektor )
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}

	/// <summary>
	/// Stay repeats the enter logic, so a player who is already inside when this activates is still
	/// detected.
	/// </summary>
	void OnTriggerStay( Collider Detektor )
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}

	void OnTriggerExit( Collider Detektor )
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	private void Start()
	{
		Colorer.a = 0.00F;
		CurrState = Staters.Starting;
		Dialogger = DialogObjt.GetComponent<DialogScript>();

		StartUpM();

		// StartUpM has already set Idle. If the speech pref does not hold its value, the cutscene
		// is off: the scene switcher is shown and this object is disabled.
		if (PlayerPrefs.GetInt(SpeechPref.PrefName) == SpeechPref.PrefValue)
		{
			SceneSwitcher.SetActive(false);
			CurrState = Staters.Idle;
		}
		else
		{
			SceneSwitcher.SetActive(true);
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		UberM();
	}

	private void OnGUI()
	{
		// The overlay is also drawn in the wait states, where alpha sits at 1, which keeps the
		// screen black.
		if (CurrState == Staters.FadingIn1 || CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut1 || CurrState == Staters.FadingOut2 || CurrState == Staters.FirstWait || CurrState == Staters.SecondWait || CurrState == Staters.NewWait1)
		{
			GUI.color = Colorer;
			GUI.depth = 2;
			GUI.DrawTexture(new Rect (0,0,Screen.width ,Screen.height  ),Filter);
		}
	}

	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Starting:
			break;
		case Staters.Idle:
			IdleM();
			break;
		case Staters.FadingIn1:
			FadingInM1();
			break;
		case Staters.FirstWait:
			WaitM(Staters.FadingOut1);
			break;
		case Staters.FadingOut1:
			FadingOutM1();
			break;
		case Staters.Speeching:
			KeepPlayerInteractingM();
			SpeechingM();
			break;
		case Staters.FadingIn2:
			KeepPlayerInteractingM();
			FadingInM2();
			break;
		case Staters.SecondWait:
			WaitM(Staters.FadingOut2);
			break;
		case Staters.FadingOut2:
			FadingOutM2();
			break;
		case Staters.NewWait1:
			KeepPlayerInteractingM();
			NewWaiting1M();
			break;
		case Staters.Done:
			break;
		}
	}

	private void NewWaiting1M()
	{
		// Values[0] was set to Time.time plus Values[3] when this state was entered.
		if (Time.time > Values[0].ParamValue)
		{
			Application.LoadLevel(NextScene);
		}
	}

	private void FadingOutM2()
	{
		if (Colorer.a > 0.00F)
		{
			Colorer.a -= Values[1].ParamValue;
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			PlayerPrefs.SetInt(SpeechPref.PrefName, 0);

			CurrState = Staters.Done;
			this.enabled = false;
		}
	}

	private void KeepPlayerInteractingM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	}

	private void FadingInM2()
	{
		Trackingtong.FinalLerpVolToZeroM(Colorer.a);
		if (Colorer.a < 1.0F)
		{
			// For example, with Values[1] at 0.05 the screen reaches full black after about 20
			// frames, so fade speed depends on frame rate.
			Colorer.a += Values[1].ParamValue;
		}
		else
		{
			switch(NumbererHolder)
			{
				case 0:
				if (GreenEndSpeechPrefs.Count > 0)
				{
					for (int i = 0; i <GreenEndSpeechPrefs.Count ; i++)
					{
						PlayerPrefs.SetInt(GreenEndSpeechPrefs[i].PrefName, GreenEndSpeechPrefs[i].PrefValue);
					}
				}
				break;
				case 1:
				if (BlueEndSpeechPrefs.Count > 0)
				{
					for (int i = 0; i <BlueEndSpeechPrefs.Count ; i++)
					{
						PlayerPrefs.SetInt(BlueEndSpeechPrefs[i].PrefName, BlueEndSpeechPrefs[i].PrefValue);
					}
				}
				break;
			}
			// The pref is reset to 0 before PrefSaver runs. Unless SpeechPref.PrefValue is 0,
			// Start turns this cutscene off on later loads.
			PlayerPrefs.SetInt(SpeechPref.PrefName, 0);
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			Values[0].ParamValue = Time.time + Values[3].ParamValue;
			CurrState = Staters.NewWait1;
		}
	}

	private void SpeechingM()
	{
		// The speech counts as finished when every speech object is inactive, and an empty array
		// counts as finished too.
		bool Finished = true;
		for (int i = 0; i < SpeechObjts.Length; i++)
		{
			if (SpeechObjts[i].activeInHierarchy)
			{
				Finished = false;
				break;
			}
		}
		if (Finished)
		{
			CurrState = Staters.FadingIn2;
		}
	}

	private void FadingOutM1()
	{
		if (!CrowdScr.enabled)
		{
			CrowdScr.enabled = true;
		}
		if (Colorer.a > 0.00F)
		{
			Colorer.a -= Values[1].ParamValue;
		}
		else
		{
			TurnSpeechOnM();
			CurrState = Staters.Speeching;
		}
	}

	private void TurnSpeechOnM()
	{
		// Boots only the first active speech object, and StartUpM activates at most one.
		for (int i = 0; i < SpeechObjts.Length; i++)
		{
			if (SpeechObjts[i].activeInHierarchy)
			{
				SpeechObjts[i].GetComponent<SpeechTalkingScr>().CurrState = SpeechTalkingScr.Staters.Booting;
				break;
			}
		}
		// DialogObjt is placed at the player, who was moved during FadingIn1.
		DialogObjt.transform.position = PlayerS.transform.position;
	}

	private void WaitM(Staters ToState)
	{
		if (Time.time > Values[0].ParamValue)
		{
			CurrState = ToState;
		}
	}

	private void FadingInM1()
	{
		if (Colorer.a < 1.0F)
		{
			Colorer.a += Values[1].ParamValue;
		}
		else
		{
			Vector3 Poster = PlayerS.transform.position;
			// Only x changes, so the player keeps height and depth.
			PlayerS.transform.position = new Vector3(SceneSwitcher.transform.position.x, Poster.y, Poster.z);

			Values[0].ParamValue = Time.time + Values[2].ParamValue;

			Trackingtong.MakeFollowOther(MrStitchesAnchor);

			CurrState = Staters.FirstWait;
		}
	}

	private void IdleM()
	{
		if (PlayerHere)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			CurrState = Staters.FadingIn1;
		}
	}

	private void StartUpM()
	{
		for (int i =0; i < SpeechesPreffers.Count; i++)
		{
			// The first matching pref wins, and SpeechObjts must be at least as long as
			// SpeechesPreffers for the index to be valid. If none match, no speech object is
			// activated and NumbererHolder stays 0.
			if (PlayerPrefs.GetInt(SpeechesPreffers[i].PrefName) == SpeechesPreffers[i].PrefValue)
			{
				SpeechObjts[i].SetActive(true);
				NumbererHolder = i;
				break;
			}
		}
		CurrState = Staters.Idle;
	}
}
