/*
 * Shows past seasons' winners, runners-up and results, one instantiated strip per entry. The
 * entries are cached in ThirdParties.i.iplHistoryData, so they are fetched only while that list is
 * empty. On a network error the fetch falls back to a bundled resource, and both paths parse the
 * same JSON shape before building the strips.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine.UI;
public class IPLHistory : MonoBehaviour {
	public GameObject _historyStrip;
	public GameObject _parent;
	public RectTransform _scorllRect;

	string season;
	string winner;
	string runnerup;
	string date;
	string result;
	// Use this for initialization
	void Start () {
		// An empty cache, including one left empty by a response with no winners, starts a new
		// fetch each time the scene starts.
		if(ThirdParties.i.iplHistoryData.Count == 0)
		{
			StartCoroutine(LoadIPLHistory());
		}
		else
		{
			SetHistoryData();
		}

	}


	IEnumerator LoadIPLHistory() 
	{
		string url = "http://www.cricketdata.example/0mobile/dynamic/iplcricket/iplhistory.json";
		WWW _www = new WWW(url);
		yield return _www;
		if(_www.error != null)
		{
			Debug.Log("IPL HIstory Data  Error :  "+_www.error.ToString());
			// The bundled iplhistory text asset replaces the server response, so the screen still
			// fills without a connection.
			TextAsset mydata = Resources.Load("iplhistory") as TextAsset;
			var jd = JSON.Parse(mydata.text);
			Debug.Log("===============    :   "+jd["IPL"]);
			ThirdParties.i.iplHistoryData = new List<ThirdParties.IPLHistoryData>();
			if(jd["winners"].Count > 0)
			{
				for(int i = 0; i < jd["winners"].Count; i++)
				{
					season = jd["winners"][i]["season"];
					winner = jd["winners"][i]["winner"];
					runnerup = jd["winners"][i]["runnerup"];
					// date is read from the season field, so the third column repeats the season.
					date = jd["winners"][i]["season"];
					result = jd["winners"][i]["result"];
					
					ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData{season=season,winner=winner,runnerup=runnerup,date=date, result = result});
				}
				SetHistoryData();
			}
		}
		else
		{


			Debug.Log("IPL History Data Success :  "+_www.text);
			ThirdParties.i.iplHistoryData = new List<ThirdParties.IPLHistoryData>();

			var jd = JSON.Parse(_www.text);
			if(jd["winners"].Count > 0)
			{
				for(int i = 0; i < jd["winners"].Count; i++)
				{
					season = jd["winners"][i]["season"];
					winner = jd["winners"][i]["winner"];
					runnerup = jd["winners"][i]["runnerup"];
					date = jd["winners"][i]["season"];
					result = jd["winners"][i]["result"];

					ThirdParties.i.iplHistoryData.Add(new ThirdParties.IPLHistoryData{season=season,winner=winner,runnerup=runnerup,date=date, result = result});
				}
				SetHistoryData();
			}
		}
	}
	void SetHistoryData()
	{
		// Content height grows only past four rows: 10 entries give extra 6 and a height of
		// 63*6-35 = 343; with four or fewer the scroll rect keeps the size set in the scene.
		if(ThirdParties.i.iplHistoryData.Count > 4)
		{
			int extra = ThirdParties.i.iplHistoryData.Count - 4;
			_scorllRect.sizeDelta = new Vector2(0,(63*(extra))-35);
		}
		for(int i = 0; i < ThirdParties.i.iplHistoryData.Count; i++)
		{
			
			GameObject obj = Instantiate (_historyStrip, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			obj.transform.SetParent(_parent.transform);
			obj.name = i.ToString();
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.GetChild(0).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].winner;
			obj.transform.GetChild(1).GetComponent<Text>().text =ThirdParties.i.iplHistoryData[i].runnerup;
			obj.transform.GetChild(2).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].date;
			obj.transform.GetChild(3).GetComponent<Text>().text = ThirdParties.i.iplHistoryData[i].result;
		}
	}
}
