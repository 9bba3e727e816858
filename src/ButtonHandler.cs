/*
 * Holds the UI button callbacks for the menus, team and match selection, pausing, external links
 * and screenshot sharing. The class is exposed through the static _obj once Start runs. Most
 * actions write a choice into GameManager, such as screen name, IPL year, team or wicket count,
 * then load a scene by name so the next scene can read that choice. Actions that need the network
 * ask ThirdParties for connectivity first and show a toast otherwise. Many also request
 * interstitial ads and log analytics screens.
 */
using UnityEngine;
using System.Collections;


public class ButtonHandler : MonoBehaviour 
{
	public static ButtonHandler _obj;
	
	public RectTransform _rect;
	
	private bool b_IsTeamSelected;
	private bool b_isWicketsSelected;
	
	public GameObject SelectTeamText;
	public GameObject SelectMatchText;
	
	private string TeamSelected;
	
	public GameObject moreGames;
	public bool b_isMoreGamesOn;
	
	public GameObject _backBtn_VR;
	public GameObject _backBtn_VT;
	
	void Start()
	{
		// _obj is null until Start runs and afterwards refers to the most recently started
		// instance.
		_obj = this;
	}
	
	#region SOUND SETTING
	
	public void SoundOnOff()
	{	
		SoundManagaer._obj.soundOnOff();
	}
	
	#endregion
	
	#region MAIN MENU
	
	public void PlayBtn()
	{
		GameManager._obj.CURRENT_SCREEN = "TeamSelection";
		Application.LoadLevel("TeamSelection");
	}
	
	public void ShowLiveMatch()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.RequestInterstitial();
			Application.LoadLevel("IPLLive");
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void HideResultPopup()
	{
		// GameObject.Find only returns active objects. If the panel is already hidden, the back
		// button and ThirdParties flag are left as they are.
		GameObject _panel = GameObject.Find("ViewResult");
		if(_panel)
		{
			_panel.SetActive(false);
			_backBtn_VR.SetActive(false);
			ThirdParties.i.b_isViewResultOn = false;
		}
	}
	
	public void ViewTeamDetails(int index)
	{
		IPLTeamDetail._obj.SetTeamDetails(index);
	}
	
	public void ShowIPLSchedule(int year)
	{
		GameManager._obj.IPL_YEAR = year;
		ThirdParties.i.RequestInterstitial();
		ThirdParties.i.FlurryEvents("IPL Schedule");
		ThirdParties.i.GA_LogScreen("IPL Schedule");
		Application.LoadLevel("IPLSchedule");
	}
	
	public void ShowIPLTeams(int year)
	{
		GameManager._obj.IPL_YEAR = year;
		ThirdParties.i.RequestInterstitial();
		ThirdParties.i.FlurryEvents("IPL Teams");
		ThirdParties.i.GA_LogScreen("IPL Teams");
		Application.LoadLevel("IPLTeams");
	}
	
	/// <summary>
	/// Unlike the schedule and teams screens, the points table loads only when a connection is
	/// available. The year is stored either way.
	/// </summary>
	public void ShowIPLPointsTable(int year)
	{
		GameManager._obj.IPL_YEAR = year;
		
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.RequestInterstitial();
			Application.LoadLevel("IPLPoints");
			ThirdParties.i.FlurryEvents("IPL Points Table");
			ThirdParties.i.GA_LogScreen("IPL Points Table");
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void ShowIPLHistory()
	{
		ThirdParties.i.RequestInterstitial();
		ThirdParties.i.FlurryEvents("IPL History");
		ThirdParties.i.GA_LogScreen("IPL History");
		Application.LoadLevel("IPLHistory");
	}
	
	public void HideTeamDetails()
	{
		GameObject _panel = GameObject.Find("TeamDetail");
		if(_panel)
		{
			_panel.SetActive(false);
			_backBtn_VT.SetActive(false);
			ThirdParties.i.b_isTeamViewOn = false;
		}
	}
	
	
	#endregion
	
	#region ANIMATION EVENT
	
	private void EnableSelectTeamTex()
	{
		SelectTeamText.SetActive(true);
	}
	
	private void EnableSelectMatchText()
	{
		SelectMatchText.SetActive(true);
	}
	#endregion
	
	#region TEAM SELECTION SCREEN
	public void SelectTeam(string team)
	{
		TeamSelected = team;
		// The selected team name is also the scene name that PlayGame later loads.
		GameManager._obj.SELECTED_TEAM = team;
		
		if(!b_IsTeamSelected)
		{
			GameManager._obj.CURRENT_SCREEN = "MatchSelection";
			Application.LoadLevel("MatchSelection");
		}
	}
	
	public void SetActive_TeamSelection()
	{
	}
	
	public void Deactive_TeamSelection()
	{
		SelectTeamText.SetActive(false);
	}
	
	#endregion
	
	#region MATCH SELECTION
	
	public void SetActive_MatchSelection()
	{
	}
	
	public void Deactive_MatchSelection()
	{
		
	}
	
	#endregion
	
	public void NextTeam()
	{
	}
	
	public void PreviousTeam()
	{
	}
	
	public void PlayGame(int wickets)
	{	
		// The flag is set before loading, so a second tap on this instance cannot start a second
		// load. Only the 5-wicket choice is logged to analytics.
		if(!b_isWicketsSelected)
		{
			if(wickets == 5)
			{
				ThirdParties.i.FlurryEvents("Team "+GameManager._obj.SELECTED_TEAM+" with 5 Wickets");
				ThirdParties.i.GA_LogScreen("Team "+GameManager._obj.SELECTED_TEAM+" with 5 Wickets");
			}
			SoundManagaer._obj.StopGameOverMusic();	
			SoundManagaer._obj.StopIntroMusic();
			
			b_isWicketsSelected = true;
			GameManager._obj.WICKETS_SELECTED = wickets;
			Application.LoadLevel(GameManager._obj.SELECTED_TEAM);
		}
	}
	
	public void ResetGame()
	{
		// Time scale, audio pause and the pause flag are restored before reloading. Otherwise a
		// reset made from the pause screen would reload the scene in a frozen state.
		Time.timeScale = 1;
		AudioListener.pause = false;
		SoundManagaer._obj.StopAllSounds();
		GameManager._obj.b_isGamePaused = false;
        Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Replay()
	{
		ThirdParties.i.FlurryEvents("Replay with team "+GameManager._obj.SELECTED_TEAM);
		ThirdParties.i.GA_LogScreen("Replay with team "+GameManager._obj.SELECTED_TEAM);
        Application.LoadLevel("TeamSelection");
	}
	
	public void PauseGame()
	{
		// Unlike ResumeGame, this does not set GameManager's pause flag itself; it only stops time
		// and calls PlayerController.
		Time.timeScale = 0;
		PlayerController._obj.PauseGame();
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1;
		GameManager._obj.b_isGamePaused = false;
		PlayerController._obj.ResumeGame();
	}
	
	public void MoreGames()
	{
		
	}
	
	public void MainMenu()
	{
		SoundManagaer._obj.StopAllSounds();
		GameManager._obj.b_isGamePaused = false;
		AudioListener.pause = false;
		Time.timeScale = 1.0f;
		
		// An interstitial is shown only when leaving one of these four info scenes and
		// isFullscreenAdActive equals 1.
		if(Application.loadedLevelName=="IPLHistory"||Application.loadedLevelName=="IPLSchedule"||Application.loadedLevelName=="IPLTeams"||Application.loadedLevelName=="IPLPoints")
		{
			if(ThirdParties.i.isFullscreenAdActive==1)
			{
				ThirdParties.i.ShowInterstitial();
			}
		}
		Application.LoadLevel("IntroScene");
	}
	
	public void ShowLeaderboard()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.LoadLeaderBoard();
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void ShowAchievements()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.LoadAchievements();
		}	
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void InstallIPLGame()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.FlurryEvents("Install IPL Game");
			ThirdParties.i.GA_LogScreen("Install IPL Game");
			Application.OpenURL("market://details?id=com.telretix.iplt20cricket2015");
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void RateMyApp()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.FlurryEvents("Rate This App");
			ThirdParties.i.GA_LogScreen("Rate This App");
			Application.OpenURL("market://details?id=com.telretix.iplschedule");
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void ShowMoreGames()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			if(moreGames)
			{
				b_isMoreGamesOn = true;
				moreGames.GetComponent<TweenY>().PlayForward();
			}
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void MoreGamesButtonClick(GameObject obj)
	{
		// The button's name must be an integer string starting at 1; the name "3" selects
		// moreGamesList[2]. A non-numeric name makes int.Parse throw.
		int index = int.Parse(obj.name);
		string link = ThirdParties.i.moreGamesList[index-1].game_link;
		ThirdParties.i.FlurryEvents("More Games");
		ThirdParties.i.GA_LogScreen("More Games");
		Application.OpenURL(link);	
	}
	
	public void HideScrollView()
	{
		if(moreGames)
		{
			b_isMoreGamesOn = false;
			moreGames.GetComponent<TweenY>().ReverseTweenY();
		}
	}

	#region ALLSHARE

	private string img_path;

	private System.Collections.IEnumerator saveScreenshotToSDCard(System.Action<string> completionHandler)
    {
    	// Waiting for the end of the frame lets ReadPixels capture the fully rendered screen.
    	yield return new WaitForEndOfFrame();
    	
		Texture2D tex = new Texture2D(Screen.width, Screen.height , TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0, Screen.width, Screen.height),0,0,false);
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		
		// The file has a fixed name under persistentDataPath, so each share overwrites the
		// previous screenshot.
		img_path = System.IO.Path.Combine(Application.persistentDataPath, "myImage.png");

		System.IO.File.WriteAllBytes(img_path, bytes);
		
		completionHandler(img_path);	//return the path of the file
    }

    public void AllShare()
    {
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.FlurryEvents("Social Share");
			ThirdParties.i.GA_LogScreen("Social Share");
			// The native share intent runs only inside the callback, after the PNG has been
			// written to disk.
			StartCoroutine(saveScreenshotToSDCard((string path) => {

				EtceteraAndroid.shareWithNativeShareIntent( "https://play.google.com/store/apps/details?id=com.telretix.iplschedule", "IPL T20 Cricket 2015", "Sharing a screenshot and text...", path);

			}));
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
    }

	#endregion

}
