/*
 * Checks start-up and the main menu: the splash timing, services created once, the saved sound
 * setting, the back key's exit alert, the more-games panel, promo and store links, their offline
 * toasts, the defaults without the server feed, and the periodic analytics event. Tests drive the
 * game through Run commands, read the log text they return, and inspect singletons such as
 * ButtonHandler._obj and ThirdParties.i. Program.Boot restarts the game, so a test can check what
 * survives a new run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, the sound setting, the menu's back key and alerts, more games and the promo, and main's analytics.</summary>
public class MenuTests : GameTest {

	[Fact]
	public void StartShowsTheSplashThenTheMenuWithItsServicesAndTheUpdateAlertOnce() {
		Program.Boot();
		// The splash is still up at 2.9 s and the menu is showing by 3.1 s, so the switch falls
		// between the two.
		string start = Run("wait 2.9");
		Assert.Equal("Splash", Scene);
		start += Run("wait 0.2", "show");
		Assert.Contains("scene: IntroScene", start);
		Assert.Contains("[flurry] session started", start);
		Assert.Contains("[ad] banner shown", start);
		Assert.Contains("[alert] Update Available | Do you want to Update this Game? | Update | Not Now", start);
		Assert.True(All<SoundManagaer>().Single().gameSFX[0].isPlaying);
		Assert.Equal("sound_on", SpriteOf("Sound/SoundOn"));
		// Answering the update alert with its Update button opens the store page.
		Assert.Contains("[url] market://details?id=com.telretix.iplschedule", Run("alert Update"));

		// Entering team selection and coming back with escape must not raise the update alert
		// again or create a second GameManager, SoundManagaer or ThirdParties.
		string again = Run("call ButtonHandler.PlayBtn", "key escape");
		Assert.Equal("IntroScene", Scene);
		Assert.DoesNotContain("[alert] Update Available", again);
		Assert.Single(All<GameManager>());
		Assert.Single(All<SoundManagaer>());
		Assert.Single(All<ThirdParties>());
	}

	[Fact]
	public void SoundOffIsShownAndMutesAcrossScenesAndRuns() {
		Run("call ButtonHandler.SoundOnOff");
		SoundManagaer sound = SoundManagaer._obj;
		Assert.Equal("sound_off", SpriteOf("Sound/SoundOff"));
		// When sound is off, the Sound button's first child is hidden, and it stays hidden in the
		// next scene.
		Assert.False(Find("Sound").transform.GetChild(0).gameObject.activeSelf);
		Assert.All(sound.gameSFX, source => Assert.True(source.mute));

		Run("call ButtonHandler.PlayBtn", "wait 0.1");
		Assert.False(Find("Sound").transform.GetChild(0).gameObject.activeSelf);

		// After a new boot the saved setting is read back, so sound stays off until it is toggled
		// on again.
		Program.Boot();
		Run("wait 4");
		Assert.Equal("sound_off", SpriteOf("Sound/SoundOff"));
		Assert.All(SoundManagaer._obj.gameSFX, source => Assert.True(source.mute));

		Run("call ButtonHandler.SoundOnOff");
		Assert.Equal("sound_on", SpriteOf("Sound/SoundOn"));
		Assert.All(SoundManagaer._obj.gameSFX, source => Assert.False(source.mute));
	}

	[Fact]
	public void BackKeyOnTheMenuAsksBeforeQuitting() {
		Assert.Contains("[alert] Exit Game? | Are you sure? | Quit | Cancel", Run("key escape"));
		// Cancel dismisses the alert, and a second later the game is still running in the menu.
		Run("alert Cancel", "wait 1");
		Assert.False(Host.quit);
		Assert.Equal("IntroScene", Scene);

		// Quit ends the app and closes the analytics session.
		string quit = Run("key escape", "alert Quit");
		Assert.True(Host.quit);
		Assert.Contains("[flurry] session ended", quit);
	}

	[Fact]
	public void MoreGamesSlideInWithTheirIconsAndOpenTheirLinks() {
		var panel = (RectTransform)GameObject.Find("MoreGames").transform;
		// One second is enough for the panel to slide from y = -800 up to 0.
		Run("call ButtonHandler.ShowMoreGames", "wait 1");
		Assert.Equal(0, panel.anchoredPosition.y, 1);
		Assert.Equal("Street Cricket", TextOf("MoreGames/MoreGamesGrid/1/Name"));
		Assert.Equal("superover", SpriteOf("MoreGames/MoreGamesGrid/3/Icon"));
		// Clicking the second grid entry and calling the handler with 3 both open that game's
		// store page.
		Assert.Contains("[url] market://details?id=com.example.bowlingmaster", Run("click 2"));
		Assert.Contains("[url] market://details?id=com.example.superover", Run("call ButtonHandler.MoreGamesButtonClick 3"));

		// While the panel is open, escape hides it instead of raising the exit alert.
		Assert.DoesNotContain("[alert]", Run("key escape", "wait 1"));
		Assert.Equal(-800, panel.anchoredPosition.y, 1);
		Assert.False(ButtonHandler._obj.b_isMoreGamesOn);

		// HideScrollView called right after ShowMoreGames also leaves the panel at -800.
		Run("call ButtonHandler.ShowMoreGames", "call ButtonHandler.HideScrollView", "wait 1");
		Assert.Equal(-800, panel.anchoredPosition.y, 1);
	}

	[Fact]
	public void ThePromoShowsItsIconAndOpensItsLink() {
		Run("wait 1");
		Assert.Equal("cricketquiz", SpriteOf("YoYo"));
		Assert.Equal(187, ((RectTransform)Find("YoYo/Rope").transform).anchoredPosition.y, 1);
		// A click logs an event with the promoted game's name before opening its page.
		string click = Run("call YoYoController.OnYoyoClicked");
		Assert.Contains("[flurry] event Yoyo Click: Cricket Quiz", click);
		Assert.Contains("[url] market://details?id=com.example.cricketquiz", click);
		Assert.Contains("[url] market://details?id=com.telretix.iplt20cricket2015", Run("call ButtonHandler.InstallIPLGame"));
		Assert.Contains("[url] market://details?id=com.telretix.iplschedule", Run("call ButtonHandler.RateMyApp"));
	}

	[Fact]
	public void OfflineTheMenuLinksOnlyToast() {
		string offline = Run("offline on", "call ButtonHandler.ShowMoreGames", "call ButtonHandler.InstallIPLGame", "call ButtonHandler.RateMyApp", "call ButtonHandler.ShowLiveMatch");
		// Offline, each of the four buttons gives one toast and no link opens, and the more-games
		// panel stays closed.
		Assert.Equal(4, offline.Split('\n').Count(line => line == "[toast] Check Your Internet Connection!"));
		Assert.DoesNotContain("[url]", offline);
		Assert.False(ButtonHandler._obj.b_isMoreGamesOn);
		Assert.Equal("IntroScene", Scene);
	}

	[Fact]
	public void WithoutTheFeedTheDefaultsStandAndNoGamesAreListed() {
		Program.Boot();
		// With the server cut off before start-up the feed never arrives, so no update alert
		// appears and the built-in defaults stand.
		ServerUnreachable();
		string start = Run("wait 4");
		Assert.DoesNotContain("[alert] Update Available", start);
		Assert.Equal(0, ThirdParties.i.TotalNumberOfGames);
		Assert.Equal(3, ThirdParties.i.interstitialFrequency);
		Assert.Equal(120, ThirdParties.i.iplScheduleList.Count);
		Assert.Equal(0, GameObject.Find("MoreGamesGrid").transform.childCount);
	}

	[Fact]
	public void MainLogsAnEventEvery300FramesAndEndsItsSession() {
		int frame = Time.frameCount;
		string events = Run("wait 10");
		// This counts the multiples of 300 in (frame, frame + 600], assuming the 10 s wait
		// advances 600 frames; from frame 250 it is 850 / 300 - 250 / 300 = 2 - 0 = 2 events.
		int expected = (frame + 600) / 300 - frame / 300;
		Assert.Equal(expected, events.Split('\n').Count(line => line == "[flurry] event test update"));
		Assert.Contains("[flurry] session ended", Run("quit"));
	}
}
