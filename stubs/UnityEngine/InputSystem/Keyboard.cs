// Stand-in for the Input System's Keyboard: one KeyControl per Key, each set by the host through
// StandIn.Keys (pressed this frame, held, released this frame); no device is polled.
using System;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
	public class Keyboard
	{
		/// <summary>
		/// Never null in this stub, unlike the Input System, where Keyboard.current is null while
		/// no keyboard is connected.
		/// </summary>
		public static Keyboard current { get; private set; } = new Keyboard();

		// By (int)Key; None has no control.
		readonly KeyControl[] keys;

		public AnyKeyControl anyKey { get; }

		public KeyControl this[Key key]
		{
			get
			{
				if (key == Key.None || (int)key < 0 || (int)key >= keys.Length)
				{
					throw new ArgumentOutOfRangeException(nameof(key));
				}
				return keys[(int)key];
			}
		}

		public KeyControl backspaceKey { get { return this[Key.Backspace]; } }
		public KeyControl enterKey { get { return this[Key.Enter]; } }
		public KeyControl numpadEnterKey { get { return this[Key.NumpadEnter]; } }
		public KeyControl escapeKey { get { return this[Key.Escape]; } }
		public KeyControl tabKey { get { return this[Key.Tab]; } }
		public KeyControl rightAltKey { get { return this[Key.RightAlt]; } }
		public KeyControl dKey { get { return this[Key.D]; } }
		public KeyControl eKey { get { return this[Key.E]; } }
		public KeyControl fKey { get { return this[Key.F]; } }
		public KeyControl pKey { get { return this[Key.P]; } }
		public KeyControl qKey { get { return this[Key.Q]; } }
		public KeyControl sKey { get { return this[Key.S]; } }
		public KeyControl vKey { get { return this[Key.V]; } }
		public KeyControl digit0Key { get { return this[Key.Digit0]; } }
		public KeyControl digit1Key { get { return this[Key.Digit1]; } }
		public KeyControl digit2Key { get { return this[Key.Digit2]; } }
		public KeyControl digit3Key { get { return this[Key.Digit3]; } }
		public KeyControl digit4Key { get { return this[Key.Digit4]; } }
		public KeyControl digit5Key { get { return this[Key.Digit5]; } }
		public KeyControl digit6Key { get { return this[Key.Digit6]; } }
		public KeyControl digit7Key { get { return this[Key.Digit7]; } }
		public KeyControl digit8Key { get { return this[Key.Digit8]; } }
		public KeyControl digit9Key { get { return this[Key.Digit9]; } }
		public KeyControl numpad0Key { get { return this[Key.Numpad0]; } }
		public KeyControl numpad1Key { get { return this[Key.Numpad1]; } }
		public KeyControl numpad2Key { get { return this[Key.Numpad2]; } }
		public KeyControl numpad3Key { get { return this[Key.Numpad3]; } }
		public KeyControl numpad4Key { get { return this[Key.Numpad4]; } }
		public KeyControl numpad5Key { get { return this[Key.Numpad5]; } }
		public KeyControl numpad6Key { get { return this[Key.Numpad6]; } }
		public KeyControl numpad7Key { get { return this[Key.Numpad7]; } }
		public KeyControl numpad8Key { get { return this[Key.Numpad8]; } }
		public KeyControl numpad9Key { get { return this[Key.Numpad9]; } }
		public KeyControl f9Key { get { return this[Key.F9]; } }
		public KeyControl f10Key { get { return this[Key.F10]; } }
		public KeyControl f11Key { get { return this[Key.F11]; } }
		public KeyControl f12Key { get { return this[Key.F12]; } }

		Keyboard()
		{
			Array all = Enum.GetValues(typeof(Key));
			keys = new KeyControl[all.Length];
			foreach (Key key in all)
			{
				if (key != Key.None)
				{
					keys[(int)key] = new KeyControl(key);
				}
			}
			anyKey = new AnyKeyControl(this);
		}

		// Every key in Key order, for anyKey.
		internal KeyControl[] allKeys
		{
			get { return keys; }
		}

		// A fresh keyboard with no key down (StandIn.Reset).
		internal static void Replace()
		{
			current = new Keyboard();
		}
	}
}
