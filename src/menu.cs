/*
 * Connects to Google Play Games: on start it reads the stored high score, activates the platform
 * and signs in. It can also open the leaderboard right away. postscore_leaderboard reports the
 * high score and shows the leaderboard once the report succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class menu : MonoBehaviour {

	public GUISkin skin;

	public bool leaderboard_shows = false;

	private string leaderboard = "YOUR_LEADERBOARD_ID";
	private string achievement = "Your unique achievement id";
	private string incremental = "Your unique achievement id";
	
	public int incrementalCount = 5;
	
	public int score_post;

	// Use this for initialization
	void Start () 
	{
		// The high score is stored as a float and rounded for the leaderboard, so 123.6 becomes
		// 124.
		score_post = Mathf.RoundToInt(PlayerPrefs.GetFloat ("Highscore"));
		// Activation must come before Authenticate so that Social calls go to Play Games.
		PlayGamesPlatform.Activate ();
		
		login_Googleplay ();
                
		
		if(leaderboard_shows==true)
            {
			
			
			Social.ShowLeaderboardUI();
		}

	}

	public void login_Googleplay()
	{
		// Both outcomes of sign-in are ignored here; other methods check localUser.authenticated.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {

			}else{
			}
		});

	}

	public void leaderboard_show()
	{
				Social.ShowLeaderboardUI ();

	}

	public void postscore_leaderboard()
	{
				// The score is read again, so a high score set since Start is the one reported.
				score_post = Mathf.RoundToInt (PlayerPrefs.GetFloat ("Highscore"));
				// Nothing is reported when the player is not signed in.
				if (Social.localUser.authenticated) {
						Social.ReportScore (score_post, leaderboard, (bool success) => { 
								// handle success or failure
								if (success) {
										((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);
								} else {
					
								}
						});
				}
		}



}
