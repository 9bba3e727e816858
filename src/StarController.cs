/*
 * Shows five star children, keeping the first N and giving the rest emptyStarSprite, where N runs
 * from 0 to 5. With b_animatedStars, N comes from GAME_SCORE for the selected wicket count;
 * otherwise it comes from the saved wickets_<num_wickets> preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarController : MonoBehaviour {
	
	public int num_wickets;
	public Sprite emptyStarSprite;
	int stars_achieved;
	int[] starThresholds;
	public bool b_animatedStars;

	void Start () {

		if(b_animatedStars) {
			num_wickets = GameManager._obj.WICKETS_SELECTED;
		}
		
		starThresholds = new int[5];
		stars_achieved = GetStarCount();
		for (int i = 0; i < 5; i++) {
			if(i <= stars_achieved - 1){				
				transform.GetChild(i).gameObject.SetActive(true);				
			} else {
				Image[] _img = transform.GetChild(i).gameObject.GetComponentsInChildren<Image>();
				foreach (Image _image in _img) {
					_image.sprite = emptyStarSprite;
				}
			}
		}
	}

	int GetStarCount(){
		int val=0;
		if(!b_animatedStars) {
			val = PlayerPrefs.GetInt("wickets_"+num_wickets);
		} else {
			val = GameManager._obj.GAME_SCORE;
		}
		
		if(num_wickets == 1){
			starThresholds = GameManager._obj.WICKET_STAR_1;
		} else if(num_wickets == 3){
			starThresholds = GameManager._obj.WICKET_STAR_3;
		} else if(num_wickets == 5){
			starThresholds = GameManager._obj.WICKET_STAR_5;
		}

		// The count is the highest threshold reached, but at least 1. With thresholds
		// {10,20,30,40,50}, a score of 25 gives 2 and a score of 5 gives 1, while 0 forces 0.
		// Wicket counts other than 1, 3 or 5 keep Start's zero-filled array, so any positive score
		// gives 5.
		int count = 1;
		for (int i = 0; i < 5; i++) {
			if(val >= starThresholds[i]){
				count = i + 1;				
			}			
		}
		
		if(count >5){
			count = 5;
		}

		if(val == 0){
			count = 0;
		}
		
		Debug.Log("num_wickets  :  "+num_wickets+"   stars   :  "+count);
		return count;
	}
}
