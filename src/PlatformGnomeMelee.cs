using UnityEngine;

/// <summary>
/// A melee gnome, the root of its colliders. Touching it hurts only while it is attacking.
/// </summary>
public class PlatformGnomeMelee : PlatformEnemy {

	public bool attacking;

	protected override int killMission { get { return 4; } }
}
