// Stand-in for the Input System's Keyboard: the keys the scripts read, each set by the host through
// StandIn.Keys (pressed this frame, held, released this frame); no device is polled.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
	public class Keyboard
	{
		public static Keyboard current { get; private set; } = new Keyboard();

		public AnyKeyControl anyKey { get; }

		public KeyControl backspaceKey { get; } = new KeyControl();
		public KeyControl enterKey { get; } = new KeyControl();
		public KeyControl numpadEnterKey { get; } = new KeyControl();
		public KeyControl escapeKey { get; } = new KeyControl();
		public KeyControl tabKey { get; } = new KeyControl();
		public KeyControl rightAltKey { get; } = new KeyControl();
		public KeyControl dKey { get; } = new KeyControl();
		public KeyControl eKey { get; } = new KeyControl();
		public KeyControl fKey { get; } = new KeyControl();
		public KeyControl pKey { get; } = new KeyControl();
		public KeyControl qKey { get; } = new KeyControl();
		public KeyControl sKey { get; } = new KeyControl();
		public KeyControl vKey { get; } = new KeyControl();
		public KeyControl digit0Key { get; } = new KeyControl();
		public KeyControl digit1Key { get; } = new KeyControl();
		public KeyControl digit2Key { get; } = new KeyControl();
		public KeyControl digit3Key { get; } = new KeyControl();
		public KeyControl digit4Key { get; } = new KeyControl();
		public KeyControl digit5Key { get; } = new KeyControl();
		public KeyControl digit6Key { get; } = new KeyControl();
		public KeyControl digit7Key { get; } = new KeyControl();
		public KeyControl digit8Key { get; } = new KeyControl();
		public KeyControl digit9Key { get; } = new KeyControl();
		public KeyControl numpad0Key { get; } = new KeyControl();
		public KeyControl numpad1Key { get; } = new KeyControl();
		public KeyControl numpad2Key { get; } = new KeyControl();
		public KeyControl numpad3Key { get; } = new KeyControl();
		public KeyControl numpad4Key { get; } = new KeyControl();
		public KeyControl numpad5Key { get; } = new KeyControl();
		public KeyControl numpad6Key { get; } = new KeyControl();
		public KeyControl numpad7Key { get; } = new KeyControl();
		public KeyControl numpad8Key { get; } = new KeyControl();
		public KeyControl numpad9Key { get; } = new KeyControl();
		public KeyControl f9Key { get; } = new KeyControl();
		public KeyControl f10Key { get; } = new KeyControl();
		public KeyControl f11Key { get; } = new KeyControl();
		public KeyControl f12Key { get; } = new KeyControl();

		Keyboard()
		{
			anyKey = new AnyKeyControl(this);
		}

		// Every key above, for anyKey.
		internal KeyControl[] allKeys
		{
			get
			{
				return new KeyControl[]
				{
					backspaceKey, enterKey, numpadEnterKey, escapeKey, tabKey, rightAltKey,
					dKey, eKey, fKey, pKey, qKey, sKey, vKey,
					digit0Key, digit1Key, digit2Key, digit3Key, digit4Key, digit5Key, digit6Key, digit7Key, digit8Key, digit9Key,
					numpad0Key, numpad1Key, numpad2Key, numpad3Key, numpad4Key, numpad5Key, numpad6Key, numpad7Key, numpad8Key, numpad9Key,
					f9Key, f10Key, f11Key, f12Key
				};
			}
		}

		// A fresh keyboard with no key down (StandIn.Reset).
		internal static void Replace()
		{
			current = new Keyboard();
		}
	}
}
