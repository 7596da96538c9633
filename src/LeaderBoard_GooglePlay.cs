/*
 * Connects the game to Google Play Games through Unity's Social API: Awake activates the platform,
 * Start keeps the screen awake and signs in, and the public methods post a score, log loaded
 * scores or open the leaderboard screen.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class LeaderBoard_GooglePlay : MonoBehaviour {
	void Awake(){
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activation makes Play Games the Social platform, so it happens in Awake, before Start
		// signs in.
		PlayGamesPlatform.Activate ();
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Social.localUser.Authenticate((bool success) => {
		});
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void LoadScores(){
		Social.LoadScores ("YOUR_LEADERBOARD_ID", (IScore[] scores) => {
			if (scores.Length > 0) {
				Debug.Log ("Got " + scores.Length + " scores");
				string myScores = "Leaderboard:\n";
				// Each score adds one tab-led line with user ID, formatted value and date.
				foreach (IScore score in scores)
					myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
				Debug.Log (myScores);
			} else
				Debug.Log ("No scores loaded");
		});
	}

	public void PostScoredToleaderBoard(int highscore){
		if (Social.localUser.authenticated) {
			Social.ReportScore (highscore, "YOUR_LEADERBOARD_ID",(bool success) => {
			});
		} else {
			// When not signed in, the score is reported from inside the sign-in callback.
			Social.localUser.Authenticate ((bool success) => {

				Social.ReportScore (highscore, "YOUR_LEADERBOARD_ID",(bool success1) => {
				});

			});
		}
	}

	public void Show_AndroidLeaderboard()
	{

		Social.ShowLeaderboardUI ();

	}
}
