using UnityEngine;

/// <summary>
/// Remote switches: 0 turns a feature off. With no settings server they keep 1.
/// </summary>
public class WebSettings {
	public static int rate_status = 1;
	public static int admobBannerStatus = 1;
}
