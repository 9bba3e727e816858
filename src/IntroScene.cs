/*
 * Splash setup: stores in GameManager an orthographic camera size that keeps the view 18 world
 * units wide, plus the top-right screen corner in world space, then loads "IntroScene" after 3
 * seconds.
 */
using UnityEngine;

public class IntroScene : MonoBehaviour
{
	public GameObject CompanyLogo;
	// Use this for initialization
    void Start()
    {
        // For a 1920×1080 screen: 18 × 1080 / 1920 × 0.5 = 5.0625.
        float camSize = 18.0f * Screen.height / Screen.width * 0.5f;
        Debug.Log("camSize  : " + camSize);
        GameManager._obj.CameraSize = camSize;
        GameManager._obj.SCREEN_SIZE = GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        Invoke("LoadIntroScene", 3.0f);
    }
	void PlayMusic()
	{
		bool b_Audio =false;
		if(PlayerPrefs.GetInt("musicOn") == 0)
		{
			b_Audio = true;
			
		}
		else
			
		{
			b_Audio = false;
		}
	}
	void MoveCompanyLogo()
	{
		Invoke("LoadIntroScene", 0.6f);
	}
	
	void LoadIntroScene()
	{
		Application.LoadLevel("IntroScene");
	}
}
