/*
 * Keeps only the goblin whose name contains the saved costume ("original" by default) and renames
 * it "Goblin" so lookups by that name find it. All others are disabled.
 */
using UnityEngine;

public class PlatformClothManager : MonoBehaviour {

    public GameObject[] goblins;
	
	void Awake () {
        string costume = PlayerPrefs.GetString("active-costume", "original");

        foreach (GameObject go in goblins)
        {
            if (go.name.Contains(costume))
            {
                go.name = "Goblin";
            }
            else
            {
                go.SetActive(false);
            }
        }
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
