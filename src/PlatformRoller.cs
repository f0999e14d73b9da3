using UnityEngine;

/// <summary>
/// A roller; its collider sits two levels below it. direction is the way it knocks the
/// character.
/// </summary>
public class PlatformRoller : MonoBehaviour {

	public Vector3 direction;
}
