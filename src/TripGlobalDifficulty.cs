using UnityEngine;

public class TripGlobalDifficulty : MonoBehaviour {

	public static int difficulty;


	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Goes up by one every 10 seconds, for example 35 seconds gives 3.
		difficulty = (int)Time.timeSinceLevelLoad / 10;

	}



}
