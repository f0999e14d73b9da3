// Stands in for the Unity engine's GameObject: a named, tagged, layered holder of components in the
// transform tree, active or not, found by name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool prefab;
		internal bool kept;
		readonly Transform tr;

		/// <summary>
		/// Any string is taken as a tag here; Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name) {
			this.name = name;
			tr = new Transform();
			tr.gameObject = this;
			components.Add(tr);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get { return activeSelfValue && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		// a live scene object: not destroyed and not part of a prefab that the host keeps aside
		internal bool inScene { get { return !destroyed && !tr.root.gameObject.prefab; } }

		public void SetActive (bool value) {
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			Collect(tr, found, true);
			return found.ToArray();
		}

		static void Collect<T> (Transform t, List<T> found, bool self) where T : Component {
			if (!self && !t.gameObject.activeSelfValue)
				return;
			foreach (Component c in t.gameObject.components)
				if (c is T && !c.destroyed)
					found.Add((T)c);
			foreach (Transform child in t.children)
				Collect(child, found, false);
		}

		public static GameObject Find (string name) {
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects) {
				if (go.name != parts[0] || !go.inScene || !go.activeInHierarchy)
					continue;
				if (parts.Length == 1)
					return go;
				Transform t = go.tr.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
