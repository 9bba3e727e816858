/*
 * On start, shows or hides the banner according to the out-of-game flag, hands the sound container
 * to SoundManagaer, stops game-over and intro music and then starts the intro music.
 */
using UnityEngine;

public class IntroScenePlay : MonoBehaviour
{
    public GameObject soundContainer;
	// Use this for initialization
	void Start ()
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
        SoundManagaer._obj.StopGameOverMusic();
        SoundManagaer._obj.StopIntroMusic();
        SoundManagaer._obj.PlayIntroMusic();

        // The update alert appears only while b_updateShown is false, and setting it first keeps
        // later loads of this scene from showing the alert again.
        if (!GameManager._obj.b_updateShown && ThirdParties.i.b_isNewVersionAvailable)
        {
            GameManager._obj.b_updateShown = true;

            EtceteraAndroid.showAlert("Update Available", "Do you want to Update this Game?", "Update", "Not Now");
           
        }
	}
}
