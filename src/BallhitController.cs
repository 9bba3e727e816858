/*
 * Scores a struck ball by the first trigger zone it touches, and destroys the ball after two
 * seconds. The ball awards runs through PlayerController according to the zone's name. It keeps
 * streak and total counters for sixes and fours, and these drive achievement calls on GameManager.
 * The touched zone's animator is switched to "hit" and is reset either one second later or when
 * the ball is destroyed, whichever comes first.
 */
using UnityEngine;

public class BallhitController : MonoBehaviour {

	private GameObject _collider;
	
	void Start () 
	{
		Destroy(this.gameObject,2.0f);
	}
		
	void OnTriggerEnter2D(Collider2D _col)
	{	
		// The ball's own collider is switched off before the name is checked. Any trigger, even a
		// non-scoring one, therefore ends scoring for this ball.
		this.gameObject.transform.GetComponent<Collider2D>().enabled = false;
		// A six clears the four streak, a four clears the six streak, and 3, 2 or 1 clear both.
		// After six, six, six, ACH_HattrickSix receives 3.
		if(_col.transform.name == "Six")
		{
			PlayerController._obj.ShowFireWorks();
			PlayerController._obj.FOUR_COUNT=0;
			PlayerController._obj.UpdateScore(6,0);
			SoundManagaer._obj.PlaySixHitSound();
			PlayerController._obj.SIX_COUNT++;
			GameManager._obj.ACH_HattrickSix(PlayerController._obj.SIX_COUNT);
			PlayerController._obj.TOTAL_SIX_COUNT ++;
			// The check is an exact equality, so the achievement call fires on the 25th six only,
			// not on later ones.
			if(PlayerController._obj.TOTAL_SIX_COUNT == 25)
			{
				GameManager._obj.ACH_25Sixes();
			}
		}
		else if(_col.transform.name == "Four")
		{
			PlayerController._obj.SIX_COUNT=0;
			PlayerController._obj.UpdateScore(4,0);
			SoundManagaer._obj.PlaySixHitSound();
			PlayerController._obj.FOUR_COUNT++;
			GameManager._obj.ACH_HattrickFour(PlayerController._obj.FOUR_COUNT);
			PlayerController._obj.TOTAL_FOUR_COUNT ++;
			if(PlayerController._obj.TOTAL_FOUR_COUNT == 25)
			{
				GameManager._obj.ACH_25Fours();
			}

			
		}
		else if(_col.transform.name == "Three")
		{
			PlayerController._obj.FOUR_COUNT=0;
			PlayerController._obj.SIX_COUNT=0;
			PlayerController._obj.UpdateScore(3,0);
			
		}
		else if(_col.transform.name == "Two")
		{
			PlayerController._obj.FOUR_COUNT=0;
			PlayerController._obj.SIX_COUNT=0;
			PlayerController._obj.UpdateScore(2,0);
			
		}
		else if(_col.transform.name == "One")
		{
			PlayerController._obj.FOUR_COUNT=0;
			PlayerController._obj.SIX_COUNT=0;
			PlayerController._obj.UpdateScore(1,0);
			
		}

		// Stumps scores nothing here but still gets the "hit" animation and a later reset.
		if(_col.transform.name == "Six" || _col.transform.name == "Four" || _col.transform.name == "Three" || _col.transform.name == "Two" || _col.transform.name == "One" || _col.transform.name == "Stumps")
		{
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal",false);
			_collider.GetComponent<Animator>().SetBool("hit",true);
			Invoke("BackToNormal",1.0f);
		}
	}
	
	// A ball destroyed before BackToNormal ran would leave its zone in the hit state.
	void OnDestroy()
	{
		if(_collider != null)
		{
			BackToNormal();
		}
	}

	private void BackToNormal()
	{
		_collider.GetComponent<Animator>().SetBool("hit",false);
		_collider.GetComponent<Animator>().SetBool("normal",true);
	}
}
