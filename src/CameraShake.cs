using UnityEngine;
using System.Collections;

/// <summary>
/// On "Main Camera": while started, tilts the camera a little at random every frame; stopping
/// puts it back as it was.
/// </summary>
public class CameraShake : MonoBehaviour {

	private float amount = 1f;
	private bool shaking;
	private Quaternion rest;

	public void StartShake () {
		if (!shaking){
			shaking = true;
			rest = transform.localRotation;
		}
	}

	public void StopShake () {
		if (shaking){
			shaking = false;
			transform.localRotation = rest;
		}
	}

	void LateUpdate () {
		if (shaking){
			transform.localRotation = rest * Quaternion.Euler(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
		}
	}
}
