// Stand-in for Unity's AudioClip: an asset with a name, a length and, when made with Create, the samples
// SetData puts in it (kept in memory, channels interleaved); a blank placeholder (as Resources makes for
// missing sound files) lasts one second at 44100 samples a second and holds no samples.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		int samplesCount = 44100;
		int channelsCount = 1;
		int frequencyValue = 44100;
		// The clip's sample frames, channels interleaved; null for a placeholder.
		float[] data;

		public AudioClip()
		{
		}

		// Stand-in only: a placeholder clip of the given length, for the host and the tests.
		public AudioClip(string name, float length)
		{
			this.name = name;
			samplesCount = (int)Math.Round(length * frequencyValue);
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samplesCount = lengthSamples;
			clip.channelsCount = channels;
			clip.frequencyValue = frequency;
			clip.data = new float[lengthSamples * channels];
			return clip;
		}

		public float length
		{
			get { return (float)samplesCount / frequencyValue; }
		}

		public int samples
		{
			get { return samplesCount; }
		}

		public int channels
		{
			get { return channelsCount; }
		}

		public int frequency
		{
			get { return frequencyValue; }
		}

		// As in Unity, the data (channels interleaved) goes in from the sample frame offsetSamples on,
		// wrapping round to the clip's start; a clip without samples takes none.
		public bool SetData(float[] data, int offsetSamples)
		{
			if (this.data == null)
			{
				return false;
			}
			for (int i = 0; i < data.Length; i++)
			{
				this.data[(offsetSamples * channelsCount + i) % this.data.Length] = data[i];
			}
			return true;
		}

		// As in Unity, fills data with the clip's samples from the sample frame offsetSamples on,
		// wrapping round to the clip's start; a clip without samples gives none.
		public bool GetData(float[] data, int offsetSamples)
		{
			if (this.data == null)
			{
				return false;
			}
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = this.data[(offsetSamples * channelsCount + i) % this.data.Length];
			}
			return true;
		}
	}
}
