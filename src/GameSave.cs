/*
 * Wraps PlayerPrefs keys for settings, scores and unlocks. The sound, music and skin setters also
 * update SoundManager right away.
 */
using UnityEngine;

public class GameSave{

	public static bool IsSoundOn{
		get { 
			// Sound, music and notifications default to on when no value has been saved yet.
			return PlayerPrefs.GetInt ("IS_SOUND_ON", 1) == 1; 
		} 
		set { 
			PlayerPrefs.SetInt ("IS_SOUND_ON", value ? 1 : 0); 
			SoundManager.Instance.SetMuteSFX (!value);
		} 
	}

	public static bool IsMusicOn{
		get { 
			return PlayerPrefs.GetInt ("IS_MUSIC_ON", 1) == 1; 
		} 
		set { 
			PlayerPrefs.SetInt ("IS_MUSIC_ON", value ? 1 : 0);
			// Turning music on unmutes the BGM and starts the track for the current skin. Skins 1
			// and 5 use "BGMHalloween" and all others use "BGMRegular".
			SoundManager.Instance.MuteBGM = !value;
			if (!value) {
				SoundManager.Instance.SetMuteBGM (true);
			} else {
				SoundManager.Instance.SetMuteBGM (false);
				SoundManager.Instance.PlayBGM (
					((SkinNum == 1 || SkinNum == 5) ? "BGMHalloween" : "BGMRegular"));
			}
		} 
	}

	public static bool IsNotificationOn{
		get { 
			return PlayerPrefs.GetInt ("IS_NOTIFICATION_ON", 1) == 1; 
		} 
		set { 
			PlayerPrefs.SetInt ("IS_NOTIFICATION_ON", value ? 1 : 0); 
		} 
	}

	public static int TotalScore{
		get { 
			return PlayerPrefs.GetInt ("TOTAL_SCORE", 0); 
		} 
		set { 
			PlayerPrefs.SetInt ("TOTAL_SCORE", value); 
		}
	}

	public static int HighScore{
		get { 
			return PlayerPrefs.GetInt ("HIGHSCORE", 0); 
		} 
		// Keeps only a higher score. For example, with 120 saved, setting 90 changes nothing and
		// setting 150 stores it.
		set { 
			if (value > HighScore) {
				PlayerPrefs.SetInt ("HIGHSCORE", value);
			}
		} 
	}

	public static int FlightNum{
		get { 
			return PlayerPrefs.GetInt ("FLIGHT_NUM", 0); 
		} 
		set { 
			PlayerPrefs.SetInt ("FLIGHT_NUM", value); 
		}
	}

	public static int GemCount{
		get { 
			return PlayerPrefs.GetInt ("GEM_COUNT", 0); 
		} 
		set { 
			PlayerPrefs.SetInt ("GEM_COUNT", value); 
		}
	}

	/// <summary>
	/// The default skin is 1. Setting a skin switches the music with the same skin-to-track rule as
	/// IsMusicOn.
	/// </summary>
	public static int SkinNum{
		get { 
			return PlayerPrefs.GetInt ("SKIN_NUM", 1); 
		} 
		set { 
			PlayerPrefs.SetInt ("SKIN_NUM", value);
			if (value == 1 || value == 5) {
				SoundManager.Instance.PlayBGM ("BGMHalloween");
			} else {
				SoundManager.Instance.PlayBGM ("BGMRegular");
			}
		}
	}

	public static bool IsRate{
		get { 
			// With no saved value this reads as true.
			return PlayerPrefs.GetInt ("IS_RATE", 1) == 1; 
		} 
		set { 
			PlayerPrefs.SetInt ("IS_RATE", value ? 1 : 0); 
		} 
	}

	/// <summary>
	/// Theme 1 is always available. Other themes need their key set to 1 by SetThemeAvailability.
	/// </summary>
	public static bool CheckThemeAvailability(int themeNo){
		return themeNo == 1 ? true : PlayerPrefs.GetInt ("THEME_AVAILABILITY_" + themeNo.ToString(), 0) == 1;
	}

	public static void SetThemeAvailability(int themeNo){
		PlayerPrefs.SetInt ("THEME_AVAILABILITY_" + themeNo.ToString (), 1);
	}

	public static bool IsInAppPurchased{
		get { return PlayerPrefs.GetInt ("IS_IN_APP_PURCHASED", 0) == 1; }
		set { PlayerPrefs.SetInt ("IS_IN_APP_PURCHASED", value ? 1 : 0); }
	}
}
