using UnityEngine;

/// <summary>
/// Scene 2, the platform day: what PlatformUIController, PlatformCharacter, PlatformClothManager,
/// the controller, the pool, the cameras and the level look up. The day goes along x on ground of
/// layer 16 whose top is at y 0: to the right the mushrooms, then each hazard, then a gap over a
/// "hell" trigger; to the left a low obstacle (layer 14) to vault and a wall. The HUD sits apart
/// at y 1000 before the camera named Camera, its centre left empty to tap the screen.
/// </summary>
public static class Scene2
{
	public static void Build()
	{
		Day(false);
	}

	/// <summary>
	/// The day; the platform tutorial of scene 5 is the same day with isTut on the HUD and the
	/// character, and adds its own hints.
	/// </summary>
	public static void Day(bool isTut)
	{
		// First, so that its Awake makes a GameManager before the character looks one up when the
		// day is opened on its own.
		PlatformUIController ui = Make.Obj("UI Controller").AddComponent<PlatformUIController>();
		ui.isTut = isTut;
		Hud();

		GameObject main = Make.Obj("Main Camera", null, 0f, 3f, -12f);
		main.AddComponent<Camera>();
		main.AddComponent<PlatformCameraControl>().z_distance = 12f;
		main.AddComponent<CameraShake>();
		Make.Camera("BG Camera", 0f, -500f);
		GameObject bg = Make.Obj("Background", null, 0f, -500f, 10f);
		bg.AddComponent<MeshRenderer>();
		bg.AddComponent<offsettAnimation>().offsetSpeed = 0.05f;
		GameObject tunnel = Make.Obj("Tunnel", main, 0f, 0f, 5f);
		tunnel.AddComponent<MeshRenderer>();
		Tunnelling tunnelling = tunnel.AddComponent<Tunnelling>();
		tunnelling.rotationSpeed = 10f;
		tunnelling.offsetSpeed = 1f;
		GameObject white = Make.Obj("WhiteScreen", null, 0f, 1000f, -8f);
		white.AddComponent<MeshRenderer>();
		white.AddComponent<WhiteScreen>();
		Make.Obj("Loading").AddComponent<GUITexture>();
		Make.Obj("Controller").AddComponent<PlatformController>();

		GameObject mushroom = Engine.Prefab("mushroom");
		mushroom.tag = "coin";
		mushroom.AddComponent<SphereCollider>().isTrigger = true;
		mushroom.AddComponent<AudioSource>();
		Rigidbody body = mushroom.AddComponent<Rigidbody>();
		body.isKinematic = true;
		// Light, so that a vase's push scatters them.
		body.mass = 0.02f;
		PlatformPool pool = Make.Obj("PlatformPool", null, 0f, -50f).AddComponent<PlatformPool>();
		pool.mushroom = mushroom;
		pool.green = true;

		Character(isTut);
		Level(mushroom);
	}

	static void Hud()
	{
		Make.Camera("Camera", 0f, 1000f);
		GameObject root = Make.Obj("UI(Clone)", null, 0f, 1000f);

		GameObject tl = Make.Obj("PanelTL", root, -560f, 180f);
		Button("coffee-button", tl, 0f, 0f);
		Button("pill-button", tl, 120f, 0f);
		Button("key-button", tl, 240f, 0f);
		Make.Obj("mantar-bar", root, -400f, 300f).AddComponent<MeshRenderer>();
		GameObject face = Make.Obj("kafa", root, -560f, 300f);
		face.AddComponent<MeshRenderer>();
		Animation faceAnim = face.AddComponent<Animation>();
		for (int i = 1; i <= 5; i++)
			faceAnim.AddClip(new AnimationClip(), "kafa_" + i);

		GameObject pause = Button("pause-button", root, 580f, 300f);
		Make.Sprite("pause-icon", pause, "pause-icon");
		Button("home-button", root, 440f, 300f);
		GameObject shop = Button("shop-button", root, 300f, 300f);
		Make.Label("shop-text", shop, "SHOP");
		Make.Label("day-text", root).transform.localPosition = new Vector3(0f, 300f, 0f);
		Make.Label("day-animation", root).transform.localPosition = new Vector3(0f, -500f, 0f);
		Make.Sprite("shroom-icon", root, "shroom");
		Make.Label("shroom-text", root);
		GameObject green = Make.Obj("green-shroom", root);
		Make.Sprite("green-shroom-icon", green, "green-shroom");
		Make.Label("green-shroom-text", green);

		GameObject temp = Make.Obj("temp-mission", root, 0f, 250f);
		temp.AddComponent<AudioSource>();
		Make.Label("temp-mission-text", temp);
		Make.Obj("temp-particle", temp).AddComponent<ParticleSystem>();

		// The missions slide in when paused; the script sets their place on the anchor.
		GameObject missions = Make.Obj("missions", Make.Obj("Anchor-Right", root, 560f, 0f), -1086f, -120f);
		for (int i = 1; i <= 3; i++) {
			GameObject holder = Make.Obj("mission-" + i + "-holder", missions, 0f, -100f * i);
			Make.Label("text", holder);
			Make.Label("count", holder);
			Make.Label("tmp-count", holder);
			Make.Sprite("bg", holder, "mission-bg");
		}

		// The lose panel waits above the screen, the popup behind it; the script slides them in.
		GameObject lost = Make.Obj("PanelLost", root, 0f, 768f);
		Button("retry-button", Make.Obj("Retry", lost), -150f, -150f);
		Button("continue-button", Make.Obj("Continue", lost), 150f, -150f);
		GameObject popup = Make.Obj("PopUp", root, 0f, 550f, -5f);
		Button("back-button", popup, -150f, 0f);
		Button("buy-button", popup, 150f, 0f);

		Button("left-arrow", root, -560f, -280f);
		Button("right-arrow", root, -420f, -280f);
		Button("jump-button", root, 560f, -280f);
	}

	/// <summary>
	/// A tap target with a widget: the scripts switch the arrows' widgets on and off.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject b = Make.Button(name, parent, x, y);
		b.AddComponent<UISprite>().spriteName = name;
		return b;
	}

	static void Character(bool isTut)
	{
		GameObject ch = Make.Obj("Char(Clone)", null, 0f, 1f);
		ch.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		ch.AddComponent<AudioSource>();
		PlatformCharacter c = ch.AddComponent<PlatformCharacter>();
		c.isTut = isTut;
		c.jumpForce = 9f;
		c.mantarBar = GameObject.Find("UI(Clone)/mantar-bar").renderer;
		GameObject face = GameObject.Find("UI(Clone)/kafa");
		c.kafaAnim = face.animation;
		c.kafaMat = face.renderer.material;
		c.kafaTextures = new Texture[8];
		for (int i = 0; i < 8; i++)
			c.kafaTextures[i] = new Texture2D(1, 1);
		c.tripFukko = new Material();
		c.tripFukko.name = "trip";
		c.walkCity = new AudioClip();
		c.walkGrass = new AudioClip();
		c.walkSnow = new AudioClip();

		Make.Obj("tears", ch);
		GameObject trig = Make.Obj("trig", ch);
		SphereCollider reach = trig.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 0.6f;
		GameObject physical = Make.Obj("Physical Collider", ch);
		physical.tag = "char";
		physical.AddComponent<BoxCollider>().size = new Vector3(0.8f, 2f, 0.8f);
		foreach (string s in new string[] { "walkSound", "tripSound", "painSound", "jumpSound", "doubleJumpSound", "fallSound", "coffeeSound", "fallDownSound", "deathSound", "vaultSound" })
			Make.Sound(s, ch);

		// One model a costume; the cloth manager keeps the active one and names it Goblin.
		string[] costumes = { "original", "punk", "horse", "hipster", "darth", "woman", "zombie", "redCap" };
		GameObject[] models = new GameObject[costumes.Length];
		for (int i = 0; i < costumes.Length; i++) {
			GameObject m = models[i] = Make.Obj("fukko-" + costumes[i], ch);
			Animation anim = m.AddComponent<Animation>();
			foreach (string clip in new string[] { "fukko_idle", "fukko_run", "fukko_leap", "fukko_jump", "fukko_roll", "fukko_float", "fukko_wakeup", "trip_run" })
				anim.AddClip(new AnimationClip(), clip);
			Make.Obj("Plane05", m).AddComponent<MeshRenderer>();
			GameObject rootBone = Make.Obj("Fukko_Root_Control", m);
			GameObject blood = Make.Obj("Blood", rootBone);
			blood.AddComponent<ParticleSystem>();
			Make.Obj("drops", blood).AddComponent<ParticleSystem>();
			// The ragdoll: limbs with colliders and bodies, off until a death from stress.
			GameObject hip = Make.Obj("Fukko_Hip_Control", rootBone);
			foreach (string limb in new string[] { "Fukko_Spine", "Fukko_L_Leg", "Fukko_R_Leg" }) {
				GameObject l = Make.Obj(limb, hip, 0f, limb == "Fukko_Spine" ? 0.5f : -0.5f);
				l.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.8f, 0.3f);
				l.AddComponent<Rigidbody>().isKinematic = true;
			}
		}
		ch.AddComponent<PlatformClothManager>().goblins = models;
	}

	static void Level(GameObject mushroom)
	{
		Box("Ground", null, 31.5f, -1f, 93f, 2f, 16);
		Box("Ground2", null, 92f, -1f, 12f, 2f, 16);
		Box("Obstacle", null, -4f, 0.625f, 1f, 1.25f, 14);
		Box("Wall", null, -9f, 1.5f, 1f, 3f, 16);
		GameObject hell = Box("hell", null, 82f, -8f, 60f, 2f, 0);
		hell.tag = "hell";
		hell.collider.isTrigger = true;

		for (int i = 0; i < 15; i++)
			((GameObject)Object.Instantiate(mushroom)).transform.position = new Vector3(2f + i, 1f, 0f);

		GameObject vase = Box("Vase", null, 20f, 0.75f, 1f, 1.5f, 0);
		vase.collider.isTrigger = true;
		vase.AddComponent<AudioSource>();
		Vazo vazo = vase.AddComponent<Vazo>();
		vazo.mushroom = mushroom;
		vazo.mushroomCount = 5;
		for (int i = 0; i < 2; i++) {
			GameObject shard = Box("shard", vase, i * 0.2f, 0f, 0.4f, 0.4f, 0);
			shard.AddComponent<Rigidbody>();
		}

		Hazard("Key", null, 24f, "platformKey");
		GameObject vault = Box("Vault", null, 28f, 1f, 2f, 2f, 0);
		vault.collider.isTrigger = true;
		vault.AddComponent<Animation>().AddClip(new AnimationClip(), "vault_open");
		vault.AddComponent<PlatformVault>().mushroomCount = 5;

		// The ice holds a wall that gives way when it breaks.
		GameObject ice = Box("Ice", null, 32f, 1f, 2.4f, 2f, 0);
		ice.tag = "breakTheIce";
		ice.collider.isTrigger = true;
		ice.AddComponent<Animation>().AddClip(new AnimationClip(), "ice_break");
		Box("Cube", ice, 0f, 0f, 1f, 2f, 16);

		Hazard("Snowman", null, 36f, "snowman");
		// The yeti and the gnomes are the roots of their colliders; the roller is two levels up.
		Enemy<PlatformYeti>("Yeti", 40f, "platformYeti").attacking = true;
		Enemy<PlatformGnomeMelee>("Gnome", 44f, "platformGnome").attacking = true;
		Hazard("Axe", Enemy<PlatformGnomeRanged>("AxeGnome", 49f, "Untagged").gameObject, -1f, "platformGnomeAxe");
		Enemy<PlatformGnomeFlying>("FlyingGnome", 52f, "platformGnomeFlying");
		// At the pit's edge, to be knocked down it.
		Enemy<PlatformGnomeMelee>("EdgeGnome", 77f, "platformGnome").attacking = true;
		GameObject roller = Make.Obj("Roller", null, 56f, 1f);
		roller.AddComponent<PlatformRoller>().direction = -Vector3.right;
		Hazard("hit", Make.Obj("wheel", roller), 0f, "platformRoller");
		Hazard("Barrel", null, 60f, "barrel");
		Hazard("Missile", null, 64f, "missile");
		Hazard("DesertSpike", null, 68f, "desertSpike");
		Hazard("Cactus", null, 72f, "cactus");
	}

	/// <summary>
	/// An enemy at x on a kinematic body: a body with the tag that the character's handlers go by
	/// and a trigger on its head, the two under the object that holds T.
	/// </summary>
	public static T Enemy<T>(string name, float x, string tag) where T : PlatformEnemy
	{
		GameObject go = Make.Obj(name, null, x, 1f);
		go.AddComponent<Rigidbody>().isKinematic = true;
		Hazard("body", go, 0f, tag);
		Box("head", go, 0f, 0.75f, 1f, 0.5f, 0).collider.isTrigger = true;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A box collider of w by h centred at (x, y) on the layer.
	/// </summary>
	static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, int layer)
	{
		GameObject go = Make.Obj(name, parent, x, y);
		go.layer = layer;
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1f);
		return go;
	}

	/// <summary>
	/// A hazard at body height on the path, or at its holder's place; solid, so that only the
	/// character's reach meets it and each touch counts once.
	/// </summary>
	static GameObject Hazard(string name, GameObject parent, float x, string tag)
	{
		GameObject go = Box(name, parent, x, parent == null ? 1f : 0f, 1f, 1f, 0);
		go.tag = tag;
		return go;
	}
}
