using UnityEngine;

/// <summary>
/// An axe-throwing gnome, the root of its colliders; its thrown axe is what hurts.
/// </summary>
public class PlatformGnomeRanged : PlatformEnemy {

	protected override int killMission { get { return 5; } }
}
