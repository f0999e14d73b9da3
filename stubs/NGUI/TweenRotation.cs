using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's rotation tween: turns the object's local rotation.
/// </summary>
public class TweenRotation : UITweener {
	Quaternion from;
	Quaternion to;

	public static TweenRotation Begin (GameObject go, float duration, Quaternion rot) {
		TweenRotation tween = Prepare<TweenRotation>(go, duration);
		tween.from = go.transform.localRotation;
		tween.to = rot;
		return tween;
	}

	protected override void Sample (float f) {
		transform.localRotation = f >= 1f ? to : Quaternion.Lerp(from, to, f);
	}
}
