/*
 * Tests ads, analytics, word checks and audio against a simulated engine. Each test resets shared
 * static state, builds a scene and advances time with Engine.Run. It then asserts on the logged
 * plugin calls or on CONTROLLER fields. Preloader bundles the usual start-up, so most tests differ
 * only by store and screen size.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ServicesTest
{
	/// <summary>
	/// Reset comes first so static state from an earlier test can't leak in. The short run lets
	/// start-up code execute before any assertion.
	/// </summary>
	static void Preloader(string store, int width = 800, int height = 480)
	{
		Scene.Reset();
		Engine.SetScreen(width, height);
		PreloaderScene.Build(store);
		Engine.Run(0.02f);
	}

	[Fact]
	public void FreePhoneGetsABannerAndATabletARectangle()
	{
		Preloader("googleplay");
		Assert.Contains("AdMobAndroid.createBanner(BANNER, AD_LOCATION_BOTTOM)", Scene.PluginCalls);
		// At the default 800x480 the ad is a BANNER. At 1280x800 it is a MEDIUM_RECTANGLE, so ad
		// size follows the screen size.
		Preloader("googleplay", 1280, 800);
		Assert.Contains("AdMobAndroid.createBanner(MEDIUM_RECTANGLE, AD_LOCATION_BOTTOM)", Scene.PluginCalls);

		AdIntegrate.instance.HideAd();
		AdIntegrate.instance.ShowAd();
		// PluginCalls is newline-joined, so this checks that hide and show were logged back to
		// back.
		Assert.Contains("hideBanner(True)\nAdMobAndroid.hideBanner(False)", Scene.PluginCalls);
		// Clearing the log makes sure the next createBanner comes from resuming, not from
		// start-up.
		PluginLog.calls.Clear();
		Engine.SendApplicationPause(false);
		Assert.Contains("AdMobAndroid.createBanner(MEDIUM_RECTANGLE, AD_LOCATION_BOTTOM)", Scene.PluginCalls);

		AdIntegrate.instance.destroyAd();
		// The banner teardown and listener removal are checked only after another frame has run.
		Engine.Run(0.02f);
		Assert.Contains("AdMobAndroid.destroyBanner()", Scene.PluginCalls);
		Assert.Null(GameObject.Find("AdMobEventListener"));
	}

	[Fact]
	public void SamsungStartsAdHubOnce()
	{
		Preloader("samsung");
		Assert.Equal(90, CONTROLLER.AdHeight);
		Assert.Contains("AdHubSamsung.showBannerAd(True)", Scene.PluginCalls);
		Assert.Null(GameObject.Find("AdMobEventListener"));
		Engine.SendApplicationPause(false);
		// Resuming must not start AdHub again: there is exactly one initAdHub call in the whole
		// log.
		Assert.Single(PluginLog.calls, c => c.StartsWith("AdHubSamsung.initAdHub"));
		AdIntegrate.instance.HideAd();
		Assert.Contains("AdHubSamsung.showBannerAd(False)", Scene.PluginCalls);
	}

	[Fact]
	public void PaidVersionAsksForNoAd()
	{
		Scene.Reset();
		// The flag is set after Reset but before Build, so start-up reads the paid setting.
		CONTROLLER.isFreeVersion = false;
		PreloaderScene.Build("googleplay");
		Engine.Run(0.02f);
		Assert.DoesNotContain("createBanner", Scene.PluginCalls);
		Assert.Contains("logPageView(/android/GooglePlay/Paid/GameLaunch_PlayingVersion_V1.3)", Scene.PluginCalls);
	}

	[Fact]
	public void AnalyticsPathsFollowTheLevelAndMode()
	{
		Scene.Menu();
		Assert.Contains("logPageView(/android/GooglePlay/Free/Menu)", Scene.PluginCalls);
		Scene.Race(0, () => CONTROLLER.isTimedMode = 1);
		Assert.Contains("logPageView(/android/GooglePlay/Free/TimeMode)", Scene.PluginCalls);
		Assert.Contains("logEvent(/android/GooglePlay/Free/TimedMode, /googleplay, WhiteForest_Location)", Scene.PluginCalls);
		// On level 1, a non-empty bunnyIndexArray selects group play, and the logged paths use the
		// samsung segment.
		Scene.Race(1, () => JavaUnityConnector.bunnyIndexArray = new ArrayList { "0" });
		Assert.Contains("logPageView(/android/samsung/Free/GroupPlay)", Scene.PluginCalls);
		Assert.Contains("logEvent(/android/samsung/Free/GroupPlay, /samsung, WhiteForest_Location)", Scene.PluginCalls);
	}

	[Fact]
	public void WordCheckFindsShippedWordsInAnyCase()
	{
		DictionaryIndexer words = DictionaryIndexer.GetInstance();
		Assert.True(words.SetWord("Apple"));
		Assert.True(words.SetWord("RABBIT"));
		Assert.True(words.SetWord("zoo"));
		// Unknown words and words with digits are rejected. Known words match whatever their case.
		Assert.False(words.SetWord("Blorptang"));
		Assert.False(words.SetWord("9lives"));

		// A second GetInstance returns the same object and leaves Dictionary.A the same size.
		int count = Dictionary.A.Count;
		Assert.Same(words, DictionaryIndexer.GetInstance());
		Assert.Equal(count, Dictionary.A.Count);
	}

	[Fact]
	public void BackgroundPausesTheMusicAndSoundOnBringsItBack()
	{
		Scene.Menu();
		AudioSource music = SoundController.instance.bgmSound;
		Engine.SendApplicationPause(true);
		Assert.False(music.isPlaying);
		Engine.SendApplicationPause(false);
		Assert.True(music.isPlaying);

		// With music switched off, resuming leaves it stopped.
		CONTROLLER.isBgmOn = 0;
		Engine.SendApplicationPause(true);
		Engine.SendApplicationPause(false);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void BackgroundInAGroupCountdownTakesTimeFromTheOthers()
	{
		Scene.Race(1, () => JavaUnityConnector.bunnyIndexArray = new ArrayList { "0" });
		Engine.SendApplicationPause(true);
		Assert.False(CONTROLLER.calculateElapsedTimeFromOthers);
		Scene.Native("receiveCanMoveBunny");
		// Only after receiveCanMoveBunny does pausing set the elapsed-time flag, and the page
		// stays ingame.
		Engine.SendApplicationPause(true);
		Assert.True(CONTROLLER.calculateElapsedTimeFromOthers);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
	}
}
