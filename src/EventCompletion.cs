/*
 * Neither Start nor ReverseTween runs any code when called.
 */
using UnityEngine;

public class EventCompletion : MonoBehaviour 
{
	
	void Start () 
	{
	
	}
	
	public void ReverseTween(GameObject star)
	{
	}
}
