/*
 * Moves a bowled ball along a straight path each frame and scores a wicket when it enters a
 * trigger named "Stumps". The ball's speed and bounce depend on GameManager's ball number. Start
 * sets the ball's position and speeds, then schedules the object to be destroyed after 4 seconds.
 * Update steps the position by xSpeed and ySpeed each frame unless the game is paused or hit is
 * set. A stumps trigger resets the temporary score and plays the bowled sound and animation. One
 * second later BackToNormal returns that object's animator to normal.
 */
using UnityEngine;

public class BallController : MonoBehaviour 
{
	public static int BALL_NUMBER_1 = 1;
	public static int BALL_NUMBER_2 = 2;
	public static int BALL_NUMBER_3 = 3;
	public static int BALL_NUMBER_4 = 4;
	public static int BALL_NUMBER_5 = 5;

	private const int ArrayCount = 4;
	private float[] xForce = {0,0,0,0};
	private float[] yForce = {0,0,0,0};
	private float[] gravityScale = {0,0,0,0};
	private float[] bounceScale = {0,0,0,0};

	private GameObject _collider;
	
	public bool hit;
	public float bounce;
	public float gravity;
	public float xSpeed;
	public float ySpeed;
	public string str;
	private bool b_hasBounced;
	private float groundY = -3.73f;

	public PhysicsMaterial2D bounceMaterial;
	public static int BOUNCER = 6;

	public static int lastBall = 7;

	void Start () 
	{
		SetBallVariable();
		Destroy(this.gameObject, 4.0f);
	}
	
	/// <summary>
	/// Every ball starts at (11, -0.5) moving left by 0.231 per frame. Ball numbers 1 to 5 differ
	/// only in fall speed and bounce factor. Any other number leaves ySpeed and bounce at their
	/// inspector values.
	/// </summary>
	private void SetBallVariable()
	{
		float xPos = 11.0f;
		float yPos = -0.5f;

		xSpeed = -0.231f;
		
		if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_1)
		{
			ySpeed = -0.06f;
			bounce = -0.8f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_2)
		{
			ySpeed = -0.065f;
			bounce = -0.7f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_3)
		{
			ySpeed = -0.072f;
			bounce = -0.63f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_4)
		{
			ySpeed = -0.072f;
			bounce = -0.52f;
		}
		else if(GameManager._obj.BALL_NUMBER == BALL_NUMBER_5)
		{
			ySpeed = -0.075f;
			bounce = -0.6f;
		}
		
		transform.position = new Vector3(xPos,yPos,0);
	}
	
	private void UpdatePosition()
	{
		
	}
	
	void Update () 
	{
		if (GameManager._obj.b_isGamePaused) 
		{
			return;
		}
		
		if(!hit)
		{
		// b_hasBounced limits the ground bounce to once per ball. bounce is negative, so it flips
		// the fall into a rise, e.g. -0.06 * -0.8 = 0.048 per frame.
		if(transform.position.y < groundY && b_hasBounced == false)
			{
				Debug.Log("ball reversed time  :\t"+transform.position.x);
				b_hasBounced = true;
				ySpeed = ySpeed * bounce;
			}
			
			// Speeds are distances per frame, not per second. With xSpeed -0.231, the ball travels
			// from x 11 to about x 0 in 48 frames.
			transform.position = new Vector3(transform.position.x + xSpeed, transform.position.y + ySpeed,0);
		}
	}
	
	void OnCollisionEnter2D(Collision2D _col)
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D _col)
	{
		if(_col.transform.name == "Stumps")
		{
			// TEMP_SCORE is cleared before UpdateScore is called with 0 runs and a second argument
			// of 1.
			PlayerController._obj.TEMP_SCORE = 0;
			PlayerController._obj.UpdateScore(0,1);
			SoundManagaer._obj.PlayBowledSound();
			// The stumps object is kept so that BackToNormal, invoked one second later, resets the
			// same animator it changed here.
			_collider = _col.gameObject;
			_collider.GetComponent<Animator>().SetBool("normal",false);
			_collider.GetComponent<Animator>().SetBool("bowled",true);
			Invoke("BackToNormal",1.0f);
		}
	}
	
	private void BackToNormal()
	{
		_collider.GetComponent<Animator>().SetBool("bowled",false);
		_collider.GetComponent<Animator>().SetBool("normal",true);
	}
}
