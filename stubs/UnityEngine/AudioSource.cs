// Stand-in for Unity's AudioSource: holds its settings; a clip "plays" for its length in game time
// (scaled by pitch, looped until stopped) and every sound started goes to StandIn.SoundsStarted; no sound is made.
// GetSpectrumData reads the clip's samples at the play position (a plain DFT) instead of what is heard.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public enum FFTWindow
	{
		Rectangular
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
			get { return clip != null ? (int)(time * clip.frequency) : 0; }
			set { time = clip != null ? (float)value / clip.frequency : 0f; }
		}

		// Unity: the magnitude spectrum of what the source plays now, in samples.Length bins. Here: a plain
		// DFT of the 2 * samples.Length sample frames of the clip's channel centred on the play position
		// (wrapping round the clip's ends when it loops, silent past them when not), each bin's magnitude
		// times 2 / that window's size. All zeros while nothing sounds (stopped, paused, or waiting on
		// PlayDelayed) or when the clip holds no samples; volume and mute don't change it.
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
			Advance();
			if (!playing || paused || delay > 0f || clip == null)
			{
				return;
			}
			int size = samples.Length * 2;
			int first = (int)(position * clip.frequency) - samples.Length;
			int start = first % clip.samples;
			float[] frames = new float[size * clip.channels];
			if (!clip.GetData(frames, start < 0 ? start + clip.samples : start))
			{
				return;
			}
			double[] cos = new double[size];
			double[] sin = new double[size];
			for (int m = 0; m < size; m++)
			{
				cos[m] = Math.Cos(2.0 * Math.PI * m / size);
				sin[m] = Math.Sin(2.0 * Math.PI * m / size);
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0.0;
				double im = 0.0;
				// The angle of frame n at bin k is 2 pi k n / size, its step k.
				int turn = 0;
				for (int n = 0; n < size; n++)
				{
					float x = loop || (first + n >= 0 && first + n < clip.samples) ? frames[n * clip.channels + channel] : 0f;
					re += x * cos[turn];
					im -= x * sin[turn];
					turn = (turn + k) & (size - 1);
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) * 2.0 / size);
			}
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
