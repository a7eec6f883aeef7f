/*
 * Drives the game through the Play helpers and checks what the player would see, hear and feel.
 * Each test starts a fresh app, feeds Host touches, key presses and 1/60 s frames, then checks
 * scene objects, PlayerPrefs, the labels Host draws and the lines the game writes to output. Tap
 * is a 0.05 s hold plus a 0.05 s wait, and Hold uses finger 0. The Wait lengths put each assert
 * after the animation or countdown it checks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the design's list, played as the Player plays it.
public class JobTests : Play
{
	[Fact]
	public void StartShowsTheMenuWithTheDevicesWinningScore()
	{
		Start();
		Assert.True(game.mainMenuView.mainMenu.activeSelf);
		Assert.True(game.mainMenuView.moreButton.gameObject.activeSelf);
		Assert.Equal(new[] { "6" }, Labels);
		// Start again resets the screen size, prefs and statics, so the label reflects only the
		// 768x1024 device.
		Start(768, 1024);
		Assert.Equal(new[] { "15" }, Labels);
	}

	[Fact]
	public void WinningScoreChangesByTapAndFasterByHoldWithinLimits()
	{
		Start();
		// Both buttons sit at y 630: x 470 raises the winning score and x 170 lowers it, with one
		// click sound per step.
		Tap(470, 630);
		Assert.Equal(7, game.mainMenuView.GetTargetRounds());
		Assert.Equal(1, Count("sound: click 1"));
		Tap(170, 630);
		Assert.Equal(6, game.mainMenuView.GetTargetRounds());
		Assert.Equal(2, Count("sound: click 1"));
		Hold(470, 630, 8.0f);
		Assert.Equal(99, game.mainMenuView.GetTargetRounds());
		// Holding raises 6 to the limit 99, which is 93 steps and so 93 more clicks; no click is
		// counted past the limit.
		Assert.Equal(2 + 93, Count("sound: click 1"));
		Hold(170, 630, 8.0f);
		Assert.Equal(1, game.mainMenuView.GetTargetRounds());
		// From 99 down to the floor of 1 is 98 steps, so 98 more clicks.
		Assert.Equal(2 + 93 + 98, Count("sound: click 1"));
	}

	[Fact]
	public void VibrationToggleIsSavedShownAndFelt()
	{
		Start();
		Tap(120, 130);
		// The GetInt defaults are the opposite of the expected values, so a missing key fails the
		// assert.
		Assert.Equal(0, PlayerPrefs.GetInt("OptionsVibration", 1));
		Assert.Equal("vibration-off", game.mainMenuView.vibrationButton.material.mainTexture.name);
		Assert.Equal(0, Count("vibrate"));
		Tap(120, 130);
		Assert.Equal(1, PlayerPrefs.GetInt("OptionsVibration", 0));
		Assert.Equal("vibration-on", game.mainMenuView.vibrationButton.material.mainTexture.name);
		// Turning vibration back on vibrates once; turning it off did not.
		Assert.Equal(1, Count("vibrate"));
	}

	[Fact]
	public void SoundsToggleIsSavedAndSilencesTheGame()
	{
		Start(iTutorial: false);
		Tap(520, 130);
		Assert.Equal(0, PlayerPrefs.GetInt("OptionsSound", 1));
		Assert.Equal("sounds-off", game.mainMenuView.soundsButton.material.mainTexture.name);
		ToGame();
		Flick(1, 170, 480, 200, 560);
		Wait(1.0f);
		Assert.Equal(3, game.gateRed.GetScore());
		// No output line contains "sound:", not even the goal that scored 3.
		Assert.DoesNotContain("sound:", output.ToString());
	}

	[Fact]
	public void MoreGamesOpensFromTheMenuAndTheEndOfRound()
	{
		Start(iTutorial: false);
		Tap(320, 330);
		Assert.Equal(1, Count("ad: chartboost more apps"));
		WinRound();
		// At the end of a round the more-games button is at (320, 230), and using it leaves the
		// end-of-level menu open.
		Tap(320, 230);
		Assert.Equal(2, Count("ad: chartboost more apps"));
		Assert.True(game.endGameView.endOfLevelMenu.activeSelf);
	}

	[Fact]
	public void PlayShowsTheTutorialTheFirstTimeOnly()
	{
		Start();
		// The first Play starts the menu's outro; after 1 s the tutorial is up, and after 4 more
		// its label and one tutorial puck show.
		Tap(320, 480);
		Assert.True(game.mainMenuView.mainMenu.GetComponent<Animation>().IsPlaying("outro"));
		Wait(1.0f);
		Assert.True(game.tutorialView.tutorial.activeSelf);
		Wait(4.0f);
		Assert.Contains("PROTECT YOUR GATES!", Labels);
		Assert.Single(Pucks);
		Wait(5.5f);
		Assert.True(game.goView.Go123.activeSelf);
		Assert.False(MainController.IsTutorialEnabled());
		// Loading the scene without Start keeps the statics, so the cleared tutorial flag holds
		// and Play reaches the countdown in 1.1 s.
		game = Scene.Load();
		Wait(0.1f);
		Tap(320, 480);
		Wait(1.1f);
		Assert.True(game.goView.Go123.activeSelf);
	}

	[Fact]
	public void CountdownSoundsTurnsOnScorePadsThenStartsTheGame()
	{
		Start(iTutorial: false);
		Tap(320, 480);
		Wait(1.1f);
		Assert.True(game.goView.Go123.activeSelf);
		Assert.Equal(1, Count("sound: countdown 1"));
		// During the countdown the red score pad and every blue scoreboard digit are on, but no
		// puck exists until about 3.1 s later.
		Assert.True(game.gateRed.scorePad.gameObject.activeSelf && game.gateBlue.scoreBoard.All(d => d.gameObject.activeSelf));
		Assert.Empty(Pucks);
		Wait(3.1f);
		Assert.True(game.inGameView.appQuitButton.activeSelf);
		Assert.Single(Pucks);
	}

	[Fact]
	public void FingerGrabsWithGlowAndFlicksWithCappedForce()
	{
		Start(iTutorial: false);
		ToGame();
		GameObject lPuck = Pucks.Single();
		Assert.Equal(new Vector3(-1.5f, 0.3f, 0), lPuck.transform.position);
		// Finger 1 grabs the puck at screen (170, 480), which is world (-1.5, 0) at 100 px per
		// unit from the centre (320, 480).
		Host.Touch(1, 170, 480);
		Wait(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("FingerGlow"));
		Host.Touch(1, 100, 560);
		Wait(0.05f);
		Host.Lift(1);
		Wait(1.0f / 60.0f);
		// The drag is 70 px left and 80 px down in 3 frames; the test expects exactly 7.5 to three
		// places.
		Assert.Equal(7.5f, lPuck.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.Empty(GameObject.FindGameObjectsWithTag("FingerGlow"));
		Wait(1.0f);
		Assert.Equal(1, Count("sound: wall-hit 0.3"));
	}

	[Fact]
	public void GoalScoresForTheOtherPlayerOnceThreeForAFlamingPuck()
	{
		Start(iTutorial: false);
		ToGame();
		Flick(1, 170, 480, 200, 560);
		Wait(1.0f);
		// The first goal adds 3; with that score the first digit is hidden and the second digit's
		// texture offset is 0.3.
		Assert.Equal(3, game.gateRed.GetScore());
		Assert.Equal(1, Count("sound: goal 1"));
		Assert.Equal(1, Count("vibrate"));
		Assert.True(game.gateRed.scoreGlow.material.color.a > 0.1f);
		Assert.Equal(1, game.gateRed.sparcles[0].particleCount);
		Assert.False(game.gateRed.scoreBoard[0].enabled);
		Assert.Equal(0.3f, game.gateRed.scoreBoard[1].material.mainTextureOffset.x, 3);
		Wait(1.0f);
		Assert.Equal("Puck", Pucks.Single().tag);
		Score();
		// The next goal, with a puck tagged "Puck", adds 1, reaching 4, while blue's score stays
		// 0.
		Assert.Equal(4, game.gateRed.GetScore());
		Assert.Equal(0, game.gateBlue.GetScore());
	}

	[Fact]
	public void WinShowsTheWinnerThenMatchWinsThatAddUp()
	{
		Start(iTutorial: false);
		// A 3 s hold on the minus button lowers the winning score far enough that one goal ends
		// the round.
		Hold(170, 630, 3.0f);
		ToGame();
		Score();
		Assert.True(game.winnerView.blueTrophy.activeSelf && !game.winnerView.redTrophy.activeSelf);
		Assert.Equal(1, Count("sound: winner 1"));
		Wait(3.1f);
		// Two match-win labels, at angles 0 and 180, show 0 to 0 first and update to 1 to 0 after
		// 1.5 s more.
		Assert.Equal(new[] { "0", "0" }, Labels);
		Assert.Equal(new[] { 0.0f, 180.0f }, Host.labels.Select(l => l.angle));
		Wait(1.5f);
		Assert.Equal(new[] { "1", "0" }, Labels);
		// Replay resets red's score to 0, and a second win brings the count to 2.
		Tap(320, 530);
		Wait(1.1f);
		Assert.True(game.goView.Go123.activeSelf);
		Assert.Equal(0, game.gateRed.GetScore());
		Wait(3.1f);
		Score();
		Wait(4.6f);
		Assert.Equal(new[] { "2", "0" }, Labels);
	}

	[Fact]
	public void EndOfRoundShowsAnAdAndLeadsToTheMenu()
	{
		Start(iTutorial: false);
		WinRound();
		Assert.Equal(1, Count("ad: chartboost interstitial"));
		// Escape and the button at (320, 380) each lead from the end of round back to the menu.
		Host.PressKey(KeyCode.Escape);
		Wait(1.1f);
		Assert.True(game.mainMenuView.mainMenu.activeSelf);
		Wait(1.0f);
		WinRound();
		Tap(320, 380);
		Wait(1.1f);
		Assert.True(game.mainMenuView.mainMenu.activeSelf);
	}

	[Fact]
	public void HoldingTheQuitButtonLeavesLettingGoRewinds()
	{
		Start(iTutorial: false);
		ToGame();
		Animation lButton = game.inGameView.appQuitButton.GetComponent<Animation>();
		Host.Touch(1, 170, 480);
		Wait(0.1f);
		// Finger 0 holds the quit button while finger 1 holds the puck; the quit touch adds no
		// glow.
		Host.Touch(0, 590, 50);
		Wait(1.0f);
		Assert.Single(GameObject.FindGameObjectsWithTag("FingerGlow"));
		Host.Lift(0);
		Host.Lift(1);
		Wait(0.1f);
		Assert.False(lButton.isPlaying);
		// Letting go before the hold finishes stops the animation and rewinds it to 0.
		Assert.Equal(0.0f, lButton["hold"].time);
		Host.Touch(2, 590, 50);
		// A 2.1 s hold completes the quit, returns to the menu and logs the completion once.
		Wait(2.1f);
		Assert.True(game.mainMenuView.mainMenu.activeSelf);
		Assert.Equal(1, Count("flurry: InGame_QuitComplete"));
	}

	[Fact]
	public void BackKeyOnTheMenuQuits()
	{
		Start();
		Host.PressKey(KeyCode.Escape);
		Wait(0.05f);
		Assert.True(Host.quit);
		Assert.Equal(1, Count("quit"));
	}

	private AdWrapper Wrapper(string iChartboost, string iInterstitial, bool iFullscreen)
	{
		// Restart clears the static created flag so a second AdWrapper is accepted. The object
		// stays inactive while its fields are set, so Unity runs the component's Awake only after
		// activation, when the IDs are in place.
		Restart();
		GameObject lObject = new GameObject("Ads");
		lObject.SetActive(false);
		AdWrapper lAds = lObject.AddComponent<AdWrapper>();
		lAds.kChartboostAndroidAppID = iChartboost;
		lAds.kAdMobInterstitialAndroidID = iInterstitial;
		lAds.hasFullscreenBanner = iFullscreen;
		lObject.SetActive(true);
		return lAds;
	}

	[Fact]
	public void AdsFallBackFromChartboostToAdMob()
	{
		Start();
		// With no Chartboost ID, more-apps is not loaded and each ShowBanner shows an AdMob
		// interstitial and returns true.
		AdWrapper lAds = Wrapper("", "interstitial", true);
		Assert.False(lAds.IsMoreAppLoaded());
		Assert.True(lAds.ShowBanner());
		Assert.True(lAds.ShowBanner());
		Assert.Equal(2, Count("ad: admob interstitial"));
		// With no IDs and no fullscreen banner, no top banner is requested at creation. After a
		// banner ID is set, the first ShowBanner requests it and returns false, and the second
		// returns true.
		lAds = Wrapper("", "", false);
		Assert.Equal(0, Count("ad: admob banner top"));
		lAds.kAdMobBannerAndroidID = "banner";
		Assert.False(lAds.ShowBanner());
		Assert.Equal(1, Count("ad: admob banner top"));
		Assert.True(lAds.ShowBanner());
	}

	[Fact]
	public void FlurryLogsEachScreenAndButton()
	{
		Start();
		Tap(320, 480);
		Wait(1.1f);
		// Only lines starting with "flurry:" are kept, in output order, so the order of the three
		// events is checked too.
		string[] lEvents = output.ToString().Split('\n').Where(l => l.StartsWith("flurry:")).ToArray();
		Assert.Equal(new[] { "flurry: Enter_Main", "flurry: MainMenu_PlayClick", "flurry: Enter_Tutorial" }, lEvents);
	}

	/// <summary>
	/// Each row gives a screen size with its expected camera size, red and blue gate z and
	/// background width, compared to two decimal places.
	/// </summary>
	[Theory]
	[InlineData(640, 960, 4.8f, 4.5f, -4.5f, 6.4f)]
	[InlineData(640, 1136, 5.647f, 5.294f, -5.29f, 5.44f)]
	[InlineData(768, 1024, 4.267f, 4.0f, -4.0f, 7.2f)]
	public void ScreenFixesFitTheDevice(int iWidth, int iHeight, float iCameraSize, float iRedZ, float iBlueZ, float iBackgroundWidth)
	{
		Start(iWidth, iHeight);
		Assert.Equal(iCameraSize, game.mainCamera.orthographicSize, 2);
		Assert.Equal(iRedZ, game.gateRed.transform.position.z, 2);
		Assert.Equal(iBlueZ, game.gateBlue.transform.position.z, 2);
		Assert.Equal(iBackgroundWidth, game.mainMenuView.background.transform.localScale.x, 2);
	}

	[Fact]
	public void ModelsAreAttachedWithAnimationAndController()
	{
		Start();
		Assert.True(game.board.GetComponentsInChildren<Animation>().Single().IsPlaying("shine"));
		Assert.Equal("LogoController", game.mainMenuView.mainMenu.GetComponentsInChildren<Animator>().Single().runtimeAnimatorController.name);
	}

	[Fact]
	public void InstanceManagerReusesReturnedInstancesPerPrefab()
	{
		Start();
		InstanceManager lPool = InstanceManager.Instance();
		InstanceData lFirst = lPool.GetInstance(game.inGameView.fingerGlowPrefab);
		lPool.PutInstance(lFirst);
		// While pooled, the instance is both inactive and unrendered.
		Assert.False(lFirst.go.activeSelf || lFirst.go.GetComponent<Renderer>().enabled);
		InstanceData lAgain = lPool.GetInstance(game.inGameView.fingerGlowPrefab);
		Assert.Same(lFirst.go, lAgain.go);
		Assert.True(lAgain.go.activeSelf && lAgain.go.GetComponent<Renderer>().enabled);
		// Instances of a different prefab get a different id.
		Assert.NotEqual(lFirst.id, lPool.GetInstance(game.tutorialView.tutorialPuckPrefab).id);
	}

	[Fact]
	public void SettingsDefaultOnAndAreSaved()
	{
		Start();
		Assert.True(ApplicationSettings.IsSoundsEnabled() && ApplicationSettings.IsMusicEnabled() && ApplicationSettings.IsVibrationEnabled());
		ApplicationSettings.SetMusicEnabled(false);
		// Restart only clears the loaded flag, and the prefs survive, so the reload reads the
		// saved music-off value.
		Restart();
		Assert.False(ApplicationSettings.IsMusicEnabled());
		Assert.True(ApplicationSettings.IsSoundsEnabled());
	}

	[Fact]
	public void EditorMouseActsAsFingerZeroAndRightClickTakesAScreenshot()
	{
		Start(iTutorial: false);
		ToGame();
		Host.isEditor = true;
		Host.SetMouse(170, 480, true, false);
		Wait(0.1f);
		// In editor mode the left mouse button acts as finger 0 and attaches the puck under it.
		Assert.Equal(Pucks.Single(), game.GetComponent<FingerManager>().fingersData[0].attachedGO);
		Host.SetMouse(170, 480, false, true);
		Wait(0.05f);
		Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("screenshot: 640_"));
	}

	[Fact]
	public void LabelsSitBetweenTheirNodesScaledForTheScreen()
	{
		Start(1280, 1920);
		Host.Label lRounds = Host.labels.Single();
		Assert.Equal(new[] { 640, 660, 96 }, new[] { Mathf.RoundToInt(lRounds.center.x), Mathf.RoundToInt(lRounds.center.y), lRounds.fontSize });
		LabelView lLabel = new LabelView();
		lLabel.topLeftNode = game.mainMenuView.roundsLabel.topLeftNode;
		lLabel.bottomRightNode = game.mainMenuView.roundsLabel.bottomRightNode;
		lLabel.font = Host.Font("test", 20);
		lLabel.sizeMultiplier = 1.5f;
		// The font size scales as 20 × 1.5 × 2.0 = 60, and the rect is the same one the menu's
		// rounds label gets between the same nodes.
		lLabel.OnGUI(game.guiCamera, 2.0f, "x");
		Assert.Equal(60, Host.labels.Last().fontSize);
		Assert.Equal(lRounds.rect, Host.labels.Last().rect);
	}
}
