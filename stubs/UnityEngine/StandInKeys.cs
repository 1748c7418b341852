// Stand-in only (no Unity counterpart): the host and the tests set keys, mouse and gamepad here in
// place of a device, e.g. StandIn.Keys.Press(Key.Enter); per-frame flags clear at the end of each frame.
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

			public static void Press(Key key)
			{
				Press(Keyboard.current[key]);
			}

			// Held, without a press this frame.
			public static void Hold(ButtonControl control)
			{
				control.held = true;
			}

			public static void Hold(Key key)
			{
				Hold(Keyboard.current[key]);
			}

			// Goes up this frame.
			public static void Release(ButtonControl control)
			{
				control.held = false;
				control.releasedThisFrame = true;
				flagged.Add(control);
			}

			public static void Release(Key key)
			{
				Release(Keyboard.current[key]);
			}

			public static void MoveMouse(Vector2 position)
			{
				Mouse.current.position.value = position;
			}

			// Plugs in a pad with nothing pressed: it becomes Gamepad.current.
			public static Gamepad ConnectGamepad()
			{
				return Gamepad.Connect();
			}

			// Unplugs the pad: Gamepad.current is null again.
			public static void DisconnectGamepad()
			{
				Gamepad.Disconnect();
			}

			// Tilts a stick (each axis -1 to 1); a direction's button is held while the tilt that way
			// reaches the press point, and goes down or up this frame as it crosses it.
			public static void Tilt(StickControl stick, Vector2 value)
			{
				stick.value = value;
				SetDirection(stick.up, value.y);
				SetDirection(stick.down, -value.y);
				SetDirection(stick.left, -value.x);
				SetDirection(stick.right, value.x);
			}

			// The Input System's default press point for buttons read from an axis.
			const float PressPoint = 0.5f;

			static void SetDirection(ButtonControl button, float amount)
			{
				bool down = amount >= PressPoint;
				if (down && !button.held)
				{
					Press(button);
				}
				else if (!down && button.held)
				{
					Release(button);
				}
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
				Gamepad.Disconnect();
			}
		}
	}
}
