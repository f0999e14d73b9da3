// Stands in for the Unity engine's Animation, AnimationState and AnimationClip, and ParticleSystem:
// nothing moves, they keep which clip plays and each state's settings. There are no
// clip files here: a state is made the first time a clip is named.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default, Once }

	public enum QueueMode { CompleteOthers, PlayNow }

	public sealed class AnimationClip : Object {
	}

	public sealed class AnimationState {
		internal readonly List<Transform> mixing = new List<Transform>();
		public float speed = 1f;
		public int layer;
		public WrapMode wrapMode;

		public void AddMixingTransform (Transform mix) { mixing.Add(mix); }
	}

	public sealed class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string first, playing;

		public void AddClip (AnimationClip clip, string newName) {
			states[newName] = new AnimationState();
			first = first ?? newName;
		}

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState();
				return s;
			}
		}

		// the default clip is the first one added
		public bool Play () { return first != null && Play(first); }

		public bool Play (string clip) {
			playing = clip;
			return true;
		}

		public void Stop () { playing = null; }

		public bool IsPlaying (string clip) { return playing == clip; }

		public void CrossFade (string clip) { Play(clip); }
		public void CrossFade (string clip, float fadeLength) { Play(clip); }

		public void PlayQueued (string clip, QueueMode mode) {
			// clips have no length here and never end, so one waiting for the others starts only
			// when none plays
			if (mode == QueueMode.PlayNow || playing == null)
				playing = clip;
		}

		public void CrossFadeQueued (string clip, float fadeLength) { PlayQueued(clip, QueueMode.CompleteOthers); }
		public void CrossFadeQueued (string clip, float fadeLength, QueueMode mode) { PlayQueued(clip, mode); }
	}

	public sealed class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
	}
}
