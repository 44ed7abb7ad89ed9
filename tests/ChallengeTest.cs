/*
 * Tests the challenge sign-up and sign-in page against a local ChallengeServer. Each test starts
 * from the main menu with the server running, CONTROLLER.PHPChallengeURL pointed at the server,
 * and the third menu button tapped. It then types into the page's fields, taps its buttons and
 * steps the engine so the replies are handled. Dispose stops the server after each test.
 */
using System;
using UnityEngine;
using Xunit;

public class ChallengeTest : IDisposable
{
	readonly ChallengeServer server;

	public ChallengeTest()
	{
		Scene.Menu();
		server = new ChallengeServer();
		CONTROLLER.PHPChallengeURL = server.url;
		Scene.Tap(MainMenu.instance.menuBtns[2]);
	}

	public void Dispose() { server.Dispose(); }

	static ChallengeTextFocus Fields { get { return ChallengeLogin.instance.fields; } }

	static string Error { get { return ErrorPopup.instance.MessageTxt.Text; } }

	const string LostConnection = "You have lost connection to our server. Please check your internet connection.";

	void SignUp(string email)
	{
		Fields._signUpEmail.Type(email);
		Fields._signUpUserName.Type("Ann");
		Fields._signUpPW.Type("secret");
		Scene.Tap(ChallengeLogin.instance.signUpBtn);
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Taps without running any frames, so the caller can check the loader's message before the
	/// reply is handled.
	/// </summary>
	void SignIn(string email, string password)
	{
		Fields._signInEmail.Type(email);
		Fields._signInPW.Type(password);
		ChallengeLogin.instance.signInBtn.Tap();
	}

	[Fact]
	public void PageOpensAndHintsFollowTheFields()
	{
		Assert.Equal("challengelogin", CONTROLLER.CurrentPage);
		Assert.True(Scene.Shown(ChallengeLogin.instance));
		Fields._signUpUserName.Type(string.Empty);
		Assert.Equal("Username", Fields._signUpUserNameText.Text);
		Fields._signUpUserName.Type("Ann");
		Assert.Equal(string.Empty, Fields._signUpUserNameText.Text);
		Fields._signInPW.Type(string.Empty);
		Assert.Equal("Password", Fields._signInPWText.Text);
	}

	[Fact]
	public void SignUpRegistersAndLogsIn()
	{
		SignUp("ann@example.com");
		ChallengeServer.Account account = Assert.Single(server.accounts);
		Assert.Equal("Ann", account.userName);
		Assert.Equal("googleplay", account.store);
		Assert.Equal(account.uid, CONTROLLER.ChallengeLoginData.uid);
		Assert.True(CONTROLLER.ChallengeLoginData.isLoggedIn);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);

		Scene.Tap(MainMenu.instance.menuBtns[2]);
		SignUp("ann@example.com");
		Assert.Equal("Sorry, we could not save your details on our server. Please resubmit the Sign Up.", Error);
	}

	[Fact]
	public void StoppedServerIsALostConnection()
	{
		// Stopping the server before any request makes both the sign-up and the sign-in end with
		// the lost-connection message. The loader still closes.
		server.Dispose();
		SignUp("ann@example.com");
		Assert.Equal(LostConnection, Error);
		SignIn("ann@example.com", "secret");
		// Half a second is 25 frames of 0.02 seconds, which gives the reply time to be handled.
		Engine.Run(0.5f);
		Assert.True(LoadPopUp.instance == null);
		Assert.Equal(LostConnection, Error);
	}

	[Fact]
	public void SignInShowsTheLoaderAndLogsIn()
	{
		server.accounts.Add(new ChallengeServer.Account { email = "ann@example.com", password = "secret", uid = "1" });
		// The first try uses an email the server does not know, and the second uses a wrong
		// password. Both give the same not-found message and leave the user logged out; only the
		// stored email with "secret" logs in.
		SignIn("bob@example.com", "secret");
		Assert.Equal("Authenticating email with password...", LoadPopUp.instance.messageText.Text);
		Engine.Run(0.5f);
		Assert.True(LoadPopUp.instance == null);
		Assert.StartsWith("We are unable to locate your email login.", Error);
		Assert.False(CONTROLLER.ChallengeLoginData.isLoggedIn);

		SignIn("ann@example.com", "wrong");
		Engine.Run(0.5f);
		Assert.True(LoadPopUp.instance == null);
		Assert.StartsWith("We are unable to locate your email login.", Error);
		Assert.False(CONTROLLER.ChallengeLoginData.isLoggedIn);

		SignIn("ann@example.com", "secret");
		Assert.Equal("Authenticating email with password...", LoadPopUp.instance.messageText.Text);
		Engine.Run(0.5f);
		Assert.True(LoadPopUp.instance == null);
		Assert.True(CONTROLLER.ChallengeLoginData.isLoggedIn);
	}

	[Fact]
	public void ReplyThatDoesNotParseIsALostConnection()
	{
		// Feeds unparsable replies straight to the reader, with its reply handler set to the
		// integrator's object, so no server round trip is involved.
		XMLReader.PHPChallengeHandler = PHPChallengeIntegrator.instance.gameObject;
		XMLReader.EmailLoginXML("<html>Internal Server Error");
		Assert.Equal(LostConnection, Error);
		XMLReader.EmailRegisterXML("garbage");
		Assert.Equal(LostConnection, Error);
	}

	[Fact]
	public void FacebookLoginRegistersTheSignedInUser()
	{
		// FacebookAndroid starts with no user id, so the first tap only asks the plug-in to log in
		// and registers nothing. Once a name and id are set the session counts as valid, and the
		// tap registers that user.
		Scene.Tap(ChallengeLogin.instance.facebookBtn);
		Assert.Contains("FacebookAndroid.login()", Scene.PluginCalls);
		Assert.Empty(server.accounts);

		FacebookAndroid.userName = "Ann";
		FacebookAndroid.userId = "42";
		Scene.Tap(ChallengeLogin.instance.facebookBtn);
		Engine.Run(0.1f);
		ChallengeServer.Account account = Assert.Single(server.accounts);
		Assert.Equal("Ann", account.userName);
		Assert.Equal("42", account.facebookId);
	}
}
