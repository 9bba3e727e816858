/*
 * On start, the component registers itself in the static _obj and finds TeamContainerNew. It shows
 * or hides the banner according to isBannerActiveOutgame, then gives SoundManagaer this scene's
 * sound container so its icons and mute state refresh. Finally, Time.timeScale is set back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TeamSelection : MonoBehaviour {

	private string[] teamName = new string[8] {"MI","CSK","KKR","RCB","RR","DD","KXIP","SRH"};
	private GameObject TeamContainer;
	private int teamCounter;
	private float mouseDelta,lastMousePosition;
	public static TeamSelection _obj;
	 private float SwipeSensitivity = 20f;
	private bool b_isSwiped;
	public GameObject soundContainer;
	

	void Start () {
		_obj = this;
		TeamContainer = GameObject.Find("TeamContainerNew");

		if(ThirdParties.i.isBannerActiveOutgame == 1){
			ThirdParties.i.ShowBanner();
		} else {
			ThirdParties.i.HideBanner();
		}

		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton();
		Time.timeScale = 1;

	}

}
