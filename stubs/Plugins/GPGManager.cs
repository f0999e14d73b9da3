using System;

/// <summary>
/// Stand-in for the game services plug-in's event hub: the sign-in results. Sign-in never
/// succeeds here, so only the failed event is ever raised (by PlayGameServices.authenticate).
/// </summary>
public static class GPGManager {
#pragma warning disable 0067 // never raised here
	public static event Action<string> authenticationSucceededEvent;
#pragma warning restore 0067
	public static event Action<string> authenticationFailedEvent;

	internal static void AuthenticationFailed (string error) {
		if (authenticationFailedEvent != null) {
			authenticationFailedEvent(error);
		}
	}
}
