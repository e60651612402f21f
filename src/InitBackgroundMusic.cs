/*
 * Applies the saved music and sound settings once at startup, then removes itself.
 */
using UnityEngine;

public class InitBackgroundMusic : MonoBehaviour {
	
	void Start () {
		if (GameSave.IsMusicOn) {
			// Assigning true runs the IsMusicOn setter again, which unmutes and starts the skin's
			// track.
			GameSave.IsMusicOn = true;
		} else {
			SoundManager.Instance.SetMuteBGM (true);
		}
		if (!GameSave.IsSoundOn) {
			SoundManager.Instance.SetMuteSFX (true);
		}
		Destroy (this);
	}
}
