/*
 * Tests group play on the samsung menu by typing and tapping through the pages that ask for a
 * player name, create or join a group, pick a bunny and wait in the lobby.
 * AndroidJavaClass.answers set what the native Wi-Fi queries return, and Scene.Native delivers the
 * signals the native side sends. Assertions read the current page, saved prefs, shown texts and
 * the native calls recorded in Scene.JavaCalls.
 */
using UnityEngine;
using Xunit;

public class GroupTest
{
	/// <summary>
	/// Sets the replies to the two Wi-Fi queries: whether Wi-Fi is on, and the network name that
	/// later pages compare against.
	/// </summary>
	static void Wifi(bool on, string subnet = "Home")
	{
		AndroidJavaClass.answers["checkForWifiConnection"] = on;
		AndroidJavaClass.answers["getWifiSubnetTypeName"] = subnet;
	}

	/// <summary>The samsung menu with Wi-Fi on, a player named Bunny on the create-or-join page.</summary>
	static void Named()
	{
		Scene.Menu("samsung");
		Wifi(true);
		Scene.Tap(MainMenu.instance.menuBtns[1]);
		GetUserName.instance.UNameInputText.Type("Bunny");
		Scene.Tap(GetUserName.instance.submitBtn);
	}

	/// <summary>
	/// Builds on Named: it opens the join page and delivers two groups, Team in row 0 and Foxes in
	/// row 1. Each entry reads name:players:location.
	/// </summary>
	static void Joined()
	{
		Named();
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[1]);
		Scene.Native("receiveTheGroupNameList", "Team:2:1,Foxes:3:0");
	}

	/// <summary>
	/// Row numbers follow the order of the delivered list, so row 1 of Joined's list is Foxes.
	/// </summary>
	static UIButton JoinButton(int row)
	{
		return Scene.Find<UIButton>("Group" + row + "/04_JoinBtn");
	}

	[Fact]
	public void GroupButtonWithWifiOnAsksForTheName()
	{
		// The second menu button starts group play. With Wi-Fi on it sets game mode 1, toasts the
		// network name and moves to the name page.
		Scene.Menu("samsung");
		Wifi(true);
		Scene.Tap(MainMenu.instance.menuBtns[1]);
		Assert.Equal(1, CONTROLLER.gameMode);
		Assert.Contains("showTheToast(Connected to Wi-Fi network Home)", Scene.JavaCalls);
		Assert.Equal("inputusernamepage", CONTROLLER.CurrentPage);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void WifiOffOpensThePopupThatEitherButtonCloses(int button)
	{
		// With no Wi-Fi answer set, the menu shows the Wi-Fi popup and no page is current. Either
		// button closes the popup and returns to the main menu, but only OK (button 0) opens the
		// Wi-Fi settings.
		Scene.Menu("samsung");
		Scene.Tap(MainMenu.instance.menuBtns[1]);
		WifiConnect popup = WifiConnect.instance;
		Assert.Equal("Your Wi-fi is turned off. Please turn it on to start group play.", popup.MessageTxt.Text);
		Assert.Equal(string.Empty, CONTROLLER.CurrentPage);

		Scene.Tap(button == 0 ? popup.OkButton : popup.CancelButton);
		Assert.Equal(button == 0, Scene.JavaCalls.Contains("showWiFiSettings()"));
		Assert.True(WifiConnect.instance == null);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
	}

	[Theory]
	[InlineData("", "Please enter your name.")]
	[InlineData("   ", "Please enter your name.")]
	[InlineData("ab", "Minimum username length is : 3 characters.")]
	[InlineData("abcdefghijk", "Maximum username length : 10 characters.")]
	[InlineData("bad!", "Speicial characters are not allowed.")]
	public void BadPlayerNamesShowTheirMessage(string name, string message)
	{
		// showMe opens the name page directly. Blank or spaces-only names count as empty, "ab" is
		// under 3 letters and "abcdefghijk" has 11, over 10. Each rejected name shows its message,
		// OK returns to the page, and no nickname is saved.
		Scene.Menu("samsung");
		GetUserName.instance.showMe();
		GetUserName.instance.UNameInputText.Type(name);
		Scene.Tap(GetUserName.instance.submitBtn);
		Assert.Equal(message, ErrorPopup.instance.MessageTxt.Text);
		Scene.Tap(ErrorPopup.instance.OkButton);
		Assert.Equal("inputusernamepage", CONTROLLER.CurrentPage);
		Assert.False(PlayerPrefs.HasKey("nickname"));
	}

	[Fact]
	public void GoodPlayerNameIsSavedAndFilledInNextTime()
	{
		Named();
		Assert.Equal("Bunny", PlayerPrefs.GetString("nickname"));
		Assert.Equal("Bunny", CONTROLLER.playerName);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);

		// A second menu start, whose setup stores the nickname Ann, shows that a saved name is
		// filled into the field.
		Scene.Menu("samsung", () => PlayerPrefs.SetString("nickname", "Ann"));
		Assert.Equal("Ann", GetUserName.instance.UNameInputText.Text);
	}

	[Fact]
	public void CreatingAGroupOpensTheLobbyWithTheHost()
	{
		Named();
		// Buttons[0] creates a group and marks the player as host. A two-letter group name is
		// rejected before Foxes is accepted and saved.
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[0]);
		Assert.Equal(1, CONTROLLER.isHost);
		GetGroupName.instance.GNameInputText.Type("ab");
		Scene.Tap(GetGroupName.instance.submitBtn);
		Assert.Equal("Minimum groupname length : 3 characters.", ErrorPopup.instance.MessageTxt.Text);
		Scene.Tap(ErrorPopup.instance.OkButton);

		GetGroupName.instance.GNameInputText.Type("Foxes");
		Scene.Tap(GetGroupName.instance.submitBtn);
		Assert.Equal("Foxes", PlayerPrefs.GetString("groupname"));
		Assert.Equal("characterselection", CONTROLLER.CurrentPage);

		// Continuing as host sends the player and group names, location 0 and bunny 0. Play Now
		// stays disabled while the host is alone in the lobby.
		Scene.Tap(CharacterSelection.instance.continueButton);
		Assert.Contains("setTheUserNameAndGroupName(Bunny,Foxes,0)", Scene.JavaCalls);
		Assert.Contains("setTheLocation(0)", Scene.JavaCalls);
		Assert.Contains("setTheBunny(0)", Scene.JavaCalls);
		Assert.Equal("playerlist", CONTROLLER.CurrentPage);
		Assert.Equal("Bunny", PlayerList.instance.playerNameText[0].Text);
		Assert.False(PlayerList.instance.playNowButton.controlIsEnabled);
	}

	[Fact]
	public void JoiningListsTheGroupsAndJoinsTheOneTapped()
	{
		Named();
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[1]);
		Assert.Contains("sendUNameForJoinGroup(Bunny)", Scene.JavaCalls);
		Assert.Equal("Please wait \n Scanning groups . . .", JoinGroup.instance.displayText.Text);
		// NO_GROUPS_FOUND leaves the scanning text in place and lists nothing.
		Scene.Native("receiveTheGroupNameList", "NO_GROUPS_FOUND");
		Assert.Equal("Please wait \n Scanning groups . . .", JoinGroup.instance.displayText.Text);

		// The location field maps 1 to Outback and 0 to White Forest, as Team:2:1 and Foxes:3:0
		// show. Joining row 1 takes Foxes' location 0 and sends the row index 1 as the group ID.
		Scene.Native("receiveTheGroupNameList", "Team:2:1,Foxes:3:0");
		Assert.Equal(2, JoinGroup.instance.scrollList.Count);
		Assert.Equal("Foxes", Scene.Find<SpriteText>("Group1/01_GroupName").Text);
		Assert.Equal("3", Scene.Find<SpriteText>("Group1/02_NoOfPlayers").Text);
		Assert.Equal("Outback", Scene.Find<SpriteText>("Group0/03_Location").Text);
		Assert.Equal("White Forest", Scene.Find<SpriteText>("Group1/03_Location").Text);

		Scene.Tap(JoinButton(1));
		Assert.Equal("Foxes", CONTROLLER.groupName);
		Assert.Equal(0, CONTROLLER.locationChosen);
		Assert.Contains("sendGroupID(1)", Scene.JavaCalls);

		// A joiner cannot change the location, and CAN_JOIN moves to the lobby to wait for the
		// host.
		Scene.Native("goToTheBunnySelection");
		Assert.Equal("characterselection", CONTROLLER.CurrentPage);
		Assert.False(CharacterSelection.instance.locationBtn.controlIsEnabled);
		Scene.Tap(CharacterSelection.instance.continueButton);
		Assert.Contains("setTheBunny(0)", Scene.JavaCalls);

		Scene.Native("goToFinalPlayersList", "CAN_JOIN");
		Assert.Equal("playerlist", CONTROLLER.CurrentPage);
		Assert.Equal("Please wait for host to start play.", PlayerList.instance.displayText.Text);
	}

	[Fact]
	public void ContinueOnAnotherSubnetOpensTheWifiPopup()
	{
		Joined();
		// The group was joined while the network was Home. After it changes to Cafe, Continue
		// sends no bunny, names Home in the popup and disables the bunny camera. Cancel then
		// restores both the page and the camera.
		Scene.Tap(JoinButton(0));
		Scene.Native("goToTheBunnySelection");
		Wifi(true, "Cafe");
		Scene.Tap(CharacterSelection.instance.continueButton);
		Assert.DoesNotContain("setTheBunny", Scene.JavaCalls);
		Assert.Equal("You have lost the connection to the desired Wi-Fi network. Please connect to Home Wi-Fi.", WifiConnect.instance.MessageTxt.Text);
		Assert.False(GameObject.Find("05_Bunny_Camera").GetComponent<Camera>().enabled);
		Scene.Tap(WifiConnect.instance.CancelButton);
		Assert.Equal("characterselection", CONTROLLER.CurrentPage);
		Assert.True(GameObject.Find("05_Bunny_Camera").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void LobbyShowsThePlayersAndTheHostStartsPlay()
	{
		Joined();
		// Player index 1 picks the second name, so the player becomes Bob. The bunny list 3,5
		// shows state 5 on head 1 and hides head 2, which has no player.
		CONTROLLER.isHost = 1;
		PlayerList.instance.showMe();
		Scene.Native("receiveThePlayerIndex", "1");
		Scene.Native("receiveTheDifficulty", "2");
		Scene.Native("receiveThePlayerBunnyIndexList", "3,5");
		Scene.Native("receiveThePlayerNameList", "Ann,Bob");
		PlayerList lobby = PlayerList.instance;
		Assert.Equal("Ann", lobby.playerNameText[0].Text);
		Assert.Equal("Bob", lobby.playerNameText[1].Text);
		Assert.Equal("State 5", lobby.bunnyHead[1].StateName);
		Assert.False(lobby.bunnyHead[1].IsHidden);
		Assert.True(lobby.bunnyHead[2].IsHidden);
		Assert.Equal(1, CONTROLLER.myGroupPlayIndex);
		Assert.Equal("Bob", CONTROLLER.playerName);
		Assert.Equal(2, CONTROLLER.difficultyLevel);

		// Play Now sends startGame. Back clears the received names, disconnects the channel and
		// returns to the create-or-join page.
		Scene.Tap(lobby.playNowButton);
		Assert.Contains("startGame()", Scene.JavaCalls);

		Scene.Tap(lobby.backBtn);
		Assert.Null(JavaUnityConnector.playerNameArray);
		Assert.Contains("disconnectChannel()", Scene.JavaCalls);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void NativeSignalsLoadTheRaceAndCloseGroupPlay()
	{
		Joined();
		// goToGameModeSelection hides the join page for the main menu. receiveTheGameToStart shows
		// the native loader and loads Game, and closeTheGroupPlay clears the score and group list
		// and loads MainMenu.
		Scene.Native("goToGameModeSelection");
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Assert.False(Scene.Shown(JoinGroup.instance));

		Scene.Native("receiveTheGameToStart");
		Assert.Contains("showLoading(Loading... Please wait)", Scene.JavaCalls);
		Assert.Equal("Game", Application.loadedLevelName);

		CONTROLLER.myScore = 7;
		Scene.Native("closeTheGroupPlay");
		Assert.Equal(0, CONTROLLER.myScore);
		Assert.Null(JavaUnityConnector.groupNameArray);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ClosingGroupPlayLeavesANewHostAloneInTheLobby()
	{
		// A joiner's session receives Ann,Bob and is then closed. Creating a new group as host
		// afterwards shows only the host's name, with row 1 empty and Play Now disabled. Play Now
		// becomes enabled once a list with a second player arrives.
		Joined();
		Scene.Tap(JoinButton(0));
		Scene.Native("goToTheBunnySelection");
		Scene.Tap(CharacterSelection.instance.continueButton);
		Scene.Native("goToFinalPlayersList", "CAN_JOIN");
		Scene.Native("receiveThePlayerBunnyIndexList", "3,5");
		Scene.Native("receiveThePlayerNameList", "Ann,Bob");
		Scene.Native("closeTheGroupPlay");
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);

		Scene.Tap(MainMenu.instance.menuBtns[1]);
		GetUserName.instance.UNameInputText.Type("Bunny");
		Scene.Tap(GetUserName.instance.submitBtn);
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[0]);
		GetGroupName.instance.GNameInputText.Type("Foxes");
		Scene.Tap(GetGroupName.instance.submitBtn);
		Scene.Tap(CharacterSelection.instance.continueButton);
		PlayerList lobby = PlayerList.instance;
		Assert.Equal("Bunny", lobby.playerNameText[0].Text);
		Assert.Equal(string.Empty, lobby.playerNameText[1].Text);
		Assert.False(lobby.playNowButton.controlIsEnabled);
		Scene.Native("receiveThePlayerBunnyIndexList", "0,5");
		Scene.Native("receiveThePlayerNameList", "Bunny,Bob");
		Assert.True(lobby.playNowButton.controlIsEnabled);
	}

	[Fact]
	public void OnlyAGroupListOfMoreThanThreeScrolls()
	{
		// A list of five groups turns on touch scrolling and shows the slider. A later list of two
		// turns both off again.
		Named();
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[1]);
		UIScrollList list = JoinGroup.instance.scrollList;
		Scene.Native("receiveTheGroupNameList", "A:1:0,B:2:1,C:1:2,D:3:0,E:2:1");
		Assert.Equal(5, list.Count);
		Assert.True(list.touchScroll);
		Assert.False(list.slider.IsHidden);
		Scene.Native("receiveTheGroupNameList", "A:1:0,B:2:1");
		Assert.False(list.touchScroll);
		Assert.True(list.slider.IsHidden);
	}

	[Fact]
	public void BackKeyWalksBackThroughTheGroupPages()
	{
		// Each PressKey holds Escape for exactly one frame. From the join, group-name, bunny and
		// lobby pages it returns to create-or-join, and leaving the join page also disconnects.
		// Later presses go to the name page, then the main menu.
		Joined();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);
		Assert.Contains("disconnectChannel()", Scene.JavaCalls);
		Scene.Tap(CreateOrJoinGroup.instance.Buttons[0]);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);
		CharacterSelection.instance.showMe();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);
		PlayerList.instance.showMe();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("createorjoingroup", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("inputusernamepage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
	}
}
