// Stand-in for Unity's joints: components that hold their settings; nothing is jointed.
namespace UnityEngine
{
	public class FixedJoint : Component
	{
	}

	public class HingeJoint : Component
	{
		public bool useSpring { get; set; }
	}
}
