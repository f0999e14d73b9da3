using UnityEngine;

/// <summary>
/// Stand-in for the NGUI interface kit's tween base: moves a value from where it was to a target
/// over a duration, one step each Update in real time, as the kit's tweens ignore the time scale
/// by default, so a paused game's menus still slide. Begin starts a fresh Linear, Once tween;
/// callers set method and style after it. Once ends exactly on the target and disables itself;
/// Loop starts again from the beginning; PingPong runs back and forth.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;

	float duration = 1f;
	float factor;
	float direction = 1f;
	float lastRealtime;

	protected static T Prepare<T> (GameObject go, float duration) where T : UITweener {
		T tween = go.GetComponent<T>();
		if (tween == null) {
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween.factor = 0f;
		tween.direction = 1f;
		tween.lastRealtime = Time.realtimeSinceStartup;
		tween.method = Method.Linear;
		tween.style = Style.Once;
		tween.enabled = true;
		return tween;
	}

	protected void Update () {
		float now = Time.realtimeSinceStartup;
		factor += direction * (now - lastRealtime) / duration;
		lastRealtime = now;
		if (factor >= 1f && style == Style.Once) {
			Sample(1f);
			enabled = false;
			return;
		}
		if (factor >= 1f && style == Style.Loop) {
			factor -= 1f;
		}
		else if (style == Style.PingPong && (factor > 1f || factor < 0f)) {
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		Sample(Ease(factor));
	}

	float Ease (float f) {
		switch (method) {
		case Method.EaseIn: return f * f;
		case Method.EaseOut: return f * (2f - f);
		case Method.EaseInOut: return f * f * (3f - 2f * f);
		default: return f;
		}
	}

	/// <summary>Sets the tweened value at f along the way: 0 the start, 1 exactly the target.</summary>
	protected abstract void Sample (float f);
}
