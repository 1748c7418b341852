// Stand-in for Unity's AudioClip: an asset with a name and a length in seconds, no samples; a blank
// placeholder (as Resources makes for missing sound files) lasts one second.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Samples a second, to turn AudioSource.timeSamples into seconds.
		internal const int Frequency = 44100;

		float lengthSeconds = 1f;

		public AudioClip()
		{
		}

		// Stand-in only: a clip of the given length, for the host and the tests.
		public AudioClip(string name, float length)
		{
			this.name = name;
			lengthSeconds = length;
		}

		public float length
		{
			get { return lengthSeconds; }
		}
	}
}
