/*
 * Builds the shop scene with the camera, loading and white screens, the counters and back-button
 * on the UI root, and a pop-up hidden at y 550. ShopControllerNew goes on the ShopController
 * object beside its four sounds, and its fields are filled after it is added: the list buttons,
 * the parallel name and cost arrays, and four item lists. Each list item gets parts that depend on
 * its list: a cost and buy button, costume buttons, or a mushroom pack.
 */
using UnityEngine;

/// <summary>
/// Scene 4, the shop: what ShopControllerNew looks up. Four lists start hidden below the screen;
/// their items sit 600 apart as the script swipes them, each item's buttons under it. The list
/// buttons and back-button are a row at the top; the pop-up hides above and drops in nearer the
/// camera named Camera, so its buttons are hit first.
/// </summary>
public static class Scene4
{
	public static void Build()
	{
		Make.Camera("Camera");
		Make.Obj("Loading").AddComponent<GUITexture>();
		GameObject white = Make.Obj("WhiteScreen", null, 0f, 0f, -8f);
		white.AddComponent<MeshRenderer>();
		white.AddComponent<MakeFullScreenWidget>();
		white.AddComponent<WhiteScreen>();

		GameObject root = Make.Obj("UI Root");
		Make.Label("totalMushrooms", root).transform.localPosition = new Vector3(500f, 300f, 0f);
		Make.Label("greenMushrooms", root).transform.localPosition = new Vector3(500f, 250f, 0f);
		Make.Button("back-button", root, -560f, 300f);

		GameObject popup = Make.Obj("PopUp", null, 0f, 550f, -5f);
		Make.Button("back-popup-button", popup, -150f, -100f);
		Make.Button("buy-more-green-button", popup, 150f, -100f);

		GameObject shop = Make.Obj("ShopController");
		Make.Sound("buySound", shop);
		Make.Sound("equipSound", shop);
		Make.Sound("notEnoughSound", shop);
		Make.Sound("buttonSound", shop);
		ShopControllerNew s = shop.AddComponent<ShopControllerNew>();
		// The list buttons get a UISprite on top of the collider, since the fields take the
		// widget, not the object.
		s.toolsButton = ListButton("tools-button", root, -300f);
		s.costumesButton = ListButton("costumes-button", root, -100f);
		s.getMushroomsButton = ListButton("free-mushrooms-button", root, 100f);
		s.buyMushroomsButton = ListButton("buy-mushrooms-button", root, 300f);

		// The "-owned" keys: tools at items 5 to 7 keep their counters in the GameManager; each
		// costume has its model in the day's PlatformClothManager.
		s.toolNames = new[] { "pill", "aura", "coffee", "key", "magnet", "holyPlatform", "holyTrip" };
		s.toolsCost = new[] { 300, 500, 200, 400, 1000, 1500, 2000 };
		s.costumeNames = new[] { "punk", "horse", "hipster", "darth", "woman", "zombie", "redCap" };
		s.costumeCosts = new[] { 1000, 2000, 3000, 4000, 5000, 6000, 1500 };
		s.costumeGreenCosts = new[] { 10, 15, 20, 25, 30, 40, 10 };
		s.freeMushroomNames = new[] { "facebook", "twitter", "rate" };
		s.freeMushroomCosts = new[] { 200, 200, 300 };
		s.getMushroomCosts = new[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f };
		s.getMushroomEarnings = new[] { 20, 50, 125, 400, 1000 };

		// The size field is set inside the call, so the stored count and the number of items made
		// are always the same; for example, 7 tools make item-1 to item-7.
		s.toolsList = List("ToolsList", s.toolListSize = 7);
		s.costumesList = List("CostumesList", s.costumesListSize = 7);
		s.freeMushroomList = List("FreeMushroomList", s.freeMushroomListSize = 3);
		s.getMushroomList = List("GetMushroomList", s.getMushroomListSize = 5);
		foreach (Transform item in s.toolsList.transform)
			BuyParts(item.gameObject);
		foreach (Transform item in s.freeMushroomList.transform)
			BuyParts(item.gameObject);
		foreach (Transform item in s.costumesList.transform) {
			// A costume's buttons group has the normal price on the left, the green price on the
			// right and equip in the middle. Each tap target sits 70 below its label.
			GameObject buttons = Make.Sprite("buttons", item.gameObject).gameObject;
			Part(Make.Label("cost", buttons), -150f, -150f);
			Part(Make.Sprite("red-mushroom-icon", buttons), -100f, -150f);
			Part(Make.Sprite("lock-icon", buttons), -200f, -150f);
			Widget("buy-normal", buttons, -150f, -220f);
			Part(Make.Label("green-cost", buttons), 150f, -150f);
			Part(Make.Sprite("green-mushroom-icon", buttons), 200f, -150f);
			Widget("buy-green", buttons, 150f, -220f);
			Part(Make.Label("equip-label", buttons), 0f, -150f);
			Widget("equip-button", buttons, 0f, -220f);
		}
		// The counter goes up only on the last label, so the three parts of one item share a
		// number: item-1 gets pack1, pack1-Desc and pack1-cost. The numbers follow the order the
		// children are enumerated in.
		int pack = 1;
		foreach (Transform item in s.getMushroomList.transform) {
			Widget("pack" + pack, item.gameObject, 0f, -200f);
			Part(Make.Label("pack" + pack + "-Desc", item.gameObject), 0f, 0f);
			Part(Make.Label("pack" + pack++ + "-cost", item.gameObject), 0f, -120f);
		}
	}

	static UISprite ListButton(string name, GameObject root, float x)
	{
		return Make.Button(name, root, x, 300f).AddComponent<UISprite>();
	}

	/// <summary>
	/// A list sits at y -1000 and its item i at x 600 × (i − 1), so item-1 is at 0 and item-3 at
	/// 1200.
	/// </summary>
	static GameObject List(string name, int size)
	{
		GameObject list = Make.Obj(name, null, 0f, -1000f);
		for (int i = 1; i <= size; i++)
			Make.Obj("item-" + i, list, 600f * (i - 1), 0f);
		return list;
	}

	/// <summary>
	/// The cost label is on the left, the icon on the right, and the buy target lies below them.
	/// </summary>
	static void BuyParts(GameObject item)
	{
		Part(Make.Label("cost", item), -60f, -130f);
		Part(Make.Sprite("buy-icon", item), 60f, -130f);
		Widget("buy", item, 0f, -200f);
	}

	static void Widget(string name, GameObject parent, float x, float y)
	{
		Make.Button(name, parent, x, y).AddComponent<UISprite>();
	}

	/// <summary>
	/// Moves a widget that Make created at its parent's origin.
	/// </summary>
	static void Part(UIWidget w, float x, float y)
	{
		w.transform.localPosition = new Vector3(x, y, 0f);
	}
}
