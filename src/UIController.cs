using UnityEngine;
using System.Collections;

/// <summary>
/// The HUD on the object named "UI Controller" that GameManager tells about mission progress.
/// </summary>
public abstract class UIController : MonoBehaviour {

	public abstract void SetTemp(int index);

	public abstract IEnumerator ShowMissionComplete(int index, ActiveMission am);
}
