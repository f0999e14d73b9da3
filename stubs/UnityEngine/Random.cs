// Stands in for the Unity engine's Random: a seeded generator, reseeded by Engine.Reset, so every
// run repeats exactly.
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random(0);

		internal static void Reseed () { rng = new System.Random(0); }

		// the top is excluded; an empty range gives min
		public static int Range (int min, int max) { return max <= min ? min : rng.Next(min, max); }

		// both ends included
		public static float Range (float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
