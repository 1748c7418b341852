// Stand-in for Unity's ParticleSystem: holds its settings and plays in game time: it emits for its
// duration (or until stopped when looping) and has live particles until startLifetime after its last
// emission; no particles are simulated or drawn.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct Burst
		{
			public float probability;
			public int cycleCount;
		}

		// The emission settings, read and written through the system, as in Unity.
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public int burstCount
			{
				get { return system.bursts.Length; }
			}

			public Burst GetBurst(int index)
			{
				return system.bursts[index];
			}

			public void SetBurst(int index, Burst burst)
			{
				system.bursts[index] = burst;
			}
		}

		Burst[] bursts = new Burst[0];

		// Playback (not copied by Instantiate) on the system's own clock (game time times playbackSpeed, still while paused).
		[NonSerialized] bool emitting;
		[NonSerialized] bool stopped = true;
		[NonSerialized] bool paused;
		[NonSerialized] float clock;
		[NonSerialized] float emitStart;
		[NonSerialized] float particlesEnd;
		[NonSerialized] float accountedTime;

		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public Color startColor = Color.white;
		public float emissionRate = 10f;
		public float playbackSpeed = 1f;

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public bool isPlaying
		{
			get
			{
				Advance();
				return !paused && (emitting || !stopped && clock < particlesEnd);
			}
		}

		public void Play()
		{
			Advance();
			if (paused)
			{
				paused = false;
				return;
			}
			if (!emitting)
			{
				emitting = true;
				stopped = false;
				emitStart = clock;
			}
		}

		public void Stop()
		{
			Advance();
			emitting = false;
			stopped = true;
			paused = false;
		}

		public void Pause()
		{
			Advance();
			paused = emitting || clock < particlesEnd;
		}

		public void Clear()
		{
			Advance();
			particlesEnd = clock;
		}

		public bool IsAlive()
		{
			Advance();
			return emitting || clock < particlesEnd;
		}

		void Advance()
		{
			float now = UnityEngine.Time.time;
			if (now <= accountedTime)
			{
				return;
			}
			float passed = (now - accountedTime) * Math.Max(playbackSpeed, 0f);
			accountedTime = now;
			if (paused)
			{
				return;
			}
			clock += passed;
			if (!emitting)
			{
				return;
			}
			float emittedUntil = clock;
			if (!loop && clock - emitStart >= duration)
			{
				emittedUntil = emitStart + duration;
				emitting = false;
			}
			if (emissionRate > 0f || bursts.Length > 0)
			{
				particlesEnd = Math.Max(particlesEnd, emittedUntil + startLifetime);
			}
		}

		void OnEnable()
		{
			accountedTime = UnityEngine.Time.time;
			if (playOnAwake)
			{
				Play();
			}
		}

		// As in Unity, a system on an object made inactive stops and loses its particles.
		void OnDisable()
		{
			Stop();
			Clear();
		}
	}
}
