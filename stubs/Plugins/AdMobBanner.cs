/// <summary>
/// Stand-in for the ads plug-in's banner sizes.
/// </summary>
public enum AdMobBanner {
	SmartBanner
}
