/*
 * Pooled pickup. When an object on layer 15 enters its trigger, the pickup reports itself to the
 * UI controller and plays a sound. It then tweens toward that object while shrinking to zero, and
 * goes back to the pool after 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class TripCoin : MonoBehaviour 
{
	public AudioClip[] sounds;
	private bool isTriggered;
	private D3TripPool pool;
	D3TripUIController uiController;
	// Use this for initialization
	void Start () 
	{
		uiController = GameObject.Find("UI Controller").GetComponent<D3TripUIController>();
		pool = GameObject.Find ("Pool").GetComponent<D3TripPool>();
		// Integer Random.Range excludes its upper bound, so only sounds[0] to sounds[2] are
		// chosen, and the array needs at least three clips.
		audio.clip = sounds[Random.Range(0,3)];
	}

	void OnEnable()
	{
		// Clears the guard each time the pooled object is enabled again.
		isTriggered = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == 15)
		{
			StartCoroutine(Eaten (col.gameObject));
		}
	}

	IEnumerator Eaten(GameObject go)
	{

		// Stops overlapping triggers from counting the same pickup twice.
		if (!isTriggered)
		{
			isTriggered = true;
			uiController.mantarEaten();
			
			collider.enabled = false;
			GetComponent<AudioSource>().Play();
			yield return new WaitForFixedUpdate();
			TweenPosition.Begin(gameObject, 0.2f, go.transform.position);
			TweenScale.Begin (gameObject, 0.2f, Vector3.zero);
			
			yield return new WaitForSeconds(0.2f);
			
			pool.DeSpawnMushroom(gameObject);
			isTriggered = false;
		}
	}
}
