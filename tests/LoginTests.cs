/*
 * Checks the ways into the game (guest, the Facebook reply, a registered account and the sign-in
 * on the next start) together with the reset and character select around them. Each test starts
 * its own device, waits 4 seconds for the start scene, and drives the login objects by name. It
 * then checks the server's user records, PlayerPrefs and the loaded level. A successful sign-in
 * ends in Gymworld1 after three frames and one more second, while a refused one leaves
 * ModeSelectionScene1 loaded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void GuestSignsInAndReachesTheGym()
	{
		using (Play play = new Play())
		{
			// A guest sign-in with no name typed keeps the name page open and creates no user.
			play.Do("wait 4", "send BaseFloor EnterLoginDetails", "send EnterName(Clone) loginAsGuestButton", "frames 2");
			Assert.NotNull(Play.Find("EnterName(Clone)"));
			Assert.Null(play.Server.UserById(1));

			play.Do("type nameText Sam", "send EnterName(Clone) loginAsGuestButton", "frames 3", "wait 1");
			Assert.Equal("Sam", play.Server.UserById(1).Name);
			// The first user on a fresh server gets id 1, and the save-load component's game
			// manager holds that id.
			Assert.Equal("1", play.Print("BaseFloor _GameSaveLoad gameManagerRef.serverUserID"));
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Null(Play.Find("ActivityIndicator"));
		}
	}

	[Fact]
	public void FacebookReplySignsInAndTheSameIdFindsTheSameUser()
	{
		using (Play play = new Play())
		using (Play second = new Play(play.Server))
		{
			play.Restart();
			play.Do("wait 4", "send BaseFloor loginToFacebook", "frames 1");
			// The login request is counted once, and the activity indicator shows until the
			// details arrive.
			Assert.Equal("1", play.Print("FacebookShare FacebookShare loginRequests"));
			Assert.NotNull(Play.Find("ActivityIndicator"));
			// The comma-separated details create user 1 with fb77 as its Facebook id.
			play.Do("send BaseFloor receiveFBDetails Ann,fb77,female,Ann", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal("fb77", play.Server.UserById(1).FacebookId);

			second.Restart();
			// A second device sending the same fb77 details is matched to user 1 instead of a new
			// user.
			second.Do("wait 4", "send BaseFloor loginToFacebook", "send BaseFloor receiveFBDetails Ann,fb77,female,Ann", "frames 3", "wait 1");
			Assert.Equal(1, Play.Game.serverUserID);

			// the auto sign-in sends no name: the stored one stays
			play.Back();
			Assert.Equal("Ann", play.Server.UserById(1).Name);
		}
	}

	[Fact]
	public void OwnAccountRegistersThenLogsInAndTheServerRefusesAWrongPassword()
	{
		using (Play play = new Play())
		{
			play.Do("wait 4", "send BaseFloor LoadSigningOptions", "send SigningPage(Clone) EnterSignUpDetails", "frames 1");
			// Registering with empty fields shows one error, and mismatched passwords add a
			// second, so two error objects exist.
			play.Do("send Registration1x(Clone) registerUser", "frames 1");
			Assert.NotNull(Play.Find("RegistrationError(Clone)"));
			play.Do("type nameText Kim", "type emailIdText kim@gym", "type passwordTextInput pw1", "type reEnterPasswordTextInput pw2",
				"send Registration1x(Clone) registerUser", "frames 1");
			Assert.Equal(2, Host.All().Count(o => o.name == "RegistrationError(Clone)"));
			play.Do("type reEnterPasswordTextInput pw1", "send Registration1x(Clone) registerUser", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal("Custom", PlayerPrefs.GetString("IsGuest"));
			// no password on the device: the next start signs in with the server's key
			Assert.DoesNotContain("pw1", File.ReadAllText(Path.Combine(play.DataDir, "PlayerPrefs.txt")));
			play.Back();
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal(1, Play.Game.serverUserID);

			// after a reset the key of the account signed out no longer stands for its password
			play.Do("send BaseFloor logoutFromGame", "send ResetGame(Clone) resetTheGame", "frames 3", "wait 4");
			play.Do("send BaseFloor LoadSigningOptions", "send SigningPage(Clone) EnterSignInDetails", "frames 1",
				"type emailIdText kim@gym", "type passwordTextInput wrong", "send Login(Clone) loginAsCustomUser", "frames 2");
			// A wrong password is refused with an error and the start scene stays loaded. The
			// right one signs in as user 1 again.
			Assert.NotNull(Play.Find("LoginError(Clone)"));
			Assert.Equal("ModeSelectionScene1", Application.loadedLevelName);
			play.Do("type passwordTextInput pw1", "send Login(Clone) loginAsCustomUser", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal(1, Play.Game.serverUserID);
		}
	}

	[Fact]
	public void BackButtonsReturnToTheOptions()
	{
		using (Play play = new Play())
		{
			play.Do("wait 4", "send BaseFloor LoadSigningOptions", "send SigningPage(Clone) EnterSignInDetails", "frames 1",
				"send Login(Clone) backToSigningOptions", "frames 1");
			Assert.NotNull(Play.Find("SigningPage(Clone)"));
			play.Do("send SigningPage(Clone) backToLoginOptions", "frames 1");
			Assert.Null(Play.Find("SigningPage(Clone)"));
			// Back on the first options, the Facebook sprite is at full scale.
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("loginToFBSprite GameObject transform.localScale"));
		}
	}

	[Fact]
	public void NextStartSignsInAgainAsTheSameUser()
	{
		using (Play guest = new Play())
		{
			guest.SignIn();
			guest.Restart();
			guest.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal(1, Play.Game.serverUserID);

			// Even with IsGuest set to False, the next start signs in as user 1.
			PlayerPrefs.SetString("IsGuest", "False");
			guest.Restart();
			guest.Do("wait 4", "frames 3", "wait 1");
			Assert.Equal("Gymworld1", Application.loadedLevelName);
			Assert.Equal(1, Play.Game.serverUserID);
		}
	}

	[Fact]
	public void PushTokenReachesTheServerOnceSignedIn()
	{
		using (Play play = new Play())
		{
			play.Do("wait 4", "send BaseFloor ReceiveDeviceHexToken tok1");
			// A token received before sign-in is kept in PlayerPrefs and sent as the push id at
			// sign-in. One received afterwards is stored as the device id.
			Assert.Equal("tok1", PlayerPrefs.GetString("HexToken"));
			play.SignIn();
			Assert.Equal("tok1", play.Server.UserById(1).PushId);
			play.Do("send BaseFloor ReceiveDeviceHexToken tok2");
			Assert.Equal("tok2", play.Server.UserById(1).DeviceId);
		}
	}

	[Fact]
	public void ResetTakesThePlayerBackToAFirstStartAndReloadRecreatesThePlayer()
	{
		using (Play play = new Play())
		{
			play.SignIn();
			Play.Game.playerGender = "Female";
			play.Do("send ReloadButton reloadGame", "send BaseFloor changePlayerState 7");
			Assert.Equal(7, Play.Game.PlayerState);
			// Reloading builds the player again, so the createplayer line appears at least twice.
			Assert.True(play.Output.Count(line => line.Contains("calling createplayer")) >= 2);

			// Logging out and resetting returns to the start scene with the Facebook sprite at
			// full scale.
			play.Do("send BaseFloor logoutFromGame", "send ResetGame(Clone) resetTheGame", "frames 3", "wait 4");
			Assert.True(FB.LoggedOut);
			Assert.Equal("ModeSelectionScene1", Application.loadedLevelName);
			Assert.Equal("(1.0, 1.0, 1.0)", play.Print("loginToFBSprite GameObject transform.localScale"));
			// the next new player starts with the new-game figure
			play.SignIn("Kim");
			// Kim's new player gets Male_1_1, even though the previous player was set to Female.
			Assert.Equal("Male_1_1(Clone)", play.Print("PlayerObject PlayerController player.name"));
		}
	}

	[Fact]
	public void CharacterSelectKeepsOneFigureThatTurnsOnlyWhileSignedIn()
	{
		using (Play play = new Play())
		{
			// The fat character button shows only FatMale and sets player state 7.
			play.Do("wait 3.5", "send StartCode OpenFatCharacter", "frames 1");
			Assert.Null(Play.Find("ThinMale(Clone)"));
			Assert.NotNull(Play.Find("FatMale(Clone)"));
			Assert.Equal(7, Play.Game.PlayerState);

			play.Do("touch began 100 100", "touch moved 120 100", "touch none");
			// A swipe leaves ismoveRight false while signed out; with isLoggedIntoServer set, the
			// same swipe sets it.
			Assert.Equal("False", play.Print("FatMale(Clone) ObjectTransition ismoveRight"));
			Play.Game.isLoggedIntoServer = true;
			play.Do("touch began 100 100", "touch moved 120 100");
			Assert.Equal("True", play.Print("FatMale(Clone) ObjectTransition ismoveRight"));
			// the gender buttons show that gender's thin figure
			play.Do("touch none", "send StartCode OpencharactertypePageFemale", "frames 1");
			Assert.NotNull(Play.Find("ThinFemale(Clone)"));
			play.Do("send StartCode OpencharactertypeMale", "frames 1");
			Assert.Null(Play.Find("ThinFemale(Clone)"));
			Assert.NotNull(Play.Find("ThinMale(Clone)"));
		}
	}
}
