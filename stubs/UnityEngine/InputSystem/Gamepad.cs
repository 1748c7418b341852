// Stand-in for the Input System's Gamepad: none is connected until the host calls
// StandIn.Keys.ConnectGamepad(); its buttons and sticks are set through StandIn.Keys, no device is polled.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
	public class Gamepad
	{
		public static Gamepad current { get; private set; }

		public ButtonControl buttonSouth { get; } = new ButtonControl();
		public ButtonControl buttonEast { get; } = new ButtonControl();
		public ButtonControl buttonWest { get; } = new ButtonControl();
		public ButtonControl buttonNorth { get; } = new ButtonControl();
		public ButtonControl leftShoulder { get; } = new ButtonControl();
		public ButtonControl rightShoulder { get; } = new ButtonControl();
		public ButtonControl leftTrigger { get; } = new ButtonControl();
		public ButtonControl rightTrigger { get; } = new ButtonControl();
		public ButtonControl startButton { get; } = new ButtonControl();
		public ButtonControl selectButton { get; } = new ButtonControl();
		public ButtonControl leftStickButton { get; } = new ButtonControl();
		public ButtonControl rightStickButton { get; } = new ButtonControl();
		public DpadControl dpad { get; } = new DpadControl();
		public StickControl leftStick { get; } = new StickControl();
		public StickControl rightStick { get; } = new StickControl();

		Gamepad()
		{
		}

		// A fresh pad with nothing pressed becomes current.
		internal static Gamepad Connect()
		{
			current = new Gamepad();
			return current;
		}

		// No pad (unplugged, or StandIn.Reset).
		internal static void Disconnect()
		{
			current = null;
		}
	}
}
