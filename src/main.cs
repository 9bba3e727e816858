using UnityEngine;

public class main : MonoBehaviour
{
	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	// Use this for initialization
	private void Start()
	{
		FlurryAgent.Instance.onStartSession (FLURRY_API);
	}

	// Update is called once per frame
	private void Update()
	{
		// Logs an event once every 300 frames, e.g. frames 300, 600 and 900.
		if (Time.frameCount % 300 == 0) {
			FlurryAgent.Instance.logEvent ("test update");
		}
	}

	void OnDestroy()
	{
		FlurryAgent.Instance.onEndSession ();
	}
}
