// Stand-in only (no Unity counterpart): the host and the tests set keys and mouse buttons here in
// place of a device, e.g. StandIn.Keys.Press(Keyboard.current.enterKey); per-frame flags clear at the
// end of each frame.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine
{
	public static partial class StandIn
	{
		public static class Keys
		{
			// Controls whose pressed or released flag is set for the coming frame.
			static readonly List<ButtonControl> flagged = new List<ButtonControl>();

			// Goes down this frame and stays held until released.
			public static void Press(ButtonControl control)
			{
				control.held = true;
				control.pressedThisFrame = true;
				flagged.Add(control);
			}

			// Held, without a press this frame.
			public static void Hold(ButtonControl control)
			{
				control.held = true;
			}

			// Goes up this frame.
			public static void Release(ButtonControl control)
			{
				control.held = false;
				control.releasedThisFrame = true;
				flagged.Add(control);
			}

			public static void MoveMouse(Vector2 position)
			{
				Mouse.current.position.value = position;
			}

			// Runs when the stand-in is loaded, so the hooks are there before the first frame.
#pragma warning disable CA2255
			[ModuleInitializer]
#pragma warning restore CA2255
			internal static void Hook()
			{
				FrameEnded += OnFrameEnded;
				Resetting += OnResetting;
			}

			static void OnFrameEnded()
			{
				foreach (ButtonControl control in flagged)
				{
					control.pressedThisFrame = false;
					control.releasedThisFrame = false;
				}
				flagged.Clear();
			}

			static void OnResetting()
			{
				flagged.Clear();
				Keyboard.Replace();
				Mouse.Replace();
			}
		}
	}
}
