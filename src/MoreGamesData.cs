using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Builds one clickable strip per other game and fills in its name and icon when the data is
/// present.
/// </summary>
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
            // The first 5 strips fit in the view. Each extra game adds 63 units of height; for
            // example, 8 games give 189.
            MoreGamesContentRect.sizeDelta = new Vector2(0.0f, 63 * gridRemaining);
        }
    }

    public void InitGrid()
    {
        SetGridSize();

        // Builds the strips only once, so calling this again only resizes the grid.
        if(MoreGamesStripArray.Count == 0)
        {
            for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
            {
                GameObject singleGame;

                singleGame = Instantiate(m_strip, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
                singleGame.transform.SetParent(_parentMoreGames.transform);
                // The numeric name is overwritten later by game_no, which is what the click
                // handler parses.
                singleGame.name = (i).ToString();
                singleGame.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                Button tempButton = singleGame.GetComponent<Button>();

                tempButton.onClick.AddListener(() =>
                {
                    MyMethod(tempButton);
                }
                );

                MoreGamesStripArray.Add(singleGame);
            }
            SetMoreGamesData();
        }
    }

    void MyMethod(Button num)
    {
        // Removes the type suffix from the button's string to leave the object name. That name
        // must then be an integer, and it is used as a 1-based index, so game_no 1 maps to list
        // entry 0.
        string objectName = num.ToString().Replace(" (UnityEngine.UI.Button)", string.Empty);
        int index = int.Parse(objectName);
        Debug.Log("1111111111     :  " + objectName);

        string link = ThirdParties.i.moreGamesList[index - 1].game_link;
                ThirdParties.i. FlurryEvents("More Games");  
                ThirdParties.i.GA_LogScreen("More Games");
                   
        Application.OpenURL(link);
    }

    void SetMoreGamesData()
    {
            for (int virGame = 0; virGame < MoreGamesStripArray.Count; virGame++)
                {
                    if (ThirdParties.i.moreGamesList.Count >= virGame + 1)
                    {
                        MoreGamesStripArray[virGame].transform.name = ThirdParties.i.moreGamesList[virGame].game_no;
                        if (ThirdParties.i.moreGamesList[virGame].image != null)
                        {
                            Image[] m_myImage;
                            // Reads the strip through this transform's children by index. This
                            // assumes this object is the grid the strips are parented to.
                            m_myImage = transform.GetChild(virGame).transform.GetChild(0).GetComponentsInChildren<Image>();

                            foreach (Image img in m_myImage)
                            {
                                Texture2D tex2d = (Texture2D)ThirdParties.i.moreGamesList[virGame].image;
                                // Uses a fixed 100×100 area of the texture, so the icon textures
                                // must be at least that size.
                                Sprite mySprite = Sprite.Create(tex2d, new Rect(0.0f, 0.0f, 100, 100), new Vector2(0.5f, 0.5f));
                                img.sprite = mySprite;
                            }
                        }
                        if (ThirdParties.i.moreGamesList[virGame].game_name != null)
                        {
                            MoreGamesStripArray[virGame].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.moreGamesList[virGame].game_name;
                        }
                    }
                }
    }


   	public void SetMoreGamesImage()
	{
		// Loops up to TotalNumberOfGames, so moreGamesList and the strip list must both hold that
		// many entries. The method can be called again as images arrive later.
		for(int virGame = 0 ; virGame < ThirdParties.i.TotalNumberOfGames ; virGame++)
		   {
          	     if(ThirdParties.i.moreGamesList[virGame].image != null && MoreGamesStripArray[virGame] != null)
                 {
                    Image[] m_myImage;

                    m_myImage = transform.GetChild(virGame).transform.GetChild(0).GetComponentsInChildren<Image>();

                    foreach (Image img in m_myImage)
                    {
                        Texture2D tex2d = (Texture2D)ThirdParties.i.moreGamesList[virGame].image;
                        Sprite mySprite = Sprite.Create(tex2d, new Rect(0.0f, 0.0f, 100, 100), new Vector2(0.5f, 0.5f));
                        img.sprite = mySprite;
                    }
                }
            }

	}
}
