// Stands in for the Unity engine's MonoBehaviour, Coroutine and yield instructions (WaitForSeconds,
// WaitForFixedUpdate, WaitForEndOfFrame): a script whose messages (Awake, Start, Update...) the
// engine finds by name, with coroutines and repeated invokes.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine co = new Coroutine(this, routine);
			// On an inactive or destroyed object, the coroutine is marked done and never runs, and
			// no message is given. Unity also refuses to start it but logs an error.
			if (gameObject.activeInHierarchy && !destroyed) {
				Engine.coroutines.Add(co);
				Engine.Resume(co);
			} else {
				co.done = true;
			}
			return co;
		}

		public void StopAllCoroutines () {
			foreach (Coroutine co in Engine.coroutines)
				if (co.owner == this)
					co.done = true;
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction {
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}
	}
}
