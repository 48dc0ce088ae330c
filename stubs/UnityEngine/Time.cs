// Stand-in for the Unity engine (UnityEngine): the clock. PlayerLoop.Step moves it by 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		static double s_time, s_real;
		static float s_timeScale = 1f;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_real; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
		internal static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = (1f / 60f) * s_timeScale;
			s_time += deltaTime;
			// Real time advances a fixed 1/60 s per step here, unlike Unity, where it follows the
			// wall clock.
			s_real += 1.0 / 60.0;
			frameCount++;
		}

		internal static void Reset()
		{
			s_time = s_real = 0.0;
			s_timeScale = 1f;
			deltaTime = 0f;
			frameCount = 0;
		}
	}
}
