/*
 * Checks the values a new game starts with, and that saved state returns after Restart(). Each
 * test runs on its own device signed in through SignIn(). After a restart, the tests wait 4
 * seconds, 3 frames and 1 more second before reading the gym scene.
 */
using UnityEngine;
using Xunit;

public class GymTests
{
	[Fact]
	public void NewGameStartsWithTheNewGameValues()
	{
		using (Play play = new Play())
		{
			play.SignIn();
			SingletonClass game = Play.Game;
			Assert.Equal(1, game.PlayerLevel);
			Assert.Equal(250, game.PlayerCoins);
			Assert.Equal(20, game.PlayerEnergy);
			Assert.Equal("Available", game.availableEquipments["Cycle"]);
			Assert.Equal(1, game.equipmentCycleLevel);
			// A new game's achievement dictionary holds 6 entries.
			Assert.Equal("6", play.Print("BaseFloor _GameSaveLoad achievementMainDict.Count"));
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("worldGymLocked GameObject transform.localScale"));
			Assert.NotNull(Play.Find("Tutorial(Clone)"));
			Assert.True(game.isInTutorialMode);
			Assert.True(play.Printed("calling createplayer"));
		}
	}

	[Fact]
	public void SavedGameComesBackOnTheNextStart()
	{
		using (Play play = new Play())
		{
			play.SignIn();
			// Buying and using Item302 turns the Cycle entry from Available to Used.
			play.Do("send Code ShowGymshopBgPage", "send Item302 Buyitems", "send Item302 useItems", "click BaseFloor", "frames 1");
			Assert.Equal("Used", Play.Game.availableEquipments["Cycle"]);
			play.Do("send BaseFloor unlockAchievement Use squats", "send BaseFloor saveDataToServer x", "frames 1");
			int coins = Play.Game.PlayerCoins;

			play.Restart();
			play.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal(coins, Play.Game.PlayerCoins);
			// After the restart, the whole user string equals the snapshot the server stored for
			// user 1, so the game was rebuilt from that save.
			Assert.Equal(play.Server.UserById(1).Snapshot, Play.Game.userDetailsString);
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("Cycle(Clone) GameObject transform.position"));
			Assert.Contains("Cycle", play.Print("BaseFloor _GameSaveLoad currentEquipments"));
			Assert.Equal("Used", Play.Game.availableEquipments["Cycle"]);
			Assert.True(Play.Find("Item302").transform.FindChild("BuyLock").gameObject.activeSelf);
			// The non-public achievementMainDict field is read by reflection. Each entry is itself
			// a dictionary whose isAchieved value is the string 1 or 0.
			var achievements = (System.Collections.Generic.Dictionary<string, object>)typeof(_GameSaveLoad)
				.GetField("achievementMainDict", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.GetValue(Play.Find("BaseFloor").GetComponent<_GameSaveLoad>());
			Assert.Equal("1", ((System.Collections.Generic.Dictionary<string, object>)achievements["Use squats"])["isAchieved"]);
			Assert.Equal("0", ((System.Collections.Generic.Dictionary<string, object>)achievements["Use Bench Press"])["isAchieved"]);
		}
	}

	[Fact]
	public void PlacedDecorationAndBoughtGuardComeBackOnTheNextStart()
	{
		using (Play play = new Play())
		{
			play.SignIn().Do("send Tutorial(Clone) LoadStepFourteen", "frames 1");
			// Step fourteen of the tutorial is loaded first, and 350 coins are set so that both
			// purchases below can be paid for.
			Play.Game.PlayerCoins = 350;
			play.Do("send Code ShowGymshopBgPage", "send Item107 Buyitems", "send Item107 useItems", "mouse 300 200 down", "mouse 300 200 up",
				"send Code ShowGymshopBgPage", "send Item505 Buyitems", "send BaseFloor saveDataToServer x", "frames 1");
			Vector3 spot = Play.Find("Decoration_Medium_speaker1(Clone)").transform.position;
			Assert.NotEqual(Vector3.zero, spot);

			play.Back();
			// After Back, the speaker stands where the mouse press put it. The bought guard is
			// shown and its shop item is inactive.
			Assert.Equal(spot, Play.Find("Decoration_Medium_speaker1(Clone)").transform.position);
			Assert.Equal("[Decoration_Medium_speaker1]", play.Print("BaseFloor _GameSaveLoad currentEquipments"));
			Assert.Equal(30, Play.Game.isSecurityGuardPresent);
			Assert.True(Play.Find("securityGuardObject").activeSelf);
			Assert.False(Play.Find("Item505").activeSelf);
		}
	}

	[Fact]
	public void MusicSettingIsAppliedAtTheStart()
	{
		using (Play play = new Play())
		{
			PlayerPrefs.SetInt("musicConfig", 1);
			play.Restart();
			// A musicConfig of 1 starts the music at volume 0, and 0 starts it at volume 1 and
			// playing.
			Assert.Equal("0", play.Print("AudioSource AudioSource volume"));
			PlayerPrefs.SetInt("musicConfig", 0);
			play.Restart();
			Assert.Equal("1", play.Print("AudioSource AudioSource volume"));
			Assert.Equal("True", play.Print("AudioSource AudioSource isPlaying"));
		}
	}
}
