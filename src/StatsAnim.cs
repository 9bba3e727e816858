using UnityEngine;

public class StatsAnim : MonoBehaviour {

	public float Amount; 
	float counter;

	// Use this for initialization
	void Start () {
		// One twenty-fifth of Amount, so 100 gives a step of 4.
		counter = Amount/25;
	}

}
