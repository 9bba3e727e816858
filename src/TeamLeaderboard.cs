/*
 * Shows eight team standings with logos, plus the player's score from the last game. On first run
 * Start seeds PlayerPrefs with a default standing in slots Team_1..Team_8 and Score_1..Score_8. It
 * then either posts the accumulated score to a server or, with no internet, renders the stored
 * slots through OfflineScore. A successful reply is a JSON array of Team/Score objects. It is
 * written back into the same slots and into the TeamScore/TeamName lists, then drawn by index.
 * SAVED_SCORE holds score that has not reached the server yet and is reset to 0 only after a
 * successful reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class TeamLeaderboard : MonoBehaviour
{
	public List<Image> TeamStatsLogo;
	public List<Text> TeamNameText;
	private List< int> TeamScore;
	private List<string> TeamName;
	/// <summary>
	/// Starts at 8, the sum of the eight seeded scores of 1, and each received score is added to
	/// it; replies scoring 3 and 5 would give 16.
	/// </summary>
	private int TOTAL_SCORE = 8;
	private List<float> percentScore;
	public List<RectTransform> TeamLogoPosition;
	/// <summary>
	/// Default team order, written into Team_1..Team_8 on first run.
	/// </summary>
	private List<string> OfflineTeamName = new List<string>{ "MI", "CSK", "KKR", "RR", "DD", "RCB", "KXIP", "SRH" };
	private List<int> xPos = new List<int>{ -245, -85, 85, 245 };
	private List<int> yPos = new List<int>{ 6, -153 };
	public RectTransform yourScorePopup;
	public Text yourScore;

	public Sprite miLogo;
	public Sprite cskLogo;
	public Sprite kkrLogo;
	public Sprite rrLogo;
	public Sprite ddLogo;
	public Sprite rcbLogo;
	public Sprite kxpLogo;
	public Sprite srhLogo;

	// Use this for initialization
	private void Start()
	{
		// GetInt returns 0 for a missing key, so this seeding happens only until INIT is stored.
		if (PlayerPrefs.GetInt ("INIT") == 0) {
			PlayerPrefs.SetInt ("INIT", 1);
			for (int i = 0; i < 8; i++) {
				PlayerPrefs.SetInt ("Score_" + (i + 1), 1);
				PlayerPrefs.SetString ("Team_" + (i + 1),OfflineTeamName [i]);
			}
			PlayerPrefs.SetInt ("TOTAL_SCORE_STATS", 8);
		}
		// The "##,###" format prints 12345 as "12,345" but prints 0 as an empty string, so the
		// next check writes "0" explicitly.
		yourScore.text = GameManager._obj.GAME_SCORE.ToString ("##,###");
		if (GameManager._obj.GAME_SCORE == 0) {
			yourScore.text = "0";
		}
		TeamScore = new List<int> ();
		TeamName = new List< string> ();
		if (ThirdParties.i.IsInternetAvailable ()) {
			// The amount sent is the unsent backlog plus this game's score, so earlier offline
			// games are delivered too.
			int prevScore = PlayerPrefs.GetInt ("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
			UpdateScoreToServer (prevScore, GameManager._obj.SELECTED_TEAM);
		} else {
			OfflineScore ();
			// Offline, this game's score is added to the backlog so the next online run sends it.
			int prevScore = PlayerPrefs.GetInt ("SAVED_SCORE") + GameManager._obj.GAME_SCORE;
			PlayerPrefs.SetInt ("SAVED_SCORE", prevScore);
			Debug.Log ("no internet prevScore : " + prevScore);
		}
	}

	public void UpdateScoreToServer (int score,string team) {
		StartCoroutine (PostScore (score,team));
	}

	/// <summary>
	/// Runs as a coroutine; on failure it falls back to the same offline rendering and backlog
	/// update as Start.
	/// </summary>
	IEnumerator PostScore (int score,string team){
		WWWForm form = new WWWForm ();
		form.AddField ("action", "send");
		form.AddField ("score", score);
		form.AddField ("team", team);
		string url = "http://www.scoreserver.example/0mobile/cricketgames/updatescore.php";
		WWW request = new WWW (url, form);
		// Suspends the coroutine until the request finishes or fails.
		yield return request;
		CancelInvoke("RequestTimedOut");
		if (request.error != null) {
			OfflineScore ();
            int prevScore = PlayerPrefs.GetInt("SAVED_SCORE")+ GameManager._obj.GAME_SCORE;
            PlayerPrefs.SetInt("SAVED_SCORE", prevScore);
            Debug.Log("Error prevScore : " + prevScore);
			Debug.Log ("request error: " + request.error.ToString ());
			yield break;
		}
		Debug.Log ("******************leaderboard success*******************");
		JSONNode jd = JSON.Parse (request.text);
		// The server now holds the backlog, so it is cleared.
		PlayerPrefs.SetInt ("SAVED_SCORE", 0);
		Debug.Log ("Number of field  : " +jd.Count);
		// Array element i is stored in slot i+1, so the offline view shows the latest server order
		// next time.
		for(int i = 0; i < jd.Count; i++){
			string teamName = jd [i] ["Team"].Value;
			int ScoreValue = jd [i] ["Score"].AsInt;
			PlayerPrefs.SetInt ("Score_" + (i+1), ScoreValue);
			PlayerPrefs.SetString ("Team_" + (i+1), teamName);

			TOTAL_SCORE += ScoreValue;
			PlayerPrefs.SetInt ("TOTAL_SCORE_STATS", TOTAL_SCORE);
			TeamScore.Add (ScoreValue);
			TeamName.Add (teamName);
		}
		// An empty reply leaves the display untouched.
		if (TeamScore.Count > 0) {
			for(int i = 0; i < TeamScore.Count; i ++){
				
				// This text receives the formatted score, not the team name.
				TeamNameText [i].text = TeamScore [i].ToString ("##,###");
				// Each index gets the logo that matches its team name. If it is the selected team,
				// the popup goes 50 units below that slot; a slot at (85, 6) puts the popup at
				// (85, -44).
				if (TeamName [i] == "MI") {
					SetTeamLogo (TeamStatsLogo [i], miLogo);
					if (GameManager._obj.SELECTED_TEAM == "MI") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "CSK") {
					SetTeamLogo (TeamStatsLogo [i], cskLogo);
					if (GameManager._obj.SELECTED_TEAM == "CSK") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "KKR") {
					SetTeamLogo (TeamStatsLogo [i], kkrLogo);
					if (GameManager._obj.SELECTED_TEAM == "KKR") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "RR") {
					SetTeamLogo (TeamStatsLogo [i], rrLogo);
					if (GameManager._obj.SELECTED_TEAM == "RR") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "DD") {
					SetTeamLogo (TeamStatsLogo [i], ddLogo);
					if (GameManager._obj.SELECTED_TEAM == "DD") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "RCB") {
					SetTeamLogo (TeamStatsLogo [i], rcbLogo);
					if (GameManager._obj.SELECTED_TEAM == "RCB") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "KXIP") {
					SetTeamLogo (TeamStatsLogo [i], kxpLogo);
					if (GameManager._obj.SELECTED_TEAM == "KXIP") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
				if (TeamName [i] == "SRH") {
					SetTeamLogo (TeamStatsLogo [i], srhLogo);
					if (GameManager._obj.SELECTED_TEAM == "SRH") {
						yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds a new Sprite over the whole texture with a centred pivot on every call, instead of
	/// assigning the given sprite directly.
	/// </summary>
	void SetTeamLogo(Image teamLogo,Sprite sprt){
		Texture2D tex = sprt.texture;
		Sprite t_sprt = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		teamLogo.sprite = t_sprt;
	}

	/// <summary>
	/// Always draws all eight slots from PlayerPrefs, using the same logo and popup rules as the
	/// online path.
	/// </summary>
	void OfflineScore(){
		for (int i = 0; i < 8; i++) {
			// Seeded scores of 1 show as "1".
			TeamNameText [i].text = (PlayerPrefs.GetInt ("Score_" + (i + 1))).ToString ("##,###");
			// A stored name that matches none of the eight leaves that slot's logo unchanged.
			if (PlayerPrefs.GetString ("Team_" + (i+1)) == "MI") {
				SetTeamLogo (TeamStatsLogo [i], miLogo);
				if (GameManager._obj.SELECTED_TEAM == "MI") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "CSK") {
				SetTeamLogo (TeamStatsLogo [i], cskLogo);
				if (GameManager._obj.SELECTED_TEAM == "CSK") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "KKR") {
				SetTeamLogo (TeamStatsLogo [i], kkrLogo);
				if (GameManager._obj.SELECTED_TEAM == "KKR") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "RR") {
				SetTeamLogo (TeamStatsLogo [i], rrLogo);
				if (GameManager._obj.SELECTED_TEAM == "RR") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "DD") {
				SetTeamLogo (TeamStatsLogo [i], ddLogo);
				if (GameManager._obj.SELECTED_TEAM == "DD") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "RCB") {
				SetTeamLogo (TeamStatsLogo [i], rcbLogo);
				if (GameManager._obj.SELECTED_TEAM == "RCB") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "KXIP") {
				SetTeamLogo (TeamStatsLogo [i], kxpLogo);
				if (GameManager._obj.SELECTED_TEAM == "KXIP") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
			else if (PlayerPrefs.GetString ("Team_" + (i+1)) == "SRH") {
				SetTeamLogo (TeamStatsLogo [i], srhLogo);
				if (GameManager._obj.SELECTED_TEAM == "SRH") {
					yourScorePopup.anchoredPosition = new Vector2 (TeamLogoPosition [i].anchoredPosition.x, TeamLogoPosition [i].anchoredPosition.y - 50);
				}
			}
		}
	}
}
