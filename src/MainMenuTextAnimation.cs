using UnityEngine;

/// <summary>
/// Pulses the object between its scale and that scale times factor, once a second, ping-ponging
/// forever.
/// </summary>
public class MainMenuTextAnimation : MonoBehaviour {
	public float factor;
	// Use this for initialization
	void Start () {
		Vector3 normalScale = transform.localScale;
		// A factor of 1.1 grows a scale of 1 to 1.1 and back.
		Vector3 targetScale = normalScale * factor;

		TweenScale ts = TweenScale.Begin(gameObject, 1f, targetScale);
		ts.method = UITweener.Method.EaseIn;
		ts.style = UITweener.Style.PingPong;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
