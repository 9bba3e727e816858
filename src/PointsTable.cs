/*
 * Downloads a points table as JSON and fills eight on-screen rows from it. Start sets the
 * headline, replaces the shared ThirdParties.i.iplPointsTable list and starts FetchPointsTable.
 * That coroutine picks an endpoint from GameManager._obj.IPL_YEAR and waits for the download. It
 * then appends one record per JSON element and calls SetPointsTableData to copy them into
 * StripArray. On a failed request it shows a toast and loads IntroScene, so the rows are never
 * filled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;

public class PointsTable : MonoBehaviour
{
	public Text headline;
	public GameObject[] StripArray;
	/// <summary>
	/// These hold one JSON row's fields; each loop pass overwrites them before they are copied into
	/// a new record.
	/// </summary>
	string teamName = string.Empty;
	string match = string.Empty;
	string won = string.Empty;
	string lost = string.Empty;
	string tied = string.Empty;
	string nr = string.Empty;
	string points = string.Empty;
	string runrate = string.Empty;

	void Start () {

		if(GameManager._obj.IPL_YEAR == 1){		    
			headline.text = "IPL Points Table 2016";
		}

		// The list is replaced before fetching, so records from an earlier visit don't pile up
		// ahead of the new rows.
		ThirdParties.i.iplPointsTable = new System.Collections.Generic.List<ThirdParties.IPLPointsTable>();
		StartCoroutine(FetchPointsTable());
	}

	
	IEnumerator FetchPointsTable()
	{
		string url = "http://www.games.example/0mobile/dynamic/iplcricket/php/iplpointstable.php";

		if(GameManager._obj.IPL_YEAR == 1){			
			url = "http://www.games.example/0mobile/dynamic/iplcricket/php/iplpointstable2016.php";
		}

		WWW request = new WWW(url);

		// The coroutine resumes here when the download ends; error is non-null only if it failed.
		yield return request;
		if( request.error != null ) {
			Debug.Log("*******points table errrorr***********"+request.error.ToString());
			ThirdParties.i.ShowToastMessage("Error occurred!");

			Application.LoadLevel("IntroScene");
		} else {
			Debug.Log("*******points table success***********"+request.text.ToString());
			var jd= JSON.Parse(request.text);

			// The root is read as an array of team objects, and list order follows server order,
			// which becomes the displayed rank.
			for (int i=0; i < jd.Count; i++) {
				teamName = jd[i]["TeamName"];
				match 	 = jd[i]["Match"];
				won 	 = jd[i]["Won"];
				lost 	 = jd[i]["Lost"];
				tied 	 = jd[i]["Tied"];
				nr 		 = jd[i]["NoResult"];
				points 	 = jd[i]["Points"];
				runrate  = jd[i]["RunRate"];
				
				ThirdParties.i.iplPointsTable.Add(new ThirdParties.IPLPointsTable(){
					TeamName = teamName,
					Match = match,
					Won = won,
					Lost = lost,
					Tied = tied,
					NoResult = nr,
					Points = points,
					RunRate = runrate
				});
			}
			
			SetPointsTableData();
		}
	}


	void SetPointsTableData(){
		// The row count is fixed at eight, so StripArray and the list each need at least eight
		// entries or indexing throws. Children 0 to 8 of each strip take rank, team, matches, won,
		// lost, tied, no result, points and run rate.
		for (int i = 0; i < 8; i++) {
			StripArray[i].transform.GetChild(0).GetComponent<Text>().text = (i+1).ToString();
			StripArray[i].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].TeamName;
			StripArray[i].transform.GetChild(2).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Match;
			StripArray[i].transform.GetChild(3).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Won;
			StripArray[i].transform.GetChild(4).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Lost;
			StripArray[i].transform.GetChild(5).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Tied;
			StripArray[i].transform.GetChild(6).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].NoResult;
			StripArray[i].transform.GetChild(7).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].Points;
			StripArray[i].transform.GetChild(8).GetComponent<Text>().text = ThirdParties.i.iplPointsTable[i].RunRate;
		}
	}

}
