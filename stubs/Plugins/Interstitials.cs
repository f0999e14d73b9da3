using UnityEngine;

/// <summary>
/// Stand-in for the full-screen ads plug-in: no ad is ever received, so asking to show one is
/// printed and nothing is shown.
/// </summary>
public static class Interstitials {
	public static void showAd () {
		Engine.Print("ads: interstitial asked, none received");
	}
}
