// Stand-in for UnityEngine.Time (Unity is not available here): every value comes from the frames the stand-in
// loop (StandIn.Engine.Step) has advanced; realtime is the unscaled time of those frames, not the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaledNow, fixedNow, levelLoadTime;
		internal static float frameDelta, unscaledFrameDelta;
		internal static bool inFixed;

		/// <summary>Scaled time; during FixedUpdate, the fixed time, as in Unity.</summary>
		public static float time => (float)(inFixed ? fixedNow : now);
		public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
		public static float unscaledDeltaTime => unscaledFrameDelta;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)unscaledNow;
		public static float timeSinceLevelLoad => (float)(now - levelLoadTime);
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledFrameDelta = dt;
			unscaledNow += dt;
			frameDelta = dt * timeScale;
			now += frameDelta;
		}

		internal static void ResetState()
		{
			now = unscaledNow = fixedNow = levelLoadTime = 0;
			frameDelta = unscaledFrameDelta = 0f;
			inFixed = false;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
