/*
 * Builds a list of other-game strips. Start stores the instance, finds MoreGamesGrid and calls
 * InitGrid if ThirdParties reports any games. InitGrid sizes the content, creates one m_strip per
 * game with a click listener, and fills names, titles and icons from ThirdParties.i.moreGamesList.
 * A click turns the strip's name into a list index and opens that entry's link, and
 * SetMoreGamesImage can be called again to reapply icons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreGamesData : MonoBehaviour
{
    public static MoreGamesData _obj;
    public GameObject m_strip;
    List<GameObject> MoreGamesStripArray;
    GameObject _mgView;
    GameObject _parentMoreGames;
    

    void Start()
    {
        _obj = this;

       _parentMoreGames = GameObject.Find("MoreGamesGrid");
       MoreGamesStripArray = new List<GameObject>();

        if (ThirdParties.i.TotalNumberOfGames > 0)
        {
           InitGrid();
        }
    }

    void SetGridSize()
    {
        RectTransform MoreGamesContentRect =  transform.GetComponent<RectTransform>();
        if (ThirdParties.i.TotalNumberOfGames > 5)
        {
            int gridRemaining = ThirdParties.i.TotalNumberOfGames - 5;
            // The content grows by 63 per game beyond 5; with 8 games its height delta is 3 × 63 =
            // 189.
            MoreGamesContentRect.sizeDelta = new Vector2(0.0f, 63 * gridRemaining);
        }
    }

    public void InitGrid()
    {
        SetGridSize();

        // Strips are created only on the first call; later calls only resize the content.
        if(MoreGamesStripArray.Count == 0)
        {
            for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
            {
                GameObject singleGame = Instantiate(m_strip, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
                singleGame.transform.SetParent(_parentMoreGames.transform);
                singleGame.name = i.ToString();
                singleGame.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Declared inside the loop, so each listener captures its own button.
                Button tempButton = singleGame.GetComponent<Button>();

                tempButton.onClick.AddListener(() =>
                {
                    OpenGameLink(tempButton);
                }
                );

                MoreGamesStripArray.Add(singleGame);
            }
            SetMoreGamesData();
        }
    }

    void OpenGameLink(Button button)
    {
        // Button.ToString yields the GameObject name followed by " (UnityEngine.UI.Button)";
        // stripping the suffix leaves the name, which SetMoreGamesData sets to game_no, and
        // int.Parse throws if that name is not numeric.
        string objectName = button.ToString().Replace(" (UnityEngine.UI.Button)", string.Empty);
        int index = int.Parse(objectName);
        Debug.Log("1111111111     :  " + objectName);

        // Subtracts 1, so a strip named "1" opens the first entry's link.
        string link = ThirdParties.i.moreGamesList[index - 1].game_link;
                ThirdParties.i. FlurryEvents("More Games");  
                ThirdParties.i.GA_LogScreen("More Games");
                   
        Application.OpenURL(link);
    }

    void SetMoreGamesData()
    {
            for (int i = 0; i < MoreGamesStripArray.Count; i++)
                {
                    // Strips beyond the end of the list keep their index name and prefab content.
                    if (ThirdParties.i.moreGamesList.Count >= i + 1)
                    {
                        MoreGamesStripArray[i].transform.name = ThirdParties.i.moreGamesList[i].game_no;
                        if (ThirdParties.i.moreGamesList[i].image != null)
                        {
                            Image[] m_myImage = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();

                            foreach (Image img in m_myImage)
                            {
                                Texture2D tex2d = ThirdParties.i.moreGamesList[i].image;
                                // Uses the 100×100 region at the texture's bottom-left corner,
                                // which Sprite.Create requires to lie inside the texture.
                                Sprite mySprite = Sprite.Create(tex2d, new Rect(0.0f, 0.0f, 100, 100), new Vector2(0.5f, 0.5f));
                                img.sprite = mySprite;
                            }
                        }
                        if (ThirdParties.i.moreGamesList[i].game_name != null)
                        {
                            MoreGamesStripArray[i].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.moreGamesList[i].game_name;
                        }
                    }
                }
    }


   	public void SetMoreGamesImage()
	{
		for(int i = 0 ; i < ThirdParties.i.TotalNumberOfGames ; i++)
		   {
          	     // Reads moreGamesList[i] for every i below TotalNumberOfGames, so the list must
          	     // be at least that long.
          	     if(ThirdParties.i.moreGamesList[i].image != null && MoreGamesStripArray[i] != null)
                 {
                    Image[] m_myImage = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();

                    foreach (Image img in m_myImage)
                    {
                        Texture2D tex2d = ThirdParties.i.moreGamesList[i].image;
                        Sprite mySprite = Sprite.Create(tex2d, new Rect(0.0f, 0.0f, 100, 100), new Vector2(0.5f, 0.5f));
                        img.sprite = mySprite;
                    }
                }
            }

	}
}
