// Stand-in for Unity's old Input class and KeyCode: the scripts name them only as types (the game
// reads input through the Input System), so they hold nothing.
namespace UnityEngine
{
	public class Input
	{
	}

	public enum KeyCode
	{
		None = 0
	}
}
