using UnityEngine;

/// <summary>
/// Stand-in for the social network plug-in: the call is printed.
/// </summary>
public static class FacebookCombo {
	public static void init () {
		Engine.Print("facebook: init");
	}
}
