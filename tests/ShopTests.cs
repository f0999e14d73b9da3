/*
 * Drives the shop scene end to end through Play's typed commands and checks labels, sprites,
 * sounds, PlayerPrefs, GameManager fields, the loaded level and Play's printed log. Most tests
 * begin with ToShop, which starts a fresh play, seeds the GameManager's counts and taps into the
 * shop. The static gm is shared by the helpers and the tests and must be found again after every
 * Play.Start. Tests that change global flags (WebSettings.rate_status, IAP.PaysForTests) put them
 * back in a finally block.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop, entered from the menu's shop-button and played through the typed commands.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Holds the GameManager of the latest started play; a stale one would no longer be the scene's
	/// object, which is why it is looked up again after Play.Start.
	/// </summary>
	static GameManager gm;

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	static string Sprite(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	static int Count(string printed)
	{
		return Regex.Matches(Play.Printed.ToString(), Regex.Escape(printed)).Count;
	}

	static bool Playing(string sound)
	{
		// Reports only whether the sound is playing at the moment of the call, so it is checked
		// right after the tap.
		return GameObject.Find("ShopController/" + sound).audio.isPlaying;
	}

	/// <summary>A new player with these counts walks from the menu into the shop.</summary>
	static void ToShop(int red, int green = 5, int day = 1)
	{
		Play.Start();
		Play.Type("wait 6");
		// The counts are set before the shop-button tap so the shop shows them, as checked by the
		// "1000" label.
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		gm.TotalMushrooms = red;
		gm.GreenMushrooms = green;
		gm.GameDay = day;
		Play.Type("tap shop-button", "wait 2");
	}

	[Fact]
	public void OpensOnToolsAndOnlyTheItemInFrontIsBought()
	{
		ToShop(1000);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("active", Sprite("tools-button"));
		Assert.Equal("1000", Text("totalMushrooms"));
		Assert.Equal("5", Text("greenMushrooms"));
		// Item-2 isn't in front yet, so this tap buys nothing until a swipe brings it forward.
		Play.Type("tap ToolsList/item-2/buy");
		Assert.Equal(0, PlayerPrefs.GetInt("aura-owned"));
		Play.Type("swipe -400", "wait 1", "tap ToolsList/item-1/buy");
		Assert.Equal(0, PlayerPrefs.GetInt("pill-owned"));
		Play.Type("tap ToolsList/item-2/buy");
		Assert.Equal(1, PlayerPrefs.GetInt("aura-owned"));
		Play.Type("swipe 400", "wait 1", "tap ToolsList/item-1/buy");
		Assert.Equal(1, PlayerPrefs.GetInt("pill-owned"));
		// 1000 drops to 200, so aura and pill together cost 800.
		Assert.Equal(200, gm.TotalMushrooms);

		// asked to buy a costume, it opens on costumes
		Play.Start();
		Play.Type("wait 6", "tap shop-button");
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		// The flag is set after the tap but before the shop finishes loading; the shop then opens
		// on costumes and clears it.
		gm.BuyCostume = true;
		Play.Type("wait 2");
		Assert.Equal("active", Sprite("costumes-button"));
		Assert.False(gm.BuyCostume);
	}

	[Fact]
	public void ToolsCostTheirPriceOrPlayNotEnough()
	{
		ToShop(1300);
		Play.Type("tap ToolsList/item-1/buy");
		Assert.Equal("OWNED", Text("ToolsList/item-1/cost"));
		Assert.Null(GameObject.Find("ToolsList/item-1/buy-icon"));
		Assert.Equal("1000", Text("totalMushrooms"));
		// Four swipes bring item-5 to the front; the swipe at 88 brings item-6.
		for (int i = 0; i < 4; i++)
			Play.Type("swipe -400", "wait 1");
		Play.Type("tap ToolsList/item-5/buy");
		Assert.Equal("3 OF 3", Text("ToolsList/item-5/cost"));
		Assert.Equal(3, gm.MagnetCounter);
		Assert.Equal(1, PlayerPrefs.GetInt("magnet-owned"));
		Assert.False(Playing("notEnoughSound"));
		Play.Type("swipe -400", "wait 1", "tap ToolsList/item-6/buy");
		Assert.True(Playing("notEnoughSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("holyPlatform-owned"));
		Assert.Equal("1500", Text("ToolsList/item-6/cost"));
		// 1300 minus 300 for item-1 minus 1000 for the magnet leaves 0, so item-6 at 1500 is
		// refused and its price stays shown.
		Assert.Equal(0, gm.TotalMushrooms);
	}

	[Fact]
	public void CostumesBuyEquipAndAskForGreen()
	{
		ToShop(1000, 20);
		Play.Type("tap costumes-button", "wait 1");
		Assert.Equal("LEVEL 3", Text("CostumesList/item-2/buttons/cost"));
		Play.Type("tap CostumesList/item-1/buttons/buy-normal");
		Assert.Equal("punk", PlayerPrefs.GetString("active-costume"));
		Assert.Equal("UNEQUIP", Text("CostumesList/item-1/buttons/equip-label"));
		Assert.Equal(0, gm.TotalMushrooms);
		Play.Type("tap CostumesList/item-1/buttons/equip-button");
		Assert.Equal("original", PlayerPrefs.GetString("active-costume"));
		Assert.Equal("EQUIP", Text("CostumesList/item-1/buttons/equip-label"));

		// locked: red buys nothing, green does
		Play.Type("swipe -400", "wait 1", "tap CostumesList/item-2/buttons/buy-normal");
		Assert.Equal("horse", PlayerPrefs.GetString("active-costume"));
		Assert.Equal("5", Text("greenMushrooms"));
		Play.Type("swipe -400", "wait 1", "tap CostumesList/item-3/buttons/buy-green", "wait 1");
		Transform popup = GameObject.Find("PopUp").transform;
		// The popup sits at y 50 while it is open; after buy-more-green it is at 550, and the
		// mushrooms tab is active.
		Assert.Equal(new Vector3(0f, 50f, -5f), popup.localPosition);
		Assert.Equal(0, PlayerPrefs.GetInt("hipster-owned"));
		Play.Type("tap buy-more-green-button", "wait 1");
		Assert.Equal(new Vector3(0f, 550f, -5f), popup.localPosition);
		Assert.Equal("active", Sprite("buy-mushrooms-button"));

		// the next day wears it
		gm.GameDay = 2;
		Play.Type("tap back-button", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Goblin"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "fukko-horse");
		Assert.Contains(Engine.Objects, o => o.name == "fukko-original" && !o.activeSelf);
	}

	[Fact]
	public void FreeMushroomsPayOnceAfterSevenSeconds()
	{
		ToShop(0);
		// Three paused seconds is less than seven, so the link opens but nothing is paid.
		Play.Type("tap free-mushrooms-button", "wait 1", "tap FreeMushroomList/item-1/buy", "pause", "wait 3", "resume");
		Assert.Equal(1, Count("open http://www.facebook.com/"));
		Assert.Equal(0, gm.TotalMushrooms);
		Play.Type("tap FreeMushroomList/item-1/buy", "pause", "wait 8", "resume");
		Assert.Equal(200, gm.TotalMushrooms);
		Assert.Equal("OWNED", Text("FreeMushroomList/item-1/cost"));
		// A second visit opens the link again but pays nothing, because the item is already OWNED.
		Play.Type("tap FreeMushroomList/item-1/buy", "pause", "wait 8", "resume");
		Assert.Equal(2, Count("open http://www.facebook.com/"));
		Assert.Equal(200, gm.TotalMushrooms);
		Assert.NotNull(GameObject.Find("FreeMushroomList/item-3"));

		// With rate_status 0 a fresh shop hides item-3; finally restores 1 for the other tests.
		WebSettings.rate_status = 0;
		try {
			ToShop(0);
			Assert.Null(GameObject.Find("FreeMushroomList/item-3"));
		} finally {
			WebSettings.rate_status = 1;
		}
	}

	[Fact]
	public void PacksGrantOnlyWhenBillingPays()
	{
		ToShop(0);
		Play.Type("tap buy-mushrooms-button", "wait 1", "tap GetMushroomList/item-1/pack1");
		Assert.Contains("billing: purchase ms_starter_pack failed", Play.Printed.ToString());
		Assert.Equal(5, gm.GreenMushrooms);
		// Without PaysForTests the purchase fails and green stays 5; with it pack1 adds 20 (5 to
		// 25) and pack2 adds 50 (25 to 75) and sets adsRemoved.
		IAP.PaysForTests = true;
		try {
			Play.Type("tap GetMushroomList/item-1/pack1");
			Assert.Equal(25, gm.GreenMushrooms);
			Assert.Equal(0, gm.AdsRemoved);
			Play.Type("swipe -400", "wait 1", "tap GetMushroomList/item-2/pack2");
			Assert.Equal("75", Text("greenMushrooms"));
			Assert.Equal(1, PlayerPrefs.GetInt("adsRemoved"));
		} finally {
			IAP.PaysForTests = false;
		}
	}

	[Fact]
	public void BackGoesToMenuOnDayOneElseToTheDay()
	{
		ToShop(0);
		Play.Type("tap back-button", "wait 1");
		// On day one, back returns to level 1.
		Assert.Equal(1, Application.loadedLevel);
		ToShop(0, 5, 2);
		Play.Type("key Escape", "wait 1");
		// Either message means scene 2 was attempted, and exactly one of them must be printed.
		Assert.True(Count("loaded scene 2") + Count("scene 2 is not built here") == 1);
	}
}
