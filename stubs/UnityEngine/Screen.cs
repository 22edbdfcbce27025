// Stand-in for UnityEngine.Screen: the 480x320 phone screen the game was laid out for.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
		public static float dpi = 163f;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}
}
