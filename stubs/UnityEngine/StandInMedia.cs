// Stand-in only (no Unity counterpart): what the media stand-ins report to the host and the tests,
// here the log of the sounds the game started, since no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class StandIn
	{
		// One sound the game started: which source (null for AudioSource.PlayClipAtPoint), the clip's name, the volume.
		public sealed class StartedSound
		{
			public AudioSource Source;
			public string Clip;
			public float Volume;
			public bool Muted;
			public float Time;

			public override string ToString()
			{
				string by = Source != null ? Source.gameObject.name : "(at a point)";
				return Clip + " by " + by + " at volume " + Volume + (Muted ? " (muted)" : "");
			}
		}

		// Every sound started since the last Reset, in order (Play, PlayDelayed, PlayOneShot, PlayClipAtPoint).
		public static readonly List<StartedSound> SoundsStarted = new List<StartedSound>();

		// The display's modes, smallest first, that Screen.resolutions lists (host settings, kept across Reset).
		public static Resolution[] ScreenResolutions =
		{
			new Resolution { width = 640, height = 480, refreshRate = 60 },
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 }
		};

		static bool mediaHooked = HookMedia();

		static bool HookMedia()
		{
			Resetting += () => SoundsStarted.Clear();
			return true;
		}

		internal static void SoundStarted(AudioSource source, AudioClip clip, float volume, bool muted)
		{
			SoundsStarted.Add(new StartedSound
			{
				Source = source,
				Clip = clip != null ? clip.name : null,
				Volume = volume,
				Muted = muted,
				Time = UnityEngine.Time.time
			});
		}
	}
}
