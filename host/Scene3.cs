using UnityEngine;

/// <summary>
/// Scene 3, the dream-world run: what D3TripCharacter, D3TripUIController, the pool, the creators
/// and the hazards look up. The run goes along +x on land of layer 11 whose top is at y -2.5; a
/// "hell" trigger lies under everything and the boss waits ahead. The HUD sits apart at y 1000
/// before the camera named Camera, with a screen-wide box behind it to tap anywhere.
/// </summary>
public static class Scene3
{
	public static void Build()
	{
		Run(false);
	}

	/// <summary>
	/// The run; the tutorial of scene 6 is the same run with isTut on its HUD.
	/// </summary>
	public static void Run(bool isTut)
	{
		// The project's layers: the pickup trigger (15) meets the mushrooms (8), not the land and
		// acne (11) nor the rest (0), so a hazard is met once, by the body.
		Physics.IgnoreLayerCollision(15, 0);
		Physics.IgnoreLayerCollision(15, 11);
		Make.Obj("TripGlobalDifficulty").AddComponent<TripGlobalDifficulty>();
		GameObject white = Make.Obj("WhiteScreen", null, 0f, 1000f, -8f);
		white.AddComponent<MeshRenderer>();
		white.AddComponent<WhiteScreen>();

		// The pool: its hidden mushroom to copy and three lists of land chunks.
		D3TripPool pool = Make.Obj("Pool", null, 0f, -100f).AddComponent<D3TripPool>();
		pool.mushroom = Mushroom("mushroom", null, 0f, 0f);
		pool.mushroom.SetActive(false);
		pool.mushroomPrefabs = new GameObject[0];
		pool.holyMushroom = new Material();
		pool.holyMushroom.name = "holy";
		pool.landPrefabs = new MultiGameObject[3];
		for (int i = 0; i < 3; i++) {
			pool.landPrefabs[i] = new MultiGameObject();
			pool.landPrefabs[i].gameObjects = new GameObject[3];
			for (int j = 0; j < 3; j++) {
				pool.landPrefabs[i][j] = Engine.Prefab("chunk");
				Make.Obj("_statics", pool.landPrefabs[i][j], 0f, 0f);
			}
		}

		GameObject ch = Make.Obj("Char", null, 1f, -1.5f);
		ch.AddComponent<Rigidbody>();
		D3TripCharacter character = ch.AddComponent<D3TripCharacter>();
		character.horizontalSpeedBase = 10f;
		character.horizontalSpeed = 10f;
		character.jumpForce = 20f;
		character.density = 0.04f;
		character.bounceMat = new PhysicMaterial();
		Make.Obj("aura", ch);
		GameObject trig = Make.Obj("trig", ch);
		trig.layer = 15;
		Trigger(trig, 1f);
		Make.Obj("Physical Collider", ch).AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		Make.Sound("jumpSound", ch);
		Make.Sound("falldownSound", ch);
		Make.Sound("dieSound", ch);
		GameObject goblin = Make.Obj("Goblin", ch);
		Animation anim = goblin.AddComponent<Animation>();
		foreach (string clip in new string[] { "trip_run", "trip_jump", "trip_float", "trip_land2" })
			anim.AddClip(new AnimationClip(), clip);
		// The ragdoll: limbs with colliders and rigidbodies, off until a death turns them on.
		GameObject hip = Make.Obj("Fukko_Hip_Control", Make.Obj("Fukko_Up_Body_Control", Make.Obj("Fukko_Root_Control", goblin)));
		GameObject rootBone = Limb("Fukko_RootBone", hip, 0f);
		Limb("Fukko_Spine1", rootBone, 0.5f);
		Limb("Fukko_L_Leg", rootBone, -0.5f);
		Limb("Fukko_R_Leg", rootBone, -0.5f);

		// Land is built from these pieces; the ones in the scene are measured, the prefabs copied.
		D3TripLandCreator lands = Make.Obj("LandCreator").AddComponent<D3TripLandCreator>();
		string[] pieces = { "Land", "LandLeft", "LandRight" };
		GameObject[] prefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			Make.Obj(pieces[i], lands.gameObject, 0f, -50f).AddComponent<MeshRenderer>().transform.localScale = new Vector3(2f, 5f, 1f);
			prefabs[i] = Engine.Prefab(pieces[i]);
			prefabs[i].AddComponent<MeshRenderer>();
			prefabs[i].transform.localScale = new Vector3(2f, 5f, 1f);
		}
		lands.land = prefabs[0];
		lands.landLeft = prefabs[1];
		lands.landRight = prefabs[2];
		lands.startVector = new Vector3(-10f, -5f, 0f);
		lands.mat = new PhysicMaterial();
		lands.character = ch.transform;
		lands.parents = Make.Obj("Lands").transform;

		// Mushroom groups, the acne and the pumpkin with its eyes.
		D3TripCoinCreator coins = Make.Obj("CoinCreator").AddComponent<D3TripCoinCreator>();
		coins.character = ch.transform;
		GameObject row = Engine.Prefab("row");
		GameObject arc = Engine.Prefab("arc");
		for (int i = 0; i < 5; i++) {
			Mushroom("mushroom", row, 1.5f * i, 0f);
			Mushroom("mushroom", arc, 1.5f * i, i * (4 - i) * 0.5f);
		}
		coins.prefabs = new GameObject[] { row, arc };
		coins.inekorn = Engine.Prefab("acne");
		coins.inekorn.tag = "tripAcne";
		coins.inekorn.AddComponent<MeshRenderer>();
		Trigger(coins.inekorn, 0.75f);
		coins.kabak = Engine.Prefab("kabak");
		coins.kabak.tag = "tripKabak";
		coins.kabak.AddComponent<MeshRenderer>();
		Trigger(coins.kabak, 1f);
		D3TripKabak kabak = coins.kabak.AddComponent<D3TripKabak>();
		kabak.eyeOpen = new Texture2D(1, 1);
		kabak.eyeClosed = new Texture2D(1, 1);
		Make.Obj("eye", coins.kabak, -0.3f, 0.3f).AddComponent<D3TripEye>();
		Make.Obj("eye", coins.kabak, 0.3f, 0.3f).AddComponent<D3TripEye>();

		GameObject boss = Make.Obj("tripBoss", null, 400f, -1.5f);
		boss.tag = "tripBoss";
		boss.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		boss.collider.isTrigger = true;
		GameObject hell = Make.Obj("hell", null, 50000f, -20f);
		hell.tag = "hell";
		hell.AddComponent<BoxCollider>().size = new Vector3(200000f, 10f, 100f);
		hell.collider.isTrigger = true;

		// The HUD.
		Make.Camera("Camera", 0f, 1000f, -10f);
		GameObject ui = Make.Obj("UI Controller", null, 0f, 1000f);
		ui.AddComponent<D3TripUIController>().isTut = isTut;
		Make.Button("screen", ui, 0f, 0f).transform.localScale = new Vector3(12.8f, 7.2f, 1f);
		ui.transform.Find("screen").localPosition = new Vector3(0f, 0f, 5f);
		Make.Label("saniye", ui);
		Make.Label("shroom-text", ui);
		Make.Label("tut-text", ui);
		Make.Label("temp-mission-text", Make.Sound("temp-mission", ui).gameObject);
		GameObject end = Make.Obj("PanelEnd", ui);
		Make.Label("trip-text", end);
		Make.Label("collected-text", end);
		Make.Label("level-text", end);
		Make.Label("next-day-text", Make.Button("next-day-button", end, 0f, -250f));
		GameObject missions = Make.Obj("missions", end);
		for (int i = 1; i <= 3; i++) {
			GameObject holder = Make.Obj("mission-" + i + "-holder", missions, 0f, -60f * i);
			Make.Label("text", holder);
			Make.Label("count", holder);
			Make.Label("tmp-count", holder);
		}
	}

	static void Trigger(GameObject go, float radius)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = radius;
		s.isTrigger = true;
	}

	static GameObject Mushroom(string name, GameObject group, float x, float y)
	{
		GameObject m = group == null ? Engine.Prefab(name) : Make.Obj(name, group, x, y);
		m.tag = "coin";
		m.layer = 8;
		m.AddComponent<MeshRenderer>();
		m.AddComponent<AudioSource>();
		Trigger(m, 0.5f);
		m.AddComponent<TripCoin>().sounds = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };
		return m;
	}

	static GameObject Limb(string name, GameObject parent, float y)
	{
		GameObject limb = Make.Obj(name, parent, 0f, y);
		limb.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		limb.collider.enabled = false;
		limb.AddComponent<Rigidbody>().isKinematic = true;
		return limb;
	}
}
