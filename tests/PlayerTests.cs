/*
 * Drives a signed-in game through scripted commands and checks the player's exercise, sleep, swim,
 * mat, equipment editing, moving and figure. Each test opens a Play in a using block so the
 * session is disposed afterwards. Commands go through Do: clicks, trigger enter and exit, sends,
 * waits, frames, touches and mouse events. State is read back from Play.Game, PlayerPrefs, the
 * PlayerController on PlayerObject and the strings returned by Print. Helpers place equipment
 * prefabs from Resources, buy and place items through the store, and check where an object lands
 * on screen; every test ends by requiring that no logged line mentions an exception.
 */
using UnityEngine;
using Xunit;

// The player in the gym: exercising, the bed and the pool, the mat, editing placed
// equipment, and the figure.
public class PlayerTests
{
	/// <summary>
	/// Every test here starts from a freshly signed-in game, so the stat and coin values asserted
	/// below are those of a new player.
	/// </summary>
	static Play NewGame()
	{
		return new Play().SignIn();
	}

	/// <summary>
	/// An expression-bodied property, so PlayerObject is looked up again on every use and always
	/// gives the scene's current controller.
	/// </summary>
	static PlayerController Player => Play.Find("PlayerObject").GetComponent<PlayerController>();

	static GameObject Place(string tag, float x, float z)
	{
		// Unity names the instance with a "(Clone)" suffix, which is why the commands below
		// address "Dumbell(Clone)" and the like; y is always 0 and the rotation is the identity.
		return (GameObject)Object.Instantiate(Resources.Load("Models/Equipments/" + tag), new Vector3(x, 0, z), Quaternion.identity);
	}

	/// <summary>
	/// Scans every logged line, so an exception logged anywhere during the test fails it even when
	/// the asserted state looks right.
	/// </summary>
	static void NoException(Play play) => Assert.DoesNotContain(play.Output, line => line.Contains("Exception"));

	[Fact]
	public void ExerciseOnTheDumbbellRackAndTheShoulderPress()
	{
		using (Play play = NewGame())
		{
			SingletonClass game = Play.Game;
			GameObject rack = Place("Dumbell", -8, 0);
			// Clicking the equipment selects it and sends the player to it; after two seconds of
			// game time the player stands at the rack's x of -8.
			play.Do("click Dumbell(Clone)");
			Assert.Same(rack, Player.currentEquipment);
			play.Do("wait 2");
			Assert.Equal("(-8.0, 0.0, 0.0)", Player.transform.position.ToString());

			// Touching the equipment and then its play point are separate triggers: the first sets
			// the flag and the tag, and only the second starts the exercise and stores its state
			// ID, 11 for the dumbbell.
			play.Do("trigger enter Dumbell(Clone) PlayerObject");
			Assert.True(Player.isDumbell);
			Assert.Equal("Dumbell", Player.touchedEquipmentTag);
			play.Do("trigger enter DumbellPlayPoint PlayerObject");
			Assert.Equal(PlayerController.PlayerState.doingExercise, Player.player_state);
			Assert.Equal(11, PlayerPrefs.GetInt("CurrentStateID"));

			// a new game's 20 energy and hunger, 10 muscle, fat and XP; a point a second
			play.Do("wait 5.5");
			// After five one-second ticks, energy and hunger fall from 20 to 15, muscle and XP
			// rise from 10 to 15, and fat falls from 10 to 5.
			Assert.Equal(new[] { 15, 15, 15, 15, 5 }, new[] { game.PlayerEnergy, game.PlayerHunger, game.PlayerMuscle, game.PlayerXP, game.PlayerFat });
			play.Do("wait 20");
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			// Muscle and XP at 30 mean exactly 20 ticks ran: the exercise ended by itself when
			// energy and hunger reached 0, and fat stayed at 0 after its tenth tick instead of
			// going negative.
			Assert.Equal(new[] { 0, 0, 30, 30, 0 }, new[] { game.PlayerEnergy, game.PlayerHunger, game.PlayerMuscle, game.PlayerXP, game.PlayerFat });
			play.Do("trigger exit Dumbell(Clone) PlayerObject");
			Assert.False(Player.isDumbell);

			// out of hunger nothing starts, whatever the energy; eating fills it
			game.PlayerEnergy = 20;
			// Energy is refilled but hunger is still 0, so neither trigger takes the player: the
			// touch flag stays false and no exercise starts.
			play.Do("trigger enter Dumbell(Clone) PlayerObject", "trigger enter DumbellPlayPoint PlayerObject");
			Assert.False(Player.isDumbell);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			play.Do("trigger exit Dumbell(Clone) PlayerObject", "send FridgeItem201 useItems");
			// The banana from the fridge raises hunger from 0 to 10; it also adds 10 energy, which
			// the shoulder-press numbers below rely on.
			Assert.Equal(10, game.PlayerHunger);

			GameObject press = Place("ShoulderPress", 8, 0);
			// Four seconds are waited for the walk from x -8 to the press at x 8 before both
			// triggers are entered.
			play.Do("click ShoulderPress(Clone)", "wait 4", "trigger enter ShoulderPress(Clone) PlayerObject", "trigger enter SholderPressPlayPoint PlayerObject");
			Assert.Equal(PlayerController.PlayerState.doingExercise, Player.player_state);
			// The equipment's own Animation plays its exercise clip on a loop while the player
			// uses it.
			Assert.Equal("ShoulderpressAnim", press.animation.lastPlayed);
			Assert.Equal(WrapMode.Loop, press.animation.wrapMode);
			play.Do("wait 2.5");
			// Energy was 20 plus the banana's 10, so 30; two ticks in 2.5 seconds leave 28.
			Assert.Equal(28, game.PlayerEnergy);
			// walking off ends it
			play.Do("trigger exit ShoulderPress(Clone) PlayerObject", "wait 2");
			Assert.False(Player.isSholderPress);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			// Energy is still 28 after two more seconds, so leaving the trigger stopped the ticks
			// and not just the state.
			Assert.Equal(28, game.PlayerEnergy);
			NoException(play);
		}
	}

	// XP past 100, from food and from the exercise tick alike, raises the level by one and keeps
	// what is over; the store comes to the new level, with a bought energy drink held.
	[Fact]
	public void XPPast100RaisesTheLevelAndTheStore()
	{
		using (Play play = NewGame())
		{
			SingletonClass game = Play.Game;
			// 97 plus the banana's 5 XP is 102: the level goes from 1 to 2, the maximum level
			// follows it, and the 2 points over 100 stay as XP.
			game.PlayerXP = 97;
			play.Do("send FridgeItem201 useItems");
			Assert.Equal(new[] { 2, 2, 2 }, new[] { game.PlayerLevel, game.PlayerMaxLevel, game.PlayerXP });
			// Reaching level 2 marks the dumbbell as Available in the equipment table.
			Assert.Equal("Available", game.availableEquipments["Dumbell"]);

			play.Do("send Code ShowGymshopBgPage", "send Item205 Buyitems");
			// One exercise tick from 99 reaches exactly 100, which already counts as a level up.
			game.PlayerXP = 99;
			Place("Dumbell", -8, 0);
			play.Do("click Dumbell(Clone)", "wait 2", "trigger enter Dumbell(Clone) PlayerObject", "trigger enter DumbellPlayPoint PlayerObject", "wait 1.5");
			// Level 3 with XP 0 shows that the single tick within 1.5 seconds added the one point
			// needed, and the held drink count is unchanged by the level up.
			Assert.Equal(new[] { 3, 0, 1 }, new[] { game.PlayerLevel, game.PlayerXP, game.energyDrinkCount });
			// At level 3 the store offers Item309 for purchase instead of locking it.
			Assert.Equal("Buy", StoreTests.State("Item309"));
			NoException(play);
		}
	}

	[Fact]
	public void SleepInTheBedAndSwimFromThePoolsStartPoint()
	{
		using (Play play = NewGame())
		{
			// Five seconds are waited for the walk to the bed; entering its trigger sets gravity
			// to 0 before the play point starts the sleep.
			play.Do("click Bed", "wait 5", "trigger enter Bed PlayerObject");
			Assert.Equal(0f, Player.gravity);
			play.Do("trigger enter BedPlayPoint PlayerObject");
			Assert.Equal(PlayerController.PlayerState.Sleeping, Player.player_state);
			Assert.Equal(10, PlayerPrefs.GetInt("CurrentStateID"));
			play.Do("trigger exit Bed PlayerObject");
			// Leaving the bed sets gravity back to 20 and ends the sleep.
			Assert.Equal(20f, Player.gravity);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			Assert.False(Player.isBed);

			play.Do("click Waterpool", "wait 7", "trigger enter Waterpool PlayerObject");
			// Entering the pool's trigger puts the player on StartPoint at once; both positions
			// are compared through Vector3.ToString, which rounds to one decimal.
			Assert.Equal(Play.Find("StartPoint").transform.position.ToString(), Player.transform.position.ToString());
			play.Do("trigger enter StartPoint PlayerObject");
			Assert.Equal(PlayerController.PlayerState.Swimming, Player.player_state);
			// Swimming stores state ID 14, and leaving the pool's trigger returns the player to
			// Idle.
			Assert.Equal(14, PlayerPrefs.GetInt("CurrentStateID"));
			play.Do("trigger exit Waterpool PlayerObject");
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			// the next swim starts at the pool again
			play.Do("click Waterpool", "wait 7", "trigger enter Waterpool PlayerObject");
			// The second entry lands on the same point, (15, 0, 15), so a finished swim does not
			// change where the next one begins.
			Assert.Equal("(15.0, 0.0, 15.0)", Player.transform.position.ToString());
			NoException(play);
		}
	}

	[Fact]
	public void TheMatPopupsButtonStartsTheSitUpsAndLeavingTheMatEndsThem()
	{
		using (Play play = NewGame())
		{
			SingletonClass game = Play.Game;
			// Buys and uses Item304, the sit-up mat, and taps the floor at screen point (400, 300)
			// to put it down.
			FromTheStore(play, 304, 400, 300);
			// The popup is taken from the mat's EquipmentCollision so its visibility can be
			// checked after each step.
			GameObject popup = Play.Find("Situps(Clone)").GetComponent<EquipmentCollision>().matPopup;
			play.Do("click Situps(Clone)", "wait 3", "trigger enter Situps(Clone) PlayerObject");
			// As soon as the mat's trigger is entered, the figure is lifted to a local height of
			// 0.3.
			Assert.Equal(0.3f, Player.player.transform.localPosition.y);
			// Reaching the play point only opens the popup; the exercise waits for the popup's
			// button, for which the startSitups message is sent.
			play.Do("trigger enter SitUpsPlayPoint PlayerObject");
			Assert.True(popup.activeSelf);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			play.Do("send PlayerObject startSitups");
			Assert.False(popup.activeSelf);
			Assert.Equal(PlayerController.PlayerState.doingExercise, Player.player_state);
			Assert.Equal(7, PlayerPrefs.GetInt("CurrentStateID"));
			play.Do("wait 2.5");
			// Two ticks in 2.5 seconds take energy from 20 to 18 and muscle from 10 to 12.
			Assert.Equal(new[] { 18, 12 }, new[] { game.PlayerEnergy, game.PlayerMuscle });
			play.Do("trigger exit Situps(Clone) PlayerObject", "wait 2");
			// Leaving the mat drops the figure back to height 0; energy still at 18 after two
			// seconds shows that the ticks stopped.
			Assert.Equal(0f, Player.player.transform.localPosition.y);
			Assert.False(Player.isSitups);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			Assert.Equal(18, game.PlayerEnergy);
			NoException(play);
		}
	}

	// What the store's buttons do: buy, use, and a tap on the floor at that screen point.
	static void FromTheStore(Play play, int id, int x, int y)
	{
		// The shop page is opened before its item buttons get messages; the tap is sent as a
		// separate press and release at the same point.
		play.Do("send Code ShowGymshopBgPage", "send Item" + id + " Buyitems", "send Item" + id + " useItems", "mouse " + x + " " + y + " down", "mouse " + x + " " + y + " up");
	}

	static void UnderThePoint(GameObject item, float x, float y)
	{
		// Projects the object's world position through the main camera and requires it within 2
		// pixels of the given screen point on each axis, e.g. x between 398 and 402 for 400.
		Vector3 point = Camera.main.WorldToScreenPoint(item.transform.position);
		Assert.InRange(point.x, x - 2, x + 2);
		Assert.InRange(point.y, y - 2, y + 2);
	}

	[Fact]
	public void ADoubleTapShowsTheEditButtonsAndTheDeleteConfirmationsGiveTheCycleAndADecorationBackToTheStore()
	{
		using (Play play = NewGame())
		{
			// the store's Use leaves the item selected and being placed; a tap on the floor puts it there
			Play.Game.PlayerCoins = 1000;
			FromTheStore(play, 302, 400, 300);
			// The tap has placed the cycle, so the flag for an item fresh from the store is
			// cleared.
			Assert.False(Player.isNewEquipmentFromStore);
			UnderThePoint(Play.Find("Cycle(Clone)"), 400, 300);
			// The speaker decoration, Item107, is placed the same way at screen point (650, 300),
			// away from the cycle.
			FromTheStore(play, 107, 650, 300);

			play.Do("click Decoration_Medium_speaker1(Clone)", "wait 1");
			// A single click opens no edit popup (0); a double click opens popup 2 for a
			// decoration, 3 for the fridge and the bed, and 1 for placed equipment.
			Assert.Equal("0", play.Print("Code LBUIManager currentPopupItem"));
			play.Do("click Decoration_Medium_speaker1(Clone)", "click Decoration_Medium_speaker1(Clone)", "wait 1");
			Assert.Equal("2", play.Print("Code LBUIManager currentPopupItem"));
			Assert.Equal("updatepopout", play.Print("delete Animation lastPlayed"));
			Assert.Equal("null", play.Print("info Animation lastPlayed"));
			foreach (string furniture in new[] { "Fridge", "Bed" })
			{
				play.Do("click " + furniture, "click " + furniture, "wait 1");
				Assert.Equal("3", play.Print("Code LBUIManager currentPopupItem"));
			}
			play.Do("click Cycle(Clone)", "click Cycle(Clone)", "wait 1");
			Assert.Equal("1", play.Print("Code LBUIManager currentPopupItem"));
			Assert.Equal("DeletePopout", play.Print("update Animation lastPlayed"));

			// the delete button's confirmation deletes the selected item, then itself
			play.Do("send PlayerObject confirmDeleteEquipment", "send DeleteConfirmation(Clone) destroyEquipment", "wait 1");
			Assert.Null(Play.Find("Cycle(Clone)"));
			Assert.Null(Play.Find("DeleteConfirmation(Clone)"));
			Assert.Null(Player.currentEquipment);
			Assert.Equal("0", play.Print("Code LBUIManager currentPopupItem"));
			Assert.Equal("DeletePopin", play.Print("update Animation lastPlayed"));
			// Deleted equipment goes back to Available and its store button to Buy, so it must be
			// bought again, unlike the decoration below.
			Assert.Equal("Available", Play.Game.availableEquipments["Cycle"]);
			Assert.Equal("Buy", StoreTests.State("Item302"));

			// a decoration goes back to bought and unused: the store offers its Use again
			play.Do("click Decoration_Medium_speaker1(Clone)", "click Decoration_Medium_speaker1(Clone)", "wait 1");
			play.Do("send PlayerObject confirmDeleteEquipment", "send DeleteConfirmation(Clone) destroyEquipment", "wait 1");
			Assert.Null(Play.Find("Decoration_Medium_speaker1(Clone)"));
			Assert.Null(Play.Find("DeleteConfirmation(Clone)"));
			// The saved list of placed items is empty once both the cycle and the speaker are
			// deleted.
			Assert.Equal("[]", play.Print("BaseFloor _GameSaveLoad currentEquipments"));
			Assert.Equal("Purchased", Play.Game.availableDecorations["Decoration_Medium_speaker1"]);
			Assert.Equal("Use", StoreTests.State("Item107"));
			NoException(play);
		}
	}

	// In Gymworld2, whose main camera carries CameraScript: a drag moves the equipment, not the camera.
	[Fact]
	public void TheMoveButtonLetsADragMoveTheEquipmentUntilTheFingerLifts()
	{
		using (Play play = new Play(sceneType: 2).SignIn())
		{
			// Item303, the chin-ups, is placed under screen point (497, 384), where the drag below
			// begins.
			FromTheStore(play, 303, 497, 384);
			// The double click opens the edit popup, and changeEquipmentPosition switches the next
			// drag to moving the equipment.
			play.Do("wait 1", "click Chinups(Clone)", "click Chinups(Clone)", "wait 1", "send PlayerObject changeEquipmentPosition");
			Vector3 camera = Camera.main.transform.position;
			play.Do("touch began 497 384", "touch moved 510 384", "touch moved 527 390");
			Transform chinups = Play.Find("Chinups(Clone)").transform;
			// The chin-ups follow the finger to (527, 390) while the camera stays exactly where it
			// was before the drag.
			UnderThePoint(chinups.gameObject, 527, 390);
			Assert.Equal(camera, Camera.main.transform.position);
			play.Do("touch none");
			// Lifting the finger, sent as "touch none", ends the move mode.
			Assert.False(Player.isChangeEquipmentPosition);
			// then a drag pans the camera again
			Vector3 moved = chinups.position;
			play.Do("touch began 527 390", "touch moved 497 390", "touch none");
			Assert.Equal(moved, chinups.position);
			Assert.NotEqual(camera, Camera.main.transform.position);
			NoException(play);
		}
	}

	[Fact]
	public void BuyingACharacterOrChangingTheBodyRecreatesTheFigure()
	{
		using (Play play = NewGame())
		{
			GameObject first = Player.player;
			// The figure is a child of PlayerObject named Male_<type>_<state>(Clone); a new game
			// starts at type 1, state 1.
			Assert.Equal("Male_1_1(Clone)", first.name);
			Assert.Same(Player.transform, first.transform.parent);
			Assert.False(Player.isPlayerVisibleFirsttime);

			// Buying character 402 through BaseFloor takes 180 of the starting 250 coins, leaving
			// 70, and one frame later the type 2 figure has replaced the old one.
			play.Do("send Code ShowGymshopBgPage", "send BaseFloor buyItem 402", "frames 1");
			Assert.Equal("Male_2_1(Clone)", Player.player.name);
			Assert.Null(Play.Find("Male_1_1(Clone)"));
			Assert.Equal(70, Play.Game.PlayerCoins);

			play.Do("send BaseFloor changePlayerState 7", "frames 1");
			Assert.Equal("Male_2_7(Clone)", Player.player.name);
			// A single Animation under PlayerObject shows that the state change replaced the
			// figure rather than adding a second one.
			Assert.Single(Player.GetComponentsInChildren<Animation>());
			NoException(play);
		}
	}

	// The energy and hunger each tag asks for (EquipmentCollision.checkCanDoThisAction), and the
	// exercise each one starts.
	[Fact]
	public void EquipmentTakesThePlayerOnlyWithItsEnergyAndHunger()
	{
		using (Play play = NewGame())
		{
			// Each entry is a tag, the least energy and hunger it needs, and the state ID it
			// stores when it takes the player.
			var thresholds = new (string tag, int energy, int hunger, int id)[] {
				("Threadmill", 8, 6, 2), ("Cycle", 6, 5, 1), ("Chinups", 5, 5, 3), ("LegPress", 5, 6, 4), ("ShoulderPress", 5, 5, 6),
				("Situps", 5, 4, 7), ("Squats", 5, 7, 8), ("BenchPress", 5, 6, 9), ("Dumbell", 5, 4, 11), ("PunchBag", 5, 8, 5) };
			foreach (var t in thresholds)
			{
				Player.currentEquipment = Place(t.tag, 0, 10);
				play.Do("frames 1");
				// Three cases per tag: one energy short, one hunger short, and both at the
				// threshold; only the last stores the ID, e.g. Threadmill refuses at 7/6 and 8/5
				// and stores 2 at 8/6.
				foreach ((int energy, int hunger, int expected) in new[] { (t.energy - 1, t.hunger, 0), (t.energy, t.hunger - 1, 0), (t.energy, t.hunger, t.id) })
				{
					// The ID is cleared before each case so a refused entry reads 0 instead of the
					// previous case's value.
					PlayerPrefs.SetInt("CurrentStateID", 0);
					Play.Game.PlayerEnergy = energy;
					Play.Game.PlayerHunger = hunger;
					play.Do("trigger enter " + t.tag + "(Clone) PlayerObject");
					Assert.True(expected == PlayerPrefs.GetInt("CurrentStateID"), t.tag + " at " + energy + "/" + hunger);
				}
				play.Do("trigger exit " + t.tag + "(Clone) PlayerObject");
				// The equipment is destroyed and a frame is run so it is gone before the next tag
				// is placed.
				Object.Destroy(Player.currentEquipment);
				play.Do("frames 1");
			}
			Player.currentEquipment = Play.Find("Waterpool");
			PlayerPrefs.SetInt("CurrentStateID", 0);
			// Hunger is still 8 from the punch bag's last case; with energy at 9 the pool refuses
			// and the ID stays 0.
			Play.Game.PlayerEnergy = 9;
			play.Do("trigger enter Waterpool PlayerObject");
			Assert.Equal(0, PlayerPrefs.GetInt("CurrentStateID"));
			NoException(play);
		}
	}

	[Fact]
	public void AnExerciseRunsOnceAndResetEndsIt()
	{
		using (Play play = NewGame())
		{
			Place("Dumbell", -8, 0);
			play.Do("click Dumbell(Clone)", "wait 2", "trigger enter Dumbell(Clone) PlayerObject", "trigger enter DumbellPlayPoint PlayerObject", "wait 0.5");
			// touching it again while the exercise runs neither moves the player nor starts it twice
			Player.transform.position = new Vector3(-7, 0, 0);
			play.Do("trigger enter Dumbell(Clone) PlayerObject", "trigger enter DumbellPlayPoint PlayerObject", "wait 3");
			Assert.Equal("(-7.0, 0.0, 0.0)", Player.transform.position.ToString());
			// Three ticks in the 3.5 seconds since the start take energy from 20 to 17, the amount
			// of a single run.
			Assert.Equal(17, Play.Game.PlayerEnergy);

			// Gravity is zeroed first so the checks below show Reset setting it back to 20.
			Player.gravity = 0;
			play.Do("send PlayerObject Reset", "wait 2");
			Assert.False(Player.isDumbell);
			Assert.Equal(PlayerController.PlayerState.Idle, Player.player_state);
			Assert.Equal(20f, Player.gravity);
			// Energy is still 17 after two more seconds, so Reset also stopped the ticks.
			Assert.Equal(17, Play.Game.PlayerEnergy);

			// closing what is not open does nothing
			play.Do("send PlayerObject closePopupForMat", "send PlayerObject closeInfoScreen", "send PlayerObject closeInfoScreen");
			Assert.False(Play.Find("infoScreen").activeSelf);
			NoException(play);
		}
	}
}
