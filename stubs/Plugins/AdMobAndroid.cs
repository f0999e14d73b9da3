/// <summary>
/// Stand-in for the ads plug-in's Android part: the banner's height on screen, which is 0 here
/// because no ad is ever received and so no banner is ever shown.
/// </summary>
public static class AdMobAndroid {
	public static float getAdViewHeight () {
		return 0f;
	}
}
