// Stands in for the Unity engine's Component and Behaviour: a part of a GameObject, with the
// shortcuts to its siblings; a Behaviour can be enabled and disabled.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject gameObjectValue;

		public GameObject gameObject { get { return gameObjectValue; } internal set { gameObjectValue = value; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }

		public T GetComponent<T> () where T : Component { return gameObjectValue.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObjectValue.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return gameObjectValue.rigidbody; } }
		public Collider collider { get { return gameObjectValue.collider; } }
		public Renderer renderer { get { return gameObjectValue.renderer; } }
		public AudioSource audio { get { return gameObjectValue.audio; } }
		public Camera camera { get { return gameObjectValue.camera; } }
		public GUITexture guiTexture { get { return gameObjectValue.guiTexture; } }
		public ParticleSystem particleSystem { get { return gameObjectValue.particleSystem; } }
		public Animation animation { get { return gameObjectValue.animation; } }
	}

	public class Behaviour : Component {
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value)
					return;
				enabledValue = value;
				// Only scripts react to this flag here. In Unity, disabling an AudioSource also
				// stops its sound, but here its isPlaying stays as it was.
				if (this is MonoBehaviour)
					Engine.Refresh((MonoBehaviour)this);
			}
		}
	}
}
