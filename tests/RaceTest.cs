/*
 * Checks the race scene. Scene.Race resets all state, loads the Game level and builds its objects,
 * and each test then advances engine time and checks rabbit positions, animation clips, page names
 * and the calls sent to the Java and analytics plugins. Started, Word and GroupStarted set up a
 * running solo race, a player word that moves the player's rabbit, and a two-rabbit group race
 * started by a native message. Rabbits run toward negative x, so a longer distance ends further
 * below 0.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

public class RaceTest
{
	/// <summary>A solo race through the intro and the countdown, started.</summary>
	static void Started(int bunny = 0, int difficulty = 1, System.Action built = null)
	{
		// The 6.3 seconds cover the 2-second intro, the four 1-second countdown states and the
		// panels sliding in, as the first test times them.
		Scene.Race(0, () => { CONTROLLER.myBunny = bunny; CONTROLLER.difficultyLevel = difficulty; }, built);
		Engine.Run(6.3f);
	}

	static void Word(float distance)
	{
		CONTROLLER.canBunnyMove = true;
		BunnyMovement.instance.setPlayerWordSpeedAndDelayVariable(CONTROLLER.myBunny, distance, 5);
	}

	static float X(int bunny) { return Scene.Bunny(bunny).transform.localPosition.x; }

	static Animation Anim(int bunny) { return Scene.Bunny(bunny).animation; }

	/// <summary>Runs on a phone whose locale writes decimals with a comma.</summary>
	static void CommaLocale(System.Action play)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under de-DE, any culture-dependent float parsing or formatting uses a comma. The finally
		// block restores the culture even when an assertion fails.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { play(); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void SoloCountdownRunsAfterTheIntroAndStartsTheRace()
	{
		Scene.Race(0, () => { CONTROLLER.locationChosen = 1; CONTROLLER.myBunny = 2; });
		Assert.NotNull(GameObject.Find("Track"));
		Assert.Contains("logPageView(/android/GooglePlay/Free/RaceMode)", Scene.PluginCalls);
		Assert.Contains("logEvent(/android/GooglePlay/Free/RaceMode, /googleplay, Outback_Location)", Scene.PluginCalls);
		Assert.Contains("Selected_Bunny_" + CONTROLLER.bunnyNames[2], Scene.PluginCalls);

		CountDown countDown = CountDown.instance;
		Engine.Run(2.0f);
		Assert.False(countDown.countDown.IsHidden);
		foreach(string state in new[] { "state1", "state2", "state3", "state4" })
		{
			Assert.Equal(state, countDown.countDown.StateName);
			Engine.Run(1.0f);
		}
		Engine.Run(0.1f);
		Assert.False(CONTROLLER.introIsNotRunning);
		// A tenth of a second after the last state, the intro is still running and the top panel
		// is part-way down to its resting height of 0.
		float y = countDown.topPanelHolder.transform.position.y;
		Assert.True(y > 0 && y < 80, "top panel at " + y);
		Engine.Run(0.2f);
		Assert.Equal(0, countDown.topPanelHolder.transform.position.y);
		Assert.Equal(0, countDown.bottomPanelHolder.transform.position.y);
		Assert.True(CONTROLLER.introIsNotRunning);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
		Assert.True(PlayerPosition.instance.raceTime > 0);
	}

	[Fact]
	public void GroupCountdownBlinksUntilTheNativeLayerStartsIt()
	{
		Scene.Race(1, () => JavaUnityConnector.bunnyIndexArray = new ArrayList { "0", "1" });
		CountDown countDown = CountDown.instance;
		// The wait text's visibility is sampled and must differ 0.2 seconds later, which shows it
		// blinking. The countdown stays hidden until the native start message arrives.
		bool hidden = countDown._waitText.IsHidden;
		Engine.Run(0.2f);
		Assert.NotEqual(hidden, countDown._waitText.IsHidden);
		Engine.Run(3f);
		Assert.True(countDown.countDown.IsHidden);

		Scene.Native("receiveCanMoveBunny");
		Assert.Equal("state1", countDown.countDown.StateName);
		Engine.Run(4.3f);
		Assert.True(CONTROLLER.introIsNotRunning);
		Assert.True(countDown._waitText.IsHidden);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(7)]
	public void SixRabbitsRaceWithThePlayerInTheFrontLane(int bunny)
	{
		Scene.Race(0, () => CONTROLLER.myBunny = bunny);
		int left = 0;
		// Ten rabbit objects are built and the race keeps six. Bunny 7 lies outside the first six
		// indices, yet in both cases the player is kept, in the front lane at z -6.
		for(int i = 0; i < 10; i++) if(Scene.Bunny(i) != null) left++;
		Assert.Equal(6, left);
		Assert.NotNull(Scene.Bunny(bunny));
		Assert.Equal(-6f, Scene.Bunny(bunny).transform.localPosition.z);
	}

	[Fact]
	public void PlayerRabbitRunsToItsTargetWithTheCameraAndStands()
	{
		Started(2);
		Transform cam = GameObject.Find("Main Camera").transform;
		Word(30);
		Engine.Run(1f);
		Assert.True(X(2) < -5 && X(2) > -30);
		Assert.True(Anim(2).IsPlaying("run_02"));
		Assert.Equal(X(2), cam.position.x, 3);
		Engine.Run(3f);
		Assert.Equal(-30f, X(2), 3);
		Assert.False(CONTROLLER.canBunnyMove);
		Assert.StartsWith("idle_", Anim(2).clip);

		// Race resets all static state, so this is a fresh race. The callback moves rabbit 2 to x
		// 5 before the scene wakes, and the camera then trails the rabbit by those 5 units.
		Started(2, 1, () => Scene.Bunny(2).transform.localPosition = new Vector3(5, 0, 0));
		Word(30);
		Engine.Run(1f);
		Assert.Equal(X(2) - 5, GameObject.Find("Main Camera").transform.position.x, 3);
	}

	[Fact]
	public void ComputerRabbitsRunAheadOfThePlayersTarget()
	{
		Started(0, 1);
		Word(30);
		Engine.Run(20f);
		for(int i = 1; i < 6; i++) Assert.True(X(i) <= -10, "rabbit " + i + " at " + X(i));
		Assert.True(CONTROLLER.opponentScore[1] >= 10);
	}

	[Fact]
	public void IdlePlayerSitsOrLiesDownAfterEightSeconds()
	{
		Started();
		// After 7.5 idle seconds the rabbit has not settled yet; by 8.5 it sits or lies down, and
		// by 9.5 it holds the sitting or sleeping clip.
		Engine.Run(7.5f);
		Assert.DoesNotContain(Anim(0).clip, new[] { "sit_down", "lie_down" });
		Engine.Run(1.0f);
		Assert.Contains(Anim(0).clip, new[] { "sit_down", "lie_down" });
		Engine.Run(1.0f);
		Assert.Contains(Anim(0).clip, new[] { "sitting", "sleep" });
	}

	[Fact]
	public void FallWhileRunningPushesTheTargetTwentyPast()
	{
		Started();
		Word(30);
		Engine.Run(0.5f);
		float at = X(0);
		BunnyMovement.instance.playAnimation(0, "run_fall");
		Assert.True(Anim(0).IsPlaying("run_fall"));
		Engine.Run(6f);
		// A fall replaces the target with a point 20 past the fall position, rounded up in
		// distance. For example, a fall at x -7.3 ends at -ceil(7.3 + 20) = -28, short of the
		// first target of -30.
		Assert.Equal(-Mathf.CeilToInt(-at + 20), X(0), 3);
	}

	[Fact]
	public void FinishLineEndsTheRaceAndTheOthersTakeEndPoses()
	{
		Started(0, 0);
		// Once moved after the start, a finish line at -20 lies inside the 30-unit word, so the
		// race ends within 3 seconds and the other rabbits take an idle or emotion_0 pose.
		PlayerPosition.instance.finishLineX = -20;
		Word(30);
		Engine.Run(3f);
		Assert.True(CONTROLLER.isGameOver);
		Assert.True(PlayerPosition.instance.isTargetReached[0]);
		for(int i = 1; i < 6; i++) Assert.Matches("^(idle_|emotion_0)", Anim(i).clip);
	}

	[Fact]
	public void TimedRaceRunsItsTimePastTheFinishLine()
	{
		Scene.Race(0, () => { CONTROLLER.isTimedMode = 1; CONTROLLER.timeValue = 120; });
		Engine.Run(6.3f);
		// Words keep the player's rabbit running until about 2 seconds remain, unless the race
		// ends first.
		while(PlayerPosition.instance.raceTime < 118f && !CONTROLLER.isGameOver) { Word(30); Engine.Run(2f); }
		float x1 = X(1);
		// At 0.2 seconds before the limit the race goes on, even though all six rabbits are past
		// the finish line. It ends on the clock, with raceTime within 0.05 of 120.
		Engine.Run(119.8f - PlayerPosition.instance.raceTime);
		Assert.False(CONTROLLER.isGameOver);
		Assert.True(X(1) < x1);
		for(int i = 0; i < 6; i++) Assert.True(X(i) < PlayerPosition.instance.finishLineX, "rabbit " + i + " at " + X(i));
		Engine.Run(0.4f);
		Assert.True(CONTROLLER.isGameOver);
		Assert.Equal(120f, PlayerPosition.instance.raceTime, 0.05f);
	}

	/// <summary>A group race of rabbits 3 and 5 (the player), started by the native layer.</summary>
	static void GroupStarted()
	{
		Scene.Race(1, () => { CONTROLLER.myBunny = 5; JavaUnityConnector.bunnyIndexArray = new ArrayList { "3", "5" }; });
		Scene.Native("receiveCanMoveBunny");
		Engine.Run(4.3f);
	}

	[Fact]
	public void GroupRaceMovesTheOthersAsTheNativeLayerSays()
	{
		GroupStarted();
		// Rabbits outside the list are removed, and the two racers take lanes at z -6.1 and -7.46.
		Assert.Null(Scene.Bunny(0));
		Assert.Equal(-6.1f, Scene.Bunny(3).transform.localPosition.z);
		Assert.Equal(-7.46f, Scene.Bunny(5).transform.localPosition.z);

		// The message reads rabbit, start x and distance: rabbit 3 jumps to x -10.5 at once and,
		// when told to play run_02, runs to x -25, the negated distance, and then idles.
		Scene.Native("receiveTheWordSpeedAndDelayVariable", "3,-10.5,25");
		Assert.Equal(-10.5f, X(3));
		Scene.Native("receiveTheBunnyAnimation", "3,run_02");
		Engine.Run(5f);
		Assert.Equal(-25f, X(3), 3);
		Assert.StartsWith("idle_", Anim(3).clip);
		Scene.Native("receiveFinalXPos", "3,-30");
		Assert.Equal(-30f, X(3));

		CommaLocale(() =>
		{
			// Under the comma culture the dotted values still read as -30.5 and -40.5, so parsing
			// these native strings does not follow the phone's decimal separator.
			Scene.Native("receiveTheWordSpeedAndDelayVariable", "3,-30.5,40");
			Assert.Equal(-30.5f, X(3));
			Scene.Native("receiveFinalXPos", "3,-40.5");
			Assert.Equal(-40.5f, X(3));
		});
	}

	[Fact]
	public void GroupPlayerMovesAreSentAndResultsShowAfterTheRace()
	{
		GroupStarted();
		Word(12);
		Engine.Run(3f);
		// The player's word goes out as rabbit, start x and total distance, followed by its
		// animation and its final x.
		Assert.Contains("setMyWordSpeedAndDelayVariableForOthers(5,0,12)", Scene.JavaCalls);
		Assert.Contains("setTheBunnyAnimation(5,", Scene.JavaCalls);
		Assert.Contains("setMyFinalXPos(5,-12)", Scene.JavaCalls);
		// A further 0.5 from x -12 sends a total distance of 12.5 and a final x of -12.5, both
		// written with a dot even under the comma culture.
		CommaLocale(() => { Word(0.5f); Engine.Run(1f); });
		Assert.Contains("setMyWordSpeedAndDelayVariableForOthers(5,-12,12.5)", Scene.JavaCalls);
		Assert.Contains("setMyFinalXPos(5,-12.5)", Scene.JavaCalls);

		Scene.Native("receiveTheResultList", "Bob,Ann");
		// A result list that arrives during the race is ignored. Once isGameOver is set, the same
		// list opens the result page, numbered from 1.
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
		CONTROLLER.isGameOver = true;
		Scene.Native("receiveTheResultList", "Bob,Ann");
		Assert.Equal("resultpage", CONTROLLER.CurrentPage);
		Assert.Equal("1. Bob", GpGameOver.instance.finalistText[0].Text);
		Assert.Equal("2. Ann", GpGameOver.instance.finalistText[1].Text);
	}

	[Fact]
	public void TracksLeapAheadOnceAWindow()
	{
		Scene.Race();
		TrackTiler tiler = GameObject.Find("Track").GetComponent<TrackTiler>();
		Transform cam = GameObject.Find("Main Camera").transform;
		// The camera sits one frame short of each point and then moves past it, so the tiler sees
		// the crossing. Going from -900 to -1005 sends track2 to -1800, and going from -1800 to
		// -1905 brings track1 there too.
		cam.localPosition = new Vector3(-900, 0, 0);
		Engine.Run(0.04f);
		cam.localPosition = new Vector3(-1005, 0, 0);
		Engine.Run(0.1f);
		Assert.Equal(-1800f, tiler.track2.transform.localPosition.x);
		Assert.Equal(0f, tiler.track1.transform.localPosition.x);
		cam.localPosition = new Vector3(-1800, 0, 0);
		Engine.Run(0.04f);
		cam.localPosition = new Vector3(-1905, 0, 0);
		Engine.Run(0.1f);
		Assert.Equal(-1800f, tiler.track1.transform.localPosition.x);
		Assert.Equal(-1800f, tiler.track2.transform.localPosition.x);
	}

	[Fact]
	public void PauseStopsTimeAndResumes()
	{
		Started();
		Scene.Tap(GameModel.instance.pauseBtn);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
		// Pausing sets timeScale to 0 and stops the music, so Time.time stands still through a
		// second of engine time. The first pause button undoes both.
		Assert.Equal(0, Time.timeScale);
		Assert.False(SoundController.instance.bgmSound.isPlaying);
		float t = Time.time;
		Engine.Run(1f);
		Assert.Equal(t, Time.time);
		Scene.Tap(Pause.instance.pauseBtns[0]);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
		Assert.Equal(1, Time.timeScale);
		Assert.True(SoundController.instance.bgmSound.isPlaying);

		Engine.PressKey(KeyCode.Escape);
		Assert.True(Pause.instance.isGamePaused);
		Engine.PressKey(KeyCode.Escape);
		Assert.False(Pause.instance.isGamePaused);
		Engine.SendApplicationPause(true);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void PauseMenuPagesComeBackToIt()
	{
		Started();
		Scene.Tap(GameModel.instance.pauseBtn);
		Scene.Tap(Pause.instance.pauseBtns[2]);
		// Instructions and settings opened from the pause menu return to it, with time still
		// frozen.
		Assert.Equal("instructionpage", CONTROLLER.CurrentPage);
		Scene.Tap(Instructions.instance._backBtn);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
		Assert.True(Instructions.instance == null);
		Scene.Tap(Pause.instance.pauseBtns[2]);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
		Scene.Tap(Pause.instance.pauseBtns[3]);
		Assert.Equal("settingspage", CONTROLLER.CurrentPage);
		Scene.Tap(Settings.instance._backBtn);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ClosingAnErrorPopupResumesTheSoloRace()
	{
		Started();
		Scene.Tap(GameModel.instance.pauseBtn);
		GameObject popup = Object.Instantiate(Resources.Load("Prefabs/ErrorPopup")) as GameObject;
		// The popup is told to return to "ingame", so its OK resumes time and clears the pause set
		// by the tap above.
		ErrorPopup.instance.DisplayError("Oops", "ingame");
		Engine.Run(0.02f);
		Scene.Tap(ErrorPopup.instance.OkButton);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Pause.instance.isGamePaused);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void GroupPauseButtonAsksToQuitAndKeepsTheClock()
	{
		GroupStarted();
		Scene.Tap(GameModel.instance.pauseBtn);
		Engine.Run(0.02f);
		// In a group race the pause button asks to quit instead, and the clock keeps running at
		// timeScale 1.
		Assert.Equal("quitconfirm", CONTROLLER.CurrentPage);
		Assert.Equal(1, Time.timeScale);
		Scene.Tap(QuitConfirm.instance.noBtn);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
	}

	[Fact]
	public void QuitPopupAsksAndLeavesForTheMenu()
	{
		GroupStarted();
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Assert.Equal("quitconfirm", CONTROLLER.CurrentPage);
		Scene.Tap(QuitConfirm.instance.noBtn);
		Assert.Equal("ingame", CONTROLLER.CurrentPage);
		Assert.True(QuitConfirm.instance == null);

		// On the result page the back key opens the quit popup, a second press closes it back to
		// the results, and a third press reopens it.
		GpGameOver.instance.showMe();
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("quitconfirm", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("resultpage", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Engine.Run(0.02f);
		Scene.Tap(QuitConfirm.instance.yesBtn);
		Assert.Contains("disconnectChannel()", Scene.JavaCalls);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RestartAsksAndLoadsAFreshRace()
	{
		Started();
		// isGameOver is set so the test can see the restarted race clear it.
		CONTROLLER.isGameOver = true;
		Scene.Tap(GameModel.instance.pauseBtn);
		Scene.Tap(Pause.instance.pauseBtns[1]);
		Assert.Equal("restartconfirm", CONTROLLER.CurrentPage);
		Engine.PressKey(KeyCode.Escape);
		Assert.Equal("gamepause", CONTROLLER.CurrentPage);
		Scene.Tap(Pause.instance.pauseBtns[1]);
		// Yes restores timeScale 1 and destroys the pause page. Build then creates the Game
		// scene's objects, as Race does after a load, before the fresh race is checked.
		Scene.Tap(RestartConfirm.instance.yesBtn);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Pause.instance == null);
		Scene.Build();
		Assert.False(CONTROLLER.isGameOver);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void ParticlesPlayPerBike()
	{
		Scene.Race();
		// Bikes 1 and 3 carry a second nitro and exhaust emitter. Firing plays both on that bike
		// only, and StopNitro stops them.
		ParticleHandler.instance.FireNitro(1);
		ParticleHandler.instance.FireExhaust(3);
		Assert.True(Scene.Find<ParticleSystem>("Bike1/Nitro1").isPlaying && Scene.Find<ParticleSystem>("Bike1/Nitro").isPlaying);
		Assert.True(Scene.Find<ParticleSystem>("Bike3/Exhaust1").isPlaying && Scene.Find<ParticleSystem>("Bike3/Exhaust").isPlaying);
		Assert.False(Scene.Find<ParticleSystem>("Bike2/Nitro").isPlaying);
		ParticleHandler.instance.StopNitro(1);
		Assert.False(Scene.Find<ParticleSystem>("Bike1/Nitro1").isPlaying);

		ParticleHandler.instance.StartSmoke(2);
		// Smoke works the other way round: StartSmoke(2) makes every bike except bike 2 emit, and
		// StopSmoke switches it off.
		for(int i = 1; i <= 6; i++) Assert.Equal(i != 2, Scene.Find<ParticleEmitter>("Bike" + i + "/Smoke_old").emit);
		ParticleHandler.instance.StopSmoke();
		Assert.False(Scene.Find<ParticleEmitter>("Bike1/Smoke_old").emit);
	}

	[Fact]
	public void BadgeGrowsShrinksAndGoes()
	{
		Scene.Race();
		Scene.Begin();
		Anim badge = Scene.Page<Anim>("Badge");
		// The badge starts at scale 0.01 before it wakes, reaches 1 within 0.6 seconds, shrinks
		// over the next 0.5 seconds and is destroyed by 1.5 seconds.
		badge.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		Scene.Activate();
		badge.SetAndStartAnimationState("perfect");
		Assert.Equal("perfect", badge.toggleBtn.StateName);
		Engine.Run(0.6f);
		Assert.Equal(1f, badge.transform.localScale.x);
		Engine.Run(0.5f);
		Assert.True(badge.transform.localScale.x < 1f);
		Engine.Run(0.4f);
		Assert.True(badge == null);
	}
}
