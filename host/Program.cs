/*
 * The start: does for the game what Unity's player would. It builds the first scene, runs the loop at
 * the game's 60 frames a second in real time, presses the keys read from standard input (one key name
 * a line, each held for one frame) and prints what the game shows: the scene loaded, what OnGUI draws
 * and the UI texts on screen (once they have stayed a fifth of a second, or each second while they keep
 * changing), the sounds started. It stops when the game quits or, once the input has
 * ended, when the game has gone quiet. PlayerPrefs and the save file are kept in --data DIR (default:
 * the working directory), so a second run goes on from the first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const float FrameTime = 1f / 60f;
	// Once the input has ended: stop after this long without anything new shown, or at the latest after MaxTail.
	const float QuietTime = 3f;
	const float MaxTail = 30f;

	static readonly ConcurrentQueue<string> KeyNames = new ConcurrentQueue<string>();
	static volatile bool InputEnded;

	static string ShownScene;
	static string ShownScreen = "";
	// The screen as last drawn, and for how many frames it has stayed so. A screen is printed once it has
	// stayed for SettleFrames, or, while it keeps changing, every BusyFrames, so that text typed letter
	// by letter and cycling icons do not print a line a frame.
	static string DrawnScreen = "";
	static int DrawnFrames;
	static int FramesSincePrint;
	const int SettleFrames = 12;
	const int BusyFrames = 60;
	static int SoundsShown;
	static int ErrorsShown;
	static readonly HashSet<string> ErrorsSeen = new HashSet<string>();

	public static int Main(string[] args)
	{
		string Data = Directory.GetCurrentDirectory();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
			{
				Data = args[++i];
			}
			else
			{
				Console.Error.WriteLine("usage: dotnet run --project host [-- --data DIR]   (key names on standard input, one a line)");
				return 2;
			}
		}
		Scenes.Register(Data);
		Scenes.LoadFirst();

		Thread Reader = new Thread(ReadKeys);
		Reader.IsBackground = true;
		Reader.Start();

		Stopwatch Clock = Stopwatch.StartNew();
		long Frame = 0;
		bool KeyUpFrame = false;
		float Tail = 0f;
		float Quiet = 0f;
		while (!StandIn.QuitRequested)
		{
			// A key goes down for one frame and up the next, so two presses always have a frame between them.
			Key? Pressed = null;
			if (!KeyUpFrame && KeyNames.TryDequeue(out string Name))
			{
				if (TryKey(Name, out Key Found))
				{
					Pressed = Found;
					StandIn.Keys.Press(Found);
				}
				else
				{
					Console.Error.WriteLine("unknown key: " + Name);
				}
			}
			KeyUpFrame = false;
			StandIn.Step(FrameTime);
			if (Pressed != null)
			{
				StandIn.Keys.Release(Pressed.Value);
				KeyUpFrame = true;
			}

			bool Changed = Report();
			if (InputEnded && KeyNames.IsEmpty && !KeyUpFrame)
			{
				Tail += FrameTime;
				Quiet = Changed ? 0f : Quiet + FrameTime;
				if (Quiet >= QuietTime || Tail >= MaxTail)
				{
					break;
				}
			}

			Frame++;
			int Ahead = (int)(Frame * FrameTime * 1000f - Clock.ElapsedMilliseconds);
			if (Ahead > 0)
			{
				Thread.Sleep(Ahead);
			}
		}
		Report();
		// The player saves PlayerPrefs when the game closes.
		PlayerPrefs.Save();
		Console.WriteLine(StandIn.QuitRequested ? "(the game quit)" : "(end of input)");
		return 0;
	}

	static void ReadKeys()
	{
		string Line;
		while ((Line = Console.ReadLine()) != null)
		{
			Line = Line.Trim();
			if (Line.Length > 0)
			{
				KeyNames.Enqueue(Line);
			}
		}
		InputEnded = true;
	}

	// enter, up, down, left, right, escape, backspace, space, tab, a letter or a digit; else any Key name.
	static bool TryKey(string Name, out Key Found)
	{
		switch (Name.ToLowerInvariant())
		{
			case "up":
				Found = Key.UpArrow;
				return true;
			case "down":
				Found = Key.DownArrow;
				return true;
			case "left":
				Found = Key.LeftArrow;
				return true;
			case "right":
				Found = Key.RightArrow;
				return true;
		}
		if (Name.Length == 1 && char.IsDigit(Name[0]))
		{
			Name = "Digit" + Name;
		}
		return Enum.TryParse(Name, true, out Found) && Enum.IsDefined(Found);
	}

	// Prints what changed since the last frame; true when something did.
	static bool Report()
	{
		bool Changed = false;
		string Scene = SceneManager.GetActiveScene().name;
		if (Scene != ShownScene)
		{
			ShownScene = Scene;
			Say("scene: " + Scene + (Application.CanStreamedLevelBeLoaded(Scene) ? "" : " (no builder: loaded empty)"));
			Changed = true;
		}
		string Screen = Shown();
		if (Screen != DrawnScreen)
		{
			DrawnScreen = Screen;
			DrawnFrames = 0;
			Changed = true;
		}
		else
		{
			DrawnFrames++;
		}
		FramesSincePrint++;
		if (Screen != ShownScreen && (DrawnFrames >= SettleFrames || FramesSincePrint >= BusyFrames))
		{
			ShownScreen = Screen;
			FramesSincePrint = 0;
			Say("shows: " + (Screen.Length > 0 ? Screen : "(nothing)"));
		}
		for (; SoundsShown < StandIn.SoundsStarted.Count; SoundsShown++)
		{
			Say("sound: " + StandIn.SoundsStarted[SoundsShown]);
			Changed = true;
		}
		for (; ErrorsShown < StandIn.Errors.Count; ErrorsShown++)
		{
			string Error = StandIn.Errors[ErrorsShown];
			if (ErrorsSeen.Add(Error))
			{
				Console.Error.WriteLine("error: " + Error);
			}
		}
		return Changed;
	}

	// What the last OnGUI pass drew and can be seen (not fully transparent): texts, and pictures by name
	// in brackets; the outline copies of a text are shown once. Then the texts of the active UI Text
	// components that can be seen.
	public static string Shown()
	{
		List<string> Items = new List<string>();
		foreach (StandIn.GuiDraw Draw in StandIn.Gui.Drawn)
		{
			if (Draw.Color.a <= 0f)
			{
				continue;
			}
			string Item = Draw.Kind == StandIn.GuiKind.Texture ? (Draw.Texture != null ? "[" + Draw.Texture.name + "]" : null) : Draw.Text;
			if (!string.IsNullOrWhiteSpace(Item) && !Items.Contains(Item))
			{
				Items.Add(Item);
			}
		}
		foreach (Text Label in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
		{
			if (Label.enabled && Label.color.a > 0f && !string.IsNullOrWhiteSpace(Label.text) && !Items.Contains(Label.text))
			{
				Items.Add(Label.text);
			}
		}
		return string.Join(" | ", Items);
	}

	static void Say(string Line)
	{
		Console.WriteLine(Time.time.ToString("0.00").PadLeft(7) + "  " + Line);
	}
}
