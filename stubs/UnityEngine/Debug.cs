// Stand-in for the Unity engine's Debug (not the engine's code): log lines go to the console.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine(Text(message)); }

		private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
