/*
 * Wraps a GameObject array so it serializes as one field; the indexer, Length and GetEnumerator
 * pass straight to the array, so foreach works.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MultiGameObject {
	public GameObject[] gameObjects = new GameObject[0];
	
	public GameObject this[int index]{
		get{
			return gameObjects[index];
		}
		set{
			gameObjects[index] = value;
		}
	}
	
	public int Length{
		get{
			return gameObjects.Length;
		}
		
	}
	
	public long LongLength{
		get{
			return gameObjects.LongLength;
		}
	}
	
	public IEnumerator GetEnumerator(){
		return gameObjects.GetEnumerator();
	}
}
