/*
 * Breakable vase whose child pieces stay kinematic, with colliders off, until an object tagged
 * "char" enters its trigger. At that point the pieces become physical, mushroomCount mushrooms are
 * spawned from the platform pool at the vase and pushed outward, and the vase destroys itself 0.8
 * s later.
 */
using UnityEngine;
using System.Collections;

public class Vazo : MonoBehaviour {

	bool isBroken;

	public GameObject mushroom;

	public int mushroomCount;

	PlatformPool pool;

	void Awake()
	{
		// Freezes the pieces so that they keep their shape and do not collide before the vase is
		// hit.
		Rigidbody[] rb = transform.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody r in rb)
		{
			r.isKinematic = true;
			r.gameObject.collider.enabled = false;
		}
	}


	// Use this for initialization
	void Start () 
	{
		pool = GameObject.Find ("PlatformPool").GetComponent<PlatformPool> ();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "char")
		{
			Rigidbody[] rb = transform.GetComponentsInChildren<Rigidbody>();
			foreach (Rigidbody r in rb)
			{
				r.isKinematic = false;
				r.gameObject.collider.enabled = true;
			}
            StartCoroutine(InstantiateMushroom());
		}
	}

	IEnumerator InstantiateMushroom()
	{
		// isBroken makes mushrooms spawn only once, even though the pieces are re-enabled on every
		// trigger.
		if (!isBroken)
		{
			audio.Play();
			isBroken = true;
			GameObject[] coins = new GameObject[mushroomCount];
			for (int i = 0; i < mushroomCount; i++) 
			{
				coins[i] = pool.SpawnMushroom(true, true, true);
				coins[i].transform.position = transform.position;
				// The integer overload gives a sideways force from -4 to 3 and a fixed upward
				// force of 5.
				coins[i].rigidbody.AddForce (new Vector3(Random.Range(-4, 4), 5, 0));
			}
			yield return new WaitForSeconds (0.3f);

			yield return new WaitForSeconds (0.5f);
			Destroy (gameObject);
		}
	}
}
