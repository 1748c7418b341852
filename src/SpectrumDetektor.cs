/*
 * Beat detector that sits on a beat source (the music box's BeatSoul, tagged BeatBox, or a
 * minigame's music box). Each frame it reads the source's spectrum and splits it into
 * NumberOfBands equal bands; a beat falls when a band's energy rises above its average over the
 * last HistoryLength frames (about a second) times a sensitivity: Allegrante as given, or, with
 * ComplexCompuation, one worked out from the variance of those energies (steady music asks for
 * a bigger jump than busy music). A beat falls as the energy rises above that line, not again
 * until it has dropped below. Beated then stays true for BeatDuration seconds, unless a caller
 * clears it first (KillBeat). Mute and volume don't matter: the muted lead source of the skating
 * minigame is read like any other. A stopped or silent source makes no beats, and one already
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

	private const int HistoryLength = 60;

	private AudioSource Souler;
	// 512 bins come from the last 1024 samples, 23 ms at 44.1 kHz: longer than a frame, so no click
	// slips between two reads.
	private float[] Spectrum = new float[512];
	// Each band's energies of the last HistoryLength frames, written round at HistoryPos.
	private float[,] History;
	private int HistoryPos;
	private bool WasAbove;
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
		Souler.GetSpectrumData(Spectrum, 0, FFTWindow.Rectangular);

		// The callers set the bands per song, so the history starts over when they change.
		if (History == null || History.GetLength(0) != NumberOfBands)
		{
			History = new float[NumberOfBands, HistoryLength];
			HistoryPos = 0;
		}

		bool Above = false;
		for (int Band = 0; Band < NumberOfBands; Band++)
		{
			int Width = Spectrum.Length / NumberOfBands;
			float Energy = 0f;
			for (int i = Band * Width; i < (Band + 1) * Width; i++)
			{
				Energy += Spectrum[i] * Spectrum[i];
			}

			float Average = 0f;
			for (int h = 0; h < HistoryLength; h++)
			{
				Average += History[Band, h];
			}
			Average /= HistoryLength;

			float Sensitivity = Allegrante;
			if (ComplexCompuation)
			{
				float Variance = 0f;
				for (int h = 0; h < HistoryLength; h++)
				{
					Variance += (History[Band, h] - Average) * (History[Band, h] - Average);
				}
				Variance /= HistoryLength;
				// 1.51 for steady energies, lower as they vary more.
				Sensitivity = -0.0025714f * Variance + 1.5142857f;
			}

			if (Energy > Sensitivity * Average)
			{
				Above = true;
			}
			History[Band, HistoryPos] = Energy;
		}
		HistoryPos = (HistoryPos + 1) % HistoryLength;

		if (Above && !WasAbove)
		{
			Beated = true;
			BeatEndTime = Time.time + BeatDuration;
		}
		else if (Beated && Time.time >= BeatEndTime)
		{
			Beated = false;
		}
		WasAbove = Above;
	}
}
