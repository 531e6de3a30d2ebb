/*
 * Each test seeds PlayerPrefs, launches the scene through the Play base class, drives it with
 * typed commands or direct manager calls, then checks manager state, saved prefs, reported
 * achievements or console output. Helmet level and number decide stats, prices and shop sprites;
 * coroutines move money in decimal steps; thresholds decide achievements; the saved purchase flag
 * and the connection check decide ads. The base class's Dispose also fails any test that logged
 * engine errors.
 */
using System.Collections.Generic;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// Levels 0 to 4 are valid for Heavy; -1 and 5 fall back to gravity 7, no size bonus, price 0
	/// and no sprite. Level 4 is the max, so it costs 0 and sets HeavyHelmetMaxed.
	/// </summary>
	[Theory]
	[InlineData(-1, 7, 0, 0, null)]
	[InlineData(0, 7, 0, 250, null)]
	[InlineData(1, 9, 10, 500, "Heavy1")]
	[InlineData(4, 12, 40, 0, "Heavy4")]
	[InlineData(5, 7, 0, 0, null)]
	public void helmetStatsAndPricesFollowTheLevel(int level, int gravity, int size, int price, string sprite)
	{
		// Helmet number 3 selects Heavy, so the current helmet is the one whose level was seeded.
		seed("int HeavyLevel " + level, "int currentHelmetNumber 3");
		launch();
		Assert.Equal("Heavy", helmet.helmetName);
		Assert.Equal(gravity, helmet.gravityScale);
		Assert.Equal(size, helmet.sizeIncrease);
		Assert.Equal(price, helmet.price);
		Assert.Equal(sprite, helmet.sprite?.name);
		Assert.Equal(level == 4 ? 1 : 0, PlayerPrefs.GetInt("HeavyHelmetMaxed"));
		// downGrade lowers only the in-game level (level 1 plays as 0), and the saved HeavyLevel
		// keeps its value; reset restores the in-game level from it.
		helmet.downGrade();
		Assert.Equal(level - 1, helmet.inGameLevel);
		Assert.Equal(level, PlayerPrefs.GetInt("HeavyLevel"));
		helmet.reset();
		Assert.Equal(level, helmet.inGameLevel);
	}

	/// <summary>
	/// Numbers 1 to 5 map to the five helmets in order; 9 is outside that range and gives Base.
	/// </summary>
	[Theory]
	[InlineData(1, "Base")]
	[InlineData(2, "Gold")]
	[InlineData(3, "Heavy")]
	[InlineData(4, "Speed")]
	[InlineData(5, "Antigrav")]
	[InlineData(9, "Base")]
	public void theSavedHelmetNumberPicksTheHelmet(int number, string name)
	{
		seed("int currentHelmetNumber " + number);
		launch();
		Assert.Equal(name, helmet.helmetName);
		Assert.Equal(name, HelmetManager.instance.getHelmetFromNumber(number).helmetName);
	}

	[Fact]
	public void helmetBonusesApplyInPlay()
	{
		// Gold level 1 makes a single coin worth 12 in run money.
		seed("int GoldLevel 1", "int currentHelmetNumber 2");
		startRun();
		run("hit Coin");
		Assert.Equal(12, MoneyManager.instance.runMoney);
		// seed unloads the running scene, so the next startRun launches fresh with the Heavy
		// helmet.
		seed("int HeavyLevel 1", "int currentHelmetNumber 3");
		startRun();
		// Heavy level 1 has sizeIncrease 10 and gravity 9 in the theory above, seen here as 1.1
		// scale and 9 gravity.
		Assert.Equal(1.1f, ball.transform.localScale.x, 3);
		Assert.Equal(9f, ball.rigidbody2D.gravityScale);
		run("hit Totem");
		Assert.Null(find("Totem"));
	}

	[Fact]
	public void anUpgradeChangesTheHelmetInPlay()
	{
		// 100 in the bank covers the 50 that the first Base upgrade costs, leaving 50 after the
		// purchase.
		seed("int bankMoney 100");
		launch();
		run("tap ShopButton", "tap BaseUpgrade", "wait 0.1", "tap ConfirmButton", "wait 2", "tap BackButton");
		Assert.Equal(2, helmet.level);
		Assert.Equal(50, MoneyManager.instance.bankMoney);
		run("tap PlayButton", "wait 3.1", "hit Ground", "wait 0.1");
		Assert.Equal(21f, ball.GetComponent<Ball>().requiredSpeedX, 3);
	}

	[Fact]
	public void shopButtonsFollowTheHelmetLevel()
	{
		// With no bankMoney seeded, the Base upgrade cannot be afforded, so Confirm shows the
		// tooExpensive sprite and opens a popup instead of upgrading.
		seed("int SpeedLevel 4");
		launch();
		run("tap ShopButton", "tap BaseUpgrade", "wait 0.1");
		Assert.Equal("tooExpensive", find("ConfirmButton").GetComponent<Image>().sprite.name);
		run("tap ConfirmButton", "wait 1");
		Assert.Equal(1, helmet.level);
		Assert.NotNull(find("Popup"));
		// The Antigrav helmet has no saved level, so its upgrade button refuses touches and the
		// helmet stays Base.
		run("tap ClosePopupButton", "tap AntigravButton");
		Assert.Equal("AntigravUpgrade takes no touches now", scene.run("tap AntigravUpgrade"));
		Assert.Equal("Base", helmet.helmetName);
		// Speed at level 4 shows the max sprite, and tapping it selects the helmet rather than
		// opening a popup.
		Assert.Equal("max", find("SpeedUpgrade").GetComponent<SpriteRenderer>().sprite.name);
		run("tap SpeedUpgrade");
		Assert.Equal("Speed", helmet.helmetName);
		Assert.Null(find("Popup"));
	}

	[Fact]
	public void aHelmetUnlocksAtItsDistanceWithNewMarkers()
	{
		startRun();
		// Bounces in 0.1 s slices until the score reaches 100, giving up after 100 slices (10 s).
		for (int i = 0; i < 100 && ScoreManager.instance.getScore() < 100; i++) keepBouncing(0.1f);
		run("wait 0.1");
		Helmet gold = HelmetManager.instance.goldHelmet;
		// Level 0 means Gold is unlocked but not bought, and it is flagged as new.
		Assert.Equal(0, gold.level);
		Assert.True(gold.isNewHelmet);
		die();
		run("tap MenuButton");
		Assert.True(find("NewMarker").GetComponent<SpriteRenderer>().enabled);
		run("tap ShopButton");
		Assert.True(find("GoldNew").GetComponent<SpriteRenderer>().enabled);
		Assert.False(find("HeavyNew").GetComponent<SpriteRenderer>().enabled);
		// Opening the shop clears the global new flag while the per-helmet GoldNew marker stays
		// lit.
		Assert.False(HelmetManager.instance.globalIsNewHelmet);
	}

	[Fact]
	public void dangerGrowsTowardTheLeftEdge()
	{
		startRun();
		Camera view = scene.mainCamera;
		Ball b = ball.GetComponent<Ball>();
		ball.rigidbody2D.velocity = new Vector2(-20, 0);
		ball.transform.position = view.ScreenToWorldPoint(new Vector3(0.23f * Screen.width, 500, 0));
		EngineHost.frame();
		// Precision 1 compares after rounding to one decimal, so any value that rounds to 0.5
		// passes at 23% of the screen width.
		Assert.Equal(0.475f, b.dangerLevel, 1);
		ball.transform.position = view.ScreenToWorldPoint(new Vector3(10, 500, 0));
		ball.rigidbody2D.velocity = new Vector2(-20, 0);
		EngineHost.frame();
		// Near the left edge the danger level reaches 0.95, and on the following frame time slows
		// to 0.3.
		Assert.Equal(0.95f, b.dangerLevel);
		EngineHost.frame();
		Assert.Equal(0.3f, Time.timeScale);
		// Moving right again resets danger to zero.
		ball.rigidbody2D.velocity = new Vector2(20, 0);
		EngineHost.frame();
		Assert.Equal(0f, b.dangerLevel);
	}

	[Fact]
	public void aPlatformAtTheLeftEdgeThrowsTheBallBackRight()
	{
		startRun();
		ball.rigidbody2D.velocity = new Vector2(-20, -5);
		ball.transform.position = scene.mainCamera.ScreenToWorldPoint(new Vector3(100, 500, 0));
		// The swipe is near the left edge where the ball sits, so the platform it spawns is the
		// one the ball hits.
		run("swipe 100 300 200 300");
		GameObject platform = find("SwipePlatform(Clone)");
		run("hit SwipePlatform");
		Assert.True(ball.rigidbody2D.velocity.x > 30);
		// After the bounce the platform is either destroyed or inactive.
		Assert.False(platform == null || platform.activeSelf);
	}

	[Fact]
	public void aRunEndsOnAOneShotOrOffTheScreen()
	{
		startRun();
		// A one-shot hazard freezes the ball at once; the state changes to GameOver only after the
		// 1.6 s wait.
		run("hit DangerOneShot");
		Assert.True(ball.rigidbody2D.isKinematic);
		run("wait 1.6");
		Assert.Equal("GameOver", state);
		startRun();
		// Without a bounce, 2 s of falling takes the ball below -10 and ends the run.
		run("wait 2");
		Assert.Equal("GameOver", state);
		Assert.True(ball.transform.position.y < -10);
		startRun();
		// Hitting a wall sends the ball off the left edge of the screen, which ends the run even
		// while it keeps bouncing.
		run("hit Wall");
		for (int i = 0; i < 100 && state == "InGame"; i++) keepBouncing(0.1f);
		Assert.Equal("GameOver", state);
		Assert.True(ball.transform.position.x < scene.mainCamera.ScreenToWorldPoint(Vector3.zero).x);
	}

	[Fact]
	public void runMoneyAndPricesMoveInSteps()
	{
		launch();
		MoneyManager money = MoneyManager.instance;
		// The transfer takes the largest power of ten that fits at each step: 1234 becomes 234 at
		// once, then 134 and 34 by hundreds, 24, 14 and 4 by tens, then ones.
		money.runMoney = 1234;
		money.startMoneyTransferCoroutine();
		List<int> steps = new List<int> { money.runMoney };
		while (money.runMoney > 0) { EngineHost.frame(); steps.Add(money.runMoney); }
		Assert.Equal(new[] { 234, 134, 34, 24, 14, 4, 3, 2, 1, 0 }, steps);
		Assert.Equal(1234, money.bankMoney);
		Assert.Equal(1234, PlayerPrefs.GetInt("totalMoney"));
		// Paying uses the same steps (12345 becomes 2345 at once), can take the bank below zero,
		// and leaves totalMoney unchanged.
		money.setPrice(12345);
		money.startPayPriceCoroutine();
		Assert.Equal(2345, money.priceToPay);
		while (money.priceToPay > 0) EngineHost.frame();
		Assert.Equal(1234 - 12345, money.bankMoney);
		Assert.Equal(1234, PlayerPrefs.GetInt("totalMoney"));
	}

	[Fact]
	public void platformsAreGivenBackUpToFive()
	{
		launch();
		PlatformsManager platforms = PlatformsManager.instance;
		// The platform count ends at 5 both times, including when it is raised from 4.
		platforms.increasePlatformsLeft(1);
		Assert.Equal(5, platforms.platformsLeft);
		platforms.platformsLeft = 4;
		platforms.increasePlatformsLeft(1);
		Assert.Equal(5, platforms.platformsLeft);
	}

	[Fact]
	public void achievementsFollowTheirThresholds()
	{
		// One more death brings the count to 150, which passes the 1, 10 and 100 thresholds but
		// not 1000; three totems take 9 to 12, past 10.
		seed("int deathNumber 149", "int totemNumber 9");
		startRun();
		run("hit Totem", "hit Totem", "hit Totem");
		die();
		Assert.Contains("ACHIEVEMENT_ID_DEATH_100", PlayGamesPlatform.Instance.reported);
		Assert.Contains("ACHIEVEMENT_ID_DEATH_10", PlayGamesPlatform.Instance.reported);
		Assert.Contains("ACHIEVEMENT_ID_DEATH_1", PlayGamesPlatform.Instance.reported);
		Assert.DoesNotContain("ACHIEVEMENT_ID_DEATH_1000", PlayGamesPlatform.Instance.reported);
		// Totem, world-clear and distance reports only show up after a wait.
		run("wait 4");
		Assert.Contains("ACHIEVEMENT_ID_TOTEM_10", PlayGamesPlatform.Instance.reported);
		ScoreManager.instance.setScore(200);
		run("wait 4");
		Assert.Contains("ACHIEVEMENT_ID_CLEAR_W1", PlayGamesPlatform.Instance.reported);
		ScoreManager.instance.setScore(6000);
		run("wait 4");
		Assert.Contains("ACHIEVEMENT_ID_DISTANCE_5000", PlayGamesPlatform.Instance.reported);
		// Jumping straight to 6000 reports the 5000 distance achievement without the 500 one.
		Assert.DoesNotContain("ACHIEVEMENT_ID_DISTANCE_500", PlayGamesPlatform.Instance.reported);
	}

	[Fact]
	public void onlyARunThatReachesWorldFiveInTimeEarnsTheSpeedrun()
	{
		startRun();
		// The run clock starts at 200 s, so reaching world 5 on this run earns nothing; the replay
		// starts its own clock and does earn it.
		AchievementsManager.instance.runTimeInSeconds = 200;
		ScoreManager.instance.setScore(700);
		keepBouncing(9);
		Assert.Equal(5, WorldManager.instance.actualCurrentWorldNumber);
		run("tap PauseButton", "tap ResumeButton");
		keepBouncing(5);
		die();
		run("wait 5");
		Assert.DoesNotContain("ACHIEVEMENT_ID_SPEED_RUN", PlayGamesPlatform.Instance.reported);
		run("tap ReplayButton", "hit Ground");
		ScoreManager.instance.setScore(700);
		keepBouncing(5);
		Assert.Contains("ACHIEVEMENT_ID_SPEED_RUN", PlayGamesPlatform.Instance.reported);
	}

	[Fact]
	public void signedOutNothingIsReported()
	{
		PlayGamesPlatform.signedIn = false;
		// A saved high score gives the run something that could be reported, yet signed out
		// nothing is.
		seed("float HighScore 50");
		startRun();
		die();
		Assert.Empty(PlayGamesPlatform.Instance.reported);
	}

	[Fact]
	public void anUnknownStateIsRefused()
	{
		launch();
		// States are looked up by name, and an unregistered name throws instead of being ignored.
		Assert.Throws<KeyNotFoundException>(() => StateManager.instance.nextState("Settings"));
	}

	[Fact]
	public void aWrongPurchaseFlagIsFreeAndCleared()
	{
		// The saved purchase flag does not match a paid purchase, so the game starts free; once
		// the answered connection check runs, the flag is erased and ads stay on.
		seed("string iab 0123");
		answerConnection(true);
		launch();
		Assert.Equal(OpenIABInterface.STATUS.FREE_VERSION, OpenIABInterface.status);
		run("wait 5");
		Assert.Equal("", PlayerPrefs.GetString("iab"));
		Assert.True(AdsManager.instance.adsEnabled);
	}

	[Fact]
	public void aPaidPurchaseIsKeptAndTurnsAdsOff()
	{
		OpenIAB.purchases.Add("full_version");
		launch();
		run("tap BuyButton", "wait 0.1");
		Assert.Equal(OpenIABInterface.STATUS.FULL_VERSION, OpenIABInterface.status);
		Assert.False(AdsManager.instance.adsEnabled);
		// With the store emptied, the restart relies on the saved flag, which keeps the full
		// version without an inventory query and with no interstitial ad.
		OpenIAB.purchases.Clear();
		answerConnection(true);
		restart();
		Assert.Equal(OpenIABInterface.STATUS.FULL_VERSION, OpenIABInterface.status);
		run("wait 5", "tap PlayButton", "wait 3.1", "hit Ground");
		Assert.False(AdsManager.instance.adsEnabled);
		Assert.DoesNotContain("store: inventory", output.ToString());
		die();
		run("tap ReplayButton");
		Assert.DoesNotContain("ads: interstitial shown", output.ToString());
	}

	[Fact]
	public void hashesAreUppercaseHexOfAsciiBytes()
	{
		// Hashes come out as uppercase hex: 32 characters for MD5 and 128 for SHA-512's 64 bytes.
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Encoder.CalculateMD5Hash("abc"));
		Assert.StartsWith("DDAF35A193617ABACC417349AE204131", Encoder.CalculateSHA512Hash("abc"));
		Assert.Equal(128, Encoder.CalculateSHA512Hash("abc").Length);
		// The input is encoded as ASCII, so a non-ASCII character becomes '?' and hashes the same
		// as '?'.
		Assert.Equal(Encoder.CalculateMD5Hash("?"), Encoder.CalculateMD5Hash("\u00e9"));
	}
}
