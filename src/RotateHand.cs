/*
 * When a collider named ballHit enters the trigger, the ball is destroyed and the score is
 * updated. The bowled sound plays, the parent Animator shows its catch state, and it switches back
 * to normal one second later.
 */
using UnityEngine;

public class RotateHand : MonoBehaviour {

	Animator anim;

	void Start () {
		anim = transform.parent.GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D _col) {
		if(_col.name == "ballHit"){
			Debug.Log("*********************111111********************");
			Destroy(_col.gameObject);
			PlayerController._obj.TEMP_SCORE = 0;
			PlayerController._obj.UpdateScore(0,1);
			SoundManagaer._obj.PlayBowledSound();

			StopAnimation();
			anim.SetBool("catch",true);
			Invoke("BackToNormal",1.0f);
		}
	}

	void BackToNormal(){
		StopAnimation();
		anim.SetBool("normal",true);
	}

	/// <summary>
	/// Both bools are cleared first so catch and normal are never set together.
	/// </summary>
	void StopAnimation(){
		anim.SetBool("catch",false);
		anim.SetBool("normal",false);
	}
	
}
