using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The day's mushroom pool on "PlatformPool", and the biome flags that the scene sets. Mushrooms
/// handed back wait inactive under the pool until they are handed out again.
/// </summary>
public class PlatformPool : MonoBehaviour {

	public bool city;
	public bool snow;
	public bool desert;
	public bool green;
	public GameObject mushroom;

	Stack<GameObject> mushroomStack = new Stack<GameObject>();

	/// <summary>
	/// thrown: the rigidbody moves it; eatable: the character can pick it up; solid: it lands on
	/// the ground instead of falling through. A hurt character's spill is (true, false, false), a
	/// vase's scatter (true, true, true).
	/// </summary>
	public GameObject SpawnMushroom (bool thrown, bool eatable, bool solid) {
		// An empty stack grows by one new mushroom instead of failing.
		GameObject c = mushroomStack.Count == 0 ? Instantiate(mushroom) as GameObject : mushroomStack.Pop();
		c.transform.parent = null;
		c.SetActive(true);
		c.collider.enabled = eatable;
		c.collider.isTrigger = !solid;
		c.rigidbody.isKinematic = !thrown;
		c.rigidbody.velocity = Vector3.zero;
		return c;
	}

	public void DeSpawnMushroom (GameObject m) {
		m.transform.parent = transform;
		m.transform.localPosition = Vector3.zero;
		m.SetActive(false);
		mushroomStack.Push(m);
	}
}
