/*
 * Spawns mushroom groups, inekorn and kabak ahead of the character on frame-count timers. Each
 * kind keeps a frequency in frames. When the frame count is a multiple of it, the kind spawns and
 * the frequency is rolled again. Inekorn need TripGlobalDifficulty.difficulty above 0 and kabak
 * need it above 1. Spawn x positions chain from the last spawn of the same kind, and the first one
 * is placed 50 units ahead of the character.
 */
using UnityEngine;

public class D3TripCoinCreator : MonoBehaviour
{  
    public GameObject[] prefabs;
    private int coinFrequency;
    public GameObject inekorn;
    private int inekornFrequency;
    public GameObject kabak;
    private int kabakFrequency;
    public Transform character;


    float lastCoinPosx=0;

    float lastInekornPosition=0;

    float lastKabakPosition=0;


    void Start()
    {

        // The integer Random.Range excludes its max, so the first mushroom interval is 75–135
        // frames in steps of 15. Later intervals are rolled as 100–180 frames.
        coinFrequency = UnityEngine.Random.Range(5, 10) * 15;

        inekornFrequency = UnityEngine.Random.Range(5, 10) * 10;
        kabakFrequency = UnityEngine.Random.Range(10, 20) * 10;

    }

    void Update()
    {
        // None of the frequencies can be zero, since the smallest possible roll is 50 frames.
        if (Time.frameCount % coinFrequency == 0)
        {

            coinFrequency= UnityEngine.Random.Range(5, 10) * 20;

            CreateMushrooms();
        }
        if (Time.frameCount % inekornFrequency == 0 && TripGlobalDifficulty.difficulty>0)
        {
            inekornFrequency = UnityEngine.Random.Range(10, 20) *10;
            CreateInekorn();
        }
        if (Time.frameCount % kabakFrequency == 0 && TripGlobalDifficulty.difficulty > 1)
        {
            kabakFrequency = UnityEngine.Random.Range(5, 10) * 20;
            CreateKabak();
        }
    }
    
    void CreateInekorn()
    {
    
        Vector3 v = character.position;

        // A stored position of 0 means nothing has spawned yet. Later ones land 15–44 units past
        // the previous one, whatever the character's position.
        v.x =lastInekornPosition==0 ? v.x + 50f : lastInekornPosition+Random.Range(15,45);
        lastInekornPosition = v.x;

     	v.y = -1f; 						//inekornddan Y koordinati -1 oldugu icin sonraya raycastlar kaliyor
        v.z = -1f; 
       

        GameObject o = Instantiate(inekorn, v, Quaternion.Euler(273, 160, 0)) as GameObject;
        // Put on layer 11 like the platforms, so the character's ground rays treat it as ground.
        o.layer = 11;
        
        int layerMask= 1 << 11;
        
        
        RaycastHit hit;
        // Kept only when a platform lies within 5 below and nothing lies within 1 above. It is
        // then set 2.5 above the hit object's origin.
        if (Physics.Raycast(o.transform.position, -Vector3.up, out hit, 5f,layerMask))
        {
            if (Physics.Raycast(o.transform.position, Vector3.up, 1 , layerMask))
            {
                Debug.Log("inekorn üstünde bisey var");
                Destroy(o);
            }
            else {

                Vector3 position = o.transform.position;
                position.y = hit.transform.position.y +2.5f;
                o.transform.position = position;
                
            }

           
        }
        else
        {
           
            Debug.Log("inekornun alti bos");
            Destroy(o);
            
            
        }
        
        
    }
    
     void CreateKabak()
    {
        
        
        Vector3 v = character.position;
        v.x = lastKabakPosition==0 ? v.x + 50f : lastKabakPosition+Random.Range(50,100);
        lastKabakPosition = v.x;
        // The extra 100–149 is added after the chain value is stored. For example, a last value of
        // 200 plus 60 stores 260, then adding 120 places the kabak at 380.
        v.x += UnityEngine.Random.Range(100, 150);
        v.y = Random.Range(-2,2);
        v.z = 0;

        Instantiate(kabak, v, Quaternion.identity);                // Balkabaklari caigrirliyor

    }

    void CreateMushrooms()
    {
        
        Vector3 v = character.position;

        v.x = lastCoinPosx==0 ? v.x + 50f : lastCoinPosx+Random.Range(15,45);
        lastCoinPosx = v.x;

        // The integer range -25..14 divided by 10 gives y from -2.5 to 1.4 in steps of 0.1.
        v.y = Random.Range(-25, 15)/10f;								//Y KOORDINATLARI
        v.z = 0;
        
        GameObject o = Instantiate(prefabs[Random.Range(0,prefabs.Length)], v, Quaternion.identity) as GameObject;

        int layerMask= 1 << 11;

        // Each child of the group is tested with a thin capsule of radius 0.1. Children that
        // overlap a layer-11 platform are destroyed, and the rest stay loose in the scene once the
        // parent is removed.
        foreach(Transform trans in o.transform)
        {
            Vector3 p1 = trans.position;
            p1.y -= 0.01f;
            Vector3 p2 = trans.position;
            p2.y+= 0.01f;    

            if( Physics.CheckCapsule(p1,p2, 0.1f,layerMask))
            {
                Destroy(trans.gameObject);

            }
        }
        o.transform.DetachChildren();
        Destroy(o);
        
    }

}
