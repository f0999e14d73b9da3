// Stands in for the Unity engine's Time: deterministic time that follows the frames (1/60 s each),
// scaled by timeScale; inside FixedUpdate deltaTime is the fixed step of 0.02 s.
namespace UnityEngine {
	public static class Time {
		internal const float fixedStep = 0.02f;
		internal static double now, levelStart;
		internal static int frames;
		internal static float frameDelta;
		internal static bool inFixed;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedStep : frameDelta; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float realtimeSinceStartup { get { return frames / 60f; } }
		public static int frameCount { get { return frames; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }

		internal static void Reset () {
			now = levelStart = 0;
			frames = 0;
			frameDelta = 0f;
			inFixed = false;
			scale = 1f;
		}
	}
}
