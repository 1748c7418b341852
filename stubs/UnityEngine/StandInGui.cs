// Stand-in only (no Unity counterpart): what OnGUI drew this frame, kept for the host and the tests
// in place of a screen, and the host's button clicks.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class StandIn
	{
		public enum GuiKind
		{
			Label,
			Box,
			Texture,
			Button,
			TextField
		}

		// One GUI call: its kind, rect as given, text or texture, style, and the GUI state at the time.
		public sealed class GuiDraw
		{
			public GuiKind Kind;
			public Rect Rect;
			public string Text;
			public Texture Texture;
			public GUIStyle Style;
			public Color Color;
			public Matrix4x4 Matrix;
			public int Depth;

			public override string ToString()
			{
				return Kind + " " + (Texture != null ? Texture.name : Text) + " " + Rect;
			}
		}

		public static class Gui
		{
			static readonly List<GuiDraw> drawn = new List<GuiDraw>();
			static string nextClick;
			static string click;

			// What the last OnGUI pass drew (this frame's, while it runs), in call order.
			public static IReadOnlyList<GuiDraw> Drawn
			{
				get { return drawn; }
			}

			// Clicks, on the next frame, the first button drawn with this text.
			public static void Click(string buttonText)
			{
				nextClick = buttonText;
			}

			internal static void Record(GuiKind kind, Rect rect, string text, Texture texture, GUIStyle style)
			{
				GuiDraw item = new GuiDraw();
				item.Kind = kind;
				item.Rect = rect;
				item.Text = text;
				item.Texture = texture;
				item.Style = style;
				item.Color = GUI.color;
				item.Matrix = GUI.matrix;
				item.Depth = GUI.depth;
				drawn.Add(item);
			}

			internal static bool TakeClick(string text)
			{
				if (click != null && click == text)
				{
					click = null;
					return true;
				}
				return false;
			}

			// Runs when the stand-in is loaded, so the hooks are there before the first frame.
#pragma warning disable CA2255
			[ModuleInitializer]
#pragma warning restore CA2255
			internal static void Hook()
			{
				FrameStarting += OnFrameStarting;
				GuiPass += OnGuiPass;
				FrameEnded += OnFrameEnded;
				Resetting += OnResetting;
			}

			static void OnFrameStarting()
			{
				click = nextClick;
				nextClick = null;
			}

			static void OnGuiPass()
			{
				drawn.Clear();
				GUI.ResetState();
			}

			static void OnFrameEnded()
			{
				click = null;
			}

			static void OnResetting()
			{
				drawn.Clear();
				click = null;
				nextClick = null;
				GUI.ResetState();
			}
		}
	}
}
