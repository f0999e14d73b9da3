/// <summary>
/// Stand-in for the NGUI interface kit's label: a widget that shows a text, kept here as state.
/// </summary>
public class UILabel : UIWidget {
	public string text = "";
}
