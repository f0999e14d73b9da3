/// <summary>
/// Stand-in for the NGUI interface kit's sprite: a widget that shows one sprite of an atlas by
/// name, kept here as state.
/// </summary>
public class UISprite : UIWidget {
	public string spriteName = "";
}
