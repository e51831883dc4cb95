// Stand-in for Unity (UnityEngine): Time. A frame lasts a fixed 1/60 s (scaled by timeScale), so runs are repeatable; realtimeSinceStartup counts unscaled frames.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => timeScale / 60f;
		public static float unscaledDeltaTime => 1f / 60f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => frameCount / 60f;
	}
}
