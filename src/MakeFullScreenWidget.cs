using UnityEngine;

public class MakeFullScreenWidget : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sets the scale to the screen size in pixels, so a widget one unit across covers the
		// whole screen.
		this.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
