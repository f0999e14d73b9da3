using UnityEngine;

/// <summary>
/// Scene 5, the platform tutorial: the day in its tutorial form, "Tutorial" with its hint and
/// CONTINUE button on the HUD before the camera named Camera, and the tut_N triggers that show
/// each hint as the character walks through them. The character starts behind the wall, with
/// a pit past the ground's left end, so that every hint comes before the mushrooms that fill
/// the bar: more between the day's own and after them.
/// </summary>
public static class Scene5
{
	public static void Build()
	{
		Scene2.Day(true);

		GameObject ui = GameObject.Find("UI(Clone)");
		PlatformTutorial tut = Make.Obj("Tutorial").AddComponent<PlatformTutorial>();
		tut.hint = Make.Label("tut-text", ui);
		tut.hint.transform.localPosition = new Vector3(0f, 150f, 0f);
		tut.continueButton = Make.Button("tut-continue", ui, 0f, -150f);
		tut.continueButton.AddComponent<UILabel>();

		GameObject.Find("Char(Clone)").transform.position = new Vector3(-13f, 1f, 0f);
		GameObject hell = Make.Obj("hell", null, -30f, -8f);
		hell.tag = "hell";
		BoxCollider pit = hell.AddComponent<BoxCollider>();
		pit.isTrigger = true;
		pit.size = new Vector3(30f, 2f, 1f);

		GameObject mushroom = GameObject.Find("PlatformPool").GetComponent<PlatformPool>().mushroom;
		for (float x = 2.5f; x <= 19f; x += 0.5f)
			if (x > 16f || x % 1f != 0f)
				((GameObject)Object.Instantiate(mushroom)).transform.position = new Vector3(x, 1f, 0f);

		// Arrows where it starts, the jump before the wall, the rest after the wall and the
		// obstacle, with the gnome to jump on between the last two.
		float[] at = { -13f, -11.5f, -7.5f, -6f, -2.5f, -1f, 5f };
		Scene2.Enemy<PlatformGnomeMelee>("TutGnome", 3f, "platformGnome").attacking = true;
		for (int i = 0; i < at.Length; i++) {
			GameObject trigger = Make.Obj("tut_" + i, null, at[i], 4f);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// Tall, so that a jump cannot pass over it.
			box.size = new Vector3(0.5f, 12f, 1f);
		}
	}
}
