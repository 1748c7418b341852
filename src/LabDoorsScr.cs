/*
 * A scene-transition door driven by a small state machine. On enable it reads the saved
 * "PastScene" to pick a start state: closing (the player just came through), standby, or locked (a
 * console door whose DoorPref is not 1). Update runs the current state. Standby waits for the
 * player to interact. Opening waits for the open clip's completion callback. Fading darkens the
 * screen through OnGUI, then records the past scene, saves and asks for NextScene. Closing plays
 * its sound once, then returns to standby. Anims needs at least four entries, used by index as
 * standby, closed, opening and closing clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabDoorsScr : MonoBehaviour
{

	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	public GameObject Icon;

	private bool PlayerHere;

	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;

	private GameObject PlayerS;
	private Explore_Movement Explorer;

	public string NextScene;

	public bool SetSpecialPastScene;
	public string SpecialPastScene;
	public string SpecialPrevSoundScene;

	public string DoorPref;

	public Texture2D BlackFilter;
	private Color GuiColor;

	public Light Bulb;
	public Color GreenColor;
	public Color RedColor;

	public AudioClip OpeningSound;
	public AudioClip ClosingSound;

	public enum DoorTypers{NormalDoor, ConsoleDoor};
	public DoorTypers DoorType;

	public enum DoorStaters{StandBy, Closed, Opening, Closing, Fading};
	public DoorStaters CurrDoorState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	/// <summary>
	/// The player's Explore_Movement is cached only the first time; PlayerHere stays true until the
	/// player exits.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}

	/// <summary>
	/// This repeats the enter logic on every physics step the player stays inside, which keeps
	/// PlayerHere true.
	/// </summary>
	void OnTriggerStay(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	void OnEnable()
	{
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();

		switch (DoorType) 
		{
		case DoorTypers.NormalDoor:
			// Arriving from the destination scene, or from SpecialPrevSoundScene, starts the
			// closing clip as though the player just walked through.
			if (PlayerPrefs.GetString ("PastScene") == NextScene || PlayerPrefs.GetString ("PastScene") == SpecialPrevSoundScene) 
			{
				ClosedS = false;
				CurrDoorState = DoorStaters.Closing;
				Trackingtong.MakeAnimPlay (Minator, Anims [3].Text);
			} else 
			{
				ClosedS = false;
				CurrDoorState = DoorStaters.StandBy;
				Trackingtong.MakeAnimPlay (Minator, Anims [0].Text);
			}
			break;
		case DoorTypers.ConsoleDoor:
			// PlayerPrefs.GetInt returns 0 for a missing key, so a console door stays Closed, with
			// a red bulb, until DoorPref is set to 1.
			if (PlayerPrefs.GetInt (DoorPref) == 1) 
			{
				if (PlayerPrefs.GetString ("PastScene") == NextScene || PlayerPrefs.GetString ("PastScene") == SpecialPrevSoundScene) {
					ClosedS = false;
					CurrDoorState = DoorStaters.Closing;
					Trackingtong.MakeAnimPlay (Minator, Anims [3].Text);
				} else {
					CurrDoorState = DoorStaters.StandBy;
					Trackingtong.MakeAnimPlay (Minator, Anims [0].Text);
				}
			} else 
			{
				CurrDoorState = DoorStaters.Closed;
				Trackingtong.MakeAnimPlay (Minator, Anims [1].Text);
			}
			break;
		}


		// The overlay starts transparent on every enable, so no leftover black fade is drawn.
		GuiColor.a = 0;
	}

	private void  CheckpastSceneForSound()
	{
		if(PlayerPrefs.GetString("PastScene") == NextScene || PlayerPrefs.GetString("PastScene") == SpecialPrevSoundScene)
		{
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);
		}
	}
	

	void Update()
	{
		UberM();
	}

	void OnGUI()
	{
		if(CurrDoorState == DoorStaters.Fading)
		{
			GUI.depth = 0;
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
		}
	}

	void UberM()
	{
		switch (CurrDoorState) 
		{
		case DoorStaters.Closing:
			ClosingM();
			MakeBulbColorM(GreenColor);
			break;
		case DoorStaters.StandBy:
			Trackingtong.ActionIconEnabler(Icon, PlayerHere);
			StandByM();
			MakeBulbColorM(GreenColor);
			break;
		case DoorStaters.Opening:
			Trackingtong.ActionIconEnabler(Icon, false);
			OpeningM();
			MakeBulbColorM(GreenColor);
			break;
		case DoorStaters.Fading:
			FadingM();
			MakeBulbColorM(GreenColor);
			break;
		case DoorStaters.Closed:
			MakeBulbColorM(RedColor);
			break;
		}
	}

	/// <summary>
	/// The light is assigned only when its colour differs, because this runs every frame.
	/// </summary>
	void MakeBulbColorM(Color TargetColor)
	{
		if(Bulb.color != TargetColor)
		{
			Bulb.color = TargetColor;
		}
	}

	void FadingM()
	{
		// Alpha rises by 0.02 per frame, not per second, so the fade lasts about 50 frames at any
		// frame rate.
		if(GuiColor.a < 1)
		{
			GuiColor.a += 0.02f;
		}
		else
		{
			// PastScene is written before loading so that doors in the next scene can tell where
			// the player came from.
			if(SetSpecialPastScene)
			{
				PlayerPrefs.SetString("PastScene", SpecialPastScene);
			}
			else
			{
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			}

			PlayerTempprefSaver.PrefSaver ();
			// When CheckIfCanLoadM returns false, the component disables itself, which halts
			// Update and OnGUI; while it returns true, the save and the check run again every
			// frame.
			if(!Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black))
			{
				enabled = false;
			}
		}
	}

	void OpeningM()
	{
		// This replaces any earlier AnimationCompleted handler, so the end of the opening clip
		// moves the door to Fading.
		Minator.AnimationCompleted = OpeningDelgator;
	}

	void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrDoorState = DoorStaters.Fading;
	}

	void StandByM()
	{
		// Opening needs both the player inside the trigger and CheckIfCanInteract approving the
		// cached Explorer.
		if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
		{
			EnterPressM();
		}
	}

	void EnterPressM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		CurrDoorState = DoorStaters.Opening;
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, OpeningSound);
		Trackingtong.MakeAnimPlay (Minator, Anims[2].Text);
	}


	void ClosingM()
	{
		// The CurrentFrame check holds the closing sound until the clip passes its first frame;
		// ClosedS limits it to once per closing.
		if(!ClosedS && Minator.CurrentFrame >= 1)
		{
			CheckpastSceneForSound();
			ClosedS = true;
		}
		Minator.AnimationCompleted = ClosingDelgator;
	}

	private bool ClosedS;
	void ClosingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// When the closing clip ends, the door re-enables its own collider and goes back to the
		// standby clip.
		GetComponent<Collider>().enabled = true;
		Trackingtong.MakeAnimPlay (Minator, Anims[0].Text);
		CurrDoorState = DoorStaters.StandBy;
	}


}
