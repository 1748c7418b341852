/*
 * Beat detector that sits on a beat source (the music box's BeatSoul, tagged BeatBox, or a
 * minigame's music box). Beated turns true on each beat of the source's playing clip and stays
 * true for BeatDuration seconds, unless a caller clears it first (KillBeat).
 * On this build the audio source gives no samples, so the spectrum is not read: the beat clip is
 * taken as the metronome it is, with its click at the clip's start, so a beat falls each time the
 * playing clip starts or comes round again (one beat per clip length, looped). NumberOfBands,
 * ComplexCompuation and Allegrante tune the spectrum reading and are kept for the callers, but do
 * not move the beats here. Mute and volume don't matter: the muted lead source of the skating
 * minigame is read like any other. While the source is not playing no beat falls, and one already
 * falling still ends after BeatDuration.
 */
using UnityEngine;

public class SpectrumDetektor : MonoBehaviour
{
	public bool Beated;

	public int NumberOfBands;
	public float BeatDuration;
	public float Allegrante;
	public bool ComplexCompuation;
	/// <summary>
	/// When set, each burst note clears Beated (Explore_Movement), so one beat serves one note.
	/// </summary>
	public bool KillBeat;

	private AudioSource Souler;
	private bool WasPlaying;
	private float LastPos;
	private float BeatEndTime;

	void Awake()
	{
		Souler = GetComponent<AudioSource>();
	}

	void Update()
	{
		BeatCheckM();
	}

	void BeatCheckM()
	{
		if (Souler == null)
		{
			Souler = GetComponent<AudioSource>();
		}

		if (Souler == null || Souler.clip == null || !Souler.isPlaying)
		{
			WasPlaying = false;
			if (Beated && Time.time >= BeatEndTime)
			{
				Beated = false;
			}
			return;
		}

		float Pos = Souler.time;

		// The click sits at the clip's start: a fresh start hears it while still inside the beat
		// window, and a loop (or a rewind) hears it when the position jumps back.
		bool Clicked = false;
		if (!WasPlaying)
		{
			if (Pos <= BeatDuration)
			{
				Clicked = true;
			}
		}
		else if (Pos < LastPos)
		{
			Clicked = true;
		}

		WasPlaying = true;
		LastPos = Pos;

		if (Clicked)
		{
			Beated = true;
			BeatEndTime = Time.time + BeatDuration;
		}
		else if (Beated && Time.time >= BeatEndTime)
		{
			Beated = false;
		}
	}
}
