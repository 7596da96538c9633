using UnityEngine;
using System.Collections;

/// <summary>
/// Turns hold time into one impulse. Coins picked up in flight are added to the score on landing,
/// and touching the ground ends the run.
/// </summary>
public class PlayerController : MonoBehaviour
{

	public float _timeHeld = 0;
	public float _timeForFullJump = 2.0f;
	public float _minJumpForce = 0.5f;
	public float _maxJumpForce = 2.0f;
	
	public float _leftJumpForce = 1.0f;
	
	Vector2 resolvedJump = Vector2.zero;
	
	public float _minJumplength = 0.5f;
	public float _maxJumplength = 2.0f;

	public Vector3 initPlayerPosition;
	public bool isJumping;
	public Animator playerAnimator;

	public int localScore;



/* Always in their position */
	void Awake ()
	{
		
		// Captured once so Reset_PlayerPosition can return here on retry.
		initPlayerPosition = transform.position;
	}

	// Use this for initialization
	void Start ()
	{

	}

	void Update ()
	{



		if (GameManger._instance_Gamemanger.isGameStart) {


			if (Input.GetMouseButtonDown (0)) {
				/* here when we mouse down then we can do animation :take off anim*/
				playerAnimator.SetBool ("isMouseDown", true);
				playerAnimator.SetBool ("isMouseUp", false);
				playerAnimator.SetBool ("isLanding", false);
				playerAnimator.SetBool ("isFloorLanding", false);
				playerAnimator.SetBool ("toIdle", false);
			
			
				// Hold time restarts on every press. localScore restarts on a press on the ground and
				// once a landing has scored it, so a tap in the air keeps the coins of this jump.
				_timeHeld = 0;
				GetComponent<Rigidbody2D> ().drag = 0.12f;
				if (!isJumping) {
					localScore = 0;
				}

				SfxManager._instance_SfxManager.PlayAudio (SfxManager._instance_SfxManager.sitting);
			}
			
			if (Input.GetMouseButton (0)) {
				_timeHeld += Time.deltaTime;
			}
			
			
			
			// isJumping blocks a second impulse in the air. It is cleared only on hitting a pillar
			// sprite, on game over or on reset.
			if (Input.GetMouseButtonUp (0) && !isJumping) {
				Jump ();
			}

		}
		
	}

/*jump according to mouse down time*/
	public void Jump ()
	{

		/* when we mouse up then we can do 1 anim (jump up and camera follow player) */
		/* here we can do other anim*/
		playerAnimator.SetBool ("isMouseDown", false);
		playerAnimator.SetBool ("isMouseUp", true);
		playerAnimator.SetBool ("isLanding", false);
		playerAnimator.SetBool ("isFloorLanding", false);
		playerAnimator.SetBool ("toIdle", false);
		
		// Linear in hold time and capped at the max. With min 0.5, max 2 and full time 2, holding
		// 1 s gives 1.25, and holding 3 s gives 2.75, which is capped to 2.
		var jumpSpeed = (_maxJumpForce - _minJumpForce) * (_timeHeld / _timeForFullJump) + _minJumpForce;
		
		if (jumpSpeed > _maxJumpForce) {
			jumpSpeed = _maxJumpForce;
		}

		var jumpLength = (_maxJumplength - _minJumplength) * (_timeHeld / _timeForFullJump) + _minJumplength;

		if (jumpLength > _maxJumplength) {
			jumpLength = _maxJumplength;
		}



		// x is the horizontal push (length) and y the vertical (speed), sent as a single impulse.
		resolvedJump= new Vector2 (jumpLength, jumpSpeed);
		
		rigidbody2D.AddForce (resolvedJump, ForceMode2D.Impulse);

		isJumping = true;

		SfxManager._instance_SfxManager.PlayAudio (SfxManager._instance_SfxManager.jumping);
		
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.name.Contains ("Cube_score")) {
			// Disabled so the same coin counts once. PushPillar_Queue turns it back on.
			col.gameObject.GetComponent<BoxCollider2D> ().enabled = false;

			localScore ++;
		
		
		}
		if (col.gameObject.name.Contains ("Cube_playstanding")) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			
			playerAnimator.SetBool ("isMouseDown", false);
			playerAnimator.SetBool ("isMouseUp", false);
			playerAnimator.SetBool ("isLanding", true);
			playerAnimator.SetBool ("isFloorLanding", false);
			playerAnimator.SetBool ("toIdle", false);
			
			SfxManager._instance_SfxManager.PlayAudio (SfxManager._instance_SfxManager.landing);

			// One coin adds 1. Two or more are doubled, so 3 coins add 6.
			if (localScore < 2) {
				GameManger._instance_Gamemanger.score = GameManger._instance_Gamemanger.score + localScore;
				GameManger._instance_Gamemanger.scoreText.text = GameManger._instance_Gamemanger.score.ToString ();
			} else {
				GameManger._instance_Gamemanger.score = GameManger._instance_Gamemanger.score + (localScore * 2);
				GameManger._instance_Gamemanger.scoreText.text = GameManger._instance_Gamemanger.score.ToString ();
			}
			localScore = 0;
		}
		
	}
	void OnCollisionEnter2D (Collision2D col)
	{

		if (col.gameObject.name.Contains ("Cube_pillar_sprite") && isJumping) {
			/* when we  jumping and in the process of detection, we can do 2 anim (drop down and follow player with getradious....)*/
			isJumping = false;
			GetComponent<Rigidbody2D> ().AddForce (Vector2.zero);
			GetComponent<Rigidbody2D> ().drag = 1.0f;
		
			playerAnimator.SetBool ("isMouseDown", false);
			playerAnimator.SetBool ("isMouseUp", false);
			playerAnimator.SetBool ("isLanding", true);
			playerAnimator.SetBool ("isFloorLanding", false);
			playerAnimator.SetBool ("toIdle", false);
		}
		// The isGameStart check makes the game-over sequence run once per run, because GameOver
		// clears that flag.
		if (col.gameObject.tag == "basePlatform" && GameManger._instance_Gamemanger.isGameStart) {
			
			/* here we are on dying sequence, we can do anim 3 (hit down) */
			
			playerAnimator.SetBool ("isMouseDown", false);
			playerAnimator.SetBool ("isMouseUp", false);
			playerAnimator.SetBool ("isLanding", false);
			playerAnimator.SetBool ("isFloorLanding", true);
			playerAnimator.SetBool ("toIdle", false);
			
			SfxManager._instance_SfxManager.PlayAudio (SfxManager._instance_SfxManager.gameover);
			GameOver ();
		}
	}
	
	void GameOver ()
	{
		
		ScoreManage ();
		isJumping = false;
		
		GameManger._instance_Gamemanger.isGameStart = false;
		GameManger._instance_Gamemanger.hudScreenPanel.SetActive (false);
		GameManger._instance_Gamemanger.gameoverScreenPanel.SetActive (true);

		GameManger._instance_Gamemanger.googleMobileAdsScript.HideBanner ();

		// An interstitial shows on every second game over. The counter goes back to 0 once it is
		// shown.
		GameManger._instance_Gamemanger.timesInterAdToshow++;
		if (GameManger._instance_Gamemanger.timesInterAdToshow % 2 == 0) {
			StartCoroutine (AfterDelayIntestial ());
		}

	}
	/* giving delay to show inter ad during  on retry button*/
	IEnumerator AfterDelayIntestial ()
	{
		yield return new WaitForSeconds (0.2f);
		GameManger._instance_Gamemanger.googleMobileAdsScript.ShowInterstitial ();
		GameManger._instance_Gamemanger.timesInterAdToshow = 0;
	}
	
	void ScoreManage ()
	{
		
		// GetInt gives 0 for a missing key, so the first positive score is saved. The stored best
		// is posted, not this run's score.
		if (PlayerPrefs.GetInt ("high_scoreKey") < GameManger._instance_Gamemanger.score) {
			PlayerPrefs.SetInt ("high_scoreKey", GameManger._instance_Gamemanger.score);      
			
		} 
		GameManger._instance_Gamemanger.mainCamera.GetComponent<LeaderBoard_GooglePlay> ().PostScoredToleaderBoard (PlayerPrefs.GetInt ("high_scoreKey"));


	}

	public void Reset_PlayerPosition ()
	{
		transform.position = initPlayerPosition;
		isJumping = false;
		playerAnimator.SetBool ("isMouseDown", false);
		playerAnimator.SetBool ("isMouseUp", false);
		playerAnimator.SetBool ("isLanding", false);
		playerAnimator.SetBool ("isFloorLanding", false);
		playerAnimator.SetBool ("toIdle", true);
		
	}
	
	
}
