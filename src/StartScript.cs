/*
 * Splash sequence that turns off upside-down portrait rotation, plays this object's audio, fades
 * the object named "Texture" in and then out with color tweens, and then loads scene index 1.
 */
using System.Collections;
using UnityEngine;

public class StartScript : MonoBehaviour
{
	Color visible = new Color(1f, 1f, 1f, 1f);
	Color hidden = new Color(1f, 1f, 1f, 0f);

	void Awake()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortraitUpsideDown = false;
	}

	IEnumerator Start()
	{
		var go = GameObject.Find("Texture");

		audio.Play();

		// Timeline: the fade-in runs from 0.25 to 1.75 s, the fade-out runs from 2.75 to 4.25 s,
		// and the scene loads at 4.75 s.
		yield return new WaitForSeconds(0.25f);
		TweenColor.Begin(go, 1.5f, visible).method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(2.5f);
		TweenColor.Begin(go, 1.5f, hidden).method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(2f);
		Application.LoadLevel(1);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
