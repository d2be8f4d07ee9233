/*
 * Drives two or three signed-in players through the crew screens and checks the results in two
 * places: the UI objects found by name and the shared server's records. Every test signs Sam in
 * first on a fresh server, so Sam is user 1 and his crew is crew 1. Later players share
 * owner.Server and become users 2 and 3. Whenever another player ran last, Back() is called on a
 * player before their commands, and Play.Game and Play.Find then read that player's game.
 * ListsTests reuses MakeCrew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Crews, with two players on one server stand-in: only one device runs at a time.
public class CrewsTests
{
	// From the create page at level 10.
	internal static void MakeCrew(Play owner, string name)
	{
		// The level is set before the window opens, because at level 9 the same window brings up
		// CrewError instead.
		Play.Game.PlayerLevel = 10;
		// The name and description are typed before the create button is clicked, and the two
		// frames let the request reach the server.
		owner.Do("send Code createGroupWindow", "type groupinput " + name, "type groupDescriptionInput Heavy days", "click CreateGroupButton", "frames 2");
	}

	// The other player applies from the join list; the owner answers from the rows of the periodic check.
	static void ApplyAndAnswer(Play owner, Play other, string answer)
	{
		// Kim must be the running device to apply, and Sam must be running afterwards so that his
		// periodic check can list the application.
		other.Back();
		other.Do("send Code showJoinCrewWindow", "frames 2", "send Crew1 joinToGroup", "frames 2");
		owner.Back();
		// Six seconds give the owner's check time to build the Applicant2 row, named after the
		// applicant's user id 2, before the answer is sent to that row.
		owner.Do("wait 6", "send Applicant2 " + answer, "frames 2");
	}

	/// <summary>
	/// Prints the local scale in Unity's Vector3 format, so an object at zero scale reads (0.0,
	/// 0.0, 0.0) and one at full scale reads (1.0, 1.0, 1.0).
	/// </summary>
	static string Scale(Play play, string name) => play.Print(name + " GameObject transform.localScale");

	static GameServer.User User(Play play, int id) => play.Server.UserById(id);

	[Fact]
	public void FromLevelTenTheCreatePageMakesACrewItsMakerOwns()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			Play.Game.PlayerLevel = 9;
			owner.Do("send Code createGroupWindow", "frames 1");
			// Below level 10, opening the create window only brings up the error object.
			Assert.NotNull(Play.Find("CrewError(Clone)"));

			MakeCrew(owner, "");
			// An empty name leaves the server without crew 1.
			Assert.Null(owner.Server.CrewById(1));

			MakeCrew(owner, "Iron Lifters");
			GameServer.Crew crew = owner.Server.CrewById(1);
			Assert.Equal("Iron Lifters", crew.Name);
			Assert.Equal("Heavy days", crew.Description);
			// The crew's owner is the signed-in user's server id, and that user's record points
			// back to crew 1.
			Assert.Equal(Play.Game.serverUserID, crew.OwnerId);
			Assert.Equal(1, User(owner, crew.OwnerId).CrewId);
			Assert.True(Play.Game.amIGroupOwner);
			Assert.False(owner.Printed("Exception"));
		}
	}

	[Fact]
	public void TheOtherPlayerFindsTheCrewByPartOfItsNameAndInTheJoinList()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			MakeCrew(owner, "Iron Lifters");
			using (Play other = new Play(owner.Server).SignIn("Kim"))
			{
				// The fragment Lift matches Iron Lifters, so search matches part of a name, while
				// bench returns no rows.
				other.Do("type searchgroupInput Lift", "click SearchGroupButton", "frames 2");
				CrewPrefabScript found = Play.Find("searchCrewBackground").GetComponentsInChildren<CrewPrefabScript>().Single();
				Assert.Equal("1", found.crewID);
				Assert.Equal("Iron Lifters", found.GetComponentsInChildren<tk2dTextMesh>()[0].text);
				other.Do("type searchgroupInput bench", "click SearchGroupButton", "frames 2");
				Assert.Empty(Play.Find("searchCrewBackground").GetComponentsInChildren<CrewPrefabScript>());

				other.Do("send Code showJoinCrewWindow", "frames 2");
				Assert.Equal("1", Play.Find("scrollableAreaForJoinCrew").GetComponentsInChildren<CrewPrefabScript>().Single().crewID);
				// The apply button of crew 1's row reports state 1 to a player outside the crew,
				// where a member sees 3.
				Assert.Equal("1", other.Print("Crew1 ApplyButton joinBtnState"));
				Assert.False(other.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void TheOwnerRejectsOrAcceptsAnApplicationAndItsRowGoes()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			MakeCrew(owner, "Iron Lifters");
			using (Play other = new Play(owner.Server).SignIn("Kim"))
			{
				ApplyAndAnswer(owner, other, "rejectRequest");
				// A rejected applicant keeps crew id 0, and the owner's next check six seconds
				// later no longer lists the row.
				Assert.Equal(0, User(owner, 2).CrewId);
				owner.Do("wait 6");
				Assert.Null(Play.Find("Applicant2"));

				other.Back();
				// Kim can also ask through the base floor's Invitefrnds call. Her own state then
				// reads kInvited, and her row returns after the owner's next check.
				other.Do("send BaseFloor Invitefrnds 1", "frames 2");
				Assert.Equal("kInvited", other.Print("BaseFloor _GameSaveLoad groupState"));
				owner.Back();
				owner.Do("wait 6");
				Assert.Equal("Kim", Play.Find("Applicant2").GetComponentsInChildren<tk2dTextMesh>()[0].text);
				owner.Do("send Applicant2 acceptRequest", "frames 2");
				Assert.Equal(1, User(owner, 2).CrewId);
				// Accepting adds user 2 after the owner, so the member list reads 1 then 2.
				Assert.Equal(new[] { 1, 2 }, owner.Server.CrewById(1).MemberIds);
				owner.Do("wait 6");
				Assert.Null(Play.Find("Applicant2"));
				Assert.False(owner.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void AMemberLeavesThroughTheLeaveButtonAndIsNoLongerCounted()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			MakeCrew(owner, "Iron Lifters");
			using (Play other = new Play(owner.Server).SignIn("Kim"))
			{
				ApplyAndAnswer(owner, other, "acceptRequest");
				other.Back();
				other.Do("send Code showJoinCrewWindow", "frames 2");
				Assert.Equal("3", other.Print("Crew1 ApplyButton joinBtnState"));
				// For a member, the row's join call opens a leave confirmation. Its leaveGroup
				// clears the crew id and shrinks the crew page to zero scale.
				other.Do("send Crew1 joinToGroup", "frames 1", "send LeavingConfirmation(Clone) leaveGroup", "frames 2");
				Assert.Equal(0, User(other, 2).CrewId);
				Assert.Equal("(0.0, 0.0, 0.0)", Scale(other, "crewpage"));
				other.Do("send Crew1 viewClan", "frames 2");
				// The details opened after leaving count only the owner.
				Assert.Equal("1", other.Print("crewMemberCount tk2dTextMesh text"));
				Assert.False(other.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void ACrewsRowOpensItsDetailsAndClosingClearsThem()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			MakeCrew(owner, "Iron Lifters");
			using (Play other = new Play(owner.Server).SignIn("Kim"))
			{
				ApplyAndAnswer(owner, other, "acceptRequest");
				owner.Do("send Code showJoinCrewWindow", "frames 2", "send Crew1 viewClan", "frames 2");
				Assert.Equal("Iron Lifters", owner.Print("crewName tk2dTextMesh text"));
				Assert.Equal("2", owner.Print("crewMemberCount tk2dTextMesh text"));
				Assert.Equal("Heavy days", owner.Print("crewDescriptionText tk2dTextMesh text"));
				Assert.Equal("Kim", Play.Find("Member2").GetComponentsInChildren<tk2dTextMesh>()[0].text);
				Assert.Equal("(1.0, 1.0, 1.0)", Scale(owner, "showCrewDetailsObject"));

				owner.Do("send Code closeCrewDetailsPage", "frames 1");
				// Closing the details empties the name and count texts and destroys both member
				// rows.
				Assert.Equal("", owner.Print("crewName tk2dTextMesh text"));
				Assert.Equal("", owner.Print("crewMemberCount tk2dTextMesh text"));
				Assert.Null(Play.Find("Member1"));
				Assert.Null(Play.Find("Member2"));
				Assert.False(owner.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void OnlyTheOwnerGetsTheApplicationsAndTheMessageControl()
	{
		using (Play owner = new Play(null).SignIn("Sam"))
		{
			MakeCrew(owner, "Iron Lifters");
			using (Play member = new Play(owner.Server).SignIn("Kim"))
			using (Play third = new Play(owner.Server).SignIn("Lee"))
			{
				ApplyAndAnswer(owner, member, "acceptRequest");
				owner.Do("send Code showJoinCrewWindow", "frames 2", "send Crew1 viewClan", "frames 2");
				// The owner's details page shows the message control at full scale.
				Assert.Equal("(1.0, 1.0, 1.0)", Scale(owner, "messageObject"));

				third.Back();
				// Lee, user 3, asks to join while Kim is already a member.
				third.Do("send BaseFloor Invitefrnds 1", "frames 2");
				member.Back();
				member.Do("wait 6");
				Assert.False(Play.Game.amIGroupOwner);
				// Because Kim is in a crew, her state reads kAlreadyInGroup and no Applicant3 row
				// is built for her. Her acceptInvitation for user 3 also leaves Lee without a
				// crew.
				Assert.Equal("kAlreadyInGroup", member.Print("BaseFloor _GameSaveLoad groupState"));
				Assert.Null(Play.Find("Applicant3"));
				member.Do("send BaseFloor acceptInvitation 3", "frames 2");
				Assert.Equal(0, User(member, 3).CrewId);
				member.Do("send Code showJoinCrewWindow", "frames 2", "send Crew1 viewClan", "frames 2");
				Assert.Equal("(0.0, 0.0, 0.0)", Scale(member, "messageObject"));

				owner.Back();
				owner.Do("wait 6");
				Assert.True(Play.Game.amIGroupOwner);
				// The Applicant3 row appears only after the owner runs again and his check has had
				// six seconds.
				Assert.NotNull(Play.Find("Applicant3"));
			}
		}
	}
}
