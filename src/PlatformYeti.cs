using UnityEngine;

/// <summary>
/// A yeti, the root of its collider. Touching it hurts only while it is attacking.
/// </summary>
public class PlatformYeti : MonoBehaviour {

	public bool attacking;
}
