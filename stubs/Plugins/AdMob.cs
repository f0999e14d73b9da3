using System;
using UnityEngine;

/// <summary>
/// Stand-in for the ads plug-in's banner: there is no ad network here, so a banner asked for is
/// printed and answered with the failed event; no ad is ever received.
/// </summary>
public static class AdMob {
#pragma warning disable 0067 // never raised here
	public static event Action receivedAdEvent;
#pragma warning restore 0067
	public static event Action<string> failedToReceiveAdEvent;

	public static void createBanner (string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation placement) {
		Engine.Print("ads: banner " + type + " at " + placement);
		if (failedToReceiveAdEvent != null) {
			failedToReceiveAdEvent("no ad network on this machine");
		}
	}

	public static void destroyBanner () {
		Engine.Print("ads: banner destroyed");
	}
}
