using UnityEngine;

/// <summary>
/// Stand-in for the game services plug-in's sign-in and achievements: there is no such service
/// here, so no one is ever signed in and authenticate answers with the failed event. Each call
/// is printed.
/// </summary>
public static class PlayGameServices {
	public static void enableDebugLog (bool shouldEnable) {
		Engine.Print("game services: debug log " + (shouldEnable ? "on" : "off"));
	}

	public static void init (string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) {
		Engine.Print("game services: init " + clientId);
	}

	public static void authenticate () {
		Engine.Print("game services: authenticate");
		GPGManager.AuthenticationFailed("no game services on this machine");
	}

	public static bool isSignedIn () {
		return false;
	}

	public static void showAchievements () {
		Engine.Print("game services: show achievements");
	}

	public static void showLeaderboards () {
		Engine.Print("game services: show leaderboards");
	}

	public static void unlockAchievement (string achievementId, bool showsCompletionNotification) {
		Engine.Print("game services: unlock achievement " + achievementId);
	}
}
