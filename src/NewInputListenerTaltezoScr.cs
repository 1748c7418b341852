/*
 * The one input listener of the game (Instance), kept across scene loads. It reads the keyboard and
 * the gamepad through the Input System and answers in the old input manager's names the scripts
 * were written with: "joystick button 0" to "joystick button 8", "LT axis", "RT axis" and the two
 * movement axes, each with an optional variant number, or an action number.
 *
 * Its bindings come from the "Input List Base" asset (InputsBase, data in InputListBase.json), one
 * entry per binding, laid out as KeyBindingManagerScr expects: entries 0-3 are the four parts
 * (1 up, 2 down, 3 left, 4 right) of action 0, the primary movement axis, entries 4-7 those of
 * action 1, the secondary movement axis, and entry i from 8 on is action i - 6. OverBindIndex holds
 * the action and SpecificBindIndex the variant the scripts ask for (the part, for the axes).
 *
 * What the names mean (action: name, variant: use; keyboard / controller default):
 *  2: button 0      accept in menus and dialogs; Enter / south button
 *  3: button 0, 4   accept, alternate; Space / start
 *  4: button 0, 2   jump in combat; Space / south button
 *  5: button 1      back; Backspace / east button
 *  6: button 1, 1   hammer; K / east button
 *  7: button 3      potion while exploring, calls the HUD; Q / north button
 *  8: button 2, 1   sword; J / west button
 *  9: LT axis       talk to Liza; T / left trigger
 * 10: RT axis       shield; I / right trigger
 * 11: button 2      interact; E / west button
 * 12: button 3, 1   slingshot; L / north button
 * 13: button 0, 1   jump while exploring; Space / south button
 * 14: button 4, 1   burst, left half; Z / left shoulder
 * 15: button 5      right shoulder: next page, burst right half; C / right shoulder
 * 16: button 6      bribe; B / select
 * 17: button 0, 3   jump, alternate; Up arrow / d-pad up
 * 18: button 4      left shoulder: previous page; Z / left shoulder
 * 19: button 6, 1   inventory; Tab / select
 * 20: button 7      start: pause menu, title screen; Escape / start
 * 21: (number only) walk; Left Shift / none (the stick walks when tilted a little)
 * 22: (number only) potion in combat; R / d-pad down
 * 23: button 8      start on the title screen; none / left stick press
 * 24: button 7, 1   pause while playing; Escape / start
 *
 * A binding is written as a path, "<Keyboard>/leftShift" or "<Gamepad>/leftStick/up" (its dirty
 * form), or as the plain name "LeftShift" or "LeftStick/Up" (its clean form). Keyboard names are
 * the Input System's Key names; the overrides KeyBindingManagerScr makes are kept in PlayerPrefs
 * and read back by it at the next start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

public class NewInputListenerTaltezoScr : MonoBehaviour
{
	public static NewInputListenerTaltezoScr Instance;

	/// <summary>
	/// The "Input List Base" asset the defaults are read from.
	/// </summary>
	public KeyBindingListBuilder InputsBase;

	/// <summary>
	/// Set by whoever used a press, so that the same press acts nowhere else; each one is cleared
	/// here once its buttons are all up again.
	/// </summary>
	public bool UniversalAcceptLimiter;
	public bool UniversalBackLimiter;
	public bool UniversalInteractLimiter;
	public bool UniversalJumpLimiter;
	public bool UniversalHudLimiter;

	public enum ButtonStates { NotPressed, FramePressed, Pressed, FrameReleased }

	/// <summary>
	/// One binding: its action, variant and part, its defaults, the override KeyBindingManagerScr
	/// gave it, and the paths read now (override, else default; set by ReassingM).
	/// </summary>
	class Slot
	{
		public int Action;
		public int Variant;
		public int Part;
		public string Name;
		public string KeyboardDefault;
		public string ControllerDefault;
		public string KeyboardOverride = "";
		public string ControllerOverride = "";
		public string KeyboardPath = "";
		public string ControllerPath = "";
	}

	List<Slot> Slots = new List<Slot>();

	// Gamepad controls by clean name, for reading and for taking a new binding.
	static readonly string[] PadNames = { "ButtonSouth", "ButtonEast", "ButtonWest", "ButtonNorth", "LeftShoulder", "RightShoulder",
		"LeftTrigger", "RightTrigger", "Start", "Select", "LeftStickPress", "RightStickPress", "Dpad/Up", "Dpad/Down", "Dpad/Left", "Dpad/Right",
		"LeftStick/Up", "LeftStick/Down", "LeftStick/Left", "LeftStick/Right", "RightStick/Up", "RightStick/Down", "RightStick/Left", "RightStick/Right" };

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		transform.parent = null;
		DontDestroyOnLoad(gameObject);
		SlotsBuildingM();
	}

	void SlotsBuildingM()
	{
		Slots.Clear();
		if (InputsBase == null)
		{
			return;
		}
		for (int i = 0; i < InputsBase.InputsList.Count; i++)
		{
			InputAndBindingBaseBuilderScr Entry = InputsBase.InputsList[i];
			Slot S = new Slot();
			S.Action = Entry.OverBindIndex;
			S.Variant = Entry.SpecificBindIndex;
			// Only the two axes have parts; every other action is one binding, part 0.
			S.Part = S.Action <= 1 ? S.Variant : 0;
			S.Name = Entry.BindingName;
			S.KeyboardDefault = Entry.KeyboardDefault;
			S.ControllerDefault = Entry.ControllerDefault;
			Slots.Add(S);
		}
		ReassingM();
	}

	void Update()
	{
		if (Instance != this)
		{
			return;
		}
		if (UniversalAcceptLimiter && !CheckIfButtonPressedM("joystick button 0") && !CheckIfButtonPressedM("joystick button 0", 4))
		{
			UniversalAcceptLimiter = false;
		}
		if (UniversalBackLimiter && !CheckIfButtonPressedM("joystick button 1"))
		{
			UniversalBackLimiter = false;
		}
		if (UniversalInteractLimiter && !CheckIfButtonPressedM("joystick button 2"))
		{
			UniversalInteractLimiter = false;
		}
		if (UniversalJumpLimiter && !CheckIfButtonPressedM("joystick button 0", 1) && !CheckIfButtonPressedM("joystick button 0", 3))
		{
			UniversalJumpLimiter = false;
		}
		if (UniversalHudLimiter && !CheckIfButtonPressedM("joystick button 3"))
		{
			UniversalHudLimiter = false;
		}
	}

	#region Asking
	public bool CheckIfButtonDownM(string ButtonName, int Variant = 0)
	{
		return SlotDownM(SlotFinderM(ButtonName, Variant));
	}
	public bool CheckIfButtonDownM(int Action)
	{
		return SlotDownM(SlotFinderM(Action));
	}
	public bool CheckIfButtonPressedM(string ButtonName, int Variant = 0)
	{
		return SlotPressedM(SlotFinderM(ButtonName, Variant));
	}
	public bool CheckIfButtonPressedM(int Action)
	{
		return SlotPressedM(SlotFinderM(Action));
	}
	public bool CheckIfButtonUpM(string ButtonName, int Variant = 0)
	{
		return SlotUpM(SlotFinderM(ButtonName, Variant));
	}
	public bool CheckIfButtonUpM(int Action)
	{
		return SlotUpM(SlotFinderM(Action));
	}
	public bool CheckIfButtonUnpressedM(string ButtonName, int Variant = 0)
	{
		return !SlotPressedM(SlotFinderM(ButtonName, Variant));
	}
	public bool CheckIfButtonUnpressedM(int Action)
	{
		return !SlotPressedM(SlotFinderM(Action));
	}

	/// <summary>
	/// The jump button (while exploring, or its alternate) as one state.
	/// </summary>
	public ButtonStates JumpState
	{
		get
		{
			if (CheckIfButtonDownM("joystick button 0", 1) || CheckIfButtonDownM("joystick button 0", 3)) { return ButtonStates.FramePressed; }
			if (CheckIfButtonUpM("joystick button 0", 1) || CheckIfButtonUpM("joystick button 0", 3)) { return ButtonStates.FrameReleased; }
			if (CheckIfButtonPressedM("joystick button 0", 1) || CheckIfButtonPressedM("joystick button 0", 3)) { return ButtonStates.Pressed; }
			return ButtonStates.NotPressed;
		}
	}

	/// <summary>
	/// The left stick, or W A S D.
	/// </summary>
	public Vector2 PrimaryInputVector
	{
		get { return AxisVectorM(0); }
	}
	/// <summary>
	/// The right stick, or the arrow keys.
	/// </summary>
	public Vector2 SecondaryInputVector
	{
		get { return AxisVectorM(1); }
	}

	/// <summary>
	/// Both axes together, each component kept within -1 and 1, so either stick or either set of keys
	/// moves menus and the player.
	/// </summary>
	public Vector2 RetrieveDirectionalInputFromBothM()
	{
		Vector2 Both = PrimaryInputVector + SecondaryInputVector;
		return new Vector2(Mathf.Clamp(Both.x, -1f, 1f), Mathf.Clamp(Both.y, -1f, 1f));
	}
	#endregion

	#region Rebinding
	/// <summary>
	/// Gives one binding of an action an override path for one device; an empty path takes the
	/// override away. It is read from the next ReassingAsset call on.
	/// </summary>
	public void ModifyInputViaIndexM(int Action, KeyBindingCanvasManagerScr.ControlModes Mode, string Path, int SubIndex)
	{
		for (int i = 0; i < Slots.Count; i++)
		{
			if (Slots[i].Action == Action && Slots[i].Part == SubIndex)
			{
				if (Mode == KeyBindingCanvasManagerScr.ControlModes.Keyboard) { Slots[i].KeyboardOverride = InputNameDirtyM(Path, Mode); }
				else { Slots[i].ControllerOverride = InputNameDirtyM(Path, Mode); }
			}
		}
	}

	/// <summary>
	/// Keeps an override in PlayerPrefs, in its clean form.
	/// </summary>
	public void SetInputPrefM(int Action, string Input, KeyBindingCanvasManagerScr.ControlModes Mode, int SubIndex)
	{
		PlayerPrefs.SetString(PrefKeyM(Action, Mode, SubIndex), InputNameClearingM(Input));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The override kept in PlayerPrefs, or "" when none was ever kept (a first start).
	/// </summary>
	public string InputOverridePrefStringRetrieverM(int Action, KeyBindingCanvasManagerScr.ControlModes Mode, int SubIndex)
	{
		return PlayerPrefs.GetString(PrefKeyM(Action, Mode, SubIndex), "");
	}

	string PrefKeyM(int Action, KeyBindingCanvasManagerScr.ControlModes Mode, int SubIndex)
	{
		return "InputOverride" + Mode + "_" + Action + "_" + SubIndex;
	}

	/// <summary>
	/// "<Keyboard>/leftShift" becomes "LeftShift" and "<Gamepad>/leftStick/up" "LeftStick/Up";
	/// a clean name comes back as it is, without spaces.
	/// </summary>
	public string InputNameClearingM(string Input)
	{
		if (Input == null || Input.Trim() == "")
		{
			return "";
		}
		string Cleared = Input.Replace(" ", "");
		if (Cleared.StartsWith("<") && Cleared.Contains(">/"))
		{
			Cleared = Cleared.Substring(Cleared.IndexOf(">/") + 2);
		}
		string[] Parts = Cleared.Split('/');
		for (int i = 0; i < Parts.Length; i++)
		{
			if (Parts[i].Length > 0)
			{
				Parts[i] = char.ToUpperInvariant(Parts[i][0]) + Parts[i].Substring(1);
			}
		}
		return string.Join("/", Parts);
	}

	/// <summary>
	/// The path of a clean name on the mode's device: "LeftShift" on the keyboard becomes
	/// "<Keyboard>/leftShift". A path comes back as it is, and an unassigned name as "".
	/// </summary>
	public string InputNameDirtyM(string Input, KeyBindingCanvasManagerScr.ControlModes Mode)
	{
		if (Input == null || Input.Trim() == "" || Input == "null" || Input == "Null" || Input == "NULL")
		{
			return "";
		}
		if (Input.StartsWith("<"))
		{
			return Input;
		}
		string[] Parts = Input.Replace(" ", "").Split('/');
		for (int i = 0; i < Parts.Length; i++)
		{
			if (Parts[i].Length > 0)
			{
				Parts[i] = char.ToLowerInvariant(Parts[i][0]) + Parts[i].Substring(1);
			}
		}
		return (Mode == KeyBindingCanvasManagerScr.ControlModes.Keyboard ? "<Keyboard>/" : "<Gamepad>/") + string.Join("/", Parts);
	}

	/// <summary>
	/// Called after KeyBindingManagerScr reset every binding to its default.
	/// </summary>
	public void ReassingAssetM()
	{
		ReassingM();
	}
	/// <summary>
	/// Called once the overrides kept in PlayerPrefs have been handed over at start.
	/// </summary>
	public void ReassingAsset2M()
	{
		ReassingM();
	}
	/// <summary>
	/// Called after one rebinding (and the binding it swapped with, if any).
	/// </summary>
	public void ReassingAsset3M()
	{
		ReassingM();
	}

	// The overrides handed over so far take effect.
	void ReassingM()
	{
		for (int i = 0; i < Slots.Count; i++)
		{
			Slot S = Slots[i];
			S.KeyboardPath = S.KeyboardOverride != "" ? S.KeyboardOverride : InputNameDirtyM(S.KeyboardDefault, KeyBindingCanvasManagerScr.ControlModes.Keyboard);
			S.ControllerPath = S.ControllerOverride != "" ? S.ControllerOverride : InputNameDirtyM(S.ControllerDefault, KeyBindingCanvasManagerScr.ControlModes.Controller);
		}
	}

	/// <summary>
	/// The clean name of a key (or gamepad control) that went down this frame, or "" when none did;
	/// the rebinding canvas takes it as the new binding.
	/// </summary>
	public string InputPressedNameM(KeyBindingCanvasManagerScr.ControlModes Mode)
	{
		if (Mode == KeyBindingCanvasManagerScr.ControlModes.Keyboard)
		{
			foreach (Key K in Enum.GetValues(typeof(Key)))
			{
				if (K != Key.None && Keyboard.current[K].wasPressedThisFrame)
				{
					return K.ToString();
				}
			}
		}
		else
		{
			for (int i = 0; i < PadNames.Length; i++)
			{
				ButtonControl Control = ControlFinderM(InputNameDirtyM(PadNames[i], Mode));
				if (Control != null && Control.wasPressedThisFrame)
				{
					return PadNames[i];
				}
			}
		}
		return "";
	}
	#endregion

	#region Reading
	Slot SlotFinderM(string ButtonName, int Variant)
	{
		for (int i = 0; i < Slots.Count; i++)
		{
			if (Slots[i].Variant == Variant && Slots[i].Name != "" && Slots[i].Name == ButtonName)
			{
				return Slots[i];
			}
		}
		return null;
	}

	Slot SlotFinderM(int Action)
	{
		for (int i = 0; i < Slots.Count; i++)
		{
			if (Slots[i].Action == Action)
			{
				return Slots[i];
			}
		}
		return null;
	}

	bool SlotDownM(Slot S)
	{
		if (S == null) { return false; }
		ButtonControl Keyed = ControlFinderM(S.KeyboardPath), Padded = ControlFinderM(S.ControllerPath);
		return (Keyed != null && Keyed.wasPressedThisFrame) || (Padded != null && Padded.wasPressedThisFrame);
	}

	bool SlotPressedM(Slot S)
	{
		if (S == null) { return false; }
		ButtonControl Keyed = ControlFinderM(S.KeyboardPath), Padded = ControlFinderM(S.ControllerPath);
		return (Keyed != null && Keyed.isPressed) || (Padded != null && Padded.isPressed);
	}

	bool SlotUpM(Slot S)
	{
		if (S == null) { return false; }
		ButtonControl Keyed = ControlFinderM(S.KeyboardPath), Padded = ControlFinderM(S.ControllerPath);
		return (Keyed != null && Keyed.wasReleasedThisFrame) || (Padded != null && Padded.wasReleasedThisFrame);
	}

	/// <summary>
	/// An axis from its four parts (1 up, 2 down, 3 left, 4 right), each the stronger of its key and
	/// its gamepad control, no longer than 1.
	/// </summary>
	Vector2 AxisVectorM(int Action)
	{
		float[] Parts = new float[5];
		for (int i = 0; i < Slots.Count; i++)
		{
			Slot S = Slots[i];
			if (S.Action == Action && S.Part >= 1 && S.Part <= 4)
			{
				Parts[S.Part] = Mathf.Max(PartValueM(S.KeyboardPath), PartValueM(S.ControllerPath));
			}
		}
		Vector2 Result = new Vector2(Parts[4] - Parts[3], Parts[1] - Parts[2]);
		if (Result.magnitude > 1f)
		{
			Result = Result.normalized;
		}
		return Result;
	}

	// How far a part is pushed: a stick direction by its tilt, any other control 1 while held.
	float PartValueM(string Path)
	{
		string Name = Path.ToLowerInvariant();
		if (Name.StartsWith("<gamepad>/") && Name.Contains("stick/"))
		{
			if (Gamepad.current == null) { return 0f; }
			Vector2 Tilt = Name.Contains("leftstick/") ? Gamepad.current.leftStick.ReadValue() : Gamepad.current.rightStick.ReadValue();
			if (Name.EndsWith("/up")) { return Mathf.Max(0f, Tilt.y); }
			if (Name.EndsWith("/down")) { return Mathf.Max(0f, -Tilt.y); }
			if (Name.EndsWith("/left")) { return Mathf.Max(0f, -Tilt.x); }
			if (Name.EndsWith("/right")) { return Mathf.Max(0f, Tilt.x); }
			return 0f;
		}
		ButtonControl Control = ControlFinderM(Path);
		return Control != null && Control.isPressed ? 1f : 0f;
	}

	/// <summary>
	/// The control a path names, or null (no path, an unknown name, or no gamepad connected).
	/// </summary>
	ButtonControl ControlFinderM(string Path)
	{
		if (Path == null || Path == "")
		{
			return null;
		}
		string Name = Path.ToLowerInvariant();
		if (Name.StartsWith("<keyboard>/"))
		{
			string KeyName = Path.Substring("<keyboard>/".Length);
			Key K;
			// Only names; a number would parse as the key of that value.
			if (KeyName.Length > 0 && char.IsLetter(KeyName[0]) && Enum.TryParse(KeyName, true, out K) && K != Key.None)
			{
				return Keyboard.current[K];
			}
			return null;
		}
		if (Name.StartsWith("<gamepad>/"))
		{
			Gamepad Pad = Gamepad.current;
			if (Pad == null)
			{
				return null;
			}
			switch (Name.Substring("<gamepad>/".Length))
			{
				case "buttonsouth": return Pad.buttonSouth;
				case "buttoneast": return Pad.buttonEast;
				case "buttonwest": return Pad.buttonWest;
				case "buttonnorth": return Pad.buttonNorth;
				case "leftshoulder": return Pad.leftShoulder;
				case "rightshoulder": return Pad.rightShoulder;
				case "lefttrigger": return Pad.leftTrigger;
				case "righttrigger": return Pad.rightTrigger;
				case "start": return Pad.startButton;
				case "select": return Pad.selectButton;
				case "leftstickpress": return Pad.leftStickButton;
				case "rightstickpress": return Pad.rightStickButton;
				case "dpad/up": return Pad.dpad.up;
				case "dpad/down": return Pad.dpad.down;
				case "dpad/left": return Pad.dpad.left;
				case "dpad/right": return Pad.dpad.right;
				case "leftstick/up": return Pad.leftStick.up;
				case "leftstick/down": return Pad.leftStick.down;
				case "leftstick/left": return Pad.leftStick.left;
				case "leftstick/right": return Pad.leftStick.right;
				case "rightstick/up": return Pad.rightStick.up;
				case "rightstick/down": return Pad.rightStick.down;
				case "rightstick/left": return Pad.rightStick.left;
				case "rightstick/right": return Pad.rightStick.right;
			}
		}
		return null;
	}
	#endregion
}
