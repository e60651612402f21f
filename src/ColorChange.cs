/*
 * Holds the cloud and star tint for the current theme and applies it to three cloud sprites and
 * two star sprites.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour {

	public static ColorChange Instance;

	[SerializeField]
	private UISprite cloud1;

	[SerializeField]
	private UISprite cloud2;

	[SerializeField]
	private UISprite cloud3;

	[SerializeField]
	private UISprite star1;

	[SerializeField]
	private UISprite star2;

	private Color cloudColor;
	private Color starColor;

	public Color CloudColor{
		get {
			return cloudColor;
		}
	}

	public Color StarColor{
		get {
			return starColor;
		}
	}

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Themes 1 to 3 choose fixed colours. Any other number keeps the previous colour, which is all
	/// zeros before the first valid call, and still applies it to all three clouds.
	/// </summary>
	public void ChangeCloudColor(int themeNum){
		
		switch (themeNum) {
		case 1:
			cloudColor = new Color32 (187, 72, 32, 255);
			break;
		case 2:
			cloudColor = new Color32 (182, 226, 237, 255);
			break;
		case 3:
			cloudColor = new Color32 (151, 221, 193, 255);
			break;
		default:
			break;
		}

		cloud1.color = cloudColor;
		cloud2.color = cloudColor;
		cloud3.color = cloudColor;
	}

	/// <summary>
	/// Works like ChangeCloudColor for the two star sprites. StarColor afterwards returns the tint
	/// that was last applied.
	/// </summary>
	public void ChangeStarColor(int themeNum){
		
		switch (themeNum) {
		case 1:
			starColor = new Color32 (208, 106, 63, 255);

			break;
		case 2:
			starColor = new Color32 (220, 241, 249, 255);
			break;
		case 3:
			starColor = new Color32 (174, 236, 212, 255);
			break;
		default:
			break;
		}

		star1.color = starColor;
		star2.color = starColor;
	}
}
