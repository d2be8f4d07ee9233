/*
 * Checks the start screens of a game that is not signed in: the logo shows first, then after 3.5
 * seconds the character select and the login option scale up from zero once the connection check
 * succeeds. With a base URL that reaches no game server, the login stays hidden and the network
 * error shows instead.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ModeSelectionShowsLogoThenCharacterSelectAndLoginOptions()
	{
		using (Play play = new Play())
		{
			play.Do("frames 1");
			Assert.NotNull(Play.Find("ByteBackgrounds/Logo.png1"));
			// Hidden screens sit at scale zero, so their localScale reads (0, 0, 0) until they are
			// shown.
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("CharacterSelect GameObject transform.localScale"));
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("loginToFBSprite GameObject transform.localScale"));

			play.Do("wait 3.5");
			Assert.Null(Play.Find("ByteBackgrounds/Logo.png1"));
			Assert.NotNull(Play.Find("ByteBackgrounds/select_ch_bg.png1"));
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("CharacterSelect GameObject transform.localScale"));
			Assert.NotNull(Play.Find("ThinMale(Clone)"));
			Assert.Equal("Internet connection found!", play.Print("BaseFloor _GameSaveLoad gameStatusString"));
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("loginToFBSprite GameObject transform.localScale"));
			Assert.Null(Play.Find("NetworkError(Clone)"));
		}
	}

	[Fact]
	public void WithoutTheServerTheNetworkErrorShows()
	{
		// The base URL points at port 9 on the local machine, where the game server is not
		// running.
		using (Play play = new Play(baseUrl: "http://127.0.0.1:9/"))
		{
			play.Do("wait 3.5");
			Assert.NotNull(Play.Find("NetworkError(Clone)"));
			Assert.Equal("Internet connection failed!", play.Print("BaseFloor _GameSaveLoad gameStatusString"));
			Assert.Equal("(0.0, 0.0, 0.0)", play.Print("loginToFBSprite GameObject transform.localScale"));
		}
	}
}
