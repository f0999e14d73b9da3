using UnityEngine;

public class offsettAnimation : MonoBehaviour
{
	public float offsetSpeed = 1f;
	
	void Start()
	{
	}	
	
	void Update ()
	{
		//how to move texture with n speed n seconds
		float offset = Time.time * offsetSpeed;
		
		// Offset grows with play time: speed 0.5 at 4 s gives 2.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
}
