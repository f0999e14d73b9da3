using UnityEngine;

/// <summary>
/// Scene 0, the splash: the logo that StartScript fades in and out before it loads the menu, the
/// music that lives on through every scene, and the GameManager that Music.Start looks up and
/// every later scene finds kept.
/// </summary>
public static class Scene0
{
	public static void Build()
	{
		GameObject gm = Make.Obj("GameManager");
		gm.AddComponent<GameManager>();
		gm.AddComponent<GoogleAnalyticsV3>();

		Music music = Make.Sound("Music").gameObject.AddComponent<Music>();
		music.platformMusic = Clip("platform");
		music.desertMusic = Clip("desert");
		music.tripMusic = Clip("trip");

		GameObject logo = Make.Obj("Texture");
		logo.AddComponent<UIWidget>().color = new Color(1f, 1f, 1f, 0f);

		AudioSource splash = Make.Sound("Splash");
		splash.clip = Clip("splash");
		splash.gameObject.AddComponent<StartScript>();
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
