/*
 * Builds object pools in Awake: three difficulty lists of inactive land copies with batched
 * statics, one instance per mushroom prefab, and a stack of 75 mushrooms. It also makes sure a
 * GameManager exists and spends one holy trip use, which gives pooled mushrooms the holyMushroom
 * material. SpawnPrefab hands out land copies that stay in their lists, while SpawnMushroom and
 * DeSpawnMushroom move mushrooms off and back onto the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class D3TripPool : MonoBehaviour
{
    public GameObject mushroom;
    public GameObject[] mushroomPrefabs;
    public MultiGameObject[] landPrefabs;


    /// <summary>
    /// Indexed by difficulty 0–2, so landPrefabs needs at least three entries.
    /// </summary>
    List<GameObject>[] prefabsList = new List<GameObject>[3];
    List<GameObject> mushroomPrefabsList = new List<GameObject>();
    Stack<GameObject> mushroomStack = new Stack<GameObject>();
    /// <summary>
    /// The two most recent land picks, newest first, shared across all three lists. -1 means no
    /// pick yet.
    /// </summary>
    int[] notRepeatThese = { -1, -1 };
    
    private GameManager gm;

    private bool isHoly;
    public Material holyMushroom;
  


    void Awake()
    {
        
        #region SANAL
        // Creates a bare GameManager when the scene has none.
        if (GameObject.Find("GameManager") == null)
        {
            GameObject newGM = new GameObject();
            newGM.AddComponent<GameManager>();
            newGM.name = "GameManager";
        }

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        #endregion

        #region ORTAK ITEMLER

        // Each trip uses up one count, and dropping below zero clears the owned flag. isHoly is
        // read after this.
        if (gm.CheckHolyTrip())
        {
            gm.HolyTripCounter--;
             if (gm.HolyTripCounter < 0)
             {
                 PlayerPrefs.SetInt("holyTrip-owned", 0);
                 
             }

        }
        isHoly = gm.CheckHolyTrip();
        #endregion


        InstantiateThePool();
    }

    void InstantiateThePool()
    {
        
        for (int i = 0; i < 3; i++)
        {
            prefabsList[i] = new List<GameObject>();
            foreach (GameObject l in landPrefabs[i])
            {
                GameObject o = Instantiate(l) as GameObject;
                o.transform.parent = transform;
                // Combines the children under _statics for static batching.
                StaticBatchingUtility.Combine(o.transform.FindChild("_statics").gameObject);
                o.SetActive(false);
                prefabsList[i].Add(o);
            }
        }

        foreach (GameObject m in mushroomPrefabs)
        {
            GameObject o = Instantiate(m) as GameObject;
            mushroomPrefabsList.Add(o);
        }

        for (int i = 0; i < 75; i++)
        {
            GameObject o = Instantiate(mushroom) as GameObject;  //Bastan olusturuyor.
            if (isHoly)
            {
                o.GetComponent<MeshRenderer>().material = holyMushroom;

            }
            // Pooled mushrooms sit under the pool's parent.
            o.transform.parent = gameObject.transform.parent;
            mushroomStack.Push(o);
        }


    }



    /// <summary>
    /// Spawn a random prefab
    /// </summary>
    /// <param name="difficulty">prefabs lists array id.(0,1,2)</param>
    public GameObject SpawnPrefab(int difficulty)
    {
        if (prefabsList[difficulty].Count == 0)
            return null;

        int i = UnityEngine.Random.Range(0, prefabsList[difficulty].Count);
        // Never picks either of the last two indexes, unless the list has only one or two.
        while (CheckIndex(i) && prefabsList[difficulty].Count > 2)
            i = UnityEngine.Random.Range(0, prefabsList[difficulty].Count);
        
        InsertIndex(i);
        GameObject o = prefabsList[difficulty][i];

        
        // Returned inactive and unparented, so the caller must activate it. It also stays in the
        // list and can be handed out again.
        o.SetActive(false);

        o.transform.parent = null;
        return o;
    }

    /// <summary>
    /// Spawn a random prefab
    /// </summary>
    public GameObject SpawnMushroomPrefab()
    {
        // Returns the shared pooled instance itself, not a new copy.
        int i = UnityEngine.Random.Range(0, mushroomPrefabsList.Count);
        return mushroomPrefabsList[i];
    }

    /// <summary>
    /// Spawn a mushroom from the pool
    /// </summary>
    public GameObject SpawnMushroom()
    {
        // An empty stack grows by one new mushroom instead of failing.
        if (mushroomStack.Count == 0)
        {
            GameObject o = Instantiate(mushroom) as GameObject;
            if (isHoly) //GRAFIK
            {
                o.renderer.material = holyMushroom;

            }
            mushroomStack.Push(o);
        }
        
        GameObject c = mushroomStack.Pop();
        c.transform.parent = null;

        // Scale and collider are reset here, because DeSpawnMushroom does not touch the collider.
        c.transform.localScale = new Vector3(1, 1, 0.25f);
        c.GetComponent<SphereCollider>().enabled = true;
        c.SetActive(true);
        return c;
    }

    /// <summary>
    /// The mushroom is parked at the pool's position and left active.
    /// </summary>
    public void DeSpawnMushroom(GameObject m)
    {
        m.transform.parent = transform;
        m.transform.localScale = new Vector3(1, 1, 0.25f);
        m.transform.position = transform.position;
        mushroomStack.Push(m);
    }
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    void InsertIndex(int index)
    {
        // Shifts the history. For example, {3, 7} with 5 inserted becomes {5, 3}.
        notRepeatThese = new int[] { index, notRepeatThese[0] };
    }
    bool CheckIndex(int index)
    {
        return index == notRepeatThese[0] || index == notRepeatThese[1];
    }

}
