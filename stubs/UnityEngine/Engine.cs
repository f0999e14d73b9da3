// Stands in for the Unity engine's player loop and scene manager: the driver the host and the tests
// use to load scenes, run frames, inject pauses and read what the game prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal sealed class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal double next;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static readonly List<MonoBehaviour> built = new List<MonoBehaviour>();
		static bool building;
		static double fixedTime;

		public static TextWriter Output = Console.Out;

		public static bool QuitRequested { get; internal set; }

		public static string PrefsPath {
			get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "prefs.txt"); }
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(go => go.inScene).ToArray(); } }

		public static void Print (string line) { Output.WriteLine(line); }

		public static string PathOf (GameObject go) {
			Transform p = go.transform.parent;
			return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
		}

		// the last run ends as the engine's does on quitting (OnDisable, OnDestroy), then all is new
		public static void Reset () {
			building = false;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			loads.Clear();
			scenes.Clear();
			built.Clear();
			fixedTime = 0;
			QuitRequested = false;
			Application.loadedLevel = 0;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Debug.lines.Clear();
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			PlayerPrefs.Load();
			Random.Reseed();
		}

		public static void RegisterScene (int index, Action builder) { scenes[index] = builder; }

		public static void Start () { Load(0); }

		public static GameObject Prefab (string name) {
			return new GameObject(name) { prefab = true };
		}

		public static void ApplicationPause (bool paused) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationPause", paused);
		}

		public static void Run (float seconds) {
			// Every frame here lasts exactly 1/60 second times timeScale, while Unity measures
			// deltaTime from each real frame. Run(0.5f) steps ceil(30 - 0.001) = 30 frames, and
			// the small subtraction keeps a float product just above a whole number from adding
			// one frame.
			int frames = (int)Math.Ceiling(seconds * 60f - 0.001f);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		// one frame: fixed steps, Start, Update, coroutines, invokes, LateUpdate, end of frame,
		// destroys, a pending scene load
		public static void Step () {
			Input.NextFrame();
			Debug.lines.Clear();
			Time.frames++;
			Time.frameDelta = Time.timeScale / 60f;
			Time.now += Time.frameDelta;
			StartAll();
			// As many fixed steps run as the frame's scaled time covers, with no cap, whereas
			// Unity limits this catch-up by its maximum allowed timestep.
			while (fixedTime + Time.fixedStep <= Time.now + 1e-6) {
				fixedTime += Time.fixedStep;
				Time.inFixed = true;
				SendAll("FixedUpdate");
				Physics.Step();
				ResumeAll(co => co.wait is WaitForFixedUpdate);
				Time.inFixed = false;
			}
			StartAll();
			SendAll("Update");
			ResumeAll(Ready);
			foreach (Invocation inv in invokes.ToArray())
				while (!inv.owner.destroyed && Time.now + 1e-6 >= inv.next) {
					Call(inv.owner, inv.method);
					inv.next += inv.rate;
				}
			SendAll("LateUpdate");
			ResumeAll(co => co.wait is WaitForEndOfFrame);
			DestroyQueued();
			// A load asked through LoadLevelAsync finishes at the end of the frame it was queued
			// in, as LoadLevel does, while Unity's asynchronous loads finish only in later frames.
			while (loads.Count > 0 && loads[0].allowSceneActivation) {
				AsyncOperation op = loads[0];
				loads.RemoveAt(0);
				Load(op.level);
				op.isDone = true;
			}
		}

		static void Load (int index) {
			Action builder;
			if (!scenes.TryGetValue(index, out builder)) {
				Print("scene " + index + " is not built here");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept)
					DestroyNow(go);
			Cleanup();
			Application.loadedLevel = index;
			Time.levelStart = Time.now;
			Print("loaded scene " + index);
			building = true;
			try {
				builder();
			} finally {
				building = false;
			}
			MonoBehaviour[] added = built.ToArray();
			built.Clear();
			foreach (MonoBehaviour b in added) {
				if (!b.destroyed && !b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (MonoBehaviour b in added)
				Refresh(b);
		}

		internal static void Added (Component c) {
			if (c is Collider)
				Physics.colliders.Add((Collider)c);
			if (c is Rigidbody)
				Physics.bodies.Add((Rigidbody)c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			behaviours.Add(b);
			if (building)
				built.Add(b);
			else
				Refresh(b);
		}

		internal static void Refresh (GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Refresh((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		// brings a behaviour's messages in line with its state: Awake when first active, OnEnable and
		// OnDisable as it becomes live or stops being live; deactivating stops its coroutines
		internal static void Refresh (MonoBehaviour b) {
			if (building || b.destroyed)
				return;
			bool active = b.gameObject.inScene && b.gameObject.activeInHierarchy;
			if (active && !b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			bool live = active && b.enabledValue && !b.destroyed;
			if (live && !b.live) {
				b.live = true;
				Call(b, "OnEnable");
			} else if (!live && b.live) {
				b.live = false;
				Call(b, "OnDisable");
			}
			if (!active)
				foreach (Coroutine co in coroutines)
					if (co.owner == b)
						co.done = true;
		}

		static void StartAll () {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.live || b.started || b.destroyed)
					continue;
				b.started = true;
				IEnumerator routine = Call(b, "Start") as IEnumerator;
				if (routine != null)
					b.StartCoroutine(routine);
			}
		}

		static void SendAll (string message) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed && Method(b.GetType(), message) != null)
					Call(b, message);
		}

		// a message to every behaviour of the object, enabled or not, as the engine sends collisions
		internal static void Send (GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
					Call((MonoBehaviour)c, message, arg);
		}

		static MethodInfo Method (Type type, string name) {
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type k = type; m == null && k != typeof(MonoBehaviour) && k != null; k = k.BaseType)
				m = k.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		internal static object Call (MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return null;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		// as the engine's console does, an error in a script is printed and the frame goes on
		static void Report (Exception e) {
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Print(e.GetType().Name + ": " + e.Message + " " + at);
		}

		static bool Ready (Coroutine co) {
			if (co.frame >= Time.frames || co.wait is WaitForFixedUpdate || co.wait is WaitForEndOfFrame)
				return false;
			if (co.wait is WaitForSeconds)
				return Time.now + 1e-6 >= co.until;
			if (co.wait is AsyncOperation)
				return ((AsyncOperation)co.wait).isDone;
			if (co.wait is Coroutine)
				return ((Coroutine)co.wait).done;
			return true;
		}

		static void ResumeAll (Func<Coroutine, bool> ready) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done)
					continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
					co.done = true;
				else if (ready(co))
					Resume(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		// runs a coroutine to its next yield; a yielded IEnumerator runs inside it
		internal static void Resume (Coroutine co) {
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Report(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!more) {
					co.stack.Pop();
					co.done = co.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator) {
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				co.wait = top.Current;
				co.frame = Time.frames;
				if (co.wait is WaitForSeconds)
					co.until = Time.now + ((WaitForSeconds)co.wait).seconds;
				return;
			}
		}

		static void DestroyQueued () {
			bool any = false;
			while (destroyQueue.Count > 0) {
				Object[] queued = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queued) {
					if (o.destroyed)
						continue;
					any = true;
					if (o is GameObject)
						DestroyNow((GameObject)o);
					else if (o is Component && !(o is Transform))
						DestroyComponent((Component)o);
					else
						o.destroyed = true;
				}
			}
			if (any)
				Cleanup();
		}

		// OnDisable then OnDestroy through the whole hierarchy, then it is gone
		static void DestroyNow (GameObject go) {
			List<GameObject> tree = new List<GameObject>();
			Gather(go.transform, tree);
			List<Component> parts = tree.SelectMany(g => g.components).ToList();
			foreach (Component c in parts)
				if (c is MonoBehaviour && ((MonoBehaviour)c).live) {
					((MonoBehaviour)c).live = false;
					Call((MonoBehaviour)c, "OnDisable");
				}
			foreach (Component c in parts)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Call((MonoBehaviour)c, "OnDestroy");
			go.transform.parent?.children.Remove(go.transform);
			foreach (GameObject g in tree) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
		}

		static void Gather (Transform t, List<GameObject> tree) {
			tree.Add(t.gameObject);
			foreach (Transform child in t.children)
				Gather(child, tree);
		}

		static void DestroyComponent (Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.live) {
				b.live = false;
				Call(b, "OnDisable");
			}
			if (b != null && b.awoken)
				Call(b, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void Cleanup () {
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Physics.colliders.RemoveAll(c => c.destroyed);
			Physics.bodies.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			coroutines.RemoveAll(co => co.owner.destroyed);
		}
	}
}
