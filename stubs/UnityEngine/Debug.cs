// Stand-in for UnityEngine.Debug (Unity engine): the log goes to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}
	}
}
