using UnityEngine;

/// <summary>
/// Scene 5, the platform tutorial: the day in its tutorial form, "Tutorial" with its hint and
/// CONTINUE button on the HUD before the camera named Camera, and the tut_N triggers that show
/// each hint as the character walks through them: the arrows where it starts, then the jump, the
/// stress before the mushrooms, the bar, the key before the key, the double jump before the ice
/// wall and the jump on the head before the yeti.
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

		// A second row of mushrooms where a jump reaches them, enough for the bar to fill.
		GameObject mushroom = GameObject.Find("PlatformPool").GetComponent<PlatformPool>().mushroom;
		for (int i = 0; i < 15; i++)
			((GameObject)Object.Instantiate(mushroom)).transform.position = new Vector3(2f + i, 3.5f, 0f);

		float[] at = { 0f, 1.5f, 6f, 12f, 30f, 38f, 22f };
		for (int i = 0; i < at.Length; i++) {
			GameObject trigger = Make.Obj("tut_" + i, null, at[i], 4f);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// Tall, so that a jump cannot pass over it.
			box.size = new Vector3(0.5f, 12f, 1f);
		}
	}
}
