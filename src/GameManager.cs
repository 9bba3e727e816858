/*
 * Holds match state and settings that must outlive scene changes, kept as one persistent instance
 * reached through _obj. Other scripts read and write its public fields, such as score, selected
 * wickets and team, and play count, across the intro, team, match and game-over scenes, and
 * GameOver reads the star thresholds here. It turns match results into achievement reports through
 * ThirdParties.i. Each frame it maps the Escape key to a per-scene back action: close an open
 * overlay first, otherwise load the previous scene, pause or resume play, or ask to exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to wake; shared state is reached through it, so it is null until
	/// some GameManager's Awake has run.
	/// </summary>
	public static GameManager _obj;
	public int GAME_SCORE;
	
	public int WICKETS_SELECTED;
	
	public string SELECTED_TEAM = string.Empty;

	public float CameraSize = 5;

	public Vector2 SCREEN_SIZE;

	public int BALL_NUMBER;

	public bool b_IsLoaderShown;

	public bool b_isGamePaused;



	public string TEAM_NAME = string.Empty;


	public int TOTAL_GAME_SCORE;

	public int IPL_YEAR;

	/// <summary>
	/// Five ascending score thresholds for each wicket mode (1, 3 or 5); GameOver counts how many
	/// of them a score reaches to award stars.
	/// </summary>
	public int[] WICKET_STAR_1 = new int[]{10,25,50,100,150};
	public int[] WICKET_STAR_3 = new int[]{30,75,150,300,450};
	public int[] WICKET_STAR_5 = new int[]{50,125,250,500,1050};

	public string CURRENT_SCREEN = string.Empty;

	public bool b_nightMode;

	public bool b_updateShown;

	public int gamePlayCount;

	public Sprite nightBg;

	void Awake() {
		DateTime dt = DateTime.Now;
		// Night mode covers local hours 18 through 23 and 0 through 6, so it is on at 06:59 and
		// off from 07:00 to 17:59; this method only ever sets it true.
		if(dt.Hour >= 18 || (dt.Hour >= 00 && dt.Hour <= 6))
		{
			b_nightMode = true;
		}


		TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");

		// A copy created by a later scene load finds _obj already set and destroys itself, so the
		// first instance and its fields are the ones that survive.
		if (_obj) {
			Destroy (gameObject);
		} else {
			_obj = this;
			DontDestroyOnLoad(this);
		}
	}

	/// <summary>
	/// Only exact counts report: 3 gives the hat-trick and 6 the double, while 4, 5 or 7 report
	/// nothing.
	/// </summary>
	public void ACH_HattrickFour(int count)
	{
		if(count == 3)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_FOURS","Hat Trick - Fours",10);
		}
		else if(count == 6)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_FOURS","Double Hat Trick - Fours",20);
		}
	}
	public void ACH_SingleWicketScore(int score)
	{
		// Bands are checked from highest down so only one achievement is reported per call; a
		// score of 200 reports the 200-run one, not 100 and 50.
		if(score > 199)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_INDIVIDUAL_200","Individual 200 runs",100);
		}
		else if(score > 99)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_INDIVIDUAL_100","Individual 100 runs",40);
		}
		else if(score > 49)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_INDIVIDUAL_50","Individual 50 runs",20);
		}
	}
	public void ACH_HattrickSix(int count)
	{
		if(count == 3)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_SIXES","Hat Trick - Sixes",10);
		}
		else if(count == 6)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_SIXES","Double Hat Trick - Sixes",20);
		}
	}
	public void ACH_25Fours()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_FOURS","25+ Fours",30);
	}	
	public void ACH_25Sixes()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_SIXES","25+ Sixes",30);
	}
	/// <summary>
	/// Reads GAME_SCORE at the moment of the call and reports one band only, so 350 reports just
	/// the triple-ton.
	/// </summary>
	public void ACH_GameScore()
	{
		if(GAME_SCORE > 499)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_FIVE_TON","Five Ton of Score",200);
		}
		else if(GAME_SCORE > 399)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_QUAD_TON","Quad Ton of Score",150);
		}
		else if(GAME_SCORE > 299)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_TRIPLE_TON","Triple Ton of Score",100);
		}
		else if(GAME_SCORE > 199)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_TON","Double Ton of Score",50);
		}
		else if(GAME_SCORE > 99)
		{
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_CENTURY","Century of Score",20);
		}

	}
	public void ACH_TotalScore()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_MASTER_BLASTER","Master Blaster",200);
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Application.loadedLevelName == "GameOverScene")
			{
				if(ButtonHandler._obj.b_isMoreGamesOn)
				{
					ButtonHandler._obj.HideScrollView();
				}
				else
				{
					SceneManager.LoadScene ("IntroScene");
				}
			}
			else if(Application.loadedLevelName == "SRH" || Application.loadedLevelName == "RR" || Application.loadedLevelName == "RCB" || Application.loadedLevelName == "MI" || Application.loadedLevelName == "KXIP" || Application.loadedLevelName == "KKR" || Application.loadedLevelName == "DD" || Application.loadedLevelName == "CSK")
			{
				// The branch follows b_isGamePaused, which this method only reads, so whatever
				// sets it decides whether back pauses or resumes.
				if(!b_isGamePaused){

					PlayerController._obj.PauseGame();

				}else{
					PlayerController._obj.ResumeGame();
				}
			}
			else if(Application.loadedLevelName == "MatchSelection")
			{
				if(ButtonHandler._obj.b_isMoreGamesOn)
				{
					ButtonHandler._obj.HideScrollView();
				}
				else
				{
					SceneManager.LoadScene ("TeamSelection");
				}
			}
			else if(Application.loadedLevelName == "TeamSelection")
			{
				if(ButtonHandler._obj.b_isMoreGamesOn)
				{
					ButtonHandler._obj.HideScrollView();
				}
				else
				{
					SceneManager.LoadScene ("IntroScene");
				}
			}
			else if(Application.loadedLevelName == "IntroScene")
			{
				if(ButtonHandler._obj.b_isMoreGamesOn)
				{
					ButtonHandler._obj.HideScrollView();
				}
				else
				{
					// On the intro scene back does not leave at once; it raises a Quit/Cancel
					// alert whose answer is handled outside this method.
					EtceteraAndroid.showAlert("Exit Game?","Are you sure?","Quit","Cancel");
				}
			}

			else if(Application.loadedLevelName == "IPLSchedule")
			{
				// An open popup takes priority: back hides it and clears its flag instead of
				// leaving the scene, and if the popup object is not found the flag stays set.
				if(ThirdParties.i.b_isViewResultOn)
				{
					GameObject resultPopUp = GameObject.Find("ViewResult");
					if(resultPopUp)
					{
						resultPopUp.SetActive(false);
						ThirdParties.i.b_isViewResultOn = false;
					}
				}
				else
				{
					ShowFullScreenAdOnBack();
					SceneManager.LoadScene ("IntroScene");
				}

			}

			else if(Application.loadedLevelName == "IPLTeams")
			{
				if(ThirdParties.i.b_isTeamViewOn)
				{
					GameObject resultPopUp = GameObject.Find("TeamDetail");
					if(resultPopUp)
					{
						resultPopUp.SetActive(false);
						ThirdParties.i.b_isTeamViewOn = false;
					}
				}
				else
				{
					ShowFullScreenAdOnBack();
					SceneManager.LoadScene ("IntroScene");
				}
			}
			else if(Application.loadedLevelName == "IPLHistory")
			{
				ShowFullScreenAdOnBack();
				SceneManager.LoadScene ("IntroScene");
			}
			else if(Application.loadedLevelName == "IPLPoints")
			{
				ShowFullScreenAdOnBack();
				SceneManager.LoadScene ("IntroScene");
			}

			else if(Application.loadedLevelName == "IPLLive")
			{
				ShowFullScreenAdOnBack();
				SceneManager.LoadScene ("IntroScene");
			}
		}
	}
	/// <summary>
	/// Shows an interstitial only on the four listed scenes and only when isFullscreenAdActive
	/// equals 1; it runs before the scene load, so it checks the scene being left.
	/// </summary>
	void ShowFullScreenAdOnBack()
	{
		if(Application.loadedLevelName == "IPLHistory" || Application.loadedLevelName == "IPLSchedule" || Application.loadedLevelName == "IPLTeams" || Application.loadedLevelName == "IPLPoints")
		{
			if(ThirdParties.i.isFullscreenAdActive == 1)
			{
				ThirdParties.i.ShowInterstitial();
			}
		}
	}
	public void SetEvents(){
	}
	/// <summary>
	/// Only GAME_SCORE is reset; other per-match fields such as BALL_NUMBER keep their values.
	/// </summary>
	public void ResetOnReplay(){


		GAME_SCORE = 0;

	}

	/// <summary>
	/// A timeScale of 0 halts time-scaled updates and physics; GameOver sets it back to 1 when it
	/// starts.
	/// </summary>
	public void PauseGame(){
		Time.timeScale = 0;
	}
	public void ResumeGame(){
		Time.timeScale = 1;
	}

}
