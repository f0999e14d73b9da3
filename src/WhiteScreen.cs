/*
 * Shows or hides a white overlay by fading this renderer's alpha. EnableWhite and DisableWhite
 * each start Animate, which spreads the change over a frame count estimated from the current frame
 * time.
 */
using UnityEngine;
using System.Collections;

public class WhiteScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EnableWhite(float time)
	{
		StartCoroutine (Animate (time, true));
	}

	IEnumerator Animate(float time, bool show)
	{
		Color c = Color.white;
		float iter = 1;
		if (show) 
		{
			c.a = 0;
		}
		else 
		{
			c.a = 1;
			iter = -1;
		}

		// Assumes the frame time stays steady. For example, 0.5 s at 0.02 s per frame gives about
		// 25 steps of 0.04 alpha each.
		float frame = time / Time.deltaTime;
		// A zero time sets the end state at once, without yielding.
		if (frame == 0) 
		{
			if (show)
			{
				renderer.enabled = true;
				c.a = 1f;
			}
			else 
			{
				renderer.enabled = false;
				c.a = 0;
			}
			renderer.material.color = c;
		}
		else
		{
			if (show)
			{
				renderer.enabled = true;
			}
			float amount = iter / frame;
			for (int i = 0; i < frame; i++) 
			{
				c.a += amount;
				renderer.material.color = c;
				yield return new WaitForEndOfFrame();
			}
			// The renderer is turned off only after the fade-out has finished.
			if (!show)
			{
				renderer.enabled = false;
			}
		}
	}

	public void DisableWhite (float time)
	{
		StartCoroutine (Animate (time, false));
	}
}
