/*
 * Checks the heads-up display, the sliding pages, achievements, the tutorial and dropped food on a
 * freshly signed-in gym. A new game begins in tutorial mode at step 1. Tests that need the normal
 * game therefore first call EndTutorial, which sets step 14 and loadNextStep and lets two frames
 * run. Pages are compared by local position through At. Most tests end by scanning all output
 * lines for the word Exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
	static Play EnterGym()
	{
		return new Play().SignIn();
	}

	// The tutorial's own last step, for what begins after it.
	static void EndTutorial(Play play)
	{
		Play.Game.tutorialStep = 14;
		Play.Game.loadNextStep = true;
		play.Do("frames 2");
	}

	static Vector3 At(string name) => Play.Find(name).transform.localPosition;

	static bool NoException(Play play) => !play.Output.Any(l => l.Contains("Exception"));

	[Fact]
	public void HudFollowsTheStateTogglesPersistAndPagesSlide()
	{
		using (Play play = EnterGym())
		{
			play.Do("wait 1");
			Assert.Equal("250", play.Print("Code LBUIManager coinPoint.text"));
			// Bars show the stat divided by 100, so 20 energy reads 0.2 and, further down, fat 45
			// reads 0.45.
			Assert.Equal("0.2", play.Print("EnergyBar tk2dUIProgressBar Value"));
			Assert.Equal("0.1", play.Print("FatBar tk2dUIProgressBar Value"));
			play.Do("wait 3.5");
			Assert.False(Play.Find("fatGlow").activeSelf);
			// Within two frames, fat 45 lights fatGlow and the coin label shows 300. The fat bar
			// needs a further second, and the glow goes out after 3.5 seconds.
			Play.Game.PlayerFat = 45;
			Play.Game.PlayerCoins = 300;
			play.Do("frames 2");
			Assert.True(Play.Find("fatGlow").activeSelf);
			Assert.Equal("300", play.Print("Code LBUIManager coinPoint.text"));
			play.Do("wait 1");
			Assert.Equal("0.45", play.Print("FatBar tk2dUIProgressBar Value"));
			play.Do("wait 3.5");
			Assert.False(Play.Find("fatGlow").activeSelf);

			// during the tutorial the pages stay shut
			Vector3 achievements = At("achievementsBgPage"), world = At("worldBgPage"), settings = At("SettingOptions");
			play.Do("send Code ShowAchievementsBgPage", "send Code ShowWorldBgPage", "send Code settingButton", "send Code windowpopOut", "wait 0.5");
			Assert.Equal(achievements, At("achievementsBgPage"));
			Assert.Equal(world, At("worldBgPage"));
			Assert.Equal(settings, At("SettingOptions"));

			EndTutorial(play);
			play.Do("send Code settingButton", "wait 0.5");
			// settingButton toggles the settings panel: the first press brings it to this height
			// and the second returns it to -550.
			Assert.Equal(-55.52393f, At("SettingOptions").y, 3);
			play.Do("send Code settingButton", "wait 0.5");
			Assert.Equal(-550f, At("SettingOptions").y, 3);
			play.Do("send Code ShowGymshopBgPage", "wait 0.5");
			Assert.Equal(0f, At("gymShopBgPage").y);
			// While the gym shop is open, ShowWorldBgPage leaves the shop in place. The world page
			// opens only after CloseGymshopBgPage.
			play.Do("send Code ShowWorldBgPage", "wait 0.5");
			Assert.Equal(0f, At("gymShopBgPage").y);
			play.Do("send Code CloseGymshopBgPage", "send Code ShowWorldBgPage", "wait 0.5");
			Assert.Equal(0f, At("worldBgPage").y);
			Assert.Equal(1000f, At("gymShopBgPage").y);
			play.Do("send Code CloseWorldBgPage", "send Code ShowAchievementsBgPage", "wait 0.5");
			// Open pages sit at y 0 and closed ones at y 1000.
			Assert.Equal(1000f, At("worldBgPage").y);
			Assert.Equal(0f, At("achievementsBgPage").y);
			play.Do("send Code CloseAchievementsBgPage", "send Code windowpopOut", "wait 0.5");
			Assert.Equal(1000f, At("achievementsBgPage").y);
			// windowpopOut moves the Window to x 284, and the next call moves it to 646.
			Assert.Equal(284f, At("Window").x);
			play.Do("send Code windowpopOut", "wait 0.5");
			Assert.Equal(646f, At("Window").x);

			play.Do("send Code MusicOnOff", "send Code SoundOnOff");
			Assert.Equal("0", play.Print("AudioSource AudioSource volume"));
			// The music and sound toggles survive Restart: the volume stays 0 and both buttons
			// read off until MusicOnOff brings the music back to volume 1.
			play.Restart();
			play.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", play.Print("BaseFloor _GameSaveLoad levelName"));
			Assert.Equal("0", play.Print("AudioSource AudioSource volume"));
			Assert.Equal("False", play.Print("musicButton tk2dUIToggleButton IsOn"));
			Assert.Equal("False", play.Print("soundButton tk2dUIToggleButton IsOn"));
			play.Do("send Code MusicOnOff");
			Assert.Equal("1", play.Print("AudioSource AudioSource volume"));
			Assert.True(NoException(play));
		}
	}

	[Fact]
	public void UsingABenchPressUnlocksItsAchievementOnceAndThePageShowsIt()
	{
		using (Play play = EnterGym())
		{
			EndTutorial(play);
			// The spawned bench press is clicked and two seconds pass. The player's trigger
			// entering it then unlocks Use Bench Press and raises the banner.
			Object.Instantiate(Resources.Load("Models/Equipments/BenchPress"), new Vector3(-8, 0, 0), Quaternion.identity);
			play.Do("click BenchPress(Clone)", "wait 2", "trigger enter BenchPress(Clone) PlayerObject", "frames 1");
			GameObject banner = Play.Find("AchievementBanner(Clone)");
			float top = banner.transform.position.y;
			// used again: no second banner
			play.Do("trigger exit BenchPress(Clone) PlayerObject", "trigger enter BenchPress(Clone) PlayerObject", "frames 1");
			// Exactly one banner exists after the second use, so the achievement is unlocked only
			// once.
			Assert.Single(Host.All(), o => o.name == "AchievementBanner(Clone)");
			Assert.Equal("Use Bench Press", play.Print("AchievementBanner(Clone) AchievementBanner achievementName.Text"));
			play.Do("wait 4");
			float down = banner.transform.position.y;
			// Within four seconds the banner slides 178 to 180 units down. It holds that height
			// for the next 2.5 seconds and is destroyed within four more.
			Assert.InRange(down, top - 180, top - 178);
			play.Do("wait 2.5");
			Assert.Equal(down, banner.transform.position.y);
			play.Do("wait 4");
			Assert.Null(Play.Find("AchievementBanner(Clone)"));

			play.Do("send Code ShowAchievementsBgPage", "frames 1");
			Transform content = Play.Find("AchievementsScrollableArea").transform;
			// The page builds one row for each of the 6 achievements, and only the Use Bench Press
			// row shows its Achieved mark at scale one. Closing the page destroys the rows.
			Assert.Equal(6, content.childCount);
			foreach (Transform row in content)
			{
				bool used = row.FindChild("Name").GetComponent<tk2dTextMesh>().text == "Use Bench Press";
				Assert.Equal(used ? Vector3.one : Vector3.zero, row.FindChild("Achieved").localScale);
			}
			play.Do("send Code CloseAchievementsBgPage", "frames 1");
			Assert.Equal(0, content.childCount);
			Assert.True(NoException(play));
		}
	}

	[Fact]
	public void AnAchievementUnlocksOnlyByAKnownName()
	{
		using (Play play = EnterGym())
		{
			// Lift the gym is not among the achievement names, so no banner is created.
			play.Do("send BaseFloor unlockAchievement Lift the gym", "frames 1");
			Assert.DoesNotContain(Host.All(), o => o.name == "AchievementBanner(Clone)");
		}
	}

	[Fact]
	public void ATutorialStepDoneTwiceAdvancesOnce()
	{
		using (Play play = EnterGym())
		{
			Assert.Equal("Enter the store", play.Print("Tutorial(Clone) Tutorial instructionText.Text"));
			// Opening the shop twice at step 1 advances only to step 2. The food page does the
			// same at step 6, ending at step 7.
			play.Do("send Code ShowGymshopBgPage", "frames 1", "send Code ShowGymshopBgPage", "frames 1");
			Assert.Equal(2, Play.Game.tutorialStep);
			Assert.Equal("Purchase Equipment", play.Print("Tutorial(Clone) Tutorial instructionText.Text"));

			Play.Game.tutorialStep = 6;
			Play.Game.loadNextStep = true;
			play.Do("frames 1", "send Code DisplayfoodPage true", "frames 1", "send Code DisplayfoodPage true", "frames 1");
			Assert.Equal(7, Play.Game.tutorialStep);
			Assert.Equal("Eat food to gain Energy, Fat & XP", play.Print("Tutorial(Clone) Tutorial instructionText.Text"));
		}
	}

	[Fact]
	public void DroppedCakesAndIceCreamsAreEatenOrPaidAway()
	{
		using (Play play = EnterGym())
		{
			EndTutorial(play);
			Assert.Equal(Vector3.zero, Play.Find("eatPopUpScreen").transform.localScale);
			// drops arrive in the player's state: saved with it, they are offered at the next start
			Play.Game.isCakeDropped = 2;
			Play.Game.isIceCreamDropped = 3;
			// The counts go out with the save, and after the restart the eat popup shows 2 cakes
			// and 3 ice creams.
			play.Do("send BaseFloor saveDataToServer x", "frames 2");
			play.Restart();
			play.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal(Vector3.one, Play.Find("eatPopUpScreen").transform.localScale);
			Assert.Equal("2", play.Print("popupCakeCount tk2dTextMesh text"));
			Assert.Equal("3", play.Print("popupIcecreamCount tk2dTextMesh text"));

			Play.Game.isCakeDropped = 1;
			Play.Game.isIceCreamDropped = 0;
			Play.Game.PlayerXP = 60;
			Play.Game.PlayerFat = 20;
			// One cake from 60 XP and 20 fat leaves 20 XP and 70 fat, so the test expects 40 XP
			// taken and 50 fat added per cake.
			play.Do("send Code eatCakeAndIceCream");
			Assert.Equal((20, 70, 0), (Play.Game.PlayerXP, Play.Game.PlayerFat, Play.Game.isCakeDropped));
			Play.Game.isCakeDropped = 2;
			Play.Game.isIceCreamDropped = 1;
			// Two cakes and an ice cream from 20 XP and 70 fat are expected to stop at 0 XP and
			// 100 fat. Both counts are cleared and the popup shrinks to zero scale.
			play.Do("send Code eatCakeAndIceCream");
			Assert.Equal((0, 100, 0, 0), (Play.Game.PlayerXP, Play.Game.PlayerFat, Play.Game.isCakeDropped, Play.Game.isIceCreamDropped));
			Assert.Equal(Vector3.zero, Play.Find("eatPopUpScreen").transform.localScale);

			Play.Game.isIceCreamDropped = 1;
			// Paying away one ice cream leaves 150 coins and clears its count.
			play.Do("send Code removeCakeAndIceCream");
			Assert.Equal((150, 0), (Play.Game.PlayerCoins, Play.Game.isIceCreamDropped));
			Play.Game.isCakeDropped = 1;
			Play.Game.PlayerCoins = 99;
			// With 99 coins the cake stays, the coins are unchanged, and the get-more-credit page
			// slides in to x 0.
			play.Do("send Code removeCakeAndIceCream", "wait 0.5");
			Assert.Equal((99, 1), (Play.Game.PlayerCoins, Play.Game.isCakeDropped));
			Assert.Equal(0f, At("getmorecreditPage").x);
		}
	}

	/// <summary>
	/// The instruction texts of tutorial steps 1 to 13 in order; steps[step - 1] is compared with
	/// the text shown at each step.
	/// </summary>
	static readonly string[] steps = {
		"Enter the store", "Purchase Equipment", "Tap on the ground to place the item", "Double tap item to bring up options",
		"Tap on the ground to end the edit mode", "Tap on the fridge to eat food purchased from the store!",
		"Eat food to gain Energy, Fat & XP", "Pinch two fingers to zoom in and out",
		"Tap on rotate button & Choose direction to rotate the Gym", "Double tap character to show Body and Level indicator",
		"Enter Rival mode to destroy rival gyms", "Side bar includes chat, crew, log and leaderboards", "Tap to get more info about game",
	};

	[Fact]
	public void ANewPlayerGoesThroughTheTutorialByDoingWhatEachStepSays()
	{
		using (Play play = EnterGym())
		{
			// Empty objects at fixed ground points give the click commands targets for placing the
			// chin-ups and for ending edit mode.
			new GameObject("Spot").transform.position = new Vector3(-8, 0.05f, 0);
			new GameObject("OtherSpot").transform.position = new Vector3(-4, 0.05f, -6);
			// actions[i] does what steps[i] asks: the eighth row is a two-finger spread and the
			// tenth a double tap on the player.
			string[][] actions = {
				new[] { "send Code ShowGymshopBgPage" },
				new[] { "send Item303 Buyitems", "send Item303 useItems" },
				new[] { "click Spot" },
				new[] { "click Chinups(Clone)", "click Chinups(Clone)" },
				new[] { "click OtherSpot" },
				new[] { "click Fridge" },
				new[] { "send FridgeItem201 useItems" },
				new[] { "touch began 400 300 600 300", "touch moved 380 300 620 300", "touch none" },
				new[] { "send \"Main Camera\" rotateLeft", "send \"Main Camera\" stopRotation" },
				new[] { "click PlayerObject", "click PlayerObject" },
				new[] { "send Code VsButton" },
				new[] { "send Code windowpopOut" },
				new[] { "send BaseFloor showInfoScreen" },
			};
			// hand starts as null, so the first step always passes the check. Every later step
			// must change the hand object or its position.
			string hand = null;
			for (int step = 1; step <= 13; step++)
			{
				Assert.Equal(step, Play.Game.tutorialStep);
				Assert.Equal(steps[step - 1], play.Print("Tutorial(Clone) Tutorial instructionText.Text"));
				string now = play.Print("Tutorial(Clone) Tutorial handObj") + play.Print("Tutorial(Clone) Tutorial handObj.transform.position");
				Assert.NotEqual(hand, now);
				hand = now;
				play.Do(actions[step - 1]);
				play.Do("frames 1");
			}
			Assert.Null(Play.Find("Tutorial(Clone)"));
			Assert.True(Play.Find("infoScreen").activeSelf);
			// After the last step, the tutorial object is gone, the info screen is active, both
			// scroll areas allow swiping and the four basic foods are available.
			Assert.Equal(1, Play.Game.isTutorialOver);
			Assert.False(Play.Game.isInTutorialMode);
			Assert.Equal("True", play.Print("EquipScrollableArea tk2dUIScrollableArea allowSwipeScrolling"));
			Assert.Equal("True", play.Print("popupScrollableArea tk2dUIScrollableArea allowSwipeScrolling"));
			Assert.All(new[] { "Burger", "Pizza", "Chicken", "Water" }, food => Assert.True(Play.Game.availableFoodItems.ContainsKey(food)));
			Assert.True(NoException(play));

			play.Do("wait 1");
			// A restart after the tutorial reaches the gym with no Tutorial object and with
			// isTutorialOver still 1.
			play.Restart();
			play.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", play.Print("BaseFloor _GameSaveLoad levelName"));
			Assert.Null(Play.Find("Tutorial(Clone)"));
			Assert.Equal(1, Play.Game.isTutorialOver);
		}
	}
}
