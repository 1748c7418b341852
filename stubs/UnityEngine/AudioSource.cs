// Stand-in for Unity's AudioSource: holds its settings; a clip "plays" for its length in game time
// (scaled by pitch, looped until stopped) and every sound started goes to StandIn.SoundsStarted; no sound is made.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioSource : Behaviour
	{
		float volumeValue = 1f;
		float pitchValue = 1f;
		float spatialBlendValue;
		int priorityValue = 128;

		// Playback (not copied by Instantiate): the clip's position (seconds), whether it plays or is paused,
		// a delay still to wait, the time the one-shots still sound, and the game time last accounted for.
		[NonSerialized] bool playing;
		[NonSerialized] bool paused;
		[NonSerialized] float position;
		[NonSerialized] float delay;
		[NonSerialized] float oneShotsLeft;
		[NonSerialized] float accountedTime;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool bypassEffects;
		public bool bypassListenerEffects;
		public bool bypassReverbZones;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Mathf.Clamp01(value); }
		}

		public float pitch
		{
			get { return pitchValue; }
			set { pitchValue = Mathf.Clamp(value, -3f, 3f); }
		}

		public float spatialBlend
		{
			get { return spatialBlendValue; }
			set { spatialBlendValue = Mathf.Clamp01(value); }
		}

		public int priority
		{
			get { return priorityValue; }
			set { priorityValue = Mathf.Clamp(value, 0, 256); }
		}

		public bool isPlaying
		{
			get
			{
				Advance();
				return (playing && !paused) || oneShotsLeft > 0f;
			}
		}

		public float time
		{
			get
			{
				Advance();
				return position;
			}
			set
			{
				Advance();
				position = clip != null ? Mathf.Clamp(value, 0f, clip.length) : 0f;
			}
		}

		public int timeSamples
		{
			get { return (int)(time * AudioClip.Frequency); }
			set { time = (float)value / AudioClip.Frequency; }
		}

		public void Play()
		{
			Begin(0f);
		}

		public void PlayDelayed(float delay)
		{
			Begin(Math.Max(0f, delay));
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogError("PlayOneShot was called with a null AudioClip.");
				return;
			}
			if (!CanPlay())
			{
				return;
			}
			Advance();
			oneShotsLeft = Math.Max(oneShotsLeft, clip.length / Speed());
			StandIn.SoundStarted(this, clip, volumeValue * volumeScale, mute);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null)
			{
				StandIn.SoundStarted(null, clip, volume, false);
			}
		}

		public void Stop()
		{
			Advance();
			playing = false;
			paused = false;
			position = 0f;
			delay = 0f;
			oneShotsLeft = 0f;
		}

		public void Pause()
		{
			Advance();
			paused = playing;
		}

		void Begin(float wait)
		{
			if (!CanPlay())
			{
				return;
			}
			Advance();
			if (playing && !paused)
			{
				position = 0f;
			}
			playing = clip != null;
			paused = false;
			delay = wait;
			if (clip != null)
			{
				StandIn.SoundStarted(this, clip, volumeValue, mute);
			}
		}

		// As in Unity, a source on an inactive object or a disabled source does not play.
		bool CanPlay()
		{
			if (!enabled || !gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}

		float Speed()
		{
			return Math.Max(Math.Abs(pitchValue), 0.01f);
		}

		// Moves playback on by the game time passed since it was last accounted for.
		void Advance()
		{
			float now = UnityEngine.Time.time;
			if (now <= accountedTime)
			{
				return;
			}
			float passed = now - accountedTime;
			accountedTime = now;
			oneShotsLeft = Math.Max(0f, oneShotsLeft - passed);
			if (!playing || paused)
			{
				return;
			}
			if (delay > 0f)
			{
				float waited = Math.Min(delay, passed);
				delay -= waited;
				passed -= waited;
			}
			if (clip == null)
			{
				playing = false;
				position = 0f;
				return;
			}
			position += passed * Speed();
			float length = clip.length;
			if (position >= length)
			{
				if (loop && length > 0f)
				{
					position %= length;
				}
				else
				{
					playing = false;
					position = 0f;
				}
			}
		}

		void OnEnable()
		{
			accountedTime = UnityEngine.Time.time;
			if (playOnAwake && clip != null)
			{
				Play();
			}
		}

		void OnDisable()
		{
			Stop();
		}
	}
}
