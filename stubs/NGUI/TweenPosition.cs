using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's position tween: moves the object's local position.
/// </summary>
public class TweenPosition : UITweener {
	Vector3 from;
	Vector3 to;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Prepare<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void Sample (float f) {
		transform.localPosition = from * (1f - f) + to * f;
	}
}
