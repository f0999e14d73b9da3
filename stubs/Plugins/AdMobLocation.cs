/// <summary>
/// Stand-in for the ads plug-in's banner places on the screen.
/// </summary>
public enum AdMobLocation {
	BottomCenter
}
