// Stand-in for Unity's Light and Flare: a light holds its intensity, colour and flare; nothing is lit.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
		public Flare flare;
	}

	public sealed class Flare : Object
	{
	}
}
