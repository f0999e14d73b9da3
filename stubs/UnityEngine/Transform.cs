// Stands in for the Unity engine's Transform: the parent/child tree with local position, rotation
// and scale, world values derived from the parents, children found by path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentValue; }
			// Nothing stops a transform becoming its own ancestor, which makes the world getters
			// recurse forever; Unity refuses such a parent.
			set {
				// the world position, rotation and scale stay as they were
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				parentValue?.children.Remove(this);
				parentValue = value;
				value?.children.Add(this);
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				position = p;
				rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		static float Div (float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition); }
			set {
				if (parentValue == null) {
					localPosition = value;
					return;
				}
				Vector3 d = parentValue.rotation.inverse * (value - parentValue.position), s = parentValue.lossyScale;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : parentValue.rotation.inverse * value; }
		}

		internal Vector3 lossyScale {
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.name == part && !c.destroyed);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string path) { return Find(path); }

		public void DetachChildren () {
			foreach (Transform child in children.ToArray())
				child.parent = null;
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}
}
