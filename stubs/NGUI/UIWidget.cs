using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's widget: a drawn element with a colour. Nothing is drawn
/// here; the colour and the enabled flag are kept for whoever reads them.
/// </summary>
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}
