// Stands in for the Unity engine's Screen: a landscape screen of 1280 by 720 pixels.
namespace UnityEngine {
	public enum ScreenOrientation { AutoRotation }

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}
}
