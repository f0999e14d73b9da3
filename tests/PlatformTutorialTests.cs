/*
 * Plays the first-game tutorial of scene 5, reached from the menu on new prefs. It checks the
 * tutorial's hints through the text printed by the show command. FirstPlay waits out the splash
 * and the intro and returns the character. WalkRight holds right, jumps once after half a second
 * and prints the screen every tenth of a second, so the hints that appear on the way are captured
 * in order.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The platform tutorial of scene 5, played from the menu on a first game.
/// </summary>
public class PlatformTutorialTests
{
	static PlatformCharacter FirstPlay()
	{
		// New prefs make a first game, so play leads to the tutorial.
		Play.Start();
		Play.Type("wait 6", "tap play-button", "wait 8");
		return GameObject.Find("Char(Clone)").GetComponent<PlatformCharacter>();
	}

	/// <summary>
	/// Walks right, jumping the wall, with a look at the screen every 0.1 s.
	/// </summary>
	static void WalkRight(float seconds)
	{
		Play.Type("press right-arrow", "wait 0.5", "tap jump-button");
		for (float t = 0f; t < seconds; t += 0.1f)
			Play.Type("wait 0.1", "show");
		Play.Type("release right-arrow");
	}

	[Fact]
	public void FirstPlayStartsTheTutorialAndEachTriggerShowsItsHint()
	{
		PlatformCharacter c = FirstPlay();
		Assert.Contains("loaded scene 5", Play.Printed.ToString());
		Assert.Equal(1f, Time.timeScale);
		Assert.Same(c.walkGrass, c.transform.Find("walkSound").audio.clip);
		Play.Type("show");
		WalkRight(2.5f);
		string shown = Play.Printed.ToString();
		int at = 0;
		foreach (string hint in new string[] { "TAP ARROWS TO MOVE", "TAP BUTTON TO JUMP", "EAT MUSHROOMS", "DRINK COFFEE", "DOUBLE JUMP", "JUMP ON HIS HEAD", "USE KEY TO OPEN VAULTS" }) {
			// Searching on from the last find makes the hints pass only in this order.
			at = shown.IndexOf(hint, at);
			Assert.True(at >= 0, hint);
		}
		// Shown labels print quoted, so this checks that the full-bar hint, which ends in DREAM
		// WORLD, has not been shown yet.
		Assert.DoesNotContain("DREAM WORLD\"", shown);
	}

	[Fact]
	public void DeathByFallOrEmptyBarComesBackAtTheLastHintWithHalfTheBar()
	{
		PlatformCharacter c = FirstPlay();
		Play.Type("press left-arrow", "wait 2", "release left-arrow");
		Assert.Contains("Die/From Falling", Play.Printed.ToString());
		Assert.False(c.isDead);
		// A fall respawns the character at the last hint, x -13, with the bar at 24 to 25, about
		// half.
		Assert.Equal(-13f, c.transform.position.x, 1);
		Assert.InRange(c.z, 24f, 25f);

		Play.Type("wait 1", "press right-arrow", "wait 0.4", "release right-arrow", "wait 45");
		Assert.False(c.isDead);
		Assert.InRange(c.transform.position.x, -12.5f, -11.5f);
		// 45 s without eating empties the bar, yet the character comes back at the hint instead of
		// dying, and scene 5 stays loaded.
		Assert.InRange(c.z, 20f, 25f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void FullBarOffersContinueToTheRunTutorialAndLogsTheTutorial()
	{
		FirstPlay();
		WalkRight(5f);
		// The day slows down as the tunnel opens; CONTINUE comes a second of that time later.
		Play.Type("wait 3", "show");
		string shown = Play.Printed.ToString();
		Assert.Contains("WHEN MUSHROOM BAR IS FULL,\n YOU ENTER THE DREAM WORLD", shown);
		Assert.Contains("tut-continue: \"CONTINUE\"", shown);
		// The flag stays 0 until CONTINUE is tapped.
		Assert.Equal(0, PlayerPrefs.GetInt("platformTutorial"));

		Play.Type("tap tut-continue", "wait 1");
		Assert.Contains("loaded scene 6", Play.Printed.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("platformTutorial"));
		// Both analytics lines were printed before the tap.
		Assert.Contains("analytics screen: Platform Tutorial", shown);
		Assert.Contains("analytics event: Tutorial/Complete", shown);
	}
}
