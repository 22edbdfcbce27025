// Stand-in for UnityEngine.Debug: messages print as they happen.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// Where the log goes; the player prints it, tests may read it.
		public static Action<string> Sink = Console.WriteLine;
		/// <summary>
		/// Always true here; in Unity it is true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Sink(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Sink("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Sink("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Sink("Exception: " + e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}
