// Stands in for the Unity engine's Object: the base of everything in a scene. A destroyed object
// compares equal to null; Destroy acts at the end of the frame; Instantiate copies a hierarchy.
namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static void Destroy (Object o) {
			if (!IsNull(o))
				Engine.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad (Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject;
			return Cloner.Clone(go, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Cloner.Clone((GameObject)original, position, rotation);
		}
	}
}
