/*
 * Plays the dream-world run of scene 3 and its tutorial in scene 6. ToRun appends int prefs to the
 * current prefs file, a new temp one unless keep, always with a pill and the finished platform
 * tutorial. It relaunches, plays from the menu into the day, and taps the pill, which ends the day
 * and loads the run. Missions writes the three slots with missionIndex 4 and levelCycle 1. Survive
 * plays one command per step: Land casts down to find land under an x, and the loop jumps or
 * floats on what lies ahead. Meet puts an object 3 units ahead so the next wait runs into it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The dream-world run (scene 3), reached from the start command by a platform day won with a
/// pill, and its tutorial (scene 6), played through typed commands.
/// </summary>
public class RunTests
{
	static D3TripCharacter Char { get { return GameObject.Find("Char").GetComponent<D3TripCharacter>(); } }
	static GameManager Gm { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	static bool Printed(string s)
	{
		return Play.Printed.ToString().Contains(s);
	}

	/// <summary>
	/// A saved game (kept, or new) with a pill, the platform tutorial done and these ints
	/// ("key value"); the menu's play, then the pill ends the day.
	/// </summary>
	static void ToRun(bool keep, params string[] prefs)
	{
		if (!keep)
			System.Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		// Appended, so lines from an earlier launch stay when keep is set; each pair becomes "int
		// key value".
		File.AppendAllLines(Engine.PrefsPath, new[] { "pill-owned 1", "platformTutorial 1" }.Concat(prefs).Select(p => "int " + p));
		Play.Start(true);
		// 6 s reaches the menu, 7 s after play the day, and 4.5 s after the pill the run.
		Play.Type("wait 6", "tap play-button", "wait 7", "tap pill-button", "wait 4.5");
		Assert.Equal(3, Application.loadedLevel);
	}

	/// <summary>
	/// The three missions held, as pairs of mission id and target.
	/// </summary>
	static string[] Missions(params int[] m)
	{
		return Enumerable.Range(0, 3).SelectMany(i => new[] { "mission_" + i + "_ID " + m[2 * i],
			"mission_" + i + "_number " + m[2 * i + 1], "mission_" + i + "_hasTemp " + Mission.CoreList[m[2 * i]].hasTemp })
			.Concat(new[] { "missionIndex 4", "levelCycle 1" }).ToArray();
	}

	static bool Land(float x)
	{
		// The mask 1 << 11 hits only layer 11, from the character's height down to 100 units.
		return Physics.Raycast(new Vector3(x, Char.transform.position.y, 0f), Vector3.down, 100f, 1 << 11);
	}

	/// <summary>
	/// Plays as a player watching the land: jumps where it ends just ahead, holds to glide while
	/// there is none under the character.
	/// </summary>
	static void Survive(float seconds)
	{
		bool held = false;
		// At most seconds * 60 steps, stopping early on death.
		for (int f = 0; f < seconds * 60 && !Char.isDead; f++) {
			float x = Char.transform.position.x;
			// On the ground, a jump is wanted when no land lies where the character will be in
			// 0.15 s. In the air, a held press continues while rising, or floats when no land lies
			// 0.6 ahead.
			bool want = Char.canJump ? !Land(x + Char.horizontalSpeed * 0.15f) : held && Char.rigidbody.velocity.y > 0f || !Land(x + 0.6f);
			// A new jump needs a new press, so a hold carried onto the ground is released first.
			if (want && held && Char.canJump) {
				Play.Type("release screen");
				held = false;
			}
			if (want != held) {
				Play.Type(want ? "press screen" : "release screen");
				held = want;
			} else
				Play.Type("wait 0.01");
		}
		// No press is left held for later commands.
		if (held)
			Play.Type("release screen");
	}

	static void Meet(GameObject hazard)
	{
		hazard.transform.position = Char.transform.position + new Vector3(3f, 0f, 0f);
	}

	[Fact]
	public void RunGoesOnNewLandWithGapsFasterAndFaster()
	{
		ToRun(false);
		Survive(8f);
		Assert.False(Char.isDead);
		// Meters are (x - 1) * 0.75 truncated, so x 101 shows 75 M.
		Assert.Equal((int)((Char.transform.position.x - 1f) * 0.75f) + " M.", Text("saniye"));
		Bounds[] lands = Engine.Objects.Where(o => o.name == "landlord").Select(o => o.collider.bounds).OrderBy(b => b.min.x).ToArray();
		// Land is made at least 90 units ahead.
		Assert.True(lands.Last().max.x > Char.transform.position.x + 90f);
		for (int i = 1; i < lands.Length; i++)
			Assert.Contains(System.Math.Round(lands[i].min.x - lands[i - 1].max.x), new[] { 4.0, 6.0 });
		// Twice the base speed by 25 s.
		Assert.Equal(10f * (1f + Time.timeSinceLevelLoad / 25f), Char.horizontalSpeed, 0.1f);
	}

	[Fact]
	public void TapJumpsFromTheGroundAndHoldingFloats()
	{
		ToRun(false);
		Play.Type("wait 0.5");
		float y = Char.transform.position.y;
		Play.Type("tap screen", "wait 0.1");
		Assert.True(Char.transform.position.y > y + 0.5f);
		Play.Type("wait 0.2", "tap screen");
		// A tap in the air gives no second jump; the upward speed stays below 5.
		Assert.True(Char.rigidbody.velocity.y < 5f);
		Play.Type("wait 0.5");
		Assert.True(Char.canJump);
		Play.Type("press screen", "wait 1");
		// Holding keeps the character airborne a full second.
		Assert.False(Char.canJump);
		Play.Type("release screen");
	}

	[Fact]
	public void MushroomsCountOnHudInTotalAndForMission1()
	{
		ToRun(false, Missions(1, 2, 14, 5, 15, 5));
		int total = Gm.TotalMushrooms;
		Play.Type("wait 1");
		Assert.Contains(Engine.Objects, o => o.GetComponent<TripCoin>() != null && o.transform.position.x > Char.transform.position.x + 20f);
		D3TripPool pool = GameObject.Find("Pool").GetComponent<D3TripPool>();
		Meet(pool.SpawnMushroom());
		Play.Type("wait 0.5");
		Assert.Equal("1", Text("shroom-text"));
		Assert.Equal(total + 1, Gm.TotalMushrooms);
		Assert.Equal(0, Gm.activeMissions[0].hasDone);
		Meet(pool.SpawnMushroom());
		Play.Type("wait 0.5");
		Assert.Equal("2", Text("shroom-text"));
		// Mission 1 with target 2 completes on the second mushroom, and its banner shows.
		Assert.Equal(1, Gm.activeMissions[0].hasDone);
		Assert.Equal("COLLECT 2 MUSHROOMS ON DREAM WORLD", Text("temp-mission-text"));
	}

	[Fact]
	public void HazardsKillAndCountTheirMissionsButTheAuraTakesTheFirstHit()
	{
		string[] kinds = { "Boss", "Acne", "Kabak" };
		for (int i = 0; i < 3; i++) {
			// The aura is owned only in the first round.
			ToRun(false, Missions(20, 1, 14, 1, 15, 1).Concat(new[] { "aura-owned " + (i == 0 ? 1 : 0) }).ToArray());
			Play.Type("wait 1");
			D3TripCoinCreator creator = GameObject.Find("CoinCreator").GetComponent<D3TripCoinCreator>();
			// The boss is already in the scene; the other two hazards are made from the creator's
			// prefabs.
			GameObject hazard = i == 0 ? GameObject.Find("tripBoss") : (GameObject)Object.Instantiate(i == 1 ? creator.inekorn : creator.kabak);
			if (i == 0) {
				Meet(hazard);
				Play.Type("wait 1");
				Assert.False(Char.isDead);
				// The aura takes the first hit: it is used up, saved as 0 and hidden.
				Assert.Equal(0, PlayerPrefs.GetInt("aura-owned"));
				Assert.False(Char.transform.Find("aura").gameObject.activeSelf);
			}
			Meet(hazard);
			Play.Type("wait 0.8");
			Assert.True(Char.isDead);
			Assert.True(Printed("Die/From " + kinds[i]));
			// Each round's hazard counts for slot i, which holds missions 20, 14 and 15 in turn.
			Assert.Equal(1, Gm.activeMissions[i].temp);
			Assert.Equal(1, Gm.activeMissions[i].hasDone);
		}
	}

	[Fact]
	public void FallIntoAGapKills()
	{
		ToRun(false);
		Play.Type("wait 10");
		Assert.True(Char.isDead);
		Assert.True(Printed("Die/From Falling"));
		Assert.True(GameObject.Find("PanelEnd").activeSelf);
	}

	[Fact]
	public void DistanceMissionsCompleteDuringTheRunMission18OnlyWithoutMushrooms()
	{
		ToRun(false, Missions(2, 10, 18, 15, 14, 5));
		Survive(3f);
		Assert.False(Char.isDead);
		Assert.Equal(1, Gm.activeMissions[0].hasDone);
		// Targets 10 and 15 are both reached within 3 s.
		Assert.Equal(1, Gm.activeMissions[1].hasDone);

		ToRun(false, Missions(2, 500, 18, 15, 14, 5));
		GameObject mushroom = GameObject.Find("Pool").GetComponent<D3TripPool>().SpawnMushroom();
		Meet(mushroom);
		Survive(3f);
		Assert.Equal("1", Text("shroom-text"));
		Assert.False(Char.isDead);
		// With one mushroom eaten, mission 18 stays undone even though the run goes on.
		Assert.Equal(0, Gm.activeMissions[1].hasDone);
	}

	[Fact]
	public void EndShowsTheRunKeepsRecordsEndsTheDayAndLevelsUp()
	{
		ToRun(false, Missions(2, 5, 14, 5, 1, 500).Concat(new[] { "MetersRecord 3", "MushroomRecord 100", "DayRecord 7", "GameDay 3" }).ToArray());
		Play.Type("wait 10");
		Assert.True(Char.isDead);
		int meters = Char.meters;
		Assert.Equal("YOUR DISTANCE: " + meters + " M.", Text("trip-text"));
		Assert.Equal("COLLECTED: " + Text("shroom-text"), Text("collected-text"));
		// The run beats the meters record of 3, so it is saved. The mushroom and day records are
		// kept, and day 3 becomes 4 with level 1.
		Assert.Equal(meters, PlayerPrefs.GetInt("MetersRecord"));
		Assert.Equal(100, PlayerPrefs.GetInt("MushroomRecord"));
		Assert.Equal(7, PlayerPrefs.GetInt("DayRecord"));
		Assert.Equal(4, PlayerPrefs.GetInt("GameDay"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		// Slot 0's finished mission is replaced by list entry 4, mission 0 with target 10, not yet
		// done.
		Assert.Equal("EAT 10 MUSHROOMS ON REAL WORLD", Text("mission-1-holder/text"));
		Assert.Equal(0, Gm.activeMissions[0].hasDone);
		Play.Type("tap next-day-button", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("DAY 4", Text("day-text"));
	}

	[Fact]
	public void HolyTripDoublesMushroomsOnceAUseAndIsClearedWhenSpent()
	{
		ToRun(false, "holyTrip-owned 1", "holyTripCounter 1");
		D3TripPool pool = GameObject.Find("Pool").GetComponent<D3TripPool>();
		// With the counter at 1, all 75 mushrooms use the holy material and the counter is spent
		// to 0.
		Assert.Equal(75, Engine.Objects.Count(o => o.name == "mushroom(Clone)" && o.renderer.material == pool.holyMushroom));
		Assert.Equal(0, PlayerPrefs.GetInt("holyTripCounter"));
		Meet(pool.SpawnMushroom());
		Play.Type("wait 0.5");
		// One holy mushroom counts 2.
		Assert.Equal("2", Text("shroom-text"));

		ToRun(true);
		pool = GameObject.Find("Pool").GetComponent<D3TripPool>();
		// On the next run the holy trip is no longer owned, no mushroom uses the holy material,
		// and one counts 1.
		Assert.Equal(0, PlayerPrefs.GetInt("holyTrip-owned"));
		Assert.Equal(0, Engine.Objects.Count(o => o.renderer != null && o.renderer.material == pool.holyMushroom));
		Meet(pool.SpawnMushroom());
		Play.Type("wait 0.5");
		Assert.Equal("1", Text("shroom-text"));
	}

	[Fact]
	public void MusicFadesInForTheRun()
	{
		System.Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		File.WriteAllLines(Engine.PrefsPath, new[] { "int pill-owned 1", "int platformTutorial 1" });
		Play.Start(true);
		Play.Type("wait 6", "tap play-button", "wait 7", "tap pill-button");
		AudioSource music = GameObject.Find("Music").audio;
		Assert.Equal("trip", music.clip.name);
		// The trip music starts below 0.1 after the pill and is at least 0.75 once the run loads.
		Assert.True(music.volume < 0.1f);
		Play.Type("wait 4.5");
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(music.volume >= 0.75f);
	}

	[Fact]
	public void TutorialShowsTheHintsInTurnAndLeadsToTheFirstDay()
	{
		// A first game, whose platform tutorial a pill wins.
		System.Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		// Without the platform-tutorial flag this is a first game, so the pill wins the tutorial.
		File.WriteAllLines(Engine.PrefsPath, new[] { "int pill-owned 1" });
		Play.Start(true);
		Play.Type("wait 6", "tap play-button", "wait 7", "tap pill-button", "wait 3", "tap tut-continue", "wait 0.5");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("TAP ANYWHERE TO JUMP,\n TAP & HOLD TO FLOAT", Text("tut-text"));
		Play.Type("wait 3");
		Assert.Equal("JUMP OVER OBSTACLES &\n DONT GET CAUGHT BY YOUR BOSS", Text("tut-text"));
		while (!Char.isDead)
			Play.Type("wait 0.1");
		Play.Type("wait 1.1");
		Assert.Equal("COMPLETE MISSIONS,\n LEVEL UP AND\n GET YOUR MUSHROOM BONUS", Text("tut-text"));
		Play.Type("wait 3");
		Assert.Equal("VISIT SHOP FOR MORE", Text("tut-text"));
		Assert.Equal(0, PlayerPrefs.GetInt("tripTutorial"));
		Play.Type("wait 3.5");
		// The flag is saved only as the last hint ends, and then the first day loads.
		Assert.Equal(1, PlayerPrefs.GetInt("tripTutorial"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("DAY 1", Text("day-animation"));
	}
}
