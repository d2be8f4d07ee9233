/*
 * Drives the in-game store through its button messages and checks coins, counts, item tables and
 * which of Buy, BuyLock and Use each button shows. InShop ends the tutorial before opening the
 * shop, because during the tutorial some items are priced differently and chin-ups are free.
 * Billing purchases go through only after Pay(true) sets the purchase manager's test flag. Long
 * timers are crossed with WaitLong, which raises the frame time and then restores it. A new player
 * holds 250 coins, the base of several of the sums below.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// A new player signed in as a guest, in Gymworld1 with the tutorial on.
	static Play NewPlayer()
	{
		return new Play().SignIn();
	}

	// The tutorial finished as its last step finishes it, then the shop opened by its button.
	static Play InShop()
	{
		Play play = NewPlayer();
		// Setting the last step with loadNextStep and running one frame lets the tutorial end
		// through its own step handling, which the assert confirms.
		Play.Game.tutorialStep = 14;
		Play.Game.loadNextStep = true;
		play.Do("frames 1", "send Code ShowGymshopBgPage", "wait 0.5");
		Assert.False(Play.Game.isInTutorialMode);
		return play;
	}

	// Which of a store button's children show: Buy, BuyLock, Use.
	internal static string State(string button)
	{
		Transform t = Play.Find(button).transform;
		// Joins the names of the active children in fixed order, e.g. "Buy", "Use" or "Buy+Use",
		// and returns an empty string when none is shown.
		return string.Join("+", new[] { "Buy", "BuyLock", "Use" }.Where(c => t.FindChild(c).gameObject.activeSelf));
	}

	/// <summary>
	/// Reads the fridge item's count label as text.
	/// </summary>
	static string Count(int food) => Play.Find("FridgeItem" + food).transform.FindChild("Count").GetComponent<tk2dTextMesh>().text;

	static bool Shown(string name) => Play.Find(name).activeSelf;

	// Long game time passes at ten seconds a frame (a slow device), or it would take minutes here.
	static void WaitLong(Play play, int seconds)
	{
		// DeltaTime is static engine state shared with later tests, so the finally restores it
		// even when the wait throws.
		float frame = EngineHost.DeltaTime;
		EngineHost.DeltaTime = 10;
		// At ten seconds a frame, a wait of 1790 seconds runs in 179 frames.
		try { play.Do("wait " + seconds); }
		finally { EngineHost.DeltaTime = frame; }
	}

	/// <summary>
	/// Sets the purchase manager's flag that lets billing purchases complete; while it is off, coin
	/// packs are refused.
	/// </summary>
	static void Pay(bool pay) => Play.Find("AndroidPurchaseManager").GetComponent<AndroidPurchaseManager>().payForTests = pay;

	[Fact]
	public void BuyingOneOfEachKindChargesItsPriceAndChangesTheItem()
	{
		using (Play play = InShop())
		{
			Pay(true);
			// Item4 is the 2500-coin pack, bought first so the coins cover every price below.
			play.Do("send Item4 Buyitems");
			SingletonClass game = Play.Game;
			int coins = game.PlayerCoins;
			// Each purchase must lower the coins by exactly the given price, and the new balance
			// becomes the base for the next one.
			void Buy(int id, int price)
			{
				play.Do("send Item" + id + " Buyitems");
				Assert.Equal(coins - price, game.PlayerCoins);
				coins = game.PlayerCoins;
			}

			Buy(101, 200);
			Assert.Equal(1, game.DJBooth1Count);
			Assert.Equal("Use", State("Item101"));
			Buy(203, 10);
			Assert.Equal(1, game.burgerCount);
			Assert.Equal("Use", State("FridgeItem203"));
			Assert.Equal("1", Count(203));
			Buy(302, 160);
			Assert.Equal("Purchased", game.availableEquipments["Cycle"]);
			Assert.Equal("Use", State("Item302"));
			Buy(405, 180);
			Assert.Equal(5, game.PlayerType);
			Assert.Contains("Character5", game.availableCharacters);
			Assert.Equal("Use", State("Item405"));
			Buy(501, 90);
			Assert.Equal(1, game.cakeCount);
			Buy(503, 240);
			// Item503 and Item504 replace each other: buying one hides its button and shows the
			// other.
			Assert.False(Shown("Item503"));
			Assert.True(Shown("Item504"));
			Buy(505, 200);
			Assert.False(Shown("Item505"));
			Assert.True(Shown("securityGuardObject"));
			Assert.Equal(30, game.isSecurityGuardPresent);
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void WithTooFewCoinsTheMessageShowsAndNothingChanges()
	{
		using (Play play = InShop())
		{
			// Item110 costs more than the 250 coins held, so only the NotEnoughCoins message is
			// created; DestroyObject removes it after a frame.
			play.Do("send Item110 Buyitems");
			Assert.NotNull(Play.Find("NotEnoughCoins(Clone)"));
			Assert.Equal(250, Play.Game.PlayerCoins);
			Assert.Equal(0, Play.Game.Statue2Count);
			Assert.False(Play.Game.availableDecorations.ContainsKey("Decoration_Statue2"));
			Assert.Equal("Buy", State("Item110"));
			play.Do("send NotEnoughCoins(Clone) DestroyObject", "frames 1");
			Assert.Null(Play.Find("NotEnoughCoins(Clone)"));
		}
	}

	[Fact]
	public void CoinPacksAddCoinsOnlyWhenTheBillingPays()
	{
		using (Play play = InShop())
		{
			// The coins given by Item1 to Item4, in order; each paid purchase must add exactly its
			// pack.
			int[] packs = { 220, 500, 1100, 2500 };
			for (int id = 1; id <= 4; id++)
				play.Do("send Item" + id + " Buyitems");
			// Without the payment flag all four purchases are refused, the coins stay at 250 and
			// the refusal is logged.
			Assert.Equal(250, Play.Game.PlayerCoins);
			Assert.True(play.Printed("purchase 2500 coins: not paid"));

			Pay(true);
			for (int id = 1; id <= 4; id++)
			{
				int before = Play.Game.PlayerCoins;
				play.Do("send Item" + id + " Buyitems");
				Assert.Equal(before + packs[id - 1], Play.Game.PlayerCoins);
			}
		}
	}

	[Fact]
	public void BananaIsFreeAndAfterTheFifthWaitsHalfAnHour()
	{
		using (Play play = InShop())
		{
			int bananas = Play.Game.bananaCount;
			// Five bananas are bought at no cost, with the button shown before each purchase.
			for (int i = 0; i < 5; i++)
			{
				Assert.True(Shown("Item201"));
				play.Do("send Item201 Buyitems");
			}
			Assert.Equal(250, Play.Game.PlayerCoins);
			Assert.Equal(bananas + 5, Play.Game.bananaCount);
			Assert.Equal("" + (bananas + 5), Count(201));
			Assert.False(Shown("Item201"));
			Assert.True(Shown("BananaDisabled"));
			// the hidden button gets no message
			play.Do("send Item201 Buyitems");
			Assert.Equal(bananas + 5, Play.Game.bananaCount);

			// 1790 seconds is just under the half hour of 1800, so the button stays hidden until
			// the next 10.1 seconds cross it.
			WaitLong(play, 1790);
			Assert.False(Shown("Item201"));
			play.Do("wait 10.1");
			Assert.True(Shown("Item201"));
			Assert.False(Shown("BananaDisabled"));
			// the count of this run starts again: one more banana leaves the button offered
			play.Do("send Item201 Buyitems");
			Assert.True(Shown("Item201"));
		}
	}

	[Fact]
	public void UseEatsAFoodSwitchesTheFigureAndPlacesEquipment()
	{
		using (Play play = InShop())
		{
			SingletonClass game = Play.Game;
			Assert.Equal("Use", State("FridgeItem201"));
			int energy = game.PlayerEnergy, fat = game.PlayerFat, xp = game.PlayerXP, bananas = game.bananaCount;
			play.Do("send FridgeItem201 useItems");
			Assert.Equal(bananas - 1, game.bananaCount);
			// A banana adds 10 energy, 5 fat and 5 XP and takes one from the count.
			Assert.Equal(new[] { energy + 10, fat + 5, xp + 5 }, new[] { game.PlayerEnergy, game.PlayerFat, game.PlayerXP });
			Assert.Equal("BuyLock", State("FridgeItem201"));

			Pay(true);
			// Item412 is bought after Item405, and the gender reads Female from that last
			// purchase.
			play.Do("send Item4 Buyitems", "send Item405 Buyitems", "send Item412 Buyitems");
			Assert.Equal("Female", game.playerGender);
			int coins = game.PlayerCoins;
			play.Do("send Item405 useItems");
			// Use of an owned character switches back to it, type 5 and Male, without charging any
			// coins.
			Assert.Equal(new object[] { "Male", 5, coins }, new object[] { game.playerGender, game.PlayerType, game.PlayerCoins });

			// Using equipment closes the shop: the item becomes the current equipment to place,
			// the table marks it Used, and the shop page moves to y 1000.
			play.Do("send Item302 Buyitems", "send Item302 useItems", "frames 1");
			PlayerController player = Play.Find("PlayerObject").GetComponent<PlayerController>();
			Assert.Equal("Cycle(Clone)", player.currentEquipment.name);
			Assert.True(player.isNewEquipmentFromStore);
			Assert.Equal("Used", game.availableEquipments["Cycle"]);
			Assert.Equal("BuyLock", State("Item302"));
			Assert.Equal("False", play.Print("Code LBUIManager isUIOpened"));
			Assert.Equal("(0.0, 1000.0, -620.0)", play.Print("gymShopBgPage GameObject transform.localPosition"));
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void StoreStatesFollowTheLevel()
	{
		using (Play play = NewPlayer())
		{
			// At level 1 these equipment items are locked, while the cycle and Item203 can be
			// bought and Item209 is locked.
			foreach (int locked in new[] { 301, 305, 306, 307, 308, 309, 310 })
				Assert.Equal("BuyLock", State("Item" + locked));
			Assert.Equal("Buy", State("Item302"));
			Assert.Equal("BuyLock", State("Item209"));
			Assert.Equal("Buy", State("Item203"));

			// bought foods held: the level's own energy drink and a pill of a later level
			Play.Game.PlayerLevel = 3;
			Play.Game.energyDrinkCount = 1;
			Play.Game.fatBurnerPillCount = 2;
			play.Do("send BaseFloor checkEquipmentsForPlayerLevel");
			Assert.Equal(new object[] { 1, 2 }, new[] { Play.Game.availableFoodItems["EnergyDrink"], Play.Game.availableFoodItems["FatBurnerPills"] });
			Assert.Equal("Buy", State("Item309"));
			Assert.Equal("Buy", State("Item305"));
			Assert.Equal("BuyLock", State("Item307"));
			Assert.Equal("Buy", State("Item209"));
		}
	}

	[Fact]
	public void AShieldHidesItsButtonUntilItsTimeRunsOut()
	{
		using (Play play = InShop())
		{
			play.Do("send Item504 Buyitems");
			// The shield costs 120 of the 250 coins and lasts 7200 seconds, two hours.
			Assert.Equal(130, Play.Game.PlayerCoins);
			Assert.False(Shown("Item504"));
			Assert.True(Shown("Item503"));
			Assert.Equal(7200, Play.Game.remainingShieldTime);

			WaitLong(play, 7190);
			// With ten-second frames, between 1 and 10 seconds remain after 7190; the button comes
			// back only when the time reaches 0.
			Assert.InRange(Play.Game.remainingShieldTime, 1, 10);
			Assert.False(Shown("Item504"));
			play.Do("wait 10.1");
			Assert.Equal(0, Play.Game.remainingShieldTime);
			Assert.True(Shown("Item504"));
			Assert.True(Shown("Item503"));
		}
	}

	[Fact]
	public void InTheTutorialChinupsAreFree()
	{
		using (Play play = NewPlayer())
		{
			// The tutorial is still on here, so chin-ups are marked Purchased without any charge.
			play.Do("send Code ShowGymshopBgPage", "send Item303 Buyitems");
			Assert.Equal(250, Play.Game.PlayerCoins);
			Assert.Equal("Purchased", Play.Game.availableEquipments["Chinups"]);
			Assert.Equal("Use", State("Item303"));
		}
	}

	[Fact]
	public void UseOfADecorationPlacesItLikeEquipment()
	{
		using (Play play = InShop())
		{
			// Use of a decoration makes it the current equipment to place, tagged DecoItem, and
			// closes the shop.
			play.Do("send Item107 Buyitems", "send Item107 useItems");
			GameObject placed = Play.Find("PlayerObject").GetComponent<PlayerController>().currentEquipment;
			Assert.Equal("Decoration_Medium_speaker1(Clone)", placed.name);
			Assert.Equal("DecoItem", placed.tag);
			Assert.Equal("Used", Play.Game.availableDecorations["Decoration_Medium_speaker1"]);
			Assert.Equal("BuyLock", State("Item107"));
			Assert.Equal("False", play.Print("Code LBUIManager isUIOpened"));
		}
	}
}
