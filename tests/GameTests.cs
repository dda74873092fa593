/*
 * Tests that drive the game's scenes frame by frame through Engine and check its effects:
 * PlayerPrefs values, static fields, object positions and the lines Engine.Log records for each
 * platform call. Every test class derives from Play, whose constructor puts the engine and the
 * game's statics back to a known start, whose helpers turn clicks, keys and seconds into frames,
 * and whose Dispose fails the test if any logged line starts with "Error". Most tests call Boot
 * first, so they start from the menu that scene 0 leads to, then open other scenes and count
 * logged calls by prefix.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: a clean engine, the game's statics as at start, the scenes
/// of example/ registered. Boot plays scene 0 until the menu is shown. No script may log an error.
/// </summary>
public abstract class Play : System.IDisposable {
	/// <summary>
	/// Statics outlive a test, so each one is set back here; xUnit builds a new instance per test,
	/// so this runs before every test.
	/// </summary>
	protected Play() {
		Engine.Reset();
		Scenes.Register();
		gameConfigs.resetAll();
		// adShownAt starts at -120, two minutes before time zero and past the 30-second
		// AdmobTimer, so the first menu may show an interstitial.
		gameConfigs.adMobsCount = 0; gameConfigs.adShownAt = -120; gameConfigs.AdMobReqDone = true; gameConfigs.sharedSuccess = false;
		MenuPage.currentLevel = 1; MenuPage.showedtimes = 0; MenuPage.lvlscore = 0;
		LoadXML.ForMobile = true;
		WebViewTest.ismoreGamesShowing = false;
		FacebookAndroid.sessionValid = false; FacebookAndroid.permissions.Clear(); PlayGameServices.signedIn = false;
		// Handlers left in these events by an earlier test would fire on the next test's calls, so
		// they are cleared.
		FacebookManager.sessionOpenedEvent = FacebookManager.reauthorizationSucceededEvent = null;
		FacebookManager.shareDialogSucceededEvent = null;
		AdMobAndroidManager.interstitialDismissingScreenEvent = null;
	}

	/// <summary>
	/// xUnit calls Dispose after each test, so a logged error from any script fails the test that
	/// caused it.
	/// </summary>
	public void Dispose() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error")); }

	/// <summary>
	/// Three frames take scene 0 through to the loaded menu; BootTests checks the same steps one
	/// frame and then two frames apart.
	/// </summary>
	protected static void Boot() { Application.LoadLevel(0); Engine.Frame(3); }
	/// <summary>Loads the scene and runs the frame in which its scripts start.</summary>
	protected static void Open(string scene) { Application.LoadLevel(scene); Engine.Frame(2); }
	/// <summary>
	/// Frames run = floor(seconds / Engine.Step) + 1, one more than the truncated quotient, so
	/// frames times the step always exceeds the seconds asked; for a step of 0.25, 1.1 s gives 4 +
	/// 1 = 5 frames.
	/// </summary>
	protected static void Seconds(float seconds) { Engine.Frame((int)(seconds / Engine.Step) + 1); }
	/// <summary>
	/// A prefix match, so "AdMobAndroid" counts every AdMob call while a call with its arguments
	/// counts only that exact call.
	/// </summary>
	protected static int Count(string call) { return Engine.Log.Count(l => l.StartsWith(call)); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Clicks the centre of the button's screen rect, then runs one frame so the click is handled
	/// before the test checks anything.
	/// </summary>
	protected static void Click(string button) {
		var r = Find(button).guiTexture.GetScreenRect();
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame();
	}
	/// <summary>
	/// Renews the hold before every frame; the crouch test renews two keys per frame in the same
	/// way.
	/// </summary>
	protected static void Hold(KeyCode key, int frames) {
		for (int i = 0; i < frames; i++) { Engine.Hold(key); Engine.Frame(); }
	}
	protected static void Press(KeyCode key) { Engine.Press(key); Engine.Frame(); }
}

/// <summary>
/// Checks what the first menu leaves behind: service start-up, defaults in PlayerPrefs and the
/// settings read by LoadXML.
/// </summary>
public class BootTests : Play {
	[Fact]
	public void BootStartsTheServicesWritesTheDefaultsAndLoadsTheMenu() {
		Application.LoadLevel(0);
		Engine.Frame();
		// LoadingBg is taken after the first frame, before the menu replaces scene 0; its
		// pixelInset is checked once the menu is up.
		var loadingBg = Find("LoadingBg").guiTexture;
		Engine.Frame(2);
		Assert.Equal(new Rect(0, 0, 1280, 720), loadingBg.pixelInset);
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.NotNull(Find("gameConfigs"));
		// Each service is started exactly once during boot.
		foreach (var service in new[] { "FacebookAndroid.init", "AdMobAndroid.init", "ChartboostAndroid.init", "RateMe.setRemindMeDelay", "FlurryAndroid.onStartSession" })
			Assert.Equal(1, Count(service));
		Assert.Equal("false", PlayerPrefs.GetString(GameEnums.NoAdsDone));
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void StoredValuesAreKept() {
		PlayerPrefs.SetString(GameEnums.NoAdsDone, "true");
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 5);
		Boot();
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.NoAdsDone));
		Assert.Equal(5, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void NotMobileStartsNoServiceAndRunsNoAction() {
		LoadXML.ForMobile = false;
		Boot();
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.Equal(0, Count("AdMobAndroid") + Count("FacebookAndroid") + Count("FlurryAndroid"));
		Assert.Contains("runActions..You Don't Have Mobile..?", Engine.Log);
	}

	[Fact]
	public void SettingsAreReadFromLoadXml() {
		Assert.Equal("ADMOB_ID", LoadXML.ADMOB_ID);
		Assert.Equal(30, LoadXML.AdmobTimer);
		Assert.Equal(3, LoadXML.AdmobMaxReq);
		Assert.Equal(new[] { "Admob", "Chartboost" }, LoadXML.MENUfs);
		Assert.Equal(new[] { "Admob", "Rate", "Promo" }, LoadXML.LEVELCOMPLETEfs);
	}
}

public class ActionTests : Play {
	[Fact]
	public void TheMenuCountsItsShowingAndRunsItsActions() {
		Boot();
		Assert.Equal(1, MenuPage.showedtimes);
		Assert.Equal(1, Count("FlurryAndroid.logEvent(Menu)"));
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
		Open("MenuPage");
		Assert.Equal(2, MenuPage.showedtimes);
	}

	[Fact]
	public void AdMobShowsAtMostOncePerTimer() {
		Boot();
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page, 1);
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
		Seconds(LoadXML.AdmobTimer - 1);
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page, 1);
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
		Seconds(1.1f);
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page, 1);
		Assert.Equal(2, Count("AdMobAndroid.displayInterstital"));
	}

	[Fact]
	public void ChartboostTakesOverOnceMoreThanAdmobMaxReqShowsWereAsked() {
		Boot();
		gameConfigs.adMobsCount = LoadXML.AdmobMaxReq + 1;
		float shownAt = gameConfigs.adShownAt;
		Seconds(LoadXML.AdmobTimer + .1f);
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page, 1);
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
		Assert.Equal(1, Count("ChartboostAndroid.showInterstitial"));
		Assert.Equal(shownAt, gameConfigs.adShownAt);
	}

	[Fact]
	public void TheChartboostActionWaitsForTheThirdMenuAndNoAdsStopsEveryAd() {
		Boot();
		Open("MenuPage");
		Assert.Equal(0, Count("ChartboostAndroid.showInterstitial"));
		Open("MenuPage");
		Assert.Equal(1, Count("ChartboostAndroid.showInterstitial"));
		PlayerPrefs.SetString(GameEnums.NoAdsDone, "true");
		Seconds(LoadXML.AdmobTimer + .1f);
		Open("MenuPage");
		Assert.Equal(1, Count("ChartboostAndroid.showInterstitial"));
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
	}

	[Fact]
	public void RatePromoAndUnknownPages() {
		Boot();
		gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page, 3);
		Assert.Equal(1, Count("RateMe.askToRate"));
		Assert.NotNull(Find("PromoSet(Clone)"));
		gameConfigs.mee.runActions("Shop", 4);
		Assert.Equal(1, Count("FlurryAndroid.logEvent(Action_Shop_4)"));
		Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
	}

	[Fact]
	public void ADismissedInterstitialAsksForANewOneAndRequestsAgainTenSecondsLater() {
		Boot();
		AdMobAndroidManager.interstitialDismissingScreenEvent();
		Assert.Equal(2, Count("AdMobAndroid.requestInterstital"));
		Assert.False(gameConfigs.AdMobReqDone);
		Seconds(9);
		Assert.False(gameConfigs.AdMobReqDone);
		Seconds(1.1f);
		Assert.True(gameConfigs.AdMobReqDone);
	}
}

public class LinkTests : Play {
	[Fact]
	public void TheBackKeyClosesMoreGamesElseOpensTheExitPage() {
		Boot();
		Press(KeyCode.Escape);
		Assert.Equal(1, Count("Application.OpenURL(" + LoadXML.exitLink));
		gameConfigs.moreGames();
		Assert.True(WebViewTest.ismoreGamesShowing);
		Press(KeyCode.Escape);
		Assert.False(WebViewTest.ismoreGamesShowing);
		Assert.Equal(1, Count("Application.OpenURL(" + LoadXML.exitLink));
	}

	[Fact]
	public void EachLinkOpensOnceUntilResetAll() {
		Boot();
		System.Action[] links = { gameConfigs.rateUs, gameConfigs.buyPro, gameConfigs.promoUs, gameConfigs.moreGames };
		foreach (var open in links) { open(); open(); }
		Assert.Equal(4, Count("Application.OpenURL"));
		gameConfigs.resetAll();
		foreach (var open in links) open();
		Assert.Equal(8, Count("Application.OpenURL"));
	}

	[Fact]
	public void FacebookSharingAsksForEachPermissionAsTheSessionAnswers() {
		Boot();
		Open("LevelComplete");
		Seconds(1.2f);
		Click("Fb");
		Click("Fb");
		Assert.Equal(1, Count("FacebookAndroid.loginWithReadPermissions(email)"));
		FacebookAndroid.sessionValid = true;
		FacebookManager.sessionOpenedEvent();
		Assert.Null(FacebookManager.sessionOpenedEvent);
		Assert.Equal(1, Count("FacebookAndroid.reauthorizeWithPublishPermissions(publish_actions"));
		FacebookAndroid.permissions.Add("publish_actions");
		FacebookManager.reauthorizationSucceededEvent();
		Assert.Equal(1, Count("Facebook.postMessageWithLinkAndLinkToImage(Be a Pilot, FLY NOW! , https://play.google.com/store/apps/details?id=com.timuzsolutions.airplanesimulator3d"));
		FacebookManager.shareDialogSucceededEvent(new Dictionary<string, object>());
		Assert.True(gameConfigs.sharedSuccess);
	}
}

public class PageTests : Play {
	[Fact]
	public void LevelCompleteBanksAdvancesSubmitsAndSlidesIn() {
		Boot();
		PlayerPrefs.SetInt(GameEnums.Totalscore, 400);
		MenuPage.lvlscore = 120;
		Open("LevelComplete");
		Assert.Equal(520, PlayerPrefs.GetInt(GameEnums.Totalscore));
		Assert.Equal(2, MenuPage.currentLevel);
		Assert.Equal(2, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(1, Count("PlayGameServices.submitScore(LEADERBOARD_ID, 520)"));
		Assert.Equal(2, Count("PlayGameServices.unlockAchievement"));
		Assert.Equal(0, Count("RateMe.askToRate"));
		Assert.True(float.IsInfinity(Engine.Labels[0].rect.x));
		Assert.Equal(new Rect(-128, -64, 256, 128), Find("NextBtn").guiTexture.pixelInset);
		Assert.Equal(new Rect(-640, -360, 1280, 720), Find("Bg").guiTexture.pixelInset);
		Seconds(0.6f);
		Assert.Equal(1, Count("FlurryAndroid.logEvent(LevelComplete 2)"));
		Seconds(1.5f);
		Assert.Equal(0, Find("menuup").transform.position.y, 2);
		Assert.Equal(("120", 32f), (Engine.Labels[0].text, Engine.Labels[0].rect.x));
		Assert.NotEqual(0, Find("LeftFan").transform.eulerAngles.z);
		// The plane's texture offset is tied to the clock as Time.time * 10, so the check reads
		// Time.time at the same moment.
		Assert.Equal(Time.time * 10, Find("Plane").renderer.material.mainTextureOffset.x);
		Click("NextBtn");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void UnlocksOnlyUpwardAndAsksToRateAtLevelSeven() {
		Boot();
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, 9);
		MenuPage.currentLevel = 6;
		Open("LevelComplete");
		Assert.Equal(9, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(1, Count("RateMe.askToRate(com.timuzsolutions.airplanesimulator3d, Please rate"));
		Open("LevelComplete");
		Assert.Equal(1, Count("RateMe.askToRate(com.timuzsolutions.airplanesimulator3d, Please rate"));
	}

	[Fact]
	public void LevelCompleteButtons() {
		Boot();
		Open("LevelComplete");
		Seconds(1.2f);
		Click("Achivement");
		Click("LeaderBoard");
		Assert.Equal(2, Count("PlayGameServices.authenticate"));
		PlayGameServices.signedIn = true;
		Click("Achivement");
		Click("LeaderBoard");
		Assert.Equal(1, Count("PlayGameServices.showAchievements"));
		Assert.Equal(1, Count("PlayGameServices.showLeaderboard(LEADERBOARD_ID, GPGLeaderboardTimeScopeAllTime)"));
		Click("RetryBtn");
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(1, MenuPage.currentLevel);
		Open("LevelComplete");
		Seconds(1.2f);
		Click("HomeBtn");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFailedBanksWithoutAdvancingAndRetriesThroughLoading() {
		Boot();
		PlayerPrefs.SetInt(GameEnums.Totalscore, 990);
		MenuPage.lvlscore = 10;
		MenuPage.currentLevel = 3;
		Open("LevelFailed");
		Assert.Equal(1000, PlayerPrefs.GetInt(GameEnums.Totalscore));
		Assert.Equal(3, MenuPage.currentLevel);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(0, Count("PlayGameServices.submitScore"));
		Assert.Equal(3, Count("PlayGameServices.unlockAchievement"));
		Assert.Equal(new Rect(-128, -64, 256, 128), Find("RetryBtn").guiTexture.pixelInset);
		Seconds(1.2f);
		Assert.Equal(1, Count("FlurryAndroid.logEvent(LevelFail 3)"));
		Click("Fb");
		Assert.Equal(1, Count("FacebookAndroid.loginWithReadPermissions"));
		Click("Achivement");
		Click("LeaderBoard");
		Assert.Equal(2, Count("PlayGameServices.authenticate"));
		Click("RetryBtn");
		Assert.Equal("Loading", Application.loadedLevelName);
		Seconds(4.1f);
		Assert.Equal("level3", Application.loadedLevelName);
		Open("LevelFailed");
		Seconds(1.2f);
		Click("HomeBtn");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCyclesTheCaptionFadesAndLoadsTheNamedLevel() {
		Boot();
		Loading.levelName = "level2";
		Open("Loading");
		Assert.Equal(0, Find("timuzlogo").renderer.material.color.a);
		var texts = new List<string>();
		for (int i = 0; i < 4; i++) { Seconds(0.5f); texts.Add(Find("LoadingText").GetComponent<TextMesh>().text); }
		Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading." }, texts);
		Assert.Equal(0, Find("plystore").renderer.material.color.a);
		Assert.NotEqual(0, Find("LoadingTurner").transform.eulerAngles.z);
		Seconds(1.9f);
		Assert.True(Find("timuzlogo").renderer.material.color.a > .99f);
		Seconds(0.1f);
		Assert.Equal("level2", Application.loadedLevelName);
	}
}

public class PauseTests : Play {
	/// <summary>
	/// The panel takes about one second to slide in: time still runs at 0.9 s and is frozen at 1.1
	/// s. Close, Retry and Home each leave timeScale at 1, even when pressed mid-slide or after a
	/// second pause click.
	/// </summary>
	[Fact]
	public void PauseSlidesInThenFreezesAndCloseResumes() {
		Boot();
		MenuPage.currentLevel = 2;
		Open("level2");
		Assert.Equal(new Rect(-128, -64, 256, 128), Find("CloseBtn").guiTexture.pixelInset);
		Click("PausePageBtn");
		Seconds(0.9f);
		Assert.Equal(1, Time.timeScale);
		Seconds(0.2f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Find("pauseup").transform.position.y, 2);
		Click("CloseBtn");
		Assert.Equal(1, Time.timeScale);
		Seconds(1.2f);
		Assert.Equal(1, Find("pauseup").transform.position.y, 2);
		Click("PausePageBtn");
		Seconds(0.5f);
		Click("CloseBtn");
		Seconds(1.2f);
		Assert.Equal(1, Time.timeScale);
		Click("PausePageBtn");
		Seconds(1.2f);
		Click("PausePageBtn");
		Click("CloseBtn");
		Seconds(1.2f);
		Assert.Equal(1, Time.timeScale);
		Click("PausePageBtn");
		Seconds(1.2f);
		Click("RetryBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Count("Loaded level2"));
		Click("PausePageBtn");
		Seconds(1.2f);
		Click("HomeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void OnLevelOneTheHelpFreezesTimeAndPauseWaitsForCloseHelp() {
		Boot();
		Open("level1");
		Assert.Equal(0, Time.timeScale);
		Click("PausePageBtn");
		Click("CloseHelp");
		Assert.Equal(1, Time.timeScale);
		Seconds(1.2f);
		Assert.Equal(1, Find("pauseup").transform.position.y, 2);
		Click("PausePageBtn");
		Seconds(1.2f);
		Assert.Equal(0, Find("pauseup").transform.position.y, 2);
	}
}

public class KeyTests : Play {
	/// <summary>
	/// The base constructor runs first, so every key test starts from a fresh engine at level2.
	/// </summary>
	public KeyTests() { MenuPage.currentLevel = 2; Boot(); Open("level2"); }

	[Fact]
	public void LightingKeysSetTheShaderMethods() {
		var material = Find("LightingObject").renderer.material;
		Press(KeyCode.X);
		Assert.Equal(2, material.GetFloat("g_diffuseMethod"));
		Press(KeyCode.Z);
		Assert.Equal(0, material.GetFloat("g_diffuseMethod"));
		foreach (var (key, method) in new[] { (KeyCode.C, 3f), (KeyCode.V, 4f), (KeyCode.B, 5f) }) {
			Press(key);
			Assert.Equal(method, material.GetFloat("g_specularMethod"));
		}
	}

	[Fact]
	public void ShadowKeysKeepTheOpacityWithinZeroAndOneAndMoveTheLight() {
		var material = Find("ShadowObject").renderer.material;
		Hold(KeyCode.N, 90);
		Assert.Equal(0, material.GetFloat("_Opacity"));
		Hold(KeyCode.M, 30);
		Assert.Equal(.25f, material.GetFloat("_Opacity"), 3);
		Hold(KeyCode.M, 120);
		Assert.Equal(1, material.GetFloat("_Opacity"));
		Hold(KeyCode.V, 60);
		Assert.Equal(-8, Find("Light").transform.position.x, 3);
		Hold(KeyCode.B, 30);
		Assert.Equal(-4, Find("Light").transform.position.x, 3);
	}

	[Fact]
	public void NumberKeysLoadTheFirstFiveScenes() {
		string[] scenes = { "Boot", "MenuPage", "Loading", "level1", "LevelComplete" };
		for (int i = 0; i < 5; i++) {
			Open("level2");
			Press(KeyCode.Alpha1 + i);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
	}

	[Fact]
	public void ArrowKeysMoveAndJLIKRotate() {
		Hold(KeyCode.RightArrow, 60);
		Hold(KeyCode.UpArrow, 30);
		Assert.Equal(5, Find("MoveAlongSide").transform.position.x, 3);
		Assert.Equal(2.5f, Find("MoveAlongSide").transform.position.y, 3);
		var plane = Find("RotatePlane").transform;
		Hold(KeyCode.J, 60);
		Hold(KeyCode.I, 30);
		Assert.Equal(90, plane.eulerAngles.x, 2);
		Assert.Equal(45, plane.eulerAngles.z, 2);
		Hold(KeyCode.L, 60);
		Hold(KeyCode.K, 30);
		Assert.Equal(0, plane.eulerAngles.x % 360, 2);
	}

	[Fact]
	public void SpaceJumpsOncePerPressAndControlCrouches() {
		var player = Find("Player").transform;
		Press(KeyCode.Space);
		Engine.Frame(10);
		Assert.Equal(2, player.position.y);
		Hold(KeyCode.RightArrow, 60);
		Assert.Equal(10, player.position.x, 3);
		for (int i = 0; i < 60; i++) { Engine.Hold(KeyCode.LeftControl); Engine.Hold(KeyCode.LeftArrow); Engine.Frame(); }
		Assert.Equal(10 - 3.6f, player.position.x, 3);
	}

	[Fact]
	public void OnlyThePlayerEnteringTheRestarterReloadsTheScene() {
		Engine.Trigger(Find("Restarter"), Find("Restarter"));
		Engine.Frame();
		Assert.Equal(1, Count("Loaded level2"));
		Engine.Trigger(Find("Restarter"), Find("Player"));
		Engine.Frame();
		Assert.Equal(2, Count("Loaded level2"));
	}
}
