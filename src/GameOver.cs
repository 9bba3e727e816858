/*
 * Runs once per game-over screen, and every input comes from GameManager._obj, so that instance
 * must already exist. It may request or show an interstitial, files the final score under a range
 * label through two logging calls, and rates the score in stars. It then shows or hides the
 * banner, hands the sound button container to the shared sound manager, and fills the three
 * best-score labels from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public GameObject soundContainer;

	void Awake () 
	{
		CheckForInterstitial ();
		int score = GameManager._obj.GAME_SCORE;
		string itemEvent = "0";
		// Each range includes its upper bound, so 37 falls in 26-50 and 10 in 0-10; a score of 0
		// or below keeps the label 0.
		if(score > 0 && score <= 10)
		{
			itemEvent = "0-10";
			
		}else if(score > 10 && score <= 25)
		{
			itemEvent = "11-25";
			
		}else if(score > 25 && score <= 50)
		{
			itemEvent = "26-50";
			
		}else if(score > 50 && score <= 100)
		{
			itemEvent = "51-100";
			
		}else if(score > 100 && score <= 250)
		{
			itemEvent = "101-250";
			
		}else if(score > 250 && score <= 500)
		{
			itemEvent = "251-500";
			
		}else if(score > 500 && score <= 1000)
		{
			itemEvent = "501-1000";			
		}else if(score > 1000 && score <= 2500)
		{
			itemEvent = "1001-2500";			
		}else if(score > 2500 && score <= 5000)
		{
			itemEvent = "2501-5000";			
		}else if(score > 5000 && score <= 10000)
		{
			itemEvent = "5001-10000";			
		}else if(score > 10000)
		{
			itemEvent = "Master Blaster!";	
		}

		ThirdParties.i.FlurryEvents ("Team "+GameManager._obj.SELECTED_TEAM+" "+GameManager._obj.WICKETS_SELECTED+" wickets Score : "+itemEvent);
		ThirdParties.i.GA_LogScreen ("Team "+GameManager._obj.SELECTED_TEAM+" "+GameManager._obj.WICKETS_SELECTED+" wickets Score : "+itemEvent);
		GetStarCount ();
	}
	void CheckForInterstitial()
	{
		if(ThirdParties.i.isFullscreenAdActive == 1)
		{
			// A two-step cycle keyed to the play count: with a frequency of 3, count 2 requests an
			// ad so it can load, and count 3 shows it and restarts the count at 0.
			if(GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency - 1)
			{
				ThirdParties.i.RequestInterstitial();
			}
			else if(GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency)
			{
				ThirdParties.i.ShowInterstitial();
				GameManager._obj.gamePlayCount = 0;
			}
		}
	}
	void Start () 
	{
		if(ThirdParties.i.isBannerActiveOutgame == 1)
		{
			ThirdParties.i.ShowBanner ();
		}
		else
		{
			ThirdParties.i.HideBanner();
		}
        SoundManagaer._obj.soundHandler = soundContainer;
        SoundManagaer._obj.toggleSoundButton();
        SoundManagaer._obj.PlayGameOverMusic ();
		// Restores normal time in case the match ended while paused at timeScale 0.
		Time.timeScale = 1;
		GameObject wicket1 = GameObject.Find ("bestScore_1");
		wicket1.GetComponent<Text> ().text = "Best : "+PlayerPrefs.GetInt("wickets_1");

		GameObject wicket3 = GameObject.Find ("bestScore_3");
		wicket3.GetComponent<Text> ().text = "Best : "+PlayerPrefs.GetInt("wickets_3");

		GameObject wicket5 = GameObject.Find ("bestScore_5");
		wicket5.GetComponent<Text> ().text = "Best : "+PlayerPrefs.GetInt("wickets_5");
	}



	int GetStarCount()
	{
		int totalScore = GameManager._obj.GAME_SCORE;
		int wickets = GameManager._obj.WICKETS_SELECTED;
		// For a wicket count other than 1, 3 or 5 this array of zeros stays in use, so any
		// positive score rates 5.
		int[] arr = new int[5];

		if (wickets == 1) {
			arr = GameManager._obj.WICKET_STAR_1;	
		} else if (wickets == 3) {
			arr = GameManager._obj.WICKET_STAR_3;	
		} else if (wickets == 5) {
			arr = GameManager._obj.WICKET_STAR_5;	
		} 
		
		int performance = 1;
		// Keeps the last threshold reached: with 3 wickets a score of 160 passes 30, 75 and 150
		// and rates 3; below the first threshold it stays 1, and a score of 0 rates 0.
		for (int i = 0; i < 5; i++) {
			if (totalScore >= arr [i]) {
				performance = (i + 1);
			}
		}

		if (performance > 5) {
			performance = 5;			
		}
		if (totalScore == 0) {
			performance = 0;
		}
		return performance;
	}
}
