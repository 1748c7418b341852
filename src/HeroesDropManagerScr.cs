/*
 * Runs a one-time scripted scene that starts when the player enters the trigger. The camera turns
 * to Host and the first dialog plays; near its end the bridges start receding and the lever turns
 * yellow. Once the player has fallen well below Host, a second dialog plays. The screen then fades
 * to black, the player and camera are held at ToPos for one second, and the screen fades back.
 * Finally a pref is saved and the object is switched off. Start checks that pref, so a finished
 * scene does not play again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroesDropManagerScr : MonoBehaviour
{
	public PrefsBuilderScript Preffer;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public GameObject Host;
	public GameObject Lever;
	public TburBridgesManager BridgesManager;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public Texture2D Filter;

	private float MaxTime;

	private Color GuiColor = Color.black;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public Vector2 ToPos;
	public Staters CurrState;
	public enum Staters { AwatingPlayer, Talking1, Dropping, Talking2, FadingIn, Waiting, FadingOut }
	/// <summary>
	/// Records the player, hands the camera to Host and opens the first dialog set. Dialogger must
	/// already have been fetched in Start.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerS = Detektor.gameObject;
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			CameraMan.OtherToFollow = Host;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrState = Staters.Talking1;
		}

	}
	void Start()
	{
		// A matching saved pref means the scene has already run. The lever then shows its yellow
		// sprite and this object is switched off.
		if (PlayerPrefs.GetInt(Preffer.PrefName) == Preffer.PrefValue)
		{
			Lever.GetComponent<tk2dSprite>().SetSprite(Lever.GetComponent<MovingPlatSwitchScr>().YellowSprite);
			gameObject.SetActive(false);
		}
		GuiColor.a = 0;
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CurrState = Staters.AwatingPlayer;
	}

	void Update()
	{
		UberM();
	}
	void OnGUI()
	{
		// The overlay is drawn only in the three fade states, and GuiColor's alpha sets how dark
		// it is.
		if (CurrState == Staters.FadingIn || CurrState == Staters.Waiting || CurrState == Staters.FadingOut)
		{
			GUI.color = GuiColor;
			GUI.depth = 1;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.AwatingPlayer:
				break;
			case Staters.Talking1:
				Talking1M();
				break;
			case Staters.Dropping:
				DroppingM();
				break;
			case Staters.Talking2:
				Talking2M();
				break;
			case Staters.FadingIn:
				FadingInM();
				break;
			case Staters.Waiting:
				WaitingM();
				break;
			case Staters.FadingOut:
				FadingOutM();
				break;
		}
	}
	void FadingOutM()
	{
		if (GuiColor.a > 0)
		{
			// Alpha changes by a fixed step each frame, so how long the fade takes depends on the
			// frame rate.
			GuiColor.a -= 0.036363635f;
		}
		else
		{
			// The pref is written only when the fade-out finishes, so leaving before then plays
			// the scene again next time.
			PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
			gameObject.SetActive(false);
		}
	}
	void WaitingM()
	{
		if (Time.time > MaxTime)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.FadingOut;
		}
		else
		{
			// While the screen is fully black, the player and camera are pinned to ToPos every
			// frame until MaxTime, one second after the fade-in ended.
			PlayerS.transform.position = new Vector3(ToPos.x, ToPos.y, PlayerS.transform.position.z);
			CameraMan.gameObject.transform.position = new Vector3(ToPos.x, ToPos.y, CameraMan.gameObject.transform.position.z);
		}
	}
	void FadingInM()
	{
		if (GuiColor.a < 1)
		{
			GuiColor.a += 0.033333335f;
		}
		else
		{
			MaxTime = Time.time + 1;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.Waiting;
		}
	}
	void Talking2M()
	{
		// A disabled DialogScript counts as the dialog having ended.
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.FadingIn;
		}
		else
		{
			DialogObjt.transform.position = PlayerS.transform.position;
		}
	}
	void DroppingM()
	{
		// The second dialog waits until the player is more than 1.8 units below Host.
		if (PlayerS.transform.position.y < Host.transform.position.y - 1.8f)
		{
			CameraMan.OtherToFollow = Host;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrState = Staters.Talking2;
		}
	}
	void Talking1M()
	{
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.Dropping;
		}
		else
		{
			// On the second-to-last entry of the first dialog, the bridges start receding and the
			// lever turns yellow. The bridge-state checks stop this from firing again on later
			// frames.
			if (Dialogger.CurrentDialog == Dialogger.Dialogs.Count - 2 && BridgesManager.CurrState != TburBridgesManager.Staters.Receded && BridgesManager.CurrState != TburBridgesManager.Staters.Receding)
			{
				Lever.GetComponent<tk2dSprite>().SetSprite(Lever.GetComponent<MovingPlatSwitchScr>().YellowSprite);
				BridgesManager.CurrState = TburBridgesManager.Staters.Receding;
			}
		}
	}
}
