/*
 * Holds the one instance that every screen reaches through i: the first copy made survives scene
 * loads, and later copies destroy themselves. Start fills the schedule from a bundled resource,
 * then starts LoadSettings, which fetches the settings feed, overwrites the inspector defaults and
 * fills the more-games and yoyo lists. Once the lists are filled, it has MoreGamesData build its
 * grid, then downloads each icon in turn and hands it to MoreGamesData or YoYoController when they
 * exist. Native alert buttons come back through AlertButtonClicked, and the remaining methods pass
 * calls straight to the ad, analytics, toast and social services.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Singleton kept across scene loads: the app's settings feed, the guide's shared data lists, and
/// the ads, analytics, native dialogs and social services that every screen calls.
/// </summary>
public class ThirdParties : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake and left pointing at that instance for the rest of the run.
	/// </summary>
	public static ThirdParties i;

	public class IPLHistoryData {
		public string season, winner, runnerup, date, result;
	}

	/// <summary>
	/// A struct, so reading an entry from iplScheduleList gives a copy, and a changed field must be
	/// written back into the list to stick.
	/// </summary>
	public struct IPLScheduleDataStruct {
		public int match_no;
		public string team1, team2, venue, time, result;
	}

	public class IPLViewResult {
		public string toss, MOM, inn_score1, inn_score2, best_bat1, best_bat2, best_bowl1, best_bowl2;
	}

	public class IPLTeamDetail {
		public string team, owner, coach, captain, best, venue;
	}

	public class IPLPointsTable {
		public string TeamName, Match, Won, Lost, Tied, NoResult, Points, RunRate;
	}

	public class MoreGamesItem {
		public string game_no, game_name, game_link;
		public Texture2D image;
	}

	public class YoyoGamesItem {
		public string game_Name, game_Link;
		public Texture2D image;
	}

	// Inspector defaults, kept until the settings feed answers.
	public int isFullscreenAdActive = 1;
	public int isBannerActiveOutgame = 1;
	public int interstitialFrequency = 3;
	public int MusicOn = 1;
	public int YoYoActive;
	public int Current_Match;
	public int TotalNumberOfGames;
	public int totalYoyoGames;
	/// <summary>
	/// Index of the yoyo game whose icon, once downloaded, is handed to YoYoController; it is 0
	/// until assigned.
	/// </summary>
	public int showYoyoCounter;
	public bool b_isNewVersionAvailable;
	public bool b_isViewResultOn;
	public bool b_isTeamViewOn;

	public List<MoreGamesItem> moreGamesList = new List<MoreGamesItem>();
	public List<YoyoGamesItem> yoyoGamesList = new List<YoyoGamesItem>();
	public List<IPLHistoryData> iplHistoryData = new List<IPLHistoryData>();
	public List<IPLScheduleDataStruct> iplScheduleList = new List<IPLScheduleDataStruct>();
	public List<IPLViewResult> iplResultList = new List<IPLViewResult>();
	public List<IPLTeamDetail> iplTeamDetailList = new List<IPLTeamDetail>();
	public List<IPLPointsTable> iplPointsTable = new List<IPLPointsTable>();

	public List<string> Team_CSK = new List<string>();
	public List<string> Team_MI = new List<string>();
	public List<string> Team_SRH = new List<string>();
	public List<string> Team_RCB = new List<string>();
	public List<string> Team_KXIP = new List<string>();
	public List<string> Team_DD = new List<string>();
	public List<string> Team_RR = new List<string>();
	public List<string> Team_KKR = new List<string>();
	public List<string> Team_RPS = new List<string>();
	public List<string> Team_GL = new List<string>();

	string settingsUrl = "http://www.games.example/0mobile/dynamic/iplcricket/settings.json";
	string storeUrl = "market://details?id=com.telretix.iplschedule";

	void Awake () {
		// A second copy arriving with a reloaded scene destroys itself, as GameManager's does.
		if (i) {
			Destroy (gameObject);
		} else {
			i = this;
			DontDestroyOnLoad (this);
			// Only the surviving instance subscribes. A duplicate's OnDestroy removes a handler it
			// never added, which C# treats as no change.
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
		}
	}

	void OnDestroy () {
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}

	void Start () {
		// The Teams screen reads the schedule too, and may be opened before the Schedule screen.
		var jd = JSON.Parse ((Resources.Load ("iplSchedule") as TextAsset).text)["IPL"];
		// Each entry of the IPL array becomes one struct, in file order.
		for (int n = 0; n < jd.Count; n++) {
			iplScheduleList.Add (new IPLScheduleDataStruct {
				match_no = jd[n]["match_no"].AsInt,
				team1 = jd[n]["team1"].Value,
				team2 = jd[n]["team2"].Value,
				venue = jd[n]["venue"].Value,
				time = jd[n]["time"].Value,
				result = jd[n]["result"].Value
			});
		}
		StartCoroutine (LoadSettings ());
	}

	IEnumerator LoadSettings () {
		WWW _www = new WWW (settingsUrl);
		yield return _www;
		// On a failed request the defaults stay, both lists stay empty and nothing retries.
		if (_www.error != null) {
			Debug.Log ("Settings Error :  " + _www.error);
			yield break;
		}
		var jd = JSON.Parse (_www.text);
		isFullscreenAdActive = jd["isFullscreenAdActive"].AsInt;
		isBannerActiveOutgame = jd["isBannerActiveOutgame"].AsInt;
		interstitialFrequency = jd["interstitialFrequency"].AsInt;
		MusicOn = jd["MusicOn"].AsInt;
		YoYoActive = jd["YoYoActive"].AsInt;
		Current_Match = jd["Current_Match"].AsInt;
		// Any version value that differs from Application.version, older or newer, marks a new
		// version as available.
		b_isNewVersionAvailable = jd["version"].Value != Application.version;

		for (int n = 0; n < jd["moregames"].Count; n++) {
			var game = jd["moregames"][n];
			moreGamesList.Add (new MoreGamesItem { game_no = game["game_no"], game_name = game["game_name"], game_link = game["game_link"] });
		}
		TotalNumberOfGames = moreGamesList.Count;
		for (int n = 0; n < jd["yoyogames"].Count; n++) {
			var game = jd["yoyogames"][n];
			yoyoGamesList.Add (new YoyoGamesItem { game_Name = game["game_Name"], game_Link = game["game_Link"] });
		}
		totalYoyoGames = yoyoGamesList.Count;
		// The grid is built once both lists are complete but before any icon arrives; each icon
		// then updates it separately.
		if (MoreGamesData._obj) {
			MoreGamesData._obj.InitGrid ();
		}

		for (int n = 0; n < moreGamesList.Count; n++) {
			// Icons are fetched one after another by index, so a slow icon holds up the rest and a
			// failed one leaves that entry's image null. The URL is read again from jd because the
			// items keep none.
			WWW icon = new WWW (jd["moregames"][n]["image"]);
			yield return icon;
			if (icon.error == null) {
				moreGamesList[n].image = icon.texture;
				if (MoreGamesData._obj) {
					MoreGamesData._obj.SetMoreGamesImage ();
				}
			}
		}
		for (int n = 0; n < yoyoGamesList.Count; n++) {
			WWW icon = new WWW (jd["yoyogames"][n]["image"]);
			yield return icon;
			if (icon.error == null) {
				yoyoGamesList[n].image = icon.texture;
				// Only the icon at showYoyoCounter is passed on to YoYoController; the others are
				// only stored.
				if (YoYoController._obj && n == showYoyoCounter) {
					YoYoController._obj.GetTextureForYoYo ();
				}
			}
		}
	}

	void AlertButtonClicked (string button) {
		// Titles must match exactly; any other button does nothing here.
		if (button == "Quit") {
			Application.Quit ();
		} else if (button == "Update") {
			Application.OpenURL (storeUrl);
		}
	}

	public bool IsInternetAvailable () {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowToastMessage (string message) {
		EtceteraAndroid.showToast (message, true);
	}

	public void FlurryEvents (string eventName) {
		FlurryAgent.Instance.logEvent (eventName);
	}

	public void GA_LogScreen (string screen) {
		ScreenAnalytics.LogScreen (screen);
	}

	public void RequestInterstitial () {
		AdNetwork.RequestInterstitial ();
	}

	public void ShowInterstitial () {
		AdNetwork.ShowInterstitial ();
	}

	public void ShowBanner () {
		AdNetwork.ShowBanner ();
	}

	public void HideBanner () {
		AdNetwork.HideBanner ();
	}

	public void ReportAchievements (string id, string achievementName, int points) {
		Debug.Log ("Achievement : " + achievementName + " (" + points + ")");
		// Progress is always 100, a completed achievement, and the outcome is only logged.
		Social.ReportProgress (id, 100.0, success => Debug.Log ("Achievement reported : " + success));
	}

	public void LoadLeaderBoard () {
		// The total score is reported first, and the leaderboard opens in the callback whether or
		// not the report succeeded.
		Social.ReportScore (GameManager._obj.TOTAL_GAME_SCORE, "LEADERBOARD_TOTAL_SCORE", success => Social.ShowLeaderboardUI ());
	}

	public void LoadAchievements () {
		Social.ShowAchievementsUI ();
	}
}
