// Stands in for the Unity engine's Debug: Log prints a line; the lines the scripts draw for the
// editor's scene view are kept for the frame, as nothing is drawn here.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Debug {
		internal static readonly List<Vector3[]> lines = new List<Vector3[]>();

		public static void Log (object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

		public static void DrawLine (Vector3 start, Vector3 end, Color color) { lines.Add(new[] { start, end }); }
	}
}
