// Stands in for the Unity engine's Camera, Ray and Rect: a screen point maps to a ray along +z from
// the camera's position offset by the point's distance from the screen's centre, a unit a pixel.
namespace UnityEngine {
	public struct Ray {
		internal Vector3 origin, direction;

		internal Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct Rect {
		internal float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public int cullingMask = -1;

		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 at = transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0f);
			return new Ray(at, Vector3.forward);
		}
	}
}
