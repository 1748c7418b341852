// Stand-in for Unity's AudioListener: a component that can be enabled or disabled; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
	}
}
