/*
 * Plays the game through its scene with text commands and checks each feature's visible result in
 * one short test. A test begins with launch or startRun, moves the game on with run commands (tap,
 * wait, hit, swipe, key), then asserts on found objects, the state name, static managers,
 * PlayerPrefs, the played sounds and the console output. seed is called before launch to give
 * stored values, and answerConnection before the wait that checks the network. Tests share statics
 * such as Time.timeScale and AudioSource.played, so every assertion reads them right after the
 * step that sets them.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of the game, through the scene and commands of the start.</summary>
public class JobTests : Play
{
	[Fact]
	public void launchLoadsTheStartMenu()
	{
		launch();
		Assert.Equal("StartMenu", state);
		AudioSource music = find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("Theme", music.clip.name);
		Assert.True(ServicesManager.instance.isAuthenticated);
		Assert.Contains("screen StartMenu", find("Analytics").GetComponent<GoogleAnalyticsV3>().sent);
		Assert.Equal(OpenIABInterface.INTERNAL_STATUS.VERIFY, OpenIABInterface.internalStatus);
		Assert.Equal("v12", find("BuildNumber").GetComponent<Text>().text);
		// The corner point is 90% of the width and 10% of the height: (1728, 108) on the 1920 by
		// 1080 screen. The button's x must match its world x to 3 decimal places.
		Vector3 corner = scene.mainCamera.ScreenToWorldPoint(new Vector3(0.9f * Screen.width, 0.1f * Screen.height, 0));
		Assert.Equal(corner.x, find("AchievementsButton").transform.position.x, 3);
		Assert.Equal("Base1", find("HelmetArt").GetComponent<SpriteRenderer>().sprite.name);
		// No connection answer was set, so the check that runs during these 5 seconds finds no
		// network.
		run("wait 5");
		Assert.Equal(NetworkInterface.STATUS.NOT_CONNECTED, NetworkInterface.status);
	}

	[Fact]
	public void playFiresTheCannonThenStartsARun()
	{
		launch();
		GameObject startScreen = find("StartScreen"), play = find("PlayButton"), canon = find("CanonTop");
		Vector3 canonStart = canon.transform.position;
		// One second after the tap the cannon has fired but the run has not begun yet. The cannon
		// recoils to +x, and the ball and the villager fly up.
		run("tap PlayButton", "wait 1");
		Assert.True(canon.rigidbody2D.velocity.x > 0);
		Assert.True(find("StartBall").rigidbody2D.velocity.y > 0);
		Assert.True(find("Villager1").rigidbody2D.velocity.y > 0);
		Assert.NotNull(find("CannonSmoke(Clone)"));
		// A non-zero local position on the camera shows a shake on top of the rig.
		Assert.NotEqual(Vector3.zero, scene.mainCamera.transform.localPosition);
		Assert.Contains("cannon", AudioSource.played);
		// Two more seconds bring the game into the run, with time slowed to 0.15. The cannon is
		// back where it started and its edge collider is solid again.
		run("wait 2");
		Assert.Equal("InGame", state);
		Assert.Equal(0f, ScoreManager.instance.getScore());
		Assert.Equal(0.15f, Time.timeScale);
		Assert.Equal("Forrest", WorldManager.instance.currentWorld.worldName);
		Assert.Equal(new Vector3(0, 0, -10), find("CameraRig").transform.position);
		Assert.Equal(5, PlatformsManager.instance.platformsLeft);
		Assert.False(startScreen.activeSelf);
		Assert.True(play.activeSelf);
		Assert.Equal(canonStart, canon.transform.position);
		Assert.False(canon.GetComponent<EdgeCollider2D>().isTrigger);
	}

	[Fact]
	public void theRunKeepsTheSpeedAndScoresTheDistance()
	{
		startRun();
		// A dash pushes the ball past 25 on x. After 3 seconds of bouncing it is back in the 19 to
		// 21.5 band of the first world.
		run("hit DashPlatform");
		Assert.True(ball.rigidbody2D.velocity.x > 25);
		keepBouncing(3);
		Assert.InRange(ball.rigidbody2D.velocity.x, 19f, 21.5f);
		Assert.True(ScoreManager.instance.getScore() > 40);
		// This is the first run, so any score is also the high score.
		Assert.Equal(ScoreManager.instance.getScore(), ScoreManager.instance.getHighScore());
		Assert.True(find("CameraRig").transform.position.x > 30);
		Assert.Equal(0.5f, find("Trail(Clone)").GetComponent<TrailRenderer>().time);
	}

	[Fact]
	public void movingLeftNearTheEdgeSlowsTimeAndShowsTheHint()
	{
		startRun();
		// After a second of plain bouncing, time runs at full speed. The hit on the wall is what
		// lowers it.
		keepBouncing(1);
		Assert.Equal(1f, Time.timeScale);
		run("hit Wall");
		Assert.True(ball.GetComponent<Ball>().dangerLevel > 0);
		Assert.True(Time.timeScale < 1);
		// The music pitch follows the time scale, so a slowed game also sounds slowed.
		Assert.Equal(Time.timeScale, find("Music").GetComponent<AudioSource>().pitch);
		Assert.True(ball.transform.FindChild("FaceBad").gameObject.activeSelf);
		Assert.NotNull(find("SwipeHint(Clone)"));
	}

	[Fact]
	public void aSwipeDrawsAPlatformThatTheBallUsesUp()
	{
		startRun();
		// A swipe from (900, 500) to (1000, 600) moves 100 on each axis, so the platform lies at
		// 45 degrees. One of the 5 platforms is used.
		run("swipe 900 500 1000 600");
		GameObject platform = find("SwipePlatform(Clone)");
		Assert.Equal(4, PlatformsManager.instance.platformsLeft);
		Assert.Equal(45f, platform.transform.eulerAngles.z, 1);
		Assert.Equal(-1f, platform.transform.position.z);
		Assert.True(platform.transform.FindChild("boxCollider").GetComponent<EdgeCollider2D>().enabled);
		Assert.Equal(1f, platform.transform.FindChild("platform").GetComponent<SpriteRenderer>().color.a);
		// Platform is destroyed by this hit. The overloaded == makes a destroyed object equal
		// null, and the used platform is given back (4 becomes 5).
		run("hit SwipePlatform");
		Assert.True(platform == null);
		Assert.Equal(5, PlatformsManager.instance.platformsLeft);
		run("hit Ground");
		// Five swipes end at y = 400, 450, 500, 550 and 600. They use up every platform, and the
		// trail is then turned off.
		for (int i = 0; i < 5; i++) run("swipe 900 500 1000 " + (400 + i * 50));
		Assert.Equal(0, PlatformsManager.instance.platformsLeft);
		Assert.Equal(0f, find("Trail(Clone)").GetComponent<TrailRenderer>().time);
	}

	[Fact]
	public void dangersCostHitPointsThenKill()
	{
		startRun();
		run("hit Danger");
		// One danger hit takes the ball to 1 hit point and shakes the camera.
		Assert.Equal(1, ball.GetComponent<BallHpManagement>().hp);
		Assert.Equal(0, helmet.inGameLevel);
		Assert.NotEqual(Vector3.zero, scene.mainCamera.transform.localPosition);
		SpriteRenderer sprite = find("BallSprite").GetComponent<SpriteRenderer>();
		bool blinked = false;
		// The blink hides the sprite on some frames only, so 20 single frames are stepped and a
		// zero alpha is looked for on any of them.
		for (int i = 0; i < 20; i++)
		{
			EngineHost.frame();
			blinked |= sprite.color.a == 0;
		}
		Assert.True(blinked);
		keepBouncing(1.5f);
		// The second hit kills. After the 1.6 second death animation the game is over, the death
		// count is stored and the first death achievement is reported.
		run("hit Danger");
		Assert.True(find("DeathAnim").GetComponent<Animator>().GetBool("playAnim"));
		Assert.False(ball.transform.FindChild("Sprites").gameObject.activeSelf);
		run("wait 1.6");
		Assert.Equal("GameOver", state);
		Assert.Equal(1, PlayerPrefs.GetInt("deathNumber"));
		Assert.Contains("ACHIEVEMENT_ID_DEATH_1", PlayGamesPlatform.Instance.reported);
	}

	[Fact]
	public void pickUpsAndTotemsPayMoney()
	{
		startRun();
		run("hit Coin");
		// Coin gives 10 and the diamond 100 (total 110). Three totem hits add 15 more (125): the
		// first hit changes the totem's sprite, and the third removes it and counts it.
		Assert.Equal(10, MoneyManager.instance.runMoney);
		Assert.Equal("+10", find("MoneyPopup").GetComponent<Text>().text);
		Assert.Equal("10", find("MoneyCount").GetComponent<Text>().text);
		Assert.Null(find("Coin"));
		Assert.Contains("coin", AudioSource.played);
		run("hit Diamond");
		Assert.Equal(110, MoneyManager.instance.runMoney);
		Assert.NotNull(find("DiamondText"));
		SpriteRenderer totem = find("Totem").GetComponent<SpriteRenderer>();
		run("hit Totem");
		Assert.Equal("totem1", totem.sprite.name);
		run("hit Totem", "hit Totem");
		Assert.Null(find("Totem"));
		Assert.Equal(1, PlayerPrefs.GetInt("totemNumber"));
		Assert.Equal(125, MoneyManager.instance.runMoney);
	}

	[Fact]
	public void levelPiecesMove()
	{
		launch();
		// The clock piece already moves left on the start menu, before any tap.
		Assert.True(find("ClockCut").rigidbody2D.velocity.x < 0);
		run("tap PlayButton", "wait 1");
		Assert.NotNull(find("CannonSmoke(Clone)"));
		// At 2.1 seconds the smoke has gone and the flash has been spawned.
		run("wait 1.1");
		Assert.Null(find("CannonSmoke(Clone)"));
		Assert.NotNull(find("CannonFlash(Clone)"));
		Assert.True(find("ClockWall").GetComponent<SliderJoint2D>().motor.motorSpeed < 0);
		Transform wall = find("ClockWall").transform;
		// The wall is pushed to y = -3.5 by hand. After a second its slider has brought it back
		// inside -3 to 3.
		wall.localPosition = new Vector3(wall.localPosition.x, -3.5f, 0);
		run("wait 1", "hit Ground", "hit ClockBounce");
		Assert.InRange(wall.localPosition.y, -3f, 3f);
		Rigidbody2D clock = find("ClockBounce").rigidbody2D;
		// Each bounce on the clock sets its vertical speed to 4. The second hit gives 4 again, not
		// 8.
		Assert.Equal(4f, clock.velocity.y, 3);
		run("hit ClockBounce");
		Assert.Equal(4f, clock.velocity.y, 3);
		float speed = ball.rigidbody2D.velocity.x;
		run("hit DashPlatform");
		Assert.True(ball.rigidbody2D.velocity.x > speed + 4);
		run("hit DestructiblePlatform");
		Assert.Null(find("DestructiblePlatform"));
		// scene.run returns the refusal text when the hit target has no collider that is on, and
		// the test compares it directly.
		Assert.Equal("HighPlatform has no collider on", scene.run("hit HighPlatform"));
		run("hit Fireball", "hit Fireball");
		Assert.True(find("Fireball").rigidbody2D.velocity.y > 15);
	}

	[Fact]
	public void theRunMovesThroughTheWorlds()
	{
		startRun();
		// Bounces in 0.1 second steps, at most 100 times (10 seconds), until the world number
		// leaves 1.
		for (int i = 0; i < 100 && WorldManager.instance.actualCurrentWorldNumber == 1; i++) keepBouncing(0.1f);
		Assert.Equal("Mountains", WorldManager.instance.currentWorld.worldName);
		run("wait 0.1");
		// In the second world the ball must keep 22 on x, above the first world's band.
		Assert.Equal(22f, ball.GetComponent<Ball>().requiredSpeedX, 3);
		run("swipe 900 500 1000 600");
		Assert.Equal("platformWorld1", find("platform").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void gameOverBanksTheRunMoney()
	{
		startRun();
		// Run money is 110 when the player dies.
		run("hit Coin", "hit Diamond");
		keepBouncing(1);
		float score = ScoreManager.instance.getScore();
		die();
		Assert.Equal("GameOver", state);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(score, PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal(score, PlayerPrefs.GetFloat("TotalDistance"));
		// Best marker is placed at the score's x, so a score of 0 would leave it at 0.
		Assert.Equal(score, find("BestMarker").transform.position.x);
		Assert.True(find("BankCount").GetComponent<Animator>().GetBool("playAnim"));
		while (MoneyManager.instance.bankMoney == 0) EngineHost.frame();
		Assert.Equal(100, MoneyManager.instance.bankMoney);
		Assert.Equal(10, MoneyManager.instance.runMoney);
		GameObject oldBall = ball;
		run("tap ReplayButton");
		Assert.Contains("ads: interstitial shown", output.ToString());
		Assert.Equal(110, MoneyManager.instance.bankMoney);
		Assert.Equal("InGame", state);
		// The old ball is destroyed and a new one starts without a collision.
		Assert.True(oldBall == null);
		Assert.False(ball.GetComponent<Ball>().hasCollided);
	}

	[Fact]
	public void pauseResumeAndBack()
	{
		startRun();
		run("tap PauseButton");
		Assert.Equal("Pause", state);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, find("Music").GetComponent<AudioSource>().pitch);
		run("tap ResumeButton");
		Assert.Equal("InGame", state);
		Assert.True(ball.GetComponent<Ball>().hasCollided);
		// Pause, back and escape all come back to the run.
		run("tap PauseButton", "tap BackButton", "key escape");
		Assert.Equal("InGame", state);
		die();
		// Escape on the game over screen leads to the start menu, and escape there quits the
		// application.
		run("wait 1", "key escape");
		Assert.Equal("StartMenu", state);
		run("wait 1", "key escape");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void buyingAHelmetPaysTheBankAndEquipsIt()
	{
		// The gold helmet costs 150, so 1000 becomes 850 once the purchase's 2 second wait has
		// passed.
		seed("int bankMoney 1000", "int GoldLevel 0");
		launch();
		run("tap ShopButton", "tap GoldButton", "wait 0.1");
		Assert.NotNull(find("Popup"));
		Assert.Equal("Gold1", find("HelmetTeasing").GetComponent<Image>().sprite.name);
		Assert.Equal("150", find("Price").GetComponent<Text>().text);
		Assert.Equal("stars1", find("PopupStars").GetComponent<Image>().sprite.name);
		Assert.Equal("x2", find("HelmetHp").GetComponent<Text>().text);
		Assert.Equal("GoldPower1", find("PowerPicto").GetComponent<Image>().sprite.name);
		Assert.Equal("buy", find("ConfirmButton").GetComponent<Image>().sprite.name);
		run("tap ConfirmButton");
		Assert.Null(find("Popup"));
		run("wait 2");
		Assert.Equal(850, MoneyManager.instance.bankMoney);
		Assert.Equal("Gold", helmet.helmetName);
		Assert.Equal(1, helmet.level);
		Assert.Contains("hammer", AudioSource.played);
		Assert.Contains("clang", AudioSource.played);
		// The base helmet is tapped and then the gold one again, so restart must reload gold from
		// the stored choice.
		run("tap BaseButton", "tap GoldButton");
		restart();
		Assert.Equal("Gold", helmet.helmetName);
	}

	[Fact]
	public void achievementsAreReportedOnceAndShown()
	{
		// With 99 stored bounces, the one bounce of startRun reaches 100. The stored money of
		// 10000 reaches the 10K achievement.
		seed("int bounceNumber 99", "int totalMoney 10000");
		startRun();
		die();
		Assert.Contains("ACHIEVEMENT_ID_BOUNCE_100", PlayGamesPlatform.Instance.reported);
		Assert.Contains("ACHIEVEMENT_ID_GOLD_10K", PlayGamesPlatform.Instance.reported);
		Assert.Contains("ACHIEVEMENT_ID_DEATH_1", PlayGamesPlatform.Instance.reported);
		run("tap ReplayButton", "hit Ground");
		die();
		// A second death must not report the first death achievement again.
		Assert.Single(PlayGamesPlatform.Instance.reported, "ACHIEVEMENT_ID_DEATH_1");
		run("tap AchievementsButton");
		Assert.Contains("games service: shows the achievements", output.ToString());
		// Signed out, the button shows the log popup instead of the service.
		ServicesManager.instance.isAuthenticated = false;
		run("tap AchievementsButton");
		Assert.NotNull(find("LogPopup"));
	}

	[Fact]
	public void theHighScoreGoesToTheLeaderboard()
	{
		// Stored high score of 50 is above the short run's score, so 50 is what the leaderboard
		// gets.
		seed("float HighScore 50");
		startRun();
		die();
		Assert.Contains("LEADERBOARD_ID_DISTANCE 50", PlayGamesPlatform.Instance.reported);
		run("tap LeaderboardsButton");
		Assert.Contains("games service: shows the leaderboard LEADERBOARD_ID_DISTANCE", output.ToString());
		ServicesManager.instance.isAuthenticated = false;
		run("tap LeaderboardsButton");
		Assert.NotNull(find("LogPopup"));
	}

	[Fact]
	public void buyingTheProVersionAnswersUnpaid()
	{
		launch();
		run("tap BuyButton", "wait 0.1");
		// The store answers "not paid", so the game stays free and ads stay on.
		Assert.Contains("store: purchase full_version, not paid", output.ToString());
		Assert.Equal(OpenIABInterface.STATUS.FREE_VERSION, OpenIABInterface.status);
		Assert.Equal(OpenIABInterface.INTERNAL_STATUS.FREE_VERSION, OpenIABInterface.internalStatus);
		Assert.True(AdsManager.instance.adsEnabled);
	}

	[Fact]
	public void theStoreIsAskedOnceConnected()
	{
		// This time the connection check answers yes, so after 5 seconds the store inventory is
		// asked.
		answerConnection(true);
		launch();
		run("wait 5");
		Assert.Equal(NetworkInterface.STATUS.CONNECTED, NetworkInterface.status);
		Assert.Contains("store: inventory []", output.ToString());
		Assert.Equal(OpenIABInterface.INTERNAL_STATUS.FREE_VERSION, OpenIABInterface.internalStatus);
		Assert.Equal(OpenIABInterface.STATUS.FREE_VERSION, OpenIABInterface.status);
	}

	[Fact]
	public void settingsMuteResetAndCloseIntoANewRun()
	{
		startRun();
		keepBouncing(0.5f);
		die();
		run("tap SettingsButton");
		Assert.Equal("Settings", state);
		AudioSource music = find("Music").GetComponent<AudioSource>(), sound = find("SoundManager").GetComponent<AudioSource>();
		run("tap MuteButton");
		// Mute sets both volumes to 0. The second tap gives back 0.1 for the music and 1 for the
		// sounds.
		Assert.Equal(0f, music.volume);
		Assert.Equal(0f, sound.volume);
		run("tap MuteButton");
		Assert.Equal(0.1f, music.volume);
		Assert.Equal(1f, sound.volume);
		Assert.True(PlayerPrefs.GetFloat("HighScore") > 0);
		run("tap ResetHighscoreButton");
		Assert.Equal(0f, PlayerPrefs.GetFloat("HighScore"));
		// Closing the settings starts a fresh run: camera reset, score 0, no collision yet.
		run("tap CloseSettingsButton");
		Assert.Equal("InGame", state);
		Assert.Equal(new Vector3(0, 0, -10), find("CameraRig").transform.position);
		Assert.Equal(0f, ScoreManager.instance.getScore());
		Assert.False(ball.GetComponent<Ball>().hasCollided);
	}

	[Fact]
	public void shareOpensTheFeedDialogWithEscapedValues()
	{
		launch();
		run("tap ShareButton");
		// Takes the URL printed after "open url: " up to the end of its line.
		string opened = output.ToString().Split("open url: ")[1].Split('\n')[0].Trim();
		Assert.StartsWith("http://www.facebook.com/dialog/feed?app_id=", opened);
		Assert.DoesNotContain(" ", opened);
		Assert.DoesNotContain("!", opened);
		Assert.Contains("%21", opened);
		Assert.Contains("&link=https%3A%2F%2F", opened);
		// Every query value must decode to text that is not empty, with "+" read as a space, as
		// the escaping writes it.
		foreach (string pair in opened.Split('?')[1].Split('&'))
			Assert.NotEqual("", Uri.UnescapeDataString(pair.Split('=')[1].Replace('+', ' ')));
	}

	[Fact]
	public void musicGoesOnAndEventsPlayTheirSounds()
	{
		startRun();
		// The order is exact: the menu sound, the cannon, then the first bounce.
		Assert.Equal(new[] { "menu", "cannon", "bounce" }, AudioSource.played);
		run("tap PauseButton", "tap NextSongButton");
		AudioSource music = find("Music").GetComponent<AudioSource>();
		Assert.Equal("Forrest", music.clip.name);
		// From the song after one tap, two more taps lead to the theme, and it plays.
		run("tap NextSongButton", "tap NextSongButton");
		Assert.Equal("Theme", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void theConnectionIsCheckedAtMostOnceAMinute()
	{
		launch();
		run("wait 5");
		Assert.Equal(NetworkInterface.STATUS.NOT_CONNECTED, NetworkInterface.status);
		answerConnection(true);
		// Reopening the start menu within a minute does not check again, so the new answer is not
		// seen.
		run("tap ShopButton", "tap BackButton", "wait 5");
		Assert.Equal(NetworkInterface.STATUS.NOT_CONNECTED, NetworkInterface.status);
		// After 60 more seconds, reopening the menu checks again and finds the connection.
		run("wait 60", "tap ShopButton", "tap BackButton", "wait 5");
		Assert.Equal(NetworkInterface.STATUS.CONNECTED, NetworkInterface.status);
	}

	[Fact]
	public void theMessagePopupCloses()
	{
		launch();
		run("tap MessagePopupClose");
		Assert.Null(find("MessagePopup"));
		Assert.Contains("menu", AudioSource.played);
	}
}
