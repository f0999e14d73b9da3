using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's scale tween: changes the object's local scale.
/// </summary>
public class TweenScale : UITweener {
	Vector3 from;
	Vector3 to;

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale tween = Prepare<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}

	protected override void Sample (float f) {
		transform.localScale = from * (1f - f) + to * f;
	}
}
