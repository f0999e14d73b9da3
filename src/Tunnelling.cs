using UnityEngine;

public class Tunnelling : MonoBehaviour {

	public float rotationSpeed;

	public float offsetSpeed;

	private float k;



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		k += offsetSpeed * Time.deltaTime;
		// The offset only grows, so the texture must use repeat wrapping to keep scrolling.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (k, 0));
	}

}
