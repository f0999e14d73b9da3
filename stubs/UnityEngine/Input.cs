// Stands in for the Unity engine's Input: touches, mouse and keys as the host injects them, each
// injection taking effect at the next frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Space, Escape, LeftArrow, RightArrow }

	public struct Touch {
		internal int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		// queued touch events: a finger takes at most one of its events a frame
		static readonly List<KeyValuePair<int, Vector2?>> events = new List<KeyValuePair<int, Vector2?>>();
		static readonly List<Touch> current = new List<Touch>();
		static readonly List<KeyCode> pressed = new List<KeyCode>();
		static List<KeyCode> down = new List<KeyCode>(), up = new List<KeyCode>();
		static Touch[] touchArray = new Touch[0];
		static Vector3 mouse;

		public static void TouchDown (int fingerId, Vector2 screenPos) { events.Add(new KeyValuePair<int, Vector2?>(fingerId, screenPos)); }
		public static void TouchMove (int fingerId, Vector2 screenPos) { events.Add(new KeyValuePair<int, Vector2?>(fingerId, screenPos)); }
		public static void TouchUp (int fingerId) { events.Add(new KeyValuePair<int, Vector2?>(fingerId, null)); }
		public static void PressKey (KeyCode key) { pressed.Add(key); }

		public static int touchCount { get { return touchArray.Length; } }
		public static Touch[] touches { get { return (Touch[])touchArray.Clone(); } }
		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButtonDown (int button) { return button == 0 && touchArray.Length > 0 && touchArray[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && touchArray.Length > 0 && touchArray[0].phase == TouchPhase.Ended; }
		public static bool GetMouseButton (int button) { return button == 0 && touchArray.Length > 0 && touchArray[0].phase != TouchPhase.Ended; }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// A key reads as up in the frame right after its GetKeyDown frame, because PressKey holds
		/// a key for one frame only. Unity's GetKeyUp follows the real release of the key.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only the name Jump counts here, and it is true only in the frame after PressKey(Space).
		/// Unity's GetButton instead reads the buttons set up in the Input Manager and stays true
		/// as long as one is held.
		/// </summary>
		public static bool GetButton (string buttonName) { return buttonName == "Jump" && down.Contains(KeyCode.Space); }

		internal static void NextFrame () {
			current.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < current.Count; i++) {
				Touch t = current[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = new Vector2(0f, 0f);
				current[i] = t;
			}
			HashSet<int> moved = new HashSet<int>();
			for (int e = 0; e < events.Count; e++) {
				int finger = events[e].Key;
				if (!moved.Add(finger))
					continue;
				Vector2? at = events[e].Value;
				events.RemoveAt(e--);
				int i = current.FindIndex(t => t.fingerId == finger);
				if (i < 0) {
					if (at != null)
						current.Add(new Touch { fingerId = finger, position = at.Value, phase = TouchPhase.Began });
					continue;
				}
				Touch touch = current[i];
				if (at == null) {
					touch.phase = TouchPhase.Ended;
				} else {
					touch.deltaPosition = at.Value - touch.position;
					touch.position = at.Value;
					touch.phase = TouchPhase.Moved;
				}
				current[i] = touch;
			}
			touchArray = current.ToArray();
			if (touchArray.Length > 0)
				mouse = touchArray[0].position;
			up = down;
			down = new List<KeyCode>(pressed);
			pressed.Clear();
		}

		internal static void Reset () {
			events.Clear();
			current.Clear();
			pressed.Clear();
			down.Clear();
			up.Clear();
			touchArray = new Touch[0];
			mouse = Vector3.zero;
		}
	}
}
