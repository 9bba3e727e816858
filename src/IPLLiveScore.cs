/*
 * Fetches a live match score as JSON and fills two innings panels plus heading, venue, toss and
 * result labels. RefreshScore starts the request and a 30-second timer together, and any response
 * cancels the timer. A timeout, a request error or fewer than two parsed entries shows a toast and
 * returns to the intro scene. The refresh button is hidden while fetching and comes back 10
 * seconds after the result is handled.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine.UI;

public class IPLLiveScore : MonoBehaviour {
	/// <summary>
	/// Assigned in Start to the latest instance.
	/// </summary>
	public static IPLLiveScore _obj;
	public struct IPLLiveScoreData{
		public string team;
		public string score;
		public string runrate;
		public string venue;
		public string date;
		public string result;
		public string bat_ball1;
		public string bat_ball2;
		public string bowl_over;
		public string reqRate;
		public string status;
	}

	string url = "http://www.cricketdata.example/0mobile/dynamic/iplcricket/livescore.php";
	private int status;
	string reqRunRate;
	string toss;
	
	string team;
	string score;
	string wickets;
	string runrate;
	string bat_name1;
	string bat_name2;
	string bat_score1;
	string bat_score2; 
	string bowl_name;
	string bowl_score;
	string bowl_wckts;
	string venue;
	string date;
	string result;
	string bat_ball1;
	string bat_ball2;
	string bowl_over;



	public List<Text> Inning1Detail;
	public List<Text> Inning2Detail;

	public Text HeadingText;
	public Text VenueText;
	public Text TossText;
	public Text runrateText;
	public Text ResultText;
	public Text TextRequiredRuns;

	public GameObject _refreshBtn;
	int rand;

	List<IPLLiveScoreData> iplLiveScoreData;
	void Start () {
		_obj = this;
		RefreshScore ();
	}

	/// <summary>
	/// Each call starts another request and another 30-second timeout.
	/// </summary>
	public void RefreshScore()
	{
		StartCoroutine (FetchScore ());
		Invoke ("UnableToConnect", 30);
	}
	void UnableToConnect()
	{
		EtceteraAndroid.hideProgressDialog ();
		ThirdParties.i.ShowToastMessage ("Unable to connect server!");
		Application.LoadLevel ("IntroScene");
	}
	IEnumerator FetchScore () {
		EtceteraAndroid.showProgressDialog ("Refreshing Score","connecting server");
		_refreshBtn.SetActive (false);
		WWW _www = new WWW (url);
		yield return _www;
		// Cancelled before anything else so the timeout cannot fire and load the intro scene once
		// a reply has arrived.
		CancelInvoke ("UnableToConnect");
		if(_www.error != null)
		{
			Debug.Log("Fetch Score Error :  "+_www.error.ToString() );
			Invoke ("EnableRefreshBtn",10);
			ThirdParties.i.ShowToastMessage ("Unable to refresh score");
			EtceteraAndroid.hideProgressDialog ();
			Application.LoadLevel ("IntroScene");
		}
		else
		{
			EtceteraAndroid.hideProgressDialog ();
			iplLiveScoreData = new List<IPLLiveScoreData>();
			Debug.Log("Fetch Score Success :  "+_www.text );
			
			// Parse gives null for an empty body, which leaves the list empty: SetScoreData treats it
			// as a failed connection.
			var jd = JSON.Parse(_www.text);
			for(int i = 0; jd != null && i < jd.Count; i++)
			{
				team = jd[i]["team"];
				score = jd[i]["score"];
				venue = jd[i]["venue"];
				date = jd[i]["date"];
				result = jd[i]["result"];
				bowl_over = jd[i]["over"];
				runrate = jd[i]["runrate"];
				status = jd[i]["status"].AsInt;
				// toss is only overwritten for entries whose toss is not NA, so the last such
				// entry wins, and a value from an earlier refresh stays when all are NA.
				if(jd[i]["toss"].Value != "NA")
				{
					toss = team + " won the toss and chose to "+jd[i]["toss"].Value;
				}

				// reqRunRate is read only from the second entry, so the first entry stores
				// whatever it held before.
				if(i == 1)
				{
					reqRunRate = jd[i]["rrr"];
				}
				iplLiveScoreData.Add (new IPLLiveScoreData{team=team,score = score,runrate = runrate,venue = venue,date = date,result = result, bowl_over = bowl_over, reqRate = reqRunRate});

				
			}
			SetScoreData();
		}


	}

	void SetScoreData()
	{
		// Entries 0 and 1 are treated as the two innings; any beyond the second are ignored.
		if(iplLiveScoreData.Count > 1)
		{
			HeadingText.text = iplLiveScoreData[0].team + " vs "+iplLiveScoreData[1].team;
			VenueText.text = iplLiveScoreData[0].venue + " ("+ iplLiveScoreData[0].date+")";
			// The result label keeps its scene text when the field is NA or 0.
			if(iplLiveScoreData[0].result != "NA")
			{
				if(iplLiveScoreData[0].result != "0")
					ResultText.text = iplLiveScoreData[0].result;
			}

			TossText.text = toss;
			Inning1Detail[0].text = iplLiveScoreData[0].team + " - " + iplLiveScoreData[0].score;
			Inning1Detail[1].text = "Run Rate: "+iplLiveScoreData[0].runrate;

			// The over count is shown against a fixed total of 20.
			Inning1Detail[2].text = "Over(s): "+iplLiveScoreData[0].bowl_over+" (20)";
			Inning2Detail[0].text = iplLiveScoreData[1].team + " - " + iplLiveScoreData[1].score;


			Inning2Detail[1].text = "Run Rate: "+iplLiveScoreData[1].runrate;

			Inning2Detail[2].text = "Over(s): "+iplLiveScoreData[1].bowl_over+" (20)";
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Unable to connect srver!");
			Application.LoadLevel ("IntroScene");
		}
		// Also runs after the failure branch, where the scene is already being left.
		Invoke ("EnableRefreshBtn",10);

	}
	void EnableRefreshBtn()
	{
		_refreshBtn.SetActive (true);
	}

	void SetReqRateAndRuns()
	{
	}
}
