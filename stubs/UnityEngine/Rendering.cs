// Stands in for the Unity engine's Renderer, MeshRenderer, Material, Texture, Texture2D, GUITexture and
// StaticBatchingUtility: nothing is drawn, they keep their state. A renderer's bounds are a unit
// cube scaled by its transform.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		internal int width, height;
	}

	public sealed class Texture2D : Texture {
		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Texture mainTexture;

		internal Material Copy () {
			Material m = new Material { mainTexture = mainTexture, name = name };
			foreach (KeyValuePair<string, Color> p in colors)
				m.colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in floats)
				m.floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Vector2> p in offsets)
				m.offsets[p.Key] = p.Value;
			return m;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		Color GetColor (string property) {
			Color c;
			return colors.TryGetValue(property, out c) ? c : Color.white;
		}

		public void SetColor (string property, Color value) { colors[property] = value; }

		public float GetFloat (string property) {
			float f;
			return floats.TryGetValue(property, out f) ? f : 0f;
		}

		public void SetFloat (string property, float value) { floats[property] = value; }
		public void SetTextureOffset (string property, Vector2 offset) { offsets[property] = offset; }
	}

	public class Renderer : Component {
		Material shared;
		[System.NonSerialized] Material own;
		public bool enabled = true;
		internal bool isPartOfStaticBatch;

		// the material given is shared by the copies of this renderer; each one that reads its
		// material gets a copy of its own, made on first use
		public Material material {
			get { return own ?? (own = shared == null ? new Material() : shared.Copy()); }
			set { shared = own = value; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public sealed class MeshRenderer : Renderer {
	}

	public sealed class GUITexture : Behaviour {
	}

	public static class StaticBatchingUtility {
		// batching joins the meshes under root for drawing; here it marks their renderers batched
		public static void Combine (GameObject root) {
			foreach (Renderer r in root.GetComponentsInChildren<Renderer>())
				r.isPartOfStaticBatch = true;
		}
	}
}
