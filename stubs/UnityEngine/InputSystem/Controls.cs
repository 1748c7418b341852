// Stand-in for the Input System's controls (ButtonControl, KeyControl, AnyKeyControl, Vector2Control):
// each holds the state the host set for this frame through StandIn.Keys instead of reading a device.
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
	}

	// Down while any key of its keyboard is down.
	public class AnyKeyControl
	{
		readonly Keyboard keyboard;

		internal AnyKeyControl(Keyboard keyboard)
		{
			this.keyboard = keyboard;
		}

		public string displayName
		{
			get { return "Any Key"; }
		}

		public bool isPressed
		{
			get
			{
				foreach (KeyControl key in keyboard.allKeys)
				{
					if (key.isPressed)
					{
						return true;
					}
				}
				return false;
			}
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
}
