/*
 * Drives the menu scenes that Scene builds: each test taps buttons or presses the back key,
 * advances engine time, and checks the page name in CONTROLLER.CurrentPage, the saved PlayerPrefs
 * strings and which pages are still alive. Scene.Menu resets all static state first, so each test
 * starts from a fresh install of the chosen store. Scene.Tap runs one 0.02-second frame after each
 * tap, so the game's handlers have run before an assertion reads their results.
 */
using UnityEngine;
using Xunit;

public class MenuTest
{
	/// <summary>
	/// The game saves settings here as the music flag and then the difficulty level, each followed
	/// by a bar, so "0|2|" below means music off and level 2.
	/// </summary>
	static string SavedSettings { get { return PlayerPrefs.GetString("Settings"); } }

	[Fact]
	public void MainMenuButtonsOpenTheirPages()
	{
		// The callback runs after the Preloader and before the menu pages wake, so the saved
		// "4|1|" is read back as bunny 4 at location 1.
		Scene.Menu("googleplay", () => PlayerPrefs.SetString("BunnySelection", "4|1|"));
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Assert.Equal(4, CONTROLLER.myBunny);
		Assert.Equal(1, CONTROLLER.locationChosen);
		Assert.True(MainMenu.instance.menuBtns[1].IsHidden);

		Scene.Tap(MainMenu.instance.menuBtns[0]);
		Assert.Equal(0, CONTROLLER.gameMode);
		Assert.Equal("timemodeselectionpage", CONTROLLER.CurrentPage);
		Assert.True(Scene.Shown(TimeModeSelection.instance));

		Engine.PressKey(KeyCode.Escape);
		Scene.Tap(MainMenu.instance.menuBtns[5]);
		Assert.Equal("settingspage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Scene.Tap(MainMenu.instance.menuBtns[4]);
		Assert.Equal("instructionpage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Scene.Tap(MainMenu.instance.menuBtns[6]);
		Assert.True(Engine.quitRequested);
		Assert.False(MainMenu.instance.menuBtns[6].controlIsEnabled);
	}

	[Fact]
	public void GroupButtonShowsOnlyInTheSamsungStore()
	{
		Scene.Menu("samsung");
		Assert.False(MainMenu.instance.menuBtns[1].IsHidden);
		Assert.Equal(5000, MainMenu.instance.comingSoonBtn.transform.localPosition.x);
	}

	[Fact]
	public void MuteToggleFlipsTheMusicAndSavesIt()
	{
		Scene.Menu();
		Assert.Equal("Mute", MainMenu.instance.muteBtn.StateName);
		Assert.True(SoundController.instance.bgmSound.isPlaying);
		Scene.Tap(MainMenu.instance.muteBtn);
		Assert.Equal(0, CONTROLLER.isBgmOn);
		Assert.Equal("0|0|", SavedSettings);
		Assert.False(SoundController.instance.bgmSound.isPlaying);
		Scene.Tap(MainMenu.instance.muteBtn);
		Assert.Equal(1, CONTROLLER.isBgmOn);
		Assert.True(SoundController.instance.bgmSound.isPlaying);
	}

	[Fact]
	public void TimeModeChoosesRaceOrALimitAndMovesOn()
	{
		Scene.Menu();
		Scene.Tap(MainMenu.instance.menuBtns[0]);
		TimeModeSelection page = TimeModeSelection.instance;
		Assert.Equal(new[] { "2", "5", "7" }, System.Array.ConvertAll(page.radioBtnText, t => t.Text));

		// The third radio button picks the timed mode with timeValue 300 and moves on to the
		// difficulty page without a Next tap, while the first radio button picks the untimed race.
		Scene.Tap(page.radioBtns[2]);
		Assert.Equal(1, CONTROLLER.isTimedMode);
		Assert.Equal(300, CONTROLLER.timeValue);
		Assert.Equal("difficulty", CONTROLLER.CurrentPage);

		Engine.PressKey(KeyCode.Escape);
		Scene.Tap(page.radioBtns[0]);
		Assert.Equal(0, CONTROLLER.isTimedMode);
		Assert.Equal("difficulty", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Scene.Tap(page.navigationBtns[1]);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void NextWithoutAModeShowsTheErrorPopup()
	{
		Scene.Menu();
		Scene.Tap(MainMenu.instance.menuBtns[0]);
		Scene.Tap(TimeModeSelection.instance.navigationBtns[0]);
		// While the error popup is up, no page is current, which also leaves the back key idle.
		// Tapping OK brings back the page the popup was raised from.
		Assert.Equal(string.Empty, CONTROLLER.CurrentPage);
		Assert.StartsWith("Please select any one game mode.", ErrorPopup.instance.MessageTxt.Text);

		Scene.Tap(ErrorPopup.instance.OkButton);
		// The check uses == so that Unity's overloaded equality, which counts a destroyed object
		// as null, applies; Assert.Null would only compare the reference.
		Assert.True(ErrorPopup.instance == null);
		Assert.Equal("timemodeselectionpage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void DifficultySavesTheLevelAndOpensTheCharacterPage()
	{
		Scene.Menu();
		Scene.Tap(MainMenu.instance.menuBtns[0]);
		Scene.Tap(TimeModeSelection.instance.radioBtns[0]);
		// Tapping without Scene.Tap runs no frame, so the level is stored while the page has not
		// changed yet. After 0.08 seconds the choice is saved and the character page opens.
		Difficulty.instance.btns[2].Tap();
		Assert.Equal(2, CONTROLLER.difficultyLevel);
		Assert.True(Difficulty.instance.radioBtns[2].Value);
		Assert.Equal("difficulty", CONTROLLER.CurrentPage);
		Engine.Run(0.08f);
		Assert.Equal("1|2|", SavedSettings);
		Assert.Equal("characterselection", CONTROLLER.CurrentPage);

		Engine.PressKey(KeyCode.Escape);
		Scene.Tap(Difficulty.instance._backBtn);
		Assert.Equal("timemodeselectionpage", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void CharacterPageCyclesBunniesAndLocationsAndLoadsTheRace()
	{
		// The saved bunny 9 is the last of the ten, so the first tap wraps to 0.
		Scene.Menu("googleplay", () => PlayerPrefs.SetString("BunnySelection", "9|0|"));
		CharacterSelection page = CharacterSelection.instance;
		page.showMe();
		Scene.Tap(page.charSelectionBtn);
		Assert.Equal(0, CONTROLLER.myBunny);
		Scene.Tap(page.charSelectionBtn);
		Assert.Equal(1, CONTROLLER.myBunny);
		Assert.Equal(CONTROLLER.bunnyNames[1], page.bunnyName.Text);
		for(int i = 0; i < 10; i++)
			Assert.Equal(i == 1, Scene.Find<Renderer>("03_CharacterHolder/Bunny" + i + "/rabbit01").enabled);

		// One tap moves from location 0 to location 1, named "Outback", and saves the bunny and
		// then the location as "1|1|".
		Scene.Tap(page.locationBtn);
		Assert.Equal("Location1", page.locationBtn.StateName);
		Assert.Equal("Outback", page.locationText.Text);
		Assert.Equal("1|1|", PlayerPrefs.GetString("BunnySelection"));

		Scene.Tap(page.continueButton);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Contains("showLoading(Loading... Please wait)", Scene.JavaCalls);
	}

	[Fact]
	public void SettingsPageSetsDifficultyAndSound()
	{
		Scene.Menu();
		CONTROLLER.difficultyLevel = 1;
		Scene.Tap(MainMenu.instance.menuBtns[5]);
		Settings page = Settings.instance;
		Assert.Equal("settingspage", CONTROLLER.CurrentPage);
		Assert.True(page.radioBtns[1].Value);

		Scene.Tap(page.radioBtns[2]);
		Assert.Equal(2, CONTROLLER.difficultyLevel);
		// The prefab's sound button has no states, because Scene fills only component and
		// GameObject fields, so the test gives it two.
		page.soundBtn.states = new[] { "on", "off" };
		Scene.Tap(page.soundBtn);
		Assert.Equal(0, CONTROLLER.isBgmOn);
		Assert.False(SoundController.instance.bgmSound.isPlaying);
		// After 0.2 seconds the off toggle shows as active and its collider is switched off, so it
		// takes no more taps.
		Engine.Run(0.2f);
		Assert.Equal("OffActive", page.offToggle.StateName);
		Assert.False(page.offToggle.GetComponent<BoxCollider>().enabled);

		// Back saves both settings, sets the menu's mute button to match the music now being off,
		// and destroys the page.
		Scene.Tap(page._backBtn);
		Assert.Equal("0|2|", SavedSettings);
		Assert.Equal("UnMute", MainMenu.instance.muteBtn.StateName);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Assert.True(Settings.instance == null);
	}

	[Theory]
	[InlineData("googleplay", 5)]
	[InlineData("samsung", 7)]
	public void InstructionsAddTheStorePagesAndFollowTheSnap(string store, int pages)
	{
		Scene.Menu(store);
		Scene.Tap(MainMenu.instance.menuBtns[4]);
		Instructions page = Instructions.instance;
		Assert.Equal(pages, page._scrollList.Count);
		// On googleplay the sixth dot is parked at HIDEPOS, since there are only five pages to
		// mark.
		Assert.Equal(store == "googleplay", page._dots[5].transform.localPosition.x == CONTROLLER.HIDEPOS.x);

		page._scrollList.SnapTo(2);
		page._scrollList.SnapTo(3);
		Assert.Equal("on", page._dots[3].StateName);
		Assert.Equal("off", page._dots[2].StateName);

		Scene.Tap(page._backBtn);
		Assert.True(Instructions.instance == null);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void AboutPageOpensAndGoesBack()
	{
		Scene.Menu();
		Scene.Tap(MainMenu.instance.menuBtns[3]);
		Assert.Equal("aboutpage", CONTROLLER.CurrentPage);
		Scene.Tap(About.instance._backBtn);
		Assert.True(About.instance == null);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);

		Scene.Tap(MainMenu.instance.menuBtns[3]);
		// This time the back key closes the page, and the 0.02-second run lets the removal take
		// effect before the check.
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.True(About.instance == null);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void BackKeyFollowsNavigationBack()
	{
		Scene.Menu();
		CONTROLLER.gameMode = 0;
		CharacterSelection.instance.showMe();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("difficulty", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("timemodeselectionpage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void BackKeyDoesNothingWithoutAPageOrWhileLoading()
	{
		Scene.Menu();
		foreach(string page in new[] { string.Empty, "loadingpage" })
		{
			CONTROLLER.CurrentPage = page;
			Engine.PressKey(KeyCode.Escape);
			Assert.False(Engine.quitRequested);
			Assert.Equal(page, CONTROLLER.CurrentPage);
		}
	}

	[Fact]
	public void SplashGivesWayToTheMenuAndLoadsTheRaceLater()
	{
		Scene.Menu();
		// A second root holds a splash page. Waking it makes the loading page current until the
		// menu takes over within 0.14 seconds.
		Scene.Begin();
		SplashScreen splash = Scene.Page<SplashScreen>("SplashScreen");
		Scene.Activate();
		Assert.Equal("loadingpage", CONTROLLER.CurrentPage);
		Engine.Run(0.14f);
		Assert.Equal("mainmenu", CONTROLLER.CurrentPage);
		Assert.False(Scene.Shown(splash));

		// The Game level loads between 2.9 and 3.1 seconds after LoadGameWorld(2).
		splash.LoadGameWorld(2);
		Engine.Run(2.9f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void BackgroundPanelsAreStretchedToTheScreen()
	{
		Scene.Reset();
		// The screen size is set before the Preloader is built, so its panels are fitted to 1536
		// by 384 when they wake: scaled 2 across and 0.5 down.
		Engine.SetScreen(1536, 384);
		PreloaderScene.Build("googleplay");
		Scene.Begin();
		GameBg bg = Scene.Page<GameBg>("GameBg");
		Scene.Activate();
		Engine.Run(0.02f);
		foreach(Transform panel in new[] { Scene.Find<Transform>("Preloader/PinkBg"), bg.fadePanel.transform })
		{
			Assert.Equal(2f, panel.localScale.x);
			Assert.Equal(0.5f, panel.localScale.y);
		}
	}
}
