using UnityEngine;

/// <summary>
/// Stand-in for the analytics plug-in's tracker: nothing is sent; the session start and each
/// screen and event hit are printed instead.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession () {
		Engine.Print("analytics session start");
	}

	public void LogScreen (string title) {
		Engine.Print("analytics screen: " + title);
	}

	public void LogEvent (EventHitBuilder hit) {
		Engine.Print("analytics event: " + hit);
	}
}
