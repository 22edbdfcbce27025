// Stand-in for UnityEngine.Application.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor = false;
		public static string dataPath = Environment.CurrentDirectory;
		public static string persistentDataPath = Environment.CurrentDirectory;
		public static int targetFrameRate = 50;
		public static bool runInBackground;
		public static void Quit() { EngineLoop.QuitRequested = true; }
		/// <summary>
		/// Here the address is only printed; Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}
}
