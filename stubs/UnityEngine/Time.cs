// Stand-in for UnityEngine.Time: game time runs by timeScale; the frame loop still runs at 0.
namespace UnityEngine
{
	public static class Time
	{
		static float gameTime, frameDelta, realTime;
		static float scale = 1f;
		internal static bool inFixedStep;
		public static float time { get { return gameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return realTime; } }
		public static float timeSinceLevelLoad { get { return gameTime; } }
		public static float fixedTime { get { return gameTime; } }
		/// <summary>
		/// Unity smooths this over frames; this stub returns the unsmoothed scaled frame delta.
		/// </summary>
		public static float smoothDeltaTime { get { return frameDelta; } }

		internal static void BeginFrame(float realDelta)
		{
			realTime += realDelta;
			frameDelta = realDelta * scale;
			gameTime += frameDelta;
			frameCount++;
		}
		internal static void Reset() { gameTime = frameDelta = realTime = 0f; scale = 1f; frameCount = 0; fixedDeltaTime = 0.02f; }
	}
}
