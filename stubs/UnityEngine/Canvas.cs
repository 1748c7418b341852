// Stand-in for Unity's Canvas: the root of a UI tree; nothing is rendered.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
