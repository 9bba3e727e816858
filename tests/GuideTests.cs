using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The guide's screens: schedule, teams, points table, history and live score, and their back key.</summary>
public class GuideTests : GameTest {

	static string Strip(int index, string child) { return "IPLSchedule/Content/" + index + "/" + child; }

	[Fact]
	public void TheScheduleListsTheSeasonAndOpensAndClosesAResult() {
		Run("call ButtonHandler.ShowIPLSchedule 0", "wait 0.1");
		Assert.Equal(60, Find("IPLSchedule/Content").transform.childCount);
		Assert.Equal("1", TextOf(Strip(0, "Number")));
		Assert.Equal("60", TextOf(Strip(59, "Number")));
		Assert.Equal("logo_Chennai", SpriteOf(Strip(0, "Team1")));
		Assert.Equal("logo_Rajasthan", SpriteOf(Strip(0, "Team2")));
		Assert.Equal("logo_Delhi", SpriteOf(Strip(1, "Team2")));
		Assert.Equal("Delhi won by 6 wickets", TextOf(Strip(1, "Result")));
		Assert.Equal(58 * 88 - 2 * 88, ((RectTransform)Find("IPLSchedule/Content").transform).anchoredPosition.y);
		Assert.Equal(60 * 88, ((RectTransform)Find("IPLSchedule/Content").transform).sizeDelta.y);

		Run("click 1");
		Assert.True(ThirdParties.i.b_isViewResultOn);
		Assert.Equal("Venue: Mumbai Cricket Ground", TextOf("ViewResult/Venue"));
		Assert.Equal("Toss: Delhi won the toss and elected to field", TextOf("ViewResult/Toss"));
		Assert.Equal("Player of the match: MI15 Player 4", TextOf("ViewResult/ManOfTheMatch"));
		Assert.Equal("Mumbai 127/8 (20.0 Ov)", TextOf("ViewResult/Score1"));
		Assert.Equal("Delhi 128/4 (19.0 Ov)", TextOf("ViewResult/Score2"));
		Assert.Equal("MI15 Player 1 65(28)", TextOf("ViewResult/BestBat1"));
		Assert.Equal("Delhi won by 6 wickets", TextOf("ViewResult/Result"));
		Run("call ButtonHandler.HideResultPopup");
		Assert.Null(GameObject.Find("ViewResult"));

		Run("click 0", "key escape");
		Assert.Null(GameObject.Find("ViewResult"));
		Assert.False(ThirdParties.i.b_isViewResultOn);
		Assert.Equal("IPLSchedule", Scene);
		Assert.Contains("[ad] interstitial shown", Run("key escape"));
		Assert.Equal("IntroScene", Scene);
	}

	[Fact]
	public void TheSecondSeasonScheduleShowsItsHeadingNumbersAndUnplayedMatches() {
		Run("call ButtonHandler.ShowIPLSchedule 1", "wait 0.1");
		Assert.Equal("IPL Schedule & Results 2016", TextOf("IPLSchedule/Headline"));
		Assert.Equal(60, Find("IPLSchedule/Content").transform.childCount);
		Assert.Equal("1", TextOf(Strip(60, "Number")));
		Assert.Equal("logo_Pune", SpriteOf(Strip(60, "Team1")));
		Assert.Equal("Punjab Cricket Ground", TextOf(Strip(90, "Venue")));
		Assert.Equal("23 Apr 2016, 4:00 PM", TextOf(Strip(90, "Time")));
		Assert.Equal("logo_unknown", SpriteOf(Strip(119, "Team1")));
		Assert.Equal((31 - 2) * 88, ((RectTransform)Find("IPLSchedule/Content").transform).anchoredPosition.y);
		Run("click 89");
		Assert.Equal("Delhi won by 7 runs", TextOf("ViewResult/Result"));
		Assert.StartsWith("Delhi ", TextOf("ViewResult/Score1"));

		// A result list that stops short of a played match toasts as an empty one does.
		ThirdParties.i.iplResultList.RemoveRange(60, 30);
		Run("call ButtonHandler.HideResultPopup");
		Assert.Contains("[toast] Unable To View Result", Run("click 89"));
		Assert.Null(GameObject.Find("ViewResult"));
	}

	[Fact]
	public void TeamsShowATeamsDetailsSquadAndFixturesBeforeTheScheduleIsOpened() {
		Run("call ButtonHandler.ShowIPLTeams 0", "wait 0.1", "call ButtonHandler.ViewTeamDetails 1");
		Assert.Equal("Mumbai (MI)", TextOf("TeamDetail/TeamName"));
		Assert.Equal("Coach: MI15 Coach", TextOf("TeamDetail/Coach"));
		Assert.Equal("Captain: MI15 Player 1", TextOf("TeamDetail/Captain"));
		Assert.Equal("Venue: Mumbai Cricket Ground", TextOf("TeamDetail/Venue"));
		Assert.StartsWith("Best: ", TextOf("TeamDetail/Best"));
		Assert.Equal(Enumerable.Range(1, 26).Select(i => "MI15 Player " + i), Enumerable.Range(1, 26).Select(i => TextOf("TeamDetail/Players/Player" + i)));
		Assert.Equal("logo_Mumbai", SpriteOf("TeamDetail/TeamLogo"));
		Transform fixtures = Find("TeamDetail/Fixtures").transform;
		Assert.Equal(14, fixtures.childCount);
		Assert.Equal("2", TextOf("TeamDetail/Fixtures/0/Number"));
		Assert.Equal("logo_Mumbai", SpriteOf("TeamDetail/Fixtures/0/Team1"));
		Assert.Equal("logo_Delhi", SpriteOf("TeamDetail/Fixtures/0/Team2"));
		Assert.Equal("Delhi won by 6 wickets", TextOf("TeamDetail/Fixtures/0/Result"));

		Run("call ButtonHandler.HideTeamDetails");
		Assert.Null(GameObject.Find("TeamDetail"));
		Assert.False(ThirdParties.i.b_isTeamViewOn);
		Run("call ButtonHandler.ViewTeamDetails 5", "key escape");
		Assert.Null(GameObject.Find("TeamDetail"));
		Assert.Equal("IPLTeams", Scene);
		Run("key escape");
		Assert.Equal("IntroScene", Scene);
	}

	[Fact]
	public void TheSecondSeasonsTeamsComeFromTheServerWithTheirLogosAndSquadsOnEveryVisit() {
		for (int visit = 0; visit < 2; visit++) {
			Run("call ButtonHandler.ShowIPLTeams 1", "wait 0.1");
			Assert.Equal("IPL Teams 2016", TextOf("IPLTeams/Headline"));
			Assert.Equal("logo_Pune", SpriteOf("IPLTeams/TeamButtons/TeamButton1"));
			Assert.Equal("logo_Gujarat", SpriteOf("IPLTeams/TeamButtons/TeamButton8"));
			Run("call ButtonHandler.ViewTeamDetails 0");
			Assert.Equal("Pune (RPS)", TextOf("TeamDetail/TeamName"));
			Assert.Equal("RPS16 Player 26", TextOf("TeamDetail/Players/Player26"));
			Assert.Equal("logo_Pune", SpriteOf("TeamDetail/TeamLogo"));
			Run("call ButtonHandler.HideTeamDetails", "call ButtonHandler.ViewTeamDetails 1");
			Assert.Equal("MI16 Player 1", TextOf("TeamDetail/Players/Player1"));
			Assert.Equal("MI16 Player 27", TextOf("TeamDetail/Players/Player26"));
			Assert.Contains("logo_Mumbai", new[] { SpriteOf("TeamDetail/Fixtures/13/Team1"), SpriteOf("TeamDetail/Fixtures/13/Team2") });
			Assert.Equal("Delhi won by 7 runs", TextOf("TeamDetail/Fixtures/7/Result"));
			// The same row of the next team is a match not played yet.
			Run("call ButtonHandler.HideTeamDetails", "call ButtonHandler.ViewTeamDetails 2");
			Assert.Equal("Punjab Cricket Ground", TextOf("TeamDetail/Fixtures/7/Venue"));
			Assert.Equal("23 Apr 2016, 4:00 PM", TextOf("TeamDetail/Fixtures/7/Time"));
			Assert.False(Find("TeamDetail/Fixtures/7").transform.GetChild(5).gameObject.activeSelf);
			Run("call ButtonHandler.MainMenu");
		}

		Program.Boot();
		Run("wait 4", "offline on", "call ButtonHandler.ShowIPLTeams 1", "wait 0.1", "call ButtonHandler.ViewTeamDetails 1");
		Assert.Equal("MI16 Player 26", TextOf("TeamDetail/Players/Player26"));
	}

	[Fact]
	public void ThePointsTableShowsTheServersRanking() {
		Run("call ButtonHandler.ShowIPLPointsTable 0", "wait 0.1");
		Assert.Equal(new[] { "1", "Chennai", "14", "10", "4", "0", "0", "20", "+0.706" }, Enumerable.Range(0, 9).Select(i => Find("IPLPoints/Row1").transform.GetChild(i).GetComponent<UnityEngine.UI.Text>().text));
		Assert.Equal("8", TextOf("IPLPoints/Row8/Rank"));
		Assert.Equal("Mumbai", TextOf("IPLPoints/Row8/Team"));
		Assert.Contains("[ad] interstitial shown", Run("key escape"));

		Run("call ButtonHandler.ShowIPLPointsTable 1", "wait 0.1");
		Assert.Equal("IPL Points Table 2016", TextOf("IPLPoints/Headline"));
		Assert.Equal("Delhi", TextOf("IPLPoints/Row1/Team"));
		Assert.Equal("Gujarat", TextOf("IPLPoints/Row8/Team"));
	}

	[Fact]
	public void ThePointsTableToastsOfflineAndLeavesOnAServerError() {
		Assert.Contains("[toast] Check Your Internet Connection!", Run("offline on", "call ButtonHandler.ShowIPLPointsTable 0"));
		Assert.Equal("IntroScene", Scene);
		ServerUnreachable();
		string error = Run("offline off", "call ButtonHandler.ShowIPLPointsTable 0", "wait 0.1");
		Assert.Contains("[toast] Error occurred!", error);
		Assert.Equal("IntroScene", Scene);
	}

	[Fact]
	public void HistoryComesFromTheServerIsCachedAndFallsBackToTheBundledFile() {
		Run("call ButtonHandler.ShowIPLHistory", "wait 0.1");
		Transform rows = Find("IPLHistory/Content").transform;
		Assert.Equal(8, rows.childCount);
		Assert.Equal("2015", TextOf("IPLHistory/Content/7/Season"));
		Assert.Equal(63 * 4 - 35, ((RectTransform)rows).sizeDelta.y);
		Run("key escape");

		ServerUnreachable();
		Run("call ButtonHandler.ShowIPLHistory", "wait 0.1");
		Assert.Equal(8, Find("IPLHistory/Content").transform.childCount);

		Program.Boot();
		ServerUnreachable();
		Run("wait 4", "call ButtonHandler.ShowIPLHistory", "wait 0.1");
		Assert.Equal(7, Find("IPLHistory/Content").transform.childCount);
		Assert.Equal("Chennai", TextOf("IPLHistory/Content/0/Winner"));
		Assert.Equal("Rajasthan", TextOf("IPLHistory/Content/0/RunnerUp"));
		Assert.Equal("2014", TextOf("IPLHistory/Content/6/Season"));
	}

	[Fact]
	public void TheLiveScoreShowsBothInningsAndRefreshesAfterTenSeconds() {
		string fetch = Run("call ButtonHandler.ShowLiveMatch", "wait 0.1");
		Assert.Contains("[ad] interstitial requested", fetch);
		Assert.Contains("[dialog] Refreshing Score: connecting server", fetch);
		Assert.Equal("Punjab vs Hyderabad", TextOf("IPLLive/Heading"));
		Assert.Equal("Punjab Cricket Ground (23 Apr 2016)", TextOf("IPLLive/Venue"));
		Assert.Equal("Hyderabad won the toss and chose to field", TextOf("IPLLive/Toss"));
		Assert.Equal("Punjab - 172/6", TextOf("IPLLive/Innings1/Score"));
		Assert.Equal("Run Rate: 8.60", TextOf("IPLLive/Innings1/RunRate"));
		Assert.Equal("Over(s): 20.0 (20)", TextOf("IPLLive/Innings1/Overs"));
		Assert.Equal("Hyderabad - 95/3", TextOf("IPLLive/Innings2/Score"));
		Assert.Equal("Over(s): 11.2 (20)", TextOf("IPLLive/Innings2/Overs"));
		Assert.Null(GameObject.Find("RefreshButton"));
		Run("wait 10");
		Assert.NotNull(GameObject.Find("RefreshButton"));
		Assert.Contains("[dialog] hidden", Run("call IPLLiveScore.RefreshScore"));
		Assert.Null(GameObject.Find("RefreshButton"));

		ServerUnreachable();
		Assert.Contains("[toast] Unable to refresh score", Run("wait 10", "call IPLLiveScore.RefreshScore", "wait 0.1"));
		Assert.Equal("IntroScene", Scene);
	}

	[Fact]
	public void TheBackKeyLeavesEveryGuideScreenForTheMenu() {
		foreach (string screen in new[] { "ShowIPLHistory", "ShowIPLPointsTable 0", "ShowLiveMatch", "ShowIPLSchedule 0", "ShowIPLTeams 0" }) {
			Run("call ButtonHandler." + screen, "wait 0.1");
			Assert.NotEqual("IntroScene", Scene);
			Run("key escape");
			Assert.Equal("IntroScene", Scene);
			Run("wait 0.1");
		}
	}
}
