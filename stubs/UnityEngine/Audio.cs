// Stands in for the Unity engine's AudioSource, AudioClip and AudioListener: nothing is heard, the
// sources keep their clip, volume, loop and whether they play.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1f;
	}
}
