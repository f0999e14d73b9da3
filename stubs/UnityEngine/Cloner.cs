// Stands in for the copying part of the Unity engine's Instantiate: a hierarchy copied with its
// components, fields copied as serialization would (the stand-in's own state whole, a script's
// public fields), references into the copied hierarchy pointing to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Cloner {
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original.transform, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform))
					Engine.Added((Component)pair.Value);
			return copy;
		}

		static GameObject CopyTree (Transform t, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = t.gameObject;
			GameObject copy = new GameObject(go.name) { tag = go.tag, layer = go.layer, activeSelfValue = go.activeSelfValue };
			map[go] = copy;
			map[t] = copy.transform;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = t.localPosition;
			copy.transform.localRotation = t.localRotation;
			copy.transform.localScale = t.localScale;
			foreach (Component c in go.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in t.children)
				if (!child.destroyed)
					CopyTree(child, copy.transform, map);
			return copy;
		}

		static void CopyFields (object from, object to, Type type, Dictionary<Object, Object> map) {
			for (Type k = type; k != null && k != typeof(Component) && k != typeof(object); k = k.BaseType) {
				if (k == typeof(MonoBehaviour))
					continue;
				bool own = k.Assembly == typeof(Cloner).Assembly;
				// Unity also copies a script's private fields marked SerializeField, but here only
				// the classes of this assembly have their private fields copied, and a script's
				// private fields never are.
				foreach (FieldInfo f in k.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (own || f.IsPublic))
						f.SetValue(to, Copy(f.GetValue(from), map));
			}
		}

		static object Copy (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array) {
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Copy(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(Copy(item, map));
				return list;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Delegate)) {
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			return value;
		}
	}
}
