/*
 * Runs a castle door as a per-frame state machine. When the player stands in the trigger and
 * interacts, the door opens, walks the player in, closes and fades the screen to black. A
 * same-scene door then moves the player and camera to the paired door and fades back. It then
 * plays that door's opening, walk-out and closing before both doors return to Idling. A
 * scene-switcher door instead saves player data and the past scene and asks for a level load. Each
 * step waits on the Values[0] deadline or on a tk2d animation-completed callback, and only the
 * door whose Active flag is set acts on those callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CastleSideDoorScr : MonoBehaviour
{
	public enum DoorSides{LeftDoor, RightDoor, BackDoor}
	public enum TeleporterStates{Idling, Opening, MovingPlayerIn, Closing, FadingIn, Waiting, FadingOut, OpeningOther, MovingPlayerOut, ClosingOther, Inactive, IniClose}
	public enum SameSceneTransitioners{SameSceneDoor, SceneSwitcherDoor}
	/// <summary>
	/// Chooses where FadingInM puts the player: TargetPosition, the other door's position, or a
	/// per-axis mix of the two.
	/// </summary>
	public enum PosModes{UseTargetPos, UseTargetXAndOtherY, UseOtherXAndTargetY, UseOtherPos}
	public string LoadScene;
	public string OtherPastSceneForAnim;
	public bool SetsPastScene;
	public string PastSceneName;
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	public Vector2 TargetPosition;
	public PosModes MoveMode;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public bool PlayerHere;
	public GameObject ActionIcon;
	public int GuiDepther;
	public Texture2D BlackFilter;
	/// <summary>
	/// Alpha moves by 1/FadeFraction per Update, so a fade takes about FadeFraction frames whatever
	/// the frame rate.
	/// </summary>
	public float FadeFraction;
	private Color GuiColor = Color.white;
	private float TempCameraManSpeed;
	/// <summary>
	/// Values[0] holds an absolute Time.time deadline shared by the walking and waiting states;
	/// Values[1] is the walk duration added to it.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public float WaitTimeFade;
	private tk2dSpriteAnimator Minator;
	public List<StringsBuilder> DoorAnims;
	public List<StringsBuilder> PlayerAnims;
	public GameObject OtherDoor;
	private tk2dSpriteAnimator OtherMinator;
	private CastleSideDoorScr OtherDoorScr;
	public bool SpecialStater;
	public SameSceneTransitioners Type;
	public TeleporterStates CurrState;
	public DoorSides DoorSide;
	private DoorSides OtherDoorSide;
	public GameObject[] EnableOnUse;
	public GameObject[] DisableOnUse;
	private TeleporterStates PreState;
	/// <summary>
	/// True only on the door that began the transition; the animation callbacks check it so a door
	/// that merely plays clips does not advance.
	/// </summary>
	private bool Active;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	/// <summary>
	/// PlayerHere is set only while Idling, so a door already in use does not re-arm itself.
	/// </summary>
	void OnTriggerEnter (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && CurrState == TeleporterStates.Idling)
		{
			if (PlayerS == null)
			{
				Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
				PlayerS = Detektor.gameObject;
			}
			PlayerHere = true;
		}
	}
	
	/// <summary>
	/// Repeating the Enter logic restores PlayerHere after IdlingM clears it, or when the door
	/// returns to Idling with the player still inside.
	/// </summary>
	void OnTriggerStay (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && CurrState == TeleporterStates.Idling)
		{
			if (PlayerS == null)
			{
				Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
				PlayerS = Detektor.gameObject;
			}
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}
	
	void Start ()
	{
        GuiColor.a = 0;
        Minator = GetComponent<tk2dSpriteAnimator>();
		if (Type == SameSceneTransitioners.SameSceneDoor && OtherDoor != null)
		{
			OtherMinator = OtherDoor.GetComponent<tk2dSpriteAnimator>();
			OtherDoorScr = OtherDoor.GetComponent<CastleSideDoorScr>();
			OtherDoorSide = OtherDoorScr.DoorSide;
		}
		if (Type == SameSceneTransitioners.SceneSwitcherDoor)
		{
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			// A PastScene equal to LoadScene or the alternate name means the player arrived
			// through this door, so it starts on its closing clip (index 5 for back doors, 2
			// otherwise) in IniClose instead of at rest.
			if (PlayerPrefs.GetString("PastScene") == LoadScene || PlayerPrefs.GetString("PastScene") == OtherPastSceneForAnim)
			{
                if (DoorSide == DoorSides.BackDoor)
				    Minator.Play(DoorAnims[5].Text);
                else
                    Minator.Play(DoorAnims[2].Text);
				CurrState = TeleporterStates.IniClose;
			}
			else
			{
                if (DoorSide == DoorSides.BackDoor)
				    Minator.Play(DoorAnims[3].Text);
                else
                    Minator.Play(DoorAnims[0].Text);
				CurrState = TeleporterStates.Idling;
			}
		}
	}
	
	void Update ()
	{
		TeleporterDoorManagerMethod();
	}
	
	void OnGUI ()
	{
		// The black overlay is drawn only in the three fade states; its opacity comes from
		// GuiColor.a.
		if (CurrState == TeleporterStates.FadingIn || CurrState == TeleporterStates.Waiting || CurrState == TeleporterStates.FadingOut)
		{
			GUI.color = GuiColor;
			GUI.depth = GuiDepther;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
		}
	}

	void TeleporterDoorManagerMethod ()
	{
		// The icon is hidden whenever the door is not Idling; IdlingM is the only place that shows
		// it.
		IconDiablerM();
		switch (CurrState)
		{
		case TeleporterStates.Idling:

			IdlingM();
			break;
		case TeleporterStates.Opening:
			KeepOtherInactiveM();
			OpeningM();
			break;
		case TeleporterStates.MovingPlayerIn:
			KeepOtherInactiveM();
			MovingPlayerInM();
			break;
		case TeleporterStates.Closing:
			KeepOtherInactiveM();
			ClosingM();
			break;
		case TeleporterStates.FadingIn:
			KeepOtherInactiveM();
			FadingInM();
			break;
		case TeleporterStates.Waiting:
			KeepOtherInactiveM();
			WaitingM();
			break;
		case TeleporterStates.FadingOut:
			KeepOtherInactiveM();
			FadingOutM();
			break;
		case TeleporterStates.OpeningOther:
			KeepOtherInactiveM();
			OpeningOtherM();
			break;
		case TeleporterStates.MovingPlayerOut:
			KeepOtherInactiveM();
			MovingPlayerOutM();
			break;
		// ClosingOther and IniClose skip KeepOtherInactiveM because ClosingOtherDelgator returns
		// the partner to Idling itself.
		case TeleporterStates.ClosingOther:
			ClosingOtherM();
			break;
		case TeleporterStates.IniClose:
			IniCloseM();
			break;
			
		case TeleporterStates.Inactive:
			break;
		}
	}

	void KeepOtherInactiveM ()
	{
		// The partner is forced back to Inactive every frame so its own trigger and Idling logic
		// cannot start a second transition; a partner that is itself Active is left alone.
		if (OtherDoor != null && !OtherDoorScr.Active)
			OtherDoorScr.CurrState = TeleporterStates.Inactive;
	}

	void TestM ()
	{
		if (CurrState == TeleporterStates.Inactive)
		{
			if (PreState != TeleporterStates.Inactive)
				PreState = TeleporterStates.Inactive;
		}
		else
		{
			if (PreState == TeleporterStates.Inactive)
				PreState = CurrState;
		}
	}

	void IconDiablerM ()
	{
		if (CurrState != TeleporterStates.Idling)
			Trackingtong.ActionIconEnabler(ActionIcon, false);
	}

	void IniCloseM ()
	{
		// This is reassigned every frame while in IniClose; when the clip completes, the resting
		// clip plays and the door goes to Idling.
		Minator.AnimationCompleted = IniClosingDelgator;
	}
	void IniClosingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
        if (DoorSide == DoorSides.BackDoor)
		    Minator.Play(DoorAnims[3].Text);
        else
            Minator.Play(DoorAnims[0].Text);
        CurrState = TeleporterStates.Idling;
	}

	void ClosingOtherM ()
	{
		OtherMinator.AnimationCompleted = ClosingOtherDelgator;
	}
	void ClosingOtherDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Besides Active, the walk-out deadline must have passed; a completion before it does
		// nothing.
		if (Active && Time.time > Values[0].ParamValue)
		{
			// Restores the camera and returns the player to Exploring and both doors to Idling,
			// clearing PlayerHere on both so the exit does not retrigger at once.
			Active = false;
			PlayerHere = false;
			OtherDoorScr.PlayerHere = false;
			CameraMan.spped = TempCameraManSpeed;
			CameraMan.OtherToFollow = null;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			OtherDoorScr.CurrState = TeleporterStates.Idling;
			
			if (OtherDoorSide == DoorSides.BackDoor)
				OtherMinator.Play(DoorAnims[3].Text);
			else
				OtherMinator.Play(DoorAnims[0].Text);

			CurrState = TeleporterStates.Idling;
		}
	}

	void MovingPlayerOutM ()
	{
		// Walks the player away from the partner until the deadline: a LeftDoor partner sends them
		// right, a RightDoor partner left. Back-door partners never get here, since FadingOutM
		// sends them straight to ClosingOther.
		if (Time.time > Values[0].ParamValue)
		{
			switch (OtherDoorScr.DoorSide)
			{
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[2].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[0].Text);
				break;
			}

			OtherMinator.Play(DoorAnims[2].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, CloseSound);
			CurrState = TeleporterStates.ClosingOther;
		}
		else
		{
			switch (OtherDoorScr.DoorSide)
			{
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.right, PlayerAnims[3].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.left, PlayerAnims[1].Text);
				break;
			}
		}
	}

	void OpeningOtherM ()
	{
		OtherMinator.AnimationCompleted = OpeningOtherDelgator;
	}
	void OpeningOtherDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if (Active)
		{
			PlayerS.GetComponent<Renderer>().enabled = true;
			// Deadline is now plus walk time; for example, Time.time 12.0 and Values[1] 0.5 give
			// 12.5.
			Values[0].ParamValue = Time.time + Values[1].ParamValue;
			CurrState = TeleporterStates.MovingPlayerOut;
		}
	}

	void FadingOutM ()
	{
		// With FadeFraction 10 the alpha drops 0.1 per frame, so the screen clears in about ten
		// frames.
		if (GuiColor.a > 0)
			GuiColor.a -= 1 / FadeFraction;
		
		if (GuiColor.a <= 0)
		{
			// The facing flags point away from the partner: right for a LeftDoor, left for a
			// RightDoor.
			switch (OtherDoorScr.DoorSide)
			{
			case DoorSides.LeftDoor:
				Explorer.left = false;
				Explorer.right = true;
				break;
			case DoorSides.RightDoor:
				Explorer.left = true;
				Explorer.right = false;
				break;
			}
			
			// A back-door partner has no walk-out and closes at once; a side partner opens first
			// while the player is held in state Other.
			if (OtherDoorSide == DoorSides.BackDoor)
			{
				OtherMinator.Play(DoorAnims[5].Text);
				Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, CloseSound);
				CurrState = TeleporterStates.ClosingOther;	
			}
			else
			{
				Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, OpenSound);
				OtherMinator.Play(DoorAnims[1].Text);
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				CurrState = TeleporterStates.OpeningOther;
			}
		}
	}
	void WaitingM ()
	{
		if (Time.time > Values[0].ParamValue)
			CurrState = TeleporterStates.FadingOut;
	}
	void FadingInM ()
	{
		if (GuiColor.a < 1)
			GuiColor.a += 1 / FadeFraction;

		// Full black is when the relocation or scene load happens, so none of it is visible.
		if (GuiColor.a >= 1)
		{
			switch (Type)
			{
			case SameSceneTransitioners.SameSceneDoor:
				Values[0].ParamValue = Time.time + WaitTimeFade;
				CheckIfDisablesOnUse();
				CheckIfEnablesOnUse();
				if (CameraMan == null)
					CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			
				switch (MoveMode)
				{
				case PosModes.UseTargetPos:
					PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseTargetXAndOtherY:
					PlayerS.transform.position = new Vector3(TargetPosition.x, OtherDoor.transform.position.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseOtherXAndTargetY:
					PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x, TargetPosition.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseOtherPos:
					// The player is placed just below the partner door, with a small fixed x shift
					// whose sign depends on its side.
					switch (OtherDoorScr.DoorSide)
					{
					case DoorSides.LeftDoor:
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x - 0.009f, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					case DoorSides.RightDoor:
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x + 0.009f, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					case DoorSides.BackDoor:
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					}
					break;
				}

				float HeighHolder = 0;
				// The camera follows OtherToFollow at speed 80 with the explore distance and
				// height until ClosingOtherDelgator restores it.
				CameraMan.MakeHeighHolder2(HeighHolder);
				TempCameraManSpeed = CameraMan.spped;
				CameraMan.spped = 80;
				CameraMan.OtherDistance = CameraMan.Explore_Distance;
				HeighHolder = CameraMan.Heigh_for_Explore;
				CameraMan.HeighForOther = HeighHolder;
			
				if (OtherDoorSide == DoorSides.BackDoor)
				{
					// With a back-door partner the camera follows that door, whose opening clip
					// (index 4) starts while the screen is still black.
					CameraMan.OtherToFollow = OtherDoor;
					OtherMinator.StopAndResetFrame();
					OtherMinator.Play(DoorAnims[4].Text);
				}
				else
				{
					CameraMan.OtherToFollow = PlayerS;
				}
			
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
				GameObject MrHandy = GameObject.Find("Mr Handy");
				if (MrHandy != null)
					MrHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, MrHandy.transform.position.z);

				// Leaving through a back door hides the player unless the partner is also a back
				// door. A side door into a back-door partner re-shows them, since MovingPlayerInM
				// hid them.
				if (DoorSide == DoorSides.BackDoor)
				{
					Minator.Play(DoorAnims[3].Text);
					if (OtherDoorSide != DoorSides.BackDoor)
						PlayerS.GetComponent<Renderer>().enabled = false;
                }
				if (OtherDoorSide == DoorSides.BackDoor && DoorSide != DoorSides.BackDoor)
					PlayerS.GetComponent<Renderer>().enabled = true;

				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				CurrState = TeleporterStates.Waiting;
				break;
			case SameSceneTransitioners.SceneSwitcherDoor:
				// PlayerPrefs are written before the load so the next scene's door can detect the
				// arrival in Start; if CheckIfCanLoadM returns false, this component disables
				// itself.
				PlayerTempprefSaver.PrefSaver();
				PlayerS.GetComponent<Renderer>().enabled = true;
				if (SetsPastScene)
					PlayerPrefs.SetString("PastScene", PastSceneName);
				else
					PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				if (!Trackingtong.CheckIfCanLoadM(LoadScene, LaggedSceneLoaderScr.FiltertModes.Black))
					this.enabled = false;
				break;
			}
		}
	}
	void ClosingM ()
	{
		Minator.AnimationCompleted = ClosingDelgator;
	}
	void ClosingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Back doors never reach Closing, so only the side resting clip (index 0) is needed here.
		if (Active)
		{
			Minator.Play(DoorAnims[0].Text);
			CurrState = TeleporterStates.FadingIn;
		}
	}

	void MovingPlayerInM ()
	{
		// Walks the player into the door until the deadline from OpeningDelgator, then stops them,
		// hides them, and starts the closing clip and sound.
		if (Time.time > Values[0].ParamValue)
		{
			switch (DoorSide)
			{
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[0].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[2].Text);
				break;
			}

			PlayerS.GetComponent<Renderer>().enabled = false;
			Minator.Play(DoorAnims[2].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, CloseSound);
			CurrState = TeleporterStates.Closing;
		}
		else
		{
			switch (DoorSide)
			{
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.left, PlayerAnims[1].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.right, PlayerAnims[3].Text);
				break;
			}
		}
	}
	/// <summary>
	/// Vector3.zero only sets the clip; otherwise the player moves at its own Movement_Speed scaled
	/// by frame time.
	/// </summary>
	void MovePlayerInDirectionM (Vector3 Dir, string Anim)
	{
		PlayerS.GetComponent<tk2dSpriteAnimator>().Play(Anim);
		PlayerS.transform.Translate(Dir * Explorer.Movement_Speed * Time.deltaTime);
	}
	void OpeningM ()
	{
		Minator.AnimationCompleted = OpeningDelgator;
	}
	void OpeningDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Back doors skip the walk-in and go straight to the fade; side doors arm the walk-in
		// deadline first.
		if (Active)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			if (DoorSide == DoorSides.BackDoor)
            {
				CurrState = TeleporterStates.FadingIn;
			}
            else
			{
				Values[0].ParamValue = Time.time + Values[1].ParamValue;
				CurrState = TeleporterStates.MovingPlayerIn;
			}
		}
	}

	void IdlingM ()
	{
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		if (PlayerS != null && PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
		{
			// Marks this door as the driver, clears the fade and timer, and parks the partner as
			// Inactive before the player is paused.
			Active = true;
			PlayerHere = false;
			GuiColor.a = 0;
			Values[0].ParamValue = 0;
				
			if (OtherDoor != null)
			{
				OtherDoorScr.CurrState = TeleporterStates.Inactive;
				OtherDoorScr.PlayerHere = false;
			
				if (OtherDoorSide == DoorSides.BackDoor)
					OtherMinator.Play(DoorAnims[3].Text);
			}
			
			Explorer.Over_State = Explore_Movement.Player_States.Paused;
			MakeAnimPlay(DoorSide, Minator, DoorAnims[1].Text, DoorAnims[4].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, OpenSound);
			CurrState = TeleporterStates.Opening;
		}
	}
	/// <summary>
	/// LeftDoor and RightDoor share one clip; only BackDoor differs.
	/// </summary>
	void MakeAnimPlay (DoorSides ToCheck, tk2dSpriteAnimator Amminator, string SideAnim, string BackAnim)
	{
		
		switch (ToCheck)
		{
		case DoorSides.LeftDoor:
			Amminator.Play(SideAnim);
			break;
		case DoorSides.RightDoor:
			Amminator.Play(SideAnim);
			break;
		case DoorSides.BackDoor:
			Amminator.Play(BackAnim);
			break;
		}
	}
	/// <summary>
	/// Runs once per same-scene trip at full black, after CheckIfDisablesOnUse.
	/// </summary>
	void CheckIfEnablesOnUse ()
	{
		if (EnableOnUse.Length != 0)
			for (int i=0; i<EnableOnUse.Length; i++)
				EnableOnUse[i].SetActive(true);
	}
	void CheckIfDisablesOnUse ()
	{
		if (DisableOnUse.Length != 0)
			for (int i=0; i<DisableOnUse.Length; i++)
				DisableOnUse[i].SetActive(false);
	}
}
