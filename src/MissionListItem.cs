using UnityEngine;

/// <summary>
/// An entry of Mission.MissionList: the mission and its base target for the first cycle.
/// </summary>
[System.Serializable]
public class MissionListItem
{
	public CoreMission mission;
	public int number;
}
