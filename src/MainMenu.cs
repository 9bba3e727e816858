/*
 * Main-menu setup: shows or hides the banner according to the out-of-game flag, passes the sound
 * container to SoundManagaer, restores normal time, and writes saved best scores into three texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject soundContainer;
	public GameObject CompanyLogo;
	public GameObject GameLogo;
    // Use this for initialization
    void Start()
    {
          if( ThirdParties.i.isBannerActiveOutgame == 1)
           {
                ThirdParties.i.ShowBanner();
           }
           else
           {
               ThirdParties.i.HideBanner(); 
           }

        SoundManagaer._obj.soundHandler               = soundContainer;
        SoundManagaer._obj.toggleSoundButton();

        // Puts time back to normal speed whatever value an earlier scene left it at.
        Time.timeScale = 1.0f;

        GameObject scoreDisplay1 = GameObject.Find("bestScore_1");
        // GetInt returns 0 for an unsaved key, so a mode with no saved score shows "Best : 0".
        scoreDisplay1.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_1").ToString();

        GameObject scoreDisplay3 = GameObject.Find("bestScore_3");
        scoreDisplay3.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_3").ToString();

        GameObject scoreDisplay5 = GameObject.Find("bestScore_5");
        scoreDisplay5.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_5").ToString();
    }
}
