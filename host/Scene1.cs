using UnityEngine;

/// <summary>
/// Scene 1, the menu: what MainMenuController looks up. Buttons sit apart on the screen of the
/// camera named Camera; panels open over them nearer the camera, so their buttons are hit first.
/// </summary>
public static class Scene1
{
	public static void Build()
	{
		Make.Camera("Camera");
		GameObject root = Make.Obj("UI Root");

		GameObject menu = Make.Obj("MainMenu");
		Make.Sound("buttonSound", menu);
		menu.AddComponent<AudioSource>();
		menu.AddComponent<MainMenuController>();

		Make.Obj("Loading").AddComponent<GUITexture>();
		GameObject white = Make.Obj("WhiteScreen", null, 0f, 0f, -8f);
		white.AddComponent<MeshRenderer>();
		white.AddComponent<MakeFullScreenWidget>();
		white.AddComponent<WhiteScreen>();
		GameObject black = Make.Sprite("black", root, "black").gameObject;
		black.transform.localPosition = new Vector3(0f, 0f, -1f);
		black.AddComponent<MakeFullScreenWidget>();

		// The office the intro plays in.
		Make.Obj("char_sitting").AddComponent<Animation>();
		Make.Obj("window");
		Make.Obj("broken_window");
		Make.Obj("particule").AddComponent<ParticleSystem>();

		Make.Label("total-Mushrooms", root);
		Make.Label("green-Mushrooms", root);
		Make.Label("day-text", root);

		GameObject play = Make.Button("play-button", root, 0f, -200f);
		play.AddComponent<MainMenuTextAnimation>().factor = 1.1f;
		Make.Button("shop-button", root, 200f, -200f);
		Make.Button("credits-button", root, -550f, -300f);
		Make.Button("statistics-button", root, -400f, -300f);
		Make.Button("lang-button", root, -250f, -300f);
		Make.Button("achievement-button", root, 400f, -300f);
		Make.Button("leaderboard-button", root, 550f, -300f);
		Make.Button("sound-button", root, -550f, 300f).AddComponent<UISprite>().spriteName = "sound-on";
		Make.Button("rate-button", root, -400f, 300f);
		Make.Button("twitter-button", root, -250f, 300f);
		Make.Button("facebook-button", root, -100f, 300f);
		Make.Button("reset-button", root, -550f, 0f);
		Make.Button("exit-button", root, -550f, 150f);
		Make.Button("credits-image", root, 0f, 1500f).transform.localPosition = new Vector3(0f, 1500f, -5f);

		// The missions slide in from the right edge; the script sets their place on the anchor.
		GameObject missions = Make.Obj("missions", Make.Obj("Anchor-Right", root, 560f, -500f));
		Make.Button("mission-title", missions, -40f, 0f);
		for (int i = 1; i <= 3; i++) {
			GameObject holder = Make.Obj("mission-" + i + "-holder", missions, 0f, -100f * i);
			Make.Label("text", holder);
			Make.Label("count", holder);
			Make.Label("tmp-count", holder);
		}

		// Panels start shut at scale 0; the script opens them to scale 1.
		GameObject stats = Panel("PanelStatistics", root);
		Make.Label("max-day", stats);
		Make.Label("max-meter", stats);
		Make.Label("max-mushroom", stats);
		Make.Button("close-button", stats, 300f, 150f);
		Make.Button("reset", stats, -150f, -150f);

		GameObject lang = Panel("PanelLang", root);
		string[] codes = { "EN", "TR", "IT", "PO", "FR", "DE", "ES" };
		for (int i = 0; i < codes.Length; i++)
			Make.Button(codes[i], lang, -300f + 150f * (i % 4), i < 4 ? 50f : -100f);
		Make.Button("close-button-lang", lang, 300f, 200f);

		Panel("PanelRate", root);
		Make.Button("close-button-exit", Panel("PanelExit", root), 300f, 100f);
	}

	static GameObject Panel(string name, GameObject root)
	{
		return Make.Obj(name, root, 0f, 0f, -2f);
	}
}
