/*
 * Holds string constants for one leaderboard, five score achievement levels and four soul
 * achievement levels, plus a singleton that survives scene loads.
 */
using UnityEngine;
using GooglePlayGames;

public class GameAchievement : MonoBehaviour {
	
	public const string leaderboardHighestScore = "YOUR_LEADERBOARD_ID_HIGHEST_SCORE";

	public const string achievementScoreLv1 = "YOUR_ACHIEVEMENT_ID_SCORE_LV1";
	public const string achievementScoreLv2 = "YOUR_ACHIEVEMENT_ID_SCORE_LV2";
	public const string achievementScoreLv3 = "YOUR_ACHIEVEMENT_ID_SCORE_LV3";
	public const string achievementScoreLv4 = "YOUR_ACHIEVEMENT_ID_SCORE_LV4";
	public const string achievementScoreLv5 = "YOUR_ACHIEVEMENT_ID_SCORE_LV5";

	public const string achievementSoulLv1 = "YOUR_ACHIEVEMENT_ID_SOUL_LV1";
	public const string achievementSoulLv2 = "YOUR_ACHIEVEMENT_ID_SOUL_LV2";
	public const string achievementSoulLv3 = "YOUR_ACHIEVEMENT_ID_SOUL_LV3";
	public const string achievementSoulLv4 = "YOUR_ACHIEVEMENT_ID_SOUL_LV4";

	public static GameAchievement Instance;

	void Awake(){
		// Only the first instance becomes Instance. Later ones still call DontDestroyOnLoad but
		// are not stored.
		if (Instance == null) {
			Instance = this;
		}
		DontDestroyOnLoad (this);

	}
	// Use this for initialization
	void Start () {
	}

}
