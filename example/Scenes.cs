// The scenes, built as their scene files would: each holds what its scripts look up or are handed
// in the inspector. Art is blank sprites with telling names.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	static readonly string[] Teams = { "MI", "CSK", "KKR", "RCB", "RR", "DD", "KXIP", "SRH" };
	// The logo slots of the schedule screen and of the teams screen; slot 8 is the fallback.
	static readonly string[] ScheduleLogos = { "Chennai", "Delhi", "Punjab", "Kolkata", "Mumbai", "Bangalore", "Hyderabad", "Rajasthan", "unknown", "Pune", "Gujarat" };
	static readonly string[] TeamLogos = { "Chennai", "Mumbai", "Hyderabad", "Bangalore", "Kolkata", "Punjab", "Delhi", "Rajasthan", "unknown", "Pune", "Gujarat" };

	public static void Register() {
		Host.AddScene("Splash", Splash);
		Host.AddScene("IntroScene", Intro);
		Host.AddScene("TeamSelection", TeamSelection);
		Host.AddScene("MatchSelection", MatchSelection);
		foreach (string team in Teams) {
			Host.AddScene(team, Match);
		}
		Host.AddScene("GameOverScene", GameOverScene);
		Host.AddScene("IPLSchedule", Schedule);
		Host.AddScene("IPLTeams", TeamsScreen);
		Host.AddScene("IPLHistory", History);
		Host.AddScene("IPLPoints", Points);
		Host.AddScene("IPLLive", Live);
	}

	static GameObject Make(string name, GameObject parent = null) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "") {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent, string art) {
		Image image = Make(name, parent).AddComponent<Image>();
		image.sprite = Art(art);
		return image;
	}

	static Sprite Art(string name) {
		return Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
	}

	static Sprite[] Logos(string[] slots) {
		return slots.Select(team => Art("logo_" + team)).ToArray();
	}

	static GameObject Prefab(GameObject go) {
		Host.MakePrefab(go);
		return go;
	}

	static GameObject SoundButtons() {
		GameObject sound = Make("Sound");
		Picture("SoundOn", sound, "sound_on");
		Picture("SoundOff", sound, "sound_off");
		return sound;
	}

	static T With<T>(GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}

	static void Splash() {
		GameObject camera = Make("Main Camera");
		With<Camera>(camera);
		With<IntroScene>(camera).CompanyLogo = Picture("CompanyLogo", null, "company_logo").gameObject;
		GameObject manager = Make("GameManager");
		With<GameManager>(manager);
		With<main>(manager);
		GameObject sound = Make("SoundManager");
		string[] clips = { "IntroMusic", "GameOverMusic", "BallHitSound", "BowledSound", "StumpsSound", "SixSound", "MileStoneSound", "CrowdSound" };
		With<SoundManagaer>(sound).gameSFX = clips.Select(clip => With<AudioSource>(Make(clip, sound))).ToArray();
		With<ThirdParties>(Make("ThirdParties"));
	}

	static void Intro() {
		GameObject menu = Make("Menu");
		With<IntroScenePlay>(menu).soundContainer = SoundButtons();
		ButtonHandler buttons = With<ButtonHandler>(menu);
		GameObject panel = buttons.moreGames = Make("MoreGames");
		((RectTransform)panel.transform).anchoredPosition = new Vector2(0, -800);
		TweenY tween = With<TweenY>(panel);
		tween.hiddenY = -800;
		GameObject strip = Prefab(Make("MoreGameStrip"));
		With<Button>(strip);
		Picture("Icon", strip, "icon_blank");
		Label("Name", strip);
		With<MoreGamesData>(Make("MoreGamesGrid", panel)).m_strip = strip;
		GameObject yoyo = Picture("YoYo", null, "promo_blank").gameObject;
		YoYoController promo = With<YoYoController>(yoyo);
		promo.rope = Make("Rope", yoyo);
		((RectTransform)promo.rope.transform).anchoredPosition = new Vector2(-126, 400);
	}

	static void TeamSelection() {
		GameObject root = Make("TeamSelection");
		With<TeamSelection>(root).soundContainer = SoundButtons();
		Make("TeamContainerNew");
		With<ButtonHandler>(root).SelectTeamText = Label("SelectTeamText", root, "Select Your Team").gameObject;
	}

	static void Stars(string name, int wickets, bool animated) {
		StarController stars = With<StarController>(Make(name));
		stars.num_wickets = wickets;
		stars.b_animatedStars = animated;
		stars.emptyStarSprite = Art("star_empty");
		for (int i = 1; i <= 5; i++) {
			Picture("Star" + i, stars.gameObject, "star_full");
		}
	}

	static void MatchSelection() {
		GameObject root = Make("MatchSelection");
		MainMenu menu = With<MainMenu>(root);
		menu.soundContainer = SoundButtons();
		menu.CompanyLogo = Picture("CompanyLogo", root, "company_logo").gameObject;
		menu.GameLogo = Picture("GameLogo", root, "game_logo").gameObject;
		foreach (int wickets in new[] { 1, 3, 5 }) {
			Label("bestScore_" + wickets, root);
			Stars("Stars_" + wickets, wickets, false);
		}
		With<ButtonHandler>(root).SelectMatchText = Label("SelectMatchText", root, "Select Wickets").gameObject;
	}

	static GameObject Body(string name, bool trigger, string art) {
		GameObject go = Make(name);
		With<SpriteRenderer>(go).sprite = Art(art);
		if (trigger) {
			With<Collider2D>(go);
		}
		return go;
	}

	static void Match() {
		GameObject camera = Make("Main Camera");
		With<Camera>(camera);
		With<SetViewPort>(camera);
		PlayerController player = With<PlayerController>(Make("Player"));
		player.ball = Prefab(Body("ball", true, "ball"));
		With<BallController>(player.ball);
		player.ballHit = Prefab(Body("ballHit", true, "ball"));
		With<Rigidbody2D>(player.ballHit);
		With<BallhitController>(player.ballHit);
		player.fireWorks = Prefab(Body("fireworks", false, "fireworks"));
		With<DestroyObj>(player.fireWorks);
		player.scoreText = Label("Score", null);
		player.wicketText = Label("Wickets", null);
		foreach (string zone in new[] { "Six", "Four", "Three", "Two", "One", "Stumps" }) {
			With<Animator>(Body(zone, true, "zone_" + zone));
		}
		GameObject fielder = Body("Fielder", false, "fielder");
		With<Animator>(fielder);
		GameObject hand = Make("Hand", fielder);
		With<Collider2D>(hand);
		With<RotateHand>(hand);
		With<SlideShow>(Body("SlideShow", false, "hoarding_1"))._sprites = new[] { Art("hoarding_1"), Art("hoarding_2"), Art("hoarding_3") };
		FlashController flash = With<FlashController>(Body("Flash", false, "camera_flash"));
		flash.xRangeMin = -8;
		flash.xRangeMax = 8;
		flash.yRangeMin = 1;
		flash.yRangeMax = 4;
		GameObject pause = player.pauseMenu = Make("PauseMenu");
		Label("Paused", pause, "Paused");
		pause.SetActive(false);
		With<ButtonHandler>(Make("Buttons"));
	}

	static void GameOverScene() {
		GameObject root = Make("GameOver");
		With<GameOver>(root).soundContainer = SoundButtons();
		foreach (int wickets in new[] { 1, 3, 5 }) {
			Label("bestScore_" + wickets, root);
		}
		Stars("Stars", 0, true);
		TeamLeaderboard board = With<TeamLeaderboard>(Make("TeamLeaderboard"));
		board.TeamStatsLogo = new System.Collections.Generic.List<Image>();
		board.TeamNameText = new System.Collections.Generic.List<Text>();
		board.TeamLogoPosition = new System.Collections.Generic.List<RectTransform>();
		for (int i = 0; i < 8; i++) {
			Image logo = Picture("Team" + (i + 1), board.gameObject, "logo_blank");
			((RectTransform)logo.transform).anchoredPosition = new Vector2(new[] { -245, -85, 85, 245 }[i % 4], new[] { 6, -153 }[i / 4]);
			board.TeamStatsLogo.Add(logo);
			board.TeamLogoPosition.Add((RectTransform)logo.transform);
			board.TeamNameText.Add(Label("Score", logo.gameObject));
		}
		GameObject popup = Make("YourScorePopup", board.gameObject);
		board.yourScorePopup = (RectTransform)popup.transform;
		board.yourScore = Label("YourScore", popup);
		Sprite[] logos = Teams.Select(team => Art("logo_" + team)).ToArray();
		board.miLogo = logos[0];
		board.cskLogo = logos[1];
		board.kkrLogo = logos[2];
		board.rcbLogo = logos[3];
		board.rrLogo = logos[4];
		board.ddLogo = logos[5];
		board.kxpLogo = logos[6];
		board.srhLogo = logos[7];
		With<StatsAnim>(Make("Stats")).Amount = 100;
		With<ButtonHandler>(root);
	}

	/// <summary>A fixture row: team logos, "vs", venue, time, result, view-result button, match number.</summary>
	static GameObject Fixture(string name, GameObject parent) {
		GameObject row = Make(name, parent);
		Picture("Team1", row, "logo_blank");
		Picture("Team2", row, "logo_blank");
		Label("Vs", row, "vs");
		Label("Venue", row);
		Label("Time", row);
		Label("Result", row).gameObject.SetActive(false);
		GameObject view = Make("ViewResultButton", row);
		With<Button>(view);
		view.SetActive(false);
		Label("Number", row);
		return row;
	}

	static void Schedule() {
		GameObject root = Make("IPLSchedule");
		IPLSchedule schedule = With<IPLSchedule>(root);
		schedule.soundContainer = SoundButtons();
		schedule.headline = Label("Headline", root, "IPL Schedule & Results 2015");
		schedule.strip_parent = Make("Content", root);
		schedule.team_logo = Logos(ScheduleLogos);
		schedule.m_strip = Prefab(Fixture("Strip", null));
		GameObject popup = schedule.resultPopup = Make("ViewResult");
		foreach (string line in new[] { "Title", "Venue", "Toss", "ManOfTheMatch", "Score1", "Score2", "BestBat1", "BestBat2", "BestBowl1", "BestBowl2", "Result" }) {
			Label(line, popup);
		}
		popup.SetActive(false);
		GameObject back = schedule._backBtn_VR = Make("BackButtonResult");
		back.SetActive(false);
		With<ButtonHandler>(root)._backBtn_VR = back;
	}

	static void TeamsScreen() {
		GameObject root = Make("IPLTeams");
		IPLTeamDetail teams = With<IPLTeamDetail>(root);
		teams.headline = Label("Headline", root, "IPL Teams 2015");
		teams.teamLogoList = Logos(TeamLogos);
		GameObject buttons = Make("TeamButtons", root);
		Image[] logos = new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(i => Picture("TeamButton" + (i + 1), buttons, "logo_" + TeamLogos[i])).ToArray();
		teams.TeamPune = logos[0];
		teams.TeamGujarat = logos[7];
		GameObject panel = teams.TeamDetails = Make("TeamDetail");
		teams.teamDetails = new[] { "TeamName", "Owner", "Coach", "Captain", "Best", "Venue" }.Select(line => Label(line, panel)).ToArray();
		teams.TeamLogo = Picture("TeamLogo", panel, "logo_blank");
		teams.viewRect = (RectTransform)Make("Scroll", panel).transform;
		GameObject players = Make("Players", panel);
		teams.playerNames = Enumerable.Range(1, 26).Select(i => Label("Player" + i, players)).ToArray();
		teams.fixturesParent = Make("Fixtures", panel);
		for (int i = 0; i < 14; i++) {
			Fixture("Fixture", teams.fixturesParent);
		}
		panel.SetActive(false);
		GameObject back = teams._backBtn_VT = Make("BackButtonTeam");
		back.SetActive(false);
		With<ButtonHandler>(root)._backBtn_VT = back;
	}

	static void History() {
		GameObject root = Make("IPLHistory");
		IPLHistory history = With<IPLHistory>(root);
		history._historyStrip = Prefab(Make("HistoryStrip"));
		foreach (string line in new[] { "Winner", "RunnerUp", "Season", "Result" }) {
			Label(line, history._historyStrip);
		}
		history._parent = Make("Content", root);
		history._scorllRect = (RectTransform)history._parent.transform;
		With<ButtonHandler>(root);
	}

	static void Points() {
		GameObject root = Make("IPLPoints");
		PointsTable table = With<PointsTable>(root);
		table.headline = Label("Headline", root, "IPL Points Table 2015");
		table.StripArray = Enumerable.Range(1, 8).Select(i => Make("Row" + i, root)).ToArray();
		foreach (GameObject row in table.StripArray) {
			foreach (string column in new[] { "Rank", "Team", "Played", "Won", "Lost", "Tied", "NoResult", "Points", "NetRunRate" }) {
				Label(column, row);
			}
		}
		With<ButtonHandler>(root);
	}

	static void Live() {
		GameObject root = Make("IPLLive");
		IPLLiveScore live = With<IPLLiveScore>(root);
		live.HeadingText = Label("Heading", root);
		live.VenueText = Label("Venue", root);
		live.TossText = Label("Toss", root);
		live.runrateText = Label("RunRate", root);
		live.ResultText = Label("Result", root, "Match in progress");
		live.TextRequiredRuns = Label("RequiredRuns", root);
		GameObject first = Make("Innings1", root), second = Make("Innings2", root);
		live.Inning1Detail = new[] { "Score", "RunRate", "Overs" }.Select(line => Label(line, first)).ToList();
		live.Inning2Detail = new[] { "Score", "RunRate", "Overs" }.Select(line => Label(line, second)).ToList();
		live._refreshBtn = Picture("RefreshButton", root, "refresh").gameObject;
		With<ButtonHandler>(root);
	}
}
