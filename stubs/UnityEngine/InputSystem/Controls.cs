// Stand-in for the Input System's controls (ButtonControl, KeyControl, AnyKeyControl, Vector2Control,
// StickControl, DpadControl): each holds the state the host set for this frame through StandIn.Keys
// instead of reading a device.
namespace UnityEngine.InputSystem.Controls
{
	public class ButtonControl
	{
		internal bool held;
		internal bool pressedThisFrame;
		internal bool releasedThisFrame;

		public bool isPressed
		{
			get { return held; }
		}

		public bool wasPressedThisFrame
		{
			get { return pressedThisFrame; }
		}

		public bool wasReleasedThisFrame
		{
			get { return releasedThisFrame; }
		}
	}

	public class KeyControl : ButtonControl
	{
		internal readonly Key key;

		internal KeyControl(Key key)
		{
			this.key = key;
		}

		// As on a US layout: a letter key shows its capital letter, a digit key its digit; other keys
		// show their Key name.
		internal string displayName
		{
			get
			{
				string name = key.ToString();
				if (name.StartsWith("Digit"))
				{
					return name.Substring("Digit".Length);
				}
				return name;
			}
		}
	}

	// Down while any key of its keyboard is down.
	public class AnyKeyControl
	{
		readonly Keyboard keyboard;

		internal AnyKeyControl(Keyboard keyboard)
		{
			this.keyboard = keyboard;
		}

		// The display name of a key that went down this frame, else of a held key (the first in Key
		// order), "" while none is held. Unity gives the fixed "Any Key"; the scripts read this as the
		// name of the key being typed (PlayerTrackingFunctions.RetrieveLastCharM,
		// GameJoltLoggingScr.InputItM), so the key's own name is given instead.
		public string displayName
		{
			get
			{
				KeyControl key = First(true) ?? First(false);
				return key != null ? key.displayName : "";
			}
		}

		public bool isPressed
		{
			get { return First(false) != null; }
		}

		public bool wasPressedThisFrame
		{
			get { return First(true) != null; }
		}

		KeyControl First(bool pressedThisFrame)
		{
			foreach (KeyControl key in keyboard.allKeys)
			{
				if (key != null && (pressedThisFrame ? key.wasPressedThisFrame : key.isPressed))
				{
					return key;
				}
			}
			return null;
		}
	}

	public class Vector2Control
	{
		internal Vector2 value;

		public Vector2 ReadValue()
		{
			return value;
		}
	}

	// A stick: its tilt, and one button per direction, held while the tilt that way reaches the
	// press point (StandIn.Keys.Tilt sets both).
	public class StickControl : Vector2Control
	{
		public ButtonControl up { get; } = new ButtonControl();
		public ButtonControl down { get; } = new ButtonControl();
		public ButtonControl left { get; } = new ButtonControl();
		public ButtonControl right { get; } = new ButtonControl();
	}

	public class DpadControl
	{
		public ButtonControl up { get; } = new ButtonControl();
		public ButtonControl down { get; } = new ButtonControl();
		public ButtonControl left { get; } = new ButtonControl();
		public ButtonControl right { get; } = new ButtonControl();
	}
}
