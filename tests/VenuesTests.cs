/*
 * Checks the three paid venues from a new player's own gym. Visits are bought through the visit
 * popup, and the open time is stored as a binary DateTime string. Entering a venue swaps the gym
 * base and hides the own items; returning restores them, the camera and the HUD. SavedPlaced reads
 * the server's saved snapshot to show that the own gym, not a venue, is what gets saved.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The venues (world gym, boxing gym, swimming pool): buying visits, entering, the countdown and
// the way back, from a new player's Gymworld1.
public class VenuesTests
{
	static Play NewPlayerInGym()
	{
		Play play = new Play();
		play.SignIn();
		return play;
	}

	// a cycle placed in the own gym
	static GameObject PlaceCycle() => (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Models/Equipments/Cycle"));

	// the equipment placed in the gym the server holds for the player
	static int SavedPlaced(Play play) => ((IList)((IDictionary)MiniJSON.Json.Deserialize(play.Server.UserById(1).Snapshot))["gym"]).Count;

	/// <summary>
	/// Open times are kept as the string form of a DateTime.ToBinary value, so they are read back
	/// with FromBinary.
	/// </summary>
	static DateTime OpenTime(string binary) => DateTime.FromBinary(Convert.ToInt64(binary));

	[Fact]
	public void AClosedVenueSellsVisitsAndRefusesTooFewCoins()
	{
		using (Play play = NewPlayerInGym())
		{
			// Sending boxingGym while the venue is closed shows the visit popup.
			play.Do("send Code boxingGym");
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("visitPopupScreen GameObject transform.localScale"));

			DateTime before = DateTime.Now;
			// Before and after bracket the call, so the stored time must lie two hours on from
			// somewhere between them.
			play.Do("send Code buyOneVisit");
			DateTime after = DateTime.Now;
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("visitPopupScreen GameObject transform.localScale"));
			// One visit costs 60 coins (250 to 190), closes the popup and opens the venue for two
			// hours.
			Assert.Equal(190, Play.Game.PlayerCoins);
			Assert.Equal(1, Play.Game.boxingGymCount);
			Assert.InRange(OpenTime(Play.Game.boxingGymOpenTime), before.AddHours(2), after.AddHours(2));

			// three more, while open: six hours from the end of the open window
			play.Do("send Code buyThreeVisits");
			// Three visits cost 120 (190 to 70) and add six hours to the end of the open window,
			// eight hours in all.
			Assert.Equal(70, Play.Game.PlayerCoins);
			Assert.Equal(4, Play.Game.boxingGymCount);
			Assert.InRange(OpenTime(Play.Game.boxingGymOpenTime), before.AddHours(8), after.AddHours(8));

			string openTime = Play.Game.boxingGymOpenTime;
			// 70 coins are too few for another 120, so nothing changes.
			play.Do("send Code buyThreeVisits");
			Assert.Equal(70, Play.Game.PlayerCoins);
			Assert.Equal(4, Play.Game.boxingGymCount);
			Assert.Equal(openTime, Play.Game.boxingGymOpenTime);

			play.Do("send Code buyOneVisit", "send Code buyOneVisit");
			// The first single visit takes 70 down to 10; the second is refused at 10 coins,
			// leaving five visits.
			Assert.Equal(10, Play.Game.PlayerCoins);
			Assert.Equal(5, Play.Game.boxingGymCount);
			Assert.Null(Play.Game.worldGymOpenTime);
			Assert.Null(Play.Game.swimmingPoolTime);
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void AnOpenVenueIsEnteredAndShowsItsCountdown()
	{
		using (Play play = NewPlayerInGym())
		{
			GameObject cycle = PlaceCycle();
			play.Do("send Code worldGym", "send Code buyOneVisit", "send Code worldGym");
			// Entering uses up the one bought visit and shows the WorldGymBase material.
			Assert.Equal(0, Play.Game.worldGymCount);
			Assert.True(Play.Game.isVisitingWorldGym);
			Assert.Equal("WorldGymBase", play.Print("GymBase Renderer material"));
			Assert.False(cycle.activeSelf);
			foreach (string own in new[] { "Bed", "Waterpool", "Fridge" })
				Assert.False(Play.Find(own).activeSelf);
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("backFromWorldGymSprite GameObject transform.localScale"));

			play.Do("wait 1.5");
			// By now the server holds the own gym with its one placed cycle.
			Assert.Equal(1, SavedPlaced(play));
			Assert.Equal("1000", play.Print("worldBgPage GameObject transform.localPosition.y"));
			// The timer shows 01:59, counting down the two-hour window opened by the purchase.
			Assert.Equal("01", play.Print("WorldGymTimer WorldGymsTimerScript hoursText.text"));
			Assert.Equal("59", play.Print("WorldGymTimer WorldGymsTimerScript minsText.text"));
			Assert.False(play.Printed("Exception"));
		}
	}

	[Fact]
	public void BackFromAVenueRestoresTheOwnGymWithTheHud()
	{
		using (Play play = NewPlayerInGym())
		{
			GameObject cycle = PlaceCycle();
			Vector3 view = Camera.main.transform.position;
			// The swimming club is entered first and the world gym straight after, two visits of
			// 60 coins each.
			play.Do("send Code swimmingClub", "send Code buyOneVisit", "send Code swimmingClub", "wait 0.5");
			// on to another venue: no save of the venue over the own gym
			play.Do("send Code worldGym", "send Code buyOneVisit", "send Code worldGym", "wait 0.5");
			Assert.Equal("WorldGymBase", play.Print("GymBase Renderer material"));
			Assert.False(Play.Find("Bed").activeSelf);
			Assert.Equal(1, SavedPlaced(play));
			// looking around in the venue
			Camera.main.transform.position = view + new Vector3(5, 0, 5);

			play.Do("send BaseFloor returnToOwnGymMethod");
			Assert.False(Play.Game.isVisitingWorldGym);
			Assert.Equal("OwnGymBase", play.Print("GymBase Renderer material"));
			Assert.True(cycle.activeSelf);
			foreach (string own in new[] { "Bed", "Waterpool", "Fridge" })
				Assert.True(Play.Find(own).activeSelf);
			// The camera returns to the own gym's view, wherever it was moved in the venue.
			Assert.Equal(view, Camera.main.transform.position);
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("backFromWorldGymSprite GameObject transform.localScale"));
			foreach (string hud in new[] { "Window", "BottomL", "BottomR" })
				Assert.True(Play.Find(hud).activeSelf);
			// 250 less two visits of 60 leaves 130.
			Assert.Equal(130, Play.Game.PlayerCoins);
			Assert.False(play.Printed("Exception"));
		}
	}
}
