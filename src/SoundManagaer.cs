/*
 * Keeps one audio controller alive across scenes and plays or stops fixed slots of gameSFX. Awake
 * keeps the first instance and destroys later duplicates. A scene assigns its sound button
 * container to soundHandler; toggleSoundButton then shows the matching icon and sets the mute
 * state on every clip. The musicOn preference stores the on/off choice, where 0 means on.
 */
using UnityEngine;


public class SoundManagaer : MonoBehaviour
{
	public static SoundManagaer _obj;

	public GameObject soundHandler;
	public AudioSource[] gameSFX;
	bool isSoundOn;
	
	void Awake ()
	{
		if (_obj) {
			Destroy (this.gameObject);
		} else {
			_obj = this;
			DontDestroyOnLoad (this);
		}

		// PlayerPrefs returns 0 for an unset key, so sound starts on by default; any other value
		// leaves isSoundOn false.
		if(PlayerPrefs.GetInt("musicOn") == 0){			
			isSoundOn = true;			
		}
	}
	
	public void soundOnOff(){
		if(PlayerPrefs.GetInt("musicOn") == 0){
			PlayerPrefs.SetInt("musicOn",1);
			isSoundOn = false;
		} else {
			PlayerPrefs.SetInt("musicOn",0);
			isSoundOn = true;
		}

		toggleSoundButton();
	}

	void EnableSoundHandler(){
		toggleSoundButton();
	}
	
	public void toggleSoundButton()
	{
		if (soundHandler != null) {
			if (isSoundOn) {
				
				soundHandler.transform.GetChild(0).gameObject.SetActive (true);
				soundHandler.transform.GetChild(1).gameObject.SetActive (false);

			} else {
				soundHandler.transform.GetChild(0).gameObject.SetActive (false);
				soundHandler.transform.GetChild(1).gameObject.SetActive (true);
			}

			// Muting sits inside the soundHandler check, so with no container assigned the clips
			// keep their current mute state.
			for (int i = 0; i < gameSFX.Length; i++) {
				gameSFX[i].mute = !isSoundOn;
			}
		}
	}

	public void MuteIntroMusic(bool isSoundOn){

		gameSFX[0].mute = !isSoundOn;
	}

	public void StopAllSounds(){
		for (int i = 0; i < gameSFX.Length; i++) {
			gameSFX[i].Stop();
		}
	}

	public void StopIntroMusic(){		
		gameSFX[0].Stop();
	}

	public void PlayIntroMusic(){
		// Intro and game-over music also require ThirdParties.i.MusicOn to be 1; the other slots
		// play whenever called and are silenced only by mute.
		if(ThirdParties.i.MusicOn == 1) {
			gameSFX[0].Play();
		}
	}

	
	public void StopGameOverMusic(){		
		gameSFX[1].Stop();
	}
	
	public void PlayGameOverMusic(){
		if(ThirdParties.i.MusicOn == 1) {
			gameSFX[1].Play();
		}
	}

	public void PlayBallHitSound(){
		gameSFX[2].Play();
	}

	public void PlayBowledSound(){
		gameSFX[3].Play();
		gameSFX[4].Play();
	}

	public void PlaySixHitSound(){
		gameSFX[5].Play();
	}

	public void PlayMileStoneSound(){
		gameSFX[6].Play();
	}

	public void PlayCrowdSound(){
		gameSFX[7].Play();
	}
}
