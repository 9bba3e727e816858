using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a match: bowls a ball whenever none is in play, turns a well-timed tap into a hit ball,
/// keeps the score and wickets, and ends the match after the chosen number of wickets.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static PlayerController _obj;

	public int TEMP_SCORE;
	public int FOUR_COUNT;
	public int SIX_COUNT;
	public int TOTAL_FOUR_COUNT;
	public int TOTAL_SIX_COUNT;

	public GameObject ball;
	public GameObject ballHit;
	public GameObject fireWorks;
	public GameObject pauseMenu;
	public Text scoreText;
	public Text wicketText;

	// Seconds between one ball leaving play and the next being bowled.
	public float ballDelay = 2.0f;
	// The bat stands at batX; a tap hits the ball while it is within batReach of it.
	public float batX = -5.0f;
	public float batReach = 2.0f;

	GameObject ballInPlay;
	float waitTime;
	int wickets;

	void Start () {
		_obj = this;
		GameManager._obj.ResetOnReplay();
		ShowScore();
	}

	void Update () {
		if (GameManager._obj.b_isGamePaused) {
			return;
		}

		if (!ballInPlay) {
			waitTime += Time.deltaTime;
			if (waitTime >= ballDelay) {
				waitTime = 0;
				BowlBall();
			}
		} else if (Input.GetMouseButtonDown(0) && ballInPlay.GetComponent<BallController>()) {
			// The earlier the tap meets the ball, the further it is pulled to the leg side.
			float offset = ballInPlay.transform.position.x - batX;
			if (Mathf.Abs(offset) <= batReach) {
				HitBall(offset);
			}
		}
	}

	void BowlBall () {
		// BallController picks the ball's speed and bounce from this number.
		GameManager._obj.BALL_NUMBER = Random.Range(1, 6);
		ballInPlay = Instantiate(ball, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		ballInPlay.name = "ball";
	}

	void HitBall (float offset) {
		Vector3 position = ballInPlay.transform.position;
		Destroy(ballInPlay);
		ballInPlay = Instantiate(ballHit, position, Quaternion.identity) as GameObject;
		// RotateHand takes a catch only from an object of exactly this name.
		ballInPlay.name = "ballHit";
		ballInPlay.GetComponent<Rigidbody2D>().velocity = new Vector2(12.0f - offset * 3.0f, 4.0f + (batReach - Mathf.Abs(offset)) * 3.0f);
		SoundManagaer._obj.PlayBallHitSound();
	}

	public void UpdateScore (int runs, int wicket) {
		GameManager._obj.GAME_SCORE += runs;
		TEMP_SCORE += runs;
		if (runs > 0) {
			GameManager._obj.ACH_SingleWicketScore(TEMP_SCORE);
		}
		wickets += wicket;
		ShowScore();
		if (wicket > 0 && wickets >= GameManager._obj.WICKETS_SELECTED) {
			GameOver();
		}
	}

	void ShowScore () {
		scoreText.text = GameManager._obj.GAME_SCORE.ToString();
		wicketText.text = wickets + "/" + GameManager._obj.WICKETS_SELECTED;
	}

	void GameOver () {
		GameManager gm = GameManager._obj;
		string bestKey = "wickets_" + gm.WICKETS_SELECTED;
		if (gm.GAME_SCORE > PlayerPrefs.GetInt(bestKey)) {
			PlayerPrefs.SetInt(bestKey, gm.GAME_SCORE);
		}
		gm.TOTAL_GAME_SCORE += gm.GAME_SCORE;
		PlayerPrefs.SetInt("TOTAL_GAME_SCORE", gm.TOTAL_GAME_SCORE);
		gm.ACH_GameScore();
		// Past 10000 in all games the player is a "Master Blaster", as GameOver's top band says.
		if (gm.TOTAL_GAME_SCORE > 10000) {
			gm.ACH_TotalScore();
		}
		gm.gamePlayCount++;
		Application.LoadLevel("GameOverScene");
	}

	public void PauseGame () {
		GameManager._obj.b_isGamePaused = true;
		AudioListener.pause = true;
		Time.timeScale = 0;
		pauseMenu.SetActive(true);
	}

	public void ResumeGame () {
		GameManager._obj.b_isGamePaused = false;
		AudioListener.pause = false;
		Time.timeScale = 1;
		pauseMenu.SetActive(false);
	}

	public void ShowFireWorks () {
		Instantiate(fireWorks, new Vector3(0, 0, 0), Quaternion.identity);
	}
}
