using UnityEngine;
using UnityEngine.UI;

public class CalculateFPS : MonoBehaviour {

	public Text fpsText;
	private float dt; 
	private float frameCount = 0;
	private float updateInterval;
	float updateRate = 4.0f;

	// Use this for initialization
	void Start () {
		updateInterval = 1 / updateRate;
	}
	
	// Update is called once per frame
	void Update () {
		dt += Time.deltaTime;
		frameCount++;
		// Subtracting the interval instead of zeroing dt keeps the leftover time in the next
		// reading, so at 4 updates a second the text changes about every 0.25 s.
		if (dt > updateInterval) {
			fpsText.text = (frameCount / dt).ToString ();
			frameCount = 0f;
			dt -= updateInterval;
		}
	}

}
