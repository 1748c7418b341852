// Stand-in for Unity Analytics: holds the two switches the scripts turn off; nothing is sent.
namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static bool enabled { get; set; } = true;
		public static bool deviceStatsEnabled { get; set; } = true;
	}
}
