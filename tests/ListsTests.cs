/*
 * Checks the inbox, the battle log and the leaderboards by reading the texts of their rows after
 * actions on one or two devices that share a server. The Crew helper reuses CrewsTests.MakeCrew
 * and the apply-and-accept steps. Rows orders a list's tk2dUILayout rows by descending local y so
 * the top row comes first, and joins each row's named texts. When no texts are given, every row
 * becomes an empty string, so the array only counts rows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The inbox, the battle log and the leaderboards, with two players on one server stand-in: only one
// device runs at a time.
public class ListsTests
{
	// Sam makes crew 1 and Kim (user 2) joins it: Kim applies from the join list, Sam accepts.
	static void Crew(Play sam, Play kim)
	{
		sam.Back();
		CrewsTests.MakeCrew(sam, "Iron Lifters");
		kim.Back();
		kim.Do("send Code showJoinCrewWindow", "frames 2", "send Crew1 joinToGroup", "frames 2");
		sam.Back();
		// Six seconds let Sam's check list Kim's application as Applicant2 before it is accepted.
		sam.Do("wait 6", "send Applicant2 acceptRequest", "frames 2");
	}

	// The texts of a list's rows, top to bottom: each row's given texts joined by spaces.
	static string[] Rows(string area, params string[] texts) =>
		Play.Find(area).GetComponentsInChildren<tk2dUILayout>()
			.OrderByDescending(row => row.transform.localPosition.y)
			.Select(row => string.Join(" ", texts.Select(text => row.transform.FindChild(text).GetComponent<tk2dTextMesh>().text)))
			.ToArray();

	[Fact]
	public void TheCrewOwnersMessageReachesTheMembersInbox()
	{
		using (Play sam = new Play(null).SignIn("Sam"))
		using (Play kim = new Play(sam.Server).SignIn("Kim"))
		{
			kim.Do("send Code inboxButton", "frames 2");
			Assert.Equal("No messages", kim.Print("inboxMessage EasyFontTextMesh Text"));
			Assert.Empty(Rows("InboxScrollableArea"));

			Crew(sam, kim);
			// Sending with no text keeps the message box open; once nameText holds the message,
			// sending closes it.
			sam.Do("send Code sendInboxMessage", "frames 1", "send InboxMessageBox(Clone) sendInboxMessage", "frames 2");
			Assert.NotNull(Play.Find("InboxMessageBox(Clone)"));
			sam.Do("type nameText Train at six & eat");
			sam.Do("send InboxMessageBox(Clone) sendInboxMessage", "frames 2");
			Assert.Null(Play.Find("InboxMessageBox(Clone)"));
			sam.Do("send Code inboxButton", "frames 2");
			// The sender's own inbox stays empty.
			Assert.Empty(Rows("InboxScrollableArea"));

			kim.Back();
			kim.Do("send Code inboxButton", "frames 2");
			// Kim's single row joins the sender's name and the message, and the No messages label
			// is cleared once a row exists.
			Assert.Equal(new[] { "Sam Train at six & eat" }, Rows("InboxScrollableArea", "Name", "Message"));
			Assert.Equal("", kim.Print("inboxMessage EasyFontTextMesh Text"));
			Assert.False(sam.Printed("Exception") || kim.Printed("Exception"));
		}
	}

	[Fact]
	public void AfterARaidBothPlayersLogsListItWithTheDestroyedEquipmentsSprite()
	{
		using (Play ann = new Play(null).SignIn("Ann"))
		{
			ann.Do("send Code Logwindow", "frames 2");
			Assert.Equal("No battles yet", ann.Print("battleLogMessage EasyFontTextMesh Text"));
			Assert.Empty(Rows("BattlelogScrollableArea"));
			// Ann's gym holds a dumbbell rack one hit from its end
			Object.Instantiate(Resources.Load("Models/Equipments/Dumbell"));
			Play.Game.equipmentDumbellHealth = 1;
			// The save is made before Sam signs in, so the raid plays against the gym with this
			// rack.
			ann.Do("send BaseFloor saveDataToServer x", "frames 1");
			using (Play sam = new Play(ann.Server).SignIn("Sam"))
			{
				// Sam jumps to tutorial step fourteen and enters a battle. He triggers the
				// dumbbell and the battle point, ends the battle and goes back, which gives both
				// players a log entry.
				sam.Do("send Tutorial(Clone) LoadStepFourteen", "frames 1", "send Code VsButton", "send Code EnterBattle", "frames 3",
					"trigger enter Dumbell(Clone) PlayerObject", "trigger enter BattlePoint PlayerObject", "frames 1",
					"wait 2.5", "send Code endbattleButton", "frames 2", "send Code backFromBattleButton", "frames 1");
				sam.Do("send Code Logwindow", "frames 2");
				Assert.Equal(new[] { "You raided Ann 35" }, Rows("BattlelogScrollableArea", "Name", "Coins"));
				Assert.Equal("", sam.Print("battleLogMessage EasyFontTextMesh Text"));
				Transform row = Play.Find("BattlelogScrollableArea").GetComponentsInChildren<BattleLogScript>().Single().transform;
				// The destroyed Dumbell's sprite is shown at half scale at this position, while
				// Cycle's stays at zero scale.
				Assert.Equal("(25.0, -67.8, 0.0)", row.FindChild("Dumbell").localPosition.ToString());
				Assert.Equal("(0.5, 0.5, 1.0)", row.FindChild("Dumbell").localScale.ToString());
				Assert.Equal("(0.0, 0.0, 0.0)", row.FindChild("Cycle").localScale.ToString());

				ann.Back();
				// Switching to the inbox and back to the battle log still leaves a single row.
				ann.Do("send Code Logwindow", "frames 2", "send Code inboxButton", "frames 2", "send Code battlelogButton", "frames 2");
				Assert.Equal(new[] { "Sam raided you 35" }, Rows("BattlelogScrollableArea", "Name", "Coins"));
				Assert.False(sam.Printed("Exception") || ann.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void LeaderboardsRankPlayersByLevelAndListCrewsWithoutDuplicateRows()
	{
		using (Play sam = new Play(null).SignIn("Sam"))
		using (Play kim = new Play(sam.Server).SignIn("Kim"))
		{
			Crew(sam, kim);
			Play.Game.PlayerLevel = 10;
			sam.Do("send BaseFloor saveDataToServer x", "frames 2");
			kim.Back();
			Play.Game.PlayerLevel = 12;
			kim.Do("send BaseFloor saveDataToServer x", "frames 2");

			kim.Do("send Code Leaderboardwindow", "frames 2");
			// A single crew row: rank 1, Iron Lifters, 2 members.
			Assert.Equal(new[] { "1 Iron Lifters 2" }, Rows("TopcrewScrollableArea", "Rank", "Name", "Members"));
			kim.Do("send Code topplayerButton", "frames 2");
			// Kim at level 12 ranks above Sam at 10, each level saved from its own device.
			Assert.Equal(new[] { "1 Kim 12", "2 Sam 10" }, Rows("TopplayerScrollableArea", "Rank", "Name", "Level"));
			Assert.Empty(Rows("TopcrewScrollableArea"));
			// Pressing the crew tab twice still builds one row, and each tab empties the other
			// tab's list.
			kim.Do("send Code topcrewButton", "frames 2", "send Code topcrewButton", "frames 2");
			Assert.Single(Rows("TopcrewScrollableArea"));
			Assert.Empty(Rows("TopplayerScrollableArea"));
			Assert.False(kim.Printed("Exception"));
		}
	}
}
