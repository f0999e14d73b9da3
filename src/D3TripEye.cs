using UnityEngine;

/// <summary>
/// Turns this object to face the object named Char every frame.
/// </summary>
public class D3TripEye : MonoBehaviour {

	GameObject character;

	// Use this for initialization
	void Start () 
    {
		character = GameObject.Find("Char");
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (character != null)
        {
            transform.LookAt(character.transform);
        }
	}
}
