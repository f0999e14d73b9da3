using UnityEngine;

/// <summary>
/// A flying gnome, the root of its colliders. Touching it hurts.
/// </summary>
public class PlatformGnomeFlying : PlatformEnemy {

	protected override int killMission { get { return 6; } }
}
