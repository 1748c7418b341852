// Stand-in for Unity's PhysicMaterial: an asset a collider holds; it changes nothing, as no
// contacts are solved.
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}
}
