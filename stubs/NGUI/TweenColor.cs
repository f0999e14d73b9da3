using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's colour tween: fades the colour of the object's widget.
/// </summary>
public class TweenColor : UITweener {
	UIWidget widget;
	Color from;
	Color to;

	public static TweenColor Begin (GameObject go, float duration, Color color) {
		TweenColor tween = Prepare<TweenColor>(go, duration);
		tween.widget = go.GetComponent<UIWidget>();
		tween.from = tween.widget.color;
		tween.to = color;
		return tween;
	}

	protected override void Sample (float f) {
		float g = 1f - f;
		widget.color = new Color(from.r * g + to.r * f, from.g * g + to.g * f, from.b * g + to.b * f, from.a * g + to.a * f);
	}
}
