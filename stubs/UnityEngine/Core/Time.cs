// Plain stand-in for the Unity engine: Time, advanced by Engine.Frame (0.02 s per frame, scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;
		public static float time => (float)clock;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount;

		/// <summary>Whether game time has come to t (tolerant of float rounding).</summary>
		internal static bool Reached(float t) => clock >= t - 1e-4;
	}
}
