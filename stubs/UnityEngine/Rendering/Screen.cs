// Stand-in for UnityEngine's Screen, Resolution, FullScreenMode and QualitySettings (Unity not
// available here): a 1920x1080 screen and the settings read back as written.
namespace UnityEngine
{
	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		static Screen() { StandIn.Engine.Resetting += Reset; }

		static void Reset()
		{
			width = 1920;
			height = 1080;
			fullScreen = true;
		}

		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

		/// <summary>
		/// The change takes effect at once here, unlike Unity, which switches when the current
		/// frame ends; preferredRefreshRate is ignored.
		/// </summary>
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreenMode != FullScreenMode.Windowed;
		}
	}

	public static class QualitySettings
	{
		static int level = 2;

		static QualitySettings() { StandIn.Engine.Resetting += () => level = 2; }

		public static string[] names => new[] { "Low", "Medium", "High" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
	}
}
