/*
 * Drives full matches through scripted Run commands and checks scores, wickets, achievements,
 * saved preferences, pause state, ads, sharing and the end-of-game leaderboard. The helpers chain
 * into a match: Play enters a team's scene, NextBall waits for a delivery, and Hit or Bowled
 * settle that ball as a hit into a named zone or as a wicket. Each helper returns the log text Run
 * produced, so tests can search it for social, ad or analytics lines. Singletons such as
 * GameManager._obj and PlayerController._obj are read, and sometimes seeded, directly between
 * steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The batting game: a match, pause, game over, sharing, the social screens and the decorations.</summary>
public class MatchTests : GameTest {

	/// <summary>
	/// Goes from the menu through team selection with the given wicket count, then waits 0.1 s so
	/// the scene switch lands before asserting that the active scene is named after the team.
	/// </summary>
	void Play(string team, int wickets) {
		Run("call ButtonHandler.PlayBtn", "call ButtonHandler.SelectTeam " + team, "call ButtonHandler.PlayGame " + wickets, "wait 0.1");
		Assert.Equal(team, Scene);
	}

	GameObject NextBall() {
		// Polls every 0.05 s for at most 200 rounds, about 10 seconds; if no ball appears it
		// returns null, and Hit's loop then exits at once because it tests ball before reading its
		// position.
		for (int i = 0; i < 200 && GameObject.Find("ball") == null; i++) {
			Run("wait 0.05");
		}
		return GameObject.Find("ball");
	}

	/// <summary>Taps while the ball is at the bat, then the hit ball reaches ZONE.</summary>
	string Hit(string zone) {
		GameObject ball = NextBall();
		// The tap only counts once the ball has travelled to x ≤ -5, so this waits in 0.02 s steps
		// until it gets there.
		while (ball && ball.transform.position.x > -5) {
			Run("wait 0.02");
		}
		string hit = Run("tap");
		// A good tap is expected to spawn a separate ballHit object, and the zone trigger below is
		// sent to that object, not to the ball.
		Assert.NotNull(GameObject.Find("ballHit"));
		return hit + Run("trigger ballHit " + zone);
	}

	/// <summary>
	/// Sends the next delivery into the Stumps trigger, then gives 0.1 s for the wicket, or the
	/// game over, to register.
	/// </summary>
	string Bowled() {
		NextBall();
		return Run("trigger ball Stumps", "wait 0.1");
	}

	[Fact]
	public void AMatchScoresHitsTakesWicketsAndEndsAfterTheChosenWickets() {
		// Three wickets let the match survive two dismissals and end exactly on the final Bowled
		// call of this test.
		Play("MI", 3);
		NextBall();
		Assert.InRange(GameManager._obj.BALL_NUMBER, 1, 5);
		Assert.Equal("0/3", TextOf("Wickets"));
		string sixes = Hit("Six");
		Assert.NotNull(GameObject.Find("fireworks(Clone)"));
		Assert.True(SoundManagaer._obj.gameSFX[2].isPlaying);
		// The third six in a row is what reports the hat-trick, so the logs of all three hits are
		// joined before searching.
		sixes += Hit("Six") + Hit("Six");
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_HATTRICK_SIXES", sixes);
		Hit("Four");
		Hit("Three");
		Hit("Two");
		Hit("One");
		// Three sixes, then 4, 3, 2 and 1: 18 + 10 = 28.
		Assert.Equal("28", TextOf("Score"));
		Assert.Equal(28, PlayerController._obj.TEMP_SCORE);

		Bowled();
		Assert.Equal("1/3", TextOf("Wickets"));
		// TEMP_SCORE counts the current batter's runs and returns to 0 on a dismissal, while the
		// Score text keeps the team total.
		Assert.Equal(0, PlayerController._obj.TEMP_SCORE);
		Assert.True(GameObject.Find("Stumps").GetComponent<Animator>().GetBool("bowled"));

		// Seeding the running four count at 24 makes the next four the 25th.
		PlayerController._obj.TOTAL_FOUR_COUNT = 24;
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_25_FOURS", Hit("Four"));
		// A ball triggered into Hand is a catch: a wicket with no runs added, so Score stays 28 +
		// 4 = 32.
		Hit("Hand");
		Assert.Equal("2/3", TextOf("Wickets"));
		Assert.Equal("32", TextOf("Score"));
		Assert.True(GameObject.Find("Fielder").GetComponent<Animator>().GetBool("catch"));

		Bowled();
		Assert.Equal("GameOverScene", Scene);
		// The best for three-wicket games is stored under wickets_3 and the career total under
		// TOTAL_GAME_SCORE; both are 32 from a fresh start.
		Assert.Equal(32, PlayerPrefs.GetInt("wickets_3"));
		Assert.Equal(32, PlayerPrefs.GetInt("TOTAL_GAME_SCORE"));
		Assert.Equal("Best : 32", TextOf("GameOver/bestScore_3"));
		Assert.Equal(1, GameManager._obj.gamePlayCount);
	}

	[Fact]
	public void APassedTotalAndAHigherBestScoreAreSavedAtTheEnd() {
		Play("CSK", 1);
		// With the career total seeded at 9998, this match's single four carries it to 10002,
		// while 4 runs stay far from a century.
		GameManager._obj.TOTAL_GAME_SCORE = 9998;
		// A stored best of 2 for one-wicket games is below this match's 4, so the saved best
		// should be raised.
		PlayerPrefs.SetInt("wickets_1", 2);
		Hit("Four");
		string end = Bowled();
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_MASTER_BLASTER", end);
		Assert.DoesNotContain("ACHIEVEMENT_ID_CENTURY", end);
		Assert.Equal(4, PlayerPrefs.GetInt("wickets_1"));
		Assert.Equal(10002, PlayerPrefs.GetInt("TOTAL_GAME_SCORE"));

		// A second one-wicket match that scores nothing leaves the best at 4, since only a higher
		// score replaces it.
		Run("call ButtonHandler.Replay", "call ButtonHandler.SelectTeam CSK", "call ButtonHandler.PlayGame 1", "wait 0.1");
		Bowled();
		Assert.Equal(4, PlayerPrefs.GetInt("wickets_1"));
	}

	[Fact]
	public void OnlyIndividualScoresFromTwoHundredReportTheTwoHundred() {
		Play("RR", 1);
		// Each score is passed straight to ACH_SingleWicketScore rather than played out, and each
		// call's log is checked on its own.
		string at150 = Run("call GameManager.ACH_SingleWicketScore 150");
		Assert.Contains("ACHIEVEMENT_ID_INDIVIDUAL_100", at150);
		Assert.DoesNotContain("ACHIEVEMENT_ID_INDIVIDUAL_200", at150);
		Assert.Contains("ACHIEVEMENT_ID_INDIVIDUAL_200", Run("call GameManager.ACH_SingleWicketScore 200"));
		Assert.DoesNotContain("[social]", Run("call GameManager.ACH_SingleWicketScore 49"));
	}

	[Fact]
	public void PauseStopsTheBallAndResumeRestartAndMenuCarryOn() {
		Play("KKR", 1);
		GameObject ball = NextBall();
		// The 0.2 s wait lets the ball start moving, so its unchanged position after a further
		// second shows the pause took effect.
		Run("wait 0.2", "call ButtonHandler.PauseGame");
		Assert.True(Find("PauseMenu").activeSelf);
		Assert.True(AudioListener.pause);
		float x = ball.transform.position.x;
		Run("wait 1");
		Assert.Equal(x, ball.transform.position.x);

		Run("call ButtonHandler.ResumeGame", "wait 0.1");
		// The ball travels toward negative x, so a smaller x after resuming shows it moved again.
		Assert.True(ball.transform.position.x < x);
		Assert.False(GameObject.Find("PauseMenu"));
		Assert.Equal(1, Time.timeScale);

		// Escape toggles pause: the first press pauses and sets timeScale to 0, the second
		// resumes.
		Run("key escape");
		Assert.True(GameManager._obj.b_isGamePaused);
		Assert.Equal(0, Time.timeScale);
		Run("key escape");
		Assert.False(GameManager._obj.b_isGamePaused);

		Hit("Four");
		// ResetGame reloads the same team scene with the score back to 0 and audio no longer
		// paused.
		Run("call ButtonHandler.PauseGame", "call ButtonHandler.ResetGame", "wait 0.1");
		Assert.Equal("KKR", Scene);
		Assert.Equal("0", TextOf("Score"));
		Assert.False(AudioListener.pause);

		Run("call ButtonHandler.PauseGame", "call ButtonHandler.MainMenu");
		Assert.Equal("IntroScene", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverLogsTheBandShowsStarsAndPostsToTheTeamLeaderboard() {
		Play("SRH", 1);
		Hit("Six");
		Hit("Six");
		string over = Bowled() + Run("wait 0.1", "show");
		// Two sixes make 12, which the analytics event files under its 11-25 band.
		Assert.Contains("[flurry] event Team SRH 1 wickets Score : 11-25", over);
		Assert.Contains("GameOver/bestScore_1 = Best : 12", over);
		// 12 runs with one wicket passes the first threshold (10) only.
		var stars = Find("Stars").transform;
		Assert.Equal(new[] { "star_full", "star_empty", "star_empty", "star_empty", "star_empty" },
			Enumerable.Range(0, 5).Select(i => stars.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite.name));
		Assert.True(SoundManagaer._obj.gameSFX[1].isPlaying);

		// The server's standings: SRH had 6995 and now has 12 more.
		Assert.StartsWith("15,4", TextOf("TeamLeaderboard/Team1/Score"));
		Assert.Equal("logo_MI", SpriteOf("TeamLeaderboard/Team1"));
		// 7,007 is the server value plus this match's runs, shown with a thousands separator; the
		// board is ordered by score, so SRH sits last in slot 8 while MI leads slot 1.
		Assert.Equal("7,007", TextOf("TeamLeaderboard/Team8/Score"));
		Assert.Equal("logo_SRH", SpriteOf("TeamLeaderboard/Team8"));
		Assert.Equal("12", TextOf("TeamLeaderboard/YourScorePopup/YourScore"));
		var popup = (RectTransform)Find("TeamLeaderboard/YourScorePopup").transform;
		Assert.Equal(new Vector2(245, -203), popup.anchoredPosition);
		// A successful post leaves nothing pending in SAVED_SCORE.
		Assert.Equal(0, PlayerPrefs.GetInt("SAVED_SCORE"));

		Run("call ButtonHandler.Replay");
		Assert.Equal("TeamSelection", Scene);
	}

	[Fact]
	public void OfflineTheLeaderboardKeepsTheScoreForTheNextPost() {
		Play("DD", 1);
		Hit("Four");
		// Going offline just before the wicket makes the end-of-match post fail, so its 4 runs
		// stay in SAVED_SCORE.
		Run("offline on");
		Bowled();
		Assert.Equal(4, PlayerPrefs.GetInt("SAVED_SCORE"));
		Assert.Equal("1", TextOf("TeamLeaderboard/Team6/Score"));
		Assert.Equal("logo_DD", SpriteOf("TeamLeaderboard/Team5"));

		Run("offline off", "call ButtonHandler.Replay", "call ButtonHandler.SelectTeam DD", "call ButtonHandler.PlayGame 1", "wait 0.1");
		Hit("Six");
		Bowled();
		// 8420 on the server, then the saved 4 and this match's 6.
		Assert.Equal("8,430", Enumerable.Range(1, 8).Select(i => TextOf("TeamLeaderboard/Team" + i + "/Score")).Single(s => s == "8,430"));
		Assert.Equal(0, PlayerPrefs.GetInt("SAVED_SCORE"));
	}

	[Fact]
	public void TheInterstitialIsRequestedBeforeAndShownOnTheThirdGame() {
		string ads = "";
		for (int game = 1; game <= 3; game++) {
			Play("RCB", 1);
			// Each game's wicket and Replay output is logged under a game-number prefix such as
			// "2:".
			ads += game + ":" + Bowled() + Run("call ButtonHandler.Replay");
		}
		// With newlines and banner lines stripped, the interstitial request must come first in the
		// second game's output.
		Assert.Contains("2:[ad] interstitial requested", ads.Replace("\n", "").Replace("[ad] banner shown", ""));
		Assert.Contains("[ad] interstitial shown", ads.Substring(ads.IndexOf("3:")));
		// The play count is back at 0 after the third game's interstitial.
		Assert.Equal(0, GameManager._obj.gamePlayCount);
	}

	[Fact]
	public void ShareWritesAScreenshotAndHandsItToTheShareSheet() {
		Play("KXIP", 1);
		Bowled();
		string share = Run("call ButtonHandler.AllShare");
		// The screenshot is written as myImage.png under the host's data path, and that path ends
		// the share text.
		string path = Path.Combine(Host.dataPath, "myImage.png");
		Assert.Contains("[share] IPL T20 Cricket 2015 | https://play.google.com/store/apps/details?id=com.telretix.iplschedule | " + path, share);
		byte[] png = File.ReadAllBytes(path);
		// A PNG starts with a fixed signature, and its width is a big-endian 32-bit field at bytes
		// 16 to 19, so the low two bytes equal the screen width for widths below 65536.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(Screen.width, png[18] << 8 | png[19]);

		Assert.Contains("[toast] Check Your Internet Connection!", Run("offline on", "call ButtonHandler.AllShare"));
	}

	[Fact]
	public void LeaderboardAndAchievementsOpenOnlineAndToastOffline() {
		Play("MI", 1);
		Hit("Six");
		Bowled();
		// Online, the leaderboard button posts the match's 6 runs before showing the board.
		string online = Run("call ButtonHandler.ShowLeaderboard", "call ButtonHandler.ShowAchievements");
		Assert.Contains("[social] score 6 to LEADERBOARD_TOTAL_SCORE", online);
		Assert.Contains("[social] leaderboard shown", online);
		Assert.Contains("[social] achievements shown", online);
		string offline = Run("offline on", "call ButtonHandler.ShowLeaderboard", "call ButtonHandler.ShowAchievements");
		// Offline, each of the two buttons gives exactly one toast and makes no social call.
		Assert.Equal(2, offline.Split('\n').Count(line => line == "[toast] Check Your Internet Connection!"));
		Assert.DoesNotContain("[social]", offline);
	}

	[Fact]
	public void DecorationsMoveCycleAndPulseAndFireworksGo() {
		Play("MI", 5);
		Assert.Equal(5, GameManager._obj.SCREEN_SIZE.y, 2);
		Vector3 flash = GameObject.Find("Flash").transform.position;
		// Flash starts within x -8 to 8 and y 1 to 4, and has moved after 3.1 s.
		Assert.InRange(flash.x, -8, 8);
		Assert.InRange(flash.y, 1, 4);
		Run("wait 3.1");
		Assert.NotEqual(flash, GameObject.Find("Flash").transform.position);

		// Two completed slide shows, 4.1 s apart, should leave the hoarding on its second sprite.
		Run("call SlideShow.SlideShowCompleted SlideShow", "wait 4.1", "call SlideShow.SlideShowCompleted SlideShow");
		Assert.Equal("hoarding_2", GameObject.Find("SlideShow").GetComponent<SpriteRenderer>().sprite.name);

		Hit("Six");
		// The fireworks from the six are gone within 3.3 s.
		Run("wait 3.3");
		Assert.Null(GameObject.Find("fireworks(Clone)"));

		Run("call ButtonHandler.MainMenu", "wait 0.5");
		// The menu's YoYo pulses in scale: two samples 0.3 s apart differ, while y stays between
		// 1.0 and 1.1.
		float scale = GameObject.Find("YoYo").transform.localScale.x;
		Run("wait 0.3");
		Assert.NotEqual(scale, GameObject.Find("YoYo").transform.localScale.x);
		Assert.InRange(GameObject.Find("YoYo").transform.localScale.y, 1.0f, 1.1f);
	}
}
