/*
 * Builds the run's ground as a chain of "landlord" objects: a left cap, a number of centre tiles,
 * a right cap, and one box collider on layer 11. startVector.x marks where the next set begins,
 * and Update appends a set whenever that point is within 100 units ahead of the character. Sets
 * are separated by gaps of 4 or 6 units, and tile widths are measured from the scene objects Land,
 * LandLeft and LandRight.
 */
using UnityEngine;

public class D3TripLandCreator : MonoBehaviour 
{
    public GameObject land;
    public GameObject landLeft;
    public GameObject landRight;
    float landWidth, leftWidth, rightWidth,landHeight;
	public Vector3 startVector;
    public PhysicMaterial mat;
	public Transform character;
	public Transform parents;

	// Use this for initialization
	void Start () {
        //get lands and remove 0.01f because we are using one way colliders
        GameObject centerOBJ = GameObject.Find("Land");
		GameObject rightOBJ = GameObject.Find("LandRight");
		GameObject leftOBJ = GameObject.Find("LandLeft");

		landWidth = centerOBJ.renderer.bounds.max.x - centerOBJ.renderer.bounds.min.x - 0.01f;
		leftWidth = leftOBJ.renderer.bounds.max.x - leftOBJ.renderer.bounds.min.x - 0.01f;
		rightWidth = rightOBJ.renderer.bounds.max.x - rightOBJ.renderer.bounds.min.x - 0.01f;

		landHeight = centerOBJ.renderer.bounds.max.y - centerOBJ.renderer.bounds.min.y;

		// The first set is long, with 20–39 centre tiles.
		CreateSet(Random.Range(20,40));
	}
	
	// Update is called once per frame
	void Update () {
		if (startVector.x - character.position.x <= 100)
		{
			CreateSet(0);
		}
	}

	void CreateSet(int count)
	{
        // A count of 0 means it is rolled from the difficulty. For example, with difficulty 1 the
        // range is 10/2 to 50/2.
        count = count == 0 ? UnityEngine.Random.Range(10 / (TripGlobalDifficulty.difficulty+1), 50 / (TripGlobalDifficulty.difficulty+1)) : count;
		float width = count * landWidth + (leftWidth + rightWidth);
		GameObject landlord = new GameObject();
		landlord.name = "landlord";
		GameObject left = Instantiate(landLeft, Vector3.zero, Quaternion.Euler(270,0,0)) as GameObject;
        left.transform.parent = landlord.transform;
        
        // Pieces are laid out in landlord-local space, centred on 0, with a cursor that walks
        // right by half-widths.
        Vector3 position = new Vector3(-width/2 + leftWidth/2, 0, 0);
        left.transform.localPosition = position;
        position.x += leftWidth/2;

        for (int i = 0; i < count; i++)	
		{
			GameObject center = Instantiate(land, Vector3.zero, Quaternion.Euler(270,0,0)) as GameObject;
            center.transform.parent = landlord.transform;

			position.x += landWidth/2;
			center.transform.localPosition = position;
			position.x += landWidth/2;
		}

        GameObject right = Instantiate(landRight, Vector3.zero, Quaternion.Euler(270, 0, 0)) as GameObject;
        right.transform.parent = landlord.transform;
        position.x += rightWidth/2;
        right.transform.localPosition = position;

      	
        BoxCollider box = landlord.AddComponent<BoxCollider>();
        // One collider spans the full set width at depth 5, in place of a collider on each piece.
        box.size = new Vector3(width, landHeight, 5);
        box.center = Vector3.zero;
        box.material = mat;

        // Placed so that the set's left edge sits at startVector.x.
        landlord.transform.position = new Vector3(startVector.x + width/2, startVector.y, 0);
		landlord.transform.parent = parents;
        landlord.layer = 11;
        // The integer roll 2 or 3, doubled, gives a gap of 4 or 6.
        float gap = UnityEngine.Random.Range(2, 4)*2;
        startVector.x += width;
        startVector.x += gap;
	}
}
