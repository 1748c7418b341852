// Stand-in for Unity's Animator: only its name hashing is used (a CRC-32 of the name, as a stable id);
// no animator state machine is run.
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public static int StringToHash(string name)
		{
			return (int)Texture2D.Crc32(Encoding.UTF8.GetBytes(name ?? ""));
		}
	}
}
