// Stands in for the Unity engine's Mathf: the float helpers the scripts call.
using System;

namespace UnityEngine {
	public static class Mathf {
		public static float Max (float a, float b) { return Math.Max(a, b); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
		internal static float Clamp01 (float t) { return t < 0f ? 0f : t > 1f ? 1f : t; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}
}
