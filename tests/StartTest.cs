/*
 * Checks start-up: the preloader shows the loading page, ignores Escape, then reports the version
 * and loads MainMenu. Saved settings are restored into CONTROLLER.
 */
using UnityEngine;
using Xunit;

public class StartTest
{
	[Fact]
	public void PreloaderShowsTheLoadingPageThenLoadsTheMenu()
	{
		Scene.Reset();
		PreloaderScene.Build("googleplay");
		Engine.Run(0.02f);
		Assert.Equal("loadingpage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.False(Engine.quitRequested);
		Assert.Equal("Preloader", Application.loadedLevelName);

		Engine.Run(2.1f);
		Assert.Contains("setMyVersion(1.3)", Scene.JavaCalls);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SavedSettingsComeBackOnStart()
	{
		Scene.Reset();
		// The fields are pipe-separated: the first is the music flag, the second the difficulty
		// level.
		PlayerPrefs.SetString("Settings", "0|2|");
		PreloaderScene.Build("googleplay");
		Assert.Equal(0, CONTROLLER.isBgmOn);
		Assert.Equal(2, CONTROLLER.difficultyLevel);
	}
}
