/*
 * Plays the platform day of scene 2 from start to end. Day writes a prefs file with the given
 * lines plus the tutorial-done flag, relaunches on it, waits out the splash, taps play and waits
 * for the day to load. Missions builds the lines for the three slots, taking each slot's hasTemp
 * from the mission's core entry. It fixes missionIndex and levelCycle at what a first launch
 * leaves. Lookups go by path each time because scene loads replace the objects. How long an arrow
 * is held sets how far the character walks, so the waits place it at the positions the class
 * summary lists. Char.z is read as the mushroom bar, which the tests drain, raise and freeze.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform day, scene 2, played from the menu on a saved game past the platform tutorial.
/// The level: mushrooms at x 2 to 16, a vase at 20, the key at 24, the vault at 28, ice at 32,
/// then the hazards every 4 up to the cactus at 72, among them the yeti at 40 and the gnome at
/// 44, a gnome at 77 and the gap over hell from 78; to the left a low obstacle at -4 and a wall
/// at -9.
/// </summary>
public class PlatformDayTests
{
	static void Day(params string[] prefs)
	{
		string path = Path.GetTempFileName();
		// Each prefs line is type, key and value; the platform-tutorial flag is always appended so
		// play leads to the day, not the tutorial.
		File.WriteAllLines(path, prefs.Concat(new[] { "int platformTutorial 1" }));
		System.Environment.SetEnvironmentVariable("GAME_PREFS", path);
		// keep, so Play uses this file and does not make a new temp file.
		Play.Start(true);
		// 5 s reaches the menu; 5.5 s after play covers the intro and the scene load.
		Play.Type("wait 5", "tap play-button", "wait 5.5");
	}

	/// <summary>
	/// The saved missions of the three slots: a mission id and its target each.
	/// </summary>
	static string[] Missions(params int[] idAndNumber)
	{
		// Index 4 and cycle 1 are what a first launch leaves, so later draws start from a known
		// point.
		string[] lines = { "int missionIndex 4", "int levelCycle 1" };
		for (int i = 0; i < 3; i++) {
			string m = "int mission_" + i + "_";
			// For example Missions(0, 5, ...) adds "int mission_0_ID 0", "int mission_0_number 5"
			// and mission_0_hasTemp from CoreList[0].
			lines = lines.Concat(new[] { m + "ID " + idAndNumber[2 * i], m + "number " + idAndNumber[2 * i + 1],
				m + "hasTemp " + Mission.CoreList[idAndNumber[2 * i]].hasTemp }).ToArray();
		}
		return lines;
	}

	static PlatformCharacter Char { get { return GameObject.Find("Char(Clone)").GetComponent<PlatformCharacter>(); } }
	static GameManager Gm { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static bool Playing(string sound) { return Char.transform.Find(sound).audio.isPlaying; }

	static int Spilled()
	{
		// A spilled mushroom is an active, unparented mushroom clone with its collider off; the
		// count drops to 0 once the spill is gone.
		return Engine.Objects.Count(g => g.name == "mushroom(Clone)" && g.activeInHierarchy && !g.collider.enabled && g.transform.parent == null);
	}

	[Fact]
	public void LaterDayStartsOnATapThenTheBarDrainsToTearsAndShaking()
	{
		Day("int GameDay 2");
		PlatformController controller = GameObject.Find("Controller").GetComponent<PlatformController>();
		// A later day waits for a tap before the controller is enabled.
		Assert.False(controller.isEnabled);
		Play.Type("wait 1");
		// The bar starts at 25.
		Assert.Equal(25f, Char.z, 2);
		Play.Type("swipe 0", "wait 1.2");
		Assert.True(controller.isEnabled);
		Assert.Equal(new Vector3(0f, -120f, 0f), GameObject.Find("day-animation").transform.localPosition);
		Assert.Equal("DAY 2", Text("day-animation"));
		Play.Type("wait 8");
		// By here the bar has drained to between 19 and 20 and tears show, but the camera is not
		// yet tilted.
		Assert.InRange(Char.z, 19f, 20f);
		Assert.True(Shown("Char(Clone)/tears"));
		Assert.Equal(Vector3.zero, GameObject.Find("Main Camera").transform.localRotation.eulerAngles);
		Play.Type("wait 15");
		Assert.InRange(Char.z, 9f, 10f);
		// Near 10 the camera shakes away from its upright rotation.
		Assert.NotEqual(Vector3.zero, GameObject.Find("Main Camera").transform.localRotation.eulerAngles);
	}

	[Fact]
	public void ArrowsWalkAndTurnTheJumpDoublesOnceAndAWallStops()
	{
		Day();
		// Day 1 plays at once.
		Assert.True(GameObject.Find("Controller").GetComponent<PlatformController>().isEnabled);
		Play.Type("press left-arrow", "wait 2");
		Assert.Equal(-1f, Char.direction.x);
		Assert.True(Shown("Char(Clone)/walkSound"));
		// Over the obstacle at -4, stopped before the wall at -9.
		float x = Char.transform.position.x;
		// After 2 s left the character has cleared the obstacle at -4 and stopped short of the
		// wall at -9. Another half second leaves x unchanged.
		Assert.InRange(x, -8.6f, -7.5f);
		Play.Type("wait 0.5");
		Assert.Equal(x, Char.transform.position.x);
		Play.Type("release left-arrow", "tap jump-button", "wait 0.3");
		Assert.True(Playing("jumpSound"));
		Assert.True(Char.transform.position.y > 2f);
		Assert.False(Shown("Char(Clone)/walkSound"));
		Play.Type("tap jump-button");
		Assert.True(Playing("doubleJumpSound"));
		float vy = Char.rigidbody.velocity.y;
		// The second jump sets an upward speed of 8 to 9.
		Assert.InRange(vy, 8f, 9f);
		Play.Type("tap jump-button");
		// A third tap gives no jump, and the upward speed only falls.
		Assert.True(Char.rigidbody.velocity.y < vy);
		Play.Type("wait 3", "press right-arrow", "wait 0.5");
		Assert.Equal(1f, Char.direction.x);
		Assert.True(Char.transform.position.x > x + 2f);
	}

	[Fact]
	public void EachMushroomCountsOnceAndTheEatMissionCompletesWithItsBanner()
	{
		// Slot 0 holds mission 0 with target 5, slot 1 mission 17 with target 2, and slot 2
		// mission 2 with target 75.
		Day(Missions(0, 5, 17, 2, 2, 75));
		Assert.Equal("OF 2", Text("mission-2-holder/count"));
		Assert.Equal("0", Text("mission-2-holder/tmp-count"));
		Play.Type("wait 0.5");
		Assert.Equal(0, Gm.TotalMushrooms);
		Play.Type("press right-arrow", "wait 2.6", "release right-arrow", "wait 0.5");
		// Mushrooms stand at each whole x from 2 to 16, which is 15, and each counts once.
		Assert.Equal(15, Gm.TotalMushrooms);
		Assert.InRange(Char.z, 37f, 39f);
		Assert.Equal("EAT 5 MUSHROOMS ON REAL WORLD", Text("temp-mission-text"));
		Play.Type("wait 3");
		// The banner first shows the finished mission, and 3 s later slot 0 reads DONE! and saves
		// hasDone.
		Assert.Equal("DONE!", Text("mission-1-holder/tmp-count"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
	}

	[Fact]
	public void HazardsLowerTheBarAndSpillForAWhileAndIceSnowmanAndAxeCount()
	{
		Day(Missions(16, 1, 17, 1, 19, 1));
		Play.Type("press right-arrow", "wait 9.6", "release right-arrow");
		// The vase broke once and its five mushrooms, thrown out within reach, were eaten.
		Assert.False(Shown("Vase"));
		// 20 is the 15 placed mushrooms plus the vase's 5.
		Assert.Equal(20, Gm.TotalMushrooms);
		for (int i = 0; i < 3; i++)
			Assert.Equal(1, PlayerPrefs.GetInt("mission_" + i + "_hasDone"));
		// The spills of the last hazards went back; into the missile: 3 off the bar, 3 spilled.
		Play.Type("wait 2.6");
		Assert.Equal(0, Spilled());
		float z = Char.z;
		Play.Type("press right-arrow", "wait 0.3", "release right-arrow", "wait 0.2");
		// The missile takes between 3.2 and 3.7 off the bar and spills 3 mushrooms, which are gone
		// again 2.6 s later.
		Assert.InRange(z - Char.z, 3.2f, 3.7f);
		Assert.Equal(3, Spilled());
		Assert.True(Playing("painSound"));
		Play.Type("wait 2.6");
		Assert.Equal(0, Spilled());
	}

	[Fact]
	public void TheKeyOpensTheVaultInReachOnlyAndIsUsedUp()
	{
		Day(Missions(11, 1, 12, 1, 4, 1));
		// 3.65 s right reaches the key at 24, which is shown on the camera and saved as owned.
		Play.Type("press right-arrow", "wait 3.65", "release right-arrow");
		Assert.True(Shown("Main Camera/Key"));
		Assert.True(Shown("key-button"));
		Assert.Equal(1, PlayerPrefs.GetInt("key-owned"));
		// Through the vault at 28 and out of its reach.
		Play.Type("press right-arrow", "wait 0.9", "release right-arrow", "tap key-button", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("key-owned"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_0_hasDone"));
		Assert.False(GameObject.Find("Vault").animation.IsPlaying("vault_open"));
		int total = Gm.TotalMushrooms;
		// A short step back brings the vault in reach. The key is used up, the vault opens, and
		// both key missions are done.
		Play.Type("press left-arrow", "wait 0.3", "release left-arrow", "tap key-button", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("key-owned"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_1_hasDone"));
		Assert.True(GameObject.Find("Vault").animation.IsPlaying("vault_open"));
		// Its mushrooms, thrown out within reach, are eaten.
		Assert.Equal(total + 5, Gm.TotalMushrooms);
		Assert.False(Shown("key-button"));
	}

	[Fact]
	public void LandingOnAGnomeKillsItUnhurtAndItsBodyLiesHarmlessWhereItFalls()
	{
		Day(Missions(4, 1, 21, 1, 2, 75));
		// Over the yeti at 40, onto the gnome at 44.
		Play.Type("press right-arrow", "wait 5.35", "tap jump-button", "wait 1.4");
		float z = Char.z;
		Play.Type("release right-arrow", "wait 0.2");
		// Landing on it bounces the character up faster than 8 and costs under 0.5 of the bar,
		// with no spill.
		Assert.True(Char.rigidbody.velocity.y > 8f);
		Assert.True(Char.z > z - 0.5f);
		Assert.Equal(0, Spilled());
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
		Assert.Equal("KILL 1 GNOMES", Text("temp-mission-text"));
		// Knocked on ahead, it lies on the ground, not in the pit, and a walk into it costs nothing.
		Play.Type("wait 3");
		Transform gnome = GameObject.Find("Gnome").transform;
		// The body lies knocked ahead, between 45.5 and 47, at ground height 0.5.
		Assert.InRange(gnome.position.x, 45.5f, 47f);
		Assert.Equal(0.5f, gnome.position.y, 2);
		z = Char.z;
		Play.Type("press right-arrow", "wait 0.4", "release right-arrow");
		Assert.True(Char.transform.position.x > gnome.position.x - 1f);
		Assert.True(Char.z > z - 0.5f);
		// Walking into the body costs nothing, and slot 1's mission stays undone.
		Assert.Equal(0, PlayerPrefs.GetInt("mission_1_hasDone"));
	}

	[Fact]
	public void AGnomeKnockedDownThePitCountsItsCorpse()
	{
		Day(Missions(21, 1, 4, 2, 2, 75));
		// 10.05 s and a jump reach the gnome at 77 and knock it into the gap from 78. The kill is
		// 1 of slot 1's target 2.
		Play.Type("press right-arrow", "wait 10.05", "tap jump-button", "wait 1.6", "release right-arrow");
		Assert.Equal(1, PlayerPrefs.GetInt("mission_1_temp"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_0_hasDone"));
		Play.Type("wait 1.5");
		// Slot 0's mission is done only 1.5 s later, once the body has fallen.
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
	}

	[Fact]
	public void ADayStartedWithinTheMissionsHourCompletesIt()
	{
		int hour = System.DateTime.Now.Hour;
		// An hour other than now: (hour + 1) % 24, so at 23 it is 0.
		Day(Missions(9, (hour + 1) % 24, 2, 75, 1, 15));
		Assert.Equal(0, PlayerPrefs.GetInt("mission_0_hasDone"));
		// The current hour completes the mission as the day starts.
		Day(Missions(9, hour, 2, 75, 1, 15));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
	}

	[Fact]
	public void CoffeeFreezesTheBarBrownAndThePillEndsTheDay()
	{
		Day(Missions(10, 1, 13, 1, 2, 75).Concat(new[] { "int coffee-owned 1", "int pill-owned 1" }).ToArray());
		Play.Type("tap coffee-button", "wait 0.2");
		float z = Char.z;
		Assert.Equal(0, PlayerPrefs.GetInt("coffee-owned"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_0_hasDone"));
		Assert.False(Shown("coffee-button"));
		Play.Type("wait 20");
		// For 20 s the bar holds still and is brown. After 11 more it drains again and is white,
		// so coffee lasts between 20 and 31 s.
		Assert.Equal(z, Char.z);
		Assert.Equal(new Color(0.5f, 0.3f, 0f, 1f), GameObject.Find("mantar-bar").renderer.material.color);
		Play.Type("wait 11");
		Assert.True(Char.z < z);
		Assert.Equal(Color.white, GameObject.Find("mantar-bar").renderer.material.color);
		// The pill uses itself up, completes slot 1's mission and ends the day into scene 3.
		Play.Type("tap pill-button", "wait 5");
		Assert.Equal(0, PlayerPrefs.GetInt("pill-owned"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission_1_hasDone"));
		Assert.Contains("loaded scene 3", Play.Printed.ToString());

		// The pill during a banner that waited for another still leaves room for its own.
		Day(Missions(10, 1, 0, 1, 13, 1).Concat(new[] { "int coffee-owned 1", "int pill-owned 1" }).ToArray());
		UILabel banner = GameObject.Find("temp-mission-text").GetComponent<UILabel>();
		// Coffee completes slot 0's mission, and the first mushroom completes slot 1's, whose
		// banner waits behind slot 0's and is up 4 s later.
		Play.Type("tap coffee-button", "press right-arrow", "wait 0.3", "release right-arrow", "wait 4");
		Assert.Equal("EAT 1 MUSHROOMS ON REAL WORLD", banner.text);
		Play.Type("tap pill-button", "wait 0.1");
		Assert.Equal("USE 1 VITAMIN", banner.text);
	}

	[Fact]
	public void AFallOrAnEmptyBarLosesContinueReplaysAndRetryGoesHome()
	{
		Day();
		// 13 s right reaches the gap past 78, and the fall kills.
		Play.Type("press right-arrow", "wait 13", "release right-arrow", "wait 1");
		Assert.True(Char.isDead);
		Assert.Contains("Die/From Falling", Play.Printed.ToString());
		Assert.Contains("interstitial asked", Play.Printed.ToString());
		Assert.Equal(Vector3.zero, GameObject.Find("PanelLost").transform.localPosition);
		Assert.True(Shown("home-button"));
		Assert.Equal(Gm.TotalMushrooms.ToString(), Text("shroom-text"));
		Play.Type("tap continue-button", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		// Continue replays the day with RetryModifier 2.
		Assert.Equal(2, Gm.RetryModifier);
		Assert.False(Char.isDead);
		// With no mushrooms eaten for 42 s the bar empties, which kills from stress.
		Play.Type("wait 42");
		Assert.Contains("Die/From Stress", Play.Printed.ToString());
		Play.Type("tap retry-button", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		// Retry goes home to the menu and resets the modifier to 1.
		Assert.Equal(1, Gm.RetryModifier);
	}

	[Fact]
	public void AFullBarGoesThroughTheTunnelToTheRunInTheTripLook()
	{
		Day("int holyPlatform-owned 1");
		Play.Type("press right-arrow", "wait 2.5");
		// 28 is 14 mushrooms at two each, which fills the bar into the tunnel.
		Assert.Equal(28, Gm.TotalMushrooms);
		Assert.True(Playing("tripSound"));
		Assert.True(Shown("Tunnel"));
		Assert.False(Shown("BG Camera"));
		Assert.Equal("trip", GameObject.Find("Char(Clone)/Goblin/Plane05").renderer.material.name);
		Assert.Contains("analytics screen: Platform Day Finish 1", Play.Printed.ToString());
		Play.Type("wait 4");
		// The run scene loads 4 s after the tunnel opens.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheMissionsHomeLeavesAndShopWaitsForNoStart()
	{
		Day();
		Play.Type("tap pause-button", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		// Pause sets the time scale to 0 and slides in the missions panel.
		Assert.Equal(new Vector3(-1086f, 364f, 0f), GameObject.Find("missions").transform.localPosition);
		Assert.True(Shown("home-button"));
		Assert.True(Shown("shroom-text"));
		float z = Char.z;
		Play.Type("wait 2");
		// With time stopped, the bar does not drain.
		Assert.Equal(z, Char.z);
		Play.Type("tap pause-button", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("home-button"));
		Play.Type("tap pause-button", "tap home-button", "wait 1");
		Assert.Equal(1, Application.loadedLevel);

		// On day 3 the day waits for a tap; the shop leaves from there and restores the time scale
		// to 1.
		Day("int GameDay 3");
		Play.Type("tap shop-button", "wait 1");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheActiveCostumeIsTheGoblinAndOnlyTheOriginalWearsTheTripLook()
	{
		Day("string active-costume punk", "int pill-owned 1");
		Transform ch = GameObject.Find("Char(Clone)").transform;
		Assert.Null(ch.Find("fukko-punk"));
		Assert.True(Shown("Char(Clone)/Goblin"));
		// Only the Goblin shows; no fukko- child is active for the punk costume.
		Assert.Equal(0, ch.Cast<Transform>().Count(t => t.name.StartsWith("fukko-") && t.gameObject.activeSelf));
		Play.Type("tap pill-button", "wait 0.5");
		// The pill's trip look is not put on any costume but the original.
		Assert.NotEqual("trip", GameObject.Find("Char(Clone)/Goblin/Plane05").renderer.material.name);
	}

	[Fact]
	public void MagnetReachesFourAwayAndHolyPlatformCountsTwo()
	{
		Day("int magnet-owned 1", "int holyPlatform-owned 1");
		Play.Type("wait 0.5");
		// From x 0 the mushrooms at 2, 3 and 4 are in reach without a step, each counted.
		Assert.Equal(6, Gm.TotalMushrooms);
		// Six counted mushrooms leave the bar between 30 and 31.
		Assert.InRange(Char.z, 30f, 31f);
	}
}
