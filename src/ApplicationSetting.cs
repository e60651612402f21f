using UnityEngine;

public class ApplicationSetting : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Asks Unity to render at up to 60 frames per second.
        Application.targetFrameRate = 60;
	}
}
