/*
 * Shows one promoted game from ThirdParties' yoyoGamesList and pulses its scale. Each Start moves
 * ThirdParties.showYoyoCounter on by one, so successive scenes show successive entries. Half a
 * second later, if the list is not empty and YoYoActive is 1, the entry's texture becomes the
 * Image sprite. The rope is then tweened into view at an x that depends on the scene. A click
 * opens the current entry's link and logs its name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class YoYoController : MonoBehaviour {

	private float counter, scaleX, scaleY;
	private float posY;
	private float _size;

	public static YoYoController _obj;
	public GameObject rope;

	// Use this for initialization
	void Start () 
	{
		_size = 1.0f;
		_obj = this;
		ThirdParties.i.showYoyoCounter++;
		
		// Only equality is checked. With totalYoyoGames 3 and a counter starting at 0, scenes show
		// entries 1, 2, 0, 1, and so on.
		if(ThirdParties.i.showYoyoCounter == ThirdParties.i.totalYoyoGames)
		{
			ThirdParties.i.showYoyoCounter = 0;
		}
		
		if(ThirdParties.i.yoyoGamesList.Count>0)
		{
			Invoke("GetTextureForYoYo",0.5f);
		}
	}
	
	public void GetTextureForYoYo()
	{
		if(ThirdParties.i.YoYoActive==1)
		{
			if(ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image!=null)
			{
				Texture2D texture = ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].image;
				Sprite sprite = Sprite.Create(texture , new Rect(0 , 0 , texture.width , texture.height) , new Vector2(0.5f,0.5f));
				this.transform.GetComponent<Image>().sprite = sprite;
				if(SceneManager.GetActiveScene().name == "IntroScene")
				{
					rope.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-126, 187), 1.0f, false).SetEase(Ease.InOutBack);
				}
				else
				{
					rope.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-76, 187), 1.0f, false).SetEase(Ease.InOutBack);
				}
			}		
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
		counter += 0.01f;
		// With _size 1, each axis ranges from 1.0 to 1.1. Using sin for x and cos for y makes the
		// two axes peak at different times.
		scaleX = ((Mathf.Sin(counter * 10) + _size) / 2) * 0.1f + _size;
		scaleY = ((Mathf.Cos(counter * 10) + _size) / 2) * 0.1f + _size;
		transform.localScale = new Vector3(scaleX, scaleY, 1.0f);
		// Resetting at 10π makes counter*10 equal 100π, a whole number of sine periods, so the
		// pulse restarts smoothly from its starting phase.
		if (counter > (Mathf.PI * 10))
		{
			counter = 0f;
		}
	}
	
	public void OnYoyoClicked()
	{
		string link = ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Link;
		ThirdParties.i.FlurryEvents("Yoyo Click: "+ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);
		ThirdParties.i.GA_LogScreen("Yoyo Click: "+ThirdParties.i.yoyoGamesList[ThirdParties.i.showYoyoCounter].game_Name);
		Application.OpenURL(link);	
	}
}
