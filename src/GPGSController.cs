/*
 * Activates Play Games, signs in once automatically, and posts scores and achievements.
 * Achievements posted while signed out are queued in PlayerPrefs and sent on the next sign-in.
 */
using UnityEngine;
using GooglePlayGames;

public class GPGSController : MonoBehaviour {

	public static GPGSController Instance;

	void Awake(){
		Instance = this;
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();

		// The flag is set right after the sign-in is requested, whatever its result. Automatic
		// sign-in is therefore attempted only while the flag is still 0.
		if (PlayerPrefs.GetInt ("AskForGameCenterLogin", 0) == 0) {
			if (!Social.localUser.authenticated) {
				// authenticate user:
				Social.localUser.Authenticate ((bool success) => {
					if (success) checkAchievementEmpty ();
				});

				PlayerPrefs.SetInt("AskForGameCenterLogin", 1);
			}
		}

	}

	/// <summary>
	/// Replays the queued codes 1 to N with progress 100 and then resets the count. The original
	/// progress value is not kept in the queue.
	/// </summary>
	public void checkAchievementEmpty(){
		if (Social.localUser.authenticated && 
			PlayerPrefs.GetInt ("GameServicesAchievement", 0) > 0) {
			for (int i = 1; i <= PlayerPrefs.GetInt ("GameServicesAchievement", 0); i++) {
				PostAchievement (PlayerPrefs.GetString ("GameServicesAchievement" + i + "_Code"), 100);
			}
			PlayerPrefs.SetInt ("GameServicesAchievement", 0);
		}
	}

	/// <summary>
	/// GPGSAction.Leaderboard opens the leaderboard and GPGSAction.Achievement the achievements; any
	/// other value does nothing after sign-in.
	/// </summary>
	public void LoginInWithAction(int index){
		
		// authenticate user:
		if (!Social.localUser.authenticated) {
			// Authentication is asynchronous, so the requested UI opens from the callback, and
			// only on success.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					checkAchievementEmpty ();
					if (index == GPGSAction.Leaderboard)
						Social.ShowLeaderboardUI ();
					else if (index == GPGSAction.Achievement)
						Social.ShowAchievementsUI ();
				} 
				else {
					Debug.Log ("Failed to Login Social");
				}
			});
		} else {
			if (index == GPGSAction.Leaderboard)
				Social.ShowLeaderboardUI ();
			else if (index == GPGSAction.Achievement)
				Social.ShowAchievementsUI ();
		}	
	}

	public void PostAchievement(string code, int score){

		if (Social.localUser.authenticated) {
			Social.ReportProgress (code, score, (bool success) => {
				
			});
		} else {
			// Raises the count first, so the nth queued code is stored under
			// "GameServicesAchievement" + n + "_Code", for example
			// "GameServicesAchievement1_Code".
			PlayerPrefs.SetInt ("GameServicesAchievement", 
				PlayerPrefs.GetInt ("GameServicesAchievement", 0) + 1);
			PlayerPrefs.SetString ("GameServicesAchievement" 
				+ PlayerPrefs.GetInt ("GameServicesAchievement")
				+ "_Code", code);
		}

	}

	/// <summary>
	/// When signed out, the score is neither sent nor kept.
	/// </summary>
	public void PostLeaderBoard(string code, int score){

		if (Social.localUser.authenticated) {
			Social.ReportScore (score, code, (bool success) => {
				if (success) {
					Debug.Log ("report score success,code: " + code + " score: " + score);
				} else {
					Debug.Log ("report score failed");
				}
			});
		} else {
		}	

	}
}
