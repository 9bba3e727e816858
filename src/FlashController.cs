/*
 * Moves its object to a random point within the configured x and y ranges, repeating at an
 * interval chosen once at start.
 */
using UnityEngine;

public class FlashController : MonoBehaviour 
{
	
	public float xRangeMin;
	public float yRangeMin;
	public float xRangeMax;
	public float yRangeMax;
	
	Vector3 startPosition;

	void Start () 
	{
		// Random.Range with integer arguments excludes the maximum, so the interval is 1, 2 or 3
		// whole seconds.
		float random = Random.Range(1,4);
		InvokeRepeating("ChangePosition",0,random);
	}
	
	
	private void ChangePosition()
	{
		Vector3 position = new Vector3(Random.Range(xRangeMin,xRangeMax),Random.Range(yRangeMin,yRangeMax),0);
		transform.position = position;
	}
}
