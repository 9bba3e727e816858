/*
 * Fills a team-detail panel from shared data held in ThirdParties. On start, team records (team,
 * owner, coach, captain, best, venue) and squad names are loaded into ThirdParties lists. They
 * come from the web when a connection exists and the list is empty, and otherwise from the bundled
 * IPL_TeamDetail resource. SetTeamDetails(index) picks the record for the current season, writes
 * its fields, 26 player names and a logo into the UI, then passes the team's city name to
 * SetScheduleData. SetScheduleData filters ThirdParties.i.iplScheduleList for that city from the
 * season's offset and fills 14 reused fixture rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IPLTeamDetail : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static IPLTeamDetail _obj;
    public GameObject m_strip;
    /// <summary>
    /// City name chosen in SetTeamDetails and matched against schedule team names; for example, a
    /// record containing "CSK" yields "Chennai".
    /// </summary>
    string team_name = string.Empty;

    /// <summary>
    /// Scratch fields shared by both loaders and SetTeamDetails; each parsed record overwrites them
    /// before it is added to the list.
    /// </summary>
    string team;
    string owner;
    string coach;
    string captain;
    string best;
    string venue;

    /// <summary>
    /// SetTeamDetails writes indices 0, 2, 3, 4 and 5; index 1 is not set here.
    /// </summary>
    public UnityEngine.UI.Text[] teamDetails;
    /// <summary>
    /// Must hold at least 26 entries, one per squad slot written by SetTeamDetails.
    /// </summary>
    public UnityEngine.UI.Text[] playerNames;
    public Image TeamLogo;

    /// <summary>
    /// Indices used: 0 Chennai, 1 Mumbai, 2 Hyderabad, 3 Bangalore, 4 Kolkata, 5 Punjab, 6 Delhi, 7
    /// Rajasthan, 8 fallback for unmatched fixture names, 9 Pune, 10 Gujarat, so at least 11
    /// sprites are needed.
    /// </summary>
    public Sprite[] teamLogoList;
   
    Sprite tempLogo;
    Sprite oppLogo;
    /// <summary>
    /// Reused for every fixture row to hold the Image components under one logo slot.
    /// </summary>
    private Image[] img_sprite;
    private Sprite spr_team1;
    private Sprite spr_team2;

    public GameObject TeamDetails;
    public RectTransform viewRect;
    /// <summary>
    /// Its first 14 children are fixture rows. In each row, children 0 and 1 hold the two team
    /// logos, 3 the venue, 4 the time, 5 the result and 7 the match number.
    /// </summary>
    public GameObject fixturesParent;
    public GameObject _backBtn_VT;

    /// <summary>
    /// These two only get sprites in Start, and only when IPL_YEAR is 1.
    /// </summary>
    public Image TeamPune;
    public Image TeamGujarat;
    public Text headline;
    


    void Awake()
    {
        _obj = this;
         // Created here so the field is non-null before any team is shown; SetScheduleData
         // replaces it on every call.
         teamSchedule = new List<IPLTeamScheduleData>();
    }

    // Use this for initialization
    void Start()
    {
        // IPL_YEAR acts as a season index: elsewhere it offsets team records by 8, squad names by
        // 26 and schedule entries by 60.
        if (GameManager._obj.IPL_YEAR == 1)
         {
             headline.text = "IPL Teams 2016";
         }

        // Online, the details are loaded from the web once; offline, from the bundled file. A web
        // load replaces iplTeamDetailList but adds to the squad lists.
        if (ThirdParties.i.IsInternetAvailable())
        {
            // Loading only into an empty list matters because the squad lists are appended to and
            // never cleared, so a second load would add every name again.
            if (ThirdParties.i.iplTeamDetailList.Count == 0)
              StartCoroutine(LoadTeamDetails());
        }
        else if(ThirdParties.i.iplTeamDetailList.Count == 0)
        {
            ShowOffLineDetails();
        }

        if (GameManager._obj.IPL_YEAR == 1)
        {
            // Uses logo indices 9 and 10, the same ones SetTeamDetails picks for RPS and GL.
            TeamPune.sprite = teamLogoList[9];
            TeamGujarat.sprite = teamLogoList[10];
        }
        
    }

    void ShowOffLineDetails()
    {
        // Only the detail list is replaced; the squad lists are not cleared, so each call appends
        // another 26 names per matched team.
        ThirdParties.i.iplTeamDetailList = new List<ThirdParties.IPLTeamDetail>();
        TextAsset textAsset = Resources.Load("IPL_TeamDetail") as TextAsset;
        var jd = SimpleJSON.JSON.Parse(textAsset.text);
        Debug.Log("===============offline  =====    :   " + jd["DETAILS"].ToString());
        // With no DETAILS entries nothing is added and the list stays empty.
        if (jd["DETAILS"].Count > 0)
        {
            Debug.Log("===============   11111111111111     offline 111111111111111   =====    :   " + jd["TEAMS"].Count);
            for (int i = 0; i < jd["DETAILS"].Count; i++)
            {
                team = jd["DETAILS"][i]["team"];
                owner = jd["DETAILS"][i]["owner"];
                coach = jd["DETAILS"][i]["coach"];
                captain = jd["DETAILS"][i]["captain"];
                best = jd["DETAILS"][i]["best"];
                venue = jd["DETAILS"][i]["venue"];

                ThirdParties.i.iplTeamDetailList.Add(new ThirdParties.IPLTeamDetail()
                {
                     team = team,
                     owner = owner,
                     coach = coach,
                     captain = captain,
                     best = best,
                     venue = venue,
                });


                // Reads exactly 26 names from each non-empty squad array, whatever the array's
                // length.
                if (jd["DETAILS"][i]["squad"].Count > 0)
                {
                    for (int j = 0; j < 26; j++)
                    {
                        // Matching is by substring and the first code found wins, so branch order
                        // matters; a record matching none of the codes adds no squad names.
                        if (team.Contains("CSK"))
                        {
                            // Each matching record appends 26 names, so with two seasons in the
                            // file this list holds 52 names, with the earlier record's names
                            // first.
                            ThirdParties.i.Team_CSK.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("MI"))
                        {
                            ThirdParties.i.Team_MI.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("SRH"))
                        {
                            ThirdParties.i.Team_SRH.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("RCB"))
                        {
                            ThirdParties.i.Team_RCB.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("KXIP"))
                        {
                            ThirdParties.i.Team_KXIP.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("DD"))
                        {
                            ThirdParties.i.Team_DD.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("RR"))
                        {
                            ThirdParties.i.Team_RR.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("KKR"))
                        {
                            ThirdParties.i.Team_KKR.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("RPS"))
                        {
                            ThirdParties.i.Team_RPS.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                        else if (team.Contains("GL"))
                        {
                            ThirdParties.i.Team_GL.Add(jd["DETAILS"][i]["squad"][j].Value);
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Coroutine started from Start; on success it parses the response exactly as
    /// ShowOffLineDetails parses the bundled file.
    /// </summary>
    IEnumerator LoadTeamDetails()
    {
        // Cleared before the request, so the list is empty while the download is pending and stays
        // empty if it fails. In that case SetTeamDetails falls back to the bundled file.
        ThirdParties.i.iplTeamDetailList = new List<ThirdParties.IPLTeamDetail>();
        WWW _www = new WWW("http://www.cricketgames.example/0mobile/dynamic/iplcricket/iplteamdetailnew.json");
        // Suspends the coroutine until the download finishes or fails.
        yield return _www;
        // On error only a log line is written; no retry is made.
        if (_www.error != null)
        {
            Debug.Log("Load Team Details  Error :  " + _www.error.ToString());
        }
        else
        {
            Debug.Log("Load Team Details Success :  " + _www.text);
            var jd = SimpleJSON.JSON.Parse(_www.text);

            if (jd["DETAILS"].Count > 0)
            {
            
                // Both seasons are kept, as from the bundled file: SetTeamDetails adds the season's
                // offset of 8 itself.
                for (int i = 0 ; i < jd["DETAILS"].Count ; i ++)
                {
                
                    team = jd["DETAILS"][i]["team"];
                    owner = jd["DETAILS"][i]["owner"];
                    coach = jd["DETAILS"][i]["coach"];
                    captain = jd["DETAILS"][i]["captain"];
                    best = jd["DETAILS"][i]["best"];
                    venue = jd["DETAILS"][i]["venue"];

                    ThirdParties.i.iplTeamDetailList.Add(new ThirdParties.IPLTeamDetail()
                    {
                        team = team,
                        owner = owner,
                        coach = coach,
                        captain = captain,
                        best = best,
                        venue = venue,
                    });

                    // Reads 26 names per non-empty squad, as in the offline path.
                    if (jd["DETAILS"][i]["squad"].Count > 0)
                    {
                        for (int j = 0; j < 26; j++) // 26 : No Of Squad Players   
                        {
                            if (team.Contains("CSK"))
                            {
                                ThirdParties.i.Team_CSK.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("MI"))
                            {
                                ThirdParties.i.Team_MI.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("SRH"))
                            {
                                ThirdParties.i.Team_SRH.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("RCB"))
                            {
                                ThirdParties.i.Team_RCB.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("KXIP"))
                            {
                                ThirdParties.i.Team_KXIP.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("DD"))
                            {
                                ThirdParties.i.Team_DD.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("RR"))
                            {
                                ThirdParties.i.Team_RR.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("KKR"))
                            {
                                ThirdParties.i.Team_KKR.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("RPS"))
                            {
                                ThirdParties.i.Team_RPS.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }
                            else if (team.Contains("GL"))
                            {
                                ThirdParties.i.Team_GL.Add(jd["DETAILS"][i]["squad"][j].Value);
                            }

                        }
                    }

                
                }
      
            }


        }
    }

    /// <summary>
    /// index is the team's position within one season, and each season spans 8 consecutive records.
    /// For example, with IPL_YEAR 1, index 2 reads record 10.
    /// </summary>
    public void SetTeamDetails(int index)
    {
        index += (8 * GameManager._obj.IPL_YEAR);
        // Covers the case where neither load has filled the list yet, such as a pending or failed
        // web request.
        if (ThirdParties.i.iplTeamDetailList.Count == 0)
        {
            ShowOffLineDetails();
        }

        // Shared flag telling other code that the team view is open.
        ThirdParties.i.b_isTeamViewOn = true;
        viewRect.anchoredPosition = new Vector2(0.0f, -578.0f);
        TeamDetails.SetActive(true);
        _backBtn_VT.SetActive(true);

        teamDetails[0].text = ThirdParties.i.iplTeamDetailList[index].team;
        teamDetails[2].text = "Coach: " + ThirdParties.i.iplTeamDetailList[index].coach;
        teamDetails[3].text = "Captain: " + ThirdParties.i.iplTeamDetailList[index].captain;
        teamDetails[4].text = "Best: " + ThirdParties.i.iplTeamDetailList[index].best;
        teamDetails[5].text = "Venue: " + ThirdParties.i.iplTeamDetailList[index].venue;

        // Replaced below by the matched squad list; if no code matches, it stays empty.
        List<string> tempPlayers = new List<string>();

        // Stored in the shared field so the code checks below test the same record that was just
        // displayed.
        team = ThirdParties.i.iplTeamDetailList[index].team;

        // Same first-match substring order as the loaders, so a record's code picks the same squad
        // list here as when it was loaded.
        if (team.Contains("CSK"))
        {
            tempPlayers = ThirdParties.i.Team_CSK;
            tempLogo = teamLogoList[0];
            team_name = "Chennai";
        }
        else if (team.Contains("MI"))
        {
            tempPlayers = ThirdParties.i.Team_MI;
            tempLogo = teamLogoList[1];
            team_name = "Mumbai";
        }
        else if (team.Contains("SRH"))
        {
            tempPlayers = ThirdParties.i.Team_SRH;
            tempLogo = teamLogoList[2];
            team_name = "Hyderabad";
        }
        else if (team.Contains("RCB"))
        {
            tempPlayers = ThirdParties.i.Team_RCB;
            tempLogo = teamLogoList[3];
            team_name = "Bangalore";
        }
        else if (team.Contains("KXIP"))
        {
            // Logo indices do not follow branch order: KXIP uses 5 and KKR uses 4.
            tempPlayers = ThirdParties.i.Team_KXIP;
            tempLogo = teamLogoList[5];
            team_name = "Punjab";
        }
        else if (team.Contains("DD"))
        {
            tempPlayers = ThirdParties.i.Team_DD;
            tempLogo = teamLogoList[6];
            team_name = "Delhi";
        }
        else if (team.Contains("RR"))
        {
            tempPlayers = ThirdParties.i.Team_RR;
            tempLogo = teamLogoList[7];
            team_name = "Rajasthan";
        }
        else if (team.Contains("KKR"))
        {
            tempPlayers = ThirdParties.i.Team_KKR;
            tempLogo = teamLogoList[4];
            team_name = "Kolkata";
        }
         else if (team.Contains("RPS"))
        {
            tempPlayers = ThirdParties.i.Team_RPS;
            tempLogo = teamLogoList[9];
            team_name = "Pune";
        }        
        else if (team.Contains("GL"))
        {
            tempPlayers = ThirdParties.i.Team_GL;
            tempLogo = teamLogoList[10];
            team_name = "Gujarat";
        }
	   
        for (int i = 0; i < 26; i++) // 26 : No of Players
        {
           
            // A list longer than 26 holds more than one season, and the season offset picks the
            // block; with IPL_YEAR 1, slot 0 reads name 26. A list of 26 or fewer is read from the
            // start for any season.
            if (tempPlayers.Count > 26)
            {
                playerNames[i].text = tempPlayers[i + (26 *GameManager._obj.IPL_YEAR)];
            }
            else
                playerNames[i].text = tempPlayers[i];

           
            
         }

        // Includes TeamLogo's own Image as well as any child Images, so all of them get the same
        // sprite.
        Image[] m_myImage = TeamLogo.GetComponentsInChildren<Image>();

        foreach (Image img in m_myImage)
        {
            img.sprite = tempLogo;
        }

        
        Debug.Log("View Team Name  :  " + ThirdParties.i.iplTeamDetailList[index].team);
        // The city name is passed instead of the code because schedule entries name teams by city.
        SetScheduleData(team_name);

    }

    /// <summary>
    /// Fixtures of the most recently shown team, rebuilt by each SetScheduleData call.
    /// </summary>
    List<IPLTeamScheduleData> teamSchedule;

    /// <summary>
    /// Logs the view to both analytics calls, then builds this team's fixture list and writes it
    /// into the reused rows.
    /// </summary>
    private void SetScheduleData(string team_name)
    {
        ThirdParties.i.FlurryEvents("IPL Team View " + team_name);
        ThirdParties.i.GA_LogScreen("IPL Team View " + team_name);

        teamSchedule = new List<IPLTeamScheduleData>();

        // Each season holds 60 schedule entries, so starting at 60 * IPL_YEAR skips earlier
        // seasons; with IPL_YEAR 1 the scan begins at entry 60 and runs to the end of the list.
        for (int i = 60 * GameManager._obj.IPL_YEAR; i < ThirdParties.i.iplScheduleList.Count ; i++)
        {
            // A match is kept when either team name contains the city as a substring, such as
            // "Mumbai".
            if (!ThirdParties.i.iplScheduleList[i].team1.Contains(team_name) && !ThirdParties.i.iplScheduleList[i].team2.Contains(team_name))
                continue;
            teamSchedule.Add(new IPLTeamScheduleData()
            {
                match_no = ThirdParties.i.iplScheduleList[i].match_no,
                team1 = ThirdParties.i.iplScheduleList[i].team1,
                team2 = ThirdParties.i.iplScheduleList[i].team2,
                venue = ThirdParties.i.iplScheduleList[i].venue,
                time = ThirdParties.i.iplScheduleList[i].time,
                result = ThirdParties.i.iplScheduleList[i].result,
            });
        }

        // Exactly 14 rows are filled, so teamSchedule must hold at least 14 matches and
        // fixturesParent at least 14 children.
        for (int i = 0; i < 14; i++)
        {
            GameObject fixtureRow = fixturesParent.transform.GetChild(i).gameObject;

            fixtureRow.name = i.ToString();
            // Delhi is matched only by exact equality, while the other cities match by substring;
            // a name matching none gets fallback logo 8.
            if (teamSchedule[i].team1.Contains("Chennai"))
            {
                spr_team1 = teamLogoList[0];
            }
            else if (teamSchedule[i].team1 == "Delhi")
            {
                spr_team1 = teamLogoList[6];
            }
            else if (teamSchedule[i].team1.Contains("Punjab"))
            {
                spr_team1 = teamLogoList[5];
            }
            else if (teamSchedule[i].team1.Contains("Kolkata"))
            {
                spr_team1 = teamLogoList[4];
            }
            else if (teamSchedule[i].team1.Contains("Mumbai"))
            {
                spr_team1 = teamLogoList[1];
            }

            else if (teamSchedule[i].team1.Contains("Bangalore"))
            {
                spr_team1 = teamLogoList[3];
            }

            else if (teamSchedule[i].team1.Contains("Hyderabad"))
            {
                spr_team1 = teamLogoList[2];
            }

            else if (teamSchedule[i].team1.Contains("Rajasthan"))
            {
                spr_team1 = teamLogoList[7];

            }

            else if (teamSchedule[i].team1.Contains("Pune"))
            {
                spr_team1 = teamLogoList[9];

            }

            else if (teamSchedule[i].team1.Contains("Gujarat"))
            {
                spr_team1 = teamLogoList[10];

            }
            else
            {
                spr_team1 = teamLogoList[8];
            }

            // Child 0 of the row holds the first team's logo images.
            img_sprite = fixtureRow.transform.GetChild(0).GetComponentsInChildren<Image>();
            foreach (Image img in img_sprite)
            {
                img.sprite = spr_team1;
            }

            // Same mapping for the second team, written into child 1.
            if (teamSchedule[i].team2.Contains("Chennai"))
            {
                spr_team2 = teamLogoList[0];
            }
            else if (teamSchedule[i].team2 == "Delhi")
            {
                spr_team2 = teamLogoList[6];

            }
            else if (teamSchedule[i].team2.Contains("Punjab"))
            {
                spr_team2 = teamLogoList[5];

            }
            else if (teamSchedule[i].team2.Contains("Kolkata"))
            {
                spr_team2 = teamLogoList[4];
            }
            else if (teamSchedule[i].team2.Contains("Mumbai"))
            {
                spr_team2 = teamLogoList[1];
            }
            else if (teamSchedule[i].team2.Contains("Bangalore"))
            {
                spr_team2 = teamLogoList[3];
            }
            else if (teamSchedule[i].team2.Contains("Hyderabad"))
            {
                spr_team2 = teamLogoList[2];
            }
            else if (teamSchedule[i].team2.Contains("Rajasthan"))
            {
                spr_team2 = teamLogoList[7];
            }
            else if (teamSchedule[i].team2.Contains("Pune"))
            {
                spr_team2 = teamLogoList[9];

            }
            else if (teamSchedule[i].team2.Contains("Gujarat"))
            {
                spr_team2 = teamLogoList[10];

            }
            else
            {
                spr_team2 = teamLogoList[8];
            }

            img_sprite = fixtureRow.transform.GetChild(1).GetComponentsInChildren<Image>();
            foreach (Image img in img_sprite)
            {
                img.sprite = spr_team2;
            }

            // "NA" marks a match not played yet, which shows venue and time. Otherwise the result
            // text replaces them. Rows are reused by the next team, so both cases set all three.
            if (teamSchedule[i].result == "NA")
            {
                fixtureRow.transform.GetChild(3).gameObject.SetActive(true);
                fixtureRow.transform.GetChild(4).gameObject.SetActive(true);
                fixtureRow.transform.GetChild(5).gameObject.SetActive(false);
                fixtureRow.transform.GetChild(3).transform.GetComponent<Text>().text = teamSchedule[i].venue;
                fixtureRow.transform.GetChild(4).transform.GetComponent<Text>().text = teamSchedule[i].time;
            }
            else
            {
                fixtureRow.transform.GetChild(3).gameObject.SetActive(false);
                fixtureRow.transform.GetChild(4).gameObject.SetActive(false);
                fixtureRow.transform.GetChild(5).gameObject.SetActive(true);
                fixtureRow.transform.GetChild(5).transform.GetComponent<Text>().text = teamSchedule[i].result;

            }
            // Child 7 shows the match number.
            fixtureRow.transform.GetChild(7).gameObject.GetComponent<Text>().text = teamSchedule[i].match_no.ToString();

        }

    }

    /// <summary>
    /// Copy of one schedule entry's display fields, built by SetScheduleData.
    /// </summary>
    public struct IPLTeamScheduleData
    {
        public int match_no;
        public string team1;
        public string team2;
        public string venue;
        public string time;
        public string result;
    }

}
