// Stand-in for the Unity engine: Debug, whose log goes to the console, one line per entry
// ("[Log] ...", "[Warning] ...", "[Error] ...", "[Exception] ...").
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception", exception);
		}

		private static void Write(string kind, object message)
		{
			string lText = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine("[" + kind + "] " + lText.Replace("\r", "").Replace("\n", " | "));
		}
	}
}
