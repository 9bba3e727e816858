/*
 * Steps a SpriteRenderer through _sprites, one step for every second call to SlideShowCompleted.
 */
using UnityEngine;

public class SlideShow : MonoBehaviour {
	
	public Sprite[] _sprites;
	int index,max;
	bool b_playForward=true,b_delay;
	GameObject currentObj,nextObj;

	// Use this for initialization
	void Start () {
		max = _sprites.Length;
	}
	
	public void SlideShowCompleted(GameObject currentObject){

		currentObj = currentObject;		

		// A call in the forward phase waits 4 seconds, then flips to reverse. The next call swaps
		// in the following sprite and flips back; with three sprites the index runs 1, 2, 0.
		if(b_playForward){			
			Invoke("ReverseTween",4.0f);
		} else {			
			Invoke("ForwardTween",0);
		}

	}


	void ForwardTween(){		
		index++;
		if(index >= max){
			index = 0;
		}

		currentObj.GetComponent<SpriteRenderer>().sprite = _sprites[index];

		b_playForward = !b_playForward;		
	}

	void ReverseTween(){
		b_playForward = !b_playForward;		
	}

}
