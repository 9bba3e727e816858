/*
 * Destroys its GameObject 3.2 seconds after Start runs.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour 
{
	
	void Start () 
	{
		Destroy(this.gameObject,3.2f);
	}
}
