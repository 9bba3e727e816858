// The scenes, built as their scene files would: each holds what its scripts look up or are handed
// in the inspector. Art is blank sprites with telling names.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Each code names a match scene that Match builds. The order also fixes which logo sprite goes
	/// to which leaderboard field in GameOverScene.
	/// </summary>
	static readonly string[] Teams = { "MI", "CSK", "KKR", "RCB", "RR", "DD", "KXIP", "SRH" };
	// The logo slots of the schedule screen and of the teams screen; slot 8 is the fallback.
	static readonly string[] ScheduleLogos = { "Chennai", "Delhi", "Punjab", "Kolkata", "Mumbai", "Bangalore", "Hyderabad", "Rajasthan", "unknown", "Pune", "Gujarat" };
	/// <summary>
	/// Both arrays become sprites named "logo_" plus the entry, but in different orders, so one
	/// index means different teams: index 1 is Delhi in ScheduleLogos and Mumbai in TeamLogos.
	/// </summary>
	static readonly string[] TeamLogos = { "Chennai", "Mumbai", "Hyderabad", "Bangalore", "Kolkata", "Punjab", "Delhi", "Rajasthan", "unknown", "Pune", "Gujarat" };

	/// <summary>
	/// Every scene name maps to its builder. All eight team codes share Match, so each match scene
	/// holds the same objects.
	/// </summary>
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
		// With no parent the object becomes a root, which Program.Show lists as a tree of its own.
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
		// Each call makes a new 64 by 64 texture named after the art label, with the sprite
		// covering all of it and its pivot at the centre.
		return Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
	}

	static Sprite[] Logos(string[] slots) {
		return slots.Select(team => Art("logo_" + team)).ToArray();
	}

	static GameObject Prefab(GameObject go) {
		// The object stays in the scene like any other; Host is only told to treat it as a prefab,
		// and returning it lets the call wrap a builder inline.
		Host.MakePrefab(go);
		return go;
	}

	static GameObject SoundButtons() {
		// Each screen gets its own copy of this root, with SoundOn and SoundOff pictures, as its
		// soundContainer.
		GameObject sound = Make("Sound");
		Picture("SoundOn", sound, "sound_on");
		Picture("SoundOff", sound, "sound_off");
		return sound;
	}

	static void Splash() {
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		// The company logo is a separate root, reachable from IntroScene only through this field.
		camera.AddComponent<IntroScene>().CompanyLogo = Picture("CompanyLogo", null, "company_logo").gameObject;
		GameObject manager = Make("GameManager");
		manager.AddComponent<GameManager>();
		manager.AddComponent<main>();
		GameObject sound = Make("SoundManager");
		string[] clips = { "IntroMusic", "GameOverMusic", "BallHitSound", "BowledSound", "StumpsSound", "SixSound", "MileStoneSound", "CrowdSound" };
		// One AudioSource child is made per clip, in the order listed, so the position in gameSFX
		// picks the sound: 0 is IntroMusic and 7 is CrowdSound.
		sound.AddComponent<SoundManagaer>().gameSFX = clips.Select(clip => Make(clip, sound).AddComponent<AudioSource>()).ToArray();
		// ThirdParties is made only here, in the splash scene; its Awake keeps the first instance
		// across later scene loads.
		Make("ThirdParties").AddComponent<ThirdParties>();
	}

	static void Intro() {
		GameObject menu = Make("Menu");
		menu.AddComponent<IntroScenePlay>().soundContainer = SoundButtons();
		ButtonHandler buttons = menu.AddComponent<ButtonHandler>();
		GameObject panel = buttons.moreGames = Make("MoreGames");
		((RectTransform)panel.transform).anchoredPosition = new Vector2(0, -800);
		// The panel starts at y = -800, the same value the tween gets as hiddenY, so it begins in
		// its hidden place.
		TweenY tween = panel.AddComponent<TweenY>();
		tween.hiddenY = -800;
		// The strip template is its own root, not a child of the panel; it carries the Button, an
		// Icon picture and an empty Name label.
		GameObject strip = Prefab(Make("MoreGameStrip"));
		strip.AddComponent<Button>();
		Picture("Icon", strip, "icon_blank");
		Label("Name", strip);
		Make("MoreGamesGrid", panel).AddComponent<MoreGamesData>().m_strip = strip;
		// The promo picture is another root; its Rope child is set at (-126, 400) below.
		GameObject yoyo = Picture("YoYo", null, "promo_blank").gameObject;
		YoYoController promo = yoyo.AddComponent<YoYoController>();
		promo.rope = Make("Rope", yoyo);
		((RectTransform)promo.rope.transform).anchoredPosition = new Vector2(-126, 400);
	}

	static void TeamSelection() {
		GameObject root = Make("TeamSelection");
		root.AddComponent<TeamSelection>().soundContainer = SoundButtons();
		// No field refers to this empty root, so it can only be reached by its name.
		Make("TeamContainerNew");
		root.AddComponent<ButtonHandler>().SelectTeamText = Label("SelectTeamText", root, "Select Your Team").gameObject;
	}

	/// <summary>
	/// Builds a group of five star pictures, all showing the full star at first, plus the
	/// empty-star sprite to swap in; wickets and animated are copied onto the controller.
	/// </summary>
	static void Stars(string name, int wickets, bool animated) {
		StarController stars = Make(name).AddComponent<StarController>();
		stars.num_wickets = wickets;
		stars.b_animatedStars = animated;
		stars.emptyStarSprite = Art("star_empty");
		for (int i = 1; i <= 5; i++) {
			Picture("Star" + i, stars.gameObject, "star_full");
		}
	}

	static void MatchSelection() {
		GameObject root = Make("MatchSelection");
		MainMenu menu = root.AddComponent<MainMenu>();
		menu.soundContainer = SoundButtons();
		menu.CompanyLogo = Picture("CompanyLogo", root, "company_logo").gameObject;
		menu.GameLogo = Picture("GameLogo", root, "game_logo").gameObject;
		// One best-score label and one still star group are made per wicket count, named
		// bestScore_1, Stars_1 and so on for 1, 3 and 5.
		foreach (int wickets in new[] { 1, 3, 5 }) {
			Label("bestScore_" + wickets, root);
			Stars("Stars_" + wickets, wickets, false);
		}
		root.AddComponent<ButtonHandler>().SelectMatchText = Label("SelectMatchText", root, "Select Wickets").gameObject;
	}

	/// <summary>
	/// Only bodies built with trigger set get a Collider2D. The ball, ballHit and the six zones get
	/// one; fireworks, the fielder, the slideshow and the flash do not.
	/// </summary>
	static GameObject Body(string name, bool trigger, string art) {
		GameObject go = Make(name);
		go.AddComponent<SpriteRenderer>().sprite = Art(art);
		if (trigger) {
			go.AddComponent<Collider2D>();
		}
		return go;
	}

	static void Match() {
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SetViewPort>();
		PlayerController player = Make("Player").AddComponent<PlayerController>();
		// Both ball templates are prefabs, and only ballHit gets a Rigidbody2D.
		player.ball = Prefab(Body("ball", true, "ball"));
		player.ball.AddComponent<BallController>();
		player.ballHit = Prefab(Body("ballHit", true, "ball"));
		player.ballHit.AddComponent<Rigidbody2D>();
		player.ballHit.AddComponent<BallhitController>();
		player.fireWorks = Prefab(Body("fireworks", false, "fireworks"));
		player.fireWorks.AddComponent<DestroyObj>();
		player.scoreText = Label("Score", null);
		player.wicketText = Label("Wickets", null);
		// Five scoring zones and the stumps, each with a collider and an Animator.
		foreach (string zone in new[] { "Six", "Four", "Three", "Two", "One", "Stumps" }) {
			Body(zone, true, "zone_" + zone).AddComponent<Animator>();
		}
		GameObject fielder = Body("Fielder", false, "fielder");
		fielder.AddComponent<Animator>();
		// The fielder's body has no collider; its Hand child carries one along with RotateHand.
		GameObject hand = Make("Hand", fielder);
		hand.AddComponent<Collider2D>();
		hand.AddComponent<RotateHand>();
		Body("SlideShow", false, "hoarding_1").AddComponent<SlideShow>()._sprites = new[] { Art("hoarding_1"), Art("hoarding_2"), Art("hoarding_3") };
		FlashController flash = Body("Flash", false, "camera_flash").AddComponent<FlashController>();
		flash.xRangeMin = -8;
		flash.xRangeMax = 8;
		flash.yRangeMin = 1;
		flash.yRangeMax = 4;
		GameObject pause = player.pauseMenu = Make("PauseMenu");
		Label("Paused", pause, "Paused");
		// The pause menu is built whole and then switched off, so Show leaves it out until it is
		// switched on.
		pause.SetActive(false);
		Make("Buttons").AddComponent<ButtonHandler>();
	}

	static void GameOverScene() {
		GameObject root = Make("GameOver");
		root.AddComponent<GameOver>().soundContainer = SoundButtons();
		foreach (int wickets in new[] { 1, 3, 5 }) {
			Label("bestScore_" + wickets, root);
		}
		// The game-over screen has one animated group named Stars, starting from zero wickets.
		Stars("Stars", 0, true);
		TeamLeaderboard board = Make("TeamLeaderboard").AddComponent<TeamLeaderboard>();
		board.TeamStatsLogo = new System.Collections.Generic.List<Image>();
		board.TeamNameText = new System.Collections.Generic.List<Text>();
		board.TeamLogoPosition = new System.Collections.Generic.List<RectTransform>();
		// Eight logos sit in two rows of four. i % 4 picks x from -245, -85, 85, 245 and i / 4
		// picks y 6 or -153, so i = 5 lands at (-85, -153).
		for (int i = 0; i < 8; i++) {
			Image logo = Picture("Team" + (i + 1), board.gameObject, "logo_blank");
			((RectTransform)logo.transform).anchoredPosition = new Vector2(new[] { -245, -85, 85, 245 }[i % 4], new[] { 6, -153 }[i / 4]);
			board.TeamStatsLogo.Add(logo);
			board.TeamLogoPosition.Add((RectTransform)logo.transform);
			// Each logo's Score label goes into TeamNameText at the same index as the logo, which
			// keeps the three lists aligned.
			board.TeamNameText.Add(Label("Score", logo.gameObject));
		}
		GameObject popup = Make("YourScorePopup", board.gameObject);
		board.yourScorePopup = (RectTransform)popup.transform;
		board.yourScore = Label("YourScore", popup);
		// The sprites follow Teams, so logos[6] is logo_KXIP and goes to kxpLogo.
		Sprite[] logos = Teams.Select(team => Art("logo_" + team)).ToArray();
		board.miLogo = logos[0];
		board.cskLogo = logos[1];
		board.kkrLogo = logos[2];
		board.rcbLogo = logos[3];
		board.rrLogo = logos[4];
		board.ddLogo = logos[5];
		board.kxpLogo = logos[6];
		board.srhLogo = logos[7];
		Make("Stats").AddComponent<StatsAnim>().Amount = 100;
		root.AddComponent<ButtonHandler>();
	}

	/// <summary>A fixture row: team logos, "vs", venue, time, result, view-result button, match number.</summary>
	static GameObject Fixture(string name, GameObject parent) {
		// The same layout serves both the schedule's Strip template and the fourteen fixture rows
		// of the teams panel.
		GameObject row = Make(name, parent);
		Picture("Team1", row, "logo_blank");
		Picture("Team2", row, "logo_blank");
		Label("Vs", row, "vs");
		Label("Venue", row);
		Label("Time", row);
		// The result label and the view-result button start switched off, so a fresh row lists
		// neither until code turns them on.
		Label("Result", row).gameObject.SetActive(false);
		GameObject view = Make("ViewResultButton", row);
		view.AddComponent<Button>();
		view.SetActive(false);
		Label("Number", row);
		return row;
	}

	static void Schedule() {
		GameObject root = Make("IPLSchedule");
		IPLSchedule schedule = root.AddComponent<IPLSchedule>();
		schedule.soundContainer = SoundButtons();
		schedule.headline = Label("Headline", root, "IPL Schedule & Results 2015");
		schedule.strip_parent = Make("Content", root);
		schedule.team_logo = Logos(ScheduleLogos);
		// The Strip template is built as a root, apart from Content, which strip_parent names as
		// the parent.
		schedule.m_strip = Prefab(Fixture("Strip", null));
		GameObject popup = schedule.resultPopup = Make("ViewResult");
		// Eleven labels, one per line of a match result, all under a popup that starts switched
		// off.
		foreach (string line in new[] { "Title", "Venue", "Toss", "ManOfTheMatch", "Score1", "Score2", "BestBat1", "BestBat2", "BestBowl1", "BestBowl2", "Result" }) {
			Label(line, popup);
		}
		popup.SetActive(false);
		// The same back-button object is handed to both IPLSchedule and ButtonHandler, so either
		// one switching it on or off affects both. It starts inactive.
		GameObject back = schedule._backBtn_VR = Make("BackButtonResult");
		back.SetActive(false);
		root.AddComponent<ButtonHandler>()._backBtn_VR = back;
	}

	static void TeamsScreen() {
		GameObject root = Make("IPLTeams");
		IPLTeamDetail teams = root.AddComponent<IPLTeamDetail>();
		teams.headline = Label("Headline", root, "IPL Teams 2015");
		teams.teamLogoList = Logos(TeamLogos);
		GameObject buttons = Make("TeamButtons", root);
		// The eight team buttons take their art from the first eight TeamLogos entries; "unknown",
		// Pune and Gujarat are not used for buttons.
		Image[] logos = new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(i => Picture("TeamButton" + (i + 1), buttons, "logo_" + TeamLogos[i])).ToArray();
		teams.TeamPune = logos[0];
		teams.TeamGujarat = logos[7];
		GameObject panel = teams.TeamDetails = Make("TeamDetail");
		// The six detail labels are stored in this order, so an index in teamDetails always means
		// the same line: 0 is TeamName and 5 is Venue.
		teams.teamDetails = new[] { "TeamName", "Owner", "Coach", "Captain", "Best", "Venue" }.Select(line => Label(line, panel)).ToArray();
		teams.TeamLogo = Picture("TeamLogo", panel, "logo_blank");
		teams.viewRect = (RectTransform)Make("Scroll", panel).transform;
		GameObject players = Make("Players", panel);
		// Labels Player1 to Player26 sit at indexes 0 to 25.
		teams.playerNames = Enumerable.Range(1, 26).Select(i => Label("Player" + i, players)).ToArray();
		teams.fixturesParent = Make("Fixtures", panel);
		// Fourteen fixture rows are built ahead of time under Fixtures, and no field refers to any
		// of them.
		for (int i = 0; i < 14; i++) {
			Fixture("Fixture", teams.fixturesParent);
		}
		// The whole detail panel starts hidden, rows included.
		panel.SetActive(false);
		GameObject back = teams._backBtn_VT = Make("BackButtonTeam");
		back.SetActive(false);
		root.AddComponent<ButtonHandler>()._backBtn_VT = back;
	}

	static void History() {
		GameObject root = Make("IPLHistory");
		IPLHistory history = root.AddComponent<IPLHistory>();
		// The history strip is a prefab root with four labels. Content serves both as _parent and,
		// through its transform, as _scorllRect.
		history._historyStrip = Prefab(Make("HistoryStrip"));
		foreach (string line in new[] { "Winner", "RunnerUp", "Season", "Result" }) {
			Label(line, history._historyStrip);
		}
		history._parent = Make("Content", root);
		history._scorllRect = (RectTransform)history._parent.transform;
		root.AddComponent<ButtonHandler>();
	}

	static void Points() {
		GameObject root = Make("IPLPoints");
		PointsTable table = root.AddComponent<PointsTable>();
		table.headline = Label("Headline", root, "IPL Points Table 2015");
		// Eight rows, each with nine labels in a fixed column order from Rank to NetRunRate.
		table.StripArray = Enumerable.Range(1, 8).Select(i => Make("Row" + i, root)).ToArray();
		foreach (GameObject row in table.StripArray) {
			foreach (string column in new[] { "Rank", "Team", "Played", "Won", "Lost", "Tied", "NoResult", "Points", "NetRunRate" }) {
				Label(column, row);
			}
		}
		root.AddComponent<ButtonHandler>();
	}

	static void Live() {
		GameObject root = Make("IPLLive");
		IPLLiveScore live = root.AddComponent<IPLLiveScore>();
		live.HeadingText = Label("Heading", root);
		live.VenueText = Label("Venue", root);
		live.TossText = Label("Toss", root);
		live.runrateText = Label("RunRate", root);
		// Only the result label starts with text; the other live labels start empty.
		live.ResultText = Label("Result", root, "Match in progress");
		live.TextRequiredRuns = Label("RequiredRuns", root);
		GameObject first = Make("Innings1", root), second = Make("Innings2", root);
		// Each innings gets its own list of three labels, in the order Score, RunRate, Overs.
		live.Inning1Detail = new[] { "Score", "RunRate", "Overs" }.Select(line => Label(line, first)).ToList();
		live.Inning2Detail = new[] { "Score", "RunRate", "Overs" }.Select(line => Label(line, second)).ToList();
		live._refreshBtn = Picture("RefreshButton", root, "refresh").gameObject;
		root.AddComponent<ButtonHandler>();
	}
}
