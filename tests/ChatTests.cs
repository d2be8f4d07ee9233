/*
 * Say types into a named input, clicks a send button and waits one second before the caller reads
 * the list. Lines turns each row under Content into a "Name: Message" string in scene order, while
 * Rows gives the rows themselves for their ids and positions. User ids follow sign-in order on
 * each fresh server, so the first player to sign in is 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The chat window with two or three players on one server stand-in. Crews are set on the server's
// users directly (User.CrewId), as the crews' own requests would leave them.
public class ChatTests
{
	// A returning player, past the tutorial, opens the chat window.
	static void OpenChat(Play play)
	{
		Play.Game.isInTutorialMode = false;
		play.Do("send Code windowpopOut", "wait 1");
	}

	static void Say(Play play, string input, string button, string text)
	{
		play.Do("type " + input + " " + text, "click " + button, "wait 1");
	}

	static List<ChatPrefabScript> Rows()
	{
		// Per GetComponentsInChildren, only rows on active objects under Content are returned, in
		// child order.
		return Play.Find("Content").GetComponentsInChildren<ChatPrefabScript>().ToList();
	}

	static string Text(ChatPrefabScript row, string child)
	{
		return row.transform.FindChild(child).GetComponent<tk2dTextMesh>().text;
	}

	static string[] Lines()
	{
		return Rows().Select(row => Text(row, "Name") + ": " + Text(row, "Message")).ToArray();
	}

	static GameServer Server()
	{
		GameServer server = new GameServer(0);
		server.Start();
		return server;
	}

	[Fact]
	public void OpeningTheChatShowsGlobalChatOfBothPlayersInOrder()
	{
		using (GameServer server = Server())
		using (Play sam = new Play(server).SignIn("Sam"))
		{
			OpenChat(sam);
			Say(sam, "globalInput", "SendGlobalChat", "Hi all");
			using (Play ann = new Play(server).SignIn("Ann"))
			{
				OpenChat(ann);
				Say(ann, "globalInput", "SendGlobalChat", "Hello Sam");
			}
			sam.Back();
			Play.Game.isInTutorialMode = false;
			sam.Do("send Code windowpopOut");
			// After Back the chat is reopened, and the activity indicator shows until the second's
			// wait, when the rows of both players arrive oldest first.
			Assert.NotNull(Play.Find("ActivityIndicatorChat"));
			sam.Do("wait 1");
			Assert.Null(Play.Find("ActivityIndicatorChat"));
			Assert.Null(Play.Find("TransparentBgChat(Clone)"));
			Assert.Equal(new[] { "Sam: Hi all", "Ann: Hello Sam" }, Lines());
			Assert.Equal(new[] { "1", "2" }, Rows().Select(row => row.playerID));
			Assert.Equal(new[] { "0", "0" }, Rows().Select(row => row.groupID));
			// Earlier messages sit higher, so the first row's y is above the second's.
			Assert.True(Rows()[0].transform.position.y > Rows()[1].transform.position.y);
			Assert.Equal("True", sam.Print("BaseFloor _GameSaveLoad isGlobalChat"));
			Assert.False(sam.Printed("Exception"));
		}
	}

	[Fact]
	public async Task ASentMessageReachesTheOtherPlayerMaskedAndAnEmptyOneIsNotSent()
	{
		using (GameServer server = Server())
		using (Play sam = new Play(server).SignIn("Sam"))
		{
			OpenChat(sam);
			Say(sam, "globalInput", "SendGlobalChat", "You Bitch");
			// The abusive word is masked with one star per letter, and the input is cleared after
			// sending.
			Assert.Equal(new[] { "Sam: You *****" }, Lines());
			Assert.Equal("", sam.Print("globalInput tk2dUITextInput text"));
			// Clicking send with the input empty adds no row.
			sam.Do("click SendGlobalChat", "wait 1");
			Assert.Single(Lines());
			using (Play ann = new Play(server).SignIn("Ann"))
			{
				OpenChat(ann);
				Assert.Equal(new[] { "Sam: You *****" }, Lines());

				// while the chat is open the periodic check brings in what the other device sends
				using (HttpClient other = new HttpClient())
				{
					// A message sent straight to the server's sendchat endpoint with Sam's API key
					// plays another device of user 1.
					string send = server.BaseUrl + "sendchat?APIKey=" + server.UserById(1).APIKey + "&global=1&message=";
					await other.GetStringAsync(send + "Still+there");
					// Six seconds is long enough for the open chat's periodic check to fetch it.
					ann.Do("wait 6");
					Assert.Equal(new[] { "Sam: You *****", "Sam: Still there" }, Lines());
					// Sending windowpopOut again closes the window, and after that the next
					// message is not fetched, so two rows remain.
					ann.Do("send Code windowpopOut", "wait 1");
					Assert.Equal("False", ann.Print("BaseFloor _GameSaveLoad isInChatScreen"));
					await other.GetStringAsync(send + "Gone");
					ann.Do("wait 6");
					Assert.Equal(2, Lines().Length);
				}
				Assert.False(ann.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void CrewChatShowsAndReachesOnlyTheCrew()
	{
		using (GameServer server = Server())
		using (Play sam = new Play(server).SignIn("Sam"))
		{
			// Sam is put in crew 5 before the chat opens, so his crew line is sent and shown under
			// group 5.
			server.UserById(1).CrewId = 5;
			OpenChat(sam);
			Say(sam, "globalInput", "SendGlobalChat", "Hi all");
			sam.Do("send Code showchatcrewwindow", "wait 1");
			Assert.Equal("False", sam.Print("BaseFloor _GameSaveLoad isGlobalChat"));
			Assert.Empty(Lines());
			Say(sam, "chatText", "SendCrewChat", "Crew only");
			Assert.Equal(new[] { "Sam: Crew only" }, Lines());
			Assert.Equal("5", Rows()[0].groupID);
			using (Play ann = new Play(server).SignIn("Ann"))
			{
				// Ann joins crew 5, so she sees Sam's global line in the global window and his
				// crew line only in the crew window.
				server.UserById(2).CrewId = 5;
				OpenChat(ann);
				Assert.Equal(new[] { "Sam: Hi all" }, Lines());
				ann.Do("send Code showchatcrewwindow", "wait 1");
				Assert.Equal(new[] { "Sam: Crew only" }, Lines());
			}
			using (Play bob = new Play(server).SignIn("Bob"))
			{
				OpenChat(bob);
				bob.Do("send Code showchatcrewwindow", "wait 1");
				Assert.Empty(Lines());
				Say(bob, "chatText", "SendCrewChat", "Anyone");
				// Bob has no crew, so the server refuses his crew message with 403 and no row
				// appears. Once in crew 6 he sends, and he sees only crew six's line, not crew
				// 5's.
				Assert.True(bob.Printed("sending chat failed: 403"));
				server.UserById(3).CrewId = 6;
				Say(bob, "chatText", "SendCrewChat", "Crew six");
				Assert.Equal(new[] { "Bob: Crew six" }, Lines());
				bob.Do("send Code showchatglobalwindow", "wait 1");
				Assert.Equal(new[] { "Sam: Hi all" }, Lines());
				Assert.False(bob.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void ARowOpensTheChatPopupForACrewMemberThePlayerPopupOtherwiseOneAtATime()
	{
		using (GameServer server = Server())
		{
			using (Play ann = new Play(server).SignIn("Ann"))
			{
				server.UserById(1).CrewId = 5;
				OpenChat(ann);
				Say(ann, "globalInput", "SendGlobalChat", "From a crew");
			}
			using (Play bob = new Play(server).SignIn("Bob"))
			{
				OpenChat(bob);
				Say(bob, "globalInput", "SendGlobalChat", "From nowhere");
			}
			using (Play sam = new Play(server).SignIn("Sam"))
			{
				OpenChat(sam);
				Say(sam, "globalInput", "SendGlobalChat", "Me");
				Assert.Equal(new[] { "Ann: From a crew", "Bob: From nowhere", "Sam: Me" }, Lines());
				_GameSaveLoad chat = Play.Find("BaseFloor").GetComponent<_GameSaveLoad>();
				Vector3 outside = chat.chatPopupObject.transform.position;
				// The chat, player and crew popups all rest at one position away from the rows
				// until a row opens one.
				Assert.Equal(outside, chat.playerPopupObject.transform.position);
				Assert.Equal(outside, chat.crewPopupObject.transform.position);
				ChatPrefabScript annRow = Rows()[0], bobRow = Rows()[1], ownRow = Rows()[2];
				Assert.NotEqual(outside, annRow.transform.position);

				// what a row's tk2d button does: it sends the row openPopup
				annRow.gameObject.SendMessage("openPopup");
				Assert.Equal(annRow.transform.position, chat.chatPopupObject.transform.position);
				Assert.Equal(outside, chat.playerPopupObject.transform.position);
				// Ann (user 1) is in crew 5, so her row opens the chat popup at the row and
				// records both ids.
				Assert.Equal((1, 5), (chat.chatPlayerID, chat.chatCrewID));
				bobRow.gameObject.SendMessage("openPopup");
				// Bob has no crew, so his row opens the player popup instead, and the chat popup
				// goes back to its resting place.
				Assert.Equal(bobRow.transform.position, chat.playerPopupObject.transform.position);
				Assert.Equal(outside, chat.chatPopupObject.transform.position);
				Assert.Equal(2, chat.chatPlayerID);
				ownRow.gameObject.SendMessage("openPopup");
				// The player's own row opens neither popup and sends both back.
				Assert.Equal(outside, chat.playerPopupObject.transform.position);
				Assert.Equal(outside, chat.chatPopupObject.transform.position);

				annRow.gameObject.SendMessage("openPopup");
				// Switching to the crew window sends an open chat popup back.
				sam.Do("send Code showchatcrewwindow", "frames 1");
				Assert.Equal(outside, chat.chatPopupObject.transform.position);
				Assert.False(sam.Printed("Exception"));
			}
		}
	}

	[Fact]
	public void EachAbusiveWordIsMaskedWholeLongerFormsFirst()
	{
		using (GameServer server = Server())
		using (Play sam = new Play(server).SignIn("Sam"))
		{
			OpenChat(sam);
			Say(sam, "globalInput", "SendGlobalChat", "Fucking Fuck Motherfucker Asshole Ass class shit");
			// Each masked word becomes stars of its own length: Motherfucker takes twelve rather
			// than being masked only in its fuck part. "class" keeps its "ass" and "shit" is left
			// as typed, so only whole words are matched.
			Assert.Equal(new[] { "Sam: ******* **** ************ ******* *** class shit" }, Lines());
		}
	}
}
