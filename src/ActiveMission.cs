using UnityEngine;

/// <summary>
/// One of the three missions a player holds. A value type: GameManager fills its array slot by
/// slot while FindMissionIndex already reads all three.
/// </summary>
[System.Serializable]
public struct ActiveMission
{
	public int missionID;
	/// <summary>
	/// The target, already multiplied by the level cycle (an hour of the day for mission 9).
	/// </summary>
	public int number;
	public int temp;
	public int hasTemp;
	public int hasDone;
}
