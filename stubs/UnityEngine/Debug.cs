// Stand-in for Unity's Debug: messages go to StandIn.LogWriter when the host sets one (quiet otherwise);
// errors and exceptions are also kept in StandIn.Errors for the host and tests to read.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			StandIn.LogWriter?.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			StandIn.LogWriter?.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			StandIn.Errors.Add(message == null ? "Null" : message.ToString());
			StandIn.LogWriter?.WriteLine("Error: " + message);
		}

		internal static void LogException(Exception exception)
		{
			LogError(exception);
		}
	}
}
