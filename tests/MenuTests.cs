/*
 * Drives the splash scene and the main menu through Play, which starts the engine with the scenes
 * registered. Scene objects are found by path, and the engine's printed text is checked. Text
 * reads a UILabel by path, and Count counts literal occurrences of a printed string, such as how
 * often a scene loaded or sign-in failed. ToMenu starts the game and waits five seconds, past the
 * splash, so each test begins on the loaded menu. With keep it relaunches on the prefs the last
 * launch saved. Waits are in game seconds, and each assertion follows the wait that crosses an
 * animation's end.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The splash and the menu, played through the host's scenes and typed commands.
/// </summary>
public class MenuTests
{
	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	static int Count(string printed)
	{
		// Regex.Escape makes the text literal, so characters such as '.' or ':' match only
		// themselves.
		return Regex.Matches(Play.Printed.ToString(), Regex.Escape(printed)).Count;
	}

	static void ToMenu(bool keep = false)
	{
		Play.Start(keep);
		// The splash test shows the menu loads by 5 s: 2.5 to fade in, 2 to fade out and 0.5 more.
		Play.Type("wait 5");
	}

	[Fact]
	public void SplashFadesLogoThenMenuShowsProgress()
	{
		Play.Start();
		UIWidget logo = GameObject.Find("Texture").GetComponent<UIWidget>();
		// The logo starts transparent, is fully shown at 2.5 s and gone at 4.5 s, while scene 0
		// stays loaded until scene 1 loads by 5 s.
		Assert.Equal(0f, logo.color.a);
		Play.Type("wait 2.5");
		Assert.Equal(1f, logo.color.a);
		Play.Type("wait 2");
		Assert.Equal(0f, logo.color.a);
		Assert.Equal(0, Application.loadedLevel);
		Play.Type("wait 0.5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("0", Text("total-Mushrooms"));
		Assert.Equal("5", Text("green-Mushrooms"));
		Assert.Equal("DAY 1", Text("day-text"));
		Assert.Equal("0", Text("max-day"));
		Assert.Equal("RUN 75 METERS IN DREAM WORLD", Text("missions/mission-1-holder/text"));
		// The distance mission hides its count label, while the kill mission shows its target as
		// OF 1 and its progress so far.
		Assert.False(GameObject.Find("missions/mission-1-holder/count").GetComponent<UILabel>().enabled);
		Assert.Equal("KILL 1 GNOMES", Text("missions/mission-2-holder/text"));
		Assert.Equal("OF 1", Text("missions/mission-2-holder/count"));
		Assert.Equal("0", Text("missions/mission-2-holder/tmp-count"));
	}

	[Fact]
	public void PanelsOpenAndClose()
	{
		ToMenu();
		Transform missions = GameObject.Find("missions").transform;
		Play.Type("tap mission-title", "wait 0.5");
		// Each tap on the title slides the panel, to x -425 and back to 77.
		Assert.Equal(new Vector3(-425f, 684f, 0f), missions.localPosition);
		Play.Type("tap mission-title", "wait 0.5");
		Assert.Equal(new Vector3(77f, 684f, 0f), missions.localPosition);

		Transform credits = GameObject.Find("credits-image").transform;
		Play.Type("tap credits-button", "wait 1");
		Assert.Equal(new Vector3(0f, 0f, -5f), credits.localPosition);
		Play.Type("tap credits-image", "wait 1");
		Assert.Equal(new Vector3(0f, 1500f, -5f), credits.localPosition);

		Transform stats = GameObject.Find("PanelStatistics").transform;
		Play.Type("tap statistics-button", "wait 0.5");
		Assert.Equal(Vector3.one, stats.localScale);
		// The black overlay exists only while a panel is open and is destroyed on close.
		Assert.NotNull(GameObject.Find("black"));
		Play.Type("tap close-button", "wait 0.5");
		Assert.Equal(Vector3.zero, stats.localScale);
		Assert.Null(GameObject.Find("black"));
	}

	[Fact]
	public void SoundTogglesAndIsKeptOnNextLaunch()
	{
		ToMenu();
		AudioSource music = GameObject.Find("Music").audio;
		UISprite button = GameObject.Find("sound-button").GetComponent<UISprite>();
		Assert.True(music.isPlaying);
		Play.Type("tap sound-button");
		Assert.Equal("sound-off", button.spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(music.isPlaying);
		// Sound off pauses the audio listener and zeroes its volume, as well as stopping the
		// music.
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Play.Type("tap sound-button");
		Assert.Equal("sound-on", button.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(music.isPlaying);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);

		Play.Type("tap sound-button");
		// The relaunch on kept prefs shows the saved sound-off state and leaves the music stopped.
		ToMenu(true);
		Assert.Equal("sound-off", GameObject.Find("sound-button").GetComponent<UISprite>().spriteName);
		Assert.False(GameObject.Find("Music").audio.isPlaying);

		// The menu opened on its own, with no splash and so no music, still switches the sound.
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(1);
		Play.Type("wait 0.5", "tap sound-button");
		Assert.Equal("sound-on", GameObject.Find("sound-button").GetComponent<UISprite>().spriteName);
		Assert.False(AudioListener.pause);
		// Toggling without a music object must not throw, and an exception would show in the
		// printed text.
		Assert.DoesNotContain("Exception", Play.Printed.ToString());
	}

	[Fact]
	public void LanguagePanelSwitchesToTurkish()
	{
		ToMenu();
		Transform panel = GameObject.Find("PanelLang").transform;
		Play.Type("tap lang-button", "wait 0.5");
		Assert.Equal(Vector3.one, panel.localScale);
		Play.Type("tap TR", "wait 0.5");
		Assert.Equal("TR", PlayerPrefs.GetString("language"));
		// Choosing a language reloads the menu scene, so 'loaded scene 1' is printed a second
		// time.
		Assert.Equal(2, Count("loaded scene 1"));
		Assert.Equal("1. GÜN", Text("day-text"));
		Assert.Equal("TRİP DÜNYASINDA 75 METRE KOŞ", Text("missions/mission-1-holder/text"));

		// The reload made a new panel, so it is looked up again.
		panel = GameObject.Find("PanelLang").transform;
		Play.Type("tap lang-button", "wait 0.5", "tap close-button-lang", "wait 0.5");
		Assert.Equal(Vector3.zero, panel.localScale);
		Assert.Null(GameObject.Find("black"));
	}

	[Fact]
	public void RatingPaysOnlyAfterSevenSecondsAway()
	{
		ToMenu();
		// Back after 3 seconds at the store, nothing is paid and no owned flag is saved.
		Play.Type("tap rate-button", "pause", "wait 3", "resume");
		Assert.Contains("open market://details?id=com.example.app", Play.Printed.ToString());
		Assert.Equal("0", Text("total-Mushrooms"));
		Assert.False(PlayerPrefs.HasKey("rate-owned"));

		// After 8 seconds away, 1000 mushrooms are paid and rate-owned is saved. A later pause and
		// return pays nothing more.
		Play.Type("tap rate-button", "pause", "wait 8", "resume");
		Assert.Equal("1000", Text("total-Mushrooms"));
		Assert.Equal(1, PlayerPrefs.GetInt("rate-owned"));
		Play.Type("pause", "wait 8", "resume");
		Assert.Equal(1000, PlayerPrefs.GetInt("totalMushrooms"));
	}

	[Fact]
	public void ResetButtonsClearDayAndProgress()
	{
		ToMenu();
		// Set between launches, so the kept relaunch reads day 4 and 50 mushrooms.
		PlayerPrefs.SetInt("GameDay", 4);
		PlayerPrefs.SetInt("totalMushrooms", 50);
		ToMenu(true);
		Assert.Equal("DAY 4", Text("day-text"));
		// The menu's reset button resets only the day, to 1, and saves it.
		Play.Type("tap reset-button");
		Assert.Equal("DAY 1", Text("day-text"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameDay"));

		// The statistics reset reloads the menu and deletes the saved day. GameCount is 1 again,
		// the total is 0 and the panel is closed.
		Play.Type("tap statistics-button", "wait 0.5", "tap reset", "wait 0.5");
		Assert.Equal(2, Count("loaded scene 1"));
		Assert.False(PlayerPrefs.HasKey("GameDay"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
		Assert.Equal("0", Text("total-Mushrooms"));
		Assert.Equal(Vector3.zero, GameObject.Find("PanelStatistics").transform.localScale);
	}

	[Fact]
	public void AchievementsAndLeaderboardsAskToSignIn()
	{
		ToMenu();
		// Counted from what is already printed, so only failures from these taps are measured.
		int before = Count(" Auth Failed:");
		Play.Type("tap achievement-button");
		Assert.Equal(before + 1, Count(" Auth Failed:"));
		Play.Type("tap leaderboard-button");
		Assert.Equal(before + 2, Count(" Auth Failed:"));
	}

	[Fact]
	public void PlayIntroThenTutorialOrDayShopAndExit()
	{
		ToMenu();
		// Taps on other buttons while the intro plays go unheard.
		Play.Type("tap play-button", "wait 1", "tap shop-button", "tap sound-button", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(GameObject.Find("char_sitting").animation.IsPlaying("office_jump"));
		Assert.NotNull(GameObject.Find("window"));
		Play.Type("wait 0.5");
		Assert.Null(GameObject.Find("window"));
		Assert.NotNull(GameObject.Find("broken_window"));
		Assert.True(GameObject.Find("particule").particleSystem.isPlaying);
		Play.Type("wait 2.9");
		Assert.True(GameObject.Find("WhiteScreen").renderer.enabled);
		Play.Type("wait 0.6");
		// Either message passes, so the test holds whether or not scene 5 is in the build; a first
		// game goes to scene 5, not the shop's scene 4.
		Assert.Matches("scene 5 is not built here|loaded scene 5", Play.Printed.ToString());
		Assert.DoesNotContain("loaded scene 4", Play.Printed.ToString());

		ToMenu();
		// Set after the menu loads and before the tap, so the flag is read on play and sends it to
		// scene 2.
		PlayerPrefs.SetInt("platformTutorial", 1);
		Play.Type("tap play-button", "wait 6");
		Assert.Matches("scene 2 is not built here|loaded scene 2", Play.Printed.ToString());

		ToMenu();
		Play.Type("tap shop-button", "wait 1");
		Assert.Matches("scene 4 is not built here|loaded scene 4", Play.Printed.ToString());

		ToMenu();
		Play.Type("tap exit-button");
		Assert.True(Engine.QuitRequested);
		ToMenu();
		// Escape quits like the exit button.
		Play.Type("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void EachLaunchCountsOneGame()
	{
		Play.Start();
		Play.Type("prefs");
		// The newline makes the value exact, so a count such as 12 would not match.
		Assert.Contains("int GameCount 1\n", Play.Printed.ToString());
		Play.Start(true);
		Play.Type("prefs");
		Assert.Contains("int GameCount 2\n", Play.Printed.ToString());
	}
}
