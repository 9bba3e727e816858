/*
 * Builds a scrolling list of one season's match strips and a popup that shows a match's result.
 * Start fills the shared schedule list on ThirdParties from a bundled JSON resource when that list
 * is empty or no connection is reported. InitGrid then sizes and scrolls the content, and
 * SetScheduleData creates one strip per match. LoadResult downloads result JSON into the shared
 * result list, and only when that list is empty. A finished match's strip gets a button named by
 * its schedule index, and clicking it runs ShowResult and SetResultData, which read both shared
 * lists at that index to fill the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
public class IPLSchedule : MonoBehaviour
{
    /// <summary>
    /// Handed to the sound manager in Start before its sound button is toggled.
    /// </summary>
    public GameObject soundContainer;

    public GameObject m_strip;
    public GameObject strip_parent;
    /// <summary>
    /// Logos by fixed slot. SetScheduleData reads slots 0 to 10 and uses slot 8 as the fallback, so
    /// the array needs at least 11 sprites.
    /// </summary>
    public Sprite[] team_logo;
    /// <summary>
    /// Working values that are overwritten for every strip in SetScheduleData.
    /// </summary>
    Sprite spr_team1, spr_team2;
    Image[] img_sprite;

    /// <summary>
    /// Temporaries filled for each JSON entry in LoadResult and copied into a new IPLViewResult.
    /// Only the last entry's values remain afterwards.
    /// </summary>
    string toss, MOM, inn_score1, best_bat1, best_bowl1, inn_score2, best_bat2, best_bowl2;
    public GameObject _backBtn_VR;

    /// <summary>
    /// SetResultData fills its children 1 to 10 as text fields in a fixed order.
    /// </summary>
    public GameObject resultPopup;
    public Text headline;
    // Use this for initialization
    void Start()
    {
        // Only season 1 replaces the headline. Season 0 keeps the scene's text.
        if (GameManager._obj.IPL_YEAR == 1)
        {
            headline.text = "IPL Schedule & Results 2016";
        }

        if (ThirdParties.i.isBannerActiveOutgame == 1)
        {
            ThirdParties.i.ShowBanner();
        }
        else
        {
            ThirdParties.i.HideBanner();
        }

        SoundManagaer._obj.soundHandler = soundContainer;
        SoundManagaer._obj.toggleSoundButton();
        // Cached entries are reused only while a connection is reported. Otherwise the list is
        // rebuilt from the bundled copy, and whatever it held is discarded.
        if (ThirdParties.i.iplScheduleList.Count > 0 && ThirdParties.i.IsInternetAvailable())
        {
            InitGrid();
        }
        else
        {
            Debug.Log("=============== >>>>>>>>>>>>>>  <<<<<<<<<<<<============ ");

            // A new list, so bundled entries are not appended after stale ones.
            ThirdParties.i.iplScheduleList = new List<ThirdParties.IPLScheduleDataStruct>();

            //fetch apiresponse from  resources
            TextAsset jsonCategories = Resources.Load("iplSchedule") as TextAsset;
            // Resources.Load returns null when no asset of that name exists, and reading .text
            // would then throw.
            var parsedObject = JSON.Parse(jsonCategories.text);
            // The inner check repeats this one. With an empty "IPL" array the list stays empty
            // when InitGrid runs.
            if (parsedObject["IPL"].Count > 0)
            {

                Debug.Log("11111111111111");
                if (parsedObject["IPL"].Count > 0)
                {
                    for (int i = 0; i < parsedObject["IPL"].Count; i++)
                    {
                        int match_no = parsedObject["IPL"][i]["match_no"].AsInt;
                        string team1 = parsedObject["IPL"][i]["team1"].Value;
                        string team2 = parsedObject["IPL"][i]["team2"].Value;
                        string venue = parsedObject["IPL"][i]["venue"].Value;
                        string time = parsedObject["IPL"][i]["time"].Value;
                        string result = parsedObject["IPL"][i]["result"].Value;
                        Debug.Log("11111111111111       " + team1 + "      vs     " + team2);
                        ThirdParties.i.iplScheduleList.Add(new ThirdParties.IPLScheduleDataStruct
                        {
                            match_no = match_no,
                            team1 = team1,
                            team2 = team2,
                            venue = venue,
                            time = time,
                            result = result
                        });
                    }
                }
            }

            // Both branches end in InitGrid, so the grid is built once per Start.
            InitGrid();

        }

        // The grid does not wait for results. A click before the download finishes finds the list
        // too short, and ShowResult shows its toast.
        if (ThirdParties.i.iplResultList.Count == 0)
            StartCoroutine(LoadResult());
    }

    IEnumerator LoadResult()
    {
        WWW _www = new WWW("http://www.results.example/0mobile/dynamic/iplcricket/iplresult2106.json");

        // The coroutine resumes once the request has finished or failed.
        yield return _www;

        // On failure the list stays empty, so the next Start tries the download again.
        if (_www.error != null)
        {
            Debug.Log("Load Result Data  Error :  " + _www.error.ToString());
            yield break;
        }

        Debug.Log("Load Result Data Success :  " + _www.text);

        var jd = JSON.Parse(_www.text);
        Debug.Log("---------------   :  " + jd["viewresult"].Count);
        if (jd["viewresult"].Count > 0)
        {
            // Entries are appended in JSON order. ShowResult and SetResultData assume that
            // position i here matches schedule position i.
            for (int i = 0; i < jd["viewresult"].Count; i++)
            {
                toss = jd["viewresult"][i]["toss"].Value;
                MOM = jd["viewresult"][i]["MOM"].Value;
                // "inn-1" and "inn-2" each hold an innings' score, best batting and best bowling.
                inn_score1 = jd["viewresult"][i]["inn-1"]["score"].Value;
                inn_score2 = jd["viewresult"][i]["inn-2"]["score"].Value;
                best_bat1 = jd["viewresult"][i]["inn-1"]["BestBat"].Value;
                best_bat2 = jd["viewresult"][i]["inn-2"]["BestBat"].Value;
                best_bowl1 = jd["viewresult"][i]["inn-1"]["BestBowl"].Value;
                best_bowl2 = jd["viewresult"][i]["inn-2"]["BestBowl"].Value;
                ThirdParties.i.iplResultList.Add(new ThirdParties.IPLViewResult
                {
                    toss = toss,
                    MOM = MOM,
                    inn_score1 = inn_score1,
                    inn_score2 = inn_score2,
                    best_bat1 = best_bat1,
                    best_bat2 = best_bat2,
                    best_bowl1 = best_bowl1,
                    best_bowl2 = best_bowl2
                });
            }
        }


    }


    void InitGrid()
    {

        // strip_parent's RectTransform is the scroll content, and its size and position are set
        // before any strip is added.
        RectTransform scrollChildRect = strip_parent.transform.GetComponent<RectTransform>();
        // With 4 or fewer entries, the content keeps its prefab size.
        if (ThirdParties.i.iplScheduleList.Count > 4)
        {
            int match = 60;
            // Content height covers the season's 60 rows, 60 * 88 = 5280 units.
            scrollChildRect.sizeDelta = new Vector2(0, 88 * match);
        }

        int currentMatch = 0;

        // Season 0 is pinned at match 58, which gives an offset of 56 * 88 = 4928 units. Season 1
        // follows ThirdParties.Current_Match.
        if (GameManager._obj.IPL_YEAR == 1)
        {
            currentMatch = ThirdParties.i.Current_Match;
        }
        else
        {
            currentMatch = 58;
        }

        // Above 58 the position is left unchanged. A currentMatch of 0 or 1 gives a negative
        // offset of -176 or -88.
        if (currentMatch <= 58)
        {
            // Rows are 88 units tall. Offsetting by (currentMatch - 2) rows leaves two matches above
            // the current one, e.g. currentMatch 10 scrolls 704 units.
            scrollChildRect.anchoredPosition = new Vector2(0, (currentMatch - 2) * 88);
        }

        SetScheduleData();

    }
    void SetScheduleData()
    {
        // Exclusive end of the loop range; the start comes from IPL_YEAR.
        int endIndex = 60;
        if (GameManager._obj.IPL_YEAR == 1)
        {
            endIndex = 120;
        }
        // Season 0 covers schedule entries 0..59 and season 1 covers 60..119. The list must hold
        // at least endIndex entries or the indexing below throws.
        for (int i = 60 * GameManager._obj.IPL_YEAR; i < endIndex; i++)
        {
            GameObject stripObject = Instantiate(m_strip, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

            // SetParent keeps the world position by default, so localScale is reset to 1 right
            // after it to undo any scale taken from the parent.
            stripObject.transform.SetParent(strip_parent.transform);
            // The strip's name is its schedule index.
            stripObject.name = i.ToString();
            stripObject.transform.localScale = new Vector3(1f, 1f, 1f);

            // Checks run in order and the first match wins. "Delhi" needs an exact match, the
            // other names match any substring, and an unmatched name gets slot 8.
            if (ThirdParties.i.iplScheduleList[i].team1.Contains("Chennai"))
            {
                spr_team1 = team_logo[0];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1 == "Delhi")
            {
                spr_team1 = team_logo[1];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Punjab"))
            {
                spr_team1 = team_logo[2];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Kolkata"))
            {
                spr_team1 = team_logo[3];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Mumbai"))
            {
                spr_team1 = team_logo[4];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Bangalore"))
            {
                spr_team1 = team_logo[5];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Hyderabad"))
            {
                spr_team1 = team_logo[6];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Rajasthan"))
            {
                spr_team1 = team_logo[7];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Pune"))
            {
                spr_team1 = team_logo[9];
            }
            else if (ThirdParties.i.iplScheduleList[i].team1.Contains("Gujarat"))
            {
                spr_team1 = team_logo[10];
            }
            else
            {
                spr_team1 = team_logo[8];
            }
            // Child 0 holds the team1 images and child 1 the team2 images. Every Image under the
            // child gets the sprite.
            img_sprite = stripObject.transform.GetChild(0).GetComponentsInChildren<Image>();
            foreach (Image img in img_sprite)
            {
                img.sprite = spr_team1;
            }
            if (ThirdParties.i.iplScheduleList[i].team2.Contains("Chennai"))
            {
                spr_team2 = team_logo[0];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2 == "Delhi")
            {
                spr_team2 = team_logo[1];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Punjab"))
            {
                spr_team2 = team_logo[2];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Kolkata"))
            {
                spr_team2 = team_logo[3];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Mumbai"))
            {
                spr_team2 = team_logo[4];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Bangalore"))
            {
                spr_team2 = team_logo[5];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Hyderabad"))
            {
                spr_team2 = team_logo[6];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Rajasthan"))
            {
                spr_team2 = team_logo[7];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Pune"))
            {
                spr_team2 = team_logo[9];
            }
            else if (ThirdParties.i.iplScheduleList[i].team2.Contains("Gujarat"))
            {
                spr_team2 = team_logo[10];
            }
            else
            {
                spr_team2 = team_logo[8];
            }
            img_sprite = stripObject.transform.GetChild(1).GetComponentsInChildren<Image>();

            foreach (Image img in img_sprite)
            {
                img.sprite = spr_team2;
            }
            // "NA" marks a match with no result yet, so the venue (child 3) and time (child 4) are
            // shown. Any other value hides them and shows the result text (child 5) and the view
            // button (child 6).
            if (ThirdParties.i.iplScheduleList[i].result == "NA")
            {
                Text txt_venue = stripObject.transform.GetChild(3).transform.GetComponent<Text>();
                txt_venue.text = ThirdParties.i.iplScheduleList[i].venue;

                Text txt_time = stripObject.transform.GetChild(4).transform.GetComponent<Text>();
                txt_time.text = ThirdParties.i.iplScheduleList[i].time;

            }
            else
            {

                stripObject.transform.GetChild(3).gameObject.SetActive(false);
                stripObject.transform.GetChild(4).gameObject.SetActive(false);
                stripObject.transform.GetChild(5).gameObject.SetActive(true);
                stripObject.transform.GetChild(5).transform.GetComponent<Text>().text = ThirdParties.i.iplScheduleList[i].result;

                stripObject.transform.GetChild(6).gameObject.SetActive(true);
                // The button's name carries the schedule index that ShowResult parses back.
                stripObject.transform.GetChild(6).gameObject.name = i.ToString();
                Button btn_viewResult = stripObject.transform.GetChild(6).GetComponent<Button>();
                // btn_viewResult is declared inside the loop, so each listener captures its own
                // strip's button.
                btn_viewResult.onClick.AddListener(()=>ShowResult(btn_viewResult));
            }

            // Child 7 shows the match number within the season, e.g. i = 65 in season 1 gives 6.
            stripObject.transform.GetChild(7).gameObject.GetComponent<Text>().text = (i - (60 * GameManager._obj.IPL_YEAR) + 1).ToString();
        }
    }

    void ShowResult(Button button)
    {
        Debug.Log("ThirdParties.i.iplResultList.Count    :   " + ThirdParties.i.iplResultList.Count);
        // Button.ToString() gives the object name followed by " (UnityEngine.UI.Button)".
        // Stripping that suffix leaves the index set in SetScheduleData, and int.Parse throws if
        // what remains is not numeric.
        string buttonName = button.ToString().Replace(" (UnityEngine.UI.Button)", string.Empty);
        int id = int.Parse(buttonName);
        // The result list is read at the schedule index, so it must reach that match.
        if (ThirdParties.i.iplResultList.Count > id)
        {
            if (GameManager._obj.IPL_YEAR == 1)
            {
                id = id - 60;
            }
            // The popup and back button are shown before their text is filled. Afterwards the view
            // is logged to both analytics calls and b_isViewResultOn is set on ThirdParties.
            resultPopup.SetActive(true);
            _backBtn_VR.SetActive(true);
            SetResultData(id);

            ThirdParties.i.FlurryEvents("IPL View Result");
            ThirdParties.i.GA_LogScreen("IPL View Result");
            ThirdParties.i.b_isViewResultOn = true;
        }
        else
        {
            // The popup stays closed when no result has been loaded for this match.
            ThirdParties.i.ShowToastMessage("Unable To View Result");
        }

    }

    void SetResultData(int index)
    {
        Debug.Log("index   :  " + index);
        if (GameManager._obj.IPL_YEAR == 1)
        {
            // Restores the schedule index, e.g. button "65" becomes 5 in ShowResult and 65 again
            // here. Both iplScheduleList and iplResultList are read at that index, so the result
            // list must follow schedule order across both seasons.
            index = index + 60;
        }
        // Venue and result come from the schedule list and all other fields from the result list,
        // both read at the same index. Child 0 of the popup is left as it is.
        resultPopup.transform.GetChild(1).GetComponent<Text>().text = "Venue: " + ThirdParties.i.iplScheduleList[index].venue;
        resultPopup.transform.GetChild(2).GetComponent<Text>().text = "Toss: " + ThirdParties.i.iplResultList[index].toss;
        resultPopup.transform.GetChild(3).GetComponent<Text>().text = "Player of the match: " + ThirdParties.i.iplResultList[index].MOM;
        resultPopup.transform.GetChild(4).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].inn_score1;
        resultPopup.transform.GetChild(5).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].inn_score2;
        resultPopup.transform.GetChild(6).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bat1;
        resultPopup.transform.GetChild(7).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bat2;
        resultPopup.transform.GetChild(8).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bowl1;
        resultPopup.transform.GetChild(9).GetComponent<Text>().text = ThirdParties.i.iplResultList[index].best_bowl2;
        resultPopup.transform.GetChild(10).GetComponent<Text>().text = ThirdParties.i.iplScheduleList[index].result;
    }
}
