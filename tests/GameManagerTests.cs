/*
 * Checks GameManager's launch, mission drawing, mission text and mushroom counters by building it
 * directly on a new GameObject instead of through a scene. Launch points GAME_PREFS at a fresh
 * temp file unless keep is set. It then swaps in a new output writer, resets the engine, adds the
 * manager and its analytics component, names the object and steps the engine once. A relaunch with
 * keep reads back what the earlier launch saved, because the environment variable still names that
 * file. That process-wide state is shared by every test, and the assembly runs them one at a time.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GameManagerTests
{
	/// <summary>
	/// A launch as the menu makes it: a GameManager and its analytics added to a new object.
	/// </summary>
	static GameManager Launch(bool keep = false)
	{
		// Without keep, an empty temp file becomes the prefs store, so PlayerPrefs starts empty
		// and the launch counts as the first game.
		if (!keep)
			System.Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		Engine.Output = new StringWriter();
		Engine.Reset();
		GameObject go = new GameObject();
		GameManager gm = go.AddComponent<GameManager>();
		go.AddComponent<GoogleAnalyticsV3>();
		// Named so that GameObject.Find("GameManager") reaches it, as the day and run tests look
		// it up.
		go.name = "GameManager";
		// One engine step lets the added components start; the defaults and drawn missions the
		// tests read exist only after it.
		Engine.Step();
		return gm;
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndDrawsThreeMissions()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under Turkish culture, culture-sensitive casing of i differs, and the stored default
		// language comes out as TR.
		CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
		try {
			GameManager gm = Launch();
			Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
			Assert.Equal(0, PlayerPrefs.GetInt("totalMushrooms"));
			Assert.Equal(5, gm.GreenMushrooms);
			Assert.True(gm.GetSound());
			Assert.Equal("TR", PlayerPrefs.GetString("language"));
			Assert.Equal("original", PlayerPrefs.GetString("active-costume"));
			// List entry 0 is passed over while the unfilled slots still read mission 0, and
			// entry 3 repeats the mission type that entry 2 put in slot 1.
			Assert.Equal(new[] { 2, 4, 1 }, new[] { PlayerPrefs.GetInt("mission_0_ID"), PlayerPrefs.GetInt("mission_1_ID"), PlayerPrefs.GetInt("mission_2_ID") });
			Assert.Equal(new[] { 75, 1, 15 }, new[] { gm.activeMissions[0].number, gm.activeMissions[1].number, gm.activeMissions[2].number });
			Assert.Equal(new[] { 0, 1, 0 }, new[] { gm.activeMissions[0].hasTemp, gm.activeMissions[1].hasTemp, gm.activeMissions[2].hasTemp });
			// Four list entries read for three slots leaves the next draw at entry 4.
			Assert.Equal(4, PlayerPrefs.GetInt("missionIndex"));
			Assert.Equal(1, gm.levelCycle);
		} finally {
			// Restored in finally so a failed assertion does not leave later tests running under
			// Turkish culture.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void NextLaunchCountsAndReadsTheSameMissionsBack()
	{
		Launch();
		// Written between launches, so the kept launch must load this progress back into slot 1.
		PlayerPrefs.SetInt("mission_1_temp", 3);
		GameManager gm = Launch(true);
		Assert.Equal(2, gm.GameCount);
		Assert.Equal(2, PlayerPrefs.GetInt("GameCount"));
		Assert.Equal(4, gm.activeMissions[1].missionID);
		Assert.Equal(3, gm.activeMissions[1].temp);
		Assert.Equal(15, gm.activeMissions[2].number);
	}

	[Fact]
	public void MissionTextFillsTheNumberTheHourAndTheLanguage()
	{
		GameManager gm = Launch();
		gm.ChangeLanguage("EN");
		Assert.Equal("RUN 75 METERS IN DREAM WORLD", gm.GetMissionText(0));
		// Mission 9's number is an hour: 17 becomes the span 17:00 - 18:00.
		gm.activeMissions[0].missionID = 9;
		gm.activeMissions[0].number = 17;
		Assert.Equal("PLAY BETWEEN THE HOURS 17:00 - 18:00", gm.GetMissionText(0));
		gm.ChangeLanguage("TR");
		// The Turkish text is textTR of the same core entry, with [X] replaced by the target, 1
		// here.
		Assert.Equal(Mission.CoreList[4].textTR.Replace("[X]", "1"), gm.GetMissionText(1));
		Assert.Equal("SEVİYE", gm.lang[(int)GameManager.Labels.level]);
	}

	[Fact]
	public void NewMissionsWalkTheListAndWrapIntoTheNextCycle()
	{
		GameManager gm = Launch();
		// The draw starts at list entry 4, which holds mission 0 with target 10, and moves the
		// index on to 5.
		ActiveMission m = gm.GetNewForCompleted(0);
		Assert.Equal(0, m.missionID);
		Assert.Equal(10, m.number);
		Assert.Equal(5, PlayerPrefs.GetInt("missionIndex"));
		// Draws until the index runs past the end of the list and wraps, which raises levelCycle
		// to 2.
		while (gm.levelCycle == 1)
			m = gm.GetNewForCompleted(0);
		int index = PlayerPrefs.GetInt("missionIndex");
		Assert.True(index < 3);
		Assert.Equal(Mission.MissionList[index].mission.missionID, m.missionID);
		// In cycle 2 each target is the list number times the cycle, 2.
		Assert.Equal(Mission.MissionList[index].number * 2, m.number);
		Assert.Equal(2, PlayerPrefs.GetInt("levelCycle"));
		Assert.Equal(m.missionID, PlayerPrefs.GetInt("mission_0_ID"));
		// The hour of mission 9 is not multiplied by the cycle.
		while (m.missionID != 9)
			m = gm.GetNewForCompleted(0);
		Assert.Equal(17, m.number);
	}

	[Fact]
	public void MushroomCountsNeverGoBelowZero()
	{
		GameManager gm = Launch();
		gm.TotalMushrooms = 30;
		// 30 - 50 would be -20; the setter clamps it to 0 and saves that.
		gm.TotalMushrooms -= 50;
		// Green mushrooms start at 5, so 5 - 10 is clamped to 0 the same way.
		gm.GreenMushrooms -= 10;
		Assert.Equal(0, gm.TotalMushrooms);
		Assert.Equal(0, PlayerPrefs.GetInt("totalMushrooms"));
		Assert.Equal(0, PlayerPrefs.GetInt("greenMushrooms"));
	}
}
