using UnityEngine;
using System.Collections;

/// <summary>
/// On "Main Camera": follows the character, a little above it and z_distance in front of it.
/// </summary>
public class PlatformCameraControl : MonoBehaviour {

	public float z_distance = 12f;

	private Transform target;

	void Start () {
		target = GameObject.Find ("Char(Clone)").transform;
	}

	void LateUpdate () {
		Vector3 to = target.position + new Vector3(0f, 2f, -z_distance);
		transform.position = Vector3.Lerp(transform.position, to, 5f * Time.deltaTime);
	}
}
