// Stand-in for the Input System's Mouse: the left button and the pointer position, set by the host
// through StandIn.Keys; no device is polled.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
	public class Mouse
	{
		public static Mouse current { get; private set; } = new Mouse();

		public ButtonControl leftButton { get; } = new ButtonControl();
		public Vector2Control position { get; } = new Vector2Control();

		Mouse()
		{
		}

		// A fresh mouse with no button down, at (0, 0) (StandIn.Reset).
		internal static void Replace()
		{
			current = new Mouse();
		}
	}
}
