using UnityEngine;

/// <summary>
/// A yeti, the root of its colliders. Touching it hurts only while it is attacking.
/// </summary>
public class PlatformYeti : PlatformEnemy {

	public bool attacking;

	protected override int killMission { get { return 7; } }

	protected override bool isGnome { get { return false; } }
}
