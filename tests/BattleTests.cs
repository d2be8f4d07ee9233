/*
 * xUnit tests drive raid mode end to end through the Play harness. One Play signs in as the rival
 * and saves a gym to its server, and a second Play on that same server signs in as the raider.
 * Scripted steps (sends, trigger events, frames and waited seconds) then push the game through
 * entering, fighting, ending and leaving a battle. Results are checked on scene objects, Play.Game
 * fields, PlayerPrefs, and the server's users and battle logs. Play.Game is reached statically, so
 * each check reads it right after the play it concerns has acted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// A new player signs in as a guest and goes through the tutorial's end.
	static void SignIn(Play play, string name)
	{
		play.SignIn(name);
		play.Do("send Tutorial(Clone) LoadStepFourteen", "frames 1");
	}

	[Fact]
	public void RivalPageOpensAndClosesWithItsSprites()
	{
		using (Play play = new Play())
		{
			SignIn(play, "Sam");
			play.Do("send Code VsButton", "frames 1");
			Assert.NotNull(Play.Find("BattleModeBg.png"));
			Assert.NotNull(Play.Find("Characters.png"));
			// The page is shown and hidden by scale: 1 while open and 0 once closed, read through
			// the printed localScale.
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("rivalModeObject GameObject transform.localScale"));

			play.Do("send Code DestroyRivalPage", "frames 1");
			Assert.Null(Play.Find("BattleModeBg.png"));
			Assert.Null(Play.Find("Characters.png"));
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("rivalModeObject GameObject transform.localScale"));

			// Closing through the page's own CloseRivalPage button must also leave no sprites
			// behind, the same as DestroyRivalPage.
			play.Do("send Code VsButton", "frames 1", "send CloseRivalPage onPress", "frames 1");
			Assert.Null(Play.Find("BattleModeBg.png"));
			Assert.Null(Play.Find("Characters.png"));
		}
	}

	// The rival Ann (user 1) saves a gym holding a dumbbell rack of that health and level, and a TV;
	// then the raider Sam (user 2) signs in on the same server.
	static Play Raider(Play rival, int health = 100, int level = 1, int guard = 0)
	{
		SignIn(rival, "Ann");
		// The models and the Play.Game values are set in Ann's session before the save, so they
		// are what the raider later finds in her gym.
		Object.Instantiate(Resources.Load("Models/Equipments/Dumbell"));
		Object.Instantiate(Resources.Load("Models/Decorations/Decoration_TV"));
		Play.Game.equipmentDumbellHealth = health;
		Play.Game.equipmentDumbellLevel = level;
		Play.Game.isSecurityGuardPresent = guard;
		rival.Do("send BaseFloor saveDataToServer x", "frames 1");
		// The raider shares the rival's server, so user ids follow sign-in order: Ann is 1 and Sam
		// is 2, as UserById and the logs below assume.
		Play raider = new Play(rival.Server);
		SignIn(raider, "Sam");
		return raider;
	}

	// Into the raid, at the dumbbell rack's battle point.
	static void AttackTheRack(Play raider)
	{
		raider.Do("send Code VsButton", "send Code EnterBattle", "frames 3");
		// Entering the rack's trigger and then the BattlePoint's starts the fight, whose hits the
		// tests then time in waited seconds.
		raider.Do("trigger enter Dumbell(Clone) PlayerObject", "trigger enter BattlePoint PlayerObject", "frames 1");
	}

	[Fact]
	public void EnterBattleTakesTenCoinsAndBuildsTheRivalsGym()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival))
		{
			// Nine coins is one short of the ten-coin entry, so nothing may change: no charge, a
			// NotEnoughCoins popup, no visit and no battle log.
			Play.Game.PlayerCoins = 9;
			raider.Do("send Code VsButton", "send Code EnterBattle", "frames 3");
			Assert.Equal(9, Play.Game.PlayerCoins);
			Assert.NotNull(Play.Find("NotEnoughCoins(Clone)"));
			Assert.False(Play.Game.isVisitingOthersGym);
			Assert.False(Play.Find("Battle").activeSelf);
			Assert.Empty(rival.Server.BattleLogs);

			// The raider's own cycle must be hidden while the rival's gym is shown.
			GameObject ownCycle = (GameObject)Object.Instantiate(Resources.Load("Models/Equipments/Cycle"));
			Play.Game.PlayerCoins = 250;
			// With 250 coins the entry succeeds and costs 10, leaving 240.
			raider.Do("send Code VsButton", "send Code EnterBattle", "frames 3");
			Assert.Equal(240, Play.Game.PlayerCoins);
			Assert.True(Play.Find("Battle").activeSelf);
			Assert.False(ownCycle.activeSelf);
			Assert.True(Play.Find("Dumbell(Clone)").activeSelf);
			Assert.Equal("Ann", raider.Print("opponentName tk2dTextMesh text"));
			// The fight timer starts at one minute and counts down in waited seconds, so 01:00
			// becomes 00:30 after wait 30.
			Assert.Equal("01:00", raider.Print("Timer Timer timerDisplay.text"));
			raider.Do("wait 30");
			Assert.Equal("00:30", raider.Print("Timer Timer timerDisplay.text"));
		}
	}

	[Fact]
	public void RaidHitsTheRackUntilItIsDestroyed()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, health: 2))
		{
			AttackTheRack(raider);
			Assert.Equal(PlayerController.PlayerState.Fight, Play.Find("PlayerObject").GetComponent<PlayerController>().player_state);
			// With health 2 the rack loses one point per second of fighting. It reads 1 after one
			// second and is destroyed (scale 0, level 0) once the second hit lands within the next
			// two seconds.
			raider.Do("wait 1");
			Assert.Equal(1, Play.Game.equipmentDumbellHealth);
			raider.Do("wait 2", "frames 1");
			Assert.Equal("(0.0, 0.0, 0.0)", raider.Print("Dumbell(Clone) GameObject transform.localScale"));
			Assert.Equal(0, Play.Game.equipmentDumbellLevel);
			// A destroyed rack pays 35 coins, which are recorded both in PlayerPrefs and in
			// _GameSaveLoad.
			Assert.Equal(35, PlayerPrefs.GetInt("CoinsEarned"));
			Assert.Equal("35", raider.Print("BaseFloor _GameSaveLoad coinsEarned"));
			Assert.Equal("Dumbell", Play.Game.battleModeLogString);
			Assert.Equal("Destroy an equipment item", raider.Print("AchievementBanner(Clone) AchievementBanner achievementName.Text"));
			// The opponent config written to PlayerPrefs must already carry the rack's lowered
			// level.
			Assert.Contains("\"equipmentDumbellLevel\":0", PlayerPrefs.GetString("OpponentConfig"));
			Assert.Equal(PlayerController.PlayerState.Idle, Play.Find("PlayerObject").GetComponent<PlayerController>().player_state);
		}
	}

	[Fact]
	public void EndShowsTheResultAndBackRestoresTheOwnGymWithTheCoins()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, health: 1))
		{
			GameObject ownCycle = (GameObject)Object.Instantiate(Resources.Load("Models/Equipments/Cycle"));
			GameObject ownStatue = (GameObject)Object.Instantiate(Resources.Load("Models/Decorations/Decoration_Statue1"));
			// Coins are read before the attack so the final check can include the 10 paid to enter
			// and the 35 earned.
			int coins = Play.Game.PlayerCoins;
			AttackTheRack(raider);
			Assert.False(ownStatue.activeSelf);
			Assert.True(Play.Find("Decoration_TV(Clone)").activeSelf);
			raider.Do("wait 2.5");
			// The rack falls within the 2.5 seconds, yet the result screen stays hidden and the
			// timer stays shown until endbattleButton is sent.
			Assert.Equal("(0.0, 0.0, 0.0)", raider.Print("battleResultScreen GameObject transform.localScale"));
			Assert.Equal("(1.0, 1.0, 1.0)", raider.Print("Timer GameObject transform.localScale"));
			raider.Do("send Code endbattleButton", "frames 2");
			Assert.Equal("(1.0, 1.0, 1.0)", raider.Print("battleResultScreen GameObject transform.localScale"));
			Assert.Equal("Coins earned: 35", raider.Print("battleResultText tk2dTextMesh text"));
			Assert.Equal("(0.0, 0.0, 0.0)", raider.Print("Timer GameObject transform.localScale"));
			// Ending the battle posts exactly one log to the rival's server and saves the damage
			// into Ann's snapshot as user 1.
			GameServer.BattleLog log = rival.Server.BattleLogs.Single();
			Assert.Equal(new object[] { "Sam", "Ann", "Dumbell", 35 }, new object[] { log.RaiderName, log.RivalName, log.Destroyed, log.Coins });
			Assert.Contains("\"equipmentDumbellLevel\":0", rival.Server.UserById(1).Snapshot);

			raider.Do("send Code backFromBattleButton", "frames 1");
			Assert.True(ownCycle.activeSelf);
			Assert.True(ownStatue.activeSelf);
			Assert.Null(Play.Find("Dumbell(Clone)"));
			Assert.Null(Play.Find("Decoration_TV(Clone)"));
			// With 100 coins before the attack, for example, the raider ends with 100 - 10 + 35 =
			// 125.
			Assert.Equal(coins - 10 + 35, Play.Game.PlayerCoins);
			// Play.Game holds the raider's own values again, so the level reads 1 rather than the
			// rival's 0.
			Assert.Equal(1, Play.Game.equipmentDumbellLevel);
			Assert.False(Play.Game.isVisitingOthersGym);
			Assert.Equal(0, PlayerPrefs.GetInt("BattleStarted"));
			Assert.Equal("[Cycle, Decoration_Statue1]", raider.Print("BaseFloor _GameSaveLoad currentEquipments"));

			// the timer's end ends the next raid by itself
			raider.Do("send Code EnterBattle", "frames 3", "wait 59");
			// At 59 seconds the one-minute timer has not run out, so no result is shown yet. 1.5
			// more seconds pass its end, and the result shows 0 coins because nothing was
			// destroyed.
			Assert.Equal("(0.0, 0.0, 0.0)", raider.Print("battleResultScreen GameObject transform.localScale"));
			raider.Do("wait 1.5");
			Assert.Equal("(1.0, 1.0, 1.0)", raider.Print("battleResultScreen GameObject transform.localScale"));
			Assert.Equal("Coins earned: 0", raider.Print("battleResultText tk2dTextMesh text"));
			// There are two logs: the first raid's and this timed-out one.
			Assert.Equal(2, rival.Server.BattleLogs.Length);
			Assert.False(raider.Printed("Exception"));
		}
	}

	[Fact]
	public void ARaidFromAVenueSavesTheOwnGymAndComesBackToIt()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival))
		{
			GameObject ownCycle = (GameObject)Object.Instantiate(Resources.Load("Models/Equipments/Cycle"));
			// Opening the world gym, buying a visit and opening it again puts the raider away from
			// the own gym. Entering a battle from there must still save the own gym into user 2's
			// snapshot.
			raider.Do("send Code worldGym", "send Code buyOneVisit", "send Code worldGym", "wait 1");
			raider.Do("send Code VsButton", "send Code EnterBattle", "frames 3");
			Assert.Contains("\"tag\":\"Cycle\"", rival.Server.UserById(2).Snapshot);

			raider.Do("send Code endbattleButton", "frames 2", "send Code backFromBattleButton", "frames 1");
			Assert.True(ownCycle.activeSelf);
			Assert.Null(Play.Find("Dumbell(Clone)"));
			// Coming back must restore the own gym's base material and clear both visiting flags
			// and the loaded opponent gym.
			Assert.Equal("OwnGymBase", raider.Print("GymBase Renderer material"));
			Assert.False(Play.Game.isVisitingOthersGym || Play.Game.isVisitingWorldGym);
			Assert.Equal("False", raider.Print("BaseFloor _GameSaveLoad isOpponentGymLoaded"));
			Assert.Equal(0, PlayerPrefs.GetInt("BattleStarted"));
		}
	}

	[Fact]
	public void AnEndedRaidLeftAtItsResultIsDeliveredOnce()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, health: 1))
		{
			int coins = Play.Game.PlayerCoins;
			AttackTheRack(raider);
			raider.Do("wait 2.5", "send Code endbattleButton", "frames 2");
			// Back is called while the result is still on screen, and the raid must still be
			// logged once and pay its 35.
			raider.Back();
			Assert.Single(rival.Server.BattleLogs);
			Assert.Equal(coins + 35, Play.Game.PlayerCoins);
			Assert.Equal(0, PlayerPrefs.GetInt("BattleStarted"));
		}
	}

	[Fact]
	public void RivalFindsTheDamageAndDropsAndACutOffRaidIsDeliveredOnTheNextStart()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, health: 1))
		{
			raider.Do("send Code ShowGymshopBgPage", "send Item501 Buyitems");
			int coins = Play.Game.PlayerCoins;
			AttackTheRack(raider);
			raider.Do("send BaseFloor dropCake", "wait 2.5");
			Assert.Equal(0, Play.Game.cakeCount);
			Assert.Equal("(1.0, 1.0, 1.0)", raider.Print("cakeDroppedText GameObject transform.localScale"));

			// Restarting the raider cuts the session off after the rack fell. After the waits of
			// the next start, the raid is logged once with the rack destroyed and its 35 coins
			// paid.
			raider.Restart();
			raider.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Dumbell", rival.Server.BattleLogs.Single().Destroyed);
			Assert.Equal(coins + 35, Play.Game.PlayerCoins);
			Assert.Equal(0, PlayerPrefs.GetInt("BattleStarted"));

			// The rival's own restart then loads the damage from the server: level 0, and the
			// dropped cake shown in the eat popup with a count of 1.
			rival.Restart();
			rival.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal(0, Play.Game.equipmentDumbellLevel);
			Assert.Equal(1, Play.Game.isCakeDropped);
			Assert.Equal("1", rival.Print("popupCakeCount tk2dTextMesh text"));
			Assert.Equal(Vector3.one, Play.Find("eatPopUpScreen").transform.localScale);
			Assert.False(rival.Printed("Exception"));
			Assert.False(raider.Printed("Exception"));
		}
	}

	[Fact]
	public void GuardSoaksHitsAndALevelStaysAtZero()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, health: 1, level: 0, guard: 20))
		{
			AttackTheRack(raider);
			raider.Do("wait 1");
			// The guard's 20 takes the first second's hit, dropping by 10 to 10 while the rack
			// keeps its 1 health, and the guard is set to react.
			Assert.Equal(10, Play.Game.isSecurityGuardPresent);
			Assert.Equal(1, Play.Game.equipmentDumbellHealth);
			Assert.True(Play.Find("SecurityGuard").GetComponent<RandomMovementController>().isPlayerHittingEquipment);
			raider.Do("wait 2");
			// The guard's remaining 10 takes the second hit and the third brings the rack to 0,
			// but the rack's scale only drops to 0 a second later.
			Assert.Equal(0, Play.Game.equipmentDumbellHealth);
			Assert.Equal("(1.0, 1.0, 1.0)", raider.Print("Dumbell(Clone) GameObject transform.localScale"));
			raider.Do("wait 1");
			Assert.Equal("(0.0, 0.0, 0.0)", raider.Print("Dumbell(Clone) GameObject transform.localScale"));
			// The level started at 0 and must not go below it.
			Assert.Equal(0, Play.Game.equipmentDumbellLevel);
			// the fight's end calls the guard off, though its counter is down to 0
			raider.Do("wait 1");
			Assert.False(Play.Find("SecurityGuard").GetComponent<RandomMovementController>().isPlayerHittingEquipment);
		}
	}

	[Fact]
	public void WalkingOffStopsTheFight()
	{
		using (Play rival = new Play())
		using (Play raider = Raider(rival, guard: 10))
		{
			AttackTheRack(raider);
			// another collider leaving the point leaves the fight on
			raider.Do("wait 1.5", "trigger exit BattlePoint SecurityGuard", "wait 1", "trigger exit BattlePoint PlayerObject", "wait 3");
			// The guard's 10 soaks the hit at one second and the hit at two seconds takes the rack
			// from 100 to 99. Once the player leaves, no further hit lands in the three seconds
			// after.
			Assert.Equal(99, Play.Game.equipmentDumbellHealth);
			Assert.False(Play.Find("SecurityGuard").GetComponent<RandomMovementController>().isPlayerHittingEquipment);
		}
	}
}
