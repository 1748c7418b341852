/*
 * The rebinding screen (Instance), on the canvas that KeyBindingManagerScr opens and closes
 * (CanvasAblerM); the canvas being active in the hierarchy means the screen is open. It lists the
 * bindings of the "Input List Base" asset, one row each, for the keyboard or the controller. Up and
 * down pick a row, left and right the device, accept waits for the new key (Escape gives up waiting)
 * and hands it to KeyBindingManagerScr.CallInputBindM, and back closes the screen, handing the
 * menu that opened it back its own state.
 * The canvas object is built active: Awake registers the Instance and hides the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class KeyBindingCanvasManagerScr : MonoBehaviour
{
	public static KeyBindingCanvasManagerScr Instance;

	public enum ControlModes { Keyboard, Controller }

	/// <summary>
	/// Played by KeyBindingManagerScr when every binding goes back to its default.
	/// </summary>
	public AudioClip DefaultSound;

	/// <summary>
	/// Shows the device the rows are for, its arrows pointing at the other one.
	/// </summary>
	public KeyBindingArrowsAndTextScr ModeRow;
	/// <summary>
	/// Row i shows entry i of the asset; the picked row is Active, and its arrows light while it
	/// waits for a key.
	/// </summary>
	public List<KeyBindingArrowsAndTextScr> Rows = new List<KeyBindingArrowsAndTextScr>();

	public ControlModes CurrentMode;
	public int Selected;
	public bool Listening;
	int ListenFrame;
	bool LimitedStick;
	// The press that opened the screen, or that set a key, must be let go before accept and back
	// count here.
	bool AcceptLimiter;
	bool BackLimiter;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		Selected = 0;
		Listening = false;
		LimitedStick = true;
		AcceptLimiter = true;
		BackLimiter = true;
		CurrentMode = Gamepad.current != null ? ControlModes.Controller : ControlModes.Keyboard;
	}

	void OnDisable()
	{
		Listening = false;
		// The menu that opened the screen waits in a state of its own until it is closed.
		foreach (MainMenuScript Menu in FindObjectsOfType(typeof(MainMenuScript)))
		{
			if (Menu.CurrentMenuState == MainMenuScript.MenuStates.Null)
			{
				Menu.CurrentMenuState = MainMenuScript.MenuStates.AtOptions;
			}
		}
		foreach (PauseMenuScript Pause in FindObjectsOfType(typeof(PauseMenuScript)))
		{
			if (Pause.PauseState == PauseMenuScript.OverPauseMenuStates.AtControls)
			{
				Pause.PauseState = PauseMenuScript.OverPauseMenuStates.Selecting;
			}
		}
	}

	void Update()
	{
		NewInputListenerTaltezoScr Listener = NewInputListenerTaltezoScr.Instance;
		KeyBindingListBuilder Lister = (KeyBindingListBuilder)KeyBindingManagerScr.Instance.OverInputScriptable;

		if (Listening)
		{
			ListeningM(Listener);
		}
		else
		{
			SelectingM(Listener, Lister);
		}
		RowsSettingM(Lister);
	}

	void SelectingM(NewInputListenerTaltezoScr Listener, KeyBindingListBuilder Lister)
	{
		if (!Listener.CheckIfButtonPressedM("joystick button 0") && !Listener.CheckIfButtonPressedM("joystick button 0", 4))
		{
			AcceptLimiter = false;
		}
		if (!Listener.CheckIfButtonPressedM("joystick button 1"))
		{
			BackLimiter = false;
		}

		Vector2 Dir = Listener.RetrieveDirectionalInputFromBothM();
		if (Dir.x < 0.5f && Dir.x > -0.5f && Dir.y < 0.5f && Dir.y > -0.5f)
		{
			LimitedStick = false;
		}
		if (!LimitedStick && Lister.InputsList.Count > 0)
		{
			if (Dir.y >= 0.5f)
			{
				Selected = (Selected + Lister.InputsList.Count - 1) % Lister.InputsList.Count;
				LimitedStick = true;
			}
			else if (Dir.y <= -0.5f)
			{
				Selected = (Selected + 1) % Lister.InputsList.Count;
				LimitedStick = true;
			}
			else if (Dir.x <= -0.5f)
			{
				CurrentMode = ControlModes.Keyboard;
				LimitedStick = true;
			}
			else if (Dir.x >= 0.5f)
			{
				CurrentMode = ControlModes.Controller;
				LimitedStick = true;
			}
		}

		if (!AcceptLimiter && (Listener.CheckIfButtonDownM("joystick button 0") || Listener.CheckIfButtonDownM("joystick button 0", 4)))
		{
			AcceptLimiter = true;
			Listening = true;
			ListenFrame = Time.frameCount;
			return;
		}

		if (!BackLimiter && Listener.CheckIfButtonDownM("joystick button 1"))
		{
			// The back press closes only this screen, not the menu under it.
			Listener.UniversalBackLimiter = true;
			KeyBindingManagerScr.Instance.ForcedCall = false;
			KeyBindingManagerScr.Instance.CanvasAblerM(false);
		}
	}

	void ListeningM(NewInputListenerTaltezoScr Listener)
	{
		// The accept press that started the wait is not the new key.
		if (Time.frameCount <= ListenFrame)
		{
			return;
		}
		if (Keyboard.current.escapeKey.wasPressedThisFrame)
		{
			Listening = false;
			return;
		}
		string Pressed = Listener.InputPressedNameM(CurrentMode);
		if (Pressed != "")
		{
			KeyBindingManagerScr.Instance.CallInputBindM(Selected, CurrentMode, SubIndexM(Selected), Pressed);
			Listening = false;
			// The key just set acts nowhere until it is let go.
			AcceptLimiter = true;
			BackLimiter = true;
			Listener.UniversalAcceptLimiter = true;
			Listener.UniversalBackLimiter = true;
			Listener.UniversalInteractLimiter = true;
			Listener.UniversalJumpLimiter = true;
			Listener.UniversalHudLimiter = true;
		}
	}

	/// <summary>
	/// Entries 0-7 are the parts 1-4 of the two movement axes; every later entry is part 0.
	/// </summary>
	int SubIndexM(int Index)
	{
		if (Index < 4) { return Index + 1; }
		if (Index < 8) { return Index - 3; }
		return 0;
	}

	void RowsSettingM(KeyBindingListBuilder Lister)
	{
		if (ModeRow != null)
		{
			ModeRow.CentralText.text = CurrentMode == ControlModes.Keyboard ? "Keyboard" : "Controller";
			ModeRow.TextState = KeyBindingArrowsAndTextScr.TextStates.Active;
			ModeRow.ArrowState = CurrentMode == ControlModes.Keyboard ? KeyBindingArrowsAndTextScr.ArrowStates.RightActive : KeyBindingArrowsAndTextScr.ArrowStates.LeftActive;
		}
		for (int i = 0; i < Rows.Count && i < Lister.InputsList.Count; i++)
		{
			InputAndBindingBaseBuilderScr Entry = Lister.InputsList[i];
			string Bound = CurrentMode == ControlModes.Keyboard ? Entry.KeyboardOverride : Entry.ControllerOverride;
			if (Bound == "")
			{
				Bound = CurrentMode == ControlModes.Keyboard ? Entry.KeyboardDefault : Entry.ControllerDefault;
			}
			string Label = Entry.ExploreInput != "" ? Entry.ExploreInput : Entry.CombatInput;
			Rows[i].CentralText.text = Label + ": " + (i == Selected && Listening ? "..." : KeyBindingManagerScr.Instance.AddSpacesToSentence(Bound, true));
			Rows[i].TextState = i == Selected ? KeyBindingArrowsAndTextScr.TextStates.Active : KeyBindingArrowsAndTextScr.TextStates.Inactive;
			Rows[i].ArrowState = i == Selected && Listening ? KeyBindingArrowsAndTextScr.ArrowStates.BothActive : KeyBindingArrowsAndTextScr.ArrowStates.BothInactive;
		}
	}
}
